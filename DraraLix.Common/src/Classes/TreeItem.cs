using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Mvvm;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// An item of the module trees (XamDataTreeExtended, the graph selection): text or header,
    /// parent and children, and the selection, check and expansion flags the trees bind to.
    /// </summary>
    public class TreeItem : BindableBase
    {
        private readonly ObservableCollection<TreeItem> _children = new ObservableCollection<TreeItem>();
        private object _header;
        private string _text;
        private object _image;
        private TreeItem _parent;
        private bool _isSelected;
        private bool? _isChecked = false;
        private bool _isCheckable;
        private bool _isExpanded;
        private bool _isHidden;
        private bool _isLeaf;
        private bool _canEdit;
        private MeasurementInfo _measurementInfo;
        private object _tag;

        public object Header { get { return _header; } set { SetProperty(ref _header, value); } }
        public string Text { get { return _text; } set { SetProperty(ref _text, value); } }
        public object Image { get { return _image; } set { SetProperty(ref _image, value); } }
        public TreeItem Parent { get { return _parent; } set { SetProperty(ref _parent, value); } }
        public ObservableCollection<TreeItem> Children { get { return _children; } }
        public bool IsSelected { get { return _isSelected; } set { SetProperty(ref _isSelected, value); } }
        public bool? IsChecked { get { return _isChecked; } set { SetProperty(ref _isChecked, value); } }
        public bool IsCheckable { get { return _isCheckable; } set { SetProperty(ref _isCheckable, value); } }
        public bool IsExpanded { get { return _isExpanded; } set { SetProperty(ref _isExpanded, value); } }
        public bool IsHidden { get { return _isHidden; } set { SetProperty(ref _isHidden, value); } }
        public bool IsLeaf { get { return _isLeaf; } set { SetProperty(ref _isLeaf, value); } }
        public bool CanEdit { get { return _canEdit; } set { SetProperty(ref _canEdit, value); } }
        public MeasurementInfo MeasurementInfo { get { return _measurementInfo; } set { SetProperty(ref _measurementInfo, value); } }
        public object Tag { get { return _tag; } set { SetProperty(ref _tag, value); } }

        // The names the sources module (008) builds its tree with.
        public string Name { get { return Text; } set { Text = value; } }
        public object Icon { get { return Image; } set { Image = value; } }
        public object DataItem { get { return Tag; } set { Tag = value; } }
        public ObservableCollection<TreeItem> TreeItems { get { return Children; } }

        /// <summary>Shown highlighted (bold) in the tree.</summary>
        public bool IsHighlighted { get; set; }

        /// <summary>Whether the tree sorts the item's children; when false they keep the order they were added in.</summary>
        public bool IsSortEnabled { get; set; }
    }
}
