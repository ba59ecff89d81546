/*
 * Builds the Painting ribbon tab, the batch tab and the SetBrush Modify tab. It also adds painting
 * groups to the host's target and task context tabs, all from static tables of buttons. Each
 * button is an id, a caption resource key and an image. GetOrCreateButton reuses any command
 * already registered under an id, so one command object can sit in several tabs. That is why the
 * target and task tabs can show the Painting tab's buttons. Groups made here are later looked up
 * by their table ids when the extra combo boxes and popups are placed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Ids of ribbon controls that the tab code looks up by name.
    /// </summary>
    internal enum CommandList
    {
        /// <summary>
        /// ToString of this member is the id of the Modify tab's brush table combo box, so renaming
        /// it changes that id.
        /// </summary>
        BrushTables,
        /// <summary>
        /// ToString gives the id of the Modify tab's properties group.
        /// </summary>
        Rbn_Properties_ID
    }

    public partial class TabPaintingPP
    {
        // The browser-node checks of cmd_UpdateCommandUI, apart so that the handler itself names no WPF node type.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool NoWorkpieceNodes() => NodeWorkpieces.Instance != null && NodeWorkpieces.Instance.Children.Count == 0;

        /// <summary>
        /// True when the panel browser holds at least one NodePanel.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool AnyBrowserPanel() => UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().Any();

        /// <summary>
        /// The Tag of the first NodePanel as a PaintPanel. Null when no NodePanel exists or its Tag
        /// is not a PaintPanel.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static BusinessLayer.PaintPanel FirstBrowserPanel() => UIManager.Instance.paintPanelBrowser.PaintPanelObjects.OfType<NodePanel>().FirstOrDefault()?.Tag as BusinessLayer.PaintPanel;

        /// <summary>
        /// The groups of the Painting tab: group id, caption key, and per button its id, caption key
        /// and image. Every command that cmd_ExecuteCommand handles has its button here or on the
        /// batch tab.
        /// </summary>
        private static readonly Tuple<string, string, Tuple<string, string, Image>[]>[] PaintingGroups =
        {
            Group("Rbn_WorkpieceGroup_ID", "RIBBON_GROUP_IMPORT",
                Button("Rbn_Show_Hide_Panels_ID", "RIBBON_SHOW_HIDE_PANELS", RibbonImages.show32),
                Button("RBN_VIEW_SPRAY_FAN", "RBN_VIEW_SPRAY_FAN", RibbonImages.spray_gun_angle)),
            Group("Rbn_PanelGroup_Painting_ID", "RIBBON_GROUP_PANEL",
                Button("Rbn_Panel_Create_ID", "RIBBON_CREATE", RibbonImages.create_panel16),
                Button("Rbn_ShapePanel_CuttingPlanes_ID", "RIBBON_CUTTINGPLANES", RibbonImages.cuttiong_planes32),
                Button("Rbn_ShapePanel_ExtractBody_ID", "RIBBON_EXTRACT_BODY", RibbonImages.extract16),
                Button("Rbn_ShapePanel_Freehand_ID", "RIBBON_FREEHAND", RibbonImages.Freehand32)),
            Group("Rbn_TargetGroup_ID", "RIBBON_GROUP_TARGET_MODIFY",
                Button("Rbn_Target_Modify_ID", "BTN_MODIFY", RibbonImages.Target),
                Button("Rbn_ModifyTargets_Flip_ID", "RIBBON_CAPTION_FLIPBY180", RibbonImages.Flip),
                Button("Rbn_ModifyTargets_RotateClockwise_ID", "RIBBON_CAPTION_ROTATECLOCKWISE", RibbonImages.Clockwise),
                Button("Rbn_ModifyTargets_RotateCounterClockwise_ID", "RIBBON_CAPTION_ROTATECOUNTERCLOCKWISE", RibbonImages.AntiClockwise),
                Button("Rbn_Reachability_ID", "RBN_REACHABILITY_CAPTION", RibbonImages.reachability32),
                Button("MENU_CHECKTRIGERRORS", "BTN_CHECK_TRIGERROR", RibbonImages.TrigError)),
            Group("Rbn_ViewGroup_ID", "RIBBON_GROUP_TARGET_VIEW",
                Button("Rbn_ViewRobotAtTargetID", "Rbn_ViewRobotAtTargetID", RibbonImages.Robot),
                Button("Rbn_ViewConveyorAtTargetID", "Rbn_ViewConveyorAtTargetID", RibbonImages.Conveyor),
                Button("Rbn_Examine_ID", "Rbn_Examine_ID", RibbonImages.location),
                Button("Rbn_UnExamine_ID", "Rbn_UnExamine_ID", RibbonImages.location),
                Button("Rbn_ConveyorJog_ID", "RBN_GROUP_CONVEYOR", RibbonImages.Conveyor_Reset)),
            Group("Rbn_ProgramGroup_ID", "RIBBON_GROUP_PROGRAM",
                Button("Rbn_Manage_Programs_ID", "RBN_GROUP_MANAGE", RibbonImages.ProgramInTask),
                Button("Rbn_LoadPrograms_ID", "RIBBON_LOAD_PROGRAMS", RibbonImages.load_program32),
                Button("RBN_NEWMODULE_ID", "RIBBON_NEW_PROGRAM_TEXT", RibbonImages.new_program32),
                Button("RBN_LOADMODULE_ID", "RIBBON_LOAD_MODULE_HELP_TEXT", RibbonImages.Open),
                Button("Rbn_Synchronize_VC_ID", "RIBBON_SYNCHRONIZE", RibbonImages.ControllerSyncToVC)),
            Group("Rbn_BrushTableGroup_ID", "RIBBON_GROUP_BRUSHTABLE",
                Button("Rbn_BrushTable_Edit_ID", "RIBBON_CONFIGURE", RibbonImages.brushEditor32)),
            Group("Rbn_SimulationGroup_ID", "RIBBON_SIMULATION",
                Button("Rbn_Full_Simulation_ID", "RBN_BTN_FULLSIMULATION", RibbonImages.full_simulation32),
                Button("Rbn_Quick_Simulation_ID", "RBN_BTN_QUICKSIMULATION", RibbonImages.PathSimulation),
                Button("Rbn_Production_PaintDeposition_ID", "Rbn_Production_PaintDeposition_ID", RibbonImages.measure_paint),
                Button("Rbn_SimulationGroup_RecordViewer_ID", "RBN_HISTORY", RibbonImages.CycleTime),
                Button("RBN_RECORDING_ENABLED_BTN_ID", "RBN_ENABLED", RibbonImages.check),
                Button("RBN_REPORTS_BTN_ID", "RBN_BATCH_HISTORY", RibbonImages.document),
                Button("RBN_ANALYSE_REPORT_BTN_ID", "RBN_ANALYSE_REPORT_HELPTEXT", RibbonImages.information2)),
            Group("Rbn_BatchGroup_ID", "RBN_BATCH_LIST",
                Button("RBN_NEWBATCH_ID", "RBN_NEW_BATCH_LIST", RibbonImages.NewBatchList),
                Button("RBN_BATCHSIMULATION_ID", "RBN_BATCH_SETUP", RibbonImages.OpenBatchList),
                Button("Rbn_JobQueue_ID", "Rbn_JobQueue_ID", RibbonImages.JobQ)),
            Group("Rbn_TransferGroup_ID", "RIBBON_GROUP_TRANSFER",
                Button("Rbn_DistributeGroup_ID", "RIBBON_DISTRIBUTE", RibbonImages.Distribute),
                Button("RBN_DISTRIBUTION_RULE_ID", "RBN_DISTRIBUTION_RULE_ID", RibbonImages.Distribution_Rule),
                Button("RBN_CONNECTION_MAP_ID", "RIBBON_WORKPIECE_PROGRAM_MAPPING", RibbonImages.Map_to_online_controller_32x32px)),
            Group("Rbn_SettingsGroup_ID", "RIBBON_SETTINGS",
                Button("RBN_PREFERENCES_ID", "RBN_PREFERENCES_ID", RibbonImages.Preferences2),
                Button("RBN_SIMULATIONOPTIONS_ID", "RIBBON_SIMULATION", RibbonImages.properties32),
                Button("RBN_SETTINGSOPTIONS_ID", "RIBBON_SETTINGS", RibbonImages.Configure_32x32px),
                Button("RBN_BRUSHTABLEOPTIONS_ID", "RIBBON_GROUP_BRUSHTABLE", RibbonImages.BrushSpecification),
                Button("Rbn_Tools_UserAuthorization_ID", "RIBBON_USER_AUTHENTICATION", RibbonImages.forbidden)),
            Group("Rbn_HelpGroup_ID", "RIBBON_GROUP_HELP",
                Button("Rbn_HelpGroup_About_ID", "RIBBON_ABOUT_CAPTION", RibbonImages.info),
                Button("Rbn_HelpGroup_Manual_ID", "RIBBON_MANUAL", RibbonImages.rbn32_generalhelp))
        };

        /// <summary>
        /// The run controls of the batch tab.
        /// </summary>
        private static readonly Tuple<string, string, Image>[] BatchButtons =
        {
            Button("RBN_EXECUTE_BTN_ID", "RBN_EXECUTE", RibbonImages.ExecuteBatch),
            Button("RBN_PAUSE_BTN_ID", "RBN_PAUSE", RibbonImages.PauseBatch),
            Button("RBN_RESUME_BTN_ID", "RBN_RESUME", RibbonImages.ResumeBatch),
            Button("RBN_CANCEL_BTN_ID", "RBN_CANCEL", RibbonImages.Cancel_Large),
            Button("RBN_CLOSE_BTN_ID", "RBN_CLOSE_TAB", RibbonImages.Stop)
        };

        /// <summary>
        /// Item1 is the command id. Item2 is the caption resource key, which is also the stem of
        /// the help text key. Item3 is the image.
        /// </summary>
        private static Tuple<string, string, Image> Button(string id, string captionKey, Image image) => Tuple.Create(id, captionKey, image);

        /// <summary>
        /// params lets each Group list its buttons inline, and Item3 keeps them in table order,
        /// which is their order in the ribbon group.
        /// </summary>
        private static Tuple<string, string, Tuple<string, string, Image>[]> Group(string id, string captionKey, params Tuple<string, string, Image>[] buttons) => Tuple.Create(id, captionKey, buttons);

        /// <summary>
        /// A registered command of that id is reused; otherwise one is made with its caption,
        /// help text and image.
        /// </summary>
        private static CommandBarButton GetOrCreateButton(Tuple<string, string, Image> button)
        {
            // A command found by id keeps its own caption, help text and image; the table's values
            // apply only to a command made here.
            CommandBarButton cmd = CommandBarButton.FromID(button.Item1);
            if (cmd == null)
            {
                // The caption comes from the key, with the id as the second argument. Several
                // entries, such as Rbn_Examine_ID, use the id as the key too.
                cmd = new CommandBarButton(button.Item1, ResManager.GetString(button.Item2, button.Item1));
                // The help key is the caption key plus "_HELPTEXT", so RIBBON_CREATE looks up
                // RIBBON_CREATE_HELPTEXT, with the caption just set as the second argument.
                cmd.HelpText = ResManager.GetString(button.Item2 + "_HELPTEXT", cmd.Caption);
                cmd.Image = button.Item3;
            }
            return cmd;
        }

        /// <summary>
        /// Groups are added in PaintingGroups order. The gallery, the tool popup and the two combo
        /// boxes then go into groups fetched by id, so those ids must stay equal to the table's.
        /// </summary>
        private void AddRibbonTabs()
        {
            RibbonControlLayout[] layoutButtonRow23 = new RibbonControlLayout[3];
            foreach (var group in PaintingGroups)
            {
                // The group caption comes from its key, with the group id as the second argument.
                RibbonGroup ribbonGroup = new RibbonGroup(group.Item1, ResManager.GetString(group.Item2, group.Item1));
                RibbonTabPainting.Groups.Add(ribbonGroup);
                // Buttons go in table order; a button id already registered elsewhere reuses that
                // command.
                foreach (var button in group.Item3)
                    AddCmdBarBtnIntoGroup(GetOrCreateButton(button), ribbonGroup, layoutButtonRow23);
            }
            // The simulation gallery, whose caption cmd_UpdateCommandUI keeps to the host's play button.
            var simulationGallery = CommandBarGalleryPopup.FromID(TabPaintingDef.RBN_GALLERYPOPUP_SIMULATION_ID) ?? new CommandBarGalleryPopup(TabPaintingDef.RBN_GALLERYPOPUP_SIMULATION_ID);
            // The gallery may be reused through FromID, so the Contains check keeps a second run
            // from listing Full Simulation twice. The loop above has already registered that
            // button, so FromID finds it here.
            if (!simulationGallery.GalleryControls.Contains("Rbn_Full_Simulation_ID"))
                simulationGallery.GalleryControls.Add(CommandBarButton.FromID("Rbn_Full_Simulation_ID"));
            // Not paused until Simulator_StateChanged says otherwise, so a first Full Simulation starts the chosen program.
            CommandBarButton.FromID("Rbn_Full_Simulation_ID").Tag = false;
            // The tool-at-target popup, whose tools cmdBarPopup_UpdateContent lists; the contextual tabs and menus take it from here.
            var toolAtTarget = CommandBarPopup.FromID(TabPaintingDef.Rbn_View_Tool_At_Target_ID) ?? new CommandBarPopup(TabPaintingDef.Rbn_View_Tool_At_Target_ID, ResManager.GetString(TabPaintingDef.Rbn_View_Tool_At_Target_ID));
            // Indexing Groups by "Rbn_ViewGroup_ID" finds the group built from the table entry of
            // that id.
            AddCmdBarPopUpBtnIntoGroup(toolAtTarget, RibbonTabPainting.Groups["Rbn_ViewGroup_ID"], layoutButtonRow23);
            // The program that Full Simulation runs; SimulationManager fills it and follows its selection.
            var programs = CommandBarComboBox.FromID(TabPaintingDef.RBN_PROGRAM_COMBO_BOX_ID) ?? new CommandBarComboBox(TabPaintingDef.RBN_PROGRAM_COMBO_BOX_ID);
            // The caption is set on every run, also on a combo box reused by id.
            programs.Caption = ResManager.GetString("TXT_SELECT_PROGRAM_SIMULATION");
            AddCmdBarComboBoxIntoGroup(programs, RibbonTabPainting.Groups["Rbn_SimulationGroup_ID"], layoutButtonRow23);
            // The batch list that sets the batch manager's active batch.
            var batches = CommandBarComboBox.FromID("RBN_SELECT_BATCH_CMB") ?? new CommandBarComboBox("RBN_SELECT_BATCH_CMB");
            batches.Caption = ResManager.GetString("RBN_SELECT_BATCH_LIST");
            // Opening the list and changing its selection go to the batch handlers, which set the
            // batch manager's active batch.
            batches.DropDown += cmdBoxBatch_DropDown;
            batches.SelectionChanged += cmdBoxBatch_SelectionChanged;
            // The combo box joins the group built from the "Rbn_BatchGroup_ID" entry.
            AddCmdBarComboBoxIntoGroup(batches, RibbonTabPainting.Groups["Rbn_BatchGroup_ID"], layoutButtonRow23);
        }

        /// <summary>
        /// The batch tab gets a single group holding BatchButtons in order. Its caption key is the
        /// same one the Painting tab's batch group uses.
        /// </summary>
        private void AddRibbonTabsBatchFunctions()
        {
            RibbonControlLayout[] layoutButtonRow23 = new RibbonControlLayout[3];
            RibbonGroup batchGroup = new RibbonGroup("Rbn_BatchRunGroup_ID", ResManager.GetString("RBN_BATCH_LIST"));
            RibbonTabBatch.Groups.Add(batchGroup);
            foreach (var button in BatchButtons)
                AddCmdBarBtnIntoGroup(GetOrCreateButton(button), batchGroup, layoutButtonRow23);
        }

        /// <summary>
        /// The Modify tab of a selected SetBrush: the brush table, and the event offset and brush
        /// number boxes.
        /// </summary>
        private void AddModifyTab()
        {
            RibbonControlLayout[] layoutButtonRow23 = new RibbonControlLayout[3];
            // The group id is the enum member's name, "Rbn_Properties_ID".
            RibbonGroup propertiesGroup = new RibbonGroup(CommandList.Rbn_Properties_ID.ToString(), ResManager.GetString("BTN_MODIFY"));
            RibbonTabModify.Groups.Add(propertiesGroup);

            // The combo box id is the enum member's name, "BrushTables", and a command already
            // registered under it is reused.
            CommandBarComboBox brushTables = CommandBarComboBox.FromID(CommandList.BrushTables.ToString()) ?? new CommandBarComboBox(CommandList.BrushTables.ToString());
            brushTables.Caption = ResManager.GetString("RIBBON_GROUP_BRUSHTABLE");
            brushTables.DropDown += cmdBox_DropDown;
            brushTables.SelectionChanged += cmdBox_SelectionChanged;
            AddCmdBarComboBoxIntoGroup(brushTables, propertiesGroup, layoutButtonRow23);

            // Shows two decimal places. Its range stays at the NumericUpDown defaults of 0 to 100
            // here.
            NumericUpDown numUpDownOffset = new NumericUpDown { Name = STR_ID_NUMUPDOWNOFFSET, DecimalPlaces = 2, Width = 80 };
            numUpDownOffset.ValueChanged += numUpDownOffset_ValueChanged;
            // The caption key is MSG_OFFSET, with "Offset" as the second argument.
            propertiesGroup.Controls.Add(new CommandBarCustomControl(STR_ID_NUMUPDOWNOFFSETCMD, ResManager.GetString("MSG_OFFSET", "Offset"), numUpDownOffset));

            // With no DecimalPlaces set, the box keeps the default of 0 and shows whole brush
            // numbers.
            NumericUpDown numUpDownBrushNumber = new NumericUpDown { Name = STR_ID_NUMUPDOWNBRUSHNUMBER, Width = 80 };
            numUpDownBrushNumber.ValueChanged += numUpDownBrushNumber_ValueChanged;
            // Key presses go to their own handler besides ValueChanged.
            numUpDownBrushNumber.KeyDown += numUpDownBrushNumber_KeyDown;
            // The custom control's id is the box's name plus "Cmd".
            propertiesGroup.Controls.Add(new CommandBarCustomControl(STR_ID_NUMUPDOWNBRUSHNUMBER + "Cmd", ResManager.GetString("MSG_BRUSH_NUMBER", "Brush"), numUpDownBrushNumber));
        }

        /// <summary>
        /// The host's target tab gets the painting target commands in place of the groups
        /// CreateContextTabForTarget took out.
        /// </summary>
        private void GetContextualTabForTarget(ref RibbonTab targetTab)
        {
            // The tab arrives by reference but is only added to, and each call adds one more
            // group.
            RibbonControlLayout[] layoutButtonRow23 = new RibbonControlLayout[3];
            RibbonGroup targetGroup = new RibbonGroup("Rbn_PaintTargetGroup_ID", ResManager.GetString("RIBBON_GROUP_TARGET_MODIFY"));
            targetTab.Groups.Add(targetGroup);
            // The buttons are the ones of the Painting tab's target group, looked up by its id.
            // They are reused commands, so they share handlers and state with the Painting tab.
            // First throws if no entry has that id.
            foreach (var button in PaintingGroups.First(g => g.Item1 == "Rbn_TargetGroup_ID").Item3)
                AddCmdBarBtnIntoGroup(GetOrCreateButton(button), targetGroup, layoutButtonRow23);
        }

        /// <summary>
        /// The host's task tab gets the program commands of the Painting tab.
        /// </summary>
        private void ModifyContextualTabForTask()
        {
            // The host's contextual tab group for a selected RsTask. If none exists, nothing
            // changes.
            RibbonContextTabGroup taskTab = UIEnvironment.RibbonContextualTabs.FirstOrDefault(tab => tab.SelectionTypes.Contains("RsTask"));
            if (taskTab == null)
                return;
            // The group is added to the first tab of that contextual group.
            RibbonTab ribbonTab = taskTab.RibbonTabs.First();
            // The group id check makes every call after the first a no-op.
            if (ribbonTab.Groups.Contains("Rbn_PaintTaskGroup_ID"))
                return;
            RibbonGroup taskGroup = new RibbonGroup("Rbn_PaintTaskGroup_ID", ResManager.GetString("RIBBON_GROUP_PROGRAM"));
            ribbonTab.Groups.Add(taskGroup);
            // These are the Painting tab's program group commands, reused by id.
            foreach (var button in PaintingGroups.First(g => g.Item1 == "Rbn_ProgramGroup_ID").Item3)
                AddCmdBarBtnIntoGroup(GetOrCreateButton(button), taskGroup, new RibbonControlLayout[3]);
        }
    }
}
