namespace CaltaDex
{
    /// <summary>
    /// Easing row.
    /// </summary>
    public class Easing
    {
        public string easingName { get; set; }
        public string easingType { get; set; }
    }
}
