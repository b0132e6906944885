/*
 * Displays the newest recorded value of one source channel as a label on a screen canvas. A
 * ScreenValueDisplay entity backs the control, and every property reads and writes it. The
 * constructor applies the entity's stored layout, font, angle and colours through Build, and the
 * entity's change notifications are re-raised as this control's own. Start works out a freshness
 * window from the channel interval and a stored parameter; a System.Timers timer then polls the
 * database on a pool thread and passes label updates to the UI thread through Dispatcher.Invoke.
 * Stop tears the timers down so a later Start rebuilds them, and moving or resizing the control
 * writes position and size back to the entity.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Resources.Classes;
using DraraLix.Scada.Classes;
using DataSource = DraraLix.Scada.Classes.DataSource;
using SizeChangedEventArgs = System.Windows.SizeChangedEventArgs;
using Timer = System.Timers.Timer;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// Interaction logic for ValueDisplay.xaml
    /// </summary>
    public partial class ValueDisplay : ScadaControl
    {
        /// <summary>
        /// Polling timer. Start creates it with the entity's RefreshInterval, and Stop disposes it
        /// and sets it to null, so the interval is read only when a new timer is built.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Blink timer for selectionBorder. StartWarningBorder creates it on demand, and it is
        /// stopped whenever a fresh value arrives.
        /// </summary>
        private Timer _warningTimer;
        /// <summary>
        /// Colours parsed in Build; a stored colour that fails to parse leaves its field at the
        /// field's default value.
        /// </summary>
        private Color _defaultColor;
        private Color _backgroundColor;
        private Color _alarmColor;
        /// <summary>
        /// True while the label shows _alarmColor, so the poll handler swaps brushes only when the
        /// in-limits or out-of-limits state changes.
        /// </summary>
        private bool _isAlarmColor;
        private DataSource _dataSource;
        /// <summary>
        /// Freshness window in seconds, set by Start; the poll ignores values older than now minus
        /// this many seconds.
        /// </summary>
        private int _warningTime;
        private DateTime _warningTreshold;


        /// <summary>
        /// Persisted entity; every property below reads from or writes to it.
        /// </summary>
        private readonly ScreenValueDisplay _valueDisplay;

        public ValueDisplay(ScreenValueDisplay valueDisplay)
        {
            // Must be assigned before Build, which reads every stored field of the entity.
            _valueDisplay = valueDisplay;
            InitializeComponent();
            Build();
            // Forwards the entity's change notifications, so listeners on this control see edits
            // made directly on the entity.
            valueDisplay.PropertyChanged += _valueDisplay_PropertyChanged;
        }

        #region Properties

        public int Id
        {
            get { return _valueDisplay.Id; }
        }

        public int ScreenId
        {
            get { return _valueDisplay.ScreenId; }
        }

        [Editor(typeof (DataSourceEditor), typeof (DataSourceEditor))]
        public DataSource DataSource
        {
            get
            {
                // Resolved lazily and cached; if the source or its channel is not found, the
                // getter returns null and queries again on the next read.
                if (_dataSource == null)
                {
                    using (DraraLixDbContext entities = new DraraLixDbContext())
                    {
                        Source source = entities.Sources.FirstOrDefault(s => s.Id == _valueDisplay.SourceId1);
                        if (source != null)
                        {
                            // The channel is matched only within this source's Channels, so a
                            // ChannelId that belongs to another source yields no DataSource.
                            Channel channel =
                                source.Channels.FirstOrDefault(
                                    delegate(Channel c) { return c.Id == _valueDisplay.ChannelId; });
                            if (channel != null){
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
                // Assigning the same source/channel pair again leaves the cached object and the
                // entity untouched.
                if (_dataSource != null)
                {
                    if (_dataSource.SourceId == value.SourceId && _dataSource.ChannelId == value.ChannelId)
                        return;
                }

                _dataSource = value;
                _valueDisplay.SourceId1 = _dataSource.SourceId;
                _valueDisplay.ChannelId = _dataSource.ChannelId;
            }
        }


   
        public int RefreshInterval
        {
            get { return _valueDisplay.RefreshInterval; }
            // Intervals under 100 ms are raised to 100, so 20 is stored as 100; the value feeds
            // the Timer constructor in milliseconds.
            set { _valueDisplay.RefreshInterval = value>=100?value:100; }
        }

        public double LowerLimit
        {
            get { return _valueDisplay.LowerLimit; }
            set { _valueDisplay.LowerLimit = value; }
        }

        public double UpperLimit
        {
            get { return _valueDisplay.UpperLimit; }
            set { _valueDisplay.UpperLimit = value; }
        }

        public int XPos
        {
            get { return _valueDisplay.XPos; }
            set
            {
                _valueDisplay.XPos = value;
                Canvas.SetLeft(this, value);
            }
        }

        public int YPos
        {
            get { return _valueDisplay.YPos; }
            set
            {
                _valueDisplay.YPos = value;
                Canvas.SetTop(this, value);
            }
        }


        public Color DefaultColor
        {
            get
            {
                // TryParseWindowsMediaColor yields a boxed Color or null; an unparsable stored
                // string reads back as opaque black.
                object defaultColor = _valueDisplay.DefaultColor.TryParseWindowsMediaColor();

                return defaultColor == null ? Color.FromRgb(0, 0, 0) : (Color)defaultColor;
           
            }
            set
            {
                // Stored as Color.ToString text in #AARRGGBB form.
                _valueDisplay.DefaultColor = value.ToString();
                valueLabel.Foreground = new SolidColorBrush(value);
            }
        }
        public Color BackgroundColor
        {
            get
            {
                object backgroundColor = _valueDisplay.BackgroundColor.TryParseWindowsMediaColor();
                if (backgroundColor != null)
                        return (Color)backgroundColor;
                return Color.FromRgb(0, 0, 0);
            }
            set
            {
                _valueDisplay.BackgroundColor = value.ToString();
                valueLabel.Background = new SolidColorBrush(value);
            }
        }
        public Color AlarmColor
        {
            get
            {
                // Unlike the other colour getters, a failed parse returns the last cached
                // _alarmColor instead of black, and a successful parse refreshes the cache that
                // the poll handler uses.
                object alarmColor = _valueDisplay.AlarmColor.TryParseWindowsMediaColor();
                if (alarmColor != null)
                    _alarmColor = (Color) alarmColor;

                return _alarmColor;
            }
            set
            {
                // Updating the field as well means the new colour is used the next time the label
                // switches into alarm state.
                _alarmColor = value;
                _valueDisplay.AlarmColor = _alarmColor.ToString();
            }
        }


        public int NumberOfDecimals
        {
            get { return _valueDisplay.NumberOfDecimals; }
            set { _valueDisplay.NumberOfDecimals = value; }
        }

        public double Angle
        {
            get { return _valueDisplay.Angle; }
            set
            {
                _valueDisplay.Angle = value;
                // Full turns are normalised: any angle within 0.1 of 360 or -360, such as 359.95,
                // is stored as 0, while 359.8 is kept.
                if (System.Math.Abs(_valueDisplay.Angle - 360) < 0.1 | System.Math.Abs(_valueDisplay.Angle - -360) < 0.1)
                {
                    _valueDisplay.Angle = 0;
                }
                // A LayoutTransform rotates before layout, so the control's measured bounds on the
                // canvas follow the rotation.
                LayoutTransform=new RotateTransform(_valueDisplay.Angle);
            }
        }

        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ItemsSource(typeof(SortedFontNamesSource))]
        public FontFamily FontName
        {
            // Builds a new FontFamily from the stored name on each read.
            get { return new FontFamily(_valueDisplay.FontName); }
            set
            {
                _valueDisplay.FontName = value.ToString();
                valueLabel.FontFamily = new FontFamily(_valueDisplay.FontName);
            }
        }

        public int TextSize
        {
            get { return _valueDisplay.TextSize; }
            set
            {
                _valueDisplay.TextSize = value;
                valueLabel.FontSize = _valueDisplay.TextSize;
            }
        }


        #endregion
        private void _valueDisplay_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e.PropertyName);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
               base.OnMouseMove(e);
               // Any mouse move with the left button down starts a drag that carries the control
               // itself under "ScadaElement"; DoDragDrop blocks until the drop ends.
               if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // Package the data.
                    DataObject data = new DataObject();
                    data.SetData(DataFormats.StringFormat, "SelectedElement");
                    data.SetData("ScadaElement", this);

                    // Inititate the drag-and-drop operation.
                    DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
                }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size is truncated to whole pixels for the entity, so 120.7 is stored as 120.
            if (_valueDisplay != null)
                _valueDisplay.Width = (int) e.NewSize.Width;

            if (_valueDisplay != null)
                _valueDisplay.Height = (int) e.NewSize.Height;

            // Keeps the label 6 pixels smaller than the control in each direction, so a width of
            // 50 gives 44; tiny sizes such as 5 fall to the floor of 1.
            valueLabel.Width = e.NewSize.Width > 6 ? e.NewSize.Width -6 : 1;
            valueLabel.Height = e.NewSize.Height >6 ? e.NewSize.Height - 6 : 1;
           
        }

        /// <summary>
        /// Runs on a thread-pool thread because no SynchronizingObject is set, so UI changes go
        /// through Dispatcher.Invoke; each tick opens its own DbContext.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            using (DraraLixDbContext entities = new DraraLixDbContext())
            {
                try
                {
                    // With _warningTime 6 at 12:00:10, only values stamped after 12:00:04 qualify,
                    // and the newest of them is taken.
                    _warningTreshold = DateTime.Now.AddSeconds(_warningTime * -1);
                    RecordedValue result = (from v in entities.RecordedValues
                                            where v.SourceId == _valueDisplay.SourceId1 &&
                                                  v.ChannelId == _valueDisplay.ChannelId &&
                                                  v.Timestamp > _warningTreshold
                                            orderby v.Timestamp descending
                                            select v).FirstOrDefault();
                    if (result != null)
                        Dispatcher.Invoke(delegate
                                              {
                                                  // A fresh value ends any blinking warning and hides
                                                  // the border.
                                                  if (_warningTimer != null)
                                                  {
                                                      if (_warningTimer.Enabled)
                                                      {
                                                          _warningTimer.Stop();
                                                          selectionBorder.Visibility = Visibility.Hidden;

                                                      }
                                                  }
                                                  double value;

                                                  // An unparsable value leaves value at 0, which is
                                                  // then formatted and checked against the limits like
                                                  // any reading.
                                                  double.TryParse(result.Value, out value);

                                                  StringBuilder sb = new StringBuilder();
                                                  // The configured decimals are the precision of
                                                  // the F format, e.g. "{0:F2}" for two.
                                                  sb.Append("{0:F");
                                                  sb.Append(_valueDisplay.NumberOfDecimals);
                                                  sb.Append("}");

                                                  // Commas become dots, so a culture that uses a
                                                  // decimal comma still shows 12.50 for 12.5 with two
                                                  // decimals.
                                                  string formatting = string.Format(sb.ToString(), value).Replace(",", ".");

                                                  // Each space in the raw stored text is replaced by
                                                  // the formatted number; raw text with no spaces is
                                                  // shown unchanged.
                                                  valueLabel.Content = result.Value.Replace(" ", formatting);
                                                  // The limits are exclusive: a value equal to
                                                  // LowerLimit or UpperLimit counts as normal.
                                                  if ((value < _valueDisplay.LowerLimit) |
                                                      (value > _valueDisplay.UpperLimit))
                                                  {
                                                      if (!_isAlarmColor)
                                                      {
                                                          valueLabel.Foreground = new SolidColorBrush(_alarmColor);
                                                          _isAlarmColor = true;
                                                      }
                                                  }
                                                  else
                                                  {
                                                      if (_isAlarmColor)
                                                          {
                                                              // Returns to _defaultColor, the colour parsed in
                                                              // Build.
                                                              valueLabel.Foreground = new SolidColorBrush(_defaultColor);
                                                              _isAlarmColor = false;
                                                          }
                                                  }
                                              });
                    else if (AppState.IsDesigningScreen)
                    {
                        // With no fresh value, the label is cleared only while a screen is being
                        // designed; otherwise it keeps its last content.
                        ClearValue();
                    }
                }
                catch
                {
                    // Any exception from the query or the update is swallowed here, and the label
                    // is cleared only in design mode.
                    if (AppState.IsDesigningScreen)
                    {
                        ClearValue();
                    }
                }
            }
        }

        private void ClearValue()
        {
            valueLabel.Content = "";
            valueLabel.Foreground = new SolidColorBrush(_defaultColor);
        }


        private void WarningTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(delegate { 
                                       // Toggles visibility on each tick, so with the 500 ms
                                       // interval from StartWarningBorder the border blinks once
                                       // per second.
                                       selectionBorder.Visibility = (selectionBorder.Visibility != Visibility.Visible)
                                                              ? Visibility.Visible
                                                              : Visibility.Hidden;});
        }


        public override void LocationChanged()
        {
            // Reads the canvas position back after a move and truncates it to whole pixels.
            _valueDisplay.XPos = (int) Canvas.GetLeft(this);
            _valueDisplay.YPos = (int) Canvas.GetTop(this);
        }

        public override void SetCanvasLocation()
        {
            Canvas.SetLeft(this, _valueDisplay.XPos);
            Canvas.SetTop(this, _valueDisplay.YPos);
        }

        public void Start()
        {
            // An existing timer is reused, so its interval stays what it was when the timer was
            // created.
            if (_timer == null)
                _timer = new Timer(_valueDisplay.RefreshInterval);

            // With no source assigned (SourceId1 of 0 or less), the timer is created but never
            // started.
            if (_valueDisplay.SourceId1 > 0)
            {
                int warningCycle;

                using (DraraLixDbContext entities = new DraraLixDbContext())
                {
                    Channel channel = entities.Channels.FirstOrDefault(c => c.SourceId == _valueDisplay.SourceId1 &&
                                                                            c.Id == _valueDisplay.ChannelId);
                    // The cycle count comes from the Parameters row with this name; its Value must
                    // be integer text, since int.Parse throws on anything else and the exception
                    // propagates out of Start.
                    Parameter readingCyclePameter = entities.Parameters.FirstOrDefault( p=>p.Name=="ValoriRead") ;
                    if (channel != null && readingCyclePameter!=null)
                    {
                        warningCycle = channel.Interval;
                        // Window in seconds = parameter × channel interval / 1000 with integer
                        // division, so 3 × 2000 = 6000 gives 6, and any product under 1000 gives
                        // 0.
                        _warningTime = (int.Parse(readingCyclePameter.Value)*warningCycle)/1000;
                    }
                    else
                    {
                        // Without the channel or the parameter, values up to 300 seconds old are
                        // accepted.
                        _warningTime = 300;
                    }
                }
                // Blanks the "Value" placeholder set by Build before the first tick.
                ClearValue();

                // The handler is attached before Start, so the first Elapsed is not missed.
                _timer.Elapsed += TimerOnElapsed;
                _timer.Start();
            }

        }

        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Stop();
                // Detaches, disposes and nulls the timer, so the next Start builds a new one with
                // the current RefreshInterval.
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
                // Hides the border through the dispatcher, as the timer callbacks do.
                Dispatcher.Invoke(delegate { selectionBorder.Visibility = Visibility.Hidden; });
            }
        }


        private void Build()
        {
            // Applies the stored geometry and font directly, while Angle goes through its setter
            // so normalisation and rotation apply.
            Width = _valueDisplay.Width;
            Height = _valueDisplay.Height;
            valueLabel.FontFamily = new FontFamily(_valueDisplay.FontName);
            valueLabel.FontSize = _valueDisplay.TextSize;
            Angle = _valueDisplay.Angle;

            object defaultColor = _valueDisplay.DefaultColor.TryParseWindowsMediaColor();
            if (defaultColor!=null)
                _defaultColor = (Color) defaultColor;
            valueLabel.Foreground = new SolidColorBrush(_defaultColor);

            object backgroundColor = _valueDisplay.BackgroundColor.TryParseWindowsMediaColor();
            if (backgroundColor != null)
                _backgroundColor = (Color) backgroundColor;
            valueLabel.Background = new SolidColorBrush(_backgroundColor);

            object alarmColor = _valueDisplay.AlarmColor.TryParseWindowsMediaColor();
            if (alarmColor != null)
                _alarmColor = (Color) alarmColor;
            // Placeholder text until Start clears it and the first poll fills it.
            valueLabel.Content = "Value";
            _isAlarmColor = false;


            // Places the control on the parent Canvas at the stored XPos and YPos.
            SetCanvasLocation();

        }


        private void StartWarningBorder()
        {
            // A running blink timer is left alone; a stopped one is restarted rather than
            // recreated.
            if (_warningTimer != null)
            {
                if (_warningTimer.Enabled)
                    return;
            }
            if (_warningTimer == null)
            {
                _warningTimer = new Timer(500);
                _warningTimer.Elapsed += WarningTimerElapsed;
            }
            // Sets the brush through the dispatcher, the same way the timer callbacks change the
            // border.
            Dispatcher.Invoke(delegate
                                  {
                                      selectionBorder.BorderBrush =
                                          new SolidColorBrush(Colors.Yellow);
                                  });
            _warningTimer.Start();
        }

    }
}
