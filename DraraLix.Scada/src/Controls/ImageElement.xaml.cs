using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Scada.Classes;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// Image placed on a screen: shows the image file its stored element names (the element's
    /// Text, as for device elements).
    /// </summary>
    public partial class ImageElement : ScadaControl
    {
        private readonly IEventAggregator _ag;
        private readonly IRegionManager _rg;
        internal readonly ScreenImage _imageElement;

        /// <summary>
        /// Element wrapping a stored image element; the container may be null, in which case the
        /// event aggregator and region manager stay unset.
        /// </summary>
        public ImageElement(ScreenImage imageElement, IUnityContainer container)
        {
            this._imageElement = imageElement;
            if (container != null)
            {
                _ag = container.Resolve<IEventAggregator>();
                _rg = container.Resolve<IRegionManager>();
            }

            // InitializeComponent must run before Build, because Build sets IconName, which loads
            // into the image control the XAML creates.
            InitializeComponent();
            Build();

            // Subscribed after Build, so the writes Build makes to the stored element are not
            // forwarded as this control's property changes.
            _imageElement.PropertyChanged += new PropertyChangedEventHandler(_imageElement_PropertyChanged);
        }

        public int Id { get { return this._imageElement.Id; } }

        public int ScreenId { get { return this._imageElement.ScreenId; } }

        public int XPos
        {
            get { return this._imageElement.XPos; }
            set
            {
                this._imageElement.XPos = value;
                Canvas.SetLeft(this, value);
            }
        }

        public int YPos
        {
            get { return this._imageElement.YPos; }
            set
            {
                this._imageElement.YPos = value;
                Canvas.SetTop(this, value);
            }
        }

        public double Angle
        {
            get { return this._imageElement.Angle; }
            set
            {
                this._imageElement.Angle = value;
                // Angles within 0.1 of 360 or -360 are stored as 0, e.g. 359.95 becomes 0; other
                // angles, such as 720, are kept as they are.
                if (Math.Abs(this._imageElement.Angle - 360) < 0.1 || Math.Abs(this._imageElement.Angle - (-360)) < 0.1)
                    this._imageElement.Angle = 0;
                // A new transform replaces any previous render transform on each set.
                this.RenderTransform = new RotateTransform(this._imageElement.Angle);
            }
        }

        /// <summary>
        /// The image file's path; a path that cannot be loaded shows nothing and is not stored.
        /// </summary>
        [Editor(typeof(FileSelectionEditor), typeof(FileSelectionEditor))]
        public string IconName
        {
            get { return this._imageElement.Text; }
            set
            {
                // Null or blank input is ignored and keeps the current image and stored Text.
                if (string.IsNullOrWhiteSpace(value))
                    return;
                try
                {
                    // new Uri needs an absolute path or URI; a relative one throws and ends in the
                    // catch below.
                    image.Source = BitmapFrame.Create(new Uri(value));
                    // Stored only after the image has loaded.
                    this._imageElement.Text = value;
                }
                catch
                {
                    // Any load failure clears both the shown image and the stored Text, so a bad
                    // path is never kept.
                    image.Source = null;
                    this._imageElement.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// How the image is placed inside the element.
        /// </summary>
        public HorizontalAlignment ImageAlign
        {
            get { return image.HorizontalAlignment; }
            set { image.HorizontalAlignment = value; }
        }

        void _imageElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The cast truncates a fractional size, e.g. 120.7 is stored as 120.
            this._imageElement.Width = (int)e.NewSize.Width;
            this._imageElement.Height = (int)e.NewSize.Height;
            // The image is 6 smaller than the element in each direction and never below 1, e.g. a
            // width of 4 gives 1.
            image.Width = e.NewSize.Width - 6 > 0 ? e.NewSize.Width - 6 : 1;
            image.Height = e.NewSize.Height - 6 > 0 ? e.NewSize.Height - 6 : 1;
        }

        public override void LocationChanged()
        {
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
            // Size is set first, then the image, then the angle.
            this.Width = this._imageElement.Width;
            this.Height = this._imageElement.Height;
            this.IconName = this._imageElement.Text;
            this.Angle = this._imageElement.Angle;
        }
    }
}
