/*
 * Lets the user preview or schedule the sources print report for the range typed into the From and
 * To boxes. Printing publishes a preview event straight away. Scheduling instead builds a one-off
 * Quartz ReportJob that carries the report type, title and parameters, and hands it off through a
 * schedule event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.PubSubEvents;
using Newtonsoft.Json;
using Quartz;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Common.PublicClasses;
using DraraLix.Scheduling.Jobs.JobTypes;

namespace DraraLix.Sources.Views.Print
{
    /// <summary>
    /// Interaction logic for Sources.xaml
    /// </summary>
    public partial class Sources : UserControl
    {
        /// <summary>
        /// Event aggregator used for both the preview and the schedule events.
        /// </summary>
        private readonly IEventAggregator _ag;

        public Sources(IEventAggregator ag, IScheduler scheduler)
        {
            _ag = ag;
            InitializeComponent();

            // With a scheduler named "DisabledScheduler" the Schedule button is greyed out, so
            // jobs can only come from a working scheduler.
            if (scheduler.SchedulerName == "DisabledScheduler")
                btnSchedule.IsEnabled = false;
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // Text is passed as typed, with no date parsing, so empty or malformed bounds go
            // straight to the report.
            var lstViewParam = new Dictionary<string, object>
            {
                {"pFrom", txtSourceFrom.Text},
                {"pTo", txtSourceTo.Text}
            };
            _ag.GetEvent<ShowReportPreviewEvent>()
                .Publish(new ShowReportPreviewMessage(Constants.Report_Sources_Print, (System.Data.DataSet)null,
                    "", lstViewParam));
        }

        private void btnSchedule_Click(object sender, RoutedEventArgs e)
        {
            string randomJobId;
            IJobDetail detail;
            JobDataMap dataMap;
            Dictionary<string, object> lstViewParam;

            // A new Guid suffix gives each scheduled job its own key inside the report job group,
            // so repeated clicks never collide.
            randomJobId = "print_sources_" + Guid.NewGuid();

            detail = JobBuilder.Create<ReportJob>()
                .WithIdentity(randomJobId, Constants.ReportJobGroup)
                .StoreDurably(false)
                .Build();

            dataMap = detail.JobDataMap;
            dataMap.Put("JobType", Constants.Report_Sources_Print);
            dataMap.Put("title", "Sources");

            lstViewParam = new Dictionary<string, object>
                {
                    {"pFrom", txtSourceFrom.Text},
                    {"pTo", txtSourceTo.Text}
                };
            // The parameter dictionary is stored as a JSON string, not as an object, inside the
            // job data map.
            dataMap.Put("Parameters", JsonConvert.SerializeObject(lstViewParam));
            _ag.GetEvent<ScheduleJobEvent>().Publish(new ScheduleJobMessage(detail));
        }
    }
}
