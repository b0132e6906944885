/*
 * Pairs each listed PqdifCollectionType value with a fixed GUID in the dictionary the
 * AbstractGuidEnum base passes to FillTypeList; the constructors have empty bodies and only
 * forward to the base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidPqdifCollectionType : AbstractGuidEnum<PqdifCollectionType>
    {
        public GuidPqdifCollectionType()
        {
            
        }

        public GuidPqdifCollectionType(Guid guid)
            : base(guid)
        {
            
        }

        public GuidPqdifCollectionType(PqdifCollectionType type)
            : base(type)
        {
        }

        /// <summary>
        /// All entries except None and SeriesInstances reuse a GUID from another list:
        /// ChannelDefinitions from DataSourceField, ChannelSettings from MonitorSettingsField,
        /// ChannelInstances from ObservationField, SeriesDefinitions from ChannelDefinitionField,
        /// SeriesValues from PqdifRecordType.SeriesValue.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid, PqdifCollectionType> typeList)
        {
            typeList.Add(Guid.Empty,                                        PqdifCollectionType.None);
            typeList.Add(new Guid("{722E07FA-4011-480c-A87E-148519F19D4F}"),PqdifCollectionType.ChannelDefinitions);
            typeList.Add(new Guid("{2F95F4F0-6488-438f-B8A0-7F3239C1ED14}"),PqdifCollectionType.ChannelSettings);
            typeList.Add(new Guid("{17462AE5-EFF6-4cbf-9703-DB4CE1DC5C6A}"),PqdifCollectionType.ChannelInstances);
            typeList.Add(new Guid("{BC7BB7A2-E8B9-4510-B04A-9F777F75A683}"),PqdifCollectionType.SeriesDefinitions);
            typeList.Add(new Guid("{39741528-682F-4b50-9D48-6937B1505DFA}"),PqdifCollectionType.SeriesInstances);
            typeList.Add(new Guid("{0AF2156D-ED39-46da-936E-7FB7261D4B1F}"),PqdifCollectionType.SeriesValues);
        }
    }
}
