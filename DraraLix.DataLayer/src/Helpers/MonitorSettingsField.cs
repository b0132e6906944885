/*
 * Field identifiers for a PQDIF monitor settings record, numbered 1 to 8.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum MonitorSettingsField
    {
        Unknown = 0,
        ChannelSettings = 1,
        Effective = 2,
        NominalFrequency = 3,
        SettingPhysicalConnection = 4,
        TimeInstalled = 5,
        TimeRemoved = 6,
        UseCalibration = 7,
        UseTransducer = 8,
    }
}
