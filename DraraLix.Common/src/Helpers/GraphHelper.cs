using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.Helpers;
using Infragistics.Controls.Charts;
using DraraLix.Common.Events;
using System.Windows;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
using Xceed.Wpf.Toolkit;
using Application = System.Windows.Application;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Windows.Size;

namespace DraraLix.Common.Helpers
{
	public static partial class GraphHelper
	{
		private static IEventAggregator _ag;

		/// <summary>
		/// Called one time to initially set up the graph helper methods.
		/// </summary>
		/// <param name="ag"></param>
		public static void GraphHelperInitialize(IEventAggregator ag)
		{
			// Every public builder throws ReferenceErrorException until this has been called,
			// because errors are published through this aggregator.
			_ag = ag;
		}

		/// <summary>
		/// Creates the axes of the graph, used to show tick marks and grid lines
		/// </summary>
		/// <param name="useScatter">flags if this graph is a scatter graph or (column, line or spline) graph</param>
		/// <param name="isScope"></param>
		/// <param name="labelType">flags how the X labels will be formatted to show date and/or time information</param>
		/// <param name="seriesDataCollection">used to create inclusion for the Y axes</param>
		/// <param name="minValue">lower limit of the DateTime axes.</param>
		/// <param name="maxValue">upper limit of the DateTime axes.</param>
		/// <returns>the collection of axes, CategoryDateTimeXAxis (X axis), NumericYAxis (Y axes)</returns>
		public static AxisCollection GetGraphAxes(bool useScatter, bool isScope, XAxisLabelType labelType, ObservableCollection<SeriesData> seriesDataCollection, DateTime minValue, DateTime maxValue)
		{
			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			AxisCollection returnValue = new AxisCollection();
			try
			{
				bool isFrontAxis = false;
				// one of the graph types requires a scatter graph: a visible numeric X axis and a hidden one.
				if (useScatter)
				{
					// Scatter X values are dates converted to OLE Automation numbers (ToOADate),
					// so the same min and max bound both axis kinds.
					returnValue.Add(CreateNumericXAxis(NumericXName, minValue, maxValue, true));
					returnValue.Add(CreateNumericXAxis(NumericYName, minValue, maxValue, false));
				}
				// column, line and spline graph uses a DateTime for X axis with limited range of values (as opposed to a NumericX axis which has all decimal numbers available)
				else
				{
					// The first DateTime axis is visible and each later one is hidden. All of them
					// share the same min and max, so they line up.
					isFrontAxis = true;   // only the front (far) axis is visible.
					foreach (SeriesData serieData in seriesDataCollection)
					{
						// The axis name carries the series index. The category series later find
						// their X axis by rebuilding this exact name, so both must use the same
						// prefix and IndexOf.
						returnValue.Add(CreateDateTimeXAxis(YAxisNameStart + seriesDataCollection.IndexOf(serieData), serieData.Data, minValue, maxValue, labelType, isFrontAxis));
						isFrontAxis = false;
					}
				}

				// The comment series look this axis up by NumericYName. In the scatter branch an
				// axis with that name was already added above, so the collection holds two axes of
				// that name.
				returnValue.Add(CreateNumericXAxis(NumericYName, minValue, maxValue, false));  // hidden numeric X axis used by the comment series
				// Series are matched to their Y axis by comparing the axis Title with the unit, so
				// every distinct unit needs exactly one axis.
				foreach (string unit in seriesDataCollection.Select(s => s.Unit).Distinct().ToList())   // one Y axis per unit of measure
				{
					// The name is built by string concatenation, so with three axes already in the
					// collection the suffix reads "31", not 4. Names only need to be unique within
					// the collection.
					returnValue.Add(CreateNumericYAxis(YAxisEndName + returnValue.Count + 1, unit, seriesDataCollection.Where(s => Equals(s.Unit, unit)).SelectMany(d => d.Data).ToList(), isScope, false, true));
				}
				// Last throws when no Y axis was added, for example with an empty series list. The
				// catch then publishes the error and returns the axes built so far.
				Axis lastYAxis = returnValue.Last(g => g.IsYAxis);
				// Only the last Y axis gets a stroke and a zero minimum extent. Its grid lines are
				// drawn once rather than once per unit.
				lastYAxis.StrokeThickness = 1;
				lastYAxis.MinExtent = 0;
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the graph axes.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a pair of axes for the preview graph.
		/// </summary>
		/// <param name="useScatter">flags if this graph is a scatter graph or (column, line or spline) graph</param>
		/// <param name="isScope"></param>
		/// <param name="labelType">flags how the X labels will be formatted to show date and/or time information</param>
		/// <param name="seriesDataCollection">used to create inclusion for the Y axes</param>
		/// <param name="minValue">lower limit of the DateTime axes.</param>
		/// <param name="maxValue">upper limit of the DateTime axes.</param>
		/// <returns>the collection of axes, CategoryDateTimeXAxis (X axis), NumericYAxis (Y axes)</returns>
		public static AxisCollection GetPreviewGraphAxes(bool useScatter, bool isScope, XAxisLabelType labelType, ObservableCollection<SeriesData> seriesDataCollection, DateTime minValue, DateTime maxValue)
		{
			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			AxisCollection returnValue = new AxisCollection();
			try
			{
				FrameworkElement mainWindow = Application.Current.MainWindow;
				if (useScatter)
				{
					// 1) creates un-visible numeric X axis
					NumericXAxis axis = (NumericXAxis)mainWindow.FindResource("TimeAxisX2");
					axis.Name = NumericXXName;
					axis.Label = "";
					axis.LabelSettings = new AxisLabelSettings
					{
						Foreground = new SolidColorBrush(Colors.Transparent),
						Location = AxisLabelsLocation.InsideBottom,
						Extent = 0,
						SpanMargin = 0,
					};
					returnValue.Add(axis);
				}
				else
				{
					// 1) creates un-visible DateTimeX axes, one for each series
					foreach (SeriesData serieData in seriesDataCollection)
					{
						returnValue.Add(CreateDateTimeXAxis(YAxisNameStart + seriesDataCollection.IndexOf(serieData), serieData.Data, minValue, maxValue, labelType, false));
					}
				}
				foreach (string unit in seriesDataCollection.Select(s => s.Unit).Distinct().ToList())   // one Y axis per unit of measure
				{
					returnValue.Add(CreateNumericYAxis(YAxisEndName + returnValue.Count + 1, unit, seriesDataCollection.Where(s => Equals(s.Unit, unit)).SelectMany(d => d.Data).ToList(), isScope, false, false));
				}
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the graph axes.", ex);
			}
			return returnValue;
		}

        /// <summary>
        /// Creates a dummy axes to be presented when the graph is loading SeriesData.
        /// </summary>
        /// <param name="labelType">type of labels for the DateTime axes.</param>
	    /// <param name="isScope"></param>
	    /// <param name="start">selected range start.</param>
	    /// <param name="end">selected range end.</param>
	    /// <returns>returns a pair of axes, x (DateTime vertical) and y (Numeric horizontal).</returns>
		public static AxisCollection GetDummyGraphAxes(XAxisLabelType labelType, bool isScope, DateTime start, DateTime end)
		{
			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			AxisCollection returnValue = new AxisCollection();
			try
			{
				returnValue.Add(CreateDateTimeXAxis("LoadDateTimeXAxis", null, start, end, labelType, true));
				returnValue.Add(CreateNumericYAxis("LoadNumericYAxis", "", null, isScope, true, true));
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the dummy graph axes.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a dummy pair of dummy axes to be presented when the preview graph is loading SeriesData for preview.
		/// </summary>
		/// <param name="labelType">type of labels for the DateTime axes.</param>
		/// <param name="isScope">flags if there is an upper and lower limit</param>
		/// <param name="start">selected range start.</param>
		/// <param name="end">selected range end.</param>
		/// <returns>returns a pair of axes, x (DateTime vertical) and y (Numeric horizontal).</returns>
		public static AxisCollection GetDummyPreviewGraphAxes(XAxisLabelType labelType, bool isScope, DateTime start, DateTime end)
		{
			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			AxisCollection returnValue = new AxisCollection();
			try
			{
				returnValue.Add(CreateDateTimeXAxis("LoadDateTimeXXAxis", null, start, end, labelType, false));
				returnValue.Add(CreateNumericYAxis("LoadNumericYYAxis", "", null, isScope, true, false));
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the dummy preview graph axes.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Determines the minimum date within the collection of graph values.
		/// </summary>
		/// <param name="seriesData">a logical collection of data representing a base series and one or more comparison series which are displayed on the graph</param>
		/// <returns>the minimum date within the collection.  If collection is null or empty, one day before now.</returns>
		public static DateTime GetMinimumDateTime(IList<SeriesData> seriesData)
		{
			// The default DateTime is overwritten on every path before it is returned.
			DateTime returnValue = new DateTime();
			if (seriesData != null  &&  seriesData.Any())
			{
				// If every series has an empty Data collection, Min has no elements and throws.
				// Only a null or empty outer list reaches the fallback.
				returnValue = ((IEnumerable<SeriesData>)seriesData).SelectMany(d => d.Data).Min(s => s.Timestamp);
				// A point left at the default DateTime would drag the axis back to year 1. Such a
				// minimum falls back to one day before now, in UTC.
				if (returnValue == DateTime.MinValue) returnValue = DateTime.UtcNow.AddDays(-1);	// determines minimum date so the graph doesn't start so far back in the past
			}
			else returnValue = DateTime.UtcNow.AddDays(-1);		// determines minimum date so the graph doesn't start so far back in the past
			return returnValue;
		}

		/// <summary>
		/// Determines the maximum date within the collection of graph values.
		/// </summary>
		/// <param name="seriesData">a logical collection of data representing a base series and one or more comparison series which are displayed on the graph</param>
		/// <returns>the maximum date within the collection.  If collection is null or empty, now.</returns>
		public static DateTime GetMaximumDateTime(IList<SeriesData> seriesData)
		{
			DateTime returnValue = new DateTime();
			// As with the minimum, this throws when the outer list has items but every
			// Data collection is empty.
			if (seriesData != null && seriesData.Any()) returnValue = ((IEnumerable<SeriesData>)seriesData).SelectMany(d => d.Data).Max(s => s.Timestamp);
			else return DateTime.UtcNow;
			// DateTime.MaxValue is treated as "no end", and the current UTC time is used instead.
			if (returnValue == DateTime.MaxValue) returnValue = DateTime.UtcNow;	// cannot allow dates to go beyond UtcNow
			return returnValue;
		}

		/// <summary>
		/// Determines the minimum value within the collection of graph values.  This is used as the lower boundary for the Y axis on the graph.
		/// </summary>
		/// <param name="data">a logical collection of data representing a line, column or spline series with Y values</param>
		/// <returns>the minimum value within the collection.  If collection is null, 0.0.</returns>
		public static double GetMinimumValue(IList<GraphValue> data)
		{
			double returnValue;
			// An empty list gives 0, the same as null, because Any() is checked before Min.
			if (data != null && data.Any()) returnValue = data.Min(v => Convert.ToDouble(v.Value));
			else return 0D;
			// Padding moves the bound away from the data on both signs. 50 becomes 48 and -50
			// becomes -52. Floor then rounds toward negative infinity, so the padded bound is
			// never raised.
			if (returnValue >= 0D) returnValue -= returnValue / 25D;	// 4% extra displayed
			else returnValue += returnValue / 25D;
			return Math.Floor(returnValue);
		}

		/// <summary>
		/// Determines the maximum value within the collection of graph values.
		/// </summary>
		/// <param name="data">a logical collection of data representing a line, column or spline series with Y values</param>
		/// <returns>the maximum value within the collection.  If collection is null, 100.0.</returns>
		public static double GetMaximumValue(IList<GraphValue> data)
		{
			double returnValue;
			if (data != null && data.Any()) returnValue = data.Max(v => Convert.ToDouble(v.Value));
			else return 100D;
			// Any maximum below 0.5 takes this branch, negatives included. 0.3 becomes 0.312 and
			// rounds to 0.31, and -50 becomes -48. The two-decimal rounding keeps small ranges
			// from collapsing to a whole number.
			if (returnValue < 0.5)
			{
				returnValue += Math.Abs(returnValue) / 25D;   // 4% extra displayed
				return Math.Round(returnValue, 2, MidpointRounding.AwayFromZero);
			}
			// A maximum of 50 gets 4% headroom to 52, and the ceiling keeps 52. A maximum of 50.2
			// becomes 52.208 and ends as 53.
			if (returnValue >= 0D) returnValue += returnValue / 25D;
			else returnValue -= returnValue / 25D;
			return Math.Ceiling(returnValue);
		}

		/// <summary>
		/// Creates a collection of series mapped to axes with minimum and maximum limits to display graph.
		/// </summary>
		/// <param name="graphType"></param>
		/// <param name="graphAxes"></param>
		/// <param name="seriesDataCollection">the group of series data containing both base and comparison series for the chart view</param>
		/// <param name="commentData">the comment associated with this series data</param>
		/// <returns>returns a collection of series that can be used to show on a graph.</returns>
		public static SeriesCollection GetGraphSeries(GraphType graphType, AxisCollection graphAxes, ObservableCollection<SeriesData> seriesDataCollection, SeriesData commentData)
		{
			if (graphType == GraphType.Scatter) return GetGraphScatterSeries(graphAxes, seriesDataCollection, commentData);
			return GetGraphCategorySeries(graphType, graphAxes, seriesDataCollection, commentData);
		}

		/// <summary>
		/// Creates a collection of series mapped to axes with minimum and maximum limits to display preview graph.
		/// </summary>
		/// <param name="graphType"></param>
		/// <param name="previewGraphAxes"></param>
		/// <param name="seriesDataCollection">the group of series data containing both base and comparison series for the chart view</param>
		/// <returns>returns a collection of series that can be used to show on a graph.</returns>
		public static SeriesCollection GetPreviewGraphSeries(GraphType graphType, AxisCollection previewGraphAxes, ObservableCollection<SeriesData> seriesDataCollection)
		{
			if (graphType == GraphType.Scatter) return GetPreviewGraphScatterSeries(previewGraphAxes, seriesDataCollection);
			return GetPreviewGraphCategorySeries(graphType, previewGraphAxes, seriesDataCollection);
		}

		// category series are column, line, spline, area
		/// <summary>
		/// Creates a collection of Category series mapped to axes with minimum and maximum limits to display graph.
		/// </summary>
		/// <param name="graphType">type of category graph for the series to be displayed</param>
		/// <param name="graphAxes">the collection of axes involved in displaying the graph and its series</param>
		/// <param name="seriesDataCollection">the group of series data containing both base and comparison series for the chart view. One time through we get the series data we need for color, column, name, tool tip.</param>
		/// <param name="commentData">the comment associated with this series data</param>
		/// <returns>returns a collection of category series that are specific to this graph type and are ready to be use to present the graph.</returns>
		public static SeriesCollection GetGraphCategorySeries(GraphType graphType, AxisCollection graphAxes, ObservableCollection<SeriesData> seriesDataCollection, SeriesData commentData)
		{
			SeriesCollection returnValue;
			HorizontalAnchoredCategorySeries categorySeries = null;
			Border collectionBorder;
			Grid collectionGrid;

			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			returnValue = new SeriesCollection();
			try
			{
				// 1) creates collection of base and comparison series based on Category types like line, column and spline
				foreach (SeriesData serieData in seriesDataCollection)
				{
					categorySeries = null;
					// for each data series, create the appropriate series graph types
					switch (graphType)
					{
						case GraphType.Column:
							categorySeries = new ColumnSeries();
							break;
						case GraphType.Line:
							categorySeries = new LineSeries();
							break;
						case GraphType.Spline:
							categorySeries = new SplineSeries();
							break;
						case GraphType.Area:
							categorySeries = new AreaSeries();
							break;
					}
					if (categorySeries != null)
					{
						// IndexOf returns the first match. If the same SeriesData object appears
						// twice, both series bind to the first X axis.
						categorySeries.XAxis = (CategoryDateTimeXAxis)graphAxes[YAxisNameStart + seriesDataCollection.IndexOf(serieData)];
						// FirstOrDefault returns null when no axis has this unit as its Title. The
						// series then has no Y axis.
						categorySeries.YAxis = (NumericYAxis)graphAxes.FirstOrDefault(a => Equals(a.Title, serieData.Unit));
						// The name is built from the colour only, so two series of the same colour
						// share a name. CreateLegendItem looks series up by this "Series"+colour
						// name.
						categorySeries.Name = "Series" + serieData.Color.GetColorName();
						categorySeries.ItemsSource = serieData.Data;
						categorySeries.ValueMemberPath = "Title";
						categorySeries.Tag = serieData.Color;
						categorySeries.MarkerType = MarkerType.None;

						// 2) lists the name of the base and all comparison series in the legend
						collectionBorder = (Border)categorySeries.FindResource("CategoryLegendItemStyle");
						collectionGrid = (Grid)collectionBorder.Child;
						((Label)collectionGrid.Children[0]).Content = GetLegendLabel(); // default series color grid
						((Label)collectionGrid.Children[1]).Content = GetLegendColorPicker();   // color picker
						categorySeries.Legend = collectionBorder;
						returnValue.Add(categorySeries);
					}
				}

				// 3) creates the ScatterData series to allow displaying of comments (always keep comment series on top so it won't be hidden by other series)
				FrameworkElement mainWindow = Application.Current.MainWindow;
				// One comment series is created per Y axis, so comment markers appear on every
				// unit's scale. Adding them after the data series draws them on top.
				foreach (Axis graphAxis in graphAxes.Where(a=>a.IsYAxis))
				{
					ScatterSeries scatterSeries = new ScatterSeries
					{
						Name = graphAxis.Name + "Comments",
						XAxis = (NumericXAxis)graphAxes[NumericYName],
						YAxis = (NumericYAxis)graphAxis,
						ItemsSource = commentData.Data,   // sets the values from the comment series
						XMemberPath = "ScatterSeries",
						YMemberPath = "Title",
						MarkerTemplate = (DataTemplate)mainWindow.FindResource("CommentDataItemStyle"),
					};
					returnValue.Add(scatterSeries);
				}
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the graph series.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a collection of scatter series mapped to axes with minimum and maximum limits to display graph.
		/// </summary>
		/// <param name="graphAxes">the collection of axes involved in displaying the graph and its series</param>
		/// <param name="seriesDataCollection">the group of series data containing both base and comparison series for the chart view</param>
		/// <param name="commentData">the comment associated with this series data</param>
		/// <returns>returns a collection of scatter series that are specific to this graph type and are ready to be use to present the graph.</returns>
		public static SeriesCollection GetGraphScatterSeries(AxisCollection graphAxes, ObservableCollection<SeriesData> seriesDataCollection, SeriesData commentData)
		{
			SeriesCollection returnValue;
			ScatterSeries scatterSeries = null;
			Border collectionBorder;
			Grid collectionGrid;
			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			returnValue = new SeriesCollection();
			try
			{
				// list all the series in the legend
				foreach (SeriesData serieData in seriesDataCollection)
				{
					// setup each ScatterSeries object with YAxis and markers.
					scatterSeries = new ScatterSeries
					{
						XAxis = (NumericXAxis)graphAxes[NumericXName],
						YAxis = (NumericYAxis)graphAxes.FirstOrDefault(a => Equals(a.Title, serieData.Unit)),
						Name = "Series" + serieData.Color.GetColorName(),
						ItemsSource = serieData.Data,
						XMemberPath = "ScatterSeries",
						YMemberPath = "Title",
						Tag = serieData.Color,
						MarkerType = MarkerType.Automatic,
						MaximumMarkers = 2000,
					};
					// 2) lists the name of the base and all comparison series in the legend
					collectionBorder = (Border)scatterSeries.FindResource("CategoryLegendItemStyle");
					collectionGrid = (Grid)collectionBorder.Child;
					((Label)collectionGrid.Children[0]).Content = GetLegendLabel();  // default series grid
					((Label)collectionGrid.Children[1]).Content = GetLegendColorPicker();    // color picker
					scatterSeries.Legend = collectionBorder;
					returnValue.Add(scatterSeries);
				}

				// 3) creates the ScatterData series to allow displaying of comments (always keep comment series on top so it won't be hidden by other series)
				FrameworkElement mainWindow = Application.Current.MainWindow;
				foreach (Axis graphAxis in graphAxes.Where(a => a.IsYAxis))
				{
					scatterSeries = new ScatterSeries
					{
						Name = graphAxis.Name + "Comments",
						XAxis = (NumericXAxis)graphAxes[NumericYName],
						YAxis = (NumericYAxis)graphAxis,
						XMemberPath = "ScatterSeries",
						YMemberPath = "Title",
						ItemsSource = commentData.Data, // sets the values from the comment series
						MarkerTemplate = (DataTemplate)mainWindow.FindResource("CommentDataItemStyle"),
					};
					returnValue.Add(scatterSeries);
				}
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the graph series.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a collection of Category series mapped to preview axes for preview graph with minimum and maximum limits to display preview graph.
		/// </summary>
		/// <param name="graphType">type of category graph for the series to be displayed</param>
		/// <param name="previewGraphAxes">the collection of axes involved in displaying the graph and its series</param>
		/// <param name="seriesDataCollection">the group of series data containing both base and comparison series for the chart view. One time through we get the series data we need for color, column, name, tool tip.</param>
		/// <returns>returns a collection of category series that are specific to this graph type and are ready to be use to present the graph.</returns>
		public static SeriesCollection GetPreviewGraphCategorySeries(GraphType graphType, AxisCollection previewGraphAxes, ObservableCollection<SeriesData> seriesDataCollection)
		{
			SeriesCollection returnValue;
			HorizontalAnchoredCategorySeries categorySeries = null;
			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			returnValue = new SeriesCollection();
			try
			{
				foreach (SeriesData serieData in seriesDataCollection)
				{
					categorySeries = null;
					// for each data series, create the appropriate series graph types
					switch (graphType)
					{
						case GraphType.Column:
							categorySeries = new ColumnSeries();
							break;
						case GraphType.Line:
							categorySeries = new LineSeries();
							break;
						case GraphType.Spline:
							categorySeries = new SplineSeries();
							break;
						case GraphType.Area:
							categorySeries = new AreaSeries();
							break;
					}
					if (categorySeries != null)
					{
						// The preview X axes are named like the main ones, so this rebuilds the
						// name that GetPreviewGraphAxes used.
						categorySeries.XAxis = (CategoryDateTimeXAxis)previewGraphAxes[YAxisNameStart + seriesDataCollection.IndexOf(serieData)];
						categorySeries.YAxis = (NumericYAxis)previewGraphAxes.FirstOrDefault(a => Equals(a.Title, serieData.Unit));
						// Preview series use YAxisEndName as the prefix, unlike the "Series"
						// prefix on the main graph.
						categorySeries.Name = YAxisEndName + serieData.Color.GetColorName();
						categorySeries.ItemsSource = serieData.Data;
						categorySeries.ValueMemberPath = "Title";
						categorySeries.Tag = serieData.Color;
						categorySeries.MarkerType = MarkerType.None;

						returnValue.Add(categorySeries);
					}
				}
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the preview graph series.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a collection of scatter series mapped to axes with minimum and maximum limits to display graph.
		/// </summary>
		/// <param name="previewGraphAxes">the collection of axes involved in displaying the graph and its series</param>
		/// <param name="seriesDataCollection">the group of series data containing both base and comparison series for the chart view</param>
		/// <returns>returns a collection of scatter series that are specific to this graph type and are ready to be use to present the graph.</returns>
		public static SeriesCollection GetPreviewGraphScatterSeries(AxisCollection previewGraphAxes, ObservableCollection<SeriesData> seriesDataCollection)
		{
			SeriesCollection returnValue;
			ScatterSeries scatterSeries = null;
			ScatterSeries scatterDataSeries;
			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			returnValue = new SeriesCollection();
			try
			{
				// 1) creates collection of scatter series without legends to be used for the scatter graph data
				foreach (SeriesData serieData in seriesDataCollection)
				{
					// each ScatterSeries object will be setup with YAxis and markers.
					scatterSeries = new ScatterSeries
					{
						XAxis = (NumericXAxis)previewGraphAxes[NumericXXName],
						YAxis = (NumericYAxis)previewGraphAxes.FirstOrDefault(a => Equals(a.Title, serieData.Unit)),
						Name = YAxisEndName + serieData.Color.GetColorName(),
						ItemsSource = serieData.Data,
						XMemberPath = "PreviewScatterSeries",
						YMemberPath = "Title",
						Tag = serieData.Color,
						MarkerType = MarkerType.Automatic,
					};
					scatterDataSeries = scatterSeries;

					returnValue.Add(scatterDataSeries);
				}
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create the graph series.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Creates a DateTime axis.
		/// </summary>
		/// <param name="name">the name of the axis (each axis for the main graph needs a unique name)</param>
		/// <param name="data">the values shown along the axis</param>
		/// <param name="minValue">graph minimum</param>
		/// <param name="maxValue">graph maximum</param>
		/// <param name="labelType">format for the labels, date only, time only, date and time.</param>		
		/// <param name="visible">flags if axis will be visible within the chart</param>
		/// <returns>a DateTime axis used as the horizontal axis in a line or category graph.</returns>
		public static CategoryDateTimeXAxis CreateDateTimeXAxis(string name, IEnumerable<GraphValue> data, DateTime minValue, DateTime maxValue, XAxisLabelType labelType, bool visible)
		{
			string format = "";
			CategoryDateTimeXAxis returnValue;
			AxisLabelSettings labelSettings;
			switch (labelType)
			{
				case XAxisLabelType.Date:
					// ''yy prints a literal apostrophe before the two-digit year, for example 9
					// Feb '16.
					format = "d MMM ''yy";
					break;
				case XAxisLabelType.DateTime:
					// 'l' is a literal letter l placed between the date and the hour.
					format = "d MMM ''yy'l'h tt";
					break;
				case XAxisLabelType.Time:
					format = "hh:mm tt";
					break;
				case XAxisLabelType.TimeWithMilliseconds:
					format = "hh:mm:ss.fff";
					break;
			}
			// The ItemsSource may be null for the loading axes. Labels are blanked when the axis
			// is hidden, so only the visible axis shows dates.
			returnValue = new CategoryDateTimeXAxis() { Name = name, DateTimeMemberPath = "PreviewScatterSeries", ItemsSource = data, MinimumValue = minValue, MaximumValue = maxValue, Label = visible ? format : "" };
			labelSettings = new AxisLabelSettings()
			{
				Foreground = visible ? Application.Current.MainWindow.TryFindResource("TextForegroundBrush") as SolidColorBrush : new SolidColorBrush(Colors.Transparent),
				Location = visible ? AxisLabelsLocation.OutsideBottom : AxisLabelsLocation.InsideBottom,
				Extent = visible ? 75 : 0,    // leaves room for largest name (date time): 9 Feb '16 11:37 PM, 51.5=def
				SpanMargin = visible ? 45 : 0,   // 10=def
				VerticalAlignment = System.Windows.VerticalAlignment.Top,
			};
			returnValue.LabelSettings = labelSettings;
			returnValue.StrokeThickness = visible ? 1 : 0;
			returnValue.MinExtent = 0;
			return returnValue;
		}

		/// <summary>
		/// Creates a numeric X axis.
		/// </summary>
		/// <param name="name">the name of the axis (each axis for the main graph needs a unique name)</param>
		/// <param name="minValue">graph minimum</param>
		/// <param name="maxValue">graph maximum</param>
		/// <param name="visible">flags if axis will be visible within the chart</param>
		/// <returns>a neumeric X axis used with a neumeric y axis for a scatter graph.</returns>
		public static NumericXAxis CreateNumericXAxis(string name, DateTime minValue, DateTime maxValue, bool visible)
		{
			DataTemplate xAxisLabelStyle = Application.Current.MainWindow.TryFindResource("HorizontalXAxisStyle") as DataTemplate;
			NumericXAxis returnValue;
			AxisLabelSettings labelSettings;
			// The min and max dates become OLE Automation doubles, which is the unit used by the
			// scatter X member paths.
			returnValue = new NumericXAxis() { Name = name, MinimumValue = minValue.ToOADate(), MaximumValue = maxValue.ToOADate(), Label = xAxisLabelStyle };
			labelSettings = new AxisLabelSettings()
			{
				Foreground = visible ? Application.Current.MainWindow.TryFindResource("TextForegroundBrush") as SolidColorBrush : new SolidColorBrush(Colors.Transparent),
				Location = visible ? AxisLabelsLocation.OutsideBottom : AxisLabelsLocation.InsideBottom,
				Extent = visible ? 75 : 0,    // leaves room for largest name (date time): 9 Feb '16 11:37 PM, 51.5=def
				SpanMargin = visible ? 45 : 0,   // 10=def
				VerticalAlignment = System.Windows.VerticalAlignment.Top,
			};
			returnValue.LabelSettings = labelSettings;
			returnValue.StrokeThickness = visible ? 1 : 0;
			returnValue.MinExtent = 0;
			return returnValue;
		}

		/// <summary>
		/// Creates a numeric Y axis.
		/// </summary>
		/// <param name="name">the name of the axis (each axis for the main graph needs a unique name)</param>
		/// <param name="title">the unit to be displayed on the axis (tied to the series)</param>
		/// <param name="data">used to determine the minmum and maximum values used as the vertical axis</param>
		/// <param name="isScope"></param>
		/// <param name="linesVisible">flags if axis contain gridlines</param>
		/// <param name="visible">flags if axis Labels will be visible within the chart</param>
		/// <returns>a neumeric Y axis with minimun and maximum limits. Used as the vertical axis of any graph.</returns>
		public static NumericYAxis CreateNumericYAxis(string name, string title, IList<GraphValue> data, bool isScope, bool linesVisible, bool visible)
		{
			double minValue;
			double maxValue;
			NumericYAxis returnValue;
			TitleSettings titleSettings;
			AxisLabelSettings labelSettings;
			// Null data, as used by the dummy axes, gives a default range of 0..100.
			minValue = data != null ? GetMinimumValue(data) : 0D;
			maxValue = data != null ? GetMaximumValue(data) : 100D;
			if (isScope)
			{
				// Each test widens one bound to match the magnitude of the other.
				if (minValue * -1 > maxValue) maxValue = minValue * -1;
				// For a scope graph the range is made symmetric around zero. Min -10 and max 30
				// become -30..30, and min -40 and max 30 become -40..40.
				if (maxValue > minValue * -1) minValue = maxValue * -1;
			}
			// A visible axis with no data gets a newline as its title, which reserves the title
			// space while showing nothing. Series matching by unit only finds axes whose data was
			// non-null.
			returnValue = new NumericYAxis() { Name = name, MinimumValue = minValue, MaximumValue = maxValue, Title = visible ? data != null ? title : Environment.NewLine : title };
			titleSettings = new TitleSettings()
			{
				Foreground = new SolidColorBrush(visible ? Colors.Black : Colors.Transparent),
				Angle = visible ? -90 : 0
			};
			returnValue.TitleSettings = titleSettings;
			labelSettings = new AxisLabelSettings()
			{
				Foreground = new SolidColorBrush(visible ? Colors.Black : Colors.Transparent),
				Location = visible ? AxisLabelsLocation.OutsideLeft : AxisLabelsLocation.InsideLeft,
				Extent = visible ? 55 : 0,   // def=30   // making this value too small will clip the labels
			};
			returnValue.LabelSettings = labelSettings;
			returnValue.StrokeThickness = linesVisible ? 1 : 0;  // def=2, default for display of all lines
			// Zero lets the axis shrink fully when a scope graph is scaled down.
			returnValue.MinExtent = 0;	// min extent of the labels for the axis, necessary so the scope graph will eliminate unnecessary space to contine the graph as it scoped down
			return returnValue;
		}

		/// <summary>
		/// Creates a legend border
		/// </summary>
		public static Border CreateLegendBorder()
		{
			Border returnValue;
			returnValue = new Border
			{
				Background = new SolidColorBrush(Colors.White),
				BorderBrush = (SolidColorBrush) Application.Current.MainWindow.TryFindResource("TextBackgroundBrush"),
				BorderThickness = new Thickness(2),
				CornerRadius = new CornerRadius(3),
				Margin = new Thickness(0, 0, 0, 3),
			};
			return returnValue;
		}

	    public static Grid CreateLegendItem(SeriesCollection graphSeries, SeriesData serieData, string index, RoutedEventHandler routedEventHandler, RoutedPropertyChangedEventHandler<System.Nullable<System.Windows.Media.Color>> selectedColorChangedEventHandler)
	    {
			Grid returnValue;
			CheckBox checkBoxLegend;
			ColorPicker colorPicker;
			SolidColorBrush brush;
			returnValue = null;
			try
			{
				Grid mainGrid = new Grid { Margin = new Thickness(3) };
				returnValue = mainGrid;
				returnValue.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				returnValue.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
				// Name includes the index so that two legend items of the same colour still get
				// distinct names.
				CheckBox checkBox = new CheckBox { Name = "CheckBoxLegend" + serieData.Color.GetColorName() + index, IsChecked = true, ToolTip = serieData.Color.GetColorName(), Margin = new Thickness(4), Content = serieData.Color + " (" + serieData.Unit + ")" };
				checkBoxLegend = checkBox;
				checkBoxLegend.Checked += routedEventHandler;
				checkBoxLegend.Unchecked += routedEventHandler;
				Grid.SetColumn(checkBoxLegend, 0);
				Grid.SetRow(checkBoxLegend, 0);
				colorPicker = new ColorPicker() { Name = "ColorPickerLegend" + serieData.Color.GetColorName() + index, Width = 70, ToolTip = serieData.Color.GetColorName() };
				// The ToolTip holds the colour name, so this indexes the series named
				// "Series"+colour. It throws if none exists, and the catch then returns null.
				brush = graphSeries["Series" + colorPicker.ToolTip].Brush as SolidColorBrush;
				if (brush != null) colorPicker.SelectedColor = brush.Color;
				colorPicker.SelectedColorChanged += selectedColorChangedEventHandler;
				Grid.SetColumn(colorPicker, 1);
				Grid.SetRow(colorPicker, 0);

				returnValue.Children.Add(checkBoxLegend);
				returnValue.Children.Add(colorPicker);
			}
			catch (Exception ex)
			{
				// Errors here go to App.AppSupportMessage rather than the aggregator, so this
				// method works before GraphHelperInitialize is called.
				App.AppSupportMessage.Publish(ex.TraceException());
			}
			return returnValue;
		}

	    /// <summary>
	    /// Converts a UiElement (specifically chart element) into a Bitmap image which can be used by a Streem Writer to store the image.
	    /// </summary>
        /// <param name="element">the user interface element desired for conversion.</param>
	    /// <returns>returns a bitmap of the element, or null if the conversion failed.</returns>
		public static Bitmap GetBitmapFromUiElement(UIElement element)
		{
			// Infragistics example from the XamDataChart for Silverlight forums
			// http://www.infragistics.com/community/forums/t/64436.aspx
			RenderTargetBitmap rtb = null;
			MemoryStream memoryStream = null;
			BmpBitmapEncoder bmpBitmapEncoder = null;
            if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			try
			{
                // RenderSize is truncated to whole pixels at 96 dpi, one pixel per
                // device-independent unit. A zero size throws, and the method returns null.
                rtb = new RenderTargetBitmap((int)element.RenderSize.Width, (int)element.RenderSize.Height, 96, 96, PixelFormats.Pbgra32);
                rtb.Render(element);
                memoryStream = new MemoryStream();
                bmpBitmapEncoder = new BmpBitmapEncoder();
                bmpBitmapEncoder.Frames.Add(BitmapFrame.Create(rtb));
                bmpBitmapEncoder.Save(memoryStream);
                // GDI+ needs the source stream to stay open for the life of a Bitmap built from
                // it, and this stream is not disposed here.
                return new Bitmap(memoryStream);
            }
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create a bitmap from the chart.", ex);
			}
			return null;
		}

		/// <summary>
		/// Converts a UiElement (specifically chart element) into a Bitmap image which can be used by a Streem Writer to store the image.
		/// </summary>
		/// <param name="source">the user interface element desired for conversion.</param>
		/// <param name="scale">scale factor applied to the rendered image.</param>
		/// <returns>returns a bitmap of the element, or null if the conversion failed.</returns>
		// http://stackoverflow.com/questions/3983540/wpf-how-to-generate-a-bitmap-image-of-an-entire-canvas
		public static Bitmap GetBitmapFromUiElement(UIElement source, double scale)
		{
			double actualHeight;
			double actualWidth;
			double renderHeight;
			double renderWidth;
			RenderTargetBitmap renderTarget;
			VisualBrush sourceBrush;
			DrawingVisual drawingVisual;
			DrawingContext drawingContext;
			PngBitmapEncoder pngEncoder;
			Bitmap returnValue;
			MemoryStream memoryStream;

			if (_ag == null) throw new ReferenceErrorException(GraphHelperInitializeMissing);
			try
			{
				actualHeight = source.RenderSize.Height;
				actualWidth = source.RenderSize.Width;
				// A 300x200 element at scale 2 renders to a 600x400 target.
				renderHeight = actualHeight * scale;
				renderWidth = actualWidth * scale;
				renderTarget = new RenderTargetBitmap((int) renderWidth, (int) renderHeight, 96, 96, PixelFormats.Default);
				sourceBrush = new VisualBrush(source);
				drawingVisual = new DrawingVisual();
				drawingContext = drawingVisual.RenderOpen();
				using (drawingContext)
				{
					drawingContext.PushTransform(new ScaleTransform(scale, scale));
					// The rectangle uses the unscaled size because the pushed ScaleTransform
					// enlarges it to fill the target.
					drawingContext.DrawRectangle(sourceBrush, null, new Rect(new Point(0, 0), new Point(actualWidth, actualHeight)));
				}

				renderTarget.Render(drawingVisual);
				pngEncoder = new PngBitmapEncoder();
				pngEncoder.Frames.Add(BitmapFrame.Create(renderTarget));
				memoryStream = new MemoryStream();
				using (memoryStream)
				{
					pngEncoder.Save(memoryStream);
					using (Bitmap streamBitmap = new Bitmap(memoryStream))
					{
						returnValue = new Bitmap(streamBitmap);
					}
				}

				// Each call also overwrites TempPictureFile with the rendered image.
				returnValue.Save(TempPictureFile, System.Drawing.Imaging.ImageFormat.Png);
				return returnValue;
			}
			catch (Exception ex)
			{
				_ag.PublicError("Unable to create a bitmap from the chart.", ex);
			}
			return null;
		}

		/// <summary>
		/// Replaces every pixel of the source color with the target color.
		/// </summary>
		private static void ChangeColor(Bitmap s, System.Drawing.Color source, System.Drawing.Color target)
		{
			int height;
			int width;
			height = 0;
			// The first loop index runs across Width and the second across Height, matching the
			// GetPixel(x, y) argument order.
			for (; height < s.Width; height++)
			{
				width = 0;
				for (; width < s.Height; width++)
				{
					if (s.GetPixel(height, width) == source)
					{
						s.SetPixel(height, width, target);
					}
				}
			}
		}

		/// <summary>
		/// perfomance of this is great, but need the colors to be broken up into:  blue, green, red colors (buf additional comparrison color)
		/// </summary>
		/// <param name="bmp"></param>
		/// <param name="inColourR"></param>
		/// <param name="inColourG"></param>
		/// <param name="inColourB"></param>
		/// <param name="outColourR"></param>
		/// <param name="outColourG"></param>
		/// <param name="outColourB"></param>
		// http://stackoverflow.com/questions/11866247/change-color-pixels-in-image-using-c-sharp
		public static void ChangeColour(this Bitmap bmp, byte inColourR, byte inColourG, byte inColourB, byte outColourR, byte outColourG, byte outColourB)
		{
			Rectangle lockRectangle;
			System.Drawing.Imaging.BitmapData data;
			IntPtr objPtr;
			int length;
			byte[] oldAndNewRgbValues;
			int i;
			lockRectangle = new Rectangle(0, 0, bmp.Width, bmp.Height);
			// The bits are locked as 32bpp premultiplied ARGB, so every pixel is four bytes. The
			// fourth byte, alpha, is never changed.
			data = bmp.LockBits(lockRectangle, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			objPtr = data.Scan0;
			// Stride can include row padding, so the buffer covers Stride times Height bytes and
			// not Width times 4.
			length = data.Stride * bmp.Height;
			oldAndNewRgbValues = new byte[length];  // 4-byte elements, newHeight * newWidth records needed.
			System.Runtime.InteropServices.Marshal.Copy(objPtr, oldAndNewRgbValues, 0, length);
			for (i = 0; i < oldAndNewRgbValues.Length; i += 4)
			{
				if (oldAndNewRgbValues[i] == inColourB)
				{
					if (oldAndNewRgbValues[i + 1] == inColourG && oldAndNewRgbValues[i + 2] == inColourR)
					{
						oldAndNewRgbValues[i] = outColourB;
						oldAndNewRgbValues[i + 1] = outColourG;
						oldAndNewRgbValues[i + 2] = outColourR;
					}
				}
			}

			// Changes only reach the bitmap after this copy back, and UnlockBits must follow it.
			System.Runtime.InteropServices.Marshal.Copy(oldAndNewRgbValues, 0, objPtr, length);
			bmp.UnlockBits(data);
		}

		/// <summary>
		/// Upper iTIC limits designed for a piecewise linear function built from line segment start and end points.
		/// </summary>
		/// <returns>A collection of pairs representing pieces of function for ITIC coverage upper limit.</returns>
		public static List<KeyValuePair<double, System.Nullable<double>>> GetUpperIticLimits()
		{
			List<KeyValuePair<double, System.Nullable<double>>> returnValue;
			returnValue = new List<KeyValuePair<double, System.Nullable<double>>>();
			// Points are (duration, limit) pairs joined in order. Repeated durations such as 0.003
			// and 0.5 make vertical steps in the curve.
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0D, 500));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.001D, 200));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.003D, 140));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.003D, 120));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.5D, 120));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.5D, 110));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(1000D, 110));
			return returnValue;
		}

		/// <summary>
		/// Lower iTIC limits designed for a piecewise linear function built from line segment start and end points.
		/// </summary>
		/// <returns>A collection of pairs representing pieces of function for ITIC coverage lower limit.</returns>
		public static List<KeyValuePair<double, System.Nullable<double>>> GetLowerIticLimits()
		{
			List<KeyValuePair<double, System.Nullable<double>>> returnValue;
			returnValue = new List<KeyValuePair<double, System.Nullable<double>>>();
			// A null limit at duration 0 means the lower curve has no point there. It starts at
			// 0.02, where the repeated duration steps from 0 to 70.
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0D, null));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.02D, 0));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.02D, 70));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.5D, 70));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(0.5D, 80));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(10D, 80));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(10D, 90));
			returnValue.Add(new KeyValuePair<double, System.Nullable<double>>(1000D, 90));
			return returnValue;
		}
	}
}
