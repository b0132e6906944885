using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Common.Logging;
using Common.Logging.Simple;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using DraraLix.Scheduling.Jobs.Initialization;
using DraraLix.Scheduling.Jobs.JobTypes;
using DraraLix.Tests.Service;
using Xunit;

namespace DraraLix.Tests.Scheduling
{
    /// <summary>
    /// The scheduling jobs that run without WPF: the client's scheduler from the shared config, the
    /// job types as the scheduler service runs them.
    /// </summary>
    public class SchedulingJobTests
    {
        /// <summary>What the scheduler hands a running job.</summary>
        private sealed class Context : IJobExecutionContext
        {
            public Context(IScheduler scheduler, IJobDetail jobDetail)
            {
                Scheduler = scheduler;
                JobDetail = jobDetail;
            }

            public IScheduler Scheduler { get; private set; }
            public IJobDetail JobDetail { get; private set; }
            /// <summary>
            /// No trigger fires these runs, so a job that reads Trigger gets null.
            /// </summary>
            public ITrigger Trigger { get { return null; } }
        }

        private static IScheduler ClientScheduler()
        {
            var container = new UnityContainer();
            // The lifetime manager makes every resolve return this one aggregator.
            container.RegisterInstance(typeof(IEventAggregator), new EventAggregator(), new ContainerControlledLifetimeManager());
            var initializer = new SchedulerModuleInitializer(container);
            // Initialize also registers the WPF views, which Mono cannot load; this is its first step.
            return (IScheduler)typeof(SchedulerModuleInitializer).GetMethod("GetScheduler", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(initializer, null);
        }

        [Fact]
        public void ClientSchedulerIsTheProxyOfTheServiceInTheSharedConfig()
        {
            var scheduler = Assert.IsType<RemoteScheduler>(ClientScheduler());

            // Address and name come from the shared config file on disk.
            Assert.Equal("tcp://127.0.0.1:555/DraraLixQuartzScheduler", scheduler.Address);
            Assert.Equal("RemotingQuartzScheduler", scheduler.SchedulerName);
        }

        [Fact]
        public void ClientSchedulerIsTheDummyWhenTheSharedConfigNamesNoAddress()
        {
            string path = DraraLix.Scheduling.Jobs.Application.CommunicationPath;
            // The test rewrites the shared file in place, and finally restores the original text
            // even when an assertion fails.
            string shared = File.ReadAllText(path);
            try
            {
                // The replace must match the file's exact text. Without a match the file is
                // unchanged and IsType fails on a RemoteScheduler.
                File.WriteAllText(path, shared.Replace("<value>127.0.0.1</value>", "<value></value>"));

                // The sources print queues nothing on a scheduler of this name.
                Assert.Equal("DisabledScheduler", Assert.IsType<App.Core.DummyScheduler>(ClientScheduler()).SchedulerName);
            }
            finally
            {
                File.WriteAllText(path, shared);
            }
        }

        [Fact]
        public void SimpleJobLogsItsKeyAndMessage()
        {
            var capture = new CapturingLoggerFactoryAdapter();
            // The adapter is static and stays set after this test.
            LogManager.Adapter = capture;
            IJobDetail job = JobBuilder.Create<SimpleJob>().WithIdentity("hello", "jobs").Build();
            job.JobDataMap.Put(SimpleJob.MESSAGE, "from the test");

            new SimpleJob().Execute(new Context(new RemoteScheduler("test", "tcp://127.0.0.1:555/test"), job));

            // The key is logged as group.name followed by " [".
            Assert.Contains(capture.LoggerEvents, e => e.RenderedMessage.StartsWith("jobs.hello ["));
            Assert.Contains(capture.LoggerEvents, e => e.RenderedMessage == "from the test");
        }

        [Fact]
        public void SendMailJobMailsTheReportToEveryRecipient()
        {
            // The shared sink keeps mail from earlier tests. The count is taken first, and the new
            // mail is read at that index.
            SmtpSink sink = SmtpSink.Shared;
            int mails = sink.Mails.Count;
            string report = Path.Combine(Path.GetTempPath(), "EnergyConsumption_20261214_101500.pdf");
            File.WriteAllText(report, "%PDF-1.4");
            IJobDetail job = JobBuilder.Create<SendMailJob>().WithIdentity("jobmail", "jobs").Build();
            // The recipients are one string separated by "; "; both must receive the mail.
            job.JobDataMap.Add("Recipients", "ops@localhost; boss@localhost");
            job.JobDataMap.Add("ReportPath", report);

            new SendMailJob().Execute(new Context(new RemoteScheduler("test", "tcp://127.0.0.1:555/test"), job));

            Assert.Equal(mails + 1, sink.Mails.Count);
            Assert.Contains("ops@localhost", sink.Mails[mails]);
            Assert.Contains("boss@localhost", sink.Mails[mails]);
            Assert.Contains("EnergyConsumption_20261214_101500.pdf", sink.Mails[mails]);
        }

        [Fact]
        public void ReportJobQueuesNoMailWhenItsReportIsNotExported()
        {
            // Scheduled as the energy module does; the report's template cannot be loaded here (no
            // database), so no PDF is written and the recipients get no mail.
            var scheduler = new RemoteScheduler("test", "tcp://127.0.0.1:555/test");
            IJobDetail job = JobBuilder.Create<ReportJob>().WithIdentity("EnergyConsumptionMailJob", "jobs").Build();
            job.JobDataMap.Put("JobType", "ReportNameEnergyUsage");
            job.JobDataMap.Put("Recipients", "ops@localhost");
            job.JobDataMap.Put("TimePeriodSelection", 5);
            job.JobDataMap.Put("StartDate", -1);
            job.JobDataMap.Put("EndDate", 0);
            job.JobDataMap.Put("StartTime", new TimeSpan(6, 30, 0));
            job.JobDataMap.Put("EndTime", new TimeSpan(6, 29, 0));
            job.JobDataMap.Put("UseDateDifference", true);
            // A parameter set to null must survive serialisation.
            job.JobDataMap.Put("Parameters", ReportJob.SerializeReportParameters(new System.Collections.Generic.Dictionary<string, object> { { "startDateTime", null } }));

            new ReportJob().Execute(new Context(scheduler, job));

            // No job keys means the report job queued no mail job after the export failed.
            Assert.Empty(scheduler.GetJobKeys(GroupMatcher<JobKey>.AnyGroup()));
        }
    }
}
