/*
 * Loads the recorded values of the current source's selected channel between StartDate and
 * EndDate, fills time gaps, and turns them into chart points. It also drives the chart's type,
 * Y-axis range, automatic refresh, PNG save and print preview. Source, Sources and Channels are
 * read live from a shared ISourcesViewModel, and source or channel change events clear the loaded
 * data or re-notify Channels. LoadHistory queries through a fresh context, adds one filler record
 * per large gap, builds HistoryGraph from Raw or Scaled text, and then re-raises the Y-axis
 * properties and the commands' CanExecute. A DispatcherTimer can slide the date window forward by
 * the chosen interval and reload.
 */
using App.Singletons;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Common.PublicClasses;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Sources.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.IO;
using System.Diagnostics;

namespace DraraLix.Sources.ViewModels
{
	public partial class HistoryDataViewModel : ValidatingViewModel, IHistoryDataViewModel
	{
		#region PRIVATE_FIELDS

		//Tracing
		private readonly bool _traceEnabled;

		//Data access
		private readonly IDraraLixDbContext _dbContext;

		/// <summary>
		/// Both lists start empty rather than null, so the HistoryList null checks in the Channel
		/// setter and SourceChanged pass and the lists get replaced; the Y-axis getters read these
		/// fields directly.
		/// </summary>
		private List<RecordedValue> _historyList = new List<RecordedValue>();
		private List<GraphValue> _historyGraph = new List<GraphValue>();

		/// <summary>
		/// Resolved once in the constructor; the Source, Sources and Channels getters read through
		/// it on every call, so nothing here goes stale after a source switch.
		/// </summary>
		private readonly ISourcesViewModel _sourcesVm;

		private readonly string _convSep1;
		private readonly string _convSep2;

		#endregion

		#region CTOR

		/// <summary>
		/// Tracing, the database context and the separators are set up in every case. Commands and
		/// event subscriptions are created only outside design mode, so in the designer the command
		/// properties stay null.
		/// </summary>
		public HistoryDataViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
			: base(uc, ag, rg)
		{
			//Enable Tracing
			String v = Environment.GetEnvironmentVariable("DraraLixTraceEnable", EnvironmentVariableTarget.Machine);

			// Tracing is on only when the machine-level variable exists and equals "true" in any
			// letter case; an absent variable or any other value leaves it off.
			if (v != null)
			{
				if (String.Compare(v, "true", true) == 0)
				{
					_traceEnabled = true;
				}
			}
			//Get A DB Context
			_dbContext = new DraraLixDbContext();

			_sourcesVm = _uc.Resolve<ISourcesViewModel>();

			//Check culture info separator
			String a = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			// Only an exact "." separator takes the first branch; every other culture separator
			// takes the else branch.
			if (String.Compare(a, ".") == 0)
			{
				_convSep1 = ",";
				_convSep2 = ".";
			}
			else
			{
				_convSep1 = ".";
				_convSep2 = ",";
			}

			if (!IsInDesignMode)
			{
				this.OkCommand = new DelegateCommand(Ok);
				this.LoadHistoryCommand = new DelegateCommand(LoadHistory);
				// These seven commands share GraphHasSeries as their CanExecute. The UI re-queries
				// it only when LoadHistory raises CanExecuteChanged, so they stay disabled until a
				// load has run.
				this.ShowColumnGraphCommand = new DelegateCommand(ColumnGraph, GraphHasSeries);
				this.ShowLineGraphCommand = new DelegateCommand(LineGraph, GraphHasSeries);
				this.ShowScatterGraphCommand = new DelegateCommand(ScatterGraph, GraphHasSeries);
				this.ShowSplineGraphCommand = new DelegateCommand(SplineGraph, GraphHasSeries);
				this.ShowStepLineGraphCommand = new DelegateCommand(StepLineGraph, GraphHasSeries);
				this.SaveScreenshotCommand = new DelegateCommand(SaveScreenshot, GraphHasSeries);
				this.PrintScreenshotCommand = new DelegateCommand(PrintScreenshot, GraphHasSeries);

				// SourceChanged clears the data and the channel; ChannelsChanged only re-notifies
				// the Channels list.
				_ag.GetEvent<CurrentSourceChangedEvent>().Subscribe(SourceChanged);

				_ag.GetEvent<ChannelsChangedEvent>().Subscribe(ChannelsChanged);
			}
		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Returns null when the shared view model or its source is missing. Like the other
		/// accessors here, any exception is logged by ExceptionLogger and then rethrown.
		/// </summary>
		public Source Source
		{
			get
			{
				try
				{
					return _sourcesVm != null && _sourcesVm.Source != null ? _sourcesVm.Source : null;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
		}

		/// <summary>
		/// Each read builds a new List from the shared view model's sources, or returns null when
		/// it has none.
		/// </summary>
		public List<Source> Sources
		{
			get
			{
				if (_sourcesVm != null && _sourcesVm.Sources != null)
					return _sourcesVm.Sources.ToList();

				return null;
			}
		}

		private Channel _channel;
		public Channel Channel
		{
			get
			{
				try
				{
					return _channel;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					// A real channel change swaps in fresh empty lists, so points from the
					// previous channel are never shown against the new one; setting the same
					// channel does nothing.
					if (SetProperty(ref _channel, value))
					{
						if (HistoryList != null)
						{
							HistoryList = new List<RecordedValue>();
							HistoryGraph = new List<GraphValue>();
						}
					}
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		/// <summary>
		/// Not stored, so SourceChanged and ChannelsChanged raise its change notification to make
		/// bindings re-read it.
		/// </summary>
		public List<Channel> Channels
		{
			get
			{
				if (_sourcesVm != null && _sourcesVm.Source != null && _sourcesVm.Source.Channels != null)
					return _sourcesVm.Source.Channels.ToList();

				return null;
			}
		}

		private DateTime _startDate;
		public DateTime StartDate
		{
			get
			{
				try
				{
					return _startDate;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					SetProperty(ref _startDate, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		private DateTime _endDate;
		public DateTime EndDate
		{
			get
			{
				try
				{
					return _endDate;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					SetProperty(ref _endDate, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		private bool _showList;
		public bool ShowList
		{
			get
			{
				try
				{
					return _showList;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					// ShowGraph is computed as !ShowList and has no setter, so its notification
					// must be raised here whenever ShowList changes.
					if (SetProperty(ref _showList, value))
					{
						OnPropertyChanged(() => ShowGraph);
					}
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		public bool ShowGraph
		{
			get
			{
				try
				{
					return !ShowList;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
		}

		public List<RecordedValue> HistoryList
		{
			get
			{
				try
				{
					return _historyList;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					SetProperty(ref _historyList, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		public List<GraphValue> HistoryGraph
		{
			get
			{
				try
				{
					return _historyGraph;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					SetProperty(ref _historyGraph, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		private List<RefreshListItem> _refreshListItems;
		/// <summary>
		/// Filled lazily on the first read, which creates the seven fixed intervals.
		/// </summary>
		public IEnumerable<RefreshListItem> RefreshListItems
		{
			get
			{
				try
				{
					if (_refreshListItems == null)
						FillRefreshListItems();

					return _refreshListItems;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
		}

		private DispatcherTimer _automaticRefreshTimer = null;
		/// <summary>
		/// The getter creates the timer lazily on its first read, with an interval taken from
		/// SelectedRefreshListItem, which defaults to 10 seconds. Until that read the setter does
		/// nothing, because there is no timer to enable.
		/// </summary>
		public bool AutomaticRefreshTimerEnabled
		{
			get
			{
				try
				{
					if (_automaticRefreshTimer == null)
					{
						if ((RefreshListItems != null) && (SelectedRefreshListItem != null))
						{
							this._automaticRefreshTimer = new DispatcherTimer();
							this._automaticRefreshTimer.Tick += new EventHandler(_automaticRefreshTimer_Tick);
							// The four-argument TimeSpan is days, hours, minutes and seconds, so
							// Value counts seconds: 300 gives five minutes.
							this._automaticRefreshTimer.Interval = new TimeSpan(0, 0, 0, SelectedRefreshListItem.Value);
						}
					}

					if (_automaticRefreshTimer != null)
						return _automaticRefreshTimer.IsEnabled;

					return false;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					if (_automaticRefreshTimer != null)
					{
						_automaticRefreshTimer.IsEnabled = value;
						OnPropertyChanged(() => AutomaticRefreshTimerEnabled);
					}
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		private RefreshListItem _selectedRefreshListItem;
		/// <summary>
		/// When nothing is selected it falls back to index 2 of _refreshListItems, the 10-second
		/// entry. This needs the list to be filled already, which RefreshListItems does on its
		/// first read.
		/// </summary>
		public RefreshListItem SelectedRefreshListItem
		{
			get
			{
				try
				{
					if (_selectedRefreshListItem == null)
						_selectedRefreshListItem = _refreshListItems[2];

					return _selectedRefreshListItem;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			set
			{
				try
				{
					// A new selection also resets the interval of an existing timer, so a running
					// refresh picks up the new period.
					if (SetProperty(ref _selectedRefreshListItem, value))
					{
						if (_automaticRefreshTimer != null)
							_automaticRefreshTimer.Interval = new TimeSpan(0, 0, 0, _selectedRefreshListItem.Value);
					}
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		/// <summary>
		/// Lowers the smallest non-null WorkingValue by 4% of its magnitude and floors the result.
		/// A minimum of 50 gives 48, -50 gives -52, and 12.3 gives 11.808 and then 11. With no
		/// data, no channel, or only null points, the result is 0.
		/// </summary>
		public double YAxisMinimumValue
		{
			get
			{
				double v = 0;

				try
				{
					v = 0;

					if ((_historyList == null) || (!_historyList.Any()) || (Channel == null))
						return v;

					if (_historyGraph.Any(g => (g.WorkingValue != null)))
					{
						v = _historyGraph.Where(g => (g.WorkingValue != null)).Min(g => (double)g.WorkingValue);
					}

					if (v >= 0)
						v -= v / 25;
					else
						v += v / 25;

					return Math.Floor(v);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, v); throw; }
			}
		}

		/// <summary>
		/// Raises the largest non-null WorkingValue by 4% and rounds up: 100 gives 104, and 7.3
		/// gives 7.592 and then 8. With no data or no channel, the result is 0.
		/// </summary>
		public double YAxisMaximumValue
		{
			get
			{
				double v = 0;

				try
				{
					v = 0;

					if ((_historyList == null) || (!_historyList.Any()) || (Channel == null))
						return v;

					if (_historyGraph.Any(g => (g.WorkingValue != null)))
					{
						v = _historyGraph.Where(g => (g.WorkingValue != null)).Max(g => (double)g.WorkingValue);
					}

					// Any maximum under 0.5 returns 0.5, so charts whose points are all 0, such as
					// the flat label-only channel types, still get a non-empty Y range.
					if (v < 0.5) return 0.5;

					if (v >= 0)
						v += v / 25;
					else
						v -= v / 25;

					return Math.Ceiling(v);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, v); throw; }
			}
		}

		private bool _showColumnGraph;
		public bool ShowColumnGraph
		{
			get
			{
				try
				{
					return _showColumnGraph;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			private set
			{
				try
				{
					SetProperty(ref _showColumnGraph, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		/// <summary>
		/// Line is the initial chart type; the other four flags start false.
		/// </summary>
		private bool _showLineGraph = true;
		public bool ShowLineGraph
		{
			get
			{
				try
				{
					return _showLineGraph;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			private set
			{
				try
				{
					SetProperty(ref _showLineGraph, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		private bool _showScatterGraph;
		public bool ShowScatterGraph
		{
			get
			{
				try
				{
					return _showScatterGraph;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			private set
			{
				try
				{
					SetProperty(ref _showScatterGraph, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		private bool _showSplineGraph;
		public bool ShowSplineGraph
		{
			get
			{
				try
				{
					return _showSplineGraph;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			private set
			{
				try
				{
					SetProperty(ref _showSplineGraph, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		private bool _showStepLineGraph;
		public bool ShowStepLineGraph
		{
			get
			{
				try
				{
					return _showStepLineGraph;
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
			}
			private set
			{
				try
				{
					SetProperty(ref _showStepLineGraph, value);
				}
				catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, value); throw; }
			}
		}

		/// <summary>
		/// These are assigned from outside. Save and print return early with a trace when View or
		/// Graph is null, and GraphHasSeries reports false without Graph.
		/// </summary>
		public UIElement View { get; set; }
		public FrameworkElement Legenda { get; set; }
		public XamDataChart Graph { get; set; }

		public DelegateCommand OkCommand { get; private set; }
		public DelegateCommand LoadHistoryCommand { get; private set; }
		public DelegateCommand ShowColumnGraphCommand { get; private set; }
		public DelegateCommand ShowLineGraphCommand { get; private set; }
		public DelegateCommand ShowScatterGraphCommand { get; private set; }
		public DelegateCommand ShowSplineGraphCommand { get; private set; }
		public DelegateCommand ShowStepLineGraphCommand { get; private set; }
		public DelegateCommand SaveScreenshotCommand { get; private set; }
		public DelegateCommand PrintScreenshotCommand { get; private set; }

		#endregion

		#region EVENTS HANDLING

		/// <summary>
		/// Clears the loaded data first, then drops the channel, because the old channel's id does
		/// not belong to the new source. Channels is then re-notified so the list comes from the
		/// new source.
		/// </summary>
		private void SourceChanged(CurrentSourceChangedMessage message)
		{
			if (HistoryList != null)
			{
				HistoryList = new List<RecordedValue>();
				HistoryGraph = new List<GraphValue>();
			}

			Channel = null;

			OnPropertyChanged(() => Channels);
		}

		private void ChannelsChanged(ChannelsChangedMessage message)
		{
			OnPropertyChanged(() => Channels);
		}

		#endregion

		#region PRIVATE_METHODS

		/// <summary>
		/// Returns with a trace when the table has no rows at all or when the source or channel is
		/// missing. The emptiness check uses the long-lived _dbContext, while the real query uses a
		/// short-lived context.
		/// </summary>
		private void LoadHistory()
		{
			if (!_dbContext.RecordedValues.Any())
			{
				if (_traceEnabled)
					Trace.WriteLine(ERROR_NO_DATA_AVAILABLE);
				return;
			}

			if ((Channel == null) || (Source == null))
			{
				if (_traceEnabled)
					Trace.WriteLine(String.Format(STRING_CH_SRCH, Source, Channel));
				return;
			}

			// The query and the gap filling run through BeginInvokeOnUiThread; failures are published
			// through the event aggregator rather than thrown back to the caller.
			this.BeginInvokeOnUiThread(() =>
			{
				try
				{
					// Applies the container's CultureInfo to the thread's UI culture when it has a
					// name, before values are loaded and converted.
					CultureInfo ci = _uc.Resolve<CultureInfo>();

					if (ci != null)
					{
						if (!String.IsNullOrEmpty(ci.Name))
							HelperExtensions.SetCurrentThreadUICultureSafe(ci.Name);
					}

					DraraLixDbContext dbContext = new DraraLixDbContext();
					try
					{
						// The query gets source id, channel id, start and end in that order;
						// assigning HistoryList raises its change notification.
						HistoryList = dbContext.Database.SqlQuery<RecordedValue>(QUERY_RECORDEDVALUES_GET, Source.Id, Channel.Id, StartDate, EndDate).ToList();
					}
					finally
					{
						if (dbContext != null)
							dbContext.Dispose();
					}

					if (_traceEnabled)
						Trace.WriteLine(String.Format(STRING_RECORDSCNT, HistoryList.Count));

					List<RecordedValue> values = new List<RecordedValue>();

					//Create missing records
					RecordedValue prev = null;

					// The loop expects HistoryList in time order. With a reversed pair, ts is
					// negative and no filler is added. Example with Frequency 5: samples at minute
					// 0 and minute 20 differ by 20, which exceeds 15, so one filler stamped at
					// minute 5 and copying the earlier sample's values goes in before the
					// minute-20 sample. A gap of any size still gets only one filler.
					foreach (RecordedValue rv in HistoryList)
					{
						if (prev != null)
						{
							//Check time diference
							TimeSpan ts = (rv.Stamp - prev.Stamp);

							//Is diference greater than period in minutes?
							if (ts.TotalMinutes > (Channel.Frequency * 3))
							{
								//Create new record and add to collection
								RecordedValue v = new RecordedValue();
								v.Stamp = (prev.Stamp.AddMinutes(Channel.Frequency));
								v.SourceId = prev.SourceId;
								v.ChannelId = prev.ChannelId;
								v.Day = prev.Day;
								// Filler records carry empty comments and repeat the previous
								// sample's Raw, Scaled and Engeneered values.
								v.Comment1 = "";
								v.Comment2 = "";
								v.Raw = prev.Raw;
								v.Scaled = prev.Scaled;
								v.Engeneered = prev.Engeneered;
								values.Add(v);
							}
						}

						values.Add(rv);
						prev = rv;
					}

					// These data types are plotted as a flat line at 0, and the Engeneered text is
					// carried as each point's label.
					if ((Channel.DataType == ModbusDataTypes.ENUM_MULT) ||
						(Channel.DataType == ModbusDataTypes.BitMask) ||
						(Channel.DataType == ModbusDataTypes.SwapWords) ||
						(Channel.DataType == ModbusDataTypes.DivBy1000))
					{
						HistoryGraph = values.Select(p => new GraphValue
						{
							Timestamp = p.Stamp,
							WorkingValue = 0,
							Label = p.Engeneered
						}).ToList();
					}
					else if (Channel.IsStateChannel())
					{
						// State channels plot the Raw value; empty Raw gives a null point, and the
						// Y-axis getters skip nulls.
						HistoryGraph = values.Select(p => new GraphValue
						{
							Timestamp = p.Stamp,
							WorkingValue = String.IsNullOrEmpty(p.Raw) ? (double?)null : Convert.ToDouble(p.Raw.Replace(_convSep1, _convSep2)),
							Label = p.Engeneered
						}).ToList();
					}
					else
					{
						// Other channels plot the Scaled value. Text that still fails to parse
						// throws FormatException into the catch, which publishes
						// ERROR_LOADHISTORY; HistoryList is then already replaced but HistoryGraph
						// keeps its previous points.
						HistoryGraph = values.Select(p => new GraphValue
						{
							Timestamp = p.Stamp,
							WorkingValue = String.IsNullOrEmpty(p.Scaled) ? (double?)null : Convert.ToDouble(p.Scaled.Replace(_convSep1, _convSep2)),
							Label = p.Engeneered
						}).ToList();
					}

					// Both axis limits are computed from HistoryGraph and have no backing field,
					// so they must be re-notified after it changes.
					this.OnPropertyChanged(() => YAxisMinimumValue);
					this.OnPropertyChanged(() => YAxisMaximumValue);

					// The graph type, save and print commands depend on the chart having series, so
					// their enabled state is re-evaluated after every load.
					ShowColumnGraphCommand.RaiseCanExecuteChanged();
					ShowLineGraphCommand.RaiseCanExecuteChanged();
					ShowScatterGraphCommand.RaiseCanExecuteChanged();
					ShowSplineGraphCommand.RaiseCanExecuteChanged();
					ShowStepLineGraphCommand.RaiseCanExecuteChanged();
					SaveScreenshotCommand.RaiseCanExecuteChanged();
					PrintScreenshotCommand.RaiseCanExecuteChanged();
				}
				catch (Exception exc) { _ag.PublishExcetption(ERROR_LOADHISTORY, exc); }
			});
		}

		/// <summary>
		/// Saves pending changes on the long-lived context and then navigates the host region to
		/// the main view; if the save throws, the error is published and no navigation happens.
		/// </summary>
		private void Ok()
		{
			Exception exc = null;

			try
			{
				_dbContext.SaveChanges();
				_rg.RequestNavigate(Constants.REGION_HOST, VIEW_MAIN);
			}
			catch (Exception e) { exc = e; _ag.PublishExcetption(ERROR_DATASAVE, exc); }
		}

		/// <summary>
		/// The order matters: SelectedRefreshListItem defaults to index 2, which is the 10-second
		/// entry.
		/// </summary>
		private void FillRefreshListItems()
		{
			_refreshListItems = new List<RefreshListItem>();
			RefreshListItem val;
			val = new RefreshListItem();
			val.Text = REFRESH_LABEL_1_SECOND;
			val.Value = 1;
			_refreshListItems.Add(val);
			val = new RefreshListItem();
			val.Text = REFRESH_LABEL_5_SECONDS;
			val.Value = 5;
			_refreshListItems.Add(val);
			val = new RefreshListItem();
			val.Text = REFRESH_LABEL_10_SECONDS;
			val.Value = 10;
			_refreshListItems.Add(val);
			val = new RefreshListItem();
			val.Text = REFRESH_LABEL_30_SECONDS;
			val.Value = 30;
			_refreshListItems.Add(val);
			val = new RefreshListItem();
			val.Text = REFRESH_LABEL_1_MINUTE;
			val.Value = 60;
			_refreshListItems.Add(val);
			val = new RefreshListItem();
			val.Text = REFRESH_LABEL_5_MINUTES;
			val.Value = 300;
			_refreshListItems.Add(val);
			val = new RefreshListItem();
			val.Text = REFRESH_LABEL_10_MINUTES;
			val.Value = 600;
			_refreshListItems.Add(val);
		}

		/// <summary>
		/// Moves both ends of the window forward by the selected interval, keeping its width, and
		/// then reloads. At 30 s, each tick shifts StartDate and EndDate by 30 seconds.
		/// </summary>
		private void _automaticRefreshTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				StartDate = StartDate.AddSeconds(SelectedRefreshListItem.Value);
				EndDate = EndDate.AddSeconds(SelectedRefreshListItem.Value);

				LoadHistory();
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, sender, e); throw; }
		}

		#region GRAPHTYPE

		private void ColumnGraph()
		{
			ChangeGraphType(GraphType.Column);
		}

		private void LineGraph()
		{
			ChangeGraphType(GraphType.Line);
		}

		private void ScatterGraph()
		{
			ChangeGraphType(GraphType.Scatter);
		}

		private void SplineGraph()
		{
			ChangeGraphType(GraphType.Spline);
		}

		private void StepLineGraph()
		{
			ChangeGraphType(GraphType.StepLine);
		}

		/// <summary>
		/// Sets exactly one flag true and the rest false, so only one series type is shown at a
		/// time; SetProperty raises notifications only for flags that actually change.
		/// </summary>
		private void ChangeGraphType(GraphType type)
		{
			try
			{
				ShowColumnGraph = type == GraphType.Column;
				ShowLineGraph = type == GraphType.Line;
				ShowScatterGraph = type == GraphType.Scatter;
				ShowSplineGraph = type == GraphType.Spline;
				ShowStepLineGraph = type == GraphType.StepLine;
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, type); throw; }
		}

		#endregion

		#region SCREENSHOT

		/// <summary>
		/// Publishes a save-dialog request carrying SaveScreenshot_Callback. The suggested name
		/// joins source id, source description, channel id and channel description with spaces and
		/// adds ".png"; without a source or channel it only traces.
		/// </summary>
		private void SaveScreenshot()
		{
			SaveFileMessage msg = null;

			try
			{
				if ((Channel == null) || (Source == null))
				{
					if (_traceEnabled)
						Trace.WriteLine(String.Format(STRING_CH_SRCH, Source, Channel));
					return;
				}

				var evtSvDlg = _ag.GetEvent<ShowSaveFileDialogEvent>();

				msg = new SaveFileMessage(SaveScreenshot_Callback);
				msg.FileName = Source.SourceId + " " + Source.Description + " " + Channel.Id + " " + Channel.Description + ".png";
				msg.Filter = "PNG files (*.png)|*.png";
				msg.Title = "Save graph...";

				evtSvDlg.Publish(msg);
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, msg); throw; }
		}

		/// <summary>
		/// Renders View at its current RenderSize, truncated to whole pixels, at 96 DPI into a
		/// Pbgra32 bitmap. The bitmap is encoded as a one-frame PNG, and FileMode.Create overwrites
		/// an existing file.
		/// </summary>
		private void SaveScreenshot_Callback(string filename)
		{
			RenderTargetBitmap renderBitmap = null;
			PngBitmapEncoder pngImage = null;
			FileStream stream = null;

			try
			{
				if (View == null)
				{
					if (_traceEnabled)
						Trace.WriteLine(ERROR_GRAPH_NOTFOUND);
					return;
				}

				int width = (int)View.RenderSize.Width;
				int height = (int)View.RenderSize.Height;

				renderBitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
				renderBitmap.Render(View);

				pngImage = new PngBitmapEncoder();
				pngImage.Frames.Add(BitmapFrame.Create(renderBitmap));

				stream = new FileStream(filename, FileMode.Create);
				pngImage.Save(stream);
				stream.Close();
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, filename, renderBitmap, pngImage, stream); throw; }
		}

		private void PrintScreenshot()
		{
			try
			{
				// Printing goes through the report path with the print action, which ends in a
				// report preview.
				HandleGraphReport(Constants.REPORT_ACTION_PRINT);
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
		}

		#endregion

		#region REPORTS

		/// <summary>
		/// Returns with a trace when no chart is attached. Otherwise it runs ConvertGraphImage,
		/// builds the print data and the start/end parameters, and acts only on the print action:
		/// export does nothing, and any other action is traced.
		/// </summary>
		private void HandleGraphReport(string action)
		{
			List<object> lst = null;
			Dictionary<String, Object> parameters = null;

			try
			{
				if (Graph == null)
				{
					if (_traceEnabled)
						Trace.WriteLine(ERROR_GRAPH_NOTFOUND);
					return;
				}

				//Conver Graph Image
				Helpers.GraphPrint.ConvertGraphImage(_ag);

				lst = new List<object> { GetPrintData(Graph, Legenda, Source) };
				parameters = new Dictionary<string, object>();
				parameters.Add(REPORT_PARAM_INI, StartDate);
				parameters.Add(REPORT_PARAM_END, EndDate);

				switch (action)
				{
					case Constants.REPORT_ACTION_PRINT:
						_ag.GetEvent<ShowReportPreviewEvent>().Publish(new ShowReportPreviewMessage(REPORT_SOURCE_GRAPH, lst,
							REPORT_FILE_NAME, parameters));
						break;
					case Constants.REPORT_ACTION_EXPORT:
						break;
					default:
						if (_traceEnabled)
							Trace.WriteLine(String.Format(ERROR_ACTION_UNKNOWN, action));
						break;
				}
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, action, lst, parameters); throw; }
		}

		/// <summary>
		/// Inverts white and black on the chart, scales the chart, its series and its axes, puts
		/// the axes into report mode, and measures chart and legend widths. It then inverts the
		/// colours again. White and black come back as they were, while any other solid colour
		/// turns white on the first switch and black on the second.
		/// </summary>
		private GraphPrintData GetPrintData(XamDataChart graph, FrameworkElement legenda, Source source)
		{
			Series s = null;
			Axis axis = null;
			GraphPrintData gpd = null;
			GraphPrintData result = null;

			try
			{

				SwitchWhiteAndBlack(graph);

				Helpers.GraphPrint.ScaleGraphicElements(graph);

				foreach (Series ss in graph.Series.OfType<Series>())
				{
					s = ss;

					Helpers.GraphPrint.ScaleGraphicElements(s);
				}

				foreach (Axis a in graph.Axes.OfType<Axis>())
				{
					axis = a;

					Helpers.GraphPrint.SetReportMode(axis, true);

					Helpers.GraphPrint.ScaleGraphicElements(axis);
				}

				gpd = new GraphPrintData();

				gpd.Source = source;
				gpd.Channels = null;

				gpd.ImageWidth = Helpers.GraphPrint.GetDimension(graph, 1);
				gpd.LegendImageWidth = Helpers.GraphPrint.GetDimension(legenda, 1);

				result = gpd;

				SwitchWhiteAndBlack(graph);

				return result;
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, graph, legenda, source, s, axis, gpd, result); throw; }
		}

		#endregion

		#region CHANGE_WHTIE_TO_BLACK

		/// <summary>
		/// Acts only on a XamDataChart with SolidColorBrush values. Each brush becomes black if it
		/// was white and white otherwise, for the background and for each axis's label and title
		/// text; any other element is only traced.
		/// </summary>
		private void SwitchWhiteAndBlack(UIElement element)
		{
			XamDataChart chart = null;
			SolidColorBrush back = null;
			Axis a = null;
			SolidColorBrush abackcolor = null;
			SolidColorBrush atextcolor = null;

			try
			{
				chart = element as XamDataChart;

				if (chart != null)
				{
					back = chart.Background as SolidColorBrush;

					if (back != null)
						chart.Background = back.Color.Equals(Colors.White) ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);

					foreach (Axis axis in chart.Axes.OfType<Axis>())
					{
						a = axis;

						if (a.LabelSettings != null)
						{
							atextcolor = a.LabelSettings.TextColor as SolidColorBrush;

							if (atextcolor != null)
								a.LabelSettings.TextColor = atextcolor.Color.Equals(Colors.White) ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
						}

						if (a.TitleSettings != null)
						{
							abackcolor = a.TitleSettings.TextColor as SolidColorBrush;

							if (abackcolor != null)
								a.TitleSettings.TextColor = abackcolor.Color.Equals(Colors.White) ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
						}
					}
				}
				else
				{
					if (_traceEnabled)
						Trace.WriteLine(ERROR_WHITE_TO_BLACK);
				}
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this, element, chart, back, a, abackcolor, atextcolor); throw; }
		}

		#endregion

		#region CanExecute

		/// <summary>
		/// True only when a chart is attached and holds at least one series; used as CanExecute for
		/// the graph-type, save and print commands.
		/// </summary>
		bool GraphHasSeries()
		{
			try
			{
				return ((Graph != null) && (Graph.Series.Count > 0));
			}
			catch (Exception exc) { ExceptionLogger.GenericCatchHandler(exc, this); throw; }
		}

		#endregion

		#endregion
	}
}
