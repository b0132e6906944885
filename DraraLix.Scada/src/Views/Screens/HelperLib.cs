using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using Infragistics.Controls.Grids;

namespace DraraLix.Scada.Views.Screens
{
    /// <summary>
    /// Help, tooltip, file and grid helpers of the screen configuration and details views.
    /// </summary>
    internal static class HelperLib
    {
        /// <summary>Files larger than this (2 MB) are refused as logic files.</summary>
        public const long MaxFileSize = 2 * 1024 * 1024;

        /// <summary>Attaches the help keyword to the element as its help text.</summary>
        public static void SetHelpKeyword(DependencyObject element, string keyword)
        {
            AutomationProperties.SetHelpText(element, keyword);
        }

        public static void SetTooltip(FrameworkElement element, string text)
        {
            element.ToolTip = text;
        }

        /// <summary>True when one of the existing files is larger than MaxFileSize.</summary>
        public static bool HasAnyFileExceedMaxSize(IEnumerable<string> fileNames)
        {
            return fileNames.Any(f => File.Exists(f) && new FileInfo(f).Length > MaxFileSize);
        }

        /// <summary>
        /// The screens grid's row being edited and its validation text (null when the row is valid).
        /// </summary>
        internal static class GridHelper
        {
            public static Row EditedRow { get; private set; }
            public static string EditError { get; private set; }

            public static void ClickOnEdit(Row row, string error)
            {
                EditedRow = row;
                EditError = error;
            }
        }
    }
}
