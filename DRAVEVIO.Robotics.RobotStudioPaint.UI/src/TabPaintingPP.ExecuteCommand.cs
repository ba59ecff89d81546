/*
 * Handles clicks on the painting tab's ribbon buttons by matching the button's Id string and
 * running the action for it. Most cases do one of a few things: open a user control in the right
 * tool window, open or focus a document window through the document service, flip a checked state,
 * or hand off to a singleton manager for simulation, batches, distribution or recording. The
 * panel-shaping cases read the panel browser's selection and act only when exactly one node is
 * selected. Shared state includes the paintPanel, PropertyPane and paintdeposition fields, the
 * global selection set and the PaintStation singleton.
 */
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.JobQueue;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs.Manage_Programs;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Workpiece;
using Microsoft.Win32;
using RobotStudio.API.Internal;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using PaintPanel = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.PaintPanel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Class initializes the TabPainting tab.
    /// </summary>
    public partial class TabPaintingPP
    {
        /// <summary>
        /// Handles the ExecuteCommand event of the Command control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DRAVEVIO.Robotics.RobotStudio.Environment.ExecuteCommandEventArgs"/> instance containing the event data.</param>
        private void cmd_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            // The Id, Tag and DefaultChecked used below all come from the button. Any other sender
            // gives null from the as-cast, and the handler returns without doing anything.
            CommandBarButton cmd = sender as CommandBarButton;
            if (cmd == null)
            {
                return;
            }

            // String cases match exactly and are case-sensitive. An Id with no matching case falls
            // out of the switch, so the click has no effect.
            switch (cmd.Id)
            {
                // Creates a panel on the selected workpiece, refreshes the workpiece tree, finds
                // the new panel's node and opens its editor.
                case "Rbn_Panel_Create_ID":
                    CreatePanel();
                    break;
                    // The cases that name WPF types run in local functions, so the handler itself compiles where WPF does not load.
                    void CreatePanel()
                    {
                    //GENERATE PANEL
                    if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.Count == 1)
                    {
                        // The count check above guarantees exactly one selected node. Its Tag must
                        // be a PaintWorkpiece; a selected panel or any other node type creates
                        // nothing.
                        var panelBrowserNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.FirstOrDefault();
                        if (panelBrowserNode?.Tag is PaintWorkpiece workPiece)
                        {
                            // The new panel goes into the paintPanel field, and its UniqueId is
                            // what the tree search below compares against. The workpiece node
                            // supplies the name through GetValidPanelName.
                            paintPanel = workPiece.CreatePanel(panelBrowserNode.GetValidPanelName(workPiece));
                            panelBrowserNode.IsExpanded = true;

                            //SELECTION BROWSER FOR NEW CREATED WORKPIECE PART
                            DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                            // The selection was cleared on the line before, so the new panel ends
                            // up as the only selected object.
                            paintPanel.IsSelected = true;
                            // Panel info is written as attributes before the tree is refreshed.
                            // The refreshed tree must hold a node for the new panel, because the
                            // search below looks for it there.
                            PanelXmlHelper.AddPanelInfoAsAttributes();
                            NodeWorkpieces.Instance.RefreshTreeNode();
                            // Attaches ExpandedNodes_CollectionChanged to the expanded-node
                            // collection of the panel browser's workpiece tree. It then receives
                            // expand and collapse changes in that tree.
                            UIManager.Instance.paintPanelBrowser.PanelTreeView.WorkpieceTree.TreeModel.ExpandedNodes.CollectionChanged += new NotifyCollectionChangedEventHandler(ExpandedNodes_CollectionChanged);
                            NodePanel panel = null;
                            // Two-level search. First it finds the workpiece node whose UID equals
                            // the selected browser node's UID, then the child NodePanel whose UID
                            // equals the new panel's UniqueId. When nothing matches, panel stays
                            // null and no editor opens.
                            foreach (NodeWorkpiece workPieceNodes in NodeWorkpieces.Instance.Children)
                            {
                                if (workPieceNodes.UID == panelBrowserNode.UID)
                                {
                                    foreach (DRAVEVIO.Robotics.RobotStudio.UI.WpfTreeNode item in workPieceNodes.Children)
                                    {
                                        NodePanel result = item as NodePanel;
                                        if (result.UID == paintPanel.UniqueId)
                                            panel = result;
                                    }
                                }
                            }
                            // The editor opens only when the new panel's node was found in the
                            // refreshed tree.
                            if (panel != null)
                            {
                                // UCNewPanel receives the found tree node and false, and is then
                                // shown in the right tool window.
                                var ctrl = new UCNewPanel(panel, false);
                                UIManager.Instance.ShowUCIntoRightTW(ctrl);
                                panel.HighlightNode(panel.UID);

                                UIManager.Instance.SetTabVisibilty(true);
                            }
                        }
                    }
                    }
                // Opens the cutting-plane editor for a single selected panel.
                case "Rbn_ShapePanel_CuttingPlanes_ID":
                    ShowCuttingPlanes();
                    break;
                    void ShowCuttingPlanes()
                    {
                    //ADD CUTTING PLANES 
                    UCCuttingPlane ctrl1 = null;
                    // Cutting planes need exactly one selected node, and it must be a Panel. A
                    // workpiece, or zero or several selected nodes, is ignored without any
                    // message.
                    if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.Count == 1)
                    {
                        var selectedNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.FirstOrDefault();
                        if (selectedNode != null)
                        {
                            if (selectedNode.Type == PanelBrowserNode.PanelNodeType.Panel)
                            {
                                // The cast to NodePanel depends on the Type check just above.
                                ctrl1 = new UCCuttingPlane(selectedNode as NodePanel);
                                UIManager.Instance.ShowUCIntoRightTW(ctrl1);
                                selectedNode.HighlightNode(selectedNode.UID);
                                UIManager.Instance.SetTabVisibilty(true);
                            }
                        }
                    }
                    }
                // Opens the body-extraction editor for a single selected panel, or shows a warning
                // when its parts have no bodies.
                case "Rbn_ShapePanel_ExtractBody_ID":
                    ShowExtractBody();
                    break;
                    void ShowExtractBody()
                    {
                    //EXTRACT BODY

                    UCExtractBody ctrl2 = null;
                    if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.Count == 1)
                    {
                        var selectedNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.FirstOrDefault();
                        if (selectedNode != null)
                        {
                            //PART SELECTED
                            if (selectedNode.Type == PanelBrowserNode.PanelNodeType.Panel)
                            {
                                NodePanel panel = selectedNode as NodePanel;
                                // The editor opens only when at least one part referenced by the
                                // panel has one or more bodies. Example: parts with 0 and 3 bodies
                                // make Any true. Empty PartRefs makes Any false, so that panel
                                // gets the warning.
                                if ((selectedNode.Tag as PaintPanel).PartRefs.Any(x => (x as Part).Bodies.Count > 0))
                                {
                                    ctrl2 = new UCExtractBody(selectedNode as NodePanel);
                                    UIManager.Instance.ShowUCIntoRightTW(ctrl2);
                                    selectedNode.HighlightNode(selectedNode.UID);

                                    UIManager.Instance.SetTabVisibilty(true);
                                }
                                else
                                {
                                    //SHOW MSG
                                    UIEnvironment.HideNotificationArea();
                                    // The graphics view is found by the runtime type name
                                    // "GraphicWindow". FirstOrDefault yields null when no such
                                    // window is open. The notification area is hidden just before,
                                    // so the warning replaces any message already showing.
                                    DocumentWindow gw = UIEnvironment.Windows.OfType<DocumentWindow>().FirstOrDefault(w => w.GetType().Name == "GraphicWindow");
                                    // The NOBODYFOUND resource is formatted with the panel node's
                                    // Text, so the warning names the panel.
                                    UIEnvironment.ShowNotificationArea(Properties.RibbonImages.Warning, string.Format(ResManager.GetString("NOBODYFOUND"), panel.Text), null, "UCExtractBody", gw);
                                }
                            }
                        }
                    }
                    }
                // Opens the freehand editor under the same rule as cutting planes: exactly one
                // selected node of Panel type.
                case "Rbn_ShapePanel_Freehand_ID":
                    ShowFreehand();
                    break;
                    void ShowFreehand()
                    {
                    //ADD FREEHAND 
                    UCFreehand ctrl3 = null;
                    if (UIManager.Instance.paintPanelBrowser.PaintPanelObjects.Count == 1)
                    {
                        var selectedNode = UIManager.Instance.paintPanelBrowser.PaintPanelObjects.FirstOrDefault();
                        if (selectedNode != null)
                        {
                            if (selectedNode.Type == PanelBrowserNode.PanelNodeType.Panel)
                            {
                                ctrl3 = new UCFreehand(selectedNode as NodePanel);
                                UIManager.Instance.ShowUCIntoRightTW(ctrl3);
                                selectedNode.HighlightNode(selectedNode.UID);
                                UIManager.Instance.SetTabVisibilty(true);
                            }
                        }
                    }
                    }
                // Jogs the station's conveyor using the host's own conveyor-jog command.
                case "Rbn_ConveyorJog_ID":
                    //RUN CONVEYOR JOG
                    var machine = StationHelper.GetConveyor();
                    // Without a conveyor in the station the handler returns and the selection is
                    // left untouched.
                    if (machine == null) return;
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                    // The selection is replaced rather than extended, so the conveyor is the only
                    // selected object when the jog command executes.
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(machine);
                    UIHelper.GetCmdBarConveyorJog().Execute();
                    break;

                case "Rbn_BrushTable_Edit_ID":
                    // The brush table editor needs a station with an active controller; otherwise
                    // the click does nothing.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        return;
                    }

                    // One id is used to create, show, look up and focus the window. A second click
                    // therefore reaches the existing editor instead of building another.
                    string brushTableEditorDocId = "Rbn_BrushTable_Edit_ID";
                    if (!UIManager.Instance.DocumentService.IsDocumentOpen(brushTableEditorDocId))
                    {
                        try
                        {
                            // Build order: create the window, register it with the environment and
                            // with the document service, mark it clean, disable Save, show it,
                            // then load the active controller's table into it.
                            UCBrushEditor ctrlBrushEditor = new UCBrushEditor();
                            IPaintDocument brushTableEditorWindow = UIManager.Instance.DocumentService.CreateDocumentWindow(brushTableEditorDocId, ctrlBrushEditor, ResManager.GetString("BRUSHTABLE"));
                            UIEnvironment.Windows.Add(brushTableEditorWindow);
                            brushTableEditorWindow.Control.BackColor = UIHelper.GetBackGroundColor();
                            UIManager.Instance.DocumentService.Documents.Add(brushTableEditorWindow);
                            // The editor starts with no unsaved changes, so the window is not
                            // marked dirty and the Save button starts disabled.
                            brushTableEditorWindow.DisplayAsDirty = false;
                            ctrlBrushEditor.SetSaveButtonState(false);

                            UIManager.Instance.DocumentService.ShowWindow(brushTableEditorDocId);
                            // The table is selected only after the window is shown, so the editor
                            // opens on the current active controller.
                            ctrlBrushEditor.SelectActiveControllerAndTable(PaintStation.Instance.ActiveController);
                        }
                        catch (Exception ex)
                        {
                            // Any failure while building the window is logged. No message is
                            // shown, and no document is shown when it failed.
                            Helper.ErrorLog(ex);
                        }
                    }
                    else
                    {
                        // When the editor is already open, it is brought to the front and reloaded
                        // for the current active controller, so it follows a controller change.
                        // The later breaks leave it focused if the document or its control cannot
                        // be found.
                        UIManager.Instance.DocumentService.SetDocumentFocus(brushTableEditorDocId);
                        IPaintDocument drawingAppDocument = UIManager.Instance.DocumentService.Documents.FirstOrDefault<IPaintDocument>(doc => doc.Id.Equals(brushTableEditorDocId));
                        if (drawingAppDocument == null)
                        {
                            break;
                        }
                        // The as-cast yields null when the document hosts a different control
                        // type; the case then ends after focusing.
                        UCBrushEditor ctrlBrush = drawingAppDocument.Control as UCBrushEditor;
                        if (ctrlBrush == null)
                        {
                            break;
                        }
                        ctrlBrush.SelectActiveControllerAndTable(PaintStation.Instance.ActiveController);
                    }
                    break;
                // Opens the program file manager when a station with an active controller exists.
                case "Rbn_Manage_Programs_ID":
                    ShowProgramsManager();
                    break;
                    void ShowProgramsManager()
                    {
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        return;
                    }

                    // The editor runs in Programs mode and is wrapped in a host whose size is
                    // taken from the editor's own width and height.
                    UCGenericFileEditor progsManager = new UCGenericFileEditor(FileEditorType.Programs);
                    UcFileEditorHost host = new UcFileEditorHost(progsManager, ResManager.GetString("TXT_MANAGE_PROGRAMS"), new Size(progsManager.Width, progsManager.Height));
                    UIManager.Instance.ShowUCIntoRightTW(host);
                    }
                // The current program is saved first so synchronization works on its latest
                // changes.
                case "Rbn_Synchronize_VC_ID":
                    //Save Program For Latest Change
                    SaveProgram();
                    break;

                case "Rbn_Full_Simulation_ID":

                    // With a program selected in the combo whose item has a Tag, and this button's
                    // Tag equal to "false" in any letter case, the simulation manager runs the
                    // simulation. Every other combination executes the host's simulate-play
                    // command. Example: a selected item with a Tag and a button Tag of "True"
                    // falls through to simulate-play.
                    var combo = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
                    if (combo?.SelectedItem != null)
                    {
                        if (combo.SelectedItem.Tag != null)
                        {
                            //PREVENT SCREEN FROM CLOSING WHILE SIMULATION IS RUNNING
                            if (cmd.Tag.ToString().Equals("false", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The break skips the host's simulate-play command below, so only
                                // one of the two simulation paths runs.
                                SimulationManager.Instance.StartSimulation(false);
                                break;
                            }
                        }
                    }
                    // Used when no program is selected, the item has no Tag, or the button Tag is
                    // not "false".
                    UIHelper.GetCmdBarSimulatePlay().Execute();
                    break;

                case "Rbn_Quick_Simulation_ID":
                    // Quick simulation of the selected procedure, as its context menu runs it.
                    var quickProc = DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.SingleSelectedObject as RsPathProcedure;
                    // Looks in the active controller's first task for the procedure whose Path
                    // UniqueId equals the selected procedure's UniqueId and simulates it. The
                    // null-conditional chain makes the click do nothing when there is no active
                    // controller or no procedure matches.
                    PaintStation.Instance.ActiveController?.Tasks[0].GetAllProcedures().FirstOrDefault(p => p.Path.UniqueId == quickProc?.UniqueId)?.Simulate();
                    break;

                case "Rbn_JobQueue_ID":
                    ShowJobQueue();
                    break;
                    void ShowJobQueue()
                    {
                    // The station's job queue is initialized before the control is built, so the
                    // control starts with an initialized queue.
                    PaintStation.Instance.InitializeJobQueue();
                    UcJobQueueControl mergeCtrl = new UcJobQueueControl();
                    var jobQueueCtrl = new UCHost(mergeCtrl, ResManager.GetString("TXT_JOB_QUEUE"), new Size(mergeCtrl.Width, mergeCtrl.Height), false);
                    // The path browser's tool window gets the host's size as its preferred size
                    // before the host is shown.
                    UIManager.Instance.paintPathBrowser.BrowserToolWindow.PreferredSize = new System.Drawing.Size(jobQueueCtrl.Width, jobQueueCtrl.Height);
                    UIManager.Instance.ShowUCIntoRightTW(jobQueueCtrl);
                    }
                // The batch simulation tab, then its browser, then the graphic buttons of the
                // FunctionsTabBatchSimulation group are set up, in that order.
                case "RBN_BATCHSIMULATION_ID":
                    InitBatchSimulationTab();
                    UIManager.Instance.InitBatchSimulationBrowser();
                    UIManager.Instance.ShowGraphicButtons("FunctionsTabBatchSimulation");
                    break;
                case "Rbn_DistributeGroup_ID":
                    //Save Program For Latest Change
                    SaveProgram(true);
                    // SaveProgram(true) runs first so the distribution UI loads after the latest
                    // program changes are saved.
                    DistributionManager.Instance.LoadDistributionUI();
                    break;
                case "Rbn_HelpGroup_About_ID":
                    FrmAboutPP ctrlAboutPp = new FrmAboutPP();
                    // The About form is modal and owned by the main window, so the handler blocks
                    // until it closes.
                    ctrlAboutPp.ShowDialog(UIEnvironment.MainWindow);
                    break;
                case "Rbn_HelpGroup_Manual_ID":
                    ShowHelpDocument();
                    break;
                case "Rbn_Show_Hide_Panels_ID":
                    //SHOW/HIDE PANELS IN LIVE VIEW
                    UCShowHidePanels ctrl4 = new UCShowHidePanels();
                    // A new show/hide control is created on each click and replaces whatever the
                    // right tool window held.
                    UIManager.Instance.ShowUCIntoRightTW(ctrl4);
                    UIManager.Instance.SetTabVisibilty(true);
                    break;

                case "Rbn_Target_Modify_ID":
                    ToggleTargetProperties();
                    break;
                    void ToggleTargetProperties()
                    {
                    // The checked state flips first, and the new value decides the action. Checked
                    // creates a new property pane host, stores it in PropertyPane and shows it;
                    // unchecked closes the right properties window's control.
                    cmd.DefaultChecked = !cmd.DefaultChecked;
                    if (cmd.DefaultChecked)
                    {
                        PropertyPane = new UCPropertyPaneHost();
                        UIManager.Instance.ShowUCIntoRightPropertiesTW(PropertyPane);
                    }
                    else
                        UIManager.Instance.CloseRightPropertiesTWControl();
                    }

                case "Rbn_SimulationGroup_RecordViewer_ID":
                    // Record-and-play. A selected program whose item has a Tag starts the
                    // manager's simulation with true. No combo, no selected item, or a null Tag
                    // runs the host's play-with-record command instead. Unlike full simulation,
                    // this button's Tag is not checked.
                    var combo1 = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
                    if (combo1?.SelectedItem != null)
                    {
                        if (combo1.SelectedItem.Tag != null)
                        {
                            //PREVENT SCREEN FROM CLOSING WHILE SIMULATION IS RUNNING
                            SimulationManager.Instance.StartSimulation(true);
                        }
                        else
                            UIHelper.GetCmdBarSimulatePlayWithRecord().Execute();
                    }
                    else
                        UIHelper.GetCmdBarSimulatePlayWithRecord().Execute();
                    break;
                case "Rbn_ModifyTargets_Flip_ID":
                    // Flips each selected target 180 degrees through a PaintTarget wrapper. OfType
                    // skips every selected object that is not an RsTarget, and an empty selection
                    // changes nothing.
                    foreach (RsTarget target in DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsTarget>())
                    {
                        PaintTarget pt = new PaintTarget(target);
                        pt.Flip180();
                    }
                    break;

                // Same per-target loop as the flip case, rotating each selected target clockwise.
                case "Rbn_ModifyTargets_RotateClockwise_ID":
                    foreach (RsTarget target in DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsTarget>())
                    {
                        PaintTarget pt = new PaintTarget(target);
                        pt.RotateClockwise();
                    }
                    break;

                // Same per-target loop, rotating each selected target counter-clockwise.
                case "Rbn_ModifyTargets_RotateCounterClockwise_ID":
                    foreach (RsTarget target in DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.OfType<RsTarget>())
                    {
                        PaintTarget pt = new PaintTarget(target);
                        pt.RotateCounterClockwise();
                    }
                    break;
                case "MENU_CHECKTRIGERRORS":
                    // After the trigger error control is shown, the right tool window is cast to
                    // the environment Window type and its Home tab is made visible.
                    UCTrigErrors ctrlT = new UCTrigErrors();
                    UIManager.Instance.ShowUCIntoRightTW(ctrlT);
                    ((DRAVEVIO.Robotics.RobotStudio.Environment.Window)UIManager.Instance.RightTW).SetTabVisibility("Home", true);
                    break;
                case "Rbn_Reachability_ID":
                    ShowReachability();
                    break;
                    void ShowReachability()
                    {
                    // Shows the reachability control the same way, then makes the right tool
                    // window's Home tab visible.
                    UCReachability ctrlR = new UCReachability();
                    UIManager.Instance.ShowUCIntoRightTW(ctrlR);
                    ((DRAVEVIO.Robotics.RobotStudio.Environment.Window)UIManager.Instance.RightTW).SetTabVisibility("Home", true);
                    }
                case "Rbn_Examine_ID":
                    // Examine and UnExamine are separate buttons; each calls the matching
                    // StationHelper method.
                    StationHelper.Examine();
                    break;
                case "Rbn_UnExamine_ID":
                    StationHelper.UnExamine();
                    break;

                case "Rbn_Tools_UserAuthorization_ID":
                    ShowUAS();
                    break;
                case "Rbn_ViewRobotAtTargetID":
                    // The viewer's Enabled flag and the button's check mark each flip on every
                    // click. They stay in step as long as both started with the same value.
                    ViewRobotAtTarget.Enabled = !ViewRobotAtTarget.Enabled;
                    cmd.DefaultChecked = !cmd.DefaultChecked;
                    break;
                case "Rbn_ViewConveyorAtTargetID":
                    // Same paired toggle for viewing the conveyor at a target.
                    ViewConveyorAtTarget.Enabled = !ViewConveyorAtTarget.Enabled;
                    cmd.DefaultChecked = !cmd.DefaultChecked;
                    break;

                case "Rbn_LoadPrograms_ID":
                    ShowLoadPrograms();
                    break;
                    void ShowLoadPrograms()
                    {
                    // The load-programs control is hosted in a UCHost sized to the control and
                    // titled from RIBBON_LOAD_PROGRAMS.
                    UCLoadPrograms ctrl5 = new UCLoadPrograms();
                    string hostTitle = ResManager.GetString("RIBBON_LOAD_PROGRAMS");
                    var host1 = new UCHost(ctrl5, hostTitle, new Size(ctrl5.Width, ctrl5.Height), false);
                    UIManager.Instance.ShowUCIntoRightTW(host1);
                    }

                case "RBN_SIMULATIONOPTIONS_ID":
                    // Each of the three options buttons opens the application options page for its
                    // own key: Painting.Simulation, Painting.Settings or Painting.BrushTables.
                    UIEnvironment.ApplicationMenu.LaunchOptionsPage("Painting.Simulation");
                    break;

                case "RBN_SETTINGSOPTIONS_ID":
                    UIEnvironment.ApplicationMenu.LaunchOptionsPage("Painting.Settings");
                    break;

                case "RBN_BRUSHTABLEOPTIONS_ID":
                    UIEnvironment.ApplicationMenu.LaunchOptionsPage("Painting.BrushTables");
                    break;
                case "RBN_DISTRIBUTION_RULE_ID":
                    ShowDistributionRule();
                    break;
                    void ShowDistributionRule()
                    {
                    // The rule editor receives the station's Controllers collection. Unlike the
                    // connection map and preferences, this case does not check for an active
                    // controller first.
                    UCDistributionRule DistributionRule = new UCDistributionRule(PaintStation.Instance.Controllers);
                    string hostTitle2 = ResManager.GetString("DISTRIBUTION_RULE");
                    var host2 = new UCHost(DistributionRule, hostTitle2, new Size(DistributionRule.Width, DistributionRule.Height), false);
                    UIManager.Instance.ShowUCIntoRightTW(host2);
                    }
                case "RBN_CONNECTION_MAP_ID":
                    ShowConnectionMap();
                    break;
                    void ShowConnectionMap()
                    {
                    // The connection map needs a station with an active controller. The mapping
                    // control is then given the station's ControllerCollection.
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        return;
                    }

                    // The mapping control is hosted like the other right-window panels: a UCHost
                    // sized to the control, with false.
                    UCControllerMapping ctrlMapping = new UCControllerMapping(PaintStation.Instance.ControllerCollection);
                    string hostTitle3 = ResManager.GetString("MSG_MAP_TO_ONLINE_CONTROLLER");
                    var host3 = new UCHost(ctrlMapping, hostTitle3, new Size(ctrlMapping.Width, ctrlMapping.Height), false);
                    UIManager.Instance.ShowUCIntoRightTW(host3);
                    }

                case "RBN_PREFERENCES_ID":
                    ShowPreferences();
                    break;
                    void ShowPreferences()
                    {
                    if (PaintStation.Instance == null || PaintStation.Instance.ActiveController == null)
                    {
                        return;
                    }

                    string preferencesDocId = "RBN_PREFERENCES_ID";
                    // The preferences control and its host are built before the open check. When
                    // the document is already open, only the existing window is focused and this
                    // new host is not shown.
                    Preferences preferencesCtrl = new Preferences();
                    string preferencesTitle = ResManager.GetString("MSG_PREFERENCES");
                    var preferencesHost = new UCHost(preferencesCtrl, preferencesTitle, new Size(preferencesCtrl.Width, preferencesCtrl.Height), false);
                    // Preferences open as a document window with the same registration steps as
                    // the brush table editor: add to the environment, set the background, register
                    // with the document service, mark clean, show.
                    if (!UIManager.Instance.DocumentService.IsDocumentOpen("RBN_PREFERENCES_ID"))
                    {
                        try
                        {
                            IPaintDocument preferencesWindow = UIManager.Instance.DocumentService.CreateDocumentWindow(preferencesDocId, preferencesHost, ResManager.GetString("MSG_PREFERENCES"));
                            UIEnvironment.Windows.Add(preferencesWindow);
                            preferencesWindow.Control.BackColor = UIHelper.GetBackGroundColor();
                            UIManager.Instance.DocumentService.Documents.Add(preferencesWindow);
                            preferencesWindow.DisplayAsDirty = false;
                            UIManager.Instance.DocumentService.ShowWindow(preferencesDocId);
                        }
                        catch (Exception ex)
                        {
                            Helper.ErrorLog(ex);
                        }
                    }
                    else
                    {
                        // An open Preferences document is just brought to the front.
                        UIManager.Instance.DocumentService.SetDocumentFocus("RBN_PREFERENCES_ID");
                    }


                    }
                case "RBN_VIEW_SPRAY_FAN":
                    // The check mark flips first, and the new value is stored in the ShowSprayFan
                    // simulation option under the RobotStudio options key.
                    cmd.DefaultChecked = !cmd.DefaultChecked;
                    Options.SetValue("RobotStudio", "Painting.Simulation.ShowSprayFan", cmd.DefaultChecked);
                    break;
                case "RBN_CLOSE_BTN_ID":
                    CloseBatchTab();
                    break;
                case "RBN_NEWBATCH_ID":
                    AddBatch();
                    break;
                    void AddBatch()
                    {
                    // The station's BatchInfo is created on first use from the station's name and
                    // UniqueId. Later clicks reuse it.
                    if (PaintStation.Instance.BatchInfo == null)
                    {
                        BatchInfo batchInfo = new BatchInfo(PaintStation.Instance.Name, PaintStation.Instance.Station.UniqueId);
                        PaintStation.Instance.BatchInfo = batchInfo;
                    }

                    // After a batch is added, the batch browser nodes are refreshed and the batch
                    // combo is repopulated so both list the new batch.
                    PaintStation.Instance.BatchInfo.AddBatch();
                    UIManager.Instance.paintBatchBrowser.RefreshBatchNodes();
                    PopulateBatches(CommandBarComboBox.FromID("RBN_SELECT_BATCH_CMB"));
                    }

                case "RBN_EXECUTE_BTN_ID":
                    // Execute, pause, resume and cancel each call the matching BatchManager
                    // method.
                    BatchManager.Instance.Execute();

                    break;

                case "RBN_PAUSE_BTN_ID":
                    BatchManager.Instance.PauseSimulation();
                    break;

                case "RBN_RESUME_BTN_ID":
                    BatchManager.Instance.ResumeSimulation();
                    break;

                case "RBN_CANCEL_BTN_ID":
                    BatchManager.Instance.StopSimulation();
                    break;

                case "RBN_REPORTS_BTN_ID":
                    // The recordings control and the analyzer window below both work on the sink
                    // returned by PaintStationSinkManager.GetCurrentSink.
                    UCRecordingsCtrl recordingsCtrl = new UCRecordingsCtrl(PaintStationSinkManager.GetCurrentSink());
                    UIManager.Instance.ShowUCIntoRightTW(recordingsCtrl);
                    break;

                case "RBN_RECORDING_ENABLED_BTN_ID":
                    // The check mark flips first. Its new value is then passed to
                    // RecordingSetup.SubscribeToSignals and assigned to the current sink's
                    // Enabled, so all three share one state.
                    cmd.DefaultChecked = !cmd.DefaultChecked;
                    RecorderDbSink sink = PaintStationSinkManager.GetCurrentSink();
                    RecordingSetup.SubscribeToSignals(cmd.DefaultChecked);
                    sink.Enabled = cmd.DefaultChecked;
                    break;

                case "RBN_ANALYSE_REPORT_BTN_ID":
                    UCRecordingsCtrl.LaunchAnalyzerWindow(PaintStationSinkManager.GetCurrentSink());
                    break;

                case "RBN_LOADMODULE_ID":
                    // Loads a module from the file system through a new ProgramManager created for
                    // this click.
                    new ProgramManager().LoadModuleFromFileSystem();
                    break;

                case "RBN_NEWMODULE_ID":
                    // rapidType is passed unchanged to GetValidRapidModuleName. The name it
                    // returns is used to create a path procedure in the active task, with true as
                    // the second argument.
                    int rapidType = 4;
                    string code = PaintStation.Instance.ActiveTask.GetValidRapidModuleName(rapidType);
                    RsPathProcedure path = PaintStation.Instance.ActiveTask.CreatePath(code, true);
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();

                    UIManager.Instance.RefreshProjectBrowser();
                    // The selection is cleared, the project browser refreshed, and the selection
                    // cleared again. The new path then becomes the only selected object.
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                    DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(path);
                    break;
                case "Rbn_Production_PaintDeposition_ID":
                    ShowPaintDeposition();
                    break;
                    void ShowPaintDeposition()
                    {
                    // A new PaintDeposition control is stored in the paintdeposition field and
                    // shown in the right properties window on each click.
                    paintdeposition = new PaintDeposition();
                    UIManager.Instance.ShowUCIntoRightPropertiesTW(paintdeposition);
                    }
            }
        }
    }
}
