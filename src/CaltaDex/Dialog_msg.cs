namespace CaltaDex
{
    /// <summary>
    /// Dialog and notice message row, keyed by define (mes_*); %t marks where a value goes.
    /// </summary>
    public class Dialog_msg
    {
        public string define { get; set; }
        public string button_type { get; set; }
        public string message { get; set; }
    }
}
