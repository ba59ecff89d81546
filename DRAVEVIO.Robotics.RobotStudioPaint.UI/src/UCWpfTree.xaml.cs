/*
 * Keeps a WPF tree of paint tasks, programs, procedures, strokes and instructions in step with the
 * global Selection.SelectedObjects collection, in both directions. When a node is checked, the
 * model raises NodePropertyChanged, and the matching station objects are pushed into the
 * selection; move and paint nodes contribute either their target or their move instruction,
 * depending on isTargetSelectionMode. The ObjectAdded and ObjectRemoved handlers carry selection
 * changes made in the graphics back onto tree nodes. The flags _bSelectedFlag and
 * _bNotSelectedFromUI, together with temporarily detaching handlers, stop each direction from
 * re-triggering the other. Editing a node's text renames the underlying program, procedure, target
 * or joint target inside an undo step and queues the program file as changed.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using global::RobotStudio.API.Internal;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.UI;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudioPaint.Common;
    using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
    using Dravevio.Robotics.Paint.Io.FileService;
    using System.IO;
    using static DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper;
    using System.Windows.Threading;
    public partial class UCWpfTree : UserControl
    {
        /// <summary>
        /// The single model instance, created in the constructor and handed to the XAML tree view.
        /// Both selection changes and text edits reach this control through its NodePropertyChanged
        /// event.
        /// </summary>
        private WpfTreeCustomModel _treeModel;
        /// <summary>
        /// True when a checked move or paint node is represented in the station selection by its
        /// target, and false when it is represented by its move instruction. It starts true in the
        /// constructor, is flipped by ToggleTargetInstructionSelection and is set directly by
        /// UpdateTargetSelectionModes.
        /// </summary>
        public bool IsTargetSelectionMode
        {
            get
            {
                return this.isTargetSelectionMode;
            }
        }
        /// <summary>
        /// While this is false, SelectedObjects_ObjectAdded ignores additions. The node-property
        /// handler clears it around each SelectNodeInGraphics call, so objects the tree adds itself
        /// are not mapped back onto nodes. It is restored to true right after each call.
        /// </summary>
        public bool _bNotSelectedFromUI;
        /// <summary>
        /// Flag to differentiate the selection type. User selection from UI or from UI Checkbox. 
        /// </summary>
        public bool _bSelectedFlag = true;
        /// <summary>
        /// These strings are compared against PropertyChangedEventArgs.PropertyName in the switch
        /// of _treeModel_NodePropertyChanged. They must match the node property names exactly,
        /// because the switch comparison is ordinal and case-sensitive.
        /// </summary>
        const string NODE_SELECT_PROPERTY = "IsSelected";
        const string NODE_TEXT_PROPERTY = "Text";
        /// <summary>
        /// Starts in target selection mode, with graphics-side additions honoured. Neither
        /// NodePropertyChanged nor the global selection events are hooked here; that happens only
        /// through SubscribeNodePropertyChanged and SubscribeSelectionEvents.
        /// </summary>
        public UCWpfTree()
        {
            this.InitializeComponent();
            this._treeModel = new WpfTreeCustomModel();
            this._treeView.TreeModel = this._treeModel;
            this.isTargetSelectionMode = true;
            this._bNotSelectedFromUI = true;
        }
        public WpfTreeCustomModel TreeModel
        {
            get { return this._treeModel; }
        }
        #region Function
        /// <summary>
        /// Attaches the graphics-to-tree handlers. Each call adds another delegate, so it should be
        /// balanced by exactly one UnsubscribeSelectionEvents; otherwise every selection change is
        /// handled more than once.
        /// </summary>
        internal void SubscribeSelectionEvents()
        {
            Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(this.Selection_ObjectRemoved);
            Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(this.SelectedObjects_ObjectAdded);
        }
        private void _treeView_Loaded(object sender, RoutedEventArgs e)
        {
            int Nodecnt = TreeModel.ExpandedNodes.Count;
        }
        /// <summary>
        /// Switches between target and instruction representation and rebuilds the global selection
        /// to match. The node handler is detached for the whole operation, so clearing and
        /// re-adding objects is not read back as checkbox changes. The finally block reattaches the
        /// handler even when a step throws.
        /// </summary>
        public void ToggleTargetInstructionSelection()
        {
            try
            {
                this.UnsubscribeNodePropertyChanged();
                this.isTargetSelectionMode = !this.isTargetSelectionMode;
                if (this._treeModel.SelectedNodes.ToList().Count > 0)
                {
                    // The checked nodes are copied before ClearSelection runs. Clearing fires
                    // ObjectRemoved, which can uncheck nodes through Selection_ObjectRemoved and
                    // so change SelectedNodes while the copy is still needed.
                    List<WpfTreeNode> cachedSelectedNodes = this._treeModel.SelectedNodes.ToList();
                    this.ClearSelection();
                    foreach (WpfTreeNode item in cachedSelectedNodes)
                    {
                        // The already-flipped mode decides which object a move node contributes.
                        // AddOtherNodesAsInstruction does nothing for move and paint nodes, so
                        // each node adds its objects only once.
                        if (isTargetSelectionMode)
                        {
                            this.AddMoveAsTarget(item);
                        }
                        else
                        {
                            this.AddMoveAsInstruction(item);
                        }
                        this.AddOtherNodesAsInstruction(item);
                    }
                }
                // The icons of move and paint nodes depend on the mode, so every node beneath the
                // first child of the root is refreshed. An empty root skips the refresh.
                if (((WpfTreeNode)TreeModel.Root).Children.Count > 0)
                {
                    this.ToggleIcons(((WpfTreeNode)TreeModel.Root).Children.ElementAt(0) as PaintInstructionNode);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                this.SubscribeNodePropertyChanged();
            }
        }
        /// <summary>
        /// Walks the subtree depth-first and calls UpdateTreeNode only on paint and move nodes.
        /// Other node types are walked through but not updated. A null start node returns at once.
        /// </summary>
        private void ToggleIcons(PaintInstructionNode node)
        {
            if (node == null)
            {
                return;
            }
            if (node is NodePaintL || node is NodeMove)
            {
                node.UpdateTreeNode();
            }
            foreach (PaintInstructionNode child in node.Children)
            {
                this.ToggleIcons(child);
            }
        }
        /// <summary>
        /// Sets the mode without re-mapping the current selection or refreshing icons, unlike
        /// ToggleTargetInstructionSelection. Objects already selected therefore stay in the
        /// representation of the previous mode.
        /// </summary>
        internal void UpdateTargetSelectionModes(bool value)
        {
            this.isTargetSelectionMode = value;
        }
        /// <summary>
        /// Reacts to exactly two node properties. IsSelected synchronises the node's objects into
        /// the graphics selection, and Text triggers a rename of the object behind the node. Any
        /// other property is ignored, and every exception is logged rather than propagated to the
        /// tree.
        /// </summary>
        private void _treeModel_NodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                string propertyName = e.PropertyName;
                switch (propertyName)
                {
                    case NODE_SELECT_PROPERTY:
                        {
                            {
                                // _bSelectedFlag is false only while this control itself is
                                // checking or unchecking nodes in response to a graphics-side
                                // change. Returning here prevents that change from being pushed
                                // back into the selection in a loop.
                                if (this._bSelectedFlag == false)
                                {
                                    return;
                                }
                                // First prunes selected objects whose nodes are no longer checked,
                                // then re-adds objects for every checked node. The add helpers
                                // skip objects already in the selection, so running this full pass
                                // on every checkbox change does not create duplicates.
                                if (Selection.SelectedObjects.Count > 0)
                                {
                                    this.RemoveUnSelectedObjects();
                                }
                                WpfTreeNode tnNode = sender as WpfTreeNode;
                                if (tnNode == null)
                                {
                                    return;
                                }
                                // The checked nodes are copied with ToList before the loop.
                                // _bNotSelectedFromUI is cleared around each add, so the resulting
                                // ObjectAdded events are not mapped back onto nodes.
                                foreach (object item in this.TreeModel.GetSelectedObjects().ToList())
                                {
                                    WpfTreeNode selectedNode = item as WpfTreeNode;
                                    if (selectedNode != null)
                                    {
                                        _bNotSelectedFromUI = false;
                                        this.SelectNodeInGraphics(selectedNode);
                                        _bNotSelectedFromUI = true;
                                    }
                                }
                                // An unchecked sender also has its own objects removed explicitly.
                                // Container nodes such as programs, strokes and
                                // support-instruction groups own objects through their children,
                                // so the node-id match in RemoveUnSelectedObjects does not find
                                // them.
                                if (!tnNode.IsSelected)
                                {
                                    this.ClearNodeFromSelection(tnNode);
                                }
                            }
                            break;
                        }
                    case NODE_TEXT_PROPERTY:
                        {
                            // A text edit is acted on only when exactly one node is checked and
                            // the painting ribbon tab is the active tab. In any other case the new
                            // text stays on the node and nothing is renamed.
                            if (this.TreeModel.GetSelectedObjects().ToList().Count == 1)
                            {
                                PaintInstructionNode node = sender as PaintInstructionNode;
                                if (node == null)
                                {
                                    return;
                                }
                                // A null text ends this case through break, without renaming and
                                // without restoring the old text.
                                if (node.Text == null)
                                {
                                    break;
                                }
                                if (UIEnvironment.ActiveRibbonTab == UIManager.Instance.TabPaintingPP.RibbonTabPainting ||
                                    UIEnvironment.ActiveNonContextualRibbonTab == UIManager.Instance.TabPaintingPP.RibbonTabPainting)
                                {
                                    string updatedName;
                                    // Program and procedure names are first checked by the node's
                                    // CheckAfterLabelEdit. When that check fails,
                                    // CancelEditedValue puts the object's current name back on the
                                    // node and a warning is logged. Move and paint nodes are
                                    // validated later, inside the target update methods.
                                    if (node is NodeProgram)
                                    {
                                        if (node.CheckAfterLabelEdit(node.Text, out updatedName))
                                        {
                                            this.RenameProgram(node);
                                        }
                                        else
                                        {
                                            this.CancelEditedValue(node);
                                            Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_MODULE_INVALID"));
                                        }
                                    }
                                    else if (node is NodeProcedure)
                                    {
                                        if (node.CheckAfterLabelEdit(node.Text, out updatedName))
                                        {
                                            this.RenameProcedure(node);
                                        }
                                        else
                                        {
                                            this.CancelEditedValue(node);
                                            Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_PROC_INVALID"));
                                        }
                                    }
                                    else if (node is NodePaintL || node is NodeMove)
                                    {
                                        this.RenameTarget(node);
                                    }
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Runs only in target selection mode; in instruction mode the edited text is left on the
        /// node and nothing is renamed. On success, AddToChangedObject queues the program for
        /// saving and reselects the edited instruction.
        /// </summary>
        private void RenameTarget(PaintInstructionNode tnNode)
        {
            if (this.IsTargetSelectionMode)
            {
                NodeTask nodeTask = tnNode.TaskNode as NodeTask;
                if (nodeTask != null)
                {
                    PaintController paintController = nodeTask.RefTask.ParentController;
                    string programName = tnNode.ProgramNode.Text;
                    if (tnNode is NodePaintL)
                    {
                        NodePaintL nodePaintL = tnNode as NodePaintL;
                        RsTarget toPoint = nodePaintL.RefMoveInst.ToPoint;
                        if (this.UpdateTargetObjectPaint(tnNode, toPoint, programName))
                        {
                            this.AddToChangedObject(paintController, programName, nodePaintL.RefMoveInst);
                        }
                    }
                    else
                    {
                        NodeMove nodeMove = tnNode as NodeMove;
                        if (nodeMove != null)
                        {
                            RsTarget toPoint = nodeMove.RefMoveInst.ToPoint;
                            RsJointTarget toJointTarget = nodeMove.RefMoveInst.ToJointTarget;
                            RsTarget cirPoint = nodeMove.RefMoveInst.CirPoint;
                            // The checks run in a fixed order: a joint target first, then a move
                            // with only a to-point, then a move with both a to-point and a circle
                            // point. Each success path returns, so at most one rename is recorded.
                            // For example, a move whose ToJointTarget is set and whose new name is
                            // valid goes to UpdateJointTargetMove and never touches ToPoint.
                            if (toJointTarget != null && this.UpdateJointTargetMove(tnNode, toJointTarget, programName))
                            {
                                this.AddToChangedObject(paintController, programName, nodeMove.RefMoveInst);
                                return;
                            }
                            if (toPoint != null && cirPoint == null && this.UpdateTargetObjectMove(tnNode, toPoint, programName, null))
                            {
                                this.AddToChangedObject(paintController, programName, nodeMove.RefMoveInst);
                                return;
                            }
                            if (toPoint != null && cirPoint != null && this.UpdateTargetObjectMove(tnNode, toPoint, programName, cirPoint))
                            {
                                this.AddToChangedObject(paintController, programName, nodeMove.RefMoveInst);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks the node text as a valid name within the program's module scope. It then renames
        /// the joint target and rewrites the ToJointPos argument of every referencing instruction
        /// that has a NodeMove in the tree. All of this runs inside one undo step, and the finally
        /// block closes the step even if a write throws. An invalid name puts the old name back on
        /// the node, logs a warning and returns false without opening an undo step.
        /// </summary>
        private bool UpdateJointTargetMove(PaintInstructionNode tnNode, RsJointTarget jointTarget, string programName)
        {
            bool updated = false;
            NodeTask task = tnNode.TaskNode as NodeTask;
            if (task != null && task.RefTask.Task.IsValidRapidNameInModuleScope(programName, tnNode.Text))
            {
                try
                {
                    PPUndo.UndoStepStart("Rename JointTarget", false);
                    // The referencing instructions are collected before the rename. Instructions
                    // whose node is not a NodeMove keep their argument unchanged.
                    RsInstruction[] refInstructions = jointTarget.GetReferencingInstructions();

                    jointTarget.Name = tnNode.Text;
                    // change the MoveInstruction toPoint to new target if toPoint is same as target being edited
                    foreach (RsInstruction instruction in refInstructions)
                    {
                        NodeMove nodeMove = NodeHelper.GetNodeFromUniqueId(instruction.UniqueId) as NodeMove;
                        if (nodeMove != null)
                        {
                            nodeMove.RefMoveInst.MoveInstruction.GetToJointPosArgument().Value = jointTarget.Name;
                        }
                    }
                    updated = true;
                }
                finally
                {
                    PPUndo.UndoStepEnd();
                }
            }
            else
            {
                this.CancelEditedValue(tnNode);
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_JOINTTARGET_INVALID"));
            }
            return updated;
        }
        /// <summary>
        /// Makes the instruction's path the active procedure, clears the selection and refreshes
        /// the browser before reselecting the instruction. Clearing fires ObjectRemoved for each
        /// removed object, which unchecks the matching tree nodes.
        /// </summary>
        private void UpdateUI(PaintMoveInstruction moveInst)
        {
            PaintStation.Instance.ActiveTask.Task.ActivePathProcedure = moveInst.Path.Path;
            Selection.SelectedObjects.Clear();
            UIManager.Instance.RefreshProjectBrowser();
            Selection.SelectedObjects.Add(moveInst.MoveInstruction);
        }
        /// <summary>
        /// For a circular NodeMove, the node text is read as space-separated parts. One part
        /// renames only the to-point; two parts rename the circle point first and the to-point
        /// second. Any other move uses the whole text as the new to-point name. The method returns
        /// true when either target ends up carrying the typed name, whether it was renamed or
        /// already had that name.
        /// </summary>
        private bool UpdateTargetObjectMove(PaintInstructionNode tnNode, RsTarget target, string programName, RsTarget circTarget)
        {
            bool updated = false;
            bool toCircPointTeachPos = false;
            try
            {
                PPUndo.UndoStepStart("Rename Target", false);
                RsInstruction[] refInstructions = target.RobTarget.GetReferencingInstructions();
                NodeMove NodeMoveJ = tnNode as NodeMove;
                NodeTask nodeTask = tnNode.TaskNode as NodeTask;

                if (NodeMoveJ != null && NodeMoveJ.RefMoveInst.MotionType == MotionType.Circular)
                {
                    // Splitting on a single space decides the case. For example, "c7 p30" gives
                    // two parts; "p30" gives one part; "a b c" gives three parts, so neither
                    // branch runs, nothing is renamed, and the text is rebuilt from the current
                    // names with a warning.
                    string[] nodeSplitString = tnNode.Text.Split(' ');
                    RsInstruction[] circRefInstructions = circTarget.RobTarget.GetReferencingInstructions();

                    if (nodeSplitString.Length == 1)
                    {

                        if (nodeTask != null && nodeTask.RefTask.Task.IsValidRapidNameInModuleScope(programName, nodeSplitString[0]))
                        {
                            target.RobTarget.Name = nodeSplitString[0];
                            target.Name = nodeSplitString[0];
                            // Only local robtargets have their module set to the program name;
                            // non-local robtargets keep their module. UpdateTargetObjectPaint, by
                            // contrast, sets the module without this check.
                            if (target.RobTarget.Local)
                            {
                                target.RobTarget.ModuleName = programName;
                            }
                            updated = true;
                            // Setting toCircPointTeachPos in the one-part case makes the
                            // circle-point arguments be rewritten as well, using the unchanged
                            // circle-point name. A one-part edit therefore reports success without
                            // a warning.
                            toCircPointTeachPos = true;
                        }
                        else if (nodeSplitString[0].Equals(target.RobTarget.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            updated = true;
                            toCircPointTeachPos = true;
                        }
                    }
                    else if (nodeSplitString.Length == 2)
                    {

                        if (nodeTask != null && nodeTask.RefTask.Task.IsValidRapidNameInModuleScope(programName, nodeSplitString[0]))
                        {
                            circTarget.RobTarget.Name = nodeSplitString[0];
                            circTarget.Name = nodeSplitString[0];
                            if (circTarget.RobTarget.Local)
                            {
                                circTarget.RobTarget.ModuleName = programName;
                            }
                            toCircPointTeachPos = true;
                        }
                        else if (nodeSplitString[0].Equals(circTarget.RobTarget.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            toCircPointTeachPos = true;
                        }

                        if (nodeTask != null && nodeTask.RefTask.Task.IsValidRapidNameInModuleScope(programName, nodeSplitString[1]))
                        {
                            target.RobTarget.Name = nodeSplitString[1];
                            target.Name = nodeSplitString[1];
                            if (target.RobTarget.Local)
                            {
                                target.RobTarget.ModuleName = programName;
                            }
                            updated = true;
                        }
                        else if (nodeSplitString[1].Equals(target.RobTarget.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            updated = true;
                        }
                    }
                    // Every referencing instruction that has a NodeMove gets its ToPoint argument
                    // set to the new name. The edited instruction's own argument is then set
                    // explicitly after the loop.
                    if (updated)
                    {
                        foreach (RsInstruction instruction in refInstructions)
                        {
                            NodeMove nodeMove = NodeHelper.GetNodeFromUniqueId(instruction.UniqueId) as NodeMove;
                            if (nodeMove != null)
                            {
                                nodeMove.RefMoveInst.MoveInstruction.GetToPointArgument().Value = target.RobTarget.Name;
                            }
                        }
                        NodeMoveJ.RefMoveInst.MoveInstruction.GetToPointArgument().Value = target.RobTarget.Name;
                    }
                    if (toCircPointTeachPos)
                    {
                        foreach (RsInstruction instruction in circRefInstructions)
                        {
                            NodeMove nodeMove = NodeHelper.GetNodeFromUniqueId(instruction.UniqueId) as NodeMove;
                            // Among the instructions referencing the circle target, only those
                            // with circular motion have their CirPoint argument rewritten.
                            if (nodeMove != null && nodeMove.RefMoveInst.MotionType == MotionType.Circular)
                            {
                                nodeMove.RefMoveInst.MoveInstruction.GetCirPointArgument().Value = circTarget.RobTarget.Name;
                            }
                        }
                        NodeMoveJ.RefMoveInst.MoveInstruction.GetCirPointArgument().Value = circTarget.RobTarget.Name;
                    }
                    // If either half failed, the node text is rebuilt from the names that are
                    // actually in effect, circle point first. For example, with circle "c5" and
                    // to-point "p20", typing "c7" plus a to-point name that fails validation
                    // leaves the text "c7 p20". The method still returns true, because the circle
                    // half succeeded.
                    if (!updated || !toCircPointTeachPos)
                    {
                        string txtToUpdate = circTarget.RobTarget.Name + " " + target.RobTarget.Name;
                        this.UpdateEditedValue(tnNode, txtToUpdate);
                        Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_TARGET_INVALID"));
                    }
                }
                else
                {
                    // Non-circular moves use the whole text as the name without splitting, so any
                    // space is passed on to the name validation.
                    if (nodeTask != null && nodeTask.RefTask.Task.IsValidRapidNameInModuleScope(programName, tnNode.Text))
                    {
                        target.RobTarget.Name = tnNode.Text;
                        target.Name = tnNode.Text;
                        if (target.RobTarget.Local)
                        {
                            target.RobTarget.ModuleName = programName;
                        }
                        // change the MoveInstruction toPoint to new target if toPoint is same as target being edited
                        foreach (RsInstruction instruction in refInstructions)
                        {
                            NodeMove nodeMove = NodeHelper.GetNodeFromUniqueId(instruction.UniqueId) as NodeMove;
                            if (nodeMove != null)
                            {
                                nodeMove.RefMoveInst.MoveInstruction.GetToPointArgument().Value = target.RobTarget.Name;
                            }
                        }
                        updated = true;
                    }
                    else
                    {
                        this.CancelEditedValue(tnNode);
                        Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_TARGET_INVALID"));
                    }
                }
            }
            finally
            {
                PPUndo.UndoStepEnd();
            }

            // The method reports success if either target was applied, so the caller queues the
            // program file even after a partial circular rename.
            return updated || toCircPointTeachPos;
        }
        /// <summary>
        /// Follows the same pattern as the non-circular move path, but for paint nodes. The module
        /// is always set to the program name, and only referencing instructions whose node is a
        /// NodePaintL have their ToPoint rewritten. Validation happens before the undo step, so an
        /// invalid name opens no undo step and returns false.
        /// </summary>
        private bool UpdateTargetObjectPaint(PaintInstructionNode tnNode, RsTarget target, string programName)
        {
            bool updated = false;
            NodeTask task = tnNode.TaskNode as NodeTask;
            if (task != null && task.RefTask.Task.IsValidRapidNameInModuleScope(programName, tnNode.Text))
            {
                try
                {
                    PPUndo.UndoStepStart("Rename Target", false);
                    RsInstruction[] refInstructions = target.RobTarget.GetReferencingInstructions();

                    target.RobTarget.Name = tnNode.Text;
                    target.Name = tnNode.Text;
                    (target.RobTarget).ModuleName = programName;

                    // change the MoveInstruction toPoint to new target if toPoint is same as target being edited
                    foreach (RsInstruction instruction in refInstructions)
                    {
                        NodePaintL nodePaintL = NodeHelper.GetNodeFromUniqueId(instruction.UniqueId) as NodePaintL;
                        if (nodePaintL != null)
                        {
                            nodePaintL.RefMoveInst.MoveInstruction.GetToPointArgument().Value = target.RobTarget.Name;
                        }
                    }
                    updated = true;
                }
                finally
                {
                    PPUndo.UndoStepEnd();
                }
            }
            else
            {
                this.CancelEditedValue(tnNode);
                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_TARGET_INVALID"));
            }
            return updated;
        }
        /// <summary>
        /// Requires the node's direct parent to be a NodeTask and validates the name within task
        /// scope. UpdateModuleOnRename returning true is treated as a name collision: the old name
        /// is restored and a warning logged before any undo step starts. Otherwise the program, its
        /// paths and its targets are moved to the new name inside one undo step, and the file is
        /// queued for distribution.
        /// </summary>
        private void RenameProgram(PaintInstructionNode tnNode)
        {
            NodeTask nodeTask = tnNode.Parent as NodeTask;
            if (nodeTask != null)
            {
                RsTask task = nodeTask.RefTask.Task;
                PaintController paintController = nodeTask.RefTask.ParentController;
                if (task != null)
                {
                    if (task.IsValidRapidNameInTaskScope(tnNode.Text, string.Empty))
                    {
                        NodeProgram nodeProgram = tnNode as NodeProgram;
                        if (nodeProgram != null)
                        {
                            var oldProgramName = nodeProgram.RefProgram.Name;
                            bool result = nodeProgram.UpdateModuleOnRename(nodeProgram.RefProgram.Name, tnNode.Text);

                            if (result)
                            {
                                this.CancelEditedValue(tnNode);
                                Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_MODULE_ALREADYEXISTS"));
                                return;
                            }

                            try
                            {
                                PPUndo.UndoStepStart("Rename Program", false);

                                nodeProgram.RefProgram.Name = tnNode.Text;

                                nodeProgram.UpdateTreeNodeText();

                                // Every to-point and circle-point target of each path, and the
                                // path procedure itself, get the new module name, so no part of
                                // the program still refers to the old module.
                                foreach (PaintPath item in nodeProgram.RefProgram.PathCollection)
                                {
                                    item.GetAllToPointAndCirPointTargets().ToList().ForEach(t => t.RobTarget.ModuleName = tnNode.Text);
                                    item.Path.ModuleName = tnNode.Text;
                                }

                                // When the controller is offline, the change is a Save. When it is
                                // online with a remote machine, the existence of "programs/<new
                                // name>.mod" decides the type: an existing file gives Save, a
                                // missing one gives New. For example, renaming to "Door" online
                                // with no Door.mod present queues a New.
                                ChangeType changeType = ChangeType.Save;

                                if (paintController.IsOnline && paintController.PaintRemoteMachine != null)
                                {
                                    changeType = (paintController.PaintRemoteMachine.FileServiceMc.FileExists(Path.Combine("programs", nodeProgram.Text + ".mod"), false))
                                                                   ? ChangeType.Save
                                                                   : ChangeType.New;
                                }
                                
                                // Any pending entry under the old program name is dropped, so only
                                // the new name remains queued for distribution.
                                if (paintController.ChangedObject.ProgramFiles.ContainsKey(oldProgramName))
                                {
                                    paintController.ChangedObject.ProgramFiles.Remove(oldProgramName);
                                }


                                paintController.AddToDistributionObjects(changeType, nodeProgram.Text, SpecialFolderId.Programs);
                            }
                            finally
                            {
                                PPUndo.UndoStepEnd();
                            }
                        }
                    }
                    else
                    {
                        this.CancelEditedValue(tnNode);
                        Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_MODULE_INVALID"));
                    }
                }
            }
        }
        /// <summary>
        /// Removes any existing entry for the program and re-adds it as a Save, so repeated edits
        /// in the same program leave a single entry. With a move instruction, UpdateUI also
        /// reselects that instruction; with null, as in a procedure rename, only the entry is made.
        /// </summary>
        private void AddToChangedObject(PaintController paintController, string programName, PaintMoveInstruction moveInst)
        {
            ChangeType changeType = ChangeType.Save;
            if (paintController.ChangedObject.ProgramFiles.ContainsKey(programName))
            {
                paintController.ChangedObject.ProgramFiles.Remove(programName);
            }
            paintController.AddToDistributionObjects(changeType, programName, SpecialFolderId.Programs);
            if (moveInst != null)
            {
                UpdateUI(moveInst);
            }
        }
        /// <summary>
        /// Performs no name validation of its own; the only check is CheckAfterLabelEdit in the
        /// property handler. Inside one undo step it renames the path procedure, updates the
        /// tooltip, makes the procedure active, clears the selection, refreshes the browser and
        /// queues the program as a Save.
        /// </summary>
        private void RenameProcedure(PaintInstructionNode tnNode)
        {
            NodeTask nodeTask = tnNode.TaskNode as NodeTask;
            if (nodeTask != null)
            {
                PaintController paintController = nodeTask.RefTask.ParentController;
                string programName = tnNode.ProgramNode.Text;
                NodeProcedure nodeProcedure = tnNode as NodeProcedure;
                if (nodeProcedure != null)
                {
                    try
                    {
                        PPUndo.UndoStepStart("Rename Procedure", false);
                        nodeProcedure.RefPath.Path.Name = tnNode.Text;
                        nodeProcedure.UpdateToolTipText();
                        PaintStation.Instance.ActiveTask.Task.ActivePathProcedure = nodeProcedure.RefPath.Path;
                        Selection.SelectedObjects.Clear();

                        UIManager.Instance.RefreshProjectBrowser();

                        this.AddToChangedObject(paintController, programName, null);
                    }
                    finally
                    {
                        PPUndo.UndoStepEnd();
                    }
                }
            }
        }
        /// <summary>
        /// Removes selected objects whose tree nodes are no longer checked. ObjectRemoved is
        /// detached while this runs, so these removals do not travel back into
        /// Selection_ObjectRemoved and uncheck further nodes. The handler is reattached at the end.
        /// </summary>
        private void RemoveUnSelectedObjects()
        {
            try
            {
                Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(this.Selection_ObjectRemoved);

                // Iterates over a copy, because Remove changes the live collection during the
                // loop.
                foreach (object selectedObject in Selection.SelectedObjects.ToList())
                {
                    var selObj = selectedObject as ProjectObject;

                    // Instructions, tasks and procedures are removed only when their own node
                    // exists and is unchecked. An object with no node in the tree stays selected.
                    if (selObj is RsInstruction || selObj is RsTask || selObj is RsPathProcedure)
                    {
                        var treeNode = NodeHelper.GetNodeFromUniqueId(selObj?.UniqueId);
                        if (treeNode != null && (!treeNode.IsSelected))
                        {
                            Selection.SelectedObjects.Remove(selObj);
                        }

                    }
                    else if (selObj is RsTarget)
                    {
                        // A target is removed only when at least one referencing instruction has a
                        // node and none of those nodes is checked. For example, with nodes
                        // unchecked, checked and unchecked, the loop stops at the second node and
                        // the target stays. If no referencing instruction has a node, isRemove
                        // stays false.
                        var instructions = (selObj as RsTarget).RobTarget.GetReferencingInstructions();
                        if (instructions.Length > 0)
                        {
                            bool isRemove = false;
                            foreach (var rt in instructions)
                            {
                                var treeNode = NodeHelper.GetNodeFromUniqueId(rt?.UniqueId);
                                if (treeNode != null)
                                {
                                    isRemove = !treeNode.IsSelected;
                                    if (!isRemove)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (isRemove)
                            {
                                Selection.SelectedObjects.Remove(selObj);
                            }
                        }

                    }
                    else if (selObj is RsJointTarget)
                    {
                        // Joint targets follow the same rule as targets: removal happens only when
                        // no referencing node that exists in the tree is checked.
                        var instructions = (selObj as RsJointTarget).GetReferencingInstructions();
                        if (instructions.Length > 0)
                        {
                            bool isRemove = false;
                            foreach (var rt in instructions)
                            {
                                var treeNode = NodeHelper.GetNodeFromUniqueId(rt?.UniqueId);
                                if (treeNode != null)
                                {
                                    isRemove = !treeNode.IsSelected;
                                    if (!isRemove)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (isRemove)
                            {
                                Selection.SelectedObjects.Remove(selObj);
                            }
                        }
                    }
                    else
                    {
                        // Any other selected item, including one that is not a ProjectObject,
                        // clears the whole selection.
                        Selection.SelectedObjects.Clear();
                    }
                }
                Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(this.Selection_ObjectRemoved);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Restores the node text from the underlying object's Name. The node handler is detached
        /// so that setting Text does not re-enter the rename logic, and the finally block
        /// reattaches it.
        /// </summary>
        private void CancelEditedValue(PaintInstructionNode editedNode)
        {
            try
            {
                this.UnsubscribeNodePropertyChanged();
                string updatedText = editedNode.RefBaseObject.Name;
                editedNode.Text = updatedText;
                editedNode.UpdateTreeNodeText();
            }
            finally
            {
                this.SubscribeNodePropertyChanged();
            }
        }
        /// <summary>
        /// Works like CancelEditedValue, but writes caller-supplied text instead of the object's
        /// name. It is used for the rebuilt "circle to" text of circular moves.
        /// </summary>
        private void UpdateEditedValue(PaintInstructionNode editedNode, string updatedText)
        {
            try
            {
                this.UnsubscribeNodePropertyChanged();
                editedNode.Text = updatedText;
                editedNode.UpdateTreeNodeText();
            }
            finally
            {
                this.SubscribeNodePropertyChanged();
            }
        }
        /// <summary>
        /// Each call removes one delegate, and nothing counts subscriptions. Every Unsubscribe must
        /// therefore be paired with exactly one Subscribe, as the try/finally blocks in this class
        /// do; an extra Subscribe would make each property change be handled twice.
        /// </summary>
        internal void UnsubscribeNodePropertyChanged()
        {
            this._treeModel.NodePropertyChanged -= new PropertyChangedEventHandler(this._treeModel_NodePropertyChanged);
        }
        internal void SubscribeNodePropertyChanged()
        {
            this._treeModel.NodePropertyChanged += new PropertyChangedEventHandler(this._treeModel_NodePropertyChanged);
        }
        /// <summary>
        /// Reverses what SelectNodeInGraphics adds for one node. Move and paint nodes remove their
        /// target in target mode, or their move instruction otherwise. Container nodes remove the
        /// objects of their children. A null node returns at once, and node types not listed remove
        /// nothing.
        /// </summary>
        internal void ClearNodeFromSelection(WpfTreeNode node)
        {
            if (node == null)
            {
                return;
            }
            if (node is NodePaintL || node is NodeMove)
            {
                RsMoveInstruction move = NodeHelper.GetRsInstruction(node as PaintInstructionNode) as RsMoveInstruction;
                ProjectObject target = DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.GetTargetByInstruction(move);
                RsTarget toCircPoint = null;

                PaintMoveInstruction paintMove = new PaintMoveInstruction(move);
                // For circular motion, the paint move's to-point is also removed when it is in the
                // selection.
                if (paintMove.MotionType == MotionType.Circular)
                {
                    toCircPoint = paintMove.ToPoint;
                }
                if (isTargetSelectionMode)
                {
                    if (target != null && Selection.SelectedObjects.Contains(target))
                    {
                        Selection.SelectedObjects.Remove(target);
                    }
                    if (toCircPoint != null && Selection.SelectedObjects.Contains(toCircPoint))
                    {
                        Selection.SelectedObjects.Remove(toCircPoint);
                    }
                }
                else
                {
                    if (Selection.SelectedObjects.Contains(move))
                    {
                        Selection.SelectedObjects.Remove(move);
                    }
                }
            }
            else if (node is NodeAction || node is NodeSequence)
            {
                RsInstruction instruction = NodeHelper.GetRsInstruction(node as PaintInstructionNode);
                if (instruction != null && Selection.SelectedObjects.Contains(instruction))
                {
                    Selection.SelectedObjects.Remove(instruction);
                }
            }
            else if (node is NodeTask)
            {
                RsTask parent = (node as NodeTask).RefTask.Task;
                if (parent != null && Selection.SelectedObjects.Contains(parent))
                {
                    Selection.SelectedObjects.Remove(parent);
                }
            }
            else if (node is NodeSetBrush)
            {
                RsInstruction instruction = NodeHelper.GetRsInstruction(node as NodeSetBrush);
                if (instruction != null && Selection.SelectedObjects.Contains(instruction))
                {
                    Selection.SelectedObjects.Remove(instruction);
                }
            }
            else if (node is NodeStroke)
            {
                // A stroke node owns no object itself, so the instruction of each child is removed
                // instead. Each child is cast to PaintInstructionNode.
                foreach (WpfTreeNode strokeChild in node.Children)
                {
                    RsInstruction strokeInstruction = NodeHelper.GetRsInstruction((PaintInstructionNode)strokeChild);
                    if (strokeInstruction != null && Selection.SelectedObjects.Contains(strokeInstruction))
                    {
                        Selection.SelectedObjects.Remove(strokeInstruction);
                    }
                }
            }
            else if (node is NodeProcedure)
            {
                RsPathProcedure procedure = (node as NodeProcedure).RefPath.Path;
                if (procedure != null && Selection.SelectedObjects.Contains(procedure))
                {
                    Selection.SelectedObjects.Remove(procedure);
                }
            }
            else if (node is NodeProgram)
            {
                NodeProgram nodeProgram = node as NodeProgram;
                if (nodeProgram != null)
                {
                    foreach (WpfTreeNode nodeProcedure in nodeProgram.Children)
                    {
                        RsPathProcedure procedure = ((NodeProcedure)nodeProcedure).RefPath.Path;
                        if (procedure != null && Selection.SelectedObjects.Contains(procedure))
                        {
                            Selection.SelectedObjects.Remove(procedure);
                        }
                    }
                }
            }
            else if (node is NodeSupportInstructions)
            {
                foreach (WpfTreeNode nodeChild in node.Children)
                {
                    RsInstruction rsInstruction = NodeHelper.GetRsInstruction((PaintInstructionNode)nodeChild);
                    if (rsInstruction != null && Selection.SelectedObjects.Contains(rsInstruction))
                    {
                        Selection.SelectedObjects.Remove(rsInstruction);
                    }
                }
            }
        }
        /// <summary>
        /// Applies only to move and paint nodes. It adds the target resolved from the node's move
        /// instruction unless that target is null or already selected.
        /// </summary>
        internal void AddMoveAsTarget(WpfTreeNode node)
        {
            if (node is NodePaintL || node is NodeMove)
            {
                ProjectObject target = DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.GetTargetByInstruction(NodeHelper.GetRsInstruction(node as PaintInstructionNode) as RsMoveInstruction);
                if (target != null && !Selection.SelectedObjects.Contains(target))
                {
                    Selection.SelectedObjects.Add(target);
                }
            }
        }
        /// <summary>
        /// Applies only to move and paint nodes. It adds the node's move instruction itself,
        /// skipping a null instruction or one that is already selected.
        /// </summary>
        internal void AddMoveAsInstruction(WpfTreeNode node)
        {
            if (node is NodePaintL || node is NodeMove)
            {
                RsMoveInstruction move = NodeHelper.GetRsInstruction(node as PaintInstructionNode) as RsMoveInstruction;
                if (move != null && !Selection.SelectedObjects.Contains(move))
                {
                    Selection.SelectedObjects.Add(move);
                }
            }
        }
        /// <summary>
        /// Handles every node type except move and paint nodes, which fall through and add nothing.
        /// For tasks, strokes, procedures, programs and support groups, the property pane's
        /// selection events are switched off while objects are added, so the pane does not react to
        /// each single addition; the finally block switches them back on. Action, sequence and
        /// SetBrush nodes add their one instruction with the events left on.
        /// </summary>
        internal void AddOtherNodesAsInstruction(WpfTreeNode node)
        {
            if (node == null)
            {
                return;
            }
            if (node is NodeAction || node is NodeSequence)
            {
                RsInstruction instruction = NodeHelper.GetRsInstruction(node as PaintInstructionNode);
                if (instruction != null && !Selection.SelectedObjects.Contains(instruction))
                {
                    Selection.SelectedObjects.Add(instruction);

                }
            }
            else if (node is NodeTask)
            {
                try
                {
                    DisablePropertyPaneEvents();
                    RsTask parent = (node as NodeTask).RefTask.Task;
                    if (parent != null && !Selection.SelectedObjects.Contains(parent))
                    {
                        Selection.SelectedObjects.Add(parent);
                    }
                }
                finally
                {
                    EnablePropertyPaneEvents();
                }
            }
            else if (node is NodeSetBrush)
            {
                NodeSetBrush nodeInstruction = node as NodeSetBrush;
                if (nodeInstruction != null)
                {
                    RsInstruction instruction = NodeHelper.GetRsInstruction(nodeInstruction as PaintInstructionNode);
                    if (instruction != null && !Selection.SelectedObjects.Contains(instruction))
                    {
                        Selection.SelectedObjects.Add(instruction);
                    }
                }
            }
            else if (node is NodeStroke)
            {
                try
                {
                    DisablePropertyPaneEvents();
                    foreach (WpfTreeNode strokeChild in node.Children)
                    {
                        RsInstruction instruction = NodeHelper.GetRsInstruction((PaintInstructionNode)strokeChild);
                        if (instruction != null && !Selection.SelectedObjects.Contains(instruction))
                        {
                            Selection.SelectedObjects.Add(instruction);
                        }
                    }
                }
                finally
                {
                    EnablePropertyPaneEvents();
                }
            }
            else if (node is NodeProcedure)
            {
                NodeProcedure nodeProcedure = node as NodeProcedure;
                if (nodeProcedure != null)
                {
                    RsPathProcedure procedure = nodeProcedure.RefPath.Path;
                    if (procedure != null)
                    {
                        try
                        {
                            DisablePropertyPaneEvents();
                            if (!Selection.SelectedObjects.Contains(procedure))
                            {
                                Selection.SelectedObjects.Add(procedure);
                            }
                        }
                        finally
                        {
                            EnablePropertyPaneEvents();
                        }
                    }
                }
            }
            else if (node is NodeProgram)
            {
                NodeProgram nodeProgram = node as NodeProgram;
                if (nodeProgram != null)
                {
                    try
                    {
                        DisablePropertyPaneEvents();
                        // Every child of a program node is cast to NodeProcedure. A child of
                        // another type throws InvalidCastException, which SelectNodeInGraphics
                        // catches and logs.
                        foreach (WpfTreeNode nodeProcedure in nodeProgram.Children)
                        {
                            RsPathProcedure procedure = ((NodeProcedure)nodeProcedure).RefPath.Path;
                            if (procedure != null && !Selection.SelectedObjects.Contains(procedure))
                            {
                                Selection.SelectedObjects.Add(procedure);
                            }
                        }
                    }
                    finally
                    {
                        EnablePropertyPaneEvents();
                    }
                }
            }
            else if (node is NodeSupportInstructions)
            {
                try
                {
                    DisablePropertyPaneEvents();
                    foreach (WpfTreeNode nodeChild in node.Children)
                    {
                        RsInstruction rsInstruction = NodeHelper.GetRsInstruction((PaintInstructionNode)nodeChild);
                        if (rsInstruction != null && !Selection.SelectedObjects.Contains(rsInstruction))
                        {
                            Selection.SelectedObjects.Add(rsInstruction);
                        }
                    }
                }
                finally
                {
                    EnablePropertyPaneEvents();
                }
            }
        }
        /// <summary>
        /// Adds one node's objects in the representation of the current mode. Exceptions are logged
        /// here, so one failing node does not stop the loop over checked nodes in the property
        /// handler.
        /// </summary>
        internal void SelectNodeInGraphics(WpfTreeNode node)
        {
            try
            {
                if (isTargetSelectionMode)
                {
                    this.AddMoveAsTarget(node);
                }
                else
                {
                    this.AddMoveAsInstruction(node);
                }
                this.AddOtherNodesAsInstruction(node);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Does nothing when the painting tab has no property pane yet, so the enable and disable
        /// calls can wrap any add.
        /// </summary>
        private static void EnablePropertyPaneEvents()
        {
            if (UIManager.Instance.TabPaintingPP.PropertyPane != null)
            {
                UIManager.Instance.TabPaintingPP.PropertyPane.SubscribeToSelectionEvents();
            }
        }
        private static void DisablePropertyPaneEvents()
        {
            if (UIManager.Instance.TabPaintingPP.PropertyPane != null)
            {
                UIManager.Instance.TabPaintingPP.PropertyPane.UnsubscribeSelectionEvents();
            }
        }
        /// <summary>
        /// Maps an object removed from the graphics selection back to the tree and unchecks it.
        /// _bSelectedFlag is cleared around each uncheck, so the node handler returns early instead
        /// of editing the selection again. Only tasks, procedures, instructions, targets and joint
        /// targets are handled.
        /// </summary>
        private void Selection_ObjectRemoved(object sender, SelectionEventArgs e)
        {
            try
            {
                ProjectObject selectionObject = e.SelectionObject as ProjectObject;
                if (selectionObject == null)
                {
                    return;
                }
                if (selectionObject is RsTask || selectionObject is RsPathProcedure ||
                    selectionObject is RsInstruction || selectionObject is RsTarget ||
                    selectionObject is RsJointTarget)
                {
                    // Tasks, procedures and instructions have nodes keyed by their own id. Targets
                    // usually have no such node and fall to the scan below.
                    WpfTreeNode node = NodeHelper.GetNodeFromUniqueId(selectionObject.UniqueId);
                    if (node != null)
                    {
                        this._bSelectedFlag = false;
                        node.IsSelected = false;
                        this._bSelectedFlag = true;
                    }
                    else if (isTargetSelectionMode)
                    {
                        // In target mode, the checked move and paint nodes are scanned for the one
                        // whose resolved target has the removed object's id; only the first match
                        // is unchecked.
                        foreach (object item in this._treeModel.GetSelectedObjects().ToList())
                        {
                            if (item is NodeMove || item is NodePaintL)
                            {
                                RsMoveInstruction move = NodeHelper.GetRsInstruction(item as PaintInstructionNode) as RsMoveInstruction;
                                // A checked move node without a move instruction, or with an
                                // instruction that has no parent, ends the whole handler. The
                                // later procedure and stroke steps are then skipped as well.
                                if (move == null)
                                {
                                    return;
                                }
                                if (move.Parent == null)
                                {
                                    return;
                                }
                                ProjectObject target = DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.GetTargetByInstruction(move);
                                if (target != null && target.UniqueId == selectionObject.UniqueId)
                                {
                                    this._bSelectedFlag = false;
                                    ((WpfTreeNode)item).IsSelected = false;
                                    this._bSelectedFlag = true;
                                    break;
                                }
                            }
                        }
                    }
                    // A checked program stands for all of its procedures (see SelectModuleNode).
                    // Removing one procedure therefore unchecks the program node too.
                    if (node is NodeProcedure && node.Parent.IsSelected)
                    {
                        this._bSelectedFlag = false;
                        node.Parent.IsSelected = false;
                        this._bSelectedFlag = true;
                    }
                    // In the same way, a checked stroke that contains the instruction is unchecked
                    // when one of its instructions leaves the selection.
                    if (node is PaintInstructionNode)
                    {
                        PaintInstructionNode pNode = node as PaintInstructionNode;
                        if (pNode.PaintStrokeNode != null && pNode.PaintStrokeNode.IsSelected)
                        {
                            this._bSelectedFlag = false;
                            pNode.PaintStrokeNode.IsSelected = false;
                            this._bSelectedFlag = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Clearing fires ObjectRemoved for each object, so through Selection_ObjectRemoved this
        /// also unchecks the matching tree nodes.
        /// </summary>
        private void ClearSelection()
        {
            Selection.SelectedObjects.Clear();
        }
        /// <summary>
        /// Returns false for a null object, or for a node whose RefBaseObject is not a
        /// PaintMoveInstruction. Only move-type nodes can match here; exceptions are logged and
        /// also give false.
        /// </summary>
        private bool IsNodePresentInSelectionList(PaintInstructionNode node, ProjectObject project)
        {
            try
            {
                if (project == null)
                {
                    return false;
                }
                return this.IsNodeInGraphics(node?.RefBaseObject as PaintMoveInstruction, project);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return false;
        }
        /// <summary>
        /// Matches only in target mode or when the object is an RsTarget. A joint target takes
        /// priority, then the move instruction itself when the object is an RsMoveInstruction, and
        /// then the to-point. For example, in target mode a node with a ToJointTarget is compared
        /// only with that joint target's id, even when the object is its move instruction.
        /// </summary>
        private bool IsNodeInGraphics(PaintMoveInstruction refMoveInst, ProjectObject project)
        {
            if (refMoveInst == null)
            {
                return false;
            }
            if (IsTargetSelectionMode || project is RsTarget)
            {
                if (refMoveInst.ToJointTarget != null)
                {
                    return this.AreIdsEqual(project.UniqueId, refMoveInst.ToJointTarget.UniqueId);
                }
                else if (project is RsMoveInstruction)
                {
                    return this.AreIdsEqual(project.UniqueId, refMoveInst.MoveInstruction.UniqueId);
                }
                else if (refMoveInst.ToPoint != null)
                {
                    return this.AreIdsEqual(project.UniqueId, refMoveInst.ToPoint.UniqueId);
                }
            }
            return false;
        }
        /// <summary>
        /// A null first id gives false. Otherwise the comparison ignores case, so ids differing
        /// only in letter case are equal.
        /// </summary>
        private bool AreIdsEqual(string id1, string id2)
        {
            return id1 != null && id1.Equals(id2, StringComparison.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// Walks up through the parents to the root, expanding each one, so the given node becomes
        /// visible in the tree.
        /// </summary>
        internal void ExpandNode(WpfTreeNode node)
        {
            while (node != null)
            {
                node.IsExpanded = true;
                node = node.Parent;
            }
        }

        /// <summary>
        /// Performs a lazy breadth-first search from the given node. It yields nodes whose move
        /// maps to the object, and nodes whose own UID equals the object's id; a node matching both
        /// ways is yielded twice. The callers take FirstOrDefault, so the search stops at the
        /// shallowest match. The object must not be null, because its UniqueId is read for every
        /// node.
        /// </summary>
        public IEnumerable<PaintInstructionNode> GetTreeNodeByUniqueId(PaintInstructionNode treenode, ProjectObject project)
        {
            Queue<PaintInstructionNode> queue = new Queue<PaintInstructionNode>();
            queue.Enqueue(treenode);
            while (queue.Count > 0)
            {
                PaintInstructionNode node = queue.Dequeue();
                if (this.IsNodePresentInSelectionList(node, project))
                {
                    yield return node;
                }
                if (this.AreIdsEqual(node.UID, project.UniqueId))
                {
                    yield return node;
                }
                foreach (PaintInstructionNode child in node.Children)
                {
                    queue.Enqueue(child);
                }
            }
        }
        /// <summary>
        /// Does not recurse itself; the search is done by GetTreeNodeByUniqueId below the given
        /// node. With isCreateNode, the first matching node is set for every selected object, and
        /// an item that is not a ProjectObject ends the loop. Otherwise only the most recently
        /// added object is used.
        /// </summary>
        internal void SelectNodeRecursively(PaintInstructionNode node, bool isSelected, bool isCreateNode = false)
        {
            if (isCreateNode)
            {
                foreach (object item in Selection.SelectedObjects)
                {
                    ProjectObject proj = item as ProjectObject;
                    if (proj == null)
                    {
                        return;
                    }
                    PaintInstructionNode treeNode = this.GetTreeNodeByUniqueId(node, proj).FirstOrDefault<PaintInstructionNode>();
                    if (treeNode != null)
                    {
                        treeNode.IsSelected = isSelected;
                    }
                }
            }
            else
            {
                if (node == null)
                {
                    return;
                }

                // The last item is used because ObjectAdded fires once per addition, so the newest
                // object is the one that triggered this call.
                ProjectObject selectedObj = Selection.SelectedObjects.LastOrDefault<object>() as ProjectObject;
                if (selectedObj == null)
                {
                    return;
                }
                PaintInstructionNode treeNode = this.GetTreeNodeByUniqueId(node, selectedObj).FirstOrDefault<PaintInstructionNode>();
                if (treeNode != null)
                {
                    treeNode.IsSelected = isSelected;
                }
            }
        }

        /// <summary>
        /// A program node is checked exactly when all of its children are checked. In that case the
        /// children are unchecked and the program node checked instead, so a whole program is
        /// represented by one node. For example, three of three procedures checked gives a checked
        /// program with unchecked children, while two of three leaves the program unchecked. A
        /// program with no children also counts as fully checked, since zero equals zero.
        /// </summary>
        internal void SelectModuleNode(PaintInstructionNode node)
        {
            if (node == null)
            {
                return;
            }
            try
            {
                if (node is NodeProgram)
                {
                    IEnumerable<WpfTreeNode> selectedChildren = from child in node.Children.ToList() where child.IsSelected select child;
                    if (selectedChildren != null)
                    {
                        if (selectedChildren.ToList().Count == node.Children.Count)
                        {
                            node.Children.ToList().ForEach(childNode => { childNode.IsSelected = false; });
                            node.IsSelected = true;
                        }
                        else
                        {
                            node.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Applies the program rule to each child of the first root node; an empty root returns at
        /// once. Each child is cast to PaintInstructionNode, and exceptions are logged.
        /// </summary>
        internal void CheckProgramNode()
        {
            if (((WpfTreeNode)TreeModel.Root).Children.ElementAtOrDefault(0) == null)
            {
                return;
            }
            try
            {
                foreach (PaintInstructionNode node in ((WpfTreeNode)TreeModel.Root).Children.ElementAt(0).Children)
                {
                    this.SelectModuleNode(node);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Clears the whole selection with ObjectRemoved detached, so tree nodes keep their checked
        /// state while the graphics selection empties.
        /// </summary>
        private void RemoveObject()
        {
            try
            {
                Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(this.Selection_ObjectRemoved);

                Selection.SelectedObjects.Clear();

                Selection.SelectedObjects.ObjectRemoved += new SelectionEventHandler(this.Selection_ObjectRemoved);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #endregion Function

        #region EventHandler
        /// <summary>
        /// Maps an object added in the graphics onto tree nodes, but only when _bNotSelectedFromUI
        /// is set. _bSelectedFlag is cleared during the work, so checking nodes does not push the
        /// objects back into the selection. A wait cursor is shown meanwhile. The cursor reset and
        /// the flag restore run for every ProjectObject, even when the addition is ignored.
        /// </summary>
        private void SelectedObjects_ObjectAdded(object sender, SelectionEventArgs e)
        {
            ProjectObject selectionObject = e.SelectionObject as ProjectObject;
            if (selectionObject != null)
            {
                if (this._bNotSelectedFromUI)
                {
                    this._bSelectedFlag = false;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    if (selectionObject is RsTask)
                    {
                        SetActiveOnSelection(selectionObject);
                    }
                    else if (selectionObject is RsTarget)
                    {
                        // A target can be used by several instructions. For each one, the search
                        // starts from the node of its parent procedure and checks the node
                        // matching the latest selection.
                        foreach (RsInstruction rs in ((RsTarget)selectionObject).RobTarget.GetReferencingInstructions().ToList())
                        {
                            RsPathProcedure parent = rs.Parent as RsPathProcedure;

                            PaintInstructionNode nodeToSelect = this.GetImmediateParentNode(parent);
                            if (nodeToSelect != null)
                            {
                                this.SelectNodeRecursively(nodeToSelect, true);
                            }
                        }
                    }
                    else if (selectionObject is RsInstruction)
                    {
                        RsPathProcedure parent = selectionObject.Parent as RsPathProcedure;

                        PaintInstructionNode nodeToSelect = this.GetImmediateParentNode(parent);
                        if (nodeToSelect != null)
                        {
                            this.SelectNodeRecursively(nodeToSelect, true);
                        }
                    }
                    else if (selectionObject is RsJointTarget)
                    {
                        foreach (RsInstruction rs in ((RsJointTarget)selectionObject).GetReferencingInstructions().ToList())
                        {
                            RsPathProcedure parent = rs.Parent as RsPathProcedure;

                            PaintInstructionNode nodeToSelect = this.GetImmediateParentNode(parent);
                            if (nodeToSelect != null)
                            {
                                this.SelectNodeRecursively(nodeToSelect, true);
                            }
                        }
                    }
                    else
                    {
                        // A procedure starts the search from its own node, so its node or a
                        // descendant that matches gets checked.
                        RsPathProcedure procedure = selectionObject as RsPathProcedure;
                        if (procedure != null)
                        {
                            PaintInstructionNode nodeToSelect = this.GetImmediateParentNode(procedure);
                            if (nodeToSelect != null)
                            {
                                this.SelectNodeRecursively(nodeToSelect, true);
                            }
                        }
                    }
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this._bSelectedFlag = true;
            }
        }
        /// <summary>
        /// Looks up the node by the procedure's id. A null procedure, as for an instruction whose
        /// parent is not a path procedure, gives null, and the caller skips that instruction.
        /// </summary>
        private PaintInstructionNode GetImmediateParentNode(RsPathProcedure instruction)
        {
            if (instruction == null)
            {
                return null;
            }
            return PaintInstructionNode.FindPaintNode(instruction.UniqueId);
        }
        /// <summary>
        /// A task is highlighted directly in the path browser. For a target, only the first
        /// referencing instruction is used. Its procedure is made active if needed, and it is
        /// highlighted only once it really is active.
        /// </summary>
        private static void SetActiveOnSelection(ProjectObject selectedObject)
        {
            if (selectedObject is RsTask)
            {
                RsTask task = selectedObject as RsTask;
                UIManager.Instance.paintPathBrowser.HighlightNode(task.UniqueId, true);
            }
            else if (selectedObject is RsInstruction || selectedObject is RsTarget)
            {
                RsInstruction rsInstr = null;
                if (selectedObject is RsTarget)
                {
                    foreach (RsInstruction instr in ((RsTarget)selectedObject).RobTarget.GetReferencingInstructions().ToList())
                    {
                        rsInstr = instr;
                        break;
                    }
                }
                else
                {
                    rsInstr = selectedObject as RsInstruction;
                }
                if (rsInstr != null)
                {
                    RsPathProcedure Proc = rsInstr.Parent as RsPathProcedure;
                    if (Proc != null)
                    {
                        NodeProcedure nodeProcedure = NodeHelper.GetNodeFromUniqueId(Proc.UniqueId) as NodeProcedure;
                        if (nodeProcedure != null)
                        {
                            if (!nodeProcedure.IsActive)
                            {
                                nodeProcedure.SetAsActive();
                            }
                            if (nodeProcedure.IsActive)
                            {
                                UIManager.Instance.paintPathBrowser.HighlightNode(nodeProcedure.UID, true);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Climbs the Parent chain until it reaches a controller or null. It returns that
        /// controller, or null when no controller is an ancestor.
        /// </summary>
        private ProjectObject GetParent(ProjectObject po)
        {
            if ((po is RsIrc5Controller) || (po == null))
            {
                return po;
            }
            return GetParent(po.Parent);
        }
        private void _treeView_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// On a right-button release, the context menu of the first checked node is shown at the
        /// pointer, converted to screen coordinates. Stroke nodes get no menu, and nothing opens
        /// when no node is checked.
        /// </summary>
        private void _treeView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Right)
                {
                    Point pt = e.GetPosition(this._treeView);
                    if (this._treeModel.SelectedNodes.ToList().Count != 0)
                    {
                        PaintInstructionNode node = this._treeModel.SelectedNodes.First() as PaintInstructionNode;
                        if (node != null && !(node is NodeStroke))
                        {
                            node.ShowContextMenuStrip(this.PointToScreen(pt), this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void _treeView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.F2:
                        // F2 acts only with exactly one checked node. Move and paint nodes can be
                        // renamed only in target mode, matching RenameTarget; program and
                        // procedure nodes can be renamed in either mode.
                        if (this._treeModel.GetSelectedObjects().ToList().Count == 1)
                        {
                            if (this._treeModel.GetSelectedObjects().ElementAt(0) is NodePaintL || this._treeModel.GetSelectedObjects().ElementAt(0) is NodeMove)
                            {
                                if (this.IsTargetSelectionMode)
                                {
                                    this._treeView.RenameSelectedNode();
                                }
                            }
                            else if (this._treeModel.GetSelectedObjects().ElementAt(0) is NodeProgram || this._treeModel.GetSelectedObjects().ElementAt(0) is NodeProcedure)
                            {
                                this._treeView.RenameSelectedNode();
                            }
                        }
                        break;
                    case Key.F5:
                        UIManager.Instance.paintPathBrowser.RefreshProjectTreeNodes();
                        break;
                    // Ctrl+Q switches to the opposite mode through the path browser: instruction
                    // mode asks for target selection, and target mode asks for instruction
                    // selection.
                    case Key.Q:
                        {
                            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                            {
                                if (!IsTargetSelectionMode)
                                {
                                    UIManager.Instance.paintPathBrowser.SetTargetSelection();
                                }
                                else
                                {
                                    UIManager.Instance.paintPathBrowser.SetInstructionSelection();
                                }
                            }

                            break;
                        }
                    //Pressing Enter will call Examine API.
                    case Key.Return:
                        StationHelper.Examine();
                        break;
                    case Key.Up:
                    case Key.Down:
                        {
                            // When the view-robot-at-target button is checked, its subscription is
                            // first removed and then added again, so arrow navigation leaves
                            // exactly one active subscription. A missing button ends the handler.
                            CommandBarButton buttonViewRobotAtTarget = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
                            if (buttonViewRobotAtTarget == null)
                            {
                                return;
                            }
                            if (buttonViewRobotAtTarget.DefaultChecked)
                            {
                                ViewRobotAtTarget.Unsubscribe();
                                ViewRobotAtTarget.Subscribe();
                            }
                        }
                        break;
                    case Key.V:
                        // Ctrl+V acts only when exactly one node is checked and that node is a
                        // program node. It then calls the clipboard helper's Paste followed by its
                        // Cut.
                        if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            List<WpfTreeNode> currentSelectedNode = UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView.TreeModel.GetSelectedObjects().Cast<WpfTreeNode>().ToList();

                            if (currentSelectedNode.Count == 1)
                            {
                                foreach (WpfTreeNode node in currentSelectedNode)
                                {
                                    if (node is NodeProgram)
                                    {
                                        PasteToClipboard.Paste();
                                        PasteToClipboard.Cut();
                                    }
                                }
                            }

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Reverses SubscribeSelectionEvents by removing one delegate from each event.
        /// </summary>
        internal void UnsubscribeSelectionEvents()
        {
            Selection.SelectedObjects.ObjectRemoved -= new SelectionEventHandler(this.Selection_ObjectRemoved);
            Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(this.SelectedObjects_ObjectAdded);
        }

        /// <summary>
        /// Only a double-click that originates on a TextBlock, the node's text, triggers Examine. A
        /// failure is reported as a generic information message; the exception detail is not
        /// logged.
        /// </summary>
        private void _treeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.OriginalSource is TextBlock)
                {
                    StationHelper.Examine();
                }
            }
            catch (Exception)
            {
                OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_EXAMINE_ERROR_GENERIC"));
            }
        }

        private void _treeView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    CommandBarButton buttonViewRobotAtTarget = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
                    if (buttonViewRobotAtTarget == null)
                    {
                        return;
                    }
                    if (buttonViewRobotAtTarget.DefaultChecked)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        #endregion
        /// <summary>
        /// Backing field for IsTargetSelectionMode. It is written by the constructor,
        /// ToggleTargetInstructionSelection and UpdateTargetSelectionModes, and read by every
        /// selection mapping in this class.
        /// </summary>
        private bool isTargetSelectionMode;
    }
}
