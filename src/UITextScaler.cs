/*
 * Switches a Text's font size between a base size and a scaled size; the component also runs in
 * edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Text))]
public class UITextScaler : UIScalerBase
{
    [SerializeField]
    private int baseFontSize;
    [SerializeField]
    private int scaledFontSize;

    private Text m_text;
    public Text Text
    {
        get
        {
            if (m_text == null)
            {
                m_text = GetComponent<Text>();
                // An unset base size (0 or less) is taken from the Text's font size on first
                // access, before any rescale, so ResetScale restores the starting size.
                if (baseFontSize <= 0)
                {
                    baseFontSize = m_text.fontSize;
                }
            }
            return m_text;
        }
    }

    public override void Rescale()
    {
        Text.fontSize = scaledFontSize;
    }

    public override void ResetScale()
    {
        Text.fontSize = baseFontSize;
    }
}
