// Stand-in for Quartz.NET 2.x SchedulerException.
using System;

namespace Quartz
{
    [Serializable]
    public class SchedulerException : Exception
    {
        public SchedulerException(string msg) : base(msg) { }
    }
}
