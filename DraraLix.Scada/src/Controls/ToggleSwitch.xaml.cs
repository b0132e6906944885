/*
 * Shows an on/off switch on a SCADA screen canvas. It is backed by a ScreenToggleSwitch entity
 * that stores its position, size, colors, captions, angle, linked source and channel, and linked
 * actions. Property setters write both to the entity and to the inner tsMainSwitch, and the
 * entity's PropertyChanged events are passed on through OnPropertyChanged. After Start, a timer
 * polls the database for the newest recorded value of the linked channel and shows it as the
 * switch state; it starts the warning timer instead when no recent value exists and
 * CollectOnDemand is set. User toggles queue "EXECUTE-ACTION" commands in the database, either
 * through the click handler or through the Checked/Unchecked handlers, depending on which actions
 * are set.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DraraLix.Common;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Scada.Classes;
using DataSource = DraraLix.Scada.Classes.DataSource;
using Action = DraraLix.Scada.Classes.Action;
using Timer = System.Timers.Timer;
using UserControl = System.Windows.Controls.UserControl;
using DataSourceEditor = DraraLix.Scada.Classes.DataSourceEditor;
using Cursors = System.Windows.Input.Cursors;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace DraraLix.Scada.Controls
{
    public partial class ToggleSwitch : ScadaControl
    {
        /// <summary>
        /// Polling timer created by Start with the entity's RefreshInterval; its Elapsed events run
        /// off the UI thread, so TimerOnElapsed goes through the Dispatcher to touch controls.
        /// </summary>
        private Timer                _timer;
        /// <summary>
        /// Half-second timer created lazily by StartWarningBorder and stopped whenever a fresh
        /// value arrives.
        /// </summary>
        private Timer                _warningTimer;
        /// <summary>
        /// Cached data source built lazily by the SwitchStatus getter.
        /// </summary>
        private DataSource           _dataSource;
        private System.Windows.Media.Color _onBackgroundColor;
        private System.Windows.Media.Color _offBackgroundColor;
        /// <summary>
        /// Window in seconds, set by Start, used both as the age limit for polled values and as the
        /// lockout after a click.
        /// </summary>
        private int                  _warningTime;
        /// <summary>
        /// Oldest timestamp a polled value may have to count as current, recomputed on every poll.
        /// </summary>
        private DateTime             _warningTreshold;
        private Action               _onAction;
        private Action               _offAction;
        /// <summary>
        /// Time of the last click that queued a command; while set, it delays both polling and the
        /// Checked/Unchecked handlers.
        /// </summary>
        private DateTime?            _contactState;
        /// <summary>
        /// Channel loaded by Start; its Interval scales both _warningTime and the poll pause after
        /// a click.
        /// </summary>
        private Channel              _contactChannel;
        /// <summary>
        /// True while TimerOnElapsed sets IsChecked from data, so the Checked/Unchecked handlers
        /// skip that programmatic change and queue no command.
        /// </summary>
        private bool                 _applyingValue;
        private readonly ScreenToggleSwitch _toggleSwitch;
        public ToggleSwitch(ScreenToggleSwitch toggleSwitch)
        {
            // InitializeComponent must run before Build because Build writes to tsMainSwitch. The
            // handler is attached after Build, so the entity writes that Build makes through the
            // setters are not relayed.
            _toggleSwitch        = toggleSwitch;
            InitializeComponent();
            Build();
            _toggleSwitch.PropertyChanged += (_toggleSwitch_PropertyChanged);
        }
        public int Id => _toggleSwitch.Id;
        public int ScreenId => _toggleSwitch.ScreenId;
        [Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
        public DataSource SwitchStatus
        {
            get
            {
                // Loaded once: while no matching source and channel exist, each read queries the
                // database again and returns null.
                if (_dataSource == null)
                {
                    if (_toggleSwitch.SourceId1 > 0)
                    {
                        using (var context          = new DraraLixDbContext())
                        {
                            var source = context.Sources.FirstOrDefault(x => x.Id == _toggleSwitch.SourceId1);
                            if (source != null)
                            {
                                // The channel is matched by its ChannelId against ChannelId1, but
                                // the data source stores the channel's Id.
                                var channel = source.Channels.FirstOrDefault(c => c.ChannelId == _toggleSwitch.ChannelId1);
                                        
                                if (channel != null)
                                    _dataSource = new DataSource()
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
            // Stores the choice in the entity's Source and Channel properties.
            set
            {
                // Assigning the same source and channel again leaves the entity untouched.
                if (_dataSource != null && _dataSource.SourceId == value.SourceId && _dataSource.ChannelId == value.ChannelId)
                    return;
                _dataSource            = value;
                _toggleSwitch.Source   = _dataSource.SourceId;
                _toggleSwitch.Channel = _dataSource.ChannelId;
            }
        }
        public int RefreshInterval
        {
            get { return _toggleSwitch.RefreshInterval; }
            set
            {
                // Values below 100 ms are raised to 100; for example, 50 is stored as 100 and 250
                // stays 250.
                _toggleSwitch.RefreshInterval     = value >= 100 ? value : 100;
            }
        }
        public int XPos
        {
            get { return _toggleSwitch.XPos; }
            // XPos and YPos keep the entity and the attached Canvas position in step;
            // LocationChanged copies the other way after a move.
            set
            {
                _toggleSwitch.XPos         = value;
                Canvas.SetLeft(this, value);
            }
        }
        public int YPos
        {
            get { return _toggleSwitch.YPos; }
            set
            {
                _toggleSwitch.YPos         = value;
                Canvas.SetTop(this, value);
            }
        }
        public System.Windows.Media.Color OnBackgroundColor
        {
            get
            {
                {
                    // Parses the stored string on every read; when the converter returns null, the
                    // last cached color is returned.
                    var converter = TypeDescriptor.GetConverter(typeof(System.Windows.Media.Color));
                    var obj       = converter.ConvertFromString(_toggleSwitch.OnBackgroundColor);
                    if (obj != null)
                        _onBackgroundColor = (System.Windows.Media.Color)obj;
                }
                return _onBackgroundColor;
            }
            set
            {
                _onBackgroundColor = value;
                // Stores the color's string form, which the getter parses back, and repaints the
                // checked fill.
                _toggleSwitch.OnBackgroundColor   = _onBackgroundColor.ToString();
                tsMainSwitch.ActiveFill    = new SolidColorBrush(_onBackgroundColor);
            }
        }
        public System.Windows.Media.Color OffBackgroundColor
        {
            get
            {
                {
                    var converter = TypeDescriptor.GetConverter(typeof(System.Windows.Media.Color));
                    var obj       = converter.ConvertFromString(_toggleSwitch.OffBackgroundColor);
                    if (obj != null)
                        _offBackgroundColor = (System.Windows.Media.Color)obj;
                }
                return _offBackgroundColor;
            }
            set
            {
                // Same pattern as OnBackgroundColor, applied to the unchecked fill.
                _offBackgroundColor = value;
                _toggleSwitch.OffBackgroundColor = _offBackgroundColor.ToString();
                tsMainSwitch.InactiveFill  = new SolidColorBrush(_offBackgroundColor);
            }
        }
        public double Angle
        {
            get { return _toggleSwitch.Angle; }
            set
            {
                _toggleSwitch.Angle                 = value;
                // A full turn in either direction, within 0.1 degrees, is stored as 0; for
                // example, 359.95 or -360 becomes 0, while 180 stays as it is.
                if (Math.Abs(_toggleSwitch.Angle - 360) < 0.1 | Math.Abs(_toggleSwitch.Angle - -360) < 0.1)
                    _toggleSwitch.Angle             = 0;
                LayoutTransform                 = new RotateTransform(_toggleSwitch.Angle);
            }
        }
        public bool ReverseState
        {
            get
            {
                return _toggleSwitch.ReverseState;
            }
            set
            {
                // Also sets the shown state, so a reversed switch starts checked.
                _toggleSwitch.ReverseState = value;
                tsMainSwitch.IsChecked   = value;
            }
        }
        public string TextOn
        {
            get
            {
                return _toggleSwitch.CaptionOn;
            }
            set
            {
                _toggleSwitch.CaptionOn = value;
                tsMainSwitch.CheckedText   = value;
            }
        }
        public string TextOff
        {
            get
            {
                return _toggleSwitch.CaptionOff;
            }
            set
            {
                _toggleSwitch.CaptionOff             = value;
                tsMainSwitch.UncheckedText         = value;
            }
        }
        [Editor(typeof(ActionEditor), typeof(ActionEditor))]
        public Action OnAction
        {
            get
            {
                // Lazy load: the stored Action1 string is compared with each action's Id as text.
                // While there is no match, every read queries the database again, and the toggle
                // handlers read this property several times.
                if (_onAction == null)
                {
                    using (var context     = new DraraLixDbContext())
                    {
                        var action = context.Actions.FirstOrDefault(x => x.Id.ToString() == _toggleSwitch.Action1);
                        if (action != null)
                            _onAction     = new Action()
                            {
                                Id        = action.Id.ToString(CultureInfo.InvariantCulture),
                                Description = action.Name,
                            };
                    }
                   
                }
                return _onAction;
            }
            set
            {
                // A null value is always assigned and clears Action1 in the entity.
                if (_onAction != null && value != null && _onAction.Id == value.Id)
                    return;
                _onAction               = value;
                _toggleSwitch.Action1 = _onAction?.Id;
            }
        }
        [Editor(typeof(ActionEditor), typeof(ActionEditor))]
        public Action OffAction
        {
            get
            {
                if (_offAction == null)
                {
                    using (var context     = new DraraLixDbContext())
                    {
                        // Same lookup as OnAction, using Action2.
                        var action = context.Actions.FirstOrDefault(x => x.Id.ToString() == _toggleSwitch.Action2);
                        if (action != null)
                            _offAction     = new Action()
                            {
                                Id        = action.Id.ToString(CultureInfo.InvariantCulture),
                                Description = action.Name,
                            };
                    }
                   
                }
                return _offAction;
            }
            set
            {
                if (_offAction != null && value != null && _offAction.Id == value.Id)
                    return;
                _offAction               = value;
                _toggleSwitch.Action2  = _offAction?.Id;
            }
        }
        private void _toggleSwitch_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Relays entity changes so bindings on this control see them under the same property
            // names.
            OnPropertyChanged(e.PropertyName);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Any move with the left button down starts a drag that carries a text marker plus
            // this control under the "ToggleSwitch" format. DoDragDrop does not return until the
            // drop ends.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DataObject dragData = new DataObject();
                dragData.SetData(DataFormats.StringFormat, "ToggleSwitch:");
                dragData.SetData("ToggleSwitch", this);
                System.Windows.DragDrop.DoDragDrop(this, dragData, System.Windows.DragDropEffects.Copy | System.Windows.DragDropEffects.Move);
            }
        }
        private void control_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Sizes are truncated to whole pixels for the entity. The inner switch is kept 6
            // pixels smaller with a minimum of 1; for example, 80x30 gives 74x24 and a width of 5
            // gives 1.
            if (_toggleSwitch != null) _toggleSwitch.Width    = (int)e.NewSize.Width;
            if (_toggleSwitch != null) _toggleSwitch.Height   = (int)e.NewSize.Height;
            tsMainSwitch.Width   = e.NewSize.Width > 6 ? e.NewSize.Width - 6 : 1;
            tsMainSwitch.Height  = e.NewSize.Height > 6 ? e.NewSize.Height - 6 : 1;
        }
        private void tsMainSwitch_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // This path handles only switches that lack the on action, the off action or both;
                // with both set, tsMainSwitch_Click sends the command. It also skips while input
                // is disabled, while polled data is being applied, and within _warningTime seconds
                // of the last click.
                if (!tsMainSwitch.IsHitTestVisible || _applyingValue || (OnAction != null && OffAction != null))
                    return;
                if (_contactState != null)
                {
                    TimeSpan timeSpan = DateTime.Now.Subtract(_contactState.Value);
                    if (timeSpan.TotalSeconds < _warningTime)
                        return;
                }
                // The wait cursor is set before the null check, and the finally block restores the
                // arrow on every exit path, including the early return.
                Cursor = Cursors.Wait;
                if (OnAction == null)
                    return;
                using (var context = new DraraLixDbContext())
                {
                    // Queues the on action as a command row. The switch only writes the request;
                    // it does not run the action itself.
                    context.Commands.Add(new Command()
                    {
                        Timestamp      = DateTime.Now,
                        ExecuteCommand = "EXECUTE-ACTION",
                        Param1         = OnAction.Id,
                    });
                    var res  = context.SaveChanges();
                }
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        private void tsMainSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mirror of tsMainSwitch_Checked for the off action, with the same guards.
                if (!tsMainSwitch.IsHitTestVisible || _applyingValue || (OnAction != null && OffAction != null))
                    return;
                if (_contactState != null)
                {
                    TimeSpan timeSpan = DateTime.Now.Subtract(_contactState.Value);
                    if (timeSpan.TotalSeconds < _warningTime)
                        return;
                }
                Cursor = Cursors.Wait;
                if (OffAction == null)
                    return;
                using (var context = new DraraLixDbContext())
                {
                    context.Commands.Add(new Command()
                    {
                        Timestamp      = DateTime.Now,
                        ExecuteCommand = "EXECUTE-ACTION",
                        Param1         = OffAction.Id,
                    });
                    var res  = context.SaveChanges();
                }
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        private void tsMainSwitch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Cursor = Cursors.Wait;
                // With both actions set, one click queues whichever action matches the new
                // IsChecked value. For example, a click that leaves the switch checked sends
                // OnAction.Id.
                if (tsMainSwitch.IsHitTestVisible && OnAction != null && OffAction != null)
                {
                    // Stamping the click time holds off polling for a while, so an older recorded
                    // value does not flip the switch back before the device reports the new state.
                    _contactState = DateTime.Now;
                    using (var context  = new DraraLixDbContext())
                    {
                        context.Commands.Add(new Command()
                        {
                            Timestamp      = DateTime.Now,
                            ExecuteCommand = "EXECUTE-ACTION",
                            Param1         = tsMainSwitch.IsChecked == true ? OnAction.Id : OffAction.Id,
                        });
                        var res      = context.SaveChanges();
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            using (var context = new DraraLixDbContext())
            {
                try
                {
                    // After a click, polling pauses for five channel intervals, using integer
                    // division; for example, an Interval of 2000 ms gives 10 seconds and 1500 ms
                    // gives 5 seconds.
                    if (_contactState != null)
                    {
                        TimeSpan timeSpan = DateTime.Now.Subtract(_contactState.Value);
                        if (timeSpan.TotalSeconds < (_contactChannel.Interval / 1000) * 5) return;
                    }
                    // Only values newer than now minus _warningTime count; for example, with
                    // _warningTime 300 the newest value from the last five minutes is used.
                    _warningTreshold = DateTime.Now.AddSeconds(_warningTime * (-1));
                    var value = context.RecordedValues.Where(x => x.SourceId == _toggleSwitch.SourceId1 && x.ChannelId == _toggleSwitch.ChannelId1 && x.Timestamp > _warningTreshold).OrderByDescending(x=> x.Timestamp).FirstOrDefault();
                    if (value != null)
                    {
                        // Controls may only be changed on the UI thread, and this handler runs on
                        // a timer thread except for the first direct call from Start.
                        Dispatcher.Invoke(() =>
                                          {
                                              if (_warningTimer != null)
                                                  if (_warningTimer.Enabled)
                                                      _warningTimer.Stop();
                                              _applyingValue = true;
                                              // Any positive number means on; ReverseState swaps
                                              // the result, so "1" shows unchecked and "0"
                                              // checked. Text that does not parse always shows
                                              // unchecked.
                                              if (double.TryParse(value.Value, out var number))
                                              {
                                                  if (_toggleSwitch.ReverseState)
                                                      number = number > 0 ? 0 : 1;
                                                  tsMainSwitch.IsChecked   = number > 0;
                                              }
                                              else
                                                  tsMainSwitch.IsChecked = false;
                                              _applyingValue = false;
                                          });
                    }
                    else if (_toggleSwitch.CollectOnDemand)
                    {
                        StartWarningBorder();
                    }
                }
                catch
                {
                    // Any exception during the poll is swallowed; it only starts the warning timer
                    // when CollectOnDemand is set.
                    if (_toggleSwitch.CollectOnDemand)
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
                              });
        }
        public override void LocationChanged()
        {
            // Copies the Canvas position back to the entity after the control is moved on the
            // canvas, truncated to whole pixels.
            _toggleSwitch.XPos          = (int)Canvas.GetLeft(this);
            _toggleSwitch.YPos          = (int)Canvas.GetTop(this);
        }
        public override void SetCanvasLocation()
        {
            Canvas.SetLeft(this, _toggleSwitch.XPos);
            Canvas.SetTop(this, _toggleSwitch.YPos);
        }
        public void Start()
        {
            // The timer is created only once.
            if (_timer == null)
                _timer = new Timer(_toggleSwitch.RefreshInterval);
            if (_toggleSwitch.SourceId1 > 0)
            {
                using (var context  = new DraraLixDbContext())
                {
                    // _warningTime is the parameter value times the channel interval in seconds;
                    // for example, a parameter of 3 with an Interval of 2000 ms gives 3 * 2000 /
                    // 1000 = 6 seconds. Without both records it is 300 seconds.
                    _contactChannel         = context.Channels.FirstOrDefault(x => x.SourceId == _toggleSwitch.SourceId1 && x.Id == _toggleSwitch.ChannelId1);
                    var warningTimeParameter = context.Parameters.FirstOrDefault(x => x.Name == "Пречка напуштање затекнутог импулсног стања (у sec)");
                    if (_contactChannel != null && warningTimeParameter != null)
                    {
                        int r          = _contactChannel.Interval;
                        _warningTime   = int.Parse(warningTimeParameter.Value) * r / 1000;
                    }
                    else
                        _warningTime   = 300;
                }
               
                // One poll runs at once on the calling thread, so the switch shows current data
                // before the first tick. The timer is started only when a source is linked.
                TimerOnElapsed(null, null);
                _timer.Elapsed += (TimerOnElapsed);
                _timer.Start();
            }
            // Enables user input; the toggle handlers ignore events while this is false.
            tsMainSwitch.IsHitTestVisible = true;
        }
        private void Build()
        {
            // Applies every stored setting through the setters, which also write the same values
            // back to the entity.
            tsMainSwitch.IsChecked                    = _toggleSwitch.ReverseState;
            Width                                     = _toggleSwitch.Width;
            Height                                    = _toggleSwitch.Height;
            TextOn                                    = _toggleSwitch.CaptionOn;
            TextOff                                   = _toggleSwitch.CaptionOff;
            Angle                                     = _toggleSwitch.Angle;
            var converter                             = TypeDescriptor.GetConverter(typeof(System.Windows.Media.Color));
            var obj                                   = converter.ConvertFromString(_toggleSwitch.OnBackgroundColor);
            if (obj != null)
                OnBackgroundColor                     = (System.Windows.Media.Color)obj;
            obj                                       = converter.ConvertFromString(_toggleSwitch.OffBackgroundColor);
            if (obj != null)
                OffBackgroundColor                    = (System.Windows.Media.Color)obj;
            SetCanvasLocation();
        }
        private void StartWarningBorder()
        {
            // Does nothing while the warning timer is already running, so repeated polls without
            // data do not restart it.
            if (_warningTimer != null)
                if (_warningTimer.Enabled)
                    return;

            if (_warningTimer == null)
            {
                _warningTimer = new Timer(500);
                _warningTimer.Elapsed += (WarningTimerElapsed);
            }
            Dispatcher.Invoke(() =>
            {
            });
            _warningTimer.Start();
        }
    }
}
