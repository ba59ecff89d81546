/*
 * Defines one class holding only public string fields, nearly all const, whose names and values
 * mark them as keys for tabs, groups, buttons and commands of a painting user interface. Nothing
 * here reads or combines them; callers elsewhere pass these strings where an identifier is
 * expected, so the stored value, not the field name, is what has to match. Several fields share a
 * value with another field, differ from another only by letter case, or hold a value unlike their
 * name, so each entry must be judged by its value. Const strings are copied into each consuming
 * assembly at compile time, so an edited value reaches callers only once they are rebuilt.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
	/// <summary>
	/// Summary description for TabPaintingDef.
	/// </summary>
	public class TabPaintingDef
	{
        // Import Path Command
        public const string Cmd_ImportPath_ID              = "Cmd_ImportPath_ID";
        public const string Cmd_DeleteModule_ID            = "Cmd_DeleteModule_ID";
        /// <summary>
        /// Holds a value distinct from Rbn_Quick_Simulation_ID further down, so the two keys
        /// address separate entries even though both names mention a quick simulation.
        /// </summary>
        public const string CMD_ID_QUICK_SIMULATE          = "CMD_ID_QUICK_SIMULATE";
        /// <summary>
        /// Cmd_Path_ID below stores this exact string, so anything keyed by either field resolves
        /// to the same entry; editing only one of the two values splits them apart.
        /// </summary>
        public const string Cmd_MirrorPath_ID              = "Cmd_MirrorPath_ID";
        public const string Cmd_Modify_Workobject          = "Cmd_Modify_Workobject";
        public const string Cmd_ModifyEvent_ID             = "Cmd_ModifyEvent_ID";
        /// <summary>
        /// Holds "Cmd_MirrorPath_ID", identical to Cmd_MirrorPath_ID, so a switch listing both as
        /// case labels will not compile, and adding both to one Dictionary with Add throws on the
        /// second key.
        /// </summary>
        public const string Cmd_Path_ID                    = "Cmd_MirrorPath_ID";
        public const string Cmd_Refresh_ID                 = "Cmd_Refresh_ID";
        public const string Cmd_Update_Workobject_Positions= "Cmd_Update_Workobject_Positions";
        public const string ConnectDisconnectToRC          = "ConnectDisconnectToRC";
        public const string CreateActionInstructionContextMenuCommand= "CreateActionInstructionContextMenuCommand";
        /// <summary>
        /// The stored key is the shorter "AssociateCollisionSets", dropping the prefix and suffix
        /// of the field name, so code matching this entry must compare against the constant rather
        /// than the name's text.
        /// </summary>
        public const string CreateAssociateCollisionSetsContextMenuCmd = "AssociateCollisionSets";
        public const string CreateMoveInstructionContextMenuDispatch= "CreateMoveInstructionContextMenuDispatch";
        public const string ElementViewMenu                = "ElementViewMenu";
        public const string FileDisconnectLibraryCmd       = "FileDisconnectLibrary";
        public const string InsertPathCall                 = "InsertPathCall";
        /// <summary>
        /// The stored value carries a "Controller" prefix that the field name lacks.
        /// </summary>
        public const string IOSimulator                    = "ControllerIOSimulator";
		public const string MenuSetAsUCS                   = "ViewSetUCS";
		/// <summary>
		/// Shares the value "MenuToolAtTarget" with Rbn_EngineeringTool_ViewToolAtTarget_ID, so
		/// both fields address one entry.
		/// </summary>
		public const string MenuToolAtTarget               = "MenuToolAtTarget";
        public const string ModifySyncSwitchOffset         = "ModifySyncSwitchOffset";
		public const string Rbn_AdvancedGroup_ID           = "Rbn_AdvancedGroup_ID";
		/// <summary>
		/// The value begins with "FunctionsTab", which is also the whole value of Rbn_Path_ID and
		/// the start of Rbn_Panel_ID's "FunctionsTabPanel"; a prefix match on "FunctionsTab" would
		/// select all three.
		/// </summary>
		public const string Rbn_Batch_ID                   = "FunctionsTabBatchSimulation";
        public const string RBN_BATCHES_ID                 = "RBN_BATCHES_ID";
        public const string RBN_BATCHSIMULATION_ID         = "RBN_BATCHSIMULATION_ID";
		/// <summary>
		/// Like the other fields ending in _Name except Rbn_Module_Name, this holds a short plain
		/// word rather than an identifier-shaped string.
		/// </summary>
		public const string Rbn_BatchSimulation_Name       = "Batch";
		/// <summary>
		/// The value inserts "_Edit" that the field name lacks; Rbn_BrushTableGroup_ID next to it
		/// keeps a value equal to its own name.
		/// </summary>
		public const string Rbn_BrushTable_ID              = "Rbn_BrushTable_Edit_ID";
		public const string Rbn_BrushTableGroup_ID         = "Rbn_BrushTableGroup_ID";
		public const string RBN_BRUSHTABLEOPTIONS_ID       = "RBN_BRUSHTABLEOPTIONS_ID";
		public const string RBN_CANCEL_BTN_ID              = "RBN_CANCEL_BTN_ID";
		public const string Rbn_CheckProgram_ID            = "Rbn_CheckProgram_ID";
		public const string Rbn_CheckTrigErr_ID            = "Rbn_CheckTrigErr_ID";
		/// <summary>
		/// Holds "MENU_CHECKTRIGERRORS", which differs from Rbn_CheckTrigErr_ID's value, so the two
		/// similarly named fields are separate keys.
		/// </summary>
		public const string Rbn_CheckTrigErrors_ID         = "MENU_CHECKTRIGERRORS";
		public const string RBN_CLOSE_BTN_ID               = "RBN_CLOSE_BTN_ID";
        /// <summary>
        /// Distinct from RBN_CLOSE_BTN_ID just above; the two values differ by the "_BTN" part
        /// only.
        /// </summary>
        public const string RBN_CLOSE_ID                   = "RBN_CLOSE_ID";
		public const string Rbn_Collision_ID               = "Rbn_Collision_ID";
        public const string Rbn_Configure_ID               = "Rbn_Configure_ID";
        public const string RBN_CONNECTION_MAP_ID          = "RBN_CONNECTION_MAP_ID";
        /// <summary>
        /// The value "TargetToolsContextTab" is unrelated in form to the field name, so searches by
        /// name text will not find where the key is matched.
        /// </summary>
        public const string Rbn_Contextual_Target_ID       = "TargetToolsContextTab";
		public const string Rbn_ConveyorJog_ID             = "Rbn_ConveyorJog_ID";
        public const string Rbn_ConveyorOptions_ID         = "Rbn_ConveyorOptions_ID";
		public const string RBN_CYCLETIME_ID               = "RBN_CYCLETIME_ID";
        public const string Rbn_Defeature_ID               = "Rbn_Defeature_ID";
        public const string Rbn_DistributeGroup_ID         = "Rbn_DistributeGroup_ID";
        public const string Rbn_Divide_Divide_ID           = "Rbn_Divide_Divide_ID";
        public const string Rbn_DivideGroup_ID             = "Rbn_DivideGroup_ID";
        /// <summary>
        /// This and the next three fields store short legacy-style keys rather than Rbn_ strings;
        /// the value for the robot-at-target entry equals ViewRobotAtTarget further down, and the
        /// tool-at-target one equals MenuToolAtTarget above.
        /// </summary>
        public const string Rbn_EngineeringTool_JogJoint_ID= "ViewFreehandModeJogJoint";
        public const string Rbn_EngineeringTool_ShowHide_ID= "MenuShowHide";
        public const string Rbn_EngineeringTool_ViewRobotAtTarget_ID  = "ViewRobotAtTarget";
        public const string Rbn_EngineeringTool_ViewToolAtTarget_ID   = "MenuToolAtTarget";
        public const string Rbn_EngineeringToolGroup_ID    = "Rbn_EngineeringToolGroup_ID";
        public const string Rbn_Examine_ID                 = "Rbn_Examine_ID";
        public const string RBN_EXECUTE_BTN_ID             = "RBN_EXECUTE_BTN_ID";
        public const string Rbn_ExitGroup_ID               = "Rbn_ExitGroup_ID";
        public const string Rbn_Expand_ID                  = "Rbn_Expand_ID";
		public const string RBN_FLUIDCONSUMPTION_ID        = "RBN_FLUIDCONSUMPTION_ID";
		public const string Rbn_Full_Simulation_ID         = "Rbn_Full_Simulation_ID";
		public const string RBN_GALLERY_REPORTS_ID         = "RBN_GALLERY_REPORTS_ID";
		public const string RBN_GALLERYPOPUP_SIMULATION_ID = "RBN_GALLERYPOPUP_SIMULATION_ID";
		public const string RBN_GALLERYPOPUP_SIMULATIONSETUP_ID   = "RBN_GALLERYPOPUP_SIMULATIONSETUP_ID";
        public const string Rbn_GraphicsGroup_ID           = "Rbn_GraphicsGroup_ID";
        public const string RBN_GROUP_REPORTS_ID           = "RBN_GROUP_REPORTS_ID";
        public const string Rbn_Help_ID                    = "Rbn_Help_ID";
        public const string Rbn_HelpGroup_About_ID         = "Rbn_HelpGroup_About_ID";
        public const string Rbn_HelpGroup_ID               = "Rbn_HelpGroup_ID";
        public const string Rbn_HelpGroup_Manual_ID        = "Rbn_HelpGroup_Manual_ID";
        /// <summary>
        /// Pairs with Rbn_Name, which holds "Painting"; the identifier and the plain word are kept
        /// in separate fields.
        /// </summary>
        public const string Rbn_ID                         = "PaintingTab";
        public const string Rbn_Import_BrowseWorkpiece_ID  = "Rbn_Import_BrowseWorkpiece_ID";
        /// <summary>
        /// Rbn_SelectFromStation_ID stores this same string, so the two fields are interchangeable
        /// wherever the value is compared.
        /// </summary>
        public const string Rbn_Import_SelectFromStation_ID= "Rbn_Import_SelectFromStation_ID";
		public const string RBN_DISTRIBUTION_RULE_ID       = "RBN_DISTRIBUTION_RULE_ID";
        /// <summary>
        /// The value "Trigger_Event" keeps neither the Rbn_ prefix nor the _ID suffix of the field
        /// name.
        /// </summary>
        public const string Rbn_Trigger_Event_ID           = "Trigger_Event";
        public const string Rbn_ImportGroup_ID             = "Rbn_ImportGroup_ID";
        public const string Rbn_Instruction_InsertEvent_ID = "Rbn_Instruction_InsertEvent_ID";
        public const string Rbn_Instruction_Modify_Group_ID= "Rbn_Instruction_Modify_Group_ID";
        public const string Rbn_Instruction_SupportInst_Above_ID= "Rbn_Instruction_SupportInst_Above_ID";
        public const string Rbn_Instruction_SupportInst_Below_ID= "Rbn_Instruction_SupportInst_Below_ID";
        public const string Rbn_Instruction_SupportInst_ID = "Rbn_Instruction_SupportInst_ID";
        public const string Rbn_InstructionGroup_ID        = "Rbn_InstructionGroup_ID";
		public const string RBN_JOBQUEUE_ID                = "RBN_JOBQUEUE_ID";
        public const string Rbn_LoadModule_ID              = "Rbn_LoadModule_ID";
        public const string Rbn_LoadPrograms_ID            = "Rbn_LoadPrograms_ID";
        public const string Rbn_Manage_Group_ID            = "Rbn_Manage_Group_ID";
        public const string Rbn_Manage_Programs_ID         = "Rbn_Manage_Programs_ID";
        /// <summary>
        /// Pairs with Rbn_Modify_Name just below, which holds "Modify".
        /// </summary>
        public const string Rbn_Modify_ID                  = "ModifyTab";
		public const string Rbn_Modify_Name                = "Modify";
        /// <summary>
        /// The stored value names a target-modify entry, not the field name, and differs from
        /// Rbn_Target_Modify_Group_ID's value by the "_Group" part.
        /// </summary>
        public const string Rbn_Modify_Properties_ID       = "Rbn_Target_Modify_ID";
        public const string Rbn_ModifyEvent_ID             = "Rbn_ModifyEvent_ID";
        public const string Rbn_ModifyTargets_AdjustPose_ID= "Rbn_ModifyTargets_AdjustPose_ID";
        public const string Rbn_ModifyTargets_Align_ID     = "Rbn_ModifyTargets_Align_ID";
        public const string Rbn_ModifyTargets_Flip_ID      = "Rbn_ModifyTargets_Flip_ID";
        public const string Rbn_ModifyTargets_RotateClockwise_ID         = "Rbn_ModifyTargets_RotateClockwise_ID";
        public const string Rbn_ModifyTargets_RotateCounterClockwise_ID  = "Rbn_ModifyTargets_RotateCounterClockwise_ID";
        public const string Rbn_ModifyTargets_SprayAngle_ID= "Rbn_ModifyTargets_SprayAngle_ID";
        public const string Rbn_ModifyTargetsGroup_ID      = "Rbn_ModifyTargetsGroup_ID";
        /// <summary>
        /// Declared static rather than const, so the value is read from this class at run time, can
        /// be reassigned by any code with access, and cannot appear where a constant is required,
        /// such as a switch case label or an attribute argument.
        /// </summary>
        public static string Rbn_Module_ID                 = "Rbn_Module_ID";
        /// <summary>
        /// Also static, not const; unlike the other _Name fields its value equals its own field
        /// name.
        /// </summary>
        public static string Rbn_Module_Name               = "Rbn_Module_Name";

        /// <summary>
        /// The plain word paired with Rbn_ID's "PaintingTab".
        /// </summary>
        public const string Rbn_Name                       = "Painting";
		public const string RBN_NEWBATCH_ID                = "RBN_NEWBATCH_ID";
		public const string Rbn_NewWorkpiece_ID            = "Rbn_NewWorkpiece_ID";
		public const string RBN_OPENBATCH_ID               = "RBN_OPENBATCH_ID";
		public const string RBN_OPTIONS_ID                 = "RBN_OPTIONS_ID";
		public const string Rbn_Organize_MergeWithPanel_ID = "Rbn_Organize_MergeWithPanel_ID";
		public const string Rbn_Organize_MoveToWorkpiece_ID= "Rbn_Organize_MoveToWorkpiece_ID";
		public const string Rbn_OrganizeGroup_ID           = "Rbn_OrganizeGroup_ID";
		public const string Rbn_PaintCell_AddTool_ID       = "Rbn_PaintCell_AddTool_ID";
		public const string Rbn_PaintCell_BrowseTool_ID    = "Rbn_PaintCell_BrowseTool_ID";
		public const string Rbn_PaintCell_BrowseWorkpiece_ID= "Rbn_PaintCell_BrowseWorkpiece_ID";
		public const string Rbn_PaintCell_BrushSpecification_ID= "Rbn_PaintCell_BrushSpecification_ID";
		public const string Rbn_PaintCell_ConveyorMechanism_ID = "Rbn_PaintCell_ConveyorMechanism_ID";
		public const string Rbn_PaintCell_ImportWorkpiece_ID   = "Rbn_PaintCell_ImportWorkpiece_ID";
		public const string Rbn_PaintCell_PaintSpecification_ID= "Rbn_PaintCell_PaintSpecification_ID";
		public const string Rbn_PaintCell_Preferences_ID   = "Rbn_PaintCell_Preferences_ID";
		public const string Rbn_PaintCell_Workpiece_Gallery_ID = "Rbn_PaintCell_Workpiece_Gallery_ID";
		public const string Rbn_PaintCellGroup_ID          = "Rbn_PaintCellGroup_ID";
        public const string Rbn_PaintProgram_Load_ID       = "Rbn_PaintProgram_Load_ID";
		public const string Rbn_PaintProgram_New_ID        = "Rbn_PaintProgram_New_ID";
        public const string Rbn_PaintProgram_Properties_ID = "Rbn_PaintProgram_Properties_ID";
        public const string Rbn_PaintProgramGroup_ID       = "Rbn_PaintProgramGroup_ID";
		public const string Rbn_PaintSettingsGroup_ID      = "Rbn_PaintSettingsGroup_ID";
        public const string Rbn_Panel_Create_ID            = "Rbn_Panel_Create_ID";
		/// <summary>
		/// Holds "FunctionsTabPanel", which begins with Rbn_Path_ID's whole value "FunctionsTab".
		/// </summary>
		public const string Rbn_Panel_ID                   = "FunctionsTabPanel";
		/// <summary>
		/// The value contains a space, so it only matches text compared with that space kept.
		/// </summary>
		public const string Rbn_Panel_Name                 = "Paint Panel";
		public const string Rbn_Panel_PanelArea_ID         = "Rbn_Panel_PanelArea_ID";
		public const string Rbn_PanelGroup_ID              = "Rbn_PanelGroup_ID";
		/// <summary>
		/// This value, "FunctionsTab", is a prefix of both Rbn_Panel_ID's and Rbn_Batch_ID's
		/// values, so only an exact comparison tells the three apart.
		/// </summary>
		public const string Rbn_Path_ID                    = "FunctionsTab";
		public const string Rbn_Path_Name                  = "Paint Path";
		public const string RBN_PAUSE_BTN_ID               = "RBN_PAUSE_BTN_ID";
		public const string RBN_PREFERENCES_ID             = "RBN_PREFERENCES_ID";
		public const string Rbn_Production_ConveyorSimulation_ID = "Rbn_Production_ConveyorSimulation_ID";
		/// <summary>
		/// Holds "Rbn_JobQueue_ID", which upper-cased equals RBN_JOBQUEUE_ID's value; the two keys
		/// stay distinct only under case-sensitive comparison, such as the default string equality
		/// in C#.
		/// </summary>
		public const string Rbn_Production_JobQueue_ID     = "Rbn_JobQueue_ID";
		public const string Rbn_Production_PaintDeposition_ID = "Rbn_Production_PaintDeposition_ID";
		public const string Rbn_Production_VirtualCBS_ID   = "Rbn_Production_VirtualCBS_ID";
		public const string Rbn_ProductionGroup_ID         = "Rbn_ProductionGroup_ID";
		public const string Rbn_ProgramGroup_ID            = "Rbn_ProgramGroup_ID";
		public const string Rbn_Programming_AutoPaintStroke_ID = "Rbn_Programming_AutoPaintStroke_ID";
		public const string Rbn_Programming_ManualPaintPath_ID = "Rbn_Programming_ManualPaintPath_ID";
		public const string Rbn_ProgrammingGroup_ID        = "Rbn_ProgrammingGroup_ID";
        public const string Rbn_Properties_ID              = "Rbn_Properties_ID";
        public const string Rbn_PropertiesGroup_ID         = "Rbn_PropertiesGroup_ID";
        public const string Rbn_Quick_Simulation_ID        = "Rbn_Quick_Simulation_ID";
        public const string Rbn_SimulationGroup_RecordViewer_ID="Rbn_SimulationGroup_RecordViewer_ID";
        public const string Rbn_Reachability_ID            = "Rbn_Reachability_ID";
        public const string Rbn_RenameModule_ID            = "Rbn_RenameModule_ID";
        public const string Rbn_Replicate_ID               = "Rbn_Replicate_ID";
		public const string RBN_REPORTS_BTN_ID             = "RBN_REPORTS_BTN_ID";
        public const string RBN_BATCH_SETUP_BTN_ID         = "RBN_BATCH_SETUP_BTN_ID";
        public const string RBN_RECORDING_ENABLED_BTN_ID   = "RBN_RECORDING_ENABLED_BTN_ID";
        public const string RBN_ANALYSE_REPORT_BTN_ID      = "RBN_ANALYSE_REPORT_BTN_ID";
		public const string Rbn_Reports_CycleTime_ID       = "Rbn_Reports_CycleTime_ID";
        public const string RBN_REPORTS_ID                 = "RBN_REPORTS_ID";
		public const string Rbn_Reports_VirtualFluidDevice_ID = "Rbn_Reports_VirtualFluidDevice_ID";
        public const string Rbn_ReportsGroup_ID            = "Rbn_ReportsGroup_ID";
        public const string RBN_RESUME_BTN_ID              = "RBN_RESUME_BTN_ID";
		/// <summary>
		/// The value differs from the field name and from Rbn_Synchronize_ID's
		/// "Rbn_Synchronize_ID", so saving and synchronizing entries are separate keys.
		/// </summary>
		public const string Rbn_Save_ID                    = "Rbn_Synchronize_VC_ID";
        public const string RBN_SELECT_BATCH_ID            = "RBN_SELECT_BATCH_ID";
        /// <summary>
        /// Same value as Rbn_Import_SelectFromStation_ID above.
        /// </summary>
        public const string Rbn_SelectFromStation_ID       = "Rbn_Import_SelectFromStation_ID";
		public const string Rbn_Settings_Gallery_ID        = "Rbn_Settings_Gallery_ID";
		public const string Rbn_SettingsGroup_ID           = "Rbn_SettingsGroup_ID";
        public const string RBN_SETTINGSOPTIONS_ID         = "RBN_SETTINGSOPTIONS_ID";
        public const string RBN_SETUP_ID                   = "RBN_SETUP_ID";
		public const string Rbn_ShapePanel_CuttingPlanes_ID= "Rbn_ShapePanel_CuttingPlanes_ID";
		public const string Rbn_ShapePanel_ExtractBody_ID  = "Rbn_ShapePanel_ExtractBody_ID";
		public const string Rbn_ShapePanel_Freehand_ID     = "Rbn_ShapePanel_Freehand_ID";
        /// <summary>
        /// The value "Rbn_ShapingPanels_ID" is the name of the field two lines down, whose own
        /// value is "ShapingPanels_ID", so nameof(Rbn_ShapingPanels_ID) yields this field's value,
        /// not that field's.
        /// </summary>
        public const string Rbn_ShapePanel_ID              = "Rbn_ShapingPanels_ID";
		public const string Rbn_ShapePanelGroup_ID         = "Rbn_ShapePanelGroup_ID";
        /// <summary>
        /// Holds "ShapingPanels_ID", without the Rbn_ prefix its field name carries.
        /// </summary>
        public const string Rbn_ShapingPanels_ID           = "ShapingPanels_ID";
        public const string Rbn_Show_Hide_ID               = "Rbn_Show_Hide_ID";
        public const string Rbn_Show_Hide_Panels_ID        = "Rbn_Show_Hide_Panels_ID";
        public const string Rbn_Simulation_ID              = "Rbn_Simulation_ID";
        public const string Rbn_Simulation_Play_ID         = "Rbn_Simulation_Play_ID";
		public const string RBN_SIMULATIONCONTROL_ID       = "RBN_SIMULATIONCONTROL_ID";
		public const string RBN_SIMULATIONOPTIONS_ID       = "RBN_SIMULATIONOPTIONS_ID";
		public const string Rbn_Synchronize_ID             = "Rbn_Synchronize_ID";
		public const string Rbn_Synchronize_Station_ID     = "Rbn_Synchronize_Station_ID";
		public const string Rbn_SynchronizeGroup_ID        = "Rbn_SynchronizeGroup_ID";
		public const string Rbn_System_ConveyorParameters_ID = "Rbn_System_ConveyorParameters_ID";
		public const string Rbn_System_ConveyorSetup_ID    = "Rbn_System_ConveyorSetup_ID";
		public const string Rbn_System_MappingTables_ID    = "Rbn_System_MappingTables_ID";
		public const string Rbn_System_PartControl_ID      = "Rbn_System_PartControl_ID";
        public const string Rbn_System_PosTeach_ID         = "Rbn_System_PosTeach_ID";
        public const string Rbn_SystemGroup_ID             = "Rbn_SystemGroup_ID";
		public const string Rbn_Target_Freehand_Group_ID   = "Rbn_Target_Freehand_Group_ID";
		public const string Rbn_Target_Modify_Group_ID     = "Rbn_Target_Modify_Group_ID";
		public const string Rbn_Target_Orientation_ID      = "Rbn_Target_Orientation_ID";
        public const string Rbn_Target_Position_Group_ID   = "Rbn_Target_Position_Group_ID";
		public const string Rbn_Target_Position_ID         = "Rbn_Target_Position_ID";
        public const string Rbn_Target_Ref_Frame_ID        = "Rbn_Target_Ref_Frame_ID";
        public const string Rbn_Target_Verify_Group_ID     = "Rbn_Target_Verify_Group_ID";
        public const string Rbn_Target_View_Group_ID       = "Rbn_Target_View_Group_ID";
        public const string Rbn_Tools_UserAuthorization_ID = "Rbn_Tools_UserAuthorization_ID";
        public const string Rbn_Tools_VCRCMap_ID           = "Rbn_Tools_VCRCMap_ID";
        public const string Rbn_Tools_WorkpieceProgramMapping_ID = "Rbn_Tools_WorkpieceProgramMapping_ID";
		public const string Rbn_TransferGroup_ID           = "Rbn_TransferGroup_ID";
		public const string Rbn_UnExamine_ID               = "Rbn_UnExamine_ID";
        public const string Rbn_VerifyGroup_ID             = "Rbn_VerifyGroup_ID";
        public const string Rbn_View_ID                    = "Rbn_View_ID";
        /// <summary>
        /// The value "Rbn_ViewRobotAtTargetID" differs from both ViewRobotAtTarget and
        /// Rbn_EngineeringTool_ViewRobotAtTarget_ID's "ViewRobotAtTarget", so this is a third,
        /// separate robot-at-target key.
        /// </summary>
        public const string Rbn_View_Robot_At_Target_ID    = "Rbn_ViewRobotAtTargetID";
		public const string RBN_VIEW_SPRAY_FAN             = "RBN_VIEW_SPRAY_FAN";
		/// <summary>
		/// Likewise distinct from "MenuToolAtTarget", which MenuToolAtTarget and
		/// Rbn_EngineeringTool_ViewToolAtTarget_ID share.
		/// </summary>
		public const string Rbn_View_Tool_At_Target_ID     = "Rbn_ViewToolAtTargetID";
        public const string Rbn_VisibleModule_ID           = "Rbn_VisibleModule_ID";
		public const string Rbn_WorkpieceClose_ID          = "Rbn_WorkpieceClose_ID";



        /// <summary>
        /// ResetConveyor and PPResetConveyor hold different values and so address separate entries.
        /// </summary>
        public const string ResetConveyor = "ResetConveyor";
        public const string PPResetConveyor = "PPResetConveyor";
        public const string SimulationMonitor = "SimulationMonitor";
        /// <summary>
        /// Holds "ReachabilityTool", distinct from Rbn_Reachability_ID's value.
        /// </summary>
        public const string STR_ID_REACHABILITYTOOL = "ReachabilityTool";
        public const string TagsPopupCmd = "TagsPopup";
        

        public const string ToolEditInstruction = "ToolEditInstruction";
        /// <summary>
        /// Same value as Rbn_EngineeringTool_ViewRobotAtTarget_ID, so both fields address one
        /// entry.
        /// </summary>
        public const string ViewRobotAtTarget = "ViewRobotAtTarget";
        public const string ViewShowName = "ViewShowName";

        /// <summary>
        /// The group key here follows the Rbn_ pattern, while the five speed entries after it do
        /// not.
        /// </summary>
        public const string Rbn_MoveTo_ID                   = "Rbn_MoveTo_ID";
        /// <summary>
        /// The five speed entries hold bare words in order from slowest to fastest; for example
        /// Rbn_MoveToSlower_ID stores "Slow" and Rbn_MoveToFatest_ID stores "Fastest", so text
        /// compared against them must use these stored words, not anything derived from the field
        /// names.
        /// </summary>
        public const string Rbn_MoveToSlowest_ID            = "Slowest";
        public const string Rbn_MoveToSlower_ID             = "Slow";
        public const string Rbn_MoveToMedium_ID             = "Medium";
        public const string Rbn_MoveToFast_ID               = "Fast";
        public const string Rbn_MoveToFatest_ID             = "Fastest";

        public const string RBN_PROGRAM_COMBO_BOX_ID = "RBN_PROGRAM_COMBO_BOX_ID";

        /// <summary>
        /// The stored key is "AssociateProcedure", shorter than the field name, matching the form
        /// of the collision-set entry above.
        /// </summary>
        public const string CreateAssociatePanelProcedureContextMenuCmd = "AssociateProcedure";
        
        /// <summary>
        /// Holds "SimulationRecord", distinct from Rbn_SimulationGroup_RecordViewer_ID and
        /// RBN_RECORDING_ENABLED_BTN_ID, so the three recording-related keys do not collide.
        /// </summary>
        public const string Rbn_Record_To_Viewer_ID         = "SimulationRecord";
        /// <summary>
        /// Holds "SimulationSetup", distinct from RBN_GALLERYPOPUP_SIMULATIONSETUP_ID's value.
        /// </summary>
        public const string Rbn_Simulation_Setup_ID         = "SimulationSetup";

        public const string Rbn_CreatePath_ID               = "Rbn_CreatePath_ID";
        /// <summary>
        /// Distinct from RBN_NEWMODULE_ID below under any comparison, since the values differ by
        /// more than letter case.
        /// </summary>
        public const string NewModule_ID                    = "NewModule_ID";

        /// <summary>
        /// Upper-cased, Rbn_LoadModule_ID's value "Rbn_LoadModule_ID" equals this one, so the two
        /// keys stay separate only under case-sensitive comparison.
        /// </summary>
        public const string RBN_LOADMODULE_ID               = "RBN_LOADMODULE_ID";

        public const string RBN_NEWMODULE_ID                = "RBN_NEWMODULE_ID";

        public const string Rbn_ModuleGroup_ID              = "Rbn_ModuleGroup_ID";
        /// <summary>
        /// Value equals the field name, following the Cmd_ pattern of the first entries.
        /// </summary>
        public const string Cmd_Paste_ID                    = "Cmd_Paste_ID";
        
        /// <summary>
        /// Follows the same form as the robot and tool at-target entries above, with the
        /// underscores of the field name removed from the value.
        /// </summary>
        public const string Rbn_View_Conveyor_At_Target_ID  = "Rbn_ViewConveyorAtTargetID";
    }
}
