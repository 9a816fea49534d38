/*
 * Keeps the chosen difficulty in a static field that starts at NORMAL. Setting a new value raises
 * onDifficultyChanged; setting the current one does nothing.
 */
using System;

public static class Difficulty
{
    public static event Action<DifficultyValue> onDifficultyChanged;

    private static DifficultyValue current = DifficultyValue.NORMAL;

    public static DifficultyValue DifficultyValue
    {
        get { return current; }
        set
        {
            if (current == value) return;
            current = value;
            if (onDifficultyChanged != null) onDifficultyChanged(value);
        }
    }
}
