/*
 * A WPF user control whose constructor only calls InitializeComponent to build its XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DraraLix.Resources.Classes
{
    /// <summary>
    /// Interaction logic for CircularProgressBar.xaml
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        public CircularProgressBar()
        {
            InitializeComponent();
        }
    }
}
