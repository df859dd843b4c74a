/*
 * Fills each help line from the database row named after its text object, so a new help line needs
 * only an object whose name matches a row.
 */
using System.Collections.Generic;
using CaltaDex.System;
using CaltaDex.UI;
using TMPro;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The help screen: each line shows the help text of its UI row.
    /// </summary>
    public class HelpController : ScreenController
    {
        [SerializeField] private ImageController background;
        [SerializeField] private List<TextMeshProUGUI> lines;
        [SerializeField] private ButtonController backButton;

        private readonly string directory = "common/";

        public override void Initialize()
        {
            DBUtility db = DBUtility.GetInstance();
            db.UISetupFromDB(background, directory, background.name);
            foreach (TextMeshProUGUI line in lines)
            {
                db.UISetupFromDB(line, line.name);
                // The help text replaces any text that the database setup above put on the line.
                line.text = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(line.name).uigishelptext;
            }
            SetupBackButton(backButton);
        }
    }
}
