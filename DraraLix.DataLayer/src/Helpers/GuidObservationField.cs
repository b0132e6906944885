/*
 * Pairs each listed ObservationField value with a fixed GUID in the dictionary the
 * AbstractGuidEnum base passes to FillTypeList; the constructors only forward to the base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidObservationField : AbstractGuidEnum<ObservationField>
    {
        public GuidObservationField() { }
        public GuidObservationField(Guid guid) : base(guid) { }
        public GuidObservationField(ObservationField type) : base(type) { }

        /// <summary>
        /// Each GUID may appear only once here, since Dictionary.Add throws ArgumentException on a
        /// repeated key.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid, ObservationField> typeList)
        {
            typeList.Add(Guid.Empty,                                      ObservationField.Unknown);
            // ChannelInstances has the same GUID as PqdifCollectionType.ChannelInstances.
            typeList.Add(new Guid("{17462AE5-EFF6-4cbf-9703-DB4CE1DC5C6A}"), ObservationField.ChannelInstances);
            typeList.Add(new Guid("{6F39CF74-E0EC-435c-8BAC-A5467D1A6616}"), ObservationField.ChannelTriggerIndex);
            typeList.Add(new Guid("{AC31BC74-956F-455a-B5E8-2E85567D61A0}"), ObservationField.CharacterizationDisturbanceDirection);
            typeList.Add(new Guid("{D833E110-2C56-4942-BA0F-8D175C28ADE7}"), ObservationField.CharacterizationDisturbanceDirectionQuality);
            typeList.Add(new Guid("{E79E38E4-85E1-43be-8978-55E4B6B7C158}"), ObservationField.CharacterizationDuration);
            typeList.Add(new Guid("{BFBB70B2-275A-40cf-8F44-069F995C28BD}"), ObservationField.DisturbanceCategoryId);
            typeList.Add(new Guid("{7650CB2B-E564-4335-A84B-9DB75A4C01A8}"), ObservationField.ObservationAggregationSerial);
            // ObservationName has the same GUID as ChannelDefinitionField.QuantityName.
            typeList.Add(new Guid("{236924B5-83F0-40de-9FE5-2506BB04CB55}"), ObservationField.ObservationName);
            typeList.Add(new Guid("{E181E09D-0DA7-4d2c-A28C-585986B64F39}"), ObservationField.ObservationSerial);
            // TimeCreated has the same GUID as ChannelDefinitionField.PrimarySeriesIndex.
            typeList.Add(new Guid("{874F8B48-738D-4008-9ADF-CFEFCA0A93F1}"), ObservationField.TimeCreated);
            typeList.Add(new Guid("{8ADE59AC-595F-4830-9768-343F7520674D}"), ObservationField.TimeStart);
            typeList.Add(new Guid("{BAAFF4B8-94DC-436f-9E53-0B640BC4D4CD}"), ObservationField.TimeTriggered);
            typeList.Add(new Guid("{81C65B17-C5E7-4095-BF8C-AADF01CE4A90}"), ObservationField.TriggerMethodId);
        }
    }
}
