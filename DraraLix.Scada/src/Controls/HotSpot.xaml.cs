/*
 * Shows a stored ScreenHotSpot record as a WPF control placed on a Canvas. Its position, size,
 * colours, rotation and navigation target are all read from and written back to that record.
 * Property setters update the record first and then the inner shape bdHotSpot or the canvas
 * placement, and every change the record raises is raised again by the control. Clicking the shape
 * looks up the target screen by name, publishes its id and navigates the main region. This happens
 * only when the constructor received a container to resolve the event aggregator and region
 * manager from. Dragging with the left button pressed starts a drag-and-drop that carries the
 * control itself.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LogicNP.CryptoLicensing;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using DraraLix.Scada.Classes;

namespace DraraLix.Scada.Controls
{
    #region hot spot control
    /// <summary>
    /// Interaction logic for HotSpot.xaml
    /// </summary>
    public partial class HotSpot
    {
        #region fields
        /// <summary>
        /// Event aggregator and region manager both stay null when no container is passed, and
        /// bdHotSpot_MouseUp then returns at once, so the hot spot cannot navigate.
        /// </summary>
        private readonly IEventAggregator _ag;
        private readonly IRegionManager _rg;
        /// <summary>
        /// Colours used by Build; each keeps its previous value when the stored string does not
        /// convert, and the colour setters below do not update them.
        /// </summary>
        private Color _defaultColor;
        private Color _backgroundColor;
        /// <summary>
        /// The backing record that every property reads and writes through; internal, so other code
        /// in the assembly can reach it.
        /// </summary>
        internal readonly ScreenHotSpot _hotSpot;
        #endregion

        /// <summary>
        /// The container may be null. Build must come after InitializeComponent because it uses
        /// bdHotSpot, and the record is subscribed to last.
        /// </summary>
        public HotSpot(ScreenHotSpot hotSpot, IUnityContainer container)
        {
            _hotSpot = hotSpot;
            if (container != null)
            {
                this._ag = container.Resolve<IEventAggregator>();
                this._rg = container.Resolve<IRegionManager>();
            }
            this.InitializeComponent();
            this.Build();
            _hotSpot.PropertyChanged += _hotSpot_PropertyChanged;
        }
        #region properties
        /// <summary>
        /// Id and ScreenId are read-only pass-throughs to the record.
        /// </summary>
        public int Id
        {
            get
            {
                try
                {
                    return _hotSpot.Id;
                }
                catch (Exception ex)
                {
                    ex.LogException(this);
                    throw;
                }
            }
        }
        public int ScreenId
        {
            get
            {
                try
                {
                    return _hotSpot.ScreenId;
                }
                catch (Exception ex)
                {
                    ex.LogException(this);
                    throw;
                }
            }
        }
        public int XPos
        {
            get
            {
                try
                {
                    return _hotSpot.XPos;
                }
                catch (Exception ex)
                {
                    ex.LogException(this);
                    throw;
                }
            }
            // The record is written before Canvas.SetLeft so the stored value and the on-screen
            // position agree; YPos follows the same order with SetTop.
            set                
            {
                try
                {
                _hotSpot.XPos = value;
                Canvas.SetLeft(this, value);
                }
                catch (Exception ex)
                {
                    ex.LogException(this, value);
                    throw;
                }
            }
        }
        public int YPos
        {
            get
            {
                try
                {
                    return _hotSpot.YPos;
                }
                catch (Exception ex)
                {
                    ex.LogException(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _hotSpot.YPos = value;
                    Canvas.SetTop(this, value);
                }
                catch (Exception ex)
                {
                    ex.LogException(this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// A stored string that ToColor cannot convert reads back as opaque black.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                object color = null;
                try
                {
                    color = _hotSpot.DefaultColor.ToColor();
                    if (color != null) return (Color)color;
                    return Color.FromRgb(0, 0, 0);
                }
                catch (Exception ex)
                {
                    ex.LogException(this, color);
                    throw;
                }
            }
            // The colour is stored in its string form, and the stroke is repainted directly rather
            // than through _defaultColor.
            set
            {
                try
                {
                    _hotSpot.DefaultColor = value.ToString();
                    bdHotSpot.Stroke = value.ToBrush();
                }
                catch (Exception ex)
                {
                    ex.LogException(this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// Same pattern as BorderColor, but for the fill: unconvertible strings read as opaque
        /// black, and the setter repaints Fill.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                object color = null;
                try
                {
                    color = _hotSpot.BackgroundColor.ToColor();
                    if (color != null) return (Color)color;
                    return Color.FromRgb(0, 0, 0);
                }
                catch (Exception ex)
                {
                    ex.LogException(this, color);
                    throw;
                }
            }
            set
            {
                try
                {
                    _hotSpot.BackgroundColor = value.ToString();
                    bdHotSpot.Fill = value.ToBrush();
                }
                catch (Exception ex)
                {
                    ex.LogException(this, value);
                    throw;
                }
            }
        }
        public double Angle
        {
            get
            {
                try
                {
                    return _hotSpot.Angle;
                }
                catch (Exception ex)
                {
                    ex.LogException(this);
                    throw;
                }
            }
            // The value is stored, and anything within 0.1 of 360 or -360 is reset to 0 before the
            // rotation is built. For example, 359.95 becomes 0, but 359.8 and 370 are kept as they
            // are.
            set
            {
                try
                {
                    _hotSpot.Angle = value;
                    const double epsilon = 0.1; // floating-point comparison epsilon
                    if (Math.Abs(_hotSpot.Angle - 360) < epsilon || Math.Abs(_hotSpot.Angle - -360) < epsilon) _hotSpot.Angle = 0;
                    RenderTransform = _hotSpot.Angle.GetRotate();
                }
                catch (Exception ex)
                {
                    ex.LogException(this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// The Xceed property grid offers the choices from ScreenItemsSource for this property.
        /// </summary>
        [ItemsSource(typeof(ScreenItemsSource))]
        public string NavigateToScreen
        {
            get
            {
                try
                {
                    return _hotSpot.NavigateToScreen;
                }
                catch (Exception ex)
                {
                    ex.LogException(this);
                    throw;
                }
            }
            // A screen target and a document target exclude each other. A non-empty screen clears
            // a non-empty document and raises its change so bound editors refresh. An empty value
            // leaves the document untouched.
            set
            {
                try
                {
                    _hotSpot.NavigateToScreen = value;
                    if (!value.IsNullOrEmpty() && !_hotSpot.NavigateToDocument.IsNullOrEmpty())
                    {
                        _hotSpot.NavigateToDocument = null;
                        OnPropertyChanged(()=>NavigateToDocument);
                    }
                }
                catch (Exception ex)
                {
                    ex.LogException(this, value);
                    throw;
                }
            }
        }
        public string NavigateToDocument
        {
            get
            {
                try
                {
                    return _hotSpot.NavigateToDocument;
                }
                catch (Exception ex)
                {
                    ex.LogException(this);
                    throw;
                }
            }
            // The mirror of NavigateToScreen: a non-empty document clears any screen target and
            // raises its change.
            set
            {
                try
                {
                    _hotSpot.NavigateToDocument = value;
                    if (!value.IsNullOrEmpty() && !_hotSpot.NavigateToScreen.IsNullOrEmpty())
                    {
                        _hotSpot.NavigateToScreen = null;
                        OnPropertyChanged(() => NavigateToScreen);
                    }
                }
                catch (Exception ex)
                {
                    ex.LogException(this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Raises each record change again under the same property name, so bindings on this
        /// control also see edits made straight to the record.
        /// </summary>
        void _hotSpot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                OnPropertyChanged(e.PropertyName);
            }
            catch (Exception ex)
            {
                ex.LogException(this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// Any mouse move with the left button held starts a drag. The data carries the string
        /// "HotSpot" as a marker and the control itself under "Control", for a drop target to copy
        /// or move. DoDragDrop returns only when the drag ends.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            DataObject d = null;
            try
            {
                base.OnMouseMove(e);

                // If the hot spot is pressed then initialise a drag and drop.
                if (e.LeftButton != MouseButtonState.Pressed) return;

                d = new DataObject();
                d.SetData(DataFormats.StringFormat, "HotSpot");
                d.SetData("Control", this);

                DragDrop.DoDragDrop(this, d, DragDropEffects.Copy | DragDropEffects.Move);
            }
            catch (Exception ex)
            {
                ex.LogException(this, e, d);
                throw;
}


        }

        /// <summary>
        /// When the hot spot is resized also resize the default border.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // Size is stored truncated to whole pixels, e.g. 120.7 becomes 120. The null
                // checks cover resizes before the record is set.
                if (_hotSpot != null) _hotSpot.Height =  (int) (e.NewSize.Height);
                if (_hotSpot != null) _hotSpot.Width = (int) (e.NewSize.Width);
                // The inner shape is 6 smaller than the control in each dimension, with a floor of
                // 1. For example, 50 gives 44, while 6 or 4 give 1 because the difference is not
                // above 0.
                bdHotSpot.Height = e.NewSize.Height - 6 > 0 ? e.NewSize.Height - 6 : 1;
                bdHotSpot.Width = e.NewSize.Width - 6 > 0 ? e.NewSize.Width - 6 : 1;
            }
            catch (Exception ex)
            {
                ex.LogException(this, sender, e);
                throw;
            }
        }

        #region event handlers
        private void bdHotSpot_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DraraLixDbContext db = null;
            Screen screen = null;
            try
            {
                // Without a container there is no aggregator or region manager to navigate with.
                if (_ag == null || _rg == null) return;
                if (!NavigateToScreen.IsNullOrEmpty())
                {
                    // These three names are built-in views, not rows in the Screen table, and no
                    // database lookup is made. The client has no such views, so the click ends here.
                    if (NavigateToScreen == "Review Alarms" ||
                        NavigateToScreen == "History" ||
                        NavigateToScreen == "Alarm State")
                    {
                        return;
                    }
                }
                // A hot spot with no screen target does nothing on click.
                if (this.NavigateToScreen.IsNullOrEmpty() || _ag == null || _rg == null) return;

                // A fresh context is opened per click and disposed by the using block. The first
                // screen whose Name equals the target is used, and no match means no navigation.
                using (db = new DraraLixDbContext())
                {
                    screen =
                      db.Screens.FirstOrDefault(i => i.Name == this.NavigateToScreen);
                    if (screen != null)
                    {
                      // The screen's id is published, then the region navigates.
                      _ag.GetEvent<CurrentScreenChangedEvent>().Publish(new CurrentScreenChangedMessage(screen.Id));
                      _rg.RequestNavigate(DraraLix.Scada.Resources.ApplicationResources.MainRegion, DraraLix.Scada.Resources.ApplicationResources.ScadaViewName);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.LogException(this, sender, e, db, screen);
throw;
            }
        }
        #endregion

        /// <summary>
        /// The reverse of SetCanvasLocation: reads the control's canvas position back into the
        /// record, truncated to int. It keeps the record current after the control is moved on the
        /// canvas.
        /// </summary>
        public override void LocationChanged()
        {
            try
            {
            _hotSpot.XPos = (int) Canvas.GetLeft(this);
            _hotSpot.YPos = (int) Canvas.GetTop(this);
            }
            catch (Exception ex)
            {
                ex.LogException(this);
                throw;
            }
        }

        /// <summary>
        /// Pushes the stored position onto the canvas. Build calls it so a new control appears
        /// where the record says.
        /// </summary>
        public override void SetCanvasLocation()
        {
            try
            {
            Canvas.SetLeft(this, _hotSpot.XPos);
            Canvas.SetTop(this, _hotSpot.YPos);
            }
            catch (Exception ex)
            {
                ex.LogException(this);
                throw;
            }
        }

        /// <summary>
        /// Start and Stop only enable or disable the inner shape. A disabled WPF element receives
        /// no mouse input, so clicks on the shape are not delivered while it is stopped.
        /// </summary>
        public void Start()
        {
            try
            {
            bdHotSpot.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ex.LogException(this);
                throw;
            }
        }

        public void Stop()
        {
            try
            {
            bdHotSpot.IsEnabled = false;
            }
            catch (Exception ex)
            {
                ex.LogException(this);
                throw;
            }
        }

        /// <summary>
        /// Sizes the control and rotates it from the stored angle, which is not reset at ±360 here
        /// as the Angle setter does. It then paints stroke and fill from the stored colour strings
        /// and places the control on the canvas.
        /// </summary>
        private void Build()
        {
            object color = null;
            try
            {
                this.Width = _hotSpot.Width;
                this.Height = _hotSpot.Height;
                this.RenderTransform = _hotSpot.Angle.GetRotate();
                color = _hotSpot.DefaultColor.ToColor();
                if (color != null) _defaultColor = (Color)color;
                bdHotSpot.Stroke = _defaultColor.ToBrush();
                color = _hotSpot.BackgroundColor.ToColor();
                if (color != null) _backgroundColor = (Color)color;
                bdHotSpot.Fill = _backgroundColor.ToBrush();
                this.SetCanvasLocation();
            }
            catch (Exception ex)
            {
                ex.LogException(this, color);
                throw;
            }
        }
        }
        #endregion
}
