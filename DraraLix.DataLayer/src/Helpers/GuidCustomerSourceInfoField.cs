/*
 * Pairs each listed CustomerSourceInfoField value with its GUID in the dictionary the
 * AbstractGuidEnum base fills through FillTypeList; the constructors only forward to the base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidCustomerSourceInfoField : AbstractGuidEnum<CustomerSourceInfoField>
    {
        public GuidCustomerSourceInfoField() { }
        public GuidCustomerSourceInfoField(Guid guid) : base(guid) { }
        public GuidCustomerSourceInfoField(CustomerSourceInfoField type) : base(type) { }

        /// <summary>
        /// Four entries; a GUID repeated here would make Dictionary.Add throw while the list is
        /// filled.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid, CustomerSourceInfoField> typeList)
        {
            typeList.Add(Guid.Empty,                                                      CustomerSourceInfoField.Unknown); 
            typeList.Add(new Guid("{F146576A-7122-4631-B42F-64354659EE81}"),  CustomerSourceInfoField.InstrumentModelName);
            typeList.Add(new Guid("{6DEDA06C-7BD1-42E8-91D7-FCE0C68B6F9C}"),  CustomerSourceInfoField.InstrumentModelNumber);
            typeList.Add(new Guid("{4D8DA8A6-FA3A-4f63-B827-283A889605FF}"),  CustomerSourceInfoField.InstrumentTypeId); 
        }
    }
}
