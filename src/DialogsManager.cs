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

    public void StartDialog(DialogData dialog)
    {
        dialog.Restart();
        if (isRunning)
        {
            queue.Enqueue(dialog);
            return;
        }

        isRunning = onDialogStart != null;
        if (isRunning) onDialogStart(dialog);
    }

    public DialogData NextDialog()
    {
        if (queue.Count > 0) return queue.Dequeue();

        isRunning = false;
        return null;
    }
}
