/*
 * Shows the measured channels of the current observation as a chart: the waveform channels in
 * scope mode, the value-log channels otherwise. It also lets the user add limit lines and
 * comments, switch the chart type, save a PNG or send the chart to a report preview. Source and
 * observation arrive through aggregator events and are only stored. Prepare then sets the mode,
 * publishes the toolbar and calls GenerateGraph, which reads each channel's values from the
 * database and passes them to GraphHelper to build axes and series for the main and preview
 * charts. The limit, comment and file dialogs are requested by publishing messages that carry a
 * callback, and those callbacks change the chart collections in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Resources;

namespace DraraLix.PowerQuality.ViewModels
{
	public class ScopeAndTenMsViewModel : ValidatingViewModel, IScopeAndTenMsViewModel
	{
		#region IScopeAndTenMsViewModel

		/// <summary>
		/// The interface members are implemented explicitly and only forward to the base class, so
		/// callers holding IScopeAndTenMsViewModel read and write the same error, busy and refresh
		/// state as the view.
		/// </summary>
		bool IScopeAndTenMsViewModel.HasErrors { get { return base.HasErrors; } }

		string IScopeAndTenMsViewModel.ErrorMessage { get { return base.ErrorMessage; } }

		bool IScopeAndTenMsViewModel.IsBusy { get { return base.IsBusy; } set { base.IsBusy = value; } }

		bool IScopeAndTenMsViewModel.RefreshNeeded { get { return base.RefreshNeeded; } set { base.RefreshNeeded = value; } }

		#endregion

		#region Declarations

		private Source _source;
		private Observation _observation;
		/// <summary>
		/// Built once by BuildToolbar and then reused; once it is non-null, later Prepare calls
		/// skip the rebuild but still publish the same instance.
		/// </summary>
		private ObservableCollection<XamMenuItem> _toolbarItems;
		/// <summary>
		/// Assigned directly rather than through a setter by GenerateGraph and ClearGraphs, so the
		/// SeriesData change notification has to be raised by hand.
		/// </summary>
		private ObservableCollection<SeriesData> _seriesData;
		/// <summary>
		/// Holds at most one series, named Comments, created by the first graph that has data; its
		/// points are cleared each time the graph is regenerated.
		/// </summary>
		private ObservableCollection<SeriesData> _commentData;
		private GraphType _graphType = GraphType.Line;
		private AxisCollection _graphAxes;
		private SeriesCollection _graphSeries;
		private AxisCollection _previewGraphAxes;
		private SeriesCollection _previewGraphSeries;
		/// <summary>
		/// The separator that stored value strings have in place of the culture's decimal
		/// separator, and the one it is replaced with, so that the text parses under the current
		/// culture.
		/// </summary>
		private readonly string _convSep1;
		private readonly string _convSep2;
		/// <summary>
		/// Set by Prepare; selects waveform or value-log channels in the query and is passed to
		/// GraphHelper for the axis layout.
		/// </summary>
		private bool _isScope;

		#endregion

		#region Constructors

		public ScopeAndTenMsViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg) : base(uc, ag, rg)
		{
			string decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (decSep == ".")
			{
				_convSep1 = ",";
				_convSep2 = ".";
			}
			else
			{
				_convSep1 = ".";
				_convSep2 = ",";
			}

			// In the designer no commands are created and no events are subscribed, so every
			// command property stays null there.
			if (!IsInDesignMode)
			{
				OkCommand = new DelegateCommand(Ok);
				// Every command except Ok can run only while at least one channel with data is
				// loaded. The collection is swapped without notifying the commands, so
				// GenerateGraph re-raises CanExecuteChanged after each rebuild.
				AddMarkerCommand = new DelegateCommand<int?>(AddMarker, a => SeriesData != null && SeriesData.Count > 0);
				SetLimitCommand = new DelegateCommand<int?>(SetLimit, a => SeriesData != null && SeriesData.Count > 0);
				AddCommentCommand = new DelegateCommand<int?>(AddComment, a => SeriesData != null && SeriesData.Count > 0);
				AutoScaleCommand = new DelegateCommand(AutoScale, () => SeriesData != null && SeriesData.Count > 0);
				SaveScreenshotCommand = new DelegateCommand(SaveScreenshot, () => SeriesData != null && SeriesData.Count > 0);
				PrintScreenshotCommand = new DelegateCommand(PrintScreenshot, () => SeriesData != null && SeriesData.Count > 0);
				ShowColumnGraphCommand = new DelegateCommand(ColumnGraph, () => SeriesData != null && SeriesData.Count > 0);
				ShowLineGraphCommand = new DelegateCommand(LineGraph, () => SeriesData != null && SeriesData.Count > 0);
				ShowScatterGraphCommand = new DelegateCommand(ScatterGraph, () => SeriesData != null && SeriesData.Count > 0);
				ShowStepLineGraphCommand = new DelegateCommand(StepLineGraph, () => SeriesData != null && SeriesData.Count > 0);

				// These handlers only store the incoming source and observation; the chart is not
				// rebuilt until Prepare or a graph-type change calls GenerateGraph.
				_ag.GetEvent<CurrentSourceChangedEvent>().Subscribe(CurrentSourceChanged);
				_ag.GetEvent<CurrentObservationChangedEvent>().Subscribe(CurrentObservationChanged);
			}
		}

		#endregion

		#region Properties

		public Source Source { get { return _source; } set { SetProperty(ref _source, value); } }

		public Observation Observation { get { return _observation; } set { SetProperty(ref _observation, value); } }

		/// <summary>
		/// Read-only from outside; GenerateGraph replaces the instance on every rebuild that gets
		/// past the source and observation checks.
		/// </summary>
		public ObservableCollection<SeriesData> SeriesData { get { return _seriesData; } }

		public ObservableCollection<SeriesData> CommentData { get { return _commentData; } }

		public GraphType GraphType { get { return _graphType; } set { SetProperty(ref _graphType, value); } }

		public bool ShowColumnGraph { get { return _graphType == GraphType.Column; } }

		public bool ShowLineGraph { get { return _graphType == GraphType.Line; } }

		public bool ShowScatterGraph { get { return _graphType == GraphType.Scatter; } }

		public bool ShowStepLineGraph { get { return _graphType == GraphType.StepLine; } }

		public AxisCollection GraphAxes { get { return _graphAxes; } private set { SetProperty(ref _graphAxes, value); } }

		public SeriesCollection GraphSeries { get { return _graphSeries; } private set { SetProperty(ref _graphSeries, value); } }

		public AxisCollection PreviewGraphAxes { get { return _previewGraphAxes; } private set { SetProperty(ref _previewGraphAxes, value); } }

		public SeriesCollection PreviewGraphSeries { get { return _previewGraphSeries; } private set { SetProperty(ref _previewGraphSeries, value); } }

		/// <summary>
		/// Set by the view. UIElement is what the PNG save renders, and Graph is used by AutoScale
		/// and the report. Both are checked for null before use, while Legenda is passed to the
		/// report bitmap code as it is.
		/// </summary>
		public UIElement UIElement { get; set; }

		public XamDataChart Graph { get; set; }

		public FrameworkElement Legenda { get; set; }

		public DelegateCommand OkCommand { get; private set; }

		public DelegateCommand<int?> AddMarkerCommand { get; private set; }

		public DelegateCommand<int?> SetLimitCommand { get; private set; }

		public DelegateCommand<int?> AddCommentCommand { get; private set; }

		public DelegateCommand AutoScaleCommand { get; private set; }

		public DelegateCommand SaveScreenshotCommand { get; private set; }

		public DelegateCommand PrintScreenshotCommand { get; private set; }

		public DelegateCommand ShowColumnGraphCommand { get; private set; }

		public DelegateCommand ShowLineGraphCommand { get; private set; }

		public DelegateCommand ShowScatterGraphCommand { get; private set; }

		public DelegateCommand ShowStepLineGraphCommand { get; private set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// The mode must be set before GenerateGraph, because both the channel query and the axis
		/// layout read _isScope. The toolbar is built only on the first call, but it is published
		/// every time so the shell shows these items again.
		/// </summary>
		public void Prepare(bool isScope)
		{
			_isScope = isScope;
			BuildToolbar();
			_ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_toolbarItems);
			GenerateGraph();
		}

		/// <summary>
		/// Empties the chart collections and the loaded data in place and drops the source, keeping
		/// the observation and the comment series. GraphAxes and GraphSeries are used without a
		/// null check, so GenerateGraph must have run at least once before this is called.
		/// </summary>
		public void CleanUp()
		{
			GraphAxes.Clear();
			GraphSeries.Clear();
			SeriesData.Clear();
			Source = null;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns at once after the first call, so the menu items and their command bindings are
		/// created once per view model. The menu order is limits, graph type, add comment,
		/// autoscale, save screenshot, print.
		/// </summary>
		private void BuildToolbar()
		{
			if (_toolbarItems != null)
				return;
			ObservableCollection<XamMenuItem> menuitems = new ObservableCollection<XamMenuItem>();

			menuitems.Add(BuildLimitsItem());
			menuitems.Add(BuildGraphTypeItem());
			menuitems.Add(new XamMenuItem
			              {
				              Header = DynamicResources.AddComment,
				              Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.Comment, UriKind.Absolute))},
				              Command = AddCommentCommand,
				              CommandParameter = 0,
				              Tag = "ToolbarItem"
			              });
			menuitems.Add(new XamMenuItem
			              {
				              Header = DynamicResources.Autoscale,
				              Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.AutoScale, UriKind.Absolute))},
				              Command = AutoScaleCommand,
				              Tag = "ToolbarItem"
			              });
			_toolbarItems = menuitems;

			Binding binding = new Binding
			                  {
				                  ElementName = "Observation"
			                  };

			XamMenuItem saveScreenshotItem = new XamMenuItem
			                    {
				                    Header = DynamicResources.SaveScreenshot,
				                    Icon = new Image
				                           {
					                           Source =
						                           new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.Screenshot, UriKind.Absolute))
				                           },
				                    Command = SaveScreenshotCommand,
				                    Tag = "ToolbarItem"
			                    };
			BindingOperations.SetBinding(saveScreenshotItem, XamMenuItem.CommandParameterProperty, binding);
			_toolbarItems.Add(saveScreenshotItem);

			XamMenuItem printItem = new XamMenuItem
			                    {
				                    Header = DynamicResources.Print,
				                    Icon = new Image
				                           {
					                           Source =
						                           new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.Print, UriKind.Absolute))
				                           },
				                    Command = PrintScreenshotCommand,
				                    Tag = "ToolbarItem"
			                    };
			BindingOperations.SetBinding(printItem, XamMenuItem.CommandParameterProperty, binding);
			_toolbarItems.Add(printItem);
		}

		/// <summary>
		/// Builds the Limits parent item with two entries that call SetLimit with 1 or 2. These
		/// values fall into SetLimit's default case, which uses them directly as the limit index
		/// with limit type 0.
		/// </summary>
		private XamMenuItem BuildLimitsItem()
		{
			XamMenuItem item;
			item = new XamMenuItem
			       {
				       Header = DynamicResources.Limits,
				       Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.WhiteRedLine, UriKind.Absolute))},
				       Tag = "ToolbarItem"
			       };
			var subMenu = item.Items;
			subMenu.Add(new XamMenuItem
			            {
				            DataContext = this,
				            Header = DynamicResources.NegativeClass1Limit,
				            Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.WhiteRedLine, UriKind.Absolute))},
				            Command = SetLimitCommand,
				            CommandParameter = 1
			            });
			subMenu.Add(new XamMenuItem
			            {
				            DataContext = this,
				            Header = DynamicResources.NegativeClass2Limit,
				            Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.RedLine, UriKind.Absolute))},
				            Command = SetLimitCommand,
				            CommandParameter = 2
			            });
			return item;
		}

		/// <summary>
		/// Each sub-item runs a command that sets the graph type and regenerates the whole graph;
		/// the parent item has no command of its own.
		/// </summary>
		private XamMenuItem BuildGraphTypeItem()
		{
			XamMenuItem item;
			item = new XamMenuItem
			       {
				       DataContext = this,
				       Header = DynamicResources.Graph,
				       Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.Graph, UriKind.Absolute))},
				       Tag = "ToolbarItem"
			       };
			var subMenu = item.Items;
			subMenu.Add(new XamMenuItem
			            {
				            DataContext = this,
				            Header = DynamicResources.Column,
				            Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.GraphColumn, UriKind.Absolute))},
				            Command = ShowColumnGraphCommand
			            });
			subMenu.Add(new XamMenuItem
			            {
				            DataContext = this,
				            Header = DynamicResources.Line,
				            Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.GraphLine, UriKind.Absolute))},
				            Command = ShowLineGraphCommand
			            });
			subMenu.Add(new XamMenuItem
			            {
				            DataContext = this,
				            Header = DynamicResources.Scatter,
				            Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.GraphScatter, UriKind.Absolute))},
				            Command = ShowScatterGraphCommand
			            });
			subMenu.Add(new XamMenuItem
			            {
				            DataContext = this,
				            Header = DynamicResources.StepLine,
				            Icon = new Image {Source = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.GraphStepLine, UriKind.Absolute))},
				            Command = ShowStepLineGraphCommand
			            });
			return item;
		}

		/// <summary>
		/// A negative id is ignored, and a source that is not a power quality device leaves the
		/// current Source unchanged. Database errors are logged instead of thrown because this runs
		/// as an event handler.
		/// </summary>
		private void CurrentSourceChanged(CurrentSourceChangedMessage mesg)
		{
			try
			{
				if (mesg.SourceId >= 0)
				{
					using (DraraLixDbContext draraLixDbContext = new DraraLixDbContext())
					{
						Source source = draraLixDbContext.Sources.FirstOrDefault(q => q.Id == mesg.SourceId);
						if (source != null)
							if (source.PowerQualityDevice)
								Source = source;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
			}
		}

		/// <summary>
		/// A null observation in the message is ignored, so the previously selected observation
		/// stays in place.
		/// </summary>
		private void CurrentObservationChanged(CurrentObservationChangedMessage mesg)
		{
			try
			{
				if (mesg.Observation != null)
					Observation = mesg.Observation;
			}
			catch (Exception ex)
			{
				Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
			}
		}

		/// <summary>
		/// Ok only clears the chart data and the source; it does not close or navigate anywhere.
		/// </summary>
		private void Ok()
		{
			CleanUp();
		}

		/// <summary>
		/// The old collections are cleared before Source and Observation are checked, so a missing
		/// selection leaves empty charts plus an error message for each one missing. Any exception
		/// is logged, and the chart stays as far as it was built.
		/// </summary>
		private void GenerateGraph(bool? refreshData = true)
		{
			try
			{
				_ag.GetEvent<ShowWaitCursorEvent>().Publish(null);
				ClearGraphs();
				if (Source == null)
				{
					MessageSender.SendErrorMessage(_ag, DynamicResources.Target, DynamicResources.NoTarget);
					return;
				}
				if (Observation == null)
				{
					MessageSender.SendErrorMessage(_ag, DynamicResources.Observation, DynamicResources.NoObservation);
					return;
				}

				// A new collection replaces the one ClearGraphs emptied; channels without values
				// have already been left out by GetGraphData.
				_seriesData = GetGraphData();

				if (_seriesData.Count > 0)
				{
					// The time range runs from the earliest to the latest timestamp across all
					// loaded channels, not from the observation's own start and end.
					DateTime startTime = GraphHelper.GetMinimumDateTime(_seriesData.ToList());
					DateTime endTime = GraphHelper.GetMaximumDateTime(_seriesData.ToList());
					// The single comment series is created once and afterwards only emptied.
					// Comments the user added are therefore lost whenever the graph is
					// regenerated, including on a graph-type change.
					if (_commentData == null)
						_commentData = new ObservableCollection<SeriesData>();
					if (_commentData.Count <= 0)
						_commentData.Add(new SeriesData
						                 {
							                 ChannelName = "Comments",
							                 Data = new ObservableCollection<GraphValue>()
						                 });

					_commentData[0].Data.Clear();
					// Scatter charts get different axes, so a graph-type change rebuilds the axes
					// as well as the series. Only the main chart's series receive the comment
					// series.
					GraphAxes = GraphHelper.GetGraphAxes(GraphType == GraphType.Scatter, _isScope, XAxisLabelType.Date, SeriesData, startTime, endTime);
					PreviewGraphAxes = GraphHelper.GetPreviewGraphAxes(GraphType == GraphType.Scatter, _isScope, XAxisLabelType.Date, SeriesData, startTime, endTime);
					GraphSeries = GraphHelper.GetGraphSeries(GraphType, GraphAxes, SeriesData, CommentData[0]);
					PreviewGraphSeries = GraphHelper.GetPreviewGraphSeries(GraphType, PreviewGraphAxes, SeriesData);
				}
				else
				{
					// Without data, dummy axes still span the observation's TimeStart to TimeEnd,
					// and both series collections are left empty.
					GraphAxes = GraphHelper.GetDummyGraphAxes(XAxisLabelType.Date, _isScope, Observation.TimeStart, Observation.TimeEnd);
					PreviewGraphAxes = GraphHelper.GetDummyPreviewGraphAxes(XAxisLabelType.Date, _isScope, Observation.TimeStart, Observation.TimeEnd);
					GraphSeries = new SeriesCollection();
					PreviewGraphSeries = new SeriesCollection();
				}
				// _seriesData was replaced without a setter, so the binding and every command's
				// enabled state are refreshed by hand here.
				OnPropertyChanged(() => SeriesData);
				ShowColumnGraphCommand.RaiseCanExecuteChanged();
				ShowLineGraphCommand.RaiseCanExecuteChanged();
				ShowScatterGraphCommand.RaiseCanExecuteChanged();
				ShowStepLineGraphCommand.RaiseCanExecuteChanged();
				AddMarkerCommand.RaiseCanExecuteChanged();
				SetLimitCommand.RaiseCanExecuteChanged();
				AddCommentCommand.RaiseCanExecuteChanged();
				AutoScaleCommand.RaiseCanExecuteChanged();
				SaveScreenshotCommand.RaiseCanExecuteChanged();
				PrintScreenshotCommand.RaiseCanExecuteChanged();
			}
			catch (Exception ex)
			{
				Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
			}
		}

		/// <summary>
		/// Existing collections are cleared and reused so that bindings to the same instances see
		/// the change; new ones are created only when none exist yet. _seriesData is replaced only
		/// when it was null, because of the early return.
		/// </summary>
		private void ClearGraphs()
		{
			if (GraphAxes != null)
				GraphAxes.Clear();
			else
				GraphAxes = new AxisCollection();
			if (GraphSeries != null)
				GraphSeries.Clear();
			else
				GraphSeries = new SeriesCollection();
			if (SeriesData != null)
			{
				SeriesData.Clear();
				return;
			}
			_seriesData = new ObservableCollection<SeriesData>();
		}

		/// <summary>
		/// Builds one SeriesData per available channel and keeps only those that returned at least
		/// one value. A channel whose read failed comes back null and is dropped, so one failing
		/// channel does not stop the others.
		/// </summary>
		private ObservableCollection<SeriesData> GetGraphData()
		{
			ObservableCollection<SeriesData> result = new ObservableCollection<SeriesData>();
			List<DataInfo> dataInfosList = GetAvailableData();
			foreach (DataInfo info in dataInfosList)
			{
				SeriesData seriesData = GetGraphData(info);
				if (seriesData != null && seriesData.Data != null && seriesData.Data.Count > 0)
					result.Add(seriesData);
			}
			return result;
		}

		/// <summary>
		/// Returns null when there is no observation; GenerateGraph checks Observation before
		/// calling GetGraphData, so that loop is not reached with null.
		/// </summary>
		private List<DataInfo> GetAvailableData()
		{
			if (Observation == null)
				return null;

			using (DraraLixDbContext dbContext = new DraraLixDbContext())
			{
				// The scope shows the event's waveform channels and the 10 ms graph its value logs,
				// as the PQDIF import stored them for the observation.
				QuantityType quantityType = _isScope ? QuantityType.WaveForm : QuantityType.ValueLog;
				// Copied into locals, so the query expression captures these plain values at this
				// point rather than members of Observation.
				Guid fileId = Observation.FileId;
				long observationId = Observation.Id;
				return dbContext.ChannelInstances
				                .Where(c => c.FileId == fileId && c.ObservationId == observationId && c.ChannelDefinition.QuantityType == quantityType)
				                .Select(c => new DataInfo { FileId = c.FileId, ContainerId = c.ContainerId, DataSourceId = c.DataSourceId, ObservationId = c.ObservationId, ChannelName = c.ChannelName })
				                .ToList();
			}
		}

		/// <summary>
		/// Loads every series instance of the channel that matches the file, observation and
		/// channel name, then flattens their values and parses each value string. Any exception,
		/// including a value that does not parse, is logged and null is returned; a channel with no
		/// values also yields null.
		/// </summary>
		private SeriesData GetGraphData(DataInfo info)
		{
			SeriesData result = null;
			try
			{
				using (DraraLixDbContext dbContext = new DraraLixDbContext())
				{
					List<SeriesInstance> resultSet = dbContext.ChannelInstances
					                                          .Where(c => c.FileId == info.FileId && c.ObservationId == info.ObservationId && c.ChannelName == info.ChannelName)
					                                          .SelectMany(c => c.SeriesInstances).ToList();
					// Example: with '.' as the culture's decimal separator, a stored '230,4'
					// becomes '230.4' and parses to 230.4; a value already written with '.' is
					// unchanged.
					List<GraphValue> graphValues = resultSet.SelectMany(s => s.SeriesValues)
					                                        .Select(p => new GraphValue
					                                                     {
						                                                     Timestamp = p.Timestamp,
						                                                     Value = Convert.ToDouble(p.Value.Replace(_convSep1, _convSep2))
					                                                     }).ToList();
					if (graphValues.Count > 0)
					{
						result = new SeriesData
						         {
							         ChannelName = info.ChannelName,
							         Data = new ObservableCollection<GraphValue>(graphValues)
						         };
					}
				}
			}
			catch (Exception ex)
			{
				Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
			}
			return result;
		}

		private void AddMarker(int? obj)
		{
			Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, new NotImplementedException());
		}

		/// <summary>
		/// Codes 11 to 32 split into a limit type, the first digit minus one, and a limit index,
		/// the second digit. For example, 21 gives type 1 and index 1, and 32 gives type 2 and
		/// index 2. Any other value, such as the 1 or 2 sent by the Limits menu, gives type 0 and
		/// uses the value itself as the index.
		/// </summary>
		private void SetLimit(int? obj)
		{
			if (obj == null)
				return;
			int limitType;
			int limitIndex;
			switch (obj)
			{
				case 11:
					limitType = 0;
					limitIndex = 1;
					break;
				case 12:
					limitType = 0;
					limitIndex = 2;
					break;

				case 21:
					limitType = 1;
					limitIndex = 1;
					break;
				case 22:
					limitType = 1;
					limitIndex = 2;
					break;
				case 31:
					limitType = 2;
					limitIndex = 1;
					break;
				case 32:
					limitType = 2;
					limitIndex = 2;
					break;

				default:
					limitType = 0;
					limitIndex = (int) obj;
					break;
			}
			// Limit lines are ValueOverlay series named GraphOverlay_ plus the index. An existing
			// line for this index is found in the series collection, and its axis, color and value
			// pre-fill the dialog.
			ValueOverlay vo = GraphSeries.FirstOrDefault(s => s.Name == "GraphOverlay_" + limitIndex) as ValueOverlay;
			IEnumerable<Axis> axesCollection = GraphAxes.Where(a => a is NumericYAxis);
			ShowSetLimitMessage setLimitMessage;
			if (vo != null)
			{
				setLimitMessage = new ShowSetLimitMessage(string.Format(DynamicResources.GraphLimit, limitIndex),
				                                          axesCollection,
				                                          (NumericYAxis) vo.Axis,
				                                          ((SolidColorBrush) vo.Brush).Color,
				                                          vo.Value,
				                                          limitType,
				                                          SetLimit_Callback) { Id = limitIndex };
			}
			else
			{
				// With no line yet, the dialog opens with no axis, value 0 and a default color:
				// goldenrod for index 1 and green for any other index.
				setLimitMessage = new ShowSetLimitMessage(string.Format(DynamicResources.GraphLimit, limitIndex),
				                                          axesCollection,
				                                          null,
				                                          (limitIndex == 1) ? Colors.Goldenrod : Colors.Green,
				                                          0,
				                                          limitType,
				                                          SetLimit_Callback) { Id = limitIndex };
			}
			// The dialog is shown by whoever handles this event; its result comes back through
			// SetLimit_Callback with Id carrying the limit index.
			_ag.GetEvent<ShowSetLimitEvent>().Publish(setLimitMessage);
		}

		/// <summary>
		/// Receives the dialog result; a null message changes nothing.
		/// </summary>
		private void SetLimit_Callback(ShowSetLimitMessage mesg)
		{
			if (mesg != null)
			{
				bool isNew = true;
				try
				{
					// The overlay is looked up by the limit index (Id), which SetLimit produces from
					// the entry chosen in the menu.
					ValueOverlay vo = GraphSeries.FirstOrDefault(s => s.Name == "GraphOverlay_" + mesg.Id.ToString()) as ValueOverlay;
					// A limit within 0.0001 of zero counts as a removal. For example, 0.00005 or
					// the dialog's starting value 0 deletes any existing line for the index and
					// adds none.
					if (Math.Abs(mesg.LimitValue) < 0.0001)
					{
						if (vo != null)
							GraphSeries.Remove(vo);
						return;
					}
					// isNew ends false only when the overlay is created here, and only then is it
					// added to GraphSeries; an existing overlay is updated in place.
					if (vo == null)
					{
						vo = new ValueOverlay();
						isNew = false;
					}
					vo.Name = "GraphOverlay_" + mesg.Id.ToString();
					vo.Axis = mesg.SelectedYAxis;
					vo.Value = mesg.LimitValue;
					vo.Brush = new SolidColorBrush(mesg.Color);
					// Lines are drawn 2 units thick, dashed 3 on and 1 off with flat caps, at half
					// opacity.
					vo.Thickness = 2;
					vo.StrokeDashArray = new DoubleCollection {3, 1};
					vo.StrokeDashCap = PenLineCap.Flat;
					vo.Opacity = 0.5;
					if (!isNew)
						GraphSeries.Add(vo);
				}
				catch (Exception ex)
				{
					Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
				}
				finally
				{
					// This also runs after the early return for a removed line, because finally
					// executes on return.
					OnPropertyChanged(() => SeriesData);
				}
			}
		}

		/// <summary>
		/// Uses the same code scheme as SetLimit, but only for the limit type. The toolbar sends 0,
		/// which takes the default case and yields type 0. The dialog starts at the earliest
		/// timestamp of the loaded data with value 0, the localized Comment text and an empty
		/// string.
		/// </summary>
		private void AddComment(int? obj)
		{
			if (obj == null)
				return;
			int limitType;
			switch (obj)
			{
				case 11:
					limitType = 0;
					break;
				case 12:
					limitType = 0;
					break;

				case 21:
					limitType = 1;
					break;
				case 22:
					limitType = 1;
					break;
				case 31:
					limitType = 2;
					break;
				case 32:
					limitType = 2;
					break;

				default:
					limitType = 0;
					break;
			}
			IEnumerable<Axis> axesCollection = GraphAxes.Where(a => a is NumericYAxis);
			_ag.GetEvent<ShowWaitCursorEvent>().Publish(null);
			ShowAddCommentMessage addCommentMessage = new ShowAddCommentMessage(axesCollection,
			                                                                    null,
			                                                                    0,
			                                                                    GraphHelper.GetMinimumDateTime(SeriesData),
			                                                                    limitType,
			                                                                    DynamicResources.Comment,
			                                                                    string.Empty,
			                                                                    AddComment_Callback);
			_ag.GetEvent<ShowAddCommentEvent>().Publish(addCommentMessage);
		}

		/// <summary>
		/// Adds the chosen point to the comment series picked by SerieIndex. CommentData holds one
		/// series, so any index other than 0 throws and is logged by the catch. The SeriesData
		/// notification is raised even after an error.
		/// </summary>
		private void AddComment_Callback(ShowAddCommentMessage mesg)
		{
			if (mesg != null)
			{
				try
				{
					ObservableCollection<GraphValue> graphValues = CommentData[mesg.SerieIndex].Data;
					GraphValue gv = new GraphValue {Timestamp = mesg.XAxisDateTime, Value = mesg.YAxisValue, Comment = mesg.Comment};
					graphValues.Add(gv);
					OnPropertyChanged(() => CommentData);
				}
				catch (Exception ex)
				{
					Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
				}
				finally
				{
					OnPropertyChanged(() => SeriesData);
				}
			}
		}

		/// <summary>
		/// Resets the chart's zoom so it shows the whole range; does nothing until the view has set
		/// Graph.
		/// </summary>
		private void AutoScale()
		{
			if (Graph != null)
			{
				Graph.ResetZoom();
			}
		}

		/// <summary>
		/// Asks the shell for a file name with a picture filter, a PNG default extension and a
		/// default name; the file itself is written in the callback.
		/// </summary>
		private void SaveScreenshot()
		{
			SaveFileMessage saveFileMessage = new SaveFileMessage(SaveScreenshot_Callback)
			                                  {
				                                  Filter = DynamicResources.SaveFilterPicture,
				                                  DefaultExtension = ApplicationConstants.FileExtensions.Png,
				                                  FileName = "Screenshot"
			                                  };
			_ag.GetEvent<ShowSaveFileDialogEvent>().Publish(saveFileMessage);
		}

		/// <summary>
		/// Renders UIElement at its current size, with fractions truncated, at 96 dpi into a PNG.
		/// FileMode.Create overwrites an existing file, and nothing is written if the view has not
		/// set UIElement.
		/// </summary>
		private void SaveScreenshot_Callback(string filename)
		{
			if (UIElement == null)
				return;
			RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int) UIElement.RenderSize.Width, (int) UIElement.RenderSize.Height, 96, 96, PixelFormats.Pbgra32);
			renderTargetBitmap.Render(UIElement);
			PngBitmapEncoder pngImage = new PngBitmapEncoder();
			pngImage.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
			using (FileStream fileStream = new FileStream(filename, FileMode.Create))
			{
				pngImage.Save(fileStream);
			}
		}

		/// <summary>
		/// Sends the chart to the report preview instead of straight to a printer.
		/// </summary>
		private void PrintScreenshot()
		{
			HandleGraphReport("Preview");
		}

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

		private void StepLineGraph()
		{
			ChangeGraphType(GraphType.StepLine);
		}

		/// <summary>
		/// GraphType is set first because GenerateGraph reads it to choose the series and axes. The
		/// whole graph is rebuilt, including the database read.
		/// </summary>
		private void ChangeGraphType(GraphType type)
		{
			GraphType = type;
			GenerateGraph();
		}

		/// <summary>
		/// Builds print data for a single chart with row id 0, and passes the observation's start
		/// and end as the FromDate and ToDate report parameters.
		/// </summary>
		private void HandleGraphReport(string action)
		{
			if (Graph == null)
				return;
			_ag.GetEvent<ShowWaitCursorEvent>().Publish(null);
			List<object> graphData = new List<object>();
			// GetPrintData changes the live chart's colors and report layout settings while it
			// captures the bitmaps.
			graphData.Add(GetPrintData(Graph, Legenda, Source, 0));
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("FromDate", Observation.TimeStart);
			parameters.Add("ToDate", Observation.TimeEnd);
			switch (action)
			{
				case "Preview":
					_ag.GetEvent<ShowReportPreviewEvent>().Publish(new ShowReportPreviewMessage(DynamicResources.ReportTitleScope, graphData, "Graph", parameters));
					break;
				case "Print":
					break;
			}
		}

		/// <summary>
		/// Colors are inverted before the bitmaps are taken and inverted again afterwards, so the
		/// report image gets the opposite colors. Tick intervals and time dimension widths are
		/// reset on the chart, on every series and on every axis before capture at scale 1.
		/// </summary>
		private GraphPrintData GetPrintData(XamDataChart graph, FrameworkElement legenda, Source source, int rowId)
		{
			SwitchWhiteAndBlack(graph);
			GraphManager.ResetTimeDimensionWidthInReport(graph);
			foreach (Series s in graph.Series)
			{
				GraphManager.ResetTimeDimensionWidthInReport(s);
			}
			foreach (Axis a in graph.Axes)
			{
				GraphManager.ResetTickInterval(a, true);
				GraphManager.ResetTimeDimensionWidthInReport(a);
			}
			GraphPrintData graphPrintData = new GraphPrintData();
			graphPrintData.Source = source;
			graphPrintData.Graph = GraphHelper.GetBitmapFromUiElement(graph, 1);
			graphPrintData.ImageWidth = BitmapConversion.GetScaledX(graph, 1);
			graphPrintData.LegendImageWidth = BitmapConversion.GetScaledX(legenda, 1);
			graphPrintData.Legenda = GraphHelper.GetBitmapFromUiElement(legenda, 1);
			SwitchWhiteAndBlack(graph);
			return graphPrintData;
		}

		/// <summary>
		/// Only solid brushes are changed: white becomes black and every other color becomes white,
		/// while other brush types are left alone. GetPrintData calls it twice, which restores
		/// white and black brushes.
		/// </summary>
		private void SwitchWhiteAndBlack(UIElement element)
		{
			// Change white to black in PlotAreaBackground
			XamDataChart xamDataChart = element as XamDataChart;
			if (xamDataChart != null)
			{
				var cb = xamDataChart.PlotAreaBackground as SolidColorBrush;
				if (cb != null)
					xamDataChart.PlotAreaBackground = cb.Color == Colors.White ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
				// Change white to black in the axis labels and titles
				foreach (Axis a in xamDataChart.Axes)
				{
					if (a.LabelSettings != null)
					{
						var item = a.LabelSettings.Foreground as SolidColorBrush;
						if (item != null)
							a.LabelSettings.Foreground = item.Color == Colors.White ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
					}
					if (a.TitleSettings != null)
					{
						var item = a.TitleSettings.Foreground as SolidColorBrush;
						if (item != null)
							a.TitleSettings.Foreground = item.Color == Colors.White ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
					}
				}
			}
		}

		#endregion
	}
}
