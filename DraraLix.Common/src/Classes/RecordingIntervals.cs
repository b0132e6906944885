/*
 * Holds per-quantity recording intervals for voltages, currents, power, energy, THD, harmonics,
 * interharmonics and short- and long-term flicker. It also holds the count totals and chart shares
 * used for reporting. Every member is a double property that defaults to 0 and accepts any value.
 */
namespace DraraLix.Common.Classes
{
    public class RecordingIntervals
    {
        /// <summary>
        /// No unit or range is enforced on these fields. A zero interval is stored as is, so any
        /// code that divides by one must handle zero itself.
        /// </summary>
        private double voltages;
        private double currents;
        private double power;
        private double energy;
        private double thd;
        private double harmonics;
        private double interharmonics;
        private double shortTermFlicker;
        private double longTermFlicker;

        public double Voltages { get => voltages; set => voltages = value; }
        public double Currents { get => currents; set => currents = value; }
        public double Power { get => power; set => power = value; }
        public double Energy { get => energy; set => energy = value; }
        public double Thd { get => thd; set => thd = value; }
        public double Harmonics { get => harmonics; set => harmonics = value; }
        public double Interharmonics { get => interharmonics; set => interharmonics = value; }
        public double ShortTermFlicker { get => shortTermFlicker; set => shortTermFlicker = value; }
        public double LongTermFlicker { get => longTermFlicker; set => longTermFlicker = value; }

        /// <summary>
        /// Totals and recording intervals, in seconds, of the recorded series, and the shares the
        /// report's pie charts show.
        /// </summary>
        public double Cnt1Total { get; set; }
        /// <summary>
        /// Each of these values is stored independently. This class derives no total, share or
        /// ratio from the others, so a caller must set all of them consistently.
        /// </summary>
        public double Cnt2Total { get; set; }
        public double Cnt3Total { get; set; }
        public double Cnt1_1 { get; set; }
        public double Cnt1_2 { get; set; }
        public double Cnt1_3 { get; set; }
        public double Cnt2_2 { get; set; }
        public double Cnt2_3 { get; set; }
        public double PieChart2_3 { get; set; }
        /// <summary>
        /// RelationHz is set and read like the other values. This class computes nothing for it.
        /// </summary>
        public double RelationHz { get; set; }
    }
}
