// Stand-in for Infragistics WPF 13.2's ComboBoxColumn (Infragistics.Controls.Grids): a column whose cells pick from a list.
using System.Collections;

namespace Infragistics.Controls.Grids
{
    public class ComboBoxColumn : ColumnBase
    {
        public IEnumerable ItemsSource { get; set; }

        public string DisplayMemberPath { get; set; }

        public string SelectedValuePath { get; set; }
    }
}
