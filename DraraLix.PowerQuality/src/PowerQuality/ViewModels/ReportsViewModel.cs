/*
 * Builds the power-quality report screen: it keeps the list of power-quality sources, the chosen
 * source, the report type, the date range and nine report-section flags. It then either builds a
 * report now or hands a job to a scheduler. For an immediate report, the observations in the range
 * are loaded and passed to an En50160Builder on a worker thread; the builder's progress events
 * feed the progress properties. The result is then published as a preview or designer request on
 * the UI dispatcher. The nine flags are loaded from the application settings and saved back before
 * each build. Scheduling packs the same choices into a Quartz job data map.
 */
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Messages;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Licensing;
using DraraLix.PowerQuality.Helpers;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Resources;
using DraraLix.PowerQuality.Properties;
using DraraLix.Resources;
using DraraLix.Scheduling.Jobs.JobTypes;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

using Newtonsoft.Json;
using Quartz;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace DraraLix.PowerQuality.ViewModels
{
    public class ReportsViewModel : ValidatingViewModel, IReportsViewModel
    {
        #region Data Members
            /// <summary>
            /// Holds the context created by LoadSources; SaveChanges writes through it, so it stays
            /// null until LoadSources has run at least once.
            /// </summary>
            private IDraraLixDbContext _dbContext;
            private ObservableCollection<Source> _sources;
            private Source _source;
            private List<string> _reports;
            private string _selectedReport;
            private DateTime _startDate;
            private DateTime _endDate;
            /// <summary>
            /// Only Custom versus any other value matters here; the TimePeriodSelection property
            /// exposes it to the view as index 1 or 0.
            /// </summary>
            private TimePeriodSelection _timePeriodSelection;
            private string _reportCurrentTask;
            /// <summary>
            /// Percentages copied from the builder's EComplianceProgressChanged and
            /// ReportProgressChanged events while a report is built.
            /// </summary>
            private int _reportProgressTask;
            private int _reportProgressMain;
            /// <summary>
            /// The user's own section choices; HandleSelection derives a separate per-report
            /// selection from it rather than passing it on directly.
            /// </summary>
            private UserSelection _userSelection;
        #endregion // Data Members
        #region Construction
            public ReportsViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg) : base(uc, ag, rg)
            {
                // Defaults to the last seven days, set before the license check so the dates have
                // values even when the feature is not licensed.
                _startDate = DateTime.Now.AddDays(-7);
                _endDate = DateTime.Now;
                // Without the PowerQuality feature the constructor stops here: the commands stay
                // null, no events are subscribed and UserSelection is never created.
                if (!_uc.Resolve<ProductLicense>().Allows((int)Features.PowerQuality)) return;
                ErrorMessage = null;
                OkCommand = new DelegateCommand(Ok);
                HandleReportCommand = new DelegateCommand<string>(HandleReport);
                _ag.GetEvent<SourcesChangedEvent>().Subscribe(LoadSources);
                _ag.GetEvent<CurrentSourceChangedEvent>().Subscribe(CurrentSourceChanged);
                UserSelection = new UserSelection();

                // Settings are mapped to selection slots 1 to 9 in this order; HandleSelection
                // writes them back in the same order, so both lists must change together.
                UserSelection.ReportSelection_1 = Settings.Default.BooleanFilter;
                UserSelection.ReportSelection_2 = Settings.Default.Minute10TrendOn;
                UserSelection.ReportSelection_3 = Settings.Default.Minute15TrendOn;
                UserSelection.ReportSelection_4 = Settings.Default.EventOn;
                UserSelection.ReportSelection_5 = Settings.Default.Voltage;
                UserSelection.ReportSelection_6 = Settings.Default.Current;
                UserSelection.ReportSelection_7 = Settings.Default.Power;
                UserSelection.ReportSelection_8 = Settings.Default.Waveform;
                UserSelection.ReportSelection_9 = Settings.Default.Harmonics;

                // When the period is not Custom, this replaces the seven-day defaults with the
                // helper's range for the current period.
                RecalculateSelectedTimePeriod();
            }
        #endregion // Construction

        #region Properties
            public ObservableCollection<Source> Sources
            {
                get { return _sources; }

                set { SetProperty(ref _sources, value); }
            }
            public Source Source
            {
                get { return _source; }

                set { SetProperty(ref _source, value); }
            }
            public List<string> Reports
            {
                get
                {
                    // The list is built once on first read and then reused; its first entry is the
                    // default for SelectedReport.
                    if (_reports != null)
                        return _reports;
                    else
                    {
                        _reports = new List<string>();
                        _reports.Add(Reports_Documents_ProtectionDevices.ReportName);
                        _reports.Add(Reports_Documents_Observations.ReportName);
                        _reports.Add(Reports_Documents_VoltageDipSag.ReportName);
                        return _reports;
                    }
                }
            }
            public string SelectedReport
            {
                get
                {
                    // An unset or empty selection falls back to the first report, so the getter
                    // never returns null.
                    if (string.IsNullOrEmpty(_selectedReport))
                        _selectedReport = Reports[0];
                    return _selectedReport;
                }

                set { SetProperty(ref _selectedReport, value); }
            }
            public int TimePeriodSelection
            {
                get
                {
                    // Maps the enum to the view's index: Custom is 1 and every other value is 0.
                    if (_timePeriodSelection != Common.Helpers.TimePeriodSelection.Custom)
                        return 0;
                    else
                        return 1;
                }

                set
                {
                    // Any nonzero index selects a custom range and zero selects the last week.
                    // The dates and calendar state are recalculated only when the value
                    // really changes.
                    if (SetProperty(ref _timePeriodSelection, value != 0 ? Common.Helpers.TimePeriodSelection.Custom : Common.Helpers.TimePeriodSelection.LastWeek))
                    {
                        // The calendars are enabled only for Custom, so their state must be
                        // refreshed whenever the mode flips.
                        RecalculateSelectedTimePeriod();
                        OnPropertyChanged(() => CalendarsEnabled);
                    }
                }
            }
            public DateTime StartDate
            {
                get { return _startDate; }

                set
                {
                    // Nothing further happens when the value is unchanged. Moving the start past
                    // the end drags the end along, and that assignment goes through the EndDate
                    // setter, which stretches it to the end of that day.
                    if (!SetProperty(ref _startDate, value)) return;
                    if (EndDate < StartDate)
                        EndDate = StartDate;
                }
            }
            public DateTime EndDate
            {
                get { return _endDate; }

                set
                {
                    // The comparison is with the stored, already stretched value, so choosing
                    // midnight of the same day still passes and is stretched again to the same
                    // result.
                    if (value == _endDate) return;
                    // Adds 23:59:59.999 to the given value so a picked date covers its whole day;
                    // a midnight value becomes 23:59:59.999 of that day.
                    _endDate = value.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999);
                    OnPropertyChanged(() => EndDate);

                    // If the end now lies before the start, the start is pulled back by the same
                    // 23:59:59.999, which for a picked midnight date is the start of that day.
                    if (EndDate < StartDate)
                        StartDate = EndDate.AddHours(-23).AddMinutes(-59).AddSeconds(-59).AddMilliseconds(-999);
                }
            }
            public bool CalendarsEnabled
            {
                // Dates are only editable when the period is Custom; otherwise they come from
                // RecalculateSelectedTimePeriod.
                get { return _timePeriodSelection == Common.Helpers.TimePeriodSelection.Custom; }
            }
            public UserSelection UserSelection
            {
                get { return _userSelection; }

                set { SetProperty(ref _userSelection, value); }
            }
            public string ReportCurrentTask
            {
                get { return _reportCurrentTask; }

                private set { SetProperty(ref _reportCurrentTask, value); }
            }
            public int ReportProgressTask
            {
                get { return _reportProgressTask; }

                private set { SetProperty(ref _reportProgressTask, value); }
            }
            public int ReportProgressMain
            {
                get { return _reportProgressMain; }

                private set { SetProperty(ref _reportProgressMain, value); }
            }
            public DelegateCommand OkCommand { get; private set; }
            public DelegateCommand<string> HandleReportCommand { get; private set; }
        #endregion // Properties

        #region Event Subscriptions
            private void LoadSources(object ignore)
            {
                // The source list is reloaded on a background path through the base class whenever
                // the sources-changed event fires; the event payload is not used.
                RunInBackground(LoadSources);
            }
        #endregion // Event Subscriptions
        #region Event Handlers
            private void Ok()
            {
                Exception exception = null;
                try
                {
                    // With validation errors the screen stays open; otherwise the selected source
                    // is cleared before navigating home.
                    if (!HasErrors)
                    {
                        Source = null;
                        _rg.RequestNavigate(StringConst.MAINREGION, StringConst.SHELLHOMEVIEW);
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                    MessageSender.SendException(_ag, ModuleStrings.messageTitleError, ex);
                }
            }
        #endregion // Event Handlers

        #region Implementation
            private void LoadSources()
            {
                Exception exception = null;
                try
                {
                    // A fresh context replaces the previous one, and SaveChanges then works
                    // against this new context.
                    _dbContext = null;
                    _dbContext = new DraraLixDbContext();
                    Sources = null;
                    // Only sources flagged as power-quality devices are offered. Setting the list
                    // to null first raises two change notifications.
                    Sources = new ObservableCollection<Source>(_dbContext.Sources.Where(s => s.PowerQualityDevice));
                    // Marks the base class's refresh flag as satisfied after a successful load; on
                    // an exception it is left unchanged.
                    RefreshNeeded = false;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    MessageSender.SendException(_ag, ModuleStrings.messageCannotLoadSource, ex);
                }
            }
            /// <summary>
            /// Returns false instead of throwing; the exception is reported through the event
            /// aggregator.
            /// </summary>
            private bool SaveChanges()
            {
                Exception exception = null;
                try
                {
                    // Depends on _dbContext from LoadSources; calling this before LoadSources has
                    // run ends in the catch block.
                    _dbContext.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    MessageSender.SendException(_ag, ModuleStrings.messageTitleError, ex);
                    return false;
                }
            }
            private void CurrentSourceChanged(CurrentSourceChangedMessage mesg)
            {
                DraraLixDbContext context = null;
                Exception exception = null;
                try
                {
                    // Negative ids are ignored and leave the current source unchanged.
                    if (mesg.SourceId >= 0)
                    {
                        using (context = new DraraLixDbContext())
                        {
                            // The source is read from a short-lived context, not from _dbContext,
                            // so it is a different instance from the matching item in Sources. An
                            // unknown id sets Source to null.
                            Source = context.Sources.FirstOrDefault(s => s.Id == mesg.SourceId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                    MessageSender.SendException(_ag, ModuleStrings.messageTitleError, ex);
                }
            }
            private void RecalculateSelectedTimePeriod()
            {
                // A custom range is left as the user entered it.
                if (_timePeriodSelection == Common.Helpers.TimePeriodSelection.Custom)
                    return;
                // Writes the fields directly through out parameters, bypassing the setters, so no
                // end-of-day stretching or clamping is applied and the notifications below must be
                // raised by hand.
                TimePeriodHelper.TimePeriodSelectionToDateRange(_timePeriodSelection, out _startDate, out _endDate);
                OnPropertyChanged(() => StartDate);
                OnPropertyChanged(() => EndDate);
            }
            /// <summary>
            /// Runs for the Print, Design and Schedule actions. Immediate actions query
            /// observations, build on a worker thread and publish the result; Schedule only creates
            /// a job. Because the method is async void, every failure is caught here and reported,
            /// and the finally block always clears the busy state.
            /// </summary>
            private async void HandleReport(string action)
            {
                List<object> data = null;
                DraraLixDbContext context = null;
                Exception exception = null;
                try
                {
                    // Busy is set before any work and reset in finally, including the early return
                    // when no data is found.
                    IsBusy = true;
                    HandleReportCommand.RaiseCanExecuteChanged();

                    // Also saves the user's section flags to the settings as a side effect, even
                    // if the build later fails.
                    UserSelection selection = HandleSelection();
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add(Constants.ParameterStart, StartDate);
                    // Adding 1 ms turns the stored 23:59:59.999 into midnight of the next day,
                    // giving the report an exclusive end.
                    parameters.Add(Constants.ParameterEnd, EndDate.AddMilliseconds(1));

                    // Any action other than "Schedule", after trimming, takes the immediate path;
                    // only "Print" and "Design" then produce output.
                    if (action.Trim() != "Schedule")
                    {
                        using (context = new DraraLixDbContext())
                        {
                            // A null Source throws here and is reported by the catch block. Rows
                            // are ordered by disturbance category, then start time, and loaded
                            // without change tracking because they are only read.
                            List<Observation> observations = context.Observations.Where(observation =>
                                                                                    observation.MonitorSetting.DataSource.Container.PqdifFile.SourceId == Source.Id &&
                                                                                    observation.TimeStart >= StartDate &&
                                                                                    observation.TimeStart <= EndDate)
                                                                                    .OrderBy(observation => observation.DisturbanceCategory)
                                                                                    .ThenBy(observation => observation.TimeStart)
                                                                                    .AsNoTracking()
                                                                                    .ToList();

                            // An empty range sends a notification and returns before the progress
                            // view is shown.
                            if (observations.Count == 0)
                            {
                                MessageSender.SendNotification(_ag, ModuleStrings.screenReportViewTitle, ModuleStrings.messageNoDataFoundInSelection);
                                return;
                            }

                            // The builder's three events are wired before Build runs so progress
                            // reaches ReportProgressTask and ReportProgressMain while it works.
                            En50160Builder builder = new En50160Builder(_ag, Source, StartDate, EndDate, observations);
                            builder.PropertyChanged += OnBuilderPropertyChanged;
                            builder.EComplianceProgressChanged += OnBuilderEComplianceProgressChanged;
                            builder.ReportProgressChanged += OnBuilderReportProgressChanged;

                            // Build runs on the thread pool via Task.Run; the await returns here
                            // on the captured context, where the progress view is hidden again.
                            Func<bool> result = () => builder.Build(selection);

                            OnShowProgressView(EventArgs.Empty);
                            bool complete = await Task.Run(result);
                            // Blocks the continuing thread for 10 ms before the progress view is
                            // hidden.
                            Thread.Sleep(10);
                            OnHideProgressView(EventArgs.Empty);

                            if (observations.Count > 0 && complete)
                            {
                                // Both actions use the voltage dip and swell document and data set
                                // whatever report is selected; Design passes an empty report
                                // version.
                                switch (action.Trim())
                                {
                                    case "Print":
                                        data = new List<object>();
                                        data.Add(builder.ObservationsVoltageDipSwell);
                                        PrintReport(Reports_Documents_VoltageDipSag.ReportName, data, Reports_Documents_VoltageDipSag.ObjectName, builder.ToDataSetVoltageDipSwellReport(), Reports_Documents_VoltageDipSag.DataSetName, parameters);
                                        break;
                                    case "Design":
                                        data = new List<object>();
                                        data.Add(builder.ObservationsVoltageDipSwell);
                                        DesignReport(Reports_Documents_VoltageDipSag.ReportName, "", data, Reports_Documents_VoltageDipSag.ObjectName, builder.ToDataSetVoltageDipSwellReport(), Reports_Documents_VoltageDipSag.DataSetName, parameters);
                                        break;
                                }
                            }
                        }
                    }
                    else
                        Schedule(Reports_Documents_VoltageDipSag.ReportName, Reports_Documents_Observations.ReportName, Reports_Documents_VoltageDipSag.ObjectName, Reports_Documents_VoltageDipSag.DataSetName, selection, parameters);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    MessageSender.SendException(_ag, ModuleStrings.screenReportViewBuildError, ex);
                }
                finally
                {
                    // Runs on every path, so the command's CanExecute is re-queried after success,
                    // no data or an error.
                    IsBusy = false;
                    HandleReportCommand.RaiseCanExecuteChanged();
                }
            }
            /// <summary>
            /// Collects the current choices into a one-off Quartz job. Dates are stored as day
            /// offsets from now rather than as absolute times, so the job can rebuild the range
            /// when it runs.
            /// </summary>
            private void Schedule(string reportName, string buildDataName, string objectName, string dataSetName, UserSelection selection, Dictionary<string, object> parameters)
            {
                IJobDetail job = null;
                JobDataMap jobData = null;
                Exception exception = null;
                try
                {
                    // A new GUID in the name gives every scheduled report a unique identity within
                    // the report job group; StoreDurably(false) means the job is not kept without
                    // a trigger.
                    job = JobBuilder.Create<ReportJob>()
                                    .WithIdentity(string.Format(Constants.ReportJobName, Guid.NewGuid()), Constants.ReportJobGroupName)
                                    .StoreDurably(false)
                                    .Build();

                    jobData = job.JobDataMap;
                    jobData.Put(Constants.KeyReportName, reportName);
                    jobData.Put(Constants.KeyReportBuildDataName, buildDataName);
                    jobData.Put(Constants.KeyReportDataSetName, dataSetName);
                    jobData.Put(Constants.KeyReportObjectName, objectName);
                    // Stores the view index, 0 for a preset period and 1 for Custom, not the enum
                    // value.
                    jobData.Put(Constants.KeyTimePeriodSelection, TimePeriodSelection);
                    jobData.Put(Constants.KeyReportFileName, "");

                    // TimeSpan.Days truncates toward zero, so a start 7 days and 2 hours ago is
                    // stored as -7.
                    TimeSpan startSpan = StartDate - DateTime.Now;
                    jobData.Put(Constants.KeyReportPeriodInDays, startSpan.Days);

                    // An end still in the future keeps the truncated day count. An end already
                    // past is stored one day lower: an end 1.5 days ago gives Days = -1, stored as
                    // -2.
                    if (EndDate > DateTime.Now)
                    {
                        TimeSpan endSpan = EndDate - DateTime.Now;
                        jobData.Put(Constants.KeyEndDateInDays, endSpan.Days);
                    }
                    else
                    {
                        TimeSpan endSpan = EndDate - DateTime.Now;
                        jobData.Put(Constants.KeyEndDateInDays, endSpan.Days - 1);
                    }

                    // The daily window is fixed at 00:00:00 to 23:59:59 whatever times the dates
                    // carry.
                    jobData.Put(Constants.KeyStartingTime, new TimeSpan(0, 0, 0));
                    jobData.Put(Constants.KeyEndingTime, new TimeSpan(23, 59, 59));
                    jobData.Put(Constants.KeyCurrentTime, DateTime.Now);
                    // The parameter dictionary, including the exclusive end computed in
                    // HandleReport, is passed as a JSON string.
                    jobData.Put(Constants.KeyReportParameters, JsonConvert.SerializeObject(parameters));
                    jobData.Put(Constants.KeyReportFilter, "");
                    // Requires a selected source; a null Source throws and is reported by the
                    // catch block.
                    jobData.Put(Constants.KeySourceId, Source.Id);
                    jobData.Put(Constants.KeyReportSelection1, selection.ReportSelection_1);
                    jobData.Put(Constants.KeyReportSelection2, selection.ReportSelection_2);
                    jobData.Put(Constants.KeyReportSelection3, selection.ReportSelection_3);
                    jobData.Put(Constants.KeyReportSelection4, selection.ReportSelection_4);
                    jobData.Put(Constants.KeyReportSelection5, selection.ReportSelection_5);
                    jobData.Put(Constants.KeyReportSelection6, selection.ReportSelection_6);
                    jobData.Put(Constants.KeyReportSelection7, selection.ReportSelection_7);
                    jobData.Put(Constants.KeyReportSelection8, selection.ReportSelection_8);
                    jobData.Put(Constants.KeyReportSelection9, selection.ReportSelection_9);
                    // The flags are stored both one per key and as the whole selection in JSON.
                    jobData.Put(Constants.KeyUserSelection, JsonConvert.SerializeObject(selection));

                    // The job is not scheduled here; it is published on the UI dispatcher for a
                    // ScheduleJobEvent subscriber.
                    ScheduleReport(job);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    MessageSender.SendException(_ag, ModuleStrings.messageTitleError, ex);
                }
            }
            /// <summary>
            /// Re-raises each builder property change under the same name on this view model, so
            /// bindings to matching names here are refreshed.
            /// </summary>
            private void OnBuilderPropertyChanged(object sender, PropertyChangedEventArgs args)
            {
                OnPropertyChanged(args.PropertyName);
            }
            /// <summary>
            /// Drives the per-task progress bar from the builder's compliance progress.
            /// </summary>
            private void OnBuilderEComplianceProgressChanged(object sender, ProgressChangedEventArgs args)
            {
                this.ReportProgressTask = args.ProgressPercentage;
            }
            /// <summary>
            /// Drives the overall progress bar from the builder's report progress.
            /// </summary>
            private void OnBuilderReportProgressChanged(object sender, ProgressChangedEventArgs args)
            {
                this.ReportProgressMain = args.ProgressPercentage;
            }
            /// <summary>
            /// Builds the preview message inside the queued action. The data set is created by the
            /// caller before the call, on the calling thread.
            /// </summary>
            private void PrintReport(string reportName, List<object> objectData, string objectName, DataSet dataTables, string tablesName, Dictionary<string, object> parameters)
            {
                // BeginInvoke only queues the publish on the UI dispatcher and returns at once, so
                // subscribers run after this method has returned.
                System.Windows.Threading.DispatcherOperation operation = Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    _ag.GetEvent<ShowReportPreviewEvent>().Publish(new ShowReportPreviewMessage(reportName, objectData, objectName, dataTables, tablesName, parameters));
                }));
            }
            /// <summary>
            /// Queued on the UI dispatcher like the print and design requests, so the
            /// ScheduleJobEvent subscriber runs on the UI thread.
            /// </summary>
            private void ScheduleReport(IJobDetail job)
            {
                System.Windows.Threading.DispatcherOperation operation = Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    _ag.GetEvent<ScheduleJobEvent>().Publish(new ScheduleJobMessage(job));
                }));
            }
            /// <summary>
            /// Same dispatch pattern as PrintReport, publishing a designer request that carries a
            /// report version.
            /// </summary>
            private void DesignReport(string reportName, string reportVersion, List<object> objectData, string objectName, DataSet dataTables, string tablesName, Dictionary<string, object> parameters)
            {
                System.Windows.Threading.DispatcherOperation operation = Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    _ag.GetEvent<ShowReportDesignEvent>().Publish(new ShowReportDesignMessage(reportName, reportVersion, objectData, objectName, dataTables, tablesName, parameters));
                }));
            }
            /// <summary>
            /// Saves the user's flags, then returns a new selection fixed by the report type; the
            /// UserSelection bound to the view is not modified.
            /// </summary>
            private UserSelection HandleSelection()
            {
                Settings.Default.BooleanFilter = UserSelection.ReportSelection_1;
                Settings.Default.Minute10TrendOn = UserSelection.ReportSelection_2;
                Settings.Default.Minute15TrendOn = UserSelection.ReportSelection_3;
                Settings.Default.EventOn = UserSelection.ReportSelection_4;
                Settings.Default.Voltage = UserSelection.ReportSelection_5;
                Settings.Default.Current = UserSelection.ReportSelection_6;
                Settings.Default.Power = UserSelection.ReportSelection_7;
                Settings.Default.Waveform = UserSelection.ReportSelection_8;
                Settings.Default.Harmonics = UserSelection.ReportSelection_9;
                // Persists the settings on every build or schedule request, not only when the
                // flags change.
                Settings.Default.Save();

                // The voltage dip and swell report turns every section on.
                UserSelection selection = new UserSelection();
                if (SelectedReport == Reports_Documents_VoltageDipSag.ReportName)
                {
                    selection.ReportSelection_1 = true;
                    selection.ReportSelection_2 = true;
                    selection.ReportSelection_3 = true;
                    selection.ReportSelection_4 = true;
                    selection.ReportSelection_5 = true;
                    selection.ReportSelection_6 = true;
                    selection.ReportSelection_7 = true;
                    selection.ReportSelection_8 = true;
                    selection.ReportSelection_9 = true;
                }
                else if (SelectedReport == Reports_Documents_ProtectionDevices.ReportName)
                {
                    // The protection devices report turns every section off.
                    selection.ReportSelection_1 = false;
                    selection.ReportSelection_2 = false;
                    selection.ReportSelection_3 = false;
                    selection.ReportSelection_4 = false;
                    selection.ReportSelection_5 = false;
                    selection.ReportSelection_6 = false;
                    selection.ReportSelection_7 = false;
                    selection.ReportSelection_8 = false;
                    selection.ReportSelection_9 = false;
                }
                else
                {
                    // Any other report, such as the observations report, uses the user's flags as
                    // set.
                    selection.ReportSelection_1 = UserSelection.ReportSelection_1;
                    selection.ReportSelection_2 = UserSelection.ReportSelection_2;
                    selection.ReportSelection_3 = UserSelection.ReportSelection_3;
                    selection.ReportSelection_4 = UserSelection.ReportSelection_4;
                    selection.ReportSelection_5 = UserSelection.ReportSelection_5;
                    selection.ReportSelection_6 = UserSelection.ReportSelection_6;
                    selection.ReportSelection_7 = UserSelection.ReportSelection_7;
                    selection.ReportSelection_8 = UserSelection.ReportSelection_8;
                    // Section 9 needs section 8 as well: with 8 false and 9 true, the result is
                    // false.
                    selection.ReportSelection_9 = UserSelection.ReportSelection_8 && UserSelection.ReportSelection_9;
                }

                return selection;
            }
        #endregion // Implementation

        #region Events
            /// <summary>
            /// Raised just before the builder starts and after it finishes, so a view can show and
            /// hide a progress window around the build.
            /// </summary>
            public event EventHandler ShowProgressView;
            /// <summary>
            /// The handler is copied to a local first so an unsubscribe between the null check and
            /// the call cannot cause a null reference.
            /// </summary>
            protected virtual void OnShowProgressView(EventArgs e) { var handler = ShowProgressView; if (handler != null) { handler(this, e); } }
            public event EventHandler HideProgressView;
            protected virtual void OnHideProgressView(EventArgs e) { var handler = HideProgressView; if (handler != null) { handler(this, e); } }
        #endregion // Events
    }
}
