// Stand-in for Infragistics' Excel WorksheetRow: its index and cells.
namespace Infragistics.Documents.Excel
{
    public class WorksheetRow
    {
        public WorksheetRow(int index)
        {
            Index = index;
            Cells = new WorksheetCellCollection();
        }

        public int Index { get; private set; }
        public WorksheetCellCollection Cells { get; private set; }
    }
}
