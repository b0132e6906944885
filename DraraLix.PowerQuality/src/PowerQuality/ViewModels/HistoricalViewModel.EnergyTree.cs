/*
 * Builds, for one measurement source, a fixed three-level tree of TreeItem nodes that lists energy
 * series: one root, twelve group nodes under it, and four leaf nodes under each group. Each leaf
 * carries its own MeasurementInfo stamped with the given sourceId, channel group 0, one of the
 * phases AN, BN, CN and Total, and one of two unit and characteristic pairings: WattHours with
 * RealPowerIntegratedPositive, or VarHours with ReactivePowerIntegratedNegative. Every node is
 * created unselected and collapsed, and only the root receives the passed image. Any exception
 * raised while building is handed to Logger.ExceptionTrap and makes the method return null, so
 * callers get either the whole tree or nothing.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Media.Imaging;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.Resources;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.DataLayer.Helpers;
using DraraLix.Licensing;
using DraraLix.Common.Controls;
using Support;


namespace DraraLix.PowerQuality.ViewModels
{
  /// <summary>
  /// Power Quality Historical screen View Model
  /// </summary>
  public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
  {
    #region Private methods

    /// <summary>
    /// Builds the energy tree items.
    /// </summary>
    /// <param name="groupImage">The group image.</param>
    /// <param name="sourceId">The source id.</param>
    /// <returns>TreeItem.</returns>
    private TreeItem BuildEnergyTreeItems(BitmapImage groupImage, int sourceId)
    {
      // The result depends only on groupImage, sourceId and the captions returned by Strings and
      // ResourceStrings2.axo; the instance itself is used only when it is passed to the logger.
      // These three locals are reused for every node. Each new assignment moves the reference on,
      // while the earlier node stays reachable through its parent's Children. They are declared
      // outside the try so that energyTreeItem is still in scope for the return after the catch.
      TreeItem energyTreeItem, groupTreeItem, leafTreeItem;
      // A fresh MeasurementInfo is created for each of the 48 leaves instead of one shared
      // instance. Setting a field on one leaf's MeasurementInfo later therefore leaves every other
      // leaf's MeasurementInfo as it is.
      MeasurementInfo leafInfo;

      // Build tree
      try
      {
        // Energy
        energyTreeItem = new TreeItem();
        // Only the root is given groupImage. No Image is assigned to any group or leaf in this
        // method, so those nodes keep whatever value TreeItem starts with.
        energyTreeItem.Image = groupImage;
        // The root caption comes from Strings.EnergyTreeBaseText. Group and leaf captions all
        // come from ResourceStrings2.axo instead.
        energyTreeItem.Text = Strings.EnergyTreeBaseText;
        // The root and every node under it are built with IsSelected and IsExpanded false, so the
        // tree is returned with nothing selected and nothing expanded.
        energyTreeItem.IsSelected = false;
        energyTreeItem.IsExpanded = false;
        // The root is the only node in this method that has IsLeaf set to false.
        energyTreeItem.IsLeaf = false;

        // Group 1
        groupTreeItem = new TreeItem();
        // Group 1 holds WattHours leaves with RealPowerIntegratedPositive. Its four leaf caption
        // keys, 26293, 26302, 26311 and 26320, appear again word for word in group 4, which
        // changes only the unit and characteristic. The group caption is therefore the only
        // on-screen difference between those two sets.
        groupTreeItem.Text = ResourceStrings2.axo(26270);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        // Each group sets Parent on itself here and is later added to the root's Children, so both
        // directions of the link come from these paired statements. A new group that skips either
        // one leaves the two links out of agreement. Groups get no MeasurementInfo, only the
        // leaves do.
        groupTreeItem.Parent = energyTreeItem;

        // Every leaf goes through the same steps in the same order: caption, state flags, Parent,
        // a new MeasurementInfo, and then Children.Add on the current group. Parent must be taken
        // from groupTreeItem at this point, because that variable is overwritten at the start of
        // each group.
        leafTreeItem = new TreeItem();
        // The caption comes from ResourceStrings2.axo with a numeric key. The 48 leaves use only
        // 24 distinct leaf keys, because each set of four keys appears in two groups.
        leafTreeItem.Text = ResourceStrings2.axo(26293);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        // SourceId is the caller's sourceId on every leaf, so one call yields a tree bound to a
        // single source. To show another source, the tree has to be built again with a different
        // id.
        leafInfo.SourceId = sourceId;
        // ChannelGroupId is 0 on all 48 leaves. No leaf in this tree points at any other channel
        // group.
        leafInfo.ChannelGroupId = 0;
        // In every group the leaves are added in the order AN, BN, CN, Total. Index 0 to 3 of a
        // group's Children therefore follows that phase order.
        leafInfo.Phase = Phase.AN;
        // QuantityType.ValueLog, QuantityMeasured.Energy and SeriesValueType.Average are the same on
        // all 48 leaves. Across the tree only the phase, the unit and the characteristic change
        // from leaf to leaf.
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        // Unit and characteristic always change together in this method: WattHours is used only
        // with RealPowerIntegratedPositive, and VarHours only with
        // ReactivePowerIntegratedNegative.
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        // The MeasurementInfo is attached before the leaf joins the group, so the leaf is already
        // complete when it appears in Children.
        leafTreeItem.MeasurementInfo = leafInfo;
        // Children.Add is the only link from the group down to this leaf. Without it the leaf
        // would still point at its Parent but would not be reachable from the returned root.
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26302);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        // The second leaf of each group uses Phase.BN. Only this field and the caption key
        // separate it from the AN leaf above.
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26311);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        // The third leaf of each group uses Phase.CN.
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26320);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        // The fourth leaf of each group uses Phase.Total instead of a single phase, so each group
        // ends with one aggregate entry after its three per-phase entries.
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // A group joins the root only after all four of its leaves are in place. The root's
        // Children end up in group order 1 to 12, and the root is the Parent of each group.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 2
        groupTreeItem = new TreeItem();
        // Group 2 sets the same measurement fields as group 1, leaf by leaf: the same phases,
        // WattHours, RealPowerIntegratedPositive and channel group 0. Only the group caption key,
        // 26335, and the leaf caption keys, 26366 to 26417, differ. A search by MeasurementInfo
        // alone finds a match in both groups.
        groupTreeItem.Text = ResourceStrings2.axo(26335);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        // Leaf key 26366 is used again for the AN leaf of group 5, and keys 26383, 26400 and 26417
        // follow the same pairing for BN, CN and Total.
        leafTreeItem.Text = ResourceStrings2.axo(26366);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26383);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26400);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26417);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // Two groups are now under the root, with eight leaves in total.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 3
        groupTreeItem = new TreeItem();
        // Group 3 repeats the WattHours and RealPowerIntegratedPositive fields of groups 1 and 2
        // with group caption key 26440 and leaf keys 26471, 26488, 26505 and 26522. Group 6 later
        // reuses these four leaf keys.
        groupTreeItem.Text = ResourceStrings2.axo(26440);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26471);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26488);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26505);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26522);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // With group 3 added, the first run of three WattHours groups is complete: 12 leaves, each
        // with the positive real characteristic.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 4
        groupTreeItem = new TreeItem();
        // From group 4 on, the leaves switch to VarHours with ReactivePowerIntegratedNegative.
        // Groups 4, 5 and 6 match groups 1, 2 and 3 leaf for leaf, with the same caption keys and
        // phases. They differ in unit, characteristic and their own group caption keys 26545,
        // 26576 and 26615.
        groupTreeItem.Text = ResourceStrings2.axo(26545);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26293);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        // Example: this AN leaf and the AN leaf of group 1 both use caption key 26293, source id,
        // channel group 0 and Phase.AN. They differ only in this unit and the characteristic on
        // the next line.
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26302);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26311);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26320);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // Four groups are now under the root, the first three WattHours and this one VarHours.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 5
        groupTreeItem = new TreeItem();
        // Group 5 uses the VarHours and ReactivePowerIntegratedNegative pairing with the leaf
        // caption keys of group 2 (26366 to 26417). Each of its leaves differs from the matching
        // group 2 leaf only in unit and characteristic.
        groupTreeItem.Text = ResourceStrings2.axo(26576);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26366);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        // VarHours here, against WattHours on the same-captioned leaf in group 2.
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26383);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26400);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26417);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        energyTreeItem.Children.Add(groupTreeItem);

        // Group 6
        groupTreeItem = new TreeItem();
        // Group 6 closes the first VarHours run, with the leaf caption keys of group 3 (26471 to
        // 26522) and group caption key 26615.
        groupTreeItem.Text = ResourceStrings2.axo(26615);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26471);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26488);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26505);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26522);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // After group 6 the root holds six groups and 24 leaves, half of the finished tree. The
        // remaining six groups repeat the same three-then-three layout with new caption keys.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 7
        groupTreeItem = new TreeItem();
        // Groups 7, 8 and 9 return to WattHours with RealPowerIntegratedPositive and bring new
        // leaf caption keys: 26695 to 26776 here, then 26858 to 26963, then 27053 to 27158. Apart
        // from captions, their MeasurementInfo fields match those of groups 1 to 3.
        groupTreeItem.Text = ResourceStrings2.axo(26654);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        // Key 26695 is used again by the AN leaf of group 10, just as group 1's keys come back in
        // group 4.
        leafTreeItem.Text = ResourceStrings2.axo(26695);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26722);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26749);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26776);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // Seven groups and 28 leaves are now attached.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 8
        groupTreeItem = new TreeItem();
        // Group 8 uses group caption key 26809 and leaf keys 26858, 26893, 26928 and 26963, all of
        // which appear again in group 11 with the VarHours pairing.
        groupTreeItem.Text = ResourceStrings2.axo(26809);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26858);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26893);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26928);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26963);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // Group 8 is attached, giving eight groups and 32 leaves.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 9
        groupTreeItem = new TreeItem();
        // Group 9 uses group caption key 27004 and leaf keys 27053, 27088, 27123 and 27158. It is
        // the last WattHours group, and group 12 reuses its leaf keys.
        groupTreeItem.Text = ResourceStrings2.axo(27004);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27053);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27088);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27123);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27158);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.WattHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.RealPowerIntegratedPositive;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // All six WattHours groups are now present: groups 1 to 3 and 7 to 9, 24 leaves in total.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 10
        groupTreeItem = new TreeItem();
        // Groups 10, 11 and 12 pair with groups 7, 8 and 9 in the same way that groups 4 to 6 pair
        // with 1 to 3. They reuse the leaf caption keys and phases, switch to VarHours with
        // ReactivePowerIntegratedNegative, and have their own group caption keys 27199, 27248 and
        // 27305.
        groupTreeItem.Text = ResourceStrings2.axo(27199);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26695);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        // Example: this leaf shares caption key 26695 and Phase.AN with the first leaf of group 7.
        // The only difference is VarHours with the negative reactive characteristic instead of
        // WattHours with the positive real one.
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26722);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26749);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26776);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // Ten groups and 40 leaves are now attached.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 11
        groupTreeItem = new TreeItem();
        // Group 11 uses the VarHours pairing with group 8's leaf caption keys, 26858 to 26963, and
        // group caption key 27248.
        groupTreeItem.Text = ResourceStrings2.axo(27248);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26858);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26893);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26928);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(26963);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // Eleven groups and 44 leaves are now under the root.
        energyTreeItem.Children.Add(groupTreeItem);

        // Group 12
        groupTreeItem = new TreeItem();
        // Group 12 is the last group. It uses group caption key 27305 and group 9's leaf caption
        // keys, 27053 to 27158, with the VarHours pairing.
        groupTreeItem.Text = ResourceStrings2.axo(27305);
        groupTreeItem.IsSelected = false;
        groupTreeItem.IsExpanded = false;
        groupTreeItem.IsLeaf = true;
        groupTreeItem.Parent = energyTreeItem;

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27053);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.AN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27088);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.BN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27123);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.CN;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        leafTreeItem = new TreeItem();
        leafTreeItem.Text = ResourceStrings2.axo(27158);
        leafTreeItem.IsSelected = false;
        leafTreeItem.IsExpanded = false;
        leafTreeItem.IsLeaf = true;
        leafTreeItem.Parent = groupTreeItem;
        leafInfo = new MeasurementInfo();
        leafInfo.SourceId = sourceId;
        leafInfo.ChannelGroupId = 0;
        leafInfo.Phase = Phase.Total;
        leafInfo.QuantityType = QuantityType.ValueLog;
        leafInfo.QuantityMeasured = QuantityMeasured.Energy;
        leafInfo.QuantityUnit = QuantityUnit.VarHours;
        leafInfo.QuantityCharacteristic = QuantityCharacteristic.ReactivePowerIntegratedNegative;
        leafInfo.ValueType = SeriesValueType.Average;
        leafTreeItem.MeasurementInfo = leafInfo;
        groupTreeItem.Children.Add(leafTreeItem);

        // After this add the tree is complete: 1 root, 12 groups and 48 leaves. Of the 60 calls to
        // ResourceStrings2.axo, 12 are for group captions and 48 for leaf captions, and together
        // they use 36 distinct keys.
        energyTreeItem.Children.Add(groupTreeItem);
      }
      catch (Exception ex)
      {
        // Any exception thrown while building lands here, whether from a caption lookup, a
        // constructor, a property setter or a Children.Add. It is passed, together with this, to
        // Logger.ExceptionTrap and is not rethrown.
        Logger.ExceptionTrap(ex, this);

        // Returning null throws away any part of the tree that was already built. A caller that
        // reads the result has to handle null, because it never receives a partial tree.
        return null;
      }

      // This line runs only when the whole try block has completed, so the root returned here
      // always has all twelve groups. The compiler accepts reading energyTreeItem here because the
      // catch block always returns.
      return energyTreeItem;
    }
    #endregion
  }
}
