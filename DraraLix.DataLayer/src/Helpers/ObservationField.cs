/*
 * Field identifiers for a PQDIF observation record, numbered 1 to 13 without gaps.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum ObservationField
    {
        /// <summary>
        /// Unknown is 0, so an unset field reads as Unknown.
        /// </summary>
        Unknown = 0,
        ChannelInstances = 1,
        ChannelTriggerIndex = 2,
        CharacterizationDisturbanceDirection = 3,
        CharacterizationDisturbanceDirectionQuality = 4,
        CharacterizationDuration = 5,
        DisturbanceCategoryId = 6,
        ObservationAggregationSerial = 7,
        ObservationName = 8,
        ObservationSerial = 9,
        TimeCreated = 10,
        TimeStart = 11,
        TimeTriggered = 12,
        TriggerMethodId = 13,
    }
}
