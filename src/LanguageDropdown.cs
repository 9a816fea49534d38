/*
 * Dropdown for the localization language; the current language is set before the listener is
 * added, so the initial value is not written back.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageDropdown : Dropdown
{
    protected override void Awake()
    {
        base.Awake();
        value = (int)LocalizationManager.Instance.CurrentLanguage;
        onValueChanged.AddListener(SetLocale);
    }

    private void SetLocale(int i)
    {
        LocalizationManager.Instance.CurrentLanguage = (LocalizationLanguageKey)i;
    }
}
