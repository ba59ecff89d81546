namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    using System;
    
    
    internal partial class MessageText {
        
        /// <summary>
        ///   Looks up a localized string similar to Text file is not retrieved from the RC.
        /// </summary>
        internal static string TXT_FILE_NOT_PRESENT_ON_RC {
            get {
                return ResourceManager.GetString("TXT_FILE_NOT_PRESENT_ON_RC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Procedure.
        /// </summary>
        internal static string TXT_FIRST_PGM {
            get {
                return ResourceManager.GetString("TXT_FIRST_PGM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frame Name.
        /// </summary>
        internal static string TXT_FrameNames {
            get {
                return ResourceManager.GetString("TXT_FrameNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gap Between Parallelograms.
        /// </summary>
        internal static string TXT_GAP {
            get {
                return ResourceManager.GetString("TXT_GAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graphical Editing.
        /// </summary>
        internal static string TXT_GRAPHICAL_EDITING {
            get {
                return ResourceManager.GetString("TXT_GRAPHICAL_EDITING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        internal static string TXT_HISTORY {
            get {
                return ResourceManager.GetString("TXT_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inhibit.
        /// </summary>
        internal static string TXT_INHIBIT {
            get {
                return ResourceManager.GetString("TXT_INHIBIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Job.
        /// </summary>
        internal static string TXT_INSERT_JOB {
            get {
                return ResourceManager.GetString("TXT_INSERT_JOB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IO Signal.
        /// </summary>
        internal static string TXT_IO_SIGNAL {
            get {
                return ResourceManager.GetString("TXT_IO_SIGNAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Number.
        /// </summary>
        internal static string TXT_JOB_NUMBER {
            get {
                return ResourceManager.GetString("TXT_JOB_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Job Queue.
        /// </summary>
        internal static string TXT_JOB_QUEUE {
            get {
                return ResourceManager.GetString("TXT_JOB_QUEUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Procedure.
        /// </summary>
        internal static string TXT_LAST_PGM {
            get {
                return ResourceManager.GetString("TXT_LAST_PGM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library Text.
        /// </summary>
        internal static string TXT_LIBRARY_TEXT {
            get {
                return ResourceManager.GetString("TXT_LIBRARY_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to list of Workpieces.
        /// </summary>
        internal static string TXT_LIST_WORKPIECES {
            get {
                return ResourceManager.GetString("TXT_LIST_WORKPIECES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Procedure.
        /// </summary>
        internal static string TXT_LOAD_MODULE {
            get {
                return ResourceManager.GetString("TXT_LOAD_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Workpiece.
        /// </summary>
        internal static string TXT_LOAD_WORKPIECE {
            get {
                return ResourceManager.GetString("TXT_LOAD_WORKPIECE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local.
        /// </summary>
        internal static string TXT_LOCAL_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_LOCAL_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System begins to collect
        /// version details from the local stations.
        ///Please wait ...
        ///.
        /// </summary>
        internal static string TXT_LOCAL_VERSION_DETAILS {
            get {
                return ResourceManager.GetString("TXT_LOCAL_VERSION_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Procedures.
        /// </summary>
        internal static string TXT_MANAGE_PROGRAMS {
            get {
                return ResourceManager.GetString("TXT_MANAGE_PROGRAMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material.
        /// </summary>
        internal static string TXT_MATERIAL {
            get {
                return ResourceManager.GetString("TXT_MATERIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material.
        /// </summary>
        internal static string TXT_MATERIAL_HEADER {
            get {
                return ResourceManager.GetString("TXT_MATERIAL_HEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material Name.
        /// </summary>
        internal static string TXT_MATERIAL_NAME {
            get {
                return ResourceManager.GetString("TXT_MATERIAL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure Name.
        /// </summary>
        internal static string TXT_MODULE_NAME {
            get {
                return ResourceManager.GetString("TXT_MODULE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure file is not present in local station.
        /// </summary>
        internal static string TXT_MODULE_NOT_PRESENT_LOCAL {
            get {
                return ResourceManager.GetString("TXT_MODULE_NOT_PRESENT_LOCAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure file is not present on the Controller.
        /// </summary>
        internal static string TXT_MODULE_NOT_PRESENT_RC {
            get {
                return ResourceManager.GetString("TXT_MODULE_NOT_PRESENT_RC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure file is not present on the Controller and local station.
        /// </summary>
        internal static string TXT_MODULE_NOT_PRESENT_RC_LOCAL {
            get {
                return ResourceManager.GetString("TXT_MODULE_NOT_PRESENT_RC_LOCAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module version on the Controller is different from the module version on your local station..
        /// </summary>
        internal static string TXT_MODULE_VERSION_MISMATCH {
            get {
                return ResourceManager.GetString("TXT_MODULE_VERSION_MISMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modules.
        /// </summary>
        internal static string TXT_MODULES {
            get {
                return ResourceManager.GetString("TXT_MODULES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple Remove.
        /// </summary>
        internal static string TXT_MULTIPLE_REMOVE {
            get {
                return ResourceManager.GetString("TXT_MULTIPLE_REMOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string TXT_NAME {
            get {
                return ResourceManager.GetString("TXT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Procedure.
        /// </summary>
        internal static string TXT_NEW_MODULE {
            get {
                return ResourceManager.GetString("TXT_NEW_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify a valid code. A procedure will be created with the code..
        /// </summary>
        internal static string TXT_NEW_MODULE_HELPTEXT {
            get {
                return ResourceManager.GetString("TXT_NEW_MODULE_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Procedure.
        /// </summary>
        internal static string TXT_NEW_PROGRAM {
            get {
                return ResourceManager.GetString("TXT_NEW_PROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No brush table is selected..
        /// </summary>
        internal static string TXT_NO_BRUSH_TABLE {
            get {
                return ResourceManager.GetString("TXT_NO_BRUSH_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Procedure.
        /// </summary>
        internal static string TXT_NOPROGRAM {
            get {
                return ResourceManager.GetString("TXT_NOPROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset (mm).
        /// </summary>
        internal static string TXT_OFFSET_MM {
            get {
                return ResourceManager.GetString("TXT_OFFSET_MM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Option.
        /// </summary>
        internal static string TXT_OPTION {
            get {
                return ResourceManager.GetString("TXT_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        internal static string TXT_OPTION_HEADER {
            get {
                return ResourceManager.GetString("TXT_OPTION_HEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Option Number.
        /// </summary>
        internal static string TXT_OPTION_NUMBER {
            get {
                return ResourceManager.GetString("TXT_OPTION_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panels.
        /// </summary>
        internal static string TXT_PANELS {
            get {
                return ResourceManager.GetString("TXT_PANELS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter Name.
        /// </summary>
        internal static string TXT_PARAMETER {
            get {
                return ResourceManager.GetString("TXT_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter Type.
        /// </summary>
        internal static string TXT_PARAMETER_TYPE {
            get {
                return ResourceManager.GetString("TXT_PARAMETER_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulation Path.
        /// </summary>
        internal static string TXT_PATH {
            get {
                return ResourceManager.GetString("TXT_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path Segment.
        /// </summary>
        internal static string TXT_PATH_SEGMENT {
            get {
                return ResourceManager.GetString("TXT_PATH_SEGMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path Names.
        /// </summary>
        internal static string TXT_PATHNAMES {
            get {
                return ResourceManager.GetString("TXT_PATHNAMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prefix Name.
        /// </summary>
        internal static string TXT_PREFIX_NAME {
            get {
                return ResourceManager.GetString("TXT_PREFIX_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedures.
        /// </summary>
        internal static string TXT_PROCEDURES {
            get {
                return ResourceManager.GetString("TXT_PROCEDURES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Production Control.
        /// </summary>
        internal static string TXT_PRODUCTION_CONTROL {
            get {
                return ResourceManager.GetString("TXT_PRODUCTION_CONTROL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure Details.
        /// </summary>
        internal static string TXT_PROGRAM_DETAILS {
            get {
                return ResourceManager.GetString("TXT_PROGRAM_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedures.
        /// </summary>
        internal static string TXT_PROGRAM_HEADER {
            get {
                return ResourceManager.GetString("TXT_PROGRAM_HEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure Name.
        /// </summary>
        internal static string TXT_PROGRAM_NAME {
            get {
                return ResourceManager.GetString("TXT_PROGRAM_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string TXT_PROGRAM_NAME1 {
            get {
                return ResourceManager.GetString("TXT_PROGRAM_NAME1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure Number.
        /// </summary>
        internal static string TXT_PROGRAM_NUMBER {
            get {
                return ResourceManager.GetString("TXT_PROGRAM_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedures.
        /// </summary>
        internal static string TXT_PROGRAMS {
            get {
                return ResourceManager.GetString("TXT_PROGRAMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedures Group.
        /// </summary>
        internal static string TXT_PROGRAMS_GROUP {
            get {
                return ResourceManager.GetString("TXT_PROGRAMS_GROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        internal static string TXT_PROPERTIES {
            get {
                return ResourceManager.GetString("TXT_PROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property Name.
        /// </summary>
        internal static string TXT_PROPERTY {
            get {
                return ResourceManager.GetString("TXT_PROPERTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity.
        /// </summary>
        internal static string TXT_QUANTITY {
            get {
                return ResourceManager.GetString("TXT_QUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity.
        /// </summary>
        internal static string TXT_QUANTITY_HEADER {
            get {
                return ResourceManager.GetString("TXT_QUANTITY_HEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qty.
        /// </summary>
        internal static string TXT_QUANTITY1 {
            get {
                return ResourceManager.GetString("TXT_QUANTITY1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rapid Variable.
        /// </summary>
        internal static string TXT_RAPID_VAR {
            get {
                return ResourceManager.GetString("TXT_RAPID_VAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collision Event.
        /// </summary>
        internal static string TXT_RECORD_COLLISION {
            get {
                return ResourceManager.GetString("TXT_RECORD_COLLISION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cycle Time.
        /// </summary>
        internal static string TXT_RECORD_CYCLETIME {
            get {
                return ResourceManager.GetString("TXT_RECORD_CYCLETIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Logs.
        /// </summary>
        internal static string TXT_RECORD_EVENTLOGS {
            get {
                return ResourceManager.GetString("TXT_RECORD_EVENTLOGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paint Consumption.
        /// </summary>
        internal static string TXT_RECORD_PAINTCONSUMPTION {
            get {
                return ResourceManager.GetString("TXT_RECORD_PAINTCONSUMPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulation Events.
        /// </summary>
        internal static string TXT_RECORD_SIMULATION {
            get {
                return ResourceManager.GetString("TXT_RECORD_SIMULATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference.
        /// </summary>
        internal static string TXT_REFERENCE {
            get {
                return ResourceManager.GetString("TXT_REFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        internal static string TXT_REMOVE {
            get {
                return ResourceManager.GetString("TXT_REMOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Procedure.
        /// </summary>
        internal static string TXT_REMOVE_PROGRAM {
            get {
                return ResourceManager.GetString("TXT_REMOVE_PROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Conveyor.
        /// </summary>
        internal static string TXT_RESET_CONVEYOR {
            get {
                return ResourceManager.GetString("TXT_RESET_CONVEYOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System is currently collecting 
        ///the version details of the robots.
        ///Kindly wait for few seconds to get the version details of all robots in simulation or clck cancel and choose the robot(s) that are required..
        /// </summary>
        internal static string TXT_ROBOT_VERSION_DETAILS {
            get {
                return ResourceManager.GetString("TXT_ROBOT_VERSION_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row Count.
        /// </summary>
        internal static string TXT_ROW_COUNT {
            get {
                return ResourceManager.GetString("TXT_ROW_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SC.
        /// </summary>
        internal static string TXT_SC {
            get {
                return ResourceManager.GetString("TXT_SC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SC Property.
        /// </summary>
        internal static string TXT_SC_PROPERTY {
            get {
                return ResourceManager.GetString("TXT_SC_PROPERTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SC Signal.
        /// </summary>
        internal static string TXT_SC_SIGNAL {
            get {
                return ResourceManager.GetString("TXT_SC_SIGNAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entry Point.
        /// </summary>
        internal static string TXT_SELECT_ENTRY_POINT {
            get {
                return ResourceManager.GetString("TXT_SELECT_ENTRY_POINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedure.
        /// </summary>
        internal static string TXT_SELECT_LOCAL_VERSION {
            get {
                return ResourceManager.GetString("TXT_SELECT_LOCAL_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Procedure.
        /// </summary>
        internal static string TXT_SELECT_PROGRAM {
            get {
                return ResourceManager.GetString("TXT_SELECT_PROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Procedure for Simulation.
        /// </summary>
        internal static string TXT_SELECT_PROGRAM_SIMULATION {
            get {
                return ResourceManager.GetString("TXT_SELECT_PROGRAM_SIMULATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Robot.
        /// </summary>
        internal static string TXT_SELECT_ROBOT {
            get {
                return ResourceManager.GetString("TXT_SELECT_ROBOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Robot&amp;Procedure
        ///version.
        /// </summary>
        internal static string TXT_SELECT_ROBOT_VERSION {
            get {
                return ResourceManager.GetString("TXT_SELECT_ROBOT_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Workpiece.
        /// </summary>
        internal static string TXT_SELECT_WORKPIECE {
            get {
                return ResourceManager.GetString("TXT_SELECT_WORKPIECE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Procedure&apos;s Information.
        /// </summary>
        internal static string TXT_SELECTED_MODULE_INFO {
            get {
                return ResourceManager.GetString("TXT_SELECTED_MODULE_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Version.
        /// </summary>
        internal static string TXT_SELECTVERSION {
            get {
                return ResourceManager.GetString("TXT_SELECTVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separated Workpiece.
        /// </summary>
        internal static string TXT_SEPARATED_WORKPIECE {
            get {
                return ResourceManager.GetString("TXT_SEPARATED_WORKPIECE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signal.
        /// </summary>
        internal static string TXT_SIGNAL {
            get {
                return ResourceManager.GetString("TXT_SIGNAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split By.
        /// </summary>
        internal static string TXT_SPLIT_BY {
            get {
                return ResourceManager.GetString("TXT_SPLIT_BY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split Part By.
        /// </summary>
        internal static string TXT_SPLIT_PART_BY {
            get {
                return ResourceManager.GetString("TXT_SPLIT_PART_BY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spray Fan.
        /// </summary>
        internal static string TXT_SPRAY_FAN {
            get {
                return ResourceManager.GetString("TXT_SPRAY_FAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fan Shape Settings.
        /// </summary>
        internal static string TXT_SPRAYFAN_SETTINGS {
            get {
                return ResourceManager.GetString("TXT_SPRAYFAN_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.
        /// </summary>
        internal static string Txt_Star {
            get {
                return ResourceManager.GetString("Txt_Star", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string TXT_START {
            get {
                return ResourceManager.GetString("TXT_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Simulation When Job Queue Is Empty.
        /// </summary>
        internal static string TXT_STOP_SIM_WHEN_QUEUE_EMPTY {
            get {
                return ResourceManager.GetString("TXT_STOP_SIM_WHEN_QUEUE_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Name.
        /// </summary>
        internal static string TXT_TARGET_NAME {
            get {
                return ResourceManager.GetString("TXT_TARGET_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Names.
        /// </summary>
        internal static string TXT_TARGETNAMES {
            get {
                return ResourceManager.GetString("TXT_TARGETNAMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Frames.
        /// </summary>
        internal static string TXT_TARGETSFRAMES {
            get {
                return ResourceManager.GetString("TXT_TARGETSFRAMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout.
        /// </summary>
        internal static string TXT_TIMEOUT {
            get {
                return ResourceManager.GetString("TXT_TIMEOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sec.
        /// </summary>
        internal static string TXT_TIMEOUT_UNIT {
            get {
                return ResourceManager.GetString("TXT_TIMEOUT_UNIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Today.
        /// </summary>
        internal static string TXT_TODAY {
            get {
                return ResourceManager.GetString("TXT_TODAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tool.
        /// </summary>
        internal static string TXT_TOOL_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_TOOL_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece Mapping.
        /// </summary>
        internal static string TXT_TRANSFER_CONFIGURATION {
            get {
                return ResourceManager.GetString("TXT_TRANSFER_CONFIGURATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UCS.
        /// </summary>
        internal static string TXT_UCS_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_UCS_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update WObj.
        /// </summary>
        internal static string TXT_UPDATE_WOBJ {
            get {
                return ResourceManager.GetString("TXT_UPDATE_WOBJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify a value.
        /// </summary>
        internal static string TXT_VALUE_REQUIRED {
            get {
                return ResourceManager.GetString("TXT_VALUE_REQUIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable Name.
        /// </summary>
        internal static string TXT_VARIABLE {
            get {
                return ResourceManager.GetString("TXT_VARIABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View By Date.
        /// </summary>
        internal static string TXT_VIEW_BY_DATE {
            get {
                return ResourceManager.GetString("TXT_VIEW_BY_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View By Duration.
        /// </summary>
        internal static string TXT_VIEW_BY_DURATION {
            get {
                return ResourceManager.GetString("TXT_VIEW_BY_DURATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View By Order.
        /// </summary>
        internal static string TXT_VIEW_BY_ORDER {
            get {
                return ResourceManager.GetString("TXT_VIEW_BY_ORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View By Today.
        /// </summary>
        internal static string TXT_VIEW_BY_TODAY {
            get {
                return ResourceManager.GetString("TXT_VIEW_BY_TODAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Paint Strokes.
        /// </summary>
        internal static string TXT_VIEW_PAINTSTROKES {
            get {
                return ResourceManager.GetString("TXT_VIEW_PAINTSTROKES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Spray Cone.
        /// </summary>
        internal static string TXT_VIEW_SPRAYCONE {
            get {
                return ResourceManager.GetString("TXT_VIEW_SPRAYCONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Object Name.
        /// </summary>
        internal static string TXT_WORK_OBJECT_NAME {
            get {
                return ResourceManager.GetString("TXT_WORK_OBJECT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Objects.
        /// </summary>
        internal static string TXT_WORK_OBJETS {
            get {
                return ResourceManager.GetString("TXT_WORK_OBJETS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Object.
        /// </summary>
        internal static string TXT_WORKOBJECT_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_WORKOBJECT_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece.
        /// </summary>
        internal static string TXT_WORKPIECE {
            get {
                return ResourceManager.GetString("TXT_WORKPIECE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Piece Reference.
        /// </summary>
        internal static string TXT_WORKPIECE_REFERENCE {
            get {
                return ResourceManager.GetString("TXT_WORKPIECE_REFERENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpieces.
        /// </summary>
        internal static string TXT_Workpieces {
            get {
                return ResourceManager.GetString("TXT_Workpieces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to World.
        /// </summary>
        internal static string TXT_WORLD_COORDINATE_SYSTEM {
            get {
                return ResourceManager.GetString("TXT_WORLD_COORDINATE_SYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller Mapping.
        /// </summary>
        internal static string TXT_WPMAPPING {
            get {
                return ResourceManager.GetString("TXT_WPMAPPING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Authorization Disabled.
        /// </summary>
        internal static string UAS_DISABLED {
            get {
                return ResourceManager.GetString("UAS_DISABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Authorization Enabled.
        /// </summary>
        internal static string UAS_ENABLED {
            get {
                return ResourceManager.GetString("UAS_ENABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        internal static string UAS_LOGOUT {
            get {
                return ResourceManager.GetString("UAS_LOGOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Append Procedure %1 failed..
        /// </summary>
        internal static string UNABLE_TO_APPENDPROGRAM {
            get {
                return ResourceManager.GetString("UNABLE_TO_APPENDPROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to fetch the brush tables present on the controller. Update of brush parameters from RobotStudioPaint to controller will not be happened as long as this error persists..
        /// </summary>
        internal static string UNABLE_TO_GETBRUSHTABLES {
            get {
                return ResourceManager.GetString("UNABLE_TO_GETBRUSHTABLES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Procedure %1 failed..
        /// </summary>
        internal static string UNABLE_TO_LOADPROGRAM {
            get {
                return ResourceManager.GetString("UNABLE_TO_LOADPROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jointmove.
        /// </summary>
        internal static string UPDATE_JOINT {
            get {
                return ResourceManager.GetString("UPDATE_JOINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to -Use Default Credentials.
        /// </summary>
        internal static string USE_DEF_CREDENTIALS {
            get {
                return ResourceManager.GetString("USE_DEF_CREDENTIALS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Closed Dialog without saving for the controller %1..
        /// </summary>
        internal static string USER_CLICK_CANCEL_IGNORE {
            get {
                return ResourceManager.GetString("USER_CLICK_CANCEL_IGNORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User select No to close RobotStudio. The simulation cannot be started till all virtual controllers are saved..
        /// </summary>
        internal static string USER_CLICK_NO_CLOSEROBOTSTUDIO {
            get {
                return ResourceManager.GetString("USER_CLICK_NO_CLOSEROBOTSTUDIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User selected Yes to Proceed With Action..
        /// </summary>
        internal static string USER_CLICK_YES {
            get {
                return ResourceManager.GetString("USER_CLICK_YES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To distribute the current cell setup to all the controllers,
        ///except for the TemporaryController,
        ///Click YES.
        ///To distribute only to the TemporaryController,
        ///Click NO..
        /// </summary>
        internal static string USER_DISTRIBUTE_QUESTION {
            get {
                return ResourceManager.GetString("USER_DISTRIBUTE_QUESTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Logged out.
        /// </summary>
        internal static string USER_LOGGED_OUT {
            get {
                return ResourceManager.GetString("USER_LOGGED_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have undistributed changes in the cell,
        ///which will not be applied to the old virtual controller or to the new RC you have selected.
        ///
        ///To distribute this changes, Restart RobotStudio, Make the changes,
        ///Ensure all the controllers are open,
        ///click the &apos;Distribute to all&apos; played in the Ribbon..
        /// </summary>
        internal static string USER_UNDISTRIBUTED_CHANGES {
            get {
                return ResourceManager.GetString("USER_UNDISTRIBUTED_CHANGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string VALUE_TEXT {
            get {
                return ResourceManager.GetString("VALUE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify.
        /// </summary>
        internal static string VERIFY_HEADER_TEXT {
            get {
                return ResourceManager.GetString("VERIFY_HEADER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify.
        /// </summary>
        internal static string VERIFY_RIBBON_GROUP_TEXT {
            get {
                return ResourceManager.GetString("VERIFY_RIBBON_GROUP_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To Conveyor At %1.
        /// </summary>
        internal static string VIEW_CONVEYOR_AT_LOGEVENT {
            get {
                return ResourceManager.GetString("VIEW_CONVEYOR_AT_LOGEVENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position.
        /// </summary>
        internal static string VIEW_CONVEYOR_AT_POSITION_TEXT {
            get {
                return ResourceManager.GetString("VIEW_CONVEYOR_AT_POSITION_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To The Target Position.
        /// </summary>
        internal static string VIEW_CONVEYOR_AT_TARGET_HELP_TEXT {
            get {
                return ResourceManager.GetString("VIEW_CONVEYOR_AT_TARGET_HELP_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conveyor At %1.
        /// </summary>
        internal static string VIEW_CONVEYOR_AT_TARGET_TEXT {
            get {
                return ResourceManager.GetString("VIEW_CONVEYOR_AT_TARGET_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To Robot At If Statement.
        /// </summary>
        internal static string VIEW_ROBOT_AT_LOGEVENT {
            get {
                return ResourceManager.GetString("VIEW_ROBOT_AT_LOGEVENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Robot At %1.
        /// </summary>
        internal static string VIEW_ROBOT_AT_TARGET_TEXT {
            get {
                return ResourceManager.GetString("VIEW_ROBOT_AT_TARGET_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tool At \%1.
        /// </summary>
        internal static string VIEW_TOOL_AT_TARGET_TEXT {
            get {
                return ResourceManager.GetString("VIEW_TOOL_AT_TARGET_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specified work object &quot;%1&quot; not found in the current workstation. Please select a valid work object.
        /// </summary>
        internal static string WORKOBJECT_NOT_FOUND {
            get {
                return ResourceManager.GetString("WORKOBJECT_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Object.
        /// </summary>
        internal static string WORKOBJECT_TEXT {
            get {
                return ResourceManager.GetString("WORKOBJECT_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece.
        /// </summary>
        internal static string WORKPIECE {
            get {
                return ResourceManager.GetString("WORKPIECE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Workpiece will not be saved when you save the station. Select the workpiece in the Paint Workpiece list before saving the station..
        /// </summary>
        internal static string WORKPIECE_PROGRAM_SAVE {
            get {
                return ResourceManager.GetString("WORKPIECE_PROGRAM_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected Workpiece.
        /// </summary>
        internal static string WORKPIECE_TEXT {
            get {
                return ResourceManager.GetString("WORKPIECE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checks if the Conveyor is At the target or not. Specify the argument in one of the valid forms:
        ///
        ///- Conveyor_#.IsResetRequired
        ///
        ///Example: Conveyor_1.IsResetRequired.
        /// </summary>
        internal static string ZONE_ARGUMENT_TEXT {
            get {
                return ResourceManager.GetString("ZONE_ARGUMENT_TEXT", resourceCulture);
            }
        }
    }
}
