using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The controller of an engine screen's view (title, story, save and load, help, config).
    /// </summary>
    public abstract class ScreenController : UIBaseObjectController
    {
        public abstract void Initialize();

        /// <summary>
        /// Sets up a button from its engine UI row; its click closes this overlay screen.
        /// </summary>
        protected void SetupBackButton(ButtonController button)
        {
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(button, "common/", button.name);
            button.onClick.AddListener(() => SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None));
        }
    }
}
