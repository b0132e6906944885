/*
 * Builds the voltage branch of a checkable measurement tree for one data source and returns its
 * root, or null if any step throws. Each leaf carries a MeasurementInfo that combines the caller's
 * sourceId with fixed values for phase, quantity type, unit, characteristic, series type and slot
 * (DataTargetTable). Group and order nodes carry no MeasurementInfo, except the three sequence
 * leaves that hang directly under the root. Every link is set twice: each child gets its Parent in
 * its initializer and is then added to that parent's Children. Three loops generate the
 * even-order, odd-order and interharmonic branches, and every other leaf is written out one by
 * one.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.Common.BaseClasses;
using System.Windows;
using DraraLix.Common.Classes;
using DraraLix.DataLayer;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using LogicNP.CryptoLicensing;
using System.Windows.Forms;
using System.Data.Entity.Validation;
using System.Reflection;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        /// <summary>
        /// Returns the root node with seventeen direct children. In order they are Magnitude,
        /// Phase, AngularDifference, SymmetricalRatio, THD, Distortion, Unbalance, EvenTHD, OddTHD,
        /// Harmonics, Short, Long, the three sequence leaves, Zero and Negative. Only the root
        /// receives groupImage. Every one of the 612 leaves that carry a MeasurementInfo receives
        /// sourceId unchanged, and the method applies no range check to it, so zero or a negative
        /// id is copied as given.
        /// </summary>
        private TreeItem BuildVoltageTreeItems(BitmapImage groupImage, int sourceId)
        {
            // The whole build sits inside one try block, so a failure at any node discards
            // everything built so far. The method then returns null instead of a partly filled
            // tree, and callers must test the result before walking it.
            try
            {
                // The root is the only node in this method that sets Image and the only one with
                // IsCheckable false, so the whole voltage branch cannot be ticked at once. It has
                // no MeasurementInfo of its own. All data sits in descendants.
                TreeItem voltage = new TreeItem()
                {
                    Image = groupImage,
                    Text = Strings.Voltage,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = false
                };

                // Magnitude is the first of four seven-channel groups whose leaves all use RMS,
                // Volts and ValueLog. Across these groups only ValueType changes: Value here, then
                // Minimum under Phase, Maximum under AngularDifference and Average under
                // SymmetricalRatio. The group itself carries no MeasurementInfo and is attached to
                // the root only after all seven leaves are in place.
                TreeItem voltageMagnitude = new TreeItem()
                {
                    Text = Strings.Magnitude,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // In this method, channel n always pairs with the nth phase letter: V1_N with
                // Phase.AN, V2_N with B, and so on up to V7_N with G. A leaf whose text and PhaseId
                // break that pairing would chart one channel under another channel's label.
                // DataTargetTable is 0 for every leaf outside the harmonic and interharmonic
                // loops.
                TreeItem voltageMagnitudeV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageMagnitude,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // The order of these Add calls sets the order of the children, so V1 comes first.
                // The code sets both directions of the link explicitly: Parent in the initializer
                // above and list membership here. A leaf made without this call would point at its
                // parent while missing from the parent's Children.
                voltageMagnitude.Children.Add(voltageMagnitudeV1);

                // Channel 2 differs from channel 1 only in Phase.BN. Unit, characteristic and
                // series type (Volts, RMS, Value) stay the same across all seven Magnitude leaves.
                TreeItem voltageMagnitudeV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageMagnitude,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V2 becomes the second child, directly after V1.
                voltageMagnitude.Children.Add(voltageMagnitudeV2);

                // Channel 3 uses Phase.CN, the last of the three lettered phase values used for
                // voltage channels in this method.
                TreeItem voltageMagnitudeV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageMagnitude,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V3 is appended as the third Magnitude child.
                voltageMagnitude.Children.Add(voltageMagnitudeV3);

                // From channel 4 onward the leaves use Phase.General_1 to Phase.General_4 instead
                // of lettered values. Channel n for n from 4 to 7 maps to General_(n-3), so V4
                // gets General_1.
                TreeItem voltageMagnitudeV4 = new TreeItem()
                {
                    Text = Strings.V4_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageMagnitude,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_1,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V4 is appended fourth. In groups that skip channel 4, the corresponding Add is
                // absent and V5 takes this position.
                voltageMagnitude.Children.Add(voltageMagnitudeV4);

                // Channel 5 maps to Phase.General_2 (5 - 3 = 2). The rest of the descriptor
                // matches the other Magnitude leaves.
                TreeItem voltageMagnitudeV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageMagnitude,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V5 is appended as the fifth Magnitude child.
                voltageMagnitude.Children.Add(voltageMagnitudeV5);

                // Channel 6 maps to Phase.General_3 (6 - 3 = 3), with the same Volts, RMS and
                // Value settings.
                TreeItem voltageMagnitudeV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageMagnitude,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V6 is appended sixth.
                voltageMagnitude.Children.Add(voltageMagnitudeV6);

                // Channel 7 is the last one and maps to Phase.General_4 (7 - 3 = 4). It completes
                // the seven-leaf Magnitude group.
                TreeItem voltageMagnitudeV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageMagnitude,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // With V7 appended, Magnitude holds seven leaves in channel order 1 to 7.
                voltageMagnitude.Children.Add(voltageMagnitudeV7);

                // Magnitude becomes the root's first child. It is added only after its leaves, so
                // the root's Children list receives the group already filled.
                voltage.Children.Add(voltageMagnitude);

                // The Phase group repeats the Magnitude layout channel for channel. Its leaves use
                // Volts and RMS like Magnitude but select SeriesValueType.Minimum, which is the
                // only field that separates them from the Magnitude leaves of the same channel.
                TreeItem voltagePhase = new TreeItem()
                {
                    Text = Strings.Phase,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Channel 1 of the Phase group pairs Phase.AN with SeriesValueType.Minimum. It
                // shares sourceId and slot 0 with the Magnitude V1 leaf and differs from it only
                // in series type.
                TreeItem voltagePhaseV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltagePhase,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // V1 becomes the first Phase child.
                voltagePhase.Children.Add(voltagePhaseV1);

                // Channel 2 of the Phase group pairs Phase.BN with Minimum.
                TreeItem voltagePhaseV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltagePhase,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // V2 is appended second under Phase.
                voltagePhase.Children.Add(voltagePhaseV2);

                // Channel 3 pairs Phase.CN with Minimum, otherwise the same as the leaves above.
                TreeItem voltagePhaseV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltagePhase,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // V3 is appended third under Phase.
                voltagePhase.Children.Add(voltagePhaseV3);

                // Channel 4 uses Phase.General_1 with Minimum, following the same mapping of
                // channel to phase value as in Magnitude.
                TreeItem voltagePhaseV4 = new TreeItem()
                {
                    Text = Strings.V4_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltagePhase,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_1,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // V4 is appended fourth under Phase.
                voltagePhase.Children.Add(voltagePhaseV4);

                // Channel 5 uses Phase.General_2 with Minimum.
                TreeItem voltagePhaseV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltagePhase,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // V5 is appended fifth under Phase.
                voltagePhase.Children.Add(voltagePhaseV5);

                // Channel 6 uses Phase.General_3 with Minimum.
                TreeItem voltagePhaseV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltagePhase,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // V6 is appended sixth under Phase.
                voltagePhase.Children.Add(voltagePhaseV6);

                // Channel 7 uses Phase.General_4 with Minimum and closes the Phase group.
                TreeItem voltagePhaseV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltagePhase,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // Phase now holds seven leaves, V1 to V7.
                voltagePhase.Children.Add(voltagePhaseV7);

                // Phase becomes the root's second child, after Magnitude.
                voltage.Children.Add(voltagePhase);

                // The AngularDifference group again holds seven channel leaves with Volts and RMS.
                // Here each leaf selects SeriesValueType.Maximum, which is the only field that
                // separates it from the same channel in Magnitude and Phase.
                TreeItem voltageAngularDifference = new TreeItem()
                {
                    Text = Strings.AngularDifference,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Channel 1 of AngularDifference pairs Phase.AN with SeriesValueType.Maximum.
                TreeItem voltageAngularDifferenceV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageAngularDifference,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // V1 becomes the first AngularDifference child.
                voltageAngularDifference.Children.Add(voltageAngularDifferenceV1);

                // Channel 2 pairs Phase.BN with Maximum.
                TreeItem voltageAngularDifferenceV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageAngularDifference,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // V2 is appended second under AngularDifference.
                voltageAngularDifference.Children.Add(voltageAngularDifferenceV2);

                // Channel 3 pairs Phase.CN with Maximum.
                TreeItem voltageAngularDifferenceV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageAngularDifference,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // V3 is appended third under AngularDifference.
                voltageAngularDifference.Children.Add(voltageAngularDifferenceV3);

                // Channel 4 pairs Phase.General_1 with Maximum.
                TreeItem voltageAngularDifferenceV4 = new TreeItem()
                {
                    Text = Strings.V4_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageAngularDifference,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_1,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // V4 is appended fourth under AngularDifference.
                voltageAngularDifference.Children.Add(voltageAngularDifferenceV4);

                // Channel 5 pairs Phase.General_2 with Maximum.
                TreeItem voltageAngularDifferenceV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageAngularDifference,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // V5 is appended fifth under AngularDifference.
                voltageAngularDifference.Children.Add(voltageAngularDifferenceV5);

                // Channel 6 pairs Phase.General_3 with Maximum.
                TreeItem voltageAngularDifferenceV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageAngularDifference,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // V6 is appended sixth under AngularDifference.
                voltageAngularDifference.Children.Add(voltageAngularDifferenceV6);

                // Channel 7 pairs Phase.General_4 with Maximum and completes the group.
                TreeItem voltageAngularDifferenceV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageAngularDifference,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // AngularDifference now holds seven leaves.
                voltageAngularDifference.Children.Add(voltageAngularDifferenceV7);

                // AngularDifference becomes the root's third child.
                voltage.Children.Add(voltageAngularDifference);

                // SymmetricalRatio is the last of the four Volts and RMS groups. Its seven leaves
                // select SeriesValueType.Average, which completes the set Value, Minimum, Maximum
                // and Average across the four groups.
                TreeItem voltageSymmetricalRatio = new TreeItem()
                {
                    Text = Strings.SymmetricalRatio,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Channel 1 of SymmetricalRatio pairs Phase.AN with SeriesValueType.Average, still
                // Volts and RMS.
                TreeItem voltageSymmetricalRatioV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageSymmetricalRatio,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V1 becomes the first SymmetricalRatio child.
                voltageSymmetricalRatio.Children.Add(voltageSymmetricalRatioV1);

                // Channel 2 pairs Phase.BN with Average.
                TreeItem voltageSymmetricalRatioV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageSymmetricalRatio,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V2 is appended second under SymmetricalRatio.
                voltageSymmetricalRatio.Children.Add(voltageSymmetricalRatioV2);

                // Channel 3 pairs Phase.CN with Average.
                TreeItem voltageSymmetricalRatioV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageSymmetricalRatio,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V3 is appended third under SymmetricalRatio.
                voltageSymmetricalRatio.Children.Add(voltageSymmetricalRatioV3);

                // Channel 4 pairs Phase.General_1 with Average.
                TreeItem voltageSymmetricalRatioV4 = new TreeItem()
                {
                    Text = Strings.V4_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageSymmetricalRatio,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_1,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V4 is appended fourth under SymmetricalRatio.
                voltageSymmetricalRatio.Children.Add(voltageSymmetricalRatioV4);

                // Channel 5 pairs Phase.General_2 with Average.
                TreeItem voltageSymmetricalRatioV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageSymmetricalRatio,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V5 is appended fifth under SymmetricalRatio.
                voltageSymmetricalRatio.Children.Add(voltageSymmetricalRatioV5);

                // Channel 6 pairs Phase.General_3 with Average.
                TreeItem voltageSymmetricalRatioV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageSymmetricalRatio,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V6 is appended sixth under SymmetricalRatio.
                voltageSymmetricalRatio.Children.Add(voltageSymmetricalRatioV6);

                // Channel 7 pairs Phase.General_4 with Average and completes the group.
                TreeItem voltageSymmetricalRatioV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageSymmetricalRatio,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Average
                    }
                };

                // SymmetricalRatio now holds seven leaves.
                voltageSymmetricalRatio.Children.Add(voltageSymmetricalRatioV7);

                // SymmetricalRatio becomes the root's fourth child. It is the last of the four
                // groups that differ only in ValueType.
                voltage.Children.Add(voltageSymmetricalRatio);

                // The THD group moves to a different characteristic. Its seven leaves use
                // QuantityCharacteristic.TotalThd with QuantityUnit.Percent and
                // SeriesValueType.Average, and they still use slot 0 and ValueLog.
                TreeItem groupThd = new TreeItem()
                {
                    Text = Strings.THD,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Channel 1 of THD pairs Phase.AN with TotalThd, Percent and Average. The
                // Distortion V1 leaf further down has the same descriptor apart from its Volts
                // unit.
                TreeItem groupThdV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupThd,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V1 becomes the first THD child.
                groupThd.Children.Add(groupThdV1);

                // Channel 2 pairs Phase.BN with TotalThd in Percent.
                TreeItem groupThdV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupThd,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V2 is appended second under THD.
                groupThd.Children.Add(groupThdV2);

                // Channel 3 pairs Phase.CN with TotalThd in Percent.
                TreeItem groupThdV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupThd,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V3 is appended third under THD.
                groupThd.Children.Add(groupThdV3);

                // Channel 4 pairs Phase.General_1 with TotalThd in Percent. Distortion, built
                // next, stops at this channel.
                TreeItem groupThdV4 = new TreeItem()
                {
                    Text = Strings.V4_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupThd,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_1,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V4 is appended fourth under THD.
                groupThd.Children.Add(groupThdV4);

                // Channel 5 pairs Phase.General_2 with TotalThd in Percent. It has no Volts
                // counterpart in the Distortion group.
                TreeItem groupThdV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupThd,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V5 is appended fifth under THD.
                groupThd.Children.Add(groupThdV5);

                // Channel 6 pairs Phase.General_3 with TotalThd in Percent.
                TreeItem groupThdV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupThd,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V6 is appended sixth under THD.
                groupThd.Children.Add(groupThdV6);

                // Channel 7 pairs Phase.General_4 with TotalThd in Percent and closes the group.
                TreeItem groupThdV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupThd,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // THD now holds seven leaves.
                groupThd.Children.Add(groupThdV7);

                // THD becomes the root's fifth child.
                voltage.Children.Add(groupThd);

                // The Distortion group is created before its leaves and gets Parent set to the
                // root now. It is added to the root's Children only after its four leaves are in
                // place.
                TreeItem groupDistortion = new TreeItem()
                {
                    Text = Strings.Distortion,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Distortion leaves share the Thd characteristic and Average series with the THD
                // group but use QuantityUnit.Volts. The unit is the only field that separates the
                // two groups. This group has four channels only, V1 to V4 (Phase.AN to Phase.General_1).
                TreeItem groupDistortionV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupDistortion,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // Distortion grows one channel at a time in order, so channel 2 is added next with
                // Phase.BN.
                groupDistortion.Children.Add(groupDistortionV1);

                // Channel 2 of Distortion pairs Phase.BN with TotalThd, Volts and Average.
                TreeItem groupDistortionV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupDistortion,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V2 is appended second under Distortion.
                groupDistortion.Children.Add(groupDistortionV2);

                // Channel 3 pairs Phase.CN with TotalThd in Volts.
                TreeItem groupDistortionV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupDistortion,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V3 is appended third under Distortion.
                groupDistortion.Children.Add(groupDistortionV3);

                // Channel 4 pairs Phase.General_1 with TotalThd in Volts and is the last
                // Distortion leaf. No channel 5 to 7 leaves follow in this group.
                TreeItem groupDistortionV4 = new TreeItem()
                {
                    Text = Strings.V4_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupDistortion,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_1,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                        ValueType = SeriesValueType.Average
                    }
                };

                // With V4 appended, Distortion holds four leaves.
                groupDistortion.Children.Add(groupDistortionV4);

                // Distortion becomes the root's sixth child.
                voltage.Children.Add(groupDistortion);

                // The Unbalance group holds six leaves. Field for field, their MeasurementInfo
                // values (slot 0, Volts, RMS, ValueLog, Value) match those of the Magnitude leaves
                // for the same channels. Only the parent group and the position in the tree
                // differ.
                TreeItem voltageUnbalance = new TreeItem()
                {
                    Text = Strings.Unbalance,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Unbalance leaves keep the Volt unit and the Value characteristic and set
                // SeriesValueId to Unbalance. The group holds channels 1, 2, 3, 5, 6 and 7. No
                // leaf uses Phase.General_1, so V5 follows V3 directly in the list.
                TreeItem voltageUnbalanceV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalance,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V1 becomes the first Unbalance child.
                voltageUnbalance.Children.Add(voltageUnbalanceV1);

                // Channel 2 of Unbalance pairs Phase.BN with Volts, RMS and Value.
                TreeItem voltageUnbalanceV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalance,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V2 is appended second under Unbalance.
                voltageUnbalance.Children.Add(voltageUnbalanceV2);

                // Channel 3 pairs Phase.CN with the same settings.
                TreeItem voltageUnbalanceV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalance,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V3 is appended third. The next leaf built is channel 5, so V3 and V5 end up next
                // to each other in Children.
                voltageUnbalance.Children.Add(voltageUnbalanceV3);

                // The variable is named for channel 5 and pairs V5_N with Phase.General_2, keeping the
                // channel-to-letter mapping used throughout.
                TreeItem voltageUnbalanceV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalance,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V5 is appended fourth under Unbalance. Index positions in this group therefore
                // do not equal channel number minus one from here on.
                voltageUnbalance.Children.Add(voltageUnbalanceV5);

                // Channel 6 pairs Phase.General_3 with Volts, RMS and Value.
                TreeItem voltageUnbalanceV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalance,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // V6 is appended fifth under Unbalance.
                voltageUnbalance.Children.Add(voltageUnbalanceV6);

                // Channel 7 pairs Phase.General_4 and closes the group.
                TreeItem voltageUnbalanceV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalance,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.Value
                    }
                };

                // Unbalance now holds six leaves, at indices 0 to 5, for channels 1, 2, 3, 5, 6
                // and 7.
                voltageUnbalance.Children.Add(voltageUnbalanceV7);

                // Unbalance becomes the root's seventh child.
                voltage.Children.Add(voltageUnbalance);

                // EvenTHD collects one order node per even harmonic order, each holding seven
                // channel leaves. Its children come from the loop below, and it is attached to the
                // root only after the loop ends.
                TreeItem groupEvenThd = new TreeItem()
                {
                    Text = Strings.EvenTHD,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // The order runs 2, 4, ..., 50, since 52 fails the bound. That gives 25 iterations
                // and 25 order nodes. Each order maps to slot order - 1, so the even orders fill
                // the odd slots 1, 3, ..., 49. For example, order 2 maps to slot 1 and order 50 to
                // slot 49.
                for (int order = 2; order < 52; order += 2)
                {
                    // The order node's text comes from formatting Strings.HarmonicOrder with the
                    // current order, so its label varies with order. The node carries no
                    // MeasurementInfo and serves only as a checkable parent for its seven leaves.
                    TreeItem harmonicEven = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicOrder, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = groupEvenThd
                    };

                    // Leaf text formats Strings.HarmonicV1_N with the order, so each order shows
                    // its own label. The descriptor uses HRMS, Percent and Average, and its slot
                    // is order - 1. For order 4 that gives DataTargetTable 3 with Phase.AN.
                    TreeItem harmonicEvenV1 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV1_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicEven,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.AN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V1 becomes the first leaf of this order node.
                    harmonicEven.Children.Add(harmonicEvenV1);

                    // Channel 2 for this order: Phase.BN, slot order - 1, HRMS in Percent. For
                    // order 10 the slot is 9.
                    TreeItem harmonicEvenV2 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV2_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicEven,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.BN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V2 is appended second under the order node.
                    harmonicEven.Children.Add(harmonicEvenV2);

                    // Channel 3 for this order: Phase.CN, with the same slot as the other six
                    // leaves of this iteration.
                    TreeItem harmonicEvenV3 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV3_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicEven,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.CN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V3 is appended third under the order node.
                    harmonicEven.Children.Add(harmonicEvenV3);

                    // Channel 4 for this order uses Phase.General_1. The harmonic loops keep all
                    // seven channels, unlike the interharmonic loop, which stops at channel 4.
                    TreeItem harmonicEvenV4 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV4_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicEven,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_1,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V4 is appended fourth under the order node.
                    harmonicEven.Children.Add(harmonicEvenV4);

                    // Channel 5 for this order uses Phase.General_2.
                    TreeItem harmonicEvenV5 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV5_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicEven,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_2,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V5 is appended fifth under the order node.
                    harmonicEven.Children.Add(harmonicEvenV5);

                    // Channel 6 for this order uses Phase.General_3.
                    TreeItem harmonicEvenV6 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV6_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicEven,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_3,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V6 is appended sixth under the order node.
                    harmonicEven.Children.Add(harmonicEvenV6);

                    // Channel 7 for this order uses Phase.General_4 and is the last leaf made per
                    // iteration.
                    TreeItem harmonicEvenV7 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV7_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicEven,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_4,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // After this Add the order node holds seven leaves, all with the same slot and
                    // differing only in phase and text.
                    harmonicEven.Children.Add(harmonicEvenV7);

                    // Order nodes are appended in ascending order, so EvenTHD's children run from
                    // order 2 at index 0 to order 50 at index 24.
                    groupEvenThd.Children.Add(harmonicEven);
                }

                // EvenTHD, now holding 25 order nodes and 175 leaves, becomes the root's eighth
                // child.
                voltage.Children.Add(groupEvenThd);

                // OddTHD mirrors EvenTHD for odd orders. Its nodes and leaves are built by the
                // loop below and use the same channel layout of seven leaves per order.
                TreeItem groupOddThd = new TreeItem()
                {
                    Text = Strings.OddTHD,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // The order runs 1, 3, ..., 49, since 51 fails the bound, giving 25 iterations.
                // With slot = order - 1, the odd orders take the even slots 0, 2, ..., 48. For
                // example, order 1 maps to slot 0 and order 49 to slot 48. Together with the even
                // loop, each slot from 0 to 49 is used by exactly one harmonic order.
                for (int order = 1; order < 51; order += 2)
                {
                    // The odd order node gets its label from Strings.HarmonicOrder formatted with
                    // the odd order and holds seven channel leaves. It has no MeasurementInfo.
                    TreeItem harmonicOdd = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicOrder, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = groupOddThd
                    };

                    // Odd-order leaves use the same descriptor shape as even-order leaves:
                    // Percentage, Harmonic, Average. The slot numbers never overlap, so a lookup
                    // keyed on the full descriptor cannot confuse an even and an odd order. Order
                    // 1 gets DataTargetTable 0, the same slot as the non-harmonic leaves. Only
                    // QuantityCharacteristic.HRMS tells it apart from those.
                    TreeItem harmonicOddV1 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV1_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicOdd,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.AN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V1 becomes the first leaf of this odd order node.
                    harmonicOdd.Children.Add(harmonicOddV1);

                    // Channel 2 for this odd order uses Phase.BN. For order 3 the slot is 2.
                    TreeItem harmonicOddV2 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV2_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicOdd,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.BN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V2 is appended second under the odd order node.
                    harmonicOdd.Children.Add(harmonicOddV2);

                    // Channel 3 for this odd order uses Phase.CN.
                    TreeItem harmonicOddV3 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV3_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicOdd,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.CN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V3 is appended third under the odd order node.
                    harmonicOdd.Children.Add(harmonicOddV3);

                    // Channel 4 for this odd order uses Phase.General_1.
                    TreeItem harmonicOddV4 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV4_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicOdd,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_1,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V4 is appended fourth under the odd order node.
                    harmonicOdd.Children.Add(harmonicOddV4);

                    // Channel 5 for this odd order uses Phase.General_2.
                    TreeItem harmonicOddV5 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV5_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicOdd,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_2,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V5 is appended fifth under the odd order node.
                    harmonicOdd.Children.Add(harmonicOddV5);

                    // Channel 6 for this odd order uses Phase.General_3.
                    TreeItem harmonicOddV6 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV6_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicOdd,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_3,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V6 is appended sixth under the odd order node.
                    harmonicOdd.Children.Add(harmonicOddV6);

                    // Channel 7 for this odd order uses Phase.General_4, the last leaf of the
                    // iteration.
                    TreeItem harmonicOddV7 = new TreeItem()
                    {
                        Text = string.Format(Strings.HarmonicV7_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = harmonicOdd,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_4,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.HRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // The odd order node is now complete with seven leaves.
                    harmonicOdd.Children.Add(harmonicOddV7);

                    // Odd order nodes are appended in ascending order, from order 1 at index 0 to
                    // order 49 at index 24.
                    groupOddThd.Children.Add(harmonicOdd);
                }

                // OddTHD, with 25 order nodes and 175 leaves, becomes the root's ninth child.
                voltage.Children.Add(groupOddThd);

                // This group's children are interharmonic order nodes, whose leaves carry
                // QuantityCharacteristic.InterharmonicRMS.
                TreeItem groupHarmonics = new TreeItem()
                {
                    Text = Strings.Harmonics,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Interharmonic orders run 1 to 49 in steps of one, because the bound "< 50"
                // leaves out 50. That gives 49 order nodes with DataTargetTable 0 to 48 (order n
                // to slot n - 1). Unlike the even and odd groups, each order here has only four
                // leaves, channels 1 to 4 (Phase.AN to Phase.General_1). A 50th interharmonic would need
                // the bound raised to 51.
                for (int order = 1; order < 50; order++)
                {
                    // Each interharmonic order node takes its label from
                    // Strings.InterharmonicOrder formatted with the loop counter. It carries no
                    // MeasurementInfo and receives four leaves.
                    TreeItem interharmonic = new TreeItem()
                    {
                        Text = string.Format(Strings.InterharmonicOrder, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = groupHarmonics
                    };

                    // Interharmonic leaves use QuantityCharacteristic.InterharmonicRMS with
                    // Percentage and Average. Their slot numbers overlap those of the harmonic
                    // leaves (interharmonic order 1 and harmonic order 1 both use slot 0). The
                    // characteristic is the only field that separates the two series, so it must
                    // stay distinct.
                    TreeItem interharmonicV1 = new TreeItem()
                    {
                        Text = string.Format(Strings.InterharmonicV1_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = interharmonic,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.AN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.InterharmonicRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V1 becomes the first leaf of this interharmonic order.
                    interharmonic.Children.Add(interharmonicV1);

                    // Channel 2 for this interharmonic order uses Phase.BN with slot order - 1.
                    // For order 7 the slot is 6.
                    TreeItem interharmonicV2 = new TreeItem()
                    {
                        Text = string.Format(Strings.InterharmonicV2_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = interharmonic,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.BN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.InterharmonicRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V2 is appended second under the interharmonic order node.
                    interharmonic.Children.Add(interharmonicV2);

                    // Channel 3 for this interharmonic order uses Phase.CN.
                    TreeItem interharmonicV3 = new TreeItem()
                    {
                        Text = string.Format(Strings.InterharmonicV3_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = interharmonic,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.CN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.InterharmonicRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // V3 is appended third under the interharmonic order node.
                    interharmonic.Children.Add(interharmonicV3);

                    // Channel 4 uses Phase.General_1 and is the last leaf made per interharmonic
                    // order. Channels 5 to 7 are not built in this loop.
                    TreeItem interharmonicV4 = new TreeItem()
                    {
                        Text = string.Format(Strings.InterharmonicV4_N, order),
                        CanEdit = false,
                        IsSelected = false,
                        IsCheckable = true,
                        Parent = interharmonic,
                        MeasurementInfo = new MeasurementInfo()
                        {
                            SourceId = sourceId,
                            DataTargetTable = order - 1,
                            Phase = Phase.General_1,
                            QuantityType = QuantityType.ValueLog,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityCharacteristic = QuantityCharacteristic.InterharmonicRMS,
                            ValueType = SeriesValueType.Average
                        }
                    };

                    // The interharmonic order node is now complete with four leaves.
                    interharmonic.Children.Add(interharmonicV4);

                    // Interharmonic order nodes are appended in ascending order, from order 1 at
                    // index 0 to order 49 at index 48.
                    groupHarmonics.Children.Add(interharmonic);
                }

                // The Harmonics group, holding 49 interharmonic order nodes and 196 leaves,
                // becomes the root's tenth child.
                voltage.Children.Add(groupHarmonics);

                // Short-term flicker leaves use QuantityUnit.None, because flicker severity is a
                // unitless index. Their characteristic is ShortTerm and their series is Average.
                // Like Unbalance, this group holds channels 1, 2, 3, 5, 6 and 7, with no Phase.General_1
                // leaf.
                TreeItem groupFlickerShort = new TreeItem()
                {
                    Text = Strings.Short,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Channel 1 of Short pairs Phase.AN with FlickerPST, None and Average, in slot 0.
                TreeItem groupFlickerShortV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerShort,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPST,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V1 becomes the first Short child.
                groupFlickerShort.Children.Add(groupFlickerShortV1);

                // Channel 2 of Short pairs Phase.BN with FlickerPST.
                TreeItem groupFlickerShortV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerShort,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPST,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V2 is appended second under Short.
                groupFlickerShort.Children.Add(groupFlickerShortV2);

                // Channel 3 of Short pairs Phase.CN with FlickerPST.
                TreeItem groupFlickerShortV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerShort,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPST,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V3 is appended third under Short.
                groupFlickerShort.Children.Add(groupFlickerShortV3);

                // Channel 5 follows channel 3 directly in this group, pairing V5_N with Phase.General_2.
                TreeItem groupFlickerShortV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerShort,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPST,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V5 is appended fourth under Short, so child index and channel number diverge
                // from here on.
                groupFlickerShort.Children.Add(groupFlickerShortV5);

                // Channel 6 of Short pairs Phase.General_3 with FlickerPST.
                TreeItem groupFlickerShortV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerShort,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPST,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V6 is appended fifth under Short.
                groupFlickerShort.Children.Add(groupFlickerShortV6);

                // Channel 7 of Short pairs Phase.General_4 and closes the group.
                TreeItem groupFlickerShortV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerShort,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPST,
                        ValueType = SeriesValueType.Average
                    }
                };

                // Short now holds six leaves, for channels 1, 2, 3, 5, 6 and 7.
                groupFlickerShort.Children.Add(groupFlickerShortV7);

                // Short becomes the root's eleventh child.
                voltage.Children.Add(groupFlickerShort);

                // Long-term flicker mirrors the short-term group channel for channel. The only
                // difference is QuantityCharacteristic.FlickerPLT, so the two groups separate only
                // on that field.
                TreeItem groupFlickerLong = new TreeItem()
                {
                    Text = Strings.Long,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // Channel 1 of Long pairs Phase.AN with FlickerPLT, QuantityUnit.None and Average.
                TreeItem groupFlickerLongV1 = new TreeItem()
                {
                    Text = Strings.V1_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerLong,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.AN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPLT,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V1 becomes the first Long child.
                groupFlickerLong.Children.Add(groupFlickerLongV1);

                // Channel 2 of Long pairs Phase.BN with FlickerPLT.
                TreeItem groupFlickerLongV2 = new TreeItem()
                {
                    Text = Strings.V2_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerLong,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.BN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPLT,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V2 is appended second under Long.
                groupFlickerLong.Children.Add(groupFlickerLongV2);

                // Channel 3 of Long pairs Phase.CN with FlickerPLT.
                TreeItem groupFlickerLongV3 = new TreeItem()
                {
                    Text = Strings.V3_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerLong,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.CN,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPLT,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V3 is appended third under Long.
                groupFlickerLong.Children.Add(groupFlickerLongV3);

                // As in the short-term group, channel 4 is absent and V5_N with Phase.General_2 comes
                // straight after V3_N.
                TreeItem groupFlickerLongV5 = new TreeItem()
                {
                    Text = Strings.V5_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerLong,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_2,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPLT,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V5 is appended fourth under Long, in the same position as in Short.
                groupFlickerLong.Children.Add(groupFlickerLongV5);

                // Channel 6 of Long pairs Phase.General_3 with FlickerPLT.
                TreeItem groupFlickerLongV6 = new TreeItem()
                {
                    Text = Strings.V6_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerLong,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_3,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPLT,
                        ValueType = SeriesValueType.Average
                    }
                };

                // V6 is appended fifth under Long.
                groupFlickerLong.Children.Add(groupFlickerLongV6);

                // Channel 7 of Long pairs Phase.General_4 and closes the group.
                TreeItem groupFlickerLongV7 = new TreeItem()
                {
                    Text = Strings.V7_N,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = groupFlickerLong,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.General_4,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.None,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.FlickerPLT,
                        ValueType = SeriesValueType.Average
                    }
                };

                // Long now holds six leaves, laid out like Short.
                groupFlickerLong.Children.Add(groupFlickerLongV7);

                // Long becomes the root's twelfth child.
                voltage.Children.Add(groupFlickerLong);

                // Each sequence component is a single leaf hung directly under the root, with no
                // group node between them. Its PhaseId is Phase.None because a sequence component
                // describes the set of phases together, not one channel. Here a node that is
                // checkable also carries MeasurementInfo itself.
                TreeItem voltageDirectSequence = new TreeItem()
                {
                    Text = Strings.DirectSequence,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SPos,
                        ValueType = SeriesValueType.Average
                    }
                };

                // DirectSequence is added as a leaf directly under the root, the thirteenth child.
                // A check on it selects this one series, not a group.
                voltage.Children.Add(voltageDirectSequence);

                // This descriptor matches the direct-sequence one apart from
                // QuantityCharacteristic.SNeg. That field alone separates the two
                // series.
                TreeItem voltageReverseSequence = new TreeItem()
                {
                    Text = Strings.ReverseSequence,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SNeg,
                        ValueType = SeriesValueType.Average
                    }
                };

                // ReverseSequence becomes the root's fourteenth child, right after DirectSequence.
                voltage.Children.Add(voltageReverseSequence);

                // The zero-sequence leaf follows the same pattern: Volt, Average, Phase.None. Only
                // QuantityCharacteristic.SZero distinguishes it from the other two sequence
                // leaves.
                TreeItem voltageZeroSequence = new TreeItem()
                {
                    Text = Strings.ZeroSequence,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SZero,
                        ValueType = SeriesValueType.Average
                    }
                };

                // ZeroSequence becomes the root's fifteenth child, the last of the three sequence
                // leaves that sit directly under the root.
                voltage.Children.Add(voltageZeroSequence);

                // This group holds three statistic leaves, Minimum, Maximum and Average, not
                // per-channel leaves. Its descriptors use Phase.None, Percentage and
                // QuantityMeasured.Voltage, where every other group in this method uses Direct.
                TreeItem voltageUnbalanceZero = new TreeItem()
                {
                    Text = Strings.Zero,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // The Minimum leaf here uses QuantityCharacteristic.SPos, not SZero, with Percent
                // and Phase.None. Its text is Strings.Minimum, not a channel label.
                TreeItem voltageUnbalanceZeroMinimum = new TreeItem()
                {
                    Text = Strings.Minimum,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalanceZero,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SPos,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // Minimum becomes the first child of the Zero group.
                voltageUnbalanceZero.Children.Add(voltageUnbalanceZeroMinimum);

                // The Maximum leaf differs from the Minimum leaf above only in
                // SeriesValueType.Maximum. It keeps SPos, Percent and Phase.None.
                TreeItem voltageUnbalanceZeroMaximum = new TreeItem()
                {
                    Text = Strings.Maximum,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalanceZero,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SPos,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // Maximum is appended second under Zero.
                voltageUnbalanceZero.Children.Add(voltageUnbalanceZeroMaximum);

                // The Average leaf completes the statistic set. Its descriptor matches the
                // DirectSequence leaf except for QuantityUnit.Percent, where DirectSequence uses
                // Volts.
                TreeItem voltageUnbalanceZeroAverage = new TreeItem()
                {
                    Text = Strings.Average,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalanceZero,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SPos,
                        ValueType = SeriesValueType.Average
                    }
                };

                // Average is appended third, giving Zero three leaves in the order Minimum,
                // Maximum, Average.
                voltageUnbalanceZero.Children.Add(voltageUnbalanceZeroAverage);

                // Zero becomes the root's sixteenth child.
                voltage.Children.Add(voltageUnbalanceZero);

                // Negative repeats the shape of the group above: three Derived, Percentage,
                // Phase.None leaves for Minimum, Maximum and Average. Only
                // QuantityCharacteristic.SNeg separates each leaf from its counterpart there.
                TreeItem voltageUnbalanceNegative = new TreeItem()
                {
                    Text = Strings.Negative,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltage
                };

                // The Minimum leaf of Negative uses SNeg, Percent and Phase.None with
                // SeriesValueType.Minimum.
                TreeItem voltageUnbalanceNegativeMinimum = new TreeItem()
                {
                    Text = Strings.Minimum,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalanceNegative,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SNeg,
                        ValueType = SeriesValueType.Minimum
                    }
                };

                // Minimum becomes the first child of Negative.
                voltageUnbalanceNegative.Children.Add(voltageUnbalanceNegativeMinimum);

                // The Maximum leaf of Negative uses SNeg with SeriesValueType.Maximum and
                // otherwise matches the Minimum leaf.
                TreeItem voltageUnbalanceNegativeMaximum = new TreeItem()
                {
                    Text = Strings.Maximum,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalanceNegative,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SNeg,
                        ValueType = SeriesValueType.Maximum
                    }
                };

                // Maximum is appended second under Negative.
                voltageUnbalanceNegative.Children.Add(voltageUnbalanceNegativeMaximum);

                // The Average leaf of Negative matches the ReverseSequence leaf except for
                // QuantityUnit.Percent, where ReverseSequence uses Volts.
                TreeItem voltageUnbalanceNegativeAverage = new TreeItem()
                {
                    Text = Strings.Average,
                    CanEdit = false,
                    IsSelected = false,
                    IsCheckable = true,
                    Parent = voltageUnbalanceNegative,
                    MeasurementInfo = new MeasurementInfo()
                    {
                        SourceId = sourceId,
                        DataTargetTable = 0,
                        Phase = Phase.None,
                        QuantityType = QuantityType.ValueLog,
                        QuantityUnit = QuantityUnit.Percent,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityCharacteristic = QuantityCharacteristic.SNeg,
                        ValueType = SeriesValueType.Average
                    }
                };

                // Average is appended third, so Negative holds Minimum, Maximum and Average in
                // that order.
                voltageUnbalanceNegative.Children.Add(voltageUnbalanceNegativeAverage);

                // Negative becomes the root's seventeenth and last child.
                voltage.Children.Add(voltageUnbalanceNegative);

                // The returned root holds seventeen children and 612 measurement leaves in total.
                // The fixed groups contribute 45 leaves, the even and odd harmonic loops 175 each,
                // the interharmonic loop 196, flicker 12, the sequence leaves 3 and the two
                // statistic groups 6.
                return voltage;
            }
            catch (Exception ex)
            {
                // The caught exception is passed to Logger.ExceptionTrap together with this view
                // model instance. It is not rethrown, so callers never see the exception itself.
                Logger.ExceptionTrap(ex, this);
                // On failure the caller receives null, not a tree. Any code that adds the result
                // to a collection or reads its Children must check for null first.
                return null;
            }
        }
    }
}
