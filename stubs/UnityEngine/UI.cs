// Plain stand-in for the Unity engine's API: UI components (UnityEngine.UI); values are kept, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector2 uv0, uv1;
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<UIVertex> verts = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// The body is empty, so no layout is ever rebuilt here. Unity queues the rect's layout to
        /// be rebuilt before the canvas next renders.
        /// </summary>
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    // A graphic made dirty (enabled, or its look changed) has its mesh and material built again at the end of the frame.
    public abstract class Graphic : UIBehaviour
    {
        internal static readonly List<Graphic> dirty = new List<Graphic>();
        private Color m_Color = Color.white;
        [NonSerialized] private Material m_Material;
        [NonSerialized] private bool vertsDirty, materialDirty;

        public virtual Color color { get => m_Color; set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
        public RectTransform rectTransform => (RectTransform)transform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        // Each graphic draws with a blank material of its own.
        public Material materialForRendering => m_Material ??= new Material();

        protected override void OnEnable() { base.OnEnable(); SetVerticesDirty(); SetMaterialDirty(); }
        public void SetVerticesDirty() { vertsDirty = true; if (!dirty.Contains(this)) dirty.Add(this); }
        public void SetMaterialDirty() { materialDirty = true; if (!dirty.Contains(this)) dirty.Add(this); }

        protected virtual void UpdateMaterial() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }

        internal static void RebuildDirty()
        {
            foreach (var g in dirty.ToArray())
            {
                dirty.Remove(g);
                if (!g || !g.IsActive()) continue;
                try
                {
                    if (g.vertsDirty) { g.vertsDirty = false; g.OnPopulateMesh(new VertexHelper()); }
                    if (g.materialDirty) { g.materialDirty = false; g.UpdateMaterial(); }
                }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class Image : Graphic
    {
        private float m_FillAmount = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
    }

    public class Text : Graphic
    {
        private string m_Text = "";
        /// <summary>
        /// Every set marks the vertices dirty, even when the text is unchanged. Unity's Text skips
        /// that when the new value equals the old one.
        /// </summary>
        public virtual string text { get => m_Text; set { m_Text = value ?? ""; SetVerticesDirty(); } }
        public int fontSize { get; set; } = 16;
    }

    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool IsInteractable() => m_Interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // A click from any pointer button counts here, because eventData is never read.
            // Unity's Button reacts only to the left button.
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, the pressed pointer button is ignored here, while Unity's Toggle
            // flips only on a left click.
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable, IPointerDownHandler
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        private float m_MinValue, m_MaxValue = 1, m_Value;
        private bool m_WholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value); } }
        public virtual float value { get => m_Value; set => Set(value); }
        protected virtual void Set(float input)
        {
            var v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
        // Like Unity: a press moves the handle to the pointer, along x over the slider's rect.
        public void OnPointerDown(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            var r = ((RectTransform)transform).rect;
            value = Mathf.Lerp(m_MinValue, m_MaxValue, (eventData.position.x - transform.position.x - r.x) / r.width);
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            public string text;
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;
        private DropdownEvent m_OnValueChanged = new DropdownEvent();
        public Text captionText { get; set; }
        public bool IsExpanded { get; private set; }

        public DropdownEvent onValueChanged => m_OnValueChanged;
        // Like Unity: ignored when unchanged or when there are no options; clamped to the options.
        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                RefreshShownValue();
                m_OnValueChanged.Invoke(m_Value);
            }
        }
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = m_Options.Count > 0 ? m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)].text : "";
        }
        public void AddOptions(List<string> list) { foreach (var s in list) m_Options.Add(new OptionData { text = s }); RefreshShownValue(); }

        // Like Unity: the expanded dropdown shows a list with an item an option ("list/item0", ...);
        // clicking an item selects its option and closes the list.
        private GameObject m_List;
        public void Show()
        {
            if (!IsActive() || !IsInteractable() || IsExpanded) return;
            IsExpanded = true;
            m_List = new GameObject("list");
            m_List.transform.SetParent(transform, false);
            for (var i = 0; i < m_Options.Count; i++)
            {
                var index = i;
                var item = new GameObject("item" + i);
                item.transform.SetParent(m_List.transform, false);
                item.AddComponent<Text>().text = m_Options[i].text;
                item.AddComponent<Button>().onClick.AddListener(() => { value = index; Hide(); });
            }
        }
        public void Hide() { IsExpanded = false; if (m_List != null) Object.Destroy(m_List); m_List = null; }
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
    }
}
