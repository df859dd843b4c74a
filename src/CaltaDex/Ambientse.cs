namespace CaltaDex
{
    /// <summary>
    /// Ambient sound row.
    /// </summary>
    public class Ambientse
    {
        public string file_name { get; set; }
    }
}
