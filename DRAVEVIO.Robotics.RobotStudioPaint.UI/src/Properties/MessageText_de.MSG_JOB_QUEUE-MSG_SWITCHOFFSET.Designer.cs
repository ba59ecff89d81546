namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    internal partial class MessageText_de {
        
        internal static string MSG_JOB_QUEUE {
            get {
                return ResourceManager.GetString("MSG_JOB_QUEUE", resourceCulture);
            }
        }
        
        internal static string MSG_JOBQUEUE_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_JOBQUEUE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_JOINTTARGET_INVALID {
            get {
                return ResourceManager.GetString("MSG_JOINTTARGET_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_LEFTDIFFWINDOW_CAPTION {
            get {
                return ResourceManager.GetString("MSG_LEFTDIFFWINDOW_CAPTION", resourceCulture);
            }
        }
        
        internal static string MSG_LIB_COPIED_TO_WORKPIECES {
            get {
                return ResourceManager.GetString("MSG_LIB_COPIED_TO_WORKPIECES", resourceCulture);
            }
        }
        
        internal static string MSG_LINKTYPE_NOTSUPPORTED {
            get {
                return ResourceManager.GetString("MSG_LINKTYPE_NOTSUPPORTED", resourceCulture);
            }
        }
        
        internal static string MSG_LOADBRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_LOADBRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_LOADED_PANELS {
            get {
                return ResourceManager.GetString("MSG_LOADED_PANELS", resourceCulture);
            }
        }
        
        internal static string MSG_LOADED_PROGRAMS {
            get {
                return ResourceManager.GetString("MSG_LOADED_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string MSG_LOADED_WPORKPIECE_SUCCESSFULLY {
            get {
                return ResourceManager.GetString("MSG_LOADED_WPORKPIECE_SUCCESSFULLY", resourceCulture);
            }
        }
        
        internal static string MSG_LOADING_PROGRAMS {
            get {
                return ResourceManager.GetString("MSG_LOADING_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string MSG_LOADING_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_LOADING_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_LOADING_WORKPIECE_FAILED {
            get {
                return ResourceManager.GetString("MSG_LOADING_WORKPIECE_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_LOCAL_BRUSHTABLE_IS_LOADED {
            get {
                return ResourceManager.GetString("MSG_LOCAL_BRUSHTABLE_IS_LOADED", resourceCulture);
            }
        }
        
        internal static string MSG_LOCAL_MODULE_IS_LOADED {
            get {
                return ResourceManager.GetString("MSG_LOCAL_MODULE_IS_LOADED", resourceCulture);
            }
        }
        
        internal static string MSG_LOCALBRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_LOCALBRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_MAJOR_AXIS_INVALID {
            get {
                return ResourceManager.GetString("MSG_MAJOR_AXIS_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_MAJOR_AXIS_OUTOFREACH {
            get {
                return ResourceManager.GetString("MSG_MAJOR_AXIS_OUTOFREACH", resourceCulture);
            }
        }
        
        internal static string MSG_MAJOR_AXIS_REACHABLE {
            get {
                return ResourceManager.GetString("MSG_MAJOR_AXIS_REACHABLE", resourceCulture);
            }
        }
        
        internal static string MSG_MAP_TO_CONTROLLER_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_MAP_TO_CONTROLLER_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_MAP_TO_ONLINE_CONTROLLER {
            get {
                return ResourceManager.GetString("MSG_MAP_TO_ONLINE_CONTROLLER", resourceCulture);
            }
        }
        
        internal static string MSG_MATERIALCODE {
            get {
                return ResourceManager.GetString("MSG_MATERIALCODE", resourceCulture);
            }
        }
        
        internal static string MSG_MAX_CHANNEL_VALUE {
            get {
                return ResourceManager.GetString("MSG_MAX_CHANNEL_VALUE", resourceCulture);
            }
        }
        
        internal static string MSG_MAXVALUE {
            get {
                return ResourceManager.GetString("MSG_MAXVALUE", resourceCulture);
            }
        }
        
        internal static string MSG_MERGEPANELS {
            get {
                return ResourceManager.GetString("MSG_MERGEPANELS", resourceCulture);
            }
        }
        
        internal static string MSG_MIN_CHANNEL_VALUE {
            get {
                return ResourceManager.GetString("MSG_MIN_CHANNEL_VALUE", resourceCulture);
            }
        }
        
        internal static string MSG_MINVALUE {
            get {
                return ResourceManager.GetString("MSG_MINVALUE", resourceCulture);
            }
        }
        
        internal static string MSG_MIRROR_MODULE_ROBOT {
            get {
                return ResourceManager.GetString("MSG_MIRROR_MODULE_ROBOT", resourceCulture);
            }
        }
        
        internal static string MSG_MIRROR_NOT_POSSIBLE {
            get {
                return ResourceManager.GetString("MSG_MIRROR_NOT_POSSIBLE", resourceCulture);
            }
        }
        
        internal static string MSG_MIRROR_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_MIRROR_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_MIRROR_PROGRAM_COMPLETE {
            get {
                return ResourceManager.GetString("MSG_MIRROR_PROGRAM_COMPLETE", resourceCulture);
            }
        }
        
        internal static string MSG_MIRROR_PROGRAM_FAILED {
            get {
                return ResourceManager.GetString("MSG_MIRROR_PROGRAM_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_MOD_COPIED_TO_PROGRAMS {
            get {
                return ResourceManager.GetString("MSG_MOD_COPIED_TO_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string MSG_MOD_NAME_SAME_AS_CURRENT {
            get {
                return ResourceManager.GetString("MSG_MOD_NAME_SAME_AS_CURRENT", resourceCulture);
            }
        }
        
        internal static string MSG_MOD_NOT_PRESENT {
            get {
                return ResourceManager.GetString("MSG_MOD_NOT_PRESENT", resourceCulture);
            }
        }
        
        internal static string MSG_MODULE_ADDED_TO_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_MODULE_ADDED_TO_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_MODULE_ALREADYEXISTS {
            get {
                return ResourceManager.GetString("MSG_MODULE_ALREADYEXISTS", resourceCulture);
            }
        }
        
        internal static string MSG_MODULE_INVALID {
            get {
                return ResourceManager.GetString("MSG_MODULE_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_MODULE_NOT_FOUND_IN_VC {
            get {
                return ResourceManager.GetString("MSG_MODULE_NOT_FOUND_IN_VC", resourceCulture);
            }
        }
        
        internal static string MSG_MODULE_NOT_PRESENT {
            get {
                return ResourceManager.GetString("MSG_MODULE_NOT_PRESENT", resourceCulture);
            }
        }
        
        internal static string MSG_MODULES_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_MODULES_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_MOVEPANELS {
            get {
                return ResourceManager.GetString("MSG_MOVEPANELS", resourceCulture);
            }
        }
        
        internal static string MSG_NAME {
            get {
                return ResourceManager.GetString("MSG_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_NEGATIVE_CHANNEL_VALUE {
            get {
                return ResourceManager.GetString("MSG_NEGATIVE_CHANNEL_VALUE", resourceCulture);
            }
        }
        
        internal static string MSG_NEW_PATH_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_NEW_PATH_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_NEW_SETBRUSH {
            get {
                return ResourceManager.GetString("MSG_NEW_SETBRUSH", resourceCulture);
            }
        }
        
        internal static string MSG_NEWBRUSHTABLENAME {
            get {
                return ResourceManager.GetString("MSG_NEWBRUSHTABLENAME", resourceCulture);
            }
        }
        
        internal static string MSG_NEWPANEL_CREATED {
            get {
                return ResourceManager.GetString("MSG_NEWPANEL_CREATED", resourceCulture);
            }
        }
        
        internal static string MSG_NO {
            get {
                return ResourceManager.GetString("MSG_NO", resourceCulture);
            }
        }
        
        internal static string MSG_NO_ACTIVEBRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_NO_ACTIVEBRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_NO_CHANGES_FOR_DISTRIBUTION {
            get {
                return ResourceManager.GetString("MSG_NO_CHANGES_FOR_DISTRIBUTION", resourceCulture);
            }
        }
        
        internal static string MSG_NO_COLLISION_SETS {
            get {
                return ResourceManager.GetString("MSG_NO_COLLISION_SETS", resourceCulture);
            }
        }
        
        internal static string MSG_NO_CONNECTION_RC {
            get {
                return ResourceManager.GetString("MSG_NO_CONNECTION_RC", resourceCulture);
            }
        }
        
        internal static string MSG_NO_CONTROLLER_SELECTED {
            get {
                return ResourceManager.GetString("MSG_NO_CONTROLLER_SELECTED", resourceCulture);
            }
        }
        
        internal static string MSG_NO_FILE_SERVICE {
            get {
                return ResourceManager.GetString("MSG_NO_FILE_SERVICE", resourceCulture);
            }
        }
        
        internal static string MSG_NO_JOB_SELECTED {
            get {
                return ResourceManager.GetString("MSG_NO_JOB_SELECTED", resourceCulture);
            }
        }
        
        internal static string MSG_NO_MODULES_MAPPED_FOR_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_NO_MODULES_MAPPED_FOR_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_NO_MODULES_SELECTED {
            get {
                return ResourceManager.GetString("MSG_NO_MODULES_SELECTED", resourceCulture);
            }
        }
        
        internal static string MSG_NO_RELEVANT_SELECTION {
            get {
                return ResourceManager.GetString("MSG_NO_RELEVANT_SELECTION", resourceCulture);
            }
        }
        
        internal static string MSG_NO_REPORTS {
            get {
                return ResourceManager.GetString("MSG_NO_REPORTS", resourceCulture);
            }
        }
        
        internal static string MSG_NO_SELECTION {
            get {
                return ResourceManager.GetString("MSG_NO_SELECTION", resourceCulture);
            }
        }
        
        internal static string MSG_NO_WORKOBJECTS {
            get {
                return ResourceManager.GetString("MSG_NO_WORKOBJECTS", resourceCulture);
            }
        }
        
        internal static string MSG_NODISTRIBUTIONRULESCONFIGURED {
            get {
                return ResourceManager.GetString("MSG_NODISTRIBUTIONRULESCONFIGURED", resourceCulture);
            }
        }
        
        internal static string MSG_NON_NUMERIC_PROGRAM_NUMBER {
            get {
                return ResourceManager.GetString("MSG_NON_NUMERIC_PROGRAM_NUMBER", resourceCulture);
            }
        }
        
        internal static string MSG_NOPART_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_NOPART_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_NOT_IDENTIFIED_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_NOT_IDENTIFIED_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_NOT_VALID_NAME {
            get {
                return ResourceManager.GetString("MSG_NOT_VALID_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_NOTCONNECTEDLOCALBRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_NOTCONNECTEDLOCALBRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_NOTOOLSATTACHED {
            get {
                return ResourceManager.GetString("MSG_NOTOOLSATTACHED", resourceCulture);
            }
        }
        
        internal static string MSG_NOTVALID_PANELNAME {
            get {
                return ResourceManager.GetString("MSG_NOTVALID_PANELNAME", resourceCulture);
            }
        }
        
        internal static string MSG_NOVALIDPANEL {
            get {
                return ResourceManager.GetString("MSG_NOVALIDPANEL", resourceCulture);
            }
        }
        
        internal static string MSG_NOWORKPIECE {
            get {
                return ResourceManager.GetString("MSG_NOWORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_OFFSETSELECTION {
            get {
                return ResourceManager.GetString("MSG_OFFSETSELECTION", resourceCulture);
            }
        }
        
        internal static string MSG_ONDEACTIVATE_TRUE {
            get {
                return ResourceManager.GetString("MSG_ONDEACTIVATE_TRUE", resourceCulture);
            }
        }
        
        internal static string MSG_ONLOAD {
            get {
                return ResourceManager.GetString("MSG_ONLOAD", resourceCulture);
            }
        }
        
        internal static string MSG_OPTIONCODE {
            get {
                return ResourceManager.GetString("MSG_OPTIONCODE", resourceCulture);
            }
        }
        
        internal static string MSG_PAINTSPECIFICATION_INVALID_SAVE {
            get {
                return ResourceManager.GetString("MSG_PAINTSPECIFICATION_INVALID_SAVE", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_COPIEDTO {
            get {
                return ResourceManager.GetString("MSG_PANEL_COPIEDTO", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_DELETED {
            get {
                return ResourceManager.GetString("MSG_PANEL_DELETED", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_DELETED_FAILED {
            get {
                return ResourceManager.GetString("MSG_PANEL_DELETED_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_INVALID {
            get {
                return ResourceManager.GetString("MSG_PANEL_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_INVALIDNAME {
            get {
                return ResourceManager.GetString("MSG_PANEL_INVALIDNAME", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_MERGEDINTO {
            get {
                return ResourceManager.GetString("MSG_PANEL_MERGEDINTO", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_MERGEDINTO_FAILED {
            get {
                return ResourceManager.GetString("MSG_PANEL_MERGEDINTO_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_MOVEDTO {
            get {
                return ResourceManager.GetString("MSG_PANEL_MOVEDTO", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_NAMEEXIST {
            get {
                return ResourceManager.GetString("MSG_PANEL_NAMEEXIST", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_NOTIFICATIONAREA {
            get {
                return ResourceManager.GetString("MSG_PANEL_NOTIFICATIONAREA", resourceCulture);
            }
        }
        
        internal static string MSG_PANEL_REMOVED {
            get {
                return ResourceManager.GetString("MSG_PANEL_REMOVED", resourceCulture);
            }
        }
        
        internal static string MSG_PANELCONTAINSNOPART {
            get {
                return ResourceManager.GetString("MSG_PANELCONTAINSNOPART", resourceCulture);
            }
        }
        
        internal static string MSG_PANELNOTVALID {
            get {
                return ResourceManager.GetString("MSG_PANELNOTVALID", resourceCulture);
            }
        }
        
        internal static string MSG_PART_BELONGS_TO_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_PART_BELONGS_TO_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_PART_NOT_SPLIT {
            get {
                return ResourceManager.GetString("MSG_PART_NOT_SPLIT", resourceCulture);
            }
        }
        
        internal static string MSG_PART_SPLIT_ERROR {
            get {
                return ResourceManager.GetString("MSG_PART_SPLIT_ERROR", resourceCulture);
            }
        }
        
        internal static string MSG_PART_SPLIT_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_PART_SPLIT_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_PARTIALLY_LOADED_PROGRAMS {
            get {
                return ResourceManager.GetString("MSG_PARTIALLY_LOADED_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string MSG_PGM_MAT_MISSING {
            get {
                return ResourceManager.GetString("MSG_PGM_MAT_MISSING", resourceCulture);
            }
        }
        
        internal static string MSG_PGM_NOT_PRESENT_IN_ANY_CONTROLLER {
            get {
                return ResourceManager.GetString("MSG_PGM_NOT_PRESENT_IN_ANY_CONTROLLER", resourceCulture);
            }
        }
        
        internal static string MSG_PGM_NOT_PRESENT_IN_CONTROLLER {
            get {
                return ResourceManager.GetString("MSG_PGM_NOT_PRESENT_IN_CONTROLLER", resourceCulture);
            }
        }
        
        internal static string MSG_PLAY_SIMULATION {
            get {
                return ResourceManager.GetString("MSG_PLAY_SIMULATION", resourceCulture);
            }
        }
        
        internal static string MSG_POSITION_WORKPIECE_FAILED {
            get {
                return ResourceManager.GetString("MSG_POSITION_WORKPIECE_FAILED", resourceCulture);
            }
        }
        
        internal static string MSG_POSITION_WORKPIECE_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_POSITION_WORKPIECE_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_PREFERENCES {
            get {
                return ResourceManager.GetString("MSG_PREFERENCES", resourceCulture);
            }
        }
        
        internal static string MSG_PREFERENCES_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_PREFERENCES_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_PREPARE_FOR_EXECUTION {
            get {
                return ResourceManager.GetString("MSG_PREPARE_FOR_EXECUTION", resourceCulture);
            }
        }
        
        internal static string MSG_PROC_INVALID {
            get {
                return ResourceManager.GetString("MSG_PROC_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_PROCEDURENAME_EMPTY {
            get {
                return ResourceManager.GetString("MSG_PROCEDURENAME_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_PROCEDURENAME_INVALID {
            get {
                return ResourceManager.GetString("MSG_PROCEDURENAME_INVALID", resourceCulture);
            }
        }
        
        internal static string MSG_PROCEED {
            get {
                return ResourceManager.GetString("MSG_PROCEED", resourceCulture);
            }
        }
        
        internal static string MSG_PRODUCTION {
            get {
                return ResourceManager.GetString("MSG_PRODUCTION", resourceCulture);
            }
        }
        
        internal static string MSG_PRODUCTION_INHIBITED {
            get {
                return ResourceManager.GetString("MSG_PRODUCTION_INHIBITED", resourceCulture);
            }
        }
        
        internal static string MSG_PRODUCTION_STARTED {
            get {
                return ResourceManager.GetString("MSG_PRODUCTION_STARTED", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAM_APPENDED {
            get {
                return ResourceManager.GetString("MSG_PROGRAM_APPENDED", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAM_NAME_EMPTY {
            get {
                return ResourceManager.GetString("MSG_PROGRAM_NAME_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAM_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_PROGRAM_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAM_NOT_FOUND_IN_RC {
            get {
                return ResourceManager.GetString("MSG_PROGRAM_NOT_FOUND_IN_RC", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAM_NOT_SELECTED {
            get {
                return ResourceManager.GetString("MSG_PROGRAM_NOT_SELECTED", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAM_NUMBER_EMPTY {
            get {
                return ResourceManager.GetString("MSG_PROGRAM_NUMBER_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAM_SAVE_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_PROGRAM_SAVE_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAMCODE {
            get {
                return ResourceManager.GetString("MSG_PROGRAMCODE", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAMS {
            get {
                return ResourceManager.GetString("MSG_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAMS_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_PROGRAMS_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_PROGRAMS_NOT_LOADED {
            get {
                return ResourceManager.GetString("MSG_PROGRAMS_NOT_LOADED", resourceCulture);
            }
        }
        
        internal static string MSG_QUEUE_CLEARED {
            get {
                return ResourceManager.GetString("MSG_QUEUE_CLEARED", resourceCulture);
            }
        }
        
        internal static string MSG_RC_NOT_CONNECTED {
            get {
                return ResourceManager.GetString("MSG_RC_NOT_CONNECTED", resourceCulture);
            }
        }
        
        internal static string MSG_RC_ONLINE {
            get {
                return ResourceManager.GetString("MSG_RC_ONLINE", resourceCulture);
            }
        }
        
        internal static string MSG_REAL_CONTROLLER_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_REAL_CONTROLLER_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_REMOVE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_REMOVE_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string MSG_REPLACE_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_REPLACE_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_REPORTS {
            get {
                return ResourceManager.GetString("MSG_REPORTS", resourceCulture);
            }
        }
        
        internal static string MSG_RESET_SIMULATION {
            get {
                return ResourceManager.GetString("MSG_RESET_SIMULATION", resourceCulture);
            }
        }
        
        internal static string MSG_RIGHTDIFFWINDOW_CAPTION {
            get {
                return ResourceManager.GetString("MSG_RIGHTDIFFWINDOW_CAPTION", resourceCulture);
            }
        }
        
        internal static string MSG_ROBOT_CONNECTION {
            get {
                return ResourceManager.GetString("MSG_ROBOT_CONNECTION", resourceCulture);
            }
        }
        
        internal static string MSG_ROWS_BRUSHDEVICE_CHANNELS {
            get {
                return ResourceManager.GetString("MSG_ROWS_BRUSHDEVICE_CHANNELS", resourceCulture);
            }
        }
        
        internal static string MSG_RULES {
            get {
                return ResourceManager.GetString("MSG_RULES", resourceCulture);
            }
        }
        
        internal static string MSG_RULES_DELETE {
            get {
                return ResourceManager.GetString("MSG_RULES_DELETE", resourceCulture);
            }
        }
        
        internal static string MSG_SAVE_CHANGES {
            get {
                return ResourceManager.GetString("MSG_SAVE_CHANGES", resourceCulture);
            }
        }
        
        internal static string MSG_SAVE_PROGRAM_CHANGES {
            get {
                return ResourceManager.GetString("MSG_SAVE_PROGRAM_CHANGES", resourceCulture);
            }
        }
        
        internal static string MSG_SAVECHANGES {
            get {
                return ResourceManager.GetString("MSG_SAVECHANGES", resourceCulture);
            }
        }
        
        internal static string MSG_SAVEREQUIRED {
            get {
                return ResourceManager.GetString("MSG_SAVEREQUIRED", resourceCulture);
            }
        }
        
        internal static string MSG_SAVETOOTHERROBOTS {
            get {
                return ResourceManager.GetString("MSG_SAVETOOTHERROBOTS", resourceCulture);
            }
        }
        
        internal static string MSG_SAVETORAPID {
            get {
                return ResourceManager.GetString("MSG_SAVETORAPID", resourceCulture);
            }
        }
        
        internal static string MSG_SELECINGRAPHICS {
            get {
                return ResourceManager.GetString("MSG_SELECINGRAPHICS", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_BRUSHTABLE {
            get {
                return ResourceManager.GetString("MSG_SELECT_BRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_SELECT_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_QUESTION {
            get {
                return ResourceManager.GetString("MSG_SELECT_QUESTION", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_ROBOT {
            get {
                return ResourceManager.GetString("MSG_SELECT_ROBOT", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_WORKPIECE {
            get {
                return ResourceManager.GetString("MSG_SELECT_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string MSG_SELECTED_MODULE_ALREADY_LOADED {
            get {
                return ResourceManager.GetString("MSG_SELECTED_MODULE_ALREADY_LOADED", resourceCulture);
            }
        }
        
        internal static string MSG_SELECTION_MODE_SURFACE {
            get {
                return ResourceManager.GetString("MSG_SELECTION_MODE_SURFACE", resourceCulture);
            }
        }
        
        internal static string MSG_SELECTIONMODE_PART {
            get {
                return ResourceManager.GetString("MSG_SELECTIONMODE_PART", resourceCulture);
            }
        }
        
        internal static string MSG_SELECTIONMODE_SURFACE {
            get {
                return ResourceManager.GetString("MSG_SELECTIONMODE_SURFACE", resourceCulture);
            }
        }
        
        internal static string MSG_SELECTIONNOTPARTOFPANEL {
            get {
                return ResourceManager.GetString("MSG_SELECTIONNOTPARTOFPANEL", resourceCulture);
            }
        }
        
        internal static string MSG_SELECTWORKPIECE_GRAPHICS {
            get {
                return ResourceManager.GetString("MSG_SELECTWORKPIECE_GRAPHICS", resourceCulture);
            }
        }
        
        internal static string MSG_SET_BATCHITEM_VALUES {
            get {
                return ResourceManager.GetString("MSG_SET_BATCHITEM_VALUES", resourceCulture);
            }
        }
        
        internal static string MSG_SETASACTIVE {
            get {
                return ResourceManager.GetString("MSG_SETASACTIVE", resourceCulture);
            }
        }
        
        internal static string MSG_SETBRUSH_NOT_ONPATH {
            get {
                return ResourceManager.GetString("MSG_SETBRUSH_NOT_ONPATH", resourceCulture);
            }
        }
        
        internal static string MSG_SETTINGS {
            get {
                return ResourceManager.GetString("MSG_SETTINGS", resourceCulture);
            }
        }
        
        internal static string MSG_SHOPFLOOR_FULL_FEATURES_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("MSG_SHOPFLOOR_FULL_FEATURES_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string MSG_SHOPFLOOR_PARTIAL_FEATURES_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("MSG_SHOPFLOOR_PARTIAL_FEATURES_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string MSG_SIM_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_SIM_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_SIMULATION {
            get {
                return ResourceManager.GetString("MSG_SIMULATION", resourceCulture);
            }
        }
        
        internal static string MSG_SIMULATION_HELPTEXT {
            get {
                return ResourceManager.GetString("MSG_SIMULATION_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_SIMULATION_OPTIONS {
            get {
                return ResourceManager.GetString("MSG_SIMULATION_OPTIONS", resourceCulture);
            }
        }
        
        internal static string MSG_SIMULATION_START_ERRORS {
            get {
                return ResourceManager.GetString("MSG_SIMULATION_START_ERRORS", resourceCulture);
            }
        }
        
        internal static string MSG_SIMULATION_START_WARNINGS {
            get {
                return ResourceManager.GetString("MSG_SIMULATION_START_WARNINGS", resourceCulture);
            }
        }
        
        internal static string MSG_SIMULATION_TEXT {
            get {
                return ResourceManager.GetString("MSG_SIMULATION_TEXT", resourceCulture);
            }
        }
        
        internal static string MSG_SPLITTING_PROGRESS {
            get {
                return ResourceManager.GetString("MSG_SPLITTING_PROGRESS", resourceCulture);
            }
        }
        
        internal static string MSG_SPRAY_FAN_HEADER {
            get {
                return ResourceManager.GetString("MSG_SPRAY_FAN_HEADER", resourceCulture);
            }
        }
        
        internal static string MSG_SPRAY_FAN_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_SPRAY_FAN_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MSG_SPRAY_FANS {
            get {
                return ResourceManager.GetString("MSG_SPRAY_FANS", resourceCulture);
            }
        }
        
        internal static string MSG_SPRAYFANNAME_EMPTY {
            get {
                return ResourceManager.GetString("MSG_SPRAYFANNAME_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_STARING_PRODUCTION {
            get {
                return ResourceManager.GetString("MSG_STARING_PRODUCTION", resourceCulture);
            }
        }
        
        internal static string MSG_STOP_SIMULATION {
            get {
                return ResourceManager.GetString("MSG_STOP_SIMULATION", resourceCulture);
            }
        }
        
        internal static string MSG_SUCCESS_CREATE_NEW_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_SUCCESS_CREATE_NEW_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_SWITCHOFFSET {
            get {
                return ResourceManager.GetString("MSG_SWITCHOFFSET", resourceCulture);
            }
        }
    }
}
