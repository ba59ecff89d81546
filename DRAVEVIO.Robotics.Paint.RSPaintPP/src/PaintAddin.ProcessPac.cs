/*
 * Manages the paint add-in's lifecycle and its reactions to host events. OpenProcessPac builds the
 * controller wrapper, ribbon tab and browser and property windows, then subscribes static handlers
 * to undo, ribbon, command, simulator, controller-manager and station events; CloseProcessPac
 * undoes this and disposes the wrapper, so it must follow a successful open. The handlers share
 * static state: pressing Delete stores the targets of the selected move instructions in
 * lstRsTargets, and a later path-deleted change removes them from the active task. A simulation
 * start creates a cycle time analyser and a pause reports on it and closes it; controller add or
 * remove only raises refresh flags.
 */
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintThickness;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualFluidDevice;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ppSupport;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    /// <summary>
    /// AddIn solution for Paint Program Engineering Software
    /// </summary>
    public partial class PaintAddin : HostedAddInBase
    {
        /// <summary>
        /// Gets or sets the RS controller information.
        /// </summary>
        /// <value>
        /// The RS controller information.
        /// </value>
        internal static PpRsControllerInfo RsControllerInformation
        {
            // When the browser has an active tab view, the getter looks the controller up from the
            // root node of that tree and overwrites the stored field, so a value given to the
            // setter is only returned after the same lookup replaces it; with no browser window,
            // no controls or no active tab view it returns null.
            get
            {
                if (BrowserToolWindow != null)
                {
                    if (BrowserToolWindow.Control.Controls.Count > 0)
                    {
                        PpBrowser browser = null;
                        browser = BrowserToolWindow.Control.Controls[0] as PpBrowser;
                        if (browser != null)
                        {
                            if (browser.ActiveTabView != null)
                            {
                                // The first root node of the active tab is expected to be the
                                // system node that holds the controller.
                                TreeNode node = browser.ActiveTabView.Nodes[0];
                                NodeSystem paintSystem = node as NodeSystem;
                                // FindRsControllerInfo is given the node's RsNode cast to
                                // RsIrc5Controller, so a non-controller RsNode is passed as null.
                                rsControllerInfo = myVc.RsVirtControllers.FindRsControllerInfo(paintSystem.RsNode as RsIrc5Controller);
                                return rsControllerInfo;
                            }
                            return null;
                        }
                        return null;
                    }
                    return null;
                }
                return null;
            }
            set { rsControllerInfo = value; }
        }

        /// <summary>
        /// Closes the advanced properties tool window in the same way as
        /// RemovePropertiesToolWindow: dispose the hosted control, hide the window, detach it from
        /// the environment and clear the field, so a second call does nothing.
        /// </summary>
        private static void RemoveAdvancePropertiesToolWindow()
        {
            if (AdvancePropertiesToolWindow != null)
            {
                (AdvancePropertiesToolWindow.Control as UserControl)?.Dispose();
                AdvancePropertiesToolWindow.Visible = false;
                UIEnvironment.Windows.Remove(AdvancePropertiesToolWindow);
                // Clearing the field is what lets the null check above turn repeated calls into
                // no-ops.
                AdvancePropertiesToolWindow = null;
            }
        }

        /// <summary>
        /// Remove the tool window for properties if exists
        /// </summary>
        public static void RemovePropertiesToolWindow()
        {
            if (PropertiesToolWindow != null)
            {
                (PropertiesToolWindow.Control as UserControl)?.Dispose();
                PropertiesToolWindow.Visible = false;
                UIEnvironment.Windows.Remove(PropertiesToolWindow);
                // Nulling the field also makes OpenProcessPac skip SetTabVisibility for this
                // window until it is created again.
                PropertiesToolWindow = null;
            }
        }

        /// <summary>
        /// OpenProcessPac                
        /// </summary>
        /// <returns>bool</returns>
        bool OpenProcessPac()
        {
            try
            {
                // Each open gets a new document window service, which CloseProcessPac later uses
                // to close every paint document window.
                service = new DRAVEVIO.Robotics.RSPaintPP.Functionality.DocumentWindowService();
                vcList.Clear();
                // _PP_Loading stays true only while the controller data is read, and the catch
                // block resets it as well, so a failure cannot leave the flag set.
                _PP_Loading = true;

                AppSettings = new AppSettings();

                // The VC wrapper is created only once and reused on later opens, so
                // ControllerDisconnected is attached just once and never stacked.
                if (myVc == null)
                {
                    myVc = new VC();
                    myVc.ControllerDisconnected += myVc_ControllerDisconnected;
                }
                myVc.UpdateController();
                myVc.UpdateControllerInfo();

                _PP_Loading = false;
            }
            catch
            {
                _PP_Loading = false;
                // Returning here means a controller failure leaves no ribbon tab, timer or event
                // subscriptions in place.
                return false;
            }

            //Close timer.
            _TimerClosePP = new System.Windows.Forms.Timer();
            // The close timer starts disabled; closeAWPP_Tick runs only after some other code
            // enables it.
            _TimerClosePP.Enabled = false;
            _TimerClosePP.Tick += new EventHandler(closeAWPP_Tick);

            _ObjectChangedDatas = new PpObjectChangedDatas();
            _ModifyDatas = new PpModifiedDatas();

            tabPaintingPP = new TabPaintingPP();
            // The ribbon tab must exist before the tool windows are made visible on it, because
            // its Id is passed to SetTabVisibility below.
            tabPaintingPP.InitTab();
            AddBrowserViews();
            browserWindow.TabEnter();
            closeAllPaintDocumentWindows = false;
            if (BrowserToolWindow != null)
                BrowserToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPainting.Id, true);
            if (PropertiesToolWindow != null)
                PropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPainting.Id, true);
            if (AdvancePropertiesToolWindow != null)
                AdvancePropertiesToolWindow.SetTabVisibility(tabPaintingPP.RibbonTabPainting.Id, true);

            // The brush signal and program pointer subscriptions happen before the flag is set, so
            // CloseProcessPac releases them only if this open got this far.
            IntializeA1BrushSignal();
            IntializeProgramPointerChangedHandlers();
            eventHandlersAssigned = true;

            Project.UndoContext.Redone += new EventHandler(UndoContext_Redone);
            Project.UndoContext.Undone += new EventHandler(UndoContext_Undone);

            UIEnvironment.ActiveRibbonTabChanged += new EventHandler(UIEnvironment_ActiveRibbonTabChanged);
            UIEnvironment.ActiveRibbonTabChanging += new EventHandler(UIEnvironment_ActiveRibbonTabChanging);
            UIEnvironment.ExecutedCommand += new ExecutedCommandEventHandler(UIEnvironment_ExecutedCommand);
            UIEnvironment.UpdateCommandUI += new UpdateCommandUIEventHandler(UIEnvironment_UpdateCommandUI);
            Simulator.StateChanged += new EventHandler(Simulator_StateChanged);
            UIEnvironment.TrackCommandBarControl += new TrackCommandBarControlEventHandler(UIEnvironment_TrackCommandBarControl);
            UIEnvironment.ExecutingCommand += new ExecutingCommandEventHandler(UIEnvironment_ExecutingCommand);

            ControllerManager.ControllerAdded += new ControllerReferenceChangedEventHandler(ControllerManager_ControllerAdded);
            ControllerManager.ControllerRemoved += new ControllerReferenceChangedEventHandler(ControllerManager_ControllerRemoved);

            if (Project.ActiveProject != null)
            {
                Project prj = Project.ActiveProject;
                if (prj is Station)
                {
                    Station station = (Station)prj;
                    // Saving and closing are hooked only when the active project is a station; for
                    // any other project type the paint data is never written on save.
                    station.Saving += new SavingProjectEventHandler(prj_Saving);
                    station.Closed += new EventHandler(stn_Closed);
                    Selection.SelectedObjects.Clear();
                }
            }
            // Temporary conveyor graphics from earlier work are removed as the last step of a
            // successful open.
            RSPaintPP.Functionality.Conveyor.ConveyorFunctions.DeleteTemporaryGraphics();
            return true;
        }

        /// <summary>
        /// Each time the simulation enters Running a new analyser window is created and shown. On
        /// Paused a report is made only if the browser's job queue exists, and the analyser is then
        /// closed and disposed. Other states are ignored.
        /// </summary>
        private static void Simulator_StateChanged(object sender, EventArgs e)
        {
            if (Simulator.State == SimulationState.Running)
            {
                if (_cycleTimeAnalyser != null)
                {
                    _cycleTimeAnalyser.Close();
                    _cycleTimeAnalyser.Dispose();
                }
                _cycleTimeAnalyser = new CycleTimeAnalyser();
                _cycleTimeAnalyser.Show();
            }
            else if (Simulator.State == SimulationState.Paused)
            {
                // The report is made before Close and Dispose, because after that the analyser can
                // no longer be used.
                if (PpBrowser.jobQueue != null && _cycleTimeAnalyser != null)
                {
                    _cycleTimeAnalyser.CreateNewreport();
                }
                if (_cycleTimeAnalyser != null)
                {
                    _cycleTimeAnalyser.Close();
                    _cycleTimeAnalyser.Dispose();
                    _cycleTimeAnalyser = null;
                }
            }
        }

        /// <summary>
        /// Records the Id of the tab that is about to lose focus, so the tab-changed handler can
        /// see which tab was active before.
        /// </summary>
        void UIEnvironment_ActiveRibbonTabChanging(object sender, EventArgs e)
        {
            lastActiveRibbonTabID = UIEnvironment.ActiveRibbonTab.Id;
        }
        /// <summary>
        /// Removing a controller only raises flags; the actual refresh is left to whatever code
        /// reads controllersAddedRemoved and refreshNeeded.
        /// </summary>
        static void ControllerManager_ControllerRemoved(object sender, ControllerReferenceChangedEventArgs e)
        {
            controllersAddedRemoved = true;
            refreshNeeded = true;
        }

        /// <summary>
        /// Handled the same way as a removal: both flags are set and no other work is done here.
        /// </summary>
        static void ControllerManager_ControllerAdded(object sender, ControllerReferenceChangedEventArgs e)
        {
            controllersAddedRemoved = true;
            refreshNeeded = true;
        }

        /// <summary>
        /// Runs before the station is written. Undo steps are cleared, panel profile data is added
        /// as attributes on the paint graphic components, and the thickness handler, if present,
        /// saves its profile data. Any exception is logged as an error and not rethrown, so the
        /// save itself still goes ahead.
        /// </summary>
        static void prj_Saving(object sender, SavingProjectEventArgs e)
        {
            try
            {
                UndoStepCLear();
                // Attribute the profile data to the Paint GraphicsComponent Objects.
                PanelSerialization.AddPanelInfoAsAttributes();
                if (ptsHandler != null)
                {
                    ptsHandler.SaveProfileDataToStation();
                }
            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage("Unable to Save Paint Program: More Details:" + ex.ToString(), LogMessageSeverity.Error));
            }
        }

        /// <summary>
        /// Runs before the host executes a command and reacts to four command Ids. Delete records
        /// the selected browser nodes and the targets of the selected move instructions. Sync
        /// Station attaches the path-change listener. Simulation play resets virtual fluid device
        /// data. File close releases the brush signal and program pointer subscriptions.
        /// </summary>
        static void UIEnvironment_ExecutingCommand(object sender, ExecutingCommandEventArgs e)
        {
            CommandBarControl cbControl = e.Control;
            //What to do the in APF if a Delete key is pressed
            if (cbControl.Id == "EditDelete")
            {
                // The active tab Id and the paint tab key are both passed through the resource
                // manager and compared, so other ribbon tabs do not record the browser selection.
                if (ResManager.GetString(UIEnvironment.ActiveRibbonTab.Id) == ResManager.GetString("PAINT_RIBBON_TAB_NAME")) // NOTE:: Check if the tab in activeTab is Paint if its another tab leave it be.
                {
                    deleteKeyClicked = 1;
                    PpBrowser browser = null;
                    // This assumes the browser tool window exists and holds the PpBrowser as its
                    // first control when the paint tab is active.
                    browser = BrowserToolWindow.Control.Controls[0] as PpBrowser;
                    selectedNode = browser.ActiveTabView.SelectionList;
                }

                // Targets are collected on every Delete, not only on the paint tab, so they can be
                // removed once the owning path reports its deletion.
                lstRsTargets.Clear();
                foreach (object item in Selection.SelectedObjects)
                {
                    if (item is RsMoveInstruction)
                    {
                        lstRsTargets.Add(RSPaintPP.Common.Helper.GetTargetFromInstruction(item as RsInstruction));
                    }
                }
                // Removing before adding keeps exactly one subscription: five Delete presses still
                // call the handler once per change, not five times.
                ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged1;
                ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged1;
            }
            //What to do the in APF if a Sync Station is clicked to Create the Graphics Component.
            else if (cbControl.Id == "RIBBON_SYNC_STATION")
            {
                ProjectObject.ProjectObjectChanged -= ProjectObject_ProjectObjectChanged1;
                ProjectObject.ProjectObjectChanged += ProjectObject_ProjectObjectChanged1;
            }
            else if (cbControl.Id == "SimulationPlay")
            {
                if (vfd == null)
                {
                    vfd = new VirtualFluidDeviceReport();
                }

                // Every simulation start resets the fluid device data; the report object is
                // created on the first start and then reused.
                vfd.ResetVFD_Data();
            }
            else if (cbControl.Id == "FileClose")
            {
                UnIntializeA1BrushSignal();
                UnIntializeProgramPointerChangedHandlers();
            }
        }
        /// <summary>
        /// Collects every changed path procedure once in pathsList. When the change is a deletion,
        /// all targets captured at the last Delete command are removed from the active task and the
        /// list is emptied, so a second deleted path within the same command removes nothing more.
        /// </summary>
        static void ProjectObject_ProjectObjectChanged1(object sender, ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is RsPathProcedure)
            {
                RsPathProcedure path = (RsPathProcedure)e.ChangedObject;
                if (pathsList == null)
                    pathsList = new List<RsPathProcedure>();

                if (!pathsList.Contains(path))
                    pathsList.Add(path);

                if (e.ChangeType == ProjectObjectChangeType.Deleted)
                {
                    if ((lstRsTargets != null) && (lstRsTargets.Count > 0))
                    {
                        foreach (RsTarget item in lstRsTargets)
                        {
                            // Targets are removed from the active station's active task, whichever
                            // task they were taken from.
                            Station.ActiveStation.ActiveTask.Targets.Remove(item);
                        }
                        lstRsTargets.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Keeps browser nodes in step with edits in the host. Graphic component group changes are
        /// passed on, and a change to the X, Y or Z argument of a valid SetBrush instruction is
        /// copied into the matching node's axis value before the node text is refreshed.
        /// </summary>
        static void ProjectObject_PanelObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is GraphicComponentGroup)
            {
                RsGraphicComponentGroupProjectObject(e);
            }
            else if (e.ChangedObject is RsInstructionArgument)
            {
                RsInstructionArgument argument = e.ChangedObject as RsInstructionArgument;
                if (e.ChangedObject.Parent is RsActionInstruction)
                {
                    RsActionInstruction actionInstruction = e.ChangedObject.Parent as RsActionInstruction;
                    if (Common.Helper.IsValidSetbrush(actionInstruction))
                    {
                        NodeSetBrush node = (Common.Helper.GetNodeFromUniqueId(e.ChangedObject.Parent.UniqueId)) as NodeSetBrush;
                        switch (e.ChangedObject.Name)
                        {
                            case "X":
                                // Disabled arguments leave the node's earlier value as it was;
                                // only enabled ones are copied.
                                if (argument.Enabled)
                                {
                                    // An empty or null value becomes 0; otherwise
                                    // Convert.ToDecimal parses it with the invariant culture, so
                                    // "12.5" gives 12.5 whatever the system's decimal separator.
                                    node.XMajorAxis = !string.IsNullOrEmpty(argument.Value) ? Convert.ToDecimal(argument.Value, System.Globalization.CultureInfo.InvariantCulture) : new decimal(0);
                                }
                                break;
                            case "Y":
                                if (argument.Enabled)
                                {
                                    node.YMajorAxis = !string.IsNullOrEmpty(argument.Value) ? Convert.ToDecimal(argument.Value, System.Globalization.CultureInfo.InvariantCulture) : new decimal(0);
                                }
                                break;
                            case "Z":
                                if (argument.Enabled)
                                {
                                    node.ZMajorAxis = !string.IsNullOrEmpty(argument.Value) ? Convert.ToDecimal(argument.Value, System.Globalization.CultureInfo.InvariantCulture) : new decimal(0);
                                }
                                break;
                        }
                        // The text is refreshed even when the changed argument was none of X, Y or
                        // Z.
                        node.Text = actionInstruction.DisplayName;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes to the A1Brush IO signal on every controller of the active station that has
        /// an information stream and is in the Started state. Controllers that start later are not
        /// subscribed until this runs again.
        /// </summary>
        private static void IntializeA1BrushSignal()
        {
            Station station = Project.ActiveProject as Station;
            if (station != null)
            {
                RsIrc5ControllerCollection controllers = station.Irc5Controllers;
                string signalName = "A1Brush";
                foreach (RsIrc5Controller rsIrc5Controller in controllers)
                {
                    InformationStream ioStream = rsIrc5Controller.InformationStream;
                    if ((ioStream != null) && (rsIrc5Controller.SystemState == SystemState.Started))
                    {
                        // The shared _ioStreamGuid identifies this subscription, so
                        // UnIntializeA1BrushSignal must use the same Guid to release it.
                        ioStream.SubscribeIOSignal(_ioStreamGuid, signalName);
                        ioStream.EventsAvailable += new InformationStreamEventHandler(Stream_EventsAvailable);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors IntializeA1BrushSignal. It applies the same Started-state filter, so a
        /// controller that has stopped since then keeps its subscription. Exceptions are logged
        /// rather than thrown, because this also runs from CloseProcessPac and on file close.
        /// </summary>
        private static void UnIntializeA1BrushSignal()
        {
            try
            {
                Station station = Project.ActiveProject as Station;
                if (station != null)
                {
                    RsIrc5ControllerCollection controllers = station.Irc5Controllers;
                    foreach (RsIrc5Controller rsIrc5Controller in controllers)
                    {
                        InformationStream ioStream = rsIrc5Controller.InformationStream;
                        if ((ioStream != null) && (rsIrc5Controller.SystemState == SystemState.Started))
                        {
                            ioStream.UnsubscribeIOSignals(_ioStreamGuid);
                            // A new delegate still detaches the handler, because delegates compare
                            // equal by method and target, and for a static method the target is
                            // null.
                            ioStream.EventsAvailable -= new InformationStreamEventHandler(Stream_EventsAvailable);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// CloseProcessPac                
        /// </summary>
        /// <returns>void</returns>
        internal static void CloseProcessPac()
        {
            try
            {
                // _PP_UnLoading is true during teardown, and the finally block resets it even if a
                // step below throws.
                _PP_UnLoading = true;
                htProgramAssociations.Clear();
                HtProgramProcedure.Clear();
                if (browserWindow != null)
                {
                    // Tree views are unsubscribed from selection events before the windows are
                    // removed, so no selection callbacks reach views that are being disposed.
                    foreach (TabPage page in browserWindow.TabCtrl.TabPages)
                    {
                        MultiSelectionTreeView treeView = page.Controls[0] as MultiSelectionTreeView;
                        if (treeView != null)
                        {
                            treeView.UnsubscribeSelectionEvent();
                        }
                    }
                }
                RemovePropertiesToolWindow();
                RemoveAdvancePropertiesToolWindow();
                RemoveBrowserView();
                TreeViewNodeData.NodeWorkpieces.Instance.ClearInstance();
                if (_cycleTimeAnalyser != null)
                {
                    _cycleTimeAnalyser.Dispose();
                    _cycleTimeAnalyser = null;
                }
                CommandBarContextPopup conveyorPopup = UIEnvironment.GetContextMenu(typeof(DRAVEVIO.Robotics.RobotStudio.Stations.Conveyor));
                if (conveyorPopup != null)
                {
                    // The conveyor context menu entry is removed only if present, so a menu
                    // without it is left unchanged.
                    if (conveyorPopup.Controls.Contains("ModifySyncSwitchOffset"))
                    {
                        conveyorPopup.Controls.Remove("ModifySyncSwitchOffset");
                    }
                }
                Project.UndoContext.Redone -= new EventHandler(UndoContext_Redone);
                Project.UndoContext.Undone -= new EventHandler(UndoContext_Undone);
                UIEnvironment.ActiveRibbonTabChanged -= new EventHandler(UIEnvironment_ActiveRibbonTabChanged);
                UIEnvironment.ExecutedCommand -= new ExecutedCommandEventHandler(UIEnvironment_ExecutedCommand);
                UIEnvironment.UpdateCommandUI -= new UpdateCommandUIEventHandler(UIEnvironment_UpdateCommandUI);
                UIEnvironment.TrackCommandBarControl -= new TrackCommandBarControlEventHandler(UIEnvironment_TrackCommandBarControl);
                UIEnvironment.ExecutingCommand -= new ExecutingCommandEventHandler(UIEnvironment_ExecutingCommand);
                Simulator.StateChanged -= new EventHandler(Simulator_StateChanged);
                ControllerManager.ControllerAdded -= new ControllerReferenceChangedEventHandler(ControllerManager_ControllerAdded);
                ControllerManager.ControllerRemoved -= new ControllerReferenceChangedEventHandler(ControllerManager_ControllerRemoved);
                tabPaintingPP.UninitTab();
                // The flag guards against releasing subscriptions that a failed open never made.
                if (eventHandlersAssigned)
                {
                    UnIntializeA1BrushSignal();
                    UnIntializeProgramPointerChangedHandlers();
                }
                _PP_UnLoading = false;
                // closeAllPaintDocumentWindows is set before the service closes the paint document
                // windows.
                closeAllPaintDocumentWindows = true;
                service.CloseAllPaintDocumentWindows();
                DeactDataChangeSupervision();
                // The controller wrapper is disposed and cleared, so the next OpenProcessPac
                // creates a new one and subscribes to its disconnect event again.
                if (myVc != null)
                {
                    myVc.Dispose();
                    myVc = null;
                }
            }
            catch (Exception objException)
            {
                ErrorLog(objException);
            }
            finally
            {
                _PP_UnLoading = false;
                // invokeProjectObjectChange is always reset, whether teardown completed or threw.
                invokeProjectObjectChange = false;
            }
        }

        /// <summary>
        /// Remove node object in browser recursively
        /// </summary> 
        /// <returns>void</returns>
        private static void RemoveAllChildrenRecursively(PaintInstructionNode node)
        {
            // Walking backward keeps the indices of unvisited children valid as nodes are removed;
            // with three children the order is 2, 1, 0, and each child's own children go first.
            // Children that are not PaintInstructionNode stay in place with all their descendants.
            for (int i = node.Nodes.Count - 1; i >= 0; i--)
            {
                PaintInstructionNode child = node.Nodes[i] as PaintInstructionNode;
                if (child != null)
                {
                    RemoveAllChildrenRecursively(child);
                    child.Remove();
                }
            }
        }
    }
}
