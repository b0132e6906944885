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
        /// Handles a rebuild request. The selection is cleared first, then VMsInDB is reset to
        /// null, because BuildTree returns at once while VMsInDB is non-null. Without the reset,
        /// the request would leave the old tree in place.
        /// </summary>
        private void RebuildTree(object mesg) {
            ClearSelection();
            VMsInDB = null;
            BuildTree();
        }

        /// <summary>
        /// Builds the source tree once and caches it in VMsInDB. Further calls do nothing until
        /// VMsInDB is null again. If an exception is thrown, it is logged and VMsInDB keeps its
        /// previous value, so a failed build never publishes a partial tree.
        /// </summary>
        private void BuildTree() {
            if (VMsInDB != null) return;

            try {
                // The nodes are collected in a local collection and assigned only after every
                // source succeeds, so bindings never see a half-built tree.
                ObservableCollection<TreeItem> tree = new ObservableCollection<TreeItem>();
                // All nodes share one image instance, which is loaded once per build rather than
                // once per source.
                BitmapImage homeImage = new BitmapImage(new Uri(Messages.ImagesTreeItems, UriKind.Absolute));
                // Sources whose Type equals SystemAlarmsSourceId are left out of the tree.
                foreach (Source vm in AllSources.Where(vm => vm.Type != SystemAlarmsSourceId)) 
                {
                    TreeItem node = new TreeItem { ItemImage = homeImage, ItemText = vm.Name };

                    // Only the source matching CurrentRoot starts checked. When CurrentRoot is
                    // null, every node starts unchecked.
                    node.IsItemChecked = CurrentRoot != null && CurrentRoot.SourceId == vm.SourceId;

                    node.IsBold = false;
                    node.IsExpanded = false;
                    TreeItem item = node;
                    // A virtual meter gets seven fixed parameter-group children in this order. Any
                    // other source fills its node through AddPmPqInfo, which receives the node
                    // itself instead of returning children.
                    if (vm.IsVirtualMeter) {
                        item.Items.Add(AddVmVmsChParams(this, homeImage, vm.SourceId));
                        item.Items.Add(AddVmHarmonicsChParams(this, homeImage, vm.SourceId));
                        item.Items.Add(AddVmMinMaxChParams(this, homeImage, vm.SourceId));
                        item.Items.Add(AddVmMinMaxMvChParams(this, homeImage, vm.SourceId));
                        item.Items.Add(AddVmLimitViolationsChParams(this, homeImage, vm.SourceId));
                        item.Items.Add(AddVmEnvelopeChParams(this, homeImage, vm.SourceId));
                        item.Items.Add(AddVmEventCaptureChParams(this, homeImage, vm.SourceId));
                    } else {
                        AddPmPqInfo(this, item, homeImage, vm.SourceId);
                    }
                    tree.Add(item);
                }
                // Assigned only after the loop completes, and this non-null value is what stops
                // later BuildTree calls.
                VMsInDB = tree;
            } catch (Exception ex) {
                Logger.ExceptionTrap(_ag, "Unable to build the source tree.", ex);
            }
        }
    }
}
