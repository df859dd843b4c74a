/*
 * One slot screen serves both saving and loading, chosen by saveMode. Slot buttons are paired by
 * position with AdvSystemUtility.Slots. Refresh labels each slot with its Describe text and, in
 * load mode, disables the empty ones. Saving refreshes the screen in place, while loading first
 * runs the back action with no fade and then calls Load, which changes the scene.
 */
using System.Collections.Generic;
using CaltaDex.System;
using CaltaDex.UI;
using TMPro;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The slot screen, in save or load mode: each slot shows what it holds; in load mode an empty
    /// slot cannot be chosen.
    /// </summary>
    public class SaveLoadController : ScreenController
    {
        public bool saveMode;

        [SerializeField] private ImageController background;
        [SerializeField] private TextMeshProUGUI titleText;
        [SerializeField] private List<ButtonController> slotButtons;
        [SerializeField] private List<TextMeshProUGUI> slotTexts;
        [SerializeField] private ButtonController backButton;

        private readonly string directory = "common/";

        public override void Initialize()
        {
            DBUtility db = DBUtility.GetInstance();
            db.UISetupFromDB(background, directory, background.name);
            db.UISetupFromDB(titleText, titleText.name);
            titleText.text = saveMode ? "Save" : "Load";
            SetupBackButton(backButton);
            for (int i = 0; i < slotButtons.Count; i++)
            {
                // A fresh local is made on each pass, so each listener keeps its own slot: button
                // 0 loads or saves slot "1".
                string slot = AdvSystemUtility.Slots[i];
                db.UISetupFromDB(slotButtons[i], directory, slotButtons[i].name);
                db.UISetupFromDB(slotTexts[i], slotTexts[i].name);
                slotButtons[i].onClick.AddListener(() => Choose(slot));
            }
            Refresh();
        }

        private void Refresh()
        {
            AdvSystemUtility utility = AdvSystemUtility.GetInstance();
            for (int i = 0; i < slotButtons.Count; i++)
            {
                string slot = AdvSystemUtility.Slots[i];
                slotTexts[i].text = utility.Describe(slot);
                // In save mode every slot can be chosen; in load mode only a slot with a file can.
                slotButtons[i].SetInteractive(saveMode || utility.HasSave(slot));
            }
        }

        private void Choose(string slot)
        {
            if (saveMode)
            {
                AdvSystemUtility.GetInstance().Save(slot);
                // After saving, the slot's label shows the new stage, turn and power.
                Refresh();
                return;
            }
            SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
            AdvSystemUtility.GetInstance().Load(slot);
        }
    }
}
