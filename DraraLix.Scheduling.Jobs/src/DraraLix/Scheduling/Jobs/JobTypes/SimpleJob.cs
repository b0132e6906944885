using System;
using Common.Logging;
using Quartz;

namespace DraraLix.Scheduling.Jobs.JobTypes
{
    /// <summary>
    /// Simple Job <para/>
    /// <para><b>Used for....</b></para> -<seealso cref="Quartz.IJob"/>
    /// </summary>
    public class SimpleJob : IJob
    {
        #region Constructor
        /// <summary>
        /// Initializes an instance of the <see cref="SimpleJob"/> class. <para/>
        /// </summary>
        public SimpleJob()
        {

        }
        #endregion
        #region Declarations
        // Private static readonly ILog <para/>
        private static readonly ILog log = LogManager.GetLogger(typeof(SimpleJob));
        // Message <para/>
        public const string MESSAGE = "msg";
        #endregion

        #region Public Methods
        /// <summary>
        /// Executes <para/>
        /// executes the job
        /// </summary>
        /// <param name="context">The current execution context</param>
        public virtual void Execute(IJobExecutionContext context)
        {
            // Logs the job key with the run time and then the "msg" entry, which is null when
            // absent.
            JobKey key = context.JobDetail.Key;
            string msg;

            msg = context.JobDetail.JobDataMap.GetString("msg");

            log.InfoFormat("{0} [{1}]", key, DateTime.Now.ToString("HH:mm:ss"));
            log.InfoFormat("{0}", msg);
        }
        #endregion
    }
}
