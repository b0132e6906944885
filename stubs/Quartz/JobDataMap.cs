// Stand-in for Quartz.NET 2.x's JobDataMap: the values a job carries, by key.
using System.Collections.Generic;

namespace Quartz
{
    public class JobDataMap : Dictionary<string, object>
    {
        public void Put(string key, object value)
        {
            this[key] = value;
        }
    }
}
