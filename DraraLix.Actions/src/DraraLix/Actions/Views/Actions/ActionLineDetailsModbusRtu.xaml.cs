/*
 * Code-behind for the Modbus RTU action line details control. The constructor applies the default
 * language culture, builds the XAML, binds the actions view model, and fills four combo boxes
 * (register type, bit width, single bit, byte order). Each combo box is filled from a dictionary
 * that maps localized labels to integers, and LocalizeWindow runs only after all four are filled.
 * Choosing a register type runs cmbRegisterType_SelectionChanged, which shows or hides the bit
 * width, value text, single bit and check box inputs to suit that type. The OK and Cancel buttons
 * are exposed as properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DraraLix.Common.Constants;
using DraraLix.Actions.Interfaces;
using DraraLix.Resources.Localization;
using DraraLix.DataLayer;

namespace DraraLix.Actions.Views.Actions
{
    /// <summary>
    /// Interaction logic for ActionLineDetailsModbusRtu.xaml
    /// </summary>
    public partial class ActionLineDetailsModbusRtu : UserControl, IActionLineDetails
    {

        public ActionLineDetailsModbusRtu(IActionsViewModel vm)
        {

            //Languages
            this.SetCulture(LanguagesManager.GetCulture(ConfigurationData.CFG.AppSettings.Settings.DefaultLanguage));

            this.InitializeComponent();

            this.DataContext = vm;


            //Lists
            var lstRegisterType = new Dictionary<string, int>
            {
               { DraraLix.Resources.Localization.Resources.Action_Register_Input_Status_16_bits, (int)ModbusMasterRegisterType.InputStatus },
               { DraraLix.Resources.Localization.Resources.Action_Register_Input_Registers_32_bis, (int)ModbusMasterRegisterType.InputRegisters },
               { DraraLix.Resources.Localization.Resources.Action_Register_Holding_Registers_16_bits, (int)ModbusMasterRegisterType.HoldingRegisters },
               { DraraLix.Resources.Localization.Resources.Action_Register_Holding_Registers_32_bits, (int)ModbusMasterRegisterType.ReadWrite32HoldRegisters },
               { DraraLix.Resources.Localization.Resources.Action_Register_Coil_Data_1_bit, (int)ModbusMasterRegisterType.Coil }
            };
            // cmbRegisterType_SelectionChanged casts the selected item back to
            // KeyValuePair<string, int>, so the items of this combo box must keep that shape.
            cmbRegisterType.AddToCombobox(lstRegisterType);
            cmbRegisterType.SetComboboxText(DraraLix.Resources.Localization.Resources.Shared_Select);
            cmbRegisterType.SetComboboxToolTip(DraraLix.Resources.Localization.Resources.Tooltips_Select_a_value);

            // Each value is the bit width itself, 16 or 32, not an enum member.
            var lstRegisterBits = new Dictionary<string, int>
            {
               { DraraLix.Resources.Localization.Resources.Action_Bits_16_bits, 16 },
               { DraraLix.Resources.Localization.Resources.Action_Bits_32_bits, 32 }
            };
            cmbBits.AddToCombobox(lstRegisterBits);
            cmbBits.SetComboboxText(DraraLix.Resources.Localization.Resources.Shared_Select);
            cmbBits.SetComboboxToolTip(DraraLix.Resources.Localization.Resources.Tooltips_Select_a_value);


            // Each value is one more than the number in its resource key: Shared_Bit_0 maps to 1
            // and Shared_Bit_15 maps to 16, so the values run from 1 to 16.
            var lstBits = new Dictionary<string, int>
            {
               { DraraLix.Resources.Localization.Resources.Shared_Bit_0, 1 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_1, 2 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_2, 3 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_3, 4 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_4, 5 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_5, 6 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_6, 7 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_7, 8 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_8, 9 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_9, 10 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_10, 11 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_11, 12 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_12, 13 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_13, 14 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_14, 15 },
               { DraraLix.Resources.Localization.Resources.Shared_Bit_15, 16 }
            };
            cmbBit.AddToCombobox(lstBits);
            cmbBit.SetComboboxText(DraraLix.Resources.Localization.Resources.Shared_Select);
            cmbBit.SetComboboxToolTip(DraraLix.Resources.Localization.Resources.Tooltips_Select_a_value);


            // The byte order values run from 0 to 3 in list order, so AB_CD maps to 0 and BA_DC
            // maps to 3.
            var lstByteOrder = new Dictionary<string, int>
            {
               { DraraLix.Resources.Localization.Resources.Byte_Order_AB_CD, 0 },
               { DraraLix.Resources.Localization.Resources.Byte_Order_BA_CD, 1 },
               { DraraLix.Resources.Localization.Resources.Byte_Order_AB_DC, 2 },
               { DraraLix.Resources.Localization.Resources.Byte_Order_BA_DC, 3 }
            };

            cmbByteOrder.AddToCombobox(lstByteOrder);
            cmbByteOrder.SetComboboxText(DraraLix.Resources.Localization.Resources.Shared_Select);
            cmbByteOrder.SetComboboxToolTip(DraraLix.Resources.Localization.Resources.Tooltips_Select_a_value);

            // Runs after all four combo boxes have been filled and given their text and tooltips.
            LanguagesManager.LocalizeWindow(this);

        }


        /// <summary>
        /// Gives a host access to btnOk; CancelButton does the same for btnCancel.
        /// </summary>
        public Button OkButton
        {
            get { return btnOk; }
        }

        public Button CancelButton
        {
            get { return btnCancel; }
        }



        private void btnSave_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Sets which inputs are visible from the chosen register type's int value. Hidden is used
        /// instead of Collapsed, so hidden inputs still take up layout space and the form does not
        /// shift.
        /// </summary>
        private void cmbRegisterType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection is cleared or removed, AddedItems is empty. The method then
            // returns and the current visibility stays as it is.
            if (e == null || e.AddedItems == null || e.AddedItems.Count == 0)
                return;


            // Throws InvalidCastException if an item of any other type reaches this combo box.
            var addedValue = (KeyValuePair<string, int>)e.AddedItems[0];

            if (addedValue.Value == (int)ModbusMasterRegisterType.InputStatus)
            {
                // For InputStatus, only chkValue is shown. The bit width, value text and single
                // bit inputs are hidden.
                lblBits.Visibility =  Visibility.Hidden;
                cmbBits.Visibility =  Visibility.Hidden;
                txtValue.Visibility = Visibility.Hidden;
                lblBit.Visibility =   Visibility.Hidden;
                cmbBit.Visibility =   Visibility.Hidden;
                chkValue.Visibility = Visibility.Visible;

            }
            else if (addedValue.Value == (int)ModbusMasterRegisterType.InputRegisters)
            {
                // For InputRegisters, the bit width selector and the value text box are shown, and
                // the single bit and check box inputs are hidden.
                lblBits.Visibility =  Visibility.Visible;
                cmbBits.Visibility =  Visibility.Visible;
                txtValue.Visibility = Visibility.Visible;
                lblBit.Visibility =   Visibility.Hidden;
                cmbBit.Visibility =   Visibility.Hidden;
                chkValue.Visibility = Visibility.Hidden;
            }
            else if (addedValue.Value == (int)ModbusMasterRegisterType.HoldingRegisters)
            {
                // For HoldingRegisters, the single bit selector and the check box are shown, the
                // same layout as for Coil.
                lblBits.Visibility =  Visibility.Hidden;
                cmbBits.Visibility =  Visibility.Hidden;
                txtValue.Visibility = Visibility.Hidden;
                lblBit.Visibility =   Visibility.Visible;
                cmbBit.Visibility =   Visibility.Visible;
                chkValue.Visibility = Visibility.Visible;
            }
            else if (addedValue.Value == (int) ModbusMasterRegisterType.ReadWrite32HoldRegisters)
            {
                // For ReadWrite32HoldRegisters, only the value text box is shown.
                lblBits.Visibility =  Visibility.Hidden;
                cmbBits.Visibility =  Visibility.Hidden;
                txtValue.Visibility = Visibility.Visible;
                lblBit.Visibility =   Visibility.Hidden;
                cmbBit.Visibility =   Visibility.Hidden;
                chkValue.Visibility = Visibility.Hidden;
            }
            else if (addedValue.Value == (int)ModbusMasterRegisterType.Coil)
            {
                // For Coil, the single bit selector and the check box are shown. Any value that
                // matches none of these branches leaves visibility unchanged.
                lblBits.Visibility =  Visibility.Hidden;
                cmbBits.Visibility =  Visibility.Hidden;
                txtValue.Visibility = Visibility.Hidden;
                lblBit.Visibility =   Visibility.Visible;
                cmbBit.Visibility =   Visibility.Visible;
                chkValue.Visibility = Visibility.Visible;
            }

        }


    }

}
