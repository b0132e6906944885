/*
 * Print progress view whose bindings resolve against the reports view model passed in, with number
 * and date formatting following the current culture.
 */
#region Using

using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;
using DraraLix.Common;
using DraraLix.PowerQuality.Interfaces;

#endregion

namespace DraraLix.PowerQuality.Views.Print
{
public partial class ReportProgressView : UserControl
    {
        #region Ctor

        public ReportProgressView(IReportsViewModel vm)
        {
            DataContext = vm;
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
        }

        #endregion
    }
}
