/*
 * A WPF control that draws a radial gauge from a stored ScreenRadialGauge record and, once
 * started, polls the database for the newest recorded value of the record's source and channel.
 * The constructor keeps the record, pushes its stored values through the property setters to set
 * up the visuals, then forwards the record's change notifications. Most properties write through
 * to the record and also update the gauge scale, range, size or canvas position. Start sets up a
 * refresh timer and a staleness window, then polls once at once and again on every tick. In design
 * mode, a missing recent value or a failed query makes a second timer blink a red border, and Stop
 * tears both timers down.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DraraLix.Common;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Scada.Classes;
using DataSource = DraraLix.Scada.Classes.DataSource;
using Channel = DraraLix.DataLayer.DataClasses.Channel;
using Timer = System.Timers.Timer;
using UserControl = System.Windows.Controls.UserControl;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// Interaction logic for RadialGauge.xaml
    /// </summary>
    public partial class RadialGauge
    {
        /// <summary>
        /// Refresh timer, created by Start with the record's RefreshInterval in milliseconds and
        /// set back to null by Stop.
        /// </summary>
        private Timer _timer = null;
        /// <summary>
        /// Blink timer, created by StartWarningBorder at 500 ms and reused until Stop disposes it.
        /// </summary>
        private Timer _warningTimer = null;

        /// <summary>
        /// Backing values used when the record holds no color string; the getters re-parse the
        /// record's string whenever it is present.
        /// </summary>
        private Color _defaultColor;
        private Color _alarmColor;

        /// <summary>
        /// Cached lookup result; it stays null until the getter finds both the source and its
        /// channel.
        /// </summary>
        private DataSource _dataSource;

        /// <summary>
        /// Staleness window in seconds; _warningTreshold is now minus this window, and values
        /// recorded before it are ignored.
        /// </summary>
        private int _warningTime;
        private DateTime _warningTreshold;

        private readonly ScreenRadialGauge _radialGauge;

        /// <summary>
        /// Build runs before the record's PropertyChanged is subscribed, so any notifications
        /// raised by Build's writes back into the record are not forwarded.
        /// </summary>
        public RadialGauge(ScreenRadialGauge radialGauge)
        {
            _radialGauge = radialGauge;

            InitializeComponent();

            Build();

            _radialGauge.PropertyChanged += _radialGauge_PropertyChanged;
        }

        public int Id => _radialGauge.Id;

        public int ScreenId => _radialGauge.ScreenId;

        [Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
        public DataSource DataSource
        {
            // Looks up the source, then the channel within it. If either is missing it returns
            // null, and the lookup is tried again on the next get.
            get
            {
                if (_dataSource == null)
                {
                    using (var db = new DraraLixDbContext())
                    {
                        var source = db.Sources.FirstOrDefault(q => q.Id == _radialGauge.SourceId1);

                        if (source != null)
                        {
                            var channel = source.Channels.FirstOrDefault(c => c.Id == _radialGauge.ChannelId1);

                            if (channel != null)
                            {
                                _dataSource = new DataSource
                                {
                                    SourceId = source.Id,
                                    SourceDescription = source.Description,
                                    ChannelId = channel.Id,
                                    ChannelDescription = channel.Description
                                };
                            }
                        }
                    }
                }

                return _dataSource;
            }
            set
            {
                // Assigning the same source and channel pair is ignored; a new pair replaces the
                // cache and stores both ids on the record.
                if (_dataSource != null && _dataSource.SourceId == value.SourceId && _dataSource.ChannelId == value.ChannelId)
                    return;

                _dataSource = value;
                _radialGauge.SourceId1 = _dataSource.SourceId;
                _radialGauge.ChannelId1 = _dataSource.ChannelId;
            }
        }

        public int RefreshInterval
        {
            get { return _radialGauge.RefreshInterval; }
            // Values below 100 ms are raised to 100, so 50 becomes 100. The running timer keeps
            // its interval until Stop clears it and Start creates a new one.
            set { _radialGauge.RefreshInterval = (value >= 100) ? value : 100; }
        }

        public double LowerLimit
        {
            get { return _radialGauge.LowerLimit; }
            set
            {
                _radialGauge.LowerLimit = value;
                // The first range of the first scale spans LowerLimit to UpperLimit and is filled
                // with AlarmColor, forming the alarm band.
                gauge.Scales[0].Ranges[0].StartValue = _radialGauge.LowerLimit;
            }
        }

        public double UpperLimit
        {
            get { return _radialGauge.UpperLimit; }
            set
            {
                _radialGauge.UpperLimit = value;
                gauge.Scales[0].Ranges[0].EndValue = _radialGauge.UpperLimit;
            }
        }

        public int XPos
        {
            get { return _radialGauge.XPos; }
            set
            {
                _radialGauge.XPos = value;
                Canvas.SetLeft(this, value);
            }
        }

        public int YPos
        {
            get { return _radialGauge.YPos; }
            set
            {
                _radialGauge.YPos = value;
                Canvas.SetTop(this, value);
            }
        }

        public int Size
        {
            // The gauge is square, so one value sets the width and height of both the control and
            // the record; the getter truncates Width to an int.
            get { return (int)Width; }
            set
            {
                Width = _radialGauge.Width = value;
                Height = _radialGauge.Height = value;
            }
        }

        public Color DefaultColor
        {
            get
            {
                // A stored color string wins over the field; without one the getter returns the
                // last value assigned.
                if (_radialGauge.DefaultColor != null)
                    _defaultColor = (Color)ColorConverter.ConvertFromString(_radialGauge.DefaultColor);

                return _defaultColor;
            }
            set
            {
                _defaultColor = value;
                _radialGauge.DefaultColor = _defaultColor.ToString();
            }
        }

        public Color AlarmColor
        {
            get
            {
                if (_radialGauge.AlarmColor != null)
                {
                    _alarmColor = (Color)ColorConverter.ConvertFromString(_radialGauge.AlarmColor);
                }

                return _alarmColor;
            }
            set
            {
                _alarmColor = value;
                _radialGauge.AlarmColor = _alarmColor.ToString();
                gauge.Scales[0].Ranges[0].Fill = new SolidColorBrush(_alarmColor);
            }
        }

        public int MaxValue
        {
            get
            {
                // The gauge shows 0 to 100 when the record holds no bounds; the setters store the
                // value and apply it to the scale.
                if (_radialGauge.MaxValue.HasValue)
                    return _radialGauge.MaxValue.Value;

                return 100;
            }
            set
            {
                _radialGauge.MaxValue = value;
                gauge.Scales[0].MaximumValue = _radialGauge.MaxValue.Value;
            }
        }

        public int MinValue
        {
            get
            {
                if (_radialGauge.MinValue.HasValue)
                    return _radialGauge.MinValue.Value;

                return 0;
            }
            set
            {
                _radialGauge.MinValue = value;
                gauge.Scales[0].MinimumValue = _radialGauge.MinValue.Value;
            }
        }

        public double Angle
        {
            get { return _radialGauge.Angle; }
            set
            {
                _radialGauge.Angle = value;
                // Angles within 0.1 of plus or minus 360 are treated as a full turn and stored as
                // 0, so 359.95 becomes 0 while 370 is kept.
                if (Math.Abs(_radialGauge.Angle - 360) < 0.1 || Math.Abs(_radialGauge.Angle - (-360)) < 0.1)
                {
                    _radialGauge.Angle = 0;
                }
                RenderTransform = new RotateTransform(_radialGauge.Angle);
            }
        }

        private void _radialGauge_PropertyChanged(object sender, PropertyChangedEventArgs e) => OnPropertyChanged(e.PropertyName);

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // A left-button drag carries a marker string plus the control itself under
            // "TRANSFORMABLE_SOURCE", so the drop target can move or copy this gauge.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var data = new DataObject();
                data.SetData(DataFormats.StringFormat, "DRARALIX.TRANSFORMABLE");
                data.SetData("TRANSFORMABLE_SOURCE", this);
                DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the record's size in step with layout; fractions are truncated, so 120.7 is
            // stored as 120.
            if (_radialGauge != null)
            {
                _radialGauge.Width = (int)e.NewSize.Width;
                _radialGauge.Height = (int)e.NewSize.Height;
            }
        }

        /// <summary>
        /// Reached from timer ticks, which a System.Timers.Timer raises off the UI thread, and once
        /// directly from Start. Every UI change therefore goes through Dispatcher.Invoke.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            using (var db = new DraraLixDbContext())
            {
                try
                {
                    // With _warningTime 300, only values recorded in the last five minutes count.
                    _warningTreshold = DateTime.Now.AddSeconds(_warningTime * -1);

                    var result = db.RecordedValues
                                   .Where(r => r.SourceId == _radialGauge.SourceId1 && r.ChannelId == _radialGauge.ChannelId1 && r.Timestamp > _warningTreshold)
                                   .OrderByDescending(r=>r.Timestamp)
                                   .FirstOrDefault();
                    if (result != null)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            // A fresh value ends any blinking and hides the border.
                            if (_warningTimer != null && _warningTimer.Enabled)
                            {
                                _warningTimer.Stop();

                                selectionBorder.Visibility = Visibility.Hidden;
                            }

                            double value;
                            // When parsing fails the value stays 0, and the clamping below then
                            // applies; with MinValue 10, an unparsable value shows as 10.
                            double.TryParse(result.Value, out value);

                            // Clamps the needle onto the scale, so 130 with MaxValue 100 shows as
                            // 100.
                            if (_radialGauge.MaxValue.HasValue && value > _radialGauge.MaxValue)
                            {
                                value = _radialGauge.MaxValue.Value;
                            }

                            if (_radialGauge.MinValue.HasValue && value < _radialGauge.MinValue)
                            {
                                value = _radialGauge.MinValue.Value;
                            }


                            gauge.Scales[0].Needles[0].Value = value;
                        });
                    }
                    else if (AppState.IsDesigningScreen)
                    {
                        StartWarningBorder();
                    }
                }
                catch
                {
                    // Any failure in the query or update is swallowed, so outside design mode the
                    // needle keeps its last value.
                    if (AppState.IsDesigningScreen)
                    {
                        StartWarningBorder();
                    }
                }
            }
        }

        private void WarningTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                // Flipping visibility every 500 ms makes the border blink with a one-second
                // period.
                selectionBorder.Visibility = selectionBorder.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            });
        }

        public override void LocationChanged()
        {
            // Copies the canvas position back into the record after a move, truncated to whole
            // pixels; SetCanvasLocation does the reverse.
            _radialGauge.XPos = (int)Canvas.GetLeft(this);
            _radialGauge.YPos = (int)Canvas.GetTop(this);
        }

        public override void SetCanvasLocation()
        {
            Canvas.SetLeft(this, _radialGauge.XPos);
            Canvas.SetTop(this, _radialGauge.YPos);
        }

        public void Start()
        {
            if (_timer == null)
            {
                _timer = new Timer(_radialGauge.RefreshInterval);
            }

            // Polling happens only when Trend is positive; otherwise the timer is created but
            // never started or attached.
            if (_radialGauge.Trend > 0)
            {
                using (var db = new DraraLixDbContext())
                {
                    var channel = db.Channels.FirstOrDefault(c => c.SourceId == _radialGauge.SourceId1 && c.Id == _radialGauge.ChannelId1);
                    var parameter = db.Parameters.FirstOrDefault(p => p.Name == "Recording Interval");

                    if (channel != null && parameter != null)
                    {
                        var powerRatio = channel.Interval;
                        // Example: a parameter value of 600 and a channel interval of 500 give 600
                        // * 500 / 1000 = 300 seconds. The division is integer, so fractions are
                        // dropped.
                        var recordingInterval = Convert.ToInt32(parameter.Value) * powerRatio / 1000;

                        _warningTime = recordingInterval;
                    }
                    else
                    {
                        // Fallback window of 300 seconds, used when the channel or the "Recording
                        // Interval" parameter is missing.
                        _warningTime = 10 * 30; // 10 * 30 sec 
                    }
                }

                // Polls once at once so the needle does not wait a full interval for its first
                // value.
                TimerOnElapsed(null, null);

                _timer.Elapsed += TimerOnElapsed;
                _timer.Start();
            }
        }

        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Stop();
                // The handler is detached and the timer disposed so the next Start builds a fresh
                // timer with the current RefreshInterval.
                _timer.Elapsed -= TimerOnElapsed;
                _timer.Dispose();
                _timer = null;
            }

            if (_warningTimer != null)
            {
                if (_warningTimer.Enabled)
                    _warningTimer.Stop();

                _warningTimer.Elapsed -= WarningTimerElapsed;
                _warningTimer.Dispose();
                _warningTimer = null;

                // The border is hidden on the UI thread because Stop may be called while the
                // border is shown or blinking.
                Dispatcher.Invoke(() =>
                {
                    selectionBorder.Visibility = Visibility.Hidden;
                });
            }
        }

        private void Build()
        {
            // Routes stored values through the property setters so the gauge visuals match the
            // record. The setters also write the same values back, and Angle may be normalised to
            // 0 on the way.
            Width = _radialGauge.Width;
            Height = _radialGauge.Height;
            Angle = _radialGauge.Angle;

            if (_radialGauge.DefaultColor != null)
            {
                DefaultColor = (Color) ColorConverter.ConvertFromString(_radialGauge.DefaultColor);
            }

            if (_radialGauge.AlarmColor != null)
            {
                AlarmColor = (Color) ColorConverter.ConvertFromString(_radialGauge.AlarmColor);
            }

            LowerLimit = _radialGauge.LowerLimit;
            UpperLimit = _radialGauge.UpperLimit;

            // Bounds are applied only when stored, so otherwise the scale keeps its own limits.
            if (_radialGauge.MinValue != null)
            {
                MinValue = _radialGauge.MinValue.Value;
            }

            if (_radialGauge.MaxValue != null)
            {
                MaxValue = _radialGauge.MaxValue.Value;
            }

            SetCanvasLocation();
        }

        private void StartWarningBorder()
        {
            // Returns at once while already blinking, so repeated stale ticks do not restart the
            // timer or reset the brush.
            if (_warningTimer != null && _warningTimer.Enabled)
                return;

            if (_warningTimer == null)
            {
                _warningTimer = new Timer(500);
                _warningTimer.Elapsed += WarningTimerElapsed;
            }

            Dispatcher.Invoke(() =>
            {
                selectionBorder.BorderBrush = new SolidColorBrush(Colors.Red);
            });

            _warningTimer.Start();
        }
    }
}
