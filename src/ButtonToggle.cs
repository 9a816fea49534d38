/*
 * Holds a two-state value shown by activating one of two objects, and a pointer click flips it.
 * Setting Value always redraws both objects but raises onValueChanged only on a real change, so
 * setting the same value redraws silently.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Two-state button: a click flips Value, which shows the matching state object.
/// </summary>
public class ButtonToggle : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private GameObject onState, offState;
    [SerializeField]
    private bool isOn = true;

    public event Action<bool> onValueChanged;

    public bool Value
    {
        get { return isOn; }
        set
        {
            bool changed = isOn != value;
            isOn = value;
            onState.SetActive(isOn);
            offState.SetActive(!isOn);
            if (changed && onValueChanged != null)
            {
                onValueChanged(isOn);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Value = !Value;
    }
}
