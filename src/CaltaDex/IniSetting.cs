namespace CaltaDex
{
    /// <summary>
    /// Ini setting row, keyed by taskname.
    /// </summary>
    public class IniSetting
    {
        public string taskname { get; set; }
        public string value { get; set; }
    }
}
