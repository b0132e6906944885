namespace DraraLix.PowerQuality.Classes
{
    /// <summary>
    /// Sag/swell event matrix of a source: one row per residual voltage or swell band (T1..T5), each
    /// counting its events by duration class.
    /// </summary>
    public class EventMatrix
    {
        public EventMatrix()
        {
            Rows = new EventMatrixRows();
        }

        public EventMatrixRows Rows { get; private set; }
    }

    /// <summary>
    /// The five rows of the event matrix.
    /// </summary>
    public class EventMatrixRows
    {
        public EventMatrixRows()
        {
            T1 = new Times();
            T2 = new Times();
            T3 = new Times();
            T4 = new Times();
            T5 = new Times();
        }

        public Times T1 { get; private set; }
        public Times T2 { get; private set; }
        public Times T3 { get; private set; }
        public Times T4 { get; private set; }
        public Times T5 { get; private set; }
    }

    /// <summary>
    /// Event counts of one matrix row by duration class (up to 10 ms, 200 ms, 500 ms, 1 s and 5 s).
    /// </summary>
    public class Times
    {
        public int Times10Ms { get; set; }
        public int Times200Ms { get; set; }
        public int Times500Ms { get; set; }
        public int Times1000Ms { get; set; }
        public int Times5000Ms { get; set; }
    }
}
