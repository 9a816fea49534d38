/*
 * GameEvent with a value for every handler; Unsubscribe removes the last matching subscription and
 * ignores one not present.
 */
using System;

public class GameEvent<T>
{
    private Action<T> handlers;

    public void Subscribe(Action<T> handler)
    {
        handlers += handler;
    }

    public void Unsubscribe(Action<T> handler)
    {
        handlers -= handler;
    }

    public void Publish(T value)
    {
        handlers?.Invoke(value);
    }
}
