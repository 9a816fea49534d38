// Plain stand-in for the Unity engine's API: UnityEvent (runtime listeners only; they are not copied by Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private readonly List<Delegate> listeners = new List<Delegate>();
        protected void Add(Delegate d) => listeners.Add(d);
        protected void Remove(Delegate d) => listeners.Remove(d);
        public void RemoveAllListeners() => listeners.Clear();
        protected Delegate[] Listeners => listeners.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() { foreach (UnityAction l in Listeners) l(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        /// <summary>
        /// Removes only the first matching registration, while Unity removes every runtime call
        /// with the same target and method.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in Listeners) l(arg0); }
    }
}
