// Stand-in for Quartz.NET 2.x JobKey.
using System;

namespace Quartz
{
    /// <summary>
    /// A job's name and group.
    /// </summary>
    [Serializable]
    public sealed class JobKey : Key<JobKey>
    {
        public JobKey(string name) : base(name, null) { }
        public JobKey(string name, string group) : base(name, group) { }
    }
}
