/*
 * Deletes selected nodes from the paint program browser and removes the matching instructions,
 * targets and path procedures from the active station. DeleteMix sends each selected node to a
 * method for its node type. Those methods follow the same steps: take the instruction out of its
 * path procedure, drop the node from the selection, record it in PaintAddin.PpDeletedObj with its
 * ancestors and the neighbour found in the PpBrowser.ListPpNodesBeforDeletion snapshot, then
 * detach the tree node and log the result. Container nodes (stroke, conveyor sequence, procedure,
 * program) are emptied child by child and removed only once empty, so deletions cascade upward.
 * The one-argument overloads and DeleteAID fill that shared snapshot from Helper.GetBrowserNodes
 * before any lookup. After a stroke instruction is deleted, ChangeSetBrushOnDelete recomputes the
 * SetBrush events on the new segment.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete
{
    /// <summary>
    /// Reads the browser window and the active station once, in its constructor. An instance
    /// therefore keeps working on the station that was active when it was created, while most
    /// methods read the browser window again from PaintAddin.
    /// </summary>
    class Delete
    {
        /// <summary>
        /// Refilled from PpBrowser.ListPpNodesBeforDeletion just before each previous-neighbour
        /// lookup, so it always holds whatever snapshot the last caller stored there.
        /// </summary>
        List<PaintInstructionNode> arrPpRefrence = null;
        Station station = null;
        /// <summary>
        /// The constructor sets this, but nearly every public method assigns it again from
        /// PaintAddin.browserWindow before using it.
        /// </summary>
        PpBrowser ppbrowser;
        public Delete()
        {
            ppbrowser = PaintAddin.browserWindow;
            station = Project.ActiveProject as Station;
        }


        /// <summary>
        /// Refits every SetBrush event tied to the PaintL that follows the given instruction onto
        /// the segment from the PaintL before to the PaintL after. It acts only on an
        /// RsActionInstruction that has a PaintL on both sides. For each event it rewrites
        /// arguments 1 to 3 so that only the major-axis value is set, then updates the event's tree
        /// text and graphic. A null instruction or any other instruction type leaves everything
        /// unchanged.
        /// </summary>
        void ChangeSetBrushOnDelete(RsInstruction instruction)
        {
            if (instruction != null)
            {
                if (instruction is RsActionInstruction)
                {
                    // Both neighbours are looked up from the instruction's own position. If either
                    // is null, no target is read and no event is touched.
                    RsInstruction prevPaintLInstruction = Helper.GetPrevPaintLInstruction(instruction);
                    RsInstruction nextPaintLInstruction = Helper.GetNextPaintLInstruction(instruction);
                    Vector3 targetPosNextInstruction = new Vector3();
                    Vector3 targetPosPreviousInstruction = new Vector3();
                    if (Helper.IsPrevMoveInstructionPaintL(instruction))
                    {
                        if (nextPaintLInstruction != null && Helper.IsPrevMoveInstructionPaintL(nextPaintLInstruction))
                        {
                            if ((prevPaintLInstruction != null) && (nextPaintLInstruction != null))
                            {
                                // The translations of the two neighbouring PaintL targets define
                                // the segment. The major axis is chosen from these two points
                                // alone, and each event is then placed along that axis.
                                targetPosPreviousInstruction = Helper.GetTargetFromInstruction((RsMoveInstruction)prevPaintLInstruction).RobTarget.Frame.Translation;
                                targetPosNextInstruction = Helper.GetTargetFromInstruction((RsMoveInstruction)nextPaintLInstruction).RobTarget.Frame.Translation;
                                //axis 0==x,1==y,2==z
                                IndicatorObject.EventObjectAxis majorAxis = Helper.ComputeMajorAxis(targetPosPreviousInstruction, targetPosNextInstruction);
                                double slope = 0;
                                string axisValue = null; Vector3 evVec = new Vector3();
                                double eventValue = 0.0d;
                                // The events are taken from the following PaintL, because those
                                // are the ones whose reference segment changes. If that list is
                                // null or empty, nothing is rewritten.
                                ArrayList ar = Helper.GetAllAssociatedSetBrusheInstructions(nextPaintLInstruction);
                                if (ar != null && ar.Count > 0)
                                {
                                    NodeSetBrush node;
                                    foreach (RsInstruction inst in ar)
                                    {
                                        // The tree node can be missing. The instruction arguments
                                        // are still rewritten in that case, but the text and
                                        // graphic update further down is skipped.
                                        node = (NodeSetBrush)Helper.GetNodeFromUniqueId(inst.UniqueId);

                                        // Argument 1 is paired with x, argument 2 with y and
                                        // argument 3 with z. The stored values are 1000 times the
                                        // target coordinates, hence the 0.001 factor here and the
                                        // ×1000 when writing back. An empty argument is skipped,
                                        // and if several are filled the later one wins, so z beats
                                        // y and y beats x.
                                        if (inst.InstructionArguments[1].Value != "")
                                        {
                                            slope = Helper.CalculateSlope((double.Parse(inst.InstructionArguments[1].Value, CultureInfo.InvariantCulture)) * 0.001, targetPosPreviousInstruction.x, targetPosNextInstruction.x);
                                        }
                                        if (inst.InstructionArguments[2].Value != "")
                                        {
                                            slope = Helper.CalculateSlope((double.Parse(inst.InstructionArguments[2].Value, CultureInfo.InvariantCulture)) * 0.001, targetPosPreviousInstruction.y, targetPosNextInstruction.y);
                                        }
                                        if (inst.InstructionArguments[3].Value != "")
                                        {
                                            slope = Helper.CalculateSlope((double.Parse(inst.InstructionArguments[3].Value, CultureInfo.InvariantCulture)) * 0.001, targetPosPreviousInstruction.z, targetPosNextInstruction.z);
                                        }
                                        if (majorAxis == IndicatorObject.EventObjectAxis.xAxis)
                                        {
                                            axisValue = "X";
                                            // The slope is used as a fraction of the segment.
                                            // Example: prev.x 0.2, next.x 0.6, slope 0.25 gives
                                            // 0.2 + 0.25 × 0.4 = 0.3, which lies inside the
                                            // segment, so Helper.GetEventPosition supplies the
                                            // point.
                                            eventValue = targetPosPreviousInstruction.x + slope * (targetPosNextInstruction.x - targetPosPreviousInstruction.x);
                                            // Accepts a value between the two ends in either
                                            // direction: inclusive when x rises from prev to next,
                                            // strict when it falls. Any value outside falls back
                                            // to the previous target, so the event is pinned to
                                            // the start of the segment.
                                            if (((targetPosPreviousInstruction.x <= eventValue && targetPosNextInstruction.x >= eventValue) || (targetPosPreviousInstruction.x > eventValue && targetPosNextInstruction.x < eventValue)))
                                            {
                                                evVec = Helper.GetEventPosition(targetPosPreviousInstruction, targetPosNextInstruction, eventValue, slope, axisValue);
                                            }
                                            else
                                            {
                                                evVec = targetPosPreviousInstruction;
                                            }
                                            // Only the X field is kept, in the ×1000 scale and
                                            // rounded to two decimals. If evVec.x came back as
                                            // 0.3, argument 1 becomes "300". Clearing Y and Z
                                            // re-expresses an event that was defined on another
                                            // axis.
                                            inst.InstructionArguments[1].Value = Convert.ToString(System.Math.Round(evVec.x * 1000, 2), CultureInfo.InvariantCulture);
                                            inst.InstructionArguments[2].Value = "";
                                            inst.InstructionArguments[3].Value = "";
                                        }
                                        else if (majorAxis == IndicatorObject.EventObjectAxis.yAxis)
                                        {
                                            axisValue = "Y";
                                            // Same interpolation as the X case, applied to y.
                                            // Example: prev.y 1.0, next.y 0.5, slope 0.5 gives
                                            // 0.75, which is strictly between the falling ends and
                                            // so is accepted.
                                            eventValue = targetPosPreviousInstruction.y + slope * (targetPosNextInstruction.y - targetPosPreviousInstruction.y);
                                            if (((targetPosPreviousInstruction.y <= eventValue && targetPosNextInstruction.y >= eventValue) || (targetPosPreviousInstruction.y > eventValue && targetPosNextInstruction.y < eventValue)))
                                            {
                                                evVec = Helper.GetEventPosition(targetPosPreviousInstruction, targetPosNextInstruction, eventValue, slope, axisValue);
                                            }
                                            else
                                            {
                                                evVec = targetPosPreviousInstruction;
                                            }
                                            // Y-axis result: only argument 2 keeps a value,
                                            // written as evVec.y × 1000 rounded to two decimals.
                                            inst.InstructionArguments[1].Value = "";
                                            inst.InstructionArguments[2].Value = Convert.ToString(System.Math.Round(evVec.y * 1000, 2), CultureInfo.InvariantCulture);
                                            inst.InstructionArguments[3].Value = "";
                                        }
                                        else if (majorAxis == IndicatorObject.EventObjectAxis.zAxis)
                                        {
                                            axisValue = "Z";
                                            // Same interpolation as the X case, applied to z; an
                                            // out-of-range value again falls back to the previous
                                            // target.
                                            eventValue = targetPosPreviousInstruction.z + slope * (targetPosNextInstruction.z - targetPosPreviousInstruction.z);
                                            evVec = Helper.GetEventPosition(targetPosPreviousInstruction, targetPosNextInstruction, eventValue, slope, axisValue);
                                            if (((targetPosPreviousInstruction.z <= eventValue && targetPosNextInstruction.z >= eventValue) || (targetPosPreviousInstruction.z > eventValue && targetPosNextInstruction.z < eventValue)))
                                            {
                                                evVec = Helper.GetEventPosition(targetPosPreviousInstruction, targetPosNextInstruction, eventValue, slope, axisValue);
                                            }
                                            else
                                            {
                                                evVec = targetPosPreviousInstruction;
                                            }
                                            // Z-axis result: only argument 3 keeps a value, in the
                                            // same ×1000 scale rounded to two decimals.
                                            inst.InstructionArguments[1].Value = "";
                                            inst.InstructionArguments[2].Value = "";
                                            inst.InstructionArguments[3].Value = Convert.ToString(System.Math.Round(evVec.z * 1000, 2), CultureInfo.InvariantCulture);
                                        }
                                        if (node != null)
                                        {
                                            // The node text is refreshed from the rewritten
                                            // instruction's DisplayName. The graphic is then moved
                                            // to evVec in the work object named by argument 5 of
                                            // the following PaintL.
                                            node.Text = inst.DisplayName;
                                            Helper.ShiftGraphicalEvent(node, evVec, Helper.GetWorkObjectFromActiveTask(((RsMoveInstruction)nextPaintLInstruction).InstructionArguments[5].Value));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //to get All the NodeSetBrush node of selected node
        ArrayList GetAllAssociatedActionIntructions(TreeNode tnNode)
        {
            // Walks the siblings of a stroke-instruction node to collect the SetBrush nodes
            // attached to it, without changing the tree. When the previous sibling is not a
            // SetBrush, the returned list is empty.
            ArrayList arrPaintStrokes = new ArrayList();
            try
            {
                if (tnNode.PrevNode != null)
                {
                    arrPaintStrokes.Clear();
                    if (tnNode.PrevNode is NodeSetBrush)
                    {
                        // Steps backwards and stops before adding a PaintL, so the result holds
                        // only the nodes between this instruction and the previous PaintL, nearest
                        // first. Example: with siblings PaintL A, SetBrush e1, SetBrush e2, PaintL
                        // B, a call on B returns [e2, e1].
                        while (!(tnNode.PrevNode is NodePaintL) && (tnNode.PrevNode != null))
                        {
                            tnNode = tnNode.PrevNode;
                            arrPaintStrokes.Add(tnNode);

                        }

                    }
                    return arrPaintStrokes;
                }
                else
                {
                    arrPaintStrokes.Clear();
                    if (tnNode.Equals(tnNode.Parent.FirstNode))
                    {
                        if (tnNode.NextNode != null)
                        {
                            while (!(tnNode.NextNode is NodePaintL) && (tnNode.PrevNode != null))
                            {
                                tnNode = tnNode.NextNode;
                                arrPaintStrokes.Add(tnNode);
                            }
                        }
                    }
                    return arrPaintStrokes;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and whatever was collected so far is returned, so callers
                // always get a list, possibly an empty one.
                PaintAddin.ErrorLog(ex);
                return arrPaintStrokes;
            }
        }
        /// <summary>
        /// Deletes one SetBrush event: removes its instruction from the path procedure, records the
        /// node once per UID, detaches it from the tree and logs. Any failure, including in the
        /// graphics or undo-record steps, is reported as a failed SetBrush deletion, and the node
        /// may then stay in the tree.
        /// </summary>
        public void DeleteEvent(PaintInstructionNode paintInstruction)
        {
            NodeSetBrush paintEvent = paintInstruction as NodeSetBrush;
            // The log label is the controller node's text, read before anything is removed.
            string instrLogText = paintEvent.ControllerNode.Text;
            ppbrowser = PaintAddin.browserWindow;
            if (paintEvent != null)
            {
                PaintSystemNode controller = paintEvent.ControllerNode;
                try
                {
                    GraphicPicker graphicPicker = GraphicControl.ActiveGraphicControl.Picker;
                    // The graphics picker is put into plain selection with no freehand mode before
                    // the event's instruction and node are removed.
                    graphicPicker.SelectionMode = SelectionModes.Selection;
                    graphicPicker.FreehandMode = FreehandMode.None;
                    RsInstruction instruction = Helper.GetRsInstruction(paintEvent);
                    // The station instruction is removed only when its parent is an
                    // RsPathProcedure. Otherwise only the browser node is deleted.
                    if (instruction != null)
                        if (instruction.Parent != null)
                            if (instruction.Parent is RsPathProcedure)
                                ((instruction.Parent)as RsPathProcedure).Instructions.Remove(instruction);

                    // PpDeletedObj is checked by UID, so a node reached through several routes,
                    // such as a stroke delete followed by an event delete, is recorded only once.
                    if (!PaintAddin.PpDeletedObj.Contains(paintEvent.UID))
                    {
                        // The snapshot must have been stored by the caller beforehand. The
                        // DeletePaintStroke, DeleteProcedure and DeleteProgram overloads and
                        // DeleteAID do this; otherwise the previous-node lookup runs on the last
                        // stored snapshot.
                        arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;

                        PaintInstructionNode prvnode = Helper.FindPreviousNode(arrPpRefrence, paintEvent);
                        if (!PaintAddin.PpDeletedObj.Contains(paintEvent.UID))
                        {
                            // The node is dropped from the selection list before it is detached,
                            // so the selection never keeps a removed node. UnPaintAllSelectedNode
                            // is called first on the whole selection.
                            if (ppbrowser.ActiveTabView.SelectionList.Contains(paintEvent))
                            {
                                ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                                ppbrowser.ActiveTabView.SelectionList.Remove(paintEvent);
                            }
                            // The record keeps the node together with its stroke, procedure,
                            // program and controller nodes, the neighbour found in the snapshot,
                            // and the associated event object. That is enough to locate where the
                            // node sat in the tree.
                            PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(paintEvent.UID, paintEvent, paintEvent.PaintStrokeNode as TreeNode, paintEvent.ProcedureNode as TreeNode, paintEvent.ProgramNode as TreeNode, prvnode as TreeNode, paintEvent.AssociatedEventObject, paintEvent.ControllerNode as TreeNode));
                        }
                    }
                    //delete from treeview
                    paintInstruction.Remove();
                    PaintAddin.OutputLog(LogMessageSeverity.Information, instrLogText, ResManager.GetString("MSG_EVENT_DELETED"));
                }
                catch (Exception)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, instrLogText, "Deletion of SetBrush instruction failed");
                }
            }
        }
        public void DeleteMix(List<TreeNode> selectedNodelist)
        {
            ppbrowser = PaintAddin.browserWindow;
            // The active path procedure is saved here and set back after a successful run. If an
            // exception is thrown, it stays at whatever the deletions left.
            RsPathProcedure presentpathprocedureSTN = station.ActiveTask.ActivePathProcedure;
            PaintInstructionNode controllerNode = null;
            string pproject = string.Empty;
            if (selectedNodelist.Count > 0)
            {
                // The log label and the final cleanup target come from the parent of the first
                // selected node only. With an empty selection, both stay empty and the final
                // parent check is skipped.
                controllerNode = selectedNodelist[0].Parent as PaintInstructionNode;
                pproject = controllerNode.ControllerNode.Text;
            }
            try
            {
                // Temporary path-event indicator graphics are deleted and the flag is cleared
                // before anything is removed, so no indicator is left over for a deleted
                // instruction.
                if (PaintAddin.IsPathEventIndicators)
                {
                    if (PaintAddin.arrPathIndicators.Count > 0)
                    {
                        foreach (TemporaryGraphic graph in PaintAddin.arrPathIndicators)
                            graph.Delete();
                    }
                    PaintAddin.arrPathIndicators.Clear();
                    PaintAddin.IsPathEventIndicators = false;
                }
                NodeSetBrush paintEvent;
                NodePaintL paintStroke;
                NodeSupportInstructions conveyorStroke;
                NodeMove moveInstNode;
                NodeAction actInstNode;
                NodeProcAID aidNode;
                // The selection is processed from the last entry to the first. With three nodes
                // the indices visited are 2, 1 and 0, each dispatched by node type. Node types not
                // listed are ignored.
                for (int i = selectedNodelist.Count; i > 0; i--)
                {
                    if (selectedNodelist[i - 1] is NodeSetBrush)
                    {

                        paintEvent = selectedNodelist[i - 1] as NodeSetBrush;
                        DeleteEvent(paintEvent as PaintInstructionNode);
                    }
                    else if (selectedNodelist[i - 1] is NodePaintL)
                    {
                        paintStroke = selectedNodelist[i - 1] as NodePaintL;
                        DeleteInstruction(paintStroke as PaintInstructionNode);

                    }
                    else if (selectedNodelist[i - 1] is NodeSupportInstructions)
                    {
                        conveyorStroke = selectedNodelist[i - 1] as NodeSupportInstructions;
                        DeleteConveyorInstruction(conveyorStroke as PaintInstructionNode);

                    }
                    else if (selectedNodelist[i - 1] is NodeMove)
                    {
                        moveInstNode = selectedNodelist[i - 1] as NodeMove;
                        DeleteMoveInstructions(moveInstNode as PaintInstructionNode);

                    }
                    else if (selectedNodelist[i - 1] is NodeAction)
                    {
                        actInstNode = selectedNodelist[i - 1] as NodeAction;
                        DeleteInstructionWithAssociatedEvent(actInstNode as PaintInstructionNode);

                    }
                    else if (selectedNodelist[i - 1] is NodeProcAID)
                    {
                        aidNode = selectedNodelist[i - 1] as NodeProcAID;
                        DeleteAID(aidNode as PaintInstructionNode);

                    }
                }
                // Once the per-node deletions are done, the parent of the first selected node is
                // removed as well if it has no children left, after being dropped from the
                // selection.
                if (controllerNode != null && controllerNode.Nodes.Count == 0)
                {
                    if (ppbrowser.ActiveTabView.SelectionList.Contains(controllerNode))
                    {
                        ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                        ppbrowser.ActiveTabView.SelectionList.Remove(controllerNode);
                    }
                    arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;
                    TreeNode prvnode = Helper.FindPreviousPaintStroke(arrPpRefrence, controllerNode);
                    if (!PaintAddin.PpDeletedObj.Contains(controllerNode.UID))
                        PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(controllerNode.UID, controllerNode, controllerNode.Parent, controllerNode.Parent.Parent, prvnode, controllerNode.ControllerNode as TreeNode));
                    controllerNode.Remove();
                }
                // A single summary message is logged for the whole multi-selection rather than one
                // per node. The per-type methods log their own lines as well.
                PaintAddin.OutputLog(LogMessageSeverity.Information, pproject, ResManager.GetString("MSG_MULTIINSTS_DELETED"));
                station.ActiveTask.ActivePathProcedure = presentpathprocedureSTN;
            }
            catch (Exception exceptionInfo)
            {
                Logger.AddMessage(new LogMessage("Delete MultipleNodes Failed :-" + exceptionInfo.ToString(), LogMessageSeverity.Error));
            }
        }
        /// <summary>
        /// Deletes a PaintL node. It removes the station instruction and, when the target is not
        /// used by other instructions, also removes the target and its robtarget declaration from
        /// the task. It then records the node once, detaches it and logs. Nodes that are not
        /// NodePaintL are skipped.
        /// </summary>
        public void DeleteInstruction(PaintInstructionNode paintInstruction)
        {
            string instrLogText = string.Empty;
            NodePaintL paintInst = paintInstruction as NodePaintL;
            // The controller text is optional. When it is missing, the success message is logged
            // without a source label.
            if (paintInstruction.ControllerNode != null)
            {
                instrLogText = paintInstruction.ControllerNode.Text;
            }
            ppbrowser = PaintAddin.browserWindow;
            if (paintInst != null)
            {
                try
                {
                    // Same indicator cleanup as in DeleteMix, so a direct call also clears stale
                    // path-event graphics.
                    if (PaintAddin.IsPathEventIndicators)
                    {
                        if (PaintAddin.arrPathIndicators.Count > 0)
                        {
                            foreach (TemporaryGraphic graph in PaintAddin.arrPathIndicators)
                                graph.Delete();
                        }
                        PaintAddin.arrPathIndicators.Clear();
                        PaintAddin.IsPathEventIndicators = false;
                    }
                    RsInstruction instruction = Helper.GetRsInstruction(paintInst);
                    if (instruction != null)
                        if (instruction.Parent != null)
                            if (instruction.Parent is RsPathProcedure)
                            {
                                RsTarget instTarget = Helper.GetTargetFromInstruction(instruction);
                                // The target is removed from both Targets and DataDeclarations, so
                                // the robtarget declaration does not outlive the target.
                                if (!Helper.IsRobTargetAssociatedwithInstructions(instTarget))
                                {
                                    // The task is taken as the procedure's parent. If that parent
                                    // is not an RsTask, the target is left in place and only the
                                    // instruction is removed.
                                    RsTask openedTask = instruction.Parent.Parent as RsTask;
                                    if (openedTask != null)
                                    {
                                        openedTask.Targets.Remove(instTarget);
                                        openedTask.DataDeclarations.Remove(instTarget.RobTarget);
                                    }
                                }
                                ((instruction.Parent) as RsPathProcedure).Instructions.Remove(instruction);
                            }

                    if (!PaintAddin.PpDeletedObj.Contains(paintInst.UID))
                    {
                        arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;
                        if (ppbrowser.ActiveTabView.SelectionList.Contains(paintInst))
                        {
                            ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                            ppbrowser.ActiveTabView.SelectionList.Remove(paintInst);
                        }
                        TreeNode prvnode = Helper.FindPreviousNode(arrPpRefrence, paintInst);
                        // A record is written only when the node sits at least four levels deep. A
                        // shallower node is still detached and logged, but without an undo record.
                        if (paintInst.Parent != null)
                            if (paintInst.Parent.Parent != null)
                                if (paintInst.Parent.Parent.Parent != null)
                                    if (paintInst.Parent.Parent.Parent.Parent != null)
                                    {
                                        // The parent, grandparent and great-grandparent go into
                                        // the record in that order, followed by the snapshot
                                        // neighbour and the controller node.
                                        PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(paintInst.UID, paintInst, paintInst.Parent, paintInst.Parent.Parent, paintInst.Parent.Parent.Parent, prvnode, paintInst.ControllerNode as TreeNode));
                                    }
                    }
                    paintInst.Remove();
                    if (instrLogText != string.Empty)
                        PaintAddin.OutputLog(LogMessageSeverity.Information, instrLogText, ResManager.GetString("MSG_INSTRUCTION_DELETED"));
                    else
                        PaintAddin.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_INSTRUCTION_DELETED"));
                }
                catch (Exception)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, "Deletion of PaintL instruction failed");
                }
            }
        }

        /// <summary>
        /// Deletes a conveyor sequence node by deleting its action, move and AID children. The
        /// sequence node itself is recorded and removed once it is empty. Nodes that are not
        /// NodeSupportInstructions are ignored.
        /// </summary>
        public void DeleteConveyorInstruction(PaintInstructionNode Cinst)
        {
            PaintInstructionNode CPprocedureNode = null;
            if (Cinst is NodeSupportInstructions)
            {
                CPprocedureNode = Cinst as NodeSupportInstructions;
                string instrLogText = Cinst.ControllerNode.Text;
                ppbrowser = PaintAddin.browserWindow;
                if (CPprocedureNode != null)
                {
                    PaintSystemNode controller = CPprocedureNode.ControllerNode;
                    try
                    {
                        ArrayList instrList = new ArrayList();
                        RsPathProcedure currentProcedure = station.ActiveTask.ActivePathProcedure;
                        string conveyerstring;
                        foreach (RsInstruction item in currentProcedure.Instructions)
                        {
                            conveyerstring = "";
                            item.Attributes.TryGetValue("CTInstructions", out conveyerstring);
                            if (conveyerstring == CPprocedureNode.Text)
                            {
                                instrList.Add(item);
                            }
                        }
                        TreeNode tnRelativeNode = null;
                        // The children are copied into a separate list first, because the delete
                        // calls below remove nodes from CPprocedureNode.Nodes and enumerating that
                        // live collection directly would break.
                        ArrayList childNodes = new ArrayList();
                        foreach (TreeNode nnode in CPprocedureNode.Nodes)
                            childNodes.Add(nnode);
                        foreach (TreeNode item1 in childNodes)
                        {
                            // Each copied node is looked up again in the live children, so a node
                            // already removed by an earlier deletion is skipped instead of being
                            // deleted twice.
                            foreach (TreeNode item in CPprocedureNode.Nodes)
                            {
                                if (item1.Equals(item))
                                {
                                    tnRelativeNode = item;
                                    if (item1 is NodeAction)
                                    {
                                        DeleteInstructionWithAssociatedEvent(tnRelativeNode as PaintInstructionNode);
                                        break;
                                    }
                                    else if (item1 is NodeMove)
                                    {
                                        DeleteMoveInstructions(tnRelativeNode as PaintInstructionNode);
                                    }
                                    else if (item1 is NodeProcAID)
                                    {
                                        DeleteAID(item1 as NodeProcAID);
                                    }

                                }
                            }
                        }
                        // The sequence node is recorded and removed only when no child survived.
                        // If some child failed to delete, the sequence stays in the tree.
                        if (CPprocedureNode.Nodes.Count == 0)
                        {
                            if (!PaintAddin.PpDeletedObj.Contains(CPprocedureNode.UID))
                            {
                                arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;
                                if (ppbrowser.ActiveTabView.SelectionList.Contains(CPprocedureNode))
                                {
                                    ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                                    ppbrowser.ActiveTabView.SelectionList.Remove(CPprocedureNode);
                                }
                                PaintInstructionNode prvnode = Helper.FindPreviousPaintStroke(arrPpRefrence, CPprocedureNode);

                                // The record for the sequence holds its parent and grandparent,
                                // the previous stroke found in the snapshot, and the controller
                                // node.
                                PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(CPprocedureNode.UID, CPprocedureNode, CPprocedureNode.Parent, CPprocedureNode.Parent.Parent, (TreeNode)prvnode, CPprocedureNode.ControllerNode as TreeNode));
                            }

                            CPprocedureNode.Remove();
                        }
                        PaintAddin.OutputLog(LogMessageSeverity.Information, instrLogText, ResManager.GetString("MSG_INSTRUCTION_DELETED"));
                    }
                    catch (Exception)
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Error, instrLogText, "Deletion of instruction failed");
                    }
                }
            }
        }

        /// <summary>
        /// Takes one of two routes by node type. For NodeAction, only the action instruction and
        /// its node are deleted. For other nodes, NodeMove is passed to DeleteMoveInstructions.
        /// NodePaintL deletes the PaintL, its SetBrush events and, when it becomes empty, the
        /// stroke node, and then refits the following events.
        /// </summary>
        public void DeleteInstructionWithAssociatedEvent(PaintInstructionNode paintNode)
        {
            if (paintNode is NodeAction)
            {
                PaintInstructionNode paintInst = paintNode;
                TreeNode paintStrokeNode = paintInst.PaintStrokeNode;
                ppbrowser = PaintAddin.browserWindow;
                if (paintInst != null)
                {

                    try
                    {
                        PaintSystemNode controllerNode = paintInst.ControllerNode;
                        ppbrowser = PaintAddin.browserWindow;
                        if (paintInst != null)
                        {
                            try
                            {
                                // Same station removal as the other methods: the action
                                // instruction is taken out only when its parent is an
                                // RsPathProcedure.
                                RsInstruction action = Helper.GetRsInstruction(paintInst);
                                if (action != null)
                                    if (action.Parent != null)
                                        if (action.Parent is RsPathProcedure)
                                            ((action.Parent)as RsPathProcedure).Instructions.Remove(action);
                                if (!PaintAddin.PpDeletedObj.Contains(paintInst.UID))
                                {
                                    arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;
                                    if (ppbrowser.ActiveTabView.SelectionList.Contains(paintInst))
                                    {
                                        ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                                        ppbrowser.ActiveTabView.SelectionList.Remove(paintInst);
                                    }
                                    PaintInstructionNode prvnode = Helper.FindPreviousNode(arrPpRefrence, paintInst);
                                    // The record holds three ancestor levels, which assumes the
                                    // action node sits at least three levels deep. If it does not,
                                    // the exception ends in the error log and no record is
                                    // written.
                                    PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(paintInst.UID, paintInst, paintInst.Parent, paintInst.Parent.Parent, paintInst.Parent.Parent.Parent, prvnode, paintInst.ControllerNode as TreeNode));
                                }
                                paintInst.Remove();
                                // The detached node still has its Text, so it can be used in the
                                // log after Remove.
                                PaintAddin.OutputLog(LogMessageSeverity.Information, paintInst.Text, ResManager.GetString("MSG_INSTRUCTION_DELETED"));

                            }
                            catch (Exception)
                            {
                                PaintAddin.OutputLog(LogMessageSeverity.Error, paintInst.Text, "Deletion of NodeActUnit instruction failed");
                            }

                        }
                    }
                    catch (Exception exceptionInfo)
                    {
                        Logger.AddMessage(new LogMessage("Delete NodeActUnit Instruction Failed :- " + paintNode.Text.ToString() + " cannot be deleted : " + exceptionInfo.ToString(), LogMessageSeverity.Error));
                    }


                }

            }
            else
            {
                if (paintNode is NodeMove)
                {
                    DeleteMoveInstructions(paintNode);
                    return;
                }
                NodePaintL paintInst = paintNode as NodePaintL;
                PaintInstructionNode paintStrokeNode = paintInst.PaintStrokeNode;
                ppbrowser = PaintAddin.browserWindow;
                if (paintInst != null)
                {
                    try
                    {
                        RsInstruction ins1 = null;
                        // The SetBrush right after the PaintL is captured before deletion, because
                        // a detached tree node no longer has a NextNode.
                        if ((paintInst.NextNode is NodeSetBrush))
                            ins1 = Helper.GetRsInstruction(paintNode.NextNode as PaintInstructionNode);
                        PaintSystemNode controllerNode = paintInst.ControllerNode;
                        // The preceding SetBrush nodes are collected before DeleteInstruction
                        // detaches the PaintL, for the same reason: once the node is detached, its
                        // siblings can no longer be reached from it.
                        ArrayList instrList = GetAllAssociatedActionIntructions(paintInst);
                        DeleteInstruction(paintNode);
                        // The collected nodes are deleted in nearest-first order. Entries that are
                        // not SetBrush nodes are skipped.
                        for (int i = 0; i < instrList.Count; i++)
                        {
                            NodeSetBrush setbrush = instrList[i] as NodeSetBrush;
                            if (setbrush != null)
                            {
                                DeleteEvent(setbrush);
                            }
                        }
                        // A stroke left without children is recorded and removed too. Its record
                        // holds the parent, grandparent, previous stroke and the ancestor four
                        // levels up.
                        if (paintStrokeNode.Nodes.Count == 0)
                        {
                            arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;
                            if (ppbrowser.ActiveTabView.SelectionList.Contains(paintStrokeNode))
                            {
                                ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                                ppbrowser.ActiveTabView.SelectionList.Remove(paintStrokeNode);
                            }
                            TreeNode prvnode = Helper.FindPreviousPaintStroke(arrPpRefrence, paintStrokeNode);
                            PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(paintStrokeNode.UID, paintStrokeNode, paintStrokeNode.Parent, paintStrokeNode.Parent.Parent, prvnode, paintStrokeNode.Parent.Parent.Parent.Parent));
                            paintStrokeNode.Remove();
                        }
                        // Events are refitted last, once the path and the tree already show the
                        // new neighbour layout. ChangeSetBrushOnDelete does nothing when ins1 is
                        // null.
                        ChangeSetBrushOnDelete(ins1);
                    }
                    catch (Exception exceptionInfo)
                    {
                        Logger.AddMessage(new LogMessage("Delete PaintL Instruction Failed :- " + paintNode.Text.ToString() + " cannot be deleted : " + exceptionInfo.ToString(), LogMessageSeverity.Error));
                    }

                }
            }
        }
        /// <summary>
        /// Deletes a NodeMove. It removes the move instruction and, when unused, its target and
        /// robtarget declaration, records the node, detaches it, then removes the enclosing stroke
        /// if that stroke is now empty.
        /// </summary>
        void DeleteMoveInstructions(PaintInstructionNode paintNode)
        {
            PaintInstructionNode paintInst = null;
            if (paintNode is NodeMove)
            {
                paintInst = paintNode as NodeMove;
            }
            PaintInstructionNode paintStrokeNode = paintInst.PaintStrokeNode;
            ppbrowser = PaintAddin.browserWindow;
            if (paintInst != null)
            {
                try
                {
                    RsInstruction instruction = Helper.GetRsInstruction(paintNode);
                    PaintInstructionNode tempNode = paintNode;
                    if (instruction != null)
                        if (instruction.Parent != null)
                            if (instruction.Parent is RsPathProcedure)
                            {
                                // The target is resolved from the instruction before the
                                // instruction leaves its procedure. A target still used by other
                                // instructions is kept.
                                RsTarget instTarget = Helper.GetTargetFromInstruction(instruction);
                                if (!Helper.IsRobTargetAssociatedwithInstructions(instTarget))
                                {
                                    RsTask openedTask = instruction.Parent.Parent as RsTask;
                                    if (openedTask != null)
                                    {
                                        openedTask.Targets.Remove(instTarget);
                                        openedTask.DataDeclarations.Remove(instTarget.RobTarget);
                                    }
                                }
                                ((instruction.Parent) as RsPathProcedure).Instructions.Remove(instruction);
                            }
                    // The move node is recorded only once per UID, with three ancestor levels, the
                    // snapshot neighbour and the controller node.
                    if (!PaintAddin.PpDeletedObj.Contains(tempNode.UID))
                    {
                        arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;
                        if (ppbrowser.ActiveTabView.SelectionList.Contains(tempNode))
                        {
                            ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                            ppbrowser.ActiveTabView.SelectionList.Remove(tempNode);
                        }
                        TreeNode prvnode = Helper.FindPreviousNode(arrPpRefrence, tempNode);
                        PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(tempNode.UID, tempNode, tempNode.Parent, tempNode.Parent.Parent, tempNode.Parent.Parent.Parent, prvnode, tempNode.ControllerNode as TreeNode));
                    }
                    tempNode.Remove();
                    // The stroke is taken from the node before removal, so it can still be checked
                    // once the move node is gone. An empty stroke is deselected, recorded once and
                    // removed.
                    if (paintStrokeNode.Nodes.Count == 0)
                    {
                        arrPpRefrence = PpBrowser.ListPpNodesBeforDeletion;
                        if (ppbrowser.ActiveTabView.SelectionList.Contains(paintStrokeNode))
                        {
                            ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                            ppbrowser.ActiveTabView.SelectionList.Remove(paintStrokeNode);
                        }
                        TreeNode prvnode = Helper.FindPreviousPaintStroke(arrPpRefrence, paintStrokeNode);
                        if (paintStrokeNode != null)
                            if (!PaintAddin.PpDeletedObj.Contains(paintStrokeNode.UID))
                            {
                                // Same record layout as a stroke removed in
                                // DeleteInstructionWithAssociatedEvent: the ancestors, the
                                // previous stroke, and the node four levels up.
                                PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(paintStrokeNode.UID, paintStrokeNode, paintStrokeNode.Parent, paintStrokeNode.Parent.Parent, prvnode, paintStrokeNode.Parent.Parent.Parent.Parent));
                            }
                        paintStrokeNode.Remove();
                    }
                }
                catch (Exception exceptionInfo)
                {
                    Logger.AddMessage(new LogMessage("Delete PaintL Instruction Failed :- " + paintNode.Text.ToString() + " cannot be deleted : " + exceptionInfo.ToString(), LogMessageSeverity.Error));
                }

            }
        }

        //To delete the paintstroke node of the tree and the respective instuctions that are bounded to it
        public void DeletePaintStroke(PaintInstructionNode paintStrokeNode, List<PaintInstructionNode> multiSelectedPprefreshList)
        {
            // The caller passes a snapshot of browser nodes taken before any deletion. It becomes
            // the shared PpBrowser.ListPpNodesBeforDeletion, so every child delete looks up
            // neighbours in the same unchanged tree.
            ppbrowser = PaintAddin.browserWindow;
            // The active path procedure is saved and set back after a successful run, because
            // child deletes can change it.
            RsPathProcedure presentpathprocedureSTN = station.ActiveTask.ActivePathProcedure;
            PpBrowser.ListPpNodesBeforDeletion = multiSelectedPprefreshList;
            try
            {
                if (paintStrokeNode != null)
                {
                    // The children are copied first so that deletions do not change the collection
                    // being enumerated. Each copy is then matched against the live children so
                    // that already-removed nodes are skipped.
                    ArrayList instrList = new ArrayList();
                    foreach (TreeNode item in paintStrokeNode.Nodes)
                        instrList.Add(item);
                    TreeNode tnRelativeNode = null;
                    foreach (TreeNode item1 in instrList)
                    {
                        foreach (TreeNode item in paintStrokeNode.Nodes)
                        {
                            if (item1.Equals(item))
                            {

                                tnRelativeNode = item;
                                // Dispatch by child type. SetBrush, PaintL and action nodes break
                                // out of the inner search once handled, while move nodes are
                                // deleted without a break.
                                if (item1 is NodeSetBrush)
                                {
                                    DeleteEvent(tnRelativeNode as PaintInstructionNode);
                                    break;
                                }
                                else if (item1 is NodePaintL)
                                {
                                    DeleteInstruction(tnRelativeNode as PaintInstructionNode);
                                    break;
                                }
                                else if (item1 is NodeAction)
                                {
                                    DeleteInstructionWithAssociatedEvent(tnRelativeNode as PaintInstructionNode);
                                    break;
                                }
                                else if (item1 is NodeMove)
                                {
                                    DeleteMoveInstructions(tnRelativeNode as PaintInstructionNode);
                                }

                            }
                        }
                    }

                    //to delelete the PaintStroke node in PP browser                 
                    if (paintStrokeNode.Nodes.Count == 0)
                    {
                        // The stroke is recorded only once, by UID, and it is removed from the
                        // selection before the record is written.
                        if (!PaintAddin.PpDeletedObj.Contains(paintStrokeNode.UID))
                        {
                            if (ppbrowser.ActiveTabView.SelectionList.Contains(paintStrokeNode))
                            {
                                ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                                ppbrowser.ActiveTabView.SelectionList.Remove(paintStrokeNode);
                            }
                            // The previous stroke is looked up in the caller's snapshot, not in
                            // the tree as it stands after the child deletions.
                            TreeNode prvnode = Helper.FindPreviousPaintStroke(multiSelectedPprefreshList, paintStrokeNode);

                            // The record needs four ancestor levels. A shallower stroke is still
                            // removed, but without a record.
                            if (paintStrokeNode.Parent != null)
                                if (paintStrokeNode.Parent.Parent != null)
                                    if (paintStrokeNode.Parent.Parent.Parent != null)
                                        if (paintStrokeNode.Parent.Parent.Parent.Parent != null)
                                        {
                                            PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(paintStrokeNode.UID, paintStrokeNode, paintStrokeNode.Parent, paintStrokeNode.Parent.Parent, prvnode, paintStrokeNode.Parent.Parent.Parent.Parent));
                                        }
                        }

                        paintStrokeNode.Remove();
                    }

                }
                station.ActiveTask.ActivePathProcedure = presentpathprocedureSTN;
            }
            catch (Exception exceptionInfo)
            {
                Logger.AddMessage(new LogMessage("Delete PaintStroke Failed", exceptionInfo.ToString(), LogMessageSeverity.Error));
            }
        }

        public void DeletePaintStroke(PaintInstructionNode NodeToBeDelete)
        {
            // Refreshes the snapshot from the current tree and then runs the full stroke deletion.
            // DeleteProcedure uses this overload, so each stroke gets a fresh snapshot.
            PpBrowser.ListPpNodesBeforDeletion = Helper.GetBrowserNodes();
            DeletePaintStroke(NodeToBeDelete, PpBrowser.ListPpNodesBeforDeletion);
        }
        //to call delete procedure inside to actual delete procedure function 
        public void DeleteProcedure(PaintInstructionNode ProcedureNode, List<PaintInstructionNode> multiSelectedPprefreshList, RsPathProcedure procInstruction = null)
        {
            // Deletes a procedure node. It finds the matching path procedure in the controllers'
            // tasks, deletes every stroke and other child node, chooses a neighbouring procedure
            // to be active, records and removes the node, and finally removes the path procedure
            // from the task.
            ppbrowser = PaintAddin.browserWindow;
            bool bProcDeleted = false;
            RsPathProcedure presentpathprocedureSTN = station.ActiveTask.ActivePathProcedure;

            TreeNode ControllerNode = ProcedureNode.ControllerNode;
            ArrayList PaintStorkeNodes = new ArrayList();
            ArrayList Conveyorinstrcution = new ArrayList();
            ArrayList presentProcedure = new ArrayList();
            try
            {
                // Every task of every controller in the station is searched. A match is either the
                // given procInstruction with the node's UID or, when none is given, a task
                // procedure whose UniqueId equals that UID.
                RsIrc5ControllerCollection Irc5Controller1 = station.Irc5Controllers;
                foreach (RsIrc5Controller controller in Irc5Controller1)
                {
                    RsTaskCollection Tasks = controller.Tasks;
                    foreach (RsTask task in Tasks)
                    {
                        for (int i = 0; i <= task.PathProcedures.Count - 1; i++)
                        {
                            RsPathProcedure PathProcedureInTask = task.PathProcedures[i];
                            if ((procInstruction != null && procInstruction.UniqueId == ((NodeProcedure)ProcedureNode).UID) || (procInstruction == null && PathProcedureInTask.UniqueId == ((NodeProcedure)ProcedureNode).UID))
                            {
                                if (procInstruction != null && procInstruction.UniqueId == ((NodeProcedure)ProcedureNode).UID)
                                {
                                    PathProcedureInTask = procInstruction;
                                }
                                // The found procedure is made active before its children are
                                // deleted, because DeleteConveyorInstruction reads the task's
                                // active path procedure.
                                station.ActiveTask.ActivePathProcedure = PathProcedureInTask;
                                foreach (TreeNode node in ProcedureNode.Nodes)
                                {
                                    // The else belongs to the inner if. Stroke nodes go to one
                                    // list and every other PaintInstructionNode goes to the
                                    // conveyor list, while child nodes of other types are ignored.
                                    if (node is PaintInstructionNode)
                                        if (node is NodeStroke)
                                            PaintStorkeNodes.Add(node);
                                    else
                                        Conveyorinstrcution.Add(node);
                                }
                                // Strokes are deleted from the last to the first, each through the
                                // overload that refreshes the snapshot.
                                for (int i1 = PaintStorkeNodes.Count; i1 > 0; i1--)
                                {
                                    DeletePaintStroke(PaintStorkeNodes[i1 - 1] as PaintInstructionNode);
                                    PaintStorkeNodes.Remove(PaintStorkeNodes[i1 - 1] as TreeNode);
                                }
                                for (int i1 = Conveyorinstrcution.Count; i1 > 0; i1--)
                                {
                                    // DeleteConveyorInstruction acts only on
                                    // NodeSupportInstructions. DeleteAID is then called on the
                                    // same node, and it removes the station instruction only when
                                    // that instruction is an action.
                                    DeleteConveyorInstruction(Conveyorinstrcution[i1 - 1] as PaintInstructionNode);
                                    DeleteAID(Conveyorinstrcution[i1 - 1] as PaintInstructionNode);
                                    Conveyorinstrcution.Remove(Conveyorinstrcution[i1 - 1] as TreeNode);
                                }
                                // The station procedure is only queued here. It is removed after
                                // the tree work, at the end of this method.
                                presentProcedure.Add(PathProcedureInTask);
                            }
                        }
                    }
                }
                // Only an emptied procedure node is cleaned up. HtProgramProcedure keys are built
                // as "procedure;program" from the node texts.
                if (ProcedureNode.Nodes.Count == 0)
                {
                    if (PaintAddin.HtProgramProcedure.Contains(ProcedureNode.Text.ToString() + ";" + ProcedureNode.Parent.Text))
                    {
                        foreach (RsPathProcedure Inst in station.ActiveTask.PathProcedures)
                        {
                            // First choice for the new active procedure: when the node is the last
                            // child and its previous sibling is registered, the task procedure
                            // with that sibling's name becomes active and this node's key is
                            // dropped.
                            if (ProcedureNode.PrevNode != null && ProcedureNode.NextNode == null && PaintAddin.HtProgramProcedure.Contains(ProcedureNode.PrevNode.Text + ";" + ProcedureNode.PrevNode.Parent.Text))
                                if (Inst.Name == ProcedureNode.PrevNode.Text)
                                {
                                    station.ActiveTask.ActivePathProcedure = Inst;
                                    PaintAddin.HtProgramProcedure.Remove(ProcedureNode.Text.ToString() + ";" + ProcedureNode.Parent.Text);
                                    bProcDeleted = true;
                                    break;
                                }

                        }
                        if (!bProcDeleted)
                        {
                            foreach (RsPathProcedure Inst in station.ActiveTask.PathProcedures)
                            {

                                // Second choice, tried only when the first did not apply: the
                                // registered next sibling's procedure becomes active.
                                if (ProcedureNode.NextNode != null && PaintAddin.HtProgramProcedure.Contains(ProcedureNode.NextNode.Text + ";" + ProcedureNode.NextNode.Parent.Text))
                                {
                                    if (Inst.Name == ProcedureNode.NextNode.Text)
                                    {
                                        station.ActiveTask.ActivePathProcedure = Inst;
                                        PaintAddin.HtProgramProcedure.Remove(ProcedureNode.Text.ToString() + ";" + ProcedureNode.Parent.Text);
                                        bProcDeleted = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!bProcDeleted)
                        {
                            foreach (RsPathProcedure Inst in station.ActiveTask.PathProcedures)
                            {
                                // Last choice, for a node with no siblings: when
                                // HtProgramProcedure has another key besides this one, a procedure
                                // of the active task is made active and this key is removed.
                                if (ProcedureNode.PrevNode == null && ProcedureNode.NextNode == null)
                                {
                                    if (PaintAddin.HtProgramProcedure.Count > 1)
                                        foreach (DictionaryEntry itemx in PaintAddin.HtProgramProcedure)
                                        {
                                            if (itemx.Key.ToString() != ProcedureNode.Text + ";" + ProcedureNode.Parent.Text)
                                            {
                                                station.ActiveTask.ActivePathProcedure = Inst;
                                                PaintAddin.HtProgramProcedure.Remove(ProcedureNode.Text.ToString() + ";" + ProcedureNode.Parent.Text);
                                                bProcDeleted = true;
                                                break;
                                            }
                                        }
                                }
                            }
                        }
                    }
                    // The key is removed here in every case, even when no neighbour was chosen
                    // above.
                    if (PaintAddin.HtProgramProcedure.ContainsKey(ProcedureNode.Text.ToString() + ";" + ProcedureNode.Parent.Text))
                        PaintAddin.HtProgramProcedure.Remove(ProcedureNode.Text.ToString() + ";" + ProcedureNode.Parent.Text);
                    if (ProcedureNode.Nodes.Count == 0)
                    {

                        if (!PaintAddin.PpDeletedObj.Contains(((NodeProcedure)ProcedureNode).UID))
                        {
                            if (ppbrowser.ActiveTabView.SelectionList.Contains(ProcedureNode))
                            {
                                ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                                ppbrowser.ActiveTabView.SelectionList.Remove(ProcedureNode);
                            }
                            TreeNode prvnode = Helper.FindPreviousProcedure(multiSelectedPprefreshList, ProcedureNode);
                            // The record holds the procedure UID, the node, its program node, the
                            // previous procedure from the snapshot, the ancestor three levels up
                            // and the node's tree level.
                            PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(((NodeProcedure)ProcedureNode).UID, ProcedureNode, ProcedureNode.Parent, prvnode, ProcedureNode.Parent.Parent.Parent, ProcedureNode.Level));
                        }
                        // The parent is stored before Remove, since a detached node has no Parent.
                        TreeNode parentNode = ProcedureNode.Parent;


                        ProcedureNode.Remove();
                        // Removing the last procedure of a program cascades into DeleteProgram on
                        // that program. That overload refreshes the snapshot itself.
                        if (parentNode.Nodes.Count == 0)

                            DeleteProgram(parentNode as PaintInstructionNode);

                    }
                }
                if (presentProcedure.Count > 0)
                {
                    foreach (RsPathProcedure item in presentProcedure)
                    {
                        // A queued procedure is removed from the task only if the task still finds
                        // it by its ToString text and module name. The active-procedure highlight
                        // is refreshed after each one.
                        if (station.ActiveTask.FindPathProcedureFromModuleScope(item.ToString(), item.ModuleName) != null)
                            station.ActiveTask.PathProcedures.Remove(item);
                        //added for Dynamic highlight for Procedure.
                        Helper.HightlightActiveProcedure();
                    }
                }

            }
            catch
            {
                // Any failure is logged against the controller text captured at entry, so the
                // message still has a label when the nodes are gone.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ControllerNode.Text, "Deletion of Procedure failed");
            }
        }
        //overload DeleteProcedure() used to call the actual Procedure delete 
        public void DeleteProcedure(PaintInstructionNode ProcedureNode, RsPathProcedure procInstruction = null)
        {
            // Refreshes the snapshot from the current tree before the full procedure deletion, so
            // neighbour lookups see the tree as it is now.
            PpBrowser.ListPpNodesBeforDeletion = Helper.GetBrowserNodes();
            DeleteProcedure(ProcedureNode, PpBrowser.ListPpNodesBeforDeletion, procInstruction);
        }


        public void DeleteProgram(PaintInstructionNode ProgramNode, List<PaintInstructionNode> multiSelectedPprefreshList)
        {
            // Deletes a program node by deleting each of its procedures, removing its association
            // entry once it is empty, recording it and detaching it.
            ppbrowser = PaintAddin.browserWindow;
            ArrayList arrProcedures = new ArrayList();
            // The controller node is taken as the program's grandparent. Its text is the second
            // half of the htProgramAssociations keys.
            TreeNode ControllerNode = ProgramNode.Parent.Parent;
            try
            {
                //taking the Procedure present in pp browser which is available in same program as well as available in cs.
                foreach (RsPathProcedure instPathPro in station.ActiveTask.PathProcedures)
                {
                    // Only child nodes whose text equals the name of a procedure in the active
                    // task are collected. Other children are not deleted here.
                    foreach (TreeNode node in ProgramNode.Nodes)
                    {
                        if (node.Text == instPathPro.Name)
                            arrProcedures.Add(node);
                    }
                }
                // Procedures are deleted from the last to the first, with no explicit path
                // procedure, so DeleteProcedure finds each one by UID.
                for (int i = arrProcedures.Count; i > 0; i--)
                {
                    DeleteProcedure(arrProcedures[i - 1] as PaintInstructionNode, null);
                    arrProcedures.Remove(arrProcedures[i - 1] as TreeNode);
                }
                if (ProgramNode.Nodes.Count == 0)
                {
                    // Association keys are built as "program;controller". The entry is dropped
                    // only once the program has no children left.
                    if (PaintAddin.htProgramAssociations.Contains(ProgramNode.Text.ToString() + ";" + ControllerNode.Text))
                    {
                        PaintAddin.htProgramAssociations.Remove(ProgramNode.Text.ToString() + ";" + ControllerNode.Text);
                    }
                    if (PaintAddin.htProgramAssociations.Contains((ProgramNode.Text) + ";" + ControllerNode.Text))
                    {
                        PaintAddin.htProgramAssociations.Remove((ProgramNode.Text) + ";" + ControllerNode.Text);
                    }
                    if (!PaintAddin.PpDeletedObj.Contains(ProgramNode.UID))
                    {
                        if (ppbrowser.ActiveTabView.SelectionList.Contains(ProgramNode))
                        {
                            ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                            ppbrowser.ActiveTabView.SelectionList.Remove(ProgramNode);
                        }
                        TreeNode prvnode = Helper.FindPreviousProgram(multiSelectedPprefreshList, ProgramNode);
                        // The program is recorded once, with the previous program from the
                        // caller's snapshot and the controller node.
                        PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(ProgramNode.UID, ProgramNode, prvnode, ControllerNode));
                    }
                    // The program node is detached only once it is empty, together with the
                    // association cleanup and the record.
                    ProgramNode.Remove();
                }

            }            
            catch (Exception exc)
            {
                PaintAddin.ErrorLog(exc);
            }
        }
        /// <summary>
        /// This method deletes the whole Sequenc Node of Both Auxiliary funciton and utility function
        /// </summary>
        /// <param name="sequenceNode"></param>
        public void DeleteAID(PaintInstructionNode sequenceNode)
        {
            try
            {
                // The snapshot is refreshed here, so a call from DeleteMix or
                // DeleteConveyorInstruction also replaces the shared list.
                PpBrowser.ListPpNodesBeforDeletion = Helper.GetBrowserNodes();
                RsInstruction instruction = Helper.GetRsInstruction(sequenceNode);

                // The station instruction is removed only when it is an RsActionInstruction. Any
                // other node is removed from the tree only.
                if (instruction is RsActionInstruction)
                {
                    RsPathProcedure pathProcedure = (instruction.Parent) as RsPathProcedure;
                    pathProcedure.Instructions.Remove(instruction);
                }
                if (!PaintAddin.PpDeletedObj.Contains(sequenceNode.UID))
                {
                    TreeNode prvnode = Helper.FindPreviousPaintStroke(PpBrowser.ListPpNodesBeforDeletion, sequenceNode);
                    ppbrowser = PaintAddin.browserWindow;
                    if (ppbrowser.ActiveTabView.SelectionList.Contains(sequenceNode))
                    {
                        ppbrowser.ActiveTabView.UnPaintAllSelectedNode();
                        ppbrowser.ActiveTabView.SelectionList.Remove(sequenceNode);
                    }
                    PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(sequenceNode.UID, sequenceNode, sequenceNode.Parent, sequenceNode.Parent.Parent, prvnode, sequenceNode.ControllerNode as TreeNode));
                }
                // Only this node is detached. An emptied parent is left to the caller, which
                // records and removes it once it has no children.
                sequenceNode.Remove();
            }
            catch (Exception e1)
            {
                // Failures are passed to PaintAddin.ErrorLog, and the tree may then be left partly
                // changed.
                PaintAddin.ErrorLog(e1);
            }

        }
        //to call delete program inside to actual delete Program function 
        public void DeleteProgram(PaintInstructionNode ProgramNode)
        {
            // Takes a fresh snapshot of the browser nodes, then runs the full program deletion
            // against it. DeleteProcedure uses this overload when it empties a program.
            PpBrowser.ListPpNodesBeforDeletion = Helper.GetBrowserNodes();
            DeleteProgram(ProgramNode, PpBrowser.ListPpNodesBeforDeletion);
        }


    }
}
