using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;
using DraraLix.Common.Messages;
using DraraLix.Runtime.Resources;

namespace DraraLix.Runtime.Views
{
    /// <summary>
    /// The runtime's dialog for a comment on a chart point: the point's time and value, the y axis
    /// and the comment. OK writes axis and comment into the message and closes with DialogResult
    /// true.
    /// </summary>
    public class AddCommentView : Window
    {
        public AddCommentView(ShowAddCommentMessage message)
        {
            Title = ModuleStrings.screenAddCommentViewTitle;
            Width = 350;
            // Only the width is fixed; the height follows the content, so the comment box can grow
            // the window.
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            ComboBox yAxis = new ComboBox { ItemsSource = message.YAxes, SelectedItem = message.SelectedYAxis };
            TextBox comment = new TextBox { Text = message.Comment, AcceptsReturn = true, MinHeight = 60 };
            Button ok = new Button { Content = ModuleStrings.buttonOkContent, IsDefault = true, Width = 80, Margin = new Thickness(4) };
            // The message is changed only here, on OK; Cancel and closing leave it as it came in.
            ok.Click += (s, e) =>
            {
                // Null if nothing is selected or the item is not a NumericYAxis.
                message.SelectedYAxis = yAxis.SelectedItem as NumericYAxis;
                message.Comment = comment.Text;
                // Setting DialogResult closes the window, and ShowDialog returns true.
                DialogResult = true;
            };
            // IsCancel lets Esc close the dialog as well; ShowDialog then returns false.
            Button cancel = new Button { Content = ModuleStrings.buttonCancelContent, IsCancel = true, Width = 80, Margin = new Thickness(4) };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenAddCommentViewLabelXAxisDate });
            panel.Children.Add(new TextBlock { Text = message.XAxisDateTime.ToString(CultureInfo.CurrentCulture) });
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenAddCommentViewLabelValue });
            // A text Value wins; the numeric YAxisValue is shown only when Value is null.
            panel.Children.Add(new TextBlock { Text = message.Value ?? message.YAxisValue.ToString(CultureInfo.CurrentCulture) });
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenAddCommentViewLabelYAxis });
            panel.Children.Add(yAxis);
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenAddCommentViewLabelComment });
            panel.Children.Add(comment);
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
