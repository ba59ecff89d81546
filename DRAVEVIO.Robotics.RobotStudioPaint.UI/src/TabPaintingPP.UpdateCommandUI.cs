/*
 * Decides, each time the ribbon asks for a command's state, whether that command is enabled or
 * checked, and why it is disabled when it is. The handler first rejects senders that are not
 * command bar buttons. With no station open, it shows the backstage once, may prompt for a login,
 * and disables every command except three. Otherwise a switch on the command id runs that
 * command's checks in order: license, controller, simulation state, batches, event subscriptions,
 * selection and authorisation. The first failing check passes the id and a localized message to
 * SetDisableReason, clears e.Enabled and returns, so only the earliest failing check's reason is
 * recorded.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using String = System.String;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Class that holds the definition of the Powerpac tab.
    /// </summary>
    public partial class TabPaintingPP
    {
        /// <summary>
        /// Once a command has been displayed in the ribbon, this event will be called to perform any 
        /// behaviour that should happen on a visual UI level, these won't generally cause changes in the code / behaviour beyind
        /// the addin
        /// </summary>
        private void cmd_UpdateCommandUI(object sender, UpdateCommandUIEventArgs e)
        {
            // The handler only applies to command bar buttons; the cast gives null for any other
            // sender, and the method then leaves the event arguments unchanged.
            CommandBarButton cmdButton = sender as CommandBarButton;

            if (cmdButton == null)
                return;


            // RemoveClosePowerPacButton runs on every update event, before the station check, so
            // it happens whether or not a station is open.
            UIHelper.RemoveClosePowerPacButton();

            // No open station is the first gate. The rest of the method reads station objects, so
            // every command except the few listed below is disabled and returned before the switch
            // is reached.
            if (StationHelper.GetStation() == null)
            {
                // backStageVisible is set true here and is not cleared in this method. Until
                // something else resets it, the backstage is forced visible and the login prompt
                // is offered once, not on every ribbon update while no station exists.
                if (!backStageVisible)
                {
                    UIEnvironment.BackstageVisible = true;
                    backStageVisible = true;

                    // A login prompt needs four things at once: the start service state is false,
                    // user authorisation is enabled, the ribbon tab exists, and nobody is logged
                    // in. If any one of them fails, the prompt is skipped.
                    if (!UIManager.Instance.GetStartServiceState() && UASManager.Instance.Model.UASEnabled && RibbonTabPainting != null && UASManager.Instance.Model.CurrentUser == null)
                    {
                        UASManager.Instance.PromptForLogin();
                    }
                }

                // Without a station, only user authorisation, the manual and the about command
                // stay usable. These three ids have no case in the switch below, so they fall
                // through and keep whatever enabled state the event arrived with.
                if (e.Id != "Rbn_Tools_UserAuthorization_ID" && e.Id != "Rbn_HelpGroup_Manual_ID" && e.Id != "Rbn_HelpGroup_About_ID")
                {
                    e.Enabled = false;
                    return;
                }
            }

            // Each case follows the same pattern: check, set a reason, disable, return. The order
            // of checks therefore decides which message the user sees. For example, a
            // standard-license user with no controller asking about the job queue gets
            // "FeatureNotAvailable", because the license check comes before the controller check.
            // An id with no case is left untouched.
            switch (e.Id)
            {
                //PowerPac Tab Setup  
                case "Rbn_Synchronize_VC_ID":
                    // Synchronising needs a paint station and an active controller. Every later
                    // check in this case dereferences ActiveController, so this test has to come
                    // first.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    // The feature mode is looked up for the active controller. Basic mode blocks
                    // synchronisation, and its reason joins two resource strings as "{0},{1}",
                    // with a comma and no space.
                    FeatureMode mode = UIManager.Instance.GetFeatureMode(PaintStation.Instance.ActiveController);
                    if (mode.Equals(FeatureMode.Basic))
                    {
                        SetDisableReason(e.Id, String.Format("{0},{1}", ResManager.GetString("MSG_COMMAND_DISABLE"), ResManager.GetString("MSG_SHOPFLOOR_PARTIAL_FEATURES_NOT_AVAILABLE")));
                        e.Enabled = false;
                        return;
                    }
                    // Synchronising is blocked while a simulation is running.
                    if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                        return;
                    }

                    // IsDirty false means there are no pending changes on the controller, so there
                    // is nothing to synchronise.
                    if (!PaintStation.Instance.ActiveController.IsDirty)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOCHANGESEXIST"));
                        e.Enabled = false;
                        return;
                    }
                    // Both conditions are tested because a missing virtual controller and a
                    // disconnected one give the same reason. The null test short-circuits before
                    // Connected is read.
                    if (PaintStation.Instance.ActiveController.VirtualController == null || !PaintStation.Instance.ActiveController.VirtualController.Connected)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_CONTROLLERNOTCONNECTED"));
                        e.Enabled = false;
                        return;
                    }
                    //check for paint Instructions
                    if (!PaintStation.Instance.ActiveTask.Task.InstructionDescriptions.Contains("paintl"))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NONPAINT"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "Rbn_LoadPrograms_ID":
                    // Loading programs only needs an active controller and no running simulation.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "Rbn_ViewRobotAtTargetID":
                    // This toggle also requires at least one started controller. There is no
                    // return after disabling, so the checked state below is still refreshed when
                    // the command is greyed out.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null || !StationHelper.CheckAtleastOneControllerStarted())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                    }
                    // The toggle's checked mark always mirrors ViewRobotAtTarget.Enabled, whether
                    // or not the command was just disabled.
                    e.Checked = ViewRobotAtTarget.Enabled;
                    break;
                case "Rbn_ViewConveyorAtTargetID":
                    // Same rule as the robot toggle. The conveyor toggle's checked mark follows
                    // ViewConveyorAtTarget.Enabled even while the command is disabled.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null || !StationHelper.CheckAtleastOneControllerStarted())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                    }
                    e.Checked = ViewConveyorAtTarget.Enabled;
                    break;
                case "Rbn_BrushTable_Edit_ID":
                    // The brush table editor and the distribute group (next case) only require an
                    // active controller.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "Rbn_DistributeGroup_ID":
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "Rbn_JobQueue_ID":
                    // The job queue is a premium feature. The license check comes before the
                    // controller check, so a standard license always reports "FeatureNotAvailable"
                    // first.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "RBN_BATCHSIMULATION_ID":
                    // Batch simulation needs a premium license, an active controller, and no
                    // move-to operation in progress.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }

                    // IsMoveToExecuting blocks batch simulation while a move-to is running. Full
                    // simulation and the record viewer use the same flag below.
                    if (IsMoveToExecuting)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_MOVETORUNNING"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "SimulationSetup":
                    // The simulation setup is disabled without a premium license. The case has no
                    // other conditions, so with a premium license it stays as it arrived.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                    }
                    break;
                case "Rbn_Full_Simulation_ID":
                    // The full simulation button takes its enabled state from the simulate play
                    // command bar button, so it is available only when play is. Later checks can
                    // only turn it off.
                    DRAVEVIO.Robotics.RobotStudio.Environment.CommandBarButton recordingPlayPauseButton = RobotStudioPaint.Common.UIHelper.GetCmdBarSimulatePlay();
                    e.Enabled = recordingPlayPauseButton.IsEnabled;
                    // The gallery popup is looked up by id and cast. Its caption is copied from
                    // the play button on each update, so the gallery label follows the play
                    // button's current caption.
                    CommandBarGalleryPopup recordingPlayPauseGallery = (CommandBarGalleryPopup)CommandBarControl.FromID("RBN_GALLERYPOPUP_SIMULATION_ID");
                    recordingPlayPauseGallery.Caption = recordingPlayPauseButton.Caption;
                    if (!recordingPlayPauseButton.IsEnabled)
                    {
                        // e.Enabled is already false from the line above; an empty reason is
                        // recorded, and the remaining checks are skipped.
                        SetDisableReason(e.Id, "");
                        return;
                    }
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    // The event subscription check is an else branch, so it is reached only when
                    // no simulation is running. Both PaintStationSinkManager and RecordingSetup
                    // must report their subscriptions complete before a full simulation can start.
                    if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EXECUTING"));
                        e.Enabled = false;
                        return;
                    }
                    else if (!PaintStationSinkManager.EventSubscriptionCompleted || !RecordingSetup.EventSubscriptionCompleted)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS"));
                        e.Enabled = false;
                        return;
                    }
                    
                    // A running move-to is checked last, after the subscription checks, so its
                    // reason appears only when everything else passes.
                    if (IsMoveToExecuting)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_MOVETORUNNING"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "Rbn_SimulationGroup_RecordViewer_ID":
                    // The record viewer starts from the play-with-record button's enabled state.
                    // The premium, controller, simulation and move-to checks that follow can only
                    // clear it.
                    e.Enabled = UIHelper.GetCmdBarSimulatePlayWithRecord().IsEnabled;
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EXECUTING"));
                        e.Enabled = false;
                        return;
                    }
                    if (IsMoveToExecuting)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_MOVETORUNNING"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "RBN_PAUSE_BTN_ID":
                    // Pause is a premium feature and needs at least one batch.
                    // PaintStation.Instance is tested before BatchInfo.Batches is read, and an
                    // empty batch list disables the command through Any.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    if (PaintStation.Instance == null || !System.Linq.Enumerable.Any(PaintStation.Instance.BatchInfo.Batches))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_NOBATCHES"));
                        e.Enabled = false;
                        return;
                    }
                    // Pause is the reverse of most commands: it is enabled only while a simulation
                    // is running. The event subscription check is reached only in that running
                    // case.
                    if (!RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_NOBATCH_EXECUTING"));
                        e.Enabled = false;
                        return;
                    }
                    else if (!PaintStationSinkManager.EventSubscriptionCompleted || !RecordingSetup.EventSubscriptionCompleted)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "RBN_RESUME_BTN_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Resume uses the same batch requirement as pause.
                    if (PaintStation.Instance == null || !System.Linq.Enumerable.Any(PaintStation.Instance.BatchInfo.Batches))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_NOBATCHES"));
                        e.Enabled = false;
                        return;
                    }
                    // Resume is enabled only when the simulator state is exactly Paused. A running
                    // or stopped simulation gives the execution-state reason.
                    if (DRAVEVIO.Robotics.RobotStudio.Stations.Simulator.State != DRAVEVIO.Robotics.RobotStudio.Stations.SimulationState.Paused)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EXECUTION_STATE"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "RBN_CANCEL_BTN_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Cancel needs batches and a running simulation. Unlike pause, it does not
                    // wait for the event subscriptions to complete.
                    if (PaintStation.Instance == null || !System.Linq.Enumerable.Any(PaintStation.Instance.BatchInfo.Batches))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_NOBATCHES"));
                        e.Enabled = false;
                        return;
                    }
                    if (!RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_NOBATCH_EXECUTING"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "RBN_RECORDING_ENABLED_BTN_ID":
                    // The recording toggle needs a premium license, an active controller, and no
                    // execution in progress.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    // && binds tighter than ||, so this reads as (BatchManager exists and its
                    // simulation is in progress) or a simulation is running. For example, a null
                    // BatchManager with a running simulation still disables the toggle.
                    if (DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches.BatchManager.Instance != null && DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches.BatchManager.Instance.SimulationInProgress || RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EXECUTING"));
                        e.Enabled = false;
                        return;
                    }
                    // The checked mark comes from the station attribute
                    // "Painting.Simulation.RecordingEnabled" when it is present. The stored value
                    // is converted to text and parsed as a boolean. If the attribute is absent,
                    // e.Checked is not set here.
                    if (StationHelper.GetStation() != null && PaintStation.Instance.Station.Attributes.ContainsAttributeKey("Painting.Simulation.RecordingEnabled"))
                    {
                        bool recordingEnabled = Boolean.Parse((PaintStation.Instance.Station.Attributes["Painting.Simulation.RecordingEnabled"].ToString()));
                        e.Checked = recordingEnabled;
                    }
                    break;
                case "RBN_ANALYSE_REPORT_BTN_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Analyse report needs a premium license and an active controller. The station
                    // is reached through PaintStation.Instance, which is known non-null at this
                    // point.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    // Without the recording attribute, the report stays enabled. With it, TryParse
                    // leaves recordingEnabled false when the text is not a boolean. Both "false"
                    // and unparseable text therefore disable the command, and no reason is
                    // recorded.
                    if (PaintStation.Instance.Station.Attributes.ContainsAttributeKey("Painting.Simulation.RecordingEnabled"))
                    {
                        bool recordingEnabled;
                        bool.TryParse((PaintStation.Instance.Station.Attributes["Painting.Simulation.RecordingEnabled"].ToString()), out recordingEnabled);
                        if (!recordingEnabled)
                        {
                            e.Enabled = false;
                            return;
                        }
                    }
                    break;

                case "Rbn_Show_Hide_Panels_ID":
                    // Showing and hiding panels only needs an active controller.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "Rbn_Panel_Create_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Creating a panel needs workpiece nodes, as reported by NoWorkpieceNodes, and
                    // then a suitable selection.
                    if (NoWorkpieceNodes())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("INVALID_OPERATION_CREATEPANEL"));
                        e.Enabled = false;
                        return;
                    }
                    // The selection is narrowed to graphic components. Exactly one must be
                    // selected, and it must carry the "PaintWorkpiece" attribute. Two selected
                    // components, or one without the attribute, disable the command without
                    // recording a reason.
                    var graphicsCompSelObjects = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<GraphicComponent>().ToList();
                    var graphicCompSelObject = graphicsCompSelObjects.FirstOrDefault();
                    if (graphicsCompSelObjects.Count() > 1 || graphicCompSelObject == null || !graphicCompSelObject.Attributes.ContainsKey("PaintWorkpiece"))
                    {
                        e.Enabled = false;
                        return;
                    }                   
                    break;
                case "Rbn_ShapePanel_Freehand_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Freehand shaping is disabled only when a panel is found and it has no part
                    // references. When FirstBrowserPanel returns null, the command stays enabled.
                    var freehandSelectedPanel = FirstBrowserPanel();
                    if (freehandSelectedPanel != null && freehandSelectedPanel.PartRefs.Count() <= 0)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("INVALID_PANEL_PARTS_EMPTY"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "Rbn_ShapePanel_CuttingPlanes_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Cutting planes use the same panel rule as freehand: a panel with zero part
                    // references disables the command, and no panel leaves it enabled.
                    var cuttingPlanesSelectedPanel = FirstBrowserPanel();
                    if (cuttingPlanesSelectedPanel != null && cuttingPlanesSelectedPanel.PartRefs.Count() <= 0)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("INVALID_PANEL_PARTS_EMPTY"));
                        e.Enabled = false;
                        return;
                    }

                    break;

                case "Rbn_ShapePanel_ExtractBody_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Extracting a body has stricter checks than the other shaping commands. They
                    // run in this order: workpiece nodes exist, at least one workpiece has panels,
                    // a panel is found by AnyBrowserPanel, and that panel has part references.
                    if (NoWorkpieceNodes())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("INVALID_OPERATION_CREATEPANEL"));
                        e.Enabled = false;
                        return;
                    }
                    if (!WorkPieceManager.Instance.CheckAtleastOneWorkpieceWithPanels())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("INVALID_OPERATION_NOPANEL"));
                        e.Enabled = false;
                        return;
                    }
                    if (!AnyBrowserPanel())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("INVALID_PANEL_OBJECT"));
                        e.Enabled = false;
                        return;
                    }
                    // This part-reference check repeats the freehand rule. AnyBrowserPanel has
                    // already passed, but FirstBrowserPanel is still tested for null before
                    // PartRefs is read.
                    var selectedPanel = FirstBrowserPanel();
                    if (selectedPanel != null && selectedPanel.PartRefs.Count() <= 0)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("INVALID_PANEL_PARTS_EMPTY"));
                        e.Enabled = false;
                        return;
                    }
                    break;
                case "Rbn_ConveyorJog_ID":
                    // Conveyor jog needs a conveyor in the station, authorisation for the
                    // "ConveyorJog" right, and no running simulation, checked in that order.
                    if (StationHelper.GetConveyor() == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("NO_CONVEYOR_INSTATION"));
                        e.Enabled = false;
                        return;
                    }

                    if (!UASManager.Instance.IsAuthorised("ConveyorJog"))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_UAS"));
                        e.Enabled = false;
                        return;
                    }

                    if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                        return;
                    }

                    break;                

                case "Rbn_Quick_Simulation_ID":
                    // Quick simulation needs at least one controller in the paint station rather
                    // than an active one, and it is blocked while a simulation runs.
                    if (PaintStation.Instance == null || (PaintStation.Instance.Controllers.Count == 0))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    else if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                        return;
                    }

                    break;

                // These three ids share one body: each is enabled only if the user is authorised
                // for "ResetConveyor". Apart from that, their state is left as it arrived.
                case "ControllerIOSimulator":
                case "SimulationMonitor":
                case "ResetConveyor":
                    if (!UASManager.Instance.IsAuthorised("ResetConveyor"))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_UAS"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "PPResetConveyor":
                    // This reset command adds two conditions to the shared "ResetConveyor"
                    // authorisation: a conveyor must exist, and no simulation may be running.
                    if (StationHelper.GetConveyor() == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("NO_CONVEYOR_INSTATION"));
                        e.Enabled = false;
                        return;
                    }

                    if (!UASManager.Instance.IsAuthorised("ResetConveyor"))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_UAS"));
                        e.Enabled = false;
                        return;
                    }

                    if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "Rbn_Reachability_ID":
                    // Reachability, like quick simulation, counts controllers instead of requiring
                    // an active one.
                    if (PaintStation.Instance == null || ((PaintStation.Instance.Controllers.Count == 0)))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }

                    if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "Rbn_MoveTo_ID":
                    // Move-to is disabled only when the Properties button exists, is checked, and
                    // a simulation is running. In every other case it keeps its incoming state,
                    // and no reason is recorded.
                    CommandBarButton propertiesButton = CommandBarButton.FromID("Rbn_Properties_ID");
                    if (propertiesButton != null && propertiesButton.IsChecked && RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        e.Enabled = false;
                    }
                    break;

                case "Rbn_Target_Modify_ID":
                    // Neither branch returns, so the DefaultChecked check below still runs. If it
                    // also fails, its move-to reason replaces the one set here.
                    if (PaintStation.Instance == null || ((PaintStation.Instance.Controllers.Count == 0)))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                    }
                    else if (RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING"));
                        e.Enabled = false;
                    }
                    // cmdButton is the sender. When its default checked flag is set, the command
                    // is disabled with the move-to-running reason, whatever happened above.
                    if (cmdButton.DefaultChecked)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_MOVETORUNNING"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "RBN_EXECUTE_BTN_ID":
                    // Execute starts from the simulate play button's enabled state. When play is
                    // disabled, an empty reason is recorded, but the checks continue and any later
                    // failure overwrites that reason.
                    e.Enabled = RobotStudioPaint.Common.UIHelper.GetCmdBarSimulatePlay().IsEnabled;
                    if (!RobotStudioPaint.Common.UIHelper.GetCmdBarSimulatePlay().IsEnabled)
                    {
                        SetDisableReason(e.Id, "");
                    }
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    // Batches must exist, and BatchManager must also have an active batch. Both
                    // failures give the "no batches" reason.
                    if (PaintStation.Instance == null || !System.Linq.Enumerable.Any(PaintStation.Instance.BatchInfo.Batches))
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_NOBATCHES"));
                        e.Enabled = false;
                        return;
                    }
                    if (DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches.BatchManager.Instance.ActiveBatch == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_NOBATCHES"));
                        e.Enabled = false;
                        return;
                    }
                    // The event subscription check is an else branch, so it runs only when neither
                    // the batch manager nor the simulator reports execution.
                    if (DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches.BatchManager.Instance.SimulationInProgress || DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EXECUTING"));
                        e.Enabled = false;
                        return;
                    }
                    else if (!PaintStationSinkManager.EventSubscriptionCompleted || !RecordingSetup.EventSubscriptionCompleted)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "RBN_REPORTS_BTN_ID":
                    {
                        if (!UIManager.Instance.IsLicensePremium())
                        {
                            SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                            e.Enabled = false;
                            return;
                        }
                        else if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                        {
                            SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                            e.Enabled = false;
                            return;
                        }
                        else if ((DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches.BatchManager.Instance != null && DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches.BatchManager.Instance.SimulationInProgress) || RobotStudioPaint.Common.Helper.IsRobotStudioSimulationRunning())
                        {
                            SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EXECUTING"));
                            e.Enabled = false;
                            return;
                        }

                        else if (!PaintStationSinkManager.EventSubscriptionCompleted || !RecordingSetup.EventSubscriptionCompleted)
                        {
                            SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS"));
                            e.Enabled = false;
                            return;
                        }
                        break;
                    }

                case "Rbn_Manage_Programs_ID":
                    // Managing programs and the preferences command below both need a premium
                    // license first, then an active controller.
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    else if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "RBN_PREFERENCES_ID":
                    if (!UIManager.Instance.IsLicensePremium())
                    {
                        SetDisableReason(e.Id, ResManager.GetString("FeatureNotAvailable"));
                        e.Enabled = false;
                        return;
                    }
                    else if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    break;

                case "RBN_CONNECTION_MAP_ID":
                    // The connection map only needs an active controller and has no license check.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        SetDisableReason(e.Id, ResManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER"));
                        e.Enabled = false;
                        return;
                    }
                    break;

            }
        }
    }
}
