/*
 * Loads the stored configuration parameters into an observable collection for binding, and lets
 * the user save or discard edits. LoadData runs on the UI thread through BeginInvokeOnUiThread. It
 * creates a new database context, aligns the resource culture with the thread's UI culture, then
 * fills Parameters from that context. Ok saves through the same context and reloads the
 * configurations view. Cancel clears the selection, reloads the data into a new context and
 * reloads the view. Errors in all three are published through the event aggregator instead of
 * being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using EmbeddedResources;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.BaseData.Interfaces;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Interfaces;

namespace DraraLix.BaseData.ViewModels
{

    public class ConfigurationViewModel : ValidatingViewModel, IConfigurationViewModel
    {
        #region Instance Members

        /// <summary>
        /// Ok saves through whatever context LoadData last created. Because LoadData replaces it,
        /// an Ok after Cancel saves the new context, not the one the earlier edits came from.
        /// </summary>
        private IDraraLixDbContext _dbContext;
        private ObservableCollection<Parameter> _parameters;
        private Parameter _parameter;

        public ConfigurationViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            LoadData();

            if (!IsInDesignMode)
            {
                OkCommand = new DelegateCommand(Ok);
                CancelCommand = new DelegateCommand(Cancel);
            }
        }

        public ObservableCollection<Parameter> Parameters
        {
            get { return _parameters; }
            set { SetProperty(ref _parameters, value); }
        }

        public Parameter Parameter
        {
            get { return _parameter; }
            set
            {
                // In Prism, SetProperty returns true only when the value actually changed, so
                // OkCommand re-checks CanExecute only on a real selection change.
                if (SetProperty(ref _parameter, value))
                    OkCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        #endregion

        #region Methods


        private void LoadData()
        {
            BeginInvokeOnUiThread(() =>
            {
                try
                {
                    ////
                    _dbContext = null;
                    _dbContext = DataLayer.EfClasses.DraraLixDbContextFactory.Create();

                    ////
                    var culture = (System.Globalization.CultureInfo)_uc.Resolve(typeof(System.Globalization.CultureInfo));
                    // The culture resolved from the container only decides whether an update
                    // happens; the value written always comes from the current thread.
                    if (culture != null)
                    {
                        // Writes only when no culture is set or it differs from the thread's. For
                        // example, a null or en-US setting on a de-DE thread becomes de-DE, while
                        // a matching culture is left alone.
                        if (Resources.ModuleStrings.Culture == null || Resources.ModuleStrings.Culture.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture) == false)
                        {
                            Resources.ModuleStrings.Culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                        }
                    }

                    ////
                    Parameters = null;
                    // Wrapping the query result in a new ObservableCollection replaces the bound
                    // list as a whole instead of editing the old one.
                    Parameters = new ObservableCollection<Parameter>(DataLayer.Models.Configuration.All(_dbContext));

                    ////
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    // Failures are published under the localized error title instead of escaping
                    // the UI-thread callback.
                    MessageSender.SendException(_ag, Resources.ModuleStrings.messageTitleError, ex);
                }
            }
            );

        }

        private void Ok()
        {
            Exception ex = null;

            try
            {
                ////
                DataLayer.Models.Configuration.Save(_dbContext);
                // After saving, the configurations view is loaded again so the workspace shows the
                // saved state.
                NavigationService.LoadRegionContent(_rg, ModuleRegions.WORKSPACE_REGION, ModuleViews.BASEDATA_CONFIGURATIONS); 
            }
            catch (Exception e)
            {
                ////
                ex = e;
                MessageSender.SendException(_ag, Resources.ModuleStrings.messageTitleError, ex);
            }

        }

        private void Cancel()
        {
            Exception ex = null;

            try
            {
                ////
                Parameter = null;
                // Unsaved edits are discarded by reloading from a new context before navigating
                // back.
                LoadData();
                NavigationService.LoadRegionContent(_rg, ModuleRegions.WORKSPACE_REGION, ModuleViews.BASEDATA_CONFIGURATIONS);                   
            }
            catch (Exception e)
            {
                ////
                ex = e;
                MessageSender.SendException(_ag, Resources.ModuleStrings.messageTitleError, ex);
            }

        }

        #endregion

    }
}
