/*
 * Displays one channel's latest recorded value as a progress bar on a screen canvas, backed by a
 * ScreenLevelIndicator record that the control's setters write through to. The constructor applies
 * the record's stored size, range, colors, angle and position through Build, and forwards the
 * record's property change notifications. Start works out how old a value may be, then polls the
 * database on a timer. Each poll updates the bar on the UI thread and swaps between the default
 * and alarm colors when the value leaves the limits. While a screen is being designed and no
 * recent value arrives, a second timer blinks an orange border until data returns or Stop disposes
 * both timers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Scada.Classes;
using DataSource = DraraLix.Scada.Classes.DataSource;
using Timer = System.Timers.Timer;

namespace DraraLix.Scada.Controls
{
    public partial class LevelIndicator : ScadaControl
    {
        /// <summary>
        /// Polling timer for recorded values. It is created in Start with the record's
        /// RefreshInterval, and disposed and cleared in Stop.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Blink timer for the warning border. It is created lazily by StartWarningBorder and
        /// reused until Stop disposes it.
        /// </summary>
        private Timer _warningTimer;
        private Color _defaultColor;
        private Color _alarmColor;
        /// <summary>
        /// True while the bar shows the alarm color, so a new brush is built only when the reading
        /// crosses a limit, not on every poll.
        /// </summary>
        private bool _isAlarmColor;
        private DataSource _dataSource;
        /// <summary>
        /// Age limit in seconds: a recorded value older than this many seconds counts as missing.
        /// </summary>
        private int _warningTime;
        private DateTime _warningTreshold;

        private readonly ScreenLevelIndicator _levelIndicator;

        public LevelIndicator(ScreenLevelIndicator levelIndicator)
        {
            // Must be set before Build, because Build and the property setters it calls read and
            // write this record.
            _levelIndicator = levelIndicator;

            InitializeComponent();
            Build();
            // Re-raises the record's change notifications under the same property names, so
            // bindings on this control follow edits made to the record.
            _levelIndicator.PropertyChanged += _levelIndicator_PropertyChanged;
        }

        public int Id => _levelIndicator.Id;

        public int ScreenId => _levelIndicator.ScreenId;

        [Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
        public DataSource DataSource
        {
            get
            {
                if (_dataSource == null)
                {
                    using (DraraLixDbContext eContext = new DraraLixDbContext())
                    {
                        // The source and channel are looked up by the ids stored on the record. If
                        // either is missing, the cached value stays null and the lookup runs again
                        // on the next read.
                        Source source = eContext.Sources.FirstOrDefault((Source s) => s.Id == _levelIndicator.SourceId1);
                        if (source != null)
                        {
                            Channel channel = source.Channels.FirstOrDefault((Channel c) => c.Id == _levelIndicator.ChannelId1);
                            if (channel != null)
                            {
                                DataSource dataSource = new DataSource();
                                dataSource.SourceId = source.Id;
                                dataSource.SourceDescription = source.Description;
                                dataSource.ChannelId = channel.Id;
                                dataSource.ChannelDescription = channel.Description;
                                _dataSource = dataSource;
                            }
                        }
                    }
                }
                return _dataSource;
            }
            set
            {
                // Assigning the same source and channel ids again leaves the cache and the record
                // untouched.
                if (_dataSource != null && _dataSource.SourceId == value.SourceId && _dataSource.ChannelId == value.ChannelId)
                {
                    return;
                }
                _dataSource = value;
                _levelIndicator.SourceId1 = _dataSource.SourceId;
                _levelIndicator.ChannelId1 = _dataSource.ChannelId;
            }
        }

        public int RefreshInterval
        {
            get => _levelIndicator.RefreshInterval;
            // Values below 100 are raised to 100, so 50 is stored as 100. The polling timer reads
            // this value only when Start creates it, so a change takes effect after Stop and
            // Start.
            set => _levelIndicator.RefreshInterval = ((value >= 100) ? value : 100);
        }

        public double LowerLimit
        {
            get => _levelIndicator.LowerLimit;
            set => _levelIndicator.LowerLimit = value;
        }

        public double UpperLimit
        {
            get => _levelIndicator.UpperLimit;
            set => _levelIndicator.UpperLimit = value;
        }

        public int XPos
        {
            get => _levelIndicator.XPos;
            set
            {
                _levelIndicator.XPos = value;
                Canvas.SetLeft(this, value);
            }
        }

        public int YPos
        {
            get => _levelIndicator.YPos;
            set
            {
                _levelIndicator.YPos = value;
                Canvas.SetTop(this, value);
            }
        }

        public Color DefaultColor
        {
            get
            {
                // The color is parsed again from the stored string on each read. If parsing fails,
                // the last successfully parsed color is returned instead.
                object color = _levelIndicator.DefaultColor.TryParseWindowsMediaColor();
                if (color != null)
                {
                    _defaultColor = (Color)color;
                }
                return _defaultColor;
            }
            set
            {
                _defaultColor = value;
                // The color is stored as its string form and the bar is repainted at once. If the
                // bar is showing the alarm color, the next poll that finds the value back in range
                // paints it with this color.
                _levelIndicator.DefaultColor = _defaultColor.ToString();
                progressBar.Foreground = new SolidColorBrush(_defaultColor);
            }
        }

        public Color AlarmColor
        {
            get
            {
                object color = _levelIndicator.AlarmColor.TryParseWindowsMediaColor();
                if (color != null)
                {
                    _alarmColor = (Color)color;
                }
                return _alarmColor;
            }
            set
            {
                _alarmColor = value;
                // Unlike DefaultColor, the bar is not repainted here. The alarm color is painted
                // by TimerOnElapsed the next time a reading goes out of range.
                _levelIndicator.AlarmColor = _alarmColor.ToString();
            }
        }

        public double Angle
        {
            get => _levelIndicator.Angle;
            set
            {
                _levelIndicator.Angle = value;
                // A full turn is stored as 0, so 359.95 or -360.05 becomes 0, while 180 is kept.
                // The rotation is then rebuilt from the stored value.
                if (Math.Abs(_levelIndicator.Angle - 360.0) < 0.1 | Math.Abs(_levelIndicator.Angle - -360.0) < 0.1)
                {
                    _levelIndicator.Angle = 0.0;
                }
                RenderTransform = new RotateTransform(_levelIndicator.Angle);
            }
        }

        public int MinValue
        {
            // An unset minimum reads as 0 and an unset maximum reads as 100.
            get => (!_levelIndicator.MinValue.HasValue) ? 0 : _levelIndicator.MinValue.Value;
            set
            {
                _levelIndicator.MinValue = value;
                progressBar.Minimum = value;
            }
        }

        public int MaxValue
        {
            get => (!_levelIndicator.MaxValue.HasValue) ? 100 : _levelIndicator.MaxValue.Value;
            set
            {
                _levelIndicator.MaxValue = value;
                progressBar.Maximum = value;
            }
        }

        private void _levelIndicator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DataObject dataObject = new DataObject();
                // With YPos 40, XPos 120 and range 0 to 100, the text is "Level Indicator @ 40x120
                // @ 0-100". The control itself goes under "DragSource" so a drop target can move
                // it.
                dataObject.SetData(DataFormats.StringFormat, "Level Indicator @ " + YPos + "x" + XPos + " @ " + MinValue + "-" + MaxValue);
                dataObject.SetData("DragSource", this);
                DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_levelIndicator != null)
            {
                // The record keeps the size truncated to whole pixels.
                _levelIndicator.Width = (int)e.NewSize.Width;
            }
            if (_levelIndicator != null)
            {
                _levelIndicator.Height = (int)e.NewSize.Height;
            }
            // The bar is kept 6 pixels smaller than the control and never below 1. A width of 80
            // gives 74, and a width of 5 gives 1.
            progressBar.Width = ((!(e.NewSize.Width > 6.0)) ? 1.0 : (e.NewSize.Width - 6.0));
            progressBar.Height = ((!(e.NewSize.Height > 6.0)) ? 1.0 : (e.NewSize.Height - 6.0));
        }

        /// <summary>
        /// Also called directly by Start with null arguments for an immediate first reading. Timer
        /// calls come from a pool thread, so every change to controls goes through
        /// Dispatcher.Invoke.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            using (DraraLixDbContext eContext = new DraraLixDbContext())
            {
                try
                {
                    var warningTreshold = DateTime.Now.AddSeconds(-1 * _warningTime);
                    _warningTreshold = warningTreshold;
                    // Takes the newest value for this source and channel that is younger than
                    // _warningTime seconds. If nothing that recent exists, the result is null.
                    RecordedValue result = (from v in eContext.RecordedValues
                    where v.SourceId == _levelIndicator.SourceId1 && v.ChannelId == _levelIndicator.ChannelId1 && v.Timestamp > warningTreshold
                    orderby v.Timestamp descending
                    select v).FirstOrDefault();
                    if (result != null)
                    {
                        Dispatcher.Invoke(delegate
                        {
                            if (_warningTimer != null && _warningTimer.Enabled)
                            {
                                // A recent value arrived, so any warning blink is stopped and the
                                // border hidden.
                                _warningTimer.Stop();
                                selectionBorder.Visibility = Visibility.Hidden;
                            }
                            double result2;
                            // A raw value that does not parse gives 0.
                            double.TryParse(result.RawValue, out result2);
                            progressBar.Value = result2;
                            // The limits themselves count as normal: a value equal to LowerLimit
                            // or UpperLimit keeps the default color.
                            if (result2 < _levelIndicator.LowerLimit || result2 > _levelIndicator.UpperLimit)
                            {
                                if (!_isAlarmColor)
                                {
                                    progressBar.Foreground = new SolidColorBrush(_alarmColor);
                                    _isAlarmColor = true;
                                }
                            }
                            else if (_isAlarmColor)
                            {
                                progressBar.Foreground = new SolidColorBrush(_defaultColor);
                                _isAlarmColor = false;
                            }
                        });
                    }
                    else
                    {
                        // Missing or stale data and query failures only show the warning while a
                        // screen is being designed. Otherwise the bar keeps its last value.
                        if (AppState.IsDesigningScreen)
                        {
                            StartWarningBorder();
                        }
                    }
                }
                catch
                {
                    if (AppState.IsDesigningScreen)
                    {
                        StartWarningBorder();
                    }
                }
            }
        }

        private void WarningTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(delegate
            {
                // Called every 500 ms, so toggling the visibility makes the border blink.
                selectionBorder.Visibility = ((selectionBorder.Visibility != Visibility.Visible) ? Visibility.Visible : Visibility.Hidden);
            });
        }

        public override void LocationChanged()
        {
            // Canvas positions are truncated to whole pixels when copied back to the record.
            _levelIndicator.YPos = (int)Canvas.GetTop(this);
            _levelIndicator.XPos = (int)Canvas.GetLeft(this);
        }

        public override void SetCanvasLocation()
        {
            Canvas.SetLeft(this, _levelIndicator.XPos);
            Canvas.SetTop(this, _levelIndicator.YPos);
        }

        public void Start()
        {
            if (_timer == null)
            {
                // An existing timer is reused, so its interval stays the one it was created with.
                _timer = new Timer(_levelIndicator.RefreshInterval);
            }
            // With no source id set, the timer is created but never started, so nothing is polled.
            if (_levelIndicator.SourceId1 > 0)
            {
                using (DraraLixDbContext eContext = new DraraLixDbContext())
                {
                    Channel channel = eContext.Channels.FirstOrDefault((Channel c) => c.SourceId == _levelIndicator.SourceId1 && c.Id == _levelIndicator.ChannelId1);
                    Parameter parameter = eContext.Parameters.FirstOrDefault((Parameter p) => p.Name == "RefreshInterval");
                    if (channel != null && parameter != null)
                    {
                        int interval = ScadaExtensions.ForceNumeric(channel.Interval);
                        // Parameter value times channel interval, divided by 1000. For example, a
                        // parameter of 3 and an interval of 5000 give 15 seconds. If the channel
                        // or the parameter is missing, the limit falls back to 300 seconds.
                        _warningTime = ScadaExtensions.ForceNumeric(parameter.Value) * interval / 1000;
                    }
                    else
                    {
                        _warningTime = 300;
                    }
                }
                // Reads once on the calling thread before subscribing, so the bar shows a value
                // without waiting a full interval.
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
                _timer.Elapsed -= TimerOnElapsed;
                _timer.Dispose();
                _timer = null;
            }
            if (_warningTimer != null)
            {
                if (_warningTimer.Enabled)
                {
                    _warningTimer.Stop();
                }
                _warningTimer.Elapsed -= WarningTimerElapsed;
                _warningTimer.Dispose();
                _warningTimer = null;
                // The blink may have stopped with the border visible, so the border is hidden
                // explicitly.
                Dispatcher.Invoke(delegate
                {
                    selectionBorder.Visibility = Visibility.Hidden;
                });
            }
        }

        private void Build()
        {
            object color = null;
            Width = _levelIndicator.Width;
            Height = _levelIndicator.Height;

            if (_levelIndicator.MinValue.HasValue)
            {
                // Without a stored minimum or maximum, the bar keeps its own range setting rather
                // than the 0 and 100 that MinValue and MaxValue report.
                progressBar.Minimum = _levelIndicator.MinValue.Value;
            }
            if (_levelIndicator.MaxValue.HasValue)
            {
                progressBar.Maximum = _levelIndicator.MaxValue.Value;
            }
            // If a stored color does not parse, the field keeps its current value.
            color = _levelIndicator.DefaultColor.TryParseWindowsMediaColor();
            if (color != null)
            {
                _defaultColor = (Color)color;
            }
            progressBar.Foreground = new SolidColorBrush(_defaultColor);
            color = _levelIndicator.AlarmColor.TryParseWindowsMediaColor();
            if (color != null)
            {
                _alarmColor = (Color)color;
            }
            // Goes through the Angle setter so that a full turn is normalized and the rotation is
            // applied.
            Angle = _levelIndicator.Angle;
            _isAlarmColor = false;
            // Places the control at the stored XPos and YPos on its canvas.
            SetCanvasLocation();
        }

        private void StartWarningBorder()
        {
            if (_warningTimer != null)
            {
                // Returns early if the border is already blinking, so repeated failed polls do not
                // restart it.
                if (_warningTimer.Enabled)
                {
                    return;
                }
            }
            if (_warningTimer == null)
            {
                _warningTimer = new Timer(500.0);
                _warningTimer.Elapsed += WarningTimerElapsed;
            }
            Dispatcher.Invoke(delegate
            {
                // The orange brush stays on the border after the blink stops. Only the visibility
                // is reset elsewhere.
                selectionBorder.BorderBrush = new SolidColorBrush(Colors.Orange);
            });
            _warningTimer.Start();
        }
    }
}
