/*
 * Exposes the view model's commands as publicly read-only properties and builds the tree of
 * sources used to pick what to show. BuildTree turns each entry of Sources into a TreeItem and
 * caches the result in TreeItems. Virtual devices get seven child groups from helper methods, and
 * other sources are filled in by AddPmPqInfo. RebuildTree forces a fresh build by clearing the
 * selection and dropping the cached tree before calling BuildTree again.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Media.Imaging;
using Infragistics.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.PowerQuality.Classes;
using DraraLix.PowerQuality.Interfaces;
using Source = DraraLix.DataLayer.DataClasses.Source;
using System.Windows;

namespace DraraLix.PowerQuality.ViewModels {
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware {
        #region IHistoricalViewModel Interface Implementation

        #region Commands

        /// <summary>
        /// Each command property can only be assigned from inside this class because its setter is
        /// private, and its getter returns the backing field as it stands.
        /// </summary>
        public DelegateCommand<TreeItem> TreeItemCheckChangedCommand {
            get { return treeItemCheckChangedCommand; }
            private set { treeItemCheckChangedCommand = value; }
        }
        public DelegateCommand<int?> AddMarkerCommand {
            get { return addMarkerCommand; }
            private set { addMarkerCommand = value; }
        }
        public DelegateCommand<int?> SetLimitCommand {
            get { return setLimitCommand; }
            private set { setLimitCommand = value; }
        }
        public DelegateCommand<int?> AddCommentCommand {
            get { return addCommentCommand; }
            private set { addCommentCommand = value; }
        }
        public DelegateCommand AutoScaleCommand {
            get { return autoScaleCommand; }
            private set { autoScaleCommand = value; }
        }
        public DelegateCommand SaveScreenshotCommand {
            get { return saveScreenshotCommand; }
            private set { saveScreenshotCommand = value; }
        }
        public DelegateCommand PrintScreenshotCommand {
            get { return printScreenshotCommand; }
            private set { printScreenshotCommand = value; }
        }
        /// <summary>
        /// This property and the next one read fields whose names differ from the property names
        /// (columnGraphCommand, lineGraphCommand), so look up the field name when tracing where
        /// they are assigned.
        /// </summary>
        public DelegateCommand ShowColumnGraphCommand {
            get { return columnGraphCommand; }
            private set { columnGraphCommand = value; }
        }
        public DelegateCommand ShowLineGraphCommand {
            get { return lineGraphCommand; }
            private set { lineGraphCommand = value; }
        }
        public DelegateCommand ShowScatterGraphCommand {
            get { return scatterGraphCommand; }
            private set { scatterGraphCommand = value; }
        }
        public DelegateCommand ShowSplineGraphCommand {
            get { return showSplineGraphCommand; }
            private set { showSplineGraphCommand = value; }
        }
        public DelegateCommand ShowStepLineGraphCommand {
            get { return showStepLineGraphCommand; }
            private set { showStepLineGraphCommand = value; }
        }
        public DelegateCommand ClearSelectionCommand {
            get { return clearSelectionCommand; }
            private set { clearSelectionCommand = value; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Handles a rebuild request. The selection is cleared first, then TreeItems is reset to
        /// null, because BuildTree returns at once while TreeItems is non-null. Without the reset,
        /// the request would leave the old tree in place.
        /// </summary>
        private void RebuildTree(object mesg) {
            UnselectTreeItems();
            TreeItems = null;
            BuildTree();
        }

        /// <summary>
        /// Builds the source tree once and caches it in TreeItems. Further calls do nothing until
        /// TreeItems is null again. If an exception is thrown, it is logged and TreeItems keeps its
        /// previous value, so a failed build never publishes a partial tree.
        /// </summary>
        private void BuildTree() {
            // A second call with a tree already built returns here with no work done, which is why
            // RebuildTree must null TreeItems first.
            if (TreeItems != null) return;

            try {
                ObservableCollection<TreeItem> tree = new ObservableCollection<TreeItem>();
                // A single BitmapImage is shared by every top-level node and passed to every child
                // helper. If the path cannot form an absolute Uri, the constructor throws before
                // any node exists, and the catch below leaves TreeItems unchanged.
                BitmapImage homeImage = new BitmapImage(new Uri(ApplicationConstants.BitmapPaths.TreeItems, UriKind.Absolute));
                // One node per power quality source.
                foreach (Source vm in Sources) 
                {
                    // The node label comes from the source's Tag.
                    TreeItem node = new TreeItem { Image = homeImage, Text = vm.Tag };

                    // Only the source matching Source1 starts checked. When Source1 is
                    // null, every node starts unchecked.
                    node.IsChecked = Source1 != null && Source1.Id == vm.Id;

                    // Both flags are set explicitly for every node, so each source starts
                    // collapsed and not highlighted.
                    node.IsHighlighted = false;
                    node.IsExpanded = false;
                    // A virtual device gets exactly seven child groups, added in this fixed order.
                    // Each helper receives this view model and the source Id and returns one
                    // child.
                    if (vm.Type == SourceType.VirtualDevice) {
                        node.Children.Add(AddVmVmsChParams(this, homeImage, vm.Id));
                        node.Children.Add(AddVmHarmonicsChParams(this, homeImage, vm.Id));
                        node.Children.Add(AddVmMinMaxChParams(this, homeImage, vm.Id));
                        node.Children.Add(AddVmMinMaxMvChParams(this, homeImage, vm.Id));
                        node.Children.Add(AddVmLimitViolationsChParams(this, homeImage, vm.Id));
                        node.Children.Add(AddVmEnvelopeChParams(this, homeImage, vm.Id));
                        node.Children.Add(AddVmEventCaptureChParams(this, homeImage, vm.Id));
                    } else {
                        // Any other source type is handled by AddPmPqInfo, which is given the node
                        // itself rather than returning one child.
                        AddPmPqInfo(this, node, homeImage, vm.Id);
                    }
                    tree.Add(node);
                }
                // The collection is assigned only after the loop finishes, so TreeItems goes from
                // its old value straight to the complete tree.
                TreeItems = tree;
            } catch (Exception ex) {
                // The exception is logged and not rethrown. After a failed rebuild TreeItems stays
                // null, so the next call to BuildTree passes the guard and tries again.
                Logger.ExceptionTrap(_ag, "Unable to build the source tree.", ex);
            }
        }
    }
}
