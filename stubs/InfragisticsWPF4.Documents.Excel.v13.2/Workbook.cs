// Stand-in for Infragistics 13.2's Excel Workbook (Infragistics.Documents.Excel): worksheets of cells, saved as an
// .xlsx file through DocumentFormat.OpenXml (cell values, bold fonts, column widths).
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Infragistics.Documents.Excel
{
    public class Workbook
    {
        private readonly WorksheetCollection _worksheets = new WorksheetCollection();

        public Workbook() { }

        /// <summary>
        /// This stand-in writes every workbook as .xlsx, whichever format is named.
        /// </summary>
        public Workbook(WorkbookFormat format) { }

        public WorksheetCollection Worksheets { get { return _worksheets; } }

        public void Save(Stream stream)
        {
            using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook(new Sheets());
                var styles = workbookPart.AddNewPart<WorkbookStylesPart>();
                styles.Stylesheet = new Stylesheet(
                    new Fonts(new Font(), new Font(new Bold())) { Count = 2 },
                    new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }),
                        new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 },
                    new Borders(new Border()) { Count = 1 },
                    new CellFormats(new CellFormat(), new CellFormat { FontId = 1, ApplyFont = true }) { Count = 2 });

                uint sheetId = 1;
                foreach (var worksheet in _worksheets)
                {
                    var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    var data = new SheetData();
                    var sheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet();
                    var widths = worksheet.Columns.Where(c => c.Width > 0).ToList();
                    if (widths.Count > 0)
                        sheet.Append(new Columns(widths.Select(c => new DocumentFormat.OpenXml.Spreadsheet.Column
                        {
                            Min = (uint)c.Index + 1, Max = (uint)c.Index + 1, Width = c.Width / 7.0, CustomWidth = true
                        })));
                    sheet.Append(data);

                    foreach (var row in worksheet.Rows)
                    {
                        var xlRow = new DocumentFormat.OpenXml.Spreadsheet.Row { RowIndex = (uint)row.Index + 1 };
                        foreach (var cell in row.Cells.Where(c => c.Value != null))
                        {
                            var xlCell = new DocumentFormat.OpenXml.Spreadsheet.Cell { CellReference = ColumnName(cell.ColumnIndex) + (row.Index + 1) };
                            // DateTime and bool values are written as text here, whereas
                            // Infragistics writes dates as date serial numbers and booleans as
                            // Excel booleans.
                            if (cell.Value is IConvertible && !(cell.Value is string) && !(cell.Value is DateTime) && !(cell.Value is bool) && !(cell.Value is char))
                            {
                                xlCell.DataType = CellValues.Number;
                                xlCell.CellValue = new CellValue(Convert.ToDouble(cell.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                xlCell.DataType = CellValues.InlineString;
                                xlCell.InlineString = new InlineString(new Text(Convert.ToString(cell.Value)));
                            }
                            // Bold is the only cell format written here; fills and other format
                            // settings are dropped, unlike Infragistics.
                            if (cell.CellFormat.Font.Bold == ExcelDefaultableBoolean.True)
                                xlCell.StyleIndex = 1;
                            xlRow.Append(xlCell);
                        }
                        data.Append(xlRow);
                    }

                    sheetPart.Worksheet = sheet;
                    workbookPart.Workbook.Sheets.Append(new Sheet
                    {
                        Id = workbookPart.GetIdOfPart(sheetPart), SheetId = sheetId++, Name = worksheet.Name
                    });
                }
                workbookPart.Workbook.Save();
            }
        }

        private static string ColumnName(int index)
        {
            var name = "";
            for (index++; index > 0; index = (index - 1) / 26)
                name = (char)('A' + (index - 1) % 26) + name;
            return name;
        }
    }
}
