using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the localized string of its key in the Text on the same object, in the current language.
/// Disabling this component hides the Text too.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
    [SerializeField] private string key;

    private Text m_text;
    protected Text Text => m_text ? m_text : (m_text = GetComponent<Text>());

    public string Key
    {
        get { return key; }
        set
        {
            key = value;
            Localize();
        }
    }

    public virtual void Localize()
    {
        Text.text = LocalizationManager.Instance.Get(key);
    }

    protected virtual void OnEnable()
    {
        Text.enabled = true;
        LocalizationManager.Instance.onLanguageChanged += Localize;
        Localize();
    }

    protected virtual void OnDisable()
    {
        if (Text) Text.enabled = false;
        if (LocalizationManager.Instance != null) LocalizationManager.Instance.onLanguageChanged -= Localize;
    }
}
