/*
 * Builds a three-level tree of TreeItem nodes for one measurement source and returns its root.
 * BuildFifteenMinuteEnergyTreeItems creates a collapsed root, then twelve expanded group nodes,
 * and under each group four leaf nodes. Each leaf holds its own MeasurementInfo describing a
 * logged energy value: the source id, a phase, and the unit and characteristic its group uses. A
 * group is filled with all four leaves before it is attached to the root, and the root is returned
 * only after the twelfth group is attached. If anything throws during the build, the exception is
 * passed to Logger and the method returns null instead of a partial tree.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.Common.Interfaces;
using DraraLix.DataLayer.Helpers;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.Resources;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        /// <summary>
        /// Returns the root of a newly built tree for the given source, or null when any step
        /// throws. groupImage is applied to the root only, so the twelve groups and forty-eight
        /// leaves carry no image. sourceId is copied unchanged into every leaf's MeasurementInfo
        /// and is not checked, so a zero or negative id passes straight through. Besides its two
        /// parameters, the method reads only Strings.TreeItemText and fixed enum values. Two calls
        /// with the same arguments and the same resource text therefore yield two separate trees
        /// with the same shape and settings.
        /// </summary>
        private TreeItem BuildFifteenMinuteEnergyTreeItems(BitmapImage groupImage, int sourceId)
        {
            // Holds the root while the groups are attached to it. It is declared outside the try
            // block but used only inside it, and it is never returned directly; the result goes
            // through fifteenMinuteEnergyTreeItem.
            TreeItem statisticalTreeItem = null;
            // Stays null until the last group has been attached. The value returned is therefore
            // either the finished root or null, never a tree with only some of its groups.
            TreeItem fifteenMinuteEnergyTreeItem = null;

            // Everything from creating the root to attaching the twelfth group sits in one
            // protected block. A throw at any point skips all remaining nodes and lands in the
            // catch below, which discards whatever was built so far.
            try
            {
                // A scratch reference reused for every node. Each new TreeItem is configured
                // through it and then copied into the variable that names its role: root, group or
                // leaf. Only after that copy is tempTreeItem pointed at the next new node.
                TreeItem tempTreeItem = null;

                #region Statistical Group

                // The root is the only node built here without a Parent assignment. Every group
                // below names it as Parent, and every leaf names its group.
                tempTreeItem = new TreeItem();
                // groupImage is assigned here and to no other node. A caller passing null gets a
                // root whose Image is null; the groups and leaves are unaffected either way.
                tempTreeItem.Image = groupImage;
                // The root title comes from Strings.TreeItemText, while every group and leaf
                // title is a literal string.
                tempTreeItem.Text = Strings.TreeItemText;
                // IsHighlighted and IsSortEnabled are set to false on all sixty-one nodes built
                // here: one root, twelve groups and forty-eight leaves. No node asks for sorting,
                // so the order of the Children.Add calls is the only ordering this method
                // supplies.
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                // The root starts collapsed, unlike every group and leaf, which are built with
                // IsExpanded set to true. Once the root is opened, all twelve groups beneath it
                // are already flagged as expanded.
                tempTreeItem.IsExpanded = false;
                // From here on statisticalTreeItem is the fixed parent for all twelve groups, and
                // tempTreeItem is free to be reused for the first group.
                statisticalTreeItem = tempTreeItem;

                #endregion

                // First of twelve groups. Every group node gets the root as Parent and IsExpanded
                // set to true. No group gets an Image or a MeasurementInfo; only leaves carry
                // measurement settings.
                tempTreeItem = new TreeItem();
                // All twelve group titles are distinct. Leaf titles, by contrast, come in six sets
                // of four, and each set is used by two different groups with different measurement
                // settings.
                tempTreeItem.Text = "HistoricalAggregatedEnergyOptionsLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                // Groups are built expanded, so their four leaves are flagged visible as soon as
                // the root itself is expanded.
                tempTreeItem.IsExpanded = true;
                // The group's link to the root is made in two separate steps: Parent is set here,
                // and the root's Children.Add is called only after the group's four leaves exist.
                // The code makes both links itself, so a new group needs both of them.
                tempTreeItem.Parent = statisticalTreeItem;
                // fifteenMinuteEnergyGroup is reused for all twelve groups. Reassigning it is safe
                // only after the current group has been added to the root. Until that Add runs,
                // the root has no link to the group, and the group would remain reachable only
                // through its leaves' Parent values.
                TreeItem fifteenMinuteEnergyGroup = tempTreeItem;

                // First leaf of the first group. Every leaf follows the same four steps: create
                // the node and point its Parent at the current group, build a new MeasurementInfo,
                // assign it to the leaf, then add the leaf to the group's Children.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle1AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                // A leaf's Parent is always the group variable's value at that moment. The group
                // must therefore be assigned before its leaves are created, which the order here
                // guarantees.
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                // fifteenMinuteEnergySubGroup always holds a leaf: a node that gets a
                // MeasurementInfo and no children. It is reassigned for each of the forty-eight
                // leaves, and the method keeps no leaf in a variable after its Add call.
                TreeItem fifteenMinuteEnergySubGroup = tempTreeItem;

                // Each leaf gets a newly created MeasurementInfo. The variable is reused, but a
                // new instance is assigned to it before each set of field writes.
                var fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                // sourceId is the only caller-supplied value in any MeasurementInfo; every other
                // field is a constant. The forty-eight leaves built for one source therefore
                // differ from those built for another source only in SourceId.
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                // ChannelId is 0 on every leaf in the tree; no leaf selects another channel.
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                // Phase follows a fixed cycle inside every group: AB, BC, CA, then Total on the
                // fourth leaf. A leaf's phase can thus be read from its position; for example, the
                // third leaf added to any group is CA.
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                // QuantityType ValueLog, QuantityMeasured Energy and ValueType Value are the same
                // on all forty-eight leaves. Only Phase, QuantityUnit and QuantityCharacteristic
                // vary, and the last two change only from group to group, never within one.
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                // This group's leaves use WattHours with ApparentPowerDemand. The second, seventh
                // and eighth groups repeat that exact pairing, so the leaves of those four groups
                // carry matching MeasurementInfo field values phase by phase. For example, all
                // four AB leaves have the same settings.
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                // IsSeriesEnabled is true on all forty-eight leaves, so none of them starts out
                // disabled.
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                // The MeasurementInfo is fully written before it is attached, and the leaf is
                // attached to the group only afterwards. By the time a leaf is reachable from the
                // group, its settings are complete.
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                // The first leaf goes into the group's Children before any other. The following
                // leaves are appended in the order of their Add calls: BC second, CA third and the
                // aggregated leaf last.
                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // Second leaf. Only Text and Phase differ from the first leaf; the same source,
                // channel, unit and characteristic are written again on a new MeasurementInfo.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle1BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                // Reassigning fifteenMinuteEnergySubGroup drops the local reference to the
                // previous leaf. That leaf stays reachable through the group's Children, which
                // received it just above.
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                // Phase BC is the only setting that separates this MeasurementInfo from the first
                // leaf's.
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                // After this Add the group has received two of its four leaves.
                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // Third leaf, Phase CA. In every group the three phase-pair leaves are added
                // before the leaf whose Phase is Total.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle1CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                // CA completes the phase-pair cycle. The fourth leaf replaces the pair with Total,
                // as described on that leaf.
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The fourth leaf of every group uses Phase.Total instead of a phase pair. It
                // keeps the same unit and characteristic as the three leaves before it.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle1Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                // Total is the only Phase value besides AB, BC and CA written anywhere in this
                // tree, and each group has exactly one leaf with it.
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                // With this Add the group has received all four leaves. The group is complete
                // before it is attached to the root.
                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The finished first group becomes the root's first child. The remaining eleven
                // groups are appended in the order their blocks appear below, so moving a block
                // changes where its group sits among the root's children.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                // Second group. Its leaves use the SeriesTitle2 titles, which the fifth group uses
                // again with VarHours and RealPowerDemand.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "ReportsWithoutEnergyTemplatesUsedLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                // The previous group is already in the root's Children. Pointing
                // fifteenMinuteEnergyGroup at the new node therefore loses nothing.
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // The AB leaf of the SeriesTitle2 set. Its settings match the first group's AB
                // leaf exactly, so only its title and parent group set it apart.
                tempTreeItem.Text = "SeriesTitle2AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                // WattHours with ApparentPowerDemand again, the same as the first group. This is
                // the second of four groups built with this pairing.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                // As in the first group, the AB leaf is added first and the aggregated leaf last.
                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle2BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle2CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // Aggregated leaf of the SeriesTitle2 set: Phase Total with the group's WattHours
                // and ApparentPowerDemand settings.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle2Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The second group is attached, so the root has received two of its twelve groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                // Third group. Its leaves keep WattHours but switch the characteristic to
                // RealPowerIntegrated. The ninth group repeats this exact pairing.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "EnergyByDayLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // The SeriesTitle3 titles appear here first and reappear on the sixth group, whose
                // leaves use VarHours with ReactivePowerDemand instead.
                tempTreeItem.Text = "SeriesTitle3AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                // RealPowerIntegrated appears only in this group and the ninth, and in both it is
                // paired with WattHours.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle3BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle3CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // Aggregated leaf of the third group. Like its three siblings, it carries
                // RealPowerIntegrated rather than a demand characteristic.
                tempTreeItem.Text = "SeriesTitle3Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // Three groups are attached, in the order first, second, third.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                // Fourth group. From here the unit switches to VarHours for three groups in a row.
                // The leaf titles restart at the SeriesTitle1 set, the same titles the first group
                // uses.
                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "ReportsWithEnergyTemplatesUsedLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // A repeated title: this leaf and the first leaf of the first group both read
                // SeriesTitle1AB. Here the MeasurementInfo holds VarHours and RealPowerDemand;
                // there it holds WattHours and ApparentPowerDemand. A lookup by Text alone would
                // match both leaves, and only the parent group or the unit and characteristic tell
                // them apart.
                tempTreeItem.Text = "SeriesTitle1AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                // VarHours is written on the leaves of six groups: the fourth, fifth, sixth,
                // tenth, eleventh and twelfth. The other six groups use WattHours.
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                // RealPowerDemand is paired with VarHours on the leaves of four groups: this one,
                // the fifth, the tenth and the eleventh.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle1BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle1CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // SeriesTitle1Aggregated, the second leaf with this title in the tree. Both copies
                // have Phase Total but different unit and characteristic.
                tempTreeItem.Text = "SeriesTitle1Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The fourth group is attached, so the root has received four groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Fifth group. Its leaf settings match the fourth group's (VarHours,
                // RealPowerDemand) phase for phase. Its titles come from the SeriesTitle2 set,
                // which it shares with the second group.
                tempTreeItem.Text = "ActivePowerLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // The SeriesTitle2AB title, used a second time. The earlier leaf with this title
                // sits in the second group with WattHours and ApparentPowerDemand.
                tempTreeItem.Text = "SeriesTitle2AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                // Same unit and characteristic as every leaf of the fourth group. The two groups
                // differ only in the titles of their nodes.
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle2BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle2CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle2Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                // All four leaves of the fifth group are in place.
                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The fifth group is attached, so the root has received five groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Sixth group. This and the twelfth are the only groups whose leaves use
                // ReactivePowerDemand.
                tempTreeItem.Text = "ReactivePowerLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // The SeriesTitle3 titles again. The third group used them for WattHours and
                // RealPowerIntegrated leaves.
                tempTreeItem.Text = "SeriesTitle3AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                // ReactivePowerDemand is written only together with VarHours, here and in the
                // twelfth group.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle3BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle3CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle3Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // Six groups are attached. The remaining six repeat, one for one, the unit and
                // characteristic of the first six: the seventh matches the first, the eighth the
                // second, and so on to the twelfth, which matches the sixth.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Seventh group. Its leaves carry the same unit and characteristic as the first
                // group's (WattHours, ApparentPowerDemand). Its titles come from a new set,
                // SeriesTitle4, which the tenth group shares.
                tempTreeItem.Text = "ApparentPowerLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // The SeriesTitle4 set starts here. Because ApparentPowerDemand with WattHours is
                // written again, this AB leaf's settings equal the AB leaves of the first and
                // second groups.
                tempTreeItem.Text = "SeriesTitle4AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                // ApparentPowerDemand is used by four groups: the first, second, seventh and
                // eighth, always with WattHours.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle4BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle4CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // Aggregated leaf of the SeriesTitle4 set. The tenth group ends with a leaf of the
                // same title but with VarHours.
                tempTreeItem.Text = "SeriesTitle4Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The seventh group is attached, so the root has received seven groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Eighth group. It mirrors the second group's settings under the SeriesTitle5
                // titles, which the eleventh group reuses.
                tempTreeItem.Text = "PowerDistortionFactorLabel";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // First leaf with a SeriesTitle5 title. Its settings repeat WattHours and
                // ApparentPowerDemand for a fourth time.
                tempTreeItem.Text = "SeriesTitle5AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle5BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle5CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // Aggregated leaf of the eighth group. Phase Total with the group's shared unit
                // and characteristic.
                tempTreeItem.Text = "SeriesTitle5Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ApparentPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The eighth group is attached, so the root has received eight groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Ninth group. From here the group titles use an EnergyGroupTitle pattern numbered
                // 9 to 12, one number for each of the four remaining groups.
                tempTreeItem.Text = "EnergyGroupTitle9";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // The SeriesTitle6 titles appear here first and are repeated on the twelfth group.
                // The settings mirror the third group's.
                tempTreeItem.Text = "SeriesTitle6AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                // The second and last group to use RealPowerIntegrated, again paired with
                // WattHours.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle6BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle6CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // Aggregated leaf of the ninth group. It has the same settings as the third
                // group's aggregated leaf.
                tempTreeItem.Text = "SeriesTitle6Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.WattHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegrated;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The ninth group is attached, so the root has received nine groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Tenth group. It uses the SeriesTitle4 titles, as on the seventh group, but the
                // fourth group's VarHours and RealPowerDemand settings.
                tempTreeItem.Text = "EnergyGroupTitle10";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // A worked example of the title reuse: the leaf titled SeriesTitle4AB exists
                // twice. Under the seventh group it has WattHours and ApparentPowerDemand; here it
                // has VarHours and RealPowerDemand. Both have Phase AB, ChannelId 0 and the same
                // SourceId.
                tempTreeItem.Text = "SeriesTitle4AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                // VarHours with RealPowerDemand for the third time, after the fourth and fifth
                // groups.
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle4BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle4CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // Aggregated leaf of the tenth group, Phase Total with VarHours.
                tempTreeItem.Text = "SeriesTitle4Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The tenth group is attached, so the root has received ten groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Eleventh group. Its titles are the SeriesTitle5 set, shared with the eighth
                // group. Its settings are shared with the fourth, fifth and tenth groups.
                tempTreeItem.Text = "EnergyGroupTitle11";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // SeriesTitle5AB for the second time. The eighth group's leaf with this title
                // measures in WattHours, this one in VarHours.
                tempTreeItem.Text = "SeriesTitle5AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                // The fourth and last group with RealPowerDemand. Its AB leaf has the same
                // settings as the AB leaves of the fourth, fifth and tenth groups.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle5BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle5CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // Aggregated leaf of the eleventh group, matching the aggregated leaves of the
                // fourth, fifth and tenth groups in every MeasurementInfo field.
                tempTreeItem.Text = "SeriesTitle5Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.RealPowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The eleventh group is attached, so the root has received eleven groups.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                tempTreeItem = new TreeItem();
                // Twelfth and last group. Its leaves repeat the sixth group's VarHours and
                // ReactivePowerDemand settings under the SeriesTitle6 titles.
                tempTreeItem.Text = "EnergyGroupTitle12";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = statisticalTreeItem;
                fifteenMinuteEnergyGroup = tempTreeItem;

                tempTreeItem = new TreeItem();
                // SeriesTitle6AB for the second time. The ninth group's copy uses WattHours and
                // RealPowerIntegrated.
                tempTreeItem.Text = "SeriesTitle6AB";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.AB;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                // ReactivePowerDemand for the second and last time, again with VarHours.
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle6BC";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.BC;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                tempTreeItem.Text = "SeriesTitle6CA";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.CA;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                tempTreeItem = new TreeItem();
                // The final leaf built: Phase Total with VarHours and ReactivePowerDemand, the
                // same settings as the sixth group's aggregated leaf.
                tempTreeItem.Text = "SeriesTitle6Aggregated";
                tempTreeItem.IsHighlighted = false;
                tempTreeItem.IsSortEnabled = false;
                tempTreeItem.IsExpanded = true;
                tempTreeItem.Parent = fifteenMinuteEnergyGroup;
                fifteenMinuteEnergySubGroup = tempTreeItem;

                fifteenMinuteEnergyMeasurement = new MeasurementInfo();
                fifteenMinuteEnergyMeasurement.SourceId = sourceId;
                fifteenMinuteEnergyMeasurement.ChannelId = 0;
                fifteenMinuteEnergyMeasurement.Phase = Phase.Total;
                fifteenMinuteEnergyMeasurement.QuantityType = QuantityType.ValueLog;
                fifteenMinuteEnergyMeasurement.QuantityMeasured = QuantityMeasured.Energy;
                fifteenMinuteEnergyMeasurement.QuantityUnit = QuantityUnit.VarHours;
                fifteenMinuteEnergyMeasurement.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerDemand;
                fifteenMinuteEnergyMeasurement.ValueType = SeriesValueType.Value;
                fifteenMinuteEnergyMeasurement.IsSeriesEnabled = true;
                fifteenMinuteEnergySubGroup.MeasurementInfo = fifteenMinuteEnergyMeasurement;

                fifteenMinuteEnergyGroup.Children.Add(fifteenMinuteEnergySubGroup);

                // The last group is attached. The root now has twelve groups of four leaves each,
                // making 61 TreeItem nodes and 48 MeasurementInfo objects.
                statisticalTreeItem.Children.Add(fifteenMinuteEnergyGroup);

                // Only now, after every Add has succeeded, does the result variable receive the
                // root. This is the single place where it is given a non-null value.
                fifteenMinuteEnergyTreeItem = statisticalTreeItem;
            }
            catch (Exception exception)
            {
                // The exception is passed to Logger.ExceptionTrap together with this view model,
                // and the catch block itself does not rethrow.
                Logger.ExceptionTrap(exception, this);
                // Setting null here makes the failure result explicit. Any nodes built before the
                // throw are reachable only through local variables and are dropped when the method
                // returns.
                fifteenMinuteEnergyTreeItem = null;
            }

            // Callers must check for null before using the result, for example before attaching it
            // elsewhere or reading its Children.
            return fifteenMinuteEnergyTreeItem;
        }
    }
}
