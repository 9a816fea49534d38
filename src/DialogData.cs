using System;

/// <summary>
/// Lines are localization keys, read one by one.
/// </summary>
[Serializable]
public class DialogData
{
    public string[] lines;

    private int index;

    public string Next()
    {
        return lines != null && index < lines.Length ? lines[index++] : "";
    }

    public void Restart()
    {
        index = 0;
    }
}
