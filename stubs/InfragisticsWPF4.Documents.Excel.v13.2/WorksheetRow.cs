// Stand-in for Infragistics 13.2's Excel WorksheetRow.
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
