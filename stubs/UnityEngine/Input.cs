// Plain stand-in for the Unity engine's API: Input, fed by the host (keys; there are no touches).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        private static readonly Touch[] touches = new Touch[0];

        // Host: the key counts as pressed during the next frame only.
        public static void PressKey(KeyCode key) => pending.Add(key);

        internal static void BeginFrame()
        {
            down.Clear(); down.UnionWith(pending); pending.Clear();
        }
        internal static void EndFrame() => down.Clear();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public enum TouchPhase { Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; }
    }

    public enum KeyCode { Alpha1, Alpha2, P, R }
}
