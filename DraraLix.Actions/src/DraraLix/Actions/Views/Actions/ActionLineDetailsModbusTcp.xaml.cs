/*
 * Code-behind for the Modbus TCP action line editor, which the actions view hosts inside a dialog
 * through its OkButton and CancelButton. The constructor fills four combo boxes from dictionaries
 * whose keys are localized display texts and whose integer values become each box's SelectedValue.
 * Picking a register type then shows or hides the value and bit controls that fit that type.
 * Closing is handled by the host, which subscribes to both exposed buttons.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Collections.Generic;
using App.Core;
using DraraLix.Actions.Interfaces;
using DraraLix.Resources.Classes;

namespace DraraLix.Actions.Views.Actions
{
    public partial class ActionLineDetailsModbusTcp: UserControl, IActionLineDetails
    {   
        #region CONSTRUCTORS

        public ActionLineDetailsModbusTcp(IActionsViewModel vm)
        {
            // Must come before InitializeComponent so the XAML bindings use the current culture
            // for formatting.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            InitializeComponent();
            DataContext = vm;


            // The keys are resource texts, so if two register types had matching translations the
            // dictionary initializer would throw ArgumentException and abort the constructor. The
            // values are the codes tested in cmbRegisterType_SelectionChanged, so changing one
            // here needs the same change there.
            Dictionary<string, int> dicModbusRegisterTypes = new Dictionary<string, int>
            {
                { RsxService.Resources.Actions_Actions_Modbus_RegisterTypes.Bit,         0 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterTypes.Word,        4 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterTypes.InputBit,    14 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterTypes.InputWord,   24 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterTypes.Register,    34 },
            };
            // Binding a Dictionary yields KeyValuePair items. Key is shown and Value is what
            // SelectedValue returns; for example, choosing the Word entry gives SelectedValue 4.
            cmbRegisterType.ItemsSource         = dicModbusRegisterTypes;
            cmbRegisterType.DisplayMemberPath   = "Key";
            cmbRegisterType.SelectedValuePath   = "Value";

            // Register width in bits, offered only when the Word type is selected.
            Dictionary<string, int> dicModbusBits = new Dictionary<string, int>
            {
                { RsxService.Resources.Actions_Actions_Modbus_Register.Register_16,        16 },
                { RsxService.Resources.Actions_Actions_Modbus_Register.Register_32,        32 }
            };
            cmbBits.ItemsSource         = dicModbusBits;
            cmbBits.DisplayMemberPath   = "Key";
            cmbBits.SelectedValuePath   = "Value";

            // Bit index within a register, numbered 1 to 16, shown for the InputBit and Register
            // types.
            Dictionary<string, int> dicModbusBit = new Dictionary<string, int>
            {
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_1,          1 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_2,          2 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_3,          3 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_4,          4 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_5,          5 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_6,          6 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_7,          7 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_8,          8 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_9,          9 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_10,        10 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_11,        11 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_12,        12 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_13,        13 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_14,        14 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_15,        15 },
                { RsxService.Resources.Actions_Actions_Modbus_RegisterBits.Bit_16,        16 },
            };
            cmbBit.ItemsSource         = dicModbusBit;
            cmbBit.DisplayMemberPath   = "Key";
            cmbBit.SelectedValuePath   = "Value";


            // Byte order codes 0 to 3. The register type handler never touches this combo, so its
            // visibility comes from the XAML alone.
            Dictionary<string, int> dicModbusByteOrder = new Dictionary<string, int>
            {
                { RsxService.Resources.Actions_Actions_Modbus_ByteOrder.ByteOrder_LO_HI,    0 },
                { RsxService.Resources.Actions_Actions_Modbus_ByteOrder.ByteOrder_HI_LO,    1 },
                { RsxService.Resources.Actions_Actions_Modbus_ByteOrder.ByteOrder_LOLO_HIHI,2 },
                { RsxService.Resources.Actions_Actions_Modbus_ByteOrder.ByteOrder_HIHI_LOLO,3 },
            };
            cmbByteOrder.ItemsSource = dicModbusByteOrder;
            cmbByteOrder.DisplayMemberPath   = "Key";
            cmbByteOrder.SelectedValuePath   = "Value";

            // Called with null arguments, the handler's guard returns at once, so the controls
            // keep the visibility set in the XAML until the user picks a type.
            cmbRegisterType_SelectionChanged(null, null);
        }
        #endregion


        #region INTERFACE

        /// <summary>
        /// Exposed through IActionLineDetails so the hosting view can attach its own click handler
        /// and tell the buttons apart by name.
        /// </summary>
        public Button OkButton
        {
            get
            {
                try
                {
                    return btnOk;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.Process(ex, this);
                    throw;
                }

            }
        }

        /// <summary>
        /// The host hooks this to the same handler as OkButton, and any name other than btnOk makes
        /// that handler treat the close as a cancel.
        /// </summary>
        public Button CancelButton
        {
            get
            {
                try
                {
                    return btnCancel;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.Process(ex, this);
                    throw;
                }

            }
        }

        #endregion



        #region ACTION HANDLERS

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        /// <summary>
        /// Shows the controls that fit the chosen register type. Bit shows only the checkbox; Word
        /// shows the width combo and the text value; InputBit and Register show the bit index combo
        /// and the checkbox; InputWord shows only the text value. Codes outside these five leave
        /// every visibility as it was.
        /// </summary>
        private void cmbRegisterType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Declared outside the try so the catch can log which entry was being handled; it
            // stays default when the guard returns early.
            KeyValuePair<string, int> item = default(KeyValuePair<string, int>);
            try
            {
                // Covers the call from the constructor and a selection that only removes an item,
                // where AddedItems is empty.
                if ((e == null) || (e.AddedItems == null) || (e.AddedItems.Count == 0))
                    return;

                // The cast holds because ItemsSource is a Dictionary<string, int>. Binding a
                // different collection would throw InvalidCastException here, which is logged and
                // rethrown.
                item = (KeyValuePair<string, int>)(e.AddedItems)[0];

                if (item.Value == 0)
                {
                    // Hidden, not Collapsed, keeps each control's layout slot, so the form does
                    // not shift when the type changes.
                    lblBits.Visibility = System.Windows.Visibility.Hidden;
                    cmbBits.Visibility = System.Windows.Visibility.Hidden;
                    txtValue.Visibility = System.Windows.Visibility.Hidden;

                    lblBit.Visibility = System.Windows.Visibility.Hidden;
                    cmbBit.Visibility = System.Windows.Visibility.Hidden;
                    chkValue.Visibility = System.Windows.Visibility.Visible;
                }
                else if (item.Value == 4)
                {
                    // Word: the value is typed as text, with the register width taken from
                    // cmbBits.
                    lblBits.Visibility = System.Windows.Visibility.Visible;
                    cmbBits.Visibility = System.Windows.Visibility.Visible;
                    txtValue.Visibility = System.Windows.Visibility.Visible;

                    lblBit.Visibility = System.Windows.Visibility.Hidden;
                    cmbBit.Visibility = System.Windows.Visibility.Hidden;
                    chkValue.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (item.Value == 14)
                {
                    lblBits.Visibility = System.Windows.Visibility.Hidden;
                    cmbBits.Visibility = System.Windows.Visibility.Hidden;
                    txtValue.Visibility = System.Windows.Visibility.Hidden;

                    // InputBit: a single bit chosen by index and set through the checkbox.
                    lblBit.Visibility = System.Windows.Visibility.Visible;
                    cmbBit.Visibility = System.Windows.Visibility.Visible;
                    chkValue.Visibility = System.Windows.Visibility.Visible;

                }
                else  if (item.Value == 24)
                {
                    lblBits.Visibility = System.Windows.Visibility.Hidden;
                    cmbBits.Visibility = System.Windows.Visibility.Hidden;
                    // InputWord: only the text value, since neither width nor bit index applies.
                    txtValue.Visibility = System.Windows.Visibility.Visible;

                    lblBit.Visibility = System.Windows.Visibility.Hidden;
                    cmbBit.Visibility = System.Windows.Visibility.Hidden;
                    chkValue.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (item.Value == 34)
                {
                    lblBits.Visibility = System.Windows.Visibility.Hidden;
                    cmbBits.Visibility = System.Windows.Visibility.Hidden;
                    txtValue.Visibility = System.Windows.Visibility.Hidden;

                    // Register uses the same controls as InputBit.
                    lblBit.Visibility = System.Windows.Visibility.Visible;
                    cmbBit.Visibility = System.Windows.Visibility.Visible;
                    chkValue.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (System.Exception ex)
            {
                // The item is passed so the log shows which entry failed.
                ExceptionLogger.Process(ex, this, sender, e, item);
                throw;
            }
        }
        #endregion

    }
}
