/*
 * Instrument kinds; None (0) is the default.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum InstrumentType
    {
        None = 0,
        ScopeRecorder = 1,
        FrequencyRecorder = 2,
        PowerQualityMeter = 3,
        VoltageRecorder = 4,
        SA = 5
    }
}
