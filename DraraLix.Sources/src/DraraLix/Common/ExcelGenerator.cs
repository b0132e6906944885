using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using Infragistics.Controls.Charts;

namespace DraraLix.Common
{
    /// <summary>Saves the values a chart shows to a CSV file the user picks.</summary>
    public static class ExcelGenerator
    {
        /// <summary>
        /// Writes one block per series with items, each with its own header row, one after another
        /// in the same file.
        /// </summary>
        public static void SaveDataChartToCsv(XamDataChart chart)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { DefaultExt = ".csv", Filter = "CSV (*.csv)|*.csv" };
            // ShowDialog gives a nullable bool, so comparing with true treats both cancel (false)
            // and null as no file chosen.
            if (dialog.ShowDialog() != true)
                return;
            using (var writer = new StreamWriter(dialog.FileName))
            {
                foreach (var series in chart.Series.Where(s => s.ItemsSource != null))
                {
                    var items = series.ItemsSource.Cast<object>().ToList();
                    if (items.Count == 0)
                        continue;
                    // The columns come from the first item's runtime type; a later item not of
                    // that type makes GetValue throw.
                    var properties = items[0].GetType().GetProperties();
                    writer.WriteLine(string.Join(";", properties.Select(p => p.Name)));
                    foreach (var item in items)
                        writer.WriteLine(string.Join(";", properties.Select(p => Convert.ToString(p.GetValue(item, null), CultureInfo.CurrentCulture))));
                }
            }
        }
    }
}
