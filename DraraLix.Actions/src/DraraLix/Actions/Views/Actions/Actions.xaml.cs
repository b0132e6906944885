/*
 * Code-behind for the actions page, a Prism navigation target holding four grids of action lines:
 * email, Modbus TCP, Modbus RTU and Smartcontrol. The constructor fills the grids' combo columns
 * and subscribes to ShowActionLineDetailsEvent. Each event places a dialog holding the matching
 * line editor inside grdRoot. Either editor button runs btnOk_Click, which removes the dialog and
 * reports the outcome through the message's Callback. The message and the dialog are kept in
 * fields between those two steps, and navigation calls are forwarded to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Globalization;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.PubSubEvents;
using Infragistics.Controls.Interactions;
using Infragistics.Controls.Grids;
using App.Core;
using DraraLix.Actions.Interfaces;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Resources.Classes;


namespace DraraLix.Actions.Views.Actions
{
    public partial class Actions : UserControl, INavigationAware
    {
        #region CONSTRUCTORS

        public Actions(IEventAggregator ag, IActionsViewModel vm)
        {
            // The view model is stored and set as DataContext before InitializeComponent, so XAML
            // bindings resolve against it as soon as they are created.
            _vm = vm;
            DataContext = vm;

            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            InitializeComponent();

            // Both grids share one dictionary instance as the source of their AddressType choices.
            // Its Value, such as 4 for DWord, is what the cell stores, and its Key is what the
            // cell shows.
            var colComboModbusTcpAddressType = (ComboBoxColumn)xgModbusTcpLines.Columns["AddressType"];
            var colComboModbusRtuAddressType = (ComboBoxColumn)xgModbusRtuLines.Columns["AddressType"];
            Dictionary<string, int> dicAddressType = new Dictionary<string, int>
            {
                { RsxService.Resources.Actions_Actions_Modbus_AddressTypes.Bit,         0 },
                { RsxService.Resources.Actions_Actions_Modbus_AddressTypes.DWord,       4 },
                { RsxService.Resources.Actions_Actions_Modbus_AddressTypes.InputBit,    14 }
            };

            colComboModbusTcpAddressType.ItemsSource        = dicAddressType;
            colComboModbusRtuAddressType.ItemsSource        = dicAddressType;
            colComboModbusTcpAddressType.DisplayMemberPath  = "Key";
            colComboModbusTcpAddressType.SelectedValuePath  = "Value";
            colComboModbusRtuAddressType.DisplayMemberPath  = "Key";
            colComboModbusRtuAddressType.SelectedValuePath  = "Value";

            // This variable refers to the Action column of the Modbus RTU grid, which lists the
            // view model's SmartcontrolActionsList with the same Key/Value mapping.
            var colCbMTActionsSmartcontrol = (ComboBoxColumn)xgModbusRtuLines.Columns["Action"];
            colCbMTActionsSmartcontrol.ItemsSource          = vm.SmartcontrolActionsList;
            colCbMTActionsSmartcontrol.DisplayMemberPath    = "Key";
            colCbMTActionsSmartcontrol.SelectedValuePath    = "Value";

            ag.GetEvent<ShowActionLineDetailsEvent>().Subscribe(ShowActionLineDetails);
        }
        #endregion


        #region PRIVATE METHODS

        /// <summary>
        /// Builds a dialog with hidden minimize and maximize buttons, puts the editor for the
        /// message's action type in it, and shows it by adding it to grdRoot. The dialog therefore
        /// lives inside this page rather than as a separate top-level window.
        /// </summary>
        private void ShowActionLineDetails(ShowActionLineDetailsMessage message)
        {
            // Kept outside the try so a failure log can include the editor that was chosen.
            IActionLineDetails actionDetails = null;

            try
            {
                #region Create actionLineDetails window

                var dialogWindow = new DraraLixDialogWindow()
                {
                    MinimizeButtonVisibility = Visibility.Hidden,
                    MaximizeButtonVisibility = Visibility.Hidden,
                    StartupPosition = StartupPosition.Manual,
                    CloseRequested = true
                };
                // The style is looked up by key as a dynamic resource reference, so it follows the
                // application's resource dictionaries.
                dialogWindow.SetResourceReference(StyleProperty, "DraraLixDialogWindow");

                #endregion


                #region Assign correct actionLine-control to the created window

                // Smartcontrol leaves actionDetails null, so nothing is shown. Any type not listed
                // throws NotSupportedException, which the catch logs and rethrows.
                switch (message.ActionType)
                {
                    case DataLayer.DataClasses.ActionTypes.Email:
                        actionDetails = _vm.ActionLineDetailsEmail;
                        break;
                    case DataLayer.DataClasses.ActionTypes.ModbusRtu:
                        actionDetails = _vm.ActionLineDetailsModbusRtu;
                        break;
                    case DataLayer.DataClasses.ActionTypes.ModbusTcp:
                        actionDetails = _vm.ActionLineDetailsModbusTcp;
                        break;
                    case DataLayer.DataClasses.ActionTypes.Smartcontrol:
                        break;
                    default:
                        throw new System.NotSupportedException();
                }


                // Returning here drops the new dialog and leaves the fields from any earlier
                // request untouched.
                if (actionDetails == null)
                {
                    return;
                }

                // Both are stored only once an editor exists, because btnOk_Click needs the
                // message for its callback and the dialog to remove it.
                _actionLineDetailsMessage = message;
                _actionLineDetails = dialogWindow;


                // OK and Cancel share one handler, which tells them apart by the clicked button's
                // Name.
                actionDetails.OkButton.Click += btnOk_Click;
                actionDetails.CancelButton.Click += btnOk_Click;

                _actionLineDetails.Content = actionDetails;

                #endregion


                #region Show window

                _actionLineDetails.ShowUISounds = false;
                // As a later child of grdRoot, the dialog is drawn above earlier children that
                // share its cell.
                grdRoot.Children.Add(_actionLineDetails);

                #endregion
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, message, actionDetails, _actionLineDetails);
                throw;
            }

        }

        /// <summary>
        /// Handles both editor buttons. isOk is true only for a Button named btnOk, so the cancel
        /// button or any other sender counts as a rejection.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Button clickedButton = null;
            bool isOk = false;

            try
            {

                clickedButton = sender as Button;
                isOk = (clickedButton != null) && (clickedButton.Name == "btnOk");


                #region Close window

                grdRoot.Children.Remove(_actionLineDetails);
                _actionLineDetails = null;

                #endregion


                #region Refresh list

                if (_actionLineDetailsMessage != null)
                {
                    // The view model adds an accepted new line, or drops a rejected edit.
                    _actionLineDetailsMessage.Callback(isOk);
                    // The stored message is cleared only when it carries an ActionLine.
                    // RefreshChangedPropertyAndNotity receives the same isOk flag as the callback.
                    if (_actionLineDetailsMessage.ActionLine != null)
                    {
                        _actionLineDetailsMessage.ActionLine.RefreshChangedPropertyAndNotity(isOk);
                        _actionLineDetailsMessage = null;
                    }
                }

                #endregion
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e, clickedButton, isOk);
                throw;
            }

        }

        /// <summary>
        /// Shows the validation error text as the tooltip of the failing cell's control. The two
        /// handlers below clear it again when a cell is entered for editing or clicked.
        /// </summary>
        private void xwgMain_CellEditingValidationFailed(object sender, CellValidationErrorEventArgs e)
        {
            try
            {
                e.Cell.Control.ToolTip = e.ValidationError.ErrorContent.ToString();
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        private void xwgMain_CellEnteredEditMode(object sender, EditingCellEventArgs e)
        {
            try
            {
                e.Cell.Control.ToolTip = null;
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        private void xwgMain_CellClicked(object sender, CellClickedEventArgs e)
        {
            try
            {
                e.Cell.Control.ToolTip = null;
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }
        #endregion


        #region INAVIGATIONAWARE

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                _vm.OnNavigatedTo(navigationContext);
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, navigationContext);
                throw;
            }

        }

        /// <summary>
        /// The view model's answer is not used and false is returned, which makes a Prism region
        /// create a new view instead of reusing this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {

            try
            {
                _vm.IsNavigationTarget(navigationContext);
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, navigationContext);
                throw;
            }

            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            try
            {
                _vm.OnNavigatedFrom(navigationContext);
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, navigationContext);
                throw;
            }
        }

        #endregion


        #region Toolstrip-controls handlers


        /// <summary>
        /// Walks every row of the grid and clears IsSelected. The row variable sits outside the try
        /// so the log records the row being processed when a failure occurs.
        /// </summary>
        private void UnselectRows(XamGrid grid)
        {
            Row row = null;

            try
            {
                using (var enumGridSelectedRows = grid.Rows.GetEnumerator())
                {
                    while(enumGridSelectedRows.MoveNext())
                    {
                        row = enumGridSelectedRows.Current;
                        row.IsSelected = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, grid, row);
                throw;
            }
        }



        #endregion

        #region ACTION HANDLERS


        /// <summary>
        /// On a tab change, clears the active cell and selection on all four grids and then the
        /// view model's ActionLine, so no line from the previous tab stays current.
        /// </summary>
        private void tabContol_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                xgEmailLines.ActiveCell                         = null;
                xgModbusTcpLines.ActiveCell                     = null;
                xgModbusRtuLines.ActiveCell                     = null;
                xgSmartcontrolLines.ActiveCell                  = null;

                UnselectRows(xgEmailLines);
                UnselectRows(xgModbusTcpLines);
                UnselectRows(xgModbusRtuLines);
                UnselectRows(xgSmartcontrolLines);

                _vm.ActionLine                                  = null;
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }
        }

        #endregion

    }
}
