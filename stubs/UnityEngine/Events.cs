// Stand-in for UnityEngine.Events and the pointer part of UnityEngine.EventSystems (not Unity):
// listeners run in the order they were added; the host sends pointer events to an object, and they
// go to the nearest object up the hierarchy that handles them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>The host's pointer: sends enter, exit, down, up and click to an object.</summary>
    public static class PointerInput
    {
        /// <summary>Sends one pointer event; returns the object that handled it, or null.</summary>
        public static GameObject Send<T>(GameObject target, Action<T, PointerEventData> call) where T : class, IEventSystemHandler
        {
            var data = new PointerEventData();
            for (Transform t = target != null ? target.transform : null; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                {
                    if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                    try { call(h, data); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return t.gameObject;
            }
            return null;
        }

        public static GameObject Enter(GameObject target) { return Send<IPointerEnterHandler>(target, (h, d) => h.OnPointerEnter(d)); }
        public static GameObject Exit(GameObject target) { return Send<IPointerExitHandler>(target, (h, d) => h.OnPointerExit(d)); }
        public static GameObject Down(GameObject target) { return Send<IPointerDownHandler>(target, (h, d) => h.OnPointerDown(d)); }
        public static GameObject Up(GameObject target) { return Send<IPointerUpHandler>(target, (h, d) => h.OnPointerUp(d)); }

        /// <summary>A whole click: down, up, then click.</summary>
        public static GameObject Click(GameObject target)
        {
            GameObject down = Down(target);
            GameObject up = Up(target);
            return Send<IPointerClickHandler>(target, (h, d) => h.OnPointerClick(d)) ?? down ?? up;
        }

        /// <summary>The full-screen raycast target drawn above the object that would catch the
        /// pointer first (a stretched, active Graphic with raycastTarget on), or null.</summary>
        public static GameObject BlockerOf(GameObject target)
        {
            List<GameObject> order = EngineLoop.AllSceneObjects();
            int index = order.IndexOf(target);
            for (int i = order.Count - 1; i > index; i--)
            {
                GameObject go = order[i];
                if (!go.activeInHierarchy || target.transform.IsChildOf(go.transform) || go.transform.IsChildOf(target.transform)) continue;
                var g = go.GetComponent<UnityEngine.UI.Graphic>();
                if (g != null && g.isActiveAndEnabled && g.raycastTarget && go.transform is RectTransform rt && rt.IsStretched && BlocksRaycasts(go))
                    return go;
            }
            return null;
        }

        static bool BlocksRaycasts(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup cg = t.GetComponent<CanvasGroup>();
                if (cg != null && !cg.blocksRaycasts) return false;
            }
            return true;
        }
    }
}
