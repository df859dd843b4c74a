using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;
using ZettaiJoteiToshi;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The title screen: New game and Load, set up from the engine UI rows, over the title BGM.
    /// </summary>
    public class TitleController : ScreenController
    {
        [SerializeField] private ImageController background;
        [SerializeField] private ButtonController newGameButton;
        [SerializeField] private ButtonController loadButton;

        private readonly string directory = "common/";

        public override void Initialize()
        {
            DBUtility db = DBUtility.GetInstance();
            db.UISetupFromDB(background, directory, background.name);
            db.UISetupFromDB(newGameButton, directory, newGameButton.name);
            db.UISetupFromDB(loadButton, directory, loadButton.name);
            newGameButton.onClick.AddListener(NewGame);
            loadButton.onClick.AddListener(Load);

            UiBgmSource bgm = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetTitleBgm();
            if (bgm != null)
            {
                AudioManager.Instance.SetBgmData_ForGame(bgm.bgmName);
                AudioManager.Instance.PlayLoopBGM_ForGame();
            }
        }

        private void Load()
        {
            // Ignored while the title fades, as New game is.
            if (SceneManager.Instance.IsFading)
            {
                return;
            }
            AdvSystemUtility.GetInstance().LoadButton_Click();
        }

        /// <summary>
        /// A new game: empty map state, in-game variables at their start values, then the opening.
        /// </summary>
        private void NewGame()
        {
            // A second click while the title fades out would start a second story scene.
            if (SceneManager.Instance.IsFading)
            {
                return;
            }
            MapListManager.Instance.InitSaveList();
            SingletonMonoBehaviour<GlobalManager>.Instance.ResetIngames();
            MapListManager.Instance.InitD_VariableValue();
            AudioManager.Instance.StopBGM();
            string label = "opening";
            string[] path = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label].Split('/');
            SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
            GameManager.Instance.AdvSystemCore.LoadScenarioFile(path[path.Length - 1], label);
        }
    }
}
