using System;
using System.Data;
using System.Security;
using System.Windows;
using FastReport;
using FastReport.Data;
using DraraLix.Common.Messages;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Reports.Forms;
using DraraLix.Reports.Interfaces;
using DraraLix.Reports.Resources;
using DraraLix.Reports.Views;

namespace DraraLix.Reports.Helpers
{
    /*************************************************
     * ReportsDialogManager class is used to register EventAggregator events for this module.
     *************************************************/
    public partial class ReportsDialogManager
    {
        private readonly IEventAggregator _ag;
        private readonly IUnityContainer _uc;

        /// <summary>
        /// Both subscriptions are made here, so this instance must stay alive for the module's
        /// lifetime; the initializer keeps it as a container-controlled singleton.
        /// </summary>
        public ReportsDialogManager(IUnityContainer uc, IEventAggregator ag)
        {
            _uc = uc;
            _ag = ag;
            ag.GetEvent<ShowReportPreviewEvent>().Subscribe(ShowReportPreview);
            ag.GetEvent<ShowReportDesignEvent>().Subscribe(ShowReportDesign);
        }

        /// <summary>
        /// Loads the stored template, binds the message data and parameters, prepares it and shows
        /// it modally in a ReportViewer owned by the main window. The report is disposed only after
        /// the dialog closes.
        /// </summary>
        private void ShowReportPreview(ShowReportPreviewMessage message)
        {
            ReportViewer rv = null;
            Report rep = null;
            string[] list = null;
            string table_name = null;
            DataSourceBase DataSource = null;

            //INIT
            rv = new ReportViewer();
            // Here the second argument is always empty and the version goes third, while
            // ShowReportDesign passes the date-from value second and the date-to value third.
            rep = DraraLix.Reports.Helpers.ReportsDialogManager.GetRegisteredReport(message.ReportFile, "", message.ReportVersion);
            // No template found: the user gets a warning naming the file and nothing is shown.
            if (rep == null)
            {
                MessageSender.SendErrorMessage(_ag, ModuleStrings.dialogReportViewerLoadingWarningTitle, String.Format("{0} {1}"
                    , "Nepodarilo sa nacitat reportovaci subor", message.ReportFile));
                return;
            }
            /*******************************************************************************
             * Assign Data sources to Report.                                              *
             * Assigned Data sources are shown for Viewer, Desginer,                       *
             * Registred method for data is called in this place!!!                       *
             ******************************************************************************/
            if (message.ReportDataRealModel != null)
            {
                // A comma in the table name selects the multi-source path: the whole model is
                // registered under its own names, then each listed source is enabled. For example
                // "Debtors,Payments" enables two sources. Names are not trimmed, so "Debtors,
                // Payments" looks up " Payments" and finds nothing.
                if (message.ReportTableName.IndexOf(",") >= 0)
                {
                    rep.RegisterData(message.ReportDataRealModel);
                    list = message.ReportTableName.Split(',');
                    foreach (var tn in list)
                    {
                        table_name = tn;
                        /**********************************************
                         * Enable Datasource by his name              *
                         * Datasource has to be in Report - loaded    *
                         * Application does not care about number      *
                         * of created datasource and there position   *
                         * necesary data source is used - EXCELLET!!! *
                         *********************************************/
                        DataSource = rep.GetDataSource(table_name);
                        // A listed name the template does not contain is skipped silently rather
                        // than treated as an error.
                        if (DataSource != null)
                        {
                            DataSource.Enabled = true;
                        }
                    }
                }
                else
                {
                    /***************************************************
                     * Any table with its table name has to be as      *
                     * connected to DataSet                            *
                     **************************************************/
                    rep.RegisterData(message.ReportDataRealModel, message.ReportTableName);
                    // Every table is enabled so master-detail relations resolve.
                    foreach (DataTable table in message.ReportDataRealModel.Tables)
                    {
                        /***********************************************************
                         * Enable all tables in dataset - because of master detail *
                         * If dataset is used another solution have to be created  *
                         **********************************************************/
                        DataSource = rep.GetDataSource(table.TableName);
                        if (DataSource != null)
                        {
                            DataSource.Enabled = true;
                        }
                    }
                }
            }
            /*******************************************************************************
             * Assign Data sources to Report.                                              *
             * Data are used as Parameters to report                                       *
             * Registred method for data is called in this place!!!                       *
             ******************************************************************************/
            if (message.ReportParameters != null)
            {
                /****************************************************
                 * Register Dictionary in Report!                   *
                 * Register all results as Parameers to Report!     *
                 * Using BusinessObject is this approach assume!    *
                 * All data are shown as Parameters in Report       *
                 ***************************************************/
                rep.RegisterData(message.ReportParameters, message.ReportParametersName);
            }
            /*******************************************************************************
             * Compilate and prepare Report for preview                                    *
             * Set up Report to Preview                                                    *
             ******************************************************************************/
            rep.Prepare();
            // Preview must be assigned after Prepare and before ShowPrepared so the prepared pages
            // render inside the embedded control instead of a separate FastReport window.
            rep.Preview = rv.ReportViewerControl.PreviewControl;
            rep.ShowPrepared();
            /***********************************************
             * Set up position of window                   *
             **********************************************/
            rv.Owner = System.Windows.Application.Current.MainWindow;
            rv.ShowDialog();
            // Not reached if anything above throws, because there is no try block in this method.
            rep.Dispose();
        }

        /// <summary>
        /// Opens the FastReport designer for a template chosen by file name. "Detail_Provider"
        /// starts an empty report, "Detail_Provider_NG" uses the report carried in the message, and
        /// any other name loads the stored template, falling back to an empty report.
        /// </summary>
        private void ShowReportDesign(ShowReportDesignMessage message)
        {
            IMainReportViewModel mrVm = _uc.Resolve<IMainReportViewModel>();
            ReportDesigner designer = new ReportDesigner(this._ag, mrVm);
            Report report = null;
            string[] list = null;
            string table_name = null;
            DataSourceBase DataSource = null;
            Exception ex = null;

            try
            {
                if (message.ReportFile == @"Detail_Provider")
                {
                    report = new Report();
                }
                else if (message.ReportFile == @"Detail_Provider_NG")
                {
                    report = message.NewReport;
                }
                else
                {
                    report = ReportsDialogManager.GetRegisteredReport(message.ReportFile, message.ReportDateFrom, message.ReportDateTo);
                    if (report == null)
                        report = new Report();
                    // Selects the matching row in the view model so a later SaveChanges writes
                    // back to that report record.
                    mrVm.SetCurrentReport(message.ReportFile, message.ReportDateFrom);
                }
                if (message.ReportDataRealModel != null)
                {
                    if (message.ReportTableName.IndexOf(",") >= 0)
                    {
                        report.RegisterData(message.ReportDataRealModel);
                        list = message.ReportTableName.Split(',');
                        foreach (var tn in list)
                        {
                            table_name = tn;
                            /**********************************************
                             * Enable Datasource by his name              *
                             * Datasource has to be in Report - loaded    *
                             * Application does not care about number      *
                             * of created datasource and there position   *
                             * necesary data source is used - EXCELLET!!! *
                             *********************************************/
                            DataSource = report.GetDataSource(table_name);
                            if (DataSource != null)
                            {
                                DataSource.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        /***************************************************
                         * Any table with its table name has to be as      *
                         * connected to DataSet                            *
                         **************************************************/
                        report.RegisterData(message.ReportDataRealModel, message.ReportTableName);
                        foreach (DataTable table in message.ReportDataRealModel.Tables)
                        {
                            /***********************************************************
                             * Enable all tables in dataset - because of master detail *
                             * If dataset is used another solution have to be created  *
                             **********************************************************/
                            DataSource = report.GetDataSource(table.TableName);
                            if (DataSource != null)
                            {
                                DataSource.Enabled = true;
                            }
                        }
                    }
                }
                if (message.ReportParameters != null)
                {
                    /****************************************************
                     * Register Dictionary in Report!                   *
                     * Register all results as Parameers to Report!     *
                     * Using BusinessObject is this approach assume!    *
                     * All data are shown as Parameters in Report       *
                     ***************************************************/
                    report.RegisterData(message.ReportParameters, message.ReportParametersName);
                }
                // Design() runs before the ReportDesigner window is shown, so the window opens
                // only after the FastReport designer returns.
                report.Design();
                // Any failure of the window itself is swallowed so the report is still disposed.
                try
                {
                    bool? retAttach = designer.ShowDialog();
                }
                catch { }
                report.Dispose();
            }
            catch (Exception _ex)
            {
                ex = _ex;
                // Any error while loading, binding or designing is shown as a message box instead
                // of being rethrown.
                MessageSender.SendErrorMessage(_ag, ModuleStrings.messageTitleSelectedReportChanged, ex.ToString());
            }
        }
    }
}
