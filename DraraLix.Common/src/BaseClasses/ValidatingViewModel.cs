using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.Mvvm;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Unity;
using DraraLix.Common.Events;

namespace DraraLix.Common.BaseClasses
{
    /// <summary>
    /// Base for view models: holds the shared Unity container, event aggregator and region manager,
    /// tracks per-property validation errors, and exposes busy and error state to bindings.
    /// </summary>
    public class ValidatingViewModel : BindableBase
    {
        // Readonly Values
        protected readonly IUnityContainer _uc;
        protected readonly IEventAggregator _ag;
        protected readonly IRegionManager _rg;
        private readonly ErrorsContainer<string> _errorContainer;

        // Private fields
        private string _error;
        /// <summary>
        /// Static cache shared by all view models; null means not yet checked, so the license
        /// manager is queried at most once per process.
        /// </summary>
        private static bool? _isInDesignMode;
        private bool _isBusy;

        // Ctor
        protected ValidatingViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
        {
            _uc = uc;
            _ag = ag;
            _rg = rg;
            // The container calls OnErrorsChanged on every change, so derived classes hook in by
            // overriding that method rather than subscribing.
            _errorContainer = new ErrorsContainer<string>(OnErrorsChanged);
        }

        // Validation
        public bool HasErrors { get { return _errorContainer.HasErrors; } }

        /// <summary>
        /// Gets whether the current environment is the WinForms or WPF designer.
        /// </summary>
        protected static bool IsInDesignMode { get { return IsInDesignModeStatic; } }

        // Static DesignMode checker
        private static bool IsInDesignModeStatic
        {
            get
            {
                if (_isInDesignMode == null)
                {
                    // LicenseManager reports Designtime only while a designer hosts the type; at
                    // run time this is false.
                    _isInDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
                }
                return _isInDesignMode.Value;
            }
        }

        public string ErrorMessage
        {
            get { return _error; }
            protected set
            {
                // SetProperty returns false when the value is unchanged, so setting the same
                // message twice publishes only once.
                if (SetProperty(ref _error, value) == false)
                    return;
                // Every distinct message, including null when cleared, goes to RaiseErrorMessage
                // subscribers.
                _ag.GetEvent<RaiseErrorMessage>().Publish(new Messages.ErrorMessage { Message = _error });
            }
        }
        public bool IsBusy
        {
            get { return _isBusy; }
            // Raises PropertyChanged only when the value changes.
            set { bool x = SetProperty(ref _isBusy, value); }

        }

        private bool _refresh;

        /// <summary>
        /// Plain field with no change notification, so bindings do not see updates to it.
        /// </summary>
        public bool RefreshNeeded
        {
            get { return _refresh; }

            set { _refresh = value; }
        }
        protected virtual void SetErrors<TProp>(System.Linq.Expressions.Expression<Func<TProp>> propExpression, System.Collections.Generic.IEnumerable<string> errors)
        {
            _errorContainer.SetErrors(propExpression, errors);
        }

        protected virtual void ClearErrors<TProp>(System.Linq.Expressions.Expression<Func<TProp>> propExpression)
        {
            _errorContainer.ClearErrors(propExpression);
        }

        protected virtual void OnErrorsChanged(string propertyName)
        {
        }

        /// <summary>
        /// Sets IsBusy before the work starts and clears it in a continuation that runs whether the
        /// action succeeds or throws.
        /// </summary>
        protected void ExecuteBackgroundProcess(Action action)
        {
            IsBusy = true;
            // The continuation sets IsBusy from a pool thread, so PropertyChanged for it is raised
            // off the UI thread.
            var task = System.Threading.Tasks.Task.Factory.StartNew(action).ContinueWith(s => { if (s.IsFaulted) ErrorMessage = s.Exception.GetBaseException().Message; IsBusy = false; });
        }

        protected void RunInBackground(Action action)
        {
            ExecuteBackgroundProcess(action);
        }

        /// <summary>
        /// Set by the view models while they wait for a dialog or a load to finish.
        /// </summary>
        public bool IsWaiting
        {
            get { return _isWaiting; }
            set { SetProperty(ref _isWaiting, value); }
        }
        private bool _isWaiting;

        /// <summary>
        /// The application's dispatcher, or null when no WPF application runs (tests, designer).
        /// </summary>
        protected System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return System.Windows.Application.Current == null ? null : System.Windows.Application.Current.Dispatcher; }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it; without a dispatcher it runs here.
        /// </summary>
        protected void InvokeOnUIThread(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess()) action();
            else dispatcher.Invoke(action);
        }

        /// <summary>
        /// Queues the action on the UI thread and returns at once; without a dispatcher it runs here.
        /// </summary>
        protected void BeginInvokeOnUiThread(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null) action();
            else dispatcher.BeginInvoke(action);
        }
    }
}
