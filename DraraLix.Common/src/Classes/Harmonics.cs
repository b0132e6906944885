/*
 * Groups three per-channel power-quality readings, and the constructor creates each one, so a new
 * instance starts with no null channel.
 */
using DraraLix.Common.Classes;

namespace DraraLix.Common.Classes
{
    public class Harmonics
    {
        public Harmonics()
        {
            Channel1Data = new PowerQualityReading();
            Channel2Data = new PowerQualityReading();
            Channel3Data = new PowerQualityReading();
        }

        public PowerQualityReading Channel1Data { get; set; }
        public PowerQualityReading Channel2Data { get; set; }
        public PowerQualityReading Channel3Data { get; set; }
    }
}
