using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex
{
    /// <summary>
    /// Base of the engine's UI controls: sprite set-up by key, visibility, and the layout position
    /// and size, which are the RectTransform's anchored position and size.
    /// </summary>
    public class UIBaseObjectController : MonoBehaviour
    {
        /// <summary>
        /// Puts the sprite "&lt;dir&gt;/&lt;name&gt;" on this object's Image and sizes the object to it.
        /// An empty key changes nothing.
        /// </summary>
        public virtual void SetupComponent(string spriteKey)
        {
            Image image = GetComponent<Image>();
            if (image == null || string.IsNullOrEmpty(spriteKey)) return;
            image.sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(spriteKey);
            image.SetNativeSize();
        }

        public void SetActive(bool flag)
        {
            gameObject.SetActive(flag);
        }

        public bool IsActive()
        {
            return gameObject.activeSelf;
        }

        public void SetPosition(double x, double y)
        {
            RectTransform rect = (RectTransform)transform;
            rect.anchoredPosition3D = new Vector3((float)x, (float)y, rect.anchoredPosition3D.z);
        }

        public void SetPosition(Vector3 position)
        {
            ((RectTransform)transform).anchoredPosition3D = position;
        }

        public Vector3 GetPosition()
        {
            return ((RectTransform)transform).anchoredPosition3D;
        }

        public void SetSize(float width, float height)
        {
            ((RectTransform)transform).sizeDelta = new Vector2(width, height);
        }

        public Vector2 GetSize()
        {
            return ((RectTransform)transform).sizeDelta;
        }

        /// <summary>
        /// The descendant of root at a slash path ("Slider/Fill Area/Fill"), or null.
        /// </summary>
        public GameObject FindChild(GameObject root, string path)
        {
            Transform child = root.transform.Find(path);
            return child != null ? child.gameObject : null;
        }
    }
}
