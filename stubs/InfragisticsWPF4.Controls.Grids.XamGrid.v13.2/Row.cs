// Stand-in for Infragistics WPF 13.2's grid Row (Infragistics.Controls.Grids): a row over one data item.
namespace Infragistics.Controls.Grids
{
    public class Row
    {
        public Row(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }
    }
}
