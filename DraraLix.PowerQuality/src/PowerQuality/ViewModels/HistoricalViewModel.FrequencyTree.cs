/*
 * Builds the Frequency branch of the historical measurement tree for one source: a group node
 * holding three checkable child curves for average, minimum and maximum frequency. Each child
 * carries a MeasurementInfo that matches its siblings in every field except ValueType, sharing the
 * given source id, Phase.None, value-log quantity type, voltage as the measured quantity, hertz
 * unit and frequency characteristic. The group is returned complete, or null after logging if any
 * step throws.
 */
using System;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.Helpers;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common;
using DraraLix.Common.BaseClasses;
using System.Reflection;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Views;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        #region Private Methods
        
        /// <summary>
        /// The groupImage is set on the group node only, and the children get no image. The
        /// sourceId is copied into each child's measurement, so all three curves refer to the same
        /// source.
        /// </summary>
        private TreeItem BuildFrequencyTreeItems(BitmapImage groupImage, int sourceId)
        {
            #region Declarations
            TreeItem frequencyGroup = null;
            TreeItem frequencyCurve = null;
            TreeItem frequencyMinCurve = null;
            TreeItem frequencyMaxCurve = null;
            TreeItem frequencyTreeItem = null;
            MeasurementInfo frequencyMeasurement = null;
            TreeItem frequencyMinTreeItem = null;
            MeasurementInfo frequencyMinMeasurement = null;
            TreeItem frequencyMaxTreeItem = null;
            MeasurementInfo frequencyMaxMeasurement = null;
            #endregion

            #region Method

            try
            {
                // The group has no MeasurementInfo and is not checkable, while each child below is
                // checkable and carries its own measurement.
                var source = new TreeItem
                    {
                        Image = groupImage,
                        Text = Strings.Frequency,
                        IsExpanded = false,
                        IsCheckable = false,
                        CanEdit = true
                    };
                
                // The frequencyGroup variable, like the Curve variables below, is a second
                // reference to an object already built, not a separate node.
                frequencyGroup = source;

                //Add the Frequency
                frequencyTreeItem = new TreeItem
                    {
                        Text = Strings.Frequency,
                        IsExpanded = false,
                        IsCheckable = true,
                        CanEdit = true,
                        Parent = source
                    };

                #region Measurement creation

                // Each child is linked to the group twice: through Parent in its initializer and
                // through the group's Children when it is added below. Both links are set by hand,
                // so a change to one needs the same change to the other.
                frequencyMeasurement = new MeasurementInfo();
                frequencyMeasurement.SourceId = sourceId;
                frequencyMeasurement.GoUpHierarchyLevel = 0;
                frequencyMeasurement.Phase = Phase.None;
                frequencyMeasurement.QuantityType = QuantityType.ValueLog;
                frequencyMeasurement.QuantityMeasured = QuantityMeasured.Voltage;
                frequencyMeasurement.QuantityUnit = QuantityUnit.Hertz;
                frequencyMeasurement.QuantityCharacteristic = QuantityCharacteristic.Frequency;
                // ValueType is the only setting that tells this curve apart from the minimum and
                // maximum curves built below.
                frequencyMeasurement.ValueType = SeriesValueType.Average;

                frequencyTreeItem.MeasurementInfo = frequencyMeasurement;

                frequencyCurve = frequencyTreeItem;
                // Children are appended in the order average, minimum, maximum, and that is their
                // order in the group's Children.
                frequencyGroup.Children.Add(frequencyCurve);
                #endregion

                //Add the Frequency Min
                frequencyMinTreeItem = new TreeItem
                    {
                        Text = Strings.FrequencyMin,
                        IsExpanded = false,
                        IsCheckable = true,
                        CanEdit = true,
                        Parent = source
                    };

                #region Measurement creation

                frequencyMinMeasurement = new MeasurementInfo();
                frequencyMinMeasurement.SourceId = sourceId;
                frequencyMinMeasurement.GoUpHierarchyLevel = 0;
                frequencyMinMeasurement.Phase = Phase.None;
                frequencyMinMeasurement.QuantityType = QuantityType.ValueLog;
                frequencyMinMeasurement.QuantityMeasured = QuantityMeasured.Voltage;
                frequencyMinMeasurement.QuantityUnit = QuantityUnit.Hertz;
                frequencyMinMeasurement.QuantityCharacteristic = QuantityCharacteristic.Frequency;
                // This differs from the average measurement only in taking Minimum as the series
                // value.
                frequencyMinMeasurement.ValueType = SeriesValueType.Minimum;

                frequencyMinTreeItem.MeasurementInfo = frequencyMinMeasurement;

                frequencyMinCurve = frequencyMinTreeItem;
                frequencyGroup.Children.Add(frequencyMinCurve);
                #endregion

                //Add the Frequency Max
                frequencyMaxTreeItem = new TreeItem
                    {
                        Text = Strings.FrequencyMax,
                        IsExpanded = false,
                        IsCheckable = true,
                        CanEdit = true,
                        Parent = source
                    };

                #region Measurement creation

                frequencyMaxMeasurement = new MeasurementInfo();
                frequencyMaxMeasurement.SourceId = sourceId;
                frequencyMaxMeasurement.GoUpHierarchyLevel = 0;
                frequencyMaxMeasurement.Phase = Phase.None;
                frequencyMaxMeasurement.QuantityType = QuantityType.ValueLog;
                frequencyMaxMeasurement.QuantityMeasured = QuantityMeasured.Voltage;
                frequencyMaxMeasurement.QuantityUnit = QuantityUnit.Hertz;
                frequencyMaxMeasurement.QuantityCharacteristic = QuantityCharacteristic.Frequency;
                // This differs from the other two measurements only in taking Maximum as the
                // series value.
                frequencyMaxMeasurement.ValueType = SeriesValueType.Maximum;

                frequencyMaxTreeItem.MeasurementInfo = frequencyMaxMeasurement;

                frequencyMaxCurve = frequencyMaxTreeItem;
                frequencyGroup.Children.Add(frequencyMaxCurve);
                #endregion

                // On success, the group always holds exactly these three children.
                return frequencyGroup;
            }
            catch (Exception _Ex)
            {
                // Any exception is logged with this view model as context, and the partly built
                // group is dropped, so callers must handle a null result.
                Logger.ExceptionTrap(_Ex, this);
                return null;
            }

            #endregion
        }
        #endregion
    }
}
