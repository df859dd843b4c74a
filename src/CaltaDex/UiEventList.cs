namespace CaltaDex
{
    /// <summary>
    /// Replay gallery row.
    /// </summary>
    public class UiEventList
    {
        public string eventLabelName { get; set; }
        public bool galleryReadingFlag { get; set; }
    }
}
