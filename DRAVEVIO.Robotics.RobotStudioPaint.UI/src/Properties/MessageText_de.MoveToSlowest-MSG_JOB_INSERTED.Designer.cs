namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    internal partial class MessageText_de {
        
        internal static string MoveToSlowest_ID {
            get {
                return ResourceManager.GetString("MoveToSlowest_ID", resourceCulture);
            }
        }
        
        internal static string MSG_ {
            get {
                return ResourceManager.GetString("MSG_", resourceCulture);
            }
        }
        
        internal static string MSG_ACTIVE_BRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_ACTIVE_BRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_ALLPROGRAMFILES {
            get {
                return ResourceManager.GetString("MSG_ALLPROGRAMFILES", resourceCulture);
            }
        }
        
        internal static string MSG_APPENDING {
            get {
                return ResourceManager.GetString("MSG_APPENDING", resourceCulture);
            }
        }
        
        internal static string MSG_APPENDING_JOB {
            get {
                return ResourceManager.GetString("MSG_APPENDING_JOB", resourceCulture);
            }
        }
        
        internal static string MSG_APPENDING_PGM_CONTORLLERS {
            get {
                return ResourceManager.GetString("MSG_APPENDING_PGM_CONTORLLERS", resourceCulture);
            }
        }
        
        internal static string MSG_APPLY_CHANGES {
            get {
                return ResourceManager.GetString("MSG_APPLY_CHANGES", resourceCulture);
            }
        }
        
        internal static string MSG_ASSOCIATE_CS {
            get {
                return ResourceManager.GetString("MSG_ASSOCIATE_CS", resourceCulture);
            }
        }
        
        internal static string MSG_ASSOCIATE_WORKPIECE_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_ASSOCIATE_WORKPIECE_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_AXIS_VALUE_OUTOFZONELIMITS {
            get {
                return ResourceManager.GetString("MSG_AXIS_VALUE_OUTOFZONELIMITS", resourceCulture);
            }
        }
        
        internal static string MSG_BATCH_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_BATCH_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_BATCH_EXECUTION_CANCELLED {
            get {
                return ResourceManager.GetString("MSG_BATCH_EXECUTION_CANCELLED", resourceCulture);
            }
        }
        
        internal static string MSG_BATCH_INVALID {
            get {
                return ResourceManager.GetString("MSG_BATCH_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_BATCH_SIMULATION {
            get {
                return ResourceManager.GetString("MSG_BATCH_SIMULATION", resourceCulture);
            }
        }
        
        internal static string MSG_BATCH_SIMULATION_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_BATCH_SIMULATION_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_BATCH_STARTED {
            get {
                return ResourceManager.GetString("MSG_BATCH_STARTED", resourceCulture);
            }
        }
        
        internal static string MSG_BATCH_TIMEOUT {
            get {
                return ResourceManager.GetString("MSG_BATCH_TIMEOUT", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSH_EDITOR_OPTIONS {
            get {
                return ResourceManager.GetString("MSG_BRUSH_EDITOR_OPTIONS", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSH_INVALID_VALUES {
            get {
                return ResourceManager.GetString("MSG_BRUSH_INVALID_VALUES", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSH_SAVE_INVALIDVALUES {
            get {
                return ResourceManager.GetString("MSG_BRUSH_SAVE_INVALIDVALUES", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHDEVICE {
            get {
                return ResourceManager.GetString("MSG_BRUSHDEVICE", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHEDITOR_VALIDITY {
            get {
                return ResourceManager.GetString("MSG_BRUSHEDITOR_VALIDITY", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHMAPTYPE {
            get {
                return ResourceManager.GetString("MSG_BRUSHMAPTYPE", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHSPEC_DELETE_BS_CONFORMATION {
            get {
                return ResourceManager.GetString("MSG_BRUSHSPEC_DELETE_BS_CONFORMATION", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHSPEC_DELETE_BS_NOTALLOWED {
            get {
                return ResourceManager.GetString("MSG_BRUSHSPEC_DELETE_BS_NOTALLOWED", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHSPEC_SAMENAME_NOTALLOWED {
            get {
                return ResourceManager.GetString("MSG_BRUSHSPEC_SAMENAME_NOTALLOWED", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLE_CHANGED {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLE_CHANGED", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLE_DELETED {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLE_DELETED", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLE_NOTFOUND {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLE_NOTFOUND", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLE_NOTSELECTED {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLE_NOTSELECTED", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLE_REFRESH {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLE_REFRESH", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLE_REMOVED {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLE_REMOVED", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLE_SAVED {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLE_SAVED", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLENAME_EXISTS {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLENAME_EXISTS", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSHTABLENOTAVAILABLE {
            get {
                return ResourceManager.GetString("MSG_BRUSHTABLENOTAVAILABLE", resourceCulture);
            }
        }
        
        internal static string MSG_BRUSTABLE_EXISTS {
            get {
                return ResourceManager.GetString("MSG_BRUSTABLE_EXISTS", resourceCulture);
            }
        }
        
        internal static string MSG_CANCEL {
            get {
                return ResourceManager.GetString("MSG_CANCEL", resourceCulture);
            }
        }
        
        internal static string MSG_CANCEL_PART_SPLIT {
            get {
                return ResourceManager.GetString("MSG_CANCEL_PART_SPLIT", resourceCulture);
            }
        }
        
        internal static string MSG_CANCELLING_PART_SPLIT {
            get {
                return ResourceManager.GetString("MSG_CANCELLING_PART_SPLIT", resourceCulture);
            }
        }
        
        internal static string MSG_CHANNELS {
            get {
                return ResourceManager.GetString("MSG_CHANNELS", resourceCulture);
            }
        }
        
        internal static string MSG_CHANNELSTYPE {
            get {
                return ResourceManager.GetString("MSG_CHANNELSTYPE", resourceCulture);
            }
        }
        
        internal static string MSG_CLEAR_JOB_ERROR {
            get {
                return ResourceManager.GetString("MSG_CLEAR_JOB_ERROR", resourceCulture);
            }
        }
        
        internal static string MSG_CLEAR_JOB_QUEUE {
            get {
                return ResourceManager.GetString("MSG_CLEAR_JOB_QUEUE", resourceCulture);
            }
        }
        
        internal static string MSG_CLEARING_JOB_QUEUE {
            get {
                return ResourceManager.GetString("MSG_CLEARING_JOB_QUEUE", resourceCulture);
            }
        }
        
        internal static string MSG_CMD_COMMANDS_DISABLED {
            get {
                return ResourceManager.GetString("MSG_CMD_COMMANDS_DISABLED", resourceCulture);
            }
        }
        
        internal static string MSG_CMD_COMMANDS_ENABLED {
            get {
                return ResourceManager.GetString("MSG_CMD_COMMANDS_ENABLED", resourceCulture);
            }
        }
        
        internal static string MSG_CNV_POS_SAVED {
            get {
                return ResourceManager.GetString("MSG_CNV_POS_SAVED", resourceCulture);
            }
        }
        
        internal static string MSG_COMMAND_DISABLE {
            get {
                return ResourceManager.GetString("MSG_COMMAND_DISABLE", resourceCulture);
            }
        }
        
        internal static string MSG_CONFIGURE {
            get {
                return ResourceManager.GetString("MSG_CONFIGURE", resourceCulture);
            }
        }
        
        internal static string MSG_CONFIGURECHANNELS {
            get {
                return ResourceManager.GetString("MSG_CONFIGURECHANNELS", resourceCulture);
            }
        }
        
        internal static string MSG_CONFIRM_REMOVE_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_CONFIRM_REMOVE_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_CONFIRMSAVINGCHANGESFOR {
            get {
                return ResourceManager.GetString("MSG_CONFIRMSAVINGCHANGESFOR", resourceCulture);
            }
        }
        
        internal static string MSG_CONNECT_FAILED {
            get {
                return ResourceManager.GetString("MSG_CONNECT_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_CONNECT_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_CONNECT_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_CONNECTED {
            get {
                return ResourceManager.GetString("MSG_CONNECTED", resourceCulture);
            }
        }
        
        internal static string MSG_CONTINUE {
            get {
                return ResourceManager.GetString("MSG_CONTINUE", resourceCulture);
            }
        }
        
        internal static string MSG_CONTROLLER_STOPPED {
            get {
                return ResourceManager.GetString("MSG_CONTROLLER_STOPPED", resourceCulture);
            }
        }
        
        internal static string MSG_CONVEYOR_CONNECTIONS {
            get {
                return ResourceManager.GetString("MSG_CONVEYOR_CONNECTIONS", resourceCulture);
            }
        }
        
        internal static string MSG_CONVEYORCONNECTIONS {
            get {
                return ResourceManager.GetString("MSG_CONVEYORCONNECTIONS", resourceCulture);
            }
        }
        
        internal static string MSG_COPY_SELECTED_PANELS {
            get {
                return ResourceManager.GetString("MSG_COPY_SELECTED_PANELS", resourceCulture);
            }
        }
        
        internal static string MSG_CREATENEWBRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_CREATENEWBRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_CREATING_GRID {
            get {
                return ResourceManager.GetString("MSG_CREATING_GRID", resourceCulture);
            }
        }
        
        internal static string MSG_CREATING_NEW_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_CREATING_NEW_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_CURRENT_LOADING_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_CURRENT_LOADING_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_CUTTINGPLANES_HEADERTEXT {
            get {
                return ResourceManager.GetString("MSG_CUTTINGPLANES_HEADERTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_CYCLE_TIME_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_CYCLE_TIME_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_CYLCETIME {
            get {
                return ResourceManager.GetString("MSG_CYLCETIME", resourceCulture);
            }
        }
        
        internal static string MSG_DEF_MATERIAL_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_DEF_MATERIAL_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_DEFAULT_SETTINGS {
            get {
                return ResourceManager.GetString("MSG_DEFAULT_SETTINGS", resourceCulture);
            }
        }
        
        internal static string MSG_DEFAULTBRUSHCOUNT {
            get {
                return ResourceManager.GetString("MSG_DEFAULTBRUSHCOUNT", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_BRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_DELETE_BRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_DELETE_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_CONFIRMATION_CAPTION {
            get {
                return ResourceManager.GetString("MSG_DELETE_CONFIRMATION_CAPTION", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_JOB_ERROR {
            get {
                return ResourceManager.GetString("MSG_DELETE_JOB_ERROR", resourceCulture);
            }
        }
        
        internal static string MSG_DELETETOOTHERROBOTS {
            get {
                return ResourceManager.GetString("MSG_DELETETOOTHERROBOTS", resourceCulture);
            }
        }
        
        internal static string MSG_DELETING_JOB {
            get {
                return ResourceManager.GetString("MSG_DELETING_JOB", resourceCulture);
            }
        }
        
        internal static string MSG_DEVICEUNIT {
            get {
                return ResourceManager.GetString("MSG_DEVICEUNIT", resourceCulture);
            }
        }
        
        internal static string MSG_DISCONNECT {
            get {
                return ResourceManager.GetString("MSG_DISCONNECT", resourceCulture);
            }
        }
        
        internal static string MSG_DISCONNECT_LIBRARY {
            get {
                return ResourceManager.GetString("MSG_DISCONNECT_LIBRARY", resourceCulture);
            }
        }
        
        internal static string MSG_DISCONNECTED {
            get {
                return ResourceManager.GetString("MSG_DISCONNECTED", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_APPROACH_OFFSET {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_APPROACH_OFFSET", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_DEPART_OFFSET {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_DEPART_OFFSET", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_END_BRUSHNO {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_END_BRUSHNO", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_HOLE_WIDTH {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_HOLE_WIDTH", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_PAINTSPEED {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_PAINTSPEED", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_PAINTZONE {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_PAINTZONE", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_PATHEDGE {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_PATHEDGE", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_PITCH {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_PITCH", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_REDUCEDFLOW_BRUSHNO {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_REDUCEDFLOW_BRUSHNO", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_REDUCEDFLOW_OFFSET {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_REDUCEDFLOW_OFFSET", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_START_BRUSHNO {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_START_BRUSHNO", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_TRANSPORTSPEED {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_TRANSPORTSPEED", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_TRANSPORTZONE {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_TRANSPORTZONE", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_TRIGGER_OFF {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_TRIGGER_OFF", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_TRIGGER_ON {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_TRIGGER_ON", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_TURNINGANGLE {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_TURNINGANGLE", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_TURNINGEDGEOFFSET {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_TURNINGEDGEOFFSET", resourceCulture);
            }
        }
        
        internal static string MSG_DISCRIPTION_TURNINGZONE {
            get {
                return ResourceManager.GetString("MSG_DISCRIPTION_TURNINGZONE", resourceCulture);
            }
        }
        
        internal static string MSG_DISSOCIATE_CS {
            get {
                return ResourceManager.GetString("MSG_DISSOCIATE_CS", resourceCulture);
            }
        }
        
        internal static string MSG_DISTRIBUTION_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_DISTRIBUTION_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_DISTRIBUTION_INCOMPLETE {
            get {
                return ResourceManager.GetString("MSG_DISTRIBUTION_INCOMPLETE", resourceCulture);
            }
        }
        
        internal static string MSG_DISTRIBUTION_PROGRESS {
            get {
                return ResourceManager.GetString("MSG_DISTRIBUTION_PROGRESS", resourceCulture);
            }
        }
        
        internal static string MSG_DISTRIBUTION_SETTINGS_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_DISTRIBUTION_SETTINGS_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_DUPLICATE_PROGRAM_NUMBER {
            get {
                return ResourceManager.GetString("MSG_DUPLICATE_PROGRAM_NUMBER", resourceCulture);
            }
        }
        
        internal static string MSG_EDITING_JOB {
            get {
                return ResourceManager.GetString("MSG_EDITING_JOB", resourceCulture);
            }
        }
        
        internal static string MSG_EMPTY_NAME {
            get {
                return ResourceManager.GetString("MSG_EMPTY_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_ENABLE_SELECTIONLEVEL_BODYPART {
            get {
                return ResourceManager.GetString("MSG_ENABLE_SELECTIONLEVEL_BODYPART", resourceCulture);
            }
        }
        
        internal static string MSG_ENABLE_SELECTIONLEVEL_PART {
            get {
                return ResourceManager.GetString("MSG_ENABLE_SELECTIONLEVEL_PART", resourceCulture);
            }
        }
        
        internal static string MSG_ENABLE_SELECTIONLEVEL_PARTBODYSURFACE {
            get {
                return ResourceManager.GetString("MSG_ENABLE_SELECTIONLEVEL_PARTBODYSURFACE", resourceCulture);
            }
        }
        
        internal static string MSG_ENABLEGRAPHSELECTION {
            get {
                return ResourceManager.GetString("MSG_ENABLEGRAPHSELECTION", resourceCulture);
            }
        }
        
        internal static string MSG_ENTER_BRUSH_SPEC_NAME {
            get {
                return ResourceManager.GetString("MSG_ENTER_BRUSH_SPEC_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_ENTRY_POINT_NOT_MAIN {
            get {
                return ResourceManager.GetString("MSG_ENTRY_POINT_NOT_MAIN", resourceCulture);
            }
        }
        
        internal static string MSG_ENVELOPE_NOT_CREATED {
            get {
                return ResourceManager.GetString("MSG_ENVELOPE_NOT_CREATED", resourceCulture);
            }
        }
        
        internal static string MSG_ERR_RENAME_MODULE {
            get {
                return ResourceManager.GetString("MSG_ERR_RENAME_MODULE", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_APPENDING_TO_CONTOLLER {
            get {
                return ResourceManager.GetString("MSG_ERROR_APPENDING_TO_CONTOLLER", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_CREATE_NEW_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_ERROR_CREATE_NEW_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_FETCH_MODULE {
            get {
                return ResourceManager.GetString("MSG_ERROR_FETCH_MODULE", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_FETCH_MODULE_CONTROLLER {
            get {
                return ResourceManager.GetString("MSG_ERROR_FETCH_MODULE_CONTROLLER", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_INFO {
            get {
                return ResourceManager.GetString("MSG_ERROR_INFO", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_JOB_APPEND {
            get {
                return ResourceManager.GetString("MSG_ERROR_JOB_APPEND", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_JOB_DELETE {
            get {
                return ResourceManager.GetString("MSG_ERROR_JOB_DELETE", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_JOB_EDIT {
            get {
                return ResourceManager.GetString("MSG_ERROR_JOB_EDIT", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_JOB_INSERT {
            get {
                return ResourceManager.GetString("MSG_ERROR_JOB_INSERT", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_PRODUCTION_INHIBIT {
            get {
                return ResourceManager.GetString("MSG_ERROR_PRODUCTION_INHIBIT", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_PRODUCTION_START {
            get {
                return ResourceManager.GetString("MSG_ERROR_PRODUCTION_START", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_QUEUE_CLEAR {
            get {
                return ResourceManager.GetString("MSG_ERROR_QUEUE_CLEAR", resourceCulture);
            }
        }
        
        internal static string MSG_ERRORIN_REMOVING_PARTS {
            get {
                return ResourceManager.GetString("MSG_ERRORIN_REMOVING_PARTS", resourceCulture);
            }
        }
        
        internal static string MSG_EXAMINE_ERROR_GENERIC {
            get {
                return ResourceManager.GetString("MSG_EXAMINE_ERROR_GENERIC", resourceCulture);
            }
        }
        
        internal static string MSG_EXEC_SEQ {
            get {
                return ResourceManager.GetString("MSG_EXEC_SEQ", resourceCulture);
            }
        }
        
        internal static string MSG_EXEC_SEQ_DIFPARENT {
            get {
                return ResourceManager.GetString("MSG_EXEC_SEQ_DIFPARENT", resourceCulture);
            }
        }
        
        internal static string MSG_EXISTSIN_PANEL {
            get {
                return ResourceManager.GetString("MSG_EXISTSIN_PANEL", resourceCulture);
            }
        }
        
        internal static string MSG_EXTRACT_HEADERTEXT {
            get {
                return ResourceManager.GetString("MSG_EXTRACT_HEADERTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_EXTRACTPART_DIALOG {
            get {
                return ResourceManager.GetString("MSG_EXTRACTPART_DIALOG", resourceCulture);
            }
        }
        
        internal static string MSG_FEATURE_DISABLE {
            get {
                return ResourceManager.GetString("MSG_FEATURE_DISABLE", resourceCulture);
            }
        }
        
        internal static string MSG_FETCH_ALIAS_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_FETCH_ALIAS_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_FETCH_ALIASFILES {
            get {
                return ResourceManager.GetString("MSG_FETCH_ALIASFILES", resourceCulture);
            }
        }
        
        internal static string MSG_FETCH_BRUSH_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_FETCH_BRUSH_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_FETCH_BRUSHFILES {
            get {
                return ResourceManager.GetString("MSG_FETCH_BRUSHFILES", resourceCulture);
            }
        }
        
        internal static string MSG_FETCH_MODULES_FROM_RC {
            get {
                return ResourceManager.GetString("MSG_FETCH_MODULES_FROM_RC", resourceCulture);
            }
        }
        
        internal static string MSG_FETCH_PROGRAM_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_FETCH_PROGRAM_COMPLETED", resourceCulture);
            }
        }
        
        internal static string MSG_FETCH_PROGRAMFILES {
            get {
                return ResourceManager.GetString("MSG_FETCH_PROGRAMFILES", resourceCulture);
            }
        }
        
        internal static string MSG_FILES_NOT_TRANSFERRED {
            get {
                return ResourceManager.GetString("MSG_FILES_NOT_TRANSFERRED", resourceCulture);
            }
        }
        
        internal static string MSG_FLUID_CONSUMPTION {
            get {
                return ResourceManager.GetString("MSG_FLUID_CONSUMPTION", resourceCulture);
            }
        }
        
        internal static string MSG_FREEHAND_HEADERTEXT {
            get {
                return ResourceManager.GetString("MSG_FREEHAND_HEADERTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_GENERAL {
            get {
                return ResourceManager.GetString("MSG_GENERAL", resourceCulture);
            }
        }
        
        internal static string MSG_GRAHICINVALID {
            get {
                return ResourceManager.GetString("MSG_GRAHICINVALID", resourceCulture);
            }
        }
        
        internal static string MSG_GRID_CREATED {
            get {
                return ResourceManager.GetString("MSG_GRID_CREATED", resourceCulture);
            }
        }
        
        internal static string MSG_HELP_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_HELP_FILE_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_IDENTIFIED_AS_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_IDENTIFIED_AS_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_INCORRECT_BRUSH_FILES {
            get {
                return ResourceManager.GetString("MSG_INCORRECT_BRUSH_FILES", resourceCulture);
            }
        }
        
        internal static string MSG_INDEXMAPPING {
            get {
                return ResourceManager.GetString("MSG_INDEXMAPPING", resourceCulture);
            }
        }
        
        internal static string MSG_INHIBITING_PRODUCTION {
            get {
                return ResourceManager.GetString("MSG_INHIBITING_PRODUCTION", resourceCulture);
            }
        }
        
        internal static string MSG_INSERTING_JOB {
            get {
                return ResourceManager.GetString("MSG_INSERTING_JOB", resourceCulture);
            }
        }
        
        internal static string MSG_INVAILDPROGRAM_APPENDED {
            get {
                return ResourceManager.GetString("MSG_INVAILDPROGRAM_APPENDED", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_BRUSH_NUMBER {
            get {
                return ResourceManager.GetString("MSG_INVALID_BRUSH_NUMBER", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_BRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_INVALID_BRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_MATH_EXPRESSION {
            get {
                return ResourceManager.GetString("MSG_INVALID_MATH_EXPRESSION", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_PART {
            get {
                return ResourceManager.GetString("MSG_INVALID_PART", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_PATH {
            get {
                return ResourceManager.GetString("MSG_INVALID_PATH", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_PROGRAM_NUMBER {
            get {
                return ResourceManager.GetString("MSG_INVALID_PROGRAM_NUMBER", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_SPRAYFAN_NAME {
            get {
                return ResourceManager.GetString("MSG_INVALID_SPRAYFAN_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_INVALID_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_WORKPIECE_MAPPING_FILE {
            get {
                return ResourceManager.GetString("MSG_INVALID_WORKPIECE_MAPPING_FILE", resourceCulture);
            }
        }
        
        internal static string MSG_INVALIDCHARS_BRUSHTABLENAME {
            get {
                return ResourceManager.GetString("MSG_INVALIDCHARS_BRUSHTABLENAME", resourceCulture);
            }
        }
        
        internal static string MSG_JOB_APPENDED {
            get {
                return ResourceManager.GetString("MSG_JOB_APPENDED", resourceCulture);
            }
        }
        
        internal static string MSG_JOB_APPENDED_TO_CONTOLLER {
            get {
                return ResourceManager.GetString("MSG_JOB_APPENDED_TO_CONTOLLER", resourceCulture);
            }
        }
        
        internal static string MSG_JOB_CREATION {
            get {
                return ResourceManager.GetString("MSG_JOB_CREATION", resourceCulture);
            }
        }
        
        internal static string MSG_JOB_DELETED {
            get {
                return ResourceManager.GetString("MSG_JOB_DELETED", resourceCulture);
            }
        }
        
        internal static string MSG_JOB_EDITED {
            get {
                return ResourceManager.GetString("MSG_JOB_EDITED", resourceCulture);
            }
        }
        
        internal static string MSG_JOB_INHIBIT {
            get {
                return ResourceManager.GetString("MSG_JOB_INHIBIT", resourceCulture);
            }
        }
        
        internal static string MSG_JOB_INSERTED {
            get {
                return ResourceManager.GetString("MSG_JOB_INSERTED", resourceCulture);
            }
        }
    }
}
