namespace DraraLix.Common.Classes
{
    /// <summary>
    /// One interval per recorded quantity; every value defaults to zero until set, and no unit or
    /// lower bound is enforced here.
    /// </summary>
    public class RecordingIntervals
    {
        private double voltages;
        private double currents;
        private double power;
        private double energy;
        private double thd;
        private double harmonics;
        private double interharmonics;
        /// <summary>
        /// Short-term and long-term flicker intervals are separate fields and are never checked
        /// against each other.
        /// </summary>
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
    }
}
