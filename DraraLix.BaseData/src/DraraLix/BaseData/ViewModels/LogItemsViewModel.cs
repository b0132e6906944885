/*
 * Loads the latest log entries into a bindable collection and offers two commands: Refresh, which
 * clears the list and loads it again, and Ok, which navigates the main region to the start view.
 * The constructor loads data straight away, even in design mode, but creates the commands only at
 * run time, so in the designer both commands stay null. Failures are reported through the event
 * aggregator instead of being thrown.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Utils;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.BaseData.Interfaces;
using DraraLix.Common.Constants;
using System.Globalization;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.BaseData.ViewModels
{
    /// <summary>
    /// View model for the log screen. It shows the latest log entries read once per load and has no
    /// editing.
    /// </summary>
    public class LogItemsViewModel : ValidatingViewModel, ILogItemsViewModel
    {
        #region Field
        /// <summary>
        /// Each load replaces the whole collection instead of changing it in place, so the setter's
        /// change notification is what updates the view.
        /// </summary>
        private ObservableCollection<LogItem> _logItems;        
        #endregion

        #region Constructor

        public LogItemsViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            LoadData();
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                OkCommand = new DelegateCommand(Ok);
                RefreshCommand = new DelegateCommand(Refresh);
            }
        }

        #endregion

        #region Properties
        public ObservableCollection<LogItem> LogItems
        {
            get { return _logItems; }
            set{SetProperty(ref _logItems,value,"LogItems");}
        }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand RefreshCommand { get; private set; }
        #endregion

        #region Methods
        private void LoadData()
        {
            // Any exception inside this callback is caught and reported here, so Refresh's own
            // catch only sees failures outside it.
            InvokeOnUIThread(() =>
                {
                    try
                    {
                        var cultureInfo = _uc.Resolve<CultureInfo>();
                        // The source categories lookup for the culture's IETF tag is built only
                        // once; later loads reuse it, and a null culture skips the step.
                        if (cultureInfo != null)
                        {
                            if (!TransferManager.SourceCategoriesLookupExists(cultureInfo.IetfLanguageTag))
                            {
                                TransferManager.BuildSourceCategoriesLookup(cultureInfo.IetfLanguageTag);
                            }
                        }

                        // A short-lived context is used because the list is read-only. The loaded
                        // entities stay in the collection after the context is disposed.
                        using (var context = new DraraLixDbContext())
                        {
                            LogItems = context.Logging.GetLogItemsLatest();
                        }

                        // This flag is cleared only after a successful read, so after a failure it
                        // keeps its previous value.
                        RefreshNeeded = false;
                    }
                    catch (Exception ex)
                    {
                        MessageSender.SendException(_ag, Strings.ErrorDuringLoading, ex);
                    }
                });
        }

        private void Ok()
        {
            try
            {
                // Nothing is saved first, because this screen holds no edits.
                _rg.RequestNavigate(RegionNames.MainRegion, ViewNames.StartView);
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.ViewModelOkErrorMesasge, ex);
            }
        }

        private void Refresh()
        {

            try
            {
                // Clearing the list first makes the grid rebind even if the reload returns the
                // same entries.
                LogItems = null;
                LoadData();
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.ViewModelRefreshingErrorMesasge, ex);
            }
        }
        #endregion
    }
}
