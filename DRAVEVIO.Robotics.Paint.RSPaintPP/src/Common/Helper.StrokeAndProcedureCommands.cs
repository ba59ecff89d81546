/*
 * Implements the browser tree's context-menu actions as static members of the partial Helper
 * class. Each one takes the clicked tree node and works on the task of the active tab. Actions
 * that change the station wrap their work between PaintAddin.UndoStepStart and UndoStepEnd, and
 * close the step in a finally block, so an exception logged through ErrorLog still ends it. Delete
 * actions ask for confirmation, make the tab's task the station's active task, save the browser
 * nodes into ListPpNodesBeforDeletion, and then pass the node to a Delete instance. Edits that
 * need input open a settings control in the browser's properties editor, while jump home, joint
 * jog, copy and paste select objects and run the host's command-bar buttons.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using RobotStudio.API.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {
        /// <summary>
        /// Sets the visibility of every move and brush instruction directly under the given node,
        /// and of the targets those moves point to, as one undo step. The flag is also stored on
        /// each instruction as the PaintStroke_Hidden_State attribute, written as the text of the
        /// visibility value, "True" or "False".
        /// </summary>
        private static void ShowHidePaintStroke(TreeViewNodeData.PaintInstructionNode nodeToShowOrHide, bool state)
        {
            // The undo label also serves as a flag: the finally block ends the undo step only
            // while the label is non-null, and clears it afterwards.
            string undoStepName = "ShowHide PaintStroke : " + nodeToShowOrHide;
            PaintAddin.UndoStepStart(undoStepName, false);
            try
            {
                LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
                Station station = Project.ActiveProject as Station;
                // Targets are looked up in the station's active task, so the active task is
                // switched to the tab's task before anything else.
                station.ActiveTask = lgTaskFromActiveTab.Task;
                // Collects the to-point argument values of the moves; the target pass below
                // matches target names against these values as text.
                ArrayList toPointValues = new ArrayList();
                toPointValues.Clear();
                // A null node skips the loop, and the target pass then finds no names to match.
                if (nodeToShowOrHide != null)
                {
                    // Only direct children are visited. A child that is neither a NodePaintL nor a
                    // NodeSetBrush, including one whose cast to PaintInstructionNode gives null,
                    // is left unchanged.
                    foreach (TreeNode treeNode in nodeToShowOrHide.Nodes)
                    {
                        TreeViewNodeData.PaintInstructionNode paintInstructionNode = treeNode as TreeViewNodeData.PaintInstructionNode;
                        if (paintInstructionNode is TreeViewNodeData.NodePaintL)
                        {
                            TreeViewNodeData.NodePaintL nodePaintL = paintInstructionNode as TreeViewNodeData.NodePaintL;
                            RsMoveInstruction rsInstruction = nodePaintL.RsInstruction;
                            // Records the chosen state on the instruction itself, next to its
                            // graphics visibility.
                            rsInstruction.Attributes.Add("PaintStroke_Hidden_State", state.ToString());
                            RsInstructionArgument toPointArgument = rsInstruction.GetToPointArgument();
                            toPointValues.Add(toPointArgument.Value);
                            GfxProperties.SetVisible(rsInstruction, state);
                        }
                        else if (paintInstructionNode is TreeViewNodeData.NodeSetBrush)
                        {
                            TreeViewNodeData.NodeSetBrush nodeSetBrush = paintInstructionNode as TreeViewNodeData.NodeSetBrush;
                            RsActionInstruction rsInstruction2 = nodeSetBrush.RsInstruction;
                            // Brush instructions have no target, so only the attribute and the
                            // graphics visibility change.
                            rsInstruction2.Attributes.Add("PaintStroke_Hidden_State", state.ToString());
                            GfxProperties.SetVisible(rsInstruction2, state);
                        }
                    }
                }
                // Every target of the task is compared with every collected name, so the work
                // grows with targets times moves. A target referenced by several moves is set
                // again to the same value.
                RsTarget[] targets = station.ActiveTask.Targets.ToArray();
                foreach (RsTarget rsTarget in targets)
                {
                    int index = 0;
                    while (index < toPointValues.Count)
                    {
                        if (rsTarget.Name == toPointValues[index].ToString())
                        {
                            rsTarget.Visible = state;
                        }
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; changes made before the failure remain
                // inside the undo step.
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (undoStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoStepName = null;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the stroke through Delete.DeletePaintStroke when its
        /// parent node's text names a path procedure of the tab's task, and refreshes the browser.
        /// The log entry uses the controller node's text when there is one, otherwise the stroke's
        /// own text.
        /// </summary>
        internal static void DeletePaintStroke(TreeViewNodeData.PaintInstructionNode tnSelectedNode)
        {
            TreeViewNodeData.PaintInstructionNode paintInstructionNode = tnSelectedNode;
            string logName = string.Empty;

            Delete delete = new Delete();
            string undoStepName = "Delete PaintStroke : " + paintInstructionNode.Text;
            try
            {
                logName = paintInstructionNode.Text;
                // Log attribution: the controller node's text replaces the stroke text when it is
                // set.
                if (paintInstructionNode.ControllerNode != null)
                {
                    logName = paintInstructionNode.ControllerNode.Text;
                }
                // Any open settings editor is closed before the tree changes under it.
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                // The undo step starts before the confirmation prompt, so a No answer still opens
                // and closes an empty step.
                PaintAddin.UndoStepStart(undoStepName, false);
                // The parent node's text is treated as the name of the owning path procedure.
                string procedureName = tnSelectedNode.Parent.Text;
                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"), ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    ThreadedProgressPane.StartProgressBar();
                    LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
                    Station station = (Station)Project.ActiveProject;
                    station.ActiveTask = lgTaskFromActiveTab.Task;
                    // Snapshot of the browser nodes, stored on the browser before anything is
                    // removed.
                    ToolWindows.PpBrowser.ListPpNodesBeforDeletion = GetBrowserNodes();
                    // Only procedures whose name equals the parent text cause a delete call. If
                    // none matches, nothing is deleted, but the log message and refresh below
                    // still run.
                    for (int j = 0; j <= station.ActiveTask.PathProcedures.Count - 1; j++)
                    {
                        RsPathProcedure rsPathProcedure = station.ActiveTask.PathProcedures[j];
                        if (rsPathProcedure.Name == procedureName)
                        {
                            delete.DeletePaintStroke(tnSelectedNode);
                        }
                    }
                    PaintAddin.OutputLog(LogMessageSeverity.Information, logName, ResManager.GetString("MSG_PS_DELETED"));
                    PaintAddin.RefreshBrowser();
                    ThreadedProgressPane.StopProgressBar();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                ThreadedProgressPane.StopProgressBar();
                PaintAddin.RefreshBrowser();
            }
            finally
            {
                // Ends the undo step on every path, including a No answer or an exception.
                if (undoStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoStepName = null;
                }
            }
        }

        /// <summary>
        /// Opens the ModifyPaintStroke control for the node in the properties editor, at the
        /// control's own size, after closing any editor already open. It then marks the modify
        /// editor as open on the browser. No undo step is started here.
        /// </summary>
        internal static void ModifyPaintStroke(TreeViewNodeData.PaintInstructionNode currentNode)
        {
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
            ModifyPaintStroke modifyPaintStroke = new ModifyPaintStroke(lgTaskFromActiveTab, currentNode);
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(modifyPaintStroke, modifyPaintStroke.Size);
            ToolWindows.PpBrowser.IsModifyOpen = true;
        }

        /// <summary>
        /// Adds an empty Support Instructions node beside the given node, in the browser tree only;
        /// no controller instruction is created. Nothing happens unless the node's parent is a
        /// procedure node.
        /// </summary>
        internal static void AddSupportInstructions(TreeViewNodeData.PaintInstructionNode node, bool isInsertAbove)
        {
            LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
            if (node != null)
            {
                // Image index for the SUPPORTINST key. IndexOfKey gives -1 when the image list has
                // no such key.
                int imageIndex = PaintAddin.browserWindow.tv.ImageList.Images.IndexOfKey("SUPPORTINST");
                TreeViewNodeData.NodeProcedure nodeProcedure = node.Parent as TreeViewNodeData.NodeProcedure;
                if (nodeProcedure != null && node != null)
                {
                    TreeViewNodeData.NodeSupportInstructions nodeSupportInstructions = new TreeViewNodeData.NodeSupportInstructions();
                    // A fresh GUID gives the node a unique id before AddNodeInHash registers it.
                    nodeSupportInstructions.UID = Guid.NewGuid().ToString();
                    nodeSupportInstructions.AddNodeInHash();
                    nodeSupportInstructions.Text = "Support Instructions";
                    nodeSupportInstructions.ImageIndex = imageIndex;
                    nodeSupportInstructions.ImageKey = "SUPPORTINST";
                    nodeSupportInstructions.SelectedImageIndex = imageIndex;
                    nodeSupportInstructions.SelectedImageKey = "SUPPORTINST";
                    // Inserting at the node's own index puts the new node above it; index + 1 puts
                    // it below. For example, a node at index 2 gives insertion index 2 above or 3
                    // below.
                    int insertIndex = isInsertAbove ? node.Index : (node.Index + 1);
                    nodeProcedure.Nodes.Insert(insertIndex, nodeSupportInstructions);
                }
            }
        }

        /// <summary>
        /// Opens the insert-paint-stroke settings control for the node and sets the browser flags
        /// so that only insert mode is marked; the add-event and add-instruction flags are cleared.
        /// </summary>
        internal static void InsertPaintStroke(TreeViewNodeData.PaintInstructionNode currentNode)
        {
            // Set before the try block, so the flag stays set even if opening the control fails.
            ToolWindows.PpBrowser.IsInsertStarted = true;
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
                // The root program node is resolved from the display name of the task's parent
                // before the control is shown.
                PaintAddin.pPBrowserRootProgramNode = GetTaskNode(lgTaskFromActiveTab.Task.Parent.DisplayName);
                ShowSettingCtrl_InsertPaintStroke(lgTaskFromActiveTab, currentNode);
                ToolWindows.PpBrowser.IsInsertPSClicked = true;
                ToolWindows.PpBrowser.IsAddEventClicked = false;
                ToolWindows.PpBrowser.IsAddInstructionClicked = false;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Makes the task behind a task node the station's active task, then highlights the active
        /// procedure. Other node types, and a project that is not a Station, are ignored. No undo
        /// step is recorded.
        /// </summary>
        internal static void SetActiveTask(TreeViewNodeData.PaintSystemNode tnSystemNode)
        {
            try
            {
                TreeViewNodeData.PaintSystemNode paintSystemNode = tnSystemNode;
                Station station = Project.ActiveProject as Station;
                if (paintSystemNode.Type == PaintSystemNode.NodeType.Task)
                {
                    TreeViewNodeData.NodeTask nodeTask = paintSystemNode as TreeViewNodeData.NodeTask;
                    if (station != null)
                    {
                        station.ActiveTask = (nodeTask.RsNode as RsTask);
                        HightlightActiveProcedure();
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Makes the node's RsTask the only selected object and runs the host's JumpHome command on
        /// it, inside an undo step named after the node.
        /// </summary>
        internal static void TaskJumpHome(TreeViewNodeData.PaintSystemNode tnSystemNode)
        {
            string undoStepName = null;
            try
            {
                TreeViewNodeData.PaintSystemNode paintSystemNode = tnSystemNode;
                undoStepName = "JumpHome : " + paintSystemNode.Text;
                PaintAddin.UndoStepStart(undoStepName, false);
                if (paintSystemNode.Type == PaintSystemNode.NodeType.Task)
                {
                    TreeViewNodeData.NodeTask nodeTask = paintSystemNode as TreeViewNodeData.NodeTask;
                    RsTask rsTask = nodeTask.RsNode as RsTask;
                    Station station = Project.ActiveProject as Station;
                    // The command acts on the current selection, so the selection is cleared and
                    // refilled first; otherwise the command would apply to whatever was selected
                    // before.
                    Selection.SelectedObjects.Clear();
                    Selection.SelectedObjects.Add(rsTask);
                    CommandBarButton commandBarButton = CommandBarButton.FromID("JumpHome");
                    commandBarButton.Execute();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (undoStepName != null)
                {
                    undoStepName = null;
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        /// <summary>
        /// Uses the same pattern as TaskJumpHome: select the task alone, then run the host's
        /// ToolMechanismJointJog command inside an undo step.
        /// </summary>
        internal static void TaskJointJog(TreeViewNodeData.PaintSystemNode tnSystemNode)
        {
            string undoStepName = null;
            try
            {
                TreeViewNodeData.PaintSystemNode paintSystemNode = tnSystemNode;
                undoStepName = "JointJog : " + paintSystemNode.Text;
                PaintAddin.UndoStepStart(undoStepName, false);
                if (paintSystemNode.Type == PaintSystemNode.NodeType.Task)
                {
                    TreeViewNodeData.NodeTask nodeTask = paintSystemNode as TreeViewNodeData.NodeTask;
                    Station station = Project.ActiveProject as Station;
                    RsTask rsTask = nodeTask.RsNode as RsTask;
                    // Replaces the selection so the jog command targets this task only.
                    Selection.SelectedObjects.Clear();
                    Selection.SelectedObjects.Add(rsTask);
                    CommandBarButton commandBarButton = CommandBarButton.FromID("ToolMechanismJointJog");
                    commandBarButton.Execute();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (undoStepName != null)
                {
                    undoStepName = null;
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        /// <summary>
        /// Runs the host's paste command on the current selection and clipboard; no undo step is
        /// opened here.
        /// </summary>
        internal static void Paste()
        {
            CommandBarButton commandBarButton = CommandBarButton.FromID("EditPaste");
            commandBarButton.Execute();
        }

        /// <summary>
        /// Runs the host's copy command, then records in CopiedNodeType the type that declares the
        /// method calling Copy, read from the stack frame one level up.
        /// </summary>
        internal static void Copy([CallerMemberName] string memberName = "")
        {
            CommandBarButton commandBarButton = CommandBarButton.FromID("EditCopy");
            commandBarButton.Execute();
            CopiedNodeType = new System.Diagnostics.StackFrame(1).GetMethod().DeclaringType;
        }

        /// <summary>
        /// Static, so it keeps the type from the last Copy for the whole add-in until the next Copy
        /// overwrites it.
        /// </summary>
        internal static Type CopiedNodeType { get; set; }

        /// <summary>
        /// Marks a procedure node as active and stores its program node's text in
        /// PaintAddin.programName, inside an undo step. The undo label comes from the browser's
        /// selected node, not from the argument. A node of any other type only opens and closes the
        /// step.
        /// </summary>
        internal static void SetActiveProcedure(TreeViewNodeData.PaintInstructionNode tnSelectedNode)
        {
            string undoStepName = null;
            try
            {
                undoStepName = "SetActive : " + ToolWindows.PpBrowser.tnSelectedNode.Text;
                PaintAddin.UndoStepStart(undoStepName, false);
                if (tnSelectedNode.Type == InstructionType.Procedure)
                {
                    TreeViewNodeData.NodeProcedure nodeProcedure = tnSelectedNode as TreeViewNodeData.NodeProcedure;
                    nodeProcedure.SetAsActive();
                    PaintAddin.programName = nodeProcedure.ProgramNode.Text;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (undoStepName != null)
                {
                    undoStepName = null;
                    PaintAddin.UndoStepEnd();
                }
            }
        }

        /// <summary>
        /// Opens the AddProcedure control in the properties editor for the node and the tab's task,
        /// closing any editor already open. The control receives the editor's SettingCtrl.
        /// </summary>
        internal static void AddProcedure(TreeViewNodeData.PaintInstructionNode node)
        {
            try
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
                Functionality.ContextMenu.AddProcedure addProcedure = new Functionality.ContextMenu.AddProcedure(PaintAddin.browserWindow.SettingCtrl, node, lgTaskFromActiveTab);
                PaintAddin.browserWindow.ShowPropertiesSettingEditor(addProcedure, addProcedure.Size);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// After confirmation, deletes the procedure through Delete.DeleteProcedure and removes the
        /// sequence nodes that RemoveAssociatedSequenceNodes returns for the parent and the
        /// procedure name. The finally block then makes sure some procedure is marked active when
        /// none is.
        /// </summary>
        internal static void DeleteProcedure(TreeViewNodeData.PaintInstructionNode tnSelectedNode)
        {
            string undoStepName = "Delete Procedure : " + tnSelectedNode.Text;
            // The undo step opens before the prompt and is ended in the finally block.
            PaintAddin.UndoStepStart(undoStepName, false);
            string logName = string.Empty;
            try
            {
                logName = tnSelectedNode.Text;
                if (tnSelectedNode.ControllerNode != null)
                {
                    logName = tnSelectedNode.ControllerNode.Text;
                }
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"), ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    ThreadedProgressPane.StartProgressBar();
                    LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
                    Station station = Project.ActiveProject as Station;
                    station.ActiveTask = lgTaskFromActiveTab.Task;
                    Delete delete = new Delete();
                    ToolWindows.PpBrowser.ListPpNodesBeforDeletion = GetBrowserNodes();
                    // The parent is read before the delete call and passed, with the procedure's
                    // text, to RemoveAssociatedSequenceNodes.
                    TreeViewNodeData.PaintInstructionNode paintInstructionNode = tnSelectedNode.Parent as TreeViewNodeData.PaintInstructionNode;
                    delete.DeleteProcedure(tnSelectedNode, null);
                    List<PaintInstructionNode> sequenceNodes = RemoveAssociatedSequenceNodes(paintInstructionNode, tnSelectedNode.Text);
                    foreach (TreeViewNodeData.PaintInstructionNode sequenceNode in sequenceNodes)
                    {
                        // Nodes are removed from the returned list, not while a tree collection is
                        // being walked, so no node collection changes during its own enumeration.
                        sequenceNode.Remove();
                    }
                    PaintAddin.OutputLog(LogMessageSeverity.Information, logName, ResManager.GetString("MSG_PROCEDURE_DELETED"));
                    ThreadedProgressPane.StopProgressBar();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                // Runs even after a No answer or a failure. If no node is marked active, every
                // node matching the active path procedure is re-marked; failing that, the first
                // procedure of the first program that has any procedures is marked.
                if (!ActiveNodePresent())
                {
                    RsPathProcedure activePathProcedure = GetActivePathProcedure();
                    if (activePathProcedure != null)
                    {
                        foreach (TreeNode treeNode3 in PaintAddin.pPBrowserRootProgramNode.Nodes)
                        {
                            foreach (TreeNode treeNode in treeNode3.Nodes)
                            {
                                // Every grandchild of the root program node is cast to a procedure
                                // node and compared with the active path procedure's name.
                                TreeViewNodeData.NodeProcedure nodeProcedure = treeNode as TreeViewNodeData.NodeProcedure;
                                if (nodeProcedure.Text == activePathProcedure.Name)
                                {
                                    nodeProcedure.SetAsActive();
                                }
                            }
                        }
                    }
                    else
                    {
                        bool procedureMarked = false;
                        foreach (TreeNode treeNode2 in PaintAddin.pPBrowserRootProgramNode.Nodes)
                        {
                            if (!procedureMarked)
                            {
                                foreach (TreeNode treeNode5 in treeNode2.Nodes)
                                {
                                    TreeViewNodeData.NodeProcedure nodeProcedure2 = treeNode5 as TreeViewNodeData.NodeProcedure;
                                    // Only the first child is taken: the inner break stops after
                                    // one node, and the flag then stops the outer loop.
                                    nodeProcedure2.SetAsActive();
                                    procedureMarked = true;
                                    break;
                                }
                            }
                            if (procedureMarked)
                            {
                                break;
                            }
                        }
                    }
                }
                // Ends the undo step only after the active procedure has been restored, so that
                // restoration belongs to the same step.
                if (undoStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoStepName = null;
                }
            }
        }

        /// <summary>
        /// Builds the start sequence from the task's BeginCT attribute and has ConveyorFunctions
        /// create the Start instructions at the node. The attribute is split on ';'. The first two
        /// entries are kept as they are, and each entry of the form name@Checked adds name. For
        /// example, "a;b;c@Checked;d@Unchecked" gives a, b, c.
        /// </summary>
        internal static void AddBeginSupportInstructions(TreeViewNodeData.PaintInstructionNode node)
        {
            LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
            if (lgTaskFromActiveTab.Task.Attributes.ContainsAttributeKey("BeginCT"))
            {
                string sequenceText = lgTaskFromActiveTab.Task.Attributes["BeginCT"].ToString();
                string[] entries = sequenceText.Split(new char[]
                {
                    ';'
                });
                List<string> sequence = new List<string>();
                // With fewer than two entries the leading pair is skipped, and only checked
                // entries are used.
                if (entries.Length >= 2)
                {
                    sequence.Add(entries[0]);
                    sequence.Add(entries[1]);
                }
                for (int i = 0; i <= entries.Length - 1; i++)
                {
                    string[] entryParts = entries[i].Split(new char[]
                    {
                        '@'
                    });
                    // An entry must split into exactly two parts with "Checked" as the second;
                    // anything else is left out of the list.
                    if (entryParts.Length == 2 && entryParts[1] == "Checked")
                    {
                        sequence.Add(entryParts[0]);
                    }
                }
                // The task and sequence are passed through static members of ConveyorFunctions set
                // just before CreateInstructions, and they stay set afterwards.
                Functionality.Conveyor.ConveyorFunctions.lgTask = lgTaskFromActiveTab;
                Functionality.Conveyor.ConveyorFunctions.StartSequence = sequence;
                Functionality.Conveyor.ConveyorFunctions.CreateInstructions("Start", node, true);
                return;
            }
            // Without a BeginCT attribute the user is told, the settings editor is closed, and
            // nothing is inserted.
            MessageBox.Show("Sequence not defined. Please define a sequence.", "Sequence Not Defined", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
        }

        /// <summary>
        /// Mirrors AddBeginSupportInstructions for the EndCT attribute: it fills StopSequence and
        /// creates the Stop instructions, using the same ';' and name@Checked rules.
        /// </summary>
        internal static void AddEndSupportInstructions(TreeViewNodeData.PaintInstructionNode node)
        {
            LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
            if (lgTaskFromActiveTab.Task.Attributes.ContainsAttributeKey("EndCT"))
            {
                string sequenceText = lgTaskFromActiveTab.Task.Attributes["EndCT"].ToString();
                string[] entries = sequenceText.Split(new char[]
                {
                    ';'
                });
                List<string> sequence = new List<string>();
                if (entries.Length >= 2)
                {
                    sequence.Add(entries[0]);
                    sequence.Add(entries[1]);
                }
                for (int i = 0; i <= entries.Length - 1; i++)
                {
                    string[] entryParts = entries[i].Split(new char[]
                    {
                        '@'
                    });
                    if (entryParts.Length == 2 && entryParts[1] == "Checked")
                    {
                        sequence.Add(entryParts[0]);
                    }
                }
                // Static hand-over as in the begin case, using StopSequence instead of
                // StartSequence.
                Functionality.Conveyor.ConveyorFunctions.lgTask = lgTaskFromActiveTab;
                Functionality.Conveyor.ConveyorFunctions.StopSequence = sequence;
                Functionality.Conveyor.ConveyorFunctions.CreateInstructions("Stop", node, true);
                return;
            }
            // Without an EndCT attribute the user is told, the settings editor is closed, and
            // nothing is created.
            MessageBox.Show("Sequence not defined. Please define a sequence.", "Sequence Not Defined", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
        }

        /// <summary>
        /// After confirmation, deletes the whole program node through Delete.DeleteProgram, with
        /// the tab's task made active, inside an undo step opened before the prompt. Unlike
        /// DeleteProcedure, it neither restores an active procedure nor refreshes the browser here.
        /// </summary>
        internal static void DeleteProgram(TreeViewNodeData.PaintInstructionNode node)
        {
            TreeViewNodeData.PaintInstructionNode paintInstructionNode = node;
            string undoStepName = "Delete Program : " + node.Text;
            PaintAddin.UndoStepStart(undoStepName, false);
            string logName = string.Empty;
            try
            {
                logName = paintInstructionNode.Text;
                if (paintInstructionNode.ControllerNode != null)
                {
                    logName = paintInstructionNode.ControllerNode.Text;
                }
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"), ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    ThreadedProgressPane.StartProgressBar();
                    LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
                    Station station = Project.ActiveProject as Station;
                    station.ActiveTask = lgTaskFromActiveTab.Task;
                    Delete delete = new Delete();
                    // Snapshot of the browser nodes, taken before the program is removed.
                    ToolWindows.PpBrowser.ListPpNodesBeforDeletion = GetBrowserNodes();
                    delete.DeleteProgram(node);
                    PaintAddin.OutputLog(LogMessageSeverity.Information, logName, ResManager.GetString("MSG_PROGRAM_DELETED"));
                    ThreadedProgressPane.StopProgressBar();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            finally
            {
                if (undoStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoStepName = null;
                }
            }
        }

        /// <summary>
        /// Opens an undo step under the name stored in PaintAddin.undoRenameProcedureStepName,
        /// makes the tab's task active, and starts label editing on the node when it sits at tree
        /// level 3. This method never calls UndoStepEnd.
        /// </summary>
        internal static void ProcedureRename(TreeViewNodeData.PaintInstructionNode node)
        {
            PaintAddin.undoRenameProcedureStepName = "Rename";
            if (PaintAddin.undoRenameProcedureStepName != null)
            {
                PaintAddin.UndoStepStart(PaintAddin.undoRenameProcedureStepName, false);
            }
            Station station = Project.ActiveProject as Station;
            LgTask lgTaskFromActiveTab = TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();
            station.ActiveTask = lgTaskFromActiveTab.Task;
            try
            {
                // TreeNode.Level is zero-based from the root, so only nodes four levels deep are
                // renamed; other levels get no edit.
                if (node.Level == 3)
                {
                    // The tree view's LabelEdit must be on before BeginEdit, otherwise Windows
                    // Forms refuses to start the edit.
                    PaintAddin.browserWindow.ActiveTabView.LabelEdit = true;
                    node.BeginEdit();
                }
            }
            catch
            {
                // Any failure to start editing is reported to the output log as a failed rename.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Rename", ResManager.GetString("_FAILED"));
            }
        }
    }
}
