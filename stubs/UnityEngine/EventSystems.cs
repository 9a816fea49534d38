// Plain stand-in for the Unity engine's API: the event system, with host helpers that deliver pointer events.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system is ignored here, while Unity keeps it so the data can reach its input
        /// module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public Vector3 worldPosition;
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 scrollDelta { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static readonly EventFunction<IScrollHandler> scrollHandler = (h, d) => h.OnScroll((PointerEventData)d);

        static List<T> Handlers<T>(GameObject go)
        {
            var r = new List<T>();
            if (go != null && go.activeInHierarchy)
                foreach (var c in go.components.ToArray())
                    if (c is T t && (!(c is Behaviour b) || b.isActiveAndEnabled)) r.Add(t);
            return r;
        }

        // Calls every enabled handler on the object; exceptions are logged as Unity does.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var hs = Handlers<T>(target);
            foreach (var h in hs)
                try { functor(h, eventData); } catch (Exception e) { Debug.LogException(e); }
            return hs.Count > 0;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => Handlers<T>(go).Count > 0;

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root == null ? null : root.transform; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            var h = GetEventHandler<T>(root);
            if (h != null) Execute(h, eventData, callbackFunction);
            return h;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }
        private static GameObject hovered;

        protected override void OnEnable() { base.OnEnable(); current = this; }
        /// <summary>
        /// Disabling the current system leaves current null even while another is enabled, while
        /// Unity falls back to another enabled event system.
        /// </summary>
        protected override void OnDisable() { if (current == this) current = null; base.OnDisable(); }

        /// <summary>
        /// The pointer id is ignored, and the answer is whether the last object clicked or entered
        /// by the host, and not yet exited, is still active; Unity asks the input module whether
        /// that pointer is over a raycast hit.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => hovered != null && hovered.activeInHierarchy;

        static bool Hittable(GameObject go) => go != null && go.activeInHierarchy;

        static PointerEventData Data(GameObject target, Vector2? worldPosition)
        {
            // The position is a world point, the target's own position by default, where Unity's
            // PointerEventData.position is in screen pixels.
            var p = worldPosition ?? (Vector2)target.transform.position;
            var hit = new RaycastResult { gameObject = target, worldPosition = p };
            return new PointerEventData(current)
            {
                position = p, pointerCurrentRaycast = hit,
            };
        }

        // Host: a click on target (pointer down, then click), delivered up the hierarchy as the input module does.
        public static void Click(GameObject target, Vector2? worldPosition = null)
        {
            if (!Hittable(target)) return;
            hovered = target;
            var d = Data(target, worldPosition);
            var press = ExecuteEvents.ExecuteHierarchy(target, d, ExecuteEvents.pointerDownHandler)
                ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            var click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            if (click != null && click == press) ExecuteEvents.Execute(click, d, ExecuteEvents.pointerClickHandler);
        }

        // Host: mouse wheel over target.
        public static void Scroll(GameObject target, float delta)
        {
            if (!Hittable(target)) return;
            var d = Data(target, null);
            d.scrollDelta = new Vector2(0, delta);
            ExecuteEvents.ExecuteHierarchy(target, d, ExecuteEvents.scrollHandler);
        }

        // Host: the pointer enters target (every handler from it up to the root is told, as Unity does).
        public static void Enter(GameObject target)
        {
            if (!Hittable(target)) return;
            hovered = target;
            var d = Data(target, null);
            for (var t = target.transform; t != null; t = t.parent) ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerEnterHandler);
        }

        public static void Exit(GameObject target)
        {
            if (hovered == target) hovered = null;
            if (target == null) return;
            var d = Data(target, null);
            for (var t = target.transform; t != null; t = t.parent) ExecuteEvents.Execute(t.gameObject, d, ExecuteEvents.pointerExitHandler);
        }

        public static void BeginDrag(GameObject target)
        {
            if (!Hittable(target)) return;
            ExecuteEvents.ExecuteHierarchy(target, Data(target, null), ExecuteEvents.beginDragHandler);
        }
    }
}
