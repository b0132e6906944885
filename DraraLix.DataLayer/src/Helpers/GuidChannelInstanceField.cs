/*
 * Maps Guid keys to ChannelInstanceField values on top of AbstractGuidEnum. The three constructors
 * pass nothing, a Guid or an enum value to the base. FillTypeList fills the dictionary it is
 * given, with Guid.Empty as the key for Unknown. Every other key is parsed from the string that
 * ManifestResourceLoader.GetString2 returns for a numeric id.
 */
using System;
using System.Collections.Generic;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidChannelInstanceField : AbstractGuidEnum<ChannelInstanceField>
    {
        public GuidChannelInstanceField()
        {
        }
        
        public GuidChannelInstanceField(Guid guid)
            : base(guid)
        {
        }

        public GuidChannelInstanceField(ChannelInstanceField type)
            : base(type)
        {
        }
        
        protected override void FillTypeList(Dictionary<Guid, ChannelInstanceField> typeList)
        {
        	try
        	{
	            // Guid.Empty is added first, so an all-zero Guid always has an entry, and that
	            // entry is Unknown.
	            typeList.Add(Guid.Empty, ChannelInstanceField.Unknown);
	            // new Guid(string) throws FormatException if the text is not a Guid.
	            // Dictionary.Add throws ArgumentException if the parsed Guid is already a key.
	            // Either failure stops the fill at that entry.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(58377)), ChannelInstanceField.ChannelDefinitionIndex);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(60837)), ChannelInstanceField.ChannelFrequency);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(60999)), ChannelInstanceField.ChannelGroupId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(61165)), ChannelInstanceField.CharacterizationFrequency);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(61327)), ChannelInstanceField.CharacterizationMagnitude);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(61489)), ChannelInstanceField.ChannelTriggerModuleInfo);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(61651)), ChannelInstanceField.ChannelTriggerModuleName);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(61813)), ChannelInstanceField.ChannelTriggerTypeId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(61975)), ChannelInstanceField.CrossTriggerDeviceName);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(62137)), ChannelInstanceField.CrossTriggerChannelIndex);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(45265)), ChannelInstanceField.SeriesInstances);
            }
        	catch(Exception ex)
        	{
        		// The partly filled dictionary is logged, then throw; rethrows the same exception
        		// with its stack trace. For example, if the ChannelGroupId Add fails, the log
        		// holds three entries: Unknown, ChannelDefinitionIndex and ChannelFrequency.
        		ExceptionLogger.LogException(ex, this, typeList);
        		throw;
        	}
        }
    }
}
