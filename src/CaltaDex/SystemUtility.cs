using CaltaDex.AdvSystem;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Engine helpers for the UI: sizing to sprites, the control panel behind dialogs, closing
    /// overlay scenes.
    /// </summary>
    public class SystemUtility
    {
        private static SystemUtility instance = new SystemUtility();

        public static SystemUtility GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Sizes the object's rect to the sprite's pixel size; a null sprite changes nothing.
        /// </summary>
        public void ObjectSizeToSprite(GameObject obj, Sprite sprite)
        {
            if (sprite == null) return;
            obj.GetComponent<RectTransform>().sizeDelta = sprite.rect.size;
        }

        /// <summary>
        /// Puts the canvas's control panel back to its start: first among the canvas's children
        /// (behind everything, so that ShowControlPanel can lift it to just behind a window),
        /// shown (opaque) or hidden by flag.
        /// </summary>
        public void ResettingControlPanel(GameObject canvas, bool flag)
        {
            Transform panel = canvas.transform.Find("ControlPanel");
            if (panel == null) return;
            panel.SetAsFirstSibling();
            if (flag) panel.GetComponent<ControlPanel>().Show(1f);
            else panel.GetComponent<ControlPanel>().Hide();
        }

        /// <summary>
        /// Shows the control panel (the canvas's one when panel is null) at the sibling index with
        /// the alpha; it clears itself once the input is free again.
        /// </summary>
        public void ShowControlPanel(int siblingIndex, ControlPanel panel, float alpha)
        {
            if (panel == null)
            {
                panel = GameObject.Find("Canvas").transform.Find("ControlPanel").GetComponent<ControlPanel>();
            }
            panel.Show(alpha);
            panel.transform.SetSiblingIndex(siblingIndex < 0 ? 0 : siblingIndex);
        }

        /// <summary>
        /// Closes the top overlay scene.
        /// </summary>
        public void BackButton_Click(SceneManager.FadeType fade)
        {
            SceneManager.Instance.BackScene(fade);
        }
    }
}
