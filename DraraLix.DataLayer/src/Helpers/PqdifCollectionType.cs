/*
 * Kinds of PQDIF collection, with None (0) as the default.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum PqdifCollectionType
    {
        None = 0,
        ChannelDefinitions = 1,
        ChannelSettings = 2,
        ChannelInstances = 3,
        SeriesDefinitions = 4,
        SeriesInstances = 5,
        SeriesValues = 6
    }
}
