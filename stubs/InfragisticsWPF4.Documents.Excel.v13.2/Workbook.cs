// Stand-in for Infragistics' Excel Workbook (Infragistics.Documents.Excel): keeps its worksheets' cell values,
// bold fonts and column widths, and Save writes them as an Office Open XML spreadsheet through the served
// DocumentFormat.OpenXml package.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Infragistics.Documents.Excel
{
    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection();
        }

        public WorksheetCollection Worksheets { get; private set; }

        public void Save(Stream stream)
        {
            using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new X.Workbook();
                var styles = workbookPart.AddNewPart<WorkbookStylesPart>();
                styles.Stylesheet = new X.Stylesheet(
                    new X.Fonts(new X.Font(), new X.Font(new X.Bold())),
                    new X.Fills(new X.Fill(new X.PatternFill { PatternType = X.PatternValues.None }),
                                new X.Fill(new X.PatternFill { PatternType = X.PatternValues.Gray125 })),
                    new X.Borders(new X.Border()),
                    new X.CellFormats(new X.CellFormat(), new X.CellFormat { FontId = 1, ApplyFont = true }));
                var sheets = workbookPart.Workbook.AppendChild(new X.Sheets());
                uint sheetId = 1;
                foreach (Worksheet worksheet in Worksheets)
                {
                    var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    var data = new X.SheetData();
                    var sheet = new X.Worksheet();
                    if (worksheet.Columns.Widths.Count > 0)
                    {
                        var columns = new X.Columns();
                        foreach (var width in worksheet.Columns.Widths.OrderBy(w => w.Key))
                            columns.Append(new X.Column { Min = (uint)width.Key + 1, Max = (uint)width.Key + 1, Width = width.Value, CustomWidth = true });
                        sheet.Append(columns);
                    }
                    foreach (WorksheetRow row in worksheet.Rows.InOrder())
                    {
                        var xrow = new X.Row { RowIndex = (uint)row.Index + 1 };
                        foreach (WorksheetCell cell in row.Cells.InOrder())
                            xrow.Append(ToCell(cell, row.Index));
                        data.Append(xrow);
                    }
                    sheet.Append(data);
                    sheetPart.Worksheet = sheet;
                    sheets.Append(new X.Sheet { Id = workbookPart.GetIdOfPart(sheetPart), SheetId = sheetId++, Name = worksheet.Name });
                }
                workbookPart.Workbook.Save();
            }
        }

        private static X.Cell ToCell(WorksheetCell cell, int rowIndex)
        {
            var result = new X.Cell { CellReference = ColumnName(cell.ColumnIndex) + (rowIndex + 1).ToString(CultureInfo.InvariantCulture) };
            object value = cell.Value;
            if (value is DateTime)
            {
                result.DataType = X.CellValues.String;
                result.CellValue = new X.CellValue(((DateTime)value).ToString(CultureInfo.CurrentCulture));
            }
            else if (value is IConvertible && !(value is string) && !(value is bool) && !(value is char))
            {
                result.CellValue = new X.CellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                result.DataType = X.CellValues.String;
                result.CellValue = new X.CellValue(value == null ? string.Empty : value.ToString());
            }
            if (cell.CellFormat.Font.Bold == ExcelDefaultableBoolean.True)
                result.StyleIndex = 1;
            return result;
        }

        private static string ColumnName(int index)
        {
            string name = string.Empty;
            for (index++; index > 0; index = (index - 1) / 26)
                name = (char)('A' + (index - 1) % 26) + name;
            return name;
        }
    }
}
