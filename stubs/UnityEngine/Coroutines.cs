// Plain stand-in for the Unity engine's API: coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    // Polled once a frame through keepWaiting.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float waitTime;
        private float until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.unscaledTime + waitTime;
                if (Time.unscaledTime < until) return true;
                until = -1;
                return false;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_Completed;
        public bool isDone { get; private set; }
        // Like Unity, a handler added after completion is called at once.
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }
        internal void Complete()
        {
            isDone = true;
            var c = m_Completed; m_Completed = null;
            c?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object wait;
        private int stepFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            PlayerLoop.coroutines.Remove(this);
        }

        internal bool Ready()
        {
            if (done || stepFrame == Time.frameCount) return false;
            switch (wait)
            {
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value, null or a YieldInstruction of another kind, lets the
                // routine resume on its next frame's step, so no such instruction gets the timing
                // Unity gives its own kinds such as WaitForSeconds.
                default: return true;
            }
        }

        // Runs the routine to its next wait; nested IEnumerators (custom yield instructions too) run in place.
        internal void Step()
        {
            stepFrame = Time.frameCount;
            wait = null;
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator inner && !(top is CustomYieldInstruction)) { stack.Push(inner); continue; }
                wait = cur;
                return;
            }
        }
    }
}
