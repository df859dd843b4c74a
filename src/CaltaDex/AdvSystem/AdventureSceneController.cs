namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The story scene: shows the running scenario's text, one click at a time.
    /// </summary>
    public class AdventureSceneController : ScreenScene<AdventureController>
    {
        public override void UpdateScene()
        {
            controller.UpdateScene();
        }
    }
}
