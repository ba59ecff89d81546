/*
 * Builds the add-in's ribbon: the Painting tab at load, the Paint Path and Paint Panel tabs once the
 * process pac is open. Tab, group and command ids come from TabPaintingDef. Each command is sent to
 * the 001 handler that does its work; a command without a handler here stays disabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Conveyor;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.VirtualCBS;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.MapFileEditor;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintThickness;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualFluidDevice;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RSPaintPP.Functionality.Services;
using D = DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon.TabPaintingDef;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon
{
    /// <summary>
    /// All three tabs share one handler table and one ExecuteCommand handler, which Group attaches
    /// to every button it places. The handler looks up the clicked command id when the click
    /// happens, so the table alone decides what a button does and whether it is enabled. The
    /// instance keeps every button it wires so UninitTab can detach them.
    /// </summary>
    internal class TabPaintingPP
    {
        /// <summary>Suffix of the next conveyor mechanism name tried by Helper.GetValidMechanismName.</summary>
        internal static int count = 1;
        internal static string validMechanismName = string.Empty;

        /// <summary>
        /// Keys are command ids and several ids share one action: ImportWorkpiece is bound to three
        /// ids and OpenHelp to two. Group enables a button only when its id is a key here, so
        /// adding an entry is what turns a command on.
        /// </summary>
        private readonly Dictionary<string, Action> _handlers;
        /// <summary>
        /// Has one entry for each time Group placed a button. Removing a handler that is no longer
        /// attached does nothing, so UninitTab can walk the list without checking.
        /// </summary>
        private readonly List<CommandBarButton> _buttons = new List<CommandBarButton>();

        /// <summary>
        /// The three tab properties stay null until InitTab or InitAdditionalTabs runs.
        /// </summary>
        public RibbonTab RibbonTabPainting { get; private set; }
        public RibbonTab RibbonTabPaintPath { get; private set; }
        public RibbonTab RibbonTabPaintPanel { get; private set; }

        public TabPaintingPP()
        {
            // The lambdas run only on a click, so calls such as SelectedInstruction() read the
            // browser's selection at that moment, not when the table is built. The instruction
            // commands pass null to their Helper method when the selected node is not a
            // PaintInstructionNode.
            _handlers = new Dictionary<string, Action>
            {
                { D.Rbn_PaintCell_ImportWorkpiece_ID, ImportWorkpiece },
                { D.Rbn_PaintCell_BrowseWorkpiece_ID, ImportWorkpiece },
                { D.Rbn_PaintCell_ImportWorkpieceSelect_ID, SelectFromStation },
                { D.Rbn_PaintCell_BrowseTool_ID, UIHelper.BrowseTool },
                { D.Rbn_PaintCell_BrushSpecification_ID, Helper.ShowSettingCtrl_BrushEditor },
                { D.Rbn_PaintCell_Preferences_ID, Helper.ShowSettingCtrl_DefineDefaults },
                { D.Rbn_PaintCell_PaintSpecification_ID, Helper.ShowSettingCtrl_PaintSpecification },
                { D.Rbn_PaintProgram_New_ID, Helper.ShowSettingCtrl_CreateNewPaintProgram },
                { D.Rbn_PaintProgram_Load_ID, Helper.ShowSettingCtrl_EditProgram },
                { D.Rbn_PaintProgram_Properties_ID, Helper.ShowSettingCtrl_ProgramProperties },
                { D.Rbn_System_PosTeach_ID, Helper.TeachPos },
                { D.Rbn_System_MappingTables_ID, () => ShowDocument("IndexAndMapFileEditor", new IndexAndMapFileEditor(), "Index and Map File Editor") },
                { D.Rbn_System_PartControl_ID, UIHelper.LaunchPartControl },
                { D.Rbn_Synchronize_ID, () => PaintAddin.btnRefresh_ExecuteCommand(null, null) },
                { D.Rbn_Synchronize_VC_ID, Helper.SyncToVC },
                { D.Rbn_Synchronize_Station_ID, Helper.SyncToStation },
                { D.Rbn_BrushTable_Edit_ID, ShowBrushTable },
                { D.Rbn_Production_JobQueue_ID, Helper.ShowSettingCtrl_JobQueue },
                { D.Rbn_Production_VirtualCBS_ID, ShowVirtualCBS },
                { D.Rbn_Production_PaintDeposition_ID, ShowPaintDeposition },
                { D.Rbn_Reports_CycleTime_ID, () => new CycleTimeAnalysisReport() },
                { D.Rbn_Reports_VirtualFluidDevice_ID, ShowVirtualFluidDevice },
                { D.Rbn_Help_ID, Helper.OpenHelp },
                { D.Rbn_HelpGroup_Manual_ID, Helper.OpenHelp },
                { D.Rbn_Programming_ManualPaintStroke_ID, Helper.ShowSettingCtrl_CreatePaintStroke },
                { D.Rbn_Programming_AutoPaintStroke_ID, Helper.LaunchAutoPaintStroke },
                { D.Rbn_Instruction_InsertEvent_ID, () => Helper.InsertEvent(SelectedInstruction()) },
                { D.Rbn_Instruction_SupportInst_Above_ID, () => Helper.AddSupportInstructions(SelectedInstruction(), true) },
                { D.Rbn_Instruction_SupportInst_Below_ID, () => Helper.AddSupportInstructions(SelectedInstruction(), false) },
                { D.Rbn_ModifyTargets_Align_ID, Helper.AlignPaintStroke },
                { D.Rbn_ModifyTargets_AdjustPose_ID, () => Helper.AdjustPositionAndOrientation(SelectedInstruction()) },
                { D.Rbn_ModifyTargets_Flip_ID, Helper.Flip180 },
                { D.Rbn_ModifyTargets_RotateClockwise_ID, Helper.RotateClockwise },
                { D.Rbn_ModifyTargets_RotateCounterClockwise_ID, Helper.RotateCounterClockwise },
                { D.ModifySyncSwitchOffset, ShowSyncOffset },
                { D.Rbn_ModifyTargets_SprayAngle_ID, () => Helper.ModifySprayAngle(SelectedInstruction()) },
                { D.Rbn_Import_BrowseWorkpiece_ID, ImportWorkpiece },
                { D.Rbn_Import_SelectFromStation_ID, SelectFromStation },
                { D.Rbn_Divide_Divide_ID, () => ShowPanelEditor(new DivideWorkpieceNewUI()) },
                { D.Rbn_Panel_Create_ID, () => ShowPanelEditor(new NewPanel(PaintAddin.ProcessedWorkpiecesBrowser.PanelTreeView.SingleSelectedNode, true)) },
                { D.Rbn_Panel_PanelArea_ID, ShowPanelArea },
                { D.Rbn_ShapePanel_CuttingPlanes_ID, () => PaintAddin.ProcessedWorkpiecesBrowser.CuttingPlanes() },
                { D.Rbn_ShapePanel_Freehand_ID, () => PaintAddin.ProcessedWorkpiecesBrowser.Freehand() },
                { D.Rbn_ShapePanel_ExtractBody_ID, () => PaintAddin.ProcessedWorkpiecesBrowser.ExtractBody() },
            };
        }

        /// <summary>Puts the Painting tab on the ribbon.</summary>
        public void InitTab()
        {
            // The Group calls are arguments, so they all run and wire their buttons before AddTab
            // puts the tab on the ribbon.
            RibbonTabPainting = AddTab(D.Rbn_ID, D.Rbn_Name,
                Group(D.Rbn_PaintCellGroup_ID, "Paint Cell", D.Rbn_PaintCell_ImportWorkpiece_ID, D.Rbn_PaintCell_ImportWorkpieceSelect_ID, D.Rbn_PaintCell_AddTool_ID,
                    D.Rbn_PaintCell_BrowseTool_ID, D.Rbn_PaintCell_BrushSpecification_ID, D.Rbn_PaintCell_Preferences_ID, D.Rbn_PaintCell_PaintSpecification_ID, D.Rbn_PaintCell_ConveyorMechanism_ID),
                Group(D.Rbn_PaintProgramGroup_ID, "Paint Program", D.Rbn_PaintProgram_New_ID, D.Rbn_PaintProgram_Load_ID, D.Rbn_PaintProgram_Properties_ID),
                Group(D.Rbn_SystemGroup_ID, "System", D.Rbn_System_PosTeach_ID, D.Rbn_System_MappingTables_ID, D.Rbn_System_PartControl_ID,
                    D.Rbn_System_ConveyorParameters_ID, D.Rbn_System_ConveyorSetup_ID),
                Group(D.Rbn_SynchronizeGroup_ID, "Synchronize", D.Rbn_Synchronize_ID, D.Rbn_Synchronize_VC_ID, D.Rbn_Synchronize_Station_ID),
                Group(D.Rbn_BrushTableGroup_ID, "Brush Table", D.Rbn_BrushTable_Edit_ID),
                Group(D.Rbn_ProductionGroup_ID, "Production", D.Rbn_Production_JobQueue_ID, D.Rbn_Production_VirtualCBS_ID,
                    D.Rbn_Production_ConveyorSimulation_ID, D.Rbn_Production_PaintDeposition_ID),
                Group(D.Rbn_ReportsGroup_ID, "Reports", D.Rbn_Reports_CycleTime_ID, D.Rbn_Reports_VirtualFluidDevice_ID),
                Group(D.Rbn_EngineeringToolGroup_ID, "Engineering Tools", D.Rbn_EngineeringTool_ShowHide_ID, D.Rbn_EngineeringTool_JogJoint_ID,
                    D.Rbn_EngineeringTool_ViewToolAtTarget_ID),
                Group(D.Rbn_HelpGroup_ID, "Help", D.Rbn_Help_ID, D.Rbn_HelpGroup_Manual_ID, D.Rbn_HelpGroup_About_ID));
            // The gallery takes the AddTool id and a caption from Caption, "Add Tool". It is not
            // given Button_ExecuteCommand and AddTool has no handler entry; its buttons are filled
            // by UIHelper.AddPaintToolsGalleryButtons.
            CommandBarGalleryPopup gallery = new CommandBarGalleryPopup(D.Rbn_PaintCell_AddTool_ID) { Caption = Caption(D.Rbn_PaintCell_AddTool_ID) };
            UIHelper.AddPaintToolsGalleryButtons(false, gallery);
            RibbonGroup cell = RibbonTabPainting.Groups[D.Rbn_PaintCellGroup_ID];
            // Replacing by index keeps the gallery in the AddTool button's slot, third in the
            // Paint Cell group after the two import commands. The replaced button stays in
            // _buttons.
            cell.Controls[cell.Controls.IndexOf(cell.Controls[D.Rbn_PaintCell_AddTool_ID])] = gallery;
            // Makes Painting the tab shown once the add-in has loaded.
            UIEnvironment.ActiveRibbonTab = RibbonTabPainting;
        }

        /// <summary>Puts the Paint Path and Paint Panel tabs on the ribbon.</summary>
        public void InitAdditionalTabs()
        {
            // Builds two tabs in the same way as InitTab; none of their groups contains a gallery.
            RibbonTabPaintPath = AddTab(D.Rbn_Path_ID, D.Rbn_Path_Name,
                Group(D.Rbn_ProgrammingGroup_ID, "Programming", D.Rbn_Programming_ManualPaintStroke_ID, D.Rbn_Programming_AutoPaintStroke_ID),
                Group(D.Rbn_InstructionGroup_ID, "Instruction", D.Rbn_Instruction_InsertEvent_ID, D.Rbn_Instruction_SupportInst_Above_ID, D.Rbn_Instruction_SupportInst_Below_ID),
                Group(D.Rbn_ModifyTargetsGroup_ID, "Modify Targets", D.Rbn_ModifyTargets_Align_ID, D.Rbn_ModifyTargets_AdjustPose_ID, D.Rbn_ModifyTargets_Flip_ID,
                    D.Rbn_ModifyTargets_RotateClockwise_ID, D.Rbn_ModifyTargets_RotateCounterClockwise_ID, D.Rbn_ModifyTargets_SprayAngle_ID, D.ModifySyncSwitchOffset),
                Group(D.Rbn_3DToolsGroup_ID, "3D Tools", D.Rbn_3DTools_Move_ID, D.Rbn_3DTools_Rotate_ID, D.Rbn_3DTools_ViewToolAtTarget_ID));
            RibbonTabPaintPanel = AddTab(D.Rbn_Panel_ID, D.Rbn_Panel_Name,
                Group(D.Rbn_ImportGroup_ID, "Import", D.Rbn_Import_BrowseWorkpiece_ID, D.Rbn_Import_SelectFromStation_ID),
                Group(D.Rbn_DivideGroup_ID, "Divide", D.Rbn_Divide_Divide_ID),
                Group(D.Rbn_PanelGroup_ID, "Panel", D.Rbn_Panel_Create_ID, D.Rbn_Panel_PanelArea_ID),
                Group(D.Rbn_ShapePanelGroup_ID, "Shape Panel", D.Rbn_ShapePanel_CuttingPlanes_ID, D.Rbn_ShapePanel_Freehand_ID, D.Rbn_ShapePanel_ExtractBody_ID),
                Group(D.Rbn_OrganizeGroup_ID, "Organize", D.Rbn_Organize_MoveToWorkpiece_ID, D.Rbn_Organize_MergeWithPanel_ID),
                Group(D.Rbn_ToolsGroup_ID, "Tools", D.Rbn_Tools_Move_ID, D.Rbn_Tools_Rotate_ID));
        }

        /// <summary>Takes the add-in's tabs off the ribbon and its handlers off the buttons.</summary>
        public void UninitTab()
        {
            // Detaching first means a button that a later instance gets back from
            // CommandBarButton.FromID no longer calls into this instance.
            foreach (CommandBarButton button in _buttons)
                button.ExecuteCommand -= Button_ExecuteCommand;
            _buttons.Clear();
            // A tab is null when its init method never ran, for example when the process pac was
            // never opened, so it is skipped.
            foreach (RibbonTab tab in new[] { RibbonTabPainting, RibbonTabPaintPath, RibbonTabPaintPanel })
                if (tab != null)
                    UIEnvironment.RibbonTabs.Remove(tab);
        }

        private RibbonTab AddTab(string id, string caption, params RibbonGroup[] groups)
        {
            RibbonTab tab = new RibbonTab(id, caption);
            tab.Groups.AddRange(groups);
            UIEnvironment.RibbonTabs.Add(tab);
            return tab;
        }

        private RibbonGroup Group(string id, string caption, params string[] commandIds)
        {
            RibbonGroup group = new RibbonGroup(id, caption);
            foreach (string commandId in commandIds)
            {
                // FromID returns a button the host already knows under this id, and only otherwise
                // is a new one made with a caption from Caption.
                CommandBarButton button = CommandBarButton.FromID(commandId) ?? new CommandBarButton(commandId, Caption(commandId));
                // Enabled and DefaultEnabled are both set to whether a handler exists, so commands
                // without one start disabled and stay disabled.
                button.Enabled = button.DefaultEnabled = _handlers.ContainsKey(commandId);
                // Removing before adding leaves exactly one subscription, even when FromID hands
                // back a button this instance has already wired.
                button.ExecuteCommand -= Button_ExecuteCommand;
                button.ExecuteCommand += Button_ExecuteCommand;
                _buttons.Add(button);
                group.Controls.Add(button);
            }
            return group;
        }

        /// <summary>"Rbn_PaintProgram_New_ID" gives "New", "ViewFreehandModeMove" stays as it is.</summary>
        private static string Caption(string commandId)
        {
            // Strips every "_ID" and keeps the text after the last underscore:
            // "Rbn_PaintCell_BrushSpecification_ID" becomes "BrushSpecification".
            string[] parts = commandId.Replace("_ID", string.Empty).Split('_');
            // Puts a space where a lower-case letter is followed by an upper-case one:
            // "BrushSpecification" gives "Brush Specification", and "ViewToolAtTarget" gives "View
            // Tool At Target". Digits do not split, so "3DTools" stays as it is.
            return System.Text.RegularExpressions.Regex.Replace(parts[parts.Length - 1], "(?<=[a-z])(?=[A-Z])", " ");
        }

        private void Button_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            Action handler;
            // Ids without a handler return quietly; Group has already left those buttons disabled.
            if (!_handlers.TryGetValue(e.CommandId, out handler))
                return;
            try
            {
                // An exception from any handler is logged here instead of reaching the host's
                // command dispatch. Whatever the handler did before it threw stays done.
                handler();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        private static PaintInstructionNode SelectedInstruction()
        {
            // Null when nothing, or a node that is not an instruction, is selected in the active
            // tab.
            return PaintAddin.browserWindow.ActiveTabView.SelectedNode as PaintInstructionNode;
        }

        private static void ImportWorkpiece()
        {
            try
            {
                // The ImportWorkPiece constructor does the import and the object is not kept.
                new ImportWorkPiece(PaintSystemNode.GetLgTaskFromActiveTab());
            }
            finally
            {
                // Runs even when the import throws; the exception then reaches the catch in
                // Button_ExecuteCommand.
                PaintAddin.UndoStepCLear();
            }
        }

        private static void SelectFromStation()
        {
            ShowPanelEditor(new SelectFromStation(true));
        }

        /// <summary>Shows an editor of the panel browser in the properties window, as its menus do.</summary>
        private static void ShowPanelEditor(SettingEditor editor)
        {
            // Closing first leaves only the new editor in the properties window.
            // FunctionToolEditor is set before the new editor is shown.
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PanelBrowser.FunctionToolEditor = editor;
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(editor, editor.Size);
        }

        private static void ShowPanelArea()
        {
            // A new PanelArea is made on each click and stored with the open flag before it is
            // shown.
            PaintAddin.panelAreaUI = new PanelArea();
            PaintAddin.IsPanelAreaOpen = true;
            ShowPanelEditor(PaintAddin.panelAreaUI);
        }

        /// <summary>The virtual CBS editor of the active system, kept in PaintAddin.cbsEditor for the browser's refresh.</summary>
        private static void ShowVirtualCBS()
        {
            // A new editor is made on each click and replaces the one the browser refreshes.
            PaintAddin.cbsEditor = new VCBSControl(PaintAddin.RsControllerInformation);
            PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            PaintAddin.browserWindow.ShowPropertiesSettingEditor(PaintAddin.cbsEditor, PaintAddin.cbsEditor.Size);
        }

        /// <summary>The paint deposition editor, kept in PaintAddin.ptsHandler so that saving and closing reach it.</summary>
        private static void ShowPaintDeposition()
        {
            // Made only once and then reused, so its state carries over between openings; the open
            // flag is set again on every click.
            if (PaintAddin.ptsHandler == null)
                PaintAddin.ptsHandler = new PaintDeposition();
            PaintAddin.isPaintDepositionOpen = true;
            PaintAddin.browserWindow.ShowAdvancePropertiesSettingEditor(PaintAddin.ptsHandler, PaintAddin.ptsHandler.Size);
        }

        /// <summary>The conveyor synchronisation offset editor, kept in PpBrowser.syncOffset.</summary>
        private static void ShowSyncOffset()
        {
            // A new editor replaces the old one in PpBrowser.syncOffset on every click.
            PpBrowser.syncOffset = new UCSynchronizationOffset();
            PaintAddin.browserWindow.ShowAdvancePropertiesSettingEditor(PpBrowser.syncOffset, PpBrowser.syncOffset.Size);
        }

        private static void ShowVirtualFluidDevice()
        {
            // Made once and reused.
            if (PaintAddin.vfd == null)
                PaintAddin.vfd = new VirtualFluidDeviceReport();
            // UpdateUI runs only while the report has no child controls, which is normally just
            // before it is first shown.
            if (PaintAddin.vfd.Controls.Count == 0)
                PaintAddin.vfd.UpdateUI();
            PaintAddin.browserWindow.ShowAdvancePropertiesSettingEditor(PaintAddin.vfd, PaintAddin.vfd.Size);
        }

        /// <summary>Opens the brush table of the active system as a document, as the fluid device report does.</summary>
        private static void ShowBrushTable()
        {
            PpRsControllerInfo controller = PaintAddin.RsControllerInformation;
            // For a ShortName of "R1" the document id is "R1_a" and the caption is
            // "BrushTable_R1". A BrushTable is built on every click, but ShowDocument uses it only
            // when no document with that id is open.
            ShowDocument(controller.ShortName + "_a", new BrushTable(controller), "BrushTable_" + controller.ShortName);
        }

        private static void ShowDocument(string id, Control control, string caption)
        {
            // The check goes through Documents, so an id that is already open only comes to the
            // front and no second window is made.
            if (!PaintAddin.service.IsDocumentOpen(id))
            {
                // CreateDocumentWindow wires the window's Closed event to take it out of
                // Documents, so a closed brush table or map file editor can be opened again.
                IPaintDocument doc = PaintAddin.service.CreateDocumentWindow(id, control, caption);
                UIEnvironment.Windows.Add((Window)doc);
                // Adding to Documents after the host's window list is what lets IsDocumentOpen and
                // ShowWindow find the document on later clicks.
                PaintAddin.service.Documents.Add(doc);
            }
            // Runs for new and already open documents alike: the one with this id becomes the
            // active tab and visible, and every other service document stops being the active tab.
            PaintAddin.service.ShowWindow(id);
        }
    }
}
