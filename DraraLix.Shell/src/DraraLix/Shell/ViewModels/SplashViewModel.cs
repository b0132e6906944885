/*
 * View model behind the splash window: it holds the status text shown while the shell loads and
 * raises PropertyChanged each time that text is set, so a bound view redraws it.
 * SplashScreenHelper.ShowText reaches it by casting the window's DataContext, so the window must
 * use this type. A CloseCommand wrapping Close is created once in the constructor. Most accessors
 * and methods log any exception with their context before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using DraraLix.Common.Logging;

namespace DraraLix.Shell.ViewModels
{
    /// <summary>
    /// Provide a mechanism to set the Text shown on the splash screen
    /// while the Shell is still loading.
    /// </summary>
    public class SplashViewModel : INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged

        private PropertyChangedEventHandler propertyChanged;
        private DelegateCommand closeCommand;
        /// <summary>
        /// Default text, in German, shown until the first assignment to SplashScreenText.
        /// </summary>
        private string _splashScreenText = "Checklist wird gestartet...";

        /// <summary>
        /// Event for when the value of a property changes, so that the UI
        /// can refresh itself.
        /// </summary>
        /// <value></value>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // The explicit accessors keep subscribers in propertyChanged, which
            // NotifyPropertyChanged reads; removing a handler that was never added leaves the list
            // unchanged.
            add { propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(propertyChanged, value); }
            remove { propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(propertyChanged, value); }
        }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name when no argument is
        /// passed; the setter below passes its name explicitly.
        /// </summary>
        protected virtual void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = null)
        {
            PropertyChangedEventHandler handler = null;
            try
            {
                // Copying the delegate to a local before the null check means a handler removed on
                // another thread between the check and the call cannot turn it null.
                handler = this.propertyChanged;
                if (handler != null)
                {
                    // Handlers run synchronously on the setter's thread, which for ShowText is the
                    // splash dispatcher thread; an exception from a handler is logged here and
                    // rethrown.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, this, propertyName, handler);
                throw;
            }
        }
        #endregion Implementation of INotifyPropertyChanged

        #region Properties

        /// <summary>
        /// Get or set the splash screen text, and provide change notification.
        /// </summary>
        public string SplashScreenText
        {
            get
            {
                try
                {
                    return this._splashScreenText;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    this._splashScreenText = value;
                    // The event fires on every assignment, including one that repeats the current
                    // text or passes null.
                    NotifyPropertyChanged("SplashScreenText");
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, this, value);
                    throw;
                }
            }
        }
        public DelegateCommand CloseCommand
        {
        get
            {
                try
                {
                    return this.closeCommand;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, this);
                    throw;
                }
            }
            // Only the constructor assigns the command, so the property does not change after
            // construction.
            private set
            {
                try
                {
                    this.closeCommand = value;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion Properties


        public SplashViewModel()
        {
            // Created without a can-execute delegate, so the command always reports that it can
            // execute.
            this.CloseCommand = new DelegateCommand(Close);
        }
        void Close()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, this);
                throw;
            }
        }

        void refreshTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, this, sender, e);
                throw;
            }
        }
    }


}
