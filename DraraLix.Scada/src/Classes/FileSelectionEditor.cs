/*
 * Builds the property grid editor for a path value: a two-column grid holding a text box bound
 * two-way to the PropertyItem's Value and a "..." button. The button carries its PropertyItem in
 * Tag, so the shared click handler can tell which item to update. A file chosen in the open dialog
 * is written to Value, and the binding then shows it in the text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using System.Windows.Media.Animation;

namespace DraraLix.Scada.Classes
{
    public class FileSelectionEditor : ITypeEditor
    {
        #region ITypeEditor Members

        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            // The grid will contain the text box and the Button used to open the OpenFileDialog used to select the file.
            Grid grid = new Grid();
            // Star-sized by default, so the text box takes all the width the auto-sized button
            // column leaves.
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            var autoColumn = new ColumnDefinition()
            {
                Width = GridLength.Auto,
            };
            grid.ColumnDefinitions.Add(autoColumn);

            // The text box fills the first column of the grid.
            var textBox = new TextBox()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            // Two-way, so text typed into the box is written back to the property's Value as well
            // as shown from it.
            Binding binding = new Binding("Value");
            binding.Source = propertyItem;
            binding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(textBox, TextBox.TextProperty, binding);

            // The button will fill the second column.
            var openFileButton = new Button()
            {
                Content = "...",
                Height = 15,
                Tag = propertyItem
            };
            openFileButton.Click += button_Click;

            Grid.SetColumn(openFileButton, 1);

            grid.Children.Add(textBox);
            grid.Children.Add(openFileButton);


            return grid;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Returns early when Tag does not hold a PropertyItem.
            PropertyItem propertyItem = ((Button)sender).Tag as PropertyItem;

            if (propertyItem == null)
                return;

            var ofd = new OpenFileDialog();
            var result = ofd.ShowDialog();

            // ShowDialog returns false or null when the dialog is cancelled, and Value is then
            // left unchanged.
            if (result == true)
                propertyItem.Value = ofd.FileName;
        }

        #endregion ITypeEditor Members
    }
}
