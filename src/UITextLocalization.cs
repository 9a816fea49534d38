/// <summary>
/// Localized text that is a format string: SetFormatArgs, then Localize.
/// </summary>
public class UITextLocalization : LocalizedText
{
    private object[] formatArgs;

    public void SetFormatArgs(params object[] args)
    {
        formatArgs = args;
    }

    public override void Localize()
    {
        base.Localize();
        if (formatArgs != null && formatArgs.Length > 0) Text.text = string.Format(Text.text, formatArgs);
    }
}
