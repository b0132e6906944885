using System.Windows.Controls;
using DraraLix.BaseData.Interfaces;

namespace DraraLix.BaseData.Views
{
    /// <summary>
    /// Interaction logic for LogItems.xaml
    /// </summary>
    public partial class LogItems : UserControl
    {
        public LogItems(ILogItemsViewModel vm)
        {
            // Set before InitializeComponent, so the XAML's bindings find vm when created.
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
