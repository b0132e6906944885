/*
 * Pairs each listed MonitorSettingsField value with a fixed GUID in the dictionary the
 * AbstractGuidEnum base passes to FillTypeList; the constructors only forward to the base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidMonitorSettingsField : AbstractGuidEnum<MonitorSettingsField>
    {
        public GuidMonitorSettingsField() { }
        public GuidMonitorSettingsField(Guid guid) : base(guid) { }
        public GuidMonitorSettingsField(MonitorSettingsField type) : base(type) { }

        /// <summary>
        /// A GUID repeated within this list makes Dictionary.Add throw ArgumentException.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid, MonitorSettingsField> typeList)
        {
            typeList.Add(Guid.Empty,                                          MonitorSettingsField.Unknown);
            // ChannelSettings has the same GUID as PqdifCollectionType.ChannelSettings.
            typeList.Add(new Guid("{2F95F4F0-6488-438f-B8A0-7F3239C1ED14}"),  MonitorSettingsField.ChannelSettings);
            // Effective has the same GUID as DataSourceField.Effective.
            typeList.Add(new Guid("{5F8A015C-21A0-4a4c-8028-2E9574993899}"),  MonitorSettingsField.Effective);
            typeList.Add(new Guid("{928F895D-CB67-43f9-B73C-91E8F9C68E44}"),  MonitorSettingsField.NominalFrequency);
            typeList.Add(new Guid("{BCBCE2B3-483E-47e1-B073-C5E0CC75C3A0}"),  MonitorSettingsField.SettingPhysicalConnection);
            typeList.Add(new Guid("{8C261E62-E76F-487c-B578-7253DFF8E8B8}"),  MonitorSettingsField.TimeInstalled);
            typeList.Add(new Guid("{38182B65-BFA3-49f9-9186-BE3D024C76F2}"),  MonitorSettingsField.TimeRemoved);
            typeList.Add(new Guid("{7E7CC181-4516-4c6e-8AD7-FC47B5F30894}"),  MonitorSettingsField.UseCalibration);
            typeList.Add(new Guid("{51E3C855-60BC-4118-A90C-4EBA1D6482B0}"),  MonitorSettingsField.UseTransducer);
        }
    }
}
