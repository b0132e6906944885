/*
 * Shows one stored SCADA screen as a Prism region view. On navigation in, it subscribes to popup
 * graph events, passes the context to the view model, turns each stored screen control into a WPF
 * element on the canvas, and sets the background image. Elements are started when the control
 * loads, and stopped before a rebuild and on navigation away. Clicking a data element selects it
 * and runs the view model's popup graph command. A ShowPopupGraphEvent message points the shared
 * history view model at one channel and overlays a dialog with its graph. The mouse wheel zooms by
 * resizing the viewbox against the viewer size, and a left-button drag pans the scroll viewer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Resources.Classes;
using DraraLix.Scada.Controls;
using DraraLix.Scada.Interfaces;
using DraraLix.Scada.Views.History;
using Image = DraraLix.Scada.Controls.ImageElement;

namespace DraraLix.Scada.Views.Screens {
    public partial class Screen : INavigationAware, IRegionMemberLifetime {
        readonly IUnityContainer _container;
        readonly IEventAggregator _ag;
        /// <summary>
        /// _movementOrigin is the last pointer position, in scroll viewer coordinates, during a
        /// drag. _originalDimensions holds the viewbox width (X) and height (Y) at zoom 1, and is
        /// set whenever the viewer resizes.
        /// </summary>
        Point _movementOrigin, _originalDimensions;
        readonly IScreensViewModel _vm;
        readonly IHistoryViewModel _histVm;
        /// <summary>
        /// Zoom multiplier applied to _originalDimensions. The wheel handler keeps it from 1 up to
        /// about 10, in steps of 0.1.
        /// </summary>
        double _zoomScale = 1;
        /// <summary>
        /// The popup dialog while it is in grdRoot, and null once OK has removed it.
        /// </summary>
        DraraLixDialogWindow _popupGraph;

        public Screen(IUnityContainer container, IEventAggregator ag, IScreensViewModel vm, IHistoryViewModel histVm) {
            _container = container;
            _ag = ag;
            _vm = vm;
            _histVm = histVm;
            // The DataContext is set before InitializeComponent, so the XAML bindings resolve
            // against the view model as soon as they are created.
            DataContext = _vm;
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the canvas from _vm.Screen.Controls and returns early when there is no view
        /// model or screen. Images and devices are inserted at index 0, so they sit beneath
        /// everything else. Each hot spot is inserted at the count of images and devices seen so
        /// far, which places it above them but below the appended elements. For example, the stored
        /// order Image, HotSpot, Image gives [image2, image1, hotspot].
        /// </summary>
        void BuildScreen() {
            var myImageCount = 0;

            if (_vm?.Screen == null) return;
            // Elements still on the canvas are stopped before being cleared, so their Stop runs
            // before they are dropped.
            StopScreen();
            canvas.Children.Clear();

            foreach (var element in _vm.Screen.Controls) {

                //DateTimeElement
                if (element is ScreenDateTimeElement) {
                    var dateTimeElement = new DateTimeElement((ScreenDateTimeElement)element);
                    canvas.Children.Add(dateTimeElement);
                }

                //NumericDisplay
                if (element is ScreenNumericDisplay) {
                    var numericDisplay = new NumericDisplay((ScreenNumericDisplay)element);
                    // A preview handler fires before the element's own mouse handling. The
                    // selection is set first so that the command sees the clicked element. Each
                    // closure captures its own loop local.
                    numericDisplay.PreviewMouseLeftButtonDown += delegate {
                        _vm.SelectedScreenControl = numericDisplay;
                        _vm.ShowPopupGraphCommand.Execute();
                    };
                    canvas.Children.Add(numericDisplay);
                }

                //State led
                if (element is ScreenStateLed) {
                    var stateLed = new StateLed((ScreenStateLed)element);
                    stateLed.PreviewMouseLeftButtonDown += delegate {
                        _vm.SelectedScreenControl = stateLed;
                        _vm.ShowPopupGraphCommand.Execute();
                    };
                    canvas.Children.Add(stateLed);
                }

                //Switch
                if (element is ScreenSwitch) {
                    var switchElectrical = new SwitchElectrical((ScreenSwitch)element);
                    switchElectrical.PreviewMouseLeftButtonDown += delegate {
                        _vm.SelectedScreenControl = switchElectrical;
                        _vm.ShowPopupGraphCommand.Execute();
                    };
                    canvas.Children.Add(switchElectrical);
                }
                
                //ValueDisplay
                if (element is ScreenValueDisplay) {
                    var valueDisplay = new ValueDisplay((ScreenValueDisplay)element);
                    valueDisplay.PreviewMouseLeftButtonDown += delegate {
                        _vm.SelectedScreenControl = valueDisplay;
                        _vm.ShowPopupGraphCommand.Execute();
                    };
                    canvas.Children.Add(valueDisplay);
                }

                //RadialGauge
                if (element is ScreenRadialGauge) {
                    var radialGauge = new RadialGauge((ScreenRadialGauge)element);
                    radialGauge.PreviewMouseLeftButtonDown += delegate {
                        _vm.SelectedScreenControl = radialGauge;
                        _vm.ShowPopupGraphCommand.Execute();
                    };
                    canvas.Children.Add(radialGauge);
                }

                //LevelIndicator
                if (element is ScreenLevelIndicator) {
                    var levelIndicator = new LevelIndicator((ScreenLevelIndicator)element);
                    levelIndicator.PreviewMouseLeftButtonDown += delegate {
                        _vm.SelectedScreenControl = levelIndicator;
                        _vm.ShowPopupGraphCommand.Execute();
                    };
                    canvas.Children.Add(levelIndicator);
                }

                //TextElement
                if (element is ScreenTextElement) {
                    var textElement = new TextElement(((ScreenTextElement)element));
                    canvas.Children.Add(textElement);
                }

                //ToggleSwitch
                if (element is ScreenToggleSwitch) {
                    var toggleSwitch = new ToggleSwitch(((ScreenToggleSwitch)element));
                    canvas.Children.Add(toggleSwitch);
                }

                //PushButton
                if (element is ScreenPushButton) {
                    var pushButton = new PushButton(((ScreenPushButton)element));
                    canvas.Children.Add(pushButton);
                }

                //HotSpot
                if (element is ScreenHotSpot) {
                    var hotSpot = new HotSpot((ScreenHotSpot)element, _container);
                    // A transparent background, unlike a null one, lets the whole hot spot area
                    // take mouse clicks while staying invisible.
                    hotSpot.Cursor = Cursors.Hand;
                    hotSpot.Background = Brushes.Transparent;
                    hotSpot.BorderBrush = Brushes.Transparent;
                    canvas.Children.Insert(myImageCount, hotSpot);
                }

                //Image
                if (element is ScreenImage) {
                    // Counted so that hot spots met later are inserted just above every image and
                    // device placed so far.
                    myImageCount++;
                    var image = new Image((ScreenImage)element, _container);
                    canvas.Children.Insert(0, image);
                }

                //Device
                if (element is ScreenDeviceElement) {
                    myImageCount++;
                    var device = new DeviceElement((ScreenDeviceElement)element, _container);
                    canvas.Children.Insert(0, device);
                }

                //GraphElement
                if (element is ScreenGraphElement) {
                    var hotSpot = new GraphElement((ScreenGraphElement)element);
                    hotSpot.Cursor = Cursors.Cross;
                    canvas.Children.Add(hotSpot);
                }
            }
        }

        /// <summary>
        /// When the screen has no background image, the current source is left as it was.
        /// </summary>
        void SetBackground() {
            if (_vm?.Screen == null) return;
            if (_vm.Screen.BackgroundImage != null) 
                imgBackground.Source = _vm.Screen.BackgroundImage;
        }

        /// <summary>
        /// Runs on Loaded and calls Start on each element type that has one. Text elements, images
        /// and devices are not started here.
        /// </summary>
        void StartScreen() {
            foreach (var element in canvas.Children) {
                if (element is DateTimeElement) 
                    ((DateTimeElement)element).Start();
                
                if (element is LevelIndicator) 
                    ((LevelIndicator)element).Start();
                
                if (element is NumericDisplay) 
                    ((NumericDisplay)element).Start();

                if (element is StateLed) 
                    ((StateLed)element).Start();

                if (element is SwitchElectrical) 
                    ((SwitchElectrical)element).Start();

                if (element is RadialGauge) 
                    ((RadialGauge)element).Start();

                if (element is ValueDisplay) 
                    ((ValueDisplay)element).Start();

                if (element is ToggleSwitch) 
                    ((ToggleSwitch)element).Start();

                if (element is PushButton) 
                    ((PushButton)element).Start();

                if (element is HotSpot)
                    ((HotSpot)element).Start();

                if (element is GraphElement)
                    ((GraphElement)element).Start();
            }
        }

        /// <summary>
        /// Called from BuildScreen before the canvas is cleared and from OnNavigatedFrom. Only the
        /// types tested here get a Stop call.
        /// </summary>
        void StopScreen() {
            foreach (var element in canvas.Children) {
                if (element is DateTimeElement) 
                    ((DateTimeElement)element).Stop();
                
                if (element is GraphElement) 
                    ((GraphElement)element).Stop();

                if (element is LevelIndicator) 
                    ((LevelIndicator)element).Stop();

                if (element is NumericDisplay) 
                    ((NumericDisplay)element).Stop();

                if (element is StateLed) 
                    ((StateLed)element).Stop();

                if (element is SwitchElectrical) 
                    ((SwitchElectrical)element).Stop();

                if (element is RadialGauge) 
                    ((RadialGauge)element).Stop();

                if (element is ValueDisplay) 
                    ((ValueDisplay)element).Stop();
            }
        }

        /// <summary>
        /// Points the shared history view model at the message's single source and channel. It
        /// hides the list and replaces any selected channels with just this one. The range runs
        /// from 24 hours ago to one hour ahead. The dialog is sized to 14/15 of this view, so a
        /// 1500 by 900 view gives 1400 by 840.
        /// </summary>
        async void ShowPopupGraph(ShowPopupGraphMessage message) {
            _histVm.ShowList = false;
            _histVm.Source = message.Source;
            _histVm.Channel = message.Channel;
            _histVm.SelectedChannels.Clear();
            var channel = new SelectionGroupChannel {
                SourceId = message.Source.Id,
                ChannelId = message.Channel.Id,
                Source = message.Source,
                Channel = message.Channel
            };
            _histVm.SelectedChannels.Add(channel);
            _histVm.StartDate = DateTime.Now.AddHours(-24);
            _histVm.EndDate = DateTime.Now.AddHours(1);
            _popupGraph = new DraraLixDialogWindow {
                Visibility = Visibility.Hidden,
                MinimizeButtonVisibility = Visibility.Hidden,
                StartupPosition = Infragistics.Controls.Interactions.StartupPosition.Manual,
                Width = ActualWidth - (ActualWidth / 15),
                Height = ActualHeight - (ActualHeight / 15),
                AllowMove = true
            };
            // A resource reference looks the style key up dynamically, so the dialog picks up the
            // style wherever the resource is defined or later replaced.
            _popupGraph.SetResourceReference(StyleProperty, "DraraLixDialogWindowStyle");
            var control = new PopupGraph(_histVm);
            // OK is the only way this code removes the dialog again; see btnOk_Click.
            control.btnOk.Click += btnOk_Click;
            _popupGraph.Content = control;
            // The dialog is a child of the root grid rather than a separate window, so it is
            // layered over the screen inside this view.
            grdRoot.Children.Add(_popupGraph);
            _histVm.HistoryList = null;
            _histVm.SelectionIsDirty = true;
            // The history is loaded only after the control is attached and the selection is
            // marked as changed, so the graph is built anew.
            await _histVm.LoadHistoryCommand.Execute();
        }

        #region Interface (IRegionMemberLifetime & INavigationAware)

        /// <summary>
        /// Returning false lets Prism remove this view from the region on navigation away, so each
        /// visit gets a fresh Screen instance.
        /// </summary>
        public bool KeepAlive {
            get {
                return false;
            }
        }

        /// <summary>
        /// The order matters. The view model must process the navigation context before BuildScreen
        /// and SetBackground read _vm.Screen.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext) {
            _ag.GetEvent<ShowPopupGraphEvent>().Subscribe(ShowPopupGraph);
            _vm.OnNavigatedTo(navigationContext);
            BuildScreen();
            SetBackground();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext) {
            // The view model sees the context, but its result is ignored. Returning false stops
            // Prism from reusing this instance for any navigation request.
            _vm.IsNavigationTarget(navigationContext);
            return false;
        }

        /// <summary>
        /// Elements are stopped and the handler is unsubscribed, so a view that has left the region
        /// no longer reacts to popup graph messages.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext) {
            StopScreen();
            _vm.OnNavigatedFrom(navigationContext);
            _ag.GetEvent<ShowPopupGraphEvent>().Unsubscribe(ShowPopupGraph);
        }

        #endregion

        /// <summary>
        /// Zooms around the centre. Wheel up adds 0.1 while the scale is below 10, and wheel down
        /// subtracts 0.1 but never goes below 1. For example, a base size of 970 by 570 at scale
        /// 1.2 gives a 1164 by 684 viewbox. The event is marked handled so the scroll viewer does
        /// not also scroll.
        /// </summary>
        private void svMain_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            if (grdScreen != null) grdScreen.RenderTransformOrigin = new Point(.5, .5);
            if (e.Delta > 0) {
                if (grdScreen != null && _zoomScale < 10) {
                    _zoomScale +=  .1;
                    vbMain.Width = _originalDimensions.X * _zoomScale;
                    vbMain.Height = _originalDimensions.Y * _zoomScale;
                }
            }
            if (e.Delta < 0) {
                if (_zoomScale > 1 && grdScreen != null) {
                    _zoomScale -= .1;
                    // Subtracting 0.1 in floating point can land just under 1, so the scale is
                    // clamped back to exactly 1.
                    if (_zoomScale < 1) _zoomScale = 1;
                    vbMain.Width = _originalDimensions.X * _zoomScale;
                    vbMain.Height = _originalDimensions.Y * _zoomScale;
                }
            }
            e.Handled = true;
        }

        private void svMain_SizeChanged(object sender, SizeChangedEventArgs e) {
            // The viewbox follows the viewer size and keeps 30 pixels clear, so scroll
            // bars do not appear at a zoom of 1. The new size then becomes the base for zooming.
            vbMain.Width = e.NewSize.Width - 30;
            vbMain.Height = e.NewSize.Height - 30;
            // This size becomes the zoom base. A resize therefore resets the viewbox to zoom-1
            // dimensions, while _zoomScale itself is kept.
            _originalDimensions = new Point(vbMain.Width, vbMain.Height);
        }

        /// <summary>
        /// Records where a drag starts and captures the mouse on grdScreen, so move events keep
        /// arriving even when the pointer leaves the element.
        /// </summary>
        private void vbMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (grdScreen != null) {
                _movementOrigin = e.GetPosition(svMain);
                grdScreen.CaptureMouse();
            }
        }

        /// <summary>
        /// Ends the drag started in vbMain_MouseLeftButtonDown. The move handler stops scrolling
        /// once capture is gone.
        /// </summary>
        private void vbMain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            grdScreen.ReleaseMouseCapture();
        }

        /// <summary>
        /// Pans only while grdScreen holds the capture. Offsets move opposite to the pointer, so
        /// the content follows the hand: dragging 20 pixels right lowers the horizontal offset by
        /// 20. The origin is reset on every move, so each delta is measured from the previous
        /// event.
        /// </summary>
        private void vbMain_MouseMove(object sender, MouseEventArgs e) {
            Point pos = default(Point);
            Vector vecmovement = default(Vector);
            if (!grdScreen.IsMouseCaptured) return;
            pos = e.GetPosition(svMain);
            vecmovement = pos - _movementOrigin;
            svMain.ScrollToHorizontalOffset(svMain.HorizontalOffset - vecmovement.X);
            svMain.ScrollToVerticalOffset(svMain.VerticalOffset - vecmovement.Y);
            _movementOrigin = pos;
        }
        
        /// <summary>
        /// Starts the elements that BuildScreen placed on the canvas.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            StartScreen();
        }

        /// <summary>
        /// Empties the shared history selection and removes the dialog from the root grid. The next
        /// ShowPopupGraph call builds a new one.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e) {
            _histVm.SelectedChannels.Clear();
            grdRoot.Children.Remove(_popupGraph);
            _popupGraph = null;
        }

    }
}
