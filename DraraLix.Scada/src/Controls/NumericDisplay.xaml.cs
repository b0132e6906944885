/*
 * Shows one recorded channel value as a digital counter on a SCADA screen and keeps a
 * ScreenNumericDisplay model in step with the control's position, size, rotation, colours and
 * digit settings. The constructor builds the visuals from the model and forwards the model's
 * change notifications, and most properties write straight through to it. Start polls the database
 * on a timer, pads the newest value and shows it, and switches between the default and alarm brush
 * when the value leaves the limits. If no recent value is found or the query fails while a screen
 * is being designed, a second timer blinks the selection border until fresh data arrives or Stop
 * disposes both timers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Scada.Classes;
using DataSource = DraraLix.Scada.Classes.DataSource;
using DraraLix.Scada.Interfaces;
using Canvas = System.Windows.Controls.Canvas;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// Interaction logic for NumericDisplay.xaml
    /// </summary>
    public partial class NumericDisplay : ScadaControl
    {
        private System.Timers.Timer _timer;
        private System.Timers.Timer _warningTimer;
        private Color _defaultColor;
        private Color _alarmColor;
        /// <summary>
        /// True while the counter shows the alarm brush, so the brush is only replaced when the
        /// value crosses a limit, not on every refresh.
        /// </summary>
        private bool _isAlarmColor;
        private DataSource _dataSource;
        /// <summary>
        /// Age limit in seconds for a recorded value to count as current, worked out in Start from
        /// the channel interval and the RecordedValueTimeout parameter.
        /// </summary>
        private int _warningTime;
        private DateTime _warningTreshold;
        private readonly ScreenNumericDisplay _numericDisplay;

        public NumericDisplay(ScreenNumericDisplay numericDisplay)
        {
            _numericDisplay = numericDisplay;
            InitializeComponent();
            // Build runs before the PropertyChanged subscription, so the initial layout it applies
            // raises no forwarded notifications.
            Build();
            _numericDisplay.PropertyChanged += _numericDisplay_PropertyChanged;
        }

        public int Id
        {
            get { return _numericDisplay.Id; }
        }

        public int ScreenId
        {
            get { return _numericDisplay.ScreenId; }
        }

        [Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
        public DataSource DataSource
        {
            get
            {
                // The source and channel are loaded lazily and cached; if either is missing
                // nothing is cached, null is returned and the lookup runs again on the next get.
                if (_dataSource == null)
                {
                    DataSource dataSource;

                    using (var unitOfWork = new DraraLixDbContext())
                    {
                        var source = unitOfWork.Sources.FirstOrDefault(m => m.Id == _numericDisplay.SourceId1);
                        if (source != null)
                        {
                            var channel = source.Channels.FirstOrDefault(c => c.Id == _numericDisplay.ChannelId1);
                            if (channel != null)
                            {
                                dataSource = new DataSource
                                {
                                    SourceId = source.Id,
                                    SourceDescription = source.Description,
                                    ChannelId = channel.Id,
                                    ChannelDescription = channel.Description
                                };

                                _dataSource = dataSource;
                            }
                        }
                    }
                }

                return _dataSource;
            }
            set
            {
                // Returns early when both ids match the cached ones, so setting the same selection
                // again leaves the model untouched.
                if (_dataSource != null)
                {
                    if (_dataSource.SourceId == value.SourceId)
                    {
                        if (_dataSource.ChannelId == value.ChannelId)
                        {
                            return;
                        }
                    }
                }

                _dataSource = value;

                _numericDisplay.SourceId1 = _dataSource.SourceId;
                _numericDisplay.ChannelId1 = _dataSource.ChannelId;
            }
        }

        public int RefreshInterval
        {
            get { return _numericDisplay.RefreshInterval; }
            // Values below 100 are raised to 100, so 50 becomes 100 while 250 stays 250.
            set { _numericDisplay.RefreshInterval = value >= 100 ? value : 100; }
        }

        public double LowerLimit
        {
            get { return _numericDisplay.LowerLimit; }
            set { _numericDisplay.LowerLimit = value; }
        }

        public double UpperLimit
        {
            get { return _numericDisplay.UpperLimit; }
            set { _numericDisplay.UpperLimit = value; }
        }

        public int XPos
        {
            get { return _numericDisplay.XPos; }
            set
            {
                _numericDisplay.XPos = value;
                Canvas.SetLeft(this, value);
            }
        }

        public int YPos
        {
            get { return _numericDisplay.YPos; }
            set
            {
                _numericDisplay.YPos = value;
                Canvas.SetTop(this, value);
            }
        }

        public Color DefaultColor
        {
            get
            {
                object foregroundColor;

                // The stored colour string wins when it parses; otherwise the last cached colour
                // is returned unchanged.
                foregroundColor = _numericDisplay.ForegroundColor.TryParseWindowsMediaColor();
                if (foregroundColor != null)
                {
                    _defaultColor = (Color) foregroundColor;
                }

                return _defaultColor;
            }
            set
            {
                _defaultColor = value;
                _numericDisplay.ForegroundColor = _defaultColor.ToString();
                // Only the default colour repaints the counter at once; a new alarm colour shows
                // at the next crossing out of the limits.
                xsdCounter.FillBrush = _defaultColor.ToBrush();
            }
        }

        public Color AlarmColor
        {
            get
            {
                object alarmColor;

                alarmColor = _numericDisplay.AlarmColor.TryParseWindowsMediaColor();
                if (alarmColor != null)
                {
                    _alarmColor = (Color) alarmColor;
                }

                return _alarmColor;
            }
            set
            {
                _alarmColor = value;
                _numericDisplay.AlarmColor = _alarmColor.ToString();
            }
        }

        public int NumberOfDigits
        {
            get { return _numericDisplay.IntegerDigits; }
            set
            {
                _numericDisplay.IntegerDigits = value;
                // Decimals are not pushed to the counter here; NumberOfDecimals only changes the
                // format built on the next refresh.
                xsdCounter.Digits = _numericDisplay.IntegerDigits;
            }
        }

        public int NumberOfDecimals
        {
            get { return _numericDisplay.DecimalDigits; }
            set { _numericDisplay.DecimalDigits = value; }
        }

        public double Angle
        {
            get { return _numericDisplay.Angle; }
            set
            {
                _numericDisplay.Angle = value;

                // An angle within 0.1 of a full turn either way is stored as 0, so 359.95 or -360
                // both become 0 before the rotation is applied.
                if (Math.Abs(_numericDisplay.Angle - 360d) < 0.1
                    | Math.Abs(_numericDisplay.Angle - -360d) < 0.1)
                {
                    _numericDisplay.Angle = 0;
                }

                RenderTransform = _numericDisplay.Angle.GetRotate();
            }
        }

        private void _numericDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the model's notifications under the same property names so bindings on
            // this control see model edits.
            OnPropertyChanged(e.PropertyName);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            DataObject dragData;

            base.OnMouseMove(e);

            // While the left button is held, the control itself travels in the drag data under the
            // "DragSource" key; DoDragDrop returns only when the drag ends.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                dragData = new DataObject();
                dragData.SetData(DataFormats.StringFormat, "Copy");
                dragData.SetData("DragSource", this);
                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        private void ScadaControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_numericDisplay != null)
            {
                // The new width and height are truncated to whole pixels, so a width of 120.7 is
                // stored as 120.
                _numericDisplay.XOrigin = (int)e.NewSize.Width;
            }

            if (_numericDisplay != null)
            {
                _numericDisplay.YOrigin = (int)e.NewSize.Height;
            }
        }

        /// <summary>
        /// Raised by the refresh timer on a thread-pool thread, and once directly from Start; UI
        /// work goes through Dispatcher.Invoke.
        /// </summary>
        private void TimerOnElapsed(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
        {
            using (var unitOfWork = new DraraLixDbContext())
            {
                try
                {
                    // Only values newer than now minus _warningTime seconds count; with
                    // _warningTime 300 a value recorded six minutes ago is ignored.
                    _warningTreshold = DateTime.Now.AddSeconds(_warningTime * -1);
                    var result = unitOfWork.RecordedValues
                        .Where(
                            rv => rv.SourceId == _numericDisplay.SourceId1 && rv.ChannelId == _numericDisplay.ChannelId1 &&
                                  rv.Timestamp > _warningTreshold).OrderByDescending(rv => rv.Timestamp)
                        .FirstOrDefault();

                    if (result != null)
                    {
                        // The newest matching value is formatted and shown on the UI thread,
                        // blocking this timer thread until done.
                        Dispatcher.Invoke(
                            () =>
                            {
                                double value;
                                int iterations;
                                StringBuilder format;
                                int i;
                                string text;

                                // Check if warning timer is active and stop it
                                if (_warningTimer != null)
                                {
                                    // A fresh value ends any warning blink and hides the border it
                                    // was toggling.
                                    if (_warningTimer.Enabled)
                                    {
                                        _warningTimer.Stop();
                                        selectionBorder.Visibility = Visibility.Hidden;
                                    }
                                }

                                // A value that does not parse leaves value at 0, which is then
                                // shown and checked against the limits.
                                Double.TryParse(result.Value, out value);

                                // Calcuate total number of digits, adding one for the decimal separator only if any decimal output is desired
                                iterations = _numericDisplay.DecimalDigits == 0
                                    ? _numericDisplay.IntegerDigits
                                    : _numericDisplay.IntegerDigits + 1;

                                // Appends one "0" per DecimalDigits to the format string. For
                                // example, DecimalDigits 3 builds "{0:0.000}" and DecimalDigits 0
                                // builds "{0:}".
                                format = new StringBuilder();
                                format.Append(_numericDisplay.DecimalDigits == 0 ? "{0:" : "{0:0.");

                                for (i = 0; i < _numericDisplay.DecimalDigits; i++)
                                {
                                    format.Append("0");
                                }

                                format.Append("}");

                                // The format uses the current culture, so the decimal separator
                                // may be a point or a comma.
                                text = String.Format(format.ToString(), value);

                                // Left-pads with zeros to the digit count; IntegerDigits 3 with no
                                // decimals shows 42 as "042", and IntegerDigits 4 with one decimal
                                // pads "7.2" to five characters, "007.2".
                                while (text.Length < iterations)
                                {
                                    text = "0" + text;
                                }

                                xsdCounter.Text = text;

                                // The limits are exclusive, so a value equal to LowerLimit or
                                // UpperLimit stays in the default colour.
                                if (value < _numericDisplay.LowerLimit || value > _numericDisplay.UpperLimit)
                                {
                                    if (!_isAlarmColor)
                                    {
                                        xsdCounter.FillBrush = _alarmColor.ToBrush();
                                        _isAlarmColor = true;
                                    }
                                }
                                else
                                {
                                    if (_isAlarmColor)
                                    {
                                        xsdCounter.FillBrush = _defaultColor.ToBrush();
                                        _isAlarmColor = false;
                                    }
                                }
                            });
                    }
                    else
                    {
                        // The blinking warning is only shown while a screen is being designed, for
                        // both a missing value and a failed query.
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

        private void WarningTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each 500 ms tick flips the border, so it blinks on and off once per second.
            Dispatcher.Invoke(() => selectionBorder.Visibility = selectionBorder.Visibility != Visibility.Visible
                ? Visibility.Visible
                : Visibility.Hidden);
        }

        public override void LocationChanged()
        {
            // Reverse of SetCanvasLocation: copies the canvas position after a move back into the
            // model, truncated to int.
            _numericDisplay.XPos = (int)Canvas.GetLeft(this);
            _numericDisplay.YPos = (int)Canvas.GetTop(this);
        }

        public override void SetCanvasLocation()
        {
            Canvas.SetLeft(this, _numericDisplay.XPos);
            Canvas.SetTop(this, _numericDisplay.YPos);
        }

        public void Start()
        {
            // The timer is created once with the interval in force at that moment; later
            // RefreshInterval changes do not alter an existing timer.
            if (_timer == null)
            {
                _timer = new System.Timers.Timer(_numericDisplay.RefreshInterval);
            }

            // Without a source id the timer is created but never enabled, so nothing is polled.
            if (_numericDisplay.SourceId1 > 0)
            {
                using (var unitOfWork = new DraraLixDbContext())
                {
                    int interval;
                    var channel =
                        unitOfWork.Channels.FirstOrDefault(
                            c => c.SourceId == _numericDisplay.SourceId1 &&
                                 c.Id == _numericDisplay.ChannelId1);
                    var warningParameter =
                        unitOfWork.Parameters.FirstOrDefault(p => p.Name == "RecordedValueTimeout");

                    if (channel != null && warningParameter != null)
                    {
                        interval = channel.Interval;
                        // Integer arithmetic with the division last: a parameter of "3" and a
                        // channel interval of 5000 give 3 * 5000 / 1000 = 15 seconds. Int32.Parse
                        // throws if the parameter text is not a whole number.
                        _warningTime = Int32.Parse(warningParameter.Value) * interval / 1000;
                    }
                    else
                    {
                        // When the channel or parameter row is missing, values up to 300 seconds
                        // old are accepted.
                        _warningTime = 300;
                    }
                }

                // One immediate read fills the counter before the first timer tick instead of
                // waiting a full interval.
                TimerOnElapsed(null, null);
                _timer.Elapsed += TimerOnElapsed;
                _timer.Enabled = true;
            }
        }

        public void Stop()
        {
            if (_timer != null)
            {
                // The handler is removed and the timer disposed and cleared, so a later Start
                // builds a new timer from the current RefreshInterval.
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

                // The border may have been left visible mid-blink, so it is hidden on the UI
                // thread.
                Dispatcher.Invoke(() => selectionBorder.Visibility = Visibility.Hidden);
            }
        }

        private void Build()
        {
            object color;

            // Applies the stored layout and colours in the same way the property setters would,
            // without writing anything back to the model.
            xsdCounter.Digits = _numericDisplay.IntegerDigits;
            Canvas.SetTop(this, _numericDisplay.YPos);
            Canvas.SetLeft(this, _numericDisplay.XPos);
            RenderTransform = _numericDisplay.Angle.GetRotate();

            color = _numericDisplay.ForegroundColor.TryParseWindowsMediaColor();
            if (color != null)
            {
                _defaultColor = (Color) color;
            }

            xsdCounter.FillBrush = _defaultColor.ToBrush();

            color = _numericDisplay.AlarmColor.TryParseWindowsMediaColor();
            if (color != null)
            {
                _alarmColor = (Color) color;
            }

            // Placeholder text shown until the first value is read.
            xsdCounter.Text = "99999";
            _isAlarmColor = false;

            // Clearing the cache makes the next DataSource get reload from the database.
            _dataSource = null;
        }

        private void StartWarningBorder()
        {
            // Does nothing while a blink is already running, so repeated misses do not restart it.
            if (_warningTimer != null)
            {
                if (_warningTimer.Enabled)
                {
                    return;
                }
            }

            if (_warningTimer == null)
            {
                // The blink timer is made once and kept; Stop is what disposes it.
                _warningTimer = new System.Timers.Timer(500);
                _warningTimer.Elapsed += WarningTimerElapsed;
            }

            Dispatcher.Invoke(() => selectionBorder.BorderBrush = Colors.BlanchedAlmond.ToBrush());

            _warningTimer.Enabled = true;
        }

        #region INotifyDataError Members

        /// <summary>
        /// Validates one property by name: any earlier error for that name is removed, then
        /// re-added only if the check fails. Names not listed return null. XPos, YPos, Height and
        /// Width must be above 0, so an XPos of 0 is an error, while NumberOfDigits only fails
        /// below 0.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                String result;

                result = null;

                if (_errors.ContainsKey(columnName))
                {
                    _errors.Remove(columnName);
                }

                switch (columnName)
                {
                    case nameof(XPos):
                        if (XPos <= 0)
                        {
                            result = Validation.XPosError;
                        }
                        break;

                    case nameof(YPos):
                        if (YPos <= 0)
                        {
                            result = Validation.YPosError;
                        }
                        break;

                    case nameof(Height):
                        if (Height <= 0)
                        {
                            result = Validation.HeightError;
                        }
                        break;

                    case nameof(Width):
                        if (Width <= 0)
                        {
                            result = Validation.WidthError;
                        }
                        break;

                    case nameof(NumberOfDigits):
                        if (NumberOfDigits < 0)
                        {
                            result = Validation.DigitosEnteirosError;
                        }
                        break;
                }

                if (!String.IsNullOrEmpty(result))
                {
                    _errors.Add(columnName, result);
                }

                // Error and IsValid are raised on every lookup so bound views re-read the summary
                // after each check.
                OnPropertyChanged(nameof(Error));
                OnPropertyChanged(nameof(IsValid));

                return result;
            }
        }

        #endregion
    }
}
