// Plain stand-in for the Unity engine's API: Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] private GameObject m_GameObject;

        /// <summary>
        /// Stub-only hook with no Unity counterpart: it sets the owner, joins the object's
        /// component list and, for a Behaviour, the loop's list.
        /// </summary>
        internal void Attach(GameObject go)
        {
            m_GameObject = go;
            go.components.Add(this);
            if (this is Behaviour b) PlayerLoop.behaviours.Add(b);
        }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        [NonSerialized] internal bool awoken, started, enabledState;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!gameObject.activeInHierarchy) return;
                if (value) PlayerLoop.Wake(this);
                else if (enabledState) { enabledState = false; PlayerLoop.Send(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled => enabledState && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: " + name + " is not active, so the routine does not run");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

    }
}
