// Stand-in for Unity's Transform and RectTransform (not Unity): the object hierarchy, sibling order,
// Find by path, local/world position (rotation and scale do not move children), UI layout values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else EngineLoop.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.isAsset) EngineLoop.roots.Add(gameObject);
            // Only the world position is kept, not rotation or scale as in Unity.
            if (worldPositionStays) position = world;
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) gameObject.Awaken();
            else if (wasActive && !nowActive) EngineLoop.Disable(gameObject);
        }

        List<Transform> Siblings { get { return parentTransform != null ? parentTransform.children : null; } }

        public int GetSiblingIndex()
        {
            List<Transform> s = Siblings;
            return s != null ? s.IndexOf(this) : EngineLoop.roots.IndexOf(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            // A root object is not moved, unlike Unity, which reorders scene roots.
            if (s == null) return;
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        /// <summary>A child by name, or a descendant by a slash path, inactive ones included.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentTransform) if (t == p) return true;
            return false;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal virtual void CopyFrom(Transform other)
        {
            local = other.local;
            localScale = other.localScale;
            localRotation = other.localRotation;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition { get { return local; } set { local = new Vector3(value.x, value.y, local.z); } }

        public Vector3 anchoredPosition3D { get { return local; } set { local = value; } }

        /// <summary>True when the rect is stretched over its whole parent.</summary>
        public bool IsStretched { get { return anchorMin == Vector2.zero && anchorMax == Vector2.one; } }

        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
