/*
 * Code-behind for a Prism navigation view that edits a source group, using ISourcesViewModel as
 * its binding context. The map is zoomed onto the view model's first location at three points:
 * when the view is built, when map tiles first become ready, and whenever a bound series reports a
 * property change. Leaving the view saves the view model in the background unless cancel was
 * pressed since the last time the view was left. A flag tracking whether the group drop-down is
 * open decides whether selection changes touch the parent group id.
 */
using Microsoft.Practices.Prism.Regions;
using DraraLix.Sources.Interfaces;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DraraLix.Sources.Views
{
    /// <summary>
    /// GroupView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GroupView : UserControl, INavigationAware
    {
        #region Field
        private readonly ISourcesViewModel _vm;
        /// <summary>
        /// Set by the cancel button, then read and cleared in OnNavigatedFrom, so one cancel skips
        /// exactly one save.
        /// </summary>
        private bool _isCancelled;
        /// <summary>
        /// True only between the drop-down opening and closing; selection changes outside that
        /// window are ignored.
        /// </summary>
        private bool _isOpened;
        /// <summary>
        /// Lets the tiles-ready handler re-zoom only on its first notification, so later tile loads
        /// leave the window as it is.
        /// </summary>
        private bool _firstTime = true;
        #endregion

        /// <summary>
        /// Initialize group source view
        /// </summary>
        /// <param name="vm">SourcesViewModel</param>
        public GroupView(ISourcesViewModel vm)
        {
            this._vm = vm;
            this.DataContext = vm;
            // Set before InitializeComponent so the bindings created from the XAML format with the
            // current culture.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            this.InitializeComponent();
            // Runs after InitializeComponent because it needs the xamMap control that the XAML
            // creates.
            this.ZoomToGeographicLocation();
        }

        #region Private Methods
        private void GeographicSymbolSeries_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this._vm != null)
            {
                // Indexer change notifications are skipped; every other property name re-zooms the
                // map.
                if (e.PropertyName == "Item[]") return;
                this.ZoomToGeographicLocation();
            }
        }

        private void xamMap_ImageTilesReady(object sender, EventArgs e)
        {
            if (this._firstTime)
            {
                this._firstTime = false;
                this.ZoomToGeographicLocation();
            }
        }

        private void ZoomToGeographicLocation()
        {
            if (this._vm == null) return;

            double maxLongitude = 0.0;
            double minLongitude = 0.0;
            double maxLatitude = 180.0;
            double minLatitude = 90.0;

            if (this._vm.Locations != null)
            {
                if (this._vm.Locations.Any())
                {
                    minLongitude = this._vm.Locations[0].Longitude - 0.01;
                    maxLongitude = this._vm.Locations[0].Latitude - 0.005;
                    maxLatitude = 0.02;
                    minLatitude = 0.01;
                }
            }

            // Rect takes x, y, width and height. With locations this gives a 0.02 by 0.01 box
            // centred on the first location only: longitude 10 and latitude 50 give x 9.99 and y
            // 49.995. Without locations the values stay 0, 0, 180, 90.
            System.Windows.Rect rect = new Rect(minLongitude, maxLongitude, maxLatitude, minLatitude);
            var zoomArea = this.xamMap.GetZoomFromGeographic(rect);
            this.xamMap.WindowRect = zoomArea;
        }

        #endregion
        #region INavigationAware Members
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance for every navigation to the view.
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (this._isCancelled == false)
            {
                // Save runs on a thread-pool task that is not awaited, so navigation continues
                // before it finishes.
                Task.Run(delegate { this._vm.Save(); });
            }
            this._isCancelled = false;
        }
        #endregion

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this._isCancelled = true;
        }

        private void cmbGroup_DropDownOpened(object sender, EventArgs e)
        {
            this._isOpened = true;
        }

        private void cmbGroup_DropDownClosed(object sender, EventArgs e)
        {
            this._isOpened = false;
        }

        private void cmbGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this._isOpened == true)
            {
                // Appending a space and trimming it again raises change notifications on the parent group
                // without keeping a new value, but only for user picks made while the drop-down is
                // open.
                this._vm.Group.ParentGroupId = this._vm.Group.ParentGroupId + " ";
                this._vm.Group.ParentGroupId = this._vm.Group.ParentGroupId.Trim();
            }
        }
    }
}
