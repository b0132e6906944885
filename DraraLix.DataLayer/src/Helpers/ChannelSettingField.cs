/*
 * Field identifiers inside a PQDIF channel setting record, numbered 1 to 21 without gaps.
 * Calibration fields come first, then scale and noise, the trigger fields and the XD fields.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum ChannelSettingField
    {
        Unknown = 0,
        CalApplied = 1,
        CalMustUseARCal = 2,
        CalOffset = 3,
        CalRatio = 4,
        CalRecorded = 5,
        CalTimeSkew = 6,
        ChannelDefinitionIndex = 7,
        FullScale = 8,
        NoiseFloor = 9,
        /// <summary>
        /// The trigger fields sit together at 10 to 17.
        /// </summary>
        TriggerDeadBand = 10,
        TriggerHigh = 11,
        TriggerHighHigh = 12,
        TriggerLow = 13,
        TriggerLowLow = 14,
        TriggerRate = 15,
        TriggerShapeParam = 16,
        TriggerTypeId = 17,
        XDFrequencyResponse = 18,
        XDMonitorSideRatio = 19,
        XDSystemSideRation = 20,
        XDTransformerTypeId = 21
    }
}
