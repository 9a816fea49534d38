// Plain stand-in for the Unity engine's API: GameObject (its transform is always a RectTransform).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool m_Active = true, isAsset;
        [NonSerialized] internal SceneData sceneData;
        /// <summary>
        /// Any int is kept here, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            var t = new RectTransform();
            t.Attach(this);
            sceneData = PlayerLoop.building ?? SceneManager.active;
            PlayerLoop.objects.Add(this);
        }

        // A prefab asset: it and what is parented under it never get lifecycle messages.
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name) { isAsset = true };
            PlayerLoop.objects.Remove(go);
            return go;
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => m_Active;
        internal bool ActiveChain => m_Active && (transform.parent == null || transform.parent.gameObject.ActiveChain);
        internal bool IsAsset => transform.root.gameObject.isAsset;
        public bool activeInHierarchy => !destroyed && ActiveChain && !IsAsset;

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (!was && activeInHierarchy) PlayerLoop.Activate(this);
            else if (was && !activeInHierarchy) PlayerLoop.Deactivate(this, true);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Asking for a Transform type gives back the existing transform, while Unity logs an
            // error and returns null.
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.types)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            PlayerLoop.InitSerialized(c, 0);
            if (c is Behaviour b && activeInHierarchy) PlayerLoop.Wake(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            if (includeInactive || ActiveChain) Collect(transform, r, includeInactive);
            return r.ToArray();
        }
        static void Collect<T>(Transform t, List<T> r, bool inactive)
        {
            r.AddRange(t.gameObject.components.OfType<T>());
            foreach (var c in t.children) if (inactive || c.gameObject.m_Active) Collect(c, r, inactive);
        }
        /// <summary>
        /// Inactive objects are searched too, while Unity's default skips components on inactive
        /// objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        // Finds an active object by name, or by a path like "/A/B".
        public static GameObject Find(string name)
        {
            var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            var rest = string.Join("/", parts.Skip(1));
            foreach (var go in PlayerLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (name.StartsWith("/") || parts.Length > 1)
                {
                    if (go.transform.parent != null || go.name != parts[0]) continue;
                    var t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else if (go.name == name) return go;
            }
            return null;
        }
    }
}
