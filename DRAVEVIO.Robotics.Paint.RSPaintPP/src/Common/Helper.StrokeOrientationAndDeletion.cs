/*
 * Provides static helpers that the paint browser's tool window and context menus call to read
 * paint-stroke instructions, check SetBrush arguments, set the active task, change orientations,
 * delete selected nodes and show or hide strokes. Most helpers read the shared
 * PaintAddin.browserWindow.ActiveTabView selection and the active Station from
 * Project.ActiveProject, so each call acts on whatever is selected at that moment. Changes are
 * wrapped between PaintAddin.UndoStepStart and PaintAddin.UndoStepEnd, and every path, including a
 * declined confirmation or an exception, closes the step it opened. Lookup helpers report failures
 * through PaintAddin.ErrorLog and return null or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete;
using System.Linq;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        // Get the list of move instructions in a particular paint stroke node.
        internal static List<RsMoveInstruction> GetAllMoveInstructionsByPaintStroke(PaintInstructionNode paintStrokeNode)
        {
            Station station = (Station)Project.ActiveProject;
            // Starts as an empty list, so a null node, a node that is not a PaintStroke, or a
            // stroke whose first or last child is not a PaintL or SetBrush node yields an empty
            // list; null is returned only when an exception is caught.
            List<RsMoveInstruction> listRsMoveInstructions = new List<RsMoveInstruction>();

            try
            {
                if (paintStrokeNode != null && paintStrokeNode.Type == InstructionType.PaintStroke)
                {
                    // The range of instructions is set only by the stroke's first and last tree
                    // children; the children in between are never read, because the procedure's
                    // own instruction order fills in the rest.
                    PaintInstructionNode firstPaintInstructionNode = paintStrokeNode.FirstNode as PaintInstructionNode;
                    PaintInstructionNode lastPaintInstructionNode = paintStrokeNode.LastNode as PaintInstructionNode;

                    if (firstPaintInstructionNode != null && lastPaintInstructionNode != null)
                    {
                        RsInstruction firstInst = null;
                        RsInstruction lastInst = null;

                        if (firstPaintInstructionNode.Type == InstructionType.PaintL)
                        {
                            firstInst = (firstPaintInstructionNode as NodePaintL).RsInstruction as RsInstruction;
                        }
                        else if (firstPaintInstructionNode.Type == InstructionType.SetBrush)
                        {
                            firstInst = (firstPaintInstructionNode as NodeSetBrush).RsInstruction as RsInstruction;;
                        }

                        if (lastPaintInstructionNode.Type == InstructionType.PaintL)
                        {
                            lastInst = (lastPaintInstructionNode as NodePaintL).RsInstruction as RsInstruction;
                        }
                        else if (lastPaintInstructionNode.Type == InstructionType.SetBrush)
                        {
                            lastInst = (lastPaintInstructionNode as NodeSetBrush).RsInstruction as RsInstruction;;
                        }

                        // The parent procedure of the first instruction is the one that gets
                        // scanned, so the last instruction is only found if it lies in that same
                        // procedure.
                        if (firstInst != null && lastInst != null && firstInst.Parent != null)
                        {
                            RsPathProcedure rsPathProcedure = firstInst.Parent as RsPathProcedure;

                            if (rsPathProcedure != null)
                            {
                                // Keeps the move instructions from firstInst up to but not
                                // including lastInst, then appends lastInst itself. For moves A,
                                // B, C, D, E with first B and last D, SkipWhile gives B, C, D, E,
                                // TakeWhile cuts that to B, C, and the Concat adds D, giving B, C,
                                // D. If lastInst never appears, TakeWhile runs to the end of the
                                // procedure and the Concat adds nothing.
                                listRsMoveInstructions = rsPathProcedure.Instructions.SkipWhile(inst => inst != firstInst).TakeWhile(inst => inst != lastInst).OfType<RsMoveInstruction>().Concat(rsPathProcedure.Instructions.OfType<RsMoveInstruction>().Where(inst => inst == lastInst)).ToList<RsMoveInstruction>();
                            }
                        }
                    }
                }

                return listRsMoveInstructions;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        // Get the previous non-null instruction in the same procedure.
        public static RsInstruction GetPrevRsInstruction(RsInstruction instruction)
        {
            // An instruction with no parent procedure has no neighbours, so null is returned at
            // once.
            if (instruction == null || instruction.Parent == null)
                return null;

            // TakeWhile collects the instructions before the given one and stops early at any null
            // entry. Reverse then puts the nearest one first. For instructions A, B, C and C as
            // input this gives B, A and returns B. For A it gives an empty sequence and returns
            // null.
            RsInstruction rsInst = ((RsPathProcedure)instruction.Parent).Instructions.TakeWhile(inst => inst != null && inst != instruction).Reverse().Where(inst => inst != null).FirstOrDefault();

            return rsInst;
        }

        // Checks whether the previous instruction, skipping valid SetBrush instructions, is a Paint instruction.
        public static bool IsPrevMoveInstructionPaintL(RsInstruction instruction)
        {
            Station station = (Station)Project.ActiveProject;
            try
            {
                if (instruction != null && instruction.Parent != null)
                {
                    // There might be SetBrush instruction before, and we need to skip it
                    RsPathProcedure procedure = instruction.Parent as RsPathProcedure;
                    // Copies the instructions to an array so that neighbours can be reached by
                    // index.
                    RsInstruction[] instructions = procedure.Instructions.ToArray<RsInstruction>();
                    int index = Array.IndexOf(instructions, instruction);
                    int prevIndex = index - 1;
                    // Steps back over valid SetBrush instructions only. A SetBrush whose arguments
                    // fail IsValidSetbrush stops the walk, and because its name does not start
                    // with "Paint" the method returns false. For PaintL p1, SetBrush s, PaintL p2
                    // with p2 as input, the walk starts at index 1, skips s, lands on index 0, and
                    // returns true.
                    while (prevIndex >= 0 && instructions[prevIndex].Name.StartsWith("SetBrush") && IsValidSetbrush(instructions[prevIndex]) == true)
                        prevIndex--;

                    // Also covers an instruction that is first in its procedure, or one not found
                    // at all (IndexOf -1, so prevIndex -2). There is no previous move, so the
                    // result is false.
                    if (prevIndex < 0)
                        return false;

                    // Checks by name prefix, so any instruction whose name starts with "Paint"
                    // counts.
                    return instructions[prevIndex].Name.StartsWith("Paint");
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

            return false;
        }

        // Gets all the associated setbrush instruction with the current instruction.
        public static ArrayList GetAllAssociatedSetBrusheInstructions(RsInstruction instruction)
        {
            try
            {
                if (instruction != null)
                {
                    // Created only when the first valid SetBrush is found, so callers get null
                    // rather than an empty list when no SetBrush sits directly before the
                    // instruction.
                    ArrayList rsSetbrush = null;
                    RsInstruction prevRsInstruction = GetPrevRsInstruction(instruction);
                    if (prevRsInstruction != null)
                    {
                        // Collects the unbroken run of valid SetBrush action instructions
                        // immediately before the instruction, nearest first. For SetBrush s1,
                        // SetBrush s2, PaintL p with p as input, the list is s2, s1. The run ends
                        // at the first instruction that is not a valid SetBrush, or at the start
                        // of the procedure, where GetPrevRsInstruction returns null.
                        while ((prevRsInstruction is RsActionInstruction) && prevRsInstruction.Name.StartsWith("SetBrush") && IsValidSetbrush(prevRsInstruction))
                        {
                            if (rsSetbrush == null)
                            {
                                rsSetbrush = new ArrayList();
                            }

                            rsSetbrush.Add(prevRsInstruction);
                            prevRsInstruction = GetPrevRsInstruction(prevRsInstruction);
                        }
                    }
                    return rsSetbrush;
                }

                return null;
            }

            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        // Checks whether the instruction is a SetBrush action instruction with valid arguments.
        public static bool IsValidSetbrush(RsInstruction inst)
        {
            bool isValid = true;
            // The name must equal "SetBrush" ignoring case, so names that merely start with
            // "SetBrush", which the walking helpers use as their prefix test, are still rejected
            // here.
            if ((inst is RsActionInstruction) == false || (inst.Name.Equals("SetBrush", StringComparison.InvariantCultureIgnoreCase) == false))
                return false;

            // Argument rules: argument 0 must parse as an Int32. Arguments 1 to 3, when enabled
            // and non-empty, must parse as doubles. Argument 4, when enabled and non-empty, must
            // be exactly "1", "2", "3" or "4". Argument 5, when enabled and non-empty, must parse
            // as a Boolean. Disabled or empty optional arguments are accepted. For example, "5",
            // "", "", "", "2", "True" is valid, while "x" in argument 0 or "7" in argument 4 makes
            // it invalid.
            if (inst.InstructionArguments.Count > 0)
            {
                Int32 n;
                Double d;
                bool isBool;
                if ((Int32.TryParse(inst.InstructionArguments[0].Value, out n) == false) ||
                    ((inst.InstructionArguments[1].Enabled && inst.InstructionArguments[1].Value != String.Empty) && (Double.TryParse(inst.InstructionArguments[1].Value, out d) == false)) ||
                    ((inst.InstructionArguments[2].Enabled && inst.InstructionArguments[2].Value != String.Empty) && (Double.TryParse(inst.InstructionArguments[2].Value, out d) == false)) ||
                    ((inst.InstructionArguments[3].Enabled && inst.InstructionArguments[3].Value != String.Empty) && (Double.TryParse(inst.InstructionArguments[3].Value, out d) == false)) ||
                    ((inst.InstructionArguments[4].Enabled && inst.InstructionArguments[4].Value != String.Empty) && ((inst.InstructionArguments[4].Value != "1" && inst.InstructionArguments[4].Value != "2" && inst.InstructionArguments[4].Value != "3" && inst.InstructionArguments[4].Value != "4"))) ||
                    ((inst.InstructionArguments[5].Enabled && string.IsNullOrEmpty(inst.InstructionArguments[5].Value) == false) && Boolean.TryParse(inst.InstructionArguments[5].Value, out isBool) == false))
                {
                    isValid = false;
                }
            }
            else
            {
                // A SetBrush with no arguments at all is treated as invalid.
                isValid = false;
            }
            return isValid;
        }
        // Checks whether the next instruction, skipping valid SetBrush instructions, is a Paint instruction.
        public static bool IsNextMoveInstructionPaintL(RsInstruction instruction)
        {
            Station station = (Station)Project.ActiveProject;
            try
            {
                if (instruction != null && instruction.Parent != null)
                {
                    // There might be SetBrush instruction after, and we need to skip it
                    RsPathProcedure procedure = instruction.Parent as RsPathProcedure;
                    RsInstruction[] instructions = procedure.Instructions.ToArray<RsInstruction>();
                    // lastIndex is the array length, so lastIndex - 1 is the highest index that
                    // can be read.
                    int lastIndex = instructions.Length;
                    int index = Array.IndexOf(instructions, instruction);
                    int nextIndex = index + 1;
                    // Mirrors IsPrevMoveInstructionPaintL going forward. It skips valid SetBrush
                    // instructions after the given one, and an invalid SetBrush ends the walk with
                    // a false result.
                    while (nextIndex <= lastIndex - 1 && instructions[nextIndex].Name.StartsWith("SetBrush") && IsValidSetbrush(instructions[nextIndex]) == true)
                        nextIndex++;

                    // Running past the end of the procedure means no following move exists.
                    if (nextIndex > lastIndex - 1)
                        return false;

                    return instructions[nextIndex].Name.StartsWith("Paint");
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

            return false;
        }

        // Sets the selected Task as active from the Browser tree view.
        internal static bool SetActiveTask(RsTask task)
        {
            try
            {
                // The undo step is opened before the null check, so every branch below has to
                // close it, including the null-task branch and the catch block.
                PaintAddin.UndoStepStart("Set as active", true); 
                
                if (task != null)
                {
                    ((Station)Project.ActiveProject).ActiveTask = task;
                    // The result of highlighting the active procedure becomes the method's result.
                    // Setting the task itself does not decide true or false.
                    bool returnFlag = HightlightActiveProcedure();
                    PaintAddin.UndoStepEnd();
                    return returnFlag;
                }
                else
                    PaintAddin.UndoStepEnd();
                return false;

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                PaintAddin.UndoStepEnd();
                return false;
            }
        }

        // Gets the list of waork object for the coveyorTest from the RsDataDeclaration.
        internal static List<RsWorkObject> GetConveyorWorkObjects(LgTask lgTask)
        {
            List<RsWorkObject> workObjects = new List<RsWorkObject>();
            // Returns every RsWorkObject among the task's data declarations, in declaration order.
            // No other filter is applied, and a task with none gives an empty list, not null.
            foreach (RsDataDeclaration rsDataDeclaration in lgTask.Task.DataDeclarations)
            {
                if (rsDataDeclaration is RsWorkObject)
                {
                    RsWorkObject wobj = rsDataDeclaration as RsWorkObject;
                    workObjects.Add(wobj);
                }
            }

            return workObjects;
        }

        /// <summary>
        /// Each rotate and align entry point reads the LgTask from the active browser tab and
        /// passes it, together with the live selection list, to ModifyOrienation or
        /// AlignOrientation. Only the Rotate constant differs between the three rotate commands.
        /// </summary>
        internal static void Flip180()
        {
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            ModifyOrienation(PaintAddin.browserWindow.ActiveTabView.SelectionList, Rotate.FLIP180, lgTask);
        }

        internal static void RotateClockwise()
        {
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            ModifyOrienation(PaintAddin.browserWindow.ActiveTabView.SelectionList, Rotate.CLOCKWISE, lgTask);
        }

        internal static void RotateCounterClockwise()
        {
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            ModifyOrienation(PaintAddin.browserWindow.ActiveTabView.SelectionList, Rotate.COUNTERCLOCKWISE, lgTask);
        }

        internal static void AlignPaintStroke()
        {
            LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();
            AlignOrientation(PaintAddin.browserWindow.ActiveTabView.SelectionList, lgTask);
        }
        internal static void DeleteInstruction(PaintInstructionNode node)
        {
            Delete deleteinst = new Delete();
            PaintInstructionNode pInode = node as PaintInstructionNode;
            // The step name is kept in the shared static PpBrowser.undoDeleteInstructionStepName.
            // The finally block closes the undo step only while that field is still set, so the
            // field and the undo step have to stay paired.
            PpBrowser.undoDeleteInstructionStepName = "Delete Instruction : " + pInode.Text.ToString();
            // The undo step starts before the confirmation, so answering No still opens and closes
            // a step with nothing in it.
            PaintAddin.UndoStepStart(PpBrowser.undoDeleteInstructionStepName, false);
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"),
                    ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // A snapshot of the browser nodes is stored in
                    // PpBrowser.ListPpNodesBeforDeletion before anything is removed, so the
                    // deletion code sees the tree as it was.
                    PpBrowser.ListPpNodesBeforDeletion = GetBrowserNodes();
                    deleteinst.DeleteInstructionWithAssociatedEvent(pInode);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (PpBrowser.undoDeleteInstructionStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    // Clearing the shared name after ending the step ensures that a later finally
                    // block does not end the same step a second time.
                    PpBrowser.undoDeleteInstructionStepName = null;
                }
            }
        }

        internal static void DeleteCommon()
        {
            // Copies the selection by index into a hashtable. listMultipleSelection is the same
            // list object as the browser's SelectionList, not a copy, so this copy is what lets
            // the selection be rebuilt if it has been emptied by the time the user confirms.
            Hashtable htableMulitpleSelection = new Hashtable();
            PaintInstructionNode node = null;
            if (PaintAddin.browserWindow.ActiveTabView.SelectionList.Count > 0)
            {
                node = PaintAddin.browserWindow.ActiveTabView.SelectionList[0] as PaintInstructionNode;
            }
            Delete deleteinst = new Delete();

            Station st = (Station)Project.ActiveProject;
            List<TreeNode> ListMultipleSelection = PaintAddin.browserWindow.ActiveTabView.SelectionList;
            List<TreeNode> listMultipleSelection = ListMultipleSelection;
            for (int i = 0; i < listMultipleSelection.Count; i++)
                htableMulitpleSelection.Add(i, listMultipleSelection[i]);
            string undoStepName = "Delete";
            PaintAddin.UndoStepStart(undoStepName,false);
            // Stays empty when nothing is selected or the first node has no controller node, and
            // in that case the log messages below carry an empty controller name.
            string node_controller_name = string.Empty;
            bool progressStarted = false;
            try
            {
                if (node != null && node.ControllerNode != null)
                {
                    node_controller_name = node.ControllerNode.Text;
                }

                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                              

                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"),
                    ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    ThreadedProgressPane.StartProgressBar();
                    progressStarted = true;

                    // Rebuilds the live selection list from the hashtable copy taken before the
                    // editor was closed and the dialog was shown.
                    if (listMultipleSelection.Count == 0)
                    {
                        foreach (DictionaryEntry tmp in htableMulitpleSelection)
                        {
                            TreeNode Node = tmp.Value as TreeNode;
                            listMultipleSelection.Add(Node);                            
                        }
                    }

                    if (listMultipleSelection.Count > 0)
                    {
                        string Tabname = listMultipleSelection[0].Parent.Text;                        
                        LgTask lgTask = PaintSystemNode.GetLgTaskFromActiveTab();

                        //Set the active task so that all active procedures are shown properly
                        st.ActiveTask = lgTask.Task;

                        PpBrowser.ListPpNodesBeforDeletion = GetBrowserNodes();

                        if (PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.PaintStroke)
                        {
                            // After SortNodeListByIndex orders the list, each loop walks it from
                            // the end so that removing the current entry leaves the lower indices
                            // still valid. The Count check inside the loop guards against the
                            // deletion calls themselves shrinking the shared selection list.
                            SortNodeListByIndex(listMultipleSelection);
                            for (int i = listMultipleSelection.Count - 1; i >= 0; i--)
                            {
                                if (listMultipleSelection.Count > 0)
                                {
                                    PaintInstructionNode paintStroke = listMultipleSelection[i] as PaintInstructionNode;
                                    deleteinst.DeletePaintStroke(paintStroke, PpBrowser.ListPpNodesBeforDeletion);

                                    if (listMultipleSelection.Contains(paintStroke))
                                    {
                                        listMultipleSelection.Remove(paintStroke);
                                    }
                                }
                            }
                            PaintAddin.OutputLog(LogMessageSeverity.Information, node_controller_name, ResManager.GetString("MSG_MULTIPS_DELETED"));
                        }
                        else if (PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.Procedure)
                        {
                            SortNodeListByIndex(listMultipleSelection);
                            for (int i = listMultipleSelection.Count - 1; i >= 0; i--)
                            {
                                if (listMultipleSelection.Count > 0)
                                {
                                    PaintInstructionNode paintProcedure = listMultipleSelection[i] as PaintInstructionNode;
                                    // The parent is read before DeleteProcedure runs, so the
                                    // sequence-node lookup below still uses the tree position the
                                    // procedure had in the browser.
                                    PaintInstructionNode parent_node = (PaintInstructionNode)paintProcedure.Parent;
                                    deleteinst.DeleteProcedure(paintProcedure, PpBrowser.ListPpNodesBeforDeletion, null);

                                    //####################################################################################
                                    //###   BEGIN: To delete the event nodes as they are not removed from the browser ####
                                    List<PaintInstructionNode> listNodes = RemoveAssociatedSequenceNodes(parent_node, paintProcedure.Text);
                                    // Event sequence nodes that name the deleted procedure are
                                    // removed from the browser here, because deleting the
                                    // procedure leaves them in place.
                                    foreach (PaintInstructionNode item in listNodes)
                                    {
                                        item.Remove();
                                    }
                                    //###   END: To delete the event nodes as they are not removed from the browser ######
                                    //####################################################################################

                                    if (listMultipleSelection.Contains(paintProcedure))
                                    {
                                        listMultipleSelection.Remove(paintProcedure);
                                    }
                                }
                            }
                            PaintAddin.OutputLog(LogMessageSeverity.Information, node_controller_name, ResManager.GetString("MSG_MULTIPROC_DELETED"));
                        }
                        else if (PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.Program)
                        {
                            SortNodeListByIndex(listMultipleSelection);
                            for (int i = listMultipleSelection.Count - 1; i >= 0; i--)
                            {
                                if (listMultipleSelection.Count > 0)
                                {
                                    PaintInstructionNode paintProgram = listMultipleSelection[i] as PaintInstructionNode;

                                    // Unlike the stroke and procedure branches, a program is taken
                                    // out of the selection list before it is deleted.
                                    if (listMultipleSelection.Contains(paintProgram))
                                    {
                                        listMultipleSelection.Remove(paintProgram);
                                    }

                                    deleteinst.DeleteProgram(paintProgram, PpBrowser.ListPpNodesBeforDeletion);
                                }
                            }
                            PaintAddin.OutputLog(LogMessageSeverity.Information, node_controller_name, ResManager.GetString("MSG_MULTIPROG_DELETED"));
                        }
                        else if (PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.Sequence)
                        {
                            // For sequence, action or move, and other selections only the first
                            // selected node is deleted, even if several are selected.
                            PaintInstructionNode Seq = listMultipleSelection[0] as PaintInstructionNode;
                            deleteinst.DeleteConveyorInstruction(Seq);
                        }
                        else if (PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.ActionInstruction ||
                                 PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.MoveInstruction)
                        {
                            PaintInstructionNode pnodeSelected = listMultipleSelection[0] as PaintInstructionNode;
                            deleteinst.DeleteInstructionWithAssociatedEvent(pnodeSelected);
                        }
                        else if (PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.SupportInstructions)
                        {
                            if (listMultipleSelection.Count > 0)
                            {
                                for (int i = listMultipleSelection.Count - 1; i >= 0; i--)
                                {
                                    if (listMultipleSelection.Count > 0)
                                    {
                                        PaintInstructionNode paintNode = listMultipleSelection[i] as PaintInstructionNode;
                                        deleteinst.DeleteConveyorInstruction(paintNode);

                                        if (listMultipleSelection.Contains(paintNode))
                                        {
                                            listMultipleSelection.Remove(paintNode);
                                        }
                                    }
                                }
                            }
                        }
                        else if (PaintAddin.browserWindow.ActiveTabView.GetMultiSelectedNodesType() == SelectionListNodeType.Other)
                        {
                            if (listMultipleSelection.Count > 0)
                            {
                                PaintInstructionNode paintNode = listMultipleSelection[0] as PaintInstructionNode;

                                deleteinst.DeleteConveyorInstruction(paintNode);
                            }
                        }
                        else
                        {
                            // A selection that mixes node types is handed over whole to DeleteMix.
                            deleteinst.DeleteMix(listMultipleSelection);
                        }

                        ThreadedProgressPane.StopProgressBar();
                        progressStarted = false;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (progressStarted)
                {
                    ThreadedProgressPane.StopProgressBar();
                }
                // undoStepName is still "Delete" at this point on every path, so the undo step
                // opened before the try is always closed, whether the user confirmed, declined or
                // an exception occurred.
                if (undoStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoStepName = null;
                }
            }
        }

        internal static void ShowHidePaintStrokes(ToolStripMenuItem toolStripItem)
        {
            bool isHide = false;
            // The menu caption is toggled on each call. The isHide value chosen here is passed on
            // to ShowHidePaintStroke for every selected node.
            if (toolStripItem.Text == "Hide PaintStroke")
            {
                toolStripItem.Text = "Show PaintStroke";
                isHide = false;
            }
            else
            {
                toolStripItem.Text = "Hide PaintStroke";
                isHide = true;
            }

            foreach (TreeNode node in PaintAddin.browserWindow.ActiveTabView.SelectionList)
            {
                if (node is PaintInstructionNode)
                {
                    PaintInstructionNode pNode = node as PaintInstructionNode;
                    if (pNode != null)
                    {
                        NodeStroke strokeNode = pNode as NodeStroke;
                        // Each node's Hidden flag follows the visibility value passed to
                        // ShowHidePaintStroke. Image index 21 marks a hidden stroke and 8 a visible one.
                        if (!isHide)
                        {
                            strokeNode.Hidden = true;
                            strokeNode.ImageIndex = 21;
                        }
                        else
                        {
                            strokeNode.Hidden = false;
                            strokeNode.ImageIndex = 8;
                        }
                        ShowHidePaintStroke(pNode, isHide);
                        if (PaintAddin.browserWindow.ActiveTabView.SelectedNode.TreeView != null)
                        {
                            // Clearing SelectedNode and then setting it back forces the TreeView
                            // to register a new selection, since assigning the node that is
                            // already selected would not raise the selection events again.
                            strokeNode.TreeView.SelectedNode = null;
                            strokeNode.TreeView.SelectedNode = strokeNode;
                        }
                    }
                }
            }
        }
    }
}
