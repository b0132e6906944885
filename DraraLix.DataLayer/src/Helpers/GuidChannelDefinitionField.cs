/*
 * Maps each ChannelDefinitionField value to a fixed GUID by filling the dictionary that the
 * AbstractGuidEnum base class passes to FillTypeList; the three constructors only forward nothing,
 * a GUID or an enum value to that base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidChannelDefinitionField : AbstractGuidEnum<ChannelDefinitionField>
    {
        public GuidChannelDefinitionField() { }
        public GuidChannelDefinitionField(Guid guid) : base(guid) { }
        public GuidChannelDefinitionField(ChannelDefinitionField type) : base(type) { }

        /// <summary>
        /// A GUID repeated in this list makes Dictionary.Add throw ArgumentException. GUID strings
        /// parse case-insensitively, so changing letter case does not make a new key.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid, ChannelDefinitionField> typeList)
        {
            typeList.Add(Guid.Empty,                                          ChannelDefinitionField.Unknown);
            // ChannelName uses the same GUID as ContainerField.Name.
            typeList.Add(new Guid("{54B0C9BA-B915-4c5c-920A-C5DD25ADFEC6}"),  ChannelDefinitionField.ChannelName);
            typeList.Add(new Guid("{B39BD4E3-B2B5-4c50-81FD-813A2F38A8E1}"),  ChannelDefinitionField.GroupName);
            typeList.Add(new Guid("{4098B7E2-D889-486a-8AA1-0A3B11365756}"),  ChannelDefinitionField.OtherChannelIdentifier);
            typeList.Add(new Guid("{C01CABCE-54DB-41d8-B8D3-D46E63BE8475}"),  ChannelDefinitionField.PhaseId);
            typeList.Add(new Guid("{A164151B-013F-4d17-AC15-AF60C31427ED}"),  ChannelDefinitionField.PhysicalChannel);
            // PrimarySeriesIndex shares its GUID with ObservationField.TimeCreated.
            typeList.Add(new Guid("{874F8B48-738D-4008-9ADF-CFEFCA0A93F1}"),  ChannelDefinitionField.PrimarySeriesIndex);
            typeList.Add(new Guid("{127A23E4-DA92-471C-A750-9F4992B2C486}"),  ChannelDefinitionField.QuantityMeasuredId);
            // QuantityName shares its GUID with ObservationField.ObservationName.
            typeList.Add(new Guid("{236924B5-83F0-40de-9FE5-2506BB04CB55}"),  ChannelDefinitionField.QuantityName);
            typeList.Add(new Guid("{103040ED-E2C0-4a42-BFD9-192FD0AB8CED}"),  ChannelDefinitionField.QuantityTypeId);
            // SeriesDefinitions shares its GUID with PqdifCollectionType.SeriesDefinitions.
            typeList.Add(new Guid("{BC7BB7A2-E8B9-4510-B04A-9F777F75A683}"),  ChannelDefinitionField.SeriesDefinitions);
        }
    }
}
