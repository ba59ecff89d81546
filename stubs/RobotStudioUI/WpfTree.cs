// Stand-in for the host program's WPF UI assembly (DRAVEVIO RobotStudio): a tree of nodes, its model and a tree view.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudio.UI
{
    public enum DropTargetFeedback { None, Move, Copy }
    public enum DisplayOrder { Sorted, NodeInsertOrder }

    public class WpfTreeNodeCollection : ObservableCollection<WpfTreeNode>
    {
        public DisplayOrder DisplayOrder { get; set; }
    }

    public class WpfTreeNode : INotifyPropertyChanged
    {
        private string _text, _toolTip;
        private ImageSource _image;
        private bool _expanded, _selected;

        public WpfTreeNode()
        {
            Children = new WpfTreeNodeCollection();
            Children.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null) foreach (WpfTreeNode n in e.NewItems) n.Parent = this;
                if (e.OldItems != null) foreach (WpfTreeNode n in e.OldItems) if (n.Parent == this) n.Parent = null;
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public WpfTreeNode Parent { get; private set; }
        public WpfTreeNodeCollection Children { get; }
        /// <summary>The tree model the node belongs to.</summary>
        public TreeModel Model { get; internal set; }
        public bool StartExpanded { get; set; }
        public object Tag { get; set; }
        public string Text { get { return _text; } set { _text = value; OnPropertyChanged("Text"); } }
        public string ToolTip { get { return _toolTip; } set { _toolTip = value; OnPropertyChanged("ToolTip"); } }
        public ImageSource Image { get { return _image; } set { _image = value; OnPropertyChanged("Image"); } }
        public bool IsExpanded { get { return _expanded; } set { _expanded = value; OnPropertyChanged("IsExpanded"); } }
        public bool IsSelected { get { return _selected; } set { _selected = value; OnPropertyChanged("IsSelected"); } }
        /// <summary>The caption row drawn above the node's children.</summary>
        public WpfTreeHeader Header { get; set; }

        public void Remove()
        {
            Parent?.Children.Remove(this);
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>A tree node with a check box; null is the part-checked state.</summary>
    public class WpfCheckedTreeNode : WpfTreeNode
    {
        private bool? _checked = false;
        public bool CheckBoxEnabled { get; set; } = true;
        public bool? IsChecked { get { return _checked; } set { _checked = value; OnPropertyChanged("IsChecked"); } }
    }

    public class WpfTreeHeader
    {
        public WpfTreeHeader(string text, int imageIndex, ImageSource image) { Text = text; ImageIndex = imageIndex; Image = image; }
        public string Text { get; set; }
        public int ImageIndex { get; }
        public ImageSource Image { get; }
    }

    public class TreeModel
    {
        public TreeModel()
        {
            Root = new WpfTreeNode();
            ExpandedNodes = new ObservableCollection<TreeNodeEx>();
            Watch(Root);
        }

        public event PropertyChangedEventHandler NodePropertyChanged;
        public WpfTreeNode Root { get; }
        public ObservableCollection<TreeNodeEx> ExpandedNodes { get; }
        public bool ExpandRootNodes { get; set; }
        public IEnumerable<WpfTreeNode> SelectedNodes { get { return All(Root).Where(n => n.IsSelected); } }

        public IEnumerable<object> GetSelectedObjects() { return SelectedNodes.Cast<object>(); }

        private static IEnumerable<WpfTreeNode> All(WpfTreeNode node)
        {
            foreach (WpfTreeNode c in node.Children)
            {
                yield return c;
                foreach (WpfTreeNode d in All(c)) yield return d;
            }
        }

        private void Watch(WpfTreeNode node)
        {
            node.Model = this;
            node.Children.CollectionChanged += Children_CollectionChanged;
            node.PropertyChanged += Node_PropertyChanged;
            foreach (WpfTreeNode c in node.Children) Watch(c);
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null) foreach (WpfTreeNode n in e.NewItems) Watch(n);
            if (e.OldItems != null) foreach (WpfTreeNode n in e.OldItems) n.PropertyChanged -= Node_PropertyChanged;
            RefreshExpanded();
        }

        private void Node_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsExpanded") RefreshExpanded();
            NodePropertyChanged?.Invoke(sender, e);
        }

        /// <summary>Lists the nodes the view shows: the root's children and the children of every expanded shown node.</summary>
        private void RefreshExpanded()
        {
            ExpandedNodes.Clear();
            AddShown(Root, null);
        }

        private void AddShown(WpfTreeNode node, TreeNodeEx parent)
        {
            foreach (WpfTreeNode c in node.Children.ToList())
            {
                TreeNodeEx ex = new TreeNodeEx(c, parent);
                ExpandedNodes.Add(ex);
                if (c.IsExpanded || (parent == null && ExpandRootNodes)) AddShown(c, ex);
            }
        }
    }

    public class WpfTreeModel : TreeModel
    {
        protected virtual DropTargetFeedback GetDropTargetFeedback(object target, object[] draggedObjects, bool copy) { return DropTargetFeedback.None; }
        protected virtual void Drop(object target, object[] draggedObjects, bool copy) { }
    }

    public class WpfTreeView : TreeView
    {
        private TreeModel _model;
        public WpfTreeView() { Columns = new GridViewColumnCollection(); }
        public GridViewColumnCollection Columns { get; }
        public object FirstColumnHeader { get; set; }
        public TreeModel TreeModel { get { return _model; } set { _model = value; Refresh(); } }
        public void Refresh() { ItemsSource = _model?.Root.Children; }
        public void Refresh(object node) => Refresh();
        public void RenameSelectedNode() { foreach (TreeNodeEx n in _model.ExpandedNodes.Where(x => ((WpfTreeNode)x.Object).IsSelected)) n.IsEditing = true; }
        public object GetObjectFromElement(DependencyObject element) { return (element as FrameworkElement)?.DataContext; }
    }
}

namespace RobotStudio.API.Internal
{
    /// <summary>A node as the view shows it: the node object with its place among the expanded nodes.</summary>
    public class TreeNodeEx
    {
        public TreeNodeEx(DRAVEVIO.Robotics.RobotStudio.UI.WpfTreeNode node, TreeNodeEx parent) { Object = node; Parent = parent; }
        public object Object { get; }
        public TreeNodeEx Parent { get; }
        private DRAVEVIO.Robotics.RobotStudio.UI.WpfTreeNode Node => (DRAVEVIO.Robotics.RobotStudio.UI.WpfTreeNode)Object;
        public string Text => Node.Text;
        public string EditText { get => Node.Text; set => Node.Text = value; }
        public bool IsEditing { get; set; }
        public bool IsExpanded { get => Node.IsExpanded; set => Node.IsExpanded = value; }
        public bool IsSelected { get => Node.IsSelected; set => Node.IsSelected = value; }
        public System.Windows.Media.ImageSource Image { get => Node.Image; set => Node.Image = value; }
        public System.Windows.FontWeight FontWeight { get; set; } = System.Windows.FontWeights.Normal;
        public System.Windows.Media.Brush Foreground { get; set; } = System.Windows.Media.Brushes.Black;
    }
}
