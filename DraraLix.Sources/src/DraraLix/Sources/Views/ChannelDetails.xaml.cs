/*
 * Code-behind for a channel detail view bound to the sources view model. The constructor shows the
 * panel matching the source type and sets register labels from the channel's register type.
 * Double-clicks on tags or functions and operator buttons insert text into the calculation box
 * through Common.Utils, then recheck validity and refresh the tooltip with the translated formula.
 * A test button evaluates the formula with every channel reference set to 10 and reports the
 * outcome through the event aggregator.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common;
using DraraLix.Common.Events;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Sources.Interfaces;
using Action = DraraLix.DataLayer.DataClasses.Action;
using ComboBox = System.Windows.Controls.ComboBox;
using CalculationEngine = Jace.CalculationEngine;
using DateTime = System.DateTime;
using Infragistics;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Grids;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;

namespace DraraLix.Sources.Views
{
    public partial class ChannelDetails 
    {
        /// <summary>
        /// Bound as DataContext; also supplies Source, Channel and Actions to the handlers.
        /// </summary>
        private readonly ISourcesViewModel _vm;
        /// <summary>
        /// Used only to publish the outcome of a calculation test.
        /// </summary>
        private readonly IEventAggregator _ag;


        public ChannelDetails(IEventAggregator ag, ISourcesViewModel vm)
        {
            _ag = ag;
            _vm = vm;
            // DataContext and Language are assigned before InitializeComponent, so the markup's
            // bindings see the view model and culture from the start.
            DataContext = vm;
            // WPF formats bound values as en-US unless Language is set; this switches it to the
            // current culture.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);


            InitializeComponent();

            // All three panels start hidden and the switch reveals at most one; a Smartcontrol
            // source shows none but enables the item-paths button.
            grdModbus.Visibility = Visibility.Hidden;
            grdOpc.Visibility = Visibility.Hidden;
            grdEcl.Visibility = Visibility.Hidden;

            // ReSharper disable once SwitchStatementMissingSomeCases
            btnScItemPaths.IsEnabled = false;
            // Modbus RTU sources reuse the Modbus panel. Types not listed keep all three panels hidden.
            switch (_vm.Source.Type)
            {
                case SourceType.ModbusTcp:
                    grdModbus.Visibility = Visibility.Visible;
                    break;
                case SourceType.ModbusRtu:
                    grdModbus.Visibility = Visibility.Visible;
                    break;
                case SourceType.Opc:
                    grdOpc.Visibility = Visibility.Visible;
                    break;
                case SourceType.Smartcontrol:
                    btnScItemPaths.IsEnabled = true;
                    break;
                case SourceType.Ecl:
                    grdEcl.Visibility = Visibility.Visible;
                    break;
            }

            // Labels come from the stored register type here; later changes arrive through
            // cmbRegisterType_OnSelectionChanged.
            UpdateUi(_vm.Channel.RegisterType);
        }

        private void lbChannelTags_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lbChannelTags.SelectedValue == null)
            {
                return;
            }

            // Walks up from the clicked element toward the list box, so a tag is inserted only
            // when the click lands inside a ListBoxItem; clicks on empty space or the scrollbar
            // insert nothing but still run the validity check below.
            var dependencyObject = (DependencyObject) e.OriginalSource;
            while (dependencyObject != null && dependencyObject != lbChannelTags)
            {
                if (dependencyObject.GetType() == typeof (ListBoxItem))
                {
                    Common.Utils.RestoreCursor();
                    // The tag is written as [Id:0]; a channel with Id 7 inserts [7:0], the form
                    // the test regex matches.
                    Common.Utils.AddString(string.Format("[{0}:0]",((Channel) lbChannelTags.SelectedValue).Id));
                    tbCalculation.Focus();

                    if (_vm == null)
                        break;
                    if (_vm.Channel == null)
                        break;
                    Common.Utils.CalculationPositionChange(_vm.Channel, Common.Utils.DisplayValue(tbCalculation));
                    break;
                }

                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            Common.Utils.CheckCalculationValidity(tbCalculation);
            tbCalculation.ToolTip = Common.Utils.TranslateCalculation(Common.Utils.DisplayValue(tbCalculation));

        }

        private void lbFunctions_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lbFunctions.SelectedValue == null)
            {
                return;
            }

            Common.Utils.RestoreCursor();
            // The selected item's Content text is inserted as-is, so the caption shown in the list
            // is what enters the formula.
            Common.Utils.AddString(((ContentControl) lbFunctions.SelectedValue).Content.ToString());
            tbCalculation.Focus();
            Common.Utils.CheckCalculationValidity(tbCalculation);
            tbCalculation.ToolTip = Common.Utils.TranslateCalculation(Common.Utils.DisplayValue(tbCalculation));
        }

        private void btnOperator_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            var btnText = button.Content.ToString();

            // The two comparison operators are inserted in entity-escaped form, so the calculation
            // text holds &lt;= or &gt;= instead of the raw symbols; other captions are inserted
            // unchanged.
            if (btnText == @"<=")
            {
                btnText = @"&lt;=";
            }

            if (btnText == @">=")
            {
                btnText = @"&gt;=";
            }

            Common.Utils.RestoreCursor();
            Common.Utils.AddString(btnText);
            tbCalculation.Focus();
            Common.Utils.CheckCalculationValidity(tbCalculation);
            tbCalculation.ToolTip = Common.Utils.TranslateCalculation(Common.Utils.DisplayValue(tbCalculation));
        }

        private void btnTestCalculation_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                string calculation = Common.Utils.DisplayValue(tbCalculation);
                
                // Here we designate the variables in the equation
                var variables = (from Match m in Regex.Matches(Common.Utils.DisplayValue(tbCalculation), @"\[\d*:\d*\]") select m.Value.Trim()).ToArray();

                // Here we create a context for evaluation as well as a dictionary in case we have variables in the equation
                CalculationEngine ce = new CalculationEngine();
                var variableData = new Dictionary<string, double>();

                // Replacing all the variables in the equation with numbered names
                int count = 0;
                foreach (string variable in variables)
                {
                    string s=variable;
                    count++;
                    // Brackets are stripped and a running counter appended, so [12:0] becomes
                    // @12:0_1. A repeated token is replaced everywhere on its first pass, so its
                    // second pass replaces nothing and adds an unused key @12:0_2, keeping keys
                    // distinct.
                    string an = string.Format("@{0}_{1}", new Regex(@"(\[|\])").Replace(s, ""), count);
                    calculation = calculation.Replace(s, an);
                    // Every variable gets 10.0, so the test shows only that the formula parses and
                    // evaluates, not its real value.
                    variableData.Add(an, 10.0);
                    
                }

                // Calculating the result
                var result = ce.Calculate(calculation, variableData);

                _ag.PublishErrorOccured("OK", "Calculation OK");
            }
            catch (Exception exception)
            {

                // Any parse or evaluation error ends here and is reported instead of thrown; the
                // validity check below runs in both cases.
                _ag.PublishErrorOccured("Error!", "Error is in calculation! \r\r" + Common.Utils.FetchLastExceptionMessage(exception));
            }

            Common.Utils.CheckCalculationValidity(tbCalculation);
            tbCalculation.ToolTip = Common.Utils.TranslateCalculation(Common.Utils.DisplayValue(tbCalculation));
        }

        private void xwgAlarms_OnCellEnteredEditMode(object sender, EditingCellEventArgs e)
        {
            // Its editor is cast straight to ComboBox, so this column needs a ComboBox editor.
            if (e.Cell.Column.Key=="ActionId") // Has been entered action edit mode
            { // Get action id ComboBox
              // Fill ComboBox and set selected item
                var cb = (ComboBox)e.Editor;

                cb.ItemsSource = _vm.Actions;
                if (e.Cell.Value != null)
                    cb.SelectedValue = ((Action)e.Cell.Value).Id;
            }
        }

        private void cmbRegisterType_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns when the text box is not yet assigned or nothing was added, so the cast
            // below never reads an empty list.
            if (txtNumberOfRegisters == null || e == null || e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }
            
            var type = (RegisterTypes)e.AddedItems.Cast<object>().ElementAt(0);
            // Each change of register type resets the register count to 1.
            txtNumberOfRegisters.Text = "1";

            UpdateUi(type);
        }

        private void UpdateUi(RegisterTypes type)
        {
            switch (type)
            {
                case RegisterTypes.InputRegister:
                    lblNumberOfRegisters.Visibility = Visibility.Visible;
                    lblBitNumber.Visibility = Visibility.Hidden;
                    break;

                case RegisterTypes.HoldingRegister:
                    lblNumberOfRegisters.Visibility = Visibility.Visible;
                    lblBitNumber.Visibility = Visibility.Hidden;
                    break;

                case RegisterTypes.Coil:
                    lblNumberOfRegisters.Visibility = Visibility.Visible;
                    lblBitNumber.Visibility = Visibility.Hidden;
                    break;

                case RegisterTypes.HoldingRegisterSingleBit:
                    lblNumberOfRegisters.Visibility = Visibility.Hidden;
                    lblBitNumber.Visibility = Visibility.Visible;
                    break;
                
                case RegisterTypes.SingleHoldingRegister:
                case RegisterTypes.SingleHoldingRegisterSingleBit:
                    // Single-register types return without touching either label, so they keep
                    // whatever visibility they had.
                    return;

                default:
                    // Any unlisted register type throws, including from the constructor, so a new
                    // enum member needs a case here.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
