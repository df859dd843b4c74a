namespace CaltaDex
{
    /// <summary>
    /// Visual gallery row.
    /// </summary>
    public class UiVisualList
    {
        public string visualImageName { get; set; }
        public bool galleryReadingFlag { get; set; }
    }
}
