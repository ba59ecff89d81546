namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    internal partial class MessageText {
        
        internal static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        internal static string CONDITIONAL_PARAMETER_TEXT {
            get {
                return ResourceManager.GetString("CONDITIONAL_PARAMETER_TEXT", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_BATCH_ITEMS {
            get {
                return ResourceManager.GetString("CONFIGURE_BATCH_ITEMS", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_BATCH_TEXT {
            get {
                return ResourceManager.GetString("CONFIGURE_BATCH_TEXT", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_DISTRIBUTION_RULE {
            get {
                return ResourceManager.GetString("CONFIGURE_DISTRIBUTION_RULE", resourceCulture);
            }
        }
        
        internal static string CONFIRM_MIRROR {
            get {
                return ResourceManager.GetString("CONFIRM_MIRROR", resourceCulture);
            }
        }
        
        internal static string CONTINUE {
            get {
                return ResourceManager.GetString("CONTINUE", resourceCulture);
            }
        }
        
        internal static string CONTROLLER_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("CONTROLLER_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string CONTROLLER_NOTFOUND {
            get {
                return ResourceManager.GetString("CONTROLLER_NOTFOUND", resourceCulture);
            }
        }
        
        internal static string CONVEYOR_DATA_NOT_EXIST {
            get {
                return ResourceManager.GetString("CONVEYOR_DATA_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string COPY_CONFIGURED {
            get {
                return ResourceManager.GetString("COPY_CONFIGURED", resourceCulture);
            }
        }
        
        internal static string COPYRIGHT_TEXT {
            get {
                return ResourceManager.GetString("COPYRIGHT_TEXT", resourceCulture);
            }
        }
        
        internal static string CORNER_1 {
            get {
                return ResourceManager.GetString("CORNER_1", resourceCulture);
            }
        }
        
        internal static string CORNER_2 {
            get {
                return ResourceManager.GetString("CORNER_2", resourceCulture);
            }
        }
        
        internal static string CORNER_3 {
            get {
                return ResourceManager.GetString("CORNER_3", resourceCulture);
            }
        }
        
        internal static string CORNER_4 {
            get {
                return ResourceManager.GetString("CORNER_4", resourceCulture);
            }
        }
        
        internal static string CREATE_GRID {
            get {
                return ResourceManager.GetString("CREATE_GRID", resourceCulture);
            }
        }
        
        internal static string CREATED {
            get {
                return ResourceManager.GetString("CREATED", resourceCulture);
            }
        }
        
        internal static string CustomizedPoints_ClearAllPoints {
            get {
                return ResourceManager.GetString("CustomizedPoints_ClearAllPoints", resourceCulture);
            }
        }
        
        internal static string CustomizedPoints_FeatureLineAddPoint {
            get {
                return ResourceManager.GetString("CustomizedPoints_FeatureLineAddPoint", resourceCulture);
            }
        }
        
        internal static string CustomizedPoints_FeatureLinePoints {
            get {
                return ResourceManager.GetString("CustomizedPoints_FeatureLinePoints", resourceCulture);
            }
        }
        
        internal static string CustomizedPoints_IsLoop {
            get {
                return ResourceManager.GetString("CustomizedPoints_IsLoop", resourceCulture);
            }
        }
        
        internal static string CustomizedPoints_IsSpline {
            get {
                return ResourceManager.GetString("CustomizedPoints_IsSpline", resourceCulture);
            }
        }
        
        internal static string DEBUG_MSG_BRUSHSPECIFICATION_3 {
            get {
                return ResourceManager.GetString("DEBUG_MSG_BRUSHSPECIFICATION_3", resourceCulture);
            }
        }
        
        internal static string DEF_CREDENTIALS {
            get {
                return ResourceManager.GetString("DEF_CREDENTIALS", resourceCulture);
            }
        }
        
        internal static string DELETE_MANUAL_PATH_TARGETS {
            get {
                return ResourceManager.GetString("DELETE_MANUAL_PATH_TARGETS", resourceCulture);
            }
        }
        
        internal static string DELETED {
            get {
                return ResourceManager.GetString("DELETED", resourceCulture);
            }
        }
        
        internal static string DELETEPANEL {
            get {
                return ResourceManager.GetString("DELETEPANEL", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string DGV_HEADER_ID {
            get {
                return ResourceManager.GetString("DGV_HEADER_ID", resourceCulture);
            }
        }
        
        internal static string DGV_HEADER_ITEM {
            get {
                return ResourceManager.GetString("DGV_HEADER_ITEM", resourceCulture);
            }
        }
        
        internal static string DGV_HEADER_OBJECT {
            get {
                return ResourceManager.GetString("DGV_HEADER_OBJECT", resourceCulture);
            }
        }
        
        internal static string DGV_HEADER_VALUE {
            get {
                return ResourceManager.GetString("DGV_HEADER_VALUE", resourceCulture);
            }
        }
        
        internal static string DISTRIBUTION_RULE {
            get {
                return ResourceManager.GetString("DISTRIBUTION_RULE", resourceCulture);
            }
        }
        
        internal static string DISTRIBUTION_RULE_HELP {
            get {
                return ResourceManager.GetString("DISTRIBUTION_RULE_HELP", resourceCulture);
            }
        }
        
        internal static string DIVIDE_PART_SUCCESS {
            get {
                return ResourceManager.GetString("DIVIDE_PART_SUCCESS", resourceCulture);
            }
        }
        
        internal static string DUPLICATE_MODULE_NAME {
            get {
                return ResourceManager.GetString("DUPLICATE_MODULE_NAME", resourceCulture);
            }
        }
        
        internal static string EDITOR {
            get {
                return ResourceManager.GetString("EDITOR", resourceCulture);
            }
        }
        
        internal static string ERR_INVALID_SELECTION {
            get {
                return ResourceManager.GetString("ERR_INVALID_SELECTION", resourceCulture);
            }
        }
        
        internal static string ERR_VALID_BRUSH {
            get {
                return ResourceManager.GetString("ERR_VALID_BRUSH", resourceCulture);
            }
        }
        
        internal static string ERRMSG_INVALIBRUSH {
            get {
                return ResourceManager.GetString("ERRMSG_INVALIBRUSH", resourceCulture);
            }
        }
        
        internal static string ERRMSG_INVALIDBRUSHNUMBER {
            get {
                return ResourceManager.GetString("ERRMSG_INVALIDBRUSHNUMBER", resourceCulture);
            }
        }
        
        internal static string ERROR_EXPAND_DIVIDE {
            get {
                return ResourceManager.GetString("ERROR_EXPAND_DIVIDE", resourceCulture);
            }
        }
        
        internal static string EXISTING_PROGRAM_TEXT {
            get {
                return ResourceManager.GetString("EXISTING_PROGRAM_TEXT", resourceCulture);
            }
        }
        
        internal static string EXP_PANEL_NAME_EMPTY {
            get {
                return ResourceManager.GetString("EXP_PANEL_NAME_EMPTY", resourceCulture);
            }
        }
        
        internal static string EXP_PANEL_NAME_PARTS_EMPTY {
            get {
                return ResourceManager.GetString("EXP_PANEL_NAME_PARTS_EMPTY", resourceCulture);
            }
        }
        
        internal static string EXP_PANEL_WITHOUT_PART {
            get {
                return ResourceManager.GetString("EXP_PANEL_WITHOUT_PART", resourceCulture);
            }
        }
        
        internal static string EXP_TEXT_CANNOT_BE_EMPTY {
            get {
                return ResourceManager.GetString("EXP_TEXT_CANNOT_BE_EMPTY", resourceCulture);
            }
        }
        
        internal static string EXPAND_PART_SUCCESS {
            get {
                return ResourceManager.GetString("EXPAND_PART_SUCCESS", resourceCulture);
            }
        }
        
        internal static string EXPANDED_AND_FILTERED {
            get {
                return ResourceManager.GetString("EXPANDED_AND_FILTERED", resourceCulture);
            }
        }
        
        internal static string EXTERNAL_AXES {
            get {
                return ResourceManager.GetString("EXTERNAL_AXES", resourceCulture);
            }
        }
        
        internal static string FeatureNotAvailable {
            get {
                return ResourceManager.GetString("FeatureNotAvailable", resourceCulture);
            }
        }
        
        internal static string FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("FILE_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string Fluid {
            get {
                return ResourceManager.GetString("Fluid", resourceCulture);
            }
        }
        
        internal static string FRM_SAVE {
            get {
                return ResourceManager.GetString("FRM_SAVE", resourceCulture);
            }
        }
        
        internal static string GBMSG_NUMBEROFCUTTINGPLANES {
            get {
                return ResourceManager.GetString("GBMSG_NUMBEROFCUTTINGPLANES", resourceCulture);
            }
        }
        
        internal static string GENERATE_PATH {
            get {
                return ResourceManager.GetString("GENERATE_PATH", resourceCulture);
            }
        }
        
        internal static string GENERATING_PATH {
            get {
                return ResourceManager.GetString("GENERATING_PATH", resourceCulture);
            }
        }
        
        internal static string HEADER_ALIAS_FILES {
            get {
                return ResourceManager.GetString("HEADER_ALIAS_FILES", resourceCulture);
            }
        }
        
        internal static string HEADER_BRUSH_FILES {
            get {
                return ResourceManager.GetString("HEADER_BRUSH_FILES", resourceCulture);
            }
        }
        
        internal static string HEADER_DURATION {
            get {
                return ResourceManager.GetString("HEADER_DURATION", resourceCulture);
            }
        }
        
        internal static string HEADER_INDEX_FILES {
            get {
                return ResourceManager.GetString("HEADER_INDEX_FILES", resourceCulture);
            }
        }
        
        internal static string HEADER_MODULE_FILES {
            get {
                return ResourceManager.GetString("HEADER_MODULE_FILES", resourceCulture);
            }
        }
        
        internal static string HEADER_NAME {
            get {
                return ResourceManager.GetString("HEADER_NAME", resourceCulture);
            }
        }
        
        internal static string HEADER_SETBRUSHTOOLS {
            get {
                return ResourceManager.GetString("HEADER_SETBRUSHTOOLS", resourceCulture);
            }
        }
        
        internal static string HEADER_SHOW_HIDE {
            get {
                return ResourceManager.GetString("HEADER_SHOW_HIDE", resourceCulture);
            }
        }
        
        internal static string HEADER_SIZE {
            get {
                return ResourceManager.GetString("HEADER_SIZE", resourceCulture);
            }
        }
        
        internal static string HEADER_TABLES {
            get {
                return ResourceManager.GetString("HEADER_TABLES", resourceCulture);
            }
        }
        
        internal static string HEADER_TXT_TARGETREACHABILITY {
            get {
                return ResourceManager.GetString("HEADER_TXT_TARGETREACHABILITY", resourceCulture);
            }
        }
        
        internal static string HEADER_TXT_TRIGERRORS {
            get {
                return ResourceManager.GetString("HEADER_TXT_TRIGERRORS", resourceCulture);
            }
        }
        
        internal static string HEADER_VIEW {
            get {
                return ResourceManager.GetString("HEADER_VIEW", resourceCulture);
            }
        }
        
        internal static string HEADER_WORKPIECES_PANELS {
            get {
                return ResourceManager.GetString("HEADER_WORKPIECES_PANELS", resourceCulture);
            }
        }
        
        internal static string HELP_TEXT_SPLIT_BY_BODY {
            get {
                return ResourceManager.GetString("HELP_TEXT_SPLIT_BY_BODY", resourceCulture);
            }
        }
        
        internal static string HELP_TEXT_SPLIT_BY_FACE {
            get {
                return ResourceManager.GetString("HELP_TEXT_SPLIT_BY_FACE", resourceCulture);
            }
        }
        
        internal static string HELP_TEXT_SPLIT_BY_GAP {
            get {
                return ResourceManager.GetString("HELP_TEXT_SPLIT_BY_GAP", resourceCulture);
            }
        }
        
        internal static string HIDE {
            get {
                return ResourceManager.GetString("HIDE", resourceCulture);
            }
        }
        
        internal static string HIDE_OBJECT {
            get {
                return ResourceManager.GetString("HIDE_OBJECT", resourceCulture);
            }
        }
        
        internal static string HighVolt {
            get {
                return ResourceManager.GetString("HighVolt", resourceCulture);
            }
        }
        
        internal static string ID_WORKPIECEPGMMAPPING {
            get {
                return ResourceManager.GetString("ID_WORKPIECEPGMMAPPING", resourceCulture);
            }
        }
        
        internal static string INDEXFILES_TEXT {
            get {
                return ResourceManager.GetString("INDEXFILES_TEXT", resourceCulture);
            }
        }
        
        internal static string INDIRECT_RULE {
            get {
                return ResourceManager.GetString("INDIRECT_RULE", resourceCulture);
            }
        }
        
        internal static string INSERT_PAINT_STROKE {
            get {
                return ResourceManager.GetString("INSERT_PAINT_STROKE", resourceCulture);
            }
        }
        
        internal static string INSTRUCTION_PARAMETER {
            get {
                return ResourceManager.GetString("INSTRUCTION_PARAMETER", resourceCulture);
            }
        }
        
        internal static string INSTRUCTION_TEXT {
            get {
                return ResourceManager.GetString("INSTRUCTION_TEXT", resourceCulture);
            }
        }
        
        internal static string INVALID_BATCH_NAME {
            get {
                return ResourceManager.GetString("INVALID_BATCH_NAME", resourceCulture);
            }
        }
        
        internal static string INVALID_OPERATION_CREATEPANEL {
            get {
                return ResourceManager.GetString("INVALID_OPERATION_CREATEPANEL", resourceCulture);
            }
        }
        
        internal static string INVALID_OPERATION_CUTTINGPLANES {
            get {
                return ResourceManager.GetString("INVALID_OPERATION_CUTTINGPLANES", resourceCulture);
            }
        }
        
        internal static string INVALID_OPERATION_EXTRACTBODY {
            get {
                return ResourceManager.GetString("INVALID_OPERATION_EXTRACTBODY", resourceCulture);
            }
        }
        
        internal static string INVALID_OPERATION_FREEHAND {
            get {
                return ResourceManager.GetString("INVALID_OPERATION_FREEHAND", resourceCulture);
            }
        }
        
        internal static string INVALID_OPERATION_NOPANEL {
            get {
                return ResourceManager.GetString("INVALID_OPERATION_NOPANEL", resourceCulture);
            }
        }
        
        internal static string INVALID_PANEL_OBJECT {
            get {
                return ResourceManager.GetString("INVALID_PANEL_OBJECT", resourceCulture);
            }
        }
        
        internal static string INVALID_PANEL_PARTS_EMPTY {
            get {
                return ResourceManager.GetString("INVALID_PANEL_PARTS_EMPTY", resourceCulture);
            }
        }
        
        internal static string INVALID_PANEL_SELECTIONS {
            get {
                return ResourceManager.GetString("INVALID_PANEL_SELECTIONS", resourceCulture);
            }
        }
        
        internal static string INVALID_RAPID_NAME {
            get {
                return ResourceManager.GetString("INVALID_RAPID_NAME", resourceCulture);
            }
        }
        
        internal static string IRRELEVANT_SELECTION {
            get {
                return ResourceManager.GetString("IRRELEVANT_SELECTION", resourceCulture);
            }
        }
        
        internal static string JOG {
            get {
                return ResourceManager.GetString("JOG", resourceCulture);
            }
        }
        
        internal static string JOG_JOINT {
            get {
                return ResourceManager.GetString("JOG_JOINT", resourceCulture);
            }
        }
        
        internal static string JOG_LINEAR {
            get {
                return ResourceManager.GetString("JOG_LINEAR", resourceCulture);
            }
        }
        
        internal static string JOINT_AXES {
            get {
                return ResourceManager.GetString("JOINT_AXES", resourceCulture);
            }
        }
        
        internal static string L_LENGTH {
            get {
                return ResourceManager.GetString("L_LENGTH", resourceCulture);
            }
        }
        
        internal static string L_LISCENCE {
            get {
                return ResourceManager.GetString("L_LISCENCE", resourceCulture);
            }
        }
        
        internal static string L_WIDTH {
            get {
                return ResourceManager.GetString("L_WIDTH", resourceCulture);
            }
        }
        
        internal static string LAST_LOGGEDIN_USER {
            get {
                return ResourceManager.GetString("LAST_LOGGEDIN_USER", resourceCulture);
            }
        }
        
        internal static string LBL_ADJUSTPLANES {
            get {
                return ResourceManager.GetString("LBL_ADJUSTPLANES", resourceCulture);
            }
        }
        
        internal static string LBL_APPROACH_OFFSET {
            get {
                return ResourceManager.GetString("LBL_APPROACH_OFFSET", resourceCulture);
            }
        }
        
        internal static string LBL_BRUSH_PARAMETERS {
            get {
                return ResourceManager.GetString("LBL_BRUSH_PARAMETERS", resourceCulture);
            }
        }
        
        internal static string LBL_BRUSHNUMBER {
            get {
                return ResourceManager.GetString("LBL_BRUSHNUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_BRUSHTABLES {
            get {
                return ResourceManager.GetString("LBL_BRUSHTABLES", resourceCulture);
            }
        }
        
        internal static string LBL_CHANGETYPE {
            get {
                return ResourceManager.GetString("LBL_CHANGETYPE", resourceCulture);
            }
        }
        
        internal static string LBL_CONSUMPTION {
            get {
                return ResourceManager.GetString("LBL_CONSUMPTION", resourceCulture);
            }
        }
        
        internal static string LBL_CONTROLLER {
            get {
                return ResourceManager.GetString("LBL_CONTROLLER", resourceCulture);
            }
        }
        
        internal static string LBL_CREDENTIALS {
            get {
                return ResourceManager.GetString("LBL_CREDENTIALS", resourceCulture);
            }
        }
        
        internal static string LBL_DEFINSTRUCTIONPARAMETERS {
            get {
                return ResourceManager.GetString("LBL_DEFINSTRUCTIONPARAMETERS", resourceCulture);
            }
        }
        
        internal static string LBL_DEPART_OFFSET {
            get {
                return ResourceManager.GetString("LBL_DEPART_OFFSET", resourceCulture);
            }
        }
        
        internal static string LBL_DESCRIPTION {
            get {
                return ResourceManager.GetString("LBL_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LBL_EDGE_OFFSET {
            get {
                return ResourceManager.GetString("LBL_EDGE_OFFSET", resourceCulture);
            }
        }
        
        internal static string LBL_EDGEDETAILS {
            get {
                return ResourceManager.GetString("LBL_EDGEDETAILS", resourceCulture);
            }
        }
        
        internal static string LBL_EMPTY_BRUSH_TABLE {
            get {
                return ResourceManager.GetString("LBL_EMPTY_BRUSH_TABLE", resourceCulture);
            }
        }
        
        internal static string LBL_ENDBRUSHNUMBER {
            get {
                return ResourceManager.GetString("LBL_ENDBRUSHNUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_EXISTING_BRUSH_TABLE {
            get {
                return ResourceManager.GetString("LBL_EXISTING_BRUSH_TABLE", resourceCulture);
            }
        }
        
        internal static string LBL_FILENAME {
            get {
                return ResourceManager.GetString("LBL_FILENAME", resourceCulture);
            }
        }
        
        internal static string LBL_GRID_PITCH {
            get {
                return ResourceManager.GetString("LBL_GRID_PITCH", resourceCulture);
            }
        }
        
        internal static string LBL_HOLEWIDTH {
            get {
                return ResourceManager.GetString("LBL_HOLEWIDTH", resourceCulture);
            }
        }
        
        internal static string LBL_IPADDRESS {
            get {
                return ResourceManager.GetString("LBL_IPADDRESS", resourceCulture);
            }
        }
        
        internal static string LBL_LONGEDGE {
            get {
                return ResourceManager.GetString("LBL_LONGEDGE", resourceCulture);
            }
        }
        
        internal static string LBL_LOOKUPBRUSHNUMBER {
            get {
                return ResourceManager.GetString("LBL_LOOKUPBRUSHNUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_MIDDLEEDGE {
            get {
                return ResourceManager.GetString("LBL_MIDDLEEDGE", resourceCulture);
            }
        }
        
        internal static string LBL_OUTPUTLOG {
            get {
                return ResourceManager.GetString("LBL_OUTPUTLOG", resourceCulture);
            }
        }
        
        internal static string LBL_PAINT {
            get {
                return ResourceManager.GetString("LBL_PAINT", resourceCulture);
            }
        }
        
        internal static string LBL_PAINTSPEED {
            get {
                return ResourceManager.GetString("LBL_PAINTSPEED", resourceCulture);
            }
        }
        
        internal static string LBL_PAINTZONE {
            get {
                return ResourceManager.GetString("LBL_PAINTZONE", resourceCulture);
            }
        }
        
        internal static string LBL_PASSWORD {
            get {
                return ResourceManager.GetString("LBL_PASSWORD", resourceCulture);
            }
        }
        
        internal static string LBL_PATH_OFFSET {
            get {
                return ResourceManager.GetString("LBL_PATH_OFFSET", resourceCulture);
            }
        }
        
        internal static string LBL_PATHEDGE_OFFSET {
            get {
                return ResourceManager.GetString("LBL_PATHEDGE_OFFSET", resourceCulture);
            }
        }
        
        internal static string LBL_PATHSETTINGS {
            get {
                return ResourceManager.GetString("LBL_PATHSETTINGS", resourceCulture);
            }
        }
        
        internal static string LBL_PITCH {
            get {
                return ResourceManager.GetString("LBL_PITCH", resourceCulture);
            }
        }
        
        internal static string LBL_PROGRAMS_TO_SAVE {
            get {
                return ResourceManager.GetString("LBL_PROGRAMS_TO_SAVE", resourceCulture);
            }
        }
        
        internal static string LBL_REDFLOW_OFFSET {
            get {
                return ResourceManager.GetString("LBL_REDFLOW_OFFSET", resourceCulture);
            }
        }
        
        internal static string LBL_REDFLOWBRUSHNUMBER {
            get {
                return ResourceManager.GetString("LBL_REDFLOWBRUSHNUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_ROTATE {
            get {
                return ResourceManager.GetString("LBL_ROTATE", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTEDBODIESCOUNT {
            get {
                return ResourceManager.GetString("LBL_SELECTEDBODIESCOUNT", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTEDCOMPONENTS {
            get {
                return ResourceManager.GetString("LBL_SELECTEDCOMPONENTS", resourceCulture);
            }
        }
        
        internal static string LBL_SETBRUSH {
            get {
                return ResourceManager.GetString("LBL_SETBRUSH", resourceCulture);
            }
        }
        
        internal static string LBL_SHORTEDGE {
            get {
                return ResourceManager.GetString("LBL_SHORTEDGE", resourceCulture);
            }
        }
        
        internal static string LBL_SHOWALL {
            get {
                return ResourceManager.GetString("LBL_SHOWALL", resourceCulture);
            }
        }
        
        internal static string LBL_SPRAYGUN {
            get {
                return ResourceManager.GetString("LBL_SPRAYGUN", resourceCulture);
            }
        }
        
        internal static string LBL_STARTBRUSHNUMBER {
            get {
                return ResourceManager.GetString("LBL_STARTBRUSHNUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_STARTING_CORNER {
            get {
                return ResourceManager.GetString("LBL_STARTING_CORNER", resourceCulture);
            }
        }
        
        internal static string LBL_STAYON {
            get {
                return ResourceManager.GetString("LBL_STAYON", resourceCulture);
            }
        }
        
        internal static string LBL_TRANSLATE {
            get {
                return ResourceManager.GetString("LBL_TRANSLATE", resourceCulture);
            }
        }
        
        internal static string LBL_TRANSPORTSPEED {
            get {
                return ResourceManager.GetString("LBL_TRANSPORTSPEED", resourceCulture);
            }
        }
        
        internal static string LBL_TRANSPORTZONE {
            get {
                return ResourceManager.GetString("LBL_TRANSPORTZONE", resourceCulture);
            }
        }
        
        internal static string LBL_TRIGGER_OFF {
            get {
                return ResourceManager.GetString("LBL_TRIGGER_OFF", resourceCulture);
            }
        }
        
        internal static string LBL_TRIGGER_ON {
            get {
                return ResourceManager.GetString("LBL_TRIGGER_ON", resourceCulture);
            }
        }
        
        internal static string LBL_TURNING_OFFSET {
            get {
                return ResourceManager.GetString("LBL_TURNING_OFFSET", resourceCulture);
            }
        }
        
        internal static string LBL_TURNINGZONE_Z {
            get {
                return ResourceManager.GetString("LBL_TURNINGZONE_Z", resourceCulture);
            }
        }
        
        internal static string LBL_TXT_BRUSH_CHANNEL_COUNT {
            get {
                return ResourceManager.GetString("LBL_TXT_BRUSH_CHANNEL_COUNT", resourceCulture);
            }
        }
        
        internal static string LBL_TXT_BRUSH_COUNT {
            get {
                return ResourceManager.GetString("LBL_TXT_BRUSH_COUNT", resourceCulture);
            }
        }
        
        internal static string LBL_TXT_BRUSH_TBL_NAME {
            get {
                return ResourceManager.GetString("LBL_TXT_BRUSH_TBL_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_TXT_BRUSH_TBL_NUM {
            get {
                return ResourceManager.GetString("LBL_TXT_BRUSH_TBL_NUM", resourceCulture);
            }
        }
        
        internal static string LBL_TXT_OFFSET_VALUE {
            get {
                return ResourceManager.GetString("LBL_TXT_OFFSET_VALUE", resourceCulture);
            }
        }
        
        internal static string LBL_USERNAME {
            get {
                return ResourceManager.GetString("LBL_USERNAME", resourceCulture);
            }
        }
        
        internal static string LBL_VCNAME {
            get {
                return ResourceManager.GetString("LBL_VCNAME", resourceCulture);
            }
        }
        
        internal static string LBL_VIRTUALCONTROLLERS {
            get {
                return ResourceManager.GetString("LBL_VIRTUALCONTROLLERS", resourceCulture);
            }
        }
        
        internal static string LBL_WORKPIECE {
            get {
                return ResourceManager.GetString("LBL_WORKPIECE", resourceCulture);
            }
        }
        
        internal static string License_Expires {
            get {
                return ResourceManager.GetString("License_Expires", resourceCulture);
            }
        }
        
        internal static string LIST_OF_BATCH_ITEMS {
            get {
                return ResourceManager.GetString("LIST_OF_BATCH_ITEMS", resourceCulture);
            }
        }
        
        internal static string LOAD_WORKPIECE_TEXT {
            get {
                return ResourceManager.GetString("LOAD_WORKPIECE_TEXT", resourceCulture);
            }
        }
        
        internal static string LOCATION {
            get {
                return ResourceManager.GetString("LOCATION", resourceCulture);
            }
        }
        
        internal static string LOGINSTATUS {
            get {
                return ResourceManager.GetString("LOGINSTATUS", resourceCulture);
            }
        }
        
        internal static string LOGINSTATUS_CURRENTUSER {
            get {
                return ResourceManager.GetString("LOGINSTATUS_CURRENTUSER", resourceCulture);
            }
        }
        
        internal static string LOGINSTATUS_LASTUSER {
            get {
                return ResourceManager.GetString("LOGINSTATUS_LASTUSER", resourceCulture);
            }
        }
        
        internal static string LOGINSTATUS_MESSAGE1 {
            get {
                return ResourceManager.GetString("LOGINSTATUS_MESSAGE1", resourceCulture);
            }
        }
        
        internal static string LOGINSTATUS_MESSAGE2 {
            get {
                return ResourceManager.GetString("LOGINSTATUS_MESSAGE2", resourceCulture);
            }
        }
        
        internal static string MANAGE_BATCHES {
            get {
                return ResourceManager.GetString("MANAGE_BATCHES", resourceCulture);
            }
        }
        
        internal static string MANAGE_PROGRAMS_HELPTEXT {
            get {
                return ResourceManager.GetString("MANAGE_PROGRAMS_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MANUAL_PAINT_STROKES {
            get {
                return ResourceManager.GetString("MANUAL_PAINT_STROKES", resourceCulture);
            }
        }
        
        internal static string MANUALPATH {
            get {
                return ResourceManager.GetString("MANUALPATH", resourceCulture);
            }
        }
        
        internal static string MAPPED_SYSTEM_NOT_FOUND {
            get {
                return ResourceManager.GetString("MAPPED_SYSTEM_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string MENU_PATH_CONFIG_TOOL {
            get {
                return ResourceManager.GetString("MENU_PATH_CONFIG_TOOL", resourceCulture);
            }
        }
        
        internal static string MENU_PATH_CONFIG_TOOL_HELP {
            get {
                return ResourceManager.GetString("MENU_PATH_CONFIG_TOOL_HELP", resourceCulture);
            }
        }
        
        internal static string MENUITEM_EDITPANEL {
            get {
                return ResourceManager.GetString("MENUITEM_EDITPANEL", resourceCulture);
            }
        }
        
        internal static string MENUITEM_EDITPANEL_HELPTEXT {
            get {
                return ResourceManager.GetString("MENUITEM_EDITPANEL_HELPTEXT", resourceCulture);
            }
        }
        
        internal static string MENUITEM_NEWPANEL {
            get {
                return ResourceManager.GetString("MENUITEM_NEWPANEL", resourceCulture);
            }
        }
        
        internal static string MENUITEM_SAVEWORKPIECE {
            get {
                return ResourceManager.GetString("MENUITEM_SAVEWORKPIECE", resourceCulture);
            }
        }
        
        internal static string MENUITEM_SHAPEPANEL {
            get {
                return ResourceManager.GetString("MENUITEM_SHAPEPANEL", resourceCulture);
            }
        }
        
        internal static string MESG_SPRAY_FAN_LENGTH_TOOLTIP {
            get {
                return ResourceManager.GetString("MESG_SPRAY_FAN_LENGTH_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string MESG_SPRAY_FAN_TABLE_INVALID_ENTRY {
            get {
                return ResourceManager.GetString("MESG_SPRAY_FAN_TABLE_INVALID_ENTRY", resourceCulture);
            }
        }
        
        internal static string MESG_SPRAY_FAN_WIDTH_TOOLTIP {
            get {
                return ResourceManager.GetString("MESG_SPRAY_FAN_WIDTH_TOOLTIP", resourceCulture);
            }
        }
        
        internal static string MESG_UNSAVED_DATA {
            get {
                return ResourceManager.GetString("MESG_UNSAVED_DATA", resourceCulture);
            }
        }
        
        internal static string MESSAGE_CONTROLLER_NOT_STARTED {
            get {
                return ResourceManager.GetString("MESSAGE_CONTROLLER_NOT_STARTED", resourceCulture);
            }
        }
        
        internal static string MESSAGE_LOADFAILED {
            get {
                return ResourceManager.GetString("MESSAGE_LOADFAILED", resourceCulture);
            }
        }
        
        internal static string MESSAGE_ON_PART_DISAPPEAR_EXPAND {
            get {
                return ResourceManager.GetString("MESSAGE_ON_PART_DISAPPEAR_EXPAND", resourceCulture);
            }
        }
        
        internal static string MESSAGE_ON_PART_DISAPPEAR_NEW_PANEL {
            get {
                return ResourceManager.GetString("MESSAGE_ON_PART_DISAPPEAR_NEW_PANEL", resourceCulture);
            }
        }
    }
}
