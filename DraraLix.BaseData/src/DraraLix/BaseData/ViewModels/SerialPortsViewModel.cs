/*
 * Lets the user edit the stored serial port definitions. LoadData fills SerialPorts from a new
 * database context, and a grid selection sets SerialPort, whose PropertyChanged handler marks
 * unsaved edits in _serialPortChanged. That flag enables ApplyCommand. SaveChanges drops rows
 * still carrying the placeholder new-port name, writes to the database and publishes
 * SerialPortsChangedEvent. Ok saves and then goes to the start view, while Cancel reloads, which
 * abandons pending edits, and goes there too. Failures are sent through MessageSender on the event
 * aggregator instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using DraraLix.BaseData.Interfaces;
using DraraLix.Common.Constants;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Controls;
using DraraLix.Common.Events;
using DraraLix.Common.Interfaces;
using DraraLix.Common.Messages;
using DraraLix.Common.Helpers;
using DraraLix.Common.Utils;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using Microsoft.Practices.Unity;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;
using SerialPort = DraraLix.DataLayer.DataClasses.SerialPort;

namespace DraraLix.BaseData.ViewModels
{
    public class SerialPortsViewModel : ValidatingViewModel, ISerialPortsViewModel
    {
        #region Field
        /// <summary>
        /// Replaced on every LoadData, so entities loaded earlier stay attached to the old context.
        /// </summary>
        private IDraraLixDbContext _dbContext;
        private ObservableCollection<SerialPort> _serialPorts;
        #endregion

        #region Constructor

        public SerialPortsViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // Runs before the commands are created, and also in design mode.
            LoadData();
            // In the designer the commands are left null.
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                SelectedSerialPortChanged = new DelegateCommand<object>(RowSelectionChanged);
                OkCommand = new DelegateCommand(Ok);
                // Apply is enabled only while _serialPortChanged is true, so the code that changes
                // the flag calls ApplyCommand.RaiseCanExecuteChanged to keep the button in step.
                ApplyCommand = new DelegateCommand(Save, () => _serialPortChanged);
                CancelCommand = new DelegateCommand(Cancel);
                AddCommand = new DelegateCommand(Add);
                // Needs a selected port; the SerialPort setter re-evaluates this when the
                // selection changes.
                DeleteCommand = new DelegateCommand(Delete, () => SerialPort != null);
            }
        }

        #endregion

        #region Properties
        public ObservableCollection<SerialPort> SerialPorts
        {
            get { return _serialPorts; }
            set { SetProperty(ref _serialPorts, value, "SerialPorts"); }
        }

        private SerialPort _serialPort;

        public SerialPort SerialPort
        {
            get { return _serialPort; }
            set
            {
                // Unhook the old port first, so edits to a port that is no longer selected do not
                // mark the view model dirty.
                if (_serialPort != null)
                {
                    _serialPort.PropertyChanged -= _serialPort_PropertyChanged;
                }
                // SetProperty returns true only when the reference actually changes.
                if(SetProperty(ref _serialPort, value, "SerialPort"))
                {
                    DeleteCommand.RaiseCanExecuteChanged();
                }
                // Hook the new selection so its edits set _serialPortChanged.
                if (_serialPort != null)
                {
                    _serialPort.PropertyChanged += _serialPort_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Dirty flag for unsaved additions, deletions or edits.
        /// </summary>
        private bool _serialPortChanged;

        public DelegateCommand<object> SelectedSerialPortChanged { get; private set; }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand ApplyCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        public DelegateCommand AddCommand { get; private set; }

        public DelegateCommand DeleteCommand { get; private set; }
        #endregion

        #region Methods
        private void LoadData()
        {
            InvokeOnUIThread(() =>
                {
                    try
                    {
                        _dbContext = null;

                        // A new context discards any tracked but unsaved changes.
                        _dbContext = DraraLixDbContextFactory.Create();

                        // For databases other than SqlCe, the source categories lookup for the
                        // resolved culture's IETF tag is built only if it does not exist yet.
                        if (DraraLixDbContext.DatabaseType != DatabaseType.SqlCe)
                        {
                            var cultureInfo = _uc.Resolve<CultureInfo>();
                            if (cultureInfo != null)
                            {
                                if (!TransferManager.SourceCategoriesLookupExists(cultureInfo.IetfLanguageTag))
                                {
                                    TransferManager.BuildSourceCategoriesLookup(cultureInfo.IetfLanguageTag);
                                }
                            }
                        }
                        // Assigning null first raises a change notification even if the query
                        // returns the same collection instance.
                        SerialPorts = null;
                        SerialPorts = _dbContext.SerialPorts.GetAllSerialPortsOrdered();
                        // Cleared only after a successful load; if loading throws, it keeps its
                        // old value.
                        RefreshNeeded = false;
                    }
                    catch (Exception ex)
                    {
                        MessageSender.SendException(_ag, Strings.ErrorDuringLoading, ex);
                    }
                });
        }

        private void RowSelectionChanged(object port)
        {
            try
            {
                // A null or non-SerialPort selection is ignored and leaves the current selection
                // unchanged.
                if (port as SerialPort != null)
                {
                    SerialPort = (SerialPort)port;
                }
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.ViewModelRowSelectionChangedErrorMesasge, ex);
            }
        }

        private void Ok()
        {
            try
            {
                // Clearing the selection and navigating happen only on success. SaveChanges also
                // returns true when there was nothing to save.
                if (SaveChanges())
                {
                    SerialPort = null;
                    _rg.RequestNavigate(RegionNames.MainRegion, ViewNames.StartView);
                }
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.ViewModelOkErrorMesasge, ex);
            }
        }

        private void Save()
        {
            SaveChanges();
        }
        
        private bool SaveChanges()
        {
            bool result = false;
            try
            {
                // When no changes are detected, every step below is skipped and the method still
                // returns true.
                result = _dbContext.DetectChangesAndSetAuditFields();
                if (result)
                {
                    // Unhooked while saving, so property changes raised during removal and
                    // SaveChanges do not set the dirty flag again.
                    if (_serialPort != null)
                    {
                        _serialPort.PropertyChanged -= _serialPort_PropertyChanged;
                    }

                    // Rows still named with the placeholder were never filled in, so they are
                    // removed from the grid and the context. ToList copies them so that removing
                    // from SerialPorts does not disturb the enumeration.
                    var unnamed = SerialPorts.Where(s => s.Name == Strings.NewSerialPortName).ToList();
                    if (unnamed.Any())
                    {
                        foreach (var serialPort in unnamed)
                        {
                            SerialPorts.Remove(serialPort);
                            _dbContext.SerialPorts.Remove(serialPort);
                        }

                        // Refreshes bindings after the removals.
                        OnPropertyChanged(()=>SerialPorts);
                    }
                    _dbContext.SaveChanges();

                    if (_serialPort != null)
                    {
                        _serialPort.PropertyChanged += _serialPort_PropertyChanged;
                    }

                    // Other modules are notified only when something was marked changed; the flag
                    // is reset afterwards.
                    if (_serialPortChanged)
                    {
                        _ag.GetEvent<SerialPortsChangedEvent>().Publish(null);
                        _serialPortChanged = false;
                    }
                    ApplyCommand.RaiseCanExecuteChanged();
                }
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.ViewModelSaveErrorMesasge, ex);
                // Returning false keeps Ok from navigating away after a failed save.
                return false;
            }

            return true;
        }

        private void Add()
        {
            // Pending edits are saved first. Save's outcome is ignored, so the add goes ahead even
            // if that save failed.
            if (_dbContext.DetectChangesAndSetAuditFields())
            {
                Save();
            }

            // Defaults are 19200 baud, 8 data bits, no parity and two stop bits. The placeholder
            // name means an untouched new row is deleted on the next save.
            var newSerialPort = new SerialPort();
            newSerialPort.Id = Guid.NewGuid();
            newSerialPort.Name = Strings.NewSerialPortName;
            newSerialPort.BaudRate = 19200;
            newSerialPort.Parity = Parity.None;
            newSerialPort.DataBits = 8;
            newSerialPort.StopBits = StopBits.Two;
            SerialPorts.Add(newSerialPort);
            _dbContext.SerialPorts.Add(newSerialPort);
            // Selecting the new row hooks its PropertyChanged, but only after the defaults were
            // set, so the flag is set explicitly below.
            SerialPort = newSerialPort;
            _serialPortChanged = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        private void Cancel()
        {
            try
            {
                // Cleared before LoadData builds a new context, which drops unsaved edits held by
                // the old one.
                _serialPortChanged = false;
                SerialPort = null;
                LoadData();
                ApplyCommand.RaiseCanExecuteChanged();
                _rg.RequestNavigate(RegionNames.MainRegion, ViewNames.StartView);
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Strings.ViewModelCancelErrorMesasge, ex);
            }
        }

        private void Delete()
        {
            // A port referenced by any source cannot be deleted; this is checked before asking for
            // confirmation.
            if (_dbContext.Sources.Any(s=>s.SerialPortId == SerialPort.Id))
            {
                MessageSender.SendNotification(_ag, Strings.UsedInSourceErrorTitle, Strings.UsedInSourceErrorMessage);
                return;
            }

            // The callback runs when the user answers; only Yes removes the row and saves at once.
            var cmi = new ConfirmationMessage(result =>
                {
                    if (result == DialogResult.Yes)
                    {
                        SerialPorts.Remove(SerialPort);
                        _dbContext.SerialPorts.Remove(SerialPort);
                        _serialPortChanged = true;
                        Save();
                        // Cleared after Save, so Save's unhook and rehook happen while the port is
                        // still selected.
                        SerialPort = null;
                    }
                })
            {
                Message = Strings.ConfirmDelete,
                Title = Strings.Question
            };
            _ag.GetEvent<ConfirmationRequestEvent>().Publish(cmi);
        }

        private void _serialPort_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Error and IsValid are validation state, not data edits, so they do not mark the view
            // model dirty.
            if (SerialPort == null || e.PropertyName == "Error" || e.PropertyName == "IsValid")
            {
                return;
            }
            _serialPortChanged = true;

            if (e.PropertyName == "Name")
            {
                // The case-insensitive match includes the edited port itself, so a count above one
                // means another port has the name. For example, renaming to "com1" while "COM1"
                // exists gives 2.
                var serialPorts = SerialPorts.Where(p => p.Name.ToUpper() == SerialPort.Name.ToUpper());
                if (serialPorts.Count() > 1)
                {
                    if (_serialPort != null)
                    {
                        // Unhooked so that blanking the name does not re-enter this handler.
                        _serialPort.PropertyChanged -= _serialPort_PropertyChanged;
                    }
                    MessageSender.SendNotification(_ag, Strings.NameUsedByOtherSerialPortErrorTitle, Strings.NameUsedByOtherSerialPortErrorMessage);
                    // The name is blanked rather than restored, and the dirty flag stays set.
                    SerialPort.Name = "";
                    if (_serialPort != null)
                    {
                        _serialPort.PropertyChanged += _serialPort_PropertyChanged;
                    }
                }
            }
            ApplyCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region ISerialPortsViewModel
        /// <summary>
        /// Explicit interface members forward to the base view model's state.
        /// </summary>
        bool ISerialPortsViewModel.IsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        bool ISerialPortsViewModel.RefreshNeeded
        {
            get { return RefreshNeeded; }
            set { RefreshNeeded = value; }
        }
        #endregion
    }
}
