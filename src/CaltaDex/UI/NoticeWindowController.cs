using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace CaltaDex.UI
{
    /// <summary>
    /// A notice: a message with an optional icon that fades in, stays, fades out and destroys
    /// itself, then runs its end events in the order they were added.
    /// </summary>
    public class NoticeWindowController : UIBaseObjectController, IPointerClickHandler
    {
        public enum PositionType
        {
            IconLeft,
        }

        public enum AnimationType
        {
            FadeInNormal,
            None,
        }

        [SerializeField] private ImageController background;
        [SerializeField] private ImageController icon;
        [SerializeField] private TextMeshProUGUI messageText;
        /// <summary>Seconds the notice stays between its fades.</summary>
        [SerializeField] private float displayTime = 1.5f;

        private UnityAction endEvent;
        private bool clicked;
        private bool ended;
        private readonly string directory = "common/";

        private void Awake()
        {
            CaltaDex.System.DBUtility db = CaltaDex.System.DBUtility.GetInstance();
            db.UISetupFromDB(background, directory, "common_notice_bg");
            db.UISetupFromDB(icon, directory, "common_notice_icon");
            db.UISetupFromDB(messageText, "common_notice_text");
        }

        /// <summary>
        /// The message, the icon sprite key ("" for none), where the icon sits (left) and the text colour.
        /// </summary>
        public void SetParam(string message, string iconImage, PositionType position, string htmlColor)
        {
            messageText.text = message;
            Color color;
            if (ColorUtility.TryParseHtmlString(htmlColor, out color))
            {
                messageText.color = color;
            }
            icon.SetActive(iconImage != string.Empty);
            icon.SetupComponent(iconImage);
        }

        public void SetIconImagePosition(Vector2 position)
        {
            icon.SetPosition(position.x, position.y);
        }

        /// <summary>
        /// Fades in over time seconds (at once with None), stays, fades out. With autoClose false it
        /// stays until it is clicked.
        /// </summary>
        public void Show(AnimationType animation, float time, bool autoClose)
        {
            StartCoroutine(Run(animation == AnimationType.None ? 0f : time, autoClose));
        }

        private IEnumerator Run(float time, bool autoClose)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.alpha = 0f;
            yield return Wait(group.DOFade(1f, time));
            if (autoClose)
            {
                yield return new WaitForSeconds(displayTime);
            }
            else
            {
                yield return new WaitUntil(() => clicked);
            }
            yield return Wait(group.DOFade(0f, time));
            UnityAction events = endEvent;
            ended = true;
            DestroyImmediate(gameObject);
            events?.Invoke();
        }

        /// <summary>
        /// A notice taken away with its screen before it ended frees the input it held.
        /// </summary>
        private void OnDestroy()
        {
            if (!ended)
            {
                StatusManager.isNotUserAction = false;
            }
        }

        private static IEnumerator Wait(Tween tween)
        {
            while (tween.IsActive())
            {
                yield return null;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            clicked = true;
        }

        /// <summary>
        /// Adds an event run after the notice has gone; earlier ones stay.
        /// </summary>
        public void SetEndEvent(UnityAction method)
        {
            endEvent += method;
        }

        public void ChangeMessageText(string beforeText, string afterText)
        {
            messageText.text = messageText.text.Replace(beforeText, afterText);
        }
    }
}
