/*
 * Loads every stored report record from a database context on a background task when constructed,
 * and tracks one selected record. That record is set either by the grid selection command or by
 * SetCurrentReport, which the design dialog calls with a report file name and a version string.
 * SaveChanges pushes the selected record back through the same context, so loading, selecting and
 * saving share one context and one list. Reports stays null until the background load finishes, or
 * for good if the database is not compatible. Selection and loading errors are sent as messages,
 * while property and save errors are logged and rethrown.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Mvvm;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Reports.Helpers;
using DraraLix.Reports.Interfaces;
using DraraLix.Reports.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using Infragistics.Controls.Grids;
using LOGGER;

namespace DraraLix.Reports.ViewModels
{
    /**************************************************:
     * @Description - ViewModel for MAIN_REPOERTS related menu
     * @Comment - Only used as Public Interface (IMainReportViewModel).
     *************************************************/
    public class MainReportViewModel : ValidatingViewModel, IMainReportViewModel
    {

        /// <summary>
        /// Created once in the constructor and never replaced; the loaded entities and the later
        /// save both go through it, which is why SaveChanges can mark Report as modified here.
        /// </summary>
        private IDraraLixDbContext _dbContext;

        /// <summary>
        /// Null until the background load assigns the whole list; the list is replaced, not
        /// appended to.
        /// </summary>
        private List<DataLayer.DataClasses.Report> _reports;

        /// <summary>
        /// The selected record; null when nothing is selected or no record matched.
        /// </summary>
        private DataLayer.DataClasses.Report _report;

        public MainReportViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            _dbContext = new DraraLixDbContext();
            // In the designer the command is not created, so SelectedReportChanged stays null
            // there; a fresh DependencyObject is enough to ask for design mode.
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                SelectedReportChanged = new DelegateCommand<SelectedRowsCollection>(ReportSelectionChanged);
            }
            // LoadData only starts the load, so Reports is usually still null when the constructor
            // returns.
            LoadData();
        }

        #region Properties
        /********************************************** 
         * @Description - Get/Set Property for Reports
         *********************************************/
        public List<DataLayer.DataClasses.Report> Reports
        {
            get
            {
                // The getter only returns the field; the try/catch logs and rethrows, the pattern
                // every property here follows.
                try
                {
                    return _reports;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    // The background load sets this from a worker thread, so in that case this
                    // setter runs off the UI thread.
                    SetProperty(ref _reports, value, "Reports");
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex, value);
                    throw;
                }
            }
        }

        /********************************************** 
         * @Description - Get/Set Property for Report
         *********************************************/
        public DataLayer.DataClasses.Report Report
        {
            get
            {
                try
                {
                    return _report;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Written by both the selection command and SetCurrentReport; the last call
                    // wins, and null is allowed.
                    SetProperty(ref _report, value, "Report");
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex, value);
                    throw;
                }
            }
        }

        /********************************************** 
         * @Description - Command for selection different selection in XamGrid for Reports List, when is selecte report report than DelegateCommand is executed 
         *                  see initialization of DelegateCommand.
         *********************************************/
        public DelegateCommand<SelectedRowsCollection> SelectedReportChanged
        {
            get
            {
                try
                {
                    return _selectedReportChanged;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex);
                    throw;
                }
            }
            // Assigned only by the constructor.
            private set
            {
                try
                {
                    _selectedReportChanged = value;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex, value);
                    throw;
                }
            }
        }

        private DelegateCommand<SelectedRowsCollection> _selectedReportChanged;

        #endregion

        /***********************************************************
         * Only assigment report to Report field
         **********************************************************/
        public void SetCurrentReport(string reportTitle, string reportVersion)
        {
            Exception ex = null;

            /*****************************************************
             * Using Linq query to search choosed item           *
             ****************************************************/
            try
            {
                // With a version, title and version must both match exactly; with a blank or null
                // version, the record with the highest Version for that title is taken. For
                // example, versions "9" and "10" compare as text, so "9" is chosen.
                if (!string.IsNullOrWhiteSpace(reportVersion))
                {
                    // FirstOrDefault yields null when nothing matches, which clears any earlier
                    // selection.
                    this.Report = Reports.FirstOrDefault(r => r.Title == reportTitle
                        && r.Version == reportVersion);
                }
                else
                {
                    // Ordering is by the Version value as stored, so it is only chronological if
                    // that value sorts that way.
                    this.Report = Reports.OrderByDescending(r => r.Version).FirstOrDefault(r => r.Title == reportTitle);
                }
            }
            catch (Exception _ex)
            {
                // If Reports has not been loaded yet, the LINQ call on the null list throws and
                // ends up here. The error is sent as a message rather than thrown, so the caller
                // goes on with whatever Report held before.
                ex = _ex;
                MessageSender.SendErrorMessage(_ag, ModuleStrings.dialogReportViewerLoadingErrorMessage, ex.ToString());
            }
        }

        public void SaveChanges()
        {
            try
            {
                // Without a selection, only the list update and state change are skipped; the save
                // below still runs for whatever else the context tracks.
                if (Reports != null && Report != null)
                {
                    Reports.ReplaceInList(Report);
                    // Setting the state to Modified attaches the record if needed and marks all
                    // its properties for update.
                    _dbContext.Entry(Report).State = System.Data.Entity.EntityState.Modified;
                }
                _dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                // Save failures are logged and passed on to the caller.
                Logger.LOG_ERROR(this, ex);
                throw;
            }
        }

        /**********************************************
         * @Description - Initial load data -           
         *  show reports dialog, show report preview    
         *********************************************/
        private void LoadData()
        {
            try
            {
                // An incompatible database ends the load before IsBusy is set, leaving Reports
                // null.
                if (!_dbContext.IsDatabaseCompatible)
                {
                    return;
                }

                // IsBusy is set before the task starts and cleared only by the continuation.
                IsBusy = true;
                Task.Factory.StartNew(() =>
                {
                    Exception ex = null;
                    try
                    {
                        // The culture comes from the container; if nothing resolves to a
                        // CultureInfo, the culture step is skipped.
                        var cultureInfo = _uc.Resolve(typeof(CultureInfo)) as CultureInfo;
                        if (cultureInfo != null)
                        {
                            /*****************************************************
                            * Because of decimal format                         *
                            ****************************************************/
                            if (!string.IsNullOrWhiteSpace(cultureInfo.NumberFormat.NumberGroupSeparator))
                            {
                                // Applied only when the group separator is non-blank.
                                context.SystemS.SetRightCulture(cultureInfo.NumberFormat.NumberGroupSeparator);
                            }
                        }
                        /*****************************************************
                         * Setting CurrentDate                               *
                        ******************************************************/
                        context.SystemS.SetCurrentDate(_dbContext.DatabaseTime);
                        // The whole Reports set is read into memory in one query.
                        Reports = _dbContext.Reports.ToList();
                    }
                    catch (Exception _ex)
                    {
                        // Errors are caught inside the task and sent as messages, so the task
                        // completes normally and the continuation still runs.
                        ex = _ex;
                        MessageSender.SendErrorMessage(_ag, ModuleStrings.messageTitleError, ex.ToString());
                    }
                }).ContinueWith((t) =>
                {
                    // ContinueWith runs after the task however it ended, so the busy flag is reset
                    // once loading has started.
                    IsBusy = false;
                });
            }
            catch (Exception ex)
            {
                // Only failures while starting the task land here; failures inside it are handled
                // within the task.
                Logger.LOG_ERROR(this, ex);
                throw;
            }
        }

        /*****************************************************
         * Command for report selection                      *
         * Command is executed when report is selected       *
         * and write value to Report - public bindable value *
         ****************************************************/
        private void ReportSelectionChanged(SelectedRowsCollection reports)
        {
            Exception ex = null;
            try
            {
                // Only the first selected row counts; its Data is cast to Report, and a null or
                // empty selection clears Report. A failed cast is reported as a message.
                if (reports != null && reports.Count > 0)
                    Report = (DataLayer.DataClasses.Report)reports[0].Data;
                else
                    Report = null;
            }
            catch (Exception _ex)
            {
                ex = _ex;
                MessageSender.SendErrorMessage(_ag, ModuleStrings.messageTitleSelectedReportChanged, ex.ToString());
            }
        }

        #region Implement Interface 'IMainReportViewModel'

        /// <summary>
        /// The explicit interface members forward to the inherited HasErrors, ErrorMessage and
        /// IsBusy, logging and rethrowing any failure.
        /// </summary>
        bool IMainReportViewModel.HasErrors
        {
            get
            {
                try
                {
                    return HasErrors;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex);
                    throw;
                }
            }
        }

        string IMainReportViewModel.ErrorMessage
        {
            get
            {
                try
                {
                    return ErrorMessage;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex);
                    throw;
                }
            }
        }
        bool IMainReportViewModel.IsBusy
        {
            get
            {
                try
                {
                    return IsBusy;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    IsBusy = value;
                }
                catch (Exception ex)
                {
                    Logger.LOG_ERROR(this, ex, value);
                    throw;
                }
            }
        }
        #endregion
    }
}
