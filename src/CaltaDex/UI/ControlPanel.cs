using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// The full-screen panel behind a dialog or notice: it dims the screen by its alpha and takes
    /// the pointer, until the input is free again (StatusManager.isNotUserAction false).
    /// </summary>
    public class ControlPanel : MonoBehaviour
    {
        public void Show(float alpha)
        {
            gameObject.SetActive(true);
            GetComponent<CanvasGroup>().alpha = alpha;
        }

        private void Update()
        {
            if (!StatusManager.isNotUserAction)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
