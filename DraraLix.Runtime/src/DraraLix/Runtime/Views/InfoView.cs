using System.Windows;
using System.Windows.Controls;
using DraraLix.Runtime.Resources;

namespace DraraLix.Runtime.Views
{
    /// <summary>
    /// The runtime's start view in the body region: the welcome texts.
    /// </summary>
    public class InfoView : UserControl
    {
        public InfoView()
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(20) };
            // Wrapping keeps long resource texts inside the view's width instead of clipping them.
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenHomeHeaderText, FontSize = 18, TextWrapping = TextWrapping.Wrap });
            // The top margin of 10 separates the text from the header.
            panel.Children.Add(new TextBlock { Text = ModuleStrings.screenHomeContentText, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 10, 0, 0) });
            Content = panel;
        }
    }
}
