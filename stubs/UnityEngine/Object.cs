// Plain stand-in for the Unity engine's API: base of every engine object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        // By reference, so List.Remove never takes another destroyed object for this one.
        public override bool Equals(object o) => ReferenceEquals(this, o) || o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        // Deferred to the end of the frame.
        public static void Destroy(Object obj) { if (obj) PlayerLoop.toDestroy.Add(obj); }

        public static Object Instantiate(Object original, Transform parent) =>
            original ? PlayerLoop.Clone(original, parent) : throw new ArgumentException("Instantiate: nothing to copy");
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        // The clone is placed before its components wake.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)PlayerLoop.Clone(original, parent, t => { t.position = position; t.rotation = rotation; });

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var go in PlayerLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) r.Add(g);
                foreach (var c in go.components) if (c is T t) r.Add(t);
            }
            return r.ToArray();
        }
    }
}
