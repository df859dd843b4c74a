/*
 * Holds three gallery counts and formats them as one line.
 */
namespace CaltaDex
{
    /// <summary>
    /// Counts of gallery entries.
    /// </summary>
    public class UiGalleryCount
    {
        public int visualCount { get; set; }
        public int eventCount { get; set; }
        public int musicCount { get; set; }

        public override string ToString()
        {
            // With counts 3, 5 and 2 this gives "visual 3, event 5, music 2".
            return "visual " + visualCount + ", event " + eventCount + ", music " + musicCount;
        }
    }
}
