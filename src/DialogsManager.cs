using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One dialog is shown at a time; dialogs started meanwhile wait in a queue that the dialog
/// screen pulls with NextDialog.
/// </summary>
public class DialogsManager : MonoBehaviour
{
    public event Action<DialogData> onDialogStart;

    private readonly Queue<DialogData> queue = new Queue<DialogData>();
    private bool isRunning;
    private DialogData current;

    /// <summary>
    /// Started again while it shows, a dialog shows anew from its first line rather than waiting.
    /// </summary>
    public void StartDialog(DialogData dialog)
    {
        if (isRunning && dialog != current)
        {
            queue.Enqueue(dialog);
            return;
        }

        isRunning = onDialogStart != null;
        if (isRunning) onDialogStart(Begin(dialog));
    }

    public DialogData NextDialog()
    {
        if (queue.Count > 0) return Begin(queue.Dequeue());

        isRunning = false;
        return current = null;
    }

    /// <summary>A dialog starts from its first line when it begins to show.</summary>
    private DialogData Begin(DialogData dialog)
    {
        dialog.Restart();
        return current = dialog;
    }
}
