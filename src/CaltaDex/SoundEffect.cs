namespace CaltaDex
{
    /// <summary>
    /// Sound effect row, found by name or by file name.
    /// </summary>
    public class SoundEffect
    {
        public string name { get; set; }
        public string file_name { get; set; }
    }
}
