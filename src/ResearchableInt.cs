/*
 * Integer setting that changes with research. Converting it to int starts from baseValue and takes
 * the value of each entry whose research is unlocked, checking the entries in order, so the last
 * unlocked entry wins. For example, a base of 5 with an unlocked entry of 8 and a locked entry of
 * 12 gives 8.
 */
using System;
using UnityEngine;

[Serializable]
public struct ResearchableInt
{
    [SerializeField] private int baseValue;
    
    [SerializeField, ArrayElementTitle("value")]
    private ResearchIntPair[] values;
    
    private float multipliedValue;

    public static implicit operator int(ResearchableInt rf)
    {
        return rf.GetValue();
    }

    private int GetValue()
    {
        var currentValue = baseValue;
        if (values != null)
        {
            for (var i = 0; i < values.Length; i++)
            {
                if (MonoSingletone<Game>.Instance.researches.IsUnlocked(values[i].research))
                {
                    currentValue = values[i].value;
                }
            }
        }

        return currentValue;
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }

    [Serializable]
    private struct ResearchIntPair
    {
        public int value;
        public ResearchType research;
    }
}
