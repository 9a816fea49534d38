using System;
using UnityEngine;

public class ConfirmationPanel : UIPanel
{
    [SerializeField]
    private UITextLocalization text, confirmText, cancelText;

    private Action onConfirm, onCancel;

    public void Show(Action onConfirm, Action onCancel, string textKey, string confirmKey, string cancelKey, params object[] textArgs)
    {
        this.onConfirm = onConfirm;
        this.onCancel = onCancel;
        // Shown first, so the texts are active when their keys relocalize them.
        Show();
        text.SetFormatArgs(textArgs);
        text.Key = textKey;
        confirmText.Key = confirmKey;
        cancelText.Key = cancelKey;
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Confirm()
    {
        Close(onConfirm);
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Cancel()
    {
        Close(onCancel);
    }

    private void Close(Action action)
    {
        onConfirm = onCancel = null;
        Hide();
        if (action != null)
        {
            action();
        }
    }
}
