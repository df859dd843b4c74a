// Stand-in for Unity's player loop (not Unity). The host (player/ or a test) calls Step() once per
// frame: time advances by 1/60 s, scripts get Start and Update, coroutines resume, animators
// and sounds advance, DOTween tweens run, then destroyed objects go and the frame's input
// is cleared.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Exception> errors = new List<Exception>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static double clock;

        /// <summary>Exceptions that scripts, coroutines, events and tweens threw and Unity would only log.</summary>
        public static IList<Exception> Errors { get { return errors; } }

        /// <summary>The root objects of the scene, in order.</summary>
        public static IList<GameObject> Roots { get { return roots.AsReadOnly(); } }

        /// <summary>Makes Input.GetMouseButtonDown(button) true during the next frame.</summary>
        public static void PressMouseButton(int button) { Input.down[button] = true; }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            clock += FrameTime;
            // Every frame here lasts exactly FrameTime, so game time is always frame count times
            // 1/60 s; in Unity, Time.deltaTime follows the real time each frame took.
            Time.deltaTime = FrameTime;
            Time.time = (float)clock;
            Time.frameCount++;

            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour mb in scripts)
                if (!mb.started && Live(mb)) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in scripts)
                if (mb.started && Live(mb)) Send(mb, "Update");
            foreach (MonoBehaviour mb in ActiveScripts())
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (Live(mb)) co.Tick();
            foreach (GameObject go in AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is ITicked t && !c.destroyed && (!(c is Behaviour b) || b.enabled)) t.Tick(FrameTime);
            }
            try { DG.Tweening.Core.TweenManager.Update(FrameTime); }
            catch (Exception e) { Debug.LogException(e); }

            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Array.Clear(Input.down, 0, Input.down.Length);
        }

        /// <summary>Destroys every scene object, tween, pending input and error: a fresh empty world.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            pendingDestroy.Clear();
            errors.Clear();
            Array.Clear(Input.down, 0, Input.down.Length);
            DG.Tweening.Core.TweenManager.Reset();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> ActiveScripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in AllSceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken) list.Add(mb);
            return list;
        }

        /// <summary>Every object in the scene, depth first in hierarchy (drawing) order.</summary>
        public static List<GameObject> AllSceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Walk(r.transform, list);
            return list;
        }

        static void Walk(Transform t, List<GameObject> list)
        {
            if (t.destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) Walk(c, list);
        }

        /// <summary>Calls a Unity message (Awake, Start, Update, ...) if the script declares it.</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            string key = type.FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                m = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m == null) return;
            // The invoked method's return value is dropped, so a Start declared as IEnumerator
            // only creates its enumerator and its body never runs; Unity runs such a Start as a
            // coroutine.
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void EnableComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            // Only Awake is sent, once per script, and OnEnable is never sent; Unity calls
            // OnEnable each time a script becomes enabled on an active object.
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
        }

        internal static void Enable(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) EnableComponent(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        internal static void Disable(GameObject go)
        {
            // Deactivating only stops coroutines here and sends no OnDisable, unlike Unity.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) mb.StopAllCoroutines();
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Disable(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        mb.StopAllCoroutines();
                        Send(mb, "OnDestroy");
                    }
                    c.destroyed = true;
                }
                Transform p = go.transform.parentTransform;
                if (p != null) p.children.Remove(go.transform);
                else roots.Remove(go);
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                // A destroyed Transform is ignored without a message; Unity also keeps it but logs
                // an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    mb.StopAllCoroutines();
                    Send(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }
    }

    /// <summary>Components that advance with game time (animators, particles, sounds).</summary>
    internal interface ITicked { void Tick(float deltaTime); }
}
