/*
 * Handles host environment events for the painting ribbon tab: simulator state changes,
 * tool-at-target toggles, ribbon tab switches, commands about to run and just run, command UI
 * updates, disabled-reason lookups and application exit. ExecutingCommand and ExecutedCommand work
 * as a pair. Before a geometry or library import, the station's graphic component count is stored
 * in WorkPieceManager, and after the import the difference picks out the new components. The
 * checkProgramClicked flag is set before the RAPID check command runs and cleared after it.
 * UpdateCommandUI decides Enabled and records a reason through SetDisableReason, which
 * TrackCommandBarControl reads back through GetDisableReason when a disabled control is tracked.
 * Many executed commands end with the same sequence: filter changed objects in PaintStation,
 * update the controller dirty state, then refresh the project browser.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Windows.Forms;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIOInternal.GUISupport;
using System.Xml;
using System.Data.SqlServerCe;

using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;
using Xceed.Wpf.Toolkit;
using System.ServiceModel;
using System.Net.Mime;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public partial class TabPaintingPP
    {
        #region Methods
        /// <summary>
        /// Keeps the full simulation button and the program combo box in step with the simulator
        /// state. The handler does nothing when the simulation button cannot be found.
        /// </summary>
        void Simulator_StateChanged(object sender, EventArgs e)
        {
            //update the tag of the simulate command, so we know if we are playing or not simulating

            CommandBarButton button = CommandBarButton.FromID("Rbn_Full_Simulation_ID");
            if (null != button)
            {
                // Tag becomes true only in the Paused state. Running and every other state store
                // false, so the Tag tells a paused simulation apart from one that is playing or
                // stopped.
                button.Tag = DRAVEVIO.Robotics.RobotStudio.Stations.Simulator.State == DRAVEVIO.Robotics.RobotStudio.Stations.SimulationState.Paused;
                // The caption is copied from whatever button UIHelper returns for simulate play,
                // so both buttons show the same text after each state change.
                button.Caption = UIHelper.GetCmdBarSimulatePlay().Caption;
                CommandBarComboBox programInputBox = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
                // Only Running locks the program selection. Paused and stopped states unlock it,
                // so the program can be switched between runs.
                if (DRAVEVIO.Robotics.RobotStudio.Stations.Simulator.State == DRAVEVIO.Robotics.RobotStudio.Stations.SimulationState.Running)
                {
                    programInputBox.Enabled = false;
                }
                else
                {
                    programInputBox.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Makes the entries of the view-tool-at-target popup act as a radio group that can also be
        /// switched off. The clicked entry toggles, every other entry is unchecked, and then the
        /// ToolInfo in the sender's Tag is shown or hidden according to the resulting checked
        /// state. For example, with entry A checked, clicking A unchecks it and Execute gets false;
        /// clicking B then checks B, leaves A unchecked and passes true.
        /// </summary>
        void toolData_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            CommandBarButton toolData = sender as CommandBarButton;
            CommandBarPopup viewToolAtTarget = CommandBarPopup.FromID("Rbn_ViewToolAtTargetID");

            // When the popup is not found, no checked state changes, and Execute below still runs
            // with the sender's current DefaultChecked.
            if (null != viewToolAtTarget)
            {
                foreach (CommandBarButton toolInfo in viewToolAtTarget.Controls)
                {
                    // Entries are matched to the sender by Id only, not by object identity.
                    if (toolData.Id == toolInfo.Id)
                    {
                        // Both branches invert the flag: true becomes false and false becomes
                        // true.
                        if (toolInfo.DefaultChecked)
                        {
                            toolInfo.DefaultChecked = !toolInfo.DefaultChecked;
                        }
                        else
                        {
                            toolInfo.DefaultChecked = true;
                        }

                        // The sender's checked state is copied from the matching entry, because
                        // the sender's DefaultChecked is the value handed to Execute.
                        toolData.DefaultChecked = toolInfo.DefaultChecked;
                    }
                    else
                    {
                        // Unchecking every non-matching entry keeps at most one entry checked at a
                        // time.
                        toolInfo.DefaultChecked = false;
                    }
                }
            }

            // Tag contains a ToolInfo object
            ViewToolAtTarget.Execute(toolData.Tag as ToolInfo, toolData.DefaultChecked);
        }

        /// <summary>
        /// Runs deferred work when the ribbon tab changes. Flags on PaintStation mark a pending
        /// browser refresh or pending spray fan reload, and that work is done only when the
        /// painting tab becomes active. Switching to Home refreshes the object browser tree.
        /// </summary>
        private void UIEnvironment_ActiveRibbonTabChanged(object sender, EventArgs e)
        {
            if (DRAVEVIO.Robotics.RobotStudio.Stations.Station.ActiveStation != null)
            {
                if (UIEnvironment.ActiveRibbonTab.Id == "PaintingTab")
                {
                    // Each flag is cleared only after its work finishes. If the refresh throws,
                    // the flag stays set and the work is tried again on the next switch to the
                    // painting tab.
                    if (PaintStation.Instance.IsBrowserRefreshNeeded)
                    {
                        UIManager.Instance.RefreshProjectBrowser();
                        PaintStation.Instance.IsBrowserRefreshNeeded = false;
                    }
                    if (PaintStation.Instance.IsSprayFanDocumentsUpdated)
                    {
                        // Reloads spray fans because their documents were marked as updated while
                        // another tab was active.
                        WorkPieceManager.Instance.LoadSprayFans();
                        PaintStation.Instance.IsSprayFanDocumentsUpdated = false;
                    }
                }
            }
            // The object browser window is looked up on every tab change, but it is used only when
            // a station is active and the Home tab is shown.
            IObjectBrowser objBrowser = UIEnvironment.Windows["ObjectBrowser"].Control as IObjectBrowser;
            // The active tab is compared with the Home entry from the RibbonTabs collection using
            // Equals, not with an Id string as for the painting tab.
            if ((Station.ActiveStation != null) && (UIEnvironment.ActiveRibbonTab.Equals(UIEnvironment.RibbonTabs["Home"])))
            {
                objBrowser.TreeView.Refresh(true);
            }
        }

        /// <summary>
        /// Reacts after a host command has run, dispatching on the control Id. There are two
        /// separate if-chains. The one starting at EditDelete is tested for every command,
        /// including those already handled by the first chain.
        /// </summary>
        private void UIEnvironment_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CommandBarControl control = e.Control;
            // Runs before any Id is checked, so it happens after every executed command.
            UIHelper.RemoveClosePowerPacButton();
            // Copy stores the selected paint objects in PasteToClipboard with Copy set to true. It
            // also records the runtime type of the first object in Helper.CopiedNodeType. An empty
            // selection, or a null first object, still sets the Copy flag but leaves the earlier
            // ObjectToPaste and CopiedNodeType in place.
            if (control.Id == "EditCopy")                                
            {
                // Copy button in edit option , we need to override the behavior..so that its is not conflicting with 
                PasteToClipboard.Copy = true;
                if (UIManager.Instance.paintPathBrowser.SelectedPaintObjects.Count > 0 && UIManager.Instance.paintPathBrowser.SelectedPaintObjects[0] != null)
                {
                    List<PaintProjectObject> copiedObj = UIManager.Instance.paintPathBrowser.SelectedPaintObjects;
                    PasteToClipboard.ObjectToPaste = copiedObj;
                    // Only the first selected object's type is recorded. A mixed selection is
                    // described by its first element.
                    Helper.CopiedNodeType = copiedObj[0].GetType();
                }

            }
            else if (control.Id == "EditPaste" || control.Id == "CopyInstructionToPathList" || control.Id == "CreateNewPathWithTargets" || control.Id == "MovePathToTaskList" || control.Id == "CopyPathToTaskList")
            {
                //check the pasted path to controller.

                if (PaintStation.Instance != null && PaintStation.Instance.ActiveTask != null)
                {
                    // Pasting or creating paths and instructions changes task contents. Changed
                    // objects are filtered, the controller dirty state is updated from them, and
                    // the browser is refreshed to show the result. All of this runs only when a
                    // paint station has an active task.
                    PaintStation.Instance.FilterChangedObjects();
                    PaintStation.Instance.ActiveController.UpdateControllerDirtyState();
                    UIManager.Instance.RefreshProjectBrowser();
                }
                
            }
            else if (control.Id == "EditCut")
            {
                // Cut sets Copy to false, which is how PasteToClipboard tells a cut from a copy.
                // Unlike copy, CopiedNodeType is left unchanged.
                PasteToClipboard.Copy = false;
                if (UIManager.Instance.paintPathBrowser.SelectedPaintObjects.Count > 0 && UIManager.Instance.paintPathBrowser.SelectedPaintObjects[0] != null)
                {
                    PasteToClipboard.ObjectToPaste = UIManager.Instance.paintPathBrowser.SelectedPaintObjects;
                }
            }
            else if (control.Id == "MoveInstructionToPathList" ||
                     control.Id == "MoveTargetToWorkobjectList" ||
                     control.Id == "FIRST" ||
                     control.Id == "LAST" ||
                     (control.Id == null && control.Tag is RsInstruction) ||
                     control.Id == "ConvertToMoveC")
            {
                // Same refresh sequence as for paste, but the selection is cleared first. This
                // covers instruction moves, FIRST and LAST, ConvertToMoveC, and controls that have
                // no Id but carry an RsInstruction in their Tag.
                if (PaintStation.Instance != null && PaintStation.Instance.ActiveTask != null)
                {
                    Selection.SelectedObjects.Clear();

                    PaintStation.Instance.FilterChangedObjects();
                    PaintStation.Instance.ActiveController.UpdateControllerDirtyState();
                    UIManager.Instance.RefreshProjectBrowser();
                }
            }
            // Start of the second if-chain, tested independently of the chain above.
            if (control.Id == "EditDelete")
            {
                if (PaintStation.Instance != null && PaintStation.Instance.ActiveTask != null)
                {
                    // robtarget declarations that are no longer used are removed from the active
                    // task before filtering. This keeps the dirty state and the browser in line
                    // with the task after the delete.
                    PaintStation.Instance.ActiveTask.Task.RemoveUnusedDataDeclarations("robtarget");
                    PaintStation.Instance.FilterChangedObjects();
                    PaintStation.Instance.ActiveController.UpdateControllerDirtyState();
                    UIManager.Instance.RefreshProjectBrowser();
                }
            }
            else if (control.Id == STR_ID_RAPIDCHECKPROGRAM)
            {
                // Clears the flag that ExecutingCommand set when the RAPID check command began.
                checkProgramClicked = false;
            }
            else if (control.Id == "ViewDefaultLayout")
            {
                // Resetting to the default layout reloads the paint application's saved window
                // configuration.
                UIManager.Instance.LoadWindowConfiguration();
            }
            else if (control.Id == "FileImportGeometry" || control.Id == "FileImportLibrary")
            {
                // The update Smart components and datapins should not be repeated for already imported files. 
                // Hence the items added after last update are imported
                int iImportedCount = Station.ActiveStation.GraphicComponents.Count - WorkPieceManager.Instance.GraphicalComponentCount;
                // Walks the new components from the end of the collection backwards. For example,
                // with 10 components stored before the import and 13 after, iImportedCount is 3
                // and indices 12, 11 and 10 are visited. A count of zero or less skips the loop.
                // The stored count must come from ExecutingCommand for the same import.
                for (int ii = 1; ii <= iImportedCount; ii++)
                {
                    // Components whose display name starts with MeshModel_, or that are named
                    // SC_SprayFans in any letter case, are skipped as support items of the paint
                    // setup.
                    GraphicComponent rsGraphicComponent = Station.ActiveStation.GraphicComponents[Station.ActiveStation.GraphicComponents.Count - ii];
                    //filtering the model mesh file, SprayFan folder imported as part of Smart components and Virtual TCP
                    if (!rsGraphicComponent.DisplayName.StartsWith("MeshModel_") && !rsGraphicComponent.DisplayName.Equals("SC_SprayFans", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // If this is the first workpiece adding. Set the paint workpiece as true and paint is as visible.
                        if (rsGraphicComponent is Part || rsGraphicComponent is GraphicComponentGroup)
                        {
                            // hasPanelInfo is read before PanelInfo is added, so the
                            // PaintWorkpiece decision below sees the component's original state.
                            bool hasPanelInfo = rsGraphicComponent.Attributes.ContainsAttributeKey("PanelInfo");
                            if (!hasPanelInfo)
                            {
                                // If paint workpiece attribute is not set, We are importing something not using P ribbon
                                rsGraphicComponent.Attributes.Add("PanelInfo", string.Empty);
                            }
                            // On the painting tab, PaintWorkpiece is set to true. Elsewhere it is
                            // set to false only when the component arrived without PanelInfo, so a
                            // component that already carried PanelInfo is left with its existing
                            // attributes.
                            if (DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.ActiveRibbonTab.Id == RibbonTabPainting.Id)
                            {
                                rsGraphicComponent.Attributes.Add("PaintWorkpiece", true);
                            }
                            else if (!hasPanelInfo)
                            {
                                // If paint workpiece attribute is not set, We are importing something not using P ribbon
                                rsGraphicComponent.Attributes.Add("PaintWorkpiece", false);
                            }
                        }
                        // Every component that passes the name filter goes through the panel
                        // browser, not only parts and groups. Only a non-null result is added to
                        // the workpiece collection.
                        PaintWorkpiece paintWorkPiece = UIManager.Instance.paintPanelBrowser.LoadPanelBrowser(rsGraphicComponent);
                        if (paintWorkPiece != null)
                        {
                            WorkPieceManager.Instance.WorkPieceCollection.AddWorkpieceRef(paintWorkPiece);
                        }
                        //to store the collection of imported workpiece for workpiece setup
                        WorkPieceManager.Instance.SetImportedWorpiece(rsGraphicComponent);
                        // Configuration, smart component connections and the IO connections from
                        // XML are applied to each imported component in turn.
                        WorkPieceManager.Instance.UpdateWorkpieceBasedOnConfiguration(rsGraphicComponent);
                        WorkPieceManager.Instance.ConnectSmartComponents(rsGraphicComponent);
                        Helper.UpdateIoConnectionsFromXml();
                        //update the user interface, if the paint application is active.
                        // init will anyways check if paint app is active
                        UIManager.Instance.UpdateShowHideUI();
                        // Update the Workpiece treeview
                        NodeWorkpieces.Instance.RefreshTreeNode();
                        // Because the loop runs from newest to oldest, the component left selected
                        // is the first one added by this import.
                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(rsGraphicComponent);
                    }
                }
            }
            else if (control.Id == "ControllerIOSimulator")
            {
                // Every window whose HelpId marks it as the IO simulator is made visible on the
                // painting tab as well.
                var windows = DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows.Where(x => x.HelpId == "IOSimulatorWindow");
                foreach (var window in windows)
                {
                    window.SetTabVisibility(RibbonTabPainting, true);
                }
            }
            else if (control.Id == UIHelper.GetCmdBarLocalCoordSystem().Id ||
                     control.Id == UIHelper.GetCmdBarWorldCoordSystem().Id ||
                     control.Id == UIHelper.GetCmdBarWorkObjectCoordSystem().Id ||
                     control.Id == UIHelper.GetCmdBarUCSCoordSystem().Id ||
                     control.Id == UIHelper.GetCmdBarToolCoordSystem().Id)
            {
                // The PaintStation's active transform index is taken from the Id of whichever
                // coordinate-system button ran.
                if (PaintStation.Instance != null)
                {
                    PaintStation.Instance.SetActiveTransformIndex(control.Id);
                }
            }
           
            else if (control.Id == "FindMoveInstructionsFromTarget")
            {
                // Selects the move instructions that use the selected targets, in the paint path
                // browser.
                UIManager.Instance.paintPathBrowser.SetInstructionSelection();
            }
            else if (control.Id == "FindTargetsFromMoveInstructions")
            {
                // The reverse of the command above: selects the targets used by the selected move
                // instructions.
                UIManager.Instance.paintPathBrowser.SetTargetSelection();
            }
            else if (control.Id == UIHelper.GetCmdBarPPResetConveyor().Id)
            {
                // Resets the conveyor object that StationHelper finds, but only when a paint
                // station exists.
                if (PaintStation.Instance != null)
                    Helper.ResetConveyorObject(StationHelper.GetConveyor());

            }
            else if (control.Id == "EditRename")
            {
                // The inline rename applies only to a single selection, and only while the
                // painting tab is the active tab or the active non-contextual tab. Paths, targets
                // and joint targets are renamed in the path tree, and component groups in the
                // workpiece tree. Any missing browser or tree object silently skips the rename.
                if (Selection.SelectedObjects.Count == 1)
                {
                    if (Selection.SelectedObjects.OfType<RsPathProcedure>().Any() ||
                        Selection.SelectedObjects.OfType<RsTarget>().Any() ||
                        Selection.SelectedObjects.OfType<RsJointTarget>().Any())
                    {
                        if (UIManager.Instance != null)
                        {
                            if (UIManager.Instance.paintPathBrowser != null)
                            {
                                if (UIManager.Instance.paintPathBrowser.pathTreeView != null)
                                {
                                    if (UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree != null)
                                    {
                                        if (RibbonTabPainting != null &&
                                            (UIEnvironment.ActiveRibbonTab == RibbonTabPainting || UIEnvironment.ActiveNonContextualRibbonTab == RibbonTabPainting))
                                        {
                                            UIManager.Instance.paintPathBrowser.pathTreeView.WpfTree._treeView.RenameSelectedNode();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (Selection.SelectedObjects.OfType<GraphicComponentGroup>().Any())
                    {
                        if (UIManager.Instance != null)
                        {
                            if (UIManager.Instance.paintPanelBrowser != null)
                            {
                                if (UIManager.Instance.paintPanelBrowser.PanelTreeView != null)
                                {
                                    if (UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree != null)
                                    {
                                        if (RibbonTabPainting != null &&
                                            (UIEnvironment.ActiveRibbonTab == RibbonTabPainting || UIEnvironment.ActiveNonContextualRibbonTab == RibbonTabPainting))
                                        {
                                            UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree._treeView.RenameSelectedNode();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (control.Id == "ViewVisible")
            {
                // Copies the host visibility of a single selected graphic component onto the
                // workpiece with the same unique id. The tree is refreshed even when nothing
                // matches.
                GraphicComponent gc = Selection.SelectedObjects.SingleSelectedObject as GraphicComponent;
                if (gc != null)
                {
                    PaintWorkpiece workpiece = WorkPieceManager.Instance.WorkPieceCollection.WorkpieceRefs.FirstOrDefault(x => x.WorkPieceUniqueId == gc.UniqueId);
                    if (workpiece != null)
                    {
                        workpiece.Visible = gc.Visible;
                    }
                }
                NodeWorkpieces.Instance.RefreshTreeNode();                
            }
        }

        /// <summary>
        /// Runs before a host command executes, preparing state that ExecutedCommand or later steps
        /// rely on.
        /// </summary>
        private void UIEnvironment_ExecutingCommand(object sender, ExecutingCommandEventArgs e)
        {
            CommandBarControl control = e.Control;
            //If user removes the checker program manually last run anyway is allowed, it should remove the flag then            

            if (control.Id == STR_ID_RAPIDCHECKPROGRAM)
                checkProgramClicked = true;            

            // Before a delete, each selected graphic component is removed from the panel browser
            // together with its workpiece setup. The first selected object that is not a graphic
            // component ends the whole handler. For example, with a part followed by a target
            // selected, the part is processed and then the handler returns.
            if (control.Id == "EditDelete") //Check if it is perforome
            {
                foreach (Object obj in Selection.SelectedObjects)
                {
                    GraphicComponent rsGraphicComponent = obj as GraphicComponent;
                    if (rsGraphicComponent == null) // Return if delete function is called by the other command rather than the button
                    {
                        return;
                    }
                    // The imported workpiece's setup is disposed of directly here instead of
                    // through the undo stack.
                    if (rsGraphicComponent == WorkPieceManager.Instance.ImportedWorkpiece)
                    {
                        // If the workpiece is removed from the graphics browser, its setup should also be removed
                        // Setup removal is directly called as deleted activity is not recorded in the stack
                        WorkPieceManager.Instance.DisposeImportedWorkpiece();
                    }
                    // The panel XML attributes are rewritten after each component is removed, so
                    // they reflect the deletion so far.
                    UIManager.Instance.paintPanelBrowser.DeleteWorkpiece(rsGraphicComponent, true);
                    //update the panel info in xml
                    PanelXmlHelper.AddPanelInfoAsAttributes();
                    // If Collision Zone is associated to the delted Workpiece, show RWH to get user confirmation
                    WorkpieceSetup workpieceSetup = WorkPieceManager.Instance.GetWorkpieceSetup(rsGraphicComponent);
                    // A missing setup skips to the next selected component.
                    if (workpieceSetup == null)
                    {
                        continue;
                    }
                    // The setup is passed by ref, so GetAssociatedCollisionSets may replace it.
                    // The Remove below works on whatever it holds afterwards.
                    List<CollisionSetup> associatedCollisionSets = GetAssociatedCollisionSets(ref workpieceSetup);
                    // A null collision list skips to the next selected component.
                    if (associatedCollisionSets == null)
                    {
                        continue;
                    }
                    // For each collision setup tied to the workpiece, one information message is
                    // logged if a CollisionSet with the same unique id is also selected. The break
                    // stops a second message for the same setup.
                    foreach (CollisionSetup collisionSetup in associatedCollisionSets)
                    {
                        foreach (Object selectedObject in Selection.SelectedObjects)
                        {
                            if ((selectedObject is CollisionSet) && ((selectedObject as CollisionSet).UniqueId == collisionSetup.CollisionUniqueId))
                            {
                                Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_DELETE_COLLISION_SET"), collisionSetup.Name, workpieceSetup.Name));
                                break;
                            }
                        }
                    }
                    // Delete the workpiece setup
                    WorkPieceManager.Instance.WorkPieceSetups.Remove(workpieceSetup);
                }
            }
            else if (control.Id == "FileImportGeometry" || control.Id == "FileImportLibrary")
            {
                // Count of total graphical components before importing the geometries. 
                WorkPieceManager.Instance.GraphicalComponentCount = PaintStation.Instance.Station.GraphicComponents.Count;
            }
        }

        /// <summary>
        /// Saves the window configuration on exit. Any exception is swallowed and the cancel flag
        /// is never touched, so a failed save cannot stop the application from closing.
        /// </summary>
        void UIEnvironment_Exiting(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                UIManager.Instance.SaveWindowConfiguration();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Supplies the disabled reason only for controls that are disabled and have an Id. The
        /// reason comes from what UpdateCommandUI stored through SetDisableReason. Errors are
        /// logged, not thrown.
        /// </summary>
        private void UIEnvironment_TrackCommandBarControl(object sender, TrackCommandBarControlEventArgs e)
        {
            try
            {
                if (null == e)
                    return;

                if (e.Enabled)
                    return;

                if (null == e.Id)
                    return;

                e.DisabledReason = GetDisableReason(e.Id);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        private void UIEnvironment_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            try
            {
                // Step and Stop are disabled only when no paint station exists. Otherwise Enabled
                // stays as the host set it.
                if (e.Id == "SimulationStep")
                {
                    if (null == PaintStation.Instance)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                    }
                }
                else if (e.Id == "SimulationStop")
                {
                    if (null == PaintStation.Instance)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                    }
                }
                else if (e.Id == "CMD_ID_QUICK_SIMULATE")
                {
                    // Quick simulate starts from the simulate button's enabled state. Four checks
                    // then run in order: no station or no controllers, basic feature mode, a
                    // running simulation, and a missing conveyor record. The first failing check
                    // sets the reason. For example, with no controllers the reason is the
                    // no-controller message, even if a simulation is also running.
                    // activeController is null when there is no station, but it is used only in
                    // the last check, which that case never reaches.
                    PaintController activeController = PaintStation.Instance?.ActiveController;
                    CommandBarButton cmdBarButtonSimulate = UIHelper.GetCmdBarSimulatePlay();
                    if (cmdBarButtonSimulate != null)
                    {
                        e.Enabled = cmdBarButtonSimulate.IsEnabled;
                    }
                    if (null == PaintStation.Instance || PaintStation.Instance.Controllers.Count == 0)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                    }
                    else if (UIManager.Instance.GetFeatureMode(PaintStation.Instance.ActiveController).Equals(FeatureMode.Basic))
                    {
                        SetDisableReason(e.Id, string.Format("{0},{1}", ResManager.GetString("MSG_COMMAND_DISABLE"), ResManager.GetString("MSG_SHOPFLOOR_PARTIAL_FEATURES_NOT_AVAILABLE")));
                        e.Enabled = false;
                    }
                    else if (Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                    }
                    else if (!IsConveyorRecordExistForSelectedModule(activeController))
                    {
                        e.Enabled = false;
                        SetDisableReason(e.Id, ResManager.GetString("CONVEYOR_DATA_NOT_EXIST"));
                    }

                }
                else if (e.Id == "FileDisconnectLibrary")
                {
                    CommandBarPopup cmdBarPopupAssociateCollSet = CommandBarPopup.FromID("AssociateCollisionSets");
                    if (null != cmdBarPopupAssociateCollSet)
                    {
                        // The collision set popup takes the opposite state of
                        // FileDisconnectLibrary. When disconnect is enabled the popup is disabled,
                        // and its child buttons follow through the switch below.
                        cmdBarPopupAssociateCollSet.Enabled = e.Enabled ? CommandBarPopupEnableMode.OnDisabled : CommandBarPopupEnableMode.OnEnabled;

                        switch (cmdBarPopupAssociateCollSet.Enabled)
                        {
                            case CommandBarPopupEnableMode.OnDisabled:
                                {
                                    // Disable all dropdown menu of the dock
                                    foreach (CommandBarButton cmdBarCtrlInPopup in cmdBarPopupAssociateCollSet.Controls)
                                    {
                                        cmdBarCtrlInPopup.DefaultEnabled = false;
                                    }
                                    break;
                                }
                            case CommandBarPopupEnableMode.OnEnabled:
                                {
                                    // Enable all dropdown menus of the dock
                                    foreach (CommandBarButton cmdBarCtrlInPopup in cmdBarPopupAssociateCollSet.Controls)
                                    {
                                        cmdBarCtrlInPopup.DefaultEnabled = true;
                                    }
                                    break;
                                }
                        }
                        // A non-premium license disables the popup after the switch. The child
                        // buttons keep the DefaultEnabled value the switch gave them.
                        if (!UIManager.Instance.IsLicensePremium())
                        {
                            SetDisableReason(cmdBarPopupAssociateCollSet.Id, ResManager.GetString("FeatureNotAvailable"));
                            cmdBarPopupAssociateCollSet.Enabled = CommandBarPopupEnableMode.OnDisabled;
                        }
                    }
                }
                else if (e.Id == "EditDelete" || e.Id == "EditCopy" || e.Id == "EditPaste" || e.Id == "EditCut")
                {
                    // Because && binds tighter than ||, this reads as (painting tab active, a
                    // graphic component or group selected, and a workpiece or panel node in the
                    // panel browser) OR (an instruction or path selected while IsMoveToExecuting).
                    // So the first part alone disables the edit commands, whatever
                    // IsMoveToExecuting holds.
                    if (UIEnvironment.ActiveRibbonTab.Id == RibbonTabPainting.Id && ((Selection.SelectedObjects.OfType<GraphicComponent>().Any() || Selection.SelectedObjects.OfType<GraphicComponentGroup>().Any()) && (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodeWorkpiece>().Any() || UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Any())) || (Selection.SelectedObjects.OfType<RsInstruction>().Any() || Selection.SelectedObjects.OfType<RsPathProcedure>().Any())
                        &&
                        IsMoveToExecuting)
                    {
                        e.Enabled = false;
                        SetDisableReason(e.Id, ResManager.GetString("MSG_CMD_COMMANDS_DISABLED"));
                    }
                    else
                    {
                        // The stored reason is cleared, but Enabled is left as the host set it.
                        SetDisableReason(e.Id, string.Empty);
                    }
                }
                else if (e.Id == "RemoveWorkpiece_ID")
                {
                    // Removing a workpiece is allowed only on the painting tab.
                    if (UIEnvironment.ActiveRibbonTab.Id != RibbonTabPainting.Id)
                    {
                        e.Enabled = false;
                        SetDisableReason(e.Id, ResManager.GetString("MSG_CMD_COMMANDS_ENABLED"));
                    }
                }
                else if (e.Id == "PastePanel_ID")
                {
                    // Pasting a panel needs the painting tab and at least one copied panel
                    // reference. The empty-clipboard case stores an empty reason.
                    if (UIEnvironment.ActiveRibbonTab.Id != RibbonTabPainting.Id)
                    {
                        e.Enabled = false;
                        SetDisableReason(e.Id, ResManager.GetString("MSG_CMD_COMMANDS_ENABLED"));
                    }
                    else if (UIManager.Instance.WorkrpiecePanelHandler.copiedPanelsReference.Count == 0)
                    {
                        e.Enabled = false;
                        SetDisableReason(e.Id, string.Empty);
                    }
                }
                else if (e.Id == "Rbn_Panel_Create_ID" || e.Id == "AssociateProcedure")
                {
                    // Off the painting tab, when the single selected graphic component is a child
                    // instance of any conveyor object, both the command and the collision set
                    // popup are disabled.
                    if (UIEnvironment.ActiveRibbonTab.Id != RibbonTabPainting.Id)
                    {
                        CommandBarPopup popup = CommandBarPopup.FromID("AssociateCollisionSets");
                        var conveyorObjs = StationHelper.GetConveyor()?.ConveyorObjects;
                        GraphicComponent targetObj = Selection.SelectedObjects.SingleSelectedObject as GraphicComponent;
                        if (targetObj != null && conveyorObjs != null)
                        {
                            foreach (ConveyorObject conveyorObj in conveyorObjs)
                            {
                                if (conveyorObj.ChildInstances.Contains(targetObj))
                                {
                                    e.Enabled = false;
                                    SetDisableReason(e.Id, ResManager.GetString("MSG_CMD_COMMANDS_ENABLED"));
                                    if (popup != null)
                                    {
                                        popup.Enabled = CommandBarPopupEnableMode.OnDisabled;
                                        SetDisableReason(popup.Id, ResManager.GetString("MSG_CMD_COMMANDS_ENABLED"));
                                    }
                                }
                            }
                        }
                    }
                }
                //set the disable reason for Hidden features
                if (UASManager.Instance.HiddenFeatures != null)
                {
                    // Hidden features are checked last for every Id, so they override whatever the
                    // branches above decided.
                    if (UASManager.Instance.HiddenFeatures.FirstOrDefault(ctl => ctl.Id == e.Id) != null)
                    {
                        e.Enabled = false;
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_UAS"));
                    }
                }
            }
            catch (Exception )
            {
                // An exception is logged at debug level, and Enabled keeps whatever value was set
                // before the failure.
                Helper.OutputLogDebug("Failed enabling/disabling button");
            }
        }
        #endregion
    }
}
