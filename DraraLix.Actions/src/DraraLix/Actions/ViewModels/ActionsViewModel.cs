/*
 * Backs the screen for editing actions and their lines (Email, Modbus TCP, Modbus RTU and
 * Smartcontrol) through one long-lived Entity Framework context whose Local action list is bound
 * to the grid. Selecting an action or line swaps a PropertyChanged subscription, so later edits
 * set a dirty flag that enables Apply. Adding, editing and deleting go through Prism events: a
 * dialog or confirmation message is published with a callback, and only that callback changes the
 * context. Save, Ok and leaving the view commit through SaveChanges; Cancel rebuilds the context
 * to drop pending edits; Execute queues a command row through a separate context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Actions.Interfaces;
using DraraLix.Actions.Views.Actions;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Helpers;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Licensing;
using DraraLix.Resources;
using DraraLix.Resources.Extensions;
using Action = DraraLix.DataLayer.DataClasses.Action;

namespace DraraLix.Actions.ViewModels
{
    /// <summary>
    /// Both flags below are reset only after SaveChanges succeeds, so a failed save leaves Apply
    /// enabled.
    /// </summary>
    public class ActionsViewModel : ValidatingViewModel, IActionsViewModel, INavigationAware
    {
        private IDraraLixDbContext _dbContext;
        private ObservableCollection<Action> _actions;
        private Action _action;
        private ActionLine _actionLine;
        private List<SerialPort> _serialPorts;
        /// <summary>
        /// Set by any tracked edit, add or delete; it is the only input to ApplyCommand's
        /// CanExecute and the trigger for saving on navigation away.
        /// </summary>
        private bool _dataIsDirty;
        /// <summary>
        /// Set only when whole actions are added or deleted; it decides whether Save publishes
        /// ActionsChangedEvent.
        /// </summary>
        private bool _actionsIsDirty;
        /// <summary>
        /// The per-type line lists are kept as single instances and refilled on each read, so a
        /// grid bound to one keeps the same collection object.
        /// </summary>
        private ObservableCollection<ActionLine> _emailLines = new ObservableCollection<ActionLine>();
        private ObservableCollection<ActionLine> _modbusTcpLines = new ObservableCollection<ActionLine>();
        private ObservableCollection<ActionLine> _modbusRtuLines = new ObservableCollection<ActionLine>();

        public ActionsViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            _dbContext = new DraraLixDbContext();

            var license = _uc.Resolve<ProductLicense>() as ProductLicense;

            LoadData();

            if (this.DesignMode())
                return;

            // Commands whose CanExecute reads Action or ActionLine are re-queried from those
            // properties' setters; without that the buttons would keep the state of the previous
            // selection.
            SelectedActionLineChangedCommand = new DelegateCommand<SelectedRowsCollection>(SelectedActionLineChanged);

            OkCommand = new DelegateCommand(Ok);
            ApplyCommand = new DelegateCommand(Save, () => _dataIsDirty);
            CancelCommand = new DelegateCommand(Cancel);

            // Adding actions and adding or editing lines are gated on license feature 21; deleting
            // stays available without it.
            AddCommand = new DelegateCommand(Add,
                () => license.License.IsFeaturePresentEx(21));
            DeleteCommand = new DelegateCommand(Delete,
                () => Action != null);

            AddLineCommand = new DelegateCommand<string>(AddLine,
                _ => license.License.IsFeaturePresentEx(21) && Action != null);
            EditLineCommand = new DelegateCommand(EditLine,
                () => license.License.IsFeaturePresentEx(21) && ActionLine != null);
            DeleteLineCommand = new DelegateCommand(DeleteLine,
                () => ActionLine != null);

            ExecuteCommand = new DelegateCommand(Execute,
                () => Action != null);
        }

        public ObservableCollection<Action> Actions
        {
            get { return _actions; }
            set { SetProperty(ref _actions, value); }
        }

        public Action Action
        {
            get { return _action; }
            set
            {
                // Unhook the outgoing action before the swap so its later changes no longer mark
                // this screen dirty.
                if (_action != null)
                    _action.PropertyChanged -= ActionOnPropertyChanged;

                if (SetProperty(ref _action, value))
                {
                    // The line lists are computed from the current action, so they are re-raised
                    // to make the grids re-read them.
                    OnPropertyChanged(() => EmailLines);
                    OnPropertyChanged(() => ModbusTcpLines);
                    OnPropertyChanged(() => ModbusRtuLines);
                    OnPropertyChanged(() => SmartcontrolLines);

                    AddCommand.RaiseCanExecuteChanged();
                    AddLineCommand.RaiseCanExecuteChanged();
                    DeleteCommand.RaiseCanExecuteChanged();

                    if (_action != null)
                        _action.PropertyChanged += ActionOnPropertyChanged;
                }
            }
        }

        public ActionLine ActionLine
        {
            get { return _actionLine; }
            set
            {
                // Same subscription swap as for Action: only the selected line's edits are
                // watched.
                if (_actionLine != null)
                    _actionLine.PropertyChanged -= ActionLineOnPropertyChanged;

                if (SetProperty(ref _actionLine, value))
                {
                    EditLineCommand.RaiseCanExecuteChanged();
                    DeleteLineCommand.RaiseCanExecuteChanged();

                    if (_actionLine != null)
                        _actionLine.PropertyChanged += ActionLineOnPropertyChanged;
                }
            }
        }

        public ObservableCollection<ActionLine> ModbusTcpLines
        {
            get
            {
                // Reading this property has a side effect: the shared collection is cleared and
                // refilled from the current action's lines of this type, and stays empty when no
                // action is selected.
                _modbusTcpLines.Clear();
                if (Action != null)
                    _modbusTcpLines.AddRange(Action.ActionLines.Where(a => a.Type == ActionTypes.ModbusTcp));
                return _modbusTcpLines;
            }
        }

        public ObservableCollection<ActionLine> ModbusRtuLines
        {
            get
            {
                _modbusRtuLines.Clear();
                if (Action != null)
                    _modbusRtuLines.AddRange(Action.ActionLines.Where(a => a.Type == ActionTypes.ModbusRtu));
                return _modbusRtuLines;
            }
        }

        public ObservableCollection<ActionLine> EmailLines
        {
            get
            {
                _emailLines.Clear();
                if (Action != null)
                    _emailLines.AddRange(Action.ActionLines.Where(a => a.Type == ActionTypes.Email));
                return _emailLines;
            }
        }

        public ObservableCollection<ActionLine> SmartcontrolLines
        {
            // Unlike the other line lists, this one returns a new collection on each read, and
            // null rather than empty when no action is selected.
            get { return Action == null ? null : new ObservableCollection<ActionLine>(Action.ActionLines.Where(a => a.Type == ActionTypes.Smartcontrol)); }
        }

        public List<SerialPort> SerialPorts
        {
            get { return _serialPorts; }
            private set { SetProperty(ref _serialPorts, value); }
        }

        public IEnumerable<ByteOrder> ByteOrderValues
        {
            // Lists every ByteOrder member in declaration order for a selection control.
            get { return typeof (ByteOrder).GetEnumValues().Cast<ByteOrder>(); }
        }

        public DelegateCommand<SelectedRowsCollection> SelectedActionLineChangedCommand { get; private set; }

        public DelegateCommand OkCommand { get; private set; }
        public DelegateCommand ApplyCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand<string> AddLineCommand { get; private set; }
        public DelegateCommand EditLineCommand { get; private set; }
        public DelegateCommand DeleteLineCommand { get; private set; }
        public DelegateCommand ExecuteCommand { get; private set; }

        private void LoadData()
        {
            try
            {
                // The UI culture is applied from the container before loading so text produced
                // during the load follows it.
                var culture = _uc.Resolve<CultureInfo>();
                if (culture != null)
                {
                    if (!Thread.CurrentThread.CurrentUICulture.Equals(culture))
                        Thread.CurrentThread.CurrentUICulture = culture;
                }

                // A fresh context replaces the old one, so anything tracked but unsaved is
                // discarded; Cancel relies on this.
                _dbContext = null;
                _dbContext = new DraraLixDbContext();

                _dbContext.Actions.Load();
                // Binding the Local view means actions added to or removed from the context show
                // up in the grid, and items added to this list are tracked by the context.
                Actions = _dbContext.Actions.Local;

                if (_actions != null)
                {
                    // The first loaded action is preselected; with no actions, the selection is
                    // left as it was.
                    if (_actions.Any())
                        Action = _actions.First();
                }

                SerialPorts = null;
                // Serial ports are loaded once per load, sorted by name, as a plain list.
                SerialPorts = _dbContext.SerialPorts
                    .OrderBy(p => p.Name)
                    .ToList();

                RefreshNeeded = false;
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.CommandFailed, ex);
            }
        }

        private void SelectedActionLineChanged(SelectedRowsCollection actionLines)
        {
            try
            {
                // Only the first selected row is used; an empty or null selection clears the
                // current line.
                if (actionLines != null && actionLines.Count > 0)
                    ActionLine = (ActionLine)actionLines[0].Data;
                else
                    ActionLine = null;
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.CommandFailed, ex);
            }
        }

        private void Add()
        {
            // The new action is only selected here, not added to the context; Save adds it when it
            // reaches SaveChanges.
            var action = new Action
            {
                Name = Constants.NewAction,
                Enabled = true,
                AlwaysAccept = true,
            };
            Action = action;

            _dataIsDirty = true;
            _actionsIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        private void Delete()
        {
            // The deletion itself happens in ConfirmDeleteAction once the user answers.
            var message = new ConfirmationMessage(ConfirmDeleteAction)
            {
                Title = Strings.ConfirmationTitle,
                Message = Strings.ConfirmDeleteItem
            };

            _ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
        }

        private void AddLine(string type)
        {
            // Every new line gets the same Modbus-style defaults whatever its type; the dialog
            // edits them afterwards.
            var actionLine = new ActionLine
            {
                Position = 0,
                ActionId = Action.Id,
                Sender = string.Empty,
                Port = 502,
                Slave = 1,
                RegisterType = RegisterTypes.HoldingRegister,
                Register = 0,
                RegisterCount = 16,
                Code = 1,
                Deviation = 0,
                WriteChanges = true,
            };

            // The line is selected before its type is set, so later edits to it are already
            // watched.
            ActionLine = actionLine;

            // An unrecognised type string leaves Type at its default value.
            switch (type)
            {
                case "Email":
                    ActionLine.Type = ActionTypes.Email;
                    break;
                case "ModbusTcp":
                    ActionLine.Type = ActionTypes.ModbusTcp;
                    break;
                case "ModbusRtu":
                    ActionLine.Type = ActionTypes.ModbusRtu;
                    break;
                case "Smartcontrol":
                    ActionLine.Type = ActionTypes.Smartcontrol;
                    // Smartcontrol lines start on a different port than the 502 set above.
                    ActionLine.Port = 2380;
                    break;
            }

            // The line is not attached to the action yet; AddLine_Callback does that only if the
            // dialog is accepted.
            var message = new ShowActionLineDetailsMessage(AddLine_Callback)
            {
                ActionType = ActionLine.Type,
                ActionLine = ActionLine
            };

            _ag.GetEvent<ShowActionLineDetailsEvent>().Publish(message);
        }

        private void AddLine_Callback(bool result)
        {
            if (result)
            {
                // Changes were accepted
                Action.ActionLines.Add(ActionLine);

                _dataIsDirty = true;
                ApplyCommand.RaiseCanExecuteChanged();

                switch (ActionLine.Type)
                {
                    case ActionTypes.ModbusTcp:
                        OnPropertyChanged(() => ModbusTcpLines);
                        break;
                    case ActionTypes.ModbusRtu:
                        OnPropertyChanged(() => ModbusRtuLines);
                        break;
                    case ActionTypes.Email:
                        OnPropertyChanged(() => EmailLines);
                        break;
                    case ActionTypes.Smartcontrol:
                        OnPropertyChanged(() => SmartcontrolLines);
                        break;
                }
            }
            else
            {
                // Changes were rejected
                ActionLine = null;
            }
        }

        private void EditLine()
        {
            // Guards against a call made while CanExecute is stale.
            if (ActionLine == null)
                return;

            // The dialog edits the tracked entity in place, so accepted changes are already in the
            // context when the callback runs.
            var message = new ShowActionLineDetailsMessage(EditLine_Callback)
            {
                ActionType = ActionLine.Type,
                ActionLine = ActionLine
            };

            _ag.GetEvent<ShowActionLineDetailsEvent>().Publish(message);
        }

        private void EditLine_Callback(bool result)
        {
            if (result)
            {
                // Changes were accepted
                _dataIsDirty = true;
                // Rejecting reloads the line's values from the database, overwriting the edits the
                // dialog made in place.
                ApplyCommand.RaiseCanExecuteChanged();
            }
            else
            {
                // Changes were rejected
                ((System.Data.Entity.Infrastructure.IObjectContextAdapter)_dbContext).ObjectContext.Refresh(RefreshMode.StoreWins, ActionLine);
            }
        }

        private void DeleteLine()
        {
            // The removal happens in ConfirmDeleteLine once the user answers.
            var message = new ConfirmationMessage(ConfirmDeleteLine)
            {
                Title = Strings.ConfirmationTitle,
                Message = Strings.ConfirmDeleteItem
            };

            _ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
        }

        private void Ok()
        {
            try
            {
                // Save reports its own failures, so navigation to the home view follows whether or
                // not the save worked.
                Save();

                _rg.RequestNavigate(StringConst.MAINREGION, StringConst.SHELLHOMEVIEW);
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.CommandFailed, ex);
            }
        }

        private void Save()
        {
            try
            {
                if (Action != null)
                {
                    // When HasChanges reports true, the action is disabled and put into the Local
                    // list so SaveChanges inserts it.
                    if (Action.HasChanges())
                    {
                        Action.Enabled = false;
                        Actions.Add(Action);
                    }
                }

                _dbContext.SaveChanges();

                _dataIsDirty = false;
                ApplyCommand.RaiseCanExecuteChanged();

                // Subscribers learn about added or deleted actions only after they are in the
                // database; the payload is the current selection, which is null right after a
                // delete.
                if (_actionsIsDirty)
                {
                    _actionsIsDirty = false;
                    _ag.GetEvent<ActionsChangedEvent>().Publish(Action);
                }
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.CommandFailed, ex);
            }
        }

        private void Cancel()
        {
            try
            {
                // Clearing the selection first unhooks the change handlers before LoadData
                // replaces the context and the tracked entities.
                _dataIsDirty = false;

                Action = null;
                ActionLine = null;

                LoadData();

                _rg.RequestNavigate(StringConst.MAINREGION, StringConst.SHELLHOMEVIEW);
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.CommandFailed, ex);
            }
        }

        private void Execute()
        {
            try
            {
                if (Action == null)
                    return;

                // A separate, short-lived context writes only the command row, so unsaved edits
                // held by the screen's context are not committed with it.
                using (var dbCtx = new DraraLixDbContext())
                {
                    var commands = dbCtx.Commands;

                    var command = new Command
                    {
                        Type = CommandTypes.Execute,
                        Source = Constants.PutGet,
                        ActionId = Action.Id,
                    };

                    var result = commands.Add(command);

                    dbCtx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.CommandFailed, ex);
            }
        }

        #region Accessors for testability

        bool IActionsViewModel.HasErrors
        {
            // These explicit members expose base-class state through the interface so tests can
            // read and set it.
            get { return HasErrors; }
        }

        string IActionsViewModel.ErrorMessage
        {
            get { return ErrorMessage; }
        }

        bool IActionsViewModel.IsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        bool IActionsViewModel.RefreshNeeded
        {
            get { return RefreshNeeded; }
            set { RefreshNeeded = value; }
        }

        #endregion Accessors for testability

        #region Some event handling

        private void ActionOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to the two named properties are ignored, so they never mark the screen
            // dirty; any other property change on the selected action does.
            if (Action == null || e.PropertyName == Strings.AreFieldsValidForSendingMail || e.PropertyName == Strings.AreFieldsChangable)
                return;

            if (e.PropertyName == Strings.AreFieldsChangable)
                OnPropertyChanged(() => Actions);

            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        private void ActionLineOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same filter as for actions: the two named properties are ignored and everything else
            // enables Apply.
            if (ActionLine == null || e.PropertyName == Strings.AreFieldsValidForSendingMail || e.PropertyName == Strings.AreFieldsChangable)
                return;

            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        #endregion Some event handling

        #region INavigationAware implementation

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Nothing to do here
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance and its unsaved state on each navigation
            // to the screen.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Leaving the screen with pending edits saves them implicitly.
            if (_dataIsDirty)
                Save();
        }

        #endregion INavigationAware implementation

        #region Callback for messages fromm GUI layer

        private void ConfirmDeleteAction(DialogResult result)
        {
            if (result == DialogResult.Yes)
            {
                // The removal also takes the action out of the Local-bound Actions list; the
                // database row is deleted on the next save. A new action that was never saved is
                // in neither, so it is only dropped from the selection.
                if (!Action.HasChanges())
                    _dbContext.Actions.Remove(Action);

                // Both flags are set so the next save also publishes ActionsChangedEvent.
                _dataIsDirty = true;
                _actionsIsDirty = true;
                ApplyCommand.RaiseCanExecuteChanged();

                OnPropertyChanged(() => Actions);

                // Clearing the selection also unhooks the handler and refreshes the line lists and
                // command states.
                Action = null;
            }
        }

        private void ConfirmDeleteLine(DialogResult result)
        {
            if (result == DialogResult.Yes)
            {
                // The line is marked for deletion in the context; the database row goes on the
                // next save.
                _dbContext.ActionLines.Remove(ActionLine);

                // ActionLine is still read here, so clearing it must wait until after the matching
                // list has been re-raised.
                switch (ActionLine.Type)
                {
                    case ActionTypes.Email:
                        OnPropertyChanged(() => EmailLines);
                        break;
                    case ActionTypes.ModbusTcp:
                        OnPropertyChanged(() => ModbusTcpLines);
                        break;
                    case ActionTypes.ModbusRtu:
                        OnPropertyChanged(() => ModbusRtuLines);
                        break;
                    case ActionTypes.Smartcontrol:
                        OnPropertyChanged(() => SmartcontrolLines);
                        break;
                }

                ActionLine = null;

                _dataIsDirty = true;
                ApplyCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Callback for messages fromm GUI layer

        /// <summary>
        /// The name the actions screen is registered and navigated to under.
        /// </summary>
        public const string Progid = "ActionSection";

        private IActionLineDetails _actionLineDetailsEmail;
        private IActionLineDetails _actionLineDetailsModbusRtu;
        private IActionLineDetails _actionLineDetailsModbusTcp;

        /// <summary>
        /// The line editors the actions screen shows in its dialog, made once and bound to this
        /// view model.
        /// </summary>
        public IActionLineDetails ActionLineDetailsEmail
        {
            // Each editor is created on first read, bound to this view model, and reused
            // afterwards.
            get { return _actionLineDetailsEmail ?? (_actionLineDetailsEmail = new ActionLineDetailsEmail(this)); }
        }

        public IActionLineDetails ActionLineDetailsModbusRtu
        {
            // Lazily created once on first read, like the Email editor.
            get { return _actionLineDetailsModbusRtu ?? (_actionLineDetailsModbusRtu = new ActionLineDetailsModbusRtu(this)); }
        }

        public IActionLineDetails ActionLineDetailsModbusTcp
        {
            // Lazily created once on first read, like the other editors.
            get { return _actionLineDetailsModbusTcp ?? (_actionLineDetailsModbusTcp = new ActionLineDetailsModbusTcp(this)); }
        }

        /// <summary>
        /// The actions a Smartcontrol line can start, by name.
        /// </summary>
        public List<KeyValuePair<string, int>> SmartcontrolActionsList
        {
            // Built anew from the Actions list on each read as name and Id pairs; null when no
            // actions are loaded.
            get { return Actions == null ? null : Actions.Select(a => new KeyValuePair<string, int>(a.Name, a.Id)).ToList(); }
        }

    }
}
