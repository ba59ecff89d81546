/*
 * Helper routines behind the program tree's context menu, all working on the active tab of the
 * shared browser window held in PaintAddin.browserWindow. Most of them get the tab's task with
 * PaintSystemNode.GetLgTaskFromActiveTab, close any open properties editor, and build a new editor
 * control. They then show it through ShowPropertiesSettingEditor and keep it in a static PpBrowser
 * field, along with flags that mark which editor is open. Deleting and changing work objects act
 * only after the user confirms in a message box. That work is wrapped in an undo step that
 * UndoStepStart opens and a finally block always closes with UndoStepEnd. The sync and folder
 * commands first make the tab's task the station's active task, and the code that follows reads it
 * from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.SprayAngle;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Synchronization;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RSPaintPP.Synchronization;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        #region Helper methods for Sequences

        /// <summary>
        /// It deletes the AID node, RsInstruction node
        /// </summary>
        /// <param name="node"></param>
        internal static void DeleteSequenceNode(PaintInstructionNode node)
        {
            // Keyed by list position 0..n-1 and filled from the same nodes as
            // tempSelectedNodesList, so both hold the same entries in the same order.
            Hashtable itemList = new Hashtable();
            List<TreeNode> tempSelectedNodesList = new List<TreeNode>();
            // One Delete instance is reused for every node removed in this call.
            Functionality.ContextMenu.Delete.Delete delNode = new Functionality.ContextMenu.Delete.Delete();

            //move multiselect to list
            if (node != null && PaintAddin.browserWindow.ActiveTabView.SelectionList.Count <= 1)
                tempSelectedNodesList.Add((TreeNode)node);
            else if (PaintAddin.browserWindow.ActiveTabView.SelectionList.Count > 1)
                tempSelectedNodesList = PaintAddin.browserWindow.ActiveTabView.SelectionList;

            //move nodes to hashtable
            for (int i = 0; i < tempSelectedNodesList.Count; i++)
                itemList.Add(i, tempSelectedNodesList[i]);

            // The undo step opens before the confirmation, and the finally block below always
            // closes it, so answering No still leaves an empty undo step. With several nodes
            // selected, the label names only the node that was passed in.
            PaintAddin.UndoStepStart("Delete Instruction : " + node.Text, false);
            try
            {
                // The properties editor is closed before the confirmation so that no editor stays
                // open on a node this call may remove.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();

                //delete from hashtable
                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"), ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    if (tempSelectedNodesList.Count == 0)
                    {
                        foreach (DictionaryEntry item in itemList)
                        {
                            TreeNode listNode = item.Value as TreeNode;
                            tempSelectedNodesList.Add(listNode);
                        }
                    }

                    // Nodes are deleted in selection order, each one cast to PaintInstructionNode
                    // before being handed to DeleteAID.
                    foreach (TreeNode n in tempSelectedNodesList)
                    {
                        delNode.DeleteAID(n as PaintInstructionNode);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller never sees a failure; the
                // finally block still closes the undo step.
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                PaintAddin.UndoStepEnd();
            }
        }

        #endregion

        #region UI Commands - Single/Sequence Step

        /// <summary>
        /// It synchronizes the active PP Instructions tree with VC
        /// </summary>
        internal static void SyncToVC()
        {
            LgTask task;
            task = PaintSystemNode.GetLgTaskFromActiveTab();
            Station theStation = Project.ActiveProject as Station;
            // The station's active task is switched to the tab's task before the dialog opens, so
            // the dialog starts from that task.
            theStation.ActiveTask = task.Task;
            SynchronizationVCDialog synVC = new SynchronizationVCDialog();
            synVC.MultipleControllers = false;

            // ShowDialog is modal, so this method returns only after the user closes the sync
            // dialog.
            synVC.ShowDialog();
        }

        /// <summary>
        /// It synchronizes the active VC Instructions with PP tree 
        /// </summary>
        internal static void SyncToStation()
        {
            LgTask task;
            task = PaintSystemNode.GetLgTaskFromActiveTab();
            Station theStation = Project.ActiveProject as Station;
            // Mirrors SyncToVC: the active task is set from the tab first, and the
            // station-direction dialog is then shown modally with MultipleControllers set to
            // false.
            theStation.ActiveTask = task.Task;
            SynchronizationStationDialog synSt = new SynchronizationStationDialog();
            synSt.MultipleControllers = false;

            synSt.ShowDialog();
        }

        /// <summary>
        /// Open Teach Positions dialog.
        /// </summary>
        internal static void TeachPos()
        {
            // Both the basic and the advanced properties editors are closed before the teach
            // dialog opens, so only one editor is shown in the settings area.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PaintAddin.browserWindow.CloseAdvancePropertiesSettingEditor();

            LgTask task = PaintSystemNode.GetLgTaskFromActiveTab();
            // Kept in the static PpBrowser.pos, so other code can reach the open teach editor
            // after this method returns.
            PpBrowser.pos = new TeachPosition(task);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.pos, PpBrowser.pos.Size);
        }

        /// <summary>
        /// Method to Modify SetBrush
        /// </summary>
        /// <param name="currentNode">It holds the active node of the tab </param>
        internal static void ModifyEvent(PaintInstructionNode currentNode)
        {
            // Only the basic editor is closed here; unlike TeachPos and InsertEvent, the advanced
            // editor is left as it is.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            LgTask task;

            task = PaintSystemNode.GetLgTaskFromActiveTab();

            PpBrowser.modifyEventEditor = new ModifySetBrush(task, currentNode);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.modifyEventEditor, PpBrowser.modifyEventEditor.Size);
            // The open state is recorded in two places, PpBrowser and PaintAddin; nothing in this
            // method sets either flag back to false.
            PpBrowser.IsModifyOpen = true;
            PaintAddin.isModifyEventOpen = true;
        }

        /// <summary>
        /// Method to Delete SetBrush and its associated Instructions
        /// </summary>
        /// <param name="node">It holds the  Node to be deleted and its associated nodes.</param>
        internal static void DeleteEvent(PaintInstructionNode node)
        {
            PaintInstructionNode nodeToBeDeleted = node;
            Functionality.ContextMenu.Delete.Delete deleter = new Functionality.ContextMenu.Delete.Delete();
            string seqData = string.Empty;
            bool undoStarted = false;
            try
            {
                // The undo label is built from the node text, so a null node fails here inside the
                // try and ends up in the catch below.
                seqData = "Delete Event : " + nodeToBeDeleted.Text.ToString();
                PaintAddin.UndoStepStart(seqData, false);
                undoStarted = true;


                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"), ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    PaintInstructionNode InstructionNode = nodeToBeDeleted;
                    // Takes a snapshot of the browser nodes before anything is removed and stores
                    // it in PpBrowser.ListPpNodesBeforDeletion.
                    PpBrowser.ListPpNodesBeforDeletion = GetBrowserNodes();
                    RsInstruction rsInst = GetRsInstruction(InstructionNode);
                    // Check for instruction type in order to delete event and its immediate handler
                    if (InstructionNode.Type == InstructionType.SetBrush)
                    {
                        // Only SetBrush nodes are deleted; any other type passes the confirmation
                        // without any change.
                        deleter.DeleteEvent(InstructionNode);
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                // Any exception is logged, and the undo step is closed if it was opened.
                if (undoStarted)
                    PaintAddin.UndoStepEnd();
            }
        }

        /// <summary>
        /// It adds instructions inside stroke.
        /// </summary>
        /// <param name="node"></param>
        internal static void InsertPaintL(PaintInstructionNode node)
        {
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                LgTask  task=PaintSystemNode.GetLgTaskFromActiveTab();
                // The editor gets the shared SettingCtrl, the node's text and the node itself, so
                // it can insert relative to that node.
                PpBrowser.addInst = new InsertPaintL(task, PaintAddin.browserWindow.SettingCtrl, node.Text, node);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.addInst, PpBrowser.addInst.Size);
                // These three flags mark which insert editor is open: this method sets only
                // IsAddInstructionClicked, and InsertEvent sets only IsAddEventClicked. That way
                // exactly one of the three is true after either call.
                PpBrowser.IsInsertPSClicked = false;
                PpBrowser.IsAddEventClicked = false;
                PpBrowser.IsAddInstructionClicked = true;
            }
            catch (Exception ex)
            {
                // A failure while building or showing the editor is logged and swallowed, so the
                // flags may keep their earlier values.
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Method to Add SetBrush
        /// </summary>
        /// <param name="currentNode">It holds the active node of the tab</param>
        internal static void InsertEvent(PaintInstructionNode currentNode)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PaintAddin.browserWindow.CloseAdvancePropertiesSettingEditor();
            LgTask task;

            task = PaintSystemNode.GetLgTaskFromActiveTab();
            // The constructor takes the text first and the task third, an argument order that
            // differs from InsertPaintL.
            PpBrowser.addEvent = new AddEvent(PaintAddin.browserWindow.SettingCtrl, currentNode.Text, task, currentNode);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.addEvent, PpBrowser.addEvent.Size);
            PpBrowser.IsAddEventClicked = true;
            PpBrowser.IsInsertPSClicked = false;
            PpBrowser.IsAddInstructionClicked = false;
        }


        /// <summary>
        /// Method to Modify Spray Angle
        /// </summary>
        /// <param name="node">It holds the active node of the tab</param>
        internal static void ModifySprayAngle(PaintInstructionNode node)
        {
            try
            {
                // The editor works on the whole multi-selection; the passed node supplies only the
                // text shown in the editor.
                List<TreeNode> tempSelectedNodesList = PaintAddin.browserWindow.ActiveTabView.SelectionList;
                // Before a previous spray-angle editor is replaced, it is asked to restore the
                // initial values of its targets, so its unapplied changes do not carry over to the
                // new one.
                if (PpBrowser.modSprayAng != null)
                    PpBrowser.modSprayAng.RestoreIntialValuesOfTargets();
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                LgTask task = PaintSystemNode.GetLgTaskFromActiveTab();
                // Gets task.Task, the underlying RsTask, while AdjustPositionandOrientation below
                // gets the LgTask itself.
                PpBrowser.modSprayAng = new ModifySprayAngle(tempSelectedNodesList, node.Text, PaintAddin.browserWindow.SettingCtrl, task.Task);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.modSprayAng, PpBrowser.modSprayAng.Size);
                PpBrowser.isModifySprayAngleOpen = true;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Perform Adjustment and Orientation for sequences
        /// </summary>
        /// <param name="node">It holds the active node of the tab</param>
        internal static void AdjustPositionAndOrientation(PaintInstructionNode node)
        {
            try
            {
                List<TreeNode> tempSelectedNodesList = PaintAddin.browserWindow.ActiveTabView.SelectionList;
                // As with the spray-angle editor, any previous adjust editor first restores its
                // targets and brush events before being replaced.
                if (PpBrowser.adjustPos != null)
                    PpBrowser.adjustPos.RestoreIntialValuesOfTargets_BrushEvents();
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                LgTask task = PaintSystemNode.GetLgTaskFromActiveTab();
                // Built from the current multi-selection, so every selected node is adjusted, not
                // only the clicked one.
                PpBrowser.adjustPos = new AdjustPositionandOrientation(tempSelectedNodesList, node.Text, PaintAddin.browserWindow.SettingCtrl, task);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(PpBrowser.adjustPos, PpBrowser.adjustPos.Size);
                PpBrowser.isAdjustPosOrientationOpen = true;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }
        
        /// <summary>
        /// Opens the System Folder in Windows Explorer
        /// </summary>
        internal static void OpenSystemFolder()
        {
            LgTask task;
            task = PaintSystemNode.GetLgTaskFromActiveTab();
            Station theStation = Project.ActiveProject as Station;
            // Setting the active task also changes the station's state as a side effect of opening
            // the folder.
            theStation.ActiveTask = task.Task;

            // The controller is the active task's parent cast to RsIrc5Controller, and its info is
            // looked up in the add-in's virtual-controller list to get BaseDirectory.
            PpRsControllerInfo rsCInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(theStation.ActiveTask.Parent as RsIrc5Controller);
            string dirPath = rsCInfo.BaseDirectory;

            // Process.Start with a directory path hands it to the Windows shell, which opens the
            // folder in Explorer.
            System.Diagnostics.Process.Start(dirPath);

        }                        

        /// <summary>
        /// Removes Associated Sequence Nodes
        /// </summary>
        /// <param name="parentProgramNode"></param>
        /// <param name="procedureText"></param>
        /// <returns></returns>
        internal static List<PaintInstructionNode> RemoveAssociatedSequenceNodes(PaintInstructionNode parentProgramNode,
            string procedureText)
        {
            // Searches exactly three levels below parentProgramNode (child, procedure,
            // instruction) and matches only the third level by exact, case-sensitive text.
            List<PaintInstructionNode> nodesToRemove = new List<PaintInstructionNode>();
            foreach (PaintInstructionNode node in parentProgramNode.Nodes)
            {
                foreach (PaintInstructionNode nodeProc in node.Nodes)
                {
                    foreach (PaintInstructionNode nodeInst in nodeProc.Nodes)
                    {
                        if (nodeInst.Text.Equals(procedureText))
                        {
                            RsInstruction rsInst = GetRsInstruction(nodeInst);
                            RsPathProcedure rsProc =
                                (rsInst as ProjectObject).Parent as RsPathProcedure;
                            // The RsInstruction is removed from its owning procedure right away,
                            // but the tree node is only collected. Removing it from the tree here
                            // would change the Nodes collection that the enclosing foreach is
                            // enumerating, so the caller must remove the returned nodes.
                            rsProc.Instructions.Remove(rsInst);
                            nodesToRemove.Add(nodeInst);
                        }
                    }
                }
            }
            // An empty list means no instruction at that depth had the given text.
            return nodesToRemove;

        }

        /// <summary>
        /// In-place exchange sort by ascending TreeNode.Index, taking O(n²) comparisons. Index is
        /// the position among siblings, so nodes under different parents are ordered only by that
        /// position. Example with indexes [3,1,2]: i=0 swaps with j=1 to give [1,3,2]; i=1 swaps
        /// with j=2 to give [1,2,3].
        /// </summary>
        internal static void SortNodeListByIndex(List<TreeNode> tempSelectedNodesList)
        {
            for (int i = 0; i < tempSelectedNodesList.Count - 1; i++)
            {
                for (int j = i + 1; j < tempSelectedNodesList.Count; j++)
                {
                    // Read again on every j, so after a swap the following comparisons use the new
                    // element at position i.
                    TreeNode listNode1 = tempSelectedNodesList[i];
                    TreeNode listNode2 = tempSelectedNodesList[j];
                    if (listNode1.Index > listNode2.Index)
                    {
                        TreeNode tempNode = null;
                        tempNode = listNode1;
                        tempSelectedNodesList[i] = listNode2;
                        tempSelectedNodesList[j] = tempNode;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a Support Instructions
        /// </summary>
        /// <param name="argList"></param>
        /// <param name="instName"></param>
        /// <param name="instructionTemplateName"></param>
        /// <param name="procedure"></param>
        /// <returns></returns>
        internal static RsActionInstruction CreateNewActionInstruction(List<String> argList,
    string instName, string instructionTemplateName, out RsPathProcedure procedure)
        {
            RsActionInstruction newRsInst = null;
            PaintInstructionNode selectedNode = null;
            // The node type is checked by its runtime type name. A selected support group is
            // itself the child of the target node; otherwise the selection is taken to be one
            // level deeper, so its grandparent is used.
            if (PaintAddin.browserWindow.ActiveTabView.SelectedNode.GetType().Name.Equals("NodeSupportInstructions"))
            {
                selectedNode = PaintAddin.browserWindow.ActiveTabView.SelectedNode.Parent as PaintInstructionNode;
            }
            else
            {
                // When the selected node has no grandparent, this line throws and the exception
                // reaches the caller.
                selectedNode = PaintAddin.browserWindow.ActiveTabView.SelectedNode.Parent.Parent as PaintInstructionNode;
            }

            // Get RsPathProcedure
            procedure = GetRsPathProcedure(selectedNode);

            // Create a new RsActionInstruction
            newRsInst = new RsActionInstruction(procedure.Parent as RsTask, instName, instructionTemplateName);
            // Names not listed below return the instruction with the template's default argument
            // values. argList must hold one item for each case, except SetDO, which needs two.
            switch (instName.ToString())
            {
                case "ActUnit":                           
                        newRsInst.InstructionArguments[0].Value = argList[0];
                        break;
                    case "DeactUnit":                        
                        newRsInst.InstructionArguments[0].Value = argList[0];
                        break;
                    case "WaitWObj":                       
                        newRsInst.InstructionArguments[0].Value = argList[0];
                        // WaitWObj keeps only its first argument and blanks slots 1 to 3.
                        newRsInst.InstructionArguments[1].Value = string.Empty;
                        newRsInst.InstructionArguments[2].Value = string.Empty;
                        newRsInst.InstructionArguments[3].Value = string.Empty;
                        break;
                    case "DropWObj":                        
                        newRsInst.InstructionArguments[0].Value = argList[0];               
                        break;
                    case "SetDO":           
                        // SetDO blanks slots 0 and 1 and puts argList[0] and argList[1] into slots
                        // 2 and 3. For example, the list ["a","b"] gives the arguments ["", "",
                        // "a", "b"].
                        newRsInst.InstructionArguments[0].Value = string.Empty;
                        newRsInst.InstructionArguments[1].Value = string.Empty;
                        newRsInst.InstructionArguments[2].Value = argList[0];
                        newRsInst.InstructionArguments[3].Value = argList[1];
                        break;
                    case "CnvSync":                        
                        newRsInst.InstructionArguments[0].Value = argList[0];
                        newRsInst.InstructionArguments[1].Value = string.Empty;
                        newRsInst.InstructionArguments[2].Value =  string.Empty;
                        newRsInst.InstructionArguments[3].Value = string.Empty;
                        newRsInst.InstructionArguments[4].Value = string.Empty;

                        // CnvSync blanks its optional slots and disables them, so only argument 0
                        // stays enabled.
                        newRsInst.InstructionArguments[1].Enabled = false;
                        newRsInst.InstructionArguments[2].Enabled = false;
                        newRsInst.InstructionArguments[3].Enabled = false;
                        newRsInst.InstructionArguments[4].Enabled = false;
                        break;
                
                }
            // The instruction is only built here, not added to any procedure; the caller receives
            // the target procedure through the out parameter.
            return newRsInst;


        }

        /// <summary>
        /// Get the Valid instruction to insert instructions properly
        /// </summary>
        /// <param name="node"></param>   
        /// <param name="rsInst"></param>
        internal static RsInstruction GetValidInstruction(PaintInstructionNode node, RsInstruction rsInst)
        {
            // Get hold of the RsInstruction belonging to PaintStroke.
            if (node.PrevNode != null && node.PrevNode.Text.StartsWith("PaintStroke"))
            {
                // When the previous sibling is a PaintStroke or Support group, the instruction of
                // that group's last child is used, so anything inserted after it lands after the
                // whole group. A group with no children gives a null preNode.
                PaintInstructionNode preNode = node.PrevNode.LastNode as PaintInstructionNode;
                rsInst = GetRsInstruction(preNode);
            }
            else if (node.PrevNode != null && node.PrevNode.Text.StartsWith("Support"))
            {
                PaintInstructionNode preNode = node.PrevNode.LastNode as PaintInstructionNode;
                rsInst = GetRsInstruction(preNode);
            }
            else if (node.PrevNode != null && node.PrevNode.GetType().Name.Equals("NodeProcAID"))
            {
                // A NodeProcAID sibling stands for a single instruction, so its own instruction is
                // used.
                PaintInstructionNode preNode = node.PrevNode as PaintInstructionNode;
                rsInst = GetRsInstruction(preNode);
            }
            // In any other case, including a first child with no PrevNode, the rsInst passed in is
            // returned unchanged.
            return rsInst;
        }

        /// <summary>
        /// Change conveyor workobject to all its associated sequences &amp; instructions
        /// </summary>
        /// <param name="task"></param>
        /// <param name="node"></param>
        /// <param name="conveyorWorkobjectName"></param>
        internal static void ChangeWorkObject(LgTask task, PaintInstructionNode node, RsWorkObject conveyorWorkobjectName)
        {
            // string.Concat calls ToString on the work object, so the undo label shows whatever
            // RsWorkObject returns from it.
            string Seq = string.Concat("Change WorkObject : ",conveyorWorkobjectName);
            PaintAddin.UndoStepStart(Seq, false);
            try
            {
                if (node != null)
                {

                    ArrayList nodeList = new ArrayList();
                    // A stroke is expanded into its sub-nodes through GetSubNodes; any other node
                    // is handled on its own.
                    if (node is NodeStroke)
                    {
                        nodeList = GetSubNodes(node);
                    }
                    else
                        nodeList.Add(node);

                    if (nodeList.Count > 0)
                    {
                        // The user must press OK before any argument or target is changed; Cancel
                        // leaves everything as it was, inside an empty undo step.
                        DialogResult result = System.Windows.Forms.MessageBox.Show("All targets position would be changed with respect to workobject " + conveyorWorkobjectName + ". Do you want to proceed ?", "Painting PowerPac", MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Question);
                        if (result == DialogResult.OK)
                        {
                            // Targets from all the instructions are collected first and
                            // transformed together, after every WObj argument has been rewritten.
                            List<RsTarget> targetCollection = new List<RsTarget>();
                            foreach (PaintInstructionNode inst in nodeList)
                            {
                                if (inst is NodePaintL || inst is NodeMove)
                                {
                                    // PaintL and Move nodes are changed directly; ModifyWorkObject
                                    // adds their targets to the shared collection.
                                    ModifyWorkObject(task, conveyorWorkobjectName, targetCollection, inst);
                                }
                                else if (inst is NodeStroke)
                                {
                                    foreach (PaintInstructionNode nI in inst.Nodes)
                                    {
                                        if (inst is NodePaintL || inst is NodeMove)
                                        {
                                            ModifyWorkObject(task, conveyorWorkobjectName, targetCollection, nI);
                                        }
                                    }
                                }

                            }
                            // Runs once, and only on the targets collected above, placing them
                            // relative to the new work object.
                            TransformTargetBasedOnNewWorkObject(targetCollection, conveyorWorkobjectName);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Only the exception message reaches the output log, and the exception goes no
                // further.
                PaintAddin.OutputLog(LogMessageSeverity.Error, ee.Message);
            }
            finally
            {
                // Seq is assigned before the try and is still set at this point, so UndoStepEnd
                // always runs and pairs with the UndoStepStart above.
                if (Seq != null)
                {
                    Seq = null;
                    PaintAddin.UndoStepEnd();
                }
            }

        }

        /// <summary>
        /// Acts only on nodes that belong to a paint stroke and whose instruction is an
        /// RsMoveInstruction. It rewrites the WObj argument to the new work object's display name
        /// and appends every target that matches the ToPoint value. A target used by two
        /// instructions is therefore added twice.
        /// </summary>
        internal static void ModifyWorkObject(LgTask task, RsWorkObject conveyorWorkobjectName, List<RsTarget> targetCollection, PaintInstructionNode instNode)
        {
            //change the work object
            if (instNode.PaintStrokeNode != null)
            {
                RsInstruction inst = GetRsInstruction(instNode);
                if ((inst != null) && inst is RsMoveInstruction && instNode.PaintStrokeNode != null)
                {
                    RsInstructionArgument wobjArg = null;
                    RsInstructionArgument toPoolArg = null;
                    // Both ref variables start as null, so a missing argument leaves them null and
                    // the checks below skip it.
                    inst.InstructionArguments.TryGetInstructionArgument("WObj", out wobjArg);
                    inst.InstructionArguments.TryGetInstructionArgument("ToPoint", out toPoolArg);
                    if (wobjArg != null)
                        wobjArg.Value = conveyorWorkobjectName.DisplayName;
                    //add the target to collection
                    if (toPoolArg != null)
                    {
                        // FindTargetsByRobTarget can return several targets for one robtarget
                        // name, and all of them are added.
                        RsTarget[] rTarget = task.Task.FindTargetsByRobTarget(toPoolArg.Value);
                        targetCollection.AddRange(rTarget);
                    }
                    //update the nodes
                    if (instNode.Type == InstructionType.PaintL)
                    {
                        // Only PaintL tree nodes have their stored WorkObject text updated; Move
                        // nodes get only their instruction argument changed.
                        NodePaintL node = instNode as NodePaintL;
                        node.WorkObject = conveyorWorkobjectName.DisplayName;
                    }
                }

            }
        }

        /// <summary>
        /// To Hightlight active procedure in Browser
        /// </summary>
        /// <returns>boolean value to indicate id active procedure is highlighted successfully</returns>
        internal static bool HightlightActiveProcedure()
        {
            try
            {
                // A direct cast: if the active project is not a Station, it throws and the catch
                // returns false.
                Station station = (Station)Project.ActiveProject;

                if (station != null && station.ActiveTask != null)
                {
                    PpBrowser browserWindow = PaintAddin.browserWindow;

                    if (browserWindow != null && browserWindow.ActiveTabView != null)
                    {
                        // Redrawing is suspended while highlighting changes. EndUpdate in the
                        // finally block runs under the same null checks, so it also runs on early
                        // returns and exceptions.
                        browserWindow.ActiveTabView.BeginUpdate();
                        // Earlier highlighting is cleared first, so at most the new task and
                        // procedure stay marked.
                        browserWindow.ActiveTabView.UnPaintAllSelectedNode();

                        PaintSystemNode paintSys = PaintSystemNode.ActiveTask;

                        if (paintSys != null)
                        {
                            (paintSys as NodeTask).SetAsActive();
                        }

                        if (station.ActiveTask.ActivePathProcedure != null)
                        {
                            string activeProcudureId = station.ActiveTask.ActivePathProcedure.UniqueId;
                            // The tree node is found by the procedure's UniqueId, so a procedure
                            // with no node in the tree gives null here and a false result.
                            PaintInstructionNode activeProcedureNode = GetNodeFromUniqueId(activeProcudureId);

                            if (activeProcedureNode != null)
                            {
                                // The result is true only when the matching node is a Procedure
                                // node and has been marked active.
                                if (activeProcedureNode.Type == InstructionType.Procedure)
                                {
                                    (activeProcedureNode as NodeProcedure).SetAsActive();
                                    return true;
                                }
                                else
                                    return false;

                            }
                            return false;
                        }
                        return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false rather than passed to the caller.
                PaintAddin.ErrorLog(ex);
                return false;
            }
            finally
            {
                if (PaintAddin.browserWindow != null && PaintAddin.browserWindow.ActiveTabView != null)
                {
                    PaintAddin.browserWindow.ActiveTabView.EndUpdate();
                }
            }
        }

	#endregion
    }
}
