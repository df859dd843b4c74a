using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace CaltaDex.UI
{
    /// <summary>
    /// A confirmation window: a message and yes/no buttons ("yesno"), or a yes button only ("ok").
    /// Close fades it out and destroys it; the yes-end event runs after that when yes was chosen.
    /// </summary>
    public class DialogObjectController : UIBaseObjectController
    {
        public ImageController background;
        [SerializeField] private TextMeshProUGUI messageText;
        [SerializeField] private ButtonController yesButton;
        [SerializeField] private ButtonController noButton;
        [SerializeField] private float fadeTime = 0.2f;

        public bool noFlag;
        public bool yesFlag;
        public bool isClose;

        private UnityAction yesEndEvent;
        private bool closing;
        private readonly string directory = "common/";

        private void Awake()
        {
            CaltaDex.System.DBUtility db = CaltaDex.System.DBUtility.GetInstance();
            db.UISetupFromDB(background, directory, "common_dialog_bg");
            db.UISetupFromDB(yesButton, directory, "common_dialog_yes");
            db.UISetupFromDB(noButton, directory, "common_dialog_no");
            db.UISetupFromDB(messageText, "common_dialog_text");
        }

        /// <summary>
        /// Shows the message with the buttons of the button type; yes and no, when given, are
        /// added to the buttons' clicks.
        /// </summary>
        public void Show(string message, string buttonType, UnityAction yes, UnityAction no)
        {
            messageText.text = message;
            noButton.SetActive(buttonType != "ok");
            if (yes != null) yesButton.onClick.AddListener(yes);
            if (no != null) noButton.onClick.AddListener(no);
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.alpha = 0f;
            group.DOFade(1f, fadeTime).SetTarget(this);
        }

        public void SetDialogYesEndEvent(UnityAction action)
        {
            yesEndEvent = action;
        }

        public ButtonController GetYesButton()
        {
            return yesButton;
        }

        public ButtonController GetNoButton()
        {
            return noButton;
        }

        public void ChangeMessageText(string beforeText, string afterText)
        {
            messageText.text = messageText.text.Replace(beforeText, afterText);
        }

        /// <summary>
        /// Fades out, then the window is destroyed, isClose set and, after a yes, the yes-end event run.
        /// </summary>
        public void Close()
        {
            if (closing) return;
            closing = true;
            yesButton.SetInteractive(false);
            noButton.SetInteractive(false);
            GetComponent<CanvasGroup>().DOFade(0f, fadeTime).SetTarget(this).OnComplete(() =>
            {
                isClose = true;
                DestroyImmediate(gameObject);
                if (yesFlag) yesEndEvent?.Invoke();
            });
        }
    }
}
