/*
 * A channel-picker control bound to the shared history view model, where clicking a grid cell, a
 * row button or a row selector flips that channel's IsSelected flag.
 */
using System.Globalization;
using System.Windows.Markup;
using Infragistics.Controls.Grids;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Scada.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace DraraLix.Scada.Views.History
{
  /// <summary>
  /// Interaction logic for ChannelSelection.xaml
  /// </summary>
  public partial class ChannelSelection : UserControl
  {
    public ChannelSelection(IHistoryViewModel vm)
    {
      DataContext = vm;
      Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
      InitializeComponent();
    }

    private void xwgMain_CellClicked(object sender, CellClickedEventArgs e)
    {
      Channel item;
      // The grid's active item is read rather than the clicked cell, so the toggle applies to
      // whichever row the grid made active; anything that is not a Channel is ignored.
      item = xwgMain.ActiveItem as Channel;
      if (item != null)
      {
        item.IsSelected = !item.IsSelected;
      }
    }

    // Required to select the checkbox when clicked
    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
      Channel item;
      item = xwgMain.ActiveItem as Channel;
      if (item != null)
      {
        item.IsSelected = !item.IsSelected;
      }
    }

    // Required to select the checkbox when clicked
    private void xwgMain_OnRowSelectorClicked(object sender, RowSelectorClickedEventArgs e)
    {
      Channel item;
      // The row comes from the event itself, so the toggle works even when the selector click does
      // not change the grid's active item.
      item = e.Row.Data as Channel;
      if (item != null)
      {
        item.IsSelected = !item.IsSelected;
      }
    }
  }
}
