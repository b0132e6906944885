/*
 * Maps Guid keys to DataSourceType values for AbstractGuidEnum. The all-zero Guid maps to None.
 * The other five keys are parsed from resource strings when FillTypeList runs.
 */
using System;
using System.Collections.Generic;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    public class GuidDataSourceType : AbstractGuidEnum<DataSourceType>
    {
        public GuidDataSourceType()
        {
        }
        
        public GuidDataSourceType(Guid guid)
            : base(guid)
        {
        }

        public GuidDataSourceType(DataSourceType type)
            : base(type)
        {
        }
        
        protected override void FillTypeList(Dictionary<Guid, DataSourceType> typeList)
        {
        	try
        	{
	            // None, not a named source, is the value for Guid.Empty.
	            typeList.Add(Guid.Empty, DataSourceType.None);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(65241)), DataSourceType.Measure);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(65397)), DataSourceType.Manual);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(65553)), DataSourceType.Simulate);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(65709)), DataSourceType.Benchmark);
	            typeList.Add(new Guid(ManifestResourceLoader.GetString2(65865)), DataSourceType.Debug);
            }
        	catch(Exception ex)
        	{
        		// The log includes the partial dictionary, and the exception is then rethrown
        		// unchanged.
        		ExceptionLogger.LogException(ex, this, typeList);
        		throw;
        	}
        }
    }
}
