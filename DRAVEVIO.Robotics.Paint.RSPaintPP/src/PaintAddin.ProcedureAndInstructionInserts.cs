/*
 * Keeps the paint tree and its bookkeeping in step with station events for path procedures, tasks
 * and instructions. Procedure events update the HtProgramProcedure map and the text and font of
 * tree nodes, and are passed to AddToObjectChangedDataList. Task events re-highlight the active
 * procedure. Inserted instructions enter through InsertInstructionToPaint, which treats an
 * instruction that already has a tree node as moved and one without a node as new. New or moved
 * nodes are not placed straight into the tree: each is recorded in PpDeletedObj with the parent
 * nodes taken from Helper.GetNodes_wrt_RSNode for the neighbour it follows, and is then detached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml;
using System.Runtime.InteropServices;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    public partial class PaintAddin : HostedAddInBase
    {
        /// <summary>
        /// Dispatches path-procedure events by change type. On delete, the procedure's key is
        /// dropped from HtProgramProcedure. Its tree node is deleted through Delete.DeleteProcedure
        /// only while the node text still equals the procedure name; when the two differ, only the
        /// PathInfo attribute is stripped. Deletes, adds and renames are all passed to
        /// AddToObjectChangedDataList, and a rename also copies the new name onto the node.
        /// Activation only changes fonts and is not recorded.
        /// </summary>
        private static void RsPathProcedureProjectObject(ProjectObjectChangedEventArgs e)
        {
            System.Windows.Forms.TreeNode tnProcNode;

            if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.Deleted)
            {
                RsPathProcedure rsSelectedPathProc = (RsPathProcedure)e.ChangedObject;
                if (rsSelectedPathProc.Attributes.ContainsAttributeKey("PathInfo"))
                {
                    // The key joins the changed object's string form with the part of PathInfo
                    // before its first '@'. For example, "P1" with PathInfo "Mod1@x" gives
                    // "P1;Mod1", the same shape ChangePaintStrokeInfo registers.
                    if (HtProgramProcedure.Contains(e.ChangedObject.ToString() + ";" + rsSelectedPathProc.Attributes["PathInfo"].ToString().Split('@')[0].ToString()))
                    {
                        HtProgramProcedure.Remove(e.ChangedObject.ToString() + ";" + rsSelectedPathProc.Attributes["PathInfo"].ToString().Split('@')[0].ToString());
                    }
                    // A procedure with no node under its UniqueId skips both the delete and the
                    // attribute strip.
                    System.Windows.Forms.TreeNode tnProcNodeSelectedPath = Helper.GetNodeFromUniqueId(rsSelectedPathProc.UniqueId);
                    Delete dltdeletTheNodes = new Delete();
                    if (tnProcNodeSelectedPath != null)
                    {
                        if ((tnProcNodeSelectedPath.Text == rsSelectedPathProc.Name))
                        {
                            dltdeletTheNodes.DeleteProcedure(tnProcNodeSelectedPath as PaintInstructionNode, rsSelectedPathProc);
                        }
                        else if ((tnProcNodeSelectedPath.Text != rsSelectedPathProc.Name) && rsSelectedPathProc.Attributes.ContainsAttributeKey("PathInfo"))
                        {
                            rsSelectedPathProc.Attributes.Remove("PathInfo");
                        }
                    }
                }
                // Recorded for every deleted procedure, including those without a PathInfo
                // attribute.
                AddToObjectChangedDataList((RsPathProcedure)e.ChangedObject, e.ChangeType);
            }
            else if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.Added)
            {
                AddToObjectChangedDataList((RsPathProcedure)e.ChangedObject, e.ChangeType);
            }
            else if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.DisplayNameChanged)
            {
                AddToObjectChangedDataList((RsPathProcedure)e.ChangedObject, e.ChangeType);
                RsPathProcedure rsPathProc = (RsPathProcedure)e.ChangedObject;
                tnProcNode = Helper.GetNodeFromUniqueId(rsPathProc.UniqueId);
                // A missing node is left alone; the rename has already been recorded above.
                if (tnProcNode != null) { tnProcNode.Text = rsPathProc.Name; }
            }
            else if (e.ChangedObject is RsPathProcedure && e.ChangeType == ProjectObjectChangeType.Activated)
            {
                tnProcNode = null;
                if (e.ChangedObject != null && e.ChangedObject.Parent != null)
                {
                    // Every procedure of the parent task except the activated one is reset to the
                    // regular menu font; the activated procedure's own node is not touched here.
                    foreach (RsPathProcedure rsPathProcTask in (e.ChangedObject.Parent as RsTask).PathProcedures)
                    {
                        if (!((RsPathProcedure)e.ChangedObject).Equals(rsPathProcTask))
                        {
                            tnProcNode = Helper.GetNodeFromUniqueId(rsPathProcTask.UniqueId);
                            if (tnProcNode != null) { tnProcNode.NodeFont = RegularProcedureNodeFont; }
                        }
                    }
                }
            }
        }


        private static readonly System.Drawing.Font RegularProcedureNodeFont = new System.Drawing.Font(System.Windows.Forms.SystemInformation.MenuFont, System.Drawing.FontStyle.Regular);

        /// <summary>
        /// Ignores added tasks. Any other change on a task that has an active path procedure
        /// re-runs Helper.HightlightActiveProcedure, and a task without one is left as it is.
        /// </summary>
        private static void RsTaskProjectObject(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is RsTask && e.ChangeType == ProjectObjectChangeType.Added)
            {
                return;
            }
            else if (e.ChangedObject is RsTask)
            {
                if (((RsTask)e.ChangedObject).ActivePathProcedure != null)
                {
                    Helper.HightlightActiveProcedure();
                }
            }



        }
        /// <summary>
        /// Moves a procedure's stroke bookkeeping under the tree parent of its node, so tnProcNode
        /// must have a parent. It first registers "procedureName;parentText" in HtProgramProcedure,
        /// with the parent text as the value. It then rewrites every PaintStroke attribute so that
        /// its procedure and parent parts match, dropping the key built from the old parts. For
        /// example, "PaintStroke_2@Old@ModA" on procedure New under node ModB becomes
        /// "PaintStroke_2@New@ModB", and key "Old;ModA" is removed.
        /// </summary>
        private static void ChangePaintStrokeInfo(RsPathProcedure rsProc, TreeNode tnProcNode)
        {
            if (!HtProgramProcedure.Contains(((DRAVEVIO.Robotics.RobotStudio.ProjectObject)rsProc).Name + ";" + tnProcNode.Parent.Text))
            {
                HtProgramProcedure.Add(((DRAVEVIO.Robotics.RobotStudio.ProjectObject)rsProc).Name + ";" + tnProcNode.Parent.Text, tnProcNode.Parent.Text);
            }

            foreach (RsInstruction objInst in rsProc.Instructions)
            {
                if (objInst.Attributes.ContainsAttributeKey("PaintStroke"))
                {
                    object objPaintInfo = objInst.Attributes["PaintStroke"];
                    // The attribute must split on '@' into at least three parts; only the first
                    // part, the stroke name, is kept unchanged.
                    string[] arr = ((string)objPaintInfo).Split('@');
                    if (HtProgramProcedure.Contains(arr[1].ToString() + ";" + arr[2].ToString()))
                    {
                        HtProgramProcedure.Remove(arr[1].ToString() + ";" + arr[2].ToString());
                    }
                    // The old value is removed before the rewritten one is added, so the key ends
                    // up holding only the new value.
                    objInst.Attributes.Remove("PaintStroke");
                    objInst.Attributes.Add("PaintStroke", arr[0].ToString() + "@" + ((DRAVEVIO.Robotics.RobotStudio.ProjectObject)rsProc).Name + "@" + tnProcNode.Parent.Text);
                }
            }

        }

        /// <summary>
        /// Routes one inserted instruction. A tree node found under the instruction's UniqueId
        /// means it is already shown, so move and action instructions are repositioned by
        /// DragDropInstruction. Without a node, a move instruction becomes a PaintL node, an action
        /// instruction becomes a SetBrush node, and other types are ignored.
        /// </summary>
        private static void InsertInstructionToPaint(RsInstruction rsInst)
        {
            try
            {
                Project project = Project.ActiveProject as Project;
                if (rsInst != null)
                {
                    string strKey = rsInst.UniqueId;
                    PaintInstructionNode dragnode = Helper.GetNodeFromUniqueId(strKey);
                    if (dragnode != null)
                    {
                        if (rsInst is RsMoveInstruction && !IsSameInstructionAlreadyExists(rsInst))
                        {
                            DragDropInstruction(rsInst, strKey, dragnode);
                        }
                        else if (rsInst is RsActionInstruction && !IsSameInstructionAlreadyExists(rsInst))
                        {
                            DragDropInstruction(rsInst, strKey, dragnode);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (rsInst is RsMoveInstruction)
                        {
                            InsertPaintInstruction(rsInst, strKey);
                        }
                        else if (rsInst is RsActionInstruction)
                        {
                            InsertSetBrushInstruction(rsInst, strKey);
                        }
                    }

                }

            }
            catch (Exception e)
            {
                // Any exception from the routing is logged rather than passed to the event source.
                ErrorLog(e);
            }
            finally
            {
                // A PPReferesh is constructed on every exit, including after a logged error.
                PPReferesh pprResh = new PPReferesh();
            }

        }

        /// <summary>
        /// Walks every instruction of every path procedure in the task that is the instruction's
        /// grandparent. An instruction without a parent or grandparent gives false.
        /// </summary>
        private static bool IsSameInstructionAlreadyExists(RsInstruction rsInst)
        {
            if (rsInst.Parent != null && rsInst.Parent.Parent != null)
            {
                foreach (RsPathProcedure rsSinglePP in (rsInst.Parent.Parent as RsTask).PathProcedures)
                {
                    foreach (RsInstruction rsSingleInst in rsSinglePP.Instructions.ToArray())
                    {
                        if (rsSingleInst.UniqueId.Equals(rsInst.UniqueId) && !rsSingleInst.UniqueId.Equals(rsInst.UniqueId))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Repositions an existing node after the instruction that now precedes it. The node is
        /// recorded in PpDeletedObj with the parents of that neighbour's node and then removed from
        /// the tree, so the record describes where it now belongs. An instruction with no previous
        /// instruction is left untouched, whether or not a next one exists. A previous instruction
        /// without a node hands the work to InsertIndependentPaintL.
        /// </summary>
        private static void DragDropInstruction(RsInstruction rsInst, string Key, PaintInstructionNode instructionNode)
        {
            RsInstruction rsPrevInstruction = Helper.GetPrevRsInstruction(rsInst);
            PaintInstructionNode prevInstructionNode = null;
            string prevKey = "";
            RsInstruction rsNextInstruction = Helper.GetNextRsInstruction(rsInst);
            List<TreeNode> nodes = null;
            if (rsPrevInstruction != null)
            {
                prevKey = rsPrevInstruction.UniqueId;
                prevInstructionNode = Helper.GetNodeFromUniqueId(prevKey);
                if (prevInstructionNode != null)
                {
                    if (prevInstructionNode.Type != InstructionType.Sequence)
                    {
                        nodes = Helper.GetNodes_wrt_RSNode(prevKey);
                        // Insert at index 6 needs at least six entries in the list. Entries 0 to 5
                        // keep their positions, so the indexes read below still refer to the
                        // neighbour's nodes.
                        nodes.Insert(6, instructionNode);
                        if (instructionNode.Type != InstructionType.Sequence)
                        {
                            PpDeletedObj.Add(new PpDeletedObjectData(Key, instructionNode, nodes[1], nodes[2], nodes[3], nodes[0], nodes[5]));
                        }
                        else if (instructionNode.Type == InstructionType.Sequence)
                        {
                            // A Sequence node takes no stroke, so the stroke slot gets null and
                            // entry 1 fills the slot that the other calls give to entry 0.
                            PpDeletedObj.Add(new PpDeletedObjectData(Key, instructionNode, null, nodes[2], nodes[3], nodes[1], nodes[5]));
                        }
                        instructionNode.Remove();
                    }
                    else if (prevInstructionNode.Type == InstructionType.Sequence && instructionNode.Type == InstructionType.Sequence)
                    {
                        nodes = Helper.GetNodes_wrt_RSNode(prevInstructionNode.UID);
                        // When both nodes are Sequence nodes, the record is keyed by the moved
                        // node's own UID rather than the instruction key.
                        Key = instructionNode.UID;
                        PpDeletedObj.Add(new PpDeletedObjectData(Key, instructionNode, nodes[1], nodes[2], nodes[3], nodes[0], nodes[5]));
                        instructionNode.Remove();
                    }
                    else if (prevInstructionNode.Type == InstructionType.Sequence && instructionNode.Type != InstructionType.Sequence)
                    {
                        // A non-Sequence node that follows a Sequence node is handled only when it
                        // is the first child of its stroke. In that case the whole stroke is
                        // recorded and dismantled; otherwise nothing is recorded, but the refresh
                        // and undo clear below still run.
                        PaintInstructionNode paintStroke = instructionNode.PaintStrokeNode;

                        if (paintStroke.FirstNode.Equals(instructionNode))
                        {
                            // Each child is recorded against its own list if it is first, or else
                            // against its previous sibling's list, with that sibling as the node
                            // it follows. The first child gets null in that slot.
                            foreach (PaintInstructionNode paintPL in paintStroke.Nodes)
                            {
                                Key = paintPL.UID;
                                if (paintPL.PrevNode == null)
                                {
                                    nodes = Helper.GetNodes_wrt_RSNode(paintPL.UID);
                                    PpDeletedObj.Add(new PpDeletedObjectData(Key, paintPL, nodes[1], nodes[2], nodes[3], null, nodes[5]));
                                }
                                else
                                {
                                    nodes = Helper.GetNodes_wrt_RSNode((paintPL.PrevNode as PaintInstructionNode).UID);
                                    PpDeletedObj.Add(new PpDeletedObjectData(Key, paintPL, nodes[1], nodes[2], nodes[3], paintPL.PrevNode, nodes[5]));
                                }

                            }
                            Key = paintStroke.UID;
                            nodes = Helper.GetNodes_wrt_RSNode(prevInstructionNode.UID);
                            // The stroke gets the six-argument record, with the preceding Sequence
                            // node's entries in the slots InsertPaintInstruction fills when it
                            // creates a new stroke.
                            PpDeletedObj.Add(new PpDeletedObjectData(Key, paintStroke, nodes[2], nodes[3], nodes[0], nodes[5]));

                            // The child count is taken before removing because each removal
                            // shrinks the collection. Each pass removes the current first child,
                            // so a stroke with three children takes three passes before the stroke
                            // itself is removed.
                            int paintCount = paintStroke.GetNodeCount(false);
                            for (int i = 0; i < paintCount; i++)
                            {
                                if (paintStroke.FirstNode != null)
                                {
                                    (paintStroke.FirstNode as PaintInstructionNode).Remove();
                                }
                            }
                            paintStroke.Remove();
                        }
                        PPReferesh pprReferesh = new PPReferesh();
                        UndoStepCLear();
                    }
                }
                else
                {
                    InsertIndependentPaintL(rsInst, instructionNode);
                }
            }
            else if (rsNextInstruction != null)
            {
                return;
            }
            else if (rsNextInstruction == null && rsPrevInstruction == null)
            {
                return;
            }
        }

        /// <summary>
        /// Records a new PaintL node for a move instruction that has no node yet. Arguments 0, 2,
        /// 3, 4 and 5 are read as name, Z1, Z3, speed and zone, so the instruction needs at least
        /// six arguments. The brush comes from the BrushNumber attribute and defaults to "1". If no
        /// target resolves even after the adjustment below, nothing is recorded.
        /// </summary>
        private static void InsertPaintInstruction(RsInstruction rsInst, string Key)
        {
            #region RSinstructionTargetChange

            /* (I) This Code  Section  is used to change the target nodes
             * of a paint instruction with no associated robtarget.
             */
            RsInstructionArgument[] args = rsInst.InstructionArguments.ToArray();
            RsTarget target = Helper.GetTargetFromInstruction(rsInst as RsMoveInstruction);
            // With no target, the task's targets named by the first argument are tied to the
            // procedure's module. Several matches are all marked inline, and a single match is
            // marked local.
            if (target == null)
            {
                RsMoveInstruction rsMove = rsInst as RsMoveInstruction;
                RsInstructionArgument rsTarget = rsMove.InstructionArguments[0];
                RsPathProcedure pathProc = rsInst.Parent as RsPathProcedure;
                if (pathProc != null)
                {
                    RsTask rstask = rsMove.Parent.Parent as RsTask;
                    RsTarget[] rstargets_num = rstask.FindTargetsByRobTarget(rsTarget.Value.ToString());
                    if (rstargets_num.Length > 1)
                    {
                        foreach (RsTarget inlinetarget in rstargets_num)
                        {
                            inlinetarget.RobTarget.IsInline = true;
                            inlinetarget.RobTarget.ModuleName = pathProc.ModuleName;
                        }
                    }
                    else if (rstargets_num.Length == 1)
                    {
                        rstargets_num[0].RobTarget.Local = true;
                        rstargets_num[0].RobTarget.ModuleName = pathProc.ModuleName;
                    }
                }
            }
            #endregion RSinstructionTargetChange
            
            // The lookup is repeated so that a target resolved by the adjustment above is used.
            target = Helper.GetTargetFromInstruction(rsInst as RsMoveInstruction);
            if (target != null)
            {
                string Name = args[0].Value;
                string Z1 = args[2].Value;
                string Z3 = args[3].Value;
                string Speed = args[4].Value;
                string ZONE = args[5].Value;

                decimal targetX = Convert.ToDecimal(target.Transform.X);
                decimal targetY = Convert.ToDecimal(target.Transform.Y);
                decimal targetZ = Convert.ToDecimal(target.Transform.Z);
                string Mech = rsInst.Attributes.ContainsAttributeKey("BrushNumber") ? rsInst.Attributes["BrushNumber"].ToString() : "1";

                RsInstruction rsPrevInstruction = Helper.GetPrevRsInstruction(rsInst);
                RsInstruction rsNextInstruction = Helper.GetNextRsInstruction(rsInst);
                PaintInstructionNode prevInstructionNode = null;
                List<TreeNode> nodes = null;
                // With a previous instruction, the node is recorded after that instruction's node;
                // a previous instruction without a node records nothing.
                if (rsPrevInstruction != null)
                {

                    string prevKey = rsPrevInstruction.UniqueId;
                    prevInstructionNode = Helper.GetNodeFromUniqueId(prevKey);
                    if (prevInstructionNode != null)
                    {
                        nodes = Helper.GetNodes_wrt_RSNode(prevKey);
                        NodePaintL paintNode = new NodePaintL(ZONE, Z1, Z3, Speed, Mech, targetX, targetY, targetZ, false);
                        paintNode.Text = Name;
                        paintNode.ImageIndex = 3;
                        paintNode.UID = Key;
                        paintNode.RsInstruction = rsInst as RsMoveInstruction;
                        // This is the same index-6 insertion as in DragDropInstruction: at least
                        // six entries are needed, and entries 0 to 5 are unchanged.
                        nodes.Insert(6, paintNode);
                        PpDeletedObj.Add(new PpDeletedObjectData(paintNode.UID, paintNode, nodes[1], nodes[2], nodes[3], nodes[0], nodes[5]));
                        paintNode.Remove();
                    }
                }
                else   // previous instruction is null
                {

                    PaintSystemNode currentsystemnode = null;
                    PaintInstructionNode paintInstNode = null;
                    int lastStrokeCount = 0;
                    // The controller is the instruction's great-grandparent, above the procedure
                    // and the task. If any level is missing, no stroke is created.
                    if ((rsInst.Parent != null) && (rsInst.Parent.Parent != null)
                        && rsInst.Parent.Parent.Parent != null)
                    {
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure pathprocedure = rsInst.Parent as RsPathProcedure;
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller CtrlName = rsInst.Parent.Parent.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller;
                        // The system lookup name is the controller's string form joined to itself
                        // with "^".
                        string CtrlNameL = null; CtrlNameL = CtrlName + "^" + CtrlName;
                        currentsystemnode = PaintSystemNode.GetSystemByName(CtrlNameL);
                        string pathProcID = pathprocedure.UniqueId;
                        paintInstNode = PaintInstructionNode.InstructionCollection[pathProcID].PaintNode;
                        lastStrokeCount = Helper.GetLastPaintLcount(paintInstNode);
                    }
                    if (paintInstNode != null && currentsystemnode != null)
                    {
                        NodeStroke returnstroke = new NodeStroke();
                        // The pre-increment names the stroke one past the last count, so a count
                        // of 3 gives "PaintStroke_4".
                        returnstroke.Text = "PaintStroke_" + ++lastStrokeCount;
                        returnstroke.Name = returnstroke.Text;
                        // No instruction backs the stroke, so a fresh GUID serves as its UID.
                        returnstroke.UID = System.Guid.NewGuid().ToString();
                        // The stroke is recorded before its PaintL, whose record below names
                        // returnstroke as its stroke.
                        PpDeletedObj.Add(new PpDeletedObjectData(returnstroke.UID, returnstroke, paintInstNode, paintInstNode.ProgramNode, null, currentsystemnode));
                        returnstroke.Remove();

                        
                        NodePaintL nodePL = new NodePaintL(ZONE, Z1, Z3, Speed, Mech, targetX, targetY, targetZ, false);
                        nodePL.Text = Name;
                        nodePL.ImageIndex = 3;
                        nodePL.UID = Key;
                        nodePL.RsInstruction = rsInst as RsMoveInstruction;
                        PpDeletedObj.Add(new PpDeletedObjectData(nodePL.UID, nodePL, returnstroke, paintInstNode, paintInstNode.ProgramNode, null, currentsystemnode));
                        nodePL.Remove();
                        
                    }

                }
            }
        }

        /// <summary>
        /// Records a SetBrush node for an action instruction with exactly six arguments; other
        /// argument counts are ignored. A brush number that Convert.ToInt32 cannot parse throws
        /// FormatException before anything is recorded, and the outer catch swallows it, so the
        /// instruction gets no node.
        /// </summary>
        private static void InsertSetBrushInstruction(RsInstruction rsInst, string Key)
        {
            try
            {
                RsInstructionArgument[] args = rsInst.InstructionArguments.ToArray();
                if (args.Length == 6)  // SetBrush (Number BrushNumber, [\num X],[\num Y],[\num Z] , [\num DeltaVoltage] , [\bool FixOnCalib])
                {

                    string connid = args[0].Value;// brush number
                    string xValue = args[1].Value;// Num X
                    string yValue = args[2].Value;// Num Y
                    string zValue = args[3].Value; // Num Z
                    string dvValue = args[4].Value; // Num DeltaVoltage
                    // An empty DeltaVoltage stays empty. A value rejected by int.TryParse, such as
                    // "2.5", is cleared in the instruction's own argument, so only an empty or
                    // whole-number DeltaVoltage remains on the instruction.
                    if (dvValue == "")
                    {
                        dvValue = "-99";
                    }
                    else
                    {
                        try
                        {
                            int dvn;
                            if (int.TryParse(args[4].Value, out dvn))
                            {
                                dvValue = dvn.ToString();
                            }
                            else
                            {
                                dvValue = "-99";
                                args[4].Value = "";
                            }
                        }
                        catch
                        {
                            dvValue = "-99";
                            args[4].Value = "";
                        }
                    }

                    string DiaValue = string.Empty;
                    if (xValue != string.Empty) { DiaValue = "X:=" + xValue; }
                    if (yValue != string.Empty) { DiaValue = "Y:=" + yValue; }
                    if (zValue != string.Empty) { DiaValue = "Z:=" + zValue; }

                    RsInstruction rsPrevInstruction = Helper.GetPrevRsInstruction(rsInst);

                    List<TreeNode> nodes = null;
                    PaintInstructionNode prevInstructionNode = null;
                    if (rsPrevInstruction != null)
                    {
                        string prevKey = rsPrevInstruction.UniqueId;
                        prevInstructionNode = Helper.GetNodeFromUniqueId(prevKey);
                        
                        if (prevInstructionNode != null)
                        {
                            nodes = Helper.GetNodes_wrt_RSNode(prevKey);
                            NodeSetBrush setBrushNode = new NodeSetBrush();
                            setBrushNode.Text = rsInst.DisplayName;
                            setBrushNode.ImageIndex = 7;
                            setBrushNode.BrushNumber = Convert.ToInt32(connid);
                            setBrushNode.RsInstruction = rsInst as RsActionInstruction;
                            setBrushNode.UID = Key;
                            nodes.Insert(6, setBrushNode);
                            PpDeletedObjectData setBrushData = new PpDeletedObjectData(setBrushNode.UID, setBrushNode, nodes[1], nodes[2], nodes[3], nodes[0], nodes[5]);
                            // A UID already present in PpDeletedObj is not recorded a second time.
                            if (!PpDeletedObj.Contains(setBrushData.UID))
                            {
                                PpDeletedObj.Add(setBrushData);
                            }
                            RsInstruction rsPaintLInstruction = Helper.GetAssociatedPaintInstruction(rsInst as RsActionInstruction);
                            PaintInstructionNode paintNode = null;
                            // Only a move instruction whose name starts with "PaintL" and that has
                            // a tree node links the SetBrush to a stroke.
                            if ((rsPaintLInstruction != null) && (rsPaintLInstruction is RsMoveInstruction) && (rsPaintLInstruction.Name.StartsWith("PaintL")))
                            {
                                string paintLKey = rsPaintLInstruction.UniqueId;
                                paintNode = Helper.GetNodeFromUniqueId(paintLKey);
                            }
                            if (paintNode != null)
                            {
                                // The attribute takes the form
                                // "nodeText@procedureName@moduleName", which ChangePaintStrokeInfo
                                // later splits and rewrites.
                                rsInst.Attributes.Add("PaintStroke", paintNode.Text + "@" + rsInst.Parent.Name + "@" +
                                                (rsInst.Parent as RsPathProcedure).ModuleName);
                            }
                            // The node is detached after recording, as in the PaintL path.
                            setBrushNode.Remove();

                        }
                    }
                }
            }
            catch (FormatException)
            {
            }

        }
    }
}
