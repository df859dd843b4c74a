namespace CaltaDex
{
    /// <summary>
    /// Sound test row.
    /// </summary>
    public class UiSoundTest
    {
        public string name { get; set; }
        public int sampleValue { get; set; }
        public SoundTableType type { get; set; }
    }
}
