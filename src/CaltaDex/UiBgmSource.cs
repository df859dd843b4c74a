namespace CaltaDex
{
    /// <summary>
    /// BGM row; bgmistiltecall marks the title BGM.
    /// </summary>
    public class UiBgmSource
    {
        public string bgmName { get; set; }
        public bool bgmistiltecall { get; set; }
    }
}
