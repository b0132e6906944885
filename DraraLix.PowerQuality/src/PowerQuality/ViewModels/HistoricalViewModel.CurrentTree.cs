/*
 * Builds the selection tree of current measurements for the historical graphs of one source.
 * BuildCurrentTreeItems creates a non-checkable root and hangs nineteen children under it in a
 * fixed order: groups of per-phase RMS, distortion and crest-factor items, three
 * sequence-component leaves, two unbalance groups, three label-only groups and four loop-generated
 * harmonic families. Every node comes from CreateCurrentTreeItem, which only sets the Parent link.
 * AddCurrentTreeItem and AddCurrentMeasurementItem then append the node to its parent's Children,
 * and the latter also attaches a MeasurementInfo describing which logged current series that leaf
 * stands for. Any exception during construction is logged and yields null instead of a partial
 * tree.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.Helpers;
using System.Windows;
using Microsoft.Practices.Unity;
using Infragistics.Controls.Charts;
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.Win32;
using Quartz;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;

using Microsoft.Practices.Prism.Regions;

using DraraLix.PowerQuality.Views;
using DraraLix.Resources;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.PowerQuality.Interfaces;
using Infragistics.Windows.Controls;
using Support;

namespace DraraLix.PowerQuality.ViewModels
{
    /// <summary>
    /// This view model contains the presentation logic for the standard graphs data visualization
    /// </summary>
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        /// <summary>
        /// Returns the root of the current tree, with groupImage as the root's icon and sourceId
        /// written into every measurement leaf, or null if building throws. Each group is filled
        /// first and appended to the root afterwards, so the root's child order is exactly the
        /// order of the rootAnalysisGroup.Children.Add calls below; moving a block moves that group
        /// in the tree.
        /// </summary>
        TreeItem BuildCurrentTreeItems(BitmapImage groupImage, int sourceId)
		{
			// One local per top-level group; they are declared outside the try but used only
			// inside it.
			TreeItem rootAnalysisGroup;
			TreeItem rmsActualGroup;
			TreeItem rmsMinimumGroup;
			TreeItem rmsMaximumGroup;
			TreeItem rmsAverageGroup;
			TreeItem distortionPercentGroup;
			TreeItem distortionCurrentGroup;
			TreeItem crestFactorGroup;
			TreeItem negativeUnbalanceGroup;
			TreeItem zeroUnbalanceGroup;
			TreeItem plainGroup1;
			TreeItem evenHarmonicsGroup;
			TreeItem oddHarmonicsGroup;
			TreeItem interharmonicsGroup;
			TreeItem harmonicSubgroupsGroup;
			TreeItem plainGroup2;
			TreeItem plainGroup3;

			try
			{
				// The root is the only node given an image and the only one made non-checkable;
				// every node that comes from CreateCurrentTreeItem is checkable.
				rootAnalysisGroup = new TreeItem();
				rootAnalysisGroup.Image = groupImage;
				rootAnalysisGroup.Text = Strings.Current;
				rootAnalysisGroup.CanEdit = false;
				rootAnalysisGroup.IsChecked = false;
				rootAnalysisGroup.IsCheckable = false;

				// The four RMS groups share one pattern: phases AN, BN, CN and NG at harmonic
				// index 0, Amps, RMS. They differ only in SeriesValueType, which is Value here,
				// then Minimum, Maximum and Average in the next three groups.
				rmsActualGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18630), rootAnalysisGroup);
				AddCurrentMeasurementItem(rmsActualGroup, ResourceStrings2.Get(18633), sourceId, 0, Phase.AN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Value);
				AddCurrentMeasurementItem(rmsActualGroup, ResourceStrings2.Get(18638), sourceId, 0, Phase.BN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Value);
				AddCurrentMeasurementItem(rmsActualGroup, ResourceStrings2.Get(18643), sourceId, 0, Phase.CN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Value);
				AddCurrentMeasurementItem(rmsActualGroup, ResourceStrings2.Get(18648), sourceId, 0, Phase.NG, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Value);
				rootAnalysisGroup.Children.Add(rmsActualGroup);

				rmsMinimumGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18653), rootAnalysisGroup);
				AddCurrentMeasurementItem(rmsMinimumGroup, ResourceStrings2.Get(18664), sourceId, 0, Phase.AN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Minimum);
				AddCurrentMeasurementItem(rmsMinimumGroup, ResourceStrings2.Get(18677), sourceId, 0, Phase.BN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Minimum);
				AddCurrentMeasurementItem(rmsMinimumGroup, ResourceStrings2.Get(17369), sourceId, 0, Phase.CN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Minimum);
				AddCurrentMeasurementItem(rmsMinimumGroup, ResourceStrings2.Get(18690), sourceId, 0, Phase.NG, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Minimum);
				rootAnalysisGroup.Children.Add(rmsMinimumGroup);

				rmsMaximumGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18703), rootAnalysisGroup);
				AddCurrentMeasurementItem(rmsMaximumGroup, ResourceStrings2.Get(18714), sourceId, 0, Phase.AN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Maximum);
				AddCurrentMeasurementItem(rmsMaximumGroup, ResourceStrings2.Get(18727), sourceId, 0, Phase.BN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Maximum);
				AddCurrentMeasurementItem(rmsMaximumGroup, ResourceStrings2.Get(18740), sourceId, 0, Phase.CN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Maximum);
				AddCurrentMeasurementItem(rmsMaximumGroup, ResourceStrings2.Get(18753), sourceId, 0, Phase.NG, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Maximum);
				rootAnalysisGroup.Children.Add(rmsMaximumGroup);

				rmsAverageGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18766), rootAnalysisGroup);
				AddCurrentMeasurementItem(rmsAverageGroup, ResourceStrings2.Get(18777), sourceId, 0, Phase.AN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Average);
				AddCurrentMeasurementItem(rmsAverageGroup, ResourceStrings2.Get(18790), sourceId, 0, Phase.BN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Average);
				AddCurrentMeasurementItem(rmsAverageGroup, ResourceStrings2.Get(18803), sourceId, 0, Phase.CN, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Average);
				AddCurrentMeasurementItem(rmsAverageGroup, ResourceStrings2.Get(18816), sourceId, 0, Phase.NG, QuantityUnit.Amps, QuantityCharacteristic.RMS, SeriesValueType.Average);
				rootAnalysisGroup.Children.Add(rmsAverageGroup);

				// Both distortion groups read the TotalThd average for the same four phases; they
				// differ only in unit (Percent here, Amps in the next group), so QuantityUnit is
				// the only field that tells their leaves apart.
				distortionPercentGroup = CreateCurrentTreeItem(ResourceStrings2.Get(17656), rootAnalysisGroup);
				AddCurrentMeasurementItem(distortionPercentGroup, ResourceStrings2.Get(18829), sourceId, 0, Phase.AN, QuantityUnit.Percent, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				AddCurrentMeasurementItem(distortionPercentGroup, ResourceStrings2.Get(18842), sourceId, 0, Phase.BN, QuantityUnit.Percent, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				AddCurrentMeasurementItem(distortionPercentGroup, ResourceStrings2.Get(18855), sourceId, 0, Phase.CN, QuantityUnit.Percent, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				AddCurrentMeasurementItem(distortionPercentGroup, ResourceStrings2.Get(18868), sourceId, 0, Phase.NG, QuantityUnit.Percent, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				rootAnalysisGroup.Children.Add(distortionPercentGroup);

				distortionCurrentGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18881), rootAnalysisGroup);
				AddCurrentMeasurementItem(distortionCurrentGroup, ResourceStrings2.Get(18896), sourceId, 0, Phase.AN, QuantityUnit.Amps, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				AddCurrentMeasurementItem(distortionCurrentGroup, ResourceStrings2.Get(18917), sourceId, 0, Phase.BN, QuantityUnit.Amps, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				AddCurrentMeasurementItem(distortionCurrentGroup, ResourceStrings2.Get(18938), sourceId, 0, Phase.CN, QuantityUnit.Amps, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				AddCurrentMeasurementItem(distortionCurrentGroup, ResourceStrings2.Get(18959), sourceId, 0, Phase.NG, QuantityUnit.Amps, QuantityCharacteristic.TotalThd, SeriesValueType.Average);
				rootAnalysisGroup.Children.Add(distortionCurrentGroup);

				// Crest factor is a ratio, so its leaves use QuantityUnit.None while keeping the
				// same four phases and the Average value type.
				crestFactorGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18980), rootAnalysisGroup);
				AddCurrentMeasurementItem(crestFactorGroup, ResourceStrings2.Get(18997), sourceId, 0, Phase.AN, QuantityUnit.None, QuantityCharacteristic.CrestFactor, SeriesValueType.Average);
				AddCurrentMeasurementItem(crestFactorGroup, ResourceStrings2.Get(19020), sourceId, 0, Phase.BN, QuantityUnit.None, QuantityCharacteristic.CrestFactor, SeriesValueType.Average);
				AddCurrentMeasurementItem(crestFactorGroup, ResourceStrings2.Get(19043), sourceId, 0, Phase.CN, QuantityUnit.None, QuantityCharacteristic.CrestFactor, SeriesValueType.Average);
				AddCurrentMeasurementItem(crestFactorGroup, ResourceStrings2.Get(19066), sourceId, 0, Phase.NG, QuantityUnit.None, QuantityCharacteristic.CrestFactor, SeriesValueType.Average);
				rootAnalysisGroup.Children.Add(crestFactorGroup);

				//Sequence components
				AddCurrentMeasurementItem(rootAnalysisGroup, ResourceStrings2.Get(18310), sourceId, 0, Phase.None, QuantityUnit.Amps, QuantityCharacteristic.SPos, SeriesValueType.Average);
				// Sequence leaves have no per-phase group, so they are added directly under the
				// root with Phase.None; their position between the crest factor and unbalance
				// groups comes from the order of these calls.
				AddCurrentMeasurementItem(rootAnalysisGroup, ResourceStrings2.Get(18365), sourceId, 0, Phase.None, QuantityUnit.Amps, QuantityCharacteristic.SNeg, SeriesValueType.Average);
				AddCurrentMeasurementItem(rootAnalysisGroup, ResourceStrings2.Get(18420), sourceId, 0, Phase.None, QuantityUnit.Amps, QuantityCharacteristic.SZero, SeriesValueType.Average);

				//Unbalance
				negativeUnbalanceGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18467), rootAnalysisGroup);
				// Unbalance leaves use Phase.Total and reuse the same three label resources in
				// both unbalance groups; only the characteristic (S2S1 here, S0S1 in the next
				// group) and the parent group distinguish them.
				AddCurrentMeasurementItem(negativeUnbalanceGroup, ResourceStrings2.Get(18534), sourceId, 0, Phase.Total, QuantityUnit.Percent, QuantityCharacteristic.S2S1, SeriesValueType.Minimum);
				AddCurrentMeasurementItem(negativeUnbalanceGroup, ResourceStrings2.Get(18541), sourceId, 0, Phase.Total, QuantityUnit.Percent, QuantityCharacteristic.S2S1, SeriesValueType.Maximum);
				AddCurrentMeasurementItem(negativeUnbalanceGroup, ResourceStrings2.Get(18548), sourceId, 0, Phase.Total, QuantityUnit.Percent, QuantityCharacteristic.S2S1, SeriesValueType.Average);
				rootAnalysisGroup.Children.Add(negativeUnbalanceGroup);

				zeroUnbalanceGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18555), rootAnalysisGroup);
				AddCurrentMeasurementItem(zeroUnbalanceGroup, ResourceStrings2.Get(18534), sourceId, 0, Phase.Total, QuantityUnit.Percent, QuantityCharacteristic.S0S1, SeriesValueType.Minimum);
				AddCurrentMeasurementItem(zeroUnbalanceGroup, ResourceStrings2.Get(18541), sourceId, 0, Phase.Total, QuantityUnit.Percent, QuantityCharacteristic.S0S1, SeriesValueType.Maximum);
				AddCurrentMeasurementItem(zeroUnbalanceGroup, ResourceStrings2.Get(18548), sourceId, 0, Phase.Total, QuantityUnit.Percent, QuantityCharacteristic.S0S1, SeriesValueType.Average);
				rootAnalysisGroup.Children.Add(zeroUnbalanceGroup);

				// Label-only group: AddCurrentTreeItem gives its four leaves no MeasurementInfo,
				// unlike every leaf built with AddCurrentMeasurementItem.
				plainGroup1 = CreateCurrentTreeItem(ResourceStrings2.Get(19089), rootAnalysisGroup);
				AddCurrentTreeItem(plainGroup1, ResourceStrings2.Get(19118));
				AddCurrentTreeItem(plainGroup1, ResourceStrings2.Get(19129));
				AddCurrentTreeItem(plainGroup1, ResourceStrings2.Get(19140));
				AddCurrentTreeItem(plainGroup1, ResourceStrings2.Get(19151));
				rootAnalysisGroup.Children.Add(plainGroup1);

				//Even harmonics
				evenHarmonicsGroup = CreateCurrentTreeItem(ResourceStrings2.Get(17954), rootAnalysisGroup);
				// Even orders 2, 4, ..., 50 give 25 subgroups, because the bound 52 is exclusive.
				// ChannelGroupId is stored as order minus one, e.g. order 4 is stored as index 3,
				// so changing the loop bounds changes which indices the tree can request.
				for (int evenHarmonic = 2; evenHarmonic < 52; evenHarmonic += 2)
				{
					// The group label template is also used by the odd family and the subgroup
					// family, so nodes of equal order in those families carry the same label and
					// differ only by their parent.
					TreeItem harmonicGroup = CreateCurrentTreeItem(string.Format(ResourceStrings2.Get(17983), evenHarmonic), evenHarmonicsGroup);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19162), evenHarmonic), sourceId, evenHarmonic - 1, Phase.AN, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19177), evenHarmonic), sourceId, evenHarmonic - 1, Phase.BN, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19192), evenHarmonic), sourceId, evenHarmonic - 1, Phase.CN, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19207), evenHarmonic), sourceId, evenHarmonic - 1, Phase.NG, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					evenHarmonicsGroup.Children.Add(harmonicGroup);
				}
				rootAnalysisGroup.Children.Add(evenHarmonicsGroup);

				//Odd harmonics
				oddHarmonicsGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18103), rootAnalysisGroup);
				// Odd orders run 1, 3, ..., 49, giving 25 subgroups; order 1 maps to index 0, the
				// same ChannelGroupId the RMS and THD leaves use, but with the HRMS characteristic
				// and Percent unit.
				for (int oddHarmonic = 1; oddHarmonic < 51; oddHarmonic += 2)
				{
					TreeItem harmonicGroup = CreateCurrentTreeItem(string.Format(ResourceStrings2.Get(17983), oddHarmonic), oddHarmonicsGroup);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19162), oddHarmonic), sourceId, oddHarmonic - 1, Phase.AN, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19177), oddHarmonic), sourceId, oddHarmonic - 1, Phase.BN, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19192), oddHarmonic), sourceId, oddHarmonic - 1, Phase.CN, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19207), oddHarmonic), sourceId, oddHarmonic - 1, Phase.NG, QuantityUnit.Percent, QuantityCharacteristic.HRMS, SeriesValueType.Average);
					oddHarmonicsGroup.Children.Add(harmonicGroup);
				}
				rootAnalysisGroup.Children.Add(oddHarmonicsGroup);

				//Interharmonics
				interharmonicsGroup = CreateCurrentTreeItem(ResourceStrings2.Get(18130), rootAnalysisGroup);
				// Interharmonic orders 1 to 49, order n at index n - 1, as in the voltage tree.
				for (int interharmonic = 1; interharmonic < 50; interharmonic++)
				{
					// Interharmonic subgroups use their own group and leaf label templates and the
					// InterharmonicRMS characteristic, producing 49 subgroups of four phase leaves
					// each.
					TreeItem harmonicGroup = CreateCurrentTreeItem(string.Format(ResourceStrings2.Get(18159), interharmonic), interharmonicsGroup);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19222), interharmonic), sourceId, interharmonic - 1, Phase.AN, QuantityUnit.Percent, QuantityCharacteristic.InterharmonicRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19239), interharmonic), sourceId, interharmonic - 1, Phase.BN, QuantityUnit.Percent, QuantityCharacteristic.InterharmonicRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19256), interharmonic), sourceId, interharmonic - 1, Phase.CN, QuantityUnit.Percent, QuantityCharacteristic.InterharmonicRMS, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19273), interharmonic), sourceId, interharmonic - 1, Phase.NG, QuantityUnit.Percent, QuantityCharacteristic.InterharmonicRMS, SeriesValueType.Average);
					interharmonicsGroup.Children.Add(harmonicGroup);
				}
				rootAnalysisGroup.Children.Add(interharmonicsGroup);

				// Harmonic subgroups cover orders 2 to 40, which makes 39 nodes, each at index
				// order minus one (order 40 is stored as 39). Each node lists only phases AN, BN
				// and CN; it has no NG leaf, unlike the other harmonic families.
				harmonicSubgroupsGroup = CreateCurrentTreeItem(ResourceStrings2.Get(19290), rootAnalysisGroup);
				for (int harmonic = 2; harmonic < 41; harmonic++)
				{
					TreeItem harmonicGroup = CreateCurrentTreeItem(string.Format(ResourceStrings2.Get(17983), harmonic), harmonicSubgroupsGroup);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19345), harmonic), sourceId, harmonic - 1, Phase.AN, QuantityUnit.Percent, QuantityCharacteristic.SpectraHGroup, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19360), harmonic), sourceId, harmonic - 1, Phase.BN, QuantityUnit.Percent, QuantityCharacteristic.SpectraHGroup, SeriesValueType.Average);
					AddCurrentMeasurementItem(harmonicGroup, string.Format(ResourceStrings2.Get(19375), harmonic), sourceId, harmonic - 1, Phase.CN, QuantityUnit.Percent, QuantityCharacteristic.SpectraHGroup, SeriesValueType.Average);
					harmonicSubgroupsGroup.Children.Add(harmonicGroup);
				}
				rootAnalysisGroup.Children.Add(harmonicSubgroupsGroup);

				// The second and third label-only groups are built like the first, with four
				// leaves each and no MeasurementInfo, and they close the root's list of children.
				plainGroup2 = CreateCurrentTreeItem(ResourceStrings2.Get(19390), rootAnalysisGroup);
				AddCurrentTreeItem(plainGroup2, ResourceStrings2.Get(19407));
				AddCurrentTreeItem(plainGroup2, ResourceStrings2.Get(19418));
				AddCurrentTreeItem(plainGroup2, ResourceStrings2.Get(19429));
				AddCurrentTreeItem(plainGroup2, ResourceStrings2.Get(19440));
				rootAnalysisGroup.Children.Add(plainGroup2);

				plainGroup3 = CreateCurrentTreeItem(ResourceStrings2.Get(19451), rootAnalysisGroup);
				AddCurrentTreeItem(plainGroup3, ResourceStrings2.Get(19466));
				AddCurrentTreeItem(plainGroup3, ResourceStrings2.Get(19475));
				AddCurrentTreeItem(plainGroup3, ResourceStrings2.Get(19484));
				AddCurrentTreeItem(plainGroup3, ResourceStrings2.Get(19493));
				rootAnalysisGroup.Children.Add(plainGroup3);

				// On success the root holds 19 children: seven measurement groups, three sequence
				// leaves, two unbalance groups, three label-only groups and four harmonic
				// families.
				return rootAnalysisGroup;

			}
			catch (Exception ex)
			{
				// Any failure is passed to Logger.ExceptionTrap together with this view model, and
				// null is returned in place of a partly built tree, so callers have to handle a
				// null result.
				Logger.ExceptionTrap(ex, this);
				return null;
			}
		}

		/// <summary>
		/// Creates a non-editable, unchecked, checkable node linked to its parent only through the
		/// Parent property. The node is not added to parent.Children, so callers building a group
		/// append the group to its parent themselves, and the add helpers append leaves.
		/// </summary>
		TreeItem CreateCurrentTreeItem(string name, TreeItem parent)
		{
			TreeItem item = new TreeItem();
			item.Text = name;
			item.CanEdit = false;
			item.IsChecked = false;
			item.IsCheckable = true;
			item.Parent = parent;
			return item;
		}

		/// <summary>
		/// Creates a labelled child without MeasurementInfo and appends it to parent.Children at
		/// once, so leaves appear in call order.
		/// </summary>
		void AddCurrentTreeItem(TreeItem parent, string name)
		{
			TreeItem item = CreateCurrentTreeItem(name, parent);
			parent.Children.Add(item);
		}

		/// <summary>
		/// Builds a leaf whose MeasurementInfo records the source, harmonic index, phase, unit,
		/// characteristic and value type given by the caller. QuantityType.ValueLog and
		/// QuantityMeasured.Current are set the same for every leaf, so only the parameters vary
		/// between items of this tree.
		/// </summary>
		void AddCurrentMeasurementItem(TreeItem parent, string name, int sourceId, int harmonicIndex, Phase phase, QuantityUnit unit, QuantityCharacteristic characteristic, SeriesValueType seriesValueType)
		{
			TreeItem item = CreateCurrentTreeItem(name, parent);

			MeasurementInfo measurementInfo = new MeasurementInfo();
			measurementInfo.SourceId = sourceId;
			// The harmonic index is carried in ChannelGroupId: 0 for the non-harmonic items and
			// order minus one for the harmonic, interharmonic and subgroup families.
			measurementInfo.ChannelGroupId = harmonicIndex;
			measurementInfo.Phase = phase;
			measurementInfo.QuantityType = QuantityType.ValueLog;
			measurementInfo.QuantityMeasured = QuantityMeasured.Current;
			measurementInfo.QuantityUnit = unit;
			measurementInfo.QuantityCharacteristic = characteristic;
			measurementInfo.ValueType = seriesValueType;

			item.MeasurementInfo = measurementInfo;
			// The leaf is appended only after its MeasurementInfo is complete.
			parent.Children.Add(item);
		}
	}
}
