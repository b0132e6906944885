/*
 * Main window code-behind. On construction it refuses to start unless the database holds at least
 * one licence-user row, then wires the region manager, both view models and the event-aggregator
 * subscriptions. Published confirmation, success, warning, notify and error events are each shown
 * in the single dialogWindow element, and notify and error payloads are first queued onto this
 * window's dispatcher. Property changes from the warnings view model recolour and resize three
 * status buttons. Each button opens one popup, which a shared one-second timer closes once the
 * mouse is over neither button nor popup. Window size is restored from settings on load and saved,
 * with position, during a two-pass close.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Resources;
using DraraLix.Resources.Definitions;
using DraraLix.Resources.Classes;
using DraraLix.Shell.Interfaces;

namespace DraraLix.Shell
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window
    {
        private readonly IEventAggregator _ag;
        private readonly IWarningsViewModel _vmWarnings;
        /// <summary>
        /// Created unstarted in the constructor. The three status-button click handlers start it,
        /// and it stops itself once no status popup is open.
        /// </summary>
        private readonly DispatcherTimer _stateButtonTimer;
        /// <summary>
        /// Set only just before the second Close call, so the next Closing pass lets the window
        /// really close instead of cancelling again.
        /// </summary>
        private bool _closeAllowed;

        public Shell(IEventAggregator ag, IShellViewModel vm, IWarningsViewModel vmWarnings)
        {
            //Check for registration data and connection to db
            var draraLixDbContext = new DraraLixDbContext();
            // A fresh context is opened just for this check. With zero licence-user rows the
            // application is told to shut down.
            if (!draraLixDbContext.EmployeeLicenceUsers.Any())
            {
                var x = MessageBox.Show(Texts.LicenceMissing);
                Application.Current.Shutdown();
                // Returning here skips field assignment, InitializeComponent and every
                // subscription, so none of the setup below happens on this path.
                return;
            }

            _ag = ag;
            _vmWarnings = vmWarnings;
            // The container's region manager is attached to the window before InitializeComponent,
            // so it is already on the window when the XAML content is built.
            RegionManager.SetRegionManager(this, UnityHelpers.DratavioShell.Resolve<IRegionManager>());
            InitializeComponent();
            DataContext = vm;
            // The status-button panel binds to the warnings view model rather than to the shell
            // view model set just above.
            spStateButtons.DataContext = vmWarnings;
            Title = vm.ShellTitle;


            // This handler shows the dialog directly, with no dispatcher hop, unlike the notify
            // and error handlers below.
            var commConfirm = _ag.GetEvent<ConfirmationRequestEvent>()
                .Subscribe(ShowConfirmationDialog);

            var commSuccess = _ag.GetEvent<RaiseSuccessEvent>()
                .Subscribe(CreatSuccessMessage);

            var commInformation = _ag.GetEvent<RaiseNotifyEvent>()
                .Subscribe(RaiseNotifyMessage);

            var commMessage = _ag.GetEvent<RaiseErrorMessage>()
                .Subscribe(RaiseErrorMessage);

            var commException = _ag.GetEvent<RaiseErrorException>()
                .Subscribe(RaiseErrorException);

            // Both exception events share one handler, so an ErrorEvent and a RaiseErrorException
            // payload are shown identically.
            var commError = _ag.GetEvent<ErrorEvent>()
                .Subscribe(RaiseErrorException);

            // A warning carries only text. Wrapping it sets just Message and leaves Title at its
            // default, then sends it down the same queued warning-dialog path as a notify message.
            var commWarning = _ag.GetEvent<WarningEvent>()
                .Subscribe(warning => RaiseNotifyMessage(new NotifyMessage { Message = warning }));

            var refreshScreen = _ag.GetEvent<RefreshScreenEvent>()
                .Subscribe(RefreshScreen);

            _stateButtonTimer = new DispatcherTimer();
            _stateButtonTimer.Interval = new TimeSpan(0, 0, 1);
            _stateButtonTimer.Tick += StateButtonTimerOnTick;

            // Hooked up last, after InitializeComponent, because the handler writes to named
            // buttons that exist only once the XAML is loaded.
            vmWarnings.PropertyChanged += vmWarnings_PropertyChanged;
        }

        private void RefreshScreen(object obj)
        {
        }

        private void BtnRefresh_OnClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Maps each warnings view-model property to one status button. The three brush properties
        /// set that button's foreground, and the three count properties set its font size.
        /// Properties it doesn't name are ignored.
        /// </summary>
        private void vmWarnings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            #region switch

            switch (e.PropertyName)
            {
                case nameof(IWarningsViewModel.SystemBrush):
                    // Invoke runs the update synchronously on the UI thread, so a change raised on
                    // a worker thread can still touch the button. The brush property holds a
                    // resource key, and "as Brush" yields null when that resource isn't a Brush.
                    Application.Current.Dispatcher.Invoke(delegate()
                    {
                        btnSystemState.Foreground =
                            Application.Current.Resources[_vmWarnings.SystemBrush] as Brush;
                    });
                    break;
                case nameof(IWarningsViewModel.CommunicationBrush):
                    Application.Current.Dispatcher.Invoke(delegate()
                    {
                        btnCommunicationState.Foreground =
                            Application.Current.Resources[_vmWarnings.CommunicationBrush] as Brush;
                    });
                    break;
                case nameof(IWarningsViewModel.DatabaseBrush):
                    Application.Current.Dispatcher.Invoke(delegate()
                    {
                        btnDatabaseState.Foreground =
                            Application.Current.Resources[_vmWarnings.DatabaseBrush] as Brush;
                    });
                    break;
                // The font shrinks as the count gains digits. A count below 10 (negatives
                // included) gives 11, 10 to 99 gives 10, and 100 or more gives 8. For example, 42
                // fails the first test, passes the second and fails the third, giving size 10.
                case nameof(IWarningsViewModel.SystemItemsCount):
                    if (_vmWarnings.SystemItemsCount < 10)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnSystemState.FontSize = 11;
                        });
                    }

                    if (_vmWarnings.SystemItemsCount >= 10 && _vmWarnings.SystemItemsCount < 100)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnSystemState.FontSize = 10;
                            
                        });
                    }

                    if (_vmWarnings.SystemItemsCount >= 100)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnSystemState.FontSize = 8;
                        });
                    }
                    break;
                // Same three-band sizing as the system count, applied to the communication button.
                case nameof(IWarningsViewModel.CommunicationItemsCount):
                    if (_vmWarnings.CommunicationItemsCount < 10)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnCommunicationState.FontSize = 11;
                        });
                    }

                    if (_vmWarnings.CommunicationItemsCount >= 10 && _vmWarnings.CommunicationItemsCount < 100)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnCommunicationState.FontSize = 10;
                        });
                    }

                    if (_vmWarnings.CommunicationItemsCount >= 100)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnCommunicationState.FontSize = 8;
                        });
                    }
                    break;
                // Same three-band sizing again, applied to the database button.
                case nameof(IWarningsViewModel.DatabaseItemsCount):
                    if (_vmWarnings.DatabaseItemsCount < 10)
                    {
                        Application.Current.Dispatcher.Invoke(delegate ()
                        {
                            btnDatabaseState.FontSize = 11;
                        });
                    }

                    if (_vmWarnings.DatabaseItemsCount >= 10 && _vmWarnings.DatabaseItemsCount < 100)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnDatabaseState.FontSize = 10;
                        });
                    }

                    if (_vmWarnings.DatabaseItemsCount >= 100)
                    {
                        Application.Current.Dispatcher.Invoke(delegate()
                        {
                            btnDatabaseState.FontSize = 8;
                        });
                    }
                    break;
            }

            #endregion
        }

        /// <summary>
        /// Each saved size is applied only when it is greater than zero, so an unset setting of 0
        /// leaves the size from the XAML in place.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Properties.Settings.Default.ShellMinWidth > 0d)
            {
                MinWidth = Properties.Settings.Default.ShellMinWidth;
            }

            if (Properties.Settings.Default.ShellMinHeight > 0d)
            {
                MinHeight = Properties.Settings.Default.ShellMinHeight;
            }

            if (Properties.Settings.Default.ShellWidth > 0d)
            {
                Width = Properties.Settings.Default.ShellWidth;
            }

            if (Properties.Settings.Default.ShellHeight > 0d)
            {
                Height = Properties.Settings.Default.ShellHeight;
            }
        }

        /// <summary>
        /// Runs twice. The first pass cancels the close, awaits deactivation of the current item,
        /// saves the geometry, then calls Close again. The second pass sees _closeAllowed and
        /// returns without cancelling, so the window closes.
        /// </summary>
        private async void Window_Closing(object sender, CancelEventArgs e)
        {
            if (_closeAllowed)
            {
                return;
            }

            // Cancel has to be set before the await, because the handler hands control back to WPF
            // at the first await, and WPF reads e.Cancel then.
            e.Cancel = true;
            await ((IShellViewModel) DataContext).DeactivateCurrentItem();

            Properties.Settings.Default.ShellHeight = Height;
            Properties.Settings.Default.ShellWidth = Width;
            Properties.Settings.Default.ShellLeft = Left;
            Properties.Settings.Default.ShellTop = Top;
            Properties.Settings.Default.Save();

            // The flag is set before Close so the re-entrant Closing call lets the close through
            // instead of starting another cancel-and-save pass.
            _closeAllowed = true;
            Close();
        }

        /// <summary>
        /// Builds a question dialog whose title, text and details all come from TextHandler for the
        /// given message.
        /// </summary>
        private void ShowConfirmationDialog(ConfirmationMessage message)
        {
            dialogWindow.SetDialogType(DialogType.Question);
            dialogWindow.SetTitle(TextHandler.GetMessageTitle(message));
            dialogWindow.SetPlainText(TextHandler.GetMessage(message));
            dialogWindow.SetDetailsText(TextHandler.GetDetailedInformation(message));
            dialogWindow.SetMaximumHeigt(700d);
            // The window hands its result to the requester's callback.
            dialogWindow.CallBack = message.Callback;
            dialogWindow.ShowDialog();
        }

        /// <summary>
        /// Typed delegates so the Raise* methods can use the BeginInvoke(Delegate, object[])
        /// overload. The args array holds the single payload matching each delegate's parameter.
        /// </summary>
        private delegate void RaiseErrorMessageDelegate(ErrorMessage error);
        private delegate void RaiseExceptionDelegate(Exception exception);
        private delegate void RaiseNotifyMessageDelegate(NotifyMessage message);

        private void RaiseNotifyMessage(NotifyMessage message)
        {
            object[] args = {message};
            Dispatcher currentDispatcher = this.Dispatcher;
            // BeginInvoke queues the dialog on this window's dispatcher and returns at once, so
            // the publisher doesn't wait for the dialog.
            DispatcherOperation temp = currentDispatcher.BeginInvoke(new RaiseNotifyMessageDelegate(CreateNotifyMessage), args);
        }

        private void RaiseErrorMessage(ErrorMessage error)
        {
            object[] args = { error };
            Dispatcher currentDispatcher = this.Dispatcher;
            DispatcherOperation temp = currentDispatcher.BeginInvoke(new RaiseErrorMessageDelegate(CreateErrorMessage), args);
        }

        private void RaiseErrorException(Exception exception)
        {
            object[] args = { exception };
            Dispatcher currentDispatcher = this.Dispatcher;
            currentDispatcher.BeginInvoke(new RaiseExceptionDelegate(CreateErrorException), args);
        }

        private void CreatSuccessMessage(SuccessMessage message)
        {
            dialogWindow.SetDialogType(DialogType.Success);
            dialogWindow.SetTitle(message.Title);
            dialogWindow.SetPlainText(message.Message);
            dialogWindow.SetMaximumHeigt(700d);
            dialogWindow.ShowDialog();
        }

        private void CreateNotifyMessage(NotifyMessage message)
        {
            dialogWindow.SetDialogType(DialogType.Warning);
            dialogWindow.SetTitle(message.Title);
            dialogWindow.SetPlainText(message.Message);
            dialogWindow.SetMaximumHeigt(700d);
            dialogWindow.ShowDialog();
        }

        /// <summary>
        /// Builds an error dialog with a fixed fatal-error title. Stack traces and inner exceptions
        /// are added only when Core.DebugMode() is true.
        /// </summary>
        [Localizable(false)]
        private void CreateErrorException(Exception exception)
        {
            string details = "";
            Exception loopInner = null;
            if (Core.DebugMode())
            {
                details = exception.StackTrace;
                loopInner = exception.InnerException;
                // Walks the inner-exception chain outward-in. For an exception with one inner
                // exception, details becomes the outer stack trace, a dashed separator line, the
                // inner message and then the inner stack trace.
                while (loopInner != null)
                {
                    details += $"\r\n----------------------------------------------------------------\r\n" +
                          loopInner.Message + "\r\n" + loopInner.StackTrace;
                    loopInner = loopInner.InnerException;
                }
            }
            else
            {
                details = "";
            }

            dialogWindow.SetDialogType(DialogType.Error);
            dialogWindow.SetTitle(Texts.ApplicationFatalErrorTitle);
            // The outer message is always shown. In non-debug mode details is empty, which leaves two
            // trailing line breaks.
            dialogWindow.SetPlainText($"{exception.Message}\r\n\r\n{details}");
            dialogWindow.SetMaximumHeigt(700d);
            dialogWindow.ShowDialog();
        }

        private void CreateErrorMessage(ErrorMessage error)
        {
            dialogWindow.SetDialogType(DialogType.Error);
            // Falls back to the fatal-error title when the message's title is null or empty.
            dialogWindow.SetTitle(string.IsNullOrEmpty(error.Title) ? Texts.ApplicationFatalErrorTitle : error.Title);
            dialogWindow.SetPlainText(error.Message);
            dialogWindow.SetMaximumHeigt(700d);
            dialogWindow.ShowDialog();
        }

        /// <summary>
        /// Once a second, closes any open popup when the mouse is over neither that popup nor its
        /// button. A popup therefore stays open while hovered and closes within about a second
        /// after the mouse leaves both.
        /// </summary>
        private void StateButtonTimerOnTick(object sender, EventArgs eventArgs)
        {
            if (popSystemState.IsOpen == true)
            {
                if (popSystemState.IsMouseOver == false)
                {
                    if (btnSystemState.IsMouseOver == false)
                    {
                        popSystemState.IsOpen = false;
                    }
                }
            }

            if (popCommunicationState.IsOpen == true)
            {
                if (popCommunicationState.IsMouseOver == false)
                {
                    if (btnCommunicationState.IsMouseOver == false)
                    {
                        popCommunicationState.IsOpen = false;
                    }
                }
            }
            if (popDatabaseState.IsOpen == true)
            {
                if (popDatabaseState.IsMouseOver == false)
                {
                    if (btnDatabaseState.IsMouseOver == false)
                    {
                        popDatabaseState.IsOpen = false;
                    }
                }
            }
            // The timer stops only when all three popups are closed, so it never ticks with
            // nothing to watch.
            if (popSystemState.IsOpen == false && popCommunicationState.IsOpen == false &&
                popDatabaseState.IsOpen == false)
            {
                _stateButtonTimer.Stop();
            }
        }

        /// <summary>
        /// Stopping before starting restarts the one-second interval, so the first check comes a
        /// full second after the click. Only the clicked popup is left open.
        /// </summary>
        private void BtnSystemState_OnClick(object sender, RoutedEventArgs e)
        {
            _stateButtonTimer.Stop();
            popSystemState.IsOpen = true;
            popCommunicationState.IsOpen = false;
            popDatabaseState.IsOpen = false;
            _stateButtonTimer.Start();
        }

        private void BtnCommunicationState_OnClick(object sender, RoutedEventArgs e)
        {
            _stateButtonTimer.Stop();
            popSystemState.IsOpen = false;
            popCommunicationState.IsOpen = true;
            popDatabaseState.IsOpen = false;
            _stateButtonTimer.Start();
        }

        private void BtnDatabaseState_OnClick(object sender, RoutedEventArgs e)
        {
            _stateButtonTimer.Stop();
            popSystemState.IsOpen = false;
            popCommunicationState.IsOpen = false;
            popDatabaseState.IsOpen = true;
            _stateButtonTimer.Start();
        }



        /// <summary>
        /// Leaving a popup closes it at once and stops the shared timer. The click handlers open
        /// one popup at a time, so no other popup is left for the timer to watch.
        /// </summary>
        private void PopSystemState_OnMouseLeave(object sender, MouseEventArgs e)
        {
            _stateButtonTimer.Stop();
            popSystemState.IsOpen = false;
        }
        private void PopCommunicationState_OnMouseLeave(object sender, MouseEventArgs e)
        {
            _stateButtonTimer.Stop();
            popCommunicationState.IsOpen = false;
        }
        private void PopDatabaseState_OnMouseLeave(object sender, MouseEventArgs e)
        {
            _stateButtonTimer.Stop();
            popDatabaseState.IsOpen = false;
        }

        /// <summary>
        /// NewValue is the boxed new IsVisible value. The toolbar column is 85 wide while the slide
        /// grid is visible and 45 wide otherwise.
        /// </summary>
        private void grdToolbarSlide_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool) e.NewValue)
            {
                colToolbar.Width = new GridLength(85);
            }
            else
            {
                colToolbar.Width = new GridLength(45);
            }
        }
    }
}
