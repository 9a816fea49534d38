// Plain stand-in for the Unity engine's API: the host's frame driver plus the lifecycle, cloning and destroy machinery.
#pragma warning disable SYSLIB0050 // Unity's own serialization rules are what is wanted here
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Every frame lasts exactly 1/30 s of unscaled time here, while Unity's frame time varies.
        /// </summary>
        const float FrameTime = 1 / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static SceneData building;
        internal static int deferDepth;
        static readonly List<GameObject> deferred = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Runs frames until `seconds` of unscaled time have passed.
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }

        /// <summary>
        /// No FixedUpdate, physics or rendering step runs in this frame, while Unity's frame has
        /// them.
        /// </summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            foreach (var a in nextFrame.ToArray()) { nextFrame.Remove(a); Guard(a); }
            foreach (var b in behaviours.ToArray())
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; StartMessage(b); }
            foreach (var b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (var c in coroutines.ToArray()) if (c.Ready()) c.Step();
            foreach (var b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            UI.Graphic.RebuildDirty();
            while (toDestroy.Count > 0)
            {
                var o = toDestroy[0]; toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

        static void StartMessage(Behaviour b)
        {
            if (Send(b, "Start") is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
        }

        // Calls a message method by name: the most derived declaration, whatever its access.
        internal static object Send(Component c, string msg)
        {
            var t = c.GetType();
            if (!methods.TryGetValue((t, msg), out var m))
            {
                for (var x = t; x != null && m == null; x = x.BaseType)
                    m = x.GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(t, msg)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        // Awake (once) and OnEnable for a behaviour whose object is active.
        internal static void Wake(Behaviour b)
        {
            if (deferDepth > 0) { deferred.Add(b.gameObject); return; }
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.enabledState && !b.destroyed && b.gameObject.activeInHierarchy) { b.enabledState = true; Send(b, "OnEnable"); }
        }

        static List<GameObject> Subtree(GameObject root)
        {
            var r = new List<GameObject>();
            void Walk(Transform t) { r.Add(t.gameObject); foreach (var c in t.children.ToArray()) Walk(c); }
            Walk(root.transform);
            return r;
        }

        internal static void Activate(GameObject root)
        {
            if (deferDepth > 0) { deferred.Add(root); return; }
            foreach (var go in Subtree(root))
                foreach (var c in go.components.ToArray()) if (c is Behaviour b) Wake(b);
        }

        internal static void Deactivate(GameObject root, bool messages)
        {
            foreach (var go in Subtree(root))
                foreach (var c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.enabledState) { b.enabledState = false; if (messages) Send(b, "OnDisable"); }
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
        }

        internal static void Defer() => deferDepth++;
        // Ends a deferral: every object that wanted activation meanwhile (roots of `scene` first) gets its messages.
        internal static void Flush(SceneData scene = null)
        {
            if (--deferDepth > 0) return;
            var list = scene == null ? new List<GameObject>() : objects.Where(o => o.sceneData == scene && o.transform.parent == null).ToList();
            list.AddRange(deferred); deferred.Clear();
            foreach (var go in list) if (go.activeInHierarchy) Activate(go);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go);
                Deactivate(go, go.activeInHierarchy);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray()) if (c is Behaviour b && b.awoken && !b.destroyed) Send(b, "OnDestroy");
                go.transform.m_Parent?.children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (var g in all)
                {
                    foreach (var c in g.components) { c.destroyed = true; if (c is Behaviour b) behaviours.Remove(b); }
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroy: a Transform goes only with its GameObject"); return; }
                if (c is Behaviour b)
                {
                    if (b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                    if (b.awoken) Send(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- serialization rules (what Unity's serializer would keep) ----

        static IEnumerable<FieldInfo> Fields(Type t, bool engineFields)
        {
            for (var x = t; x != null && x != typeof(object); x = x.BaseType)
                foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || engineFields && x.Assembly == typeof(Object).Assembly))
                        yield return f;
        }
        internal static IEnumerable<FieldInfo> SerializedFields(Type t) => Fields(t, false);

        static bool IsPlain(Type t) => t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t)
            && !typeof(Object).IsAssignableFrom(t) && !t.IsArray && t.Assembly != typeof(object).Assembly;
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlain(t)
            || t.IsArray && Copyable(t.GetElementType()) || IsList(t) && Copyable(t.GetGenericArguments()[0]);

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // Null serialized fields of plain [Serializable] types get an instance, and arrays and lists an
        // empty one, as Unity's serializer does.
        internal static void InitSerialized(object o, int depth)
        {
            if (depth > 7) return;
            foreach (var f in SerializedFields(o.GetType()))
                if (f.GetValue(o) == null && (f.FieldType.IsArray || IsList(f.FieldType)) && Copyable(f.FieldType))
                    f.SetValue(o, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : New(f.FieldType));
                else if (f.GetValue(o) == null && IsPlain(f.FieldType) && f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    var v = New(f.FieldType);
                    f.SetValue(o, v);
                    InitSerialized(v, depth + 1);
                }
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
                return r;
            }
            if (IsList(t))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(Copy(e, map, depth));
                return l;
            }
            if (depth > 10) return null;
            var n = New(t);
            CopyFields(v, n, map, depth + 1, false);
            return n;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth, bool engineFields)
        {
            foreach (var f in Fields(from.GetType(), engineFields))
                if (Copyable(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            if (original is GameObject go) return CloneTree(go, parent, new Dictionary<Object, Object>(), place);
            if (original is Component comp)
            {
                var map = new Dictionary<Object, Object>();
                CloneTree(comp.gameObject, parent, map, place);
                return map[comp];
            }
            var copy = (Object)New(original.GetType());
            CopyFields(original, copy, new Dictionary<Object, Object>(), 0, true);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, Action<Transform> place)
        {
            Defer();
            GameObject root;
            var pairs = new List<(Component, Component)>();
            try
            {
                GameObject Make(GameObject s, Transform p)
                {
                    // The clone keeps the source name here, while Unity appends "(Clone)" to it.
                    var g = new GameObject(s.name) { layer = s.layer, m_Active = false };
                    map[s] = g;
                    RectTransform st = (RectTransform)s.transform, gt = (RectTransform)g.transform;
                    map[st] = gt;
                    if (p != null) gt.SetParent(p, false);
                    g.m_Active = s.m_Active;
                    gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
                    gt.sizeDelta = st.sizeDelta;
                    foreach (var c in s.components.Skip(1))
                    {
                        var n = (Component)Activator.CreateInstance(c.GetType(), true);
                        n.Attach(g);
                        map[c] = n;
                        pairs.Add((c, n));
                    }
                    foreach (var ch in st.children.ToArray()) Make(ch.gameObject, gt);
                    return g;
                }
                root = Make(src, parent);
                foreach (var (s, n) in pairs) { CopyFields(s, n, map, 0, true); InitSerialized(n, 0); }
            }
            finally { Flush(); }
            place?.Invoke(root.transform);
            if (root.activeInHierarchy) Activate(root);
            return root;
        }
    }
}
