/*
 * Action key that fires an inspector-assigned UnityEvent whenever the base class triggers its
 * action.
 */
using UnityEngine.Events;

public class UnityEventKey : ActionKeyBase
{
    public UnityEvent onKeyDown;

    protected override void MakeAction()
    {
        onKeyDown.Invoke();
    }
}
