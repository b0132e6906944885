/*
 * Hosts the events view model and listens on the aggregator for ShowScopeAndTenMsGraphEvent. Each
 * such event opens a ScopeAndTenMs graph panel inside this view's own grid rather than as a
 * separate top-level window. Every request resolves a fresh view model from the Unity container
 * and wraps a new ScopeAndTenMsGraph in a header-less dialog window added to grdMain. The graph's
 * OK button removes that window again.
 */
#region Using

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Controls.Interactions;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using DraraLix.Common;
using DraraLix.Common.Events;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.Resources.Classes;

#endregion

namespace DraraLix.PowerQuality.Views
{
    public partial class EventsView : UserControl
    {
        /// <summary>
        /// Kept so each request can resolve a new graph view model.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Holds the most recently opened panel; btnOk_Click removes the window referenced here.
        /// </summary>
        private DraraLixDialogWindow _scopeAndTenMsGraphWindow;
        private ScopeAndTenMsGraph _scopeAndTenMsGraphView;

        #region Ctors

        public EventsView(IUnityContainer container, IEventAggregator ag, IEventsViewModel vm)
        {
            _container = container;
            this.DataContext = vm;
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            Utilities.Win10LooksForSomeControls(this, "Grid");
            Utilities.Win10LooksForSomeControls(xwgMain, "Grid");
            // The event payload is the title written into the panel's title text.
            ag.GetEvent<ShowScopeAndTenMsGraphEvent>().Subscribe(ShowScopeAndTenMsGraph);
        }
        #endregion
        public void ShowScopeAndTenMsGraph(string title)
        {
            IScopeAndTenMsViewModel vm = _container.Resolve<IScopeAndTenMsViewModel>();
            _scopeAndTenMsGraphWindow = new DraraLixDialogWindow
            {
                WindowState = Infragistics.Controls.Interactions.WindowState.Normal,
                Visibility = Visibility.Hidden,
                StartupPosition = StartupPosition.Manual,
                IsMoveable = true
            };

            _scopeAndTenMsGraphWindow.SetResourceReference(StyleProperty, "NoHeaderWindow");
            _scopeAndTenMsGraphView = new ScopeAndTenMsGraph(vm);
            _scopeAndTenMsGraphView.btnOk.Click += btnOk_Click;
            _scopeAndTenMsGraphView.txtTitle.Text = title;
            _scopeAndTenMsGraphWindow.Content = _scopeAndTenMsGraphView;
            // The panel takes 90% of this view's current rendered size: an ActualWidth of 1000
            // gives 1000 - 100 = 900; it is placed at the left edge, 3 units from the top.
            _scopeAndTenMsGraphWindow.Width = ActualWidth - ActualWidth / 10;
            _scopeAndTenMsGraphWindow.Height = ActualHeight - ActualHeight / 10;
            _scopeAndTenMsGraphWindow.Left = 0;
            _scopeAndTenMsGraphWindow.Top = 3;
            _scopeAndTenMsGraphWindow.BorderThickness = new Thickness(0);
            _scopeAndTenMsGraphWindow.Margin = new Thickness(4);
            // Adding the window to grdMain makes it a child of this view's layout instead of a
            // separate window.
            grdMain.Children.Add(_scopeAndTenMsGraphWindow);
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Removing it from the grid is what closes the panel; clearing the field drops the
            // reference to it.
            grdMain.Children.Remove(_scopeAndTenMsGraphWindow);
            _scopeAndTenMsGraphWindow = null;
        }
    }
}
