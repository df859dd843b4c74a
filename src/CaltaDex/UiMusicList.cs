namespace CaltaDex
{
    /// <summary>
    /// Music gallery row.
    /// </summary>
    public class UiMusicList
    {
        public string bgmName { get; set; }
        public bool galleryReadingFlag { get; set; }
    }
}
