/*
 * Binds two toggles to the fields of UserSaveData.UserConfig.System. Initialize styles the
 * controls from the database, attaches the hover help texts, and sets the toggles from the stored
 * values. Only after that does it add the listeners that store each change.
 */
using CaltaDex.System;
using CaltaDex.UI;
using TMPro;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The config screen: the two message settings as toggles, kept in the config file, with their
    /// help lines shown on hover.
    /// </summary>
    public class ConfigController : ScreenController
    {
        [SerializeField] private ImageController background;
        [SerializeField] private ToggleButtonController dialogToggle;
        [SerializeField] private ToggleButtonController reportToggle;
        [SerializeField] private HelpWindowText helpWindow;
        [SerializeField] private ButtonController backButton;

        private readonly string directory = "common/";

        public override void Initialize()
        {
            DBUtility db = DBUtility.GetInstance();
            UserSaveData.SystemConfig config = UserSaveData.UserConfig.System;
            db.UISetupFromDB(background, directory, background.name);
            db.UISetupFromDB(helpWindow.GetComponent<TextMeshProUGUI>(), helpWindow.name);
            db.UISetupFromDB(dialogToggle, directory, dialogToggle.name);
            db.UISetupFromDB(reportToggle, directory, reportToggle.name);
            db.SetHelpTextFromDB(helpWindow, dialogToggle, dialogToggle.name);
            db.SetHelpTextFromDB(helpWindow, reportToggle, reportToggle.name);
            // The toggles are set before their listeners exist, so the initial values are not
            // written back through them.
            dialogToggle.SetIsOn(config.isShowDialog);
            reportToggle.SetIsOn(config.isShowReportMsg);
            // Each flip updates the captured config object and saves the user data at once.
            dialogToggle.ToggleComponent.onValueChanged.AddListener(on => { config.isShowDialog = on; UserSaveData.Save(); });
            reportToggle.ToggleComponent.onValueChanged.AddListener(on => { config.isShowReportMsg = on; UserSaveData.Save(); });
            SetupBackButton(backButton);
        }
    }
}
