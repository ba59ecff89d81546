/*
 * Extends the Windows Forms tree view with its own multi-node selection, kept in a private list
 * instead of the single SelectedNode the base control tracks. Mouse down records which button was
 * pressed. OnAfterSelect then sends a left click to single, Ctrl (toggle) or Shift (sibling range)
 * selection, while OnMouseUp handles right clicks and left clicks on empty space. Each selected
 * node is recoloured and mapped to its station object, which is added to the RobotStudio
 * selection. Station selection events flow back to select or drop tree nodes, but only in the tree
 * whose Name matches the active browser tab. The tree also starts procedure drag-and-drop, reloads
 * on F5, and saves and restores expanded nodes by identifier strings.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl
{
    /// <summary>
    /// To enable multiselection of tree nodes
    /// </summary>
    public class MultiSelectionTreeView:TreeView
    {
        #region External Methods

        /// <summary>
        /// Enables extended styles for the MultiSelectionTreeview. 
        /// Used to hide the focus rectangle.
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="msg"></param>
        /// <param name="wp"></param>
        /// <param name="lp"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        #endregion

        #region To avoid ugly focus rectangle on tree nodes

        /// <summary>
        /// Tree-view messages are numbered from the tree-view message base 0x1100, so this is base
        /// plus 44. With this message, wParam is the mask of styles to change and lParam holds
        /// their new values.
        /// </summary>
        private const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        /// <summary>
        /// Declared next to the setter as base plus 45, but nothing in this class sends it.
        /// </summary>
        private const int TVM_GETEXTENDEDSTYLE = 0x1100 + 45;
        /// <summary>
        /// Extended style bit passed as both mask and value below, so only this bit is switched on
        /// and all other extended style bits are left as they are.
        /// </summary>
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;

        /// <summary>
        /// Runs each time the native window is created. Windows Forms can recreate a handle, so the
        /// style is applied again to each new handle rather than once in the constructor.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Sent before the base handler so the style is in place before any HandleCreated
            // subscribers run.
            SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Selection list of nodes
        /// </summary>
        private List<TreeNode> selectionList;

        /// <summary>
        /// Hash table to store indicator of each Parent node in treeview
        /// </summary>
        Hashtable indicatorList = new Hashtable();

        /// <summary>
        /// Starting node of the nodes selected using Shift key
        /// </summary>
        private TreeNode shiftStartNode;

        /// <summary>
        /// Ending node of the nodes selected using Shift key
        /// </summary>
        private TreeNode shiftEndNode;

        /// <summary>
        /// Mouse Left Click Flag
        /// </summary>
        private bool bMouseLeftClick;

        /// <summary>
        /// The type of the nodes selected
        /// </summary>
        private SelectionListNodeType SelectedNodesType;
        /// <summary>
        /// Captured once when the tree is built, from the project active at that moment. It is null
        /// if that project is not a Station. HighLightNode reads the active task, tool and work
        /// object from it.
        /// </summary>
        private Station station;
        /// <summary>
        /// Holds identifier strings: instruction UIDs, program texts and system node unique ids.
        /// GetExpandedNodeIDs refills it and ExpandNodes replaces it with the caller's list.
        /// </summary>
        private List<string> expandedNodes = new List<string>();

        /// <summary>
        /// Designer container released in Dispose. InitializeComponent never assigns it, so it
        /// stays null unless set elsewhere.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Selection Type by the user - Single selection or multiple selection
        /// </summary>
        private enum Selectiontype
        {
            /// <summary>
            /// SINGLE adds one node and paints only that node. MULTIPLE adds the node and repaints
            /// the whole selection list.
            /// </summary>
            SINGLE, MULTIPLE
        }; // Selection Mode of the selected nodes

        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MultiSelectionTreeView()
        {
            // Data members are set up before the designer code runs, so selectionList already
            // exists if any property setter in InitializeComponent causes a selection callback.
            InitializeDataMembers();
            InitializeComponent();
            // Both trees and the 3D view share the RobotStudio selection. These handlers keep this
            // tree's list in step when objects are picked or dropped elsewhere.
            Selection.SelectedObjects.ObjectRemoved+= new SelectionEventHandler(Selection_ObjectRemoved);
            Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(SelectedObjects_ObjectAdded);
            // These three settings repeat or extend InitializeComponent. Because they run last,
            // they are the values in effect after construction.
            HideSelection = true;
            ShowLines = false;
            ShowRootLines = true;
         }
        #endregion

        #region Single Selection Treeview

        /// <summary>
        /// Single Selected Node
        /// </summary>
        public TreeNode SingleSelectedNode
        {
            // Returns the first entry in the list, which is the oldest node still selected and
            // also the anchor that Shift selection starts from. It returns null when nothing is
            // selected, not an exception.
            get
            {
                if (selectionList.Count > 0)
                    return selectionList.First();

                return null;
            }
        }
        #endregion

        #region Initialize Data Member Methods
        /// <summary>
        /// Data member initialization of constructor
        /// </summary>
        private void InitializeDataMembers()
        {
            // Fresh list per control. The SelectionList setter can later swap in a different list
            // object that is then shared by reference.
            selectionList = new List<TreeNode>();
            bMouseLeftClick = false; // Mouse left button is not pressed initially
            SelectedNodesType = SelectionListNodeType.Other;
            // The "as" cast yields null rather than throwing when the active project is not a
            // Station.
            station = Project.ActiveProject as Station;
            indicatorList = new Hashtable();
        }
       
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for SelectedObjects_ObjectAdded event of Selection class
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        internal void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            // Every tree subscribes to the same global selection event. Only the tree shown in the
            // active browser tab reacts, so hidden tabs do not change their selection.
            if (Name == PaintAddin.browserWindow.ActiveTabView.Name)
            {
                // Station selections that are not ProjectObjects, such as plain graphic picks, are
                // ignored.
                ProjectObject projectObject = e.SelectionObject as ProjectObject;
                // A station pick is not mirrored into the tree while the list holds stroke,
                // support-instruction, program or system nodes. Those nodes push several child
                // objects into the station selection, and mirroring each one back would change
                // what the user chose. The four OfType checks each walk the whole list.
                if (projectObject != null
                    && SelectionList.OfType<NodeStroke>().Count() == 0
                    && SelectionList.OfType<NodeSupportInstructions>().Count() == 0
                    && SelectionList.OfType<NodeProgram>().Count() == 0
                    && SelectionList.OfType<NodeSystem>().Count() == 0)
                {
                    // Finds the tree node by the project object's unique id. If no node carries
                    // that id, nothing happens.
                    TreeNode node = Helper.GetNodeFromUniqueId(projectObject.UniqueId);
                    if (node != null)
                    {
                        // Adds through the MULTIPLE path, so the node joins any existing selection
                        // instead of replacing it. A node already in the list is skipped by the
                        // Contains guard in SelectNode.
                        SelectNode(node);
                        node.EnsureVisible();
                    }
                }
            }
        }
        /// <summary>
        /// To unsubscribe RobotStudio selection Single event
        /// </summary>
        public void UnsubscribeSelectionEvent()
        {
            Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(SelectedObjects_ObjectAdded);
            Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(Selection_ObjectRemoved);
        }
        /// <summary>
        /// event handler for Selection class's ObjectRemoved
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            try
            {
                // Same active-tab filter as the add handler, so a removal in the station only
                // affects the visible tree.
                if (Name != PaintAddin.browserWindow.ActiveTabView.Name)
                    return;

                HideSelection = true;
                if (SelectionList.Count == 0)
                    return;

                // Walks backwards so that RemoveAt(i) does not shift the indexes still to be
                // visited. With three entries, i runs 2, 1, 0, and removing index 2 leaves indexes
                // 0 and 1 where they were.
                for (int i = (selectionList.Count - 1); i >= 0; i--)
                {
                    // Checked again inside the loop because SelectionList is a public property
                    // whose list can be changed while this handler runs.
                    if (SelectionList.Count == 0)
                        return;

                    // The node is kept in a local so it can still be recoloured after it has been
                    // removed from the list.
                    TreeNode otreeNode = selectionList[i];
                    if (e.SelectionObject is RsInstruction)
                    {
                        if ((selectionList[i] is PaintInstructionNode)
                            && (e.SelectionObject as RsInstruction).UniqueId == (selectionList[i] as PaintInstructionNode).UID)
                        {
                            SelectionList.RemoveAt(i);
                            otreeNode.BackColor = BackColor;
                            otreeNode.ForeColor = ForeColor;
                        }
                        // A stroke or support group is selected through its children, so it goes
                        // when one of them leaves the station selection.
                        else if ((otreeNode is NodeStroke || otreeNode is NodeSupportInstructions)
                            && otreeNode.Nodes.OfType<PaintInstructionNode>().Any(n => n.UID == (e.SelectionObject as RsInstruction).UniqueId))
                        {
                            SelectionList.RemoveAt(i);
                            otreeNode.BackColor = BackColor;
                            otreeNode.ForeColor = ForeColor;
                        }

                    }
                    else if (e.SelectionObject is RsPathProcedure && selectionList[i] is NodeProcedure
                        && (e.SelectionObject as RsPathProcedure).UniqueId == (selectionList[i] as NodeProcedure).UID)
                    {
                        SelectionList.RemoveAt(i);
                        UnPaintNode(otreeNode);
                    }
                }
                // Clears the base control's single selection once the list is empty, so the native
                // highlight matches an empty selection.
                if (selectionList.Count == 0)
                {
                    SelectedNode = null;
                }
                // Raises LostFocus on the grandparent control. This handler swallows any
                // exception, including one raised here, without logging, unlike the other
                // handlers, which log to the add-in.
                InvokeLostFocus(Parent.Parent, null);
            }
            catch
            { }
        }

        /// <summary>
        /// To retrieve the list of selected tree nodes
        /// </summary>
        public List<TreeNode> SelectionList
        {
            get
            {
                // Returns the live list, not a copy. Callers that add or remove entries directly
                // skip the painting and station selection updates that SelectNode and
                // DeselsectAllNodes do.
                return selectionList;
            }
            set
            {
                // Replaces the backing list by reference. Nodes in the old list keep their
                // highlight colours until they are unpainted.
                selectionList = value;
            }
        }
       
        #endregion

        #region Helper methods

        /// <summary>
        /// To check whether the control key is pressed
        /// </summary>
        private bool IsCtrlDown
        {
            get
            {
                // ModifierKeys reads the keyboard state at the moment of the call, not when the
                // click happened. OnAfterSelect and OnMouseUp therefore see the keys as they are
                // while the event is handled.
                return (ModifierKeys & Keys.Control) > 0;
            }
        }

        /// <summary>
        /// To check whether the Shift key is pressed
        /// </summary>
        private bool IsShiftDown
        {
            get
            {
                // Same live keyboard read as IsCtrlDown, tested for the Shift bit.
                return (ModifierKeys & Keys.Shift) > 0;
            }
        }

        /// <summary>
        /// OnGotFocus override to retain Selection even if focus is set to other control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
        }

        /// <summary>
        /// OnLostFocus override to retain Selection even if focus is set to other control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
        }

       /// <summary>
       /// F5 first updates the controller data and then rebuilds the browser, so the refreshed tree
       /// shows the new data. Every other key, F5 included, still reaches the base tree view.
       /// </summary>
       protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                PaintAddin.UpdateControllerData();
                PaintAddin.RefreshBrowser();
            }
            base.OnKeyDown(e);
        }
        #endregion

        #region Mouse Events Override

        /// <summary>
        /// To capture mouse Left/Right Down event in Tree View
        /// </summary>
        /// <param name="e">The mouse event args</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                // The hit-tested node is not used here; only the button matters in mouse down.
                TreeNode hittestnode = GetNodeAt(e.X, e.Y);

                if (e.Button == MouseButtons.Left)
                {
                    // This flag gates OnAfterSelect. Only a selection that follows a left press is
                    // turned into the custom single, Ctrl or Shift selection. Keyboard navigation
                    // after a left click still sees true, because the flag is only reset by a
                    // right press.
                    bMouseLeftClick = true;
                }
                else if (e.Button == MouseButtons.Right)
                {
                    bMouseLeftClick = false;
                    // The node type is worked out on mouse down, before OnMouseUp may replace the
                    // selection. It describes the selection as it was when the right button went
                    // down.
                    SelectedNodesType = GetMultiSelectedNodesType();
                }
                // The base handler runs after the flag is set, because the base tree view can
                // raise AfterSelect during mouse down and that handler reads the flag.
                base.OnMouseDown(e);
            }
            catch (Exception ex) { PaintAddin.ErrorLog(ex); }
        }

        /// <summary>
        /// To capture mouse Left/Right Up event in Tree View
        /// </summary>
        /// <param name="e">The mouse event args</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                // Null when the click lands on empty space below or beside the nodes.
                TreeNode hittestnode = GetNodeAt(e.X, e.Y);
                // Left clicks with an empty selection, or on a node, do nothing here. Clicks on a
                // node are already handled through OnAfterSelect.
                if (e.Button == MouseButtons.Left && SelectionList.Count > 0)
                {
                    if (hittestnode==null)
                    {
                        // Clears the colours, the list and the station selection, then clears the
                        // base selection. The SelectNode(null) that follows is a no-op because of
                        // its null guard, and SelectedNode ends null.
                        DeselsectAllNodes();
                        SelectedNode = null;
                        SelectNode(hittestnode);
                        SelectedNode = hittestnode;
                    }
                }
                // For Right Click Selection Mode
                // if the Selected Node is not an instance of the selction list.
                // then empty the selction list and add current node and then perform the right click selection
                // Otherwise perform the right click selection on the current selection list.
                // This procedure removes the problem of Mixed selection list case.
                else if (e.Button == MouseButtons.Right && !IsCtrlDown && !IsShiftDown)
                {
                    // A right click on a node outside the selection replaces the selection with
                    // that node. A right click inside the selection keeps the whole
                    // multi-selection, so a context menu acts on every selected node.
                    if (!SelectionList.Contains(hittestnode))
                    {
                        DeselsectAllNodes();
                        SelectedNode = null;
                        SelectNode(hittestnode);
                        SelectedNode = hittestnode;
                    }
                    //for proper selection in tree while right click
                    base.OnMouseUp(e);
                }
            }
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // Only left-button drags of procedure nodes start a drag. The Link effect matches what
            // OnDragEnter grants and what OnDragDrop expects.
            if (e.Button != MouseButtons.Left)
                return;
            TreeNode node = e.Item as TreeNode;
            if (node is NodeProcedure)
                DoDragDrop(node, DragDropEffects.Link);

            base.OnItemDrag(e);
        }


        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Drag coordinates arrive in screen space and are converted to client space. The node
            // under the pointer is looked up but the effect does not depend on it.
            Point pt = this.PointToClient(new Point(drgevent.X,drgevent.Y));
            TreeNode hittestnode = GetNodeAt(pt);
            // Any drag entering the tree is offered Link, so the cursor shows a link even over
            // nodes that OnDragDrop will refuse.
            drgevent.Effect = DragDropEffects.Link;
          
            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// Over driding drag drop event for re order the procedure by drag and drop in tree view
        /// </summary>
        /// <param name="drgevent">Object that contains informatiion about the drag and drop files</param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // Screen-to-client conversion, the same as in OnDragEnter, so GetNodeAt tests the node
            // under the drop point.
            Point ApTarget = this.PointToClient(new Point(drgevent.X,drgevent.Y));

            TreeNode hittestnode = GetNodeAt(ApTarget);
            // The data is fetched by the NodeProcedure type that OnItemDrag put in. A drop from
            // any other source gives null and is ignored.
            NodeProcedure dragNode = drgevent.Data.GetData(typeof(NodeProcedure)) as NodeProcedure;

            // The drop only acts when both the dragged node and the target are procedures. Drops
            // on any other node fall straight through to the base handler.
            if (hittestnode != null && dragNode != null && hittestnode is NodeProcedure)
            {
                // Stroring system in controller nodes
                string controllername = (hittestnode as NodeProcedure).ControllerNode.Text;
                // Dragged and target procedures must share the same parent node. Otherwise an
                // information message goes to the log of the target's controller.
                if (hittestnode.Parent.Equals(dragNode.Parent))
                {
                    int dropIndex = hittestnode.Index;
                    int dropLevel = hittestnode.Level;

                    // Level counts from 0 at the roots, so level 3 means the target is a
                    // great-grandchild of a root node. For example, root system at 0, child at 1,
                    // grandchild at 2, procedure at 3.
                    if (dropLevel == 3) // level should be 3 for dropping procedure call
                    {
                        // A NodeProcAID is built from the dragged procedure's name and the target
                        // procedure node, which creates the call to the dragged procedure at the
                        // target.
                        new NodeProcAID(dragNode.Text, hittestnode);
                        // Selecting the dragged node afterwards triggers AfterSelect, so the
                        // selection follows the procedure that was dragged.
                        dragNode.TreeView.SelectedNode = dragNode;
                    }
                    else
                    {
                        // outputing error message on Symbol Exiting controller
                        PaintAddin.OutputLog(LogMessageSeverity.Information, controllername, ResManager.GetString("MSG_EXEC_SEQ"));
                    }
                }
                else
                {
                    // outputing error message on Symbol Exiting controller
                    PaintAddin.OutputLog(LogMessageSeverity.Information, controllername, ResManager.GetString("MSG_EXEC_SEQ_DIFPARENT"));
                }
            }
            base.OnDragDrop(drgevent);
            
        }

        /// <summary>
        /// Event handler for after selection of a tree node
        /// </summary>
        /// <param name="e">The mouse event args</param>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            try
            {
                // The browser tool window's first child control is expected to be the PpBrowser
                // that owns the shared image list.
                if (PaintAddin.BrowserToolWindow.Control.Controls.Count > 0)
                {
                    DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser browser = PaintAddin.BrowserToolWindow.Control.Controls[0] as DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser;
                    // Makes the selected-state icon equal to the normal icon, so a node keeps the
                    // same image when selected. Nodes that use an image key get the matching index
                    // from the browser's image list. Nodes with neither an index nor a key are
                    // left unchanged.
                    if (e.Node.ImageIndex == -1 && e.Node.ImageKey != string.Empty)
                        e.Node.SelectedImageIndex = browser.tv.ImageList.Images.IndexOfKey(e.Node.ImageKey);
                    else if (e.Node.ImageIndex != -1)
                        e.Node.SelectedImageIndex = e.Node.ImageIndex;
                }


                // AfterSelect raised after a right press is not handled here, because OnMouseUp
                // already rebuilds the selection for right clicks.
                if (bMouseLeftClick == true)
                {
                    if (IsCtrlDown == true) // for dis-contiguous selection of nodes
                    {
                        OnControlKeyPress(e);
                    }
                    else if (IsShiftDown == true) // for contiguous selection of nodes
                    {
                        OnShiftKeyPress(e);
                    }

                    // Tested separately from the Ctrl and Shift branches above, so a plain left
                    // click always resets to a one-node selection.
                    if (IsCtrlDown == false && IsShiftDown == false)// for single selection of nodes
                    {
                        DeselsectAllNodes();
                        SelectNode(e.Node, Selectiontype.SINGLE);
                    }
                }
                base.OnAfterSelect(e);
            }
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        #endregion

        #region Multiselection Modes
        /// <summary>
        /// Method to perform Multiple selections of nodes using shift key
        /// </summary>
        /// <param name="e">The mouse event args</param>
        private void OnShiftKeyPress(TreeViewEventArgs e)
        {
            try
            {
                // An empty list does nothing. The base control has still selected the clicked
                // node, but it is not added, so the first selection needs a plain or Ctrl click.
                if (SelectionList.Count > 0)
                {
                    // A range is only built between siblings: same level and same non-null parent
                    // as the anchor, which is the first node in the list. Root-level nodes have no
                    // parent, so Shift never builds a range among them.
                    if ((IsShiftDown) && (SelectionList.Count >= 1)            // Fetch the Start Node))
                        && (SelectionList[0].Level == e.Node.Level)
                        && (SelectionList[0].Parent != null) && (e.Node.Parent != null)
                        && (SelectionList[0].Parent == e.Node.Parent))
                    {
                        // The anchor is taken before the list is cleared. Otherwise the first
                        // entry would be lost.
                        shiftStartNode = SelectionList[0];

                        DeselsectAllNodes();
                        SelectNode(shiftStartNode);

                        shiftEndNode = e.Node; // Assign last node in selection as the shift end node

                        // Select all the nodes from the Start node to End Node including Start and End Node
                        TreeNode tmpnode = null;
                        // Walks sibling links from the anchor toward the clicked node. For
                        // example, anchor at index 2 and click at index 5: the list is cleared to
                        // [2], then 3 and 4 are added on the walk and 5 at the end, giving [2, 3,
                        // 4, 5] with the anchor still first.
                        if (shiftStartNode.Index < shiftEndNode.Index)
                        {
                            tmpnode = shiftStartNode.NextNode;
                            while ((tmpnode != null) && (tmpnode.Equals(shiftEndNode) == false))
                            {
                                SelectNode(tmpnode);
                                tmpnode = tmpnode.NextNode;
                            }
                        }
                        else if (shiftStartNode.Index > shiftEndNode.Index)
                        {
                            tmpnode = shiftStartNode.PrevNode;
                            while ((tmpnode != null) && (tmpnode.Equals(shiftEndNode) == false))
                            {
                                SelectNode(tmpnode);
                                tmpnode = tmpnode.PrevNode;
                            }
                        }

                        // Added last so the end node follows the walked nodes, and the anchor
                        // stays at index 0 for the next Shift click.
                        SelectNode(shiftEndNode);
                    }
                    // Selection condition when the levels of the nodes are different. 
                    // In this case only the current node selected wil be present in the selection list
                    else if ((IsShiftDown) && (SelectionList.Count >= 1)
                        && (SelectionList[0].Level != e.Node.Level))
                    {
                        DeselsectAllNodes();
                        SelectNode(e.Node, Selectiontype.SINGLE);
                    }
                    else if ((SelectionList[0].Parent != null) && (e.Node.Parent != null)
                        && (SelectionList[0].Parent != e.Node.Parent))
                    {
                        DeselsectAllNodes();
                        SelectNode(e.Node, Selectiontype.SINGLE);
                    }
                }
            }
            catch (Exception ex) { PaintAddin.ErrorLog(ex); }
        }

        /// <summary>
        /// The order matters. The nodes are unpainted while they are still in the list, and only
        /// then is the list cleared. The whole RobotStudio selection is also cleared, including
        /// objects this tree did not add.
        /// </summary>
        internal  void DeselsectAllNodes()
        {
            UnPaintAllNode();
            SelectionList.Clear();
            Selection.SelectedObjects.Clear();
        }

        /// <summary>
        /// Method to perform Multiple selections of nodes using Ctrl key
        /// </summary>
        /// <param name="e">The mouse event args</param>
        private void OnControlKeyPress(TreeViewEventArgs e)
        {
            try
            {
                // Ctrl click on a new node adds it only if it matches the level of every selected
                // node. On an empty list IsSameLevel returns true, so the first Ctrl click simply
                // selects the node.
                if (!(SelectionList.Contains(e.Node)) && IsCtrlDown
                    && IsSameLevel(SelectionList, e.Node))
                {
                    SelectNode(e.Node);
                }
                else if (SelectionList.Contains(e.Node) && IsCtrlDown
                    && (IsSameParent(SelectionList, e.Node)))
                {
                    SelectionList.Remove(e.Node);  //If node is already Selcted without shift key then deselect it
                    UnPaintNode(e.Node);

                    // Following code deselects all nodes if we ctrl+click on the last selected node
                    // This will enable us to deselect all nodes without using shift key
                    if (e.Node.IsSelected && (SelectionList.Count == 0))
                    {
                        SelectedNode = null;
                    }
                }
                else if ((IsSameLevel(SelectionList, e.Node) == false) && IsCtrlDown)
                {
                    DeselsectAllNodes();
                    SelectNode(e.Node, Selectiontype.SINGLE);
                }
            }
            catch (Exception ex) { PaintAddin.ErrorLog(ex); }
        }
        #endregion

        #region Selection and UnSelection Methods

        #region Selection Methods
        /// <summary>
        /// Public entry point used by the station event handler and by range building. It always
        /// uses the MULTIPLE path, which adds to the list and repaints it.
        /// </summary>
        internal void SelectNode(TreeNode node)
        {
            SelectNode(node, Selectiontype.MULTIPLE);
        }

        private void SelectNode(TreeNode node, Selectiontype type)
        {
            try
            {
                // Null and duplicate nodes are ignored in both modes, so the list never holds the
                // same node twice.
                if (type.Equals(Selectiontype.MULTIPLE))
                {
                    if (node != null && !SelectionList.Contains(node))
                    {
                        SelectionList.Add(node);
                        // Repaints every selected node, not only the new one. PaintNode also
                        // pushes each node's station object into the RobotStudio selection again,
                        // and HighLightNode skips objects that are already there.
                        PaintAllNode();
                    }
                }

                if (type.Equals(Selectiontype.SINGLE))
                {
                    if (node != null && !SelectionList.Contains(node))
                    {
                        // The SINGLE path paints just this node. Callers clear the list first, so
                        // it is the only node.
                        SelectionList.Add(node);
                        PaintNode(node);
                        HighLightNode(node);
                    }
                }
            }
            catch (Exception ex) { PaintAddin.ErrorLog(ex); }
        }

        #endregion

        #region Helper methods for selection and non-selection cases

        /// <summary>
        /// To check whether the nodes are at same level for multi selection
        /// </summary>
        /// <param name="nodeList">The selection list</param>
        /// <param name="node">The current node</param>
        /// <returns>True if nodes are at same level otherwise false</returns>
        private bool IsSameLevel(List<TreeNode> nodeList, TreeNode node)
        {
            try
            {
                // Compares the candidate with every selected node. An empty list or a list of one
                // level returns true. Any exception is logged and also treated as a match.
                foreach (TreeNode argnode in nodeList)
                {
                    if (argnode.Level != node.Level)
                        return false;
                }
            }
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }

            return true;
        }

        /// <summary>
        ///  To check whether the nodes have same parent for multi selection
        /// </summary>
        /// <param name="nodeList">The selection list</param>
        /// <param name="node">The current node</param>
        /// <returns>True if nodes have the same parent otherwise false</returns>
        private bool IsSameParent(List<TreeNode> nodeList, TreeNode node)
        {
            try
            {
                foreach (TreeNode argnode in nodeList)
                {
                    // Nodes without a parent are treated as matching any parent. For example, a
                    // root node compared with a selected child does not count as a different
                    // parent.
                    if (argnode.Parent != null && node.Parent != null &&
                        argnode.Parent != node.Parent)
                        return false;
                }
            }
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }

            return true;
        }

        /// <summary>
        /// To paint node when selected 
        /// </summary>
        /// <param name="node">The node to be painted</param>
        private void PaintNode(TreeNode node)
        {
            try
            {
                // Uses the system highlight colours, because HideSelection and the empty focus
                // overrides mean the native selection highlight cannot show a multi-selection.
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
                HighLightNode(node);
            }
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        private void HighLightNode(TreeNode node)
        {
            // Instruction-like nodes (paint, move, action, procedure call) map to one RAPID
            // instruction each through the helper. Nodes that resolve to null, or objects already
            // selected, are skipped.
            if ((node is NodePaintL) || (node is NodeMove) || (node is NodeAction) ||(node is NodeProcAID))
            {
                RsInstruction instr = Helper.GetRsInstruction(node as PaintInstructionNode);
                if (instr != null && !Selection.SelectedObjects.Contains(instr))
                    Selection.SelectedObjects.Add(instr);
            }
            // A task node selects the station's active task and, the first time, also its active
            // tool and work object. The task object is checked but the tool and work object are
            // not, so those two are only added alongside the task.
            if (node is NodeTask)
            {
                RsTask otask = station.ActiveTask;
                if (!Selection.SelectedObjects.Contains(otask))
                {
                    Selection.SelectedObjects.Add(otask);
                    Selection.SelectedObjects.Add(station.ActiveTask.ActiveTool);
                    Selection.SelectedObjects.Add(station.ActiveTask.ActiveWorkObject);
                }
            }
            // Selecting a SetBrush node also switches the 3D picker to line selection with
            // connected freehand mode, and leaves it that way after the node is deselected.
            if (node is NodeSetBrush)
            {
                GraphicPicker picker = GraphicControl.ActiveGraphicControl.Picker;
                picker.SelectionMode = SelectionModes.Line;
                picker.FreehandMode = FreehandMode.Connected;
                NodeSetBrush setbrush = node as NodeSetBrush;
                RsInstruction instr = Helper.GetRsInstruction(setbrush);
                if (instr != null && !Selection.SelectedObjects.Contains(instr))
                    Selection.SelectedObjects.Add(instr);
            }
            // A stroke has no station object of its own. Each child instruction is selected
            // instead, so the whole stroke lights up in the 3D view.
            if (node is NodeStroke)
            {
                foreach (TreeNode instrNode in node.Nodes)
                {
                    RsInstruction instr = Helper.GetRsInstruction(instrNode as PaintInstructionNode);
                    if (instr != null && !Selection.SelectedObjects.Contains(instr))
                        Selection.SelectedObjects.Add(instr);
                }
            }
            // A procedure node maps to its path procedure. Selection_ObjectRemoved matches this
            // same object by UniqueId when it leaves the station selection.
            if (node is NodeProcedure)
            {
                NodeProcedure nproc = node as NodeProcedure;
                RsPathProcedure proc = Helper.GetRsPathProcedure(nproc);
                if (proc != null && !Selection.SelectedObjects.Contains(proc))
                    Selection.SelectedObjects.Add(proc);
            }
            // Support-instruction groups behave like strokes: every child that resolves to an
            // instruction is added.
            if (node is NodeSupportInstructions)
            {
                foreach (TreeNode instrNode in node.Nodes)
                {
                    RsInstruction instr = Helper.GetRsInstruction(instrNode as PaintInstructionNode);
                    if (instr != null && !Selection.SelectedObjects.Contains(instr))
                        Selection.SelectedObjects.Add(instr);
                }
            }
        }

        /// <summary>
        /// To Paint all nodes 
        /// </summary>
        internal void PaintAllNode()
        {
            try
            {
                // Walks backwards and checks Count on each pass, the same pattern as the other
                // list loops in this class.
                for (int i = (SelectionList.Count - 1); i >= 0; i--)
                {
                    if (SelectionList.Count > 0)
                    {
                        TreeNode node = selectionList[i];
                        PaintNode(node);
                    }
                }
            }
            
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        /// <summary>
        /// To Unpaint non selected nodes
        /// </summary>
        /// <param name="node">The node to be unpainted</param>
        private void UnPaintNode(TreeNode node)
        {
            try
            {
                // Resets to the tree's own colours, not to any custom colour the node had before
                // it was selected.
                node.BackColor = BackColor;
                node.ForeColor = ForeColor;
            }
            
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        /// <summary>
        /// To unpaint already highlighted nodes
        /// </summary>
        private void UnHightLightAllSelectedNodes()
        {
            // Removes from the RobotStudio selection the objects for paint instructions, SetBrush
            // instructions, the paint-instruction children of strokes, and procedures in the list.
            // The list and the node colours are left as they are.
            foreach (TreeNode node in selectionList)
            {
                if (node is NodePaintL)
                {
                    RsInstruction instr = Helper.GetRsInstruction(node as PaintInstructionNode);
                    if (instr != null && Selection.SelectedObjects.Contains(instr))
                        Selection.SelectedObjects.Remove(instr);
                }
                if (node is NodeSetBrush)
                {
                    NodeSetBrush setbrush = node as NodeSetBrush;
                    RsInstruction instr = Helper.GetRsInstruction(setbrush);
                    if (instr != null && Selection.SelectedObjects.Contains(instr))
                        Selection.SelectedObjects.Remove(instr);
                }
                if (node is NodeStroke)
                {
                    foreach (TreeNode paintInstNode in node.Nodes)
                    {
                        if (paintInstNode is NodePaintL)
                        {
                          RsInstruction instr = Helper.GetRsInstruction(paintInstNode as PaintInstructionNode);
                          if (instr != null && Selection.SelectedObjects.Contains(instr))
                                Selection.SelectedObjects.Remove(instr);
                        }
                    }
                }
                if(node is NodeProcedure)
                {
                    NodeProcedure nproc = node as NodeProcedure;
                    RsPathProcedure proc = Helper.GetRsPathProcedure(nproc);
                    if (proc != null &&  Selection.SelectedObjects.Contains(proc))
                        Selection.SelectedObjects.Remove(proc);
                }
            }
        }

        /// <summary>
        /// To Unpaint all nodes
        /// </summary>
        private void UnPaintAllNode()
        {
            try
            {
                // Only resets colours. DeselsectAllNodes clears the list after calling this.
                for (int i = (SelectionList.Count - 1); i >= 0; i--)
                {
                    if (SelectionList.Count > 0)
                    {
                        TreeNode node = SelectionList[i];
                        UnPaintNode(node);
                    }
                }
            }
            
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        /// <summary>
        /// To Change BackColor of all nodes
        /// </summary>
        /// <param name="backColor">The back color to be changed</param>
        private void ChangeBackColor_AllNode(Color backColor)
        {
            try
            {
                // Recolours every selected node's background. Unlike the other loops, there is no
                // Count check inside the loop.
                for (int i = (SelectionList.Count - 1); i >= 0; i--)
                {
                    TreeNode node = SelectionList[i];
                    SetNodeBackColor(node, backColor);
                }
            }
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        /// <summary>
        /// Pushes every selected node's station objects into the RobotStudio selection again
        /// without repainting. HighLightNode skips objects that are already selected.
        /// </summary>
        private void HightLightAllSelectedNodes()
        {
            try
            {
                for (int i = (SelectionList.Count - 1); i >= 0; i--)
                {
                    if (SelectionList.Count > 0)
                    {
                        TreeNode node = SelectionList[i];
                        HighLightNode(node);
                    }
                }
            }

            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }
        /// <summary>
        /// To Change ForeColor of all nodes
        /// </summary>
        /// <param name="foreColor">The fore color to be changed</param>
        private void ChangeForeColor_AllNode(Color foreColor)
        {
            try
            {
                // Goes through SetNodeForeColor, so the requested colour only applies while the
                // base tree has a SelectedNode.
                for (int i = (SelectionList.Count - 1); i >= 0; i--)
                {
                    TreeNode node = SelectionList[i];
                    SetNodeForeColor(node, foreColor);
                }
            }
            
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }


        /// <summary>
        /// To set back color of a node
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="backColor">The Back color to be set for the node</param>
        private void SetNodeBackColor(TreeNode node, Color backColor)
        {
            node.BackColor = backColor;
        }

        /// <summary>
        /// To set fore color of a node
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="foreColor">The fore color to be set for the node</param>
        private void SetNodeForeColor(TreeNode node, Color foreColor)
        {
            // With no base SelectedNode, the node reverts to the tree's ForeColor whatever colour
            // was requested.
            if (SelectedNode!=null)
            {
                node.ForeColor = foreColor;
                return;
            }

            node.ForeColor = this.ForeColor;
        }
        #endregion
        #endregion

        #region Clipboard selected node manipulations UnPaintAllSelectedNode
        /// <summary>
        /// Public colour reset for selected nodes. The list and the RobotStudio selection stay
        /// intact, so the nodes are still treated as selected.
        /// </summary>
        public void UnPaintAllSelectedNode()
        {
            try
            {
                for (int i = (SelectionList.Count - 1); i >= 0; i--)
                {
                    if (SelectionList.Count > 0)
                    {
                        TreeNode node = SelectionList[i];
                        UnPaintNode(node);
                    }
                }
            }

            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        #endregion

        #region Highlighting methods of selected nodes

        protected override void WndProc(ref Message messg)
        {
            try
            {
                // The window message numbered 20 is changed to 0 before the base procedure runs,
                // so the base tree view never processes it. All other messages pass through
                // unchanged.
                if (20 == messg.Msg) // to remove annoying beep in RS 5.08 due the fix to tool tip
                    messg.Msg = 0;
                base.WndProc(ref messg);
            }
            catch (Exception ex)
            { PaintAddin.ErrorLog(ex); }
        }

        #endregion


        #region Helper method to find node types of tree nodes

        /// <summary>
        /// To find the type of the nodes of multi selected nodes
        /// </summary>
        /// <returns></returns>
        public SelectionListNodeType GetMultiSelectedNodesType()
        {
            // Each flag records whether at least one node of that type is in the list. The chain
            // of checks below then picks one category, and the first matching branch wins.
            bool otherNodesPresent = false;
            bool setBrushPresent = false;
            bool strokePresent = false;
            bool programPresent = false;
            bool procedurePresent = false;
            bool extractPartNodePresent = false;
            bool sequencePresent = false;
            bool actionPresent = false;
            bool supportInstructionPresent = false;
            bool movePresent = false;

            // A node can set more than one flag if it derives from several of the tested types.
            foreach (TreeNode argNode in SelectionList)
            {
                if (argNode is NodePaintL)
                    otherNodesPresent = true;
                if (argNode is NodeSetBrush)
                    setBrushPresent = true;
                if (argNode is NodeStroke)
                    strokePresent = true;
                if (argNode is NodeProcedure)
                    procedurePresent = true;
                if (argNode is NodeProgram)
                    programPresent = true;
                if (argNode is NodeProcAID)
                    sequencePresent = true;
                if (argNode is NodeAction)
                    actionPresent = true;
                if (argNode is NodeSupportInstructions)
                    supportInstructionPresent = true;
                if (argNode is NodeMove)
                    movePresent = true;
            }

            // Order decides the result. PaintL with SetBrush gives MixedInstruction. A stroke with
            // a procedure call gives MixedPaintStroke_SequenceNodes. PaintL with a stroke reaches
            // the PaintL branch before any stroke check and gives PaintL. A stroke with a
            // support-instruction group gives MixedPaintStroke_SupportNodes. An empty list gives
            // Other.
            if (otherNodesPresent && setBrushPresent)
                return SelectionListNodeType.MixedInstruction;
            else if (otherNodesPresent && actionPresent)
                 return SelectionListNodeType.MixedInstruction;
            else if (movePresent && actionPresent)
                return SelectionListNodeType.MixedInstruction;
            else if (movePresent && actionPresent && setBrushPresent)
                return SelectionListNodeType.MixedInstruction;
            else if ((otherNodesPresent && sequencePresent) || (setBrushPresent && sequencePresent)
               || (actionPresent && sequencePresent) || (movePresent && sequencePresent))
                return SelectionListNodeType.MixedInstruction;
            else if (strokePresent && sequencePresent)
                return SelectionListNodeType.MixedPaintStroke_SequenceNodes;
            else if (otherNodesPresent)
                return SelectionListNodeType.PaintL;
            else if (setBrushPresent)
                return SelectionListNodeType.Setbrush;
            else if (strokePresent && supportInstructionPresent)
                return SelectionListNodeType.MixedPaintStroke_SupportNodes;
            else if (strokePresent)
                return SelectionListNodeType.PaintStroke;
            else if (sequencePresent)
                return SelectionListNodeType.Sequence;
            else if (procedurePresent)
                return SelectionListNodeType.Procedure;
            else if (programPresent)
                return SelectionListNodeType.Program;
            else if (extractPartNodePresent)
                return SelectionListNodeType.ExtractPart;
            else if (actionPresent)
                return SelectionListNodeType.ActionInstruction;
            else if (supportInstructionPresent)
                return SelectionListNodeType.SupportInstructions;
            else if (movePresent)
                return SelectionListNodeType.MoveInstruction;
            else
                return SelectionListNodeType.Other;
        }

        #endregion

    
        /// <summary>
        /// Wired to Validated in InitializeComponent; the body is empty.
        /// </summary>
        private void MultiSelectionTreeView_Validated(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Returns the field itself, not a copy, so a later call clears and refills the list the
        /// caller already holds. Nodes are keyed by strings rather than TreeNode references, so a
        /// rebuilt tree can be matched by ExpandNodes.
        /// </summary>
        internal List<string> GetExpandedNodeIDs()
        {
            expandedNodes.Clear();
            foreach (TreeNode node in Nodes)
            {
                GetNodesRecursive(node);
            }
            return expandedNodes;
        }

        /// <summary>
        /// The expanded state of a node is tested once for each child. Nodes with no children are
        /// never recorded, and repeated keys are blocked by the Contains checks. Each child is then
        /// visited recursively, so the whole tree is covered.
        /// </summary>
        private void GetNodesRecursive(TreeNode node)
        {
            foreach (TreeNode tn in node.Nodes)
            {
                if (node.IsExpanded )
                {
                    // A stroke has no UID of its own in this scheme, so it is keyed by its first
                    // child's UID. ExpandNodeRecursive uses the same key when restoring.
                    if (node is NodeStroke)
                    {
                        NodeStroke stroke = node as NodeStroke;
                        if (stroke.Nodes.Count > 0)
                        {
                            PaintInstructionNode pnode = stroke.Nodes[0] as PaintInstructionNode;
                            if (!expandedNodes.Contains(pnode.UID))
                                expandedNodes.Add(pnode.UID);
                        }
                    }
                    if (node is NodeSupportInstructions)
                    {
                        NodeSupportInstructions snode = node as NodeSupportInstructions;
                        if (snode.Nodes.Count > 0)
                        {
                            PaintInstructionNode pnode = snode.Nodes[0] as PaintInstructionNode;
                            if (!expandedNodes.Contains(pnode.UID))
                                expandedNodes.Add(pnode.UID);
                        }
                    }
                    // Programs are keyed by their display text, so two programs with the same text
                    // share one key.
                    if (node is NodeProgram)
                    {
                        NodeProgram program = node as NodeProgram;
                        if (program.Nodes.Count > 0)
                        {
                            if (!expandedNodes.Contains(program.Text))
                                expandedNodes.Add(program.Text);
                        }
                    }
                    else if (node is PaintInstructionNode)
                    {
                        PaintInstructionNode node1 = node as PaintInstructionNode;
                        if (!expandedNodes.Contains(node1.UID))
                            expandedNodes.Add(node1.UID);
                    }
                    else if (node is PaintSystemNode)
                    {
                        PaintSystemNode node2 = node as PaintSystemNode;
                        if (!expandedNodes.Contains(node2.RsNode.UniqueId))
                            expandedNodes.Add(node2.RsNode.UniqueId);
                    }
                }
                GetNodesRecursive(tn);
            }
        }

        /// <summary>
        /// Redraw is suspended while nodes expand and resumed at the end. The caller's list is
        /// stored by reference, so a later GetExpandedNodeIDs call clears that same list object.
        /// </summary>
        internal void ExpandNodes(List<string> expandedNodes)
        {
            BeginUpdate();
            this.expandedNodes = expandedNodes;
            foreach (TreeNode node in Nodes)
            {
                ExpandNodeRecursive(node);
            }
            EndUpdate();
        }

        /// <summary>
        /// Uses the same keys as GetNodesRecursive: a stroke or support group is expanded if its
        /// first child's UID is stored, a program if its text is stored. Like the save side, a node
        /// is checked once per child and childless nodes are never expanded. Expanding a node that
        /// is already expanded has no visible effect.
        /// </summary>
        private void ExpandNodeRecursive(TreeNode node)
        {
            foreach (TreeNode tn in node.Nodes)
            {
                if (node is NodeStroke)
                {
                    NodeStroke stroke = node as NodeStroke;
                    if (stroke.Nodes.Count > 0)
                    {
                        PaintInstructionNode pnode = stroke.Nodes[0] as PaintInstructionNode;
                        if (expandedNodes.Contains(pnode.UID))
                            stroke.Expand();
                    }
                }
                else if (node is NodeSupportInstructions)
                {
                    NodeSupportInstructions snode = node as NodeSupportInstructions;
                    if (snode.Nodes.Count > 0)
                    {
                        PaintInstructionNode pnode = snode.Nodes[0] as PaintInstructionNode;
                        if (expandedNodes.Contains(pnode.UID))
                            snode.Expand();
                    }
                }
                else if (node is NodeProgram)
                {
                    NodeProgram program = node as NodeProgram;
                    if (program.Nodes.Count > 0)
                    {
                        if (expandedNodes.Contains(program.Text))
                            program.Expand();
                    }
                }
                // Checked separately from the chain above, so a node that is both a stroke and a
                // paint instruction node is tested under both keys.
                if (node is PaintInstructionNode)
                {
                    PaintInstructionNode node1 = node as PaintInstructionNode;
                    if (expandedNodes.Contains(node1.UID))
                        node1.Expand();
                }
                else if (node is PaintSystemNode)
                {
                    PaintSystemNode node2 = node as PaintSystemNode;
                    if (expandedNodes.Contains(node2.RsNode.UniqueId))
                        node2.Expand();
                }
                ExpandNodeRecursive(tn);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit Dispose, not during finalization.
            // The base tree view is always disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Anchored to all four sides so the tree resizes with its container. The layout pause and
        /// resume wrap the property changes so they apply in one layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MultiSelectionTreeView
            // 
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.HideSelection = true;
            this.LineColor = Color.Black;
            this.Validated += new EventHandler(this.MultiSelectionTreeView_Validated);
            this.ResumeLayout(false);
        }
    }
}
