/*
 * Kinds of PQDIF record from container down to series value, with None (0) as the default.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum PqdifRecordType
    {
        None = 0,
        Container = 1,
        DataSource = 2,
        MonitorSettings = 3,
        Observation = 4,
        ChannelDefinition = 5,
        ChannelSetting = 6,
        ChannelInstance = 7,
        SeriesDefinition = 8,
        SeriesInstance = 9,
        SeriesValue = 10
    }
}
