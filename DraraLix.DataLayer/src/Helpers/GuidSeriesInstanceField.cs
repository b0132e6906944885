/*
 * Maps Guid keys to SeriesInstanceField values for AbstractGuidEnum. Unknown sits under
 * Guid.Empty. Most keys are parsed from ManifestResourceLoader.GetString2 strings, but
 * SeriesPhysicalType takes its key from InstanceHolder448.GetGuid().
 */
using System;
using System.Collections.Generic;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidSeriesInstanceField : AbstractGuidEnum<SeriesInstanceField>
    {
        public GuidSeriesInstanceField()
        {
        }
        
        public GuidSeriesInstanceField(Guid guid)
            : base(guid)
        {
        }

        public GuidSeriesInstanceField(SeriesInstanceField type)
            : base(type)
        {
        }
        
        protected override void FillTypeList(Dictionary<Guid, SeriesInstanceField> typeList)
        {
        	try
        	{
	            typeList.Add(Guid.Empty, SeriesInstanceField.Unknown);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(64421)), SeriesInstanceField.SeriesBaseQuantity);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(64585)), SeriesInstanceField.SeriesOffset);
	            // This key comes straight from InstanceHolder448.GetGuid() rather than from a
	            // parsed string. Add throws ArgumentException if that Guid matches any key already
	            // added, including Guid.Empty.
	            typeList.Add(InstanceHolder448.GetGuid(), SeriesInstanceField.SeriesPhysicalType);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(64749)), SeriesInstanceField.SeriesScale);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(64913)), SeriesInstanceField.SeriesShareChannelIndex);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(65077)), SeriesInstanceField.SeriesShareSeriesIndex);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(44445)), SeriesInstanceField.SeriesValues);
            }
        	catch(Exception ex)
        	{
        		// The dictionary is logged with whatever entries were added before the failure,
        		// then the exception is rethrown.
        		ExceptionLogger.LogException(ex, this, typeList);
        		throw;
        	}
        }
    }
}
