/*
 * Handles host command events for the paint browser. After a command runs,
 * UIEnvironment_ExecutedCommand records copied node types, rebuilds a pasted procedure, deletes
 * selected browser nodes and unreferenced targets inside an undo step, rebuilds changed path
 * procedures into the browser tree, and hands a newly imported geometry to the workpiece import.
 * UndoStepStart and UndoStepEnd bracket station edits: the change handlers are detached while a
 * step is open and reattached when it closes. Shared static state links these handlers; for
 * example, the change handler advances deleteKeyClicked from 1 to 2, and the delete branch needs
 * the value 2 to run. A session licence is acquired on validation and its expiry date cached, and
 * a timer releases the licence after the controller disconnects.
 */
using System;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Collections;

using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualFluidDevice;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram.OpenProgram;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintProgram;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using ProjectManager = DRAVEVIO.Robotics.RobotStudio.Project;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    /// <summary>
    /// PaintAddin Class
    /// </summary>
    public partial class PaintAddin : HostedAddInBase
    {
        #region UIEnvironment
        // update the context menu onclick based on the item selected from browser windows

        static void UIEnvironment_ExecutedCommand(Object sender, Robotics.RobotStudio.Environment.ExecutedCommandEventArgs e)
        {
            // undoStepName is a local fixed to "Delete" and never reassigned, so every null check
            // on it below passes and all steps in this handler carry that name.
            string undoStepName = "Delete";

            // Any exception thrown in a branch is caught below, logged, and sets
            // invokeProjObjOnPlayStop instead of reaching the host.
            try
            {
                Robotics.RobotStudio.Environment.CommandBarControl cBarCtrl = e.Control;
                // Stores the runtime type of the selected paint instruction node in
                // Helper.CopiedNodeType; copying any other kind of node leaves the previously
                // stored type unchanged.
                if (cBarCtrl.Id == "EditCopy")
                {
                    if ((browserWindow.ActiveTabView.SelectedNode is PaintInstructionNode))
                    {
                        PaintInstructionNode node = browserWindow.ActiveTabView.SelectedNode as PaintInstructionNode;
                        Helper.CopiedNodeType = node.GetType();
                    }
                }
                
                // After the host closes a file, the brush signal and the program pointer handlers
                // are set up again through the PaintAddin initialisers.
                if (cBarCtrl.Id == "FileClose")
                {
                    PaintAddin.IntializeA1BrushSignal();
                    PaintAddin.IntializeProgramPointerChangedHandlers();
                }
                if (cBarCtrl.Id == "EditPaste")
                {
                    // Paste rebuilds the browser subtree of the procedure that holds the selected
                    // node; see RefreshProcedure for how the tree state is kept.
                    PaintAddin.RefreshProcedure();                    
                }               
                
                // isSimulating is only set here; the stop branch below refreshes vfd data and
                // leaves the flag as it is.
                if (cBarCtrl.Id == "SimulationPlay")
                {
                    isSimulating = true;
                }                
                else if (cBarCtrl.Id == "SimulationStop")
                {
                    // vfd may not exist yet, so the refresh is skipped when it is null.
                    if (vfd != null)
                        vfd.UpdateVFD_Data();
                }
                else if (cBarCtrl.Id == "EditDelete")
                {
                    // The browser is refreshed first. The bookkeeping below runs only when
                    // deleteKeyClicked is 2, which ProjectObject_ProjectObjectChanged sets when a
                    // station change arrives while the value is 1.
                    RefreshBrowser();
                   
                    if (deleteKeyClicked == 2)
                    {
                        // Both the active ribbon tab id and the paint tab key are passed through
                        // ResManager.GetString, so this branch runs only while the paint ribbon
                        // tab is the active one.
                        if (ResManager.GetString(Robotics.RobotStudio.Environment.UIEnvironment.ActiveRibbonTab.Id) == ResManager.GetString("PAINT_RIBBON_TAB_NAME"))
                        {
                            ToolWindows.PpBrowser browserCtrl = ((Window)PaintAddin.BrowserToolWindow).Control.Controls[0] as ToolWindows.PpBrowser;
                            // Deletion needs the active project to be a Station; for any other
                            // project type stn is null and nothing below runs.
                            Robotics.RobotStudio.Stations.Station stn = Robotics.RobotStudio.Project.ActiveProject as Robotics.RobotStudio.Stations.Station;
                            if (stn != null)
                            {
                                Delete deleteNode = new Delete();
                                if (selectedNode != null)
                                {
                                    if (selectedNode.Count > 0)
                                    {
                                        if (undoStepName != null)
                                        {
                                            // appendIfPossible false resets the step counters
                                            // (stepStart 1, stepEnd 0). If the host is already in
                                            // an undo step, UndoStepStart appends to that step
                                            // instead of beginning a new one.
                                            PaintAddin.UndoStepStart(undoStepName, false);
                                        }

                                        // nodeCol is a fixed snapshot of selectedNode, so the loop
                                        // below walks a stable list even if the selection changes
                                        // while nodes are handled.
                                        ArrayList nodeCol = new ArrayList();
                                       
                                        //Added to avoid clicking the node while performing delete in paintBrowser
                                        foreach (TreeNode node in selectedNode)
                                        {
                                            nodeCol.Add(node);
                                        }

                                        foreach (TreeNode node in nodeCol)
                                        {
                                            TreeViewNodeData.PaintInstructionNode paintinstnode = node as TreeViewNodeData.PaintInstructionNode;

                                            // For a level 3 node, the parent is cast to
                                            // PaintInstructionNode, and its ControllerNode text
                                            // names the controller used in the log message.
                                            if (node.Level == 3)
                                            {
                                                TreeViewNodeData.PaintInstructionNode procedurenode = node.Parent as TreeViewNodeData.PaintInstructionNode;
                                                string controllerName = procedurenode.ControllerNode.Text;

                                                PPReferesh ppRef = new PPReferesh();
                                               
                                                if (node.Parent == null)
                                                {
                                                    //If selected program is deleted, its procedures are cleared from hashtable and re-added to hastable. If deleting program is not selected and tree builds from beginning, hashtable contains program info and adds the procedures. Hence at the end, there will be dulplicates.
                                                    if(htProgramAssociations.ContainsKey(procedurenode.Text + ";" + rsControllerInfo.ShortName))
                                                        htProgramAssociations.Remove(procedurenode.Text + ";" + rsControllerInfo.ShortName);                                                    
                                                }
                                                else
                                                {
                                                    // Removes the procedure's name key from
                                                    // HtProgramProcedure, only if that key is present.
                                                    if(HtProgramProcedure.ContainsKey(procedurenode.Text))
                                                    HtProgramProcedure.Remove(procedurenode.Text);
                                                }
                                                // Resetting deleteKeyClicked to 0 marks that a node
                                                // was handled. That value is what lets the target
                                                // cleanup after the loop run.
                                                deleteKeyClicked = 0;
                                                PaintAddin.OutputLog(Robotics.RobotStudio.LogMessageSeverity.Information, controllerName, "Procedure deleted successfully");
                                            }
                                            else if (node.Level == 4)
                                            {
                                                // if it is a PaintStroke, delete stroke
                                                if (paintinstnode.Type == InstructionType.PaintStroke)
                                                {
                                                    string controllerName = paintinstnode.ControllerNode.Text;

                                                    PPReferesh ppRef = new PPReferesh();

                                                        deleteKeyClicked = 0;
                                                        PaintAddin.OutputLog(Robotics.RobotStudio.LogMessageSeverity.Information, controllerName, "PaintStroke deleted successfully");
                                                }
                                                else if (paintinstnode.Type == InstructionType.Sequence)
                                                {
                                                    // it is a sequence, delete sequence and all it's paintstrokes
                                                    PPReferesh ppRef = new PPReferesh();

                                                        deleteKeyClicked = 0;
                                                }
                                            }
                                            else if (node.Level == 5)
                                            {
                                                        // A level 5 node always resets the flag, whatever
                                                        // its type.
                                                        deleteKeyClicked = 0;

                                                        PPReferesh ppRef = new PPReferesh();
                                            }
                                        }
                                        
                                        // Target cleanup runs when at least one selected node was
                                        // handled and a station exists. Every target of the active
                                        // task whose robtarget declaration has no referencing
                                        // instructions is removed, for example a target whose only
                                        // instruction was just deleted.
                                        if (deleteKeyClicked == 0 && stn != null)
                                        {
                                            // ToArray takes a snapshot, so removing targets inside
                                            // the loop does not change the collection being
                                            // enumerated.
                                            RsTarget[] targets = stn.ActiveTask.Targets.ToArray();

                                            foreach (RsTarget target in targets)
                                            {
                                                RsInstruction[] refInstructions = ((RsDataDeclaration)target.RobTarget).GetReferencingInstructions();
                                                if (refInstructions.Length == 0)
                                                {
                                                    if (undoStepName != null)
                                                    {
                                                        // Each removal is bracketed by its own
                                                        // UndoStepStart/UndoStepEnd pair with
                                                        // appendIfPossible true. The start appends to the
                                                        // open step and adds one to stepStart.
                                                        PaintAddin.UndoStepStart(undoStepName, true);
                                                    }

                                                    if (stn != null)
                                                    {
                                                        RsTask robTask = stn.ActiveTask;
                                                        // Both the robtarget data declaration and the target
                                                        // itself are removed from the active task.
                                                        robTask.DataDeclarations.Remove((RsDataDeclaration)target.RobTarget);
                                                        robTask.Targets.Remove(target);
                                                    }

                                                    if (undoStepName != null)
                                                    {
                                                        PaintAddin.UndoStepEnd();
                                                    }

                                                }

                                            }
                                        }

                                        // Closes the Delete step opened before the node loop and
                                        // switches data-change supervision back on through
                                        // UndoStepEnd.
                                        if (undoStepName != null)
                                        {
                                            PaintAddin.UndoStepEnd();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                else if (cBarCtrl.Id == "Rbn_Synchronize_Station_ID")
                {
                    // The ProjectObjectChanged1 handler is detached before the browser rebuild,
                    // and nothing in this branch attaches it again.
                    Robotics.RobotStudio.ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged1);
                    LoadPaintLogic loadPaintLogic1 = new LoadPaintLogic();
                    loadPaintLogic1.loadProgramOnly = false;
                    // Collects procedures that sit under the same program as a changed path but
                    // are not in pathsList themselves. Removing the program node removes them too,
                    // so they are rebuilt after the changed paths.
                    List<RsPathProcedure> newlyCreatedPathProilist = new System.Collections.Generic.List<Robotics.RobotStudio.Stations.RsPathProcedure>();
                    if (pathsList != null && pathsList.Count > 0)
                    {
                        foreach (RsPathProcedure rsPath in pathsList)
                        {
                            // Only path procedures that carry a PathInfo attribute take part in
                            // the rebuild; others in pathsList are skipped but still cleared at
                            // the end.
                            if (rsPath.Attributes.ContainsAttributeKey("PathInfo"))
                            {

                                NodeProgram prNode = null;
                                // This local hides the static selectedNode used by the delete
                                // branch, within this loop only. The program node is reached only
                                // when the tree node for the path's UniqueId is a NodeProcedure.
                                TreeNode selectedNode = Helper.GetNodeFromUniqueId(rsPath.UniqueId);
                                if (selectedNode is NodeProcedure)
                                {
                                    prNode = selectedNode.Parent as NodeProgram;

                                }

                                if (prNode != null)
                                {
                                    foreach (TreeNode node in prNode.Nodes)
                                    {
                                        if (node is NodeProcedure)
                                        {
                                            NodeProcedure procedureNode = node as NodeProcedure;
                                            RsPathProcedure procRs = Helper.GetRsPathProcedure(procedureNode);
                                            if (procRs != null)
                                            {
                                                // A sibling that is itself in pathsList is rebuilt
                                                // by the outer loop, so it is not added here a
                                                // second time.
                                                if (!pathsList.Contains(procRs))
                                                {
                                                    newlyCreatedPathProilist.Add(procRs);
                                                }
                                            }
                                        }
                                    }
                                    
                                // Removing the program node drops its whole subtree, every
                                // procedure node included, from the browser.
                                prNode.Remove();

                                    if (rsPath.Parent != null)
                                    {
                                        string allProgram = prNode.Text + ";" + myVc.RsVirtControllers.FindRsControllerInfo(new LgTask((RsTask)((ProjectObject)rsPath).Parent).Task.Parent as RsIrc5Controller).ShortName;
                                    }
                                }
                                // PathInfo is split on '@': index 1 is the system name and index 2
                                // the UID, while index 0 is not read. For example, "x@SYS@7" gives
                                // "SYS" and "7". A value with fewer than two '@' throws
                                // IndexOutOfRangeException, which the outer catch logs.
                                if (rsPath.Attributes.ContainsAttributeKey("PathInfo"))
                                {
                                    string systemName = ((rsPath.Attributes["PathInfo"]).ToString()).Split('@')[1];
                                    string UID = ((rsPath.Attributes["PathInfo"]).ToString()).Split('@')[2];
                                    if (rsPath.Parent != null)
                                    {
                                        // sync2Station is true only for the duration of each
                                        // CreateBrowserStructure call and is reset straight after.
                                        // The task is taken from the path's parent RsTask.
                                        loadPaintLogic1.sync2Station = true;
                                        loadPaintLogic1.CreateBrowserStructure(rsPath.ModuleName, ((ProjectObject)rsPath).Name, systemName, UID, new LgTask((RsTask)((ProjectObject)rsPath).Parent));

                                        loadPaintLogic1.sync2Station = false;
                                    }
                                }
                            }
                        }

                        // Siblings collected above are rebuilt the same way, after all changed
                        // paths have been processed.
                        foreach (RsPathProcedure rsPath in newlyCreatedPathProilist)
                        {
                            if (!rsPath.Attributes.ContainsAttributeKey("PathInfo"))
                                continue;
                            string systemName = ((rsPath.Attributes["PathInfo"]).ToString()).Split('@')[1];
                            string UID = ((rsPath.Attributes["PathInfo"]).ToString()).Split('@')[2];
                            if (rsPath.Parent != null)
                            {
                                loadPaintLogic1.sync2Station = true;
                                loadPaintLogic1.CreateBrowserStructure(rsPath.ModuleName, ((ProjectObject)rsPath).Name, systemName, UID, new LgTask((RsTask)((ProjectObject)rsPath).Parent));
                                loadPaintLogic1.sync2Station = false;
                            }

                        }
                        // Clearing pathsList makes the next synchronisation start empty. The undo
                        // history is then cleared, but only when there were paths to process.
                        pathsList.Clear();
                        UndoStepCLear();
                    }
                }
                else if (cBarCtrl.Id == "FileImportGeometry")
                {
                    // If an import is in progress and the station now has more graphic components
                    // than the count ImportWorkPiece saved, the last component in the collection
                    // is treated as the imported geometry.
                    Station station = ProjectManager.ActiveProject as Station;
                    if (ImportWorkPiece.ImportInProgress == true && station.GraphicComponents.Count > ImportWorkPiece.graphicalComponentCount)
                    {
                        ImportWorkPiece.ImportWorkPieceIntoStation(station.GraphicComponents[station.GraphicComponents.Count - 1]);
                    }
                }
            }

            catch (Exception exp)
            {
                // Setting invokeProjObjOnPlayStop after any failure enables the Station and RsTask
                // checks in ProjectObject_ProjectObjectChanged.
                invokeProjObjOnPlayStop = true;
                ErrorLog(exp);
            }
        }

        /// <summary>
        /// Rebuilds the browser subtree of the procedure that holds the single selected paint
        /// instruction node, and keeps the view as it was. Expanded node IDs, the tab index, the
        /// procedure's index among its siblings and the selected node's UID are captured before the
        /// old node goes. CreateProcedureNode then reinserts the procedure at that same index, so
        /// the order of procedures is kept. The selection is looked up again by UID because the old
        /// TreeNode objects are gone.
        /// </summary>
        private static void RefreshProcedure()
        {
            try
            {

                List<string> expandedNodesID = browserWindow.ActiveTabView.GetExpandedNodeIDs();

                LoadPaintLogic loadPaintLogic1 = new LoadPaintLogic();
                NodeProcedure procNode = null;
                string uid=null;
                if (browserWindow.ActiveTabView.SingleSelectedNode is PaintInstructionNode)
                {
                     uid = (browserWindow.ActiveTabView.SingleSelectedNode as PaintInstructionNode).UID;
                    procNode = (browserWindow.ActiveTabView.SingleSelectedNode as PaintInstructionNode).ProcedureNode as NodeProcedure;
                }
                // Returns with the tree unchanged when the selection is not a paint instruction
                // node or has no NodeProcedure above it.
                if (procNode == null)
                    return;

                RsPathProcedure procRs = procNode.RsProcedure;
                NodeProgram prNode = procNode.ProgramNode as NodeProgram;

                int selectedIndex = browserWindow.TabCtrl.SelectedIndex;

                int index = procNode.Index;

                // Child nodes are removed recursively before the procedure node itself leaves the
                // tree.
                RemoveAllChildrenRecursively(procNode);

                procNode.Remove();

                LgTask task = new LgTask((RsTask)((ProjectObject)procRs).Parent);

                // The controller info is resolved from the RsIrc5Controller that owns the
                // procedure's task, and is passed on to the rebuilt procedure node.
                PpRsControllerInfo rsControllerInfo = myVc.RsVirtControllers.FindRsControllerInfo(task.Task.Parent as RsIrc5Controller);
                string UID = procRs.UniqueId;

                loadPaintLogic1.CreateProcedureNode(prNode, UID, procRs.Name, procRs, rsControllerInfo, index);

                browserWindow.TabCtrl.SelectedIndex = selectedIndex;
                
                // Expansion is restored from the saved IDs before highlighting and reselection, so
                // the reselected node is reachable in the expanded tree.
                browserWindow.ActiveTabView.ExpandNodes(expandedNodesID);
                Helper.HightlightActiveProcedure();
                browserWindow.ActiveTabView.DeselsectAllNodes();
                TreeNode selectedNode1 = Helper.GetNodeFromUniqueId(uid);
                browserWindow.ActiveTabView.SelectNode(selectedNode1);
                browserWindow.ActiveTabView.SelectedNode = selectedNode1;
            }
            
            catch(Exception ex)
            {
                // Only a fixed error text is logged; the exception message and stack trace are not
                // written.
                OutputLog(LogMessageSeverity.Error, "Error in refreshing Path Procedure.");
            }
        }
        #endregion

        #region UpdateCommandUI and TrackCommandBarControl
        /// <summary>
        /// Answers the host's request for a command's state. The host's own sync-to-VC and
        /// sync-to-station commands are always disabled while this handler is attached. Play and
        /// stop are disabled only while isPaintDepositionOpen is true.
        /// </summary>
        static void UIEnvironment_UpdateCommandUI(object sender, Robotics.RobotStudio.Environment.UpdateCommandUIEventArgs e)
        {
            if (e.Id == "ControllerSyncToVC")
            {
                e.Enabled = false;
            }
            if (e.Id == "ControllerSyncToStation")
            {
                e.Enabled = false;
            }
            
            if (e.Id == "SimulationPlay" || e.Id == "SimulationStop")
            {
                
                if (isPaintDepositionOpen)//if deposition window is active we are setting play and stop icons are disable in normal tool bar 4.0 warning will be shown.
                {
                    e.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Supplies the tooltip reason for commands disabled by UIEnvironment_UpdateCommandUI. A
        /// reason is set only when the command is actually disabled, so enabled commands keep their
        /// normal tooltip.
        /// </summary>
        static void UIEnvironment_TrackCommandBarControl(object sender, Robotics.RobotStudio.Environment.TrackCommandBarControlEventArgs e)
        {
            if (e.Id == "ControllerSyncToVC" && !e.Enabled)
            {
                e.DisabledReason = "When Paint PowerPac is active, this command is disabled. Please use the corresponding command - Synchronize to VC - in Paint PowerPac";
            }
            if (e.Id == "ControllerSyncToStation" && !e.Enabled)
            {
                e.DisabledReason = "When Paint PowerPac is active, this command is disabled. Please use the corresponding command - Synchronize to Station - in Paint PowerPac";
            }

            if (e.Id == "SimulationPlay" || e.Id == "SimulationStop")
            {
                if (!e.Enabled && isPaintDepositionOpen)
                {
                    e.DisabledReason = "When Paint Deposition is active, this command is disabled. Please use Start Recording in Paint Deposition Window.";
                }
            }

        }
        #endregion





        /// <summary>
        /// When the station closes, the workpiece browser nodes and the component collection are
        /// emptied, CloseProcessPac runs, and the add-in then deactivates itself.
        /// </summary>
        private void stn_Closed(object sender, EventArgs e)
        {
            if (NodeWorkpieces.Instance.Nodes.Count > 0)
            {
                for (int i = 0; i <= NodeWorkpieces.Instance.Nodes.Count; i++)
                {
                    NodeWorkpieces.Instance.Nodes.RemoveAt(NodeWorkpieces.Instance.Nodes.Count - 1);
                }
            }
            NodeWorkpieces.Instance.Nodes.Clear();
            NodeWorkpieces.Instance.ComponentCollection.Clear();

            CloseProcessPac();

            this.Deactivate();
        }


        /// <summary>
        /// Logs only when both the controller name and the message are non-empty. The message is
        /// prefixed with the name and ": ", for example "CTRL1: Procedure deleted successfully",
        /// under the MSG_PP_NAME category.
        /// </summary>
        public static void OutputLog(LogMessageSeverity Severity, string controllerName, string message)
        {

            if (controllerName != null && controllerName != string.Empty && message != null && message != string.Empty)
            {
                Logger.AddMessage(new LogMessage(controllerName + ": " + message, ResManager.GetString("MSG_PP_NAME"), Severity));
            }
        }

        /// <summary>
        /// Always logged as an error: the exception message and stack trace are joined with " : "
        /// into one entry.
        /// </summary>
        public static void ErrorLog(Exception exception)
        {
            Logger.AddMessage(new LogMessage(exception.Message + " : " + exception.StackTrace, ResManager.GetString("MSG_PP_NAME"),
                          Robotics.RobotStudio.LogMessageSeverity.Error));
        }
        /// <summary>
        /// Overload without a controller name; null or empty messages are dropped silently.
        /// </summary>
        public static void OutputLog(LogMessageSeverity Severity, string message)
        {
            if (message != null && message != string.Empty)
            {
                Logger.AddMessage(new LogMessage(message, ResManager.GetString("MSG_PP_NAME"), Severity));
            }
        }

        /// <summary>
        /// Opens or joins an undo step. If the host is already in a step, it appends to the current
        /// step's name and undoStepName is not used; otherwise it begins a step named undoStepName.
        /// In both cases data-change supervision is switched off first and the wait cursor shown,
        /// and currentStepName records the active step. Each call should be matched by UndoStepEnd,
        /// which turns supervision back on and restores the cursor.
        /// </summary>
        public static void UndoStepStart(string undoStepName, bool appendIfPossible = false)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DeactDataChangeSupervision();
                if (ProjectManager.UndoContext.IsInUndoStep == true)
                {
                    ProjectManager.UndoContext.AppendToUndoStep(ProjectManager.UndoContext.CurrentUndoStepName);
                    ShowNumOfStepStarted(appendIfPossible);
                    currentStepName = ProjectManager.UndoContext.CurrentUndoStepName;
                }
                else if (ProjectManager.UndoContext.IsInUndoStep == false)
                {
                    ProjectManager.UndoContext.BeginUndoStep(undoStepName);
                    ShowNumOfStepStarted(appendIfPossible);
                    currentStepName = ProjectManager.UndoContext.CurrentUndoStepName;
                }
            }
            catch (System.Runtime.InteropServices.COMException exp)
            {
                OutputLog(LogMessageSeverity.Error, exp.Message);
            }
            catch (Exception exp)
            {
                ErrorLog(exp);
            }
        }

        /// <summary>
        /// stepStart and stepEnd count start and end calls. A start with appendIfPossible false
        /// resets them to 1 and 0, and an appending start adds one to stepStart. For example,
        /// start(false) followed by start(true) leaves stepStart at 2 and stepEnd at 0.
        /// </summary>
        private static void ShowNumOfStepStarted(bool appendIfPossible)
        {
            if (appendIfPossible == false)
            {
                stepStart = 1;
                stepEnd = 0;
            }
            else
            {
                stepStart++;
            }
        }

        /// <summary>
        /// Ends the host undo step only if one is open, and counts it in stepEnd. Supervision is
        /// reactivated and the cursor restored even when no step was open.
        /// </summary>
        public static void UndoStepEnd()
        {
            try
            {

                if (ProjectManager.UndoContext.IsInUndoStep == true)
                {
                    ProjectManager.UndoContext.EndUndoStep();
                    ShowNumOfStepEnded();
                }
                ActDataChangeSupervision(200);
                Cursor.Current = Cursors.Default;
            }
            catch (System.Runtime.InteropServices.COMException exp)
            {
                OutputLog(LogMessageSeverity.Error, exp.Message);
            }
            catch (Exception exp)
            {
                ErrorLog(exp);
            }
        }

        private static void ShowNumOfStepEnded()
        {
            stepEnd++;
        }

        #region Close RSPaintPP addin
        /// <summary>
        /// A controller disconnect does not release the licence at once. It arms a 1000 ms timer,
        /// and the timer's tick does the release.
        /// </summary>
        private static void myVc_ControllerDisconnected(object r, EventArgs e)
        {
            _TimerClosePP.Interval = 1000;
            _TimerClosePP.Enabled = true;
            _TimerClosePP.Start();
        }


        /// <summary>
        /// The timer is disabled first, so the licence release and the undo clear run once per
        /// disconnect rather than on every interval.
        /// </summary>
        private static void closeAWPP_Tick(object sender, EventArgs e)
        {
            _TimerClosePP.Enabled = false;
            _TimerClosePP.Stop();

            LicenseRelease("Painting_PowerPac");
            UndoStepCLear();
        }

        #endregion close

        /// <summary>
        /// The _DataSupervisionActive flag makes this call idempotent: while it is true, repeated
        /// calls do not subscribe the handlers a second time. It attaches the removal handler to
        /// the station returned by Helper.GetStation and the global PanelObjectChanged handler.
        /// </summary>
        public static void ActDataChangeSupervision(int SupervisionStartDelayTime)
        {
            if (_DataSupervisionActive == false)
            {
                _DataSupervisionActive = true;

                Station stn = Paint.RSPaintPP.Common.Helper.GetStation();
                stn.ProjectObjectRemoved += new ProjectObjectRemovedEventHandler(stationObject_ProjectObjectRemoved);
                ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(ProjectObject_PanelObjectChanged);
                ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
                ProjectObject.ProjectObjectChanged += new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
            }

        }

        private static void stationObject_ProjectObjectRemoved(object sender, ProjectObjectRemovedEventArgs e)
        {
        }

        /// <summary>
        /// Returns the cached expiry date, or "No License found" when validation fails. Calling it
        /// also acquires a session licence through pvLicenseValid.
        /// </summary>
        public static string GetLicenseValidDate()
        {
            if (!pvLicenseValid("Painting_PowerPac", cLicenseVersionNumber, false))
            {
                _ExpirationDate = ("No License found");
            }
            return _ExpirationDate;
        }
        /// <summary>
        /// Acquires a session-held licence for Feature. The expiry date is read, and the
        /// missing-licence warning written, only on the first call, because _LicenseInfoDisplayed
        /// stays true after that. Version appears only in the warning text. Any exception is logged
        /// at information level and the method reports false.
        /// </summary>
        internal static bool pvLicenseValid(string Feature, string Version, bool Keep)
        {
            bool LicRet = false;
            LicenseInformation LicInfo = new LicenseInformation();
            try
            {
                LicRet = LicenseValidator.AcquireLicense(Feature, LicenseHoldType.Session);
                if (LicRet && !_LicenseInfoDisplayed)
                {
                    LicenseValidator.GetLicenseInformation(Feature, ref LicInfo);
                    _ExpirationDate = LicInfo.ExpirationDate.ToShortDateString();
                }
                else if (!_LicenseInfoDisplayed)
                {
                    OutputLog(LogMessageSeverity.Warning, "Paint License Check", "Did Not find license: " + Feature + " " + Version);
                }
                _LicenseInfoDisplayed = true;
                return LicRet;
            }
            catch (Exception e)
            {
                OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PP_NAME"), e.Message);
                return false;
            }
        }

        /// <summary>
        /// Releases the feature licence and clears the cached expiry date. If the release throws,
        /// the error is logged at information level and the date keeps its old value.
        /// </summary>
        static void LicenseRelease(string Feature)
        {
            try
            {
                LicenseValidator.ReleaseLicense(Feature);
                _ExpirationDate = string.Empty;
            }
            catch (Exception e)
            {
                OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PP_NAME"), e.Message);
            }
        }


        /// <summary>
        /// Undoes the subscriptions of data-change supervision. It runs only while supervision is
        /// active, and the flag is cleared before the handlers are detached.
        /// </summary>
        public static void DeactDataChangeSupervision()
        {

            if (_DataSupervisionActive == true)
            {
                _DataSupervisionActive = false;
                ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_ProjectObjectChanged);
                if(stationObject!=null)
                stationObject.ProjectObjectRemoved -= new ProjectObjectRemovedEventHandler(stationObject_ProjectObjectRemoved);
                ProjectObject.ProjectObjectChanged -= new ProjectObjectChangedEventHandler(ProjectObject_PanelObjectChanged);
            }
        }
        /// <summary>
        /// Sets refreshNeeded on every change notification, including the ones ignored below. It
        /// also advances deleteKeyClicked from 1 to 2 so the EditDelete branch can run its
        /// bookkeeping. Changes that belong to objects named RsTempPath are ignored, as are changes
        /// to controllers and mechanisms.
        /// </summary>
        internal static void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            refreshNeeded = true;
            if (deleteKeyClicked == 1)
                deleteKeyClicked = 2;
            //Heuristic: these object changes are to be ignored as the changedobject has invalid info for syncing. Hence skipping them.

            if (e.ChangedObject is Robotics.RobotStudio.Stations.RsInstructionArgument && e.ChangedObject.Parent != null
            && e.ChangedObject.Parent.Parent != null && e.ChangedObject.Parent != null && e.ChangedObject.Parent.Parent != null
            && (e.ChangedObject == null || e.ChangedObject.Parent.Parent.Name == "RsTempPath"))
            {
                return;
            }
            if (e.ChangedObject is Robotics.RobotStudio.Stations.RsInstruction
                && e.ChangedObject.Parent != null
                && e.ChangedObject.Parent != null
                 
                && e.ChangedObject.Parent.Name == "RsTempPath")
            {
                return;
            }
            if (e.ChangedObject is Robotics.RobotStudio.Stations.RsPathProcedure && e.ChangedObject != null
              && e.ChangedObject != null 
              && e.ChangedObject.Name == "RsTempPath")
            {
                return;
            }
            // Changes to controllers, mechanisms and mechanical units return early, before the try
            // block.
            if (e.ChangedObject is Robotics.RobotStudio.Stations.RsIrc5Controller)
            {
                return;
            }
            if (e.ChangedObject is DRAVEVIO.Robotics.RobotStudio.Stations.Mechanism || e.ChangedObject is DRAVEVIO.Robotics.RobotStudio.Stations.RsMechanicalUnit)
            {
                return;

            }
            try
            {
                    // Further checks run only when invokeProjObjOnPlayStop is set and the changed
                    // object's ToString is not "Dummy". Station and RsTask changes then set
                    // refreshNeeded.
                    if (invokeProjObjOnPlayStop == true && !(e.ChangedObject.ToString() == "Dummy"))
                    {
                        if (e.ChangedObject is Robotics.RobotStudio.Stations.Station)
                        {
                            refreshNeeded = true;
                        }
                        else if (e.ChangedObject is Robotics.RobotStudio.Stations.RsTask)
                        {
                            refreshNeeded = true;
                        }
                    }
            }
            catch (Exception exp)
            {
                ErrorLog(exp);
            }
        }

        /// <summary>
        /// Passes instruction changes to AddToModifiedDataList in two cases. The first is a child
        /// added to an instruction's routine argument list, when that instruction still has a
        /// parent. The second is an attribute change on an argument of an instruction whose name
        /// starts with PaintL or SetBrush.
        /// </summary>
        static void RsRoutineArgumentProjectObject(ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is global::RobotStudio.API.Internal.RoutineArgumentList && e.ChangeType == ProjectObjectChangeType.ChildAdded && e.ChangedObject.Parent != null
                            && e.ChangedObject.Parent is Robotics.RobotStudio.Stations.RsInstruction)
            {
                RsInstruction changedInstruction = e.ChangedObject.Parent as RsInstruction;
                if (((ProjectObject)changedInstruction).Parent != null)
                {
                    if (changedInstruction != null)
                        AddToModifiedDataList(changedInstruction, e.ChangeType);
                }
            }
            // to ingore the object change due to updation of targetreference from VC->RS
            if (e.ChangedObject is Robotics.RobotStudio.Stations.RsInstructionArgument && e.ChangeType == ProjectObjectChangeType.AttributesChanged
            && e.ChangedObject.Parent != null && e.ChangedObject.Parent is Robotics.RobotStudio.Stations.RsInstruction)
            {
                RsInstruction changedInstruction = e.ChangedObject.Parent as RsInstruction;
                if (changedInstruction.Name.StartsWith("PaintL") || changedInstruction.Name.StartsWith("SetBrush"))
                {
                    AddToModifiedDataList(changedInstruction, e.ChangeType);
                }
            }
        }
        static void RsPartProjectObject(ProjectObjectChangedEventArgs e)
        {
        }
    }
}
