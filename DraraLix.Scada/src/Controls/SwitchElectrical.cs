/*
 * Draws an electrical switch on a SCADA canvas as a rotated line and keeps it in step with a
 * ScreenSwitch model that holds its position, size, colors, angles and data source ids. Start
 * works out a staleness window from the database and starts a poll timer. Each tick reads the
 * newest recorded value for the source and channel, and SetSwitchStateAndColor turns it into the
 * open or closed angle and the normal or alarm color on the UI thread. When no fresh value is
 * found while a screen is being designed, a second timer blinks the selection border until a value
 * arrives or Stop runs.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using DraraLix.Common;
using DraraLix.Scada.Classes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data.Entity;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Scada.Controls
{
    using DraraLix.DataLayer.DataClasses;
    using DataSource = DraraLix.Scada.Classes.DataSource;
    using System.ComponentModel;
    using System.Timers;

    /// <summary>
    /// Interaction logic for SwitchElectrical.xaml
    /// </summary>
    public partial class SwitchElectrical : ScadaControl
    {
        #region Constructor


        #region Constructor

        /// <summary>
        /// Wraps the given model; every property of this control reads from and writes through to
        /// that same ScreenSwitch instance.
        /// </summary>
        public SwitchElectrical(ScreenSwitch switchElectrical)
        {
            _switchElectrical = switchElectrical;
            InitializeComponent();
            // Binding the control to itself lets the XAML bind directly to the wrapper properties
            // below rather than to the model.
            DataContext = this;
            // Model changes are re-raised under the same property name, so bindings on this
            // control refresh when the model is edited elsewhere.
            _switchElectrical.PropertyChanged += _switchElectrical_PropertyChanged;
        }
        #endregion

        #endregion

        #region Methods

        private void _switchElectrical_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        #endregion


        #region Overrides of UIElement

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A move with the left button held starts a drag at once, so a press followed by any
            // motion drags the element.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var dragData = new DataObject();
                // The plain-text slot carries only the format name, while the element itself
                // travels under that custom format for drop targets that know it.
                dragData.SetData(DataFormats.StringFormat, Constants.DragDropElementFormat);
                dragData.SetData(Constants.DragDropElementFormat, this);
                // DragDrop.DoDragDrop blocks until the drop ends, so this handler does not return
                // while the element is being dragged.
                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Move | DragDropEffects.Copy);
            }
        }
        #endregion
        #region Methods

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The new size is divided by 100 per axis, so a 200 by 50 control gets a render origin
            // of (2, 0.5).
            var scaleX = e.NewSize.Width / 100;
            var scaleY = e.NewSize.Height / 100;
            RenderTransformOrigin = new Point(scaleX, scaleY);
        }

        /// <summary>
        /// Runs on a thread-pool thread because System.Timers.Timer raises Elapsed there, which is
        /// why every UI change below goes through Dispatcher.Invoke.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                using (DraraLixDbContext databaseContext = new DraraLixDbContext())
                {
                    RecordedValue result = null;
                    // Only values newer than now minus _warningTime seconds count as fresh; with a
                    // 6 second window at 12:00:10 UTC, a value stamped 12:00:03 is ignored.
                    _warningTreshold = DateTime.UtcNow.AddSeconds(_warningTime * -1);
                    // Takes the single newest fresh row for this source and channel, or null when
                    // none falls inside the window.
                    result = databaseContext.RecordedValues.Where(r => r.SourceId == _switchElectrical.SourceId1 &&
                        r.ChannelId == _switchElectrical.ChannelId1 && r.Timestamp > _warningTreshold)
                        .OrderByDescending(r => r.Timestamp).FirstOrDefault();
                    if (result != null)
                    {
                        Dispatcher.Invoke(() => 
                        {
                            // A fresh value ends any blinking: the warning timer is stopped and
                            // the border hidden, but the timer object is kept for reuse by
                            // StartWarningBorder.
                            if (_warningTimer != null)
                            {
                                if (_warningTimer.Enabled)
                                {
                                    _warningTimer.Stop();
                                    selectionBorder.Visibility = Visibility.Hidden;
                                }
                            }
                            double angle;
                            // The recorded value is passed on as a number; SetSwitchStateAndColor
                            // treats anything within 0.001 of zero as open and any other value as
                            // closed.
                            result.Value.TryToConvertDouble(out angle);
                            SetSwitchStateAndColor(angle);
                        });
                    }
                    else
                    {
                        // The stale data warning only blinks when AppState.IsDesigningScreen is set. No value
                        // in the window and a failed query both lead here.
                        if (AppState.IsDesigningScreen)
                            StartWarningBorder();
                    }
                }
            }
            catch
            {
                // Any exception from the database query or the UI update lands here and is treated
                // like missing data, so polling keeps running on the next tick.
                if (AppState.IsDesigningScreen)
                    StartWarningBorder();
            }
        }

        /// <summary>
        /// Fires every 500 ms and flips the border between visible and hidden, which makes it
        /// blink.
        /// </summary>
        private void WarningTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                selectionBorder.Visibility = selectionBorder.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
            });
        }

        public override void LocationChanged()
        {
            // Canvas positions are doubles; the cast truncates toward zero, so a left of 12.7 is
            // stored as 12.
            _switchElectrical.XPos = (int)Canvas.GetLeft(this);
            _switchElectrical.YPos = (int)Canvas.GetTop(this);
        }

        public override void SetCanvasLocation()
        {
            // Applies the stored model position to the canvas, the reverse of LocationChanged.
            Canvas.SetLeft(this, _switchElectrical.XPos);
            Canvas.SetTop(this, _switchElectrical.YPos);
        }

        /// <summary>
        /// Starts the timer which is equal to the poll rate.
        /// </summary>
        public void Start()
        {
            // The timer is created only once and uses RefreshInterval in milliseconds as it was at
            // that moment; Stop clears it so the next Start picks up a changed interval.
            if (_timer == null)
                _timer = new Timer(_switchElectrical.RefreshInterval);
            // Polling starts only when a channel id above zero is set; otherwise the timer exists
            // but never runs.
            if (_switchElectrical.ChannelId1 > 0)
            {
                using (DraraLixDbContext databaseContext = new DraraLixDbContext())
                {
                    var channel = databaseContext.Channels.FirstOrDefault(c => c.SourceId == _switchElectrical.SourceId1 && c.Id == _switchElectrical.ChannelId1);
                    // The poll-rate parameter is looked up by name and applies to all elements,
                    // while the reading interval comes from this element's own channel.
                    var parameter = databaseContext.Parameters.FirstOrDefault(p => p.Name == Constants.PARAMETER_NAME_POLL_RATE);
                    if (channel != null && parameter != null)
                    {
                        var readingInterval = channel.Interval;
                        // Warning window in seconds is the poll rate parameter times the channel
                        // reading interval in ms, divided by 1000. For example 3 × 2000 ms gives
                        // 6000 / 1000 = 6 seconds. The division is on whole numbers, so the result
                        // is whole seconds rounded down.
                        _warningTime = ScadaExtensions.ForceNumeric(parameter.Value) * readingInterval / 1000;
                    }
                    else
                    {
                        //Set warning time to 5 minutes when no parameter will be found.
                        _warningTime = 300;
                    }
                }
                // Reading DataSource loads and caches the source and channel descriptions from the
                // database when _dataSource is still null.
                var dataSource = this.DataSource;
                _timer.Elapsed += TimerOnElapsed;
                _timer.Start();
            }
            
        }

        /// <summary>
        /// Stop the timer.
        /// </summary>
        public void Stop()
        {
            // Unsubscribing, disposing and clearing the reference means a later Start builds a
            // fresh timer and attaches exactly one handler.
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
                    _warningTimer.Stop();
                _warningTimer.Elapsed -= WarningTimerElapsed;
                _warningTimer.Dispose();
                _warningTimer = null;
                // The border is hidden through the dispatcher because Stop may be called from a
                // thread other than the UI thread.
                Dispatcher.Invoke(() =>
                {
                    selectionBorder.Visibility = Visibility.Hidden;
                });
                
            }
        }

        /// <summary>
        /// Sizes the element from the model, parses both stored color strings and draws it closed
        /// in the normal color; a color string that converts to null leaves the earlier field value
        /// in place.
        /// </summary>
        private void Build()
        {
            Width = _switchElectrical.Width;
            Height = _switchElectrical.Height;

            var defaultColor = ColorConverter.ConvertFromString(_switchElectrical.DefaultColor);
            if (defaultColor != null)
                _defaultColor = (Color)defaultColor;
            line.Background = new SolidColorBrush(_defaultColor);
            var alarmColor = ColorConverter.ConvertFromString(_switchElectrical.AlarmColor);
            if (alarmColor != null)
                _alarmColor = (Color)alarmColor;
            // Rotation is about (50, 50), the center of the 100 by 100 drawing, so the line turns
            // in place.
            canvas.RenderTransform = new RotateTransform(_switchElectrical.AngleClosed, 50, 50);
            _isAlarmColor = false;
            var dataSource = DataSource;
        }

        private void SetSwitchStateAndColor(double value)
        {
            // Polling counts as active only while the poll timer exists and is enabled; this
            // decides whether an unchanged state can skip redrawing.
            var isPolling = _timer != null && _timer.Enabled;
            // Example: 0.0005 is taken as open, while 0.01 or -1 are taken as closed.
            if (Math.Abs(value) < 0.001)
            {
                // Repaints even when state is unchanged if the poll timer is not running, so
                // property setters used in the editor still refresh the drawing. A _timer that
                // Start has not created yet counts as not running.
                if (!_switchElectrical.IsOpen || !isPolling)
                {
                    canvas.RenderTransform = new RotateTransform(_switchElectrical.AngleOpen, 50, 50);
                    _switchElectrical.IsOpen = true;
                    if (_switchElectrical.OpenIsOk)
                    {
                        // Open is the normal state here, so the default color is painted;
                        // _isAlarmColor records which brush is showing so a running poll repaints
                        // only on a real change.
                        if (_isAlarmColor || !isPolling)
                        {
                            line.Background = new SolidColorBrush(_defaultColor);
                            _isAlarmColor = false;
                        }
                    }
                    else
                    {
                        // Open is the abnormal state here, so the alarm color is painted.
                        if (!_isAlarmColor || !isPolling)
                        {
                            line.Background = new SolidColorBrush(_alarmColor);
                            _isAlarmColor = true;
                        }
                    }
                }
            }
            else
            {
                // The closed branch mirrors the open one: it rotates to AngleClosed and reverses
                // which color means normal, so the pair of IsOpen and OpenIsOk always picks
                // exactly one brush.
                if (_switchElectrical.IsOpen || !isPolling)
                {
                    canvas.RenderTransform = new RotateTransform(_switchElectrical.AngleClosed, 50, 50);
                    _switchElectrical.IsOpen = false;
                    // With OpenIsOk set, a closed switch is the alarm state and gets the alarm
                    // color.
                    if (_switchElectrical.OpenIsOk)
                    {
                        if (!_isAlarmColor || !isPolling)
                        {
                            line.Background = new SolidColorBrush(_alarmColor);
                            _isAlarmColor = true;
                        }
                    }
                    else
                    {
                        // Without OpenIsOk, closed is the normal state and gets the default color.
                        if (_isAlarmColor || !isPolling)
                        {
                            line.Background = new SolidColorBrush(_defaultColor);
                            _isAlarmColor = false;
                        }
                    }
                }
            }
        }

        private void StartWarningBorder()
        {
            // An already blinking border is left alone, so repeated stale ticks do not restart the
            // blink.
            if (_warningTimer != null)
            {
                if (_warningTimer.Enabled)
                    return;
            }

            if (_warningTimer == null)
            {
                // Created once with a 500 ms interval and the default auto-reset, so it keeps
                // firing until stopped; later calls reuse this instance.
                _warningTimer = new Timer(500);
                _warningTimer.Elapsed += WarningTimerElapsed;
            }

            Dispatcher.Invoke(() =>
            {
                // The border color is set on the UI thread before blinking starts, since this runs
                // from the poll timer's thread.
                selectionBorder.Background = new SolidColorBrush(Constants.COLOR_SCREEN_SELECTED);
            });

            _warningTimer.Start();
        }

        #endregion




        #region Private fields

        /// <summary>
        /// Poll timer driving TimerOnElapsed; null before Start and after Stop.
        /// </summary>
        private System.Timers.Timer _timer;
        private readonly ScreenSwitch _switchElectrical;
        /// <summary>
        /// Blink timer for the stale-data border; null until the first warning and again after
        /// Stop.
        /// </summary>
        private System.Timers.Timer _warningTimer;
        private Color _defaultColor;
        private Color _alarmColor;
        /// <summary>
        /// True while the line shows the alarm brush; lets SetSwitchStateAndColor skip repainting
        /// during polling when the color would not change.
        /// </summary>
        private bool _isAlarmColor;
        /// <summary>
        /// Cache for the DataSource property; stays null while the source or channel cannot be
        /// found.
        /// </summary>
        private DataSource _dataSource;
        /// <summary>
        /// Length of the freshness window in seconds, set by Start from the poll-rate parameter or
        /// to 300.
        /// </summary>
        private int _warningTime;
        /// <summary>
        /// Lower time bound for the last query, recomputed on every poll tick as now minus
        /// _warningTime.
        /// </summary>
        private DateTime _warningTreshold;
        #endregion

        #region Public properties

        #region Element properties

        /// <summary>
        /// Unique Id (number) of the screen element.
        /// </summary>
        public int Id
        {
            get { return _switchElectrical.Id; }
        }

        /// <summary>
        /// Unique Id (number) of the screen on which the screen element is.
        /// </summary>
        public int ScreenId
        {
            get { return _switchElectrical.ScreenId; }
        }

        /// <summary>
        /// The DAQ source and channel of the element. 
        /// </summary>
        [Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
        public DataSource DataSource 
        { 
            get 
            {
                // The lookup runs only while nothing is cached; when the source or channel is
                // missing it returns null and tries the database again on the next read.
                if (_dataSource == null)
                {
                    using (DraraLixDbContext databaseContext = new DraraLixDbContext())
                    {
                        var source = databaseContext.Sources.FirstOrDefault(s => s.Id == _switchElectrical.SourceId1);
                        if (source != null)
                        {
                            // The channel is searched among the source's own channels, so a
                            // channel id that belongs to another source finds nothing.
                            var channel = source.Channels.FirstOrDefault(c => c.Id == _switchElectrical.ChannelId1);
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
                // Assigning the same source and channel pair again returns early and leaves the
                // model untouched.
                if(_dataSource != null)
                {
                    if ((_dataSource.SourceId == value.SourceId) && (_dataSource.ChannelId == value.ChannelId))
                        return;
                }

                _dataSource = value;
                // The chosen ids are written to the model, which is what Start and each poll tick
                // query by.
                _switchElectrical.SourceId1 = _dataSource.SourceId;
                _switchElectrical.ChannelId1 = _dataSource.ChannelId;
            }
        }

        /// <summary>
        /// The refresh interval for reading log values for the element. This should be
        /// linked with the refresh interval of the datalogger. Otherwise unnecessary
        /// database hits will occur.
        /// </summary>
        /// <remarks>
        /// The minimum refresh interval is 100 ms.
        /// </remarks>
        public int RefreshInterval
        {
            get { return _switchElectrical.RefreshInterval; }
            // Values under 100 are raised to 100, so 50 is stored as 100 while 250 stays 250.
            set { _switchElectrical.RefreshInterval = (value < 100) ? 100 : value; }
        }

        /// <summary>
        /// Lower limit of the value acceptable for the element.
        /// </summary>
        public double LowerLimit
        {
            get { return _switchElectrical.LowerLimit; }
            set { _switchElectrical.LowerLimit = value; }
        }

        /// <summary>
        /// Upper limit of the value acceptable for the element.
        /// </summary>
        public double UpperLimit
        {
            get { return _switchElectrical.UpperLimit; }
            set { _switchElectrical.UpperLimit = value; }
        }

        /// <summary>
        /// The X position of the element on the screen.
        /// </summary>
        public int XPos
        {
            get { return _switchElectrical.XPos; }
            set 
            {
                _switchElectrical.XPos = value;
                // Moves the control on the canvas at once as well as storing the value in the
                // model.
                Canvas.SetLeft(this, value);
            }
        }

        /// <summary>
        /// The Y position of the element on the screen.
        /// </summary>
        public int YPos
        {
            get { return _switchElectrical.YPos; }
            set 
            { 
                _switchElectrical.YPos = value;
                Canvas.SetTop(this, value);
            }
        }

        /// <summary>
        /// The size of the element.
        /// </summary>
        public int Size
        {
            get { return (int)Width; }
            set
            {
                // One value sets both width and height, so the element always stays square.
                Width = _switchElectrical.Width = value;
                Height = _switchElectrical.Height = value;
            }
        }


        public Color DefaultColor
        {
            get
            {
                // Re-parses the stored string on every read; if the conversion returns null the
                // last cached color is returned.
                var color = ColorConverter.ConvertFromString(_switchElectrical.DefaultColor);
                if (color != null)
                {
                    _defaultColor = (Color)color;
                }
                return _defaultColor;
            }
            set
            {
                _defaultColor = value;
                // Color.ToString gives the #AARRGGBB form, which the getter and Build can parse
                // back.
                _switchElectrical.DefaultColor = _defaultColor.ToString();
                // Passes 0 for open and 1 for closed to redraw the current state with the new
                // color; this only repaints when the poll timer is not running.
                SetSwitchStateAndColor(_switchElectrical.IsOpen ? 0 : 1);
            }
        }

        public Color AlarmColor
        {
            get
            {
                var color = ColorConverter.ConvertFromString(_switchElectrical.AlarmColor);
                if (color != null)
                {
                    _alarmColor = (Color)color;
                }
                return _alarmColor;
            }
            set
            {
                _alarmColor = value;
                // Stored as text in the model; the redraw below applies the new alarm brush when
                // the switch is in its alarm state.
                _switchElectrical.AlarmColor = _alarmColor.ToString();
                SetSwitchStateAndColor(_switchElectrical.IsOpen ? 0 : 1);
            }
        }
        /// <summary>
        ///The angle of the picture when the switch is open. 0° or 360° are the same.
        /// </summary>
        public double AngleOpen
        {
            get { return _switchElectrical.AngleOpen; }
            set 
            { 
                _switchElectrical.AngleOpen = value;
                // Angles within 0.1 of 360 or -360 are stored as 0, so 359.95 becomes 0 while
                // 359.8 is kept.
                if (Math.Abs(_switchElectrical.AngleOpen - 360) < 0.1 ||
                    Math.Abs(_switchElectrical.AngleOpen - (-360)) < 0.1)
                {
                    _switchElectrical.AngleOpen = 0;
                }
                // Redraws with the current state so the editor shows the new open angle at once
                // when not polling.
                SetSwitchStateAndColor(_switchElectrical.IsOpen ? 0 : 1);
            }
        }

        /// <summary>
        /// The angle of the picture when the switch is closed. 0° or 360° are the same.
        /// </summary>
        public double AngleClosed
        {
            get { return _switchElectrical.AngleClosed; }
            set 
            { 
                _switchElectrical.AngleClosed = value;
                // The same normalization as AngleOpen: values within 0.1 of ±360 become 0.
                if (Math.Abs(_switchElectrical.AngleClosed - 360) < 0.1 ||
                    Math.Abs(_switchElectrical.AngleClosed - (-360)) < 0.1)
                {
                    _switchElectrical.AngleClosed = 0;
                }
                SetSwitchStateAndColor(_switchElectrical.IsOpen ? 0 : 1);
            }
        }

        /// <summary>
        /// The is open value of the picture when the switch is open or closed. 
        /// </summary>
        public bool IsOpen
        {
            get { return _switchElectrical.IsOpen; }
            set 
            {
                _switchElectrical.IsOpen = value;
                // Setting the flag first and then passing the matching value makes
                // SetSwitchStateAndColor redraw rather than flip the state back.
                SetSwitchStateAndColor(_switchElectrical.IsOpen ? 0 : 1);
            }
        }

        /// <summary>
        /// Whether the open state of the switch is the normal (non alarm) state. 
        /// </summary>
        public bool OpenIsOk
        {
            get { return _switchElectrical.OpenIsOk; }
            set 
            { 
                _switchElectrical.OpenIsOk = value;
                // Changing which state is normal swaps the colors: redrawing the current state
                // picks the default or alarm brush anew.
                SetSwitchStateAndColor(_switchElectrical.IsOpen ? 0 : 1);
            }
        }

        #endregion
        #endregion
    }
}
