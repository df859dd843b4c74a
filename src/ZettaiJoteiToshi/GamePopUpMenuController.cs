/*
 * Drives an in-game popup menu. Initialize styles the background and buttons from database rows,
 * wires each button's hover sound and click handler, and keeps the buttons disabled while the menu
 * tweens in. It re-enables them, and allows right-click closing, only when that tween completes. A
 * click plays the button's click sound, runs the back action with no fade, and then dispatches on
 * the button name to the matching ADV system command. UpdateScene is meant to be polled and
 * ignores input while the scene manager is fading.
 */
using System.Collections.Generic;
using UnityEngine;
using CaltaDex.UI;
using UnityEngine.Events;
using CaltaDex.AdvSystem;


namespace ZettaiJoteiToshi
{
    public class GamePopUpMenuController : CaltaDex.UIBaseObjectController
    {
        //アルファ用黒パネル
        [SerializeField] private UnityEngine.UI.Image blackPanel;
        [SerializeField] private ImageController bgImage;
        [SerializeField] private CaltaDex.UIBaseObjectController uiObject;
        [SerializeField] private List<ButtonController> buttonList;
        /// <summary>
        /// Set true only in the slide-in tween's completion callback, so right-click cannot trigger
        /// the back action before the menu has arrived.
        /// </summary>
        private bool moveFlag = false;
        private readonly string directory = "common/";

        public void Initialize()
        {
            // The background's database row supplies disp_y, which is used below for both the
            // start and target vertical position.
            G_Uigis bgUigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(bgImage.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(bgImage, directory, bgImage.name);
            foreach (var button in buttonList)
            {
                DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(button, directory, button.name, false,false);
                // Each lambda captures the loop variable, which C# 5 and later scopes per
                // iteration, so every handler reports its own button's name.
                button.onEnter.AddListener(() =>
                {
                    SystemUtility_ZettaiJoteiToshi.NormalButtonSelect(button.name);
                });

                button.onClick.AddListener(() =>
                {
                    SystemUtility_ZettaiJoteiToshi.ButtonClick(button.name);
                    ClickButton(button.name);
                });
                // Buttons stay non-interactive until the tween callback re-enables them, so clicks
                // during the slide-in are ignored.
                button.SetInteractive(false);

            }
            // The background width sets the horizontal travel. For example, a width of 400 places
            // the menu at x = 400 and tweens it toward (-400, disp_y) over 0.4 seconds.
            float x = bgImage.GetSize().x;
            uiObject.SetPosition(x, bgUigis.disp_y);
            var point = new Vector3(-x, (float)bgUigis.disp_y);
            DoTweenOperator.Instance.Move(uiObject, point, 0.4f, "OutQuint", () =>
             {
                 moveFlag = true;
                 foreach (var button in buttonList)
                 {
                     button.SetInteractive(true);
                 }
             });
        }

        private void ClickButton(string buttonName)
        {
            // The back action runs before the switch for every button, including names that match
            // no case, so an unrecognised button only performs the back action.
            CaltaDex.SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
            switch (buttonName)
            {
                case "popup_menu_save":
                    {
                        AdvSystemUtility.GetInstance().SaveButton_Click();
                        break;
                    }
                case "popup_menu_load":
                    {
                        AdvSystemUtility.GetInstance().LoadButton_Click();
                        break;
                    }
                case "popup_menu_qsave":
                    {
                        AdvSystemUtility.GetInstance().QuickSaveButton_Click();
                        break;
                    }
                case "popup_menu_qload":
                    {
                        AdvSystemUtility.GetInstance().QuickLoadButton_Click();
                        break;
                    }
                case "popup_menu_title":
                    {
                        AdvSystemUtility.GetInstance().TitleButton_Click();
                        break;
                    }
                case "popup_menu_help":
                    {
                        AdvSystemUtility.GetInstance().HelpButton_Click();
                        break;
                    }
            }
        }

        public void UpdateScene()
        {
            //Fading中は処理しない
            if (SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.IsFading)
                return;

            //右クリック
            if (Input.GetMouseButtonDown(1) && moveFlag)
            {
                // Right-click uses the same back call as the buttons, but only after moveFlag is
                // set.
                CaltaDex.SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
            }
        }
    }

}
