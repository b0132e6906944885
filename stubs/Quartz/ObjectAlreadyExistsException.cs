// Stand-in for Quartz.NET 2.x ObjectAlreadyExistsException: a job or trigger stored twice.
using System;

namespace Quartz
{
    [Serializable]
    public class ObjectAlreadyExistsException : SchedulerException
    {
        public ObjectAlreadyExistsException(string msg) : base(msg) { }
    }
}
