/*
 * Backs a view that imports PQDIF files into the database for the current source, lists the files
 * stored for that source, deletes selected ones and exports them to a folder. A
 * CurrentSourceChangedEvent subscription drives LoadData, which on a worker task creates a fresh
 * database context, reads the source and its files, and publishes them through Source and
 * PqdifFiles. Import and a confirmed Delete reload through LoadData when they finish. Delete and
 * Export act on the selection that SelectedPqdifFilesChangedCommand stores, and Delete removes
 * entities through the context of the latest load. Results and errors go out as aggregator
 * messages rather than return values.
 */
using Infragistics.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Events;
using DraraLix.Common.Interfaces;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Licensing;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Resources;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Common.Helpers;
using DraraLix.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Controls.Menus;


namespace DraraLix.PowerQuality.ViewModels
{
    public class ImportExportViewModel : ValidatingViewModel,
                                         IImportExportViewModel,
                                         INavigationAware
    {
        #region Private Fields

        /// <summary>
        /// Replaced by each LoadData call, so Delete removes and saves through whichever context
        /// loaded the list currently on screen.
        /// </summary>
        private IDraraLixDbContext _dbContext;
        private ObservableCollection<XamMenuItem> _toolbarItems;
        private Source _source;
        private string _importFile;
        private bool _storePqdifFile;
        private ObservableCollection<PqdifFile> _pqdifFiles;
        private string _exportPath;
        /// <summary>
        /// Null until the view first reports a selection. Items are plain objects, and only those
        /// that are PqdifFile instances are deleted or exported.
        /// </summary>
        private IList<object> _selectedPqdifFiles;
        /// <summary>
        /// Fixed once in the constructor, so changing the environment variable later has no effect
        /// on an existing instance.
        /// </summary>
        private readonly bool _traceEnabled;

        private DelegateCommand _okCommand;
        private DelegateCommand _importCommand;
        private DelegateCommand _deleteCommand;
        private DelegateCommand _exportCommand;
        /// <summary>
        /// Backing field for SelectedPqdifFilesChangedCommand.
        /// </summary>
        private DelegateCommand<IList<object>> _SelectedPqdifFilesChanged;

        #endregion

        #region Constructor

        public ImportExportViewModel(IUnityContainer uc,
                                     IEventAggregator ag,
                                     IRegionManager rg)
            : base(uc, ag, rg)
        {
            // Created empty here and handed to the shell toolbar each time the view is navigated
            // to.
            _toolbarItems = new ObservableCollection<XamMenuItem>();

            // Reads the machine-level variable only, so a user-level or process-level setting of
            // the same name is not seen.
            string val = Environment.GetEnvironmentVariable(
                "DRARALIX_TRACE_ENABLED", EnvironmentVariableTarget.Machine);

            // ToUpper followed by an ordinal compare means "y" and "Y" both turn tracing on, while
            // "yes", "1" or an absent variable (null) leave it off.
            if ((null != val) &&
                (0 == string.Compare(val.ToUpper(), "Y", StringComparison.Ordinal)))
            {
                Debug.WriteLine("##### Debug output enabled - ImportExportViewModel");
                _traceEnabled = true;
            }

            //In order to be able to open the ImportExportView in the DraraLix designer,
            //we need to make sure that we are not in design mode before calling these static
            //methods on the EventAggregator (they don't work in designer mode).
            if (!IsInDesignMode)
            {
                // In design mode every command stays null and no subscription is made, so the view
                // binds to null commands there.
                OkCommand = new DelegateCommand(Ok);
                ImportCommand = new DelegateCommand(Import);
                // Delete is enabled only while the stored selection has at least one item. The
                // check is re-run whenever SelectedPqdifFilesChanged or Delete raises
                // CanExecuteChanged.
                DeleteCommand = new DelegateCommand(Delete, () =>
                {
                    return ((_selectedPqdifFiles != null) && _selectedPqdifFiles.Any());
                });
                ExportCommand = new DelegateCommand(Export);
                SelectedPqdifFilesChangedCommand = new DelegateCommand<IList<object>>(SelectedPqdifFilesChanged);

                // Loading starts only from this event. Until a CurrentSourceChangedEvent arrives,
                // Source and PqdifFiles stay null.
                SubscriptionToken result = _ag.GetEvent<CurrentSourceChangedEvent>().Subscribe(
                    CurrentSourceChanged);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Assigned by LoadData's worker task. Import, Delete and Export-related reloads read
        /// Source.Id from it.
        /// </summary>
        public Source Source
        {
            // Each accessor in this class uses the same pattern. It logs the exception through
            // Logger.ExceptionTrap with the instance, and with the incoming value in setters, then
            // rethrows so the caller still sees the failure.
            get
            {
                try
                {
                    return _source;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    bool Result = SetProperty(ref _source, 
                                              value,
                                              "Source");
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// May hold several paths separated by commas, which Import splits and handles one after
        /// another.
        /// </summary>
        public string ImportFile
        {
            get
            {
                try
                {
                    return _importFile;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    bool Result = SetProperty(ref _importFile, 
                                              value, 
                                              "ImportFile");
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passed unchanged to the import handler for each file in the current Import run.
        /// </summary>
        public bool StorePqdifFile
        {
            get
            {
                try
                {
                    return _storePqdifFile;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    bool Result = SetProperty(ref _storePqdifFile, 
                                              value, 
                                              "StorePqdifFile");
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// LoadData replaces the whole collection instead of editing it, so a bound list receives a
        /// new instance on each reload.
        /// </summary>
        public ObservableCollection<PqdifFile> PqdifFiles
        {
            get
            {
                try
                {
                    return _pqdifFiles;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    bool Result = SetProperty(ref _pqdifFiles, 
                                              value, 
                                              "PqdifFiles");
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Export does nothing at all, not even a notification, unless this names an existing
        /// directory.
        /// </summary>
        public string ExportPath
        {
            get
            {
                try
                {
                    return _exportPath;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    bool Result = SetProperty(ref _exportPath, 
                                              value, 
                                              "ExportPath");
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        //------------------------------------
        // Commands
        //------------------------------------

        public DelegateCommand OkCommand
        {
            get
            {
                try
                {
                    return _okCommand;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _okCommand = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        public DelegateCommand ImportCommand
        {
            get
            {
                try
                {
                    return _importCommand;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _importCommand = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        public DelegateCommand DeleteCommand
        {
            get
            {
                try
                {
                    return _deleteCommand;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _deleteCommand = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        public DelegateCommand ExportCommand
        {
            get
            {
                try
                {
                    return _exportCommand;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _exportCommand = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Receives the view's current list of selected items, which replaces the stored selection.
        /// </summary>
        public DelegateCommand<IList<object>> SelectedPqdifFilesChangedCommand
        {
            get
            {
                try
                {
                    return _SelectedPqdifFilesChanged;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _SelectedPqdifFilesChanged = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fire-and-forget: the method returns as soon as the task is queued, so callers cannot
        /// tell when the list has refreshed. The outer catch only covers starting the task, because
        /// failures inside the task are handled there.
        /// </summary>
        private void LoadData(int sourceId)
        {
            try
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // A new context per load means entities from an earlier load are no longer
                        // tracked by _dbContext once this runs.
                        _dbContext = null;

                        _dbContext = new DraraLixDbContext();

                        if (_traceEnabled)
                        {
                            Debug.WriteLine("##### LoadData, In Task.Factory");
                        }

                        // Single throws when no source has this id, or when more than one has it.
                        // The inner catch then reports messageCannotLoadSource, and Source and
                        // PqdifFiles keep their previous values.
                        Source = _dbContext.Sources.Single(source => source.Id == sourceId);

                        // Fills the context's local cache with all PqdifFiles rows before the
                        // filtered query below is built over the same set.
                        _dbContext.PqdifFiles.Load();

                        // Files are sorted by their stored Filename string. For example, rows
                        // named "b.pqd" and "a.pqd" appear as a.pqd, then b.pqd.
                        PqdifFiles = new ObservableCollection<PqdifFile>(
                            _dbContext.PqdifFiles.Where(file => file.SourceId == sourceId).OrderBy(file => (file.Filename)));

                        if (_traceEnabled)
                        {
                            Debug.WriteLine("##### LoadData, Complete without exception");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Nothing escapes the task: the exception is traced when enabled, then
                        // logged and reported through the aggregator.
                        if (_traceEnabled)
                        {
                            Debug.WriteLine("##### LoadData, Exception = " + ex.ToString());
                        }

                        Logger.ExceptionTrap(this._ag, ModuleStrings.messageCannotLoadSource, ex);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, sourceId);
                throw;
            }
        }

        /// <summary>
        /// A negative SourceId, for example -1, is ignored and the current list stays as it is.
        /// Zero and above start a load. Exceptions are logged and not rethrown, so the event
        /// publisher is unaffected.
        /// </summary>
        private void CurrentSourceChanged(CurrentSourceChangedMessage mesg)
        {
            Exception prevEx = null;

            try
            {
                if (mesg.SourceId >= 0)
                {
                    LoadData(mesg.SourceId);
                }
            }
            catch (Exception ex)
            {
                prevEx = ex;
                Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
            }
        }

        /// <summary>
        /// Navigates the main region to the shell home view only when HasErrors is false. Otherwise
        /// the view stays open. Failures are reported with the import error text.
        /// </summary>
        private void Ok()
        {
            try
            {
                if(!HasErrors)
                {
                    _rg.RequestNavigate(StringConst.MAINREGION, StringConst.SHELLHOMEVIEW);
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(_ag, ModuleStrings.messageErrorDuringImport, ex);
            }
        }

        /// <summary>
        /// Returns true both when the context reports no changes and when the save succeeds. It
        /// returns false only after an exception has been logged and reported.
        /// </summary>
        private bool SaveChanges()
        {
            bool saveNeeded = false;
            Exception prevEx = null;

            try
            {
                saveNeeded = _dbContext.HasChanges;

                if (saveNeeded)
                {
                    int result = _dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                prevEx = ex;
                Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);

                return false;
            }

            return true;
        }

        /// <summary>
        /// An async void command handler, so no caller can observe its exceptions. The catch below
        /// is the only place where failures from the file loop are reported.
        /// </summary>
        private async void Import()
        {
            try
            {
                // Set before the empty-path check so that the finally block always clears it, even
                // when the method returns at once because ImportFile is empty.
                IsBusy = true;
                
                if (_traceEnabled)
                {
                    Debug.WriteLine("##### Import, In try");
                }

                if (string.IsNullOrEmpty(ImportFile))
                {
                    return;
                }

                // Empty segments are dropped. For example, "a.pqd,,b.pqd," yields two paths, a.pqd
                // and b.pqd. The paths are not trimmed, so a space after a comma stays part of the
                // next path.
                string[] allFiles = ImportFile.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                // Each file is awaited before the next one starts, so imports never overlap and
                // their messages arrive in path order.
                foreach (string file in allFiles)
                {
                    //we will start importing the next file when the current one is complete.
                    if (File.Exists(file))
                    {
                        string errorMsg = "";

                        if (_traceEnabled)
                        {
                            Debug.WriteLine("##### Import, call ImportPqdif");
                        }

                        // A new handler is created for each file, so no handler state carries over
                        // between files.
                        PqdifHandler handler = new PqdifHandler();

                        //Now call ImportPqdif to actually do the import.
                        //This has to be done on the backgound thread.
                        Guid pqdifFileGuid = Guid.Empty;
                        if (_traceEnabled)
                        {
                            Debug.WriteLine("##### Import, Call ImportPqdif");
                        }

                        // Task.Run keeps the import off the UI thread. The out values are assigned
                        // inside the lambda and read only after the await completes. errorMsg is
                        // sent as the message detail on success as well as on failure.
                        bool bSuccess = await Task.Run(() => handler.ImportPqdifIntoDatabase(file, Source.Id, StorePqdifFile, out pqdifFileGuid, out errorMsg));

                        if (bSuccess)
                        {
                            MessageSender.SendSuccess(_ag, ModuleStrings.messageImportSucceeded, errorMsg);
                        }
                        else
                        {
                            MessageSender.SendErrorMessage(_ag, ModuleStrings.messageImportFailed, errorMsg);
                        }
                    }
                    else
                    {
                        // A missing path ends the whole run. With "a,b,c" where b does not exist,
                        // a is imported, the error is sent, and c is never attempted.
                        MessageSender.SendErrorMessage(_ag, ModuleStrings.messageImportFailed, ModuleStrings.messageNotExistingImportFile);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                if (_traceEnabled)
                {
                    Debug.WriteLine("##### Import, Exception = " + ex.ToString());
                }

                // Covers exceptions thrown by the handler or by message sending, which are
                // reported as an import error instead of reaching the dispatcher.
                Logger.ExceptionTrap(this._ag, ModuleStrings.messageErrorDuringImport, ex);
            }
            finally
            {
                if (_traceEnabled)
                {
                    Debug.WriteLine("##### Import, Complete");
                }

                // When a source is loaded, Source.Id is read here even when the import returned
                // early. The reload shows any rows that were stored before a failure.
                IsBusy = false;

                if (Source != null)
                {
                    LoadData(Source.Id);
                }
            }
        }

        /// <summary>
        /// Only publishes a confirmation request. The actual deletion runs later, in the callback,
        /// when the confirmation handler answers Yes. Any other answer leaves everything unchanged.
        /// </summary>
        private void Delete()
        {
            ConfirmationMessage msg = null;
            Exception prevEx = null;

            try
            {
                if ((_selectedPqdifFiles != null) && _selectedPqdifFiles.Any())
                {
                    try
                    {
                        // Each file is removed and saved on its own. If a later file fails,
                        // earlier deletions stay committed, the failure is logged, and the loop
                        // moves on to the next file.
                        msg = new ConfirmationMessage(result =>
                        {
                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                // Reads the field when the answer arrives, not when Delete was
                                // invoked. The items deleted are therefore whatever selection is
                                // stored at that moment.
                                foreach (object objFile in _selectedPqdifFiles)
                                {
                                    try
                                    {
                                        // Items that are not PqdifFile instances are skipped
                                        // without a message.
                                        PqdifFile file = objFile as PqdifFile;
                                        if (file != null)
                                        {
                                            // Remove expects an entity tracked by _dbContext, so
                                            // this depends on the selection coming from the list
                                            // that the latest LoadData produced.
                                            _dbContext.PqdifFiles.Remove(file);
                                            _dbContext.SaveChanges();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        prevEx = ex;
                                        Logger.ExceptionTrap(_ag, ModuleStrings.messageErrorDeleteFiles, ex);
                                    }
                                }

                                // Reloads after the loop so the list drops the deleted rows,
                                // including after partial failures.
                                LoadData(Source.Id);
                            }
                        });
                        msg.Message = ModuleStrings.questionMessagePqdifDelete;
                        msg.Title = ModuleStrings.questionTitleContinue;

                        // The callback runs whenever the subscriber to ConfirmationRequestEvent
                        // invokes it, which may be after Delete has returned.
                        _ag.GetEvent<ConfirmationRequestEvent>().Publish(msg);
                    }
                    catch (Exception ex)
                    {
                        prevEx = ex;
                        Logger.ExceptionTrap(_ag, ModuleStrings.messageErrorDeleteFiles, ex);
                        // Reloads so the list matches the database again after a failure while
                        // building or publishing the request.
                        LoadData(Source.Id);
                    }
                }
            }
            finally
            {
                // Refreshes the Delete button state whether or not anything was deleted.
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The locals are declared outside the try so that the catch can pass their last values to
        /// the logger.
        /// </summary>
        private void Export()
        {
            StringBuilder sb = null;
            object objFile = null;
            PqdifFile file = null;
            string expFilename = null;
            string[] knownFiles = null;

            try
            {
                if (!Directory.Exists(ExportPath))
                {
                    return;
                }

                sb = new StringBuilder();

                // A null selection exports nothing. The Done notification is still sent.
                foreach (object objFile1 in _selectedPqdifFiles ?? Enumerable.Empty<object>())
                {
                    objFile = objFile1;
                    file = objFile as PqdifFile;
                    if (file != null)
                    {
                        // Strips any directory stored with the filename, so the export is written
                        // directly into ExportPath.
                        expFilename = Path.GetFileName(file.Filename);

                        if (!string.IsNullOrEmpty(expFilename))
                        {
                            //The list of known pqdif files have the same name as this file.
                            //Append a counter to the end of the export file name to prevent confusion.
                            knownFiles = Directory.GetFiles(ExportPath, Path.GetFileNameWithoutExtension(expFilename) + "*.pqd");

                            //Does this filename exist already?
                            if (File.Exists(Path.Combine(ExportPath, expFilename)))
                            {
                                // For example, if the folder holds a.pqd and a1.pqd, knownFiles
                                // has 2 entries and the export is named a3.pqd. If a.pqd itself is
                                // absent, the plain name is kept even when numbered copies exist.
                                expFilename = Path.GetFileNameWithoutExtension(expFilename) +
                                    (knownFiles.Count() + 1).ToString() + //add one to the count because we want to export this file to a new file name
                                    ".pqd";
                            }

                            //Write the file
                            if (file.FileBytes != null)
                            {
                                // Stored bytes take priority. The original path is used only when
                                // no bytes were stored. When neither is available, the file name
                                // is added to the report instead.
                                File.WriteAllBytes(Path.Combine(ExportPath, expFilename), file.FileBytes);
                            }
                            else if(File.Exists(file.Filename))
                            {
                                File.Copy(file.Filename, Path.Combine(ExportPath, expFilename));
                            }
                            else
                            {
                                sb.AppendFormat(ModuleStrings.messageExportPqdifFiles, expFilename);
                                sb.AppendLine();
                            }
                        }
                    }
                }

                sb.AppendLine();
                sb.AppendLine(ModuleStrings.messageDone);
                // The notification lists each file that had no source data, followed by a blank
                // line and the Done text.
                MessageSender.SendNotification(_ag, ModuleStrings.messageExportPqdifFiles, sb.ToString());
            }
            catch (Exception ex)
            {
                // Unlike Import and Delete, Export rethrows, so the exception reaches whatever
                // invoked the command.
                Logger.ExceptionTrap(ex, this, sb, objFile, file, expFilename, knownFiles);
                throw;
            }
        }

        /// <summary>
        /// Stores the view's list reference itself, not a copy. Delete and Export read it later.
        /// </summary>
        private void SelectedPqdifFilesChanged(IList<object> selection)
        {
            try
            {
                _selectedPqdifFiles = selection;

                DeleteCommand.RaiseCanExecuteChanged();
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, selection);
                throw;
            }
        }

        #endregion

        #region INavigationAware

        /// <summary>
        /// Publishes this view's toolbar collection, which the constructor creates empty, each time
        /// the view becomes active.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_toolbarItems);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, navigationContext);
                throw;
            }
        }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation request to the view
        /// instead of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, navigationContext);
                throw;
            }
        }

        /// <summary>
        /// Nothing is released when leaving. The loaded context and list stay until the next source
        /// change.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, navigationContext);
                throw;
            }
        }

        #endregion

        #region IImportExportViewModel

        /// <summary>
        /// The explicit interface members forward to the base class members, so callers holding
        /// IImportExportViewModel see the same state as the view.
        /// </summary>
        bool IImportExportViewModel.HasErrors
        {
            get
            {
                try
                {
                    return HasErrors;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
        }

        string IImportExportViewModel.ErrorMessage
        {
            get
            {
                try
                {
                    return ErrorMessage;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads and writes the same IsBusy that Import sets and clears.
        /// </summary>
        bool IImportExportViewModel.IsBusy
        {
            get
            {
                try
                {
                    return IsBusy;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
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
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        bool IImportExportViewModel.RefreshNeeded
        {
            get
            {
                try
                {
                    return RefreshNeeded;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }

            // Writes base.RefreshNeeded directly, which is the same property the getter returns.
            set
            {
                try
                {
                    base.RefreshNeeded = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        #endregion
    }
}
