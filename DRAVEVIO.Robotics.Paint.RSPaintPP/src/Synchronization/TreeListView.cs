/*
 * Shows a checkable, multi-column tree of nodes built from NodeDetails. It has editable Module,
 * Storage class and Inline dropdowns and a Local column. On construction it gathers module names
 * from the active station's IRC5 controllers and tasks into the Module dropdown, and it rebuilds
 * that dropdown each time the Module editor opens. Callers build the tree in order: CreateRootNode
 * selects the new root, CreateChildNode appends under SelectedNode and can descend into the new
 * node, and SelectParentNode climbs back up. Checking a node pushes its state down to all
 * descendants and then recomputes the ancestors from their children. Conversion helpers map RAPID
 * storage types to and from the keywords shown in the Storage class column.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using System.Windows.Forms.TreeListView;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.UI;
using System.Windows.Forms.TreeListView.Tree.NodeControls;
using System.Windows.Forms.TreeListView.Tree;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization
{
    public class TreeListView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing model whose Nodes collection holds the root nodes. CreateRootNode adds to it and
        /// asks it for the path used to select the node in _tree.
        /// </summary>
        private TreeModel _model = null;
        private IContainer components;
        private TreeViewAdv _tree;
        private NodeCheckBox _nodeCheckBox;
        private NodeStateIcon _icon;
        private NodeTextBox _nodeTextBox;
        private NodeTextBox _name;
        private NodeTextBox _local;
        private NodeComboBox _storageClass;
        private NodeComboBox _inline;
        /// <summary>
        /// Editable dropdown bound to each node's Module property. Its items are rebuilt from
        /// ModuleList whenever its editor opens.
        /// </summary>
        private NodeComboBox _module;

        /// <summary>
        /// Working list of module names. GetModuleList replaces it with a fresh list, and
        /// FillModuleList merges it with the current dropdown items, sorts it and copies it into
        /// the dropdown.
        /// </summary>
        public List<string> ModuleList
        {
            get;
            set;
        }

        /// <summary>
        /// The only two values offered by the Inline column editor.
        /// </summary>
        private string[] inlineList = { "TRUE", "FALSE" };

        public TreeListView()
        {
            // Must run first, because the following steps set dropdown items on the node controls
            // it creates.
            InitializeComponent();
            // Runs before FillModuleList because FillModuleList reads ModuleList.
            GetModuleList();
            FillModuleList();
            // The storage class editor gets two lists: the two-entry PERS/TASK PERS list through
            // DropDownItemsDataDeclaration, and the full four-keyword list as its regular items.
            _storageClass.DropDownItemsDataDeclaration = GetStorageTypeListForWorkobjects();
            _storageClass.DropDownItems = GetStorageTypeList();
            _inline.DropDownItems = inlineList;
            _model = new TreeModel();
            _tree.Model = _model;
            // Resets the list after the dropdown was filled. The dropdown keeps the gathered names
            // while ModuleList starts empty, and _module_EditorShowing gathers the names again.
            ModuleList = new List<string>();
            BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Merges the names already in the dropdown into ModuleList, so names offered earlier are
        /// never dropped. It then sorts the list and writes it back as an array.
        /// </summary>
        private void FillModuleList()
        {
            string[] moduleArray = null;
            int i = 0;
            if (_module.DropDownItems != null)
            {
                foreach (string item in _module.DropDownItems)
                {
                    if (!ModuleList.Contains(item))
                    {
                        ModuleList.Add(item);
                    }
                }
            }

            // Example: dropdown {"B","A"} merged into ModuleList {"C","A"} gives {"C","A","B"},
            // which sorts to {"A","B","C"}.
            ModuleList.Sort();

            // Grows the array one slot per name. If ModuleList is empty, moduleArray stays null
            // and the dropdown receives null.
            foreach (string item in ModuleList)
            {
                Array.Resize(ref moduleArray, i + 1);
                moduleArray[i] = item;
                i++;
            }
            _module.DropDownItems = moduleArray;
        }

        /// <summary>
        /// Starts a new list each call, then adds unique module names from every task of every IRC5
        /// controller in the active station.
        /// </summary>
        private void GetModuleList()
        {
            ModuleList = new List<string>();
            DRAVEVIO.Robotics.Controllers.RapidDomain.Module[] currModuleList = null;
            // If the active project is not a Station, station is null. The first loop then throws
            // and the empty catch leaves the list empty.
            Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;

            try
            {
                foreach (RsIrc5Controller rsController in station.Irc5Controllers)
                {
                    // Builds a controller object from the SystemId parsed as a Guid. A value that
                    // does not parse throws and ends the whole scan.
                    DRAVEVIO.Robotics.Controllers.Controller controller = new DRAVEVIO.Robotics.Controllers.Controller(new Guid(rsController.SystemId));

                    foreach (RsTask task in rsController.Tasks)
                    {
                        try
                        {
                        // Only connected controllers are asked for their RAPID modules.
                        // Disconnected ones still contribute the station-side names below.
                        if (controller != null && controller.Connected)
                        {
                            currModuleList = controller.Rapid.GetTask(task.Name).GetModules();
                            foreach (DRAVEVIO.Robotics.Controllers.RapidDomain.Module module in currModuleList)
                            {
                                // Encoded modules are skipped. A name shared by several tasks or
                                // controllers is added once.
                                if (!ModuleList.Contains(module.Name) && !module.IsEncoded)
                                {
                                    ModuleList.Add(module.Name);
                                }
                            }
                        }
                        // These names come from the station's own task data, so they are gathered
                        // even without a controller connection.
                        foreach (RsPathProcedure procedure in task.PathProcedures)
                        {
                            if (!ModuleList.Contains(procedure.ModuleName))
                            {
                                ModuleList.Add(procedure.ModuleName);
                            }
                        }

                        if (task.ActiveWorkObject != null && !ModuleList.Contains(task.ActiveWorkObject.ModuleName))
                        {
                            ModuleList.Add(task.ActiveWorkObject.ModuleName);
                        }

                        if (task.ActiveTool != null && !ModuleList.Contains(task.ActiveTool.ModuleName))
                        {
                            ModuleList.Add(task.ActiveTool.ModuleName);
                        }
                        }
                        catch (Exception ex)
                        {
                            PaintAddin.OutputLog(LogMessageSeverity.Error, ex.Message);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Keywords offered for ordinary data. They match the strings produced by ShowStorageType.
        /// </summary>
        private string[] GetStorageTypeList()
        {
            string[] storageType = { "CONST", "PERS", "TASK PERS", "VAR" };
            return storageType;
        }

        /// <summary>
        /// Restricted set given to the storage class editor as its DropDownItemsDataDeclaration
        /// list.
        /// </summary>
        private string[] GetStorageTypeListForWorkobjects()
        {
            string[] storageType = { "PERS", "TASK PERS" };
            return storageType;
        }

        #region Node Operation

        /// <summary>
        /// Adds a top-level node and makes it the current node in both _tree and SelectedNode, so
        /// the following CreateChildNode calls attach beneath it.
        /// </summary>
        public void CreateRootNode(NodeDetails nodeDetails)
        {
            Node node = new Node(nodeDetails);
            _model.Nodes.Add(node);
            _tree.SelectedNode = _tree.FindNode(_model.GetPath(node));
            SelectedNode = node;
        }


        /// <summary>
        /// Does nothing unless _tree has a selection, which CreateRootNode provides. The node is
        /// added under SelectedNode. With KeepAsSelected set, later children nest under the new
        /// node instead of its parent.
        /// </summary>
        public void CreateChildNode(NodeDetails nodeDetails)
        {
            if (_tree.SelectedNode != null)
            {
                Node newNode = new Node(nodeDetails);
                SelectedNode.Nodes.Add(newNode);
                if (nodeDetails.KeepAsSelected)
                {
                    SelectedNode = newNode;
                }
            }
        }

        /// <summary>
        /// Moves SelectedNode one level up so later children go to the parent. On a root node, or
        /// with nothing selected, it leaves SelectedNode unchanged.
        /// </summary>
        public void SelectParentNode()
        {
            if (SelectedNode != null && SelectedNode.Parent != null)
            {
                SelectedNode = SelectedNode.Parent;
            }
        }

        public void ExpandAll()
        {
            _tree.ExpandAll();
        }

        /// <summary>
        /// Insertion point for CreateChildNode. It is tracked separately from _tree.SelectedNode,
        /// and only CreateRootNode sets both.
        /// </summary>
        public Node SelectedNode
        { get; set; }
        #endregion

        /// <summary>
        /// Propagates a checkbox change down to the whole subtree and then up through the
        /// ancestors. Errors are logged instead of thrown.
        /// </summary>
        private void _nodeCheckBox_CheckStateChanged(object sender, TreePathEventArgs e)
        {
            try
            {
                IList<Node> nodesWithChildren = new List<Node>();
                Node parentNode = (Node)e.Path.LastNode;
                CheckState parentNodeCheckState = parentNode.CheckState;
                // A node clicked into the indeterminate state is forced to Unchecked, so the
                // subtree never receives Indeterminate.
                if (parentNode.CheckState == CheckState.Indeterminate)
                {
                    parentNode.CheckState = CheckState.Unchecked;
                    parentNodeCheckState = CheckState.Unchecked;
                }
                // The collected list includes the clicked node itself, so the loop below also
                // reapplies its own state.
                GetChildNodes(nodesWithChildren, (Node)e.Path.LastNode);

                foreach (Node item in nodesWithChildren)
                {
                    item.CheckState = parentNodeCheckState;
                }
                // Ancestors are updated last, after the subtree holds its final state.
                GetParentNodes((Node)e.Path.LastNode);
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "", ex.Message);
            }
        }

        /// <summary>
        /// Adds parentNode and then all its descendants depth-first, in pre-order. Example: A with
        /// children B (child C) and D yields A, B, C, D.
        /// </summary>
        public void GetChildNodes(IList<Node> nodesWithChildren, Node parentNode)
        {
            nodesWithChildren.Add(parentNode);
            foreach (Node currNode in parentNode.Nodes)
            {
                GetChildNodes(nodesWithChildren, currNode);
            }
        }

        /// <summary>
        /// Recomputes each node's state from its direct children, starting at the given node and
        /// moving one parent up per pass. Any exception ends the walk silently.
        /// </summary>
        private void GetParentNodes(Node parentNode)
        {
            try
            {
                Node currNode = parentNode;
                do
                {
                    bool isNodeChecked = false;
                    bool isNodeUnchecked = false;
                    bool isNodeIndeterminate = false;
                    foreach (Node nestedNode in currNode.Nodes)
                    {
                        if (nestedNode.CheckState == CheckState.Checked)
                        {
                            isNodeChecked = true;
                        }
                        else if (nestedNode.CheckState == CheckState.Unchecked)
                        {
                            isNodeUnchecked = true;
                        }
                        else if (nestedNode.CheckState == CheckState.Indeterminate)
                        {
                            isNodeIndeterminate = true;
                        }
                    }
                    // A node without children keeps its own state.
                    if (!isNodeChecked && !isNodeUnchecked && !isNodeIndeterminate)
                    {
                        currNode.CheckState = currNode.CheckState;
                    }
                    else if (isNodeChecked && !isNodeUnchecked && (!isNodeIndeterminate))
                    {
                        currNode.CheckState = CheckState.Checked;
                    }
                    else if (!isNodeChecked && isNodeUnchecked && !isNodeIndeterminate)
                    {
                        currNode.CheckState = CheckState.Unchecked;
                    }
                    else if (!isNodeChecked && !isNodeChecked && (isNodeIndeterminate))
                    {
                        currNode.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        // Mixed children, for example one Checked and one Unchecked, make the node
                        // Indeterminate.
                        currNode.CheckState = CheckState.Indeterminate;
                    }
                    currNode = currNode.Parent;
                }
                while (currNode.Parent != null);
            }
            catch { }
        }


        private void _tree_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the Module dropdown just before it opens, so modules added since the last
        /// refresh appear.
        /// </summary>
        private void _module_EditorShowing(object sender, CancelEventArgs e)
        {
            GetModuleList();
            FillModuleList();
        }

        #region Convert Types
        /// <summary>
        /// Maps a RAPID storage type to the keyword shown in the Storage class column. A value not
        /// listed yields an empty string.
        /// </summary>
        public string ShowStorageType(RapidStorageType storageType)
        {
            string type = string.Empty;
            switch (storageType)
            {
                case RapidStorageType.Constant:
                    type = "CONST";
                    break;
                case RapidStorageType.Invalid:
                    type = "INV";
                    break;
                case RapidStorageType.Persistent:
                    type = "PERS";
                    break;
                case RapidStorageType.TaskPersistent:
                    type = "TASK PERS";
                    break;
                case RapidStorageType.Variable:
                    type = "VAR";
                    break;
            }
            return type;
        }

        /// <summary>
        /// Same mapping, keyed on the enum member names as text. Example: "TaskPersistent" becomes
        /// "TASK PERS". Any other text yields an empty string.
        /// </summary>
        public string ShowStorageType(string storageType)
        {
            string type = string.Empty;
            switch (storageType)
            {
                case "Constant":
                    type = "CONST";
                    break;
                case "Invalid":
                    type = "INV";
                    break;
                case "Persistent":
                    type = "PERS";
                    break;
                case "TaskPersistent":
                    type = "TASK PERS";
                    break;
                case "Variable":
                    type = "VAR";
                    break;
            }
            return type;
        }

        /// <summary>
        /// Reverse of ShowStorageType. The match is case-sensitive, and unmatched text falls back
        /// to Constant. Example: "TASK PERS" gives TaskPersistent, while "task pers" gives
        /// Constant.
        /// </summary>
        public RapidStorageType GetStorageType(string storageType)
        {
            RapidStorageType type = RapidStorageType.Constant;
            switch (storageType)
            {
                case "CONST":
                    type = RapidStorageType.Constant;
                    break;
                case "INV":
                    type = RapidStorageType.Invalid;
                    break;
                case "PERS":
                    type = RapidStorageType.Persistent;
                    break;
                case "TASK PERS":
                    type = RapidStorageType.TaskPersistent;
                    break;
                case "VAR":
                    type = RapidStorageType.Variable;
                    break;
            }
            return type;
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal and only if it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeListView.Tree.TreeColumn treeColumn1 = new System.Windows.Forms.TreeListView.Tree.TreeColumn();
            System.Windows.Forms.TreeListView.Tree.TreeColumn treeColumn2 = new System.Windows.Forms.TreeListView.Tree.TreeColumn();
            System.Windows.Forms.TreeListView.Tree.TreeColumn treeColumn3 = new System.Windows.Forms.TreeListView.Tree.TreeColumn();
            System.Windows.Forms.TreeListView.Tree.TreeColumn treeColumn4 = new System.Windows.Forms.TreeListView.Tree.TreeColumn();
            System.Windows.Forms.TreeListView.Tree.TreeColumn treeColumn5 = new System.Windows.Forms.TreeListView.Tree.TreeColumn();
            this._nodeCheckBox = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeCheckBox();
            this._tree = new System.Windows.Forms.TreeListView.Tree.TreeViewAdv();
            this._icon = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeStateIcon();
            this._nodeTextBox = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeTextBox();
            this._name = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeTextBox();
            this._module = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeComboBox();
            this._local = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeTextBox();
            this._storageClass = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeComboBox();
            this._inline = new System.Windows.Forms.TreeListView.Tree.NodeControls.NodeComboBox();
            this.SuspendLayout();
            // 
            // _nodeCheckBox
            // 
            this._nodeCheckBox.DataPropertyName = "CheckState";
            this._nodeCheckBox.CheckStateChanged += new System.EventHandler<System.Windows.Forms.TreeListView.Tree.TreePathEventArgs>(this._nodeCheckBox_CheckStateChanged);
            // 
            // _tree
            // 
            this._tree.AllowDrop = true;
            this._tree.BackColor = System.Drawing.SystemColors.Window;
            treeColumn1.Header = "Name";
            treeColumn1.Width = 230;
            treeColumn2.Header = "Module";
            treeColumn2.Width = 120;
            treeColumn3.Header = "Local";
            treeColumn3.Width = 40;
            treeColumn4.Header = "Storage class";
            treeColumn4.Width = 100;
            treeColumn5.Header = "Inline";
            treeColumn5.Width = 60;
            this._tree.Columns.Add(treeColumn1);
            this._tree.Columns.Add(treeColumn2);
            this._tree.Columns.Add(treeColumn3);
            this._tree.Columns.Add(treeColumn4);
            this._tree.Columns.Add(treeColumn5);
            this._tree.Cursor = System.Windows.Forms.Cursors.Default;
            this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tree.DragDropMarkColor = System.Drawing.Color.Black;
            this._tree.FullRowSelect = true;
            this._tree.HideSelection = true;
            this._tree.LineColor = System.Drawing.SystemColors.ControlDark;
            this._tree.LoadOnDemand = true;
            this._tree.Location = new System.Drawing.Point(0, 0);
            this._tree.Model = null;
            this._tree.Name = "_tree";
            this._tree.NodeControls.Add(this._nodeCheckBox);
            this._tree.NodeControls.Add(this._icon);
            this._tree.NodeControls.Add(this._nodeTextBox);
            this._tree.NodeControls.Add(this._name);
            this._tree.NodeControls.Add(this._module);
            this._tree.NodeControls.Add(this._local);
            this._tree.NodeControls.Add(this._storageClass);
            this._tree.NodeControls.Add(this._inline);
            this._tree.RowHeight = 20;
            this._tree.SelectedNode = null;
            this._tree.SelectionMode = System.Windows.Forms.TreeListView.Tree.TreeSelectionMode.MultiSameParent;
            this._tree.ShowLines = false;
            this._tree.ShowNodeToolTips = true;
            this._tree.Size = new System.Drawing.Size(458, 435);
            this._tree.TabIndex = 0;
            this._tree.Text = "treeViewAdv1";
            this._tree.UseColumns = true;
            this._tree.MouseClick += new System.Windows.Forms.MouseEventHandler(this._tree_MouseClick);
            // 
            // _icon
            // 
            this._icon.DataPropertyName = "Icon";
            // 
            // _nodeTextBox
            // 
            this._nodeTextBox.DataPropertyName = "Text";
            // 
            // _name
            // 
            this._name.DataPropertyName = "Name";
            // 
            // _module
            // 
            this._module.AllowUpdateDropdownList = true;
            this._module.Column = 1;
            this._module.CurrentNode = null;
            this._module.DataPropertyName = "Module";
            this._module.EditEnabled = true;
            this._module.SelectedItem = null;
            this._module.EditorShowing += new System.ComponentModel.CancelEventHandler(this._module_EditorShowing);
            // 
            // _local
            // 
            this._local.Column = 2;
            this._local.DataPropertyName = "Local";
            // 
            // _storageClass
            // 
            this._storageClass.AllowUpdateDropdownList = false;
            this._storageClass.Column = 3;
            this._storageClass.CurrentNode = null;
            this._storageClass.DataPropertyName = "StorageClass";
            this._storageClass.EditEnabled = true;
            this._storageClass.SelectedItem = null;
            // 
            // _inline
            // 
            this._inline.AllowUpdateDropdownList = false;
            this._inline.Column = 4;
            this._inline.CurrentNode = null;
            this._inline.DataPropertyName = "Inline";
            this._inline.EditEnabled = true;
            this._inline.SelectedItem = null;
            // 
            // TreeListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tree);
            this.Name = "TreeListView";
            this.Size = new System.Drawing.Size(458, 435);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

    }
}
