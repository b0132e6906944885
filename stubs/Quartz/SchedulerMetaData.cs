// Stand-in for Quartz.NET 2.x SchedulerMetaData: the scheduler's name, instance and state.
using System;

namespace Quartz
{
    [Serializable]
    public class SchedulerMetaData
    {
        public SchedulerMetaData(string schedName, string schedInstId, bool isRemote, bool started, bool shutdown, int numberOfJobsExec)
        {
            SchedulerName = schedName;
            SchedulerInstanceId = schedInstId;
            SchedulerRemote = isRemote;
            Started = started;
            Shutdown = shutdown;
            NumberOfJobsExecuted = numberOfJobsExec;
        }

        public string SchedulerName { get; private set; }
        public string SchedulerInstanceId { get; private set; }
        public bool SchedulerRemote { get; private set; }
        public bool Started { get; private set; }
        public bool Shutdown { get; private set; }
        public int NumberOfJobsExecuted { get; private set; }
    }
}
