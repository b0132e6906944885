// Stand-in for Quartz.NET 2.x's JobDataMap: the values handed to a job.
using System.Collections.Generic;

namespace Quartz
{
    public class JobDataMap : Dictionary<string, object>
    {
        public void Put(string key, string value)
        {
            this[key] = value;
        }
    }
}
