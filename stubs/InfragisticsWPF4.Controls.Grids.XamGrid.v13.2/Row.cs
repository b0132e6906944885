// Stand-in for Infragistics WPF 13.2's Infragistics.Controls.Grids.Row: a grid row and the data item it shows.
namespace Infragistics.Controls.Grids
{
    public class Row
    {
        public Row()
        {
        }

        public Row(object data)
        {
            Data = data;
        }

        public object Data { get; set; }

        public bool IsSelected { get; set; }
    }
}
