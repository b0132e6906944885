/*
 * Runs one scheduled report. Execute copies the job's settings from the Quartz JobDataMap into
 * fields. ExportReport turns them into a date range, may build a DataSet through DataBuilder or an
 * En50160Builder, fills a FastReport template and writes a PDF. SendEmail then queues a separate
 * SendMailJob that points at that file. The fields are the state the steps share, so ExportReport
 * needs the values Execute loaded, and SendEmail needs the _filename that ExportReport set. The
 * static helpers convert DataSets and parameter dictionaries to and from JSON.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using FastReport;
using FastReport.Data;
using FastReport.Export.Pdf;
using Quartz;
using DraraLix.Common.Classes;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using System.Diagnostics;
using Newtonsoft.Json;
using DraraLix.Resources;
using DraraLix.DataLayer.Helpers;
using DraraLix.Scheduling.Jobs.Helpers;

namespace DraraLix.Scheduling.Jobs.JobTypes
{
    /// <summary>
    /// Report Job <para/>
    /// <para><b>Used for....</b></para> - <seealso cref="Quartz.IJob"/>
    /// </summary>
    public class ReportJob : IJob
    {
        #region Declarations
        /// <summary>
        /// Taken from the execution context in Execute, and used only by SendEmail to queue the
        /// mail job on the same scheduler.
        /// </summary>
        private IScheduler _scheduler;
        private string _recipients;
        private string _buildDataFunction, _dataSetName, _selectionGroupId;
        private int _timePeriodSelection;
        private bool _adjustTime;
        /// <summary>
        /// Day offsets, read only in the DayStartTime_MinStart_To_MaxEnd case. There they are added
        /// with AddDays to the base day, so -1 means the day before.
        /// </summary>
        private int _startDate, _endDate;
        private TimeSpan _startTime, _endTime;
        /// <summary>
        /// When true, that case counts the range from the moment of the run. When false, it counts
        /// from the stored _scheduleDate.
        /// </summary>
        private bool _useDateDifference;
        private DateTime _scheduleDate;
        private string _taglist;
        private int _sourceId;
        private List<Observation> _observations;
        private UserSelection _userSelection;
        /// <summary>
        /// Set only by the IEC 61000-4-30 build case, holding the En50160Builder. When not null, it
        /// is registered with the report under _reportObjectName.
        /// </summary>
        private List<object> _reportObject;
        private string _reportObjectName;
        private string _parameters;
        /// <summary>
        /// Written by ExportReport just before the PDF export, then passed by SendEmail to the mail
        /// job as ReportPath.
        /// </summary>
        private string _filename;
        /// <summary>
        /// Readonly and set only in the constructor, so tracing is fixed for the life of the
        /// instance.
        /// </summary>
        private readonly bool _traceEnabled;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes an instance of the <see cref="ReportJob"/> class <para/>
        /// </summary>
        public ReportJob()
        {
            // The variable is read from machine scope. Tracing turns on only when its value
            // upper-cases to SCHEDULING, so "scheduling" also matches. A missing variable or any
            // other value leaves the flag false.
            var traceEnv = Environment.GetEnvironmentVariable("SC_TRACE", EnvironmentVariableTarget.Machine);
            if (traceEnv != null)
            {
                if (traceEnv.ToUpper() == "SCHEDULING")
                {
                    _traceEnabled = true;
                }
            }

            // This line is not guarded by _traceEnabled, so the thread name is traced on every
            // construction.
            Trace.TraceInformation(Thread.CurrentThread.Name);
        }
        #endregion

        /// <summary>
        /// Serializes Data <para/>
        /// <para><b>Used for...</b></para>
        /// serializes the report data
        /// </summary>
        /// <param name="data">The data</param>
        /// <returns>Serialized report data</returns>
        public static string SerializeReportData(DataSet data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// Deserializes Data <para/>
        /// <para><b>Used for...</b></para>
        /// deserializes the report data
        /// </summary>
        /// <param name="data">The data</param>
        /// <returns>Deserialized report data</returns>
        public static DataSet DeserializeReportData(string data)
        {
            return JsonConvert.DeserializeObject<DataSet>(data);
        }

        /// <summary>
        /// Serializes Parameter Data <para/>
        /// <para><b>Used for...</b></para>
        /// serializes the report parameters
        /// </summary>
        /// <param name="data">The data</param>
        /// <returns>The serialized report parameter data</returns>
        public static string SerializeReportParameters(Dictionary<string, object> data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// Deserializes Parameter Data <para/>
        /// <para><b>Used for...</b></para>
        /// deserializes the parameter data to its respective string
        /// </summary>
        /// <param name="data">The data</param>
        /// <returns>The deserialized report parameter data as a string</returns>
        public static Dictionary<string, object> DeserializeReportParameters(string data)
        {
            // ExportReport uses this for the Parameters string from the job data, then overwrites
            // the date entries in the result.
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
        }

        #region Public Methods
        /// <summary>
        /// Executes <para/>
        /// <para><b>Used for....</b></para>
        /// Executes the job
        /// </summary>
        /// <param name="context">The current execution context</param>
        public virtual void Execute(IJobExecutionContext context)
        {
            try
            {
                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.ReportJob_Execute_Start + context.JobDetail.Key.ToString());
                }

                JobKey key = context.JobDetail.Key;
                // Kept in a field because SendEmail has no context argument.
                _scheduler = context.Scheduler;

                // Type of Job
                string jobType = context.JobDetail.JobDataMap.GetString("JobType");

                // Report Properties
                _recipients = context.JobDetail.JobDataMap.GetString("Recipients");
                _buildDataFunction = context.JobDetail.JobDataMap.GetString("BuildDataFunction");
                _dataSetName = context.JobDetail.JobDataMap.GetString("DataSetName");
                _timePeriodSelection = context.JobDetail.JobDataMap.GetInt("TimePeriodSelection");
                _selectionGroupId = context.JobDetail.JobDataMap.GetString("SelectionGroupId");

                // Schedule Properties
                _adjustTime = context.JobDetail.JobDataMap.GetBoolean("AdjustTime");
                _startDate = context.JobDetail.JobDataMap.GetInt("StartDate");
                _endDate = context.JobDetail.JobDataMap.GetInt("EndDate");
                _startTime = context.JobDetail.JobDataMap.GetTimeSpan("StartTime");
                _endTime = context.JobDetail.JobDataMap.GetTimeSpan("EndTime");
                _useDateDifference = context.JobDetail.JobDataMap.GetBoolean("UseDateDifference");
                _scheduleDate = context.JobDetail.JobDataMap.GetDateTime("ScheduleDate");
                _taglist = context.JobDetail.JobDataMap.GetString("TagList");

                // Report parameters
                _parameters = context.JobDetail.JobDataMap.GetString("Parameters");
                // SourceId and UserSelection are read only for "report" jobs. Only the IEC
                // 61000-4-30 build case in ExportReport uses them, so other job types leave those
                // fields unset by this run.
                if (jobType == "report")
                {
                    // Source ID
                    _sourceId = context.JobDetail.JobDataMap.GetInt("SourceId");

                    // User Selection
                    _userSelection = JsonConvert.DeserializeObject<UserSelection>(
                        context.JobDetail.JobDataMap.GetString("UserSelection"));
                }

                // The job type also serves as the report title, both for loading the template and
                // for naming the PDF. The mail job is queued only when the export returned true,
                // which is also the only path that sets _filename.
                if (ExportReport(jobType))
                {
                    SendEmail();
                }


                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.ReportJob_Execute_Done + context.JobDetail.Key.ToString());
                }
            }
            catch (Exception ex)
            {
                // The exception is unwrapped to the innermost one, whose message is logged as a
                // fatal error. The job itself does not rethrow, so Quartz sees the run as
                // finished.
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                Log.AddLogging("ReportJob", LogLevel.FatalError, LogCategory.System,
                    DashboardResource.Job_Execute_FailureException1, ex.Message);

                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.TraceExceptionMessage + ex.Message);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true only after a PDF has been written. It returns false when the data builder
        /// reports an error, when no report is loaded, or when any exception is caught. Each of
        /// those cases is logged before returning.
        /// </summary>
        private bool ExportReport(string reportTitle)
        {
            DataSet resultingData = null;
            Dictionary<string, object> parameterList = null;
            const string reportStorage = "C:\\Users\\operator\\Desktop\\DraraLix\\ExportedReports\\";
            string error;

            try
            {


                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.ReportJob_ExportReport_Start + reportTitle);
                }

                // With no Parameters string, parameterList stays null. The date overrides below
                // are then skipped, and LoadReport receives null.
                if (!string.IsNullOrEmpty(_parameters))
                    parameterList = DeserializeReportParameters(_parameters);

                DateTime dateTime;
                DateTime startDate, endDate;
                // Apply TimePeriod to DateTime now
                if (_timePeriodSelection == (int)TimePeriodSelection.DayStartTime_MinStart_To_MaxEnd)
                {
                    // Example: the base day is D, _startDate = -1, _endDate = -1, StartTime is
                    // 06:00 and EndTime is 18:00. The range is D-1 06:00:00 to D-1 18:00:59. The
                    // end uses second 59, so it takes in the whole last minute, and seconds of the
                    // stored TimeSpans are ignored.
                    dateTime = _useDateDifference ? DateTime.Now : _scheduleDate;

                    startDate = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, _startTime.Hours, _startTime.Minutes, 0).AddDays(_startDate);
                    endDate = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, _endTime.Hours, _endTime.Minutes, 59).AddDays(_endDate);
                }
                else
                {
                    // Every other selection is resolved by TimePeriodHelper. _adjustTime picks the
                    // variant that also applies the configured start and end times.
                    if (_adjustTime)
                    {
                        TimePeriodHelper.TimePeriodSelectionToDateTimeRange(
                            (TimePeriodSelection)_timePeriodSelection, _startTime, _endTime, out startDate,
                            out endDate);
                    }
                    else
                    {
                        TimePeriodHelper.TimePeriodSelectionToDateRange((TimePeriodSelection)_timePeriodSelection, out startDate,
                            out endDate);
                    }
                }


                // Time Period
                if (parameterList != null)
                {
                    // Only keys that already exist are replaced. The dates are not added when the
                    // stored parameters lack them.
                    if (parameterList.ContainsKey("startDateTime"))
                    {
                        parameterList["startDateTime"] = startDate;
                    }

                    if (parameterList.ContainsKey("endDateTime"))
                    {
                        parameterList["endDateTime"] = endDate;
                    }
                }

                if (!string.IsNullOrEmpty(_buildDataFunction))
                {
                    // Error starts empty, so a function name that matches no case counts as
                    // success, with resultingData still null.
                    error = "";
                    switch (_buildDataFunction)
                    {
                        case "buildPSBCReportDataSet":
                            resultingData = DataBuilder.EnergyConsumptionData(_selectionGroupId, startDate, endDate, _taglist, out error);
                            break;
                        case "buildPSBC2ReportDataSet":
                            resultingData = DataBuilder.EnergyCountersData(_selectionGroupId, startDate, endDate, _taglist, out error);
                            break;
                        case "buildVoltageImbReportDataSet":
                            resultingData = DataBuilder.RecordedValuesGraphsData(startDate, endDate, _taglist, true, out error);
                            break;
                        case "buildFrequencyReportDataSet":
                            resultingData = DataBuilder.LoadProfileData(startDate, endDate, _taglist, true, out error);
                            break;
                        // This case reads the fields that Execute set only for "report" jobs:
                        // _sourceId picks the source and its observations, and _userSelection goes
                        // to Build.
                        case "buildIEC61000_4_30ClassBComplianceData":
                            Source source;
                            using (var ctx = new DraraLixDbContext())
                            {
                                // Source may be null when no row matches. It is passed to the
                                // builder as is.
                                source = ctx.Sources.FirstOrDefault(x => x.Id == _sourceId);
                                // Both bounds are inclusive, and observations are matched through
                                // their PQDIF file's SourceId. AsNoTracking loads them read-only
                                // for this context.
                                _observations = ctx.Observations
                                    .AsNoTracking()
                                    .Where(x => x.MonitorSetting.DataSource.Container.PqdifFile.SourceId ==
                                                _sourceId &&
                                                x.TimeStart >= startDate &&
                                                x.TimeStart <= endDate)
                                    .ToList();
                                En50160Builder en50160Builder = new En50160Builder(source,
                                    startDate, endDate, _observations);
                                // When Build fails, resultingData stays null and error carries the
                                // reason, which the check below turns into a failed export.
                                bool en50160Report = en50160Builder.Build(_userSelection, out error);
                                if (en50160Report)
                                {
                                    _reportObject = new List<object> { en50160Builder };
                                    _reportObjectName = "comparisonSummaryData";

                                    resultingData = en50160Builder.DataTables;
                                }
                            }
                            break;
                    }
                    // A builder error is stored as an Info-level LogItem and stops the export, so
                    // no PDF is written and no email is queued.
                    if (!string.IsNullOrEmpty(error))
                    {
                        using (var ctx = new DraraLixDbContext())
                        {
                            var currentViews = new LogItem
                            {
                                Class = DashboardResource.SchedulerReport,
                                Timestamp = System.DateTime.Now,
                                Level = LogLevel.Info,
                                Category = LogCategory.Other,
                                Function = DashboardResource.Scheduling_ExportReport_2,
                                Message = string.Format(DashboardResource.ReportJob_ExportReport_fail, reportTitle, error)
                            };                            
                            ctx.Logging.Add(currentViews);
                            int result = ctx.SaveChanges();
                        }
                        if (_traceEnabled)
                        {
                            Trace.TraceInformation(DashboardResource.ReportJob_ExportReport_Fail + reportTitle);
                        }
                        return false;
                    }
                }

                // The job type is used as the report name here. A null result is logged and ends
                // the export with false.
                FastReport.Report report = ReportHelper.LoadReport(reportTitle, "", parameterList);


                if (report == null)
                {
                    using (var ctx = new DraraLixDbContext())
                    {
                        var currentViews = new LogItem
                        {
                            Class = DashboardResource.SchedulerReport,
                            Timestamp = System.DateTime.Now,
                            Level = LogLevel.Info,
                            Category = LogCategory.Other,
                            Function = DashboardResource.Scheduling_ExportReport_2,
                            Message = DashboardResource.Scheduling_ExportReport_3 + reportTitle
                        };
                        ctx.Logging.Add(currentViews);
                        int result = ctx.SaveChanges();
                    }                                        
                    if (_traceEnabled)
                    {
                        Trace.TraceInformation(DashboardResource.ReportJob_ExportReport_Fail + reportTitle);
                    }
                    return false;
                }

                if (resultingData != null)
                {
                    // A comma means a list of data source names. The whole DataSet is registered
                    // without a name, and each listed source is enabled. The parts are not
                    // trimmed, so "a, b" looks up " b".
                    if (_dataSetName.Contains(","))
                    {
                        report.RegisterData(resultingData);
                        var names = _dataSetName.Split(new char[] { ',' });
                        foreach (var name in names)
                        {
                            DataSourceBase dataset = report.GetDataSource(name);
                            if (dataset != null)
                                dataset.Enabled = true;
                        }
                    }
                    else
                    {
                        // A single name registers the DataSet under that name. Every table's
                        // source is then enabled by its table name, which the report needs before
                        // it will read them.
                        report.RegisterData(resultingData, _dataSetName);
                        foreach (DataTable dataTable in resultingData.Tables)
                        {
                            DataSourceBase dataset = report.GetDataSource(dataTable.TableName);
                            if (dataset != null)
                                dataset.Enabled = true;
                        }
                    }
                }

                if (_reportObject != null)
                {
                    report.RegisterData(_reportObject, _reportObjectName);
                }

                // The report must be prepared before it can be exported.
                report.Prepare();
                PDFExport pdfExport = new PDFExport();

                // The "HH" pattern is 24-hour, so morning and afternoon runs get distinct names,
                // e.g. 09:15:02 gives 091502 and 21:15:02 gives 211502.
                _filename = Path.Combine(reportStorage,
                    reportTitle + "_" +
                    System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".pdf");

                // The PDF goes into reportStorage. The name is built from the title and the local
                // time to the second, so two runs of the same title within one second get the same
                // path.
                report.Export(pdfExport, _filename);

                report.Dispose();

                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.ReportJob_ExportReport_OK + reportTitle);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the export, including loading, preparing or writing, ends here.
                // The innermost message is logged and false keeps Execute from queuing the email.
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                Log.AddLogging("ReportJob", LogLevel.FatalError, LogCategory.System,
                    DashboardResource.Scheduling_ExportReport_5, ex.Message);

                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.TraceExportFailed + ex.Message);
                }
                return false;
            }

        }

        /// <summary>
        /// The email is not sent here. This only schedules a one-off SendMailJob on the same
        /// scheduler, handing it the recipients and the PDF path.
        /// </summary>
        private void SendEmail()
        {
            try
            {
                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.ReportJob_SendEmail_Start + _filename);
                }

                // Job and trigger names come from RandomString.Get() and live in group "jobs". A
                // name that already exists in that group makes ScheduleJob throw, which the catch
                // below logs.
                string jobData = $"job{RandomString.Get()}";

                IJobDetail mailJobDetail = JobBuilder.Create<SendMailJob>()
                    .WithIdentity(jobData, "jobs")
                    .Build();

                JobDataMap emailJobMap = mailJobDetail.JobDataMap;
                // These two keys are what the mail job receives: the recipient list exactly as
                // stored on this job, and the path of the PDF just exported.
                emailJobMap.Add("Recipients", _recipients);
                emailJobMap.Add("ReportPath", _filename);

                // StartNow with no schedule fires the mail job once, as soon as the scheduler
                // picks it up.
                ITrigger mailTrigger = TriggerBuilder.Create()
                    .WithIdentity($"trigger{RandomString.Get()}", "jobs")
                    .StartNow()
                    .ForJob(mailJobDetail.Key)
                    .Build();

                _scheduler.ScheduleJob(mailJobDetail, mailTrigger);

                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.ReportJob_SendEmail_Done + _filename);
                }
            }
            catch (Exception ex)
            {
                // A scheduling failure is only logged. The PDF stays on disk and Execute still
                // finishes normally.
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                Log.AddLogging("ReportJob", LogLevel.FatalError, LogCategory.System,
                    DashboardResource.ReportJob_SendEmail_Failure1, ex.Message);

                if (_traceEnabled)
                {
                    Trace.TraceInformation(DashboardResource.TraceExceptionMessage + ex.Message);
                }
            }

        }
        #endregion

        /// <summary>
        /// The group report jobs are built in (the Schedule view schedules them in the same group).
        /// </summary>
        public const string JobGroup = GlobalConstants.JobGroupName;
    }
}
