/*
 * Code-behind for a history grid view that uses IHistoryDataViewModel as its binding context and
 * exports the xwgMain grid to an .xlsx workbook. The export copies each grid row's cells into a
 * sheet named MEAS_DATA below a header row. It then gives the first eight columns fixed widths,
 * left alignment and bold headers. Finally it asks for a file name and writes the workbook only if
 * the user confirms. Too many rows and any exception are reported through the event aggregator
 * rather than thrown.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common;
using DraraLix.Sources.Interfaces;

namespace DraraLix.Sources.Views.History
{
    /// <summary>
    /// HistoryList.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HistoryList : UserControl
    {
        /// <summary>
        /// Used both for the row-limit message and for export errors.
        /// </summary>
        private readonly Microsoft.Practices.Prism.PubSubEvents.IEventAggregator _ag;

        public HistoryList(IHistoryDataViewModel vm, Microsoft.Practices.Prism.PubSubEvents.IEventAggregator ag)
        {
            this._ag = ag;
            this.DataContext = vm;
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            this.InitializeComponent();

            // Same default as the graph view: an unset (year 1) start date becomes seven days ago,
            // and the end date becomes tomorrow.
            if (vm.StartDate.Year == 1)
            {
                vm.StartDate = DateTime.Now.AddDays(-7);
                vm.EndDate = DateTime.Now.AddDays(1);
            }
        }

        #region Private Methods
        private void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.xwgMain != null)
                {
                    // Exactly 65,536 rows are still exported; 65,537 or more publish a message and
                    // stop before any workbook is built.
                    if (this.xwgMain.Rows.Count > 65536)
                    {
                        this._ag.Publish(LogEntryExtension.MessageLog(), string.Format(@"Too many Rows : {0} : (Maximum Row Count is 65,536)", this.xwgMain.Rows.Count));
                        return;
                    }
                }

                Infragistics.Documents.Excel.Workbook workbook = new Infragistics.Documents.Excel.Workbook(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
                Infragistics.Documents.Excel.Worksheet worksheet = workbook.Worksheets.Add("MEAS_DATA");

                // When xwgMain is null, both the row check and the copy are skipped, and an empty
                // but formatted sheet can still be saved.
                if (this.xwgMain != null)
                {
                    foreach (Infragistics.Controls.Grids.Row row in this.xwgMain.Rows)
                    {
                        // Grid row n lands on sheet row n + 1, leaving sheet row 0 for headers.
                        var wsRow = worksheet.Rows[row.Index + 1];

                        for (int i = 0; i < this.xwgMain.Columns.Count; i++)
                        {
                            wsRow.Cells[i].Value = row.Cells[i].Value;

                            // Headers are written while handling grid row 0, so an empty grid
                            // produces a sheet with no header text.
                            if (row.Index == 0)
                            {
                                var headerCell = worksheet.Rows[0].Cells[i];

                                Infragistics.Documents.Excel.CellFillPattern fill = new Infragistics.Documents.Excel.CellFillPattern(
                                    new Infragistics.Documents.Excel.WorkbookColorInfo(Infragistics.Documents.Excel.WorkbookThemeColorType.Light1),
                                    new Infragistics.Documents.Excel.WorkbookColorInfo(Infragistics.Documents.Excel.WorkbookThemeColorType.Light2),
                                    Infragistics.Documents.Excel.FillPatternStyle.None);
                                headerCell.CellFormat.Fill = fill;

                                // The as cast yields null for column types that are not Column,
                                // leaving that header cell blank.
                                var gridColumn = this.xwgMain.Columns[i] as Column;

                                if (gridColumn != null)
                                {
                                    headerCell.Value = gridColumn.HeaderText;
                                }
                            }
                        }
                    }
                }

                // Widths, alignment and bold are set only for columns 0 to 7. Widths alternate 150
                // and 75 pixels, except columns 6 and 7, which are both 150; any further columns
                // keep the defaults.
                worksheet.Columns[0].SetWidth(150, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
                worksheet.Columns[1].SetWidth(75, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
                worksheet.Columns[2].SetWidth(150, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
                worksheet.Columns[3].SetWidth(75, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
                worksheet.Columns[4].SetWidth(150, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
                worksheet.Columns[5].SetWidth(75, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
                worksheet.Columns[6].SetWidth(150, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
                worksheet.Columns[7].SetWidth(150, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);

                worksheet.Columns[0].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
                worksheet.Columns[1].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
                worksheet.Columns[2].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
                worksheet.Columns[3].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
                worksheet.Columns[4].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
                worksheet.Columns[5].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
                worksheet.Columns[6].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
                worksheet.Columns[7].CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;

                worksheet.Rows[0].Cells[0].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                worksheet.Rows[0].Cells[1].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                worksheet.Rows[0].Cells[2].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                worksheet.Rows[0].Cells[3].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                worksheet.Rows[0].Cells[4].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                worksheet.Rows[0].Cells[5].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                worksheet.Rows[0].Cells[6].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                worksheet.Rows[0].Cells[7].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;

                Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
                dialog.DefaultExt = ".xlsx";
                dialog.Filter = @"EXCEL Save Dialog (*.xlsx)|*.xlsx";

                // ShowDialog returns a nullable bool, so only an explicit true writes the file;
                // cancelling or closing the dialog discards the workbook.
                var result = dialog.ShowDialog();

                if (result == true)
                {
                    // OpenFile opens the chosen file for writing, and the stream is closed once
                    // Save has written the workbook into it.
                    var excel = dialog.OpenFile();
                    workbook.Save(excel);
                    excel.Close();
                }

            }
            catch (Exception ex)
            {
                // Failures while building the workbook, showing the dialog or saving all land here
                // and are published along with the exception.
                this._ag.Publish(@"Excel Export Grid Error.", ex);
            }
        }
        #endregion
    }
}
