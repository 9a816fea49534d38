/*
 * Shows a panel with one localized message chosen by key, and hides it on close.
 */
using UnityEngine;

public class NotificationPanel : UIPanel
{
    [SerializeField]
    private LocalizedText text;

    public void Show(string textKey)
    {
        Show();
        text.Key = textKey;
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Close()
    {
        Hide();
    }
}
