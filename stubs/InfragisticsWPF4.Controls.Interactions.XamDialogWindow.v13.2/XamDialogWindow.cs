// Stand-in for Infragistics WPF 13.2's XamDialogWindow (Infragistics.Controls.Interactions), a dialog shown
// inside a window: a plain ContentControl with a Header and a WindowState; it draws nothing of its own.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Interactions")]

namespace Infragistics.Controls.Interactions
{
    public enum WindowState
    {
        Normal,
        Minimized,
        Maximized,
        Hidden
    }

    public class XamDialogWindow : ContentControl
    {
        public static readonly DependencyProperty WindowStateProperty =
            DependencyProperty.Register("WindowState", typeof(WindowState), typeof(XamDialogWindow), new PropertyMetadata(WindowState.Normal));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(XamDialogWindow), new PropertyMetadata(null));

        public WindowState WindowState
        {
            get { return (WindowState)GetValue(WindowStateProperty); }
            set { SetValue(WindowStateProperty, value); }
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public Visibility MinimizeButtonVisibility { get; set; }

        public Visibility MaximizeButtonVisibility { get; set; }

        public StartupPosition StartupPosition { get; set; }

        public bool CloseRequested { get; set; }

        public bool ShowUISounds { get; set; }

        public Visibility WindowBorderVisibility { get; set; }

        public Visibility TitleBarVisibility { get; set; }

        public bool Modal { get; set; }

        public bool IsModal { get; set; }

        public bool IsResizable { get; set; }

        public bool AllowMove { get; set; }

        public bool IsMoveable { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        /// <summary>An open dialog is shown in its window state; a closed one is hidden.</summary>
        public bool IsOpen
        {
            get { return WindowState != WindowState.Hidden; }
            set { WindowState = value ? WindowState.Normal : WindowState.Hidden; }
        }
    }
}
