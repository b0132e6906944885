using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;
using DraraLix.Common.Messages;
using DraraLix.Runtime.Resources;

namespace DraraLix.Runtime.Views
{
    /// <summary>
    /// The runtime's dialog for a limit line: the y axis and the value. OK writes them into the
    /// message and closes with DialogResult true.
    /// </summary>
    public class SetLimitView : Window
    {
        public SetLimitView(ShowSetLimitMessage message)
        {
            Title = ModuleStrings.screenSetLimitViewTitle;
            Width = 350;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            ComboBox yAxis = new ComboBox { ItemsSource = message.YAxes, SelectedItem = message.SelectedYAxis };
            // Shown in the current culture, the same culture the OK handler parses with, so an
            // unchanged value parses back, e.g. "1,5" under a comma-decimal culture.
            TextBox value = new TextBox { Text = message.LimitValue.ToString(CultureInfo.CurrentCulture) };
            Button ok = new Button { Content = ModuleStrings.buttonOkContent, IsDefault = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) =>
            {
                double limit;
                // Text that does not parse leaves the dialog open and the message untouched;
                // nothing is written until parsing succeeds.
                if (!double.TryParse(value.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out limit))
                    return;
                // Null when no axis is selected or the selected item is not a NumericYAxis.
                message.SelectedYAxis = yAxis.SelectedItem as NumericYAxis;
                message.LimitValue = limit;
                DialogResult = true;
            };
            // IsCancel lets Escape close the dialog without writing anything into the message.
            Button cancel = new Button { Content = ModuleStrings.buttonCancelContent, IsCancel = true, Width = 80, Margin = new Thickness(4) };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenSetLimitViewLabelYAxis });
            panel.Children.Add(yAxis);
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenSetLimitViewLabelValue });
            panel.Children.Add(value);
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
