/*
 * Keeps a boolean property on a XamDataTree's data items in step with the tree's selection. When
 * the selection changes, the data of each deselected node gets false and the data of each newly
 * selected node gets true. The property is looked up by name through reflection on every change,
 * using IsSelectedMemberPath. Combined with NodeSelection, this lets a view model see selection
 * without handling tree events itself.
 */
using App.Markers;
using Infragistics.Controls.Menus;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Interactivity;

namespace DraraLix.Common.Helpers
{
    public class NodeSelectionBehavior : Behavior<XamDataTree>
    {
        // Using a DependencyProperty as the backing store for IsSelectedMemberPath.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsSelectedMemberPathProperty = DependencyProperty.Register("IsSelectedMemberPath", typeof(string), typeof(NodeSelectionBehavior), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Names a single property on the item type, not a dotted path, because it is passed
        /// straight to Type.GetProperty. It defaults to an empty string.
        /// </summary>
        public string IsSelectedMemberPath
        {
            get
            {
                try
                {
                    return (string)GetValue(IsSelectedMemberPathProperty);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetValue(IsSelectedMemberPathProperty, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex, this, value);
                    throw;
                }
            }
        }

        protected override void OnAttached()
        {
            try
            {
                base.OnAttached();
                // Only selection changes made after attachment are mirrored; nodes already
                // selected at this point are not written to their data.
                this.AssociatedObject.SelectedNodesCollectionChanged += AssociatedObject_SelectedNodesCollectionChanged;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, this);
                throw;
            }
        }

        private void AssociatedObject_SelectedNodesCollectionChanged(object sender, NodeSelectionEventArgs e)
        {
            XamDataTreeNode node = null;
            PropertyInfo nodeProperty = default(PropertyInfo);
            XamDataTreeNode addedNode = null;
            PropertyInfo addedProperty = default(PropertyInfo);
            try
            {
                // Removed nodes are cleared before added nodes are set, so a node listed in both
                // collections ends up true.
                foreach (var node_loopVariable in e.RemovedNodes)
                {
                    node = node_loopVariable;
                    // Nodes without data are skipped. If the item type has no public property with
                    // the configured name, GetProperty returns null and SetValue throws; that
                    // exception is logged and rethrown. The property must accept a bool.
                    if (node.Data != null)
                    {
                        nodeProperty = node.Data.GetType().GetProperty(this.IsSelectedMemberPath);
                        nodeProperty.SetValue(node.Data, false, null);
                    }
                }

                foreach (var addedNode_loopVariable in e.AddedNodes)
                {
                    addedNode = addedNode_loopVariable;
                    if (addedNode.Data != null)
                    {
                        addedProperty = addedNode.Data.GetType().GetProperty(this.IsSelectedMemberPath);
                        addedProperty.SetValue(addedNode.Data, true, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, this, sender, e, node, nodeProperty, addedNode, addedProperty);
                throw;
            }
        }
    }
}
