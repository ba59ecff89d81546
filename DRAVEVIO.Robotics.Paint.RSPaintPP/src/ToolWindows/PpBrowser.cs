/*
 * Hosts the paint program browser. Each virtual controller gets a tab holding a
 * MultiSelectionTreeView with system, task, program, procedure, stroke and instruction nodes.
 * AddControllerTabs builds the tabs and trees through RefreshTreeView and AddRobotNode, which also
 * import the paint instruction templates and seed a default brush file. A mouse-up on a tree
 * records the clicked node in static fields and fills the single shared ContextMenuStrip from that
 * node's own CreateContextMenuItems. AfterSelect and AfterLabelEdit route nodes to modify tools
 * and to procedure renaming. The two VisibleChanged handlers reset the editors, undo steps and
 * mode flags that PaintAddin and Helper share with this class.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using System.Drawing;
using System.Collections.Generic;
using System.Data;

using System.IO;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.ConfigurationDomain;
using DRAVEVIO.Robotics.Math;
using RobotStudio.API.Internal;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.ModifyInstructions;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Conveyor;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.PanelFunctionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;

using DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.SprayAngle;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.VirtualCBS;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Delete;

using System.ComponentModel.Design;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows
{
    public partial class PpBrowser : UserControl
    {
        #region Variables
        internal static List<PaintInstructionNode> ListPpNodesBeforDeletion = null;
        /// <summary>
        /// Set by tv_MouseUp to the clicked node at levels 2 to 5 (program, procedure, stroke and
        /// instruction levels). It is static, so it holds the last clicked node for any code in the
        /// add-in, not just this instance. A click on the system or task level leaves it unchanged.
        /// </summary>
        internal static TreeViewNodeData.PaintInstructionNode tnSelectedNode = null;
        /// <summary>
        /// Assigned only for level 4 nodes: strokes, procedure calls and support instructions. It
        /// keeps the previous level 4 node while instructions at level 5 or nodes higher in the
        /// tree are clicked.
        /// </summary>
        public static TreeNode tnSelectedPs = null;
        /// <summary>
        /// The last clicked system or task node, recorded by tv_MouseUp before it decides which of
        /// the two context menus to build for it.
        /// </summary>
        internal static PaintSystemNode tnSystemNode = null;
        public static bool isProgramRenamed = false;
        /// <summary>
        /// Created empty in the constructor and exposed through MultiSelectedTreeNodes. The menu
        /// code in this class reads the tree's own SelectionList instead.
        /// </summary>
        private ArrayList _multiSelectedTreeNodeList = null;
        private TabControl _tabContrl;
        private SettingCtrl _settingCtrl;
        private TreeNode _selectedTreeNode = null;
        /// <summary>
        /// Captured once, when the browser is constructed. The methods below read
        /// Project.ActiveProject again on each call, so they see a station that was opened later.
        /// </summary>
        DRAVEVIO.Robotics.RobotStudio.Stations.Station station =
            (DRAVEVIO.Robotics.RobotStudio.Stations.Station)Project.ActiveProject;
        /// <summary>
        /// Delete helper used by mnuMixedRemove_Click for procedure calls, paint strokes and
        /// conveyor support instructions.
        /// </summary>
        Delete delete = new Delete();
        /// <summary>
        /// Open editor instances are kept in static fields so PropertiesToolWindow_VisibleChanged
        /// can reach them. That handler checks each one for null before tearing it down, but it
        /// never sets these references back to null.
        /// </summary>
        public static ManulPaintStroke createPaintStrokeEditor = null;
        public static InsertManualPaintStroke InsertPaintStrokeEditor = null;
        public static AddEvent addEvent = null;
        public static AdjustPositionandOrientation adjustPos = null;
        public static UCSynchronizationOffset syncOffset = null;
        public static ModifySprayAngle modSprayAng = null;
        public static InsertPaintL addInst = null;

        public bool CheckPaintL_Event;
        Hashtable hProgramNames = new Hashtable();
        /// <summary>
        /// Mode flags read by tv_AfterSelect. While one of them is true, selecting a stroke or
        /// instruction feeds that node to the matching tool instead of only selecting it.
        /// PropertiesToolWindow_VisibleChanged clears all of them.
        /// </summary>
        public static bool IsModifyOpen = false;
        public static bool isModifySprayAngleOpen = false;
        public static bool isAdjustPosOrientationOpen = false;
        public static bool isModifySprayClick = false;

        /// <summary>
        /// Click flags that PropertiesToolWindow_VisibleChanged resets as a group. Whichever of
        /// them is set on entry, all four are false when that handler finishes.
        /// </summary>
        public static bool IsInsertPSClicked = false;
        public static bool IsAddEventClicked = false;
        public static bool IsAddInstructionClicked = false;
        public static bool IsInsertStarted = false;
        public static bool IsCPSStarted = false;
        public static bool IsCPSClicked = false;
        public static bool IsAdjPosStarted = false;
        public static bool stateOfGraphic = false;
        public string LastSelectedTool = string.Empty;
        internal static ModifySetBrush modifyEventEditor = null;

        /// <summary>
        /// Paired with jobQueue. The properties cleanup stops the queue's timer and delegate only
        /// when this flag is true and the instance exists, and then it clears the flag.
        /// </summary>
        public static bool isJobQueueOpen = false;
        public static JobQueue jobQueue = null;
        public static bool isTeachPosOpen = false;
        public static TeachPosition pos = null;

        public static string undoDeleteEventStepName = null;
        public static string undoDeleteInstructionStepName = null;
        public static string undoDeleteMixInstructionStepName = null;
        public static string undoDeletePaintStrokeStepName = null;
        public static string undoDeleteProcedureStepName = null;
        public static string undoDeleteProgramStepName = null;
        public static TreeNode focussedNode = null;
        
        private PpRsControllerInfo rsControllerInfo = null;
        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed browser.
        /// </summary>
        private static PpBrowser browser = null;
        private IContainer components;
        public RobotStudio.Stations.GraphicComponentGroup previousGCGroup;

        /// <summary>
        /// Getter method for active Tab
        /// </summary>
        public DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl.MultiSelectionTreeView ActiveTabView
        {
            // Returns the tree on the selected tab, which is taken to be the tab's first control.
            // When called from a thread other than the UI thread, it marshals the read through
            // Invoke. Invoke blocks until the delegate has run, so ctrloc is filled in before it
            // is returned.
            get
            {
                try
                {
                    if (this.TabCtrl.InvokeRequired)
                    {
                        MultiSelectionTreeView ctrloc = null;
                        this.TabCtrl.Invoke((MethodInvoker)delegate
                        {
                            if (TabCtrl != null && TabCtrl.SelectedTab != null)
                            {
                                ctrloc = TabCtrl.SelectedTab.Controls[0] as DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl.MultiSelectionTreeView;
                            }
                        });
                        return ctrloc;
                    }
                    else
                    {
                        if (TabCtrl != null && TabCtrl.SelectedTab != null)
                        {
                            return TabCtrl.SelectedTab.Controls[0] as DRAVEVIO.Robotics.Paint.RSPaintPP.CustomControl.MultiSelectionTreeView;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.ErrorLog(ex);
                    // A tab whose RefreshTreeView returned false holds no controls, so Controls[0]
                    // throws. The exception is logged and the caller gets null, which is why
                    // callers test ActiveTabView for null before using it.
                    return null;
                }
            }
        }

        /// <summary>
        /// The setting control is created in the constructor and docked along the bottom edge of
        /// the browser, below the tabs.
        /// </summary>
        public DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingCtrl SettingCtrl
        {
            get { return _settingCtrl; }
        }

        /// <summary>
        /// Getter method for Tab control
        /// </summary>
        public TabControl TabCtrl
        {
            get { return _tabContrl; }
        }

        /// <summary>
        /// Getter method fpr multiselected node list
        /// </summary>
        public ArrayList MultiSelectedTreeNodes
        {
            get { return _multiSelectedTreeNodeList; }
        }
        #endregion

        #region GetControllerNode
        /// <summary>
        /// Both lookups are thin wrappers over PaintSystemNode's static index-based queries. They
        /// add no range or null checks of their own.
        /// </summary>
        internal PaintSystemNode GetControllerNode(int controllerIndex)
        {
            return PaintSystemNode.GetControllerByIndex(controllerIndex);
        }

        internal PaintSystemNode GetTaskNode(int controllerIndex, int taskIndex)
        {
            return PaintSystemNode.GetTaskByIndex(controllerIndex, taskIndex);
        }
        #endregion

        #region Reset Control
        /// <summary>
        /// Method to reset UIs
        /// </summary>
        public void ResetControl()
        {
            // Resetting only moves focus to the active tab's tree through CloseAllChildWindow. No
            // editor or window is closed by this call.
            CloseAllChildWindow();
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PpBrowser()
        {
            // The shared context menu must exist before AddControllerTabs runs, because that
            // method clears the menu's items when the tab control has no pages yet.
            this._contextMenu = new ContextMenuStrip();
            this._contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._contextMenu_Opening);

            this._tabContrl = new TabControl();
            this._tabContrl.Dock = DockStyle.Fill;

            // The setting control is docked at the bottom, beneath the tab control that fills the
            // rest of the browser.
            this._settingCtrl = new DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingCtrl();
            this._settingCtrl.Dock = DockStyle.Bottom;

            // The order of adding matters for docking. The control added last is docked first, so
            // the setting control claims the bottom strip and the tab control fills whatever space
            // remains.
            Controls.Add(this._tabContrl);
            Controls.Add(this._settingCtrl);

            this._multiSelectedTreeNodeList = new ArrayList();

            /*load all controllers*/
            AddControllerTabs();

            // Called only after AddControllerTabs, so the trees that the highlight works on
            // already exist.
            DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.HightlightActiveProcedure();

            this.BackColor = UIHelper.GetRSBackGroundColor();
            browser = this;
        }

        /// <summary>
        /// Method to show Properties window
        /// </summary>
        /// <param name="settingeditor"></param>
        /// <param name="size"></param>

        #region Show Properties Window
        public void ShowAdvancePropertiesSettingEditor(SettingEditor settingeditor, Size size)
        {
            // The advanced window is created on first use. Its VisibleChanged handler is removed
            // before it is added, so the handler stays attached exactly once even if this branch
            // runs again.
            if (PaintAddin.AdvancePropertiesToolWindow == null)
            {
                PaintAddin.AddAdvancePropertiesToolWindow();
                PaintAddin.AdvancePropertiesToolWindow.VisibleChanged -= AdvancePropertiesToolWindow_VisibleChanged;
                PaintAddin.AdvancePropertiesToolWindow.VisibleChanged += AdvancePropertiesToolWindow_VisibleChanged;
            }
            PaintAddin.AdvancePropertiesToolWindow.ShowSettingEditor(settingeditor, size);
        }

        public void ShowPropertiesSettingEditor(SettingEditor settingeditor, Size size)
        {
            // On first use the properties window is created and its cleanup handler attached once,
            // using the same remove-then-add pattern as the advanced window.
            if (PaintAddin.PropertiesToolWindow == null)
            {
                PaintAddin.AddPropertiesToolWindow();
                PaintAddin.PropertiesToolWindow.VisibleChanged -= PropertiesToolWindow_VisibleChanged;
                PaintAddin.PropertiesToolWindow.VisibleChanged += PropertiesToolWindow_VisibleChanged;
            }
            // The handler is detached while the new editor is shown and reattached afterwards. Any
            // visibility change raised by ShowSettingEditor itself therefore does not run
            // PropertiesToolWindow_VisibleChanged, which would otherwise clear the flags and
            // editors that the caller has just set up.
            PaintAddin.PropertiesToolWindow.VisibleChanged -= PropertiesToolWindow_VisibleChanged;
            PaintAddin.PropertiesToolWindow.ShowSettingEditor(settingeditor, size);
            PaintAddin.PropertiesToolWindow.VisibleChanged += PropertiesToolWindow_VisibleChanged;
        }

        public void ClosePropertiesSettingEditor()
        {
            // Returns without doing anything if the properties window was never created.
            if (PaintAddin.PropertiesToolWindow == null)
            {
                return;
            }
            // ptsHandler is unsubscribed before the editor closes, whichever editor is currently
            // being shown.
            if (PaintAddin.ptsHandler != null)
            {
                PaintAddin.ptsHandler.Unsubscribe();
            }

            PaintAddin.PropertiesToolWindow.CloseSettingEditor();
        }

        public void CloseAdvancePropertiesSettingEditor()
        {
            if (PaintAddin.AdvancePropertiesToolWindow == null)
            {
                return;
            }
            PaintAddin.AdvancePropertiesToolWindow.CloseSettingEditor();
        }
        #endregion

        #region Property Window Event Handler
        /// <summary>
        /// Runs on every visibility change of the properties window, whether it is shown or hidden,
        /// because it never reads Visible. Each step is guarded by its own flag or null check, so
        /// with nothing open the handler changes nothing. An exception is logged and skips every
        /// step after it.
        /// </summary>
        internal void PropertiesToolWindow_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (createPaintStrokeEditor != null)
                {
                    // The grid UI is deactivated, its reference plane deleted and the field set to
                    // null. The insert-stroke block below repeats this, and its null check stops
                    // the second pass from touching a grid that has already been cleared.
                    createPaintStrokeEditor.DisposeGraphicEvent();

                    if (PaintAddin.gridUI != null)
                    {
                        PaintAddin.gridUI.DeactivateSelection();
                        PaintAddin.gridUI.DeleteReferencePlane();
                        PaintAddin.gridUI = null;
                    }
                }

                if (addEvent != null)
                {
                    // An AddEvent window that is no longer open gets DisposeEvent. An open one
                    // gets DisposeEventWhenTrue, and the state of its add button does not change
                    // which call is made.
                    if (!addEvent.isWindowOpen)
                    {
                        addEvent.DisposeEvent();
                    }
                    else if (!addEvent.stateOfAddButton)
                    {
                        addEvent.DisposeEventWhenTrue();
                    }
                    else
                    {
                        addEvent.DisposeEventWhenTrue();
                    }
                }

                if (VCBSControl.isVCBSOpen)
                {
                    VCBSControl.isVCBSOpen = false;
                }

                // The PaintL insert editor has its events disposed, but the static reference stays
                // set.
                if (addInst != null)
                {
                    addInst.DisposeEvent();
                }

                // If any of the four click flags is set, the blocks below leave all of them false.
                // This first block does not clear IsCPSClicked, but the last block clears it
                // whenever it is still true.
                if (IsInsertPSClicked)
                {
                    IsInsertPSClicked = false;
                    IsAddEventClicked = false;
                    IsAddInstructionClicked = false;
                }

                if (IsAddEventClicked)
                {
                    IsInsertPSClicked = false;
                    IsAddEventClicked = false;
                    IsAddInstructionClicked = false;
                    IsCPSClicked = false;
                }

                if (IsAddInstructionClicked)
                {
                    IsInsertPSClicked = false;
                    IsAddEventClicked = false;
                    IsAddInstructionClicked = false;
                    IsCPSClicked = false;
                }

                if (IsCPSClicked)
                {
                    IsInsertPSClicked = false;
                    IsAddEventClicked = false;
                    IsAddInstructionClicked = false;
                    IsCPSClicked = false;
                }

                // The modify, spray angle and adjust flags are cleared, so tv_AfterSelect falls
                // back to plain selection afterwards.
                if (PaintAddin.isModifyEventOpen)
                {
                    PaintAddin.isModifyEventOpen = false;
                }

                if (IsModifyOpen)
                {
                    IsModifyOpen = false;
                }

                if (isModifySprayAngleOpen)
                {
                    isModifySprayAngleOpen = false;
                }

                if (isAdjustPosOrientationOpen)
                {
                    isAdjustPosOrientationOpen = false;
                    // The position adjustment keeps an undo step open. That step is rolled back
                    // and ended only when a step name was recorded and the project is still inside
                    // an undo step, so the pending adjustment is discarded. With no name recorded,
                    // the step is left as it is.
                    bool undoIsInUndoStepRollback = Project.UndoContext.IsInUndoStep;
                    if (AdjustPositionandOrientation.undoAdjustPosOrientastionStepName != null)
                    {
                        if (undoIsInUndoStepRollback)
                        {
                            PaintAddin.UndoStepRollback();
                            PaintAddin.UndoStepEnd();
                            AdjustPositionandOrientation.undoAdjustPosOrientastionStepName = null;
                        }
                    }
                }

                if (IsCPSStarted)
                {
                    IsCPSStarted = false;
                }

                // Same teardown as for the create editor, applied to the insert paint stroke
                // editor.
                if (InsertPaintStrokeEditor != null)
                {
                    InsertPaintStrokeEditor.DisposeGraphicEvent();

                    if (PaintAddin.gridUI != null)
                    {
                        PaintAddin.gridUI.DeactivateSelection();
                        PaintAddin.gridUI.DeleteReferencePlane();
                        PaintAddin.gridUI = null;
                    }
                }

                // Clearing the mesh window flag marks that window as closed for PaintAddin.
                if (PaintAddin.checkCreateMeshWindow)
                {
                    PaintAddin.checkCreateMeshWindow = false;
                }

                // The order matters here. ClearAutoCreateTargetsList walks
                // PaintAddin.currentProcedures and CommonFunctions.RobTargets, so the station
                // entries must be removed before those two lists are cleared. An empty or null
                // list skips the whole block, including UndoStepEnd.
                if (PaintAddin.currentProcedures != null && PaintAddin.currentProcedures.Count > 0)
                {
                    PpBrowser.ClearAutoCreateTargetsList();
                    PaintAddin.currentProcedures.Clear();
                    CommonFunctions.RobTargets.Clear();

                    DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.HightlightActiveProcedure();

                    DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.HideNotificationArea();

                    // Ends the open undo step only when there were pending procedures to discard.
                    PaintAddin.UndoStepEnd();
                }

                if (isJobQueueOpen && jobQueue != null)
                {
                    jobQueue.UnInitializeTimer();
                    jobQueue.DisposeDelegate();
                    isJobQueueOpen = false;
                }

                // An open teach position window is closed through its own CloseWindow method, and
                // then the flag is cleared.
                if (isTeachPosOpen && pos != null)
                {
                    pos.CloseWindow();
                    isTeachPosOpen = false;
                }

                // While a synchronization offset editor exists, the advanced window's Home and
                // Modeling tabs are hidden.
                if (syncOffset != null && PaintAddin.AdvancePropertiesToolWindow != null)
                {
                    PaintAddin.AdvancePropertiesToolWindow.SetTabVisibility("Home", false);
                    PaintAddin.AdvancePropertiesToolWindow.SetTabVisibility("Modeling", false);
                }

                // Panel tools are disposed according to their type. The auto and manual stroke
                // tools unsubscribe before Dispose is called. The reference in
                // PanelBrowser.FunctionToolEditor is left set afterwards.
                if (PanelBrowser.FunctionToolEditor != null && PanelBrowser.FunctionToolEditor is Freehand)
                {
                    PanelBrowser.FunctionToolEditor.Dispose();
                }

                if (PanelBrowser.FunctionToolEditor != null && PanelBrowser.FunctionToolEditor is ExtractBodies)
                {
                    PanelBrowser.FunctionToolEditor.Dispose();
                }

                if (PanelBrowser.FunctionToolEditor != null && PanelBrowser.FunctionToolEditor is NewPanel)
                {
                    PanelBrowser.FunctionToolEditor.Dispose();
                }

                if (PanelBrowser.FunctionToolEditor != null && PanelBrowser.FunctionToolEditor is AutoPaintStroke)
                {
                    (PanelBrowser.FunctionToolEditor as AutoPaintStroke).Unsubscribe();
                    PanelBrowser.FunctionToolEditor.Dispose();
                }

                if (PanelBrowser.FunctionToolEditor != null && PanelBrowser.FunctionToolEditor is ManulPaintStroke)
                {
                    (PanelBrowser.FunctionToolEditor as ManulPaintStroke).Unsubscribe();
                    PanelBrowser.FunctionToolEditor.Dispose();
                }

                if (PaintAddin.createPanelEditor != null)
                {
                    PaintAddin.createPanelEditor.DeInitalizes();
                }

                // This check needs no null test, because the is operator returns false for a null
                // reference.
                if (PanelBrowser.FunctionToolEditor is SelectFromStation)
                {
                    PanelBrowser.FunctionToolEditor.Dispose();                                         
                }

                if (PaintAddin.IsDivideWorkpieceOpen)
                {
                    PaintAddin.IsDivideWorkpieceOpen = false;
                }

                // The cutting plane control is only deactivated, not disposed, so it can still be
                // used later.
                if (PanelBrowser.FunctionToolEditor != null && PanelBrowser.FunctionToolEditor is UCCuttingPlane)
                {
                    (PanelBrowser.FunctionToolEditor as UCCuttingPlane).DeactivateControl();
                }

                // The notification area is hidden on every run of the handler, whatever else was
                // open.
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.HideNotificationArea();
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Removes from the active task every path procedure listed in PaintAddin.currentProcedures
        /// and every robtarget listed in CommonFunctions.RobTargets. The lists themselves are left
        /// for the caller to clear. Without an active station, nothing happens.
        /// </summary>
        internal static void ClearAutoCreateTargetsList()
        {
            DRAVEVIO.Robotics.RobotStudio.Stations.Station station =
            DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station;

            if (station != null)
            {
                foreach (RsPathProcedure procedure in PaintAddin.currentProcedures)
                {
                    if (procedure != null)
                    {
                        // A procedure is looked up by name within its own module, so a procedure
                        // with the same name in another module is left alone.
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure temp = station.ActiveTask.FindPathProcedureFromModuleScope(procedure.Name, procedure.ModuleName);
                        if (temp != null)
                        {
                            station.ActiveTask.PathProcedures.Remove(temp);
                        }
                    }
                }

                // Targets are matched against the recorded robtargets in a loop that runs from the
                // end of the collection to the start.
                DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget tempTarget;

                // Walking from the end means removing a target never shifts an index that has yet
                // to be visited. For example, with five targets, removing index 3 leaves indices 0
                // to 2 unchanged for the next steps.
                for (int i = station.ActiveTask.Targets.Count - 1; i >= 0; i--)
                {
                    tempTarget = station.ActiveTask.Targets[i];

                    foreach (DRAVEVIO.Robotics.RobotStudio.Stations.RsRobTarget target in CommonFunctions.RobTargets)
                    {
                        // A target matches only when both its name and its module name agree with
                        // a recorded robtarget. The matching data declaration and the target are
                        // removed together.
                        if (target.Name == tempTarget.Name && target.ModuleName == tempTarget.RobTarget.ModuleName)
                        {
                            station.ActiveTask.DataDeclarations.Remove(target);
                            station.ActiveTask.Targets.Remove(tempTarget);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AdvancePropertiesWindow Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void AdvancePropertiesToolWindow_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on every visibility change of the advanced window. It clears the open flags for
            // the grid, panel area, conveyor, VFD and deposition editors, and saves the panel area
            // and the deposition profile data before those flags drop.
            try
            {
                if (PaintAddin.IsGridEditorOpen)
                {
                    PaintAddin.IsGridEditorOpen = false;
                }

                // The panel area is saved for the workpiece that the panel area UI currently
                // holds, but only if that UI still exists.
                if (PaintAddin.IsPanelAreaOpen)
                {
                    PaintAddin.IsPanelAreaOpen = false;
                    if (PaintAddin.panelAreaUI != null)
                    {
                        PaintAddin.panelAreaUI.SavePanelArea(PaintAddin.panelAreaUI.GetCurrentWorkpiece);
                    }
                }

                if (PaintAddin.IsConveyorParametersOpen)
                {
                    PaintAddin.IsConveyorParametersOpen = false;
                    // Temporary conveyor graphics are deleted only when the sender is a
                    // PropertiesToolWindow whose current editor has exactly the conveyor
                    // parameters control's full type name. The deletion runs inside its own undo
                    // step.
                    PropertiesToolWindow propWindow = sender as PropertiesToolWindow;
                    if (propWindow != null && propWindow.SettingEditor.GetType().ToString() == "DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Conveyor.ConveyorParameters.UCConveyorParamaters")
                    {
                        PaintAddin.UndoStepStart("DeleteGraphics", false);
                        ConveyorFunctions.DeleteTemporaryGraphics();
                        PaintAddin.UndoStepEnd();
                    }
                }

                if (PaintAddin.IsConveyorSetupOpen)
                {
                    PaintAddin.IsConveyorSetupOpen = false;
                }

                if (PaintAddin.IsVFDOpen)
                {
                    if (PaintAddin.vfd != null)
                    {
                        PaintAddin.vfd = null;
                    }

                    PaintAddin.IsVFDOpen = false;
                }

                // The deposition handler first writes its profile data to the station and then
                // de-initialises. The flag is cleared even when no handler exists.
                if (PaintAddin.isPaintDepositionOpen)
                {
                    if (PaintAddin.ptsHandler != null)
                    {
                        PaintAddin.ptsHandler.SaveProfileDataToStation();
                        PaintAddin.ptsHandler.DeInitalize();
                    }
                    PaintAddin.isPaintDepositionOpen = false;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        #endregion

        private void _tabContrl_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Re-runs tab building. Tabs are keyed by controller short name, so only controllers that
        /// do not have a tab yet get a new one.
        /// </summary>
        internal void CheckControllerComplete()
        {
            AddControllerTabs();
        }

        #region Add TabControl for each Controller
        /// <summary>
        /// Add a tab in tab control for each controller
        /// </summary>
        private void AddControllerTabs()
        {
            // With no tabs yet, the tab control is reset, tooltips are enabled and the shared
            // context menu is emptied.
            if (TabCtrl.TabPages.Count == 0)
            {
                this._tabContrl.TabPages.Clear();
                this._tabContrl.ShowToolTips = true;
                this._contextMenu.Items.Clear();
            }

            // Nothing is added, pruned or wired when PaintAddin.myVc or its controller list is
            // missing.
            if (PaintAddin.myVc != null && PaintAddin.myVc.RsVirtControllers != null)
            {
                // Pruning runs only when there are more tabs than known controllers. Each tab
                // collected for removal also has its system and task entries dropped from
                // PaintSystemNode.
                if (this.TabCtrl.TabPages.Count > PaintAddin.myVc.RsVirtControllers.List.Count)
                {
                    List<TabPage> toBeRemoved = new List<TabPage>();

                    for (int i = 0; i < this.TabCtrl.TabPages.Count; i++)
                    {
                        TabPage tab = this.TabCtrl.TabPages[i];
                        if (PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(tab.Name) == null)
                        {
                            toBeRemoved.Add(tab);
                            TreeViewNodeData.PaintSystemNode.RemoveSystem(tab.Name);
                            TreeViewNodeData.PaintSystemNode.RemoveTask(tab.Name);
                        }
                    }

                    // Tabs are removed after the scan is finished, so TabPages is never modified
                    // while it is being indexed.
                    foreach (TabPage tab in toBeRemoved)
                    {
                        this.TabCtrl.TabPages.Remove(tab);
                    }
                    toBeRemoved.Clear();
                }

                Project project = Project.ActiveProject;

                if (project is DRAVEVIO.Robotics.RobotStudio.Stations.Station)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.Station station = (DRAVEVIO.Robotics.RobotStudio.Stations.Station)Project.ActiveProject;
                    if (PaintAddin.myVc != null && PaintAddin.myVc.RsVirtControllers != null)
                    {

                        for (int index = 0; index < PaintAddin.myVc.RsVirtControllers.List.Count; index++)
                        {
                            PpRsControllerInfo ctrlInfo = PaintAddin.myVc.RsVirtControllers.List[index];
                            // The tab's Name is set to the short name below, and that is the key
                            // ContainsKey looks up. This is what keeps repeated calls from
                            // duplicating tabs.
                            if (!this.TabCtrl.TabPages.ContainsKey(ctrlInfo.ShortName))
                            {
                                DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller controller = null;
                                station.Irc5Controllers.TryGetIrc5Controller(ctrlInfo.ShortName, out controller);

                                if (controller != null)
                                {
                                    // Searches the first task for a workobject on mechanical unit
                                    // CNV1 whose user frame is not programmed; if several qualify,
                                    // the last one found is kept.
                                    DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task = controller.Tasks[0];
                                    RsDataDeclaration workObject = null;

                                    foreach (RsDataDeclaration data in task.DataDeclarations)
                                    {
                                        if (data is RsWorkObject)
                                        {
                                            RsWorkObject wobj = data as RsWorkObject;
                                            if (wobj.UserFrameMechanicalUnit == "CNV1" && !wobj.UserFrameProgrammed)
                                            {
                                                workObject = wobj;
                                            }
                                        }
                                    }

                                    // If no conveyor workobject was found and the controller has
                                    // conveyor enabled, Helper creates one.
                                    if (workObject == null && ctrlInfo.ConveyorEnable == true)
                                    {
                                        workObject = DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.CreateConveyorWorkobject(ctrlInfo, "", false);
                                    }
                                }

                                // The IPS folder is created for every new controller tab, even
                                // when the station has no controller with that name.
                                DRAVEVIO.Robotics.Paint.RSPaintPP.Common.Helper.CreateIPSFolderInBaseDirectory(ctrlInfo);

                                TabPage tab = new TabPage(ctrlInfo.ShortName);
                                tab.Name = ctrlInfo.ShortName;
                                tab.ToolTipText = ctrlInfo.ShortName;
                                tab.Location = new Point(0, 0);
                                tab.Size = new Size(_tabContrl.ClientRectangle.Width, _tabContrl.ClientRectangle.Height);
                                tab.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                                // The tab's Tag carries the controller index, which maps the tab
                                // back to its entry in the controller list.
                                tab.Tag = ctrlInfo.ControllerIndex;

                                this._tabContrl.TabPages.Add(tab);
                                // Removing the handler before adding it keeps exactly one Enter
                                // subscription per tab.
                                tab.Enter -= new EventHandler(tab_Enter);
                                tab.Enter += new EventHandler(tab_Enter);

                                // The public tv field is overwritten for every new tab, so it ends
                                // up pointing at the tree of the last tab created. Its name
                                // encodes the controller index, for example ControllerIndex_2.
                                tv = new MultiSelectionTreeView();
                                tv.Name = "ControllerIndex_" + ctrlInfo.ControllerIndex;

                                // The tree is sized, wired and added to the tab only when
                                // RefreshTreeView found at least one task. Otherwise the tab stays
                                // empty and ActiveTabView returns null while that tab is selected.
                                if (RefreshTreeView(ctrlInfo, tv))
                                {
                                    tv.Location = new Point(0, 0);
                                    tv.Size = new Size(tab.ClientRectangle.Width, tab.ClientRectangle.Height);
                                    tv.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                                    tv.AfterLabelEdit += new NodeLabelEditEventHandler(tv_AfterLabelEdit);
                                    tv.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
                                    tv.MouseUp += new MouseEventHandler(this.tv_MouseUp);
                                    tv.ShowNodeToolTips = true;
                                    tv.AllowDrop = true;
                                    tv.HideSelection = true;

                                    tab.Controls.Add(tv);

                                    // The image list is the one shared through PaintSystemNode, so
                                    // each key is added only once, by whichever tab is built
                                    // first. Later tabs find the keys already present and skip
                                    // them.
                                    tv.ImageList = TreeViewNodeData.PaintSystemNode.ImageList;

                                    if (!tv.ImageList.Images.ContainsKey("T_ROB"))
                                        tv.ImageList.Images.Add("T_ROB", Properties.RibbonImages.RsTask);

                                    if (!tv.ImageList.Images.ContainsKey("PROCEDURE"))
                                        tv.ImageList.Images.Add("PROCEDURE", Properties.RibbonImages.RsPathProcedure);

                                    if (!tv.ImageList.Images.ContainsKey("TARGETS"))
                                        tv.ImageList.Images.Add("TARGETS", Properties.RibbonImages.RsMoveInstructionL);

                                    if (!tv.ImageList.Images.ContainsKey("PROPERTIES"))
                                        tv.ImageList.Images.Add("PROPERTIES", Properties.RibbonImages.RapidModuleProgram);

                                    if (!tv.ImageList.Images.ContainsKey("POSITION"))
                                        tv.ImageList.Images.Add("POSITION", Properties.RibbonImages.location);

                                    if (!tv.ImageList.Images.ContainsKey("ORIENTATION"))
                                        tv.ImageList.Images.Add("ORIENTATION", Properties.RibbonImages.orientation);

                                    if (!tv.ImageList.Images.ContainsKey("SETBRUSH"))
                                        tv.ImageList.Images.Add("SETBRUSH", Properties.RibbonImages.RsActionInstruction);

                                    if (!tv.ImageList.Images.ContainsKey("PAINTSTROKE"))
                                        tv.ImageList.Images.Add("PAINTSTROKE", Properties.RibbonImages.PaintStroke1);

                                    if (!tv.ImageList.Images.ContainsKey("Brw16_Solution"))
                                        tv.ImageList.Images.Add("Brw16_Solution", Properties.RibbonImages.RapidModuleProgram);

                                    if (!tv.ImageList.Images.ContainsKey("PARTICO"))
                                        tv.ImageList.Images.Add("PARTICO", Properties.RibbonImages.Patch1);

                                    if (!tv.ImageList.Images.ContainsKey("PART"))
                                        tv.ImageList.Images.Add("PART", Properties.RibbonImages.MeshModel11);

                                    if (!tv.ImageList.Images.ContainsKey("PANEL"))
                                        tv.ImageList.Images.Add("PANEL", Properties.RibbonImages.CreatePanel);

                                    if (!tv.ImageList.Images.ContainsKey("SETASACTIVE"))
                                        tv.ImageList.Images.Add("SETASACTIVE", Properties.RibbonImages.activeProcedure);

                                    if (!tv.ImageList.Images.ContainsKey("ProcExecutionSequence"))
                                        tv.ImageList.Images.Add("ProcExecutionSequence", Properties.RibbonImages.RsPathProcedureCall);

                                    if (!tv.ImageList.Images.ContainsKey("FeatureMarking"))
                                        tv.ImageList.Images.Add("FeatureMarking", Properties.RibbonImages.InstructionLinearFeature);

                                    if (!tv.ImageList.Images.ContainsKey("TaskActive"))
                                        tv.ImageList.Images.Add("TaskActive", Properties.RibbonImages.RsTask);

                                    if (!tv.ImageList.Images.ContainsKey("ConveyorImage"))
                                        tv.ImageList.Images.Add("ConveyorImage", Properties.RibbonImages.bullet_ball_glass_yellow);

                                    if (!tv.ImageList.Images.ContainsKey("BeginCT"))
                                        tv.ImageList.Images.Add("BeginCT", Properties.RibbonImages.Conveyor);

                                    if (!tv.ImageList.Images.ContainsKey("EndCT"))
                                        tv.ImageList.Images.Add("EndCT", Properties.RibbonImages.Conveyor);

                                    if (!tv.ImageList.Images.ContainsKey("SUPPORTINST"))
                                        tv.ImageList.Images.Add("SUPPORTINST", Properties.RibbonImages.Conveyor);

                                    if (!tv.ImageList.Images.ContainsKey("SHOWHIDEPAINTSTROKE"))
                                        tv.ImageList.Images.Add("SHOWHIDEPAINTSTROKE", Properties.RibbonImages.ShowHidePS);

                                    if (!tv.ImageList.Images.ContainsKey("JOINTTARGETS"))
                                        tv.ImageList.Images.Add("JOINTTARGETS", Properties.RibbonImages.RsMoveInstructionJ);

                                    if (!tv.ImageList.Images.ContainsKey("CIRCULARTARGETS"))
                                        tv.ImageList.Images.Add("CIRCULARTARGETS", Properties.RibbonImages.RsMoveInstructionC);
                                }
                            }
                        }
                    }
                }

                // Handlers are removed before being added, so repeated calls leave a single
                // subscription each. Owner drawing hands the painting of tab headers to
                // _tabContrl_DrawItem.
                _tabContrl.Enabled = true;
                _tabContrl.DrawMode = TabDrawMode.OwnerDrawFixed;
                _tabContrl.DrawItem -= new DrawItemEventHandler(_tabContrl_DrawItem);
                this._tabContrl.SelectedIndexChanged -= new EventHandler(this._tabContrl_SelectedIndexChanged);
                this._tabContrl.SelectedIndexChanged += new EventHandler(this._tabContrl_SelectedIndexChanged);
                _tabContrl.DrawItem += new DrawItemEventHandler(_tabContrl_DrawItem);
            }
        }
        #endregion

        #region TabControl Event Handle
        /// <summary>
        /// Paints one tab header. The selected tab gets a wheat background and black text, and the
        /// other tabs use the supplied fore colour. The text is drawn in an 11 pixel font, centred
        /// both ways in the tab rectangle.
        /// </summary>
        private void _tabContrl_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            TabPage tp = _tabContrl.TabPages[e.Index];
            Brush br;
            Rectangle r = _tabContrl.GetTabRect(e.Index);
            // The highlight applies only when the state equals Selected exactly, not when Selected
            // is combined with other state flags.
            if (e.State == DrawItemState.Selected)
            {
                br = new SolidBrush(Color.Black);
                g.FillRectangle(Brushes.Wheat, e.Bounds);
            }
            else
            {
                br = new SolidBrush(e.ForeColor);
            }
            Font drawFont = new Font(e.Font.FontFamily, 11, FontStyle.Regular, GraphicsUnit.Pixel);

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            g.DrawString(_tabContrl.TabPages[e.Index].Text, drawFont, br, r, sf);

            br.Dispose();
            drawFont.Dispose();
            sf.Dispose();
        }

        private void tab_Enter(object sender, EventArgs e)
        {
            TabEnter();
        }

        /// <summary>
        /// When the active tab's first task has paintl among its instruction descriptions, this
        /// rebuilds PaintAddin.HtProgramProcedure from that tab's tree. It also makes the task node
        /// the active task, refreshes colours and brings an open VCBS editor in line with the new
        /// controller.
        /// </summary>
        public void TabEnter()
        {
            try
            {
                LgTask lgTask = null;

                // Nothing happens when PaintAddin holds no current controller information.
                PpRsControllerInfo RsControllerInfo = PaintAddin.RsControllerInformation;

                if (RsControllerInfo != null)
                {
                    lgTask = PaintSystemNode.GetLgTaskFromActiveTab();

                    // Tabs whose task lacks the paintl instruction description are skipped
                    // entirely, so the map keeps its previous contents.
                    if (lgTask != null && lgTask.Task.InstructionDescriptions.Contains("paintl"))
                    {
                        TreeNode tabTreeNode = ActiveTabView.Nodes[0].FirstNode;

                        // The map is cleared before it is filled, so it holds only the active
                        // tab's pairs. The task node is the first child of the root, programs are
                        // its children, and procedures are their children. Procedure Path_10 under
                        // program Prog1 is stored under the key Path_10;Prog1 with the value
                        // Prog1. ContainsKey skips repeated pairs, so Add never throws for a
                        // duplicate key.
                        PaintAddin.HtProgramProcedure.Clear();

                        Helper.SetActiveTask(tabTreeNode as PaintSystemNode);

                        foreach (TreeNode pgmNode in tabTreeNode.Nodes)
                        {
                            foreach (TreeNode procedureNode in pgmNode.Nodes)
                            {
                                if (!PaintAddin.HtProgramProcedure.ContainsKey((procedureNode.Text.ToString() + ";" + pgmNode.Text.ToString())))
                                {
                                    PaintAddin.HtProgramProcedure.Add((procedureNode.Text.ToString() + ";" + pgmNode.Text.ToString()), (pgmNode.Text.ToString()));
                                }
                            }
                        }

                        PaintAddin.CheckColorChange();
                       
                        // An open VCBS editor is redrawn for the new controller if that controller
                        // has VCBS enabled. Otherwise the properties editor is closed.
                        if (VCBSControl.isVCBSOpen)
                        {
                            if (PaintAddin.RsControllerInformation.VCBSEnable)
                            {
                                PaintAddin.cbsEditor.Redraw(PaintAddin.RsControllerInformation);
                            }
                            else
                            {
                                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        #endregion

        #region Add a node for robot
        /// <summary>
        /// Add node for Robot
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="controller"></param>
        /// <param name="task"></param>

        private void AddRobotNode(TreeView tv, RsIrc5Controller controller, RsTask task)
        {
            // Adds a system node with one task node under it and makes sure the BrushSpecification
            // folder holds a .bs file. It returns before touching the tree when PaintAddin.myVc
            // does not know the controller or the task, so such tasks get no node and no brush
            // file.
            DRAVEVIO.Robotics.RobotStudio.Stations.Station station = (DRAVEVIO.Robotics.RobotStudio.Stations.Station)Project.ActiveProject;

            // The system node wraps the controller and the task node wraps the task. Both are
            // attached to the tree only after the two lookups below succeed.
            NodeSystem sn = new NodeSystem();
            sn.RsNode = controller;

            NodeTask tn = new NodeTask();
            tn.RsNode = task;

            LgTask lgtask = new LgTask(task);

            PpRsControllerInfo controllerInfo = PaintAddin.myVc.RsVirtControllers.FindRsControllerInfo(controller);
            if (controllerInfo == null)
            {
                return;
            }

            PpRsTaskInfo taskInfo = controllerInfo.FindPpRsTaskInfo(task.Name);
            if (taskInfo == null)
            {
                return;
            }

            // The system node is given the tree's font in regular style, and both nodes are
            // expanded as they are added.
            sn.NodeFont = new Font(tv.Font, System.Drawing.FontStyle.Regular);
            sn.Nodes.Add(tn);

            tn.Expand();

            tv.Nodes.Add(sn);
            sn.Expand();

            // Image indices 0 and 1 refer to the shared PaintSystemNode image list.
            sn.ImageIndex = 0;
            tn.ImageIndex = 1;

            // When a controller has several robot tasks, the root node recorded here is the one
            // added last.
            PaintAddin.pPBrowserRootSystemNode = sn;

            //BrushSpecification.bs
            string baseDirectory = controllerInfo.BaseDirectory;

            // A default brush file is written when the folder exists but holds no .bs file, or
            // when the folder is missing, in which case the folder is created first. Because the
            // file is written only when no .bs file exists, an existing DefaultBrush.bs is never
            // overwritten.
            if (Directory.Exists(baseDirectory + @"\BrushSpecification"))
            {
                string[] brushFileFullName = Directory.GetFiles(baseDirectory + @"\BrushSpecification", "*.bs");
                if (brushFileFullName.Length == 0)
                {
                    #region Create Default BrushSpecification.bs
                    // CreateText creates the file and opens it for writing as text.
                    FileInfo brushSp = new FileInfo(baseDirectory + @"\BrushSpecification\DefaultBrush.bs");

                    StreamWriter swBrshSp = brushSp.CreateText();

                    int indi1 = controller.BrushIndicatorColors[1].ToArgb();
                    int indi2 = controller.BrushIndicatorColors[2].ToArgb();
                    int indi3 = controller.BrushIndicatorColors[3].ToArgb();

                    // Each line holds six comma-separated fields, and the third field is a colour
                    // written as the signed ARGB integer from Color.ToArgb. Opaque red, for
                    // instance, is written as -65536. The colours come from the controller's
                    // BrushIndicatorColors by index.
                    swBrshSp.WriteLine("0,0," + indi1.ToString() + ",v300,150,150");
                    swBrshSp.WriteLine("150,150," + indi2.ToString() + ",v300,150,150");
                    swBrshSp.WriteLine("200,200," + indi3.ToString() + ",v300,150,150");

                    // Close flushes the buffered lines to the file and releases it.
                    swBrshSp.Close();
                }
            #endregion
            }
            else
            {
                // Same default file as above, written after the missing folder has been created.
                Directory.CreateDirectory(baseDirectory + @"\BrushSpecification");
                #region ElseCreate Default BrushSpecification.bs
                FileInfo brushSp = new FileInfo(baseDirectory + @"\BrushSpecification\DefaultBrush.bs");

                StreamWriter swBrshSp = brushSp.CreateText();

                int indi1 = controller.BrushIndicatorColors[1].ToArgb();
                int indi2 = controller.BrushIndicatorColors[2].ToArgb();
                int indi3 = controller.BrushIndicatorColors[3].ToArgb();

                swBrshSp.WriteLine("0,0," + indi1.ToString() + ",v300,150,150");
                swBrshSp.WriteLine("150,150," + indi2.ToString() + ",v300,150,150");
                swBrshSp.WriteLine("200,200," + indi3.ToString() + ",v300,150,150");

                swBrshSp.Close();
                #endregion
            }
        }
        #endregion

        #region Refresh Tree
        /// <summary>
        /// Refresh TreeView
        /// </summary>
        /// <param name="RsControllerInfo"></param>
        /// <param name="tv"></param>
        /// <returns></returns>
        private bool RefreshTreeView(PpRsControllerInfo RsControllerInfo, TreeView tv)
        {
            // Rebuilds one controller's tree. For each task in the controller info it imports the
            // PaintL, PaintLDO and PaintC move templates, the action templates and the conveyor
            // action templates, and then adds a node if the task drives a robot.
            DRAVEVIO.Robotics.RobotStudio.Stations.Station station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as DRAVEVIO.Robotics.RobotStudio.Stations.Station;

            // The tree is cleared first, so calling this again replaces its contents rather than
            // appending to them.
            tv.Nodes.Clear();

            RsIrc5Controller controller = null;
            station.Irc5Controllers.TryGetIrc5Controller(RsControllerInfo.ShortName, out controller);
            if (controller == null)
            {
                return false;
            }

            #region Add node for different controller

            // TaskInfoList drives the loop. An empty list adds nothing and returns false.
            for (int j = 0; j < RsControllerInfo.TaskInfoList.Count; j++)
            {
                bool moveDescriptionsImported = false;
                bool actionDescriptionsImported = false;
                PpRsTaskInfo taskInfo = RsControllerInfo.TaskInfoList[j];
                // taskInfo.TaskIndex indexes the station controller's Tasks collection, so the
                // info list need not be in task order.
                RsTask task = controller.Tasks[taskInfo.TaskIndex];
                DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask lgtask = new DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask(task);
                lgtask.ControllerIndex = RsControllerInfo.ControllerIndex;

                tv.ImageList = TreeViewNodeData.PaintSystemNode.ImageList;

                // Each import reads a process definition XML file for the given instruction type
                // and reports a bool.
                moveDescriptionsImported = Helper.ImportMoveInstructionDescription(controller, task,
                    "ProcessDefinitions_Paint.xml", DRAVEVIO.Robotics.Paint.RSPaintPP.Common.PaintMoveInstructionType.PaintL);

                moveDescriptionsImported &= Helper.ImportMoveInstructionDescription(controller, task,
                    "ProcessDefinitions_PaintDO.xml", DRAVEVIO.Robotics.Paint.RSPaintPP.Common.PaintMoveInstructionType.PaintLDO);

                moveDescriptionsImported &= Helper.ImportMoveInstructionDescription(controller, task,
                    "ProcessDefinitions_PaintC.xml", DRAVEVIO.Robotics.Paint.RSPaintPP.Common.PaintMoveInstructionType.PaintC);

                // Records whether the action instruction templates were imported.
                actionDescriptionsImported = Helper.ImportActionInstructionDescription(controller, task);

                //Create convevor action instructions
                Helper.ImportConvActionInstructionDescription(controller, task);

                // Only robot mechanisms get a tree node. Tasks for other mechanisms still receive
                // the templates.
                if (taskInfo.MechanismType == DRAVEVIO.Robotics.RobotStudio.Stations.MechanismType.Robot)
                {
                    AddRobotNode(tv, controller, task);
                }

                // Logs an information message only when both imports succeeded. Otherwise it
                // logs an error saying the templates were not loaded, and in either case the loop
                // goes on to the next task.
                if (moveDescriptionsImported && actionDescriptionsImported)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Information,
                                                         controller.ToString(),
                                                         ResManager.GetString("MSG_LOADED_TEMPLATES"));
                }
                else
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error,
                                                         controller.ToString(),
                                                         "Not a Paint System - Templates not loaded");
                }
            }
            #endregion

            // Apart from a missing controller, the result depends only on whether any task existed. Template failures are logged
            // above but never make it false.
            if (RsControllerInfo.TaskInfoList.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// TreeView After select
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region Node Selection
        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a task node selects its mechanism in the station. Selecting a stroke or
            // instruction while the modify, adjust or spray angle mode is open sends the node to
            // that tool. Errors are logged and leave the selection unchanged.
            try
            {
                RobotStudio.Stations.Station station =
                (DRAVEVIO.Robotics.RobotStudio.Stations.Station)DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject;

                if (ActiveTabView != null)
                {
                    // The LgTask for the editors always comes from the first task of the root
                    // controller, not from the task of the selected node.
                    NodeSystem rootNode = ActiveTabView.Nodes[0] as NodeSystem;
                    LgTask lgtask = new LgTask((rootNode.RsNode as DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller).Tasks[0]);

                    // System, task, program and procedure nodes are not PaintInstructionNodes, or
                    // are handled only by the task check, so they open no tool.
                    PaintSystemNode tn = e.Node as PaintSystemNode;
                    if (tn != null)
                    {
                        if (tn.Type == PaintSystemNode.NodeType.Task)
                        {
                            DRAVEVIO.Robotics.RobotStudio.Stations.Mechanism mch = (tn.RsNode as DRAVEVIO.Robotics.RobotStudio.Stations.RsTask).Mechanism;
                            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(mch);
                        }
                    }

                    PaintInstructionNode pnode = e.Node as PaintInstructionNode;
                    if (pnode != null)
                    {
                        // For strokes, modify mode opens ModifyPaintStroke, and otherwise the
                        // adjust or spray angle tool receives the node. Only one of them applies,
                        // in that order of priority.
                        if (pnode.Type == InstructionType.PaintStroke)
                        {
                            if (IsModifyOpen)
                            {
                                ModifyPaintStroke modifyPaintStroke = new ModifyPaintStroke(lgtask, pnode);
                                PaintAddin.browserWindow.ShowPropertiesSettingEditor(modifyPaintStroke,
                                                                              modifyPaintStroke.Size);
                            }
                            else if (isAdjustPosOrientationOpen)
                            {
                                Helper.AdjustPositionAndOrientation(pnode);
                            }
                            else if (isModifySprayAngleOpen)
                            {
                                Helper.ModifySprayAngle(pnode);
                            }


                            // The node is selected again whether or not a tool was opened, so it
                            // stays current in the tree after an editor has been shown.
                            ActiveTabView.SelectedNode = pnode;

                        }
                        else if (pnode.Type == InstructionType.SetBrush || pnode.Type == InstructionType.PaintL || pnode.Type == InstructionType.Move)
                        {
                            // In modify mode, SetBrush gets its own editor and the PaintL and Move
                            // instructions share ModifyPaintInstruction.
                            if (IsModifyOpen)
                            {
                                if (pnode.Type == InstructionType.SetBrush)
                                {

                                    // The SetBrush editor is stored in the static
                                    // modifyEventEditor, and PaintAddin.isModifyEventOpen marks it
                                    // as open until the properties cleanup clears that flag.
                                    modifyEventEditor = new ModifySetBrush(lgtask,
                                                                                pnode);
                                    PaintAddin.browserWindow.ShowPropertiesSettingEditor(modifyEventEditor,
                                                                                  modifyEventEditor.Size);
                                    PaintAddin.isModifyEventOpen = true;
                                }
                                else
                                {

                                    ModifyPaintInstruction modifyPaintInstruction = new ModifyPaintInstruction(lgtask,
                                                                                  pnode);
                                    PaintAddin.browserWindow.ShowPropertiesSettingEditor(modifyPaintInstruction,
                                                                                  modifyPaintInstruction.Size);
                                }
                                ActiveTabView.SelectedNode = pnode;
                            }
                            else
                            {
                                // Outside modify mode, SetBrush nodes are ignored by the adjust
                                // and spray angle tools, and only PaintL and Move nodes are passed
                                // on.
                                if (pnode.Type != InstructionType.SetBrush && isAdjustPosOrientationOpen)
                                {
                                    Helper.AdjustPositionAndOrientation(pnode);
                                    ActiveTabView.SelectedNode = pnode;
                                }
                                else if (pnode.Type != InstructionType.SetBrush && isModifySprayAngleOpen)
                                {
                                    Helper.ModifySprayAngle(pnode);
                                    ActiveTabView.SelectedNode = pnode;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        #endregion
        #region Settings Editor
        /// <summary>
        /// UI controls handling after label edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Checks a rename before the tree accepts it. A null label means the edit was
            // cancelled or left unchanged, and an empty label is refused with a warning. Program
            // nodes at level 2 can never be renamed. Procedure nodes at level 3 need a valid RAPID
            // name not already used in the same program, and labels on other levels are accepted
            // by the tree with no further action.
            try
            {
                string orginalText = string.Empty;
                // WinForms passes a null label when the user cancels the edit, and the edit is
                // then cancelled here as well.
                if (e.Label != null)
                {
                    if (e.Label != "")
                    {
                        DRAVEVIO.Robotics.RobotStudio.Stations.Station station =
                        (DRAVEVIO.Robotics.RobotStudio.Stations.Station)DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject;
                        // Label editing is switched off for the tree as soon as a non-empty label
                        // arrives, whatever the node's level.
                        ActiveTabView.LabelEdit = false;

                        // Levels match the tree layout built here: 2 is a program and 3 is a
                        // procedure.
                        if (e.Node.Level == 2) /*Its a program node*/
                        {
                            e.CancelEdit = true;
                        }
                        else if (e.Node.Level == 3)  /*Its a Procedure node*/
                        {
                            // Setting the step name makes the finally block end an undo step, even
                            // if the rename is then refused or throws.
                            PaintAddin.undoRenameProcedureStepName = "Rename Procedure";
                            string rapidName = e.Label.ToString();
                            // Names are checked against the active task's RAPID naming rules
                            // before any duplicate test is made.
                            if (station.ActiveTask.IsValidRapidNameInTaskScope(rapidName))
                            {
                                // Duplicates are caught in two ways: the procedure;program key in
                                // HtProgramProcedure, and a lookup of the name in the program's
                                // module. Renaming Path_10 to Path_20 in Prog1 is refused if
                                // Path_20;Prog1 is already a key.
                                if (PaintAddin.HtProgramProcedure.Contains((e.Label.ToString() + ";" + e.Node.Parent.Text)) ||
                                    station.ActiveTask.FindPathProcedureFromModuleScope(e.Label, e.Node.Parent.Text) != null)
                                {
                                    e.CancelEdit = true;
                                    MessageBox.Show("Cannot have more than one Procedure with the same name", "Rename",
                                                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    // Every branch below swaps the old key for the new one.
                                    // Renaming Path_10 to Path_20 in Prog1 replaces the key
                                    // Path_10;Prog1 with Path_20;Prog1, whose value is Prog1. A
                                    // procedure missing from the map gets no key.
                                    if (PaintAddin.HtProgramProcedure.Contains((e.Node.Text.ToString() + ";" + e.Node.Parent.Text)))
                                    {
                                        if (e.Node is NodeProcedure)
                                        {
                                            if (e.Node.Text.Length > 4)
                                            {
                                                string procname = e.Node.Text.Substring(4);
                                                if (procname == e.Node.Parent.Text)
                                                {
                                                    TreeNode parent = e.Node.Parent;
                                                    PaintAddin.HtProgramProcedure.Remove((e.Node.Text.ToString() + ";" + e.Node.Parent.Text));
                                                    PaintAddin.HtProgramProcedure.Add((rapidName + ";" + e.Node.Parent.Text), (e.Node.Parent.Text));
                                                }
                                                else
                                                {
                                                    PaintAddin.HtProgramProcedure.Remove((e.Node.Text.ToString() + ";" + e.Node.Parent.Text));
                                                    PaintAddin.HtProgramProcedure.Add((rapidName + ";" + e.Node.Parent.Text), (e.Node.Parent.Text));
                                                }
                                            }
                                            else
                                            {
                                                PaintAddin.HtProgramProcedure.Remove((e.Node.Text.ToString() + ";" + e.Node.Parent.Text));
                                                PaintAddin.HtProgramProcedure.Add((rapidName + ";" + e.Node.Parent.Text), (e.Node.Parent.Text));
                                            }
                                        }
                                        else
                                        {
                                            PaintAddin.HtProgramProcedure.Remove((e.Node.Text.ToString() + ";" + e.Node.Parent.Text));
                                            PaintAddin.HtProgramProcedure.Add((rapidName + ";" + e.Node.Parent.Text), (e.Node.Parent.Text));
                                        }
                                    }
                                    // Calls to the procedure are renamed first, while e.Node.Text
                                    // still holds the old name that RenameNodeProcAID matches on.
                                    RenameNodeProcAID(e.Node.Parent as TreeViewNodeData.PaintInstructionNode, e.Node.Text, e.Label);
                                    // The station's path procedure with the old name gets the new
                                    // name, the tree node's text is updated inside the loop, and
                                    // success is logged against the root node's text.
                                    foreach (RsPathProcedure proc in station.ActiveTask.PathProcedures)
                                    {
                                        if (proc.Name == e.Node.Text)
                                        {
                                            proc.Name = e.Label;
                                            e.Node.Text = rapidName;
                                            PaintAddin.OutputLog(LogMessageSeverity.Information,
                                                ActiveTabView.Nodes[0].Text,
                                                ResManager.GetString("MSG_PROC_RENAMESUCCESSFULLY"));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Invalid RAPID names are reported through the output log, not
                                // through a message box.
                                e.CancelEdit = true;
                                PaintAddin.OutputLog(LogMessageSeverity.Warning,
                                ActiveTabView.Nodes[0].Text,
                                ResManager.GetString("Procedure name entered is invalid."));
                            }
                        }
                    }
                    else
                    {
                        // Empty names are refused with a message box.
                        e.CancelEdit = true;
                        MessageBox.Show("Procedure/Program Name cannot be empty", "Rename", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    e.CancelEdit = true;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "Rename Procedure : After Label Edit : ", ex.Message);
            }
            finally
            {
                // Ends the undo step for any level 3 rename attempt and clears the step name,
                // whether the rename succeeded, was refused or threw.
                if (PaintAddin.undoRenameProcedureStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    PaintAddin.undoRenameProcedureStepName = null;
                }
            }
        }

        /// <summary>
        /// Looks two levels below the program node for call nodes whose text is the old procedure
        /// name. Each such node gets the new text. When its instruction is an action instruction, a
        /// call to the new name is created through LgTask and added to the calling procedure
        /// relative to the old call, and the old call is then removed. Non-program parents are
        /// ignored.
        /// </summary>
        private void RenameNodeProcAID(PaintInstructionNode nodeProgram, string renamedProcedure, string acceptedProcedureName)
        {
            PaintInstructionNode nodeProcAID = null;

            if (nodeProgram is NodeProgram)
            {
                foreach (PaintInstructionNode nodePs in nodeProgram.Nodes)
                {
                    foreach (PaintInstructionNode ps in nodePs.Nodes)
                    {
                        // Only NodeProcAID children whose text equals the old name exactly are
                        // touched.
                        if (ps is NodeProcAID && ps.Text.Equals(renamedProcedure))
                        {
                            nodeProcAID = ps;
                            RsInstruction rsActionInstruction = Helper.GetRsInstruction(nodeProcAID);
                            nodeProcAID.Text = acceptedProcedureName;

                            if (rsActionInstruction is DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction)
                            {
                                // The task is the instruction's grandparent, following the chain
                                // instruction, procedure, task.
                                LgTask lgtask = new LgTask(rsActionInstruction.Parent.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsTask);
                                DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure SourceRsPathProcedure = rsActionInstruction.Parent as DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure;
                                DRAVEVIO.Robotics.RobotStudio.Stations.RsActionInstruction procCall = lgtask.CreateProcedureCallInstruction(acceptedProcedureName);
                                NodeProcAID nodeProcCall = nodeProcAID as NodeProcAID;
                                nodeProcCall.RsInstruction = procCall;
                                // The new call is inserted only when both it and the calling
                                // procedure exist.
                                if (procCall != null && SourceRsPathProcedure != null)
                                {
                                    nodeProcCall.RsInstruction = procCall;
                                    SourceRsPathProcedure.Instructions.Add(procCall, rsActionInstruction);
                                }
                                SourceRsPathProcedure.Instructions.Remove(rsActionInstruction);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each child's position to its text. For example, child nodes A and B become the
        /// entries 0 to A and 1 to B.
        /// </summary>
        private System.Collections.Hashtable ReadFromPaintBrowser(TreeNode _programNameNode)
        {
            System.Collections.Hashtable htProgramNameList = new System.Collections.Hashtable();
            int i = 0;

            foreach (TreeNode pqNode in _programNameNode.Nodes)
            {
                htProgramNameList.Add(i, pqNode.Text);
                i++;
            }
            return htProgramNameList;
        }
        #endregion

        #region Context Menu Strip

        /// <summary>
        /// Context Menu Strip for selected node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_MouseUp(object sender, MouseEventArgs e)
        {
            // Handles mouse-up on any tree. With at most one node selected, it selects the node
            // under the pointer, so a right click selects before its menu appears; it then records
            // the node in the static fields and picks a menu by node kind and level. With several
            // nodes selected, only the right button is handled. Exceptions are swallowed without
            // logging.
            try
            {
                if (ActiveTabView != null && ActiveTabView.SelectionList.Count <= 1)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.Station station =
                        (DRAVEVIO.Robotics.RobotStudio.Stations.Station)DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject;

                    // GetNodeAt returns null over empty space. The null is still assigned as the
                    // selection below, and no menu follows.
                    TreeNode currentNode = ActiveTabView.GetNodeAt(e.X, e.Y);

                    DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic.LgTask activeTask = DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.PaintSystemNode.GetLgTaskFromActiveTab();

                    // Selection is set before the menu is built, because every builder reads
                    // ActiveTabView.SelectedNode.
                    ActiveTabView.SelectedNode = currentNode;

                    if (currentNode != null)
                    {
                        if (currentNode is PaintSystemNode)
                        {
                            tnSystemNode = currentNode as PaintSystemNode;

                            if (tnSystemNode.Type == PaintSystemNode.NodeType.System && e.Button == MouseButtons.Right)
                            {
                                this.CreateContextMenuStripForSystem(currentNode.TreeView, new Point(e.X, e.Y));
                            }
                            // A task node selects its mechanism in the station on any button. Only
                            // the right button adds its menu.
                            if (tnSystemNode.Type == PaintSystemNode.NodeType.Task)
                            {
                                DRAVEVIO.Robotics.RobotStudio.Stations.Mechanism mch = (tnSystemNode.RsNode as DRAVEVIO.Robotics.RobotStudio.Stations.RsTask).Mechanism;
                                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(mch);

                                if (e.Button == MouseButtons.Right)
                                {
                                    this.CreateContextMenuStripForTask(currentNode.TreeView, new Point(e.X, e.Y));
                                }
                            }
                        }

                        // Tree levels run as follows: 0 system, 1 task, 2 program, 3 procedure, 4
                        // stroke, procedure call or support instruction, and 5 instruction or call
                        // inside a stroke.
                        if (currentNode.Level == 2)
                        {
                            tnSelectedNode = currentNode as PaintInstructionNode;

                            if (e.Button == MouseButtons.Right)
                            {
                                this.CreateContextMenuStripForProgramNode(currentNode.TreeView, new Point(e.X, e.Y));
                            }
                        }

                        if (currentNode.Level == 3)
                        {
                            tnSelectedNode = currentNode as PaintInstructionNode;

                            if (e.Button == MouseButtons.Right)
                            {
                                this.CreateContextMenuStripForProcedure(currentNode.TreeView, new Point(e.X, e.Y));
                            }
                        }

                        // Level 4 is the only level that updates tnSelectedPs.
                        if (currentNode.Level == 4)
                        {
                            tnSelectedNode = currentNode as PaintInstructionNode;
                            tnSelectedPs = currentNode as TreeNode;
                            if (e.Button == MouseButtons.Right)
                            {
                                // Strokes and procedure calls are told apart by node class. The
                                // remaining level 4 nodes are matched by instruction type for
                                // begin sequence, end sequence and support instructions.
                                if (tnSelectedNode is NodeStroke)
                                {
                                    this.CreateContextMenuStripForPaintStroke(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                                else if (tnSelectedNode is NodeProcAID)
                                {
                                    this.CreateContextMenuStripForSequence(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                                else if (tnSelectedNode.Type == InstructionType.BeginSequence
                                    || tnSelectedNode.Type == InstructionType.EndSequence
                                    || tnSelectedNode.Type == InstructionType.SupportInst)
                                {
                                    this.CreateContextMenuStripForSupportInstructions(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                            }
                        }

                        if (currentNode.Level == 5)
                        {
                            tnSelectedNode = currentNode as PaintInstructionNode;

                            if (e.Button == MouseButtons.Right)
                            {
                                if (tnSelectedNode is NodeAction)
                                {
                                    this.CreateContextMenuStripForActionInstructions(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                                else if (tnSelectedNode is NodeMove)
                                {
                                    this.CreateContextMenuStripForMoveInstructions(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                                else if (tnSelectedNode is NodePaintL)
                                {
                                    this.CreateContextMenuStripForPaintInstructions(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                                else if (tnSelectedNode is NodeSetBrush)
                                {
                                    this.CreateContextMenuStripForSetBrush(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                                else if (tnSelectedNode is NodeProcAID)
                                {
                                    this.CreateContextMenuStripForSequence(
                                        currentNode.TreeView,
                                        new Point(e.X, e.Y));
                                }
                            }
                        }
                    }
                }
                else if (ActiveTabView != null && e.Button == MouseButtons.Right && ActiveTabView.SelectionList.Count > 1)
                {
                    // The selection type decides which menu is shown. A type with no case below
                    // shows no menu.
                    SelectionListNodeType selNodeType = ActiveTabView.GetMultiSelectedNodesType();

                    switch (selNodeType)
                    {
                        case SelectionListNodeType.MixedInstruction:
                            this.CreateContextMenuStripForMixedInstructions(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.MixedPaintStroke_SequenceNodes:
                            this.CreateContextMenuStripForMixedPaintStroke_Sequence(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.PaintL:
                            this.CreateContextMenuStripForPaintInstructions(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.Setbrush:
                            this.CreateContextMenuStripForSetBrush(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.PaintStroke:
                            this.CreateContextMenuStripForPaintStroke(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.Sequence:
                            this.CreateContextMenuStripForSequence(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.Procedure:
                            this.CreateContextMenuStripForProcedure(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.Program:
                            this.CreateContextMenuStripForProgramNode(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.ActionInstruction:
                            this.CreateContextMenuStripForActionInstructions(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.MoveInstruction:
                            this.CreateContextMenuStripForMoveInstructions(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.MixedPaintStroke_SupportNodes:
                            this.CreateContextMenuStripForPaintStroke_SupportNodes(ActiveTabView, new Point(e.X, e.Y));
                            break;
                        case SelectionListNodeType.SupportInstructions:
                            this.CreateContextMenuStripForSupportInstructions(ActiveTabView, new Point(e.X, e.Y));
                            break;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Context menu strip for multiple insrtuctions selected
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForMixedInstructions(TreeView treeview, Point ptMousePointerLocation)
        {
            // Offers copy and delete for a selection that mixes instruction kinds. Delete goes
            // through Helper.DeleteCommon.
            this._contextMenu.Items.Clear();

            this._contextMenu.Items.Add(new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"),
                                                                DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Paste_Paint,
                                                                new EventHandler(Copy_Instruction_Click), "MENU_COPY"));
            this._contextMenu.Items.Add(new ToolStripMenuItem(ResManager.GetString("Delete"),
                                                                DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.rsInstrdel,
                                                                new EventHandler(this.mnuDeleteCommon_Click)));

            this._contextMenu.Font = treeview.Font;

            this._contextMenu.Show(treeview, ptMousePointerLocation);
        }
        /// <summary>
        /// The copied type is recorded as NodeMove whatever was copied. EnableDisablePasteMenuItem
        /// then treats it as an instruction, so paste is enabled on instruction and procedure nodes
        /// but not on program nodes.
        /// </summary>
        private void Copy_Instruction_Click(object sender, System.EventArgs e)
        {
            Helper.Copy("Copy_Instruction_Click");
            Helper.CopiedNodeType = typeof(DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData.NodeMove);
        }
        /// <summary>
        /// Context menu strip for multiple PaintStroke & Sequence selected
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForMixedPaintStroke_Sequence(TreeView treeview, Point ptMousePointerLocation)
        {
            this._contextMenu.Items.Clear();

            // Delete is the only item offered. It runs mnuMixedRemove_Click, which sorts the
            // selected nodes by kind.
            this._contextMenu.Items.Add(new ToolStripMenuItem(ResManager.GetString("Delete"), null, this.mnuMixedRemove_Click));

            this._contextMenu.Font = treeview.Font;

            this._contextMenu.Show(treeview, ptMousePointerLocation);
        }

        private void CreateContextMenuStripForPaintStroke_SupportNodes(TreeView treeview, Point ptMousePointerLocation)
        {
            this._contextMenu.Items.Clear();

            // Copy and delete are offered for strokes mixed with support instructions, with the
            // same handlers used elsewhere in this class.
            this._contextMenu.Items.Add(new ToolStripMenuItem(ResManager.GetString("CMENU_COPY"),
                                                                DRAVEVIO.Robotics.Paint.RSPaintPP.Properties.RibbonImages.Paste_Paint,
                                                                new EventHandler(Copy_Instruction_Click), "MENU_COPY"));
            this._contextMenu.Items.Add(new ToolStripMenuItem(ResManager.GetString("Delete"), null, this.mnuMixedRemove_Click));

            this._contextMenu.Font = treeview.Font;

            this._contextMenu.Show(treeview, ptMousePointerLocation);
        }

        #region System Context Menu
        /// <summary>
        /// Context menu strip for System node
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForSystem(TreeView treeview, Point ptMousePointerLocation)
        {
            // The menu items come from the node itself. This method adds them, adjusts the state
            // of some items and shows the strip at the mouse position.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectedNode is NodeSystem)
            {
                NodeSystem paintSysNode = ActiveTabView.SelectedNode as NodeSystem;

                ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                // The sync and position teach items are disabled when ControllerStarted returns
                // false and Helper.GetSimulatorState returns true. Indexing by key assumes the
                // node's menu contains all three items.
                if (!ControllerStarted(treeview.SelectedNode) && Helper.GetSimulatorState())
                {
                    this._contextMenu.Items["MENU_SYNTOVC"].Enabled = false;
                    this._contextMenu.Items["MENU_SYNCTOSTATION"].Enabled = false;
                    this._contextMenu.Items["MENU_POSTEACH"].Enabled = false;
                }
                this._contextMenu.Font = treeview.Font;
                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }
        #endregion

        #region Task Context Menu
        /// <summary>
        /// Context menu strip for Task node
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForTask(TreeView treeview, Point ptMousePointerLocation)
        {
            // The task node supplies its own items. No paste state or item state is adjusted here.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectedNode is NodeTask)
            {
                NodeTask paintSysNode = ActiveTabView.SelectedNode as NodeTask;

                ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);

            }
        }
        #endregion

        #region Program Context Menu
        /// <summary>
        /// Context Menu Strip for Program node
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForProgramNode(TreeView treeview, Point ptMousePointerLocation)
        {
            try
            {
                this._contextMenu.Items.Clear();

                // A single selection uses the node's full menu and paste state. A multiple
                // selection uses the first node's multi-node menu, with no paste handling.
                if (ActiveTabView.SelectionList.Count == 1)
                {
                    if (ActiveTabView.SelectedNode is NodeProgram)
                    {
                        NodeProgram paintSysNode = ActiveTabView.SelectedNode as NodeProgram;

                        ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                        this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                        EnableDisablePasteMenuItem(typeof(TreeViewNodeData.NodeProgram));
                        this._contextMenu.Font = treeview.Font;

                        this._contextMenu.Show(treeview, ptMousePointerLocation);
                    }
                }
                else if (ActiveTabView.SelectionList.Count > 1)
                {
                    // The first selected node is cast to NodeProgram because tv_MouseUp picked
                    // this builder from the selection type.
                    NodeProgram firstSelectedNode = ActiveTabView.SelectionList[0] as NodeProgram;

                    ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                    this._contextMenu.Font = treeview.Font;

                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        #endregion

        #region Procedure Context Menu
        /// <summary>
        /// Context Menu Strip for Procedure node
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForProcedure(TreeView treeview, Point ptMousePointerLocation)
        {
            // Same pattern as the program menu, with paste allowed for strokes, support
            // instructions and instructions.
            try
            {
                this._contextMenu.Items.Clear();

                if (ActiveTabView.SelectionList.Count == 1)
                {
                    if (ActiveTabView.SelectedNode is NodeProcedure)
                    {
                        NodeProcedure paintSysNode = ActiveTabView.SelectedNode as NodeProcedure;

                        ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                        this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                        EnableDisablePasteMenuItem(typeof(TreeViewNodeData.NodeProcedure));
                        this._contextMenu.Font = treeview.Font;

                        this._contextMenu.Show(treeview, ptMousePointerLocation);
                    }
                }
                else if (ActiveTabView.SelectionList.Count > 1)
                {
                    NodeProcedure firstSelectedNode = ActiveTabView.SelectionList[0] as NodeProcedure;

                    ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                    this._contextMenu.Font = treeview.Font;

                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        #endregion

        #region Sequence Context Menu
        /// <summary>
        /// Context menu strip for sequence
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForSequence(TreeView treeview, Point ptMousePointerLocation)
        {
            // Procedure call nodes get their own menu. No paste handling applies to them.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectionList.Count == 1)
            {
                if (ActiveTabView.SelectedNode is NodeProcAID)
                {
                    NodeProcAID paintSysNode = ActiveTabView.SelectedNode as NodeProcAID;

                    ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                    this._contextMenu.Font = treeview.Font;
                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            else if (ActiveTabView.SelectionList.Count > 1)
            {
                NodeProcAID firstSelectedNode = ActiveTabView.SelectionList[0] as NodeProcAID;

                ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }
        #endregion

        #region PaintStroke Context Menu
        /// <summary>
        /// Context menu strip for PaintStroke
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForPaintStroke(TreeView treeview, Point ptMousePointerLocation)
        {
            // A single stroke gets its full menu plus the paste state; several strokes get the
            // first stroke's multi-node menu.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectionList.Count == 1)
            {
                if (ActiveTabView.SelectedNode is NodeStroke)
                {
                    NodeStroke paintSysNode = ActiveTabView.SelectedNode as NodeStroke;

                    ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                    EnableDisablePasteMenuItem(typeof(TreeViewNodeData.NodeStroke));

                    // Support instructions cannot be inserted next to an existing one. Insert
                    // above is disabled when the previous sibling is a support instruction.
                    if (paintSysNode.PrevNode is NodeSupportInstructions)
                    {
                        ((((this._contextMenu.Items["MENU_ADDSUPPORTINST"] as ToolStripMenuItem).DropDownItems)["MENU_INSERT_ABOVE"]) as ToolStripMenuItem).Enabled = false;
                    }
                    // Insert below is disabled when the next sibling is a support instruction.
                    if (paintSysNode.NextNode is NodeSupportInstructions)
                    {
                        ((((this._contextMenu.Items["MENU_ADDSUPPORTINST"] as ToolStripMenuItem).DropDownItems)["MENU_INSERT_BELOW"]) as ToolStripMenuItem).Enabled = false;
                    }

                    this._contextMenu.Font = treeview.Font;
                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            else if (ActiveTabView.SelectionList.Count > 1)
            {
                NodeStroke firstSelectedNode = ActiveTabView.SelectionList[0] as NodeStroke;

                ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }
        #endregion

        #region Support Instructions Context Menu
        /// <summary>
        /// Support instruction nodes supply their own items. No paste state is set for them.
        /// </summary>
        private void CreateContextMenuStripForSupportInstructions(TreeView treeview, Point ptMousePointerLocation)
        {
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectionList.Count == 1)
            {
                if (ActiveTabView.SelectedNode is NodeSupportInstructions)
                {
                    NodeSupportInstructions paintSysNode = ActiveTabView.SelectedNode as NodeSupportInstructions;

                    ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                    this._contextMenu.Font = treeview.Font;
                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            else if (ActiveTabView.SelectionList.Count > 1)
            {
                NodeSupportInstructions firstSelectedNode = ActiveTabView.SelectionList[0] as NodeSupportInstructions;

                ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }
        #endregion

        #region SetBrush Context Menu
        /// <summary>
        /// Context menu strip for SetBrush
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForSetBrush(TreeView treeview, Point ptMousePointerLocation)
        {
            // SetBrush menus follow the same single and multi-node pattern and allow pasting
            // instructions.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectionList.Count == 1)
            {
                if (ActiveTabView.SelectedNode is NodeSetBrush)
                {
                    NodeSetBrush paintSysNode = ActiveTabView.SelectedNode as NodeSetBrush;

                    ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                    EnableDisablePasteMenuItem(typeof(TreeViewNodeData.NodeSetBrush));
                    this._contextMenu.Font = treeview.Font;

                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            else if (ActiveTabView.SelectionList.Count > 1)
            {
                NodeSetBrush firstSelectedNode = ActiveTabView.SelectionList[0] as NodeSetBrush;

                ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }

        /// <summary>
        /// Enables paste only when the copied type fits under the target node. Instruction nodes
        /// (PaintL, SetBrush, Move, Action) accept instructions. Procedure nodes accept strokes,
        /// support instructions or instructions, and program nodes accept procedures. For a copied
        /// NodeStroke, a PaintL target gives false while a procedure target gives true.
        /// </summary>
        private void EnableDisablePasteMenuItem(Type activeNodeType)
        {
            bool valueToBeSet = false;
            //if the current node is move, paintL, action, setBrush then make it as same as its previous
            if (activeNodeType == typeof(TreeViewNodeData.NodePaintL) ||
                activeNodeType == typeof(TreeViewNodeData.NodeSetBrush) ||
                activeNodeType == typeof(TreeViewNodeData.NodeMove) || activeNodeType == typeof(TreeViewNodeData.NodeAction))
            {
                if (Helper.CopiedNodeType == typeof(TreeViewNodeData.NodePaintL) ||
                    Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeSetBrush) ||
                    Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeMove) || Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeAction))
                {
                    valueToBeSet = true;
                }
            }
            else if (activeNodeType == typeof(TreeViewNodeData.NodeProcedure))//if the current node is procedure then make it as same as previous
            {
                if (Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeStroke) ||
                    Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeSupportInstructions) ||
                    Helper.CopiedNodeType == typeof(TreeViewNodeData.NodePaintL) ||
                    Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeSetBrush) ||
                    Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeMove) || Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeAction))
                {//MENU_PASTE
                    valueToBeSet = true;
                }
            }
            else if (activeNodeType == typeof(TreeViewNodeData.NodeProgram) && Helper.CopiedNodeType == typeof(TreeViewNodeData.NodeProcedure))
            {
                valueToBeSet = true;
            }

            // Menus that have no MENU_PASTE item are left untouched.
            if (this._contextMenu.Items.ContainsKey("MENU_PASTE"))
                this._contextMenu.Items["MENU_PASTE"].Enabled = valueToBeSet;
        }
        #endregion

        #region PaintInstruction Context Menu
        /// <summary>
        /// Context menu strip for PaintInstruction
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForPaintInstructions(TreeView treeview, Point ptMousePointerLocation)
        {
            // A single PaintL gets its own menu and the instruction paste rule. Several PaintL
            // nodes get the first node's multi-node menu.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectionList.Count == 1)
            {
                if (ActiveTabView.SelectedNode is NodePaintL)
                {
                    NodePaintL paintSysNode = ActiveTabView.SelectedNode as NodePaintL;

                    ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                    EnableDisablePasteMenuItem(typeof(TreeViewNodeData.NodePaintL));
                    this._contextMenu.Font = treeview.Font;

                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            else if (ActiveTabView.SelectionList.Count > 1)
            {
                NodePaintL firstSelectedNode = ActiveTabView.SelectionList[0] as NodePaintL;

                ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }
        #endregion

        #region Action Context Menu
        /// <summary>
        /// Context menu strip for ActionInstructions
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForActionInstructions(TreeView treeview, Point ptMousePointerLocation)
        {
            // Action instructions use the same single and multi-node menus, with the instruction
            // paste rule applied.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectionList.Count == 1)
            {
                NodeAction paintSysNode = ActiveTabView.SelectedNode as NodeAction;

                ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                EnableDisablePasteMenuItem(typeof(TreeViewNodeData.NodeAction));
                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
            else if (ActiveTabView.SelectionList.Count > 1)
            {
                NodeAction firstSelectedNode = ActiveTabView.SelectionList[0] as NodeAction;

                ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }
        #endregion

        #region Move Context Menu
        /// <summary>
        /// Context menu strip for MoveInstructions
        /// </summary>
        /// <param name="treeview"></param>
        /// <param name="ptMousePointerLocation"></param>
        private void CreateContextMenuStripForMoveInstructions(TreeView treeview, Point ptMousePointerLocation)
        {
            // Move instructions follow the same pattern, and paste is enabled when an instruction
            // type has been copied.
            this._contextMenu.Items.Clear();

            if (ActiveTabView.SelectionList.Count == 1)
            {
                if (ActiveTabView.SelectedNode is NodeMove)
                {
                    NodeMove paintSysNode = ActiveTabView.SelectedNode as NodeMove;

                    ArrayList menuItems = paintSysNode.CreateContextMenuItems();

                    this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));
                    EnableDisablePasteMenuItem(typeof(TreeViewNodeData.NodeMove));
                    this._contextMenu.Font = treeview.Font;

                    this._contextMenu.Show(treeview, ptMousePointerLocation);
                }
            }
            else if (ActiveTabView.SelectionList.Count > 1)
            {
                NodeMove firstSelectedNode = ActiveTabView.SelectionList[0] as NodeMove;

                ArrayList menuItems = firstSelectedNode.CreateContextMenuItemsMultiNodes();

                this._contextMenu.Items.AddRange((ToolStripItem[])menuItems.ToArray(typeof(ToolStripItem)));

                this._contextMenu.Font = treeview.Font;

                this._contextMenu.Show(treeview, ptMousePointerLocation);
            }
        }
        #endregion

        /// <summary>
        /// Context menu opening event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        #region Remove
        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuDeleteCommon_Click(object sender, EventArgs e)
        {
            Helper.DeleteCommon();
        }

        /// <summary>
        /// Delete for multiple instructions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuMixedRemove_Click(object sender, EventArgs e)
        {

            // Deletes a multi-selection after asking for confirmation. The undo step starts before
            // the question and is ended whether the answer is yes or no, and also after an
            // exception, so every call closes the step it opened.
            List<TreeNode> selectedNodes = ActiveTabView.SelectionList;
            string undoInstructionStepName = "Delete Instruction";
            PaintAddin.UndoStepStart(undoInstructionStepName, false);

            try
            {
                List<PaintInstructionNode> nodesProcAID = new List<PaintInstructionNode>();
                List<PaintInstructionNode> nodesPaintStroke = new List<PaintInstructionNode>();
                List<PaintInstructionNode> nodesSupportInstructions = new List<PaintInstructionNode>();
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();

                // Answering no skips all deletion but still ends the undo step below.
                if (MessageBox.Show(ResManager.GetString("MSG_DELETE_CONFIRMATION"),
                                        ResManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION"),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Nodes are sorted into procedure calls, strokes and support instructions.
                    // Other kinds in the selection are ignored.
                    foreach (TreeNode selectedNode in selectedNodes)
                    {
                        TreeViewNodeData.PaintInstructionNode pNode = selectedNode as TreeViewNodeData.PaintInstructionNode;
                        if (pNode is TreeViewNodeData.NodeProcAID)
                        {
                            nodesProcAID.Add(pNode);
                        }
                        else if (pNode is TreeViewNodeData.NodeStroke)
                        {
                            nodesPaintStroke.Add(pNode);
                        }
                        else if (pNode is TreeViewNodeData.NodeSupportInstructions)
                        {
                            nodesSupportInstructions.Add(pNode);
                        }
                    }
                    // Calls are deleted first, then strokes, then support instructions.
                    foreach (TreeViewNodeData.PaintInstructionNode node in nodesProcAID)
                    {
                        if (node is TreeViewNodeData.NodeProcAID)
                        {
                            delete.DeleteAID(node as TreeViewNodeData.NodeProcAID);
                        }
                    }
                    foreach (TreeViewNodeData.PaintInstructionNode node in nodesPaintStroke)
                    {
                        if (node is TreeViewNodeData.NodeStroke)
                        {
                            delete.DeletePaintStroke(node as TreeViewNodeData.NodeStroke);
                        }
                    }
                    foreach (TreeViewNodeData.PaintInstructionNode node in nodesSupportInstructions)
                    {
                        if (node is TreeViewNodeData.NodeSupportInstructions)
                        {
                            delete.DeleteConveyorInstruction(node as TreeViewNodeData.NodeSupportInstructions);
                        }
                    }
                }
                // The step name is always set at this point, so the undo step is ended after the
                // confirmation whatever the answer was.
                if (undoInstructionStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoInstructionStepName = null;
                }
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                if (undoInstructionStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                    undoInstructionStepName = null;
                }
            }
        }
        #endregion
        #region Method to check whether controller is started
        /// <summary>
        /// Method to check whether controller is started
        /// </summary>
        /// <param name="treeNode"></param>
        /// <returns>Bool</returns>
        private bool ControllerStarted(TreeNode treeNode)
        {
            // Scans the controllers in list order and stops at the first one that decides. A
            // connected controller decides true if its short name equals the clicked node's text
            // or its first task has paintl. A disconnected controller whose short name equals that
            // text decides false. If none decides, or an exception occurs, the result is false.
            bool startedController = false;
            try
            {
                DRAVEVIO.Robotics.RobotStudio.Stations.Station stn = (DRAVEVIO.Robotics.RobotStudio.Stations.Station)Project.ActiveProject;
                for (int index = 0; index < PaintAddin.myVc.RsVirtControllers.List.Count; index++)
                {
                    PpRsControllerInfo ctrlInfo = PaintAddin.myVc.RsVirtControllers.List[index];
                    if (ctrlInfo.VirtController != null && ctrlInfo.VirtController.Connected)
                    {
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsIrc5Controller controller = null;
                        stn.Irc5Controllers.TryGetIrc5Controller(ctrlInfo.ShortName, out controller);
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsTask task = controller.Tasks[0];
                        // A connected controller that neither has the node's name nor paintl is
                        // skipped.
                        if ((ctrlInfo.ShortName != treeNode.Text) && !task.InstructionDescriptions.Contains("paintl"))
                        {
                            continue;
                        }
                        startedController = true;
                        break;
                    }
                    else if (ctrlInfo.ShortName == treeNode.Text)
                    {
                        // A disconnected controller whose name matches the clicked node stops the
                        // scan with false.
                        startedController = false;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            // False is also returned after a logged exception.
            return startedController;
        }
        #endregion

        #region GUI
        /// <summary>
        /// Fetches the browser from the tool window's first control and gives focus to its active
        /// tree.
        /// </summary>
        private void CloseAllChildWindow()
        {
            PpBrowser ctrl = PaintAddin.BrowserToolWindow.Control.Controls[0] as PpBrowser;
            ctrl.ActiveTabView.Focus();
        }
        public System.EventHandler ApplyInstruction_Click { get; set; }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PpBrowser
            // 
            this.Name = "PpBrowser";
            this.ResumeLayout(false);
        }
        /// <summary>
        /// One strip is shared by every tree. Each builder clears it before adding items, so menus
        /// never accumulate entries.
        /// </summary>
        private ContextMenuStrip _contextMenu;
        /// <summary>
        /// Overwritten by AddControllerTabs for each new tab, so it references the tree of the most
        /// recently created tab.
        /// </summary>
        public MultiSelectionTreeView tv;
        #endregion
    }
}
