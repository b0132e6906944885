/*
 * Opens the sources module's modal dialogs in answer to event-aggregator messages. The constructor
 * subscribes one handler per message type. Each handler builds a window, hooks its Closed event to
 * pass the user's choice to the message's callback, and then shows the window modally. Exceptions
 * are logged and rethrown.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;

using DraraLix.Sources.Interfaces;

using System.Windows;
using DraraLix.Common.Messages;
using DraraLix.Common.Events;
using DraraLix.Sources.Views;
using DraraLix.Sources.Views.Wizard;

namespace DraraLix.Sources.Helpers
{
    public class SourcesDialogManager 
    {
        private readonly IUnityContainer _uc;
        private readonly IEventAggregator _ag;

        /// <summary>
        /// Subscriptions are made here, so an instance must exist before any show event is
        /// published. Prism subscriptions hold handlers weakly by default, so something has to keep
        /// the instance referenced. Handlers also run on the publisher's thread by default, which
        /// must be able to create windows.
        /// </summary>
        public SourcesDialogManager(IUnityContainer uc)
        {
            _uc = uc;
            _ag = uc.Resolve<IEventAggregator>();
            _ag.GetEvent<ShowOpcServersEvent>().Subscribe(ShowOpcServers);
            _ag.GetEvent<ShowOpcItemsEvent>().Subscribe(ShowOpcItems);
            _ag.GetEvent<ShowSmartcontrolItemsEvent>().Subscribe(ShowSmartcontrolItems);
            _ag.GetEvent<ShowSourceWizardEvent>().Subscribe(ShowSourceWizard); 
        }

        private void ShowSourceWizard(ShowSourceWizardMessage message)
        {
            try
            {
                var childViewModel = _uc.Resolve<IAddSourceWizardViewModel>();
                var child = new AddSourceWizard(childViewModel, _ag);
                // Setting the main window as owner keeps the dialog above it while it is open.
                child.Owner = Application.Current.MainWindow;
                // The handler is attached before ShowDialog because that call blocks until the
                // window closes. Only a DialogResult of true counts as accepted; false or null
                // (window closed) hands on null.
                child.Closed += (s, e) =>
                {
                    var option = child.DialogResult;
                    if (true == option)
                    {
                        message.Callback(childViewModel.Device);
                    }
                    else
                    {
                        message.Callback(null);
                    }
                };
                                
                // The source (none for a new device) has to be set before ShowDialog, since nothing after that line
                // runs until the dialog has closed.
                childViewModel.Source = message.Source;
                child.ShowDialog();
            }
            catch (Exception ex)
            {
                Logging.Log.Error(this, ex);
                throw;
            }
        }


        private void ShowOpcServers(SelectOpcServerMessage message)
        {
            try
            {
                var child = new OpcServersList(_ag, message.Hostname);
                child.Closed += (s, e) =>
                {
                    var option = child.DialogResult;
                    // When the dialog is cancelled, the callback is never called, unlike the wizard,
                    // which hands on null.
                    if (true == option)
                        message.Callback(child.SelectedOpcServer == null ? null : child.SelectedOpcServer.StringValue);
                };
                // The returned result is unused, because the Closed handler has already acted on
                // DialogResult.
                var dialogResult = child.ShowDialog();
            }
            catch (Exception ex)
            {
                Logging.Log.Error(this, ex, message);
                throw;
            }
        }

        private void ShowOpcItems(SelectOpcItemMessage message)
        {
            try 
            {
                // Resolves the container's ISourcesViewModel and hands it to the list window; the
                // module initializer registers that type as a single shared instance.
                var child = new OpcItemsList(_uc.Resolve<ISourcesViewModel>());
                child.Closed += (s, e) =>
                {
                    var option = child.DialogResult;
                    // An accept with no item selected still calls back, passing null.
                    if (true == option)
                        message.Callback(child.SelectedOpcItem == null ? null : child.SelectedOpcItem.StringValue);
                };
                var dialogResult = child.ShowDialog();
            }
            catch (Exception ex)
            {
                Logging.Log.Error(this, ex, message);
                throw;
            }
        }

        private void ShowSmartcontrolItems(SelectSmartcontrolItemMessage message)
        {
          try
          {
              var child = new SmartcontrolItemsList(_uc.Resolve<ISourcesViewModel>());
              child.Closed += (s, e) =>
              {
                    var option = child.DialogResult;
                    // An accept with no item selected still calls back, passing 0 instead of an
                    // id.
                    if (true == option)
                        message.Callback(child.SelectedScItem == null ? 0 : child.SelectedScItem.Id);
              };
              child.ShowDialog();
          }
          catch (Exception ex)
          {
              Logging.Log.Error(this, ex, message);
              throw;
          }
        }

               
    }
}
