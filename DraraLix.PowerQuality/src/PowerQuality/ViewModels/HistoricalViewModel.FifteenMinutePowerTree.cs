/*
 * Builds, for one measurement source, a fresh tree of TreeItem nodes that groups fifteen-minute
 * power-log series under a single total consumption root. Each category group holds per-phase
 * children. Most of these children carry a MeasurementInfo whose Phase, Unit, Characteristic and
 * ValueType pick one series. SourceId, GoUpHierarchyLevel, QuantityType, QuantityMeasured and
 * GetRelatedCharts are the same on every leaf. Nodes are linked both ways, by setting Parent on
 * the child and adding the child to the parent's Children. Any exception during the build is
 * logged and turns the result into null, so callers must handle a missing tree.
 */
using System;
using System.Linq;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.Helpers;
using Infragistics.Controls.Charts;
using DraraLix.PowerQuality.Interfaces;
using Infragistics.Controls.Menus;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Events;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common;
using Infragistics.Controls.Grids;
using Quartz;
using DraraLix.PowerQuality.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace DraraLix.PowerQuality.ViewModels
{

    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
       
        #region Private Methods

       
        /// <summary>
        /// Returns the root of a new tree of 72 nodes: the root, 14 category groups, 41 leaves with
        /// a MeasurementInfo and 16 children without one. groupImage is set only on the root, and
        /// sourceId is copied unchecked into every MeasurementInfo. Calling again with another id
        /// therefore yields a separate tree rather than updating an earlier one. Groups and leaves
        /// are added in the order written here, so reordering the blocks reorders the Children
        /// lists.
        /// </summary>
        private TreeItem BuildFifteenMinutePowerTreeItems(BitmapImage groupImage, int sourceId)
        {
            // All construction sits in one try block, so a throw from any string lookup or
            // property setter abandons the partly built tree instead of returning it half filled.
            try
            {
                // The root is the only node built with IsHidden false and the only one given an
                // image. Every group and leaf below it starts hidden, unexpanded and unchecked, so
                // any change to the visibility or check state below the root has to happen after
                // this method returns.
                var totalConsumptionGroup = new TreeItem { Image = groupImage, Header = Strings.TotalConsumption, IsExpanded = false, IsChecked = false, IsHidden = false };

                // First category group. Groups carry no MeasurementInfo of their own; they hold
                // leaves and point back to the root through Parent. That Parent must match the
                // collection the group is added to at the end of its block.
                var activePowerGroup = new TreeItem { Header = Strings.ActivePower, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                // Phase A leaf, labelled with the Strings.Ach1 header like every phase A node in
                // this tree. Each leaf sets Parent in its initializer and is then added to the
                // group's Children. Setting only one side would leave a tree that reads
                // differently when walked up than when walked down.
                var activePowerA = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = activePowerGroup };
                // Active energy leaves pair QuantityUnit.WattHours with DeliveredReceived and the
                // Fundamental series. The reactive and apparent groups below keep MeasuredQuantity
                // Active and tell themselves apart only through Unit and Characteristic, so those
                // two fields are what separate the three energy groups.
                activePowerA.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                // Adding A before B, C and positive fixes the child order of this group as A, B,
                // C, positive. The reactive and apparent groups repeat that exact order.
                activePowerGroup.Children.Add(activePowerA);
                // The ActivePowerPhaseB header is the phase B label in every group of this tree,
                // and ActivePowerPhaseC is the phase C label. The strings are shared, but each
                // group gets its own TreeItem instances.
                var activePowerB = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = activePowerGroup };
                // Identical to phase A's MeasurementInfo except for Phase.BN in place of Phase.AN.
                // Within any one group, Phase is the only field that changes from leaf to leaf.
                activePowerB.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                activePowerGroup.Children.Add(activePowerB);
                // Phase C leaf. In every measured group of this tree, the A, B and C entries map
                // to Phase.AN, Phase.BN and Phase.CN.
                var activePowerC = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = activePowerGroup };
                activePowerC.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                activePowerGroup.Children.Add(activePowerC);
                // The fourth active leaf uses Phase.Plus under the PositivePhase header. The three
                // energy groups have no Average entry with Phase.LN_AVE, unlike cos phi, power
                // factor and the last three measured groups.
                var activePowerPositive = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = activePowerGroup };
                activePowerPositive.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                activePowerGroup.Children.Add(activePowerPositive);
                // The active group is attached only after its four leaves, so it enters the root
                // complete; each later block follows the same build-then-attach order.
                totalConsumptionGroup.Children.Add(activePowerGroup);

                // The reactive group has the same four-leaf layout as the active group and differs
                // only in unit and characteristic.
                var reactivePowerGroup = new TreeItem { Header = Strings.ReactivePower, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var reactivePowerA = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = reactivePowerGroup };
                // For example, this leaf selects Phase.AN with QuantityUnit.VarHours and
                // ReactivePowerIntegrated. The matching active leaf selects Phase.AN with
                // WattHours and RealPowerIntegrated, and ValueType stays Value for both.
                reactivePowerA.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VarHours, QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                reactivePowerGroup.Children.Add(reactivePowerA);
                var reactivePowerB = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = reactivePowerGroup };
                reactivePowerB.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VarHours, QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                reactivePowerGroup.Children.Add(reactivePowerB);
                var reactivePowerC = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = reactivePowerGroup };
                reactivePowerC.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VarHours, QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                reactivePowerGroup.Children.Add(reactivePowerC);
                // Reactive positive leaf: Phase.Plus with VarHours, completing the same A, B, C,
                // positive order as the active group.
                var reactivePowerPositive = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = reactivePowerGroup };
                reactivePowerPositive.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VarHours, QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                reactivePowerGroup.Children.Add(reactivePowerPositive);
                // After this add, the root holds two groups, active then reactive. Positions in
                // the root's Children follow the block order of this method.
                totalConsumptionGroup.Children.Add(reactivePowerGroup);

                // The apparent group is the third and last energy group, again with leaves for AN,
                // BN, CN and Plus.
                var apparentPowerGroup = new TreeItem { Header = Strings.ApparentPower, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var apparentPowerA = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = apparentPowerGroup };
                // Apparent leaves use QuantityUnit.VAHours with ApparentPowerIntegrated. This
                // combination of unit and characteristic, not the phase or header, sets them apart
                // from the active and reactive leaves of the same phase.
                apparentPowerA.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VAHours, QuantityCharacteristic = QuantityCharacteristic.ApparentPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                apparentPowerGroup.Children.Add(apparentPowerA);
                var apparentPowerB = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = apparentPowerGroup };
                apparentPowerB.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VAHours, QuantityCharacteristic = QuantityCharacteristic.ApparentPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                apparentPowerGroup.Children.Add(apparentPowerB);
                var apparentPowerC = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = apparentPowerGroup };
                apparentPowerC.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VAHours, QuantityCharacteristic = QuantityCharacteristic.ApparentPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                apparentPowerGroup.Children.Add(apparentPowerC);
                // The apparent positive leaf closes the last energy group. In all three energy
                // groups, every leaf keeps SeriesValueType.Value.
                var apparentPowerPositive = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = apparentPowerGroup };
                apparentPowerPositive.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.VAHours, QuantityCharacteristic = QuantityCharacteristic.ApparentPowerIntegrated, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                apparentPowerGroup.Children.Add(apparentPowerPositive);
                // The root now has three groups. The next block changes both the unit family and
                // the ValueType.
                totalConsumptionGroup.Children.Add(apparentPowerGroup);

                // Current leaves switch the series type to RMS with Unit A and Characteristic
                // Current. This group swaps the Positive entry for a Neutral one, which uses
                // Phase.NG under the ActivePowerPhaseNeutral header.
                var currentGroups = new TreeItem { Header = Strings.Currents, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                // Names ending in Group in this block refer to leaves: each gets a MeasurementInfo
                // and is given no children.
                var CurrentPhaseAGroup = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = currentGroups };
                // Phase A current uses QuantityUnit.Amps with QuantityCharacteristic.RMS and
                // SeriesValueType.RMS. QuantityMeasured stays Power here, as on every leaf, so the
                // unit and characteristic are what select current rather than energy.
                CurrentPhaseAGroup.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.Amps, QuantityCharacteristic = QuantityCharacteristic.RMS, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                currentGroups.Children.Add(CurrentPhaseAGroup);
                // Phase B current. Like its siblings, its Parent is currentGroups and it gets no
                // children of its own.
                var CurrentPhaseBGroup = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = currentGroups };
                CurrentPhaseBGroup.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.Amps, QuantityCharacteristic = QuantityCharacteristic.RMS, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                currentGroups.Children.Add(CurrentPhaseBGroup);
                var CurrentPhaseCGroup = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = currentGroups };
                CurrentPhaseCGroup.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.Amps, QuantityCharacteristic = QuantityCharacteristic.RMS, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                currentGroups.Children.Add(CurrentPhaseCGroup);
                // This is the only leaf in the tree with Phase.NG. The neutral entries in the
                // voltages, THD, phasors and frequency groups carry no MeasurementInfo.
                var CurrentNeutralGroup = new TreeItem { Header = Strings.ActivePowerPhaseNeutral, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = currentGroups };
                CurrentNeutralGroup.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.NG, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.Amps, QuantityCharacteristic = QuantityCharacteristic.RMS, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                currentGroups.Children.Add(CurrentNeutralGroup);
                // Currents is the only group with leaves that has no Phase.Plus entry, so code
                // that expects a positive child in every measured group would not find one here.
                totalConsumptionGroup.Children.Add(currentGroups);

                // The cos phi group holds five leaves (A, B, C, average and positive), all with
                // QuantityUnit.None because the displacement factor is a dimensionless ratio.
                var totalCosPhi = new TreeItem { Header = Strings.CosPhi, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var cosPhiA = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalCosPhi };
                // For example, phase A cos phi is Phase.AN, QuantityUnit.None, DisplacementFactor
                // and SeriesValueType.Value.
                cosPhiA.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.DisplacementFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                totalCosPhi.Children.Add(cosPhiA);
                var cosPhiB = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalCosPhi };
                cosPhiB.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.DisplacementFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                totalCosPhi.Children.Add(cosPhiB);
                var cosPhiC = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalCosPhi };
                cosPhiC.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.DisplacementFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                totalCosPhi.Children.Add(cosPhiC);
                // The Average leaf uses Phase.LN_AVE. An Average entry appears in cos phi, power
                // factor, control for download, virtual meters and total loss, always fourth and
                // before the positive entry.
                var cosPhiAverage = new TreeItem { Header = Strings.Average, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalCosPhi };
                cosPhiAverage.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.LN_AVE, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.DisplacementFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                totalCosPhi.Children.Add(cosPhiAverage);
                // The positive leaf with Phase.Plus closes the group as its fifth child.
                var cosPhiPositive = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalCosPhi };
                cosPhiPositive.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.DisplacementFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                totalCosPhi.Children.Add(cosPhiPositive);
                totalConsumptionGroup.Children.Add(totalCosPhi);

                // The power factor group mirrors cos phi leaf for leaf: the same headers, the same
                // phases in the same order, and the same unit and value type.
                var powerFactorGroup = new TreeItem { Header = Strings.PowerFactor, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var powerFactorA = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = powerFactorGroup };
                // Differs from the matching cos phi leaf only in TruePowerFactor instead of
                // DisplacementFactor, so that single field is all that tells the two groups'
                // series apart.
                powerFactorA.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.TruePowerFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                powerFactorGroup.Children.Add(powerFactorA);
                var powerFactorB = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = powerFactorGroup };
                powerFactorB.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.TruePowerFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                powerFactorGroup.Children.Add(powerFactorB);
                var powerFactorC = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = powerFactorGroup };
                powerFactorC.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.TruePowerFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                powerFactorGroup.Children.Add(powerFactorC);
                var powerFactorAverage = new TreeItem { Header = Strings.Average, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = powerFactorGroup };
                powerFactorAverage.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.LN_AVE, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.TruePowerFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                powerFactorGroup.Children.Add(powerFactorAverage);
                var powerFactorPositive = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = powerFactorGroup };
                powerFactorPositive.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.None, QuantityCharacteristic = QuantityCharacteristic.TruePowerFactor, ValueType = SeriesValueType.Value, GetRelatedCharts = true };
                powerFactorGroup.Children.Add(powerFactorPositive);
                // After this add, the root holds six groups whose leaves select series, followed
                // by four groups whose children select none.
                totalConsumptionGroup.Children.Add(powerFactorGroup);

                // The voltages group and its four children carry no MeasurementInfo, so nothing
                // here selects a series. The children are labelled A, B, C and neutral, like the
                // current leaves.
                var voltagesGroup = new TreeItem { Header = Strings.Voltages, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                // Only header, flags and Parent are set. MeasurementInfo is never assigned on this
                // node or its siblings, so it keeps whatever default TreeItem gives it.
                var PhaseAGroup = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = voltagesGroup };
                voltagesGroup.Children.Add(PhaseAGroup);
                var PhaseBGroup = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = voltagesGroup };
                voltagesGroup.Children.Add(PhaseBGroup);
                var PhaseCGroup = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = voltagesGroup };
                voltagesGroup.Children.Add(PhaseCGroup);
                var NeutralGroup = new TreeItem { Header = Strings.ActivePowerPhaseNeutral, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = voltagesGroup };
                // The neutral child is added last, matching the A, B, C, neutral order of the
                // current group.
                voltagesGroup.Children.Add(NeutralGroup);
                totalConsumptionGroup.Children.Add(voltagesGroup);

                // The THD group has the same four unmeasured children as voltages. The B and C
                // variables are named THDCurrent..., but with no MeasurementInfo set, nothing in
                // them selects current or voltage.
                var THDGroups = new TreeItem { Header = Strings.Thd, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var THDPhaseAGroup = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = THDGroups };
                THDGroups.Children.Add(THDPhaseAGroup);
                var THDCurrentPhaseBGroup = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = THDGroups };
                THDGroups.Children.Add(THDCurrentPhaseBGroup);
                var THDCurrentPhaseCGroup = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = THDGroups };
                THDGroups.Children.Add(THDCurrentPhaseCGroup);
                var THDNeutralGroup = new TreeItem { Header = Strings.ActivePowerPhaseNeutral, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = THDGroups };
                THDGroups.Children.Add(THDNeutralGroup);
                totalConsumptionGroup.Children.Add(THDGroups);

                // The phasors group has four children, and no MeasurementInfo is set anywhere in
                // this block.
                var PhasorsGroup = new TreeItem { Header = Strings.Phasors, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var PhasorsPhaseAGroup = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = PhasorsGroup };
                PhasorsGroup.Children.Add(PhasorsPhaseAGroup);
                var PhasorsPhaseBGroup = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = PhasorsGroup };
                PhasorsGroup.Children.Add(PhasorsPhaseBGroup);
                var PhasorsPhaseCGroup = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = PhasorsGroup };
                PhasorsGroup.Children.Add(PhasorsPhaseCGroup);
                var PhasorsNeutralGroup = new TreeItem { Header = Strings.ActivePowerPhaseNeutral, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = PhasorsGroup };
                PhasorsGroup.Children.Add(PhasorsNeutralGroup);
                totalConsumptionGroup.Children.Add(PhasorsGroup);

                // The frequency group follows the same pattern. It is the last of the four groups
                // whose children have no measurement selection.
                var frequencyGroup = new TreeItem { Header = Strings.Frequency, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var frequencyPhaseAGroup = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = frequencyGroup };
                frequencyGroup.Children.Add(frequencyPhaseAGroup);
                var frequencyPhaseBGroup = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = frequencyGroup };
                frequencyGroup.Children.Add(frequencyPhaseBGroup);
                var frequencyPhaseCGroup = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = frequencyGroup };
                frequencyGroup.Children.Add(frequencyPhaseCGroup);
                var frequencyNeutralPhaseGroup = new TreeItem { Header = Strings.ActivePowerPhaseNeutral, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = frequencyGroup };
                frequencyGroup.Children.Add(frequencyNeutralPhaseGroup);
                totalConsumptionGroup.Children.Add(frequencyGroup);

                // The control for download group has five WattHours leaves, like the active energy
                // leaves, but with Characteristic.Status and ValueType RMS.
                var controlForDownloadGroup = new TreeItem { Header = Strings.ControlForDownload, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var phaseApulses = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = controlForDownloadGroup };
                // For example, phase A here is Phase.AN, WattHours, Status and RMS, while phase A
                // active energy is Phase.AN, WattHours, RealPowerIntegrated and Value. Both the
                // characteristic and the value type differ.
                phaseApulses.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.Status, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                controlForDownloadGroup.Children.Add(phaseApulses);
                var phaseBpulses = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = controlForDownloadGroup };
                phaseBpulses.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.Status, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                controlForDownloadGroup.Children.Add(phaseBpulses);
                var phaseCpulses = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = controlForDownloadGroup };
                phaseCpulses.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.Status, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                controlForDownloadGroup.Children.Add(phaseCpulses);
                // The average control leaf uses Phase.LN_AVE. As elsewhere, only Phase changes
                // between the leaves of this group.
                var averagePulses = new TreeItem { Header = Strings.Average, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = controlForDownloadGroup };
                averagePulses.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.LN_AVE, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.Status, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                controlForDownloadGroup.Children.Add(averagePulses);
                var pospulses = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = controlForDownloadGroup };
                pospulses.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.Status, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                controlForDownloadGroup.Children.Add(pospulses);
                totalConsumptionGroup.Children.Add(controlForDownloadGroup);

                // The virtual meters group has five WattHours leaves with
                // Characteristic.ArithmeticSum and ValueType RMS.
                var VirtualGroup = new TreeItem { Header = Strings.VirtualMeters, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var virtualActiveA = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = VirtualGroup };
                // Shares unit and value type with the control for download leaves. Only the
                // characteristic, ArithmeticSum instead of Status, tells a virtual meter leaf
                // apart from the control leaf of the same phase.
                virtualActiveA.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.ArithmeticSum, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                VirtualGroup.Children.Add(virtualActiveA);
                var virtualActiveB = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = VirtualGroup };
                virtualActiveB.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.ArithmeticSum, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                VirtualGroup.Children.Add(virtualActiveB);
                var virtualActiveC = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = VirtualGroup };
                virtualActiveC.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.ArithmeticSum, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                VirtualGroup.Children.Add(virtualActiveC);
                var virtualActiveAverage = new TreeItem { Header = Strings.Average, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = VirtualGroup };
                virtualActiveAverage.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.LN_AVE, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.ArithmeticSum, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                VirtualGroup.Children.Add(virtualActiveAverage);
                var virtualActivePositive = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = VirtualGroup };
                virtualActivePositive.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.ArithmeticSum, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                VirtualGroup.Children.Add(virtualActivePositive);
                totalConsumptionGroup.Children.Add(VirtualGroup);

                // The total loss group has five WattHours leaves with RealPowerNetHarmonic and
                // ValueType RMS.
                var totalLossGroup = new TreeItem { Header = Strings.TotalLoss, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                var phaseAloss = new TreeItem { Header = Strings.Ach1, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalLossGroup };
                // With this group, four groups use WattHours: active energy, control for download,
                // virtual meters and total loss. For a given phase, their characteristics
                // (RealPowerIntegrated, Status, ArithmeticSum and RealPowerNetHarmonic) all
                // differ, so the characteristic must stay unique if another WattHours group is
                // added.
                phaseAloss.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.AN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerNetHarmonic, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                totalLossGroup.Children.Add(phaseAloss);
                var phaseBloss = new TreeItem { Header = Strings.ActivePowerPhaseB, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalLossGroup };
                phaseBloss.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.BN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerNetHarmonic, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                totalLossGroup.Children.Add(phaseBloss);
                var phaseCloss = new TreeItem { Header = Strings.ActivePowerPhaseC, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalLossGroup };
                phaseCloss.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.CN, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerNetHarmonic, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                totalLossGroup.Children.Add(phaseCloss);
                var averageLoss = new TreeItem { Header = Strings.Average, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalLossGroup };
                averageLoss.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.LN_AVE, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerNetHarmonic, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                totalLossGroup.Children.Add(averageLoss);
                var positivelossphase = new TreeItem { Header = Strings.PositivePhase, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalLossGroup };
                positivelossphase.MeasurementInfo = new MeasurementInfo { SourceId = sourceId, GoUpHierarchyLevel = 0, Phase = Phase.Plus, QuantityType = QuantityType.ValueLog, QuantityMeasured = QuantityMeasured.Power, QuantityUnit = QuantityUnit.WattHours, QuantityCharacteristic = QuantityCharacteristic.RealPowerNetHarmonic, ValueType = SeriesValueType.RMS, GetRelatedCharts = true };
                totalLossGroup.Children.Add(positivelossphase);
                totalConsumptionGroup.Children.Add(totalLossGroup);

                // The events group is added empty, with no children and no MeasurementInfo. It is
                // the last child of the root, bringing the root to 14 groups.
                var EventsGroup = new TreeItem { Header = Strings.Events, IsExpanded = false, IsChecked = false, IsHidden = true, Parent = totalConsumptionGroup };
                totalConsumptionGroup.Children.Add(EventsGroup);

                // Reached only when every block above ran without throwing. The returned root is
                // non-null and reaches the whole tree through its Children.
                return totalConsumptionGroup;
            }
            catch (Exception ex)
            {
                // Logs through Logger.ExceptionTrap with the _ag field and the HistoricalTreeError
                // string, then abandons the tree, dropping the partly built nodes.
                Logger.ExceptionTrap(_ag, Strings.HistoricalTreeError, ex);
                // Null is the failure signal because the exception is not rethrown. A caller that
                // adds the result to a collection without checking would therefore add null.
                return null;
            }
        }

        #endregion
    }
}
