using System.Windows;
using System.Windows.Controls;

namespace DraraLix.Common.Views
{
    /// <summary>
    /// A modal box that asks for one line of text: a title, a description, the text box and OK/Cancel.
    /// OK sets DialogResult to true; GetResult gives the text entered.
    /// </summary>
    public class GeneralInputBox : Window
    {
        private readonly TextBox _input = new TextBox { Margin = new Thickness(0, 8, 0, 8) };

        public GeneralInputBox(string windowTitle, string title, string description)
        {
            Title = windowTitle;
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Button ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) => DialogResult = true;
            Button cancel = new Button { Content = "Cancel", IsCancel = true, Width = 80, Margin = new Thickness(4) };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold });
            panel.Children.Add(new TextBlock { Text = description, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(_input);
            panel.Children.Add(buttons);
            Content = panel;
        }

        public string GetResult()
        {
            return _input.Text;
        }
    }
}
