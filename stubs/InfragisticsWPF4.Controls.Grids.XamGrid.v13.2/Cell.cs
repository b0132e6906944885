// Stand-in for Infragistics WPF 13.2's XamGrid Cell: the value of its column's property (the column's Key)
// on its row's item.
namespace Infragistics.Controls.Grids
{
    public class Cell
    {
        public Cell(Row row, ColumnBase column)
        {
            Row = row;
            Column = column;
        }

        public Row Row { get; private set; }
        public ColumnBase Column { get; private set; }

        public object Value
        {
            get
            {
                if (Row.Data == null || Column == null || string.IsNullOrEmpty(Column.Key))
                    return null;
                var property = Row.Data.GetType().GetProperty(Column.Key);
                return property == null ? null : property.GetValue(Row.Data, null);
            }
        }
    }
}
