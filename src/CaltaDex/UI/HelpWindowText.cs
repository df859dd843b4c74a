using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CaltaDex.UI
{
    /// <summary>
    /// A help line: shows a control's help text while the pointer is over that control.
    /// </summary>
    public class HelpWindowText : MonoBehaviour
    {
        public void SetEnterShowText(string text, UIBaseObjectController target)
        {
            Hover hover = target.gameObject.AddComponent<Hover>();
            hover.window = this;
            hover.text = text;
        }

        private void Show(string text)
        {
            GetComponent<TextMeshProUGUI>().text = text;
        }

        /// <summary>Put on the control; tells the help line when the pointer comes and goes.</summary>
        public class Hover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
        {
            public HelpWindowText window;
            public string text;

            public void OnPointerEnter(PointerEventData eventData)
            {
                window.Show(text);
            }

            public void OnPointerExit(PointerEventData eventData)
            {
                window.Show(string.Empty);
            }
        }
    }
}
