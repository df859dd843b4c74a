// Stand-in for Unity's GameObject (not Unity): name, active state, components, Find by name or path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfFlag = true;
        [NonSerialized] internal bool dontDestroyOnLoad;
        [NonSerialized] internal bool isAsset;

        public GameObject(string name) : this(name, false, true) { }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, true)
        {
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal GameObject(string name, bool rect, bool inScene)
        {
            this.name = name;
            Transform tr = rect ? new RectTransform() : new Transform();
            tr.gameObject = this;
            components.Add(tr);
            transform = tr;
            if (inScene) EngineLoop.roots.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } internal set { activeSelfFlag = value; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag) return false;
                Transform p = transform.parentTransform;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now) Awaken();
            else if (was && !now) EngineLoop.Disable(this);
        }

        /// <summary>Runs Awake on every script of the tree that is now active.</summary>
        internal void Awaken() { if (activeInHierarchy) EngineLoop.Enable(this); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    var rt = new RectTransform();
                    rt.CopyFrom(transform);
                    rt.gameObject = this;
                    components[0] = rt;
                    transform = rt;
                }
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            // Adding a script to an active object sends Awake only; Unity also sends OnEnable
            // right after it.
            if (activeInHierarchy) EngineLoop.EnableComponent(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list, includeInactive);
        }

        /// <summary>Finds an active object by name, or by a path from a root object ("Canvas/ControlPanel").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in EngineLoop.roots.ToArray())
                {
                    if (root.destroyed || root.name != parts[0]) continue;
                    Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.AllSceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
