/*
 * Builds the historical charts for up to three measurement sources and fills the harmonic tables.
 * BuildUpGraph drives the flow: it shows the wait cursor, empties the shared axis, series and data
 * lists through ClearGraphs, and resolves the selected sources. GetGraphData then loads each
 * source's series, power-quality values first with a fallback, into packed slots that index
 * GraphAxes, GraphSeries and the comment data. When nothing is selected or no data comes back,
 * BuildEmptyGraph draws a bare date and value grid over the chosen period. GenerateHarmonicData
 * runs the En50160Builder for Source1 over the same StartDateTime and EndDateTime that the graph
 * path reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.PowerQuality.Helpers;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Resources;
using DraraLix.Common.Events;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        /// <summary>
        /// Returns false when the distinct source count is outside one to three or anything inside
        /// the try throws, and true otherwise, including when nothing is selected. refreshData goes
        /// straight to GetGraphData, and only true makes it fetch new series.
        /// </summary>
        private bool BuildUpGraph(bool refreshData)
        {
            List<TreeItem> selectedItems = null;
            List<int> sources = null;
            DateTime minDateTime = new DateTime();
            DateTime maxDateTime = new DateTime();
            int i = 0;
            SeriesData sd = null;
            try
            {
                _ag.GetEvent<ShowWaitCursorEvent>().Publish(null);
                // ClearGraphs runs before the selection checks, so an early return for no
                // selection or a bad source count still leaves the charts emptied.
                ClearGraphs();

                /* Check source selection */
                selectedItems = GetSelectedTreeItems();
                // With no tree items selected an empty grid is drawn, and this counts as success.
                if (selectedItems.Count == 0)
                {
                    BuildEmptyGraph();
                    return true;
                }

                // Several selected measurements can share one source, and Distinct collapses them,
                // so three phases of one source give a single id.
                sources = selectedItems.Select(s => s.MeasurementInfo.SourceId).Distinct().ToList();

                // At most three sources are allowed, one for each chart slot and Source1..3.
                if ((!sources.Any()) || sources.Count() > 3)
                {
                    MessageSender.SendErrorMessage(_ag, ModuleStrings.messageTitleError, ModuleStrings.messageNullOrMoreThenThreeSelectedSources);
                    return false;
                }

                /* Retrieve graph data */
                this._seriesData = GetGraphData(refreshData, sources);

                /* Show graph data */
                if (_seriesData.Count > 0)
                {
                    /* Select the first time and last time from the data */
                    minDateTime = GraphHelper.GetMinimumDateTime(_seriesData.SelectMany(d => d).ToList());
                    maxDateTime = GraphHelper.GetMaximumDateTime(_seriesData.SelectMany(d => d).ToList());

                    // Every slot uses the same earliest and latest timestamp over all sources, so
                    // the charts line up. i walks slot indexes, not sources: GetGraphData packs
                    // only sources that returned data, so with two sources where the first had
                    // none, slot 0 holds the second and slot 1 is skipped by the Count check.
                    for (i = 0; i < sources.Count(); i++)
                    {
                        /* List with series data */
                        if (_seriesData.Count() > i)
                        {
                            // An empty slot gets no axes, series or comment entry.
                            if (_seriesData[i].Count() > 0)
                            {
                                /* List with the comment data */
                                if (this._commentData == null)
                                {
                                    // The comment list is created once and kept across rebuilds,
                                    // because ClearGraphs does not reset it.
                                    this._commentData = GetSeriesData();
                                }

                                // Grows the list by one collection when it has no entry yet for
                                // slot i.
                                if (_commentData.Count() <= i)
                                {
                                    this._commentData.Add(new ObservableCollection<SeriesData>());
                                }

                                if (this._commentData[i].Count() == 0)
                                {
                                    sd = new SeriesData();
                                    sd.ChannelName = Strings.TextComment;
                                    sd.Data = new ObservableCollection<GraphValue>();
                                    // Fresh GUIDs give the comment series a unit and unit type
                                    // that no measured series shares.
                                    sd.Unit = Guid.NewGuid().ToString();
                                    sd.UnitType = Guid.NewGuid().ToString();

                                    this._commentData[i].Add(sd);
                                }
                                // Comment points are emptied on every build, whether the comment
                                // series is new or reused, so only points added after this build
                                // show.
                                this._commentData[i][0].Data.Clear();

                                // Each slot's axes are built from its own series and the shared
                                // time range; the Scatter check is the only graph-type input the
                                // axes receive.
                                GraphAxes[i] = GraphHelper.GetGraphAxes(GraphType == GraphType.Scatter, false, XAxisLabelType.DateTime, SeriesData[i], minDateTime, maxDateTime);

                                // The first source also fills the navigation chart axes
                                if (i == 0)
                                {
                                    // Only slot 0 feeds the navigation chart, so the preview spans
                                    // the shared range but shows just the first slot's series.
                                    PreviewGraphAxes = GraphHelper.GetPreviewGraphAxes(GraphType == GraphType.Scatter, false, XAxisLabelType.DateTime, SeriesData[i], minDateTime, maxDateTime);
                                }

                                // Set the series data on the graph
                                GraphSeries[i] = GraphHelper.GetGraphSeries(GraphType, GraphAxes[i], SeriesData[i], CommentData[i][0]);

                                if (i == 0)
                                {
                                    // The preview series are bound to PreviewGraphAxes, which slot
                                    // 0 set just above.
                                    PreviewGraphSeries = GraphHelper.GetPreviewGraphSeries(GraphType, PreviewGraphAxes, SeriesData[i]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached when GetGraphData returned an empty list; an empty grid stands in
                    // for the charts.
                    BuildEmptyGraph();
                }

                // Applying the pending date selection is queued to the UI thread rather than run
                // here, so it happens after the rebuilt collections are in place.
                BeginInvokeOnUiThread(ApplyPendingDateSelection);

                return true;
            }

            catch { return false; }
        }

        /// <summary>
        /// Draws a placeholder chart in slot 0, with a date x-axis over StartDateTime to
        /// EndDateTime and a numeric y-axis, and adds no series. It expects GraphAxes to be an
        /// empty list, as ClearGraphs leaves it, so that the added collection lands at index 0.
        /// </summary>
        private void BuildEmptyGraph()
        {
            List<GraphValue> graphValues = null;
            GraphValue gv = null;
            GraphValue gv2 = null;
            AxisCollection axes = null;
            string name = null;
            string id = null;

            /* Default x-axis when no series available */
            GraphAxes.Add(new AxisCollection());
            // This gives a date x-axis over StartDateTime..EndDate labelled with the current time
            // zone, used when no series exist.
            GraphAxes[0].Add(
                GraphHelper.CreateDateTimeXAxis(
                    Strings.TextDate + Environment.NewLine + TimeZoneInfo.Local.DisplayName,
                    null,
                    StartDateTime,
                    EndDateTime,
                    XAxisLabelType.DateTime,
                    true));

            axes = GraphAxes[0];
            // At this point the collection holds only the x-axis, so GraphAxes[0].Count is 1 and
            // both format arguments are 1.
            name = string.Format(Strings.TextEmpty, GraphAxes[0].Count, 1);
            id = Guid.NewGuid().ToString();

            // Create 0 values to display a grid on screen.
            graphValues = new List<GraphValue>();

            // Two points at the ends of the period, with values 0 and 100, are handed only to the
            // y-axis factory so it has a value span to draw a grid over. They are never added as a
            // series.
            gv = new GraphValue();
            gv.Timestamp = StartDateTime;
            gv.Value = 0;
            graphValues.Add(gv);

            gv2 = new GraphValue();
            gv2.Timestamp = EndDateTime;
            gv2.Value = 100;
            graphValues.Add(gv2);

            axes.Add(GraphHelper.CreateNumericYAxis(
                name,
                id,
                graphValues,
                false,
                true,
                true));
        }

        /// <summary>
        /// Runs the En50160Builder for Source1 over StartDateTime to EndDateTime with one
        /// placeholder observation whose only content is a wye connection setting with three
        /// voltages and three currents. The six harmonic and interharmonic properties are set
        /// together: all from the builder's table, or all null.
        /// </summary>
        public void GenerateHarmonicData()
        {
            List<Observation> observations = null;
            En50160Builder builder = null;
            UserSelection us = null;
            bool generatingSuccess = false;
            List<Observation> observationList = null;
            Observation obs = null;
            MonitorSetting setting = null;
            UserSelection userSelection = null;

            observationList = new List<Observation>();
            obs = new Observation();
            setting = new MonitorSetting() { SettingPhysicalConnection = SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents };
            obs.MonitorSetting = setting;
            observationList.Add(obs);

            observations = observationList;
            // Source1 is whatever GetGraphData last assigned to slot 0, so a graph build must have
            // run first for a meaningful source.
            builder = new En50160Builder(_ag, Source1, this.StartDateTime, this.EndDateTime, observations);

            /* Create user selection */
            userSelection = new UserSelection();
            // Of these flags only Pst, Plt, dip and swell are switched on; every statistics,
            // unbalance, rapid-change and summation option is off.
            userSelection.FlickerOnlyFirstValue = false;
            userSelection.HarmonicStats95Enabled = false;
            userSelection.UseUmax = false;
            userSelection.VoltageUnbalanceAuto1800 = false;
            userSelection.VoltageUnbalanceAvgStatsEnabled = false;
            userSelection.DipSwellIecRating = false;
            userSelection.FlickerDeltaUg = false;
            userSelection.InterharmonicStats95Enabled = false;
            userSelection.FrequencyAvgStatsEnabled = false;
            userSelection.RapidVoltageChangeEnabled = false;
            userSelection.FlickerEnablePst = true;
            userSelection.FlickerPLtEnabled = true;
            userSelection.VdipEnabled = true;
            userSelection.VswellEnabled = true;
            userSelection.SummationSupraRegularEnabled = false;
            userSelection.SummationMedRegularEnabled = false;
            us = userSelection;

            generatingSuccess = builder.Build(us);
            if (generatingSuccess)
            {
                // All six properties get the same table, looked up by the dash-character key.
                this.HarmonicsU1 = builder.DataTables.Tables[Strings.TextDashCharacter];
                this.HarmonicsU2 = builder.DataTables.Tables[Strings.TextDashCharacter];
                this.InterharmonicsU1 = builder.DataTables.Tables[Strings.TextDashCharacter];
                this.InterharmonicsU2 = builder.DataTables.Tables[Strings.TextDashCharacter];
                this.HarmonicsU3 = builder.DataTables.Tables[Strings.TextDashCharacter];
                this.InterharmonicsU3 = builder.DataTables.Tables[Strings.TextDashCharacter];
            }
            else
            {
                this.HarmonicsU1 = null;
                this.HarmonicsU2 = null;
                this.InterharmonicsU1 = null;
                this.InterharmonicsU2 = null;
                this.HarmonicsU3 = null;
                this.InterharmonicsU3 = null;
            }

            // The date selection is marked clean after either outcome, success or failure.
            this._dateSelectionDirty = false;
        }

        /// <summary>
        /// Empties the chart state before a rebuild. For GraphAxes, GraphSeries and SeriesData, the
        /// first three inner collections are cleared before the outer list, and a null or
        /// already-empty outer list is replaced with a new instance instead. _commentData is left
        /// untouched.
        /// </summary>
        private void ClearGraphs()
        {
            // Source chart axes.
            if (GraphAxes != null)
            {
                // Only indexes 0 to 2 are emptied, matching the three chart slots; any further
                // entries are dropped by the outer Clear without being emptied. Clearing the inner
                // collections first empties them for anything else still holding a reference to
                // them.
                if (GraphAxes.Count > 0)
                {
                    if (GraphAxes[0] != null)
                    {
                        GraphAxes[0].Clear();
                    }

                    if (GraphAxes.Count > 1)
                    {
                        if (GraphAxes[1] != null)
                        {
                            GraphAxes[1].Clear();
                        }
                    }

                    if (GraphAxes.Count > 2)
                    {
                        if (GraphAxes[2] != null)
                        {
                            GraphAxes[2].Clear();
                        }
                    }

                    GraphAxes.Clear();
                }
                else
                {
                    // An empty list is replaced rather than reused, so anything holding the old
                    // list reference no longer shares the chart's list.
                    GraphAxes = new List<AxisCollection>();
                }
            }
            else
            {
                GraphAxes = new List<AxisCollection>();
            }

            // Navigation chart axes.
            if (PreviewGraphAxes != null)
            {
                // This block tests PreviewGraphAxes, but every branch acts on Axes.
                if (PreviewGraphAxes.Count > 0)
                {
                    GraphAxes.Clear();
                }
                else
                {
                    GraphAxes = new List<AxisCollection>();
                }
            }
            else
            {
                GraphAxes = new List<AxisCollection>();
            }

            // Source chart series.
            if (GraphSeries != null)
            {
                if (GraphSeries.Count > 0)
                {
                    if (GraphSeries[0] != null)
                    {
                        GraphSeries[0].Clear();
                    }

                    if (GraphSeries.Count > 1)
                    {
                        if (GraphSeries[1] != null)
                        {
                            GraphSeries[1].Clear();
                        }
                    }

                    if (GraphSeries.Count > 2)
                    {
                        if (GraphSeries[2] != null)
                        {
                            GraphSeries[2].Clear();
                        }
                    }

                    GraphSeries.Clear();
                }
                else
                {
                    GraphSeries = new List<SeriesCollection>();
                }
            }
            else
            {
                GraphSeries = new List<SeriesCollection>();
            }

            // Navigation chart series.
            if (PreviewGraphSeries != null && PreviewGraphSeries.Count > 0)
            {
                PreviewGraphSeries.Clear();
            }
            else
            {
                GraphSeries = new List<SeriesCollection>();
            }

            // The loaded series follow the same clear-then-drop pattern; when there is nothing to
            // clear, a new list comes from GetSeriesData.
            if (this.SeriesData != null)
            {
                if (this.SeriesData.Count > 0)
                {
                    if (this.SeriesData[0] != null)
                    {
                        this.SeriesData[0].Clear();
                    }

                    if (this.SeriesData.Count > 1)
                    {
                        if (this.SeriesData[1] != null)
                        {
                            this.SeriesData[1].Clear();
                        }
                    }

                    if (this.SeriesData.Count > 2)
                    {
                        if (this.SeriesData[2] != null)
                        {
                            this.SeriesData[2].Clear();
                        }
                    }

                    SeriesData.Clear();
                }
                else
                {
                    this._seriesData = GetSeriesData();
                }
            }
            else
            {
                this._seriesData = GetSeriesData();
            }
        }

        #region GetGraphData

        /// <summary>
        /// Resolves source ids into Source1 to Source3 and stores their series in a list from
        /// GetSeriesData. Slot i advances only when a source yields data, so the slots are packed:
        /// for ids 5 and 8 where 5 returns nothing, Source1 is set to 5, then overwritten by 8, and
        /// result[0] gets the data for 8. When refreshData is false or null, i stays 0, each id
        /// overwrites Source1 and the list comes back as GetSeriesData made it.
        /// </summary>
        private List<ObservableCollection<SeriesData>> GetGraphData(bool? refreshData, List<int> sources)
        {
            List<ObservableCollection<SeriesData>> result = null;
            int i = 0;
            bool hasChanged = false;
            ObservableCollection<SeriesData> data = null;

            result = GetSeriesData();
            i = 0;
            foreach (var source in sources)
            {
                hasChanged = true;
                switch (i)
                {
                    /* Source 1 */
                    case 0:
                        this.Source1 = Sources.FirstOrDefault(s => s.Id == source);
                        if (Source1 == null)
                        {
                            // An id missing from Sources skips to the next id without advancing i,
                            // so that next id takes the same slot.
                            continue;
                        }
                        break;

                    /* Source 2 */
                    case 1:
                        this.Source2 = Sources.FirstOrDefault(s => s.Id == source);
                        if (Source2 == null)
                        {
                            continue;
                        }
                        break;

                    /* Source 3 */
                    case 2:
                        this.Source3 = Sources.FirstOrDefault(s => s.Id == source);
                        if (Source3 == null)
                        {
                            continue;
                        }
                        break;

                    // Reached only for a fourth slot, which the caller's limit of three sources
                    // rules out.
                    default:
                        break;
                }

                // refreshData is a nullable bool, and only true loads data.
                if (refreshData != null && refreshData == true)
                {
                    /* Get series instances for the source selected, else its channels' recorded values */
                    data = GetPowerQualityGraphData(source) ?? GetNormalDeviceGraphData(source);
                    // The power-quality loader returns null, not an empty collection, when it
                    // finds nothing, so the fallback above runs exactly then. An empty fallback
                    // result leaves slot i unfilled for the next source.
                    if (data != null)
                    {
                        if (data.Count() > 0)
                        {
                            // Slot i must already exist in the list from GetSeriesData, because
                            // the indexer replaces an entry and never adds one.
                            result[i] = data;
                            i++;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one SeriesData for each selected tree item of this source whose query yields
        /// values. Returns null when no item produced values. Errors are logged, and the series
        /// gathered before the failure are returned.
        /// </summary>
        private ObservableCollection<SeriesData> GetPowerQualityGraphData(int sourceId)
        {
            ObservableCollection<SeriesData> result = null;
            List<TreeItem> treeItems = null;
            TreeItem ti = null;
            MeasurementInfo mi = null;
            DraraLixDbContext dbContext = null;
            List<SeriesInstance> seriesInstances = null;
            IOrderedEnumerable<SeriesValue> values = null;
            List<GraphValue> gvl = null;
            SeriesData sd = null;
            Exception exception = null;

            result = null;

            /* Get the selected items (attributes/measurements) for the source (pq/monitoring routine/procedure) */
            try
            {
                // Items come from the current tree selection again, so only measurements selected
                // under sourceId are loaded.
                treeItems = GetSelectedTreeItems();
                foreach (TreeItem item in treeItems)
                {
                    /* Only take the items for a specific source */
                    ti = item;
                    mi = ti.MeasurementInfo;
                    if (mi != null)
                    {
                        if (mi.SourceId == sourceId)
                        {
                            // A new context is opened and disposed for each matching item. The
                            // query matches the item's phase, quantity measured, quantity
                            // characteristic and value type in files of this source, and keeps
                            // observations whose start falls inside StartDateTime to EndDateTime
                            // inclusive. An observation that starts before the period is excluded
                            // even when it overlaps it.
                            using (dbContext = new DraraLixDbContext())
                            {
                                /* Determine the data for each measurement */
                                seriesInstances = dbContext.SeriesInstances
                                    .Where(si => si.ChannelInstance.ChannelDefinition.DataSource.Container.PqdifFile.SourceId == sourceId &&
                                                 si.ChannelInstance.ChannelDefinition.Phase == mi.Phase &&
                                                 si.ChannelInstance.ChannelDefinition.QuantityMeasured == mi.QuantityMeasured &&
                                                 si.SeriesDefinition.QuantityCharacteristic == mi.QuantityCharacteristic &&
                                                 si.SeriesDefinition.ValueType == mi.ValueType &&
                                                 si.ChannelInstance.Observation.TimeStart >= StartDateTime &&
                                                 si.ChannelInstance.Observation.TimeStart <= EndDateTime)
                                    .ToList();

                                // Each instance gets a marker one tick after its last timestamp
                                // with an empty Value, which becomes a null point below. For
                                // instances ending at 10:00 and starting at 11:00, the null just
                                // after 10:00 breaks the line between them. An instance with no
                                // values makes the indexer throw, and the catch logs it.
                                foreach (SeriesInstance instance in seriesInstances)
                                {
                                    instance.SeriesValues.Add(
                                        new SeriesValue
                                        {
                                            Timestamp = instance.SeriesValues[instance.SeriesValues.Count - 1].Timestamp.AddTicks(1),
                                            Value = string.Empty
                                        });
                                }

                                // Values from all instances are merged into one sequence, filtered
                                // by IsSeriesValueSelected and sorted by time, so overlapping
                                // instances interleave.
                                values = from p in seriesInstances.SelectMany(s => s.SeriesValues)
                                         where IsSeriesValueSelected(p)
                                         orderby p.Timestamp
                                         select p;

                                gvl = values.Select(
                                        v => new GraphValue
                                        {
                                            Timestamp = v.Timestamp,
                                            Value = string.IsNullOrEmpty(v.Value) ? (double?)null : Convert.ToDouble(v.Value.Replace(_convSep1, _convSep2)),
                                        }).ToList();

                                // An item with no remaining values adds nothing.
                                if (gvl.Count() > 0)
                                {
                                    sd = new SeriesData();
                                    sd.ChannelName = ti.Text;
                                    sd.Unit = mi.QuantityUnit.ToString();
                                    sd.UnitType = mi.ValueType.ToString();
                                    sd.Data = new ObservableCollection<GraphValue>(gvl);

                                    // result is created only when the first series is added, which
                                    // keeps null as the return for the no-data case.
                                    if (result == null)
                                    {
                                        result = new ObservableCollection<SeriesData>();
                                    }

                                    result.Add(sd);
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex) { exception = ex; Logger.ExceptionTrap(_ag, ModuleStrings.messageErrorWhileGettingGraphData, exception); }

            return result;
        }

        #endregion
    }
}
