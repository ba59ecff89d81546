/*
 * Extends the paint add-in class with static helpers for editing paint programs, rebuilding the
 * program browser and wiring controller events. InsertIndependentPaintL and AddToModifiedDataList
 * record edits in the shared PpDeletedObj and _ModifyDatas lists, and the latter creates a
 * PPReferesh for each change it records. The refresh command runs UpdateControllerData and then
 * RefreshBrowser, which rebuilds each controller tab through LoadProgram and then restores the
 * expanded nodes, the active tab and the graphic selection. IntializeProgramPointerChangedHandlers
 * attaches slot-specific program-pointer and connection handlers to up to ten connected
 * controllers and records each slot in controller_EventHandlers.
 * UnIntializeProgramPointerChangedHandlers reads that map to detach them, and the handlers pass
 * their events on to vfd and ptsHandler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using System.Collections;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintThickness;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualFluidDevice;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Compute;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    /// <summary>
    /// Paint Programming AddIn
    /// </summary>
    public partial class PaintAddin : HostedAddInBase
    {
        /// <summary>
        /// Builds a stroke tree node for the instruction, records it in PpDeletedObj and tags the
        /// instruction with a PaintStroke attribute before handing it to InsertInstructionToPaint;
        /// an instruction without a parent is left untouched.
        /// </summary>
        private static void InsertIndependentPaintL(RsInstruction rsInst, PaintInstructionNode instructionNode)
        {
            if (rsInst.Parent != null)
            {
                // The stroke number follows the last PaintL count in the procedure: if
                // GetLastPaintLcount returns 3, the new stroke is named "PaintStroke_4".
                int i = DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.GetLastPaintLcount(instructionNode.ProcedureNode);
                string s = "PaintStroke_" + (i + 1);

                string strokeUID;
                NodeStroke strokeNode;
                PaintInstructionNode procedureNode;
                // A new GUID gives the stroke node its own UID, which is also the first value
                // stored in the PpDeletedObj entry below.
                strokeUID = Guid.NewGuid().ToString();
                strokeNode = new NodeStroke();
                strokeNode.Text = s;
                strokeNode.ImageIndex = 8;
                strokeNode.UID = strokeUID;

                // The procedure node is resolved from the parent's UniqueId through the browser
                // tree, so the program and controller nodes used below come from that tree node
                // and not from the instruction itself.
                procedureNode = null;
                if (rsInst.Parent != null)
                    procedureNode = DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.GetNodeFromUniqueId(rsInst.Parent.UniqueId);


                // The entry ties the stroke UID and node to its procedure, program and controller
                // nodes; the fifth argument is passed as null.
                PaintAddin.PpDeletedObj.Add(new PpDeletedObjectData(strokeNode.UID, strokeNode, procedureNode, procedureNode.ProgramNode, null, procedureNode.ProgramNode.ControllerNode));

                // The attribute value joins the stroke, procedure and program names with "@", e.g.
                // "PaintStroke_4@main@MainModule" for the fourth stroke in procedure "main" of
                // program "MainModule".
                rsInst.Attributes.Add("PaintStroke", s + "@"
                    + procedureNode.Text + "@" + procedureNode.ProgramNode.Text);

                // The attribute is added before this call, so the instruction already carries its
                // stroke tag when it is inserted.
                InsertInstructionToPaint(rsInst);
            }
            return;

        }
        /// <summary>
        /// Records an instruction change together with its change type in the shared _ModifyDatas
        /// list; instructions that have no parent are ignored.
        /// </summary>
        private static void AddToModifiedDataList(RsInstruction rsInstr, ProjectObjectChangeType ChangeType)
        {
            if (rsInstr.Parent != null)
            {
                // The instruction is viewed as a ProjectObject to reach its UniqueId and Name.
                ProjectObject proj = rsInstr as ProjectObject;

                if (!_ModifyDatas.List.Contains(proj.UniqueId))
                {
                    _ModifyDatas.List.Add(new PpModifiedData(rsInstr, ChangeType));

                    if (rsInstr is RsMoveInstruction && proj.Name.StartsWith("PaintL"))
                    {
                        TreeNode currentNode = Helper.GetNodeFromUniqueId(proj.UniqueId);
                        if (currentNode != null && currentNode.PrevNode != null && currentNode.PrevNode is NodeSetBrush)
                        {
                            TreeNode tempPrev = currentNode.PrevNode;
                            while (tempPrev != null && tempPrev is NodeSetBrush)
                            {
                                tempPrev = tempPrev.PrevNode;
                            }
                        }
                        if (currentNode != null && currentNode.NextNode != null && currentNode.NextNode is NodeSetBrush)
                        {
                            TreeNode tempNext = currentNode.NextNode;
                            while (tempNext != null && tempNext is NodeSetBrush)
                            {
                                tempNext = tempNext.NextNode;
                            }
                        }
                    }
                    // An entry was just added, so this condition holds here and every change
                    // recorded by this method creates a PPReferesh.
                    if (_ModifyDatas.List.Count != 0)
                        new PPReferesh();
                }
            }
        }

        /// <summary>
        /// These overloads append a PpObjectChangedData for a procedure, target or tool data to the
        /// shared _ObjectChangedDatas list, with no duplicate check, so an object changed twice is
        /// listed twice.
        /// </summary>
        private static void AddToObjectChangedDataList(RsPathProcedure PathProcedure, ProjectObjectChangeType ChangeType)
        {
            _ObjectChangedDatas.List.Add(new PpObjectChangedData(PathProcedure, ChangeType));
        }

        private static void AddToObjectChangedDataList(RsTarget Target, ProjectObjectChangeType ChangeType)
        {
            _ObjectChangedDatas.List.Add(new PpObjectChangedData(Target, ChangeType));
        }

        private static void AddToObjectChangedDataList(RsToolData ToolData, ProjectObjectChangeType ChangeType)
        {
            _ObjectChangedDatas.List.Add(new PpObjectChangedData(ToolData, ChangeType));
        }

        private static void AddToObjectChangedDataList(RsWorkObject WorkObject, ProjectObjectChangeType ChangeType)
        {
        }

        public static void OutputLogDebug(string Text)
        {
        }

        public static void OutputLogDebug(string Header, string Text)
        {
        }

        /// <summary>
        /// Returns true as soon as one IRC5 controller in the active station reports
        /// SystemState.Run. It returns false while the add-in is loading or unloading, when the
        /// active project is not a station, and when the station has no controllers.
        /// </summary>
        public static bool AllRsControllersStarted()
        {
            bool isRunning = false;

            try
            {
                if (!_PP_Loading && !_PP_UnLoading)
                {
                    Project project = Project.ActiveProject;
                    if (project != null && project is Station)
                    {
                        Station station = Project.ActiveProject as Station;
                        if (station != null)
                        {
                            if (station.Irc5Controllers.Count > 0)
                            {
                                // Each controller not in Run sets the result to false and the
                                // first one in Run sets it to true and ends the loop, so
                                // controllers in states [Stopped, Run, Stopped] give true and
                                // [Stopped, Stopped] give false.
                                isRunning = true;
                                for (int i = 0; i < station.Irc5Controllers.Count; i++)
                                {
                                    if (!station.Irc5Controllers[i].SystemState.Equals(SystemState.Run))
                                    {
                                        isRunning = false;
                                    }
                                    else
                                    {
                                        isRunning = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // On an exception the error is logged and the value reached so far is returned.
                ErrorLog(Ex);
            }

            return isRunning;
        }
        /// <summary>
        /// Controller data is updated before the browser is rebuilt, so RefreshBrowser loads
        /// programs from the current controller state.
        /// </summary>
        internal static void btnRefresh_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            UpdateControllerData();
            RefreshBrowser();
        }
        internal static void UpdateControllerData()
        {
            // Controller data is re-read only while the simulation is neither running nor
            // starting, the job queue is closed and myVc exists; the browser check below runs in
            // every case.
            if (Simulator.State != SimulationState.Running
                && Simulator.State != SimulationState.Starting
                && !DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows.PpBrowser.isJobQueueOpen && myVc != null)
            {
                myVc.UpdateController();
                myVc.UpdateControllerInfo();
            }
            // The browser is taken as the first control hosted in BrowserToolWindow, and
            // CheckControllerComplete is called on it after any update.
            PpBrowser pBrowser = ((UserControl)BrowserToolWindow.Control.Controls[0]) as PpBrowser;
            pBrowser.CheckControllerComplete();
        }

        /// <summary>
        /// Rebuilds every controller tab of the browser through LoadProgram and then puts back what
        /// the user had before: the expanded nodes, the selected tab and the selected graphic
        /// components.
        /// </summary>
        internal static void RefreshBrowser()
        {
            try
            {
                // The progress bar runs for the whole rebuild and is stopped in the finally block.
                ThreadedProgressPane.StartProgressBar();
                List<object> previousSelection = new List<object>();
                // The selection is copied into a separate list because the restore loop below adds
                // to Selection.SelectedObjects while reading these objects; enumerating the live
                // collection there would change it during enumeration.
                foreach (object o in Selection.SelectedObjects)
                {
                    previousSelection.Add(o);
                }
                // Maps each rebuilt tree to the IDs of its expanded nodes, captured before its
                // nodes are cleared.
                Dictionary<MultiSelectionTreeView, List<string>> dict = new Dictionary<MultiSelectionTreeView, List<string>>();


                for (int i = 0; i < myVc.RsVirtControllers.List.Count; i++)
                {
                    DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo Cinfo = myVc.RsVirtControllers.List[i];
                    // Controllers without a live virtual controller, or without a tab keyed by
                    // their ShortName, are skipped and keep their tree as it is.
                    if (Cinfo.VirtController != null)
                    {
                        PpBrowser p = browserWindow;
                        if (p.TabCtrl.TabPages.ContainsKey(Cinfo.ShortName))
                        {
                            MultiSelectionTreeView t = (p.TabCtrl.TabPages[Cinfo.ShortName].Controls[0] as MultiSelectionTreeView);
                            // The expanded IDs are read before the Clear below, since clearing
                            // removes the nodes they are read from.
                            dict.Add(t, t.GetExpandedNodeIDs());
                            t.BeginUpdate();
                            // Only the children of the node two levels down are removed, so the
                            // root and its first child stay in place for LoadProgram to fill
                            // again.
                            t.Nodes[0].Nodes[0].Nodes.Clear();
                            t.EndUpdate();
                            // The shared instruction collection is emptied along with the trees,
                            // so no instruction node from the old trees remains in it when
                            // LoadProgram runs.
                            PaintInstructionNode.InstructionCollection.Clear();

                        }
                    }
                }
                // The tab index is saved before LoadProgram and written back afterwards, so the
                // user stays on the same tab, and TabEnter is then called for that tab.
                int selIndex = (browserWindow).TabCtrl.SelectedIndex;
                DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.LoadProgram();
                (browserWindow).TabCtrl.SelectedIndex = selIndex;
                (browserWindow).TabEnter();
                foreach (MultiSelectionTreeView tv in dict.Keys)
                {
                    // The root is collapsed before the saved IDs are expanded, so the expansion
                    // state comes from the saved IDs rather than from how LoadProgram left the
                    // tree.
                    tv.Nodes[0].Collapse();
                    tv.ExpandNodes(dict[tv]);

                    // The tree's ObjectAdded handler is detached while the old selection is added
                    // back and attached again afterwards, so restoring the selection does not set
                    // off the tree's own reaction to new selections.
                    Selection.SelectedObjects.ObjectAdded -= new SelectionEventHandler(tv.SelectedObjects_ObjectAdded);
                    // The tree's node selection is cleared before the graphic selection is added
                    // back.
                    tv.SelectedNode = null;
                    tv.DeselsectAllNodes();
                    foreach (object o in previousSelection)
                    {
                        // Only GraphicComponent objects are added back; other objects that were
                        // selected before the refresh are not restored.
                        if (o is GraphicComponent)
                        {
                            Selection.SelectedObjects.Add(o);
                        }
                    }
                    Selection.SelectedObjects.ObjectAdded += new SelectionEventHandler(tv.SelectedObjects_ObjectAdded);
                }
            }
            catch (Exception e)
            {                       
                // Any failure during the rebuild is logged, and the progress bar is still stopped
                // in the finally block, so it never stays running after an exception.
                ErrorLog(e);
            }
            finally
            {
				ThreadedProgressPane.StopProgressBar();
            }
        }

		/// <summary>
		/// Returns the control of the first open document window that hosts a GraphicControl, or
		/// null when there is no such window.
		/// </summary>
		public static GraphicControl GetGraphicControl()
		{
			foreach (Window window in UIEnvironment.Windows)
			{
			    if (window.Control is GraphicControl && window is DocumentWindow)
				{
					return (GraphicControl)window.Control;
				}
			}
			return null;
		}

        /// <summary>
        /// Subscribes the slot-specific program-pointer and connection handlers for each connected
        /// controller in the active station and records each subscribed slot in
        /// controller_EventHandlers.
        /// </summary>
        private static void IntializeProgramPointerChangedHandlers()
        {
            try
            {
                Station station = Project.ActiveProject as Station;
                RsIrc5ControllerCollection controllers = station.Irc5Controllers;
                // The map is cleared before subscribing, so it holds only the handlers attached by
                // this call; UnIntializeProgramPointerChangedHandlers has to run first if earlier
                // handlers are still attached, or their records are lost.
                controller_EventHandlers.Clear();
                for (int i = 0; i < controllers.Count; i++)
                {
                    string handlerString = "";
                    string controllerNbr = "";
                    try
                    {
                        // Each controller gets its own try block, so one failure does not stop the
                        // others from being hooked.
                        RsIrc5Controller ctrl = controllers[i];
                        DRAVEVIO.Robotics.Controllers.Controller context = myVc.RsVirtControllers.GetVirtController(ctrl.Name);
                        // Controllers with no virtual controller, or one that is not connected,
                        // get no handlers and no map entry.
                        if (context != null && context.Connected)
                        {
                            DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo Cinfo = myVc.RsVirtControllers.FindRsControllerInfo(ctrl.Name);
                            // Only the task at index 0 of the controller info is hooked.
                            DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsTaskInfo Tinfo = Cinfo.FindPpRsTaskInfo(0);
                            DRAVEVIO.Robotics.Controllers.RapidDomain.Task Ringtask = context.Rapid.GetTask(Tinfo.TaskName);
                            if (Ringtask != null)
                            {
                                // The key is "controller" plus the index, e.g.
                                // "controller2_ProgramPointerChanged" for the third controller. It
                                // has to match the case labels in
                                // UnIntializeProgramPointerChangedHandlers and the string that
                                // handler passes to vfd.
                                handlerString = "controller" + i + "_ProgramPointerChanged";
                                // The stored value is ctrl.ToString(), which
                                // UnIntializeProgramPointerChangedHandlers later passes to
                                // TryGetIrc5Controller to find the controller again.
                                controllerNbr = ctrl.ToString(); // bugid:55641
                                // Each index has its own pair of static handlers, and the handler
                                // method itself identifies the slot. Indexes from 10 upward match
                                // no case, so those controllers get no handlers and no map entry.
                                switch (i)
                                {
                                    case 0:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller0_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller0_ConnectionChanged);
                                        // The entry is added after both subscriptions. Keys cannot
                                        // repeat, because the map was cleared and each index is
                                        // visited once.
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 1:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller1_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller1_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 2:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller2_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller2_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 3:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller3_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller3_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 4:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller4_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller4_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 5:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller5_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller5_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 6:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller6_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller6_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 7:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller7_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller7_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 8:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller8_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller8_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;
                                    case 9:
                                        Ringtask.ProgramPointerChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller9_ProgramPointerChanged);
                                        context.ConnectionChanged += new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller9_ConnectionChanged);
                                        controller_EventHandlers.Add(handlerString, controllerNbr);
                                        break;

                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A failure for one controller is logged as a warning and the loop goes
                        // on; controllerNbr and handlerString are still empty if the exception
                        // came before they were set.
                        OutputLog(LogMessageSeverity.Warning, controllerNbr, ResManager.GetString("EVENT_HANDLER_INIT_FAIL") + "\"" + handlerString + "\"");
                    }

                }
            }
            catch (Exception Ex)
            {
                // The outer catch handles failures that come before the loop starts, e.g. when the
                // active project is not a station and station is null when Irc5Controllers is
                // read.
                ErrorLog(Ex);
            }
        }

        /// <summary>
        /// When myVc exists, the connection handler for slot 0 sets refreshNeeded and passes the
        /// new connection state to UpdateOnWarmStart. When myVc is null the event is ignored, and
        /// unlike the program-pointer handlers this handler stays attached.
        /// </summary>
        private static void controller0_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);              
            }
        }
        /// <summary>
        /// Same behaviour as slot 0, for the controller hooked at index 1; the handlers for slots 2
        /// to 9 below repeat it.
        /// </summary>
        private static void controller1_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller2_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller3_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller4_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller5_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller6_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller7_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller8_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        private static void controller9_ConnectionChanged(object sender, DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs e)
        {
            if (myVc != null)
            {
                refreshNeeded = true;
                UpdateOnWarmStart(sender, e.Connected);
            }
        }
        /// <summary>
        /// Passes the connection state on to ptsHandler, so paint-thickness handling follows the
        /// controller going down or coming back; nothing happens when either the sender or
        /// ptsHandler is null.
        /// </summary>
        private static void UpdateOnWarmStart(object sender, bool connected)
        {
            if (sender != null && ptsHandler != null)
            {
                if (!connected)   //rapid stopped
                    ptsHandler.OnControllerStatusChanged(false);
                else    //rapid started
                {
                    ptsHandler.OnControllerStatusChanged(true);
                }
            }
        }
        /// <summary>
        /// Detaches the handlers recorded in controller_EventHandlers. It looks each controller up
        /// again and removes the pair of handlers whose key matches the recorded slot.
        /// </summary>
        private static void UnIntializeProgramPointerChangedHandlers()
        {
            try
            {
                Station station = Project.ActiveProject as Station;
                int c = 0;
                if (station != null)
                {
                    RsIrc5ControllerCollection controllers = station.Irc5Controllers;
                    // The map is read here but not cleared; IntializeProgramPointerChangedHandlers
                    // clears it before its own subscriptions.
                    foreach (DictionaryEntry de in controller_EventHandlers)
                    {
                        string controllerNbr = (string)de.Value;
                        string handlerString = (string)de.Key;
                        try
                        {
                            RsIrc5Controller ctrl;
                            // The controller is found through the ToString value stored when the
                            // handlers were attached; if it is no longer in the station, the entry
                            // is skipped.
                            bool hasController = controllers.TryGetIrc5Controller(controllerNbr, out ctrl);
                            if (hasController)
                            {
                                DRAVEVIO.Robotics.Controllers.Controller context = myVc.RsVirtControllers.GetVirtController(ctrl.Name);
                                // Handlers are removed whether or not the controller is still
                                // connected.
                                if (context != null)
                                {
                                    DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsControllerInfo Cinfo = myVc.RsVirtControllers.FindRsControllerInfo(ctrl.Name);
                                    DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI.PpRsTaskInfo Tinfo = Cinfo.FindPpRsTaskInfo(0);
                                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task Ringtask = context.Rapid.GetTask(Tinfo.TaskName);
                                    if (Ringtask != null)
                                    {
                                        // A new delegate for the same static method compares equal
                                        // to the one added earlier, so each -= removes the handler
                                        // that the matching += in
                                        // IntializeProgramPointerChangedHandlers attached.
                                        switch (handlerString)
                                        {
                                            case "controller0_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller0_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller0_ConnectionChanged);
                                                break;
                                            case "controller1_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller1_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller1_ConnectionChanged);
                                                break;
                                            case "controller2_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller2_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller2_ConnectionChanged);
                                                break;
                                            case "controller3_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller3_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller3_ConnectionChanged);
                                                break;
                                            case "controller4_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller4_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller4_ConnectionChanged);
                                                break;
                                            case "controller5_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller5_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller5_ConnectionChanged);
                                                break;
                                            case "controller6_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller6_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller6_ConnectionChanged);
                                                break;
                                            case "controller7_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller7_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller7_ConnectionChanged);
                                                break;
                                            case "controller8_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller8_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller8_ConnectionChanged);
                                                break;
                                            case "controller9_ProgramPointerChanged":
                                                Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller9_ProgramPointerChanged);
                                                context.ConnectionChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.ConnectionChangedEventArgs>(controller9_ConnectionChanged);
                                                break;

                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // A failure on one entry is logged as a warning with its controller
                            // and key, and the remaining entries are still processed.
                            OutputLog(LogMessageSeverity.Warning, controllerNbr, ResManager.GetString("EVENT_HANDLER_UNINIT_FAIL") + "\"" + handlerString + "\"");
                        }
                        c++;
                    }
                   
                }
            }
            catch (Exception Ex)
            {
                ErrorLog(Ex);
            }
        }

        /// <summary>
        /// When myVc and vfd both exist, the slot 0 program-pointer handler passes the event to vfd
        /// tagged with this slot's key. When myVc is null, it unsubscribes itself from the sending
        /// task so no further events arrive from it. When vfd is null but myVc is set, the event is
        /// dropped and the handler stays attached.
        /// </summary>
        private static void Controller0_ProgramPointerChanged(object sender, DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs e)
        {
            if (myVc != null)
            {
                if (vfd != null)
                {
                    // The string equals the key recorded for slot 0 in controller_EventHandlers,
                    // which lets vfd tell which controller's pointer moved.
                    vfd.HandleProgramPointerChange("controller0_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    // The sender is the task that raised the event; the as-cast skips the removal
                    // for any sender of another type.
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task Ringtask = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (Ringtask != null)
                        Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller0_ProgramPointerChanged);
                }
            }
        }
        /// <summary>
        /// Same behaviour as slot 0, for the controller hooked at index 1, and it passes its own
        /// key to vfd.
        /// </summary>
        private static void Controller1_ProgramPointerChanged(object sender, DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs e)
        {
            if (myVc != null)
            {
                if (vfd != null)
                {
                    vfd.HandleProgramPointerChange("controller1_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task Ringtask = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (Ringtask != null)
                        Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller1_ProgramPointerChanged);
                }
            }
        }
        /// <summary>
        /// Same behaviour as slot 0, for index 2; its key "controller2_ProgramPointerChanged" goes
        /// to vfd.
        /// </summary>
        private static void Controller2_ProgramPointerChanged(object sender, DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs e)
        {
            if (myVc != null)
            {
                if (vfd != null)
                {
                    vfd.HandleProgramPointerChange("controller2_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task Ringtask = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (Ringtask != null)
                        Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller2_ProgramPointerChanged);
                }
            }
        }

        /// <summary>
        /// Same behaviour as slot 0, for index 3; when myVc is null it detaches only its own
        /// handler from the sending task.
        /// </summary>
        private static void Controller3_ProgramPointerChanged(object sender, DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs e)
        {
            if (myVc != null)
            {
                if (vfd != null)
                {
                    vfd.HandleProgramPointerChange("controller3_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task Ringtask = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (Ringtask != null)
                        Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller3_ProgramPointerChanged);
                }
            }
        }

        /// <summary>
        /// Same behaviour as slot 0, for index 4; its ConnectionChanged partner is
        /// controller4_ConnectionChanged.
        /// </summary>
        private static void Controller4_ProgramPointerChanged(object sender, DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs e)
        {
            if (myVc != null)
            {
                if (vfd != null)
                {
                    vfd.HandleProgramPointerChange("controller4_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task Ringtask = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (Ringtask != null)
                        Ringtask.ProgramPointerChanged -= new EventHandler<DRAVEVIO.Robotics.Controllers.RapidDomain.ProgramPositionEventArgs>(Controller4_ProgramPointerChanged);
                }
            }
        }
    }
}
