namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// Holds the adventure presentation layers.
    /// </summary>
    public class WrapperManager
    {
        public GraphicWrapper GraphicWrapper { get; private set; } = new GraphicWrapper();
        public SelectWrapper SelectWrapper { get; private set; } = new SelectWrapper();
    }
}
