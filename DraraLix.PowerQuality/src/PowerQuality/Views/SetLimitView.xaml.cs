/*
 * A modal dialog for setting a chart limit that binds its controls against itself and carries the
 * choices in a ShowSetLimitMessage. On load, the current values of the title, Y-axis list, colour
 * and value controls are pushed back to their binding sources, and the first Y axis is selected.
 * Each axis selection is written into the message, and Save or Cancel sets the dialog result.
 * Message must be assigned before the window loads, because loading fires the selection handler.
 */
using Infragistics.Controls.Charts;
using DraraLix.Common;
using DraraLix.Common.Messages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DraraLix.PowerQuality.Views
{
    /// <summary>
    /// Interaction logic for SetLimitView.xaml
    /// </summary>
    public partial class SetLimitView : Window
    {
        private ShowSetLimitMessage message;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLimitView" /> class.
        /// </summary>
        public SetLimitView()
        {
            InitializeComponent();
            // Bindings without their own source resolve against this window's properties, such as
            // Message.
            DataContext = this;
            Utilities.VisualExtensions.ForceChangeTheme(this);
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public ShowSetLimitMessage Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        // When loaded, push the bound values and select the first axis
        private void SetLimitView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // A control with no binding on that property returns null and is skipped.
            var bindingExpression = BindingOperations.GetBindingExpression(txtTitle, TextBlock.TextProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }

            bindingExpression = BindingOperations.GetBindingExpression(cmbYAxis, ItemsControl.ItemsSourceProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();

                if (cmbYAxis.Items.Count > 0)
                {
                    // Selecting index 0 raises SelectionChanged, so Message.SelectedYAxis is set
                    // to the first axis before the user acts.
                    cmbYAxis.SelectedIndex = 0;
                }
            }

            bindingExpression = BindingOperations.GetBindingExpression(cpColor, Xceed.Wpf.Toolkit.ColorPicker.SelectedColorProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }

            bindingExpression = BindingOperations.GetBindingExpression(txtValue, TextBox.TextProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
        }

        // Button Save Click
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, which then returns this
            // value.
            DialogResult = true;
        }

        // Button Cancel Click
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        // Drag the window
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CmbYAxis_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as cast gives null when nothing is selected or the item is not a NumericYAxis.
            Message.SelectedYAxis = cmbYAxis.SelectedItem as NumericYAxis;
        }
    }
}
