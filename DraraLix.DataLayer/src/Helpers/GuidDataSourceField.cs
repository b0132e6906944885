/*
 * Pairs each listed DataSourceField value with a fixed GUID in the dictionary the AbstractGuidEnum
 * base passes to FillTypeList; the constructors only forward to the base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidDataSourceField : AbstractGuidEnum<DataSourceField>
    {
        public GuidDataSourceField() { }
        public GuidDataSourceField(Guid guid) : base(guid) { }
        public GuidDataSourceField(DataSourceField type) : base(type) { }

        /// <summary>
        /// Each GUID must appear once, since Dictionary.Add throws ArgumentException on a repeated
        /// key; a malformed string throws FormatException.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid, DataSourceField> typeList)
        {
            typeList.Add(Guid.Empty,                                          DataSourceField.Unknown);
            // ChannelDefinitions reuses the GUID of PqdifCollectionType.ChannelDefinitions.
            typeList.Add(new Guid("{722E07FA-4011-480c-A87E-148519F19D4F}"),  DataSourceField.ChannelDefinitions);
            typeList.Add(new Guid("{12F72E2E-3A18-49f3-B2FF-C1148766BB41}"),  DataSourceField.Coordinates);
            typeList.Add(new Guid("{A4F6C328-8E8E-4ed8-AF1C-C222527DEDE8}"),  DataSourceField.CustomSource);
            // TypeId sits out of alphabetical order; position in the list has no effect on a
            // dictionary.
            typeList.Add(new Guid("{25E68957-B79D-43d3-88B5-E00F2C2C16A6}"),  DataSourceField.TypeId);
            // Effective shares its GUID with MonitorSettingsField.Effective.
            typeList.Add(new Guid("{5F8A015C-21A0-4a4c-8028-2E9574993899}"),  DataSourceField.Effective);
            typeList.Add(new Guid("{896D83EF-E218-44e5-8262-681610F87EBA}"),  DataSourceField.EquipmentId);
            typeList.Add(new Guid("{CD188613-3479-4110-B9B1-3558C97869C2}"),  DataSourceField.Location);
            typeList.Add(new Guid("{A79421FE-ABDB-4feb-A182-A19D53F87413}"),  DataSourceField.Name);
            typeList.Add(new Guid("{437D7F36-7C2F-4e99-AB1E-E870292FB9B6}"),  DataSourceField.Owner);
            typeList.Add(new Guid("{E2FD51A8-E182-426e-8437-446CC1B6F03B}"),  DataSourceField.SerialNumber);
            typeList.Add(new Guid("{34AF9C3C-FCC6-47c7-9F03-07F77BD1A11C}"),  DataSourceField.TimeZone);
            typeList.Add(new Guid("{C735D434-AB3F-44e3-B21B-3A1670D1F0D9}"),  DataSourceField.VendorId);
            typeList.Add(new Guid("{2F173929-DBC7-4816-9C09-1EB44CEA0288}"),  DataSourceField.Version);
        }
    }
}
