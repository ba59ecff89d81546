/*
 * Extends the Windows Forms tree view with its own selection list, which replaces the built-in
 * single selection. Selected nodes get the system highlight colors and are mirrored into the
 * RobotStudio scene selection. Mouse presses and AfterSelect route through the Ctrl and Shift
 * handlers, which keep the list to nodes of one level under one parent. Those handlers then call
 * SelectNodeInGraphics to push workpiece components or panel parts into the global selection.
 * Handlers on the global selection feed picks and clears made in the 3D view back into the list.
 * Dragging a panel node drops the whole selection list onto a workpiece or panel, where it is
 * moved, copied or merged after a Yes in a message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;



using System.Collections.Generic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows
{

    /// <summary>
    /// Every node handled here is cast to PntPanel, so a node of another type becomes null in the
    /// selection handlers and is ignored by SelectNode and SelectNodeInGraphics.
    /// </summary>
    public class PPPCustomTreeView : TreeView
    {

        /// <summary>
        /// Nodes chosen in the tree, in selection order; index 0 is the anchor that a Shift range
        /// starts from and what SingleSelectedNode returns. The list is null until
        /// InitializeDataMembers runs.
        /// </summary>
        List<PntPanel> selectionList;
        /// <summary>
        /// Ends of the last Shift range, kept only in fields and overwritten on each range
        /// selection.
        /// </summary>
        PntPanel shiftStartNode = null;
        PntPanel shiftEndNode = null;
        /// <summary>
        /// Only left and right presses change this flag, so other buttons keep the last value;
        /// OnAfterSelect applies the Ctrl/Shift logic only while it is true.
        /// </summary>
        bool bMouseLeftClick;
        bool multipleNodesSelection;
        DRAVEVIO.Robotics.RobotStudio.Stations.Station station;
        /// <summary>
        /// Designer container; nothing assigns it here, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public PPPCustomTreeView()
        {
            // Only true is set here, and it comes before InitializeEdit: false would run
            // DeselsectAllNodes, which reads the list before InitializeDataMembers has created it.
            this.MultiSelection = true;
            InitializeComponent();
            InitializeEdit();
        }
        /// <summary>
        /// Reads the global modifier state at the moment of the call, not the state stored in any
        /// event, so the result reflects the keys held right now.
        /// </summary>
        bool IsCtrlDown
        {
            get { return ((Control.ModifierKeys & Keys.Control) > 0); }
        }
        bool IsShiftDown
        {
            get { return ((Control.ModifierKeys & Keys.Shift) > 0); }
        }
        /// <summary>
        /// Builds the list and hooks the selection events only in multi-selection mode; an
        /// exception is logged and swallowed, which can leave selectionList null.
        /// </summary>
        private void InitializeEdit()
        {
            try
            {
                if (this.MultiSelection)
                {
                    InitializeDataMembers();
                }
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        private void InitializeDataMembers()
        {
            // Read once at construction; the value is null when the active project is not a
            // Station.
            this.station = Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station;
            this.selectionList = new List<PntPanel>();
            bMouseLeftClick = false;

            // Subscribing to the global selection lets picks and clears made in the 3D view reach
            // the tree list.
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectRemoved +=
              new SelectionEventHandler(Selection_ObjectRemoved);

            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded +=
              new SelectionEventHandler(SelectedObjects_ObjectAdded);
        }


        /// <summary>
        /// Mirrors a scene pick into the tree. Only GraphicComponentGroup objects count, and only
        /// the top-level children of NodeWorkpieces.Instance are searched, matched by UniqueId.
        /// SelectNode is used rather than SelectNodeInGraphics, so the scene selection is not
        /// changed again from inside its own event.
        /// </summary>
        private void SelectedObjects_ObjectAdded(object sender, DRAVEVIO.Robotics.RobotStudio.SelectionEventArgs e)
        {
            try
            {
                GraphicComponentGroup selectionObject = e.SelectionObject as GraphicComponentGroup;
                if (selectionObject == null)
                    return;
                NodeWorkpiece node;
                foreach (TreeNode treenode in NodeWorkpieces.Instance.Nodes)
                {
                    node = treenode as NodeWorkpiece;
                    if (node != null && node.Component.UniqueId == selectionObject.UniqueId)
                    {
                        this.SelectNode(treenode);
                        treenode.EnsureVisible();
                    }
                }
            }
            catch (Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        /// When the scene selection becomes empty, the whole tree selection is dropped. Otherwise
        /// only the workpiece node whose component left the selection is removed from the list and
        /// repainted.
        /// </summary>
        private void Selection_ObjectRemoved(object sender, DRAVEVIO.Robotics.RobotStudio.SelectionEventArgs e)
        {
            try
            {
                if (DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Count == 0)
                {
                    ClearSelection();
                    return;
                }
                GraphicComponentGroup selectionObject = e.SelectionObject as GraphicComponentGroup;
                if (selectionObject == null)
                    return;
                NodeWorkpiece node;
                foreach (TreeNode treenode in NodeWorkpieces.Instance.Nodes)
                {
                    node = treenode as NodeWorkpiece;
                    if (node != null && node.Component.UniqueId == selectionObject.UniqueId)
                    {
                        this.DeselectNode(treenode);
                    }
                }
            }
            catch(Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        /// <summary>
        /// Clears the scene first; the list is cleared last because UnPaintAllNode walks it to
        /// restore the node colors.
        /// </summary>
        private void ClearSelection()
        {
            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
            this.UnPaintAllNode();
            this.SelectionList.Clear();
        }
        /// <summary>
        /// Tree-side removal only; the scene selection is changed by DeselectFromGraphics, which
        /// OnControlKeyPress calls first.
        /// </summary>
        private void DeselectNode(TreeNode node)
        {
            PntPanel pnode = node as PntPanel;
            this.SelectionList.Remove(pnode);
            this.UnPaintNode(pnode);
        }

        /// <summary>
        /// Setting false drops the current tree selection before the flag changes; the getter is
        /// private, so outside code can only set the value.
        /// </summary>
        public bool MultiSelection
        {
            private get { return this.multipleNodesSelection; }
            set
            {
                if (false == value)
                {
                    DeselsectAllNodes();
                }
                this.multipleNodesSelection = value;
            }
        }

        internal List<PntPanel> SelectionList
        {
            get { return this.selectionList; }
        }

        #region UI handling
        /// <summary>
        /// The earliest node still in the list, or null when nothing is selected.
        /// </summary>
        internal PntPanel SingleSelectedNode
        {
            get
            {
                if (this.selectionList.Count > 0)
                {
                    return this.SelectionList[0];
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// A left press runs the Ctrl or Shift handler for the node under the cursor; with neither
        /// key held, it restarts the selection from that node. A right press on a node already in
        /// the list keeps the list. A right press anywhere else restarts from the node under the
        /// cursor. Pressing over empty space gives a null node, which clears everything and selects
        /// nothing.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                PntPanel pnode = this.GetNodeAt(e.X, e.Y) as PntPanel;
                if (e.Button == MouseButtons.Left)
                {
                    this.bMouseLeftClick = true;
                }
                else if (e.Button == MouseButtons.Right)
                {
                    this.bMouseLeftClick = false;
                }
                if (this.bMouseLeftClick)
                {
                    if (IsCtrlDown)
                    {
                        OnControlKeyPress(new TreeViewEventArgs(pnode));
                    }
                    else if (IsShiftDown)
                    {
                        OnShiftKeyPress(new TreeViewEventArgs(pnode));
                    }
                    if (!IsCtrlDown && !IsShiftDown)
                    {
                        ClearSelection();
                        SelectNodeInGraphics(pnode);
                    }
                }
                else if (!this.selectionList.Contains(pnode))
                {
                    ClearSelection();
                    SelectNodeInGraphics(pnode);
                }
                base.OnMouseDown(e);
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        /// Wraps the base call so that an exception from MouseUp handlers is logged instead of
        /// thrown.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        /// Adds a node to the scene selection according to its kind. The NodeWorkpieces root is
        /// only put in the tree list, and a workpiece adds its component once. A panel is put in
        /// the list and adds the RsPart of every part in its PartCollection. For a workpiece, the
        /// list entry comes from SelectedObjects_ObjectAdded when the selection reports the
        /// component.
        /// </summary>
        internal void SelectNodeInGraphics(TreeNode node)
        {
            if (node != null)
            {
                PntPanel pnode = node as PntPanel;

                if (pnode is NodeWorkpieces)
                {
                    NodeWorkpieces objItem = pnode as NodeWorkpieces;
                    SelectNode(objItem);
                }
                
                if (pnode is NodeWorkpiece)
                {
                    NodeWorkpiece objItem = pnode as NodeWorkpiece;
                    if (!DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Contains(objItem.Component))
                        DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(objItem.Component);
                }
                else
                {
                    if (pnode is NodePanel)
                    {
                        NodePanel objPannelItem = pnode as NodePanel;
                        this.SelectNode(pnode);
                        Panel1 partColl = objPannelItem.PartCollection;
                        partColl.ToList().ForEach(part =>
                        {
                            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(part.RsPart);
                        });
                    }
                }
            }

        }
        /// <summary>
        /// Repeats the OnMouseDown routing for the node the tree reports as selected, except a
        /// Ctrl toggle made by the mouse, which OnMouseDown has already applied. This runs only
        /// after a left press; after a right press the list is left as OnMouseDown set it.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            try
            {
                PntPanel pnode = e.Node as PntPanel;
                if (this.bMouseLeftClick)
                {
                    if (IsCtrlDown)
                    {
                        if (e.Action != TreeViewAction.ByMouse)
                            OnControlKeyPress(e);
                    }
                    else if (IsShiftDown)
                    {
                        OnShiftKeyPress(e);
                    }
                    if (!IsCtrlDown && !IsShiftDown)
                    {
                        ClearSelection();
                        SelectNodeInGraphics(pnode);
                    }
                }
                base.OnAfterSelect(e);
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        /// Selects a sibling range from the anchor at SelectionList[0] to the clicked node when
        /// both have the same Type and parent. Example: anchor at index 2, click at index 5: the
        /// list is cleared, 2 is selected, the walk adds 3 and 4, stops at 5, and 5 is added by
        /// SelectNodeInGraphics. From 5 back to 2, the walk adds 4 and 3 instead. A node of another Type or
        /// parent restarts the selection. An empty list or a non-PntPanel node changes nothing.
        /// </summary>
        private void OnShiftKeyPress(TreeViewEventArgs e)
        {
            try
            {
                PntPanel curNode = null;
                if (e.Node != null)
                {
                    curNode = e.Node as PntPanel;
                }

                if (curNode != null && this.SelectionList.Count > 0)
                {
                    if (IsShiftDown && this.SelectionList.Count >= 1 &&
                        this.SelectionList[0].Type == curNode.Type &&
                        this.SelectionList[0].Parent != null && e.Node.Parent != null &&
                        this.SelectionList[0].Parent == e.Node.Parent)
                    {
                        this.shiftStartNode = this.SelectionList[0];
                        ClearSelection();
                        SelectNodeInGraphics(this.shiftStartNode);
                        this.shiftEndNode = curNode;
                        TreeNode thisnode = null;
                        // The walk direction depends on which side of the anchor the click lies;
                        // the walk also stops at a null sibling if the end node is never met.
                        if (this.shiftStartNode.Index <= this.shiftEndNode.Index)
                        {
                            thisnode = this.shiftStartNode.NextNode;
                            while (thisnode != null && !thisnode.Equals(this.shiftEndNode))
                            {
                                this.SelectNodeInGraphics(thisnode);
                                thisnode = thisnode.NextNode;
                            }
                        }
                        else if (this.shiftStartNode.Index >= this.shiftEndNode.Index)
                        {
                            thisnode = this.shiftStartNode.PrevNode;
                            while (thisnode != null && !thisnode.Equals(this.shiftEndNode))
                            {
                                this.SelectNodeInGraphics(thisnode);
                                thisnode = thisnode.PrevNode;
                            }
                        }
                        // The end node is selected here, since the walk above stops
                        // before reaching it.
                        SelectNodeInGraphics(this.shiftEndNode);
                    }
                    else if (IsShiftDown && this.SelectionList.Count >= 1 &&
                        this.SelectionList[0].Type != curNode.Type)
                    {
                        ClearSelection();
                        SelectNodeInGraphics(curNode);
                    }
                    else if (this.SelectionList[0].Parent != null && curNode.Parent != null &&
                        this.SelectionList[0].Parent != curNode.Parent)
                    {
                        ClearSelection();
                        SelectNodeInGraphics(curNode);
                    }
                }
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }

        }
        /// <summary>
        /// Tree-only clear, unlike ClearSelection, which also empties the scene selection.
        /// </summary>
        private void DeselsectAllNodes()
        {
            this.UnPaintAllNode();
            this.SelectionList.Clear();
        }
        /// <summary>
        /// Toggles the clicked node. It is added when it is new and shares level and parent with
        /// the list, and removed from scene and list when already present. A node on another level
        /// replaces the whole selection. A new node on the same level under another parent matches
        /// no branch, so the click changes nothing. With an empty list, both checks return true and
        /// the node is simply added.
        /// </summary>
        private void OnControlKeyPress(TreeViewEventArgs e)
        {
            try
            {
                PntPanel curNode = e.Node as PntPanel;
                if (!this.selectionList.Contains(e.Node) && IsCtrlDown && this.IsSameLevel(SelectionList, e.Node as PntPanel) && this.IsSameParent(this.selectionList, e.Node as PntPanel))
                {
                    SelectNodeInGraphics(curNode);
                }
                else if (this.selectionList.Contains(e.Node as PntPanel) && IsCtrlDown && this.IsSameParent(this.selectionList, e.Node as PntPanel))
                {
                    DeselectFromGraphics(curNode);
                    DeselectNode(e.Node);
                }
                else if (!IsSameLevel(SelectionList, e.Node as PntPanel) && IsCtrlDown)
                {
                    ClearSelection();
                    SelectNodeInGraphics(curNode);
                }
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Undoes SelectNodeInGraphics in the scene: a workpiece removes its component. A panel
        /// removes only those parts that are currently selected and whose scene parent equals the
        /// component of the panel's workpiece node.
        /// </summary>
        private void DeselectFromGraphics(TreeNode node)
        {
            if (node is NodeWorkpiece)
            {
                NodeWorkpiece objItem = node as NodeWorkpiece;
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Remove(objItem.Component);
                return;
            }

            if (node is NodePanel)
            {
                NodePanel objPannelItem = node as NodePanel;
                NodeWorkpiece objParent = objPannelItem.Parent as NodeWorkpiece;
                Panel1 partColl = objPannelItem.PartCollection;
                partColl.Where(part => 
                {
                    // Parts with another scene parent, or any part of a panel that is not under a
                    // workpiece node, stay in the selection.
                    return part.RsPart.Parent != null && objParent != null && ((DRAVEVIO.Robotics.RobotStudio.ProjectObject)part.RsPart.Parent).Equals(objParent.Component) &&
                        Selection.SelectedObjects.Contains(part.RsPart);
                }).ToList().ForEach(part1 =>
                {
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Remove(part1.RsPart);
                });
            }
        }

        /// <summary>
        /// Adds to the list and highlights in one step; a node already in the list is not added
        /// twice, and a non-PntPanel is ignored.
        /// </summary>
        private void SelectNode(TreeNode node)
        {
            try
            {
                PntPanel pnode = node as PntPanel;
                if (pnode != null)
                {
                    if (!this.SelectionList.Contains(pnode))
                    {
                        this.selectionList.Add(pnode);
                        this.PaintNode(pnode);
                    }
                }
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        /// True when every listed node has the same Level as the current one; an empty list gives
        /// true.
        /// </summary>
        private bool IsSameLevel(List<PntPanel> selectionList, PntPanel currentNode)
        {
            foreach (TreeNode node in selectionList)
            {
                if (node.Level != currentNode.Level)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// A listed node with no parent, or a current node with no parent, never counts as a
        /// mismatch, so root-level nodes pass.
        /// </summary>
        private bool IsSameParent(List<PntPanel> selectionList, PntPanel currentNode)
        {
            foreach (PntPanel node in selectionList)
            {
                if (node.Parent != null && currentNode.Parent != null && node.Parent != currentNode.Parent)
                    return false;
            }
            return true;
        }

        private void PaintAllNode()
        {
            foreach (PntPanel node in this.SelectionList)
            {
                this.PaintNode(node);
            }
        }
        /// <summary>
        /// The native tree marks only one SelectedNode, so the multi-selection is shown by setting
        /// each node's own colors.
        /// </summary>
        private void PaintNode(PntPanel node)
        {
            node.BackColor = SystemColors.Highlight;
            node.ForeColor = SystemColors.HighlightText;
        }
        private void UnPaintAllNode()
        {
            try
            {
                foreach (PntPanel node in this.SelectionList)
                {
                    this.UnPaintNode(node);
                }
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }
        /// <summary>
        /// Resets a node to the tree's current colors, not to whatever colors the node held before
        /// it was highlighted.
        /// </summary>
        private void UnPaintNode(PntPanel node)
        {
            node.BackColor = this.BackColor;
            node.ForeColor = this.ForeColor;
        }
        private void ChangeNodeColor(Color backColor, Color foreColor)
        {
            try
            {
                foreach (PntPanel node in this.SelectionList)
                {
                    node.BackColor = backColor;
                    node.ForeColor = foreColor;
                }
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        #endregion

        #region Drag & Drop

        /// <summary>
        /// KeyState is the standard bit mask, with 1 for the left button and 8 for Ctrl. A value of
        /// 9 (left button plus Ctrl) gives Copy, and 1 (left button alone) gives Move. Any other
        /// combination leaves Effect at its incoming value.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (drgevent.KeyState == 9)
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else if (drgevent.KeyState == 1)
            {
                drgevent.Effect = DragDropEffects.Move;
            }
            SelectedNode = null;
            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// Only panel-type nodes start a drag; the dragged node is passed as the data, but
        /// OnDragDrop acts on the whole selection list.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (e.Button != MouseButtons.Left)
                return;

            PntPanel dragnode = e.Item as PntPanel;

            if (dragnode.Type == PntPanel.PanelNodeType.Panel)
                DoDragDrop(dragnode, DragDropEffects.All);
            else
                SelectedNode = null;
        }

        /// <summary>
        /// At drop time the mouse button is released, so KeyState 8 means Ctrl alone (copy) and 0
        /// means no key (move or merge). The drop point arrives in screen coordinates and is
        /// converted before the node lookup. The selection is copied into dataNodeList, so the
        /// operations below work on a fixed set.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            Point location;
            location = new System.Drawing.Point(drgevent.X, drgevent.Y);
            location = PointToClient(location);
            PntPanel destination = GetNodeAt(location) as PntPanel;
            List<PntPanel> dataNodeList = new List<PntPanel>();
            dataNodeList.AddRange(this.SelectionList);

            if (destination is NodeWorkpiece)
            {
                NodeWorkpiece destinationNode = GetNodeAt(location) as NodeWorkpiece;
                // A drop onto the workpiece that the first selected panel already belongs to does
                // nothing; only that first node's parent is compared.
                if (destinationNode != null && dataNodeList.Count > 0 && !dataNodeList[0].Parent.Equals(destinationNode))
                {
                    if (drgevent.KeyState == 8)
                    {
                        DialogResult result = MessageBox.Show(ResManager.GetString("MSG_COPY_SELECTED_PANELS") + destinationNode.Text + "?",
                            "Painting Powerpac", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                        {
                            NodePanel.CopyPanelintoWorkpiece(dataNodeList, destinationNode);
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_COPIEDTO") + " " + destinationNode.Text);
                        }
                    }
                    else if (drgevent.KeyState == 0)
                    {
                        MovePaneltoWorkpiece(dataNodeList, destinationNode);
                    }
                }
            }

            // Panels dropped on a sibling panel under the same workpiece are merged or copied into
            // it; dropping onto a panel that is itself selected does nothing.
            if (destination is NodePanel)
            {
                NodePanel destinationNode = GetNodeAt(location) as NodePanel;
                if (destinationNode != null && dataNodeList.Count > 0 &&
                    !dataNodeList.Contains(destinationNode) &&
                    dataNodeList[0].Parent.Equals(destinationNode.Parent))
                {
                    if (drgevent.KeyState == 0)
                    {
                        MergePanels(dataNodeList, destinationNode);
                    }
                    else if (drgevent.KeyState == 8)
                    {
                        DialogResult result = MessageBox.Show(ResManager.GetString("MSG_COPY_SELECTED_PANELS") + destinationNode.Text + "?",
                            "Painting Powerpac", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                        {
                            NodePanel.CopyPanels(dataNodeList, destinationNode);
                            PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_COPIEDTO") + " " + destinationNode.Text);
                        }
                    }
                }
                else if (dataNodeList.Count > 0 && !dataNodeList[0].Parent.Equals(destinationNode.Parent))
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PANEL_MERGEDINTO_FAILED") + " " + destinationNode.Text);
                }
            }
            base.OnDragDrop(drgevent);
        }


        /// <summary>
        /// Asks once for the whole list, then moves each node as a NodePanel and logs one message
        /// that names the target.
        /// </summary>
        private void MovePaneltoWorkpiece(List<PntPanel> dataNodeList, NodeWorkpiece DestinationNode)
        {
            DialogResult result = MessageBox.Show("Do you want to move selected panel(s) into "
                    + DestinationNode.Text
                    + " ?",
                    "Move Panel",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                    );
            if (result == DialogResult.Yes)
            {
                foreach (PntPanel node in dataNodeList)
                {
                    NodePanel.MovePanelintoWorkpiece(node as NodePanel, DestinationNode);
                }
                PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_MOVEDTO") + " " + DestinationNode.Text);
            }
        }

        /// <summary>
        /// Entry point outside drag and drop; it does nothing when no workpiece is given or nothing
        /// is selected.
        /// </summary>
        internal void MovePanel(NodeWorkpiece objMovetoWorkpiece)
        {
            List<PntPanel> nodeSelection = this.SelectionList;
            if (objMovetoWorkpiece != null && nodeSelection.Count > 0)
            {
                MovePaneltoWorkpiece(nodeSelection, objMovetoWorkpiece);
            }
        }

        /// <summary>
        /// After one confirmation, each source panel is merged into the target. The panel and
        /// workpiece names are read before MergePanel and reported through ptsHandler as a panel
        /// deletion. The target's PaintPanelArea is reset to 0 after every merge, and the panel
        /// area window, if open, is told to refresh that panel.
        /// </summary>
        private void MergePanels(List<PntPanel> dataNodeList, NodePanel DestinationNode)
        {
            DialogResult result = MessageBox.Show("Do you want to merge panel(s) into "
                    + DestinationNode.Text +
                    " panel?",
                    "Merge Panel",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                    );
            if (result == DialogResult.Yes)
            {
                foreach (PntPanel node in dataNodeList)
                {
                    NodePanel nodepanel = node as NodePanel;
                    string panelname = nodepanel.Text;
                    string partname = nodepanel.Parent.Text;
                    NodePanel.MergePanel(nodepanel, DestinationNode);
                    if (PaintAddin.ptsHandler != null)
                    {
                        PaintAddin.ptsHandler.OnPanelDeletion(partname, panelname);
                    }

                    NodePanel objnode = DestinationNode as NodePanel;
                    objnode.PaintPanelArea = 0;
                    if (PaintAddin.panelAreaUI != null && PaintAddin.IsPanelAreaOpen)
                    {
                        PaintAddin.panelAreaUI.updateTreeview(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView, objnode.Text, "mergepanel");
                    }
                }
                PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PANEL_MERGEDINTO") + " " + DestinationNode.Text, "");
            }
        }
        /// <summary>
        /// Works like the drop merge, but for the current selection and a target panel chosen by
        /// the caller.
        /// </summary>
        internal void Merge(NodePanel objMergeWith)
        {
            List<PntPanel> nodeSelection = this.SelectionList;
            if (objMergeWith != null && nodeSelection.Count > 0)
            {
                MergePanels(nodeSelection, objMergeWith);
            }
        }
        #endregion

        /// <summary>
        /// WM_ERASEBKGND is rewritten to message 0 (WM_NULL) before the base handler runs, so that
        /// message never erases the background; all other messages pass through unchanged.
        /// </summary>
        protected override void WndProc(ref Message messg)
        {
            try
            {
                const int WM_ERASEBKGND = 0x0014;
                if (WM_ERASEBKGND == messg.Msg)
                {
                    // Ignore background erase requests.
                    messg.Msg = 0;
                }
                base.WndProc(ref messg);
            }
            catch (System.Exception exception)
            {
                PaintAddin.ErrorLog(exception);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectRemoved -=
                  new SelectionEventHandler(Selection_ObjectRemoved);
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.ObjectAdded -=
                  new SelectionEventHandler(SelectedObjects_ObjectAdded);
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empty designer method: it adds no child components, which is why components stays null.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }
    }
}
