/*
 * Shows dialog text one line per click. Show stores a dialog and displays its first line; each
 * click moves on, and when a dialog runs out, the next one from the game's dialog queue takes over
 * until none is left and the panel hides. IsBlockControls is true while the panel is active.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogScreen : UIPanel, IPointerClickHandler
{
    public Text text;
    public Action onShow;

    private DialogData currentDialog;

    public bool IsBlockControls => gameObject.activeSelf;

    public void Show(DialogData dialog)
    {
        Show();
        currentDialog = dialog;
        ShowNextOrHide(currentDialog);
        onShow?.Invoke();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ShowNextOrHide(currentDialog);
    }

    private void ShowNextOrHide(DialogData dialog)
    {
        var nextLine = dialog.Next();
        // A null or empty line ends the current dialog. The recursive call repeats this check, so
        // a following dialog that yields no line at once is skipped as well.
        if (string.IsNullOrEmpty(nextLine))
        {
            var nextDialog = Game.Instance.dialogs.NextDialog();
            if (nextDialog == null)
            {
                Hide();
                return;
            }

            currentDialog = nextDialog;
            ShowNextOrHide(nextDialog);
        }
        else
        {
            SetDialogText(nextLine);
        }
    }

    private void SetDialogText(string dialogKey)
    {
        text.text = LocalizationManager.Instance.Get(dialogKey);
    }
}
