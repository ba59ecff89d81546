namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    internal partial class MessageText_de {
        
        internal static string MSG_SYNC {
            get {
                return ResourceManager.GetString("MSG_SYNC", resourceCulture);
            }
        }
        
        internal static string MSG_SYNC_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_SYNC_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_SYNC_PROGRAMS_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_SYNC_PROGRAMS_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_SYNC_PROGRAMS_STARTED {
            get {
                return ResourceManager.GetString("MSG_SYNC_PROGRAMS_STARTED", resourceCulture);
            }
        }
        
        internal static string MSG_SYNC_STARTED {
            get {
                return ResourceManager.GetString("MSG_SYNC_STARTED", resourceCulture);
            }
        }
        
        internal static string MSG_SYNC_VC_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_SYNC_VC_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_SYNC_VC_STARTED {
            get {
                return ResourceManager.GetString("MSG_SYNC_VC_STARTED", resourceCulture);
            }
        }
        
        internal static string MSG_SYNCPROGRAMS {
            get {
                return ResourceManager.GetString("MSG_SYNCPROGRAMS", resourceCulture);
            }
        }
        
        internal static string MSG_TARGET_INVALID {
            get {
                return ResourceManager.GetString("MSG_TARGET_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_TARGET_OUT_OF_REACH {
            get {
                return ResourceManager.GetString("MSG_TARGET_OUT_OF_REACH", resourceCulture);
            }
        }
        
        internal static string MSG_TIMEOUT_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("MSG_TIMEOUT_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_BRUSH_FILES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_BRUSH_FILES_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_BRUSH_FILES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_BRUSH_FILES_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_INDEX_FILES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_INDEX_FILES_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_INDEX_FILES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_INDEX_FILES_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_MAP_FILES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MAP_FILES_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_MAP_FILES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MAP_FILES_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_MODULES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MODULES_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_TRANSFER_MODULES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MODULES_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_UNABLE_TO_LOAD_MODULE {
            get {
                return ResourceManager.GetString("MSG_UNABLE_TO_LOAD_MODULE", resourceCulture);
            }
        }
        
        internal static string MSG_UNABLE_TO_SYNC_MODULE {
            get {
                return ResourceManager.GetString("MSG_UNABLE_TO_SYNC_MODULE", resourceCulture);
            }
        }
        
        internal static string MSG_UNSAVED_CHANGES {
            get {
                return ResourceManager.GetString("MSG_UNSAVED_CHANGES", resourceCulture);
            }
        }
        
        internal static string MSG_UNSAVEDVERSION {
            get {
                return ResourceManager.GetString("MSG_UNSAVEDVERSION", resourceCulture);
            }
        }
        
        internal static string MSG_UNSAVEDVERSION_USE {
            get {
                return ResourceManager.GetString("MSG_UNSAVEDVERSION_USE", resourceCulture);
            }
        }
        
        internal static string MSG_UPDATE_WORKOBJECT {
            get {
                return ResourceManager.GetString("MSG_UPDATE_WORKOBJECT", resourceCulture);
            }
        }
        
        internal static string MSG_USE_MAPPING_EDITOR {
            get {
                return ResourceManager.GetString("MSG_USE_MAPPING_EDITOR", resourceCulture);
            }
        }
        
        internal static string MSG_VALID {
            get {
                return ResourceManager.GetString("MSG_VALID", resourceCulture);
            }
        }
        
        internal static string MSG_VALID_BRUSHTABLE_NUMBER {
            get {
                return ResourceManager.GetString("MSG_VALID_BRUSHTABLE_NUMBER", resourceCulture);
            }
        }
        
        internal static string MSG_VERSION_NOT_SELECTED {
            get {
                return ResourceManager.GetString("MSG_VERSION_NOT_SELECTED", resourceCulture);
            }
        }
        
        internal static string MSG_WARNING_REPLICATE {
            get {
                return ResourceManager.GetString("MSG_WARNING_REPLICATE", resourceCulture);
            }
        }
        
        internal static string MSG_WOBJ_NOCONNECTION {
            get {
                return ResourceManager.GetString("MSG_WOBJ_NOCONNECTION", resourceCulture);
            }
        }
        
        internal static string MSG_WOBJ_UPDATED {
            get {
                return ResourceManager.GetString("MSG_WOBJ_UPDATED", resourceCulture);
            }
        }
        
        internal static string MSG_WOBJ_UPTODATE {
            get {
                return ResourceManager.GetString("MSG_WOBJ_UPTODATE", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_CONFIGURATION_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_CONFIGURATION_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_COPY_TO_FOLDER {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_COPY_TO_FOLDER", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_DELETED {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_DELETED", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_EXISTS {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_EXISTS", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_INVALIDNAME {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_INVALIDNAME", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_LIBRARY_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_LIBRARY_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_MAPPING_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_MAPPING_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_NOT_PRESENT {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_NOT_PRESENT", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_REMOVE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_REMOVE_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECE_REMOVE_CONFIRMATION1 {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_REMOVE_CONFIRMATION1", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECES_NAME_NOT_EMPTY {
            get {
                return ResourceManager.GetString("MSG_WORKPIECES_NAME_NOT_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_WORKPIECES_TEXT_NOT_EMPTY {
            get {
                return ResourceManager.GetString("MSG_WORKPIECES_TEXT_NOT_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_XML_WRITE_FAILED {
            get {
                return ResourceManager.GetString("MSG_XML_WRITE_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_YES {
            get {
                return ResourceManager.GetString("MSG_YES", resourceCulture);
            }
        }
        
        internal static string NEARMISSOCCURED {
            get {
                return ResourceManager.GetString("NEARMISSOCCURED", resourceCulture);
            }
        }
        
        internal static string NEW_PROGRAM_NAME_TEXT {
            get {
                return ResourceManager.GetString("NEW_PROGRAM_NAME_TEXT", resourceCulture);
            }
        }
        
        internal static string NEW_PROGRAM_NUMBER_TEXT {
            get {
                return ResourceManager.GetString("NEW_PROGRAM_NUMBER_TEXT", resourceCulture);
            }
        }
        
        internal static string NewSprayFan {
            get {
                return ResourceManager.GetString("NewSprayFan", resourceCulture);
            }
        }
        
        internal static string NO_CONVEYOR_INSTATION {
            get {
                return ResourceManager.GetString("NO_CONVEYOR_INSTATION", resourceCulture);
            }
        }
        
        internal static string NO_LICENSE_FOUND {
            get {
                return ResourceManager.GetString("NO_LICENSE_FOUND", resourceCulture);
            }
        }
        
        internal static string NO_PANELS_DEFINED {
            get {
                return ResourceManager.GetString("NO_PANELS_DEFINED", resourceCulture);
            }
        }
        
        internal static string NO_PATH_CREATED {
            get {
                return ResourceManager.GetString("NO_PATH_CREATED", resourceCulture);
            }
        }
        
        internal static string NO_RELEVANT_SELECTION {
            get {
                return ResourceManager.GetString("NO_RELEVANT_SELECTION", resourceCulture);
            }
        }
        
        internal static string NOBODYFOUND {
            get {
                return ResourceManager.GetString("NOBODYFOUND", resourceCulture);
            }
        }
        
        internal static string NOMAPPING {
            get {
                return ResourceManager.GetString("NOMAPPING", resourceCulture);
            }
        }
        
        internal static string NONE_TEXT {
            get {
                return ResourceManager.GetString("NONE_TEXT", resourceCulture);
            }
        }
        
        internal static string OFFSET_DEGREE {
            get {
                return ResourceManager.GetString("OFFSET_DEGREE", resourceCulture);
            }
        }
        
        internal static string OFFSET_TEXT {
            get {
                return ResourceManager.GetString("OFFSET_TEXT", resourceCulture);
            }
        }
        
        internal static string OPTIMIZE_PARAMETERS_HEADER_TEXT {
            get {
                return ResourceManager.GetString("OPTIMIZE_PARAMETERS_HEADER_TEXT", resourceCulture);
            }
        }
        
        internal static string PAINT_DEPOSITION {
            get {
                return ResourceManager.GetString("PAINT_DEPOSITION", resourceCulture);
            }
        }
        
        internal static string PAINTING_TYPE {
            get {
                return ResourceManager.GetString("PAINTING_TYPE", resourceCulture);
            }
        }
        
        internal static string PaintingPowerPacBasic {
            get {
                return ResourceManager.GetString("PaintingPowerPacBasic", resourceCulture);
            }
        }
        
        internal static string PAINTL_PROPERTIES {
            get {
                return ResourceManager.GetString("PAINTL_PROPERTIES", resourceCulture);
            }
        }
        
        internal static string PANELCREATED {
            get {
                return ResourceManager.GetString("PANELCREATED", resourceCulture);
            }
        }
        
        internal static string PANELDELETED {
            get {
                return ResourceManager.GetString("PANELDELETED", resourceCulture);
            }
        }
        
        internal static string PANELUPDATED {
            get {
                return ResourceManager.GetString("PANELUPDATED", resourceCulture);
            }
        }
        
        internal static string PARAMETER_TEXT {
            get {
                return ResourceManager.GetString("PARAMETER_TEXT", resourceCulture);
            }
        }
        
        internal static string PART_FILTERED {
            get {
                return ResourceManager.GetString("PART_FILTERED", resourceCulture);
            }
        }
        
        internal static string PARTS_ALREADY_DIVIDED {
            get {
                return ResourceManager.GetString("PARTS_ALREADY_DIVIDED", resourceCulture);
            }
        }
        
        internal static string PARTS_ALREADY_EXPANDED {
            get {
                return ResourceManager.GetString("PARTS_ALREADY_EXPANDED", resourceCulture);
            }
        }
        
        internal static string PARTS_EXPAND_FURTHER {
            get {
                return ResourceManager.GetString("PARTS_EXPAND_FURTHER", resourceCulture);
            }
        }
        
        internal static string PARTS_NOT_IMPORTED {
            get {
                return ResourceManager.GetString("PARTS_NOT_IMPORTED", resourceCulture);
            }
        }
        
        internal static string PARTS_NOT_SELECTED {
            get {
                return ResourceManager.GetString("PARTS_NOT_SELECTED", resourceCulture);
            }
        }
        
        internal static string PATH_CREATED {
            get {
                return ResourceManager.GetString("PATH_CREATED", resourceCulture);
            }
        }
        
        internal static string PATH_DIR {
            get {
                return ResourceManager.GetString("PATH_DIR", resourceCulture);
            }
        }
        
        internal static string PATH_OFFSET_MM {
            get {
                return ResourceManager.GetString("PATH_OFFSET_MM", resourceCulture);
            }
        }
        
        internal static string PATH_TEXT {
            get {
                return ResourceManager.GetString("PATH_TEXT", resourceCulture);
            }
        }
        
        internal static string PathView_Button_Execute_MoveTo_Help {
            get {
                return ResourceManager.GetString("PathView_Button_Execute_MoveTo_Help", resourceCulture);
            }
        }
        
        internal static string PITCH_MM {
            get {
                return ResourceManager.GetString("PITCH_MM", resourceCulture);
            }
        }
        
        internal static string POSITION_TEXT {
            get {
                return ResourceManager.GetString("POSITION_TEXT", resourceCulture);
            }
        }
        
        internal static string PREVIEW {
            get {
                return ResourceManager.GetString("PREVIEW", resourceCulture);
            }
        }
        
        internal static string PREVIEW_CUTTINGPLANES {
            get {
                return ResourceManager.GetString("PREVIEW_CUTTINGPLANES", resourceCulture);
            }
        }
        
        internal static string PROCE_ASSOCIATE_TARGET_DELETED {
            get {
                return ResourceManager.GetString("PROCE_ASSOCIATE_TARGET_DELETED", resourceCulture);
            }
        }
        
        internal static string PROCESS_TEMPLATE_TEXT {
            get {
                return ResourceManager.GetString("PROCESS_TEMPLATE_TEXT", resourceCulture);
            }
        }
        
        internal static string PROCESSED_CAD_NOTEXIST {
            get {
                return ResourceManager.GetString("PROCESSED_CAD_NOTEXIST", resourceCulture);
            }
        }
        
        internal static string PROCESSING {
            get {
                return ResourceManager.GetString("PROCESSING", resourceCulture);
            }
        }
        
        internal static string PROGRAM_FILE {
            get {
                return ResourceManager.GetString("PROGRAM_FILE", resourceCulture);
            }
        }
        
        internal static string PROPERTIES_MULTIPLE_SELECTION {
            get {
                return ResourceManager.GetString("PROPERTIES_MULTIPLE_SELECTION", resourceCulture);
            }
        }
        
        internal static string PROPERTIES_TEXT {
            get {
                return ResourceManager.GetString("PROPERTIES_TEXT", resourceCulture);
            }
        }
        
        internal static string PRORGAM_TEXT {
            get {
                return ResourceManager.GetString("PRORGAM_TEXT", resourceCulture);
            }
        }
        
        internal static string QUESTION_MIRROR {
            get {
                return ResourceManager.GetString("QUESTION_MIRROR", resourceCulture);
            }
        }
        
        internal static string QUICK_SIMULATION_TEXT {
            get {
                return ResourceManager.GetString("QUICK_SIMULATION_TEXT", resourceCulture);
            }
        }
        
        internal static string RBN_ANALYSE_REPORT_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_ANALYSE_REPORT_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_BATCH_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_BATCH_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_BATCH_HISTORY {
            get {
                return ResourceManager.GetString("RBN_BATCH_HISTORY", resourceCulture);
            }
        }
        
        internal static string RBN_BATCH_HISTORY_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_BATCH_HISTORY_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_BATCH_LIST {
            get {
                return ResourceManager.GetString("RBN_BATCH_LIST", resourceCulture);
            }
        }
        
        internal static string RBN_BATCH_SETUP {
            get {
                return ResourceManager.GetString("RBN_BATCH_SETUP", resourceCulture);
            }
        }
        
        internal static string RBN_BATCH_SETUP_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_BATCH_SETUP_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_BTN_FULLSIMULATION {
            get {
                return ResourceManager.GetString("RBN_BTN_FULLSIMULATION", resourceCulture);
            }
        }
        
        internal static string RBN_BTN_QUICKSIMULATION {
            get {
                return ResourceManager.GetString("RBN_BTN_QUICKSIMULATION", resourceCulture);
            }
        }
        
        internal static string RBN_CANCEL {
            get {
                return ResourceManager.GetString("RBN_CANCEL", resourceCulture);
            }
        }
        
        internal static string RBN_CANCEL_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_CANCEL_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_CLOSE_TAB {
            get {
                return ResourceManager.GetString("RBN_CLOSE_TAB", resourceCulture);
            }
        }
        
        internal static string RBN_CLOSE_TAB_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_CLOSE_TAB_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_COLLISIONSET_CAPTION {
            get {
                return ResourceManager.GetString("RBN_COLLISIONSET_CAPTION", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLED_REASON_EXECUTING {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_EXECUTING", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLED_REASON_EXECUTION_STATE {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_EXECUTION_STATE", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLED_REASON_NOBATCH_EXECUTING {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_NOBATCH_EXECUTING", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLED_REASON_NOBATCHES {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_NOBATCHES", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_CONTROLLERNOTCONNECTED {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_CONTROLLERNOTCONNECTED", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_INVALIDEVENTINST {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_INVALIDEVENTINST", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_MOVETORUNNING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_MOVETORUNNING", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NO_REPORT_AVAILABLE {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NO_REPORT_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NOACTIVECONTROLLER {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NOCHANGESEXIST {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOCHANGESEXIST", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NOCOLLISIONSETS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOCOLLISIONSETS", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NOMAPPING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOMAPPING", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NONPAINT {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NONPAINT", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NOPAINTINSSTRUCTIONS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOPAINTINSSTRUCTIONS", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NOTARGETSELECTIONS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOTARGETSELECTIONS", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_NOWORKPIECEIMPORTED {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOWORKPIECEIMPORTED", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_SAVETORAPIDINPROGRESS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_SAVETORAPIDINPROGRESS", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_SIMULATIONRUNNING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_UAS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_UAS", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_VALIDEVENTFORPAINT {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_VALIDEVENTFORPAINT", resourceCulture);
            }
        }
        
        internal static string RBN_DISABLEDREASON_WORKPIECELOADING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_WORKPIECELOADING", resourceCulture);
            }
        }
        
        internal static string RBN_ENABLED {
            get {
                return ResourceManager.GetString("RBN_ENABLED", resourceCulture);
            }
        }
        
        internal static string RBN_ENABLED_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_ENABLED_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_EXECUTE {
            get {
                return ResourceManager.GetString("RBN_EXECUTE", resourceCulture);
            }
        }
        
        internal static string RBN_EXECUTE_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_EXECUTE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_GROUP_CONVEYOR {
            get {
                return ResourceManager.GetString("RBN_GROUP_CONVEYOR", resourceCulture);
            }
        }
        
        internal static string RBN_HISTORY {
            get {
                return ResourceManager.GetString("RBN_HISTORY", resourceCulture);
            }
        }
        
        internal static string RBN_NEW_BATCH_LIST {
            get {
                return ResourceManager.GetString("RBN_NEW_BATCH_LIST", resourceCulture);
            }
        }
        
        internal static string RBN_NEW_BATCH_LIST_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_NEW_BATCH_LIST_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_PAUSE {
            get {
                return ResourceManager.GetString("RBN_PAUSE", resourceCulture);
            }
        }
        
        internal static string RBN_PAUSE_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_PAUSE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_REACHABILITY_CAPTION {
            get {
                return ResourceManager.GetString("RBN_REACHABILITY_CAPTION", resourceCulture);
            }
        }
        
        internal static string RBN_REACHABILITY_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_REACHABILITY_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_RESUME {
            get {
                return ResourceManager.GetString("RBN_RESUME", resourceCulture);
            }
        }
        
        internal static string RBN_RESUME_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_RESUME_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RBN_SELECT_BATCH_LIST {
            get {
                return ResourceManager.GetString("RBN_SELECT_BATCH_LIST", resourceCulture);
            }
        }
        
        internal static string RBN_SELECTED_EMPTY {
            get {
                return ResourceManager.GetString("RBN_SELECTED_EMPTY", resourceCulture);
            }
        }
        
        internal static string RBN_SETUP_POPUP_CONFIGURE {
            get {
                return ResourceManager.GetString("RBN_SETUP_POPUP_CONFIGURE", resourceCulture);
            }
        }
        
        internal static string RBN_VIEW_SPRAY_FAN {
            get {
                return ResourceManager.GetString("RBN_VIEW_SPRAY_FAN", resourceCulture);
            }
        }
        
        internal static string RBN_VIEW_SPRAY_FAN_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_VIEW_SPRAY_FAN_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string REFERENCE_FRAME_HEADER_TEXT {
            get {
                return ResourceManager.GetString("REFERENCE_FRAME_HEADER_TEXT", resourceCulture);
            }
        }
        
        internal static string RESET_CONVEYOR {
            get {
                return ResourceManager.GetString("RESET_CONVEYOR", resourceCulture);
            }
        }
        
        internal static string RESET_TEXT {
            get {
                return ResourceManager.GetString("RESET_TEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_ABOUT_CAPTION {
            get {
                return ResourceManager.GetString("RIBBON_ABOUT_CAPTION", resourceCulture);
            }
        }
        
        internal static string RIBBON_ABOUT_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_ABOUT_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_BROWSE_WORKPIECE {
            get {
                return ResourceManager.GetString("RIBBON_BROWSE_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string RIBBON_BROWSEWORKPIECE {
            get {
                return ResourceManager.GetString("RIBBON_BROWSEWORKPIECE", resourceCulture);
            }
        }
        
        internal static string RIBBON_CAPTION_FLIPBY180 {
            get {
                return ResourceManager.GetString("RIBBON_CAPTION_FLIPBY180", resourceCulture);
            }
        }
        
        internal static string RIBBON_CAPTION_ROTATECLOCKWISE {
            get {
                return ResourceManager.GetString("RIBBON_CAPTION_ROTATECLOCKWISE", resourceCulture);
            }
        }
        
        internal static string RIBBON_CAPTION_ROTATECOUNTERCLOCKWISE {
            get {
                return ResourceManager.GetString("RIBBON_CAPTION_ROTATECOUNTERCLOCKWISE", resourceCulture);
            }
        }
        
        internal static string RIBBON_CONFIGURE {
            get {
                return ResourceManager.GetString("RIBBON_CONFIGURE", resourceCulture);
            }
        }
        
        internal static string RIBBON_CREATE {
            get {
                return ResourceManager.GetString("RIBBON_CREATE", resourceCulture);
            }
        }
        
        internal static string RIBBON_CREATE_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_CREATE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_CREATEPANEL {
            get {
                return ResourceManager.GetString("RIBBON_CREATEPANEL", resourceCulture);
            }
        }
        
        internal static string RIBBON_CREATEPANEL_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_CREATEPANEL_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_CUTTINGPLANES {
            get {
                return ResourceManager.GetString("RIBBON_CUTTINGPLANES", resourceCulture);
            }
        }
        
        internal static string RIBBON_CUTTINGPLANES_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_CUTTINGPLANES_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_DISTRIBUTE {
            get {
                return ResourceManager.GetString("RIBBON_DISTRIBUTE", resourceCulture);
            }
        }
        
        internal static string RIBBON_DISTRIBUTE_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_DISTRIBUTE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_DIVIDE_WORKPIECE {
            get {
                return ResourceManager.GetString("RIBBON_DIVIDE_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string RIBBON_EXTRACT_BODY {
            get {
                return ResourceManager.GetString("RIBBON_EXTRACT_BODY", resourceCulture);
            }
        }
        
        internal static string RIBBON_EXTRACT_BODY_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_EXTRACT_BODY_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_FREEHAND {
            get {
                return ResourceManager.GetString("RIBBON_FREEHAND", resourceCulture);
            }
        }
        
        internal static string RIBBON_FREEHAND_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_FREEHAND_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_GENERAL_ABOUT {
            get {
                return ResourceManager.GetString("RIBBON_GENERAL_ABOUT", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_BRUSHTABLE {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_BRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_CREATE {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_CREATE", resourceCulture);
            }
        }
    }
}
