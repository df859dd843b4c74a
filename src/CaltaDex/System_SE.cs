namespace CaltaDex
{
    /// <summary>
    /// System sound row: name is the key that UI rows use (snd_click, snd_cursor), file_name the sound file.
    /// </summary>
    public class System_SE
    {
        public string name { get; set; }
        public string file_name { get; set; }
    }
}
