/*
 * Backs a docked path browser tool window with a grid of paint controllers on the left and a tree
 * of one controller's task, programs, procedures and instructions on the right. Rows in the grid
 * carry their PaintController in Tag, and selecting or loading a controller rebuilds the tree
 * through CreateNodes, which saves and restores which nodes were expanded. Controller state and
 * connection events refresh the row icons and tooltips. Two WPF toggle buttons switch the tree
 * between target and instruction selection, kept in step with the graphics picker's selection
 * mode. Most tree and station calls are wrapped so that exceptions are logged instead of
 * propagated.
 */
using DRAVEVIO.Robotics.GenericPropertyPane;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WpfUIControls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class UCWPFPathBrowser : UCBase
    {
        /// <summary>
        /// Builds the designer layout, then wires up the WPF buttons, tool window and theme
        /// colours; InitToolWindow reads this.Size, so it must run after InitializeComponent has
        /// sized the control.
        /// </summary>
        public UCWPFPathBrowser()
        {
            InitializeComponent();
            // The designer creates both element hosts hidden with no child; they are shown here
            // and get their buttons in InitializeProgrammingButton.
            eleTargetHost.Visible = true;
            eleInstructionHost.Visible = true;
            InitToolWindow();
            dgvControllers.BackgroundColor = UIHelper.GetBackGroundColor();
            // Keeps the control and grid background in step with the RobotStudio theme; the
            // handler re-reads the colour rather than caching it.
            UIEnvironment.VisualStyle.ThemeChanged += VisualStyle_ThemeChanged;
            InitializeProgrammingButton();
            this.BackColor=UIHelper.GetBackGroundColor();
        }

        #region GlobalDecelarations

        /// <summary>
        /// Created once in InitToolWindow and returned by BrowserToolWindow; Show docks this same
        /// instance.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow browserToolWindow;
        public DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow parent;
        /// <summary>
        /// Identifier of the tool window; Show compares against the id of the window built with it
        /// to avoid docking a second copy.
        /// </summary>
        private const string Browser_PropertyTW_ID = "Painting_BrowserTW_ID";
        /// <summary>
        /// Pairs the ID of the controller last shown in the tree with the display texts of its
        /// nodes that were expanded, so the expansion can be reapplied after the tree is rebuilt
        /// for that same controller.
        /// </summary>
        private KeyValuePair<string, List<string>> Expandednodes;

        private CustomToggleButton btnTarget;
        private CustomToggleButton btnInstruction;
        #endregion GlobalDecelarations

        #region InitializeComponent
        /// <summary>
        /// Creates the Target and Instruction toggle buttons and places them in the WPF hosts. Both
        /// start disabled and are only enabled once a controller is loaded by
        /// AddControllerToLoadPathBrowser or LoadPathBrowser.
        /// </summary>
        private void InitializeProgrammingButton()
        {
            btnTarget = new CustomToggleButton();
            btnTarget.Title = ResManager.GetString("TARGET_TEXT");
            btnTarget.CustomImage = Resources.RsTarget;
            btnTarget.Width = 85;
            btnTarget.Height = 25;
            btnTarget.TabIndex = 0;
            btnTarget.Click += new System.Windows.RoutedEventHandler(btnTarget_Click);

            btnInstruction = new CustomToggleButton();
            btnInstruction.Title = ResManager.GetString("INSTRUCTION_TEXT");
            btnInstruction.CustomImage = Resources.InstructionLinear;
            btnInstruction.Width = 125;
            btnInstruction.Height = 25;
            btnInstruction.TabIndex = 0;
            btnInstruction.Click += new System.Windows.RoutedEventHandler(btnInstruction_Click);
            btnInstruction.IsEnabled = false;
            btnTarget.IsEnabled = false;
            eleTargetHost.Child = btnTarget;
            eleInstructionHost.Child = btnInstruction;
        }
        #endregion InitializeComponent

        /// <summary>
        /// Reapplies the theme background to both the user control and the controller grid, which
        /// do not follow the theme on their own.
        /// </summary>
        private void VisualStyle_ThemeChanged(object sender, EventArgs e)
        {
            this.BackColor = UIHelper.GetBackGroundColor();
            dgvControllers.BackgroundColor = UIHelper.GetBackGroundColor();
        }

        /// <summary>
        /// When refresh is false, reads the picker's mode and moves the tree to the next one:
        /// Normal mode leads to target selection, Target mode leads to instruction selection; other
        /// picker modes, and any call with refresh true, change nothing.
        /// </summary>
        internal void UpdateButtons(bool refresh)
        {
            
            if (refresh is false)
            {
                if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Normal)
                {
                    SetTargetSelection();
                    SetTargetSelectionColor(btnTarget, btnInstruction);
                    // Focus goes back to the tree so keyboard input continues there after the mode
                    // change.
                    pathTreeView.Focus();
                }
                else if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Target)
                {
                    SetInstructionSelection();
                    SetInstructionSelectionColor(btnTarget, btnInstruction);
                    pathTreeView.Focus();
                }
            }
        }
        /// <summary>
        /// Only the checked state is set; the look of a checked toggle comes from
        /// CustomToggleButton itself. The two buttons behave as a pair, so exactly one ends up
        /// checked.
        /// </summary>
        private void SetTargetSelectionColor(CustomToggleButton btnTarget, CustomToggleButton btnInstruction)
        {
            btnInstruction.IsChecked = false;
            btnTarget.IsChecked = true;
        }

        private void SetInstructionSelectionColor(CustomToggleButton btnTarget, CustomToggleButton btnInstruction)
        {
            btnInstruction.IsChecked = true;
            btnTarget.IsChecked = false;
        }

        /// <summary>
        /// Brings the tree's target selection mode into line with the picker. Normal maps to
        /// instruction-style tree state off, Target maps to on, and any other picker mode is forced
        /// back to Normal first so that picker and tree agree.
        /// </summary>
        private void UpdateSelections()
        {
            if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Normal)
            {
                pathTreeView.WpfTree.UpdateTargetSelectionModes(false);
                SetTargetSelection();
            }
            else if (GraphicControl.ActiveGraphicControl.Picker.SelectionMode == SelectionModes.Target)
            {
                pathTreeView.WpfTree.UpdateTargetSelectionModes(true);
                SetInstructionSelection();
            }
            else
            {
                GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.Normal;
                pathTreeView.WpfTree.UpdateTargetSelectionModes(false);
                SetTargetSelection();
            }
        }

        /// <summary>
        /// Picks the grid icon and tooltip for a controller from its system state; the tooltip
        /// defaults to the controller name and is only replaced in the MotorsOn case.
        /// </summary>
        private Bitmap GetControllerImage(PaintController controller, out string tooltipText)
        {
            tooltipText = controller.Name;
            Bitmap bitmap;
            switch (controller.GetControllerState())
            {
                case SystemState.Off:
                    bitmap = RibbonImages.paint_controller_off32;
                    break;
                case SystemState.MotorsOn:
                    {
                        IPAddress ip;
                        // IPAddress.TryParse yields null when LinkControllerIP is null or not a
                        // valid address, which is treated as the controller having no link
                        // mapping.
                        IPAddress.TryParse(controller.LinkControllerIP, out ip);
                        if (ip == null)
                        {
                            bitmap = RibbonImages.paint_controller_on32;
                            tooltipText = string.Format(ResManager.GetString("TOOLTIP_NO_MAPPING_EXISTS"));
                        }
                        else
                        {
                            // With a parsable link address the icon and tooltip show whether the
                            // real controller is online, the tooltip text being formatted with the
                            // controller name.
                            bitmap = controller.IsOnline ? RibbonImages.vc_connected_to_rc_32 : RibbonImages.vc_disconnected_from_rc32;
                            tooltipText = controller.IsOnline ? string.Format(ResManager.GetString("TOOLTIP_CONTROLLER_ONLINE"), controller.Name) : string.Format(ResManager.GetString("TOOLTIP_CONTROLLER_OFFLINE"), controller.Name);
                        }
                        break;
                    }
                case SystemState.MotorsOff:
                    bitmap = RibbonImages.paint_controller_off32;
                    break;
                case SystemState.Reset:
                    bitmap = RibbonImages.vc_start_up32;
                    break;
                case SystemState.Starting:
                    bitmap = RibbonImages.vc_start_up32;
                    break;
                default:
                    bitmap = RibbonImages.paint_controller_off32;
                    break;
            }
            return bitmap;
        }

        /// <summary>
        /// Selects the grid row of the given controller and rebuilds the tree for it; a controller
        /// not known to the paint station is ignored.
        /// </summary>
        internal void SelectController(RsIrc5Controller irc5Controller)
        {
            var paintController = PaintStation.Instance.GetPaintController(irc5Controller.UniqueId);
            if (paintController == null)
            {
                return;
            }

            // Rows are matched by the PaintController stored in Tag when the row was created in
            // CreateControllerButtons.
            var index = dgvControllers.Rows.Cast<DataGridViewRow>().
                FirstOrDefault(r => r.Tag.Equals(paintController));
            if (index != null) dgvControllers[cController.Index, index.Index].Selected = true;
            CreateNodes(paintController);
        }
        /// <summary>
        /// Registers one controller in the browser: hooks its events, adds a grid row if none
        /// exists for it, ensures an active task exists, rebuilds the tree for it and enables the
        /// mode buttons.
        /// </summary>
        public void AddControllerToLoadPathBrowser(RsIrc5Controller irc5Controller)
        {
            var paintController = PaintStation.Instance.GetPaintController(irc5Controller.UniqueId);
            if (paintController == null)
            {
                return;
            }
            PaintStation.Instance.Controllers.Sort();
            // Removing the handlers before adding them keeps them attached once even if this
            // controller was already loaded.
            UnsubscribeEvents(paintController);
            SubscribeEvents(paintController);
            // A row is added only when no row is tagged with this controller, so repeated calls
            // for the same controller do not duplicate it.
            if(dgvControllers.Rows.Cast<DataGridViewRow>().
                FirstOrDefault(r => r.Tag.Equals(paintController)) is null)
            {
                CreateControllerButtons(paintController);
            }

            if (PaintStation.Instance.ActiveController == null)
            {
                PaintStation.Instance.SetDefaultActiveTask();
            }
            // Rows are kept in ascending name order after every addition.
            dgvControllers.Sort(cControllerName, ListSortDirection.Ascending);
            CreateNodes(paintController);
            if (!btnTarget.IsEnabled)
                btnTarget.IsEnabled = true;
            if (!btnInstruction.IsEnabled)
                btnInstruction.IsEnabled = true;
            // Brings the tree mode into line with the picker now that the buttons are usable.
            UpdateSelections();
        }

        /// <summary>
        /// Pairs with UnsubscribeEvents; callers remove before they add so each handler is attached
        /// at most once per controller.
        /// </summary>
        private void SubscribeEvents(PaintController paintController)
        {
            paintController.Irc5Controller.SystemStateChanged += Irc5Controller_SystemStateChanged;
            paintController.RcConnectionStateChanged += controller_RcConnectionStateChanged;
        }

        private void UnsubscribeEvents(PaintController paintController)
        {
            paintController.Irc5Controller.SystemStateChanged -= Irc5Controller_SystemStateChanged;
            paintController.RcConnectionStateChanged -= controller_RcConnectionStateChanged;
        }

        /// <summary>
        /// Detaches the controller's events and deletes its row, then empties the whole tree and
        /// the static node collection, whichever controller the tree was showing.
        /// </summary>
        public void RemoveControllerFromPathBrowser(RsIrc5Controller irc5Controller)
        {
            var paintController = PaintStation.Instance.GetPaintController(irc5Controller.UniqueId);
            if (paintController == null)
            {
                return;
            }
            UnsubscribeEvents(paintController);
            var index = dgvControllers.Rows.Cast<DataGridViewRow>().
                FirstOrDefault(r => r.Tag.Equals(paintController));
            if (index != null) dgvControllers.Rows.Remove(index);
            dgvControllers.Sort(cControllerName, ListSortDirection.Ascending);
            this.pathTreeView.WpfTree.TreeModel.Root.Children.Clear();
            PaintInstructionNode.PaintNodeCollection.Clear();
            this.pathTreeView.WpfTree._treeView.Refresh(true);
        }

        /// <summary>
        /// Rebuilds the grid from every controller of the paint station and shows the active
        /// controller in the tree; with no controllers it does nothing, leaving grid and buttons as
        /// they were.
        /// </summary>
        internal void LoadPathBrowser()
        {
            if (PaintStation.Instance.Controllers.Count > 0)
            {
                // Clearing first and then adding one row per controller rebuilds the grid from
                // scratch, in the order Sort leaves the station's controller list.
                dgvControllers.Rows.Clear();
                PaintStation.Instance.Controllers.Sort();
                foreach (var controller in PaintStation.Instance.Controllers)
                {
                    UnsubscribeEvents(controller);
                    SubscribeEvents(controller);
                    CreateControllerButtons(controller);
                }
                // The active task is set up before it is looked up by ID on the next line, which
                // relies on ActiveController being set afterwards.
                if (PaintStation.Instance.ActiveController == null)
                {
                    PaintStation.Instance.SetDefaultActiveTask();
                }
                var controllerToDisplay = PaintStation.Instance.Controllers.ToList().Find(x => x.ID.Equals(PaintStation.Instance.ActiveController.ID));
                CreateNodes(controllerToDisplay);
                // Marks and expands the active procedure in the fresh tree, then refreshes all row
                // icons.
                HightlightActiveProcedure(PaintStation.Instance.ActiveTask, true);
                SetIconToControllers();
                this.btnTarget.IsEnabled = true;
                this.btnInstruction.IsEnabled = true;
                UpdateSelections();
            }
        }

        /// <summary>
        /// Logs the new connection state with the controller's name and redraws the icons of every
        /// row, since the online/offline icon depends on it.
        /// </summary>
        private void controller_RcConnectionStateChanged(PaintController sender, bool isConnected)
        {
            if (isConnected)
            {
                Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_RC_ONLINE"), sender.Name));
            }
            else
            {
                Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_RC_NOT_CONNECTED"), sender.Name));
            }
            SetIconToControllers();
        }

        /// <summary>
        /// Finds the grid row of the controller whose system state changed, matched by UniqueId,
        /// and redraws only that row's icon and tooltips.
        /// </summary>
        private void Irc5Controller_SystemStateChanged(object sender, EventArgs e)
        {
            RsIrc5Controller station = sender as RsIrc5Controller;
            if (station == null)
            {
                return;
            }
            foreach (DataGridViewRow row in dgvControllers.Rows)
            {
                var controller = row.Tag as PaintController;
                if (controller == null)
                {
                    return;
                }
                if (controller.Irc5Controller.UniqueId == station.UniqueId)
                {
                    string extendedText;
                    row.Cells[cController.Index].Value = GetControllerImage(controller, out extendedText);
                    row.Cells[cController.Index].ToolTipText = extendedText;
                    row.Cells[cControllerName.Index].ToolTipText = extendedText;
                    break;
                }
            }
        }
        /// <summary>
        /// Appends one grid row for a controller: icon and name cells, the same tooltip on both,
        /// and the controller object in Tag so later lookups can match rows to controllers.
        /// </summary>
        private void CreateControllerButtons(PaintController controller)
        {
            int controllerButtonIndex = dgvControllers.Rows.Add();
            string tooltipText;
            dgvControllers.Rows[controllerButtonIndex].Cells[cController.Index].Value = GetControllerImage(controller, out tooltipText);
            dgvControllers.Rows[controllerButtonIndex].Cells[cController.Index].ToolTipText = tooltipText;
	    dgvControllers.Rows[controllerButtonIndex].Cells[cControllerName.Index].Value = controller.Name;
            dgvControllers.Rows[controllerButtonIndex].Cells[cControllerName.Index].ToolTipText = tooltipText;
	    // The left pane is resized to the preferred width of the new row's name plus icon cells;
	    // for example a 70 pixel name and 32 pixel icon give a splitter distance of 102, so the
	    // pane follows the most recently added row.
	    var exactWidth = dgvControllers.Rows[controllerButtonIndex].Cells[cControllerName.Index].PreferredSize.Width + dgvControllers.Rows[controllerButtonIndex].Cells[cController.Index].PreferredSize.Width;
            var actualWidth = scPathBrowser.SplitterDistance;
            scPathBrowser.SplitterDistance = exactWidth;
	    dgvControllers.Rows[controllerButtonIndex].Tag = controller;
            // The row of the currently active controller, matched by UniqueId, starts out
            // selected.
            if (PaintStation.Instance.ActiveController != null && controller.Irc5Controller.UniqueId == PaintStation.Instance.ActiveController.Irc5Controller.UniqueId)
            {
                dgvControllers.Rows[controllerButtonIndex].Cells[cController.Index].Selected = true;
            }
        }
        /// <summary>
        /// Builds the browser tool window around this control, visible on the painting and modify
        /// ribbon tabs and hidden by default on all others.
        /// </summary>
        private void InitToolWindow()
        {
            browserToolWindow = new DRAVEVIO.Robotics.RobotStudio.Environment.ToolWindow(Browser_PropertyTW_ID, this, ResManager.GetString("BROWSER_HEADER_TEXT"));
            browserToolWindow.PreferredSize = this.Size;
            browserToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabPainting.Id, true);
            browserToolWindow.SetTabVisibility(UIManager.Instance.TabPaintingPP.RibbonTabModify.Id, true);
            browserToolWindow.DefaultTabVisibility = false;
        }

       

        /// <summary>
        /// Rebuilds the tree for a controller from its first task only: task node, then a node per
        /// program, per procedure, and per path element with its instructions. A controller with no
        /// tasks leaves the tree untouched, and any exception is logged.
        /// </summary>
        private void CreateNodes(PaintController controller)
        {
            try
            {
                if (controller.Tasks.Count > 0)
                {
                    //Store Expanded nodelist
                    SaveExpandedNodeStates(controller);

                    // The root is emptied before repopulating; expansion was recorded just before
                    // this, while the old nodes still existed.
                    pathTreeView.WpfTree.TreeModel.Root.Children.Clear();
                    PaintInstructionNode.InstructionCollection.Clear();

                    NodeTask taskNode = new NodeTask(controller.Tasks.First());
                    taskNode.StartExpanded = false;
                    pathTreeView.WpfTree.TreeModel.Root.Children.Add(taskNode);
                    DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPath activeProcedure = null;
                    foreach (var program in controller.Tasks.First().Programs)
                    {
                        NodeProgram programNode = new NodeProgram(program);
                        programNode.StartExpanded = false;
                        taskNode.Children.Add(programNode);

                        foreach (PaintPath procedure in program.PathCollection)
                        {
                            NodeProcedure procedureNode = new NodeProcedure(procedure);
                            procedureNode.StartExpanded = false;
                            programNode.Children.Add(procedureNode);
                            CreatePaintStrokeNodes(procedureNode);
                            // Ends up holding the last procedure of the last program, e.g.
                            // programs A with P1, P2 and B with P3 give P3.
                            activeProcedure = procedure;
                        }
                        // Children are shown in the order they were added instead of being sorted.
                        programNode.Children.DisplayOrder = DisplayOrder.NodeInsertOrder;
                    }
                    // That last procedure becomes the active path procedure only when the
                    // controller is the active one (IDs compared case-insensitively) and the
                    // active task has none yet.
                    if (activeProcedure != null && activeProcedure.Path != null && PaintStation.Instance.ActiveController != null && (controller.ID != null && controller.ID.Equals(PaintStation.Instance.ActiveController.ID, StringComparison.InvariantCultureIgnoreCase)) && PaintStation.Instance.ActiveTask.Task.ActivePathProcedure == null)
                    {
                        PaintStation.Instance.ActiveTask.Task.ActivePathProcedure = activeProcedure.Path;
                    }
                    // The handler is removed before it is added, so it stays attached once.
                    this.pathTreeView.WpfTree.TreeModel.ExpandedNodes.CollectionChanged -= ExpandedNodes_CollectionChanged;
                    this.pathTreeView.WpfTree.TreeModel.ExpandedNodes.CollectionChanged += ExpandedNodes_CollectionChanged;
                    // The refresh and the recursive selection of the first root child run with
                    // _bSelectedFlag cleared, and the flag is set again afterwards.
                    this.pathTreeView.WpfTree._treeView.Refresh(true);
                    this.pathTreeView.WpfTree._bSelectedFlag = false;
                    this.pathTreeView.WpfTree.SelectNodeRecursively(this.pathTreeView.WpfTree.TreeModel.Root.Children.ElementAt(0) as PaintInstructionNode, true, true);
                    this.pathTreeView.WpfTree._bSelectedFlag = true;

                    // Expansion is reapplied last, once the new nodes are in the tree and
                    // selected.
                    RestoreExpandedState();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Records the texts of expanded nodes while the old tree is still present. If the tree is
        /// being rebuilt for a different controller, an empty list is stored under the new ID
        /// instead, so the previous controller's expansion is not carried over.
        /// </summary>
        private void SaveExpandedNodeStates(PaintController controller)
        {
            List<string> expandedNodeList = new List<string>();

            if (Expandednodes.Key != controller.ID)
            {
                Expandednodes = new KeyValuePair<string, List<string>>(controller.ID, expandedNodeList);
                return;
            }
            foreach (var paintNode in PaintInstructionNode.PaintNodeCollection)
            {
                if (paintNode.PaintNode.IsExpanded)
                {
                    expandedNodeList.Add(paintNode.PaintNode.Text);
                }
            }
            Expandednodes = new KeyValuePair<string, List<string>>(controller.ID, expandedNodeList);
        }

        /// <summary>
        /// Expands each node whose text was recorded by SaveExpandedNodeStates, which CreateNodes
        /// calls before this; with nothing recorded it expands the active procedure instead.
        /// </summary>
        public void RestoreExpandedState()
        {
            if (Expandednodes.Value.Count > 0)
            {
                foreach (var expandedNode in Expandednodes.Value)
                {
                    // Nodes are matched by display text, so when several nodes share a text only
                    // the first one found is expanded.
                    var objPaintInstructionNode = PaintInstructionNode.PaintNodeCollection.FirstOrDefault(x => x.PaintNode.Text == expandedNode);
                    if (objPaintInstructionNode != null)
                    {
                        this.pathTreeView.WpfTree.ExpandNode(objPaintInstructionNode.PaintNode);
                    }
                }
            }
            else
            {
                HightlightActiveProcedure(PaintStation.Instance.ActiveTask, true);
            }
        }

        /// <summary>
        /// Each change to the set of expanded nodes re-bolds the active procedure, because
        /// HighlightNode can only find nodes that are in the expanded list; the condition requires
        /// at least one expanded node and a full chain from the station to an active path
        /// procedure.
        /// </summary>
        private void ExpandedNodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (this.pathTreeView.WpfTree.TreeModel.ExpandedNodes.Count - 1 >= 0 && PaintStation.Instance != null && PaintStation.Instance.ActiveTask != null && PaintStation.Instance.ActiveTask.Task != null && PaintStation.Instance.ActiveTask.Task.ActivePathProcedure != null)
                {
                    this.HighlightNode(PaintStation.Instance.ActiveTask.Task.ActivePathProcedure.UniqueId, true);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Sets bold or normal font on the expanded tree node whose PaintInstructionNode has the
        /// given UID; a node that is not in the expanded list is left as it is.
        /// </summary>
        internal void HighlightNode(string nodeUID, bool highlight)
        {
            try
            {
                var nde = this.pathTreeView.WpfTree.TreeModel.ExpandedNodes.ToList().Find(x =>
                {
                    if (x.Object != null)
                    {
                        var strUID = (x.Object as PaintInstructionNode).UID;
                        return strUID != null && strUID.Equals(nodeUID);
                    }
                    return false;
                });
                if (nde != null)
                {
                    nde.FontWeight = highlight ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Refreshes the text and content of one node found by unique ID. Property-change handling
        /// is suspended meanwhile and resumed in finally, so it is restored even when the update
        /// throws or the node is not found.
        /// </summary>
        internal void UpdateBrowserNode(string uid)
        {
            try
            {
                pathTreeView.WpfTree.UnsubscribeNodePropertyChanged();

                PaintInstructionNode node = NodeHelper.GetNodeFromUniqueId(uid);
                if (node != null)
                {
                    node.UpdateTreeNodeText();
                    node.UpdateTreeNode();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                pathTreeView.WpfTree.SubscribeNodePropertyChanged();
            }
        }

        /// <summary>
        /// Adds a node per path element under the procedure: a stroke node for paint strokes,
        /// otherwise a support instruction node, each holding child nodes for the element's
        /// contents.
        /// </summary>
        private void CreatePaintStrokeNodes(NodeProcedure procedureNode)
        {
            foreach (PaintPathElement element in procedureNode.RefPath.PathElements)
            {
                PaintInstructionNode contentNode = null;
                if (element.IsPaintStroke)
                {
                    contentNode = new NodeStroke(element);
                }
                else
                {
                    contentNode = new NodeSupportInstructions(element);
                }
                procedureNode.Children.Add(contentNode);
                foreach (PaintProjectObject contentInstruction in element.PaintStrokeContents)
                {
                    // Linear (L) moves get a NodePaintL and all other move types a NodeMove; both
                    // start expanded.
                    if (contentInstruction is PaintMoveInstruction)
                    {
                        var instruction = contentInstruction as PaintMoveInstruction;
                        if (instruction.Type == MoveInstructionType.L)
                        {

                            NodePaintL node = new NodePaintL(instruction);
                            node.StartExpanded = true;
                            contentNode.Children.Add(node);
                        }
                        else
                        {
                            NodeMove node = new NodeMove(instruction);
                            node.StartExpanded = true;
                            contentNode.Children.Add(node);
                        }
                    }
                    else if (contentInstruction is PaintActionInstruction)
                    {
                        PaintActionInstruction instruction = contentInstruction as PaintActionInstruction;
                        // Gun actions get a NodeSetBrush and all other action types a NodeAction.
                        if (instruction.Type == ActionInstructionType.Gun)
                        {
                            NodeSetBrush node = new NodeSetBrush(instruction);
                            node.StartExpanded = true;
                            contentNode.Children.Add(node);
                        }
                        else
                        {
                            NodeAction node = new NodeAction(instruction);
                            node.StartExpanded = true;
                            contentNode.Children.Add(node);
                        }
                    }
                    else if (contentInstruction is PaintSequence)
                    {
                        // Sequences start collapsed, unlike the instruction nodes around them;
                        // contents of any other type get no node.
                        NodeSequence sequence = new NodeSequence(contentInstruction as PaintSequence);
                        sequence.StartExpanded = false;
                        contentNode.Children.Add(sequence);
                    }

                }
                procedureNode.Children.DisplayOrder = DisplayOrder.NodeInsertOrder;
                contentNode.Children.DisplayOrder = DisplayOrder.NodeInsertOrder;
            }

        }

        /// <summary>
        /// Docks the tool window on the left only if no window with its id is already present, then
        /// makes it visible, so calling it again just reshows it.
        /// </summary>
        internal void Show()
        {
            if (UIEnvironment.Windows.FirstOrDefault(x => x.Id == browserToolWindow.Id) == null)
            {
                UIEnvironment.Windows.AddDocked(browserToolWindow, DockStyle.Left);
            }
            browserToolWindow.Visible = true;
        }

        /// <summary>
        /// Reinitialises the paint objects and rebuilds the tree for the given controller, but only
        /// while the grid has a current cell.
        /// </summary>
        internal void RefreshProjectTreeNodes(DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintController selectedObject)
        {
            try
            {
                UIManager.Instance.InitPaintObjects();
                if (this.dgvControllers.CurrentCell != null)
                {
                    CreateNodes(selectedObject);
                    this.UpdateButtons(true);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

        }
        /// <summary>
        /// Same as the overload above, except the controller is taken from the Tag of the grid row
        /// holding the current cell.
        /// </summary>
        internal void RefreshProjectTreeNodes()
        {
            try
            {
                UIManager.Instance.InitPaintObjects();
                if (this.dgvControllers.CurrentCell != null)
                {
                    PaintController controller = this.dgvControllers.Rows[this.dgvControllers.CurrentCell.RowIndex].Tag as PaintController;
                    CreateNodes(controller);
                    this.UpdateButtons(true);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

        }

        /// <summary>
        /// Sets the tree to target selection; the tree mode is toggled only when it is not already
        /// there, so calling it twice does not switch back.
        /// </summary>
        public EventHandler SelectedObjectChanged { get; set; }
        internal void SetTargetSelection()
        {
            if (PaintStation.Instance == null)
            {
                return;
            }
            if (this.pathTreeView.WpfTree.IsTargetSelectionMode is false)
            {
                pathTreeView.WpfTree.ToggleTargetInstructionSelection();
                SetTargetSelectionColor(btnTarget, btnInstruction);
                pathTreeView.Focus();
            }
        }

        /// <summary>
        /// Counterpart of SetTargetSelection: toggles only when the tree is in target mode, then
        /// checks the Instruction button.
        /// </summary>
        internal void SetInstructionSelection()
        {
            if (PaintStation.Instance == null)
            {
                return;
            }
            if (pathTreeView.WpfTree.IsTargetSelectionMode)
            {
                pathTreeView.WpfTree.ToggleTargetInstructionSelection();
                SetInstructionSelectionColor(btnTarget, btnInstruction);
                pathTreeView.Focus();
            }
        }
        /// <summary>
        /// Detaches the expanded-nodes handler added in CreateNodes along with the tree's own
        /// selection and property-change handlers.
        /// </summary>
        internal void UnsubscribeSelectionEvents()
        {
            this.pathTreeView.WpfTree.TreeModel.ExpandedNodes.CollectionChanged -= this.ExpandedNodes_CollectionChanged;
            this.pathTreeView.WpfTree.UnsubscribeSelectionEvents();
            this.pathTreeView.WpfTree.UnsubscribeNodePropertyChanged();
        }
        /// <summary>
        /// Marks the task's active path procedure as active in the tree and optionally expands it.
        /// Returns true only when that procedure is found as a NodeProcedure; a null task, no
        /// active procedure or a missing node give false, and an exception is logged and also gives
        /// false.
        /// </summary>
        public bool HightlightActiveProcedure(PaintTask task, bool expandNode)
        {
            try
            {
                RsPathProcedure activeProcedure = task?.Task.ActivePathProcedure;

                if (activeProcedure != null)
                {
                    var node = NodeHelper.GetNodeFromUniqueId(activeProcedure.UniqueId);

                    if (node != null && node is NodeProcedure)
                    {
                        (node as NodeProcedure).SetAsActive();
                        if (expandNode)
                            pathTreeView.WpfTree.ExpandNode(node);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the tree for the row whose controller equals the given one and selects that
        /// row, stopping at the first match; a null controller or no match changes nothing. The
        /// wait cursor is reset in finally even on the early return.
        /// </summary>
        internal void LoadControllerData(PaintController selectedController)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                foreach (DataGridViewRow row in dgvControllers.Rows)
                {
                    PaintController controller = row.Tag as PaintController;

                    if (selectedController != null)
                    {
                        if (object.Equals(controller, selectedController))
                        {
                            CreateNodes(controller);
                            dgvControllers[cController.Index, row.Index].Selected = true;
                            return;
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Redraws icon and tooltips for every row from each controller's current state.
        /// </summary>
        internal void SetIconToControllers()
        {
            foreach (DataGridViewRow row in dgvControllers.Rows)
            {
                var controller = row.Tag as PaintController;
                string extenedText;
                row.Cells[cController.Index].Value = GetControllerImage(controller, out extenedText);
                row.Cells[cController.Index].ToolTipText = extenedText;
                row.Cells[cControllerName.Index].ToolTipText = extenedText;
            }
        }

        private void dgvControllers_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        /// <summary>
        /// Empties the tree and the controller grid; controller event handlers stay attached.
        /// </summary>
        internal void Clear()
        {
            this.pathTreeView.WpfTree.TreeModel.Root.Children.Clear();
            this.dgvControllers.Rows.Clear();
        }

        #region EventHandlers
       
        private void btnInstruction_Click(object sender, EventArgs e)
        {
            SetInstructionSelection();

        }

        private void btnTarget_Click(object sender, EventArgs e)
        {
            SetTargetSelection();
        }

        /// <summary>
        /// Handles clicks on controller rows. Right click selects the controller in the global
        /// selection and opens its context menu; left click selects the first task of the
        /// controller. Both make that task active and log exceptions with a "Task Refresh" prefix.
        /// </summary>
        private void dgvControllers_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            Point newLocation = e.Location;
            Point screenLocation = this.PointToScreen(newLocation);

            if (e.Button == System.Windows.Forms.MouseButtons.Right) //create a context menu and show it using the ElementClass Properties
            {
                try
                {
                    if (this.dgvControllers.SelectedRows.Count > 0)
                    {
                        var buttonController = this.dgvControllers.Rows[e.RowIndex].Tag as PaintController;
                        if (buttonController != null)
                        {
                            dgvControllers.Rows[e.RowIndex].Selected = true;
                            Selection.SelectedObjects.Clear();
                            // Root expansion of the element browser tree is turned off while the
                            // active task and selection change and the tree refreshes, then turned
                            // back on.
                            var obOb = UIEnvironment.Windows["ElementBrowser"].Control as DRAVEVIOInternal.GUISupport.IObjectBrowser;
                            var tree = obOb.TreeView;
                            obOb.TreeView.TreeModel.ExpandRootNodes = false;
                            buttonController.Tasks.First().SetActiveTask();
                            Selection.SelectedObjects.Add(buttonController.Irc5Controller);
                            tree.Refresh(false);
                            obOb.TreeView.TreeModel.ExpandRootNodes = true;
                            // The menu shown is the one registered for RsIrc5Controller, matching
                            // the controller just placed in the selection.
                            List<object> contextMenuTypes = new List<object> { typeof(RsIrc5Controller) };
                            this.Focus();
                            UIEnvironment.ShowContextMenu(contextMenuTypes.ToArray(), screenLocation.X, screenLocation.Y);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Helper.OutputLog(LogMessageSeverity.Error, "Task Refresh " + ex.Message);
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                try
                {
                    var buttonController = this.dgvControllers.Rows[e.RowIndex].Tag as PaintController;
                    if (buttonController != null)
                    {
                        dgvControllers.Rows[e.RowIndex].Selected = true;
                        Selection.SelectedObjects.Clear();
                        // A controller without tasks only gets its row selected and the global
                        // selection cleared.
                        if (buttonController.Tasks.Any())
                        {
                            var obOb = UIEnvironment.Windows["ElementBrowser"].Control as DRAVEVIOInternal.GUISupport.IObjectBrowser;
                            var tree = obOb.TreeView;
                            obOb.TreeView.TreeModel.ExpandRootNodes = false;
                            buttonController.Tasks.First().SetActiveTask();
                            Selection.SelectedObjects.Add(buttonController.Tasks[0].Task);
                            tree.Refresh(false);
                            obOb.TreeView.TreeModel.ExpandRootNodes = true;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Helper.OutputLog(LogMessageSeverity.Error, "Task Refresh " + ex.Message);
                }
            }
        }

        #endregion EventHandlers
    }
}
