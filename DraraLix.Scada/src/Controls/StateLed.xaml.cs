/*
 * Shows one stored lamp record on a screen canvas and keeps its size, position, colours and data
 * channel in step with that record. It also re-raises the record's property changes as its own.
 * Start begins polling only when LowerLimit is above zero: a timer reads the newest recorded value
 * for the chosen source and channel that falls inside a warning window. On the UI thread it
 * switches the fill between the default and alarm colours, based on whether the value is zero and
 * on OnIsOk. When no recent value is found, or the query fails while a screen is being designed, a
 * 500 ms timer blinks a red border until a value arrives or Stop disposes both timers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DraraLix.Common.ExtensionMethods;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Scada.Classes;
using DataSource = DraraLix.Scada.Classes.DataSource;
using DraraLix.Scada.ViewModels;
using Logger = DraraLix.Common.Log.Logger;
using Timer = System.Timers.Timer;

namespace DraraLix.Scada.Controls
{
	/// <summary>
	/// Interaction logic for StateLed.xaml
	/// </summary>
	public partial class StateLed
	{
		/// <summary>
		/// Polling timer. Start creates it with RefreshInterval, and Stop disposes it and sets it
		/// to null.
		/// </summary>
		private Timer _timer;
		/// <summary>
		/// Blink timer, created lazily by StartWarningBorder and kept after being stopped so it can
		/// be reused.
		/// </summary>
		private Timer _warningTimer;
		private Color _defaultColor;
		private Color _alarmColor;
		/// <summary>
		/// Tracks the colour on screen, so a poll assigns the brush only when the state actually
		/// flips.
		/// </summary>
		private bool _isAlarmColor;
		private DataSource _dataSource;
		/// <summary>
		/// Age limit in seconds for a recorded value to count, computed in Start.
		/// </summary>
		private int _warningTime;
		private DateTime _warningTreshold;
		private readonly ScreenStateLed _stateLed;

		public StateLed(ScreenStateLed stateLed)
		{
			_stateLed = stateLed;
			InitializeComponent();
			// Must follow InitializeComponent, because Build paints backgroundColor, which the
			// XAML creates.
			Build();
			// Each change on the record is raised again on this control under the same property
			// name.
			_stateLed.PropertyChanged += _stateLed_PropertyChanged;
		}
		#region Properties
		public int Id
		{
			get
			{
				try { return _stateLed.Id; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
		}

		public int ScreenId
		{
			get {
				try { return _stateLed.ScreenId; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
		}

		[Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
		public DataSource DataSource
		{
			get
			{
				try
				{
					// Cached after a successful lookup. If the source or channel is missing, null
					// is returned and the lookup runs again on the next read.
					if (_dataSource != null) return _dataSource;
					using (var db = new DraraLixDbContext())
					{
						var source = db.Sources.FirstOrDefault(a => a.Id == _stateLed.SourceId1);
						if (source != null)
						{
							var channel =
								source.Channels.FirstOrDefault(
									c => c.Id == _stateLed.ChannelId1);
							if (channel != null)
								_dataSource = new DataSource
								{
									SourceId = source.Id,
									SourceDescription = source.Description,
									ChannelId = channel.Id,
									ChannelDescription = channel.Description
								};
						}
					}
					return _dataSource;
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					// Setting the same source and channel again is ignored, so nothing is
					// written back to the stored lamp.
					if (_dataSource != null)
					{
						if (_dataSource.SourceId == value.SourceId &&
											_dataSource.ChannelId == value.ChannelId)
							return;
					}
					_dataSource = value;

					// Only the ids reach the record; the descriptions live in the cached object.
					_stateLed.SourceId1 = _dataSource.SourceId;
					_stateLed.ChannelId1 = _dataSource.ChannelId;
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public int RefreshInterval
		{
			get
			{
				try { return _stateLed.RefreshInterval; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				// Values below 100 become 100, so 50 stores 100 and 250 stays 250. The timer reads
				// this only when Start creates it, so a change takes effect after Stop and Start.
				try { _stateLed.RefreshInterval = value < 100 ? 100 : value; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public double LowerLimit
		{
			get
			{
				try { return _stateLed.LowerLimit; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				try { _stateLed.LowerLimit = value; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public double UpperLimit
		{
			get
			{
				try { return _stateLed.UpperLimit; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				try { _stateLed.UpperLimit = value; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public int XPos
		{
			get
			{
				try { return _stateLed.XPos; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					_stateLed.XPos = value;
					// Writes both the record and the attached Canvas.Left, so the control moves at
					// once.
					SetValue(Canvas.LeftProperty, (double)value);
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public int YPos
		{
			get
			{
				try { return _stateLed.YPos; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					_stateLed.YPos = value;
					SetValue(Canvas.TopProperty, (double)value);
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public int Size
		{
			get
			{
				// The int cast truncates the height, so 24.6 reads as 24.
				try { return (int)Height; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				try
				{
					// The lamp stays square: setting 24 makes width and height 24 on both the
					// control and the record.
					Width = _stateLed.Width = value;
					Height = _stateLed.Height = value;
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public Color DefaultColor
		{
			get
			{
				object colorTmp = null;
				try
				{
					// The stored string is parsed on every read. If parsing gives null, the last
					// cached colour is returned.
					colorTmp = _stateLed.BackgroundColor.ToColor();
					if (colorTmp != null) _defaultColor = (Color)colorTmp;
					return _defaultColor;
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, colorTmp);
					throw;
				}
			}

			set
			{
				try
				{
					_defaultColor = value;
					_stateLed.BackgroundColor = _defaultColor.ToString();
					// The fill is repainted at once, even while the alarm colour is showing. The
					// next poll that sees the non-alarm state does not repaint, because
					// _isAlarmColor is unchanged.
					backgroundColor.Color = _defaultColor;
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public Color AlarmColor
		{
			get
			{
				object colLedTmp = null;
				try
				{
					colLedTmp = _stateLed.AlarmColor.ToColor();
					if (colLedTmp != null) _alarmColor = (Color) colLedTmp;
					return _alarmColor;
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, colLedTmp);
					throw;
				}
			}

			set
			{
				try
				{
					_alarmColor = value;
					// The fill is not repainted here. The new colour appears the next time a poll
					// switches to the alarm state.
					_stateLed.AlarmColor = _alarmColor.ToString();
				}
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}

		public bool OnIsOk
		{
			get
			{
				try { return _stateLed.OnIsOk; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this);
					throw;
				}
			}
			set
			{
				try { _stateLed.OnIsOk = value; }
				catch (Exception ex)
				{
					Logger.LogError(ex, this, value);
					throw;
				}
			}
		}
		#endregion properties

		private void _stateLed_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try { OnPropertyChanged(e.PropertyName); }
			catch (Exception ex)
			{
				Logger.LogError(ex, this, sender, e);
				throw;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			DataObject dragData = null;
			try
			{
				base.OnMouseMove(e);
				if (e.LeftButton == MouseButtonState.Pressed)
				{
					dragData = new DataObject();
					// The drop target gets a text tag plus this instance under "_StateLed", so it
					// can move or copy the control itself.
					dragData.SetData(DataFormats.StringFormat, "StateLed");
					dragData.SetData("_StateLed", this);
					// Initiate the drag-and-drop operation.
					DragDrop.DoDragDrop(this, dragData, DragDropEffects.Copy | DragDropEffects.Move);
				}
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this, e, dragData);
				throw;
			}
		}

		private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			DraraLixDbContext dbase = null;
			try
			{
				dbase = new DraraLixDbContext();
				try
				{
					// With _warningTime at 300 and the time 12:00:00, only rows stamped after
					// 11:55:00 count.
					_warningTreshold = (DateTime.Now).AddSeconds(_warningTime * -1);
					var result =
						dbase.RecordedValues.Where(
							r =>
								r.SourceId == _stateLed.SourceId1 && r.ChannelId == _stateLed.ChannelId1 &&
								r.Timestamp > _warningTreshold)
							.OrderByDescending(r => r.Timestamp)
							.FirstOrDefault();

					if (result != null)
					{
						// Elapsed runs on a pool thread, so brush and border changes are
						// marshalled to the UI thread.
						Dispatcher.Invoke(() =>
						{
							// A fresh value stops the blinking and hides the border, but the timer
							// object is kept for StartWarningBorder.
							if (_warningTimer != null)
							{
								if (_warningTimer.Enabled)
								{
									_warningTimer.Stop();
									selectionBorder.Visibility = Visibility.Hidden;
								}
							}
							double value;
							// A value that cannot be parsed leaves value at 0 and is handled as
							// zero.
							double.TryParse(result.Value, out value);
							// Anything within 0.001 of zero counts as zero, so "0.0005" is zero
							// and "0.002" is not. With OnIsOk set, zero shows the alarm colour and
							// non-zero shows the default.
							if (Math.Abs(value) < 0.001)
							{
								// In this branch a zero value shows the alarm colour only while
								// OnIsOk is set. Otherwise it shows the default colour.
								// The non-zero branch below does the reverse.
								if (OnIsOk)
								{
									if (_isAlarmColor == false)
									{
										backgroundColor.Color = _alarmColor;
										_isAlarmColor = true;
									}
								}
								else
								{
									if (_isAlarmColor)
									{
										backgroundColor.Color = _defaultColor;
										_isAlarmColor = false;
									}
								}
							}
							else
							{
								if (OnIsOk)
								{
									if (_isAlarmColor)
									{
										backgroundColor.Color = _defaultColor;
										_isAlarmColor = false;
									}
								}
								else
								{
									if (_isAlarmColor == false)
									{
										backgroundColor.Color = _alarmColor;
										_isAlarmColor = true;
									}
								}
							}
						} );
					}
					else
					{
						// A missing recent value is flagged only in design mode; at run time the
						// lamp keeps its last colour.
						if (AppState.IsDesigningScreen)
						{
							StartWarningBorder();
						}
					}
				}
				catch (Exception)
				{
					// Query errors are swallowed here and only flagged in design mode.
					if (AppState.IsDesigningScreen)
					{
						StartWarningBorder();
					}
				}
				finally
				{
					// The outer catch logs and rethrows errors from Dispose, StartWarningBorder or
					// creating the context.
					if (dbase != null) dbase.Dispose();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this, sender, elapsedEventArgs, dbase);
				throw;
			}
		}

		private void WarningTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Each 500 ms tick flips visibility, so the border blinks once per second.
			try { Dispatcher.Invoke(() => { selectionBorder.Visibility = selectionBorder.Visibility == Visibility.Visible? Visibility.Hidden : Visibility.Visible; }); }
			catch (Exception ex)
			{
				Logger.LogError(ex, this, sender, e);
				throw;
			}
		}

		public override void LocationChanged()
		{
			try
			{
				// Truncates the canvas coordinates, so a left of 12.7 is stored as 12.
				_stateLed.XPos = (int)Canvas.GetLeft(this);
				_stateLed.YPos = (int)Canvas.GetTop(this);
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this);
				throw;
			}
		}

		public override void SetCanvasLocation()
		{
			try
			{
				// The reverse of LocationChanged: it places the control from the stored
				// coordinates.
				SetValue(Canvas.LeftProperty, (double)_stateLed.XPos);
				SetValue(Canvas.TopProperty, (double)_stateLed.YPos);
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this);
				throw;
			}
		}

		/// <summary>
		/// Start control action timer
		/// </summary>
		public void Start()
		{
			DraraLixDbContext db = null;
			Channel channel = null;
			Parameter timeoutSetting = null;
			int delValue = 0;
			try
			{
				// An existing timer is reused, and its interval is not refreshed.
				if (_timer == null)
				{
					_timer = new Timer(_stateLed.RefreshInterval);
				}
				// With LowerLimit at zero or below, Start only creates the timer and never polls.
				if (_stateLed.LowerLimit > 0)
				{
					db = new DraraLixDbContext();
					try
					{
						channel =
							db.Channels.FirstOrDefault(
								c => c.SourceId == _stateLed.SourceId1 && c.Id == _stateLed.ChannelId1);
						timeoutSetting = db.Parameters.FirstOrDefault(p => p.Name == "RecordedValueTimeout");

						if (channel != null && timeoutSetting != null)
						{
							delValue = channel.Interval;
							// A timeout parameter of "3" and a channel Interval of 5000 give 3 *
							// 5000 / 1000 = 15 seconds. A non-numeric parameter makes int.Parse
							// throw, and the outer catch logs and rethrows it.
							_warningTime = (int.Parse(timeoutSetting.Value) * delValue) / 1000;
						}
						else _warningTime = 300;
					}
					finally
					{
						if (db != null) db.Dispose();
					}

					// Polls once straight away, so the lamp shows a state without waiting a full
					// interval.
					TimerOnElapsed(null, null);
					_timer.Elapsed += TimerOnElapsed;
					_timer.Start();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this, db, channel, timeoutSetting, delValue);
				throw;
			}
		}

		/// <summary>
		/// Stop control action timer
		/// </summary>
		public void Stop()
		{
			try
			{
				if (_timer != null)
				{
					_timer.Stop();
					// Detaching and clearing the timer lets a later Start build a new one with the
					// current RefreshInterval.
					_timer.Elapsed -= TimerOnElapsed;
					_timer.Dispose();
					_timer = null;
				}
				if (_warningTimer != null)
				{
					if (_warningTimer.Enabled) _warningTimer.Stop();
					_warningTimer.Elapsed -= WarningTimerElapsed;
					_warningTimer.Dispose();
					_warningTimer = null;
					// Stop can be called off the UI thread, so the border is hidden through the
					// dispatcher.
					Dispatcher.Invoke(() =>
					{
						selectionBorder.Visibility = Visibility.Hidden;
					});
				}
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this);
				throw;
			}
		}

		private void Build()
		{
			object LocalColor = null;
			try
			{
				// Size comes from the record. A colour that parses to null leaves its field
				// unchanged.
				Width = _stateLed.Width;
				Height = _stateLed.Height;
				LocalColor = _stateLed.BackgroundColor.ToColor();
				if (LocalColor != null)
				{
					_defaultColor = (Color)LocalColor;
				}
				backgroundColor.Color = _defaultColor;
				LocalColor = _stateLed.AlarmColor.ToColor();
				if (LocalColor != null) _alarmColor = (Color) LocalColor;
				// Starts in the default state, which matches the fill just painted.
				_isAlarmColor = false;

				// Places the control from the stored XPos and YPos.
				SetCanvasLocation();
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this, LocalColor);
				throw;
			}
		}

		private void StartWarningBorder()
		{
			try
			{
				if (_warningTimer != null)
				{
					// Does nothing while already blinking, so repeated polls don't restart it.
					if (_warningTimer.Enabled) return;
				}
				if (_warningTimer == null)
				{
					// Created once and reused afterwards; TimerOnElapsed only stops it.
					_warningTimer = new Timer(500d);
					_warningTimer.Elapsed += WarningTimerElapsed;
				}
				// The border brush is set on the UI thread, because this method can be reached
				// from the pool thread.
				Dispatcher.Invoke(() => { selectionBorder.BorderBrush = new SolidColorBrush(Colors.Red); });
				_warningTimer.Start();
			}
			catch (Exception ex)
			{
				Logger.LogError(ex, this);
				throw;
			}
		}
	}
}
