namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The controller of an engine screen's view (title, story, save and load, help, config).
    /// </summary>
    public abstract class ScreenController : UIBaseObjectController
    {
        public abstract void Initialize();
    }
}
