/*
 * Field identifiers inside a PQDIF channel definition record, numbered 1 to 10 without gaps.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum ChannelDefinitionField
    {
        /// <summary>
        /// Unknown is 0, so an unset field reads as Unknown.
        /// </summary>
        Unknown = 0,
        ChannelName = 1,
        GroupName = 2,
        OtherChannelIdentifier = 3,
        PhaseId = 4,
        PhysicalChannel = 5,
        PrimarySeriesIndex = 6,
        QuantityMeasuredId = 7,
        QuantityName = 8,
        QuantityTypeId = 9,
        SeriesDefinitions = 10
    }
}
