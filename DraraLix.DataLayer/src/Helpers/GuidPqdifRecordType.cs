/*
 * Links each listed PqdifRecordType value to a GUID in the dictionary filled through FillTypeList
 * for the AbstractGuidEnum base; the constructors just hand a GUID or a record type to the base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidPqdifRecordType : AbstractGuidEnum<PqdifRecordType>
    {
        public GuidPqdifRecordType()
        { }
        public GuidPqdifRecordType(Guid guid)
            : base(guid)
        { }

        public GuidPqdifRecordType(PqdifRecordType type)
            : base(type)
        { }

        protected override void FillTypeList
            (Dictionary<Guid, PqdifRecordType> typeList)
        {
            typeList.Add(Guid.Empty, PqdifRecordType.None);
            // The four entries before the blank line and the six after it go into the same
            // dictionary; the grouping has no effect on lookups.
            typeList.Add(new Guid("{0D606C3E-A2C2-4C20-B3A5-9F02AFBBD6B8}"), PqdifRecordType.Container);
            typeList.Add(new Guid("{1165D1DC-FF10-449D-8336-9EA95FEE3914}"), PqdifRecordType.DataSource);
            typeList.Add(new Guid("{AA6F6C46-1902-4BD1-93B2-F3508DCB4BB5}"), PqdifRecordType.MonitorSettings);
            typeList.Add(new Guid("{AA3BD4E1-C9FE-409C-A90B-BB7FB932A2F6}"), PqdifRecordType.Observation);

            typeList.Add(new Guid("{444E00DB-98F6-410C-B172-FE6E3173372C}"), PqdifRecordType.ChannelDefinition);
            typeList.Add(new Guid("{27F68687-4F9E-461F-B9B9-E547BE27A5F7}"), PqdifRecordType.ChannelSetting);
            typeList.Add(new Guid("{CD95A199-4BD8-46F6-B678-81DC07F9A765}"), PqdifRecordType.ChannelInstance);
            typeList.Add(new Guid("{325D8C6C-F400-4340-B695-E9366FAC170C}"), PqdifRecordType.SeriesDefinition);
            typeList.Add(new Guid("{FC0BB80C-06E6-41B7-8BF5-A5D19DA5EFF4}"), PqdifRecordType.SeriesInstance);
            // SeriesValue uses the same GUID as PqdifCollectionType.SeriesValues.
            typeList.Add(new Guid("{0AF2156D-ED39-46da-936E-7FB7261D4B1F}"), PqdifRecordType.SeriesValue);
        }
    }
}
