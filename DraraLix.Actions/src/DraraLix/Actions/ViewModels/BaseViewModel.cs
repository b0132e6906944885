namespace DraraLix.Actions.ViewModels
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    using Common.BaseClasses;

    /// <summary>
    ///     This class <c>BaseViewModel</c>.
    /// </summary>
    public class BaseViewModel : ValidatingViewModel, Interfaces.IBaseViewModel
    {
        #region Fields

        /// <summary>
        ///     The _license.
        /// </summary>
        private readonly Licensing.ProductLicense _license;

        /// <summary>
        ///     The field load services admin command.
        /// </summary>
        private Microsoft.Practices.Prism.Commands.DelegateCommand loadServicesAdminCommand;

        /// <summary>
        ///     The field load check and repair command.
        /// </summary>
        private Microsoft.Practices.Prism.Commands.DelegateCommand loadCheckAndRepairCommand;

        /// <summary>
        ///     The field load actions command.
        /// </summary>
        private Microsoft.Practices.Prism.Commands.DelegateCommand loadActionsCommand;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="BaseViewModel" /> class.
        /// </summary>
        /// <param name="uc">
        ///     The uc.
        /// </param>
        /// <param name="ag">
        ///     The ag.
        /// </param>
        /// <param name="rg">
        ///     The rg.
        /// </param>
        public BaseViewModel(
            Microsoft.Practices.Unity.IUnityContainer uc,
            Microsoft.Practices.Prism.PubSubEvents.IEventAggregator ag,
            Microsoft.Practices.Prism.Regions.IRegionManager rg)
            : base(uc, ag, rg)
        {
            // In design mode nothing is resolved from the container, so all three commands stay
            // null for any bindings.
            if (!DesignMode)
            {
                // The license must be resolved before the commands are built, because both
                // can-execute lambdas dereference it. It is cast without a null check.
                this._license = (Licensing.ProductLicense)this._uc.Resolve(typeof(Licensing.ProductLicense), null);

                // There is no can-execute predicate, so service administration is always enabled,
                // whatever the license holds.
                this.LoadServicesAdminCommand =
                    new Microsoft.Practices.Prism.Commands.DelegateCommand(this.LoadServicesAdmin);
                // The can-execute lambda reads the license each time it is queried. Without
                // feature 20 the command is disabled, so check and repair cannot be reached
                // through it. A Prism DelegateCommand re-queries only when RaiseCanExecuteChanged
                // is called, so a license change is not seen before then.
                this.LoadCheckAndRepairCommand =
                    new Microsoft.Practices.Prism.Commands.DelegateCommand(
                        this.LoadCheckAndRepair,
                        () => this._license.License.IsFeaturePresentEx(20));
                // This follows the same rule as check and repair, but is gated by feature 21.
                this.LoadActionsCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(
                    this.LoadActions,
                    () => this._license.License.IsFeaturePresentEx(21));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the load services admin command.
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand LoadServicesAdminCommand
        {
            get { return this.loadServicesAdminCommand; }
            // The setter is private, so the constructor is the only place that assigns this
            // command.
            private set { this.loadServicesAdminCommand = value; }
        }

        /// <summary>
        ///     Gets or sets the load check and repair command.
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand LoadCheckAndRepairCommand
        {
            get { return this.loadCheckAndRepairCommand; }
            private set { this.loadCheckAndRepairCommand = value; }
        }

        /// <summary>
        ///     Gets or sets the load actions command.
        /// </summary>
        public Microsoft.Practices.Prism.Commands.DelegateCommand LoadActionsCommand
        {
            get { return this.loadActionsCommand; }
            private set { this.loadActionsCommand = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     The load actions.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "DraraLix.Actions.ViewModels.ActionsContainerViewModel",
         Justification = "Used as a PROGID string, should not be localized.")]
        [Localizable(false)]
        private void LoadActions()
        {
            // All three screens replace each other in the same region. The target is the view
            // model's Progid, which must match the name its view was registered under, and it is
            // not localized.
            this._rg.RequestNavigate("MainRegion", ActionsViewModel.Progid);
        }

        /// <summary>
        ///     The load services admin.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "DraraLix.Actions.ViewModels.ServiceAdministrationViewModel",
         Justification = "Used as a PROGID string, should not be localized.")]
        [Localizable(false)]
        private void LoadServicesAdmin()
        {
            // This navigates by Progid into the same region as the other screens.
            this._rg.RequestNavigate("MainRegion", ServiceViewModel.Progid);
        }

        /// <summary>
        ///     The load check and repair.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "DraraLix.Actions.ViewModels.CheckAndRepairViewModel",
         Justification = "Used as a PROGID string, should not be localized.")]
        [Localizable(false)]
        private void LoadCheckAndRepair()
        {
            // This is reached only when feature 20 allowed the command to execute.
            this._rg.RequestNavigate("MainRegion", RecoverViewModel.Progid);
        }

        #endregion

        /// <summary>
        ///     True while a designer shows the view model.
        /// </summary>
        private static bool DesignMode
        {
            get { return IsInDesignMode; }
        }
    }
}
