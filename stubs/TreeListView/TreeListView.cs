// Stand-in for the tree-list WinForms control library (System.Windows.Forms.TreeListView): a tree with check boxes and columns drawn by a plain TreeView.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.TreeListView.Tree.NodeControls;

namespace System.Windows.Forms.TreeListView.Tree
{
    public enum TreeSelectionMode { Single, Multi, MultiSameParent }

    /// <summary>What a node is made from.</summary>
    public class NodeDetails
    {
        public string NodeName { get; set; }
        public string Module { get; set; }
        public string Local { get; set; }
        public string Storage { get; set; }
        public string Inline { get; set; }
        public CheckState CheckState { get; set; }
        public bool KeepAsSelected { get; set; }
        public Image Icon { get; set; }
        public bool AllowEdit { get; set; }
        public string NodeType { get; set; }
    }

    public class NodeCollection : Collection<Node>
    {
        private readonly Node _owner;
        internal NodeCollection(Node owner) { _owner = owner; }
        protected override void InsertItem(int index, Node item) { item.Parent = _owner; base.InsertItem(index, item); _owner.OnChanged(); }
        protected override void RemoveItem(int index) { this[index].Parent = null; base.RemoveItem(index); _owner.OnChanged(); }
        protected override void ClearItems() { foreach (Node n in this) n.Parent = null; base.ClearItems(); _owner.OnChanged(); }
    }

    /// <summary>A row of the tree; the node controls show its properties by name.</summary>
    public class Node
    {
        private CheckState _checkState;
        internal TreeModel Model;

        public Node() { Nodes = new NodeCollection(this); }
        public Node(NodeDetails details) : this()
        {
            Text = details.NodeName; Name = details.NodeName; Module = details.Module; Local = details.Local; StorageClass = details.Storage;
            Inline = details.Inline; _checkState = details.CheckState; Icon = details.Icon; AllowEdit = details.AllowEdit; NodeType = details.NodeType;
        }

        public NodeCollection Nodes { get; }
        public Node Parent { get; internal set; }
        public string Text { get; set; }
        public string Name { get; set; }
        public string Module { get; set; }
        public string Local { get; set; }
        public string StorageClass { get; set; }
        public string Inline { get; set; }
        public Image Icon { get; set; }
        public bool AllowEdit { get; set; }
        public string NodeType { get; set; }
        public object Tag { get; set; }
        public bool IsChecked => _checkState == CheckState.Checked;
        public CheckState CheckState { get => _checkState; set { _checkState = value; OnChanged(); } }

        internal TreeModel FindModel() { Node n = this; while (n.Parent != null) n = n.Parent; return n.Model; }
        internal void OnChanged() => FindModel()?.OnStructureChanged();
        public override string ToString() => Text;
    }

    public class TreePath
    {
        public TreePath(object[] path) { FullPath = path; }
        public object[] FullPath { get; }
        public object LastNode => FullPath.Length > 0 ? FullPath[FullPath.Length - 1] : null;
    }

    public class TreePathEventArgs : EventArgs
    {
        public TreePathEventArgs(TreePath path) { Path = path; }
        public TreePath Path { get; }
    }

    /// <summary>The nodes shown by a tree; the top nodes hang under a hidden root.</summary>
    public class TreeModel
    {
        public TreeModel() { Root = new Node { Model = this }; }
        public Node Root { get; }
        public NodeCollection Nodes => Root.Nodes;
        public event EventHandler StructureChanged;
        internal void OnStructureChanged() => StructureChanged?.Invoke(this, EventArgs.Empty);

        public TreePath GetPath(Node node)
        {
            var path = new List<object>();
            for (Node n = node; n != null && n != Root; n = n.Parent) path.Insert(0, n);
            return new TreePath(path.ToArray());
        }
    }

    public class TreeColumn
    {
        public string Header { get; set; }
        public int Width { get; set; }
    }

    /// <summary>A shown node of the tree.</summary>
    public class TreeNodeAdv
    {
        internal TreeNodeAdv(Node node) { Tag = node; }
        public Node Tag { get; }
    }

    public class TreeViewAdv : UserControl
    {
        private readonly TreeView _view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private TreeModel _model;
        private bool _filling;

        public TreeViewAdv()
        {
            Controls.Add(_view);
            _view.AfterCheck += (s, e) =>
            {
                if (_filling) return;
                var node = (Node)e.Node.Tag;
                node.CheckState = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
                foreach (NodeCheckBox box in NodeControls.OfType<NodeCheckBox>()) box.OnCheckStateChanged(new TreePathEventArgs(_model.GetPath(node)));
            };
            _view.NodeMouseDoubleClick += (s, e) => EditNode((Node)e.Node.Tag, e.Node.Bounds);
        }

        public Collection<TreeColumn> Columns { get; } = new Collection<TreeColumn>();
        public Collection<NodeControl> NodeControls { get; } = new Collection<NodeControl>();
        public TreeNodeAdv SelectedNode { get; set; }
        public Color DragDropMarkColor { get; set; }
        public bool FullRowSelect { get => _view.FullRowSelect; set => _view.FullRowSelect = value; }
        public bool HideSelection { get; set; }
        public Color LineColor { get => _view.LineColor; set => _view.LineColor = value; }
        public bool LoadOnDemand { get; set; }
        public int RowHeight { get => _view.ItemHeight; set => _view.ItemHeight = value; }
        public TreeSelectionMode SelectionMode { get; set; }
        public bool ShowLines { get => _view.ShowLines; set => _view.ShowLines = value; }
        public bool ShowNodeToolTips { get => _view.ShowNodeToolTips; set => _view.ShowNodeToolTips = value; }
        public bool UseColumns { get; set; }

        public TreeModel Model
        {
            get => _model;
            set { if (_model != null) _model.StructureChanged -= ModelChanged; _model = value; if (_model != null) _model.StructureChanged += ModelChanged; Fill(); }
        }

        public TreeNodeAdv FindNode(TreePath path) => path.LastNode is Node n ? new TreeNodeAdv(n) : null;

        public void ExpandAll() => _view.ExpandAll();

        private void ModelChanged(object sender, EventArgs e) => Fill();

        /// <summary>Shows the model: one row per node, the column values after the name.</summary>
        private void Fill()
        {
            _filling = true;
            _view.CheckBoxes = NodeControls.OfType<NodeCheckBox>().Any();
            _view.BeginUpdate();
            _view.Nodes.Clear();
            if (_model != null) AddNodes(_view.Nodes, _model.Nodes);
            _view.ExpandAll();
            _view.EndUpdate();
            _filling = false;
        }

        private void AddNodes(TreeNodeCollection target, IEnumerable<Node> nodes)
        {
            foreach (Node node in nodes)
            {
                var values = NodeControls.OfType<BindableControl>().Where(c => c.Column > 0).OrderBy(c => c.Column).Select(c => c.GetValue(node) as string);
                var item = new TreeNode(string.Join("    ", new[] { node.Text }.Concat(values.Where(v => !string.IsNullOrEmpty(v))))) { Tag = node, Checked = node.IsChecked };
                target.Add(item);
                AddNodes(item.Nodes, node.Nodes);
            }
        }

        /// <summary>A double click on an editable node offers the drop-down values of its editable columns.</summary>
        private void EditNode(Node node, Rectangle bounds)
        {
            if (!node.AllowEdit) return;
            var menu = new ContextMenuStrip();
            foreach (NodeComboBox box in NodeControls.OfType<NodeComboBox>().Where(c => c.EditEnabled))
            {
                var args = new CancelEventArgs();
                box.OnEditorShowing(args);
                if (args.Cancel || box.DropDownItems == null) continue;
                var sub = new ToolStripMenuItem(box.DataPropertyName);
                foreach (object value in box.DropDownItems)
                    sub.DropDownItems.Add(value.ToString(), null, (s, e) => { box.SetValue(node, ((ToolStripItem)s).Text); Fill(); });
                menu.Items.Add(sub);
            }
            if (menu.Items.Count > 0) menu.Show(_view, bounds.Location);
        }
    }
}

namespace System.Windows.Forms.TreeListView.Tree.NodeControls
{
    public abstract class NodeControl : Component { }

    /// <summary>A node control that shows the node property named by DataPropertyName.</summary>
    public abstract class BindableControl : NodeControl
    {
        public string DataPropertyName { get; set; }
        public int Column { get; set; }
        internal object GetValue(Node node) => typeof(Node).GetProperty(DataPropertyName)?.GetValue(node);
        internal void SetValue(Node node, object value) => typeof(Node).GetProperty(DataPropertyName)?.SetValue(node, value);
    }

    public class NodeCheckBox : BindableControl
    {
        public event EventHandler<TreePathEventArgs> CheckStateChanged;
        internal void OnCheckStateChanged(TreePathEventArgs e) => CheckStateChanged?.Invoke(this, e);
    }

    public class NodeStateIcon : BindableControl { }

    public class NodeTextBox : BindableControl { }

    public class NodeComboBox : BindableControl
    {
        public bool AllowUpdateDropdownList { get; set; }
        public Node CurrentNode { get; set; }
        public bool EditEnabled { get; set; }
        public object SelectedItem { get; set; }
        public object[] DropDownItems { get; set; }
        /// <summary>The values offered for data declarations (work objects, tools).</summary>
        public object[] DropDownItemsDataDeclaration { get; set; }
        public event CancelEventHandler EditorShowing;
        internal void OnEditorShowing(CancelEventArgs e) => EditorShowing?.Invoke(this, e);
    }
}
