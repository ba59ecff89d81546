namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    internal partial class MessageText_de {
        
        internal static string RIBBON_GROUP_DIVIDE {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_DIVIDE", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_GENERAL {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_GENERAL", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_GENERAL_HELP {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_GENERAL_HELP", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_GRAPHICS {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_GRAPHICS", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_HELP {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_HELP", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_IMPORT {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_IMPORT", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_ORGANIZE {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_ORGANIZE", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_PANEL {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_PANEL", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_PROGRAM {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_PROGRAM", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_SHAPEPANEL {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_SHAPEPANEL", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_TARGET_FREEHAND {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_TARGET_FREEHAND", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_TARGET_MODIFY {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_TARGET_MODIFY", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_TARGET_VIEW {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_TARGET_VIEW", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_TRANSFER {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_TRANSFER", resourceCulture);
            }
        }
        
        internal static string RIBBON_GROUP_VA {
            get {
                return ResourceManager.GetString("RIBBON_GROUP_VA", resourceCulture);
            }
        }
        
        internal static string RIBBON_HELP_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_HELP_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_HELPTEXT_FLIPBY180 {
            get {
                return ResourceManager.GetString("RIBBON_HELPTEXT_FLIPBY180", resourceCulture);
            }
        }
        
        internal static string RIBBON_HELPTEXT_ROTATECLOCKWISE {
            get {
                return ResourceManager.GetString("RIBBON_HELPTEXT_ROTATECLOCKWISE", resourceCulture);
            }
        }
        
        internal static string RIBBON_HELPTEXT_ROTATECOUNTERCLOCKWISE {
            get {
                return ResourceManager.GetString("RIBBON_HELPTEXT_ROTATECOUNTERCLOCKWISE", resourceCulture);
            }
        }
        
        internal static string RIBBON_IMPORT_WORKPIECE {
            get {
                return ResourceManager.GetString("RIBBON_IMPORT_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string RIBBON_LOAD_MODULE_HELP_TEXT {
            get {
                return ResourceManager.GetString("RIBBON_LOAD_MODULE_HELP_TEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_LOAD_PROGRAMS {
            get {
                return ResourceManager.GetString("RIBBON_LOAD_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string RIBBON_LOAD_PROGRAMS_HELP_TEXT {
            get {
                return ResourceManager.GetString("RIBBON_LOAD_PROGRAMS_HELP_TEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_MANUAL {
            get {
                return ResourceManager.GetString("RIBBON_MANUAL", resourceCulture);
            }
        }
        
        internal static string RIBBON_MERGEWITHPANEL {
            get {
                return ResourceManager.GetString("RIBBON_MERGEWITHPANEL", resourceCulture);
            }
        }
        
        internal static string RIBBON_MERGEWITHPANEL_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_MERGEWITHPANEL_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_MOVETOWORKPIECE {
            get {
                return ResourceManager.GetString("RIBBON_MOVETOWORKPIECE", resourceCulture);
            }
        }
        
        internal static string RIBBON_MOVETOWORKPIECE_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_MOVETOWORKPIECE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_NEW_PROGRAM_FROM_EXISTING {
            get {
                return ResourceManager.GetString("RIBBON_NEW_PROGRAM_FROM_EXISTING", resourceCulture);
            }
        }
        
        internal static string RIBBON_NEW_PROGRAM_HELP_TEXT {
            get {
                return ResourceManager.GetString("RIBBON_NEW_PROGRAM_HELP_TEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_NEW_PROGRAM_TEXT {
            get {
                return ResourceManager.GetString("RIBBON_NEW_PROGRAM_TEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_PANELAREA_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_PANELAREA_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_REPLICATE {
            get {
                return ResourceManager.GetString("RIBBON_REPLICATE", resourceCulture);
            }
        }
        
        internal static string RIBBON_REPLICATE_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_REPLICATE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_SAVETORAPID {
            get {
                return ResourceManager.GetString("RIBBON_SAVETORAPID", resourceCulture);
            }
        }
        
        internal static string RIBBON_SELECTFROMSTATION {
            get {
                return ResourceManager.GetString("RIBBON_SELECTFROMSTATION", resourceCulture);
            }
        }
        
        internal static string RIBBON_SELECTFROMSTATION_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_SELECTFROMSTATION_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_SETTINGS {
            get {
                return ResourceManager.GetString("RIBBON_SETTINGS", resourceCulture);
            }
        }
        
        internal static string RIBBON_SHOW_HIDE_PANELS {
            get {
                return ResourceManager.GetString("RIBBON_SHOW_HIDE_PANELS", resourceCulture);
            }
        }
        
        internal static string RIBBON_SHOWHIDE {
            get {
                return ResourceManager.GetString("RIBBON_SHOWHIDE", resourceCulture);
            }
        }
        
        internal static string RIBBON_SHOWHIDE_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_SHOWHIDE_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_SIMULATION {
            get {
                return ResourceManager.GetString("RIBBON_SIMULATION", resourceCulture);
            }
        }
        
        internal static string RIBBON_SYNCHRONIZE {
            get {
                return ResourceManager.GetString("RIBBON_SYNCHRONIZE", resourceCulture);
            }
        }
        
        internal static string RIBBON_USER_AUTHENTICATION {
            get {
                return ResourceManager.GetString("RIBBON_USER_AUTHENTICATION", resourceCulture);
            }
        }
        
        internal static string RIBBON_VERIFY {
            get {
                return ResourceManager.GetString("RIBBON_VERIFY", resourceCulture);
            }
        }
        
        internal static string RIBBON_VIEWSPRAYFAN {
            get {
                return ResourceManager.GetString("RIBBON_VIEWSPRAYFAN", resourceCulture);
            }
        }
        
        internal static string RIBBON_VIEWSPRAYFAN_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_VIEWSPRAYFAN_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string RIBBON_WORKPIECE_PROGRAM_MAPPING {
            get {
                return ResourceManager.GetString("RIBBON_WORKPIECE_PROGRAM_MAPPING", resourceCulture);
            }
        }
        
        internal static string RIBBON_WORKPIECES_GALLERY {
            get {
                return ResourceManager.GetString("RIBBON_WORKPIECES_GALLERY", resourceCulture);
            }
        }
        
        internal static string ROBOT_TEXT {
            get {
                return ResourceManager.GetString("ROBOT_TEXT", resourceCulture);
            }
        }
        
        internal static string ROBOTSTUDIO_PAINTING_POWERPAC {
            get {
                return ResourceManager.GetString("ROBOTSTUDIO_PAINTING_POWERPAC", resourceCulture);
            }
        }
        
        internal static string ROTATE_ABOUT {
            get {
                return ResourceManager.GetString("ROTATE_ABOUT", resourceCulture);
            }
        }
        
        internal static string ROTATION_DEG {
            get {
                return ResourceManager.GetString("ROTATION_DEG", resourceCulture);
            }
        }
        
        internal static string ROTATION_HEADER_TEXT {
            get {
                return ResourceManager.GetString("ROTATION_HEADER_TEXT", resourceCulture);
            }
        }
        
        internal static string RULES_ALREADY_CONFIGURED {
            get {
                return ResourceManager.GetString("RULES_ALREADY_CONFIGURED", resourceCulture);
            }
        }
        
        internal static string SEARCH_RESULTS {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS", resourceCulture);
            }
        }
        
        internal static string SELECT {
            get {
                return ResourceManager.GetString("SELECT", resourceCulture);
            }
        }
        
        internal static string SELECT_ALL {
            get {
                return ResourceManager.GetString("SELECT_ALL", resourceCulture);
            }
        }
        
        internal static string SELECT_PANELS {
            get {
                return ResourceManager.GetString("SELECT_PANELS", resourceCulture);
            }
        }
        
        internal static string SELECT_PARTS {
            get {
                return ResourceManager.GetString("SELECT_PARTS", resourceCulture);
            }
        }
        
        internal static string SETBRUSH_PROPERTIES_TEXT {
            get {
                return ResourceManager.GetString("SETBRUSH_PROPERTIES_TEXT", resourceCulture);
            }
        }
        
        internal static string Shape {
            get {
                return ResourceManager.GetString("Shape", resourceCulture);
            }
        }
        
        internal static string Shape2 {
            get {
                return ResourceManager.GetString("Shape2", resourceCulture);
            }
        }
        
        internal static string SHOULD_NEW_TARGET_BE_CREATED {
            get {
                return ResourceManager.GetString("SHOULD_NEW_TARGET_BE_CREATED", resourceCulture);
            }
        }
        
        internal static string SHOW {
            get {
                return ResourceManager.GetString("SHOW", resourceCulture);
            }
        }
        
        internal static string SHOW_HIDE_PANEL {
            get {
                return ResourceManager.GetString("SHOW_HIDE_PANEL", resourceCulture);
            }
        }
        
        internal static string SHOW_HIDE_PATH {
            get {
                return ResourceManager.GetString("SHOW_HIDE_PATH", resourceCulture);
            }
        }
        
        internal static string SHOW_OBJECT {
            get {
                return ResourceManager.GetString("SHOW_OBJECT", resourceCulture);
            }
        }
        
        internal static string SHOWHIDE {
            get {
                return ResourceManager.GetString("SHOWHIDE", resourceCulture);
            }
        }
        
        internal static string SIMULATION_CONFIGURATION {
            get {
                return ResourceManager.GetString("SIMULATION_CONFIGURATION", resourceCulture);
            }
        }
        
        internal static string SPEED_ARGUMENT_TEXT {
            get {
                return ResourceManager.GetString("SPEED_ARGUMENT_TEXT", resourceCulture);
            }
        }
        
        internal static string SPRAYFAN_HEADER_COLOR {
            get {
                return ResourceManager.GetString("SPRAYFAN_HEADER_COLOR", resourceCulture);
            }
        }
        
        internal static string SPRAYFAN_HEADER_SPRAYDISTANCE {
            get {
                return ResourceManager.GetString("SPRAYFAN_HEADER_SPRAYDISTANCE", resourceCulture);
            }
        }
        
        internal static string STATUS_LOAD_MODULE_FAILED {
            get {
                return ResourceManager.GetString("STATUS_LOAD_MODULE_FAILED", resourceCulture);
            }
        }
        
        internal static string STATUS_LOAD_MODULE_SUCCESS {
            get {
                return ResourceManager.GetString("STATUS_LOAD_MODULE_SUCCESS", resourceCulture);
            }
        }
        
        internal static string STATUS_LOAD_PROGRAM_CANCELLED {
            get {
                return ResourceManager.GetString("STATUS_LOAD_PROGRAM_CANCELLED", resourceCulture);
            }
        }
        
        internal static string STATUS_LOAD_PROGRAM_CANCELLING {
            get {
                return ResourceManager.GetString("STATUS_LOAD_PROGRAM_CANCELLING", resourceCulture);
            }
        }
        
        internal static string STATUS_LOAD_PROGRAM_INITIALIZING {
            get {
                return ResourceManager.GetString("STATUS_LOAD_PROGRAM_INITIALIZING", resourceCulture);
            }
        }
        
        internal static string STATUS_LOAD_PROGRAM_UPDATING_GRAPHICS {
            get {
                return ResourceManager.GetString("STATUS_LOAD_PROGRAM_UPDATING_GRAPHICS", resourceCulture);
            }
        }
        
        internal static string STATUS_LOADING_PROGRAM {
            get {
                return ResourceManager.GetString("STATUS_LOADING_PROGRAM", resourceCulture);
            }
        }
        
        internal static string STATUS_REMAINING_PROGRAMS {
            get {
                return ResourceManager.GetString("STATUS_REMAINING_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string STR_BODIES {
            get {
                return ResourceManager.GetString("STR_BODIES", resourceCulture);
            }
        }
        
        internal static string STR_BODY {
            get {
                return ResourceManager.GetString("STR_BODY", resourceCulture);
            }
        }
        
        internal static string STR_COPY_PANEL {
            get {
                return ResourceManager.GetString("STR_COPY_PANEL", resourceCulture);
            }
        }
        
        internal static string STR_INSERT_ACTION {
            get {
                return ResourceManager.GetString("STR_INSERT_ACTION", resourceCulture);
            }
        }
        
        internal static string STR_INSERT_MOVE {
            get {
                return ResourceManager.GetString("STR_INSERT_MOVE", resourceCulture);
            }
        }
        
        internal static string STR_QUESTION_MARK {
            get {
                return ResourceManager.GetString("STR_QUESTION_MARK", resourceCulture);
            }
        }
        
        internal static string SYSTEM {
            get {
                return ResourceManager.GetString("SYSTEM", resourceCulture);
            }
        }
        
        internal static string TARGET_PROPERTIES_TEXT {
            get {
                return ResourceManager.GetString("TARGET_PROPERTIES_TEXT", resourceCulture);
            }
        }
        
        internal static string TARGET_TEXT {
            get {
                return ResourceManager.GetString("TARGET_TEXT", resourceCulture);
            }
        }
        
        internal static string TEXT_CREATE {
            get {
                return ResourceManager.GetString("TEXT_CREATE", resourceCulture);
            }
        }
        
        internal static string TEXT_NUMBER_OF_LINES_CHANGED {
            get {
                return ResourceManager.GetString("TEXT_NUMBER_OF_LINES_CHANGED", resourceCulture);
            }
        }
        
        internal static string THANKS_TEXT {
            get {
                return ResourceManager.GetString("THANKS_TEXT", resourceCulture);
            }
        }
        
        internal static string TITLE_BROWSER_NON_PROGRAMMING {
            get {
                return ResourceManager.GetString("TITLE_BROWSER_NON_PROGRAMMING", resourceCulture);
            }
        }
        
        internal static string TITLE_SYNSWITCHOFFSET {
            get {
                return ResourceManager.GetString("TITLE_SYNSWITCHOFFSET", resourceCulture);
            }
        }
        
        internal static string TOOL {
            get {
                return ResourceManager.GetString("TOOL", resourceCulture);
            }
        }
        
        internal static string TOOL_ARGUMENT_TEXT {
            get {
                return ResourceManager.GetString("TOOL_ARGUMENT_TEXT", resourceCulture);
            }
        }
        
        internal static string TOOL_TEXT {
            get {
                return ResourceManager.GetString("TOOL_TEXT", resourceCulture);
            }
        }
        
        internal static string TOOL_TIP_TARGET_UNREACHABLE {
            get {
                return ResourceManager.GetString("TOOL_TIP_TARGET_UNREACHABLE", resourceCulture);
            }
        }
        
        internal static string TOOL_TIP_TARGET_UNREACHABLE_WITH_CURRENT_CONFIG {
            get {
                return ResourceManager.GetString("TOOL_TIP_TARGET_UNREACHABLE_WITH_CURRENT_CONFIG", resourceCulture);
            }
        }
        
        internal static string TOOLSTRIP_COPY {
            get {
                return ResourceManager.GetString("TOOLSTRIP_COPY", resourceCulture);
            }
        }
        
        internal static string TOOLSTRIP_CUT {
            get {
                return ResourceManager.GetString("TOOLSTRIP_CUT", resourceCulture);
            }
        }
        
        internal static string TOOLSTRIP_OFFSET {
            get {
                return ResourceManager.GetString("TOOLSTRIP_OFFSET", resourceCulture);
            }
        }
        
        internal static string TOOLSTRIP_PASTE {
            get {
                return ResourceManager.GetString("TOOLSTRIP_PASTE", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_CONFIGURATION_NO_SOLUTIONS {
            get {
                return ResourceManager.GetString("TOOLTIP_CONFIGURATION_NO_SOLUTIONS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_CONFIGURATION_NOT_VERIFIED {
            get {
                return ResourceManager.GetString("TOOLTIP_CONFIGURATION_NOT_VERIFIED", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_CONTROLLER_OFFLINE {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTROLLER_OFFLINE", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_CONTROLLER_ONLINE {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTROLLER_ONLINE", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_DIFFERENT_MODULE {
            get {
                return ResourceManager.GetString("TOOLTIP_DIFFERENT_MODULE", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_NO_MAPPING_EXISTS {
            get {
                return ResourceManager.GetString("TOOLTIP_NO_MAPPING_EXISTS", resourceCulture);
            }
        }
        
        internal static string TOOLTIP_SYSTEM_PATH {
            get {
                return ResourceManager.GetString("TOOLTIP_SYSTEM_PATH", resourceCulture);
            }
        }
        
        internal static string TRANSLATION_HEADER_TEXT {
            get {
                return ResourceManager.GetString("TRANSLATION_HEADER_TEXT", resourceCulture);
            }
        }
        
        internal static string TRIG_ERROR_TEXT {
            get {
                return ResourceManager.GetString("TRIG_ERROR_TEXT", resourceCulture);
            }
        }
        
        internal static string TrigPlaneInsideZone {
            get {
                return ResourceManager.GetString("TrigPlaneInsideZone", resourceCulture);
            }
        }
        
        internal static string TrigPlaneOutsidePath {
            get {
                return ResourceManager.GetString("TrigPlaneOutsidePath", resourceCulture);
            }
        }
        
        internal static string TrigPlaneUnfitAxis {
            get {
                return ResourceManager.GetString("TrigPlaneUnfitAxis", resourceCulture);
            }
        }
        
        internal static string TW_HEADER_TXT_TAGS {
            get {
                return ResourceManager.GetString("TW_HEADER_TXT_TAGS", resourceCulture);
            }
        }
        
        internal static string TW_TITLE_PANELAREA {
            get {
                return ResourceManager.GetString("TW_TITLE_PANELAREA", resourceCulture);
            }
        }
        
        internal static string TXT_ACTIVETOOL_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_ACTIVETOOL_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        internal static string TXT_ACTIVEWORKOBJECT_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_ACTIVEWORKOBJECT_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        internal static string TXT_ADD_LIBRARY {
            get {
                return ResourceManager.GetString("TXT_ADD_LIBRARY", resourceCulture);
            }
        }
        
        internal static string TXT_ADD_MODULE {
            get {
                return ResourceManager.GetString("TXT_ADD_MODULE", resourceCulture);
            }
        }
        
        internal static string TXT_ADD_WORKOBJECT {
            get {
                return ResourceManager.GetString("TXT_ADD_WORKOBJECT", resourceCulture);
            }
        }
        
        internal static string TXT_ADVANCED {
            get {
                return ResourceManager.GetString("TXT_ADVANCED", resourceCulture);
            }
        }
        
        internal static string TXT_ALL_CONTORLLERS {
            get {
                return ResourceManager.GetString("TXT_ALL_CONTORLLERS", resourceCulture);
            }
        }
        
        internal static string TXT_ALL_CONTROLLERS {
            get {
                return ResourceManager.GetString("TXT_ALL_CONTROLLERS", resourceCulture);
            }
        }
        
        internal static string TXT_ALLMECHANISMS {
            get {
                return ResourceManager.GetString("TXT_ALLMECHANISMS", resourceCulture);
            }
        }
        
        internal static string TXT_ALLPARTS {
            get {
                return ResourceManager.GetString("TXT_ALLPARTS", resourceCulture);
            }
        }
        
        internal static string TXT_ALLPATHS {
            get {
                return ResourceManager.GetString("TXT_ALLPATHS", resourceCulture);
            }
        }
        
        internal static string TXT_ANALYZE_RESULTS {
            get {
                return ResourceManager.GetString("TXT_ANALYZE_RESULTS", resourceCulture);
            }
        }
        
        internal static string TXT_APPEARANCE {
            get {
                return ResourceManager.GetString("TXT_APPEARANCE", resourceCulture);
            }
        }
        
        internal static string TXT_APPEND_JOB {
            get {
                return ResourceManager.GetString("TXT_APPEND_JOB", resourceCulture);
            }
        }
        
        internal static string TXT_AUTO_CONNECT {
            get {
                return ResourceManager.GetString("TXT_AUTO_CONNECT", resourceCulture);
            }
        }
        
        internal static string TXT_BASED_ON_PROGRAM {
            get {
                return ResourceManager.GetString("TXT_BASED_ON_PROGRAM", resourceCulture);
            }
        }
        
        internal static string TXT_BATCH_ID {
            get {
                return ResourceManager.GetString("TXT_BATCH_ID", resourceCulture);
            }
        }
        
        internal static string TXT_BODY {
            get {
                return ResourceManager.GetString("TXT_BODY", resourceCulture);
            }
        }
        
        internal static string TXT_BRUSHNUMBER {
            get {
                return ResourceManager.GetString("TXT_BRUSHNUMBER", resourceCulture);
            }
        }
        
        internal static string TXT_BRUSHTABLE {
            get {
                return ResourceManager.GetString("TXT_BRUSHTABLE", resourceCulture);
            }
        }
        
        internal static string TXT_CHANGELOG {
            get {
                return ResourceManager.GetString("TXT_CHANGELOG", resourceCulture);
            }
        }
        
        internal static string TXT_CHANGES_GROUP_BOX_TEXT {
            get {
                return ResourceManager.GetString("TXT_CHANGES_GROUP_BOX_TEXT", resourceCulture);
            }
        }
        
        internal static string TXT_CHECK_COLLISION {
            get {
                return ResourceManager.GetString("TXT_CHECK_COLLISION", resourceCulture);
            }
        }
        
        internal static string TXT_CLEAR_BEFORE_SIM {
            get {
                return ResourceManager.GetString("TXT_CLEAR_BEFORE_SIM", resourceCulture);
            }
        }
        
        internal static string TXT_CLEAR_JOBS {
            get {
                return ResourceManager.GetString("TXT_CLEAR_JOBS", resourceCulture);
            }
        }
        
        internal static string TXT_COMMAND_DISABLED_UPDATEWORKOBJECT {
            get {
                return ResourceManager.GetString("TXT_COMMAND_DISABLED_UPDATEWORKOBJECT", resourceCulture);
            }
        }
        
        internal static string TXT_COMMENTS {
            get {
                return ResourceManager.GetString("TXT_COMMENTS", resourceCulture);
            }
        }
        
        internal static string TXT_CONNECTION_RC {
            get {
                return ResourceManager.GetString("TXT_CONNECTION_RC", resourceCulture);
            }
        }
        
        internal static string TXT_CONTROLLER {
            get {
                return ResourceManager.GetString("TXT_CONTROLLER", resourceCulture);
            }
        }
        
        internal static string TXT_CONVEYOR {
            get {
                return ResourceManager.GetString("TXT_CONVEYOR", resourceCulture);
            }
        }
        
        internal static string TXT_CONVEYOR_PARAM {
            get {
                return ResourceManager.GetString("TXT_CONVEYOR_PARAM", resourceCulture);
            }
        }
        
        internal static string TXT_CREATE {
            get {
                return ResourceManager.GetString("TXT_CREATE", resourceCulture);
            }
        }
        
        internal static string TXT_CURRENT_CONTORLLER {
            get {
                return ResourceManager.GetString("TXT_CURRENT_CONTORLLER", resourceCulture);
            }
        }
        
        internal static string TXT_CURRENT_JOB {
            get {
                return ResourceManager.GetString("TXT_CURRENT_JOB", resourceCulture);
            }
        }
        
        internal static string TXT_DEFAULT_JOBQUEUE_PARAM {
            get {
                return ResourceManager.GetString("TXT_DEFAULT_JOBQUEUE_PARAM", resourceCulture);
            }
        }
        
        internal static string TXT_DEFAULTNAME {
            get {
                return ResourceManager.GetString("TXT_DEFAULTNAME", resourceCulture);
            }
        }
        
        internal static string TXT_DELETE_JOB {
            get {
                return ResourceManager.GetString("TXT_DELETE_JOB", resourceCulture);
            }
        }
        
        internal static string TXT_DESCRIPTION {
            get {
                return ResourceManager.GetString("TXT_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string TXT_DISTRIBUTION_GROUP_BOX_TEXT {
            get {
                return ResourceManager.GetString("TXT_DISTRIBUTION_GROUP_BOX_TEXT", resourceCulture);
            }
        }
        
        internal static string TXT_DURING_PROG {
            get {
                return ResourceManager.GetString("TXT_DURING_PROG", resourceCulture);
            }
        }
        
        internal static string TXT_DURING_SIMULATION {
            get {
                return ResourceManager.GetString("TXT_DURING_SIMULATION", resourceCulture);
            }
        }
        
        internal static string TXT_EDIT_JOB {
            get {
                return ResourceManager.GetString("TXT_EDIT_JOB", resourceCulture);
            }
        }
        
        internal static string TXT_EDITBRUSH {
            get {
                return ResourceManager.GetString("TXT_EDITBRUSH", resourceCulture);
            }
        }
        
        internal static string TXT_EDITOR_SETTINGS {
            get {
                return ResourceManager.GetString("TXT_EDITOR_SETTINGS", resourceCulture);
            }
        }
        
        internal static string TXT_EMPTY_PROGRAM {
            get {
                return ResourceManager.GetString("TXT_EMPTY_PROGRAM", resourceCulture);
            }
        }
        
        internal static string TXT_FACE {
            get {
                return ResourceManager.GetString("TXT_FACE", resourceCulture);
            }
        }
        
        internal static string TXT_FILE_FOLDERS {
            get {
                return ResourceManager.GetString("TXT_FILE_FOLDERS", resourceCulture);
            }
        }
        
        internal static string TXT_FILE_NOT_PRESENT_ON_RC {
            get {
                return ResourceManager.GetString("TXT_FILE_NOT_PRESENT_ON_RC", resourceCulture);
            }
        }
        
        internal static string TXT_FIRST_PGM {
            get {
                return ResourceManager.GetString("TXT_FIRST_PGM", resourceCulture);
            }
        }
        
        internal static string TXT_FrameNames {
            get {
                return ResourceManager.GetString("TXT_FrameNames", resourceCulture);
            }
        }
        
        internal static string TXT_GAP {
            get {
                return ResourceManager.GetString("TXT_GAP", resourceCulture);
            }
        }
        
        internal static string TXT_GRAPHICAL_EDITING {
            get {
                return ResourceManager.GetString("TXT_GRAPHICAL_EDITING", resourceCulture);
            }
        }
        
        internal static string TXT_HISTORY {
            get {
                return ResourceManager.GetString("TXT_HISTORY", resourceCulture);
            }
        }
        
        internal static string TXT_INHIBIT {
            get {
                return ResourceManager.GetString("TXT_INHIBIT", resourceCulture);
            }
        }
        
        internal static string TXT_INSERT_JOB {
            get {
                return ResourceManager.GetString("TXT_INSERT_JOB", resourceCulture);
            }
        }
        
        internal static string TXT_IO_SIGNAL {
            get {
                return ResourceManager.GetString("TXT_IO_SIGNAL", resourceCulture);
            }
        }
        
        internal static string TXT_JOB_NUMBER {
            get {
                return ResourceManager.GetString("TXT_JOB_NUMBER", resourceCulture);
            }
        }
        
        internal static string TXT_JOB_QUEUE {
            get {
                return ResourceManager.GetString("TXT_JOB_QUEUE", resourceCulture);
            }
        }
        
        internal static string TXT_LAST_PGM {
            get {
                return ResourceManager.GetString("TXT_LAST_PGM", resourceCulture);
            }
        }
        
        internal static string TXT_LIBRARY_TEXT {
            get {
                return ResourceManager.GetString("TXT_LIBRARY_TEXT", resourceCulture);
            }
        }
        
        internal static string TXT_LIST_WORKPIECES {
            get {
                return ResourceManager.GetString("TXT_LIST_WORKPIECES", resourceCulture);
            }
        }
        
        internal static string TXT_LOAD_MODULE {
            get {
                return ResourceManager.GetString("TXT_LOAD_MODULE", resourceCulture);
            }
        }
        
        internal static string TXT_LOAD_WORKPIECE {
            get {
                return ResourceManager.GetString("TXT_LOAD_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string TXT_LOCAL_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_LOCAL_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        internal static string TXT_LOCAL_VERSION_DETAILS {
            get {
                return ResourceManager.GetString("TXT_LOCAL_VERSION_DETAILS", resourceCulture);
            }
        }
        
        internal static string TXT_MANAGE_PROGRAMS {
            get {
                return ResourceManager.GetString("TXT_MANAGE_PROGRAMS", resourceCulture);
            }
        }
        
        internal static string TXT_MATERIAL {
            get {
                return ResourceManager.GetString("TXT_MATERIAL", resourceCulture);
            }
        }
    }
}
