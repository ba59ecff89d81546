/*
 * Static helpers that connect RobotStudio program objects (instructions, robtargets, targets, work
 * objects) with the add-in's paint tree nodes. Target lookup resolves an instruction's point
 * argument to a robtarget declared in its task and then to the station target that uses it; the
 * work-object lookup builds on that result. Tree helpers read the shared static
 * PaintInstructionNode.InstructionCollection by unique id, inspect expansion state, and pick the
 * first or last PaintL or SetBrush child of a stroke node. Neighbour lookups walk the instruction
 * list of the owning path procedure. Most methods catch every exception, log it through
 * PaintAddin.ErrorLog and return null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        /// <summary>
        /// Resolves the target behind a move instruction in three steps: climb to the owning path
        /// procedure and task, find a robtarget declared in that task whose name equals the
        /// instruction's point argument, then return the first task target built on that robtarget.
        /// Returns null if the parent chain is broken, no robtarget matches or no target uses it;
        /// any exception, including a null instruction, is logged and also gives null.
        /// </summary>
        public static RsTarget GetTargetFromInstruction(RsInstruction instruction)
        {
            RsTask task;
            try
            {
                var proc = instruction.Parent as RsPathProcedure;
                if (proc == null)
                {
                    return null;
                }
                task = proc.Parent as RsTask;
                if (task == null)
                {
                    return null;
                }
                RsRobTarget robTarget = null;
                // MoveAbsJ names its destination in the "ToJointPos" argument, and every other
                // instruction is read through "ToPoint". The first search only accepts
                // declarations from the same module as the procedure, so a same-named robtarget in
                // another module cannot be picked first.
                if (instruction.Name != "MoveAbsJ")
                {
                    // The argument value is read again for every candidate inside the lambda; only
                    // the first match by name is kept.
                    robTarget =
                        task.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>().Where(
                            robtarget => robtarget.ModuleName == proc.ModuleName).Where(
                                robtarget =>
                                robtarget.Name ==
                                instruction.InstructionArguments["ToPoint"].Value.ToString())
                                                                            .FirstOrDefault();
                }
                else
                {
                    robTarget =
                        task.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>().Where(
                            robtarget => robtarget.ModuleName == proc.ModuleName).Where(
                                robtarget =>
                                robtarget.Name ==
                                instruction.InstructionArguments["ToJointPos"].Value.ToString())
                                                                            .FirstOrDefault();
                }

                // Fallback search in the module named "Module1". A PaintL instruction gets no
                // fallback and stays null here, while MoveAbsJ retries with its "ToJointPos" name.
                if (ReferenceEquals(robTarget, null))
                {
                    if (instruction.Name != "MoveAbsJ")
                    {
                        if (instruction.Name != "PaintL")
                        {
                            robTarget =
                                task.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>().Where(
                                    robtarget => robtarget.ModuleName == "Module1")
                                    .Where(
                                        robtarget =>
                                        robtarget.Name ==
                                        instruction.InstructionArguments["ToPoint"].Value.ToString())
                                    .FirstOrDefault();
                        }
                    }
                    else
                    {
                        robTarget =
                            task.FindDataDeclarationsByType(typeof(RsRobTarget)).Cast<RsRobTarget>().Where(
                                robtarget => robtarget.ModuleName == "Module1").Where(
                                    robtarget =>
                                    robtarget.Name ==
                                    instruction.InstructionArguments["ToJointPos"].Value.ToString())
                                                                                .FirstOrDefault();
                    }
                }

                if (ReferenceEquals(robTarget, null))
                {
                    return null;
                }

                // A robtarget may back several targets; only the first one the task reports is
                // returned.
                RsTarget target = task.FindTargetsByRobTarget(robTarget).FirstOrDefault();
                return target;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

            return null;
        }

        /// <summary>
        /// Returns the work object of the target found by GetTargetFromInstruction, or null when no
        /// target resolves, so every failure case of that method also gives null here.
        /// </summary>
        public static RsWorkObject GetWorkobjectByInstruction(RsInstruction instruction)
        {
            RsTarget target = GetTargetFromInstruction(instruction);
            return target != null ? target.WorkObject : null;
        }

        /// <summary>
        /// Looks up a paint node by unique id and returns its ancestor chain as a six-element list
        /// ordered outward: paint node, stroke, procedure, program, task, controller. Returns null
        /// when the id is unknown, when the node type is in neither group below, or when an
        /// exception is logged.
        /// </summary>
        public static List<TreeNode> GetNodes_wrt_RSNode(string strUID)
        {
            try
            {
                List<TreeNode> nodes = null;

                if (PaintInstructionNode.InstructionCollection.Contains(strUID))
                {
                    // Instructions that sit inside a paint stroke (SetBrush, Set, Sequence,
                    // Action, Move) carry their stroke node in slot 1.
                    if (PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type ==
                        InstructionType.SetBrush ||
                        PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type == InstructionType.Set ||
                        PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type == InstructionType.Sequence
                        ||
                        PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type == InstructionType.Action ||
                        PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type == InstructionType.Move)
                    {
                        if (nodes == null)
                        {
                            nodes = new List<TreeNode>();
                        }

                        var paintNode = PaintInstructionNode.InstructionCollection[strUID].PaintNode;
                        PaintInstructionNode paintStrokeNode = paintNode.PaintStrokeNode;
                        var procedureNode = paintNode.ProcedureNode;
                        var programNode = paintNode.ProgramNode;
                        var taskNode = paintNode.TaskNode;
                        var controllerNode = paintNode.ControllerNode;

                        // Inserting at indexes 0 to 5 in turn into an empty list simply appends,
                        // so each level always sits at the same index.
                        nodes.Insert(0, paintNode);
                        nodes.Insert(1, paintStrokeNode);
                        nodes.Insert(2, procedureNode);
                        nodes.Insert(3, programNode);
                        nodes.Insert(4, taskNode);
                        nodes.Insert(5, controllerNode);


                        return nodes;
                    }
                }

                if (PaintInstructionNode.InstructionCollection.Contains(strUID))
                {
                    // Strokes, sequence markers and support instructions sit directly under the
                    // procedure, so slot 1 holds null. The list still has six entries, which keeps
                    // the procedure at index 2.
                    if (PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type ==
                        InstructionType.PaintStroke ||
                        PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type ==
                        InstructionType.BeginSequence ||
                        PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type ==
                        InstructionType.EndSequence ||
                        PaintInstructionNode.InstructionCollection[strUID].PaintNode.Type == InstructionType.SupportInst)
                    {
                        if (nodes == null)
                        {
                            nodes = new List<TreeNode>();
                        }

                        var paintNode = PaintInstructionNode.InstructionCollection[strUID].PaintNode;
                        PaintInstructionNode paintStrokeNode = null;
                        var procedureNode = paintNode.ProcedureNode;
                        var programNode = paintNode.ProgramNode;
                        var taskNode = paintNode.TaskNode;
                        var controllerNode = paintNode.ControllerNode;

                        nodes.Insert(0, paintNode);
                        nodes.Insert(1, paintStrokeNode);
                        nodes.Insert(2, procedureNode);
                        nodes.Insert(3, programNode);
                        nodes.Insert(4, taskNode);
                        nodes.Insert(5, controllerNode);

                        return nodes;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

            return null;
        }

        /// <summary>
        /// Scans every instruction of the procedure without stopping early. An instruction with no
        /// "ParentUID" attribute overwrites the result and sets the flag, so the last such
        /// instruction wins. An instruction whose parent node resolves to NodeSupportInstructions
        /// overwrites the result only while no UID-less instruction has been seen yet. Example: [S1
        /// (support parent), A (no UID), B (no UID)] yields B, while [S1, S2] yields S2.
        /// </summary>
        public static RsInstruction GetFirstEndConveyorInstruction(RsPathProcedure myPath)
        {
            RsInstruction firstSupportInstruction = null;
            bool isFirstSupportInstFound = false;

            for (int i = 0; i <= myPath.Instructions.Count - 1; i++)
            {
                var instruction = myPath.Instructions[i];
                if (!instruction.Attributes.ContainsAttributeKey("ParentUID"))
                {
                    firstSupportInstruction = instruction;
                    isFirstSupportInstFound = true;
                }
                else
                {
                    string parentId;
                    // The attribute value is passed on unchecked; the result of
                    // GetNodeFromUniqueId is null-checked before the type test.
                    instruction.Attributes.TryGetValue("ParentUID", out parentId);
                    PaintInstructionNode rsInstructionNode = GetNodeFromUniqueId(parentId);
                    if (rsInstructionNode != null)
                        if (rsInstructionNode is NodeSupportInstructions)
                            if (!isFirstSupportInstFound)
                            {
                                firstSupportInstruction = instruction;
                            }
                }
            }

            // When no UID-less instruction exists and the procedure has exactly two instructions,
            // the first one replaces whatever the support scan picked.
            if (!isFirstSupportInstFound && myPath.Instructions.Count == 2)
            {
                firstSupportInstruction = myPath.Instructions[0];
            }

            return firstSupportInstruction;
        }

        /// <summary>
        /// Checks four levels below the controller node: controller, its children, their children,
        /// and the children of those. At every level a collapsed node that has children makes the
        /// result false, while collapsed leaf nodes are accepted. At the fourth level only
        /// NodeStroke nodes are examined, and deeper levels are never inspected. A collapsed
        /// controller with no children counts as expanded.
        /// </summary>
        public static bool IsExpanded(TreeNode ControllerNode)
        {
            try
            {
                if (ControllerNode.IsExpanded)
                {
                    foreach (TreeNode node in ControllerNode.Nodes)
                    {
                        if (node.IsExpanded)
                        {
                            // The foreach casts every grandchild to PaintInstructionNode; a child
                            // of another TreeNode type throws InvalidCastException, which is
                            // caught, logged and turned into false.
                            foreach (PaintInstructionNode node1 in node.Nodes)
                            {
                                if (node1.IsExpanded)
                                {
                                    foreach (PaintInstructionNode node2 in node1.Nodes)
                                    {
                                        if (node2.IsExpanded)
                                        {
                                            foreach (PaintInstructionNode node3 in node2.Nodes)
                                            {
                                                if (node3 is NodeStroke)
                                                {
                                                    if (node3.Nodes.Count > 0)
                                                    {
                                                        if (!node3.IsExpanded)
                                                        {
                                                            return false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (node2.Nodes.Count > 0)
                                            {
                                                if (!node2.IsExpanded)
                                                {
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (node1.Nodes.Count > 0)
                                    {
                                        if (!node1.IsExpanded)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (node.Nodes.Count > 0)
                            {
                                if (!node.IsExpanded)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (ControllerNode.Nodes.Count > 0)
                    {
                        if (!ControllerNode.IsExpanded)
                        {
                            return false;
                        }
                    }
                }

                // Reached when no collapsed node with children was found in the levels checked.
                return true;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns true only when more than one instruction references the target's robtarget, so a
        /// target used by a single instruction gives false. A null target returns true, and a
        /// logged exception returns false.
        /// </summary>
        public static bool IsRobTargetAssociatedwithInstructions(RsTarget target)
        {
            try
            {
                if (target != null)
                {
                    int length = target.RobTarget.GetReferencingInstructions().Length;
                    return length > 1;
                }

                return true;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return false;
        }

        /// <summary>
        /// Splits a target name at its last underscore into the prefix and the number after it:
        /// "Target_20" gives prefix "Target_" and 20. Convert.ToInt32 throws when the part after
        /// the underscore is not a number.
        /// </summary>
        internal static int SplitTargetName(string targetName, out string prefix)
        {
            prefix = targetName.Substring(0, targetName.LastIndexOf('_') + 1);
            return Convert.ToInt32(targetName.Substring(prefix.Length));
        }

        /// <summary>
        /// Parsing uses the current culture, so a decimal separator valid in one locale can fail in
        /// another. Convert.ToDecimal returns 0 for a null string, so null counts as a decimal;
        /// empty or non-numeric text and overflow throw and give false.
        /// </summary>
        public static bool IsDecimal(string s)
        {
            try
            {
                Convert.ToDecimal(s);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts anything Convert.ToInt32 parses in the current culture; null converts to 0 and
        /// is accepted. "3000000000" exceeds Int32.MaxValue, throws OverflowException and gives
        /// false, as do "1.5" and empty text.
        /// </summary>
        public static bool IsInt(string s)
        {
            try
            {
                Convert.ToInt32(s);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Convert.ToBoolean with a string parses only "True" or "False", ignoring case and
        /// surrounding whitespace, so "1" or "yes" give false. A null string converts to false
        /// without throwing and is therefore accepted.
        /// </summary>
        public static bool IsBool(string s)
        {
            try
            {
                Convert.ToBoolean(s, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the nearest instruction before the given one whose name starts with "Paint", not
        /// only PaintL, or null if none exists. TakeWhile keeps everything up to the given
        /// instruction and Reverse walks it backwards. If the instruction is absent from its
        /// parent's list, TakeWhile keeps the whole list and the procedure's last Paint instruction
        /// comes back. A parent that is not an RsPathProcedure throws InvalidCastException, which
        /// is not caught here.
        /// </summary>
        public static RsInstruction GetPrevPaintLInstruction(RsInstruction instruction)
        {
            var instructions = ((RsPathProcedure)instruction.Parent).Instructions
                                                              .TakeWhile(inst => inst != instruction)
                                                              .Reverse()
                                                              .Where(
                                                                  inst =>
                                                                  inst.Name.StartsWith("Paint")).
                                                              FirstOrDefault();
            return instructions;
        }

        /// <summary>
        /// Returns the first instruction after the given one whose name starts with "Paint", or
        /// null. SkipWhile drops everything before the instruction and Skip(1) drops the
        /// instruction itself. If the instruction is not in the list, nothing is left and the
        /// result is null. A parent that is not an RsPathProcedure throws InvalidCastException.
        /// </summary>
        public static RsInstruction GetNextPaintLInstruction(RsInstruction instruction)
        {
            var instructions = ((RsPathProcedure)instruction.Parent).Instructions
                                                              .SkipWhile(inst => inst != instruction).Skip(1)
                                                              .Where(
                                                                  inst =>
                                                                  inst.Name.StartsWith("Paint")).
                                                              FirstOrDefault();
            return instructions;
        }

        /// <summary>
        /// Same forward walk as GetNextPaintLInstruction, but a SetBrush instruction for which
        /// IsValidSetbrush returns true also counts as a match. The name test runs first, so
        /// IsValidSetbrush is only called for names starting with "SetBrush".
        /// </summary>
        public static RsInstruction GetNextPaintInstruction(RsInstruction instruction)
        {
            var instructions = ((RsPathProcedure)instruction.Parent).Instructions
                                                              .SkipWhile(inst => inst != instruction).Skip(1)
                                                              .Where(
                                                                  inst =>
                                                                  (inst.Name.StartsWith("Paint")) ||
                                                                  (inst.Name.StartsWith("SetBrush") &&
                                                                   IsValidSetbrush(inst))).FirstOrDefault();
            return instructions;
        }

        /// <summary>
        /// OfType keeps only the NodePaintL children in tree order, and Reverse picks the last one.
        /// A null stroke node or a stroke without PaintL children gives null.
        /// </summary>
        internal static NodePaintL GetLastPaintNodeInPaintStroke(PaintInstructionNode paintStrokeNode)
        {
            try
            {
                if (paintStrokeNode != null)
                {
                    var paintL = paintStrokeNode.Nodes.OfType<NodePaintL>().Reverse().FirstOrDefault();
                    return paintL;
                }

                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the first NodePaintL child in tree order, or null for a null stroke node or a
        /// stroke without PaintL children.
        /// </summary>
        internal static NodePaintL GetFirstPaintNodeInPaintStroke(PaintInstructionNode paintStrokeNode)
        {
            try
            {
                if (paintStrokeNode != null)
                {
                    var paintL = paintStrokeNode.Nodes.OfType<NodePaintL>().FirstOrDefault();
                    return paintL;
                }

                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Walks every child and keeps overwriting the result, so the last NodeSetBrush in tree
        /// order is returned. There is no null check: a null stroke node throws
        /// NullReferenceException, which is logged, and the still-null result is returned.
        /// </summary>
        internal static NodeSetBrush GetLastSetBrushNodeInPaintStroke(PaintInstructionNode paintStrokeNode)
        {
            NodeSetBrush setBrushNode = null;
            try
            {
                foreach (TreeNode node in paintStrokeNode.Nodes)
                {
                    if (node is NodeSetBrush)
                    {
                        setBrushNode = node as NodeSetBrush;
                    }
                }

                return setBrushNode;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return setBrushNode;
            }
        }

        /// <summary>
        /// Returns the first NodeSetBrush child, or null if there is none. A null stroke node
        /// throws NullReferenceException, which is logged, and null is returned.
        /// </summary>
        internal static NodeSetBrush GetFirstSetBrushNodeInPaintStroke(PaintInstructionNode paintStrokeNode)
        {
            try
            {
                var setBrushNode = paintStrokeNode.Nodes.OfType<NodeSetBrush>().FirstOrDefault();
                return setBrushNode;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }
    }
}
