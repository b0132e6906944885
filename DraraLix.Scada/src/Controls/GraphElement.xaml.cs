/*
 * Plots up to three recorded channels on an Infragistics chart and keeps every edited setting in
 * sync with a ScreenGraphElement model. The constructor picks decimal separators from the current
 * culture. Build then pushes each stored setting through the public setters, which write back to
 * the model and restyle the chart parts. Start resolves the channels from the database and runs a
 * refresh timer; each tick queries recorded values over the chosen period, inserts gap markers,
 * converts the strings to doubles and hands the lists to the UI thread. When all three results are
 * null, or the tick throws, outside design mode, a 500 ms timer blinks a red border until data
 * returns or Stop disposes both timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Infragistics.Controls.Charts;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.Resources;
using DraraLix.Scada.Classes;
using DataSource = DraraLix.Scada.Classes.DataSource;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using DraraLix.Scada.Interfaces;

namespace DraraLix.Scada.Controls
{
	/// <summary>
	/// Interaction logic for GraphElement.xaml
	/// </summary>
	public partial class GraphElement : ScadaControl
	{
		/// <summary>
		/// Refresh timer, created in Start with the RefreshInterval in milliseconds and disposed
		/// and nulled in Stop. As a System.Timers.Timer it raises Elapsed on a pool thread, so its
		/// handler marshals every UI change through the Dispatcher.
		/// </summary>
		private Timer _timer;
		/// <summary>
		/// Blink timer, created lazily by StartWarningBorder, stopped when data arrives again and
		/// disposed by Stop.
		/// </summary>
		private Timer _warningTimer;
		/// <summary>
		/// Channels resolved by Start; a null channel is skipped by TimerOnElapsed, so its series
		/// gets no query.
		/// </summary>
		private Channel _channel1;
		private Channel _channel2;
		private Channel _channel3;
		/// <summary>
		/// Cached property-grid values, filled lazily by the DataSourceN getters or directly by
		/// their setters.
		/// </summary>
		private Classes.DataSource _dataSource1;
		private Classes.DataSource _dataSource2;
		private Classes.DataSource _dataSource3;
		private readonly ScreenGraphElement _graphElement;

		/// <summary>
		/// Converter separator.
		/// </summary>
		private readonly string _convSep1;

		/// <summary>
		/// Converter separator.
		/// </summary>
		private readonly string _convSep2;
		public GraphElement(ScreenGraphElement graphElement)
		{
			this._graphElement = graphElement;
			string decimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (decimalSeparator == ",") 
			{
				this._convSep1 = ".";
				this._convSep2 = ",";
			}
			else
			{
				this._convSep1 = ",";
				this._convSep2 = ".";
			}
			// Must run before Build, because Build sets the named chart, axes, series and
			// overlays, and these exist only after the XAML is loaded.
			this.InitializeComponent();
			this.Build();
			// Subscribed after Build, so model changes are forwarded under the same property name
			// as this control's change notifications.
			this._graphElement.PropertyChanged += this._graphElement_PropertyChanged;
		}
		public int Id { get { return this._graphElement.GetId(); } }

		public int ScreenId { get { return this._graphElement.GetScreenId(); } }

		/// <summary>
		/// The getter loads lazily. It stays null, and queries the database again on each get,
		/// while SourceId1 is 0 or less, the source is missing, or the channel is not among that
		/// source's channels. The setter ignores a value with the same source and channel ids.
		/// Otherwise it dereferences value and writes only the model ids; running channels are not
		/// reloaded until Start.
		/// </summary>
		[Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
		public DataSource DataSource1
		{
			get
			{
				if (this._dataSource1 == null && this._graphElement.SourceId1 > 0)
				{
					using (DraraLixDbContext context = new DraraLixDbContext())
					{
						Source source = context.Sources.FirstOrDefault(p => p.Id == this._graphElement.SourceId1);
						if (source != null)
						{
							Channel channel = source.Channels.FirstOrDefault(c => c.Id == this._graphElement.ChannelId1);
							if (channel != null)
							{
								this._dataSource1 = new DataSource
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
				return this._dataSource1;
			}
			set
			{
				if (this._dataSource1 != null && this._dataSource1.SourceId == value.SourceId && this._dataSource1.ChannelId == value.ChannelId)
				{
					return;
				}
				this._dataSource1 = value;
				this._graphElement.SourceId1 = this._dataSource1.SourceId;
				this._graphElement.ChannelId1 = this._dataSource1.ChannelId;
			}
		}

		/// <summary>
		/// Follows the same lazy-load and write-back pattern as DataSource1, using the second id
		/// pair.
		/// </summary>
		[Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
		public DataSource DataSource2
		{
			get
			{
				if (this._dataSource2 == null && this._graphElement.SourceId2 > 0)
				{
					using (DraraLixDbContext context = new DraraLixDbContext())
					{
						Source source = context.Sources.FirstOrDefault(p => p.Id == this._graphElement.SourceId2);
						if (source != null)
						{
							Channel channel = source.Channels.FirstOrDefault(c => c.Id == this._graphElement.ChannelId2);
							if (channel != null)
							{
								this._dataSource2 = new DataSource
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
				return this._dataSource2;
			}
			set
			{
				if (this._dataSource2 != null && this._dataSource2.SourceId == value.SourceId && this._dataSource2.ChannelId == value.ChannelId)
				{
					return;
				}
				this._dataSource2 = value;
				this._graphElement.SourceId2 = this._dataSource2.SourceId;
				this._graphElement.ChannelId2 = this._dataSource2.ChannelId;
			}
		}

		/// <summary>
		/// Follows the same lazy-load and write-back pattern as DataSource1, using the third id
		/// pair.
		/// </summary>
		[Editor(typeof(DataSourceEditor), typeof(DataSourceEditor))]
		public DataSource DataSource3
		{
			get
			{
				if (this._dataSource3 == null && this._graphElement.SourceId3 > 0)
				{
					using (DraraLixDbContext context = new DraraLixDbContext())
					{
						Source source = context.Sources.FirstOrDefault(p => p.Id == this._graphElement.SourceId3);
						if (source != null)
						{
							Channel channel = source.Channels.FirstOrDefault(c => c.Id == this._graphElement.ChannelId3);
							if (channel != null)
							{
								this._dataSource3 = new DataSource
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
				return this._dataSource3;
			}
			set
			{
				if (this._dataSource3 != null && this._dataSource3.SourceId == value.SourceId && this._dataSource3.ChannelId == value.ChannelId)
				{
					return;
				}
				this._dataSource3 = value;
				this._graphElement.SourceId3 = this._dataSource3.SourceId;
				this._graphElement.ChannelId3 = this._dataSource3.ChannelId;
			}
		}

		public int RefreshInterval
		{
			get
			{
                return this._graphElement.RefreshInterval;
			}
			set
			{
				// Clamps to at least 100 ms; for example 50 is stored as 100 and 250 as 250. A
				// timer that is already running keeps the interval it was created with.
				this._graphElement.RefreshInterval = (value < 100 ? 100 : value);
			}
		}

		public int XPos
		{
			get
			{
                return this._graphElement.XPos;
			}
			set
			{
				this._graphElement.XPos = value;
				// The Canvas.Left attached property keeps the visual position in step with the
				// model.
				this.SetValue(Canvas.LeftProperty, (double)value);
			}
		}

		public int YPos
		{
			get
			{
                return this._graphElement.YPos;
			}
			set
			{
				this._graphElement.YPos = value;
				this.SetValue(Canvas.TopProperty, (double)value);
			}
		}

		/// <summary>
		/// The getter falls back to black when the stored string does not convert. The setter
		/// stores Color.ToString, which is the "#AARRGGBB" form, and applies a new brush to the
		/// chart and to every axis label set.
		/// </summary>
		public Color ForegroundColor
		{
			get
			{
				object obj = ColorConverter.ConvertFromString(this._graphElement.GetForegroundRgbString());
				if (obj != null) 
				{
					return (Color)obj;
				}
				return Color.FromRgb(0, 0, 0);
			}
			set
			{
				this._graphElement.SetForegroundColor(value.ToString());
				this.chart.Foreground = new SolidColorBrush(value);
				this.xAxis1.LabelSettings.Foreground = new SolidColorBrush(value);
				this.xAxis2.LabelSettings.Foreground = new SolidColorBrush(value);
				this.xAxis3.LabelSettings.Foreground = new SolidColorBrush(value);
				this.yAxis.LabelSettings.Foreground = new SolidColorBrush(value);
				this.numericXAxis.LabelSettings.Foreground = new SolidColorBrush(value);
			}
		}

		/// <summary>
		/// Uses the same black fallback as ForegroundColor; only the chart background is repainted.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				object obj = ColorConverter.ConvertFromString(this._graphElement.GetBackgroundRgbString());
				if (obj != null) 
				{
					return (Color)obj;
				}
				return Color.FromRgb(0, 0, 0);
			}
			set
			{
				this._graphElement.SetBackgroundColor(value.ToString());
				this.chart.Background = new SolidColorBrush(value);
			}
		}

		/// <summary>
		/// One color is shared by both limit overlays.
		/// </summary>
		public Color LimitColor
		{
			get
			{
				object obj = ColorConverter.ConvertFromString(this._graphElement.GetLimitRgbString());
				if (obj != null) 
				{
					return (Color)obj;
				}
				return Color.FromRgb(0, 0, 0);
			}
			set
			{
				this._graphElement.SetLimitColor(value.ToString());
				this.valueOverlayLower.Brush = new SolidColorBrush(value);
				this.valueOverlayUpper.Brush = new SolidColorBrush(value);
			}
		}

		public Color Line1Color
		{
			get
			{
				object obj = ColorConverter.ConvertFromString(this._graphElement.GetLine1RgbString());
				if (obj != null) 
				{
					return (Color)obj;
				}
				return Color.FromRgb(0, 0, 0);
			}
			set
			{
				this._graphElement.SetLine1Color(value.ToString());
				this.series1.Brush = new SolidColorBrush(value);
			}
		}

		public Color Line2Color
		{
			get
			{
				object obj = ColorConverter.ConvertFromString(this._graphElement.GetLine2RgbString());
				if (obj != null) 
				{
					return (Color)obj;
				}
				return Color.FromRgb(0, 0, 0);
			}
			set
			{
				this._graphElement.SetLine2Color(value.ToString());
				this.series2.Brush = new SolidColorBrush(value);
			}
		}

		public Color Line3Color
		{
			get
			{
				object obj = ColorConverter.ConvertFromString(this._graphElement.GetLine3RgbString());
				if (obj != null) 
				{
					return (Color)obj;
				}
				return Color.FromRgb(0, 0, 0);
			}
			set
			{
				this._graphElement.SetLine3Color(value.ToString());
				this.series3.Brush = new SolidColorBrush(value);
			}
		}

        /// <summary>
        /// The stored angle is read back after SetAngle. A result within 0.1 of +360 or -360 is
        /// reset to 0, so 359.95 becomes 0, while values such as 370 are kept.
        /// </summary>
        public Double Angle
        {
            get
            {
                return this._graphElement.GetAngle();
            }
            set
            {
                this._graphElement.SetAngle(value);
                if ((Math.Abs(this._graphElement.GetAngle() - 360) < 0.1) | (Math.Abs(this._graphElement.GetAngle() - (-360)) < 0.1)) 
                {
                    this._graphElement.SetAngle(0);
                }
                this.RenderTransform = this._graphElement.GetAngle().GetRotate();
            }
        }

        /// <summary>
        /// An empty title is stored as given, but the chart receives null.
        /// </summary>
        public String Title
        {
            get
            {
                return this._graphElement.GetTitle();
            }
            set
            {
                this._graphElement.SetTitle(value);
                this.chart.Title = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        /// <summary>
        /// The chart font is built from the name read back from the model, not from value directly.
        /// </summary>
        [ItemsSource(typeof(SortedFontNamesSource))]
		public FontFamily FontName
		{
			get
			{
				return new FontFamily(this._graphElement.GetFontName());
			}
			set
			{
				this._graphElement.SetFontName(value.Source);
				this.chart.FontFamily = new FontFamily(this._graphElement.GetFontName());
			}
		}

        public Int32 TextSize
        {
            get
            {
                return this._graphElement.GetTextSize();
            }
            set
            {
                this._graphElement.SetTextSize(value);
                this.chart.FontSize = this._graphElement.GetTextSize();
            }
        }

        /// <summary>
        /// TimerOnElapsed reads this as a number of seconds to look back; a change takes effect on
        /// the next tick.
        /// </summary>
        public SelectionPeriod GraphPeriod
        {
            get
            {
                return this._graphElement.GetGraphPeriod();
            }
            set
            {
                this._graphElement.SetGraphPeriod(value);
            }
        }

        public Int32 MinValue
        {
            get
            {
                // Falls back to 0 when the model holds no minimum; MaxValue falls back to 100.
                // These fallbacks do not touch the axis.
                return _graphElement.GetMinValue().HasValue ? _graphElement.GetMinValue().Value : 0;
            }
            set
            {
                this._graphElement.SetMinValue(value);
                this.yAxis.MinimumValue = value;
            }
        }

        public Int32 MaxValue
        {
            get
            {
                return _graphElement.GetMaxValue().HasValue ? _graphElement.GetMaxValue().Value : 100;
            }
            set
            {
                this._graphElement.SetMaxValue(value);
                this.yAxis.MaximumValue = value;
                // Label width follows the digit count of the maximum: 12000 has 5 digits, giving
                // 50; 999 or less gives 30. A minus sign counts as a digit, so -1000 also gives
                // 50.
                int digits = value.ToString().Length;
                if (digits > 3) 
                {
                    this.yAxis.LabelSettings.Extent = digits * 10;
                }
                else
                {
                    this.yAxis.LabelSettings.Extent = 30;
                }
            }
        }

        public Double LowerLimit
        {
            get
            {
                return this._graphElement.GetLowerLimit();
            }
            set
            {
                this._graphElement.SetLowerLimit(value);
                this.valueOverlayLower.Value = value;
                // A limit within 0.1 of zero hides its overlay, so 0 means no limit line; 0.05 is
                // hidden and 0.2 is shown.
                this.valueOverlayLower.Visibility = Math.Abs(value) > 0.1 ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public Double UpperLimit
        {
            get
            {
                return this._graphElement.GetUpperLimit();
            }
            set
            {
                this._graphElement.SetUpperLimit(value);
                this.valueOverlayUpper.Value = value;
                this.valueOverlayUpper.Visibility = Math.Abs(value) > 0.1 ? Visibility.Visible : Visibility.Hidden;
            }
        }
        

        private void _graphElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// While the left button is held, the control starts a drag carrying a marker string and
        /// itself under the "ScadaControl" key. DoDragDrop does not return until the drag ends.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			DataObject dataObject;
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				dataObject = new DataObject();
				dataObject.SetData(DataFormats.StringFormat, "DragDropElement");
				dataObject.SetData("ScadaControl", this);
				DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
			}
		}

		/// <summary>
		/// The model stores sizes as truncated integers, for example 120.7 becomes 120, while the
		/// chart takes the exact new size.
		/// </summary>
		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (this._graphElement != null) 
			{
				this._graphElement.Width = (int)e.NewSize.Width;
			}
			if (this._graphElement != null) 
			{
				this._graphElement.Height = (int)e.NewSize.Height;
			}
			this.chart.Width = e.NewSize.Width;
			this.chart.Height = e.NewSize.Height;
		}

		/// <summary>
		/// Runs on the timer thread, and once directly from Start. The window ends now and starts
		/// GraphPeriod seconds earlier; for example 3600 shows the last hour. end is read from the
		/// clock a second time.
		/// </summary>
		private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			try
			{
				DateTime now = DateTime.Now;
				DateTime start = now.AddSeconds((double)this._graphElement.GetGraphPeriod() * -1);
				DateTime end = DateTime.Now;
				List<GraphValue> result1 = null;
				List<GraphValue> result2 = null;
				List<GraphValue> result3 = null;
				if (this._channel1 != null)
				{
					result1 = this.GetData(this._channel1, start, end);
				}
				if (this._channel2 != null)
				{
					result2 = this.GetData(this._channel2, start, end);
				}
				if (this._channel3 != null)
				{
					result3 = this.GetData(this._channel3, start, end);
				}
				// An empty list still counts as data; only when all three results are null is the
				// border warning started.
				if (result1 != null || result2 != null || result3 != null)
				{
					// Invoke runs synchronously on the UI thread. A blinking border is stopped and
					// hidden before the new data is shown, and a null result clears its series.
					this.Dispatcher.Invoke(new System.Action(() =>
					{
						if (this._warningTimer != null && this._warningTimer.Enabled)
						{
							this._warningTimer.Stop();
							this.selectionBorder.Visibility = Visibility.Hidden;
						}
						// Each series has its own x axis, but all three get the same minimum and
						// maximum, so they share one time window.
						this.xAxis1.ItemsSource = result1;
						this.xAxis2.ItemsSource = result2;
						this.xAxis3.ItemsSource = result3;
						this.xAxis1.MinimumValue = start;
						this.xAxis2.MinimumValue = start;
						this.xAxis3.MinimumValue = start;
						this.xAxis1.MaximumValue = end;
						this.xAxis2.MaximumValue = end;
						this.xAxis3.MaximumValue = end;
						this.series1.ItemsSource = result1;
						this.series2.ItemsSource = result2;
						this.series3.ItemsSource = result3;
					}));
				}
				else if (!AppState.IsDesigningScreen)
				{
					this.StartWarningBorder();
				}
			}
			catch
			{
				// Any exception during a tick is treated like missing data.
				if (!AppState.IsDesigningScreen)
				{
					this.StartWarningBorder();
				}
			}
		}

		/// <summary>
		/// Flips the border every 500 ms, giving a blink with a one-second cycle.
		/// </summary>
		private void WarningTimerElapsed(object sender, ElapsedEventArgs e)
		{
			this.Dispatcher.Invoke(delegate()
			{
				this.selectionBorder.Visibility = ((this.selectionBorder.Visibility == Visibility.Visible) ? Visibility.Hidden : Visibility.Visible);
			});
		}

		public override void LocationChanged()
		{
			// Reads the canvas position back into the model, truncating the doubles to integers.
			this._graphElement.XPos = (int)Canvas.GetLeft(this);
			this._graphElement.YPos = (int)Canvas.GetTop(this);
		}
		public override void SetCanvasLocation()
		{
			this.SetValue(Canvas.LeftProperty, (double)this._graphElement.XPos);
			this.SetValue(Canvas.TopProperty, (double)this._graphElement.YPos);
		}
		/// <summary>
		/// The timer is created only when none exists, so its interval is set at first Start after
		/// construction or after Stop. Channels 2 and 3 are looked up only when SourceId1 is above
		/// 0, and the timer runs only when channel 1 is found. The direct call fills the chart
		/// without waiting one interval.
		/// </summary>
		public void Start()
		{
			if (this._timer == null)
			{
				this._timer = new Timer(this._graphElement.RefreshInterval);
			}
			if (this._graphElement.SourceId1 > 0)
			{
				using (DraraLixDbContext context = new DraraLixDbContext())
				{
					this._channel1 = context.Channels.FirstOrDefault(c => c.SourceId == this._graphElement.SourceId1 && c.Id == this._graphElement.ChannelId1);
					if (this._graphElement.SourceId2 > 0)
					{
						this._channel2 = context.Channels.FirstOrDefault(c => c.SourceId == this._graphElement.SourceId2 && c.Id == this._graphElement.ChannelId2);
					}
					if (this._graphElement.SourceId3 > 0)
					{
						this._channel3 = context.Channels.FirstOrDefault(c => c.SourceId == this._graphElement.SourceId3 && c.Id == this._graphElement.ChannelId3);
					}
				}
				if (this._channel1 != null)
				{
					this.TimerOnElapsed(null, null);
					this._timer.Elapsed += this.TimerOnElapsed;
					this._timer.Start();
				}
			}
		}
		/// <summary>
		/// Both timers are disposed and nulled, so the next Start builds a fresh refresh timer with
		/// the current RefreshInterval. Dispatcher.Invoke hides the border on the UI thread.
		/// </summary>
		public void Stop()
		{
			if (this._timer != null)
			{
				this._timer.Stop();
				this._timer.Elapsed -= this.TimerOnElapsed;
				this._timer.Dispose();
				this._timer = null;
			}
			if (this._warningTimer != null)
			{
				if (this._warningTimer.Enabled)
				{
					this._warningTimer.Stop();
				}
				this._warningTimer.Elapsed -= this.WarningTimerElapsed;
				this._warningTimer.Dispose();
				this._warningTimer = null;
				this.Dispatcher.Invoke(delegate()
				{
					this.selectionBorder.Visibility = Visibility.Hidden;
				});
			}
		}
		/// <summary>
		/// Applies stored settings through the public setters, so the same side effects happen as
		/// when editing, such as brushes, overlay visibility and label extent. A color that does
		/// not convert leaves that part at its XAML default. Min and max are applied only when
		/// stored, keeping the XAML axis range otherwise.
		/// </summary>
		private void Build()
		{
			this.Width = this._graphElement.Width;
			this.Height = this._graphElement.Height;
			this.FontName = new FontFamily(this._graphElement.GetFontName());
			this.TextSize = this._graphElement.GetTextSize();
			this.Title = this._graphElement.GetTitle();
			object foregroundColor = ColorConverter.ConvertFromString(this._graphElement.GetForegroundRgbString());
			if (foregroundColor != null)
			{
				this.ForegroundColor = (Color)foregroundColor;
			}
			object backgroundColor = ColorConverter.ConvertFromString(this._graphElement.GetBackgroundRgbString());
			if (backgroundColor != null)
			{
				this.BackgroundColor = (Color)backgroundColor;
			}
			object limitColor = ColorConverter.ConvertFromString(this._graphElement.GetLimitRgbString());
			if (limitColor != null)
			{
				this.LimitColor = (Color)limitColor;
			}
			object line1Color = ColorConverter.ConvertFromString(this._graphElement.GetLine1RgbString());
			if (line1Color != null)
			{
				this.Line1Color = (Color)line1Color;
			}
			object line2Color = ColorConverter.ConvertFromString(this._graphElement.GetLine2RgbString());
			if (line2Color != null)
			{
				this.Line2Color = (Color)line2Color;
			}
			object line3Color = ColorConverter.ConvertFromString(this._graphElement.GetLine3RgbString());
			if (line3Color != null)
			{
				this.Line3Color = (Color)line3Color;
			}
			this.UpperLimit = this._graphElement.GetUpperLimit();
			this.LowerLimit = this._graphElement.GetLowerLimit();
			if (this._graphElement.GetMinValue().HasValue)
			{
				this.MinValue = this._graphElement.GetMinValue().Value;
			}
			if (this._graphElement.GetMaxValue().HasValue)
			{
				this.MaxValue = this._graphElement.GetMaxValue().Value;
			}
			// Setting Angle applies the rotation during Build.
			this.Angle = this._graphElement.GetAngle();
			// Forces measure and arrange now, so the new size and settings take effect before
			// first display.
			this.UpdateLayout();
		}
		/// <summary>
		/// Does nothing while already blinking. The timer is created once and reused across data
		/// gaps. The border is turned red on the UI thread before blinking starts.
		/// </summary>
		private void StartWarningBorder()
		{
			if (this._warningTimer != null && this._warningTimer.Enabled)
			{
				return;
			}
			if (this._warningTimer == null)
			{
				this._warningTimer = new Timer(500.0);
				this._warningTimer.Elapsed += this.WarningTimerElapsed;
			}
			this.Dispatcher.Invoke(delegate()
			{
				this.selectionBorder.BorderBrush = new SolidColorBrush(Colors.Red);
			});
			this._warningTimer.Start();
		}
		/// <summary>
		/// Loads the channel's values in the window ordered by timestamp. Where two readings lie
		/// more than three intervals apart, it inserts a blank record one interval after the
		/// earlier one; this converts to a null value and breaks the line. Example: with Interval
		/// 10 and readings at 0 s and 45 s, 45 &gt; 30, so a blank is added at 10 s.
		/// </summary>
		private List<GraphValue> GetData(Channel channel, DateTime start, DateTime end)
		{
			List<GraphValue> result;
			try
			{
				using (DraraLixDbContext context = new DraraLixDbContext())
				{
					List<RecordedValue> values = context.RecordedValues.Where(p => p.Timestamp >= start && p.Timestamp <= end && p.SourceId == channel.SourceId && p.ChannelId == channel.Id).OrderBy(p => p.Timestamp).ToList();
					List<RecordedValue> valuesWithGaps = new List<RecordedValue>();
					RecordedValue previous = null;
					foreach (RecordedValue current in values)
					{
						if (previous != null)
						{
							TimeSpan timeSpan = current.Timestamp - previous.Timestamp;
							if (timeSpan.TotalSeconds > channel.Interval * 3)
							{
								valuesWithGaps.Add(new RecordedValue
								{
									Timestamp = previous.Timestamp.AddSeconds(channel.Interval),
									SourceId = previous.SourceId,
									ChannelId = previous.ChannelId,
									ChannelName = previous.ChannelName,
									Raw = "",
									Value = "",
									IsHex = previous.IsHex,
									ChannelTypeId = previous.ChannelTypeId
								});
							}
						}
						valuesWithGaps.Add(current);
						previous = current;
					}
					result = valuesWithGaps.Select(p => new GraphValue
					{
						Timestamp = p.Timestamp,
						Value = channel.IsBool
							? (string.IsNullOrEmpty(p.Value) ? null : new double?(Convert.ToDouble(p.Value.ReplaceFirst(this._convSep1, this._convSep2))))
							: (string.IsNullOrEmpty(p.Raw) ? null : new double?(Convert.ToDouble(p.Raw.ReplaceFirst(this._convSep1, this._convSep2))))
					}).ToList();
				}
			}
			catch
			{
				// Any failure, in the query or in parsing, gives null, which the caller treats as
				// no data for this channel.
				result = null;
			}
			return result;
		}
	}
}
