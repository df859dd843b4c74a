namespace CaltaDex
{
    /// <summary>
    /// Root folder of a voice path.
    /// </summary>
    public class Avgchar_root_path
    {
        public string voice_path { get; set; }
        public string root_path { get; set; }
    }
}
