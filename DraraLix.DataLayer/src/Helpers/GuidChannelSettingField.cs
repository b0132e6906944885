/*
 * Maps Guid keys to ChannelSettingField values through AbstractGuidEnum. The constructors only
 * pass an optional Guid or enum value to the base. FillTypeList adds Guid.Empty for Unknown, then
 * one key per field. Each of those keys is parsed from a string that
 * ManifestResourceLoader.GetString2 returns for its id. If a parse or Add fails, the dictionary is
 * logged and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidChannelSettingField : AbstractGuidEnum<ChannelSettingField>
    {
        public GuidChannelSettingField()
        {
        }
        
        public GuidChannelSettingField(Guid guid)
            : base(guid)
        {
        }

        public GuidChannelSettingField(ChannelSettingField type)
            : base(type)
        {
        }
        
        protected override void FillTypeList(Dictionary<Guid, ChannelSettingField> typeList)
        {
        	try
        	{
	            // The all-zero Guid is claimed by Unknown. If any resource string parsed to that
	            // same Guid, its Add would throw ArgumentException.
	            typeList.Add(Guid.Empty, ChannelSettingField.Unknown);
	            // The calibration entries come first. Their ids rise by 164 from one entry to the
	            // next, and the order matters only in how far the fill gets before a failure.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(57393)), ChannelSettingField.CalApplied);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(57557)), ChannelSettingField.CalMustUseARCal);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(57721)), ChannelSettingField.CalOffset);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(57885)), ChannelSettingField.CalRatio);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(58049)), ChannelSettingField.CalRecorded);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(58213)), ChannelSettingField.CalTimeSkew);
	            // This uses resource id 58377, the same id GuidChannelInstanceField uses for its
	            // own ChannelDefinitionIndex entry. Both tables key that field from the string for
	            // that id.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(58377)), ChannelSettingField.ChannelDefinitionIndex);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(58541)), ChannelSettingField.FullScale);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(58705)), ChannelSettingField.NoiseFloor);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(58869)), ChannelSettingField.TriggerDeadBand);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(59033)), ChannelSettingField.TriggerHigh);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(59197)), ChannelSettingField.TriggerHighHigh);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(59361)), ChannelSettingField.TriggerLow);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(59525)), ChannelSettingField.TriggerLowLow);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(59689)), ChannelSettingField.TriggerRate);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(59853)), ChannelSettingField.TriggerShapeParam);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(60017)), ChannelSettingField.TriggerTypeId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(60181)), ChannelSettingField.XDFrequencyResponse);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(60345)), ChannelSettingField.XDMonitorSideRatio);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(60509)), ChannelSettingField.XDSystemSideRation);
	            // When no Add throws, the dictionary ends with 22 entries, Unknown included.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(60673)), ChannelSettingField.XDTransformerTypeId);
            }
        	catch(Exception ex)
        	{
        		// throw; rethrows the original exception after logging, so the caller still sees
        		// the failure. Entries added before the failing line stay in the dictionary that
        		// was logged.
        		ExceptionLogger.LogException(ex, this, typeList);
        		throw;
        	}
        }
    }
}
