/*
 * Displays a DateTimeElement as a live clock on a SCADA screen canvas, backed by a
 * ScreenDateTimeElement model that holds its position, size, color, rotation, font, format string
 * and time offset. Each property setter writes the model and then applies the value to the control
 * or its lblDateTime label. The constructor pushes all stored values onto the control once. After
 * Start, a one-second timer redraws the label from UTC plus the offset until Stop.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Scada.Classes;

namespace DraraLix.Scada.Controls
{
    public partial class DateTimeElement : ScadaControl
    {
        private readonly ScreenDateTimeElement _dateTimeElement;
        private Timer _timer;

        /// <summary>
        /// PropertyChanged is hooked only after SetDefaultProperties, so model changes made while
        /// applying defaults, such as Angle normalisation, are not re-raised from the control.
        /// </summary>
        public DateTimeElement(ScreenDateTimeElement dateTimeElement)
        {
            _dateTimeElement = dateTimeElement;
            InitializeComponent();
            SetDefaultProperties();

            _dateTimeElement.PropertyChanged += _dateTimeElement_PropertyChanged;
        }

        public int Id
        {
            get { return _dateTimeElement.Id; }
        }
        public int ScreenId
        {
            get { return _dateTimeElement.ScreenId; }
        }
        public int XPos
        {
            get { return _dateTimeElement.XPos; }
            set
            {
                _dateTimeElement.XPos = value;
                SetValue(Canvas.LeftProperty, (double)value);
            }
        }

        public int YPos
        {
            get { return _dateTimeElement.YPos; }
            set
            {
                _dateTimeElement.YPos = value;
                SetValue(Canvas.TopProperty, (double)value);
            }
        }
        public Color DefaultColor
        {
            get
            {
                // The model keeps the color as the string written by the setter's Color.ToString,
                // and it is parsed back on every read.
                var color = _dateTimeElement.DefaultColor.TryParseWindowsMediaColor();

                return color;
            }
            set
            {
                _dateTimeElement.DefaultColor = value.ToString();
                lblDateTime.Background = new SolidColorBrush(value);
            }
        }
        public double Angle
        {
            get { return _dateTimeElement.Angle; }
            // An angle within 0.1 of 360 or -360 is stored as 0. For example, 359.95 becomes 0,
            // while 359.8 is kept.
            set
            {
                _dateTimeElement.Angle = value;
                if (Math.Abs(_dateTimeElement.Angle - 360) < 0.1 || Math.Abs(_dateTimeElement.Angle - -360) < 0.1)
                {
                    _dateTimeElement.Angle = 0;
                }
                this.Rotate(_dateTimeElement.Angle.AngleToQuadrant());
            }
        }
        public string DateTimeFormat
        {
            // The format string is held in the model's Text field. This setter and the TimeOffset
            // setter redraw the label at once instead of waiting for the next tick.
            get { return _dateTimeElement.Text; }
            set
            {
                _dateTimeElement.Text = value;
                TimerOnElapsed(this, null);
            }
        }
        public int TimeOffset
        {
            get { return _dateTimeElement.TimeOffset; }
            set
            {
                _dateTimeElement.TimeOffset = value;
                TimerOnElapsed(this, null);
            }
        }

        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ItemsSource(typeof(SortedFontNamesSource))]
        public FontFamily FontName
        {
            get
            {
                return _dateTimeElement.FontName.ToFontFamily();
            }
            set
            {
                // Only the family name is stored, and the label font is rebuilt from that stored
                // name, so the display matches what is persisted.
                _dateTimeElement.FontName = value.Source;
                lblDateTime.FontFamily = _dateTimeElement.FontName.ToFontFamily();
            }
        }
        public int TextSize
        {
            get { return _dateTimeElement.TextSize; }
            set
            {
                _dateTimeElement.TextSize = value;
                lblDateTime.FontSize = _dateTimeElement.TextSize;
            }
        }

        private void _dateTimeElement_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // While the left button is held, a drag starts that carries a plain string, so
            // text-accepting drop targets take it. The control itself travels under the
            // "DraggedObjectToRemove" key.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var data = new DataObject();
                data.SetData(DataFormats.StringFormat, "Need a string here so these are recognized as being able to be dropped in the editor");
                data.SetData("DraggedObjectToRemove", this);

                DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }
        /// <summary>
        /// The model gets the new size truncated to whole pixels, so 120.7 becomes 120. The label
        /// fills the whole control.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_dateTimeElement != null)
            {
                _dateTimeElement.Width = (int)e.NewSize.Width;
            }

            if (_dateTimeElement != null)
            {
                _dateTimeElement.Height = (int)e.NewSize.Height;
            }

            lblDateTime.Width = e.NewSize.Width - 0;
            lblDateTime.Height = e.NewSize.Height - 0;
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a worker thread, so the label is set through
        /// Dispatcher.Invoke. An offset of 3600000 ms shows one hour ahead of UTC. If formatting
        /// with DateTimeFormat throws, the default DateTime text is shown instead.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                Dispatcher.Invoke(() => lblDateTime.Content = DateTime.UtcNow.AddMilliseconds(_dateTimeElement.TimeOffset).ToString(DateTimeFormat));
            }
            catch (Exception)
            {
                Dispatcher.Invoke(() => lblDateTime.Content = DateTime.UtcNow.AddMilliseconds(_dateTimeElement.TimeOffset).ToString());
            }
        }

        /// <summary>
        /// Copies the control's canvas position back into the model, truncated to int, after a
        /// move. SetCanvasLocation does the reverse.
        /// </summary>
        public override void LocationChanged()
        {
            _dateTimeElement.XPos = (int)Canvas.GetLeft(this);
            _dateTimeElement.YPos = (int)Canvas.GetTop(this);
        }
        public override void SetCanvasLocation()
        {
            SetValue(Canvas.LeftProperty, (double)_dateTimeElement.XPos);
            SetValue(Canvas.TopProperty, (double)_dateTimeElement.YPos);
        }
        /// <summary>
        /// Reuses an existing timer or creates one with a 1000 ms interval. It draws once
        /// immediately, so the label is current before the first tick.
        /// </summary>
        public void Start()
        {
            if (_timer == null)
            {
                _timer = new Timer(1000);
            }
            TimerOnElapsed(this, null);
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }
        public void Stop()
        {
            // Clearing the field makes a later Start build a fresh timer.
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Elapsed -= TimerOnElapsed;
                _timer.Dispose();
                _timer = null;
            }
        }

        private void SetDefaultProperties()
        {
            Cursor = Cursors.Hand;
            Width = _dateTimeElement.Width;
            Height = _dateTimeElement.Height;
            lblDateTime.FontFamily = _dateTimeElement.FontName.ToFontFamily();
            lblDateTime.FontSize = _dateTimeElement.TextSize;
            var color = _dateTimeElement.DefaultColor.TryParseWindowsMediaColor();

            if (color != null)
            {
                lblDateTime.Background = new SolidColorBrush(color);
            }
            // Angle is assigned through its property, so the ±360 rule and the rotation both apply
            // to the stored angle.
            Angle = _dateTimeElement.Angle;
            SetCanvasLocation();
            TimerOnElapsed(this, null);
        }
    }
}
