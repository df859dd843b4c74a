namespace CaltaDex
{
    /// <summary>
    /// Character row of a voice group.
    /// </summary>
    public class Avgchar
    {
        public int voice_group { get; set; }
        public string voice_path { get; set; }
        public string identity_value { get; set; }
    }
}
