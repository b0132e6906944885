/*
 * Gives each listed ContainerField value a fixed GUID, written into the dictionary the
 * AbstractGuidEnum base class hands to FillTypeList. The constructors hold no logic of their own:
 * they pass nothing, a GUID or a ContainerField straight to the base.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidContainerField : AbstractGuidEnum<ContainerField>
    {
        public GuidContainerField() { }
        public GuidContainerField(Guid guid) : base(guid) { }
        public GuidContainerField(ContainerField type) : base(type) { }

        /// <summary>
        /// Runs Add once per listed enum value. A repeated GUID throws ArgumentException from
        /// Dictionary.Add and a malformed GUID string throws FormatException, both while the list
        /// is being filled. Lines can be reordered freely, since a dictionary lookup by key does
        /// not depend on insertion order.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid,ContainerField> typeList)
        {
            typeList.Add(Guid.Empty,                                          ContainerField.Unknown);
            // The strings mix upper- and lower-case hex digits; Guid parsing ignores case, so
            // "4ba9" and "4BA9" give the same key.
            typeList.Add(new Guid("{CC865718-7645-4510-9D05-D89C61AC38F4}"),  ContainerField.Address1);
            typeList.Add(new Guid("{F1A854AC-C3E0-4ba9-BAB1-98D8BB55DF2C}"),  ContainerField.Address2);
            typeList.Add(new Guid("{F10356FB-5B11-4138-A712-5B89CF061C7C}"),  ContainerField.Application);
            typeList.Add(new Guid("{63E7D79D-75AD-4ed4-860E-85AEE7BEE166}"),  ContainerField.Author);
            typeList.Add(new Guid("{DC0D7F9C-3699-49c3-9BE9-CE0991A3D19B}"),  ContainerField.City);
            typeList.Add(new Guid("{CAF83667-6F88-4abb-A664-E831B9E7B26E}"),  ContainerField.Comments);
            typeList.Add(new Guid("{5AFD7451-ED22-4844-BA51-DF1241002FFD}"),  ContainerField.CompressionAlgorithmId);
            typeList.Add(new Guid("{978EBFED-DE79-41de-9799-A4FC5C4630E7}"),  ContainerField.CompressionChecksum);
            typeList.Add(new Guid("{1B2E7036-A932-48fe-A5AC-E0CB65BDB379}"),  ContainerField.CompressionStyleId);
            typeList.Add(new Guid("{467FAEF1-9EF9-40a7-A79E-1BA853C3E42A}"),  ContainerField.Copyright);
            typeList.Add(new Guid("{A28011B6-97C2-48f2-A685-424D4D32DC55}"),  ContainerField.Country);
            typeList.Add(new Guid("{53D9C92C-1A3D-4ce2-A609-C92DCABA29BF}"),  ContainerField.Created);
            typeList.Add(new Guid("{1D01148E-C85B-4bd8-AD8A-09EDCE6EF0DD}"),  ContainerField.Email);
            typeList.Add(new Guid("{1FF17563-0B05-4662-A850-34F4F70FC62E}"),  ContainerField.Filename);
            typeList.Add(new Guid("{B8048D25-CD1E-4c0a-A5CF-A3DAB1F2E6C1}"),  ContainerField.Keywords);
            typeList.Add(new Guid("{7C401771-FB8E-4fd3-98DE-1DEFCEA9578C}"),  ContainerField.Language);
            typeList.Add(new Guid("{44B39B25-FD32-44fc-9DD3-1CDB7659FBE0}"),  ContainerField.LastSavedBy);
            typeList.Add(new Guid("{984BBE02-EDED-45ee-8AB6-F379BAB16FED}"),  ContainerField.LastSaved);
            // Name uses the same GUID as ChannelDefinitionField.ChannelName; the two lists are
            // dictionaries of different types, so the shared key causes no clash.
            typeList.Add(new Guid("{54B0C9BA-B915-4c5c-920A-C5DD25ADFEC6}"),  ContainerField.Name);
            typeList.Add(new Guid("{A05E285B-41BD-4c79-9488-3EC2BD97911F}"),  ContainerField.Notes);
            typeList.Add(new Guid("{88D70731-EFBB-43c7-8CF0-A62A0FF14DD2}"),  ContainerField.Owner);
            typeList.Add(new Guid("{48AEC95E-C66F-4b50-B5D2-CDB493C16829}"),  ContainerField.FaxNumber);
            typeList.Add(new Guid("{8C0B4C71-E0EA-459d-8C60-2F22EF6C7922}"),  ContainerField.PhoneNumber);
            typeList.Add(new Guid("{85A66F2A-4434-4e74-8ACE-BBC00582C599}"),  ContainerField.PostalCode);
            typeList.Add(new Guid("{2E88A04C-7194-427b-B909-FA33C8522EE9}"),  ContainerField.Security);
            typeList.Add(new Guid("{FF3E31CF-3A7F-4bb5-B983-DD71BFF7CC64}"),  ContainerField.State);
            typeList.Add(new Guid("{12123B85-5BC3-4574-A1E2-41B964D6F662}"),  ContainerField.Subject);
            typeList.Add(new Guid("{19BC7D8C-A51E-4087-B7EE-AFDAA2A66967}"),  ContainerField.TimesSaved);
            typeList.Add(new Guid("{5EF548D4-D6C6-4344-8D12-3F61ED41A06B}"),  ContainerField.Title);
            typeList.Add(new Guid("{1D526993-C3CF-4DB0-9299-AC4B77576F66}"),  ContainerField.Trademarks);
            // A ContainerField value with no line in this method has no GUID in this list.
            typeList.Add(new Guid("{1D4842A2-9D84-49AB-BCB0-9428FEA87B52}"),  ContainerField.VersionInfo);
        }
    }
}
