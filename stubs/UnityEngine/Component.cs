// Stand-in for Unity's Component, Behaviour and MonoBehaviour (not Unity): Awake/Start/
// Update messages called by the frame loop, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool behaviourEnabled = true;

        public bool enabled
        {
            get { return behaviourEnabled; }
            // This setter only stores the flag, unlike Unity, which also sends OnEnable or
            // OnDisable when the value changes on an active object.
            set { behaviourEnabled = value; }
        }

        public bool isActiveAndEnabled { get { return behaviourEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            // This stub throws here, unlike Unity, which logs this message as an error and returns
            // null.
            if (!gameObject.activeInHierarchy)
                throw new InvalidOperationException("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray()) co.Stop();
            coroutines.Clear();
        }
    }
}
