using Infragistics.Controls.Menus;

using System.Windows;

namespace DraraLix.Common.Controls
{
    /*
     * https://social.technet.microsoft.com/wiki/contents/articles/22137.wpf-binding-selecteditem-to-an-object-using-mvvm.aspx
     * http://stackoverflow.com/questions/737374/databinding-on-image-in-wpf
     * */

    /// <summary>
    /// Extension of XamDataTree to add MVVM-style navigation.
    /// </summary>
    /// <remarks>
    /// The XamDataTree does not implement the common IsSelected property on its contained TreeItems. This class adds the missing 
    /// functionality via a Dependency Property.
    /// 
    /// While we are at it, we included an improved navigation method when binding to SelectedItem rather than the SelectedNode .
    /// </remarks>
           
    public class XamDataTreeExtended : Infragistics.Controls.Menus.XamDataTree
    {
        /// <summary>
        /// Setting SelectedNode moves the tree's active node to it; nothing here writes ActiveNode
        /// changes back into SelectedNode.
        /// </summary>
        public static readonly DependencyProperty SelectedNodeProperty =
        DependencyProperty.Register("SelectedNode", typeof(XamDataTreeNode), typeof(XamDataTreeExtended),
           new PropertyMetadata(new PropertyChangedCallback(SelectedNodeChanged)));

        public XamDataTreeNode SelectedNode
        {
            get { return (XamDataTreeNode)GetValue(SelectedNodeProperty); }
            set { SetValue(SelectedNodeProperty, value); }
        }
        
            /// <returns>Returns false if node not found.</returns>
            public bool SelectTreeNode()
        {
            // Starts at the root nodes; a null or empty root collection returns false and changes
            // nothing.
            if (this.Nodes != null)
            {
                if (this.Nodes.Count > 0)
                    return SelectNode(this.Nodes);
            };

            return false;
        }

        /// <summary>
        /// Scans the node collection for matching TreeItem objects. When found, selects that object's node
        /// in the XamDataTree. 
        /// </summary>
        /// <remarks>Recursive. </remarks>
        /// <returns> Returns false if node not found </returns>       
        private bool SelectNode(XamDataTreeNodesCollection treeNodes)
        {
            if (treeNodes == null) return false;

            // Depth-first, pre-order: a node is checked before its children, and the first
            // TreeItem with IsSelected true wins, so later flagged items are never reached.
            foreach (XamDataTreeNode treeNode in treeNodes)
            {
                Classes.TreeItem item = treeNode.Data as Classes.TreeItem;

                if (item != null)
                {
                    if (item.IsSelected == true)
                    {
                        // Only this node is marked; nodes selected earlier are not cleared here.
                        treeNode.IsSelected = true;
                        // Assigning ActiveNode runs OnActiveNodeChanged, so it is set only when it
                        // differs.
                        if (this.ActiveNode != treeNode)
                        {
                            this.ActiveNode = treeNode;
                        };
                        return true; ;
                    }
                }

                // Children are searched even when this node's data is not a TreeItem.
                bool found = SelectNode(treeNode.ChildNodes);
                if (found) return true;
            }

            return false;
        }

        private static void SelectedNodeChanged(DependencyObject s, DependencyPropertyChangedEventArgs args)
        {
            var xdtx = s as XamDataTreeExtended;
            if (xdtx != null)
            {
                var treeNode = args.NewValue as XamDataTreeNode;
                // A null new value leaves ActiveNode as it was, but the change is still announced
                // below.
                if (treeNode != null)
                {
                    if (xdtx.ActiveNode != treeNode)
                    {
                        xdtx.ActiveNode = treeNode;
                    };
                };
                xdtx.OnPropertyChanged("SelectedNode");
            }
        }  

    protected override void OnActiveNodeChanged(ActiveNodeChangedEventArgs args)
        {
            if (ActiveNode != null)
            {
                     if (this.ActiveNode != ActiveNode)
                    {
                        this.ActiveNode = ActiveNode;
                    };
            };
               
                   base.OnActiveNodeChanged(args);
        }
    }
    

}
