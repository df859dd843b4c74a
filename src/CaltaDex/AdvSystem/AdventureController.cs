/*
 * Connects the story screen to the shared AdvSystemCore. Clicking the message window calls
 * core.Next, and TextShown fills the text field. The window and the menu button go into the
 * wrappers, which the core clears when the scenario runs out. Initialize ends with Begin, which
 * starts a scenario that was loaded before this screen existed. A right click opens the same menu
 * as the menu button.
 */
using CaltaDex.System;
using CaltaDex.UI;
using TMPro;
using UnityEngine;
using ZettaiJoteiToshi;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The story screen: a message window that goes on to the next line when clicked, and a menu
    /// button (or a right click) for the pop-up menu.
    /// </summary>
    public class AdventureController : ScreenController
    {
        [SerializeField] private ButtonController messageWindow;
        [SerializeField] private TextMeshProUGUI messageText;
        [SerializeField] private ButtonController menuButton;

        private readonly string directory = "common/";
        private AdvSystemCore core;

        public override void Initialize()
        {
            core = GameManager.Instance.AdvSystemCore;
            DBUtility.GetInstance().UISetupFromDB(messageWindow, directory, messageWindow.name);
            DBUtility.GetInstance().UISetupFromDB(messageText, messageText.name);
            DBUtility.GetInstance().UISetupFromDB(menuButton, directory, menuButton.name);
            messageWindow.onClick.AddListener(core.Next);
            menuButton.onClick.AddListener(OpenMenu);
            GameManager.Instance.WrapperManager.GraphicWrapper.Add(messageWindow.gameObject);
            GameManager.Instance.WrapperManager.SelectWrapper.Add(menuButton.gameObject);
            // The handler is attached before Begin, so the first text reaches the field.
            core.TextShown += ShowText;
            core.Begin();
        }

        private void ShowText(string text)
        {
            messageText.text = text;
        }

        private void OpenMenu()
        {
            SceneManager.Instance.AddScene(new GamePopUpMenuSceneController());
        }

        public void UpdateScene()
        {
            if (Input.GetMouseButtonDown(1) && !SceneManager.Instance.IsFading)
            {
                OpenMenu();
            }
        }

        private void OnDestroy()
        {
            // core is still null if Initialize never ran; removing the handler stops the core from
            // writing into a destroyed text field.
            if (core != null) core.TextShown -= ShowText;
        }
    }
}
