/*
 * Serves as the runtime's main window. The constructor checks the database connection and shuts
 * the application down if it fails; otherwise it binds the view model, adjusts the layout by view
 * model type, and subscribes to aggregator events. Notify, error and exception events are passed
 * to the UI thread through Dispatcher.Invoke and then fill the shared dialogWindow control before
 * it is shown. Window bounds are restored from user settings on load and saved again on closing,
 * after the view model's close call is awaited.
 */
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.PubSubEvents;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Runtime.Interfaces;
using DraraLix.Runtime.Events;
using System.Windows.Input;
using DraraLix.Resources.Converters;
using DraraLix.DataLayer.EfClasses;
using Infragistics.Controls.Menus;
using DraraLix.Common.Classes;
namespace DraraLix.Runtime
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window
    {
        /// <summary>
        /// Each delegate gives Dispatcher.Invoke a typed target, so the single argument in the
        /// object array reaches the matching Create method on the UI thread.
        /// </summary>
        private delegate void RaiseNotifyMessageDelegate(DraraLix.Common.Messages.NotifyMessage message);
        private delegate void RaiseErrorMessageDelegate(DraraLix.Common.Messages.ErrorMessage error);
        private delegate void RaiseExceptionDelegate(System.Exception exception);

        readonly IEventAggregator _ag;

        public Shell(IEventAggregator ag, IRuntimeViewModel vm)
        {
            // When the test fails, the constructor returns right after requesting shutdown,
            // leaving _ag unset, the XAML not loaded and no events subscribed.
            DraraLixDbContext db = new DraraLixDbContext();
            if (!db.TestConnection())
            {
                System.Windows.MessageBox.Show(Cultures.arabic.MIXED_MODE_AUTH_ERR);
                App.Current.Shutdown();
                return;
            }
            _ag = ag;
            // Set before InitializeComponent so that elements created from the XAML inherit the
            // current culture's language tag for formatting.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            // The view model is attached through the converter's attached property, and the window
            // title is read from it afterwards.
            RuntimeViewModelConverter.SetViewModel(this, vm);
            this.Title = vm.ShellTitle;

            // Every view model except the connection, login and receipt views gets a maximized
            // window with the toolbar and menu columns collapsed to zero. That zero width later
            // makes grdToolbarSlide_IsVisibleChanged ignore visibility changes.
            if (!(vm is DataLayer.BLL.SettingsModule.ConnectionViewModel) &&
                !(vm is DataLayer.BLL.LoginViewModel) && !(vm is DataLayer.BLL.PrintingModule.CreateReceiptViewModel))
            {
                this.WindowState = WindowState.Maximized;
                grdMainRegion.Margin = new Thickness(0);
                colToolbar.Width = new GridLength(0);
                colMenubar.Width = new GridLength(0);
            }
            // Hides the window chrome once the converter reports that the view model's content is
            // loaded.
            if (ContentNotLoadedConverter.GetIsContentLoaded(vm))
            {
                this.WindowStyle = WindowStyle.None;
            }

            var confirmationRequestEvent =
               ag.GetEvent<ConfirmationRequestEvent>();
            // Unlike the handlers below, confirmation requests are not routed through the
            // Dispatcher, so the dialog is shown on whatever thread the event is delivered on.
            confirmationRequestEvent.Subscribe(ShowConfirmationDialog);

            // The returned tokens are not kept, so these subscriptions are never removed from the
            // aggregator.
            ag.GetEvent<RaiseNotifyEvent>().Subscribe(RaiseNotifyMessage);
            ag.GetEvent<RaiseErrorMessage>().Subscribe(RaiseErrorMessage);
            ag.GetEvent<RaiseErrorException>().Subscribe(RaiseErrorException);
            ag.GetEvent<RuntimeErrorEvent>().Subscribe(RaiseRuntimeError);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {

                // A saved value is applied only when it is greater than zero, because the
                // setting's default of 0 means nothing has been stored yet. A negative position is
                // also skipped; for example, ShellLeft = -200 leaves the XAML position in place.
                if (Properties.Settings.Default.ShellLeft > 0)
                {
                    this.Left = Properties.Settings.Default.ShellLeft;
                }
                if (Properties.Settings.Default.ShellTop > 0)
                {
                    this.Top = Properties.Settings.Default.ShellTop;

                }
                if (Properties.Settings.Default.ShellHeight > 0)
                {
                    this.Height = Properties.Settings.Default.ShellHeight;
                }
                if (Properties.Settings.Default.ShellWidth > 0)
                {
                    this.Width = Properties.Settings.Default.ShellWidth;

                }
            }
            catch
            {
                throw;
            }

        }

        private async void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                
                // The window bounds are written only after the view model's close operation has
                // been awaited, and if that await throws, nothing is saved.
                await ((IRuntimeViewModel)DataContext).closeApp().IsCompletedSuccessfully();
                
                Properties.Settings.Default.ShellLeft = this.Left;
                Properties.Settings.Default.ShellTop = this.Top;
                Properties.Settings.Default.ShellHeight = this.Height;
                Properties.Settings.Default.ShellWidth = this.Width;
                // Persists the four user-scoped values that Window_Loaded reads back on the next
                // start.
                Properties.Settings.Default.Save();
            }
            catch
            {
                throw;
            }
        }

        private void grdToolbarSlide_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A width near zero means the constructor collapsed the column, so it stays hidden.
            // Otherwise the width switches between 85 when the slide grid is visible and 45 when
            // it is hidden.
            if (colToolbar.Width.Value < 0.01) return;
            if ((Boolean)e.NewValue)
            {
                colToolbar.Width = new GridLength(85);
            }
            else
            {
                colToolbar.Width = new GridLength(45);
            }
        }

        #region Dialog

        /// <summary>
        /// Shows a question dialog and hands the message's callback to it, so the answer goes back
        /// to whatever published the request.
        /// </summary>
        private void ShowConfirmationDialog(ConfirmationMessage message)
        {
            try
            {
                dialogWindow.SetDialogType(DraraLix.Resources.Classes.DialogType.Question);
                dialogWindow.Header = DraraLix.Resources.Converters.MessageConverter.GetHeader(message);
                dialogWindow.SetPlainText(DraraLix.Resources.Converters.MessageConverter.GetBody(message));
                dialogWindow.SetDetailsText(MessageConverter.GetDetails(message));
                dialogWindow.CallBack = message.Callback;
                dialogWindow.Width = 700;
                dialogWindow.ShowDialog();
            }
            catch
            {
                throw;
            }
        }

        private void RaiseNotifyMessage(NotifyMessage message)
        {
            try
            {
                // Invoke is synchronous, so the publishing thread waits until CreateNotifyMessage
                // returns on the UI thread.
                this.Dispatcher.Invoke(
                    new RaiseNotifyMessageDelegate(CreateNotifyMessage),
                    new object[] { message });
            }
            catch
            {
                throw;
            }
        }

        private void RaiseErrorMessage(ErrorMessage error)
        {
            try
            {
                // Same marshalling as RaiseNotifyMessage, targeting CreateErrorMessage.
                this.Dispatcher.Invoke(
                    new RaiseErrorMessageDelegate(CreateErrorMessage),
                    new object[] { error });
            }
            catch
            {
                throw;
            }
        }

        private void RaiseErrorException(System.Exception exception)
        {
            try
            {
                // Same marshalling as RaiseNotifyMessage, targeting CreateErrorException.
                this.Dispatcher.Invoke(
                    new RaiseExceptionDelegate(CreateErrorException),
                    new object[] { exception });
            }
            catch
            {
                throw;
            }
        }

        private void CreateNotifyMessage(NotifyMessage message)
        {
            try
            {
                dialogWindow.SetDialogType(DraraLix.Resources.Classes.DialogType.Warning);
                dialogWindow.Header = MessageConverter.GetHeader(message);
                dialogWindow.SetPlainText(MessageConverter.GetBody(message));
                dialogWindow.Width = 700;
                dialogWindow.ShowDialog();
            }
            catch
            {
                throw;
            }
        }

        [Localizable(false)]
        private void CreateErrorException(System.Exception exception)
        {
            string detailed = "";
            System.Exception ex = null;
            try
            {
                // Detail text is built only when the application allows detailed errors. Otherwise
                // the dialog shows just the top-level message followed by an empty line.
                if (App.ShowErrorMessageDetailed())
                {

                    detailed = DraraLix.Resources.Converters.MessageConverter.GetDetails(exception);
                    ex = MessageConverter.GetInnerException(exception);
                    // Walks the inner exception chain until GetInnerException returns null. For
                    // example, with one inner exception the text becomes details(outer) +
                    // INNERERROR + newline + message(inner) + newline + details(inner).
                    while (ex != null)
                    {
                        detailed = detailed + Cultures.arabic.INNERERROR + Environment.NewLine + MessageConverter.GetMessage(ex)
                          + Environment.NewLine + DraraLix.Resources.Converters.MessageConverter.GetDetails(ex);
                        ex = MessageConverter.GetInnerException(ex);
                    }
                }
                else
                {
                    detailed = "";
                }
                dialogWindow.SetDialogType(DraraLix.Resources.Classes.DialogType.Error);
                dialogWindow.Header = Cultures.arabic.ERROR_MESSAGE;
                dialogWindow.SetPlainText(MessageConverter.GetMessage(exception) + Environment.NewLine + detailed);
                dialogWindow.Width = 700;
                dialogWindow.ShowDialog();
            }
            catch
            {
                throw;
            }
        }

        private void CreateErrorMessage(ErrorMessage error)
        {
            try
            {
                dialogWindow.SetDialogType(DraraLix.Resources.Classes.DialogType.Error);
                // Falls back to the generic error title when the message's header is null, empty
                // or whitespace.
                dialogWindow.Header = (String.IsNullOrWhiteSpace(MessageConverter.GetHeader(error))) ? Cultures.arabic.ERROR_MESSAGE : MessageConverter.GetHeader(error);
                dialogWindow.SetPlainText(MessageConverter.GetBody(error));
                dialogWindow.Width = 700;
                dialogWindow.ShowDialog();
            }
            catch
            {
                throw;
            }
        }


        #endregion

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Because this is the Preview event, Escape is caught before child controls see
                // it, and it shuts down the whole application rather than only this window.
                if (e.Key == Key.Escape)
                {
                    App.Current.Shutdown();
                    e.Handled = true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// An error the view model reports as text (a module menu it cannot place) is shown as an
        /// error message.
        /// </summary>
        private void RaiseRuntimeError(string message)
        {
            // Reuses the error-message path, so text reported by the view model is shown on the UI
            // thread like any other error.
            RaiseErrorMessage(new ErrorMessage { Message = message });
        }
    }
}
