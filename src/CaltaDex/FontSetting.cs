/*
 * A plain row with one property per fontsetting column; LoadDatabase builds one per row and keys
 * them by taskname.
 */
namespace CaltaDex
{
    /// <summary>
    /// Engine font row, keyed by taskname.
    /// </summary>
    public class FontSetting
    {
        public string taskname { get; set; }
        public string fontaset { get; set; }
        public string materialpreset { get; set; }
        public string fontcolor { get; set; }
        public string fontcolor_off { get; set; }
        public string fontcolor_on { get; set; }
        public string fontcolor_over { get; set; }
        public int fontsize { get; set; }
        /// <summary>
        /// Read from the table as double and narrowed to float, as space_par is.
        /// </summary>
        public float space_char { get; set; }
        public float space_par { get; set; }
        public string alignment_side { get; set; }
        public string alignment_length { get; set; }
    }
}
