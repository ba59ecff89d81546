/*
 * Static helpers that connect the paint path browser tree with the station's object model. They
 * look up tree nodes by unique id, display name or station object, get the instruction behind a
 * node, collect procedure and program nodes, insert support-instruction rows, and show, hide or
 * delete paint stroke targets. Most lookups go through the static node registry of
 * PaintInstructionNode, log and swallow exceptions, and return null, so callers must check the
 * result. Inserting a row changes the tree and the path's element list at the same index, which
 * keeps the two in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using RobotStudio.API;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Workpiece;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public static class NodeHelper
    {
        /// <summary>
        /// Maps each supported node kind to the instruction it wraps. Paint and move nodes give
        /// their move instruction, brush and action nodes their action instruction, and sequence
        /// nodes their sequence instruction. A null node, any other node type, or a logged
        /// exception gives null; the checks run in the order written.
        /// </summary>
        internal static RsInstruction GetRsInstruction(PaintInstructionNode RSPnode)
        {
            try
            {
                if (RSPnode != null)
                {
                    if (RSPnode is NodePaintL)
                    {
                        return (RSPnode as NodePaintL).RefMoveInst.MoveInstruction;
                    }
                    else if (RSPnode is NodeSetBrush)
                    {
                        return (RSPnode as NodeSetBrush).RefActionInst.ActionInstruction;
                    }
                    else if (RSPnode is NodeSequence)
                    {
                        return (RSPnode as NodeSequence).RefSequence.SequenceInstruction;
                    }
                    else if (RSPnode is NodeAction)
                    {
                        return (RSPnode as NodeAction).RefActionInst.ActionInstruction;
                    }
                    else if (RSPnode is NodeMove)
                    {
                        return (RSPnode as NodeMove).RefMoveInst.MoveInstruction;
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }

        /// <summary>
        /// A null or empty id returns null without a lookup; otherwise the node is found in the
        /// registry and resolved by the overload above.
        /// </summary>
        internal static RsInstruction GetRsInstruction(string uniqueId)
        {
            try
            {
                if (uniqueId != null && uniqueId != string.Empty)
                {
                    RsInstruction instruction = GetRsInstruction(PaintInstructionNode.FindPaintNode(uniqueId));
                    return instruction;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }
       
        /// <summary>
        /// Adds an empty support-instruction row next to node, but only when the node's parent is a
        /// procedure.
        /// </summary>
        internal static void AddSupportInstructions(PaintInstructionNode node, bool isInsertAbove)
        {
            if (node != null)
            {
                NodeProcedure procedureNode = node.Parent as NodeProcedure;
                if (procedureNode != null && node != null)
                {
                    PaintPathElement pathElement = new PaintPathElement(procedureNode.RefPath, false);
                    
                    // Inserting above reuses the node's position and inserting below takes the
                    // next one: a node at index 2 gives 2 or 3. The cast requires the path's
                    // element collection to be a List at runtime.
                    int index = isInsertAbove ? procedureNode.Children.IndexOf(node) : procedureNode.Children.IndexOf(node) + 1;
                    ((List<PaintPathElement>)procedureNode.RefPath.PathElements).Insert(index, pathElement);

                    // Inserted into the tree at the same index as the path element, so tree
                    // position and element position stay aligned.
                    NodeSupportInstructions maroonNode = new NodeSupportInstructions(pathElement);
                    procedureNode.Children.Insert(index, maroonNode);
                }
            }
        }

        /// <summary>
        /// systemNode is only tested for null. The scan covers every registered node, not just
        /// those under it, and the Contains check keeps each procedure once. Returns null when the
        /// registry itself is null.
        /// </summary>
        internal static List<PaintInstructionNode> GetAllProcedureNodes(PaintInstructionNode systemNode)
        {
            if (systemNode != null)
            {
                List<PaintInstructionNode> allProcedures = new List<PaintInstructionNode>();
                if (PaintInstructionNode.PaintNodeCollection != null)
                {
                    foreach (PaintNodeData data in PaintInstructionNode.PaintNodeCollection)
                    {
                        if (data != null)
                        {
                            PaintInstructionNode node = data.PaintNode;
                            if (node is NodeProcedure && !allProcedures.Contains(node))
                            {
                                allProcedures.Add(node);
                            }
                        }
                    }
                    return allProcedures;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Procedures for the controller's first task, found by the same registry-wide scan.
        /// </summary>
        internal static List<PaintInstructionNode> GetAllProcedure(RsIrc5Controller controller)
        {
            if (controller != null)
            {
                return GetAllProcedureNodes(GetTaskNode(controller));
            }
            return null;
        }

        /// <summary>
        /// Same registry-wide scan as for procedures, collecting program nodes instead; the
        /// argument again only decides between a list and null.
        /// </summary>
        internal static List<PaintInstructionNode> GetAllPrograms(PaintInstructionNode systemNode)
        {
            if (systemNode != null)
            {
                List<PaintInstructionNode> allPrograms = new List<PaintInstructionNode>();
                if (PaintInstructionNode.PaintNodeCollection != null)
                {
                    foreach (PaintNodeData data in PaintInstructionNode.PaintNodeCollection)
                    {
                        PaintInstructionNode node = data.PaintNode;
                        if (node is NodeProgram && !allPrograms.Contains(node))
                        {
                            allPrograms.Add(node);
                        }
                    }
                    return allPrograms;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Check if at least one program exists in the TaskNode
        /// </summary>
        /// <param name="taskNode"></param>
        /// <returns></returns>
        internal static bool IsProgramExistInSystem(PaintInstructionNode taskNode)
        {
            // Any child of the task node counts as a program.
            if (taskNode.Children.Count > 0)
            {
                return true;
            }
            return false;
        }

        internal static List<PaintInstructionNode> GetAllPrograms(RsIrc5Controller controller)
        {
            if (controller != null)
            {
                // The task node is passed on as a plain PaintInstructionNode; the scan only uses
                // whether it is null.
                return GetAllPrograms((PaintInstructionNode)GetTaskNode(controller));
            }
            return null;
        }

        static NodeTask GetTaskNode(RsIrc5Controller controller)
        {
            if (controller != null)
            {
                // Only the controller's first task is used. The result is null if the id is
                // unknown or the node found is not a task node.
                return PaintInstructionNode.FindPaintNode(controller.Tasks[0].UniqueId) as NodeTask;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search from tnRoot for the node whose RsObject is the given object; the
        /// first hit is returned. Children that are not paint instruction nodes turn into null in
        /// the recursive call, so neither they nor their subtrees are searched.
        /// </summary>
        public static PaintInstructionNode GetTreeNodeFromRsObject(WpfTreeNode tnRoot, ProjectObject rsObject)
        {
            if (tnRoot == null || rsObject == null)
            {
                return null;
            }
            PaintInstructionNode piRoot = tnRoot as PaintInstructionNode;
            if (piRoot != null && piRoot.RsObject == rsObject)
            {
                return piRoot;
            }

            foreach (WpfTreeNode childNode in tnRoot.Children)
            {
                piRoot = GetTreeNodeFromRsObject(childNode as PaintInstructionNode, rsObject);
                if (piRoot != null)
                {
                    return piRoot;
                }
            }
            return null;
        }

        public static NodeTask GetTaskNode(PaintTask paintTask)
        {
            // The id lookup is confirmed by checking that the node found wraps the same task
            // object; a mismatch returns null.
            NodeTask node = PaintInstructionNode.FindPaintNode(paintTask.ID) as NodeTask;
            if (node != null && node.RefTask.Task.Equals(paintTask.Task))
            {
                return node;
            }
            return null;
        }

        /// <summary>
        /// This lookup and the two below wrap registry searches, logging any exception and
        /// returning null instead.
        /// </summary>
        internal static PaintInstructionNode GetNodeFromUniqueId(string UniqueId)
        {
            try
            {
                return PaintInstructionNode.FindPaintNode(UniqueId);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }
        internal static Dictionary<PanelBrowserNode, bool> GetPanelNodeFromUniqueId(string uniqueId)
        {
            try
            {
                return PanelBrowserNode.FindWorkpieceNode(uniqueId);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }
        internal static  List<PaintInstructionNode> GetNodesFromDisplayName(string name)
        {
            try
            {
                return PaintInstructionNode.FindPaintNodesFromName(name);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }


        /// <summary>
        /// Show and hide the painted stroke
        /// </summary>
        /// <param name="nodeToShowOrHide"></param>
        /// <param name="state"></param>
        public static void ShowHidePaintStroke(PaintInstructionNode nodeToShowOrHide, bool state)
        {
            try
            {
                // The node's task becomes the station's active task so that the target search
                // below runs over that task's targets.
                NodeTask taskNode = nodeToShowOrHide.TaskNode as NodeTask;
                Station station = StationHelper.GetStation();
                station.ActiveTask = taskNode.RefTask.Task;

                // Collects the to-point argument values of the paint moves; targets are later
                // matched by comparing their Name with the string form of each value.
                ArrayList paintstrokepos = new ArrayList();
                
                paintstrokepos.Clear();

                if (nodeToShowOrHide != null)
                {
                    // Only direct children are visited. Each paint move and each brush instruction
                    // stores the state in the PaintStroke_Hidden_State attribute as "True" or
                    // "False" and gets its graphics visibility set; brush instructions add no
                    // target name.
                    foreach (WpfTreeNode child in nodeToShowOrHide.Children)
                    {
                        PaintInstructionNode paintNode = child as PaintInstructionNode;
                        if (paintNode is NodePaintL)
                        {
                            RsMoveInstruction nodepaintL = (paintNode as NodePaintL).RefMoveInst.MoveInstruction;
                            ObjAttributes.WriteString(nodepaintL, "PaintStroke_Hidden_State", state.ToString());
                            RsInstructionArgument toPoint = nodepaintL.GetToPointArgument();
                            paintstrokepos.Add(toPoint.Value);
                            GfxProperties.SetVisible(nodepaintL, state);
                        }

                        else if (paintNode is NodeSetBrush)
                        {
                            RsActionInstruction setbrushactioninstruction = (paintNode as NodeSetBrush).RefActionInst.ActionInstruction;
                            ObjAttributes.WriteString(setbrushactioninstruction, "PaintStroke_Hidden_State", state.ToString());
                            GfxProperties.SetVisible(setbrushactioninstruction, state);

                        }
                    }
                }

                // ToArray takes a snapshot of the targets before their visibility changes. Each
                // target is compared with every collected name, so the cost grows with the number
                // of targets times the number of strokes.
                foreach (RsTarget target in station.ActiveTask.Targets.ToArray())
                {  
                    for (int id = 0; id < int.Parse(paintstrokepos.Count.ToString()); id++)
                    {
                        if (target.Name == paintstrokepos[id].ToString())
                        {
                            target.Visible = state;
                        }
                    }                  
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the remaining visibility updates are skipped.
                Helper.ErrorLog(ex);
            }
        }


        /// <summary>
        /// Delete the targets of the selected paint objects
        /// </summary>
        /// <param name="selectedPaintObjects"></param>
        public static void DeleteUnusedTargets(List<PaintProjectObject> selectedPaintObjects)
        {
            // Deletes targets at each object's own level: a program clears all its paths, a path
            // all its elements, an element its own targets, and a move instruction its single
            // target. Other object types are ignored.
            foreach (PaintProjectObject paintObj in selectedPaintObjects)
            {
                if (paintObj is PaintProgram)
                {
                    (paintObj as PaintProgram).PathCollection.DeleteTargets();
                }
                else if (paintObj is PaintPath)
                {
                    (paintObj as PaintPath).PathElements.DeleteTargets();
                }
                else if (paintObj is PaintPathElement)
                {
                    (paintObj as PaintPathElement).DeleteTargets();
                }
                else if (paintObj is PaintMoveInstruction)
                {
                    (paintObj as PaintMoveInstruction).DeleteTarget();
                }
            }
        }
       
        /// <summary>
        /// Finds the procedure node for the id and returns the program its path belongs to; null if
        /// no node is found.
        /// </summary>
        public static PaintProgram GetActiveProgram(string pathUniqueID)
        {
            PaintInstructionNode activePath = GetNodeFromUniqueId(pathUniqueID);
            if (activePath != null)
            {
                return (activePath as NodeProcedure).RefPath.Program;
            }
            return null;
        }

        /// <summary>
        /// Set the active path procedure of the station's active task as active in the browser.
        /// </summary>
        internal static void SetActiveProcedure()
        {
            // Resolves the active task's active path procedure to its browser node; nothing
            // happens if that node is not a procedure node.
            NodeProcedure activeProc =  GetNodeFromUniqueId(PaintStation.Instance.Station.ActiveTask.ActivePathProcedure.UniqueId) as NodeProcedure;
            if (activeProc != null)
            {
                activeProc.SetAsActive();
            }
        }

        internal static TreeNodeEx GetTreeNode(string nodeUID)
        {
            // Searches only the tree's expanded nodes, so a node under a collapsed parent is not
            // found and null is returned. Each entry's object is cast to PaintInstructionNode.
            return UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree.TreeModel.ExpandedNodes.ToList().Find(x => ((PaintInstructionNode)x.Object).UID != null && ((PaintInstructionNode)x.Object).UID.Equals(nodeUID));
        }

        public static TreeNodeEx GetNode(RsMoveInstruction inst)
        {
            // Goes from the instruction's unique id to its paint node, then to the tree row that
            // has that node's UID.
            return GetTreeNode(GetNodeFromUniqueId(inst.UniqueId).UID);
        }
    }
}
