/*
 * Keeps the paint tree in step with changes to RobotStudio station objects, reacting to each
 * project-object change event. Each handler first filters on the changed object's type and change
 * kind. It then either edits a tree node found by the object's UniqueId through
 * Helper.GetNodeFromUniqueId, or records the change through AddToObjectChangedDataList or
 * AddToModifiedDataList. Workpiece handlers share the NodeWorkpieces.Instance singleton: its
 * Nodes, its ComponentCollection and a DeleteChildNodeList that parks removed workpiece nodes so
 * an undo can put the same node objects back. The procedure handler keeps HtProgramProcedure,
 * keyed "procedure;parent", in step with node texts.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    #region Namespaces
    using System;
    using System.IO;
    using System.Xml;
    using global::System.Collections;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Collections.Generic;
    using System.Web.Services.Protocols;
    using DRAVEVIO.Robotics.Math;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudio.UI;
    using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
    using DRAVEVIO.Robotics.RobotStudio.Controllers;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions;
    #endregion

    public partial class PaintAddin : DRAVEVIO.Robotics.RobotStudio.HostedAddInBase
    {
        #region ProjectObject Event CallBacks
        /// <summary>
        /// Handles attribute changes on a robtarget by copying the new position and orientation
        /// into every PaintL node whose instruction uses it. Position values are rounded to two
        /// decimals before being multiplied by 1000, so an X of 0.4567 becomes 0.46 and then 460;
        /// node positions therefore always come out as multiples of 10. Orientation values go
        /// through Convert.ToInt32, which rounds to the nearest whole number, with halves going to
        /// the even neighbour.
        /// </summary>
        private static void RsRobTragetProjectObject(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is RsRobTarget && e.ChangeType == ProjectObjectChangeType.Attribute)
            {
                RsRobTarget robtarget = (RsRobTarget)e.ChangedObject;
                if (robtarget.Parent != null)
                {
                    // Only the first target that refers to this robtarget drives the node values;
                    // any further targets sharing it are ignored.
                    RsTarget[] targetArr = ((RsTask)robtarget.Parent).FindTargetsByRobTarget(robtarget);
                    if (targetArr.Length > 0)
                    {
                        System.Collections.ArrayList instructionlist = Helper.GetRsInstruction(targetArr[0]);
                        if (instructionlist != null)
                        {
                            foreach (RsInstruction item in instructionlist)
                            {
                                // Only NodePaintL nodes carry coordinates, so SetBrush and other
                                // instruction nodes found for the same instructions are left
                                // unchanged.
                                TreeNode Paintnode = Helper.GetNodeFromUniqueId(item.UniqueId);
                                if (Paintnode != null && Paintnode is NodePaintL)
                                {
                                    ((NodePaintL)Paintnode).XPosition = Convert.ToDecimal(Math.Round((targetArr[0]).Transform.X, 2) * 1000);
                                    ((NodePaintL)Paintnode).YPosition = Convert.ToDecimal(Math.Round((targetArr[0]).Transform.Y, 2) * 1000);
                                    ((NodePaintL)Paintnode).ZPosition = Convert.ToDecimal(Math.Round((targetArr[0]).Transform.Z, 2) * 1000);
                                    ((NodePaintL)Paintnode).XCordOrientation = Convert.ToInt32((targetArr[0]).Transform.RX);
                                    ((NodePaintL)Paintnode).YCordOrientation = Convert.ToInt32((targetArr[0]).Transform.RY);
                                    ((NodePaintL)Paintnode).ZCordOrientation = Convert.ToInt32((targetArr[0]).Transform.RZ);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes component-group events: a rename updates the workpiece node texts, and a Create
        /// whose group has neither a parent nor a containing project is treated as a removal. An
        /// Undo either removes the group's nodes or restores and renames them, depending on whether
        /// the group is still attached to the station. After an Undo, it also drops one workpiece
        /// node whose component no longer belongs to any project.
        /// </summary>
        private static void RsGraphicComponentGroupProjectObject(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is GraphicComponentGroup && e.ChangeType == ProjectObjectChangeType.Rename)
            {
                RenameGraphicComponentGroup(e);
            }
            else if (e.ChangedObject is GraphicComponentGroup && e.ChangeType == ProjectObjectChangeType.Create)
            {
                GraphicComponentGroup graphComponentGroup = e.ChangedObject as GraphicComponentGroup;
                if (graphComponentGroup.Parent == null && graphComponentGroup.ContainingProject == null)
                {
                    DeleteGraphicComponentGroup(e);
                }
            }
            else if (e.ChangedObject is GraphicComponentGroup && e.ChangeType == ProjectObjectChangeType.Undo)
            {
                GraphicComponentGroup graphComponentGroup = e.ChangedObject as GraphicComponentGroup;
                if (graphComponentGroup.Parent == null && graphComponentGroup.ContainingProject == null)
                {
                    DeleteGraphicComponentGroup(e);
                }
                else
                {
                    AddGraphicComponentGroup(e);
                    RenameGraphicComponentGroup(e);
                }
                // The loop stops after the first removal, so at most one orphaned workpiece node
                // is dropped per undo event, and enumeration does not continue over the collection
                // that was just changed.
                foreach (NodeWorkpiece workpieceNode in NodeWorkpieces.Instance.Nodes)
                {
                    if (workpieceNode.Component.ContainingProject == null)
                    {
                        workpieceNode.Remove();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Restores a workpiece node that DeleteGraphicComponentGroup parked earlier, but only when
        /// the group is not already listed in ComponentCollection. The node is matched by type
        /// BreakedWorkpiece and by its Component, and it is skipped if it is already in the tree,
        /// so the node cannot be added twice.
        /// </summary>
        private static void AddGraphicComponentGroup(ProjectObjectChangedEventArgs e)
        {
            GraphicComponentGroup graphComponentGrp = e.ChangedObject as GraphicComponentGroup;
            if (!NodeWorkpieces.Instance.ComponentCollection.Contains(graphComponentGrp))
            {
                foreach (PntPanel childNode in NodeWorkpieces.Instance.DeleteChildNodeList)
                {
                    if (childNode.Type == PntPanel.PanelNodeType.BreakedWorkpiece
                        && ((NodeBreakedWorkpiece)childNode).Component == graphComponentGrp
                        && !NodeWorkpieces.Instance.Nodes.Contains(childNode))
                    {
                        // The same node object is re-added to the tree, so its children and
                        // settings come back unchanged, and it is then taken off the parked list.
                        NodeWorkpieces.Instance.Add(childNode);
                        NodeWorkpieces.Instance.DeleteChildNodeList.Remove(childNode);
                        // Only one node is restored per call, and the break is needed because the
                        // list was just changed inside its own enumeration.
                        break;
                    }
                }// forloop ends
            }
        }

        /// <summary>
        /// Removes every workpiece node that points at this group from the tree. Each node is first
        /// added to DeleteChildNodeList, with no duplicates, so a later undo through
        /// AddGraphicComponentGroup can find and re-add it.
        /// </summary>
        private static void DeleteGraphicComponentGroup(ProjectObjectChangedEventArgs e)
        {
            GraphicComponentGroup graphComponentGrp = e.ChangedObject as GraphicComponentGroup;
            foreach (NodeBreakedWorkpiece workNode in new ArrayList(NodeWorkpieces.Instance.Nodes))
            {
                if (workNode != null && workNode.Component == graphComponentGrp)
                {
                    if (!NodeWorkpieces.Instance.DeleteChildNodeList.Contains(workNode))
                    {
                        NodeWorkpieces.Instance.DeleteChildNodeList.Add(workNode);
                    }
                    workNode.Remove();
                }
            }//foreach ends
        }

        /// <summary>
        /// Sets the text of every workpiece node that points at the renamed group to the group's
        /// current name.
        /// </summary>
        private static void RenameGraphicComponentGroup(ProjectObjectChangedEventArgs e)
        {
            GraphicComponentGroup graphComponentGrp = e.ChangedObject as GraphicComponentGroup;
            foreach (NodeBreakedWorkpiece workNode in NodeWorkpieces.Instance.Nodes)
            {
                if (workNode.Component == graphComponentGrp)
                {
                    workNode.Text = graphComponentGrp.Name;
                }
            }//foreach ends
        }

        /// <summary>
        /// Handles creation of move instructions and the undo that brings one back. MoveL is
        /// rejected with a log message and never added to the tree. PaintL is inserted through
        /// InsertInstructionToPaint, and any other move instruction name is ignored. The name
        /// comparison is exact, so it is case-sensitive.
        /// </summary>
        private static void RsMoveInstructionProjectObject(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is RsMoveInstruction)
            {
                if (e.ChangeType == ProjectObjectChangeType.Create || e.ChangeType == ProjectObjectChangeType.Undo)
                {
                    RsInstruction instance = e.ChangedObject as RsInstruction;
                    if (instance.Name.ToString() == "MoveL")
                    {
                        OutputLog(LogMessageSeverity.Information, "Invalid Instruction In Painting");
                        return;
                    }
                    if (instance.Name.ToString() == "PaintL")
                    {
                        InsertInstructionToPaint(instance);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the move-instruction handler, this passes every created or undone action
        /// instruction to InsertInstructionToPaint without checking its name.
        /// </summary>
        private static void RsActionInstructionProjectObject(ProjectObjectChangedEventArgs e)
        {
            if ((e.ChangedObject is RsActionInstruction && e.ChangeType == ProjectObjectChangeType.Create) ||
                (e.ChangedObject is RsActionInstruction && e.ChangeType == ProjectObjectChangeType.Undo))
            {
                RsInstruction instance = e.ChangedObject as RsActionInstruction;
                InsertInstructionToPaint(instance);
            }
        }

        /// <summary>
        /// Handles target events. An attribute change refreshes the coordinates of the one PaintL
        /// node found through the target's work object. A rename relabels nodes inside procedures
        /// that carry PathInfo and records the change. An undo relabels only nodes that sit under
        /// the matching procedure. Creation and all other change kinds are only recorded for later
        /// processing.
        /// </summary>
        private static void RsTargetProjectObject(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is RsTarget && e.ChangeType == ProjectObjectChangeType.Attribute)
            {
                try
                {
                    RsTarget rstarget = (RsTarget)e.ChangedObject;
                    RsInstruction rsInstruction = Helper.GetRsInstruction(rstarget.WorkObject, rstarget);
                    if (rsInstruction != null)
                    {
                        TreeNode Paintnode = Helper.GetNodeFromUniqueId(rsInstruction.UniqueId);
                        if (Paintnode != null && Paintnode is NodePaintL)
                        {
                            NodePaintL Paintnodes = (NodePaintL)Paintnode;
                            // Each axis is updated only when its new value is non-zero, so moving
                            // a target to exactly 0 on an axis leaves the node's old value. The
                            // number is turned into a string and parsed back into a decimal using
                            // the current culture both ways, for example 0.4567 becomes 0.46 and
                            // then "460".
                            if (rstarget.Transform.X != 0) 
                                Paintnodes.XPosition = decimal.Parse((Math.Round(rstarget.Transform.X, 2) * 1000).ToString()); 
                            if (rstarget.Transform.Y != 0)
                                Paintnodes.YPosition = decimal.Parse((Math.Round(rstarget.Transform.Y, 2) * 1000).ToString());
                            if (rstarget.Transform.Z != 0) 
                                Paintnodes.ZPosition = decimal.Parse((Math.Round(rstarget.Transform.Z, 2) * 1000).ToString());

                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure while reading the target or updating the node is logged and
                    // swallowed, so the change event still completes.
                    ErrorLog(ex);
                }
            }
            else if (e.ChangedObject is RsTarget && e.ChangeType == ProjectObjectChangeType.Rename)
            {
                RsTarget rstarget = (RsTarget)e.ChangedObject;
                ArrayList instructionlist = Helper.GetRsInstruction(rstarget);
                if (instructionlist != null)
                {
                    foreach (RsInstruction item in instructionlist)
                    {
                        TreeNode Paintnode = Helper.GetNodeFromUniqueId(item.UniqueId);
                        if (Paintnode != null && Paintnode is NodePaintL)
                        {
                            // Only instructions whose parent procedure carries the PathInfo
                            // attribute are relabelled; targets used in other procedures leave the
                            // tree text alone.
                            if (item.Parent != null && item.Parent.Attributes.ContainsAttributeKey("PathInfo"))
                            {
                                (Paintnode as PaintInstructionNode).Text = rstarget.Name;
                            }
                        }
                    }
                }
                AddToObjectChangedDataList((RsTarget)e.ChangedObject, e.ChangeType);
            }
            else if (e.ChangedObject is RsTarget && e.ChangeType == ProjectObjectChangeType.Undo)
            {
                RsTarget rstarget = (RsTarget)e.ChangedObject;
                ArrayList instructionlist = Helper.GetRsInstruction(rstarget);
                if (instructionlist != null)
                {
                    foreach (RsInstruction item in instructionlist)
                    {
                        TreeNode Paintnode = Helper.GetNodeFromUniqueId(item.UniqueId);

                        // The node's grandparent text has to equal the instruction's procedure
                        // name. This keeps the undo from relabelling a node that is found by id
                        // but sits under a different procedure branch.
                        if (Paintnode != null && Paintnode.Parent != null && Paintnode.Parent.Parent != null &&
                            Paintnode.Parent.Parent.Text == item.Parent.Name && Paintnode is NodePaintL)
                        {
                            (Paintnode as PaintInstructionNode).Text = rstarget.Name;
                        }
                    }
                }
            }

            else if (e.ChangedObject is RsTarget && e.ChangeType == ProjectObjectChangeType.Create)
            {
                AddToObjectChangedDataList((RsTarget)e.ChangedObject, e.ChangeType);
            }
            else if (e.ChangedObject is RsTarget)
            {
                AddToObjectChangedDataList((RsTarget)e.ChangedObject, e.ChangeType);
            }
        }

        /// <summary>
        /// Records deletions and undos of arguments on PaintL and SetBrush instructions, matched by
        /// name prefix, in the modified-data list. A deletion is recorded only when the
        /// instruction's procedure has the PathInfo attribute. An undo is recorded without that
        /// check.
        /// </summary>
        private static void RsInstructionArgumentProjectObject(ProjectObjectChangedEventArgs e)
        {
            //Set Brush Value Changed.
            if (e.ChangedObject is RsInstructionArgument && e.ChangeType == ProjectObjectChangeType.Delete)
            {
                if (e.ChangedObject.Parent != null && e.ChangedObject.Parent is RsInstruction)
                {
                    RsInstruction rsinstruction = (RsInstruction)e.ChangedObject.Parent;
                    if (rsinstruction.Parent != null && rsinstruction.Parent.Attributes.ContainsAttributeKey("PathInfo"))
                    {
                        if (rsinstruction.Name.StartsWith("PaintL") || rsinstruction.Name.StartsWith("SetBrush"))
                        {
                            TreeNode paintnode = Helper.GetNodeFromUniqueId(rsinstruction.UniqueId);// paintnode of setbrush
                            ModifySetBrush modifysetbrush = new ModifySetBrush();
                            AddToModifiedDataList(rsinstruction, e.ChangeType);
                        }
                    }
                }
            }
            //Set Brush Value Changed.
            if (e.ChangedObject is RsInstructionArgument && e.ChangeType == ProjectObjectChangeType.Undo)
            {
                if (e.ChangedObject.Parent != null && e.ChangedObject.Parent is RsInstruction)
                {
                    RsInstruction rsinstruction = (RsInstruction)e.ChangedObject.Parent;
                    if (rsinstruction.Name.StartsWith("PaintL") || rsinstruction.Name.StartsWith("SetBrush"))
                    {
                        AddToModifiedDataList(rsinstruction, e.ChangeType);
                    }
                }
            }
        }

        /// <summary>
        /// When the WObj argument of a move instruction changes during undo or redo, moves its
        /// PaintL node to sit directly after the node of the previous instruction in the program.
        /// For example, if the previous node has index 3, the PaintL node is inserted at index 4
        /// under that node's parent. The node must be removed first, because a Windows Forms
        /// TreeNode cannot be inserted while it still belongs to a collection. Nothing moves if
        /// either node is not in the tree.
        /// </summary>
        private static void UndoRedo_PaintL_Reorder(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject.Parent is RsMoveInstruction && e.ChangedObject.Name == "WObj")
            {
                RsMoveInstruction rsMoveInstruction = e.ChangedObject.Parent as RsMoveInstruction;
                if (rsMoveInstruction != null)
                {
                    TreeNode currentPaintLNode = Helper.GetNodeFromUniqueId(rsMoveInstruction.UniqueId);
                    RsInstruction prevSetBrush = Helper.GetPrevRsInstruction(rsMoveInstruction);
                    if (prevSetBrush != null)
                    {
                        TreeNode prevSetBrushNode = Helper.GetNodeFromUniqueId(prevSetBrush.UniqueId);
                        if (prevSetBrushNode != null && currentPaintLNode != null)
                        {
                            currentPaintLNode.Remove();
                            prevSetBrushNode.Parent.Nodes.Insert(prevSetBrushNode.Index + 1, currentPaintLNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repositions a SetBrush node after the node of its previous instruction, in the same way
        /// as the PaintL reorder. It does this only when the changed argument is the active
        /// coordinate. The active coordinate is the first non-empty argument among indexes 1, 2 and
        /// 3, named "X", "Y" and "Z". For example, if argument 1 is empty and argument 2 holds a
        /// value, only a change to "Y" triggers the move.
        /// </summary>
        private static void UndoRedo_SetBrush_Reorder(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject.Parent is RsActionInstruction)
            {
                RsActionInstruction rsActionInstruction = e.ChangedObject.Parent as RsActionInstruction;
                string argumentName = string.Empty;
                if (e.ChangedObject.Parent != null && e.ChangedObject.Parent.Name.Equals("SetBrush"))
                {
                    if (rsActionInstruction.InstructionArguments[1].Value != string.Empty)
                    {
                        argumentName = "X";
                    }
                    else if (rsActionInstruction.InstructionArguments[2].Value != string.Empty)
                    {
                        argumentName = "Y";
                    }
                    else if (rsActionInstruction.InstructionArguments[3].Value != string.Empty)
                    {
                        argumentName = "Z";
                    }

                    if (rsActionInstruction != null && e.ChangedObject.Name.Equals(argumentName))
                    {
                        TreeNode currentSetBrushNode = Helper.GetNodeFromUniqueId(rsActionInstruction.UniqueId);
                        RsInstruction prevRsActionInstruction = Helper.GetPrevRsInstruction(rsActionInstruction);
                        if (prevRsActionInstruction != null)
                        {
                            TreeNode prevrsActionInstructionNode = Helper.GetNodeFromUniqueId(prevRsActionInstruction.UniqueId);
                            if (prevrsActionInstructionNode != null && currentSetBrushNode != null)
                            {
                                currentSetBrushNode.Remove();
                                prevrsActionInstructionNode.Parent.Nodes.Insert(prevrsActionInstructionNode.Index + 1, currentSetBrushNode);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// RSWorkObject ProjectObject callback function to handle Create, Rename and other
        /// changed events
        /// </summary>
        /// <param name="e">Event parameters</param>
        private static void RsWorkObjectProjectObject(ProjectObjectChangedEventArgs e)
        {
            // Creation and rename of a work object are only recorded. Any other change to an
            // attached work object refreshes the stored coordinates of every PaintL node whose
            // instruction uses it, and then re-runs positioning for the SetBrush instructions that
            // follow each of those nodes.
            if (e.ChangedObject is RsWorkObject && e.ChangeType == ProjectObjectChangeType.Create)
            {
                AddToObjectChangedDataList((RsWorkObject)e.ChangedObject, e.ChangeType);
            }
            else if (e.ChangedObject is RsWorkObject && e.ChangeType == ProjectObjectChangeType.Rename)
            {
                AddToObjectChangedDataList((RsWorkObject)e.ChangedObject, e.ChangeType);
            }
            else if (e.ChangedObject is RsWorkObject && ((RsWorkObject)e.ChangedObject).Parent != null)
            {
                RsInstruction[] instructions = Helper.GetRsInstructionsfromWorkObject((RsWorkObject)e.ChangedObject);
                foreach (RsInstruction item in instructions)
                {
                    TreeNode nodePaintL = Helper.GetNodeFromUniqueId(item.UniqueId);
                    if (nodePaintL != null && nodePaintL is NodePaintL)
                    {

                        // The coordinates are rounded to two decimals and multiplied by 1000, the
                        // same conversion used for robtarget changes, so both paths produce
                        // matching node values.
                        RsTarget rsTarget = Helper.GetTargetFromInstruction((RsMoveInstruction)item);
                        if (rsTarget != null)
                        {
                            ((NodePaintL)nodePaintL).XPosition = Convert.ToDecimal(Math.Round((rsTarget.Transform).X, 2) * 1000);
                            ((NodePaintL)nodePaintL).YPosition = Convert.ToDecimal(Math.Round((rsTarget.Transform).Y, 2) * 1000);
                            ((NodePaintL)nodePaintL).ZPosition = Convert.ToDecimal(Math.Round((rsTarget.Transform).Z, 2) * 1000);
                        }

                    }
                    if (nodePaintL != null && nodePaintL.NextNode != null)
                    {
                        if (nodePaintL.NextNode is NodeSetBrush)
                        {
                            TreeNode setbrushNode;
                            // Walks the run of consecutive SetBrush siblings directly after the
                            // PaintL node and passes each one's instruction to
                            // Helper.EventPositioning with false. The walk stops at the first node
                            // that is not a SetBrush or at the end of the branch.
                            for (setbrushNode = nodePaintL.NextNode; (setbrushNode != null && setbrushNode is NodeSetBrush); setbrushNode = setbrushNode.NextNode)
                            {
                                Helper.EventPositioning(Helper.GetRsInstruction(setbrushNode as PaintInstructionNode), false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// RSToolData ProjectObject callback function to handle Create and Rename
        /// events
        /// </summary>
        /// <param name="e">Event parameters</param>
        private static void RsToolDataProjectObject(ProjectObjectChangedEventArgs e)
        {
            // Tool data creation and renames are only recorded for later processing; other tool
            // data changes are ignored here.
            if (e.ChangedObject is RsToolData && e.ChangeType == ProjectObjectChangeType.Create)
            {
                AddToObjectChangedDataList((RsToolData)e.ChangedObject, e.ChangeType);
            }
            else if (e.ChangedObject is RsToolData && e.ChangeType == ProjectObjectChangeType.Rename)
            {
                AddToObjectChangedDataList((RsToolData)e.ChangedObject, e.ChangeType);
            }
        }

        /// <summary>
        /// Updates the procedure node text and the program procedure table when a path procedure name changes
        /// </summary>
        private static void RsRenamePathProcedureProjectObject(ProjectObjectChangedEventArgs e)
        {
            // Handles only the undo of a procedure rename, and only when the node text differs
            // from the procedure's current name. The table key combines the procedure name and the
            // parent node text, for example "Old;Parent" becomes "New;Parent", and the parent text
            // is stored as the value. The old key is removed before the rename, and the new key is
            // added only if it is not already present, which avoids a duplicate-key failure.
            if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.Undo)
            {
                RsPathProcedure rsPP = (RsPathProcedure)e.ChangedObject;
                TreeNode programProcedureNode = Helper.GetNodeFromUniqueId(rsPP.UniqueId);
                if (programProcedureNode != null && programProcedureNode.Text != rsPP.Name)
                {
                    string oldProceduresWithChildName = programProcedureNode.Text + ";" + programProcedureNode.Parent.Text;
                    if (HtProgramProcedure.Contains(oldProceduresWithChildName))
                    {
                        HtProgramProcedure.Remove(oldProceduresWithChildName);
                    }
                    programProcedureNode.Text = rsPP.Name;

                    string newProceduresWithChildName = rsPP.Name + ";" + programProcedureNode.Parent.Text;
                    if (!HtProgramProcedure.Contains(newProceduresWithChildName))
                    {
                        HtProgramProcedure.Add(newProceduresWithChildName, programProcedureNode.Parent.Text);
                    }
                }
            }
        }
        #endregion
    }
}
