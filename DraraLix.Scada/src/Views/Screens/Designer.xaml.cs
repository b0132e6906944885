/*
 * A screen designer that lets controls be dragged, Ctrl-copied and panned on a canvas, zoomed with
 * the mouse wheel, and edited through a property grid. The view model receives the canvas at
 * construction. Its property-change notifications decide which object the property grid shows, and
 * that subscription is dropped on navigation away. Zoom scales a viewbox against dimensions
 * captured when it loads or resizes. Panning uses mouse capture on the screen grid between the
 * left button going down and coming up.
 */
using DraraLix.Scada.Interfaces;
using DraraLix.Scada.ViewModels;
using System;
using DraraLix.Common.ExtensionMethods;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using DraraLix.DataLayer.DataClasses;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Control = System.Windows.Controls.Control;
using DraraLix.Scada.Controls;

namespace DraraLix.Scada.Views.Screens
{
  /// <summary>
  /// Interaction logic for Designer.xaml
  /// </summary>
  public partial class Designer : INavigationAware
  {
    /// <summary>
    /// Current zoom factor. The wheel handler keeps it between 1 and roughly 10, in steps of 0.1.
    /// </summary>
    private double _zoomScale = 1.0;
    private readonly IDesignerViewModel _vmDesigner;
    private readonly IEventAggregator _ag;
    private Nullable<Point> rubberbandSelectionStartPoint = null;
    private int _newControlsCounter;
    private Point _movementOrigin;

    /// <summary>
    /// X holds the height and Y holds the width, the order in which the load and resize handlers
    /// store them.
    /// </summary>
    private Point _originalDimensions;

    public Designer(IEventAggregator ag, IDesignerViewModel vmDesigner)
    {
      _ag = ag;
      _vmDesigner = vmDesigner;
      InitializeComponent();

      DataContext = _vmDesigner;
      vmDesigner.DesignerCanvas = canvas;

      vmDesigner.PropertyChanged += _vmDesigner_PropertyChanged;
    }

    private void Screen_Drop(object sender, DragEventArgs e)
    {
      ScadaControl source = null;
      double sourceLeft = 0;
      double sourceTop = 0;
      double offsetX = 0;
      double offsetY = 0;
      double posX = 0;
      double posY = 0;
      double newPosX = 0;
      double newPosY = 0;

      string generator = null;
      ScadaControl newControl = null;

      try
      {
        if (!e.Handled)
        {
          source = (ScadaControl)e.Data.GetData("System.Windows.Controls.Control");
          if (source == null) return;
          sourceLeft = Canvas.GetLeft(source);
          sourceTop = Canvas.GetTop(source);
          // The offset keeps the control's position relative to the click point. With left 100,
          // ClickPoint.X 130 and a drop at X 200, offsetX is -30 and the new left is 170, so the
          // control moves by the 70 the pointer travelled.
          offsetX = sourceLeft - source.ClickPoint.X;
          offsetY = sourceTop - source.ClickPoint.Y;
          posX = e.GetPosition(canvas).X;
          posY = e.GetPosition(canvas).Y;
          newPosX = posX + offsetX;
          newPosY = posY + offsetY;

          // The copy is made only when KeyStates is exactly ControlKey; with any other key state
          // the control is moved instead.
          if (e.KeyStates == DragDropKeyStates.ControlKey)
          {
            // create a copy
            generator = (string)e.Data.GetData(DataFormats.StringFormat);
            newControl = _vmDesigner.CopyScadaControl(source, generator, newPosX, newPosY);
            newControl.Focus();
          }
          else
          {
            Canvas.SetLeft(source, newPosX);
            Canvas.SetTop(source, newPosY);
            source.Focus();
          }

        }
      }
      catch (Exception ex)
      {
        // Any failure during the drop is reported through the event aggregator instead of escaping
        // the drag-and-drop handler.
        _ag.ShowException(ex.Message, ex);
      }
    }

    private void _vmDesigner_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The property grid follows whichever of the screen or the selected control changed last.
      if (e.PropertyName == "DesignScreen")
        propertyGrid.SelectedObject = _vmDesigner.DesignScreen;
      if (e.PropertyName == "SelectedDesignControl")
        propertyGrid.SelectedObject = _vmDesigner.SelectedDesignControl;
    }

    private void Designer_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
      _vmDesigner.SelectedDesignControl = null;
    }

    private void Designer_OnMouseMove(object sender, MouseEventArgs e)
    {
      _vmDesigner.coordenadas = Mouse.GetPosition(canvas);
    }

    #region INavigationAware
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
      _vmDesigner.OnNavigatedTo(navigationContext);
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
      // Returning false makes navigation build a fresh Designer, and its constructor attaches the
      // PropertyChanged handler again.
      return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
      // Detaching here stops the shared view model from updating this view's property grid after
      // navigation away.
      _vmDesigner.PropertyChanged -= _vmDesigner_PropertyChanged;
      _vmDesigner.OnNavigatedFrom(navigationContext);
    }
    #endregion

    private void svMain_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      if (grdScreen != null)
        grdScreen.RenderTransformOrigin = new Point(0.5, 0.5);

      // Each wheel notch up adds 0.1 to the scale. Starting at 1.0 with a 600-high original, one
      // notch sets the viewbox height to 660.
      if (e.Delta > 0 && grdScreen != null && _zoomScale < 10)
      {
        _zoomScale = _zoomScale + 0.1;
        vbMain.Height = _originalDimensions.X * _zoomScale;
        vbMain.Width = _originalDimensions.Y * _zoomScale;
      }
      if (e.Delta < 0)
      {
        if (_zoomScale > 1 && grdScreen != null)
        {
          _zoomScale = _zoomScale - 0.1;
          // Subtracting 0.1 can land slightly below 1 through floating-point error, so the scale
          // is clamped back to exactly 1.
          if (_zoomScale < 1) _zoomScale = 1;
          vbMain.Height = _originalDimensions.X * _zoomScale;
          vbMain.Width = _originalDimensions.Y * _zoomScale;
        }
      }
      // Marking the wheel event handled keeps the ScrollViewer from also scrolling on the same
      // wheel input.
      e.Handled = true;
    }

    private void svMain_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      vbMain.Height = e.NewSize.Height;
      vbMain.Width = e.NewSize.Width;
      // The baseline is taken from ActualHeight and ActualWidth, which may still hold the
      // pre-resize layout at this point.
      _originalDimensions = new Point(vbMain.ActualHeight, vbMain.ActualWidth);
    }

    private void vbMain_Loaded(object sender, RoutedEventArgs e)
    {
      vbMain.Height = svMain.ActualHeight;
      vbMain.Width = svMain.ActualWidth;
      _originalDimensions = new Point(svMain.ActualHeight, svMain.ActualWidth);
    }

    private void vbMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (grdScreen != null)
      {
        _movementOrigin = e.GetPosition(svMain);
        // Capturing the mouse on the screen grid is what arms panning; the MouseMove handler does
        // nothing without it.
        grdScreen.CaptureMouse();
      }
    }

    private void vbMain_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
    }

    private void vbMain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      grdScreen.ReleaseMouseCapture();
    }

    private void vbMain_MouseMove(object sender, MouseEventArgs e)
    {
      Point temp = default(Point);
      Vector operation = default(Vector);

      if (!grdScreen.IsMouseCaptured) return;

      temp = e.GetPosition(svMain);
      // The scroll offsets move opposite to the pointer delta, so the content follows the drag.
      // _movementOrigin is reset each time so every move applies only its own increment.
      operation = temp - _movementOrigin;
      svMain.ScrollToHorizontalOffset(svMain.HorizontalOffset - operation.X);
      svMain.ScrollToVerticalOffset(svMain.VerticalOffset - operation.Y);
      _movementOrigin = temp;
    }

    private void btnCopy_OnClick(object sender, RoutedEventArgs e)
    {
      string generator = null;
      RadialGauge gauge = null;
      int value = 0;

      // The control's type name serves as the generator, and the copy is always placed at 10,10 on
      // the canvas.
      generator = _vmDesigner.SelectedDesignControl.GetType().Name;
      _vmDesigner.CopyScadaControl(_vmDesigner.SelectedDesignControl, generator, 10, 10);
      // Estúpido pero necesario, sino no se refresca el gauge.

      if (generator == "Gauge")
      {
        // The value is nudged on the selected source control, not on the new copy, and only when
        // it is a RadialGauge.
        gauge = _vmDesigner.SelectedDesignControl as RadialGauge;
        if (gauge != null)
        {
          value = gauge.Value;
          gauge.Value = value - 1;
          gauge.Value = value;
        }
      }
    }

  }
}
