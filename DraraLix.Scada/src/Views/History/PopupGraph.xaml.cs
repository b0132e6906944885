using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DraraLix.Scada.Interfaces;
using DraraLix.Scada.ViewModels;

namespace DraraLix.Scada.Views.History
{
  /// <summary>
  /// Interaction logic for PopupGraph.xaml
  /// </summary>
  public partial class PopupGraph : UserControl
  {
    public PopupGraph(IHistoryViewModel vm)
    {
      DataContext = vm;
      Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
      InitializeComponent();

      // Year 1 means StartDate still holds DateTime's default, so a window from seven days ago to
      // tomorrow is set first.
      if (vm.StartDate.Year == 1)
      {
        vm.StartDate = DateTime.Now.AddDays(-7);
        vm.EndDate = DateTime.Now.AddDays(1);
      }

      // Charts are built after the axis range is set, so they pick up the new range.
      vm.Graph = dataChart;
      vm.PreviewGraph = previewDataChart;

    }

    private void btnOk_Click(object sender, RoutedEventArgs e)
    {
      var vm = this.DataContext as IHistoryViewModel;
      if (vm != null)
        vm.Graph = null;
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      dataChart.ResetZoom();
    }
  }
}
