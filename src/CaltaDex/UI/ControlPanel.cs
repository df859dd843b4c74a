using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// The full-screen panel behind a dialog or notice. Shown, it dims the screen by its alpha and
    /// takes the pointer; it goes clear and lets the pointer through once the input is free again
    /// (StatusManager.isNotUserAction false). It stays active so that it can be found.
    /// </summary>
    public class ControlPanel : MonoBehaviour
    {
        public void Show(float alpha)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.alpha = alpha;
            group.blocksRaycasts = true;
        }

        public void Hide()
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.alpha = 0f;
            group.blocksRaycasts = false;
        }

        private void Update()
        {
            if (!StatusManager.isNotUserAction)
            {
                Hide();
            }
        }
    }
}
