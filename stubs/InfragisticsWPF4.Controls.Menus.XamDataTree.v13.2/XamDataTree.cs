// Stand-in for Infragistics WPF 13.2's XamDataTree (Infragistics.Controls.Menus): a plain tree of nodes over
// its data, with an active node and selection-change events; it draws nothing of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]

namespace Infragistics.Controls.Menus
{
    public class XamDataTreeNode
    {
        private readonly XamDataTreeNodesCollection _childNodes = new XamDataTreeNodesCollection();

        public XamDataTreeNode(object data)
        {
            Data = data;
        }

        public object Data { get; private set; }

        public bool IsSelected { get; set; }

        public XamDataTreeNodesCollection ChildNodes { get { return _childNodes; } }
    }

    public class XamDataTreeNodesCollection : Collection<XamDataTreeNode>
    {
    }

    public class XamDataTreeNodeControl : ContentControl
    {
        public XamDataTreeNode Node { get; set; }
    }

    public class ActiveNodeChangedEventArgs : EventArgs
    {
        public XamDataTreeNode OriginalActiveTreeNode { get; set; }
        public XamDataTreeNode NewActiveTreeNode { get; set; }
    }

    public class NodeSelectionEventArgs : EventArgs
    {
        public NodeSelectionEventArgs(IList<XamDataTreeNode> addedNodes, IList<XamDataTreeNode> removedNodes)
        {
            AddedNodes = new ReadOnlyCollection<XamDataTreeNode>(addedNodes);
            RemovedNodes = new ReadOnlyCollection<XamDataTreeNode>(removedNodes);
        }

        public ReadOnlyCollection<XamDataTreeNode> AddedNodes { get; private set; }
        public ReadOnlyCollection<XamDataTreeNode> RemovedNodes { get; private set; }
    }

    public class XamDataTree : Control, INotifyPropertyChanged
    {
        private readonly XamDataTreeNodesCollection _nodes = new XamDataTreeNodesCollection();
        private XamDataTreeNode _activeNode;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<ActiveNodeChangedEventArgs> ActiveNodeChanged;
        public event EventHandler<NodeSelectionEventArgs> SelectedNodesCollectionChanged;

        public XamDataTreeNodesCollection Nodes { get { return _nodes; } }

        public XamDataTreeNode ActiveNode
        {
            get { return _activeNode; }
            set
            {
                if (_activeNode == value) return;
                var args = new ActiveNodeChangedEventArgs { OriginalActiveTreeNode = _activeNode, NewActiveTreeNode = value };
                _activeNode = value;
                OnActiveNodeChanged(args);
            }
        }

        protected virtual void OnActiveNodeChanged(ActiveNodeChangedEventArgs args)
        {
            var handler = ActiveNodeChanged;
            if (handler != null) handler(this, args);
        }

        protected virtual void OnSelectedNodesCollectionChanged(NodeSelectionEventArgs args)
        {
            var handler = SelectedNodesCollectionChanged;
            if (handler != null) handler(this, args);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
