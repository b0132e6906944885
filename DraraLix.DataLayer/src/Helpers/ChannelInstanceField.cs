/*
 * Field identifiers inside a PQDIF channel instance record, numbered 1 to 11.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum ChannelInstanceField
    {
        Unknown = 0,
        /// <summary>
        /// ChannelDefinitionIndex is 1 here but 7 in ChannelSettingField, so fields of different
        /// record kinds cannot be matched by number.
        /// </summary>
        ChannelDefinitionIndex = 1,
        ChannelFrequency = 2,
        ChannelGroupId = 3,
        CharacterizationFrequency = 4,
        CharacterizationMagnitude = 5,
        ChannelTriggerModuleInfo = 6,
        ChannelTriggerModuleName = 7,
        ChannelTriggerTypeId = 8,
        CrossTriggerDeviceName = 9,
        CrossTriggerChannelIndex = 10,
        SeriesInstances = 11
    }
}
