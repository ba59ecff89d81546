/*
 * Holds the string constants that identify the painting ribbon tab, its path and panel tabs, and
 * the groups and commands under them. There are no methods and no state. Because C# const values
 * are copied into each assembly that reads them, a changed value reaches a caller only after that
 * caller is recompiled. Most ID values repeat their own constant name. The exceptions noted below
 * reuse strings that other constants also hold.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon
{
    /// <summary>
    /// Every member is const, so callers read them through the type name. An instance holds
    /// nothing.
    /// </summary>
    public class TabPaintingDef
    {
        /// <summary>
        /// Does nothing, since the class has no fields to set up.
        /// </summary>
        public TabPaintingDef()
        {
        }
        #region Ribbon ID/Name related
        /// <summary>
        /// Tab-level entries come in ID and Name pairs. Only the three tab entries have a display
        /// name constant; groups and commands have IDs only.
        /// </summary>
        public const string Rbn_ID = "PaintingTab";
        public const string Rbn_Name = "Painting";

        /// <summary>
        /// This ID's value does not match its constant name. Search for uses by the constant, not
        /// by the string.
        /// </summary>
        public const string Rbn_Path_ID = "FunctionsTab";
        public const string Rbn_Path_Name = "Paint Path";

        /// <summary>
        /// The value is the path tab's ID string with Panel added to the end. Changing one does not
        /// change the other.
        /// </summary>
        public const string Rbn_Panel_ID = "FunctionsTabPanel";
        public const string Rbn_Panel_Name = "Paint Panel";

        /// <summary>
        /// From here on, each group ID is followed by the IDs of the commands in that group. Unless
        /// noted, each value equals its constant name, which keeps those values unique within the
        /// class.
        /// </summary>
        public const string Rbn_PaintCellGroup_ID = "Rbn_PaintCellGroup_ID";
        public const string Rbn_PaintCell_ImportWorkpiece_ID = "Rbn_PaintCell_ImportWorkpiece_ID";
        public const string Rbn_PaintCell_BrowseWorkpiece_ID = "Rbn_PaintCell_BrowseWorkpiece_ID";
        public const string Rbn_PaintCell_ImportWorkpieceSelect_ID = "Rbn_PaintCell_ImportWorkpieceSelect_ID";
        public const string Rbn_PaintCell_AddTool_ID = "Rbn_PaintCell_AddTool_ID";
        public const string Rbn_PaintCell_BrowseTool_ID = "Rbn_PaintCell_BrowseTool_ID";
        public const string Rbn_PaintCell_BrushSpecification_ID = "Rbn_PaintCell_BrushSpecification_ID";
        public const string Rbn_PaintCell_Preferences_ID = "Rbn_PaintCell_Preferences_ID";
        public const string Rbn_PaintCell_PaintSpecification_ID = "Rbn_PaintCell_PaintSpecification_ID";
        public const string Rbn_PaintCell_ConveyorMechanism_ID = "Rbn_PaintCell_ConveyorMechanism_ID";

        public const string Rbn_PaintProgramGroup_ID = "Rbn_PaintProgramGroup_ID";
        public const string Rbn_PaintProgram_New_ID = "Rbn_PaintProgram_New_ID";
        public const string Rbn_PaintProgram_Load_ID = "Rbn_PaintProgram_Load_ID";
        public const string Rbn_PaintProgram_Properties_ID = "Rbn_PaintProgram_Properties_ID";

        public const string Rbn_SystemGroup_ID = "Rbn_SystemGroup_ID";
        public const string Rbn_System_PosTeach_ID = "Rbn_System_PosTeach_ID";
        public const string Rbn_System_MappingTables_ID = "Rbn_System_MappingTables_ID";
        public const string Rbn_System_PartControl_ID = "Rbn_System_PartControl_ID";
        public const string Rbn_System_ConveyorParameters_ID = "Rbn_System_ConveyorParameters_ID";
        public const string Rbn_System_ConveyorSetup_ID = "Rbn_System_ConveyorSetup_ID";

        public const string Rbn_SynchronizeGroup_ID = "Rbn_SynchronizeGroup_ID";
        public const string Rbn_Synchronize_ID = "Rbn_Synchronize_ID";
        public const string Rbn_Synchronize_VC_ID = "Rbn_Synchronize_VC_ID";
        public const string Rbn_Synchronize_Station_ID = "Rbn_Synchronize_Station_ID";

        public const string Rbn_BrushTableGroup_ID = "Rbn_BrushTableGroup_ID";
        public const string Rbn_BrushTable_Edit_ID = "Rbn_BrushTable_Edit_ID";

        public const string Rbn_ProductionGroup_ID = "Rbn_ProductionGroup_ID";
        public const string Rbn_Production_JobQueue_ID = "Rbn_Production_JobQueue_ID";
        public const string Rbn_Production_VirtualCBS_ID = "Rbn_Production_VirtualCBS_ID";
        public const string Rbn_Production_ConveyorSimulation_ID = "Rbn_Production_ConveyorSimulation_ID";
        public const string Rbn_Production_PaintDeposition_ID = "Rbn_Production_PaintDeposition_ID";

        public const string Rbn_ReportsGroup_ID = "Rbn_ReportsGroup_ID";
        public const string Rbn_Reports_CycleTime_ID = "Rbn_Reports_CycleTime_ID";
        public const string Rbn_Reports_VirtualFluidDevice_ID = "Rbn_Reports_VirtualFluidDevice_ID";

        public const string Rbn_EngineeringToolGroup_ID = "Rbn_EngineeringToolGroup_ID";
        /// <summary>
        /// These three IDs do not follow the Rbn_ naming pattern. Their values are MenuShowHide,
        /// ViewFreehandModeJogJoint and MenuToolAtTarget. MenuToolAtTarget is also the value of
        /// Rbn_3DTools_ViewToolAtTarget_ID.
        /// </summary>
        public const string Rbn_EngineeringTool_ShowHide_ID = "MenuShowHide";
        public const string Rbn_EngineeringTool_JogJoint_ID = "ViewFreehandModeJogJoint";
        public const string Rbn_EngineeringTool_ViewToolAtTarget_ID = "MenuToolAtTarget";

        public const string Rbn_HelpGroup_ID = "Rbn_HelpGroup_ID";
        public const string Rbn_Help_ID = "Rbn_Help_ID";
        public const string Rbn_HelpGroup_Manual_ID = "Rbn_HelpGroup_Manual_ID";
        public const string Rbn_HelpGroup_About_ID = "Rbn_HelpGroup_About_ID";

        public const string Rbn_ImportGroup_ID = "Rbn_ImportGroup_ID";
        public const string Rbn_Import_BrowseWorkpiece_ID = "Rbn_Import_BrowseWorkpiece_ID";
        public const string Rbn_Import_SelectFromStation_ID = "Rbn_Import_SelectFromStation_ID";

        public const string Rbn_DivideGroup_ID = "Rbn_DivideGroup_ID";
        public const string Rbn_Divide_Divide_ID = "Rbn_Divide_Divide_ID";

        public const string Rbn_PanelGroup_ID = "Rbn_PanelGroup_ID";
        public const string Rbn_Panel_Create_ID = "Rbn_Panel_Create_ID";
        public const string Rbn_Panel_PanelArea_ID = "Rbn_Panel_PanelArea_ID";

        public const string Rbn_ShapePanelGroup_ID = "Rbn_ShapePanelGroup_ID";
        public const string Rbn_ShapePanel_CuttingPlanes_ID = "Rbn_ShapePanel_CuttingPlanes_ID";
        public const string Rbn_ShapePanel_Freehand_ID = "Rbn_ShapePanel_Freehand_ID";
        public const string Rbn_ShapePanel_ExtractBody_ID = "Rbn_ShapePanel_ExtractBody_ID";

        public const string Rbn_OrganizeGroup_ID = "Rbn_OrganizeGroup_ID";
        public const string Rbn_Organize_MoveToWorkpiece_ID = "Rbn_Organize_MoveToWorkpiece_ID";
        public const string Rbn_Organize_MergeWithPanel_ID = "Rbn_Organize_MergeWithPanel_ID";

        public const string Rbn_ToolsGroup_ID = "Rbn_ToolsGroup_ID";
        /// <summary>
        /// Move and Rotate have the same values as Rbn_3DTools_Move_ID and Rbn_3DTools_Rotate_ID.
        /// Any lookup by string therefore treats the control in this group and the one in the 3D
        /// tools group as the same command.
        /// </summary>
        public const string Rbn_Tools_Move_ID = "ViewFreehandModeMove";
        public const string Rbn_Tools_Rotate_ID = "ViewFreehandModeRotate";

        public const string Rbn_ProgrammingGroup_ID = "Rbn_ProgrammingGroup_ID";
        public const string Rbn_Programming_ManualPaintStroke_ID = "Rbn_Programming_ManualPaintStroke_ID";
        public const string Rbn_Programming_AutoPaintStroke_ID = "Rbn_Programming_AutoPaintStroke_ID";

        public const string Rbn_InstructionGroup_ID = "Rbn_InstructionGroup_ID";
        public const string Rbn_Instruction_InsertEvent_ID = "Rbn_Instruction_InsertEvent_ID";
        public const string Rbn_Instruction_SupportInst_ID = "Rbn_Instruction_SupportInst_ID";
        /// <summary>
        /// The Above and Below entries add a suffix to the SupportInst name in both the constant
        /// and the value, so they stay distinct from Rbn_Instruction_SupportInst_ID.
        /// </summary>
        public const string Rbn_Instruction_SupportInst_Above_ID = "Rbn_Instruction_SupportInst_Above_ID";
        public const string Rbn_Instruction_SupportInst_Below_ID = "Rbn_Instruction_SupportInst_Below_ID";

        public const string Rbn_ModifyTargetsGroup_ID = "Rbn_ModifyTargetsGroup_ID";
        public const string Rbn_ModifyTargets_Align_ID = "Rbn_ModifyTargets_Align_ID";
        public const string Rbn_ModifyTargets_AdjustPose_ID = "Rbn_ModifyTargets_AdjustPose_ID";
        public const string Rbn_ModifyTargets_Flip_ID = "Rbn_ModifyTargets_Flip_ID";
        public const string Rbn_ModifyTargets_RotateClockwise_ID = "Rbn_ModifyTargets_RotateClockwise_ID";
        public const string Rbn_ModifyTargets_RotateCounterClockwise_ID = "Rbn_ModifyTargets_RotateCounterClockwise_ID";
        public const string Rbn_ModifyTargets_SprayAngle_ID = "Rbn_ModifyTargets_SprayAngle_ID";
        /// <summary>
        /// This constant is listed with the target-modifying commands but has no Rbn_ prefix and no
        /// _ID suffix. Its value still equals its name.
        /// </summary>
        public const string ModifySyncSwitchOffset = "ModifySyncSwitchOffset";

        public const string Rbn_3DToolsGroup_ID = "Rbn_3DToolsGroup_ID";
        /// <summary>
        /// These values repeat the Tools group strings exactly. If one of a pair is edited without
        /// the other, the two groups no longer resolve to the same command.
        /// </summary>
        public const string Rbn_3DTools_Move_ID = "ViewFreehandModeMove";
        public const string Rbn_3DTools_Rotate_ID = "ViewFreehandModeRotate";
        /// <summary>
        /// The value matches Rbn_EngineeringTool_ViewToolAtTarget_ID, so both groups refer to one
        /// shared command string.
        /// </summary>
        public const string Rbn_3DTools_ViewToolAtTarget_ID = "MenuToolAtTarget";
		#endregion
    }
}
