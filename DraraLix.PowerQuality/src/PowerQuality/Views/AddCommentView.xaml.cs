/*
 * Code-behind for a draggable dialog that collects a comment. The view is its own data context, so
 * markup bindings resolve against its properties, including the caller-supplied Message. On load
 * it pushes each bound control's value back to its source and preselects the first Y-axis, which
 * is copied into Message.SelectedYAxis. Save and Cancel end the dialog through DialogResult.
 */
#region Using

using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Infragistics.Controls.Charts;
using Infragistics.Windows.Editors;
using DraraLix.Common;
using DraraLix.Common.Messages;
using DraraLix.PowerQuality.Interfaces;

#endregion

namespace DraraLix.PowerQuality.Views
{
    public partial class AddCommentView
    {
        #region Ctor

        public AddCommentView()
        {
            DataContext = this;
            // The culture's IETF tag (for example en-US) makes bound dates and numbers format per
            // the current culture instead of WPF's default en-US.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
        }

        #endregion

        #region Properties

        public ShowAddCommentMessage Message { get; set; }

        #endregion

        #region UI Events

        private void AddCommentView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // UpdateSource writes the control's current value to its binding source, so the source
            // holds the displayed defaults even if the user never edits them; a null expression
            // means the property is unbound and is skipped.
            var errors = BindingOperations.GetBindingExpression(txtTitle, TextBlock.TextProperty);
            if (errors != null)
            {
                errors.UpdateSource();
            }

            errors = BindingOperations.GetBindingExpression(cmbYAxis, ItemsControl.ItemsSourceProperty);
            if (errors != null)
            {
                errors.UpdateSource();
                // Selecting index 0 raises SelectionChanged, so Message must already be assigned
                // when the view loads.
                if (cmbYAxis.Items.Count > 0)
                {
                    cmbYAxis.SelectedIndex = 0;
                }
            }

            errors = BindingOperations.GetBindingExpression(txtYAxisValue, TextBox.TextProperty);
            if (errors != null)
            {
                errors.UpdateSource();
            }

            errors = BindingOperations.GetBindingExpression(xdtXAxisDateTime, ValueEditor.ValueProperty);
            if (errors != null)
            {
                errors.UpdateSource();
            }

            errors = BindingOperations.GetBindingExpression(txtComment, TextBox.TextProperty);
            if (errors != null)
            {
                errors.UpdateSource();
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CmbYAxis_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // No selection, or one that is not a NumericYAxis, stores null.
            Message.SelectedYAxis = cmbYAxis.SelectedItem as NumericYAxis;
        }

        #endregion
    }
}
