using System;
using System.Linq;
using System.Windows.Controls;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// UIDef class contains constannts for Tree Node Images, Menu Keys, Text titles, Result values etc.
    /// </summary>
    public static class UIDef
    {
        #region Tree Node Image Name

        /// <summary>
        /// Path Procedure Tree Node Key
        /// </summary>
        public const string TN_ImageProcedure_Name = "RsPathProcedure";

        /// <summary>
        /// Path Procedure Invisible Image Tree Node Key
        /// </summary>
        public const string TN_ImageProcedure_Invisible = "RsPathProcedure_Invisible";

        /// <summary>
        /// Program Tree Node Key
        /// </summary>
        public const string TN_ImageModule_Name = "RapidModuleProgram";

        /// <summary>
        /// Hidden Program Tree Node Key
        /// </summary>
        public const string TN_ImageHiddenProgramme_Name = "RapidModule_Invisible";

        /// <summary>
        /// Rapid Task Tree Node Key
        /// </summary>
        public const string TN_ImageTask_Name = "RsTask";

        /// <summary>
        /// Rapid Task Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageTask_Invisible_Name = "RsTask_Invisible";

        /// <summary>
        /// Rapid Task Active Tree Node Key
        /// </summary>
        public const string TN_ImageTaskActive_Name = "RapidTaskActive";

        /// <summary>
        /// Conveyor Tree Node Key
        /// </summary>
        public const string TN_ImageConveyor_Name = "Conveyor";
        /// <summary>
        /// Paint Stroke Tree Node Key
        /// </summary>
        public const string TN_ImagePainStroke_Name = "NodeStrokeImage";

        /// <summary>
        /// Alternative Paint Stroke Tree Node Key
        /// </summary>
        public const string TN_ImagePainStroke2_Name = "PaintStroke2";

        /// <summary>
        /// Instruction Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionAction_Name = "RsActionInstruction";

        /// <summary>
        /// Instruction Warning Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionActionWarning_Name = "RsActionInstruction_warning";

        /// <summary>
        /// Instruction Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionActionInvisible_Name = "RsActionInstruction_Invisible";


        /// <summary>
        /// ProcExecution Sequence Tree Node Key
        /// </summary>
        public const string TN_ImageProcExecutionSequence_Name = "ProcExecutionSequence";

        /// <summary>
        /// Target Tree Node Key
        /// </summary>
        public const string TN_ImageTarget_Name = "RsTarget";

        /// <summary>
        /// Joint Target Tree Node Key
        /// </summary>
        public const string TN_ImageJointTarget_Name = "RsJointTarget";

        /// <summary>
        /// Move Instruction Linear Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionLinear_Name = "RsMoveInstructionL";

        /// <summary>
        /// Move Instruction Joint Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionJoint_Name = "RsMoveInstructionJ";

        /// <summary>
        /// Move Instruction Circular Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionCircular_Name = "RsMoveInstructionC";

        /// <summary>
        /// Instruction Linear Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionLinearInvisible_Name = "RsMoveInstructionL_Invisible";

        /// <summary>
        /// Instruction Joint Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionJointInvisible_Name = "RsMoveInstructionJ_Invisible";

        /// <summary>
        /// Instruction Circular Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionCircularInvisible_Name = "RsMoveInstructionC_Invisible";

        /// <summary>
        /// Target Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageTargetInvisible_Name = "RsTarget_Invisible";

        /// <summary>
        /// Joint Target Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageJointTargetInvisible_Name = "RsJointTarget_Invisible";

        /// <summary>
        /// Instruction Warning Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionActionWarningInvisible_Name = "RsActionInstructionWarning_Invisible";

        /// <summary>
        /// Instruction Error Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionActionErrorInvisible_Name = "RsActionInstructionError_Invisible";

        /// <summary>
        /// Instruction Error Tree Node Key
        /// </summary>
        public const string TN_ImageInstructionActionError_Name = "RsActionInstruction_error";

        /// <summary>
        /// Path Procedure Call Tree Node Key
        /// </summary>
        public const string TN_ImageRsPathProcedurecall_Name = "RsPathProcedureCall";

        /// <summary>
        /// Rapid Procedure Call Tree Node Key
        /// </summary>
        public const string TN_ImageRapidProcedureCall_Name = "RapidProcedureCall";

        /// <summary>
        /// Rapid Procedure Tree Node Key
        /// </summary>
        public const string TN_ImageRapidProcedure_Name = "RapidProcedure";

        /// <summary>
        /// Rapid Procedure Invisible Tree Node Key
        /// </summary>
        public const string TN_ImageRapidProcedureInvisible_Name = "RapidProcedureInvisible";

        /// <summary>
        /// Rapid Pointer Key
        /// </summary>
        public const string ImageProgPointer = "ProgPointer";

        /// <summary>
        /// Workpiece Panel Tree Node Key
        /// </summary>
        public const string TN_ImageFolder_Name = "Folder";

        /// <summary>
        /// The tn_ image workpieces_ name
        /// </summary>
        public const string TN_ImageWorkpieces_Name = "Workpiece_16x16px";
        /// <summary>
        /// The tn_ image broken up workpiece_ name
        /// </summary>
        public const string TN_ImageBrokenWorkpiece_Name = "CreateComponentGroup";
        /// <summary>
        /// The tn_ image broken up workpiece_ unsave
        /// </summary>
        public const string TN_ImageBrokenWorkpieceInvisible_Name = "CreateComponentGroup_Invisible";
        /// <summary>
        /// The tn_ image broken up workpiece_ save
        /// </summary>
        public const string TN_ImageWorkpieceSave_Name = "CreateComponentGroup_Save";

        /// <summary>
        /// The tn_ image panel_ name
        /// </summary>
        public const string TN_ImagePanel_Name = "Panel_16x16px";

        /// <summary>
        /// The tn_ image panel visible_ name
        /// </summary>
        public const string TN_ImagePanelVisible_Name = "Erase_Panel_16x16px";

        /// <summary>
        /// The TN_ image brush specification_ name
        /// </summary>
        public const string TN_ImageBrushSpecification_Name = "BrushSpecification";

        /// <summary>
        /// The tn_ image new batch_ name
        /// </summary>
        public const string TN_ImageNewBatch_Name = "NewBatchList.Small";

        /// <summary>
        /// The tn_ image_ PNG
        /// </summary>
        public const string TN_Image_Png = ".png";

        /// <summary>
        /// The tn_ image_ BMP
        /// </summary>
        public const string TN_Image_Bmp = ".bmp";

        /// <summary>
        /// The Expand Workpiece Panel Tree Node Key
        /// </summary>
        public const string Expand = "Expand";
        #endregion Tree Node Image Name

        #region Menu Key constants

        /// <summary>
        /// MENU_INSERT_MOVE_L Register key for Move_L Instruction
        /// </summary>
        public const string TS_MenuKey_InsertMoveL = "MENU_INSERT_MOVE_L";

        /// <summary>
        /// MENU_INSERT_MOVE_J Register key for Move_J Instruction
        /// </summary>
        public const string TS_MenuKey_InsertMoveJ = "MENU_INSERT_MOVE_J";

        /// <summary>
        /// MENU_INSERT_MOVE_ABS_J Register key for MoveAbsJ Instruction
        /// </summary>
        public const string TS_MenuKey_InsertMoveAbsJ = "MENU_INSERT_MOVE_ABS_J";

        /// <summary>
        /// MENU_INSERT_PAINTLDO Register key for PaintLDO Instruction
        /// </summary>
        public const string TS_MenuKey_InsertPaintLDO = "MENU_INSERT_PAINTLDO";

        /// <summary>
        /// TS_MenuKey_InsertAction Register key for instruction of Action type
        /// </summary>
        public const string TS_MenuKey_InsertAction = "MENU_INSERT_ACTION";

        /// <summary>
        /// TS_MenuKey_InsertAction_All Register key for Action type header
        /// </summary>
        public const string TS_MenuKey_InsertAction_All = "MENU_INSERT_ACTION_ALL";

        /// <summary>
        /// TS_MenuKey_InsertSequence Register key for SubProcedureCall Instruction
        /// </summary>
        public const string TS_MenuKey_InsertSequence = "MENU_INSERT_SEQUENCE";

        /// <summary>
        /// TS_MenuKey_Copy Register Key for Copy MenuItem
        /// </summary>
        public const string TS_MenuKey_Copy = "MENU_COPY";

        /// <summary>
        /// TS_MenuKey_Paste Register Key for Paste MenuItem
        /// </summary>
        public const string TS_MenuKey_Paste = "MENU_PASTE";

        /// <summary>
        /// TS_MenuKey_ModifyInstruction Register Key for ModifyInstruction MenuItem
        /// </summary>
        public const string TS_MenuKey_ModifyInstruction = "MENU_MODIFYINST";

        /// <summary>
        /// TS_MenuKey_Delete Register Key for Delete MenuItem
        /// </summary>
        public const string TS_MenuKey_Delete = "MENU_DELETE";

        /// <summary>
        /// TS_MenuKey_Flip180 Register Key for flipping a position 180 degrees
        /// </summary>
        public const string TS_MenuKey_Flip180 = "MENU_FLIP180";

        /// <summary>
        /// TS_MenuKey_RotateClockwise Register Key for rotate clockwise
        /// </summary>
        public const string TS_MenuKey_RotateClockwise = "MENU_ROTATECLOCKWISE";

        /// <summary>
        /// TS_MenuKey_RotateCounterClockwise Register Key for rotate counter clockwise
        /// </summary>
        public const string TS_MenuKey_RotateCounterClockwise = "MENU_ROTATECOUNTERCLOCKWISE";

        /// <summary>
        /// TS_MenuKey_ModifyPaintInstruction Register Key for ModifyPaintInstruction MenuItem
        /// </summary>
        public const string TS_MenuKey_ModifyPaintInstruction = "MENU_MODIFYPAINTL";

        /// <summary>
        /// TS_MenuKey_AdjustPose Register Key for AdjustPose MenuItem
        /// </summary>
        public const string TS_MenuKey_AdjustPose = "MENU_ADJUSTPOSE";

        /// <summary>
        /// TS_MenuKey_DeleteInstruction Register Key for DeleteInstruction MenuItem
        /// </summary>
        public const string TS_MenuKey_DeleteInstruction = "MENU_DELETEINST";

        /// <summary>
        /// TS_MenuKey_InsertPaintInstruction Register Key for InsertPaintInstruction MenuItem
        /// </summary>
        public const string TS_MenuKey_InsertPaintInstruction = "MENU_INSERTPAINTL";

        /// <summary>
        /// TS_MenuKey_InsertEvent Register Key for InsertEvent menu item
        /// </summary>
        public const string TS_MenuKey_InsertEvent = "MENU_INSERTEVENT";

        /// <summary>
        /// TS_MenuKey_ModifySprayAngle Register Key for modifying spray angle menu item.
        /// </summary>
        public const string TS_MenuKey_ModifySprayAngle = "MENU_MODSPRAYANG";

        /// <summary>
        /// TS_MenuKey_InsertConvSync Register Key for InsertConvSync instruction
        /// </summary>
        public const string TS_MenuKey_InsertConvSync = "MENU_INSERTCONVSYNC";

        /// <summary>
        /// TS_MenuKey_CreateActionInstructionContextMenu Register Key for action MenuItem
        /// </summary>
        public const string TS_MenuKey_CreateActionInstructionContextMenu = "CreateActionInstructionContextMenu";

        /// <summary>
        /// TS_MenuKey_SetProcedureActive Register Key for SetProcedureActive MenuItem
        /// </summary>
        public const string TS_MenuKey_SetProcedureActive = "MENU_SETACTIVE";

        /// <summary>
        /// TS_MenuKey_DeleteProcedure Register Key for DeleteProcedure MenuItem
        /// </summary>
        public const string TS_MenuKey_DeleteProcedure = "MENU_DELETEPROC";

        /// <summary>
        /// TS_MenuKey_Rename Register Key for Rename MenuItem
        /// </summary>
        public const string TS_MenuKey_Rename = "MENU_RENAME";

        /// <summary>
        /// TS_MenuKey_AddProcedure Register Key for AddProcedure MenuItem
        /// </summary>
        public const string TS_MenuKey_AddProcedure = "MENU_ADDPROC";

        /// <summary>
        /// TS_MenuKey_DeleteProgram Register Key for DeleteProgram MenuItem
        /// </summary>
        public const string TS_MenuKey_DeleteProgram = "MENU_DELETEPROG";

        /// <summary>
        /// TS_MenuKey_ModifyEvent Register Key for ModifyEvent MenuItem
        /// </summary>
        public const string TS_MenuKey_ModifyEvent = "MENU_MODIFYEVENT";

        /// <summary>
        /// TS_MenuKey_DeleteEvent Register Key for DeleteEvent MenuItem
        /// </summary>
        public const string TS_MenuKey_DeleteEvent = "MENU_DELETEEVENT";

        /// <summary>
        /// The ts menu key modify paint stroke
        /// </summary>
        public const string TS_MenuKey_ModifyPaintStroke = "MENU_MODIFYPS";

        /// <summary>
        /// The ts menu key insert paint stroke
        /// </summary>
        public const string TS_MenuKey_InsertPaintStroke = "MENU_INSERTPS";

        /// <summary>
        /// The ts menu key Delete paint stroke
        /// </summary>
        public const string TS_MenuKey_DeletePaintStroke = "MENU_DELETEPS";

        /// <summary>
        /// The ts menu key insert above
        /// </summary>
        public const string TS_MenuKey_InsertAbove = "MENU_INSERT_ABOVE";

        /// <summary>
        /// The ts menu key insert below
        /// </summary>
        public const string TS_MenuKey_InsertBelow = "MENU_INSERT_BELOW";

        /// <summary>
        /// The ts_ menu key_ align orientation
        /// </summary>
        public const string TS_MenuKey_AlignOrientation = "MENU_ALIGNORIENTATION";

        /// <summary>
        /// The ts menu key hide paint stroke
        /// </summary>
        public const string TS_MenuKey_HidePaintStroke = "MENU_HIDE";

        /// <summary>
        /// The ts menu key show paint stroke
        /// </summary>
        public const string TS_MenuKey_ShowPaintStroke = "MENU_SHOW";

        /// <summary>
        /// The ts_ menu key_ insert support instruction
        /// </summary>
        public const string TS_MenuKey_InsertSupportInstruction = "MENU_ADDSUPPORTINST";

        /// <summary>
        /// The ts menu key set as active
        /// </summary>
        public const string TS_MenuKey_SetAsActive = "MENU_SETASACTIVE";

        /// <summary>
        /// The ts menu key jump home
        /// </summary>
        public const string TS_MenuKey_JumpHome = "MENU_JUMPHOME";

        /// <summary>
        /// The ts menu key joint jog
        /// </summary>
        public const string TS_MenuKey_JointJog = "MENU_JOINTJOG";

        /// <summary>
        /// The ts menu key zones path
        /// </summary>
        public const string TS_MenuKey_ZonesPath = "MENU_ZONESPATH";

        /// <summary>
        /// The ts menu key actual zones
        /// </summary>
        public const string TS_MenuKey_ActualZones = "MENU_ACTUALZONES";

        /// <summary>
        /// The ts menu key programmed zones
        /// </summary>
        public const string TS_MenuKey_ProgrammedZones = "MENU_PROGRAMMEDZONES";

        /// <summary>
        /// The ts_ menu item key_ import workpiece
        /// </summary>
        public const string TS_MenuKey_ImportWorkpiece = "MENUITEM_IMPORTWORKPIECE";

        /// <summary>
        /// The ts_ menu item key_ select from station
        /// </summary>
        public const string TS_MenuKey_SelectFromStation = "MENUITEM_SELECTFROMSTATION";

        /// <summary>
        /// The ts_ menu item key_ empty workpiece
        /// </summary>
        public const string TS_MenuKey_EmptyWorkpiece = "MNUITEM_EMPTYWORKPIECE";

        /// <summary>
        /// The ts_ menu item key_ paste workpiece
        /// </summary>
        public const string TS_MenuKey_PasteWorkpiece = "MENUITEM_PASTEWORKPIECE";

        /// <summary>
        /// The ts_ menu item key_ expand all
        /// </summary>
        public const string TS_MenuKey_ExpandAll = "MENUITEM_EXPAND_ALL";

        /// <summary>
        /// The ts_ menu item key_ new panel
        /// </summary>
        public const string TS_MenuKey_NewPanel = "MENUITEM_NEW_PANEL";

        /// <summary>
        /// The ts_ menu item key_ divide
        /// </summary>
        public const string TS_MenuKey_Divide = "MENUITEM_DIVIDE";

        /// <summary>
        /// The ts_ menu item key_ remove workpiece
        /// </summary>
        public const string TS_MenuKey_RemoveWorkpiece = "RemoveWorkpiece_ID";

        /// <summary>
        /// The ts_ menu item key_ paste panel
        /// </summary>
        public const string TS_MenuKey_PastePanel = "PastePanel_ID";


        /// <summary>
        /// The ts_ menu items generate path
        /// </summary>
        public const string TS_MenuKey_GeneratePath = "MENUITEM_GENERATE_PATH";

        /// <summary>
        /// The ts_ menu item key_ edit panel
        /// </summary>
        public const string TS_MenuKey_EditPanel = "MENUITEM_EDIT_PANEL";

        /// <summary>
        /// The ts_ menu item key_ split
        /// </summary>
        public const string TS_MenuKey_Split = "MENUITEM_SPLIT";

        /// <summary>
        /// The ts_ menu item key_ cutting plane
        /// </summary>
        public const string TS_MenuKey_CuttingPlane = "MENUITEM_CUTTING_PLANE";

        /// <summary>
        /// The ts_ menu item key_ free hand
        /// </summary>
        public const string TS_MenuKey_FreeHand = "MENUITEM_FREEHAND";

        /// <summary>
        /// The ts_ menu item key_ extract panel
        /// </summary>
        public const string TS_MenuKey_ExtractPanel = "MENUITEM_EXTRACT_PANEL";

        /// <summary>
        /// The ts_ menu item key_ copy panel
        /// </summary>
        public const string TS_MenuKey_CopyPanel = "MENUITEM_COPY_PANEL";

        /// <summary>
        /// The ts_ menu item key_ move to workpiece
        /// </summary>
        public const string TS_MenuKey_MoveToWorkpiece = "MENUITEM_MOVE_TO_WORKPIECE";

        /// <summary>
        /// The ts_ menu item key_ delete panel
        /// </summary>
        public const string TS_MenuKey_DeletePanel = "MENUITEM_DELETE_PANEL";

        /// <summary>
        /// The ts_ menu item key_ rename panel
        /// </summary>
        public const string TS_MenuKey_RenamePanel = "MENUITEM_RENAME_PANEL";

        /// <summary>
        /// The ts_ menu item key_ merge with
        /// </summary>
        public const string TS_MenuKey_MergeWith = "MENUITEM_MERGE_WITH";

        /// <summary>
        /// The ts_ menu item key_ visible panel
        /// </summary>
        public const string TS_MenuKey_VisiblePanel = "MENUITEM_VISIBLE_PANEL";

        /// <summary>
        /// The ts_ menu item key_ edit spray fan
        /// </summary>
        public const string TS_MenuKey_EditSprayFan = "EDITSPRAYFAN_ID";

        /// <summary>
        /// The ts_ menu item key_ delete spray fan
        /// </summary>
        public const string TS_MenuKey_DeleteSprayFan = "DELETESPRAYFAN_ID";

        /// <summary>
        /// The ts_ menu item key_ new spray fan
        /// </summary>
        public const string TS_MenuKey_NewSprayFan = "NEWSPRAYFAN_ID";

        /// <summary>
        /// The ts_ menu item key_ rename spray fan
        /// </summary>
        public const string TS_MenuKey_RenameSprayFan = "RENAMESPRAYFAN_ID";

        /// <summary>
        /// The ts_ menu item key_ divide by face
        /// </summary>
        public const string TS_MenuKey_Split_By_Face = "SPLIT_BY_FACE_ID";

        /// <summary>
        /// The ts_ menu item key_ divide by body
        /// </summary>
        public const string TS_MenuKey_Split_By_Body = "SPLIT_BY_BODY_ID";

        /// <summary>
        /// The ts_ menu item key_ divide by gap
        /// </summary>
        public const string TS_MenuKey_Split_By_Gap = "SPLIT_BY_GAP_ID";

        /// <summary>
        /// The split part tasks
        /// </summary>
        public const string TS_MenuKey_Split_Part = "SPLIT_PART_ID";

        /// <summary>
        /// The ts_ menu item key_ batch editor
        /// </summary>
        public const string TS_MenuKey_EditBatch = "EDITBATCH_ID";

        /// <summary>
        /// The ts_ menu item key_ delete batch
        /// </summary>
        public const string TS_MenuKey_DeleteBatch = "DELETEBATCH_ID";

        /// <summary>
        /// The ts_ menu item key_ rename batch
        /// </summary>
        public const string TS_MenuKey_RenameBatch = "RENAMEBATCH_ID";

        #endregion

        #region Index to ResourceManager
        /// <summary>
        /// Resource manager index for Auto paint stroke program.
        /// </summary>
        public const string Rbn_Programming_AutoPaintStroke_ID = "Rbn_Programming_AutoPaintStroke_ID";

        /// <summary>
        /// Resource manager index for Manual paint method.
        /// </summary>
        public const string Rbn_Programming_ManualPaintPath_ID = "Rbn_Programming_ManualPaintPath_ID";

        /// <summary>
        /// The Instruction_name wait wobj
        /// </summary>
        public const string InstructionName_WaitWobj = "WaitWObj";

        /// <summary>
        /// The Instruction_name act unit
        /// </summary>
        public const string InstructionName_ActUnit = "ActUnit";

        /// <summary>
        /// The instruction_ deact unit
        /// </summary>
        public const string Instruction_DeactUnit = "DeactUnit";

        /// <summary>
        /// The instruction_ drop wobj
        /// </summary>
        public const string Instruction_DropWobj = "DropWObj";

        /// <summary>
        /// The instruction_ set do
        /// </summary>
        public const string Instruction_SetDO = "SetDO";

        /// <summary>
        /// The instruction_ conv sync
        /// </summary>
        public const string Instruction_ConvSync = "CnvSync";

        /// <summary>
        /// The instruction_ paint l
        /// </summary>
        public const string Instruction_PaintL = "PaintL";

        /// <summary>
        /// The Instruction_ Set Brush
        /// </summary>
        public const string Instruction_SetBrush = "SetBrush";

        /// <summary>
        /// The instruction_ move l
        /// </summary>
        public const string Instruction_MoveL = "MoveL";

        /// <summary>
        /// The instruction_ move j
        /// </summary>
        public const string Instruction_MoveJ = "MoveJ";

        /// <summary>
        /// The instruction_ move abs j
        /// </summary>
        public const string Instruction_MoveAbsJ = "MoveAbsJ";

        /// <summary>
        /// The instruction_ paint c
        /// </summary>
        public const string Instruction_PaintC = "PaintC";

        /// <summary>
        /// The instruction_ move C
        /// </summary>
        public const string Instruction_MoveC = "MoveC";

        /// <summary>
        /// The instruction_ paint LDO
        /// </summary>
        public const string Instruction_PaintLDO = "PaintLDO";

        /// <summary>
        /// The ts_ menu key_ other
        /// </summary>
        public const string TS_MenuKey_InsertOther = "Other";
        #endregion

        #region ImageSource

        /// <summary>
        /// Builds the pack URI of an image in the resources of this assembly.
        /// </summary>
        public static Uri ImageSource(string imageName, string imageExtension)
        {
            Uri myImageSource = new Uri("pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/" + imageName + imageExtension);
            return myImageSource;
        }
        #endregion
    }
}
