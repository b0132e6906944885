/*
 * A history view that shares one view model with its channel picker and pops that picker up as a
 * modal dialog when a ShowChannelSelectionEvent arrives. The event is subscribed only while the
 * view is navigated to. ShowChannelSelection keeps the incoming message and the dialog in fields.
 * btnOk_Click later closes the dialog and reports the outcome through the message's callback, so
 * the two calls must run as a pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Resources.Classes;
using DraraLix.Scada.Interfaces;
using DraraLix.Scada.ViewModels;

namespace DraraLix.Scada.Views.History
{
  /// <summary>
  /// Interaction logic for HistoryView.xaml
  /// </summary>
  public partial class HistoryView : INavigationAware
  {
    readonly IHistoryViewModel _vm;
    readonly IEventAggregator _ag;
    readonly IRegionManager _rg;
    ShowChannelSelectionMessage _channelSelectionMessage;
    DraraLixDialogWindow _channelSelectionWindow;

    public HistoryView(IRegionManager rg, IEventAggregator ag, IHistoryViewModel vm)
    {
      _ag = ag;
      _rg = rg;
      _vm = vm;
      DataContext = vm;
      Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
      InitializeComponent();
      // Gives the view model a handle to the view and to the legend panel; the panel exists only
      // after InitializeComponent.
      vm.View = this;
      vm.Legenda = spLegenda;
    }

    private void ShowChannelSelection(ShowChannelSelectionMessage message)
    {
      ChannelSelection view = null;

      // Kept so the close handler can reach the callback after the dialog is dismissed.
      _channelSelectionMessage = message;

      _channelSelectionWindow = new DraraLixDialogWindow()
      {
        MinimizeButtonVisibility = System.Windows.Visibility.Hidden,
        MaximizeButtonVisibility = System.Windows.Visibility.Hidden,
        StartupPosition = Infragistics.Controls.Interactions.StartupPosition.Center,
        IsModal = true,
      };

      _channelSelectionWindow.SetResourceReference(FrameworkElement.StyleProperty, "GTDialogWindow");
      view = new ChannelSelection(_vm);
      view.btnOk.Click += btnOk_Click;
      // Cancel shares the OK handler; the handler tells them apart by the sender's Name, so Cancel
      // reports false.
      view.btnCancel.Click += btnOk_Click;
      _channelSelectionWindow.Content = view;
      _channelSelectionWindow.IsResizable = false;
      // The dialog is shown by adding it to the root grid, not as a separate window, so closing
      // means removing it from that grid.
      var result = grdRoot.Children.Add(_channelSelectionWindow);
    }

    private void btnOk_Click(object sender, RoutedEventArgs e)
    {
      Button btn;
      bool Ok;

      btn = sender as Button;
      // Only a Button named "btnOk" counts as confirmation; any other sender, or a non-Button
      // sender, yields false.
      Ok = btn != null ? btn.Name == "btnOk" : false;

      grdRoot.Children.Remove(_channelSelectionWindow);
      _channelSelectionWindow = null;

      if (_channelSelectionMessage != null)
      {
        // The message is cleared only after a callback has run, so a message with a null callback
        // stays stored until the next ShowChannelSelection replaces it.
        if (_channelSelectionMessage.Callback != null)
        {
          _channelSelectionMessage.Callback(Ok);
          _channelSelectionMessage = null;
        }
      }
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
      // Paired with the Unsubscribe in OnNavigatedFrom, so the dialog can only open while this
      // view is the active navigation target.
      _ag.GetEvent<ShowChannelSelectionEvent>().Subscribe(ShowChannelSelection);
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
      return (_vm.IsNavigationTarget(navigationContext));
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
      _vm.OnNavigatedFrom(navigationContext);
      _rg.Regions.ContainsRegionWithName("ContentRegion");
      _ag.GetEvent<ShowChannelSelectionEvent>().Unsubscribe(ShowChannelSelection);
    }
  }
}
