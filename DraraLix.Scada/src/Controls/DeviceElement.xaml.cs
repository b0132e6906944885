/*
 * Places an image on a screen canvas and keeps it in step with a ScreenDeviceElement record.
 * Position, rotation, size and image path are written through to the record as they change, and
 * the record's own change notifications are re-raised from this control. The constructor loads the
 * record's picture through Build and then subscribes to the record, so the record must not be
 * null. The container is optional and only supplies the event aggregator and region manager.
 * Moving the mouse with the left button held starts a drag that carries the image path and the
 * control itself.
 */
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.Scada.Classes;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DraraLix.DataLayer.DataClasses;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.PubSubEvents;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// Interaction logic for DeviceElement.xaml
    /// </summary>
    public partial class DeviceElement : ScadaControl
    {
        private readonly IEventAggregator _ag;
        private readonly IRegionManager _rg;
        internal readonly ScreenDeviceElement _imageElement;
      
        public DeviceElement(ScreenDeviceElement imageElement, IUnityContainer container)
        {
            this._imageElement = imageElement;
            if (container != null)
            {
                _ag = container.Resolve<IEventAggregator>();
                _rg = container.Resolve<IRegionManager>();
            }

            // InitializeComponent must run before Build, which uses the image element it creates.
            InitializeComponent();
            Build();

            _imageElement.PropertyChanged += new PropertyChangedEventHandler(_imageElement_PropertyChanged);
        }

        public int Id { get { return this._imageElement.Id; } }

        public int ScreenId { get { return this._imageElement.ScreenId; } }

        public int XPos 
        {
            get
            {
                return this._imageElement.XPos;
            }
            set
            {
                // Updates the record and the canvas position together, so the two stay in step.
                this._imageElement.XPos = value;
                Canvas.SetLeft(this, value);
            }
        }

        public int YPos
        {
            get
            {
                return this._imageElement.YPos;
            }
            set
            {
                this._imageElement.YPos = value;
                Canvas.SetTop(this, value);
            }
        }

        public double Angle
        {
            get
            {
                return this._imageElement.Angle;
            }
            set
            {
                this._imageElement.Angle = value;

                // Values within 0.1 of 360 or -360 are stored as 0. For example, 359.95 becomes 0,
                // while 720 is kept.
                if (Math.Abs(this._imageElement.Angle - 360) < 0.1 || Math.Abs(this._imageElement.Angle - (-360)) < 0.1)
                    this._imageElement.Angle = 0;

                this.RenderTransform = new RotateTransform(this._imageElement.Angle); 
            }
        }

        [Editor(typeof(FileSelectionEditor), typeof(FileSelectionEditor))]
        public string Source
        {
            get
            {
                return this._imageElement.Text;
            }
            set
            {
                // Null, empty or whitespace values are ignored, leaving the current picture and
                // path.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        // The path must form an absolute URI. On any failure a blank placeholder
                        // image is shown and the stored path is cleared.
                        image.Source = BitmapFrame.Create(new Uri(value));
                        this._imageElement.Text = value;
                    }
                    catch
                    {
                        image.Source = BitmapFrame.Create(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/blank.png"));
                        this._imageElement.Text = "";
                    }
                }
            }
        }

        #region Event Handlers
        void _imageElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards each record notification under the same property name, so bindings on this
            // control see changes made to the record.
            this.OnPropertyChanged(e.PropertyName);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The drag data holds the image path as text and the control itself under a custom
                // format, so a drop target can reach the existing element. DoDragDrop blocks until
                // the drag ends.
                DataObject dataObj = new DataObject();
                dataObj.SetData(DataFormats.StringFormat, this._imageElement.Text);
                dataObj.SetData("DragDropElement", this);
                DragDrop.DoDragDrop(this, dataObj, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The cast truncates, so a width of 100.7 is stored as 100.
            if (this._imageElement != null)
                this._imageElement.Width = (int)e.NewSize.Width;

            if (this._imageElement != null)
                this._imageElement.Height = (int)e.NewSize.Height;

            // The image is kept 6 pixels smaller than the control but never below 1. For example,
            // a control 100 wide gets a 94-wide image, and a control 4 wide gets 1.
            image.Width = e.NewSize.Width - 6 > 0 ? e.NewSize.Width - 6 : 1;
            image.Height = e.NewSize.Height - 6 > 0 ? e.NewSize.Height - 6 : 1;
        }
        #endregion

        public override void LocationChanged()
        {
            // Copies the canvas position back into the record, truncating any fractional
            // coordinates.
            this._imageElement.XPos = (int)Canvas.GetLeft(this);
            this._imageElement.YPos = (int)Canvas.GetTop(this);
        }

        public override void SetCanvasLocation()
        {
            Canvas.SetLeft(this, this._imageElement.XPos);
            Canvas.SetTop(this, this._imageElement.YPos);
        }

        private void Build()
        {
            this.Width = this._imageElement.Width;
            this.Height = this._imageElement.Height;

            try
            {
                image.Source = BitmapFrame.Create(new Uri(this._imageElement.Text));
                this._imageElement.Text = this._imageElement.Text;
            }
            catch
            {
                image.Source = BitmapFrame.Create(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/blank.png"));
                this._imageElement.Text = string.Empty;
            }

            // Going through the Angle setter applies the rotation transform and turns ±360 into 0.
            this.Angle = this._imageElement.Angle;
            this.UpdateLayout();
        }
    }
}
