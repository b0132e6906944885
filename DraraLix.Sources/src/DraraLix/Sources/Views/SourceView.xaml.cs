/*
 * Editor view for one data source, bound to the sources view model, with embedded history list and
 * graph views and a CefSharp browser. Each navigation in resets the tab, shows only the settings
 * panel that matches the source type, and points the browser at the view model's web URL.
 * Navigating away applies the changes unless Cancel was clicked first, stops the history
 * auto-refresh, and sends the browser to a fixed page before hiding it. The _isCancelled flag
 * links btnCancel_Click to OnNavigatedFrom. The _isOpened flag makes group changes count only
 * while the combo drop-down is open.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using CefSharp;
using CefSharp.Wpf;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Maps;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using Infragistics.Windows.Controls;
using DraraLix.Common.Events;
using DraraLix.Common.PublicClasses;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Sources.Interfaces;
using DraraLix.Sources.Views.History;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using ListBox = System.Windows.Controls.ListBox;
using MessageBox = System.Windows.MessageBox;
using RadioButton = System.Windows.Controls.RadioButton;
using Row = Infragistics.Controls.Grids.Row;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace DraraLix.Sources.Views
{
    public partial class SourceView : UserControl, INavigationAware
    {
        private readonly ISourcesViewModel _vm;
        private readonly IHistoryDataViewModel _histVm;

        /// <summary>
        /// _isCancelled lasts for one navigation only, because OnNavigatedFrom resets it. _isOpened
        /// is true only between DropDownOpened and DropDownClosed.
        /// </summary>
        bool _isCancelled = false, _isOpened;

        public SourceView(IUnityContainer uc, IEventAggregator ag, ISourcesViewModel vm, IHistoryDataViewModel histVm)
        {
            _vm = vm;
            _histVm = histVm;
            // The view model is put in Resources as well as DataContext, so XAML can reach it by
            // key from places outside the data context.
            Resources.Add("vm", _vm);
            DataContext = _vm;
            
            // This is set before InitializeComponent so that bindings format dates and numbers
            // with the current culture rather than WPF's default en-US.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();

            // The history views come from the container and are added in code to the placeholder
            // grids.
            var listView = uc.Resolve<HistoryList>();
            grdListRoot.Children.Add(listView);

            var graphView = uc.Resolve<HistoryGraph>();
            grdGraphRoot.Children.Add(graphView);


            // The token is not kept, so this view never unsubscribes from the event.
            ag.GetEvent<UnSelectChannelsEvent>().Subscribe(UnSelectChannels);
            InitializeBrowser();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // All six settings panels are hidden first. For a source type not handled below, none
            // is shown and lblTag keeps its previous text.
            tabSource.SelectedIndex = 0;
            grdModbusTcpSettings.Visibility = Visibility.Hidden;
            grdModbusRtuSettings.Visibility = Visibility.Hidden;
            grdOpcSettings.Visibility = Visibility.Hidden;
            grdSmartcontrolSettings.Visibility = Visibility.Hidden;
            grdEclSettings.Visibility = Visibility.Hidden;
            grdSmartLoggerSettings.Visibility = Visibility.Hidden;

            switch (_vm.Source.Type)
            {
                case SourceType.ModbusTcp:
                    grdModbusTcpSettings.Visibility = Visibility.Visible;
                    lblTag.Content = Constants.TagId;
                    break;

                case SourceType.ModbusRtu:
                    grdModbusRtuSettings.Visibility = Visibility.Visible;
                    lblTag.Content = Constants.TagId;
                    break;

                case SourceType.Opc:
                    grdOpcSettings.Visibility = Visibility.Visible;
                    lblTag.Content = Constants.TagId;
                    break;

                case SourceType.Smartcontrol:
                    grdSmartcontrolSettings.Visibility = Visibility.Visible;
                    lblTag.Content = Constants.TagId;
                    break;

                case SourceType.Ecl:
                    grdEclSettings.Visibility = Visibility.Visible;
                    // Ecl is the only type that uses a different tag label.
                    lblTag.Content = Constants.TagIdEcl;
                    break;

                case SourceType.SmartLogger:
                    grdSmartLoggerSettings.Visibility = Visibility.Visible;
                    lblTag.Content = Constants.TagId;
                    break;
            }

            // With no web URL, the browser keeps whatever address and visibility it already had.
            if (string.IsNullOrEmpty(_vm.WebUrl)) return;
            webBrowser.Address = _vm.WebUrl;
            webBrowser.Visibility = Visibility.Visible;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public async void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (!_isCancelled)
            {
                // Changes are applied on every navigation away unless Cancel set the flag just
                // before.
                await _vm.ApplyCommand.Execute();
            }

            // The flag is cleared so that the next navigation away applies again.
            _isCancelled = false;

            _histVm.AutomaticRefreshTimerEnabled = false;

            //Navigates to home page in order to fire off window.close event.
            webBrowser.Address = "http://portal.example/DraraLix/ErrorLog.aspx";
            // The loop polls at most five times at 100 ms, so it waits about half a second for the
            // page to finish loading.
            var j = 0;
            while (webBrowser.IsLoading && j < 5)
            {
                await Task.Delay(100);
                j++;
            }

            //Remove browser after shutdown, to remove CPU overhead off Javascript closed tabs.
            webBrowser.Visibility = Visibility.Hidden;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _isCancelled = true;
        }

        private void xwgChannels_CellClicked(object sender, CellClickedEventArgs e)
        {
            // Any click clears the row's cell style.
            e.Cell.Row.CellStyle = null;

            // Only a click in the Active column toggles the channel's Active flag, and only when
            // the grid's active item is a Channel.
            if (e.Cell.Column.Key != Constants.Active) return;
            var grd = sender as XamGrid;
            if (grd == null) return;
            var channel = grd.ActiveItem as Channel;
            if (channel == null) return;
            channel.Active = !channel.Active;
        }

        private void lbLinks_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var link = lbLinks.SelectedItem as Link;
            if (link == null) return;
            if (link.Document == null) return;
            // A link whose text contains the HTTP marker and has a MIME type is not opened here.
            if (link.ToString().Contains(Constants.HttpString) && !string.IsNullOrWhiteSpace(link.MimeType)) return;

            // The document string goes to the shell, which opens it with whatever program is
            // registered for it.
            Process.Start(link.Document.ToString());
        }

        private void BtnBrowse_OnClick(object sender, RoutedEventArgs e)
        {
            var dlg = Dialogs.BrowserDocument.BrowseDocumentFile();
            var dlgSuccess = dlg.ShowDialog();
            if (dlgSuccess == true)
            {
                txtDocument.Text = dlg.FileName;
            }
        }
        
        private void cmbGroup_DropDownOpened(object sender, EventArgs e)
        {
            _isOpened = true;
        }

        private void cmbGroup_DropDownClosed(object sender, EventArgs e)
        {
            _isOpened = false;
        }
        
        private void cmbGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes caused by bindings while the drop-down is closed are ignored.
            if (!_isOpened) return;
            // These two lines write GroupId twice. The final value is the old one with surrounding
            // whitespace trimmed, so a null GroupId ends up as an empty string (" " trimmed).
            _vm.Source.GroupId = _vm.Source.GroupId + " ";
            _vm.Source.GroupId = _vm.Source.GroupId.Trim();
        }

        private void tabList_GotFocus(object sender, RoutedEventArgs e)
        {
            _histVm.ShowList = true;
        }

        private void tabGraph_GotFocus(object sender, RoutedEventArgs e)
        {
            _histVm.ShowList = false;
        }

        private void btnSelectArchiveDir_Click(object sender, RoutedEventArgs e)
        {
            var dFolder = Dialogs.BrowserFolder.BrowseFolder();
            // This is a WinForms folder dialog, so the result is checked against DialogResult.OK,
            // not a bool.
            if (dFolder.ShowDialog() == DialogResult.OK)
            {
                _vm.Source.ArchiveDirectory = dFolder.SelectedPath;
            }
        }

        private void MnuHome_OnClick(object sender, RoutedEventArgs e)
        {
            webBrowser.Address = _vm.WebUrl;
        }

        private void MnuTest_OnClick(object sender, RoutedEventArgs e)
        {
            webBrowser.Address = "http://portal.example/DraraLix/ErrorLog.aspx";
        }
        
        private void UnSelectChannels(object obj)
        {
            // Clears the row selection in all three channel grids whenever the unselect event is
            // published.
            foreach (var r in xwgChannels1.Rows) r.IsSelected = false;
            foreach (var r in xwgChannels2.Rows) r.IsSelected = false;
            foreach (var r in xwgChannels3.Rows) r.IsSelected = false;
        }

        private void InitializeBrowser()
        {
            webBrowser.LoadError += new EventHandler<LoadErrorEventArgs>((object sender, LoadErrorEventArgs args) =>
            {
                // Aborted loads are skipped so that they don't replace the page with an error
                // text.
                if (args.ErrorCode == CefErrorCode.Aborted) return; //Eliminates the odd abort call.
                var message = string.Format("Msg:\t{0}\r\nLine : {1:d}\r\nErr : {2}", args.FailedUrl, args.ErrorText,
                    args.ErrorCode);
                // The failed page is replaced by a plain text message showing the URL, the error
                // text and the error code, loaded under the failed URL.
                args.Frame.LoadStringForUrl(message, args.FailedUrl);
            });
        }
    }
}
