// Plain stand-in for the Unity engine's API: Transform and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// SetParent with worldPositionStays keeps only the world position and rotation here, while
    /// Unity also changes the local scale so that the world scale stays the same.
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] private Vector3 m_LocalPosition;
        [NonSerialized] private Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] private Vector3 m_Scale = Vector3.one;

        // World values are worked out through the parents, so children follow a moving parent.
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 localScale { get => m_Scale; set => m_Scale = value; }
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 up => rotation * Vector3.up;

        public Transform parent => m_Parent;
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            var wp = position; var wr = rotation;
            var go = gameObject;
            bool was = go.activeInHierarchy;
            var oldScene = root.gameObject.sceneData;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            if (p != null) p.children.Add(this);
            else go.sceneData = oldScene;
            if (worldPositionStays) { position = wp; rotation = wr; }
            bool now = go.activeInHierarchy;
            if (!was && now) PlayerLoop.Activate(go);
            else if (was && !now) PlayerLoop.Deactivate(go, !go.IsAsset);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(Mathf.Clamp(index, 0, m_Parent.children.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_Scale, p);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Div(v.x, m_Scale.x), Div(v.y, m_Scale.y), Div(v.z, m_Scale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // Here anchoredPosition is just the local x and y, with no anchors or pivot taken into
            // account. Unity measures it from the anchor reference point, so the two agree only
            // when the anchors sit at the parent's pivot.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        // Centred on the object.
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
