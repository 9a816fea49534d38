/*
 * Multicast holder: Subscribe combines handlers into one delegate, and Publish calls them all in
 * order, doing nothing when none are there.
 */
using System;

public class GameEvent
{
    private Action handlers;

    public void Subscribe(Action handler)
    {
        handlers += handler;
    }

    public void Unsubscribe(Action handler)
    {
        handlers -= handler;
    }

    public void Publish()
    {
        handlers?.Invoke();
    }
}
