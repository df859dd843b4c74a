/*
 * Holds one row of UI layout data as plain settable properties with no logic: three strings, one
 * bool, one float and nine ints. Any value that is never set stays null, false or zero.
 */
namespace CaltaDex
{
    /// <summary>
    /// Engine UI layout row (one per taskname).
    /// </summary>
    public class UiDataSourse
    {
        public string uigistaskname { get; set; }
        public string uigismodulename { get; set; }
        public string uigishelptext { get; set; }
        public bool uigisvisible { get; set; }
        public int uigisdispX { get; set; }
        public int uigisdispY { get; set; }
        public int uigisareawidth { get; set; }
        public int uigisareaheight { get; set; }
        public int uigisinitialvalue { get; set; }
        public int uigismaxvalue { get; set; }
        public float uigisanimationtime { get; set; }
        public int voicegroupvalue { get; set; }
        public int voicesamplenumber { get; set; }
        public int voicesamplevalue { get; set; }
    }
}
