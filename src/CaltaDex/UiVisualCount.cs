namespace CaltaDex
{
    /// <summary>
    /// Viewing count of one visual of one character.
    /// </summary>
    public class UiVisualCount
    {
        public int countCharaValue { get; set; }
        public int countViewValue { get; set; }
        public int countViewingValue { get; set; }
    }
}
