/*
 * Maps Guid keys to SeriesDefinitionField values for AbstractGuidEnum. The constructors only
 * forward an optional Guid or enum value to the base. FillTypeList adds Unknown under Guid.Empty,
 * then thirteen fields, each keyed by a Guid parsed from a ManifestResourceLoader.GetString2
 * string.
 */
using System;
using System.Collections.Generic;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidSeriesDefinitionField : AbstractGuidEnum<SeriesDefinitionField>
    {
        public GuidSeriesDefinitionField()
        {
        }
        
        public GuidSeriesDefinitionField(Guid guid)
            : base(guid)
        {
        }

        public GuidSeriesDefinitionField(SeriesDefinitionField type)
            : base(type)
        {
        }
        
        protected override void FillTypeList(Dictionary<Guid, SeriesDefinitionField> typeList)
        {
        	try
        	{
	            // The all-zero key is taken first by Unknown, so no resource string may parse to
	            // Guid.Empty without Add throwing.
	            typeList.Add(Guid.Empty, SeriesDefinitionField.Unknown);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(62299)), SeriesDefinitionField.HintDefaultDisplayId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(62463)), SeriesDefinitionField.HintGreekPrefixId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(62627)), SeriesDefinitionField.HintPreferredUnitsId);
	            // The ids in this file do not all rise by 164; the step from 62791 to 62953 is
	            // 162. Each id must still yield a distinct Guid for its Add to succeed.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(62791)), SeriesDefinitionField.ProbInterval);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(62953)), SeriesDefinitionField.ProbPercentile);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(63115)), SeriesDefinitionField.QuantityCharacteristicId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(63279)), SeriesDefinitionField.QuantityResolutionId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(63441)), SeriesDefinitionField.QuantitySignificantDigitsId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(63603)), SeriesDefinitionField.QuantityUnitsId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(63767)), SeriesDefinitionField.SeriesNominalQuantity);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(63929)), SeriesDefinitionField.StorageMethodId);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(64093)), SeriesDefinitionField.ValueTypeId);
	            // When the fill completes, there are 14 entries. If the ValueTypeId Add fails
	            // instead, the dictionary holds 12 entries.
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(64257)), SeriesDefinitionField.ValueTypeName);
            }
        	catch(Exception ex)
        	{
        		// The exception is logged with the partial dictionary and rethrown with throw;, so
        		// its stack trace is kept.
        		ExceptionLogger.LogException(ex, this, typeList);
        		throw;
        	}
        }
    }
}
