using UnityEngine;

/// <summary>
/// Names array elements in the inspector after the given field of each element.
/// </summary>
public class ArrayElementTitleAttribute : PropertyAttribute
{
    public readonly string varName;

    public ArrayElementTitleAttribute(string elementTitleVar)
    {
        varName = elementTitleVar;
    }
}
