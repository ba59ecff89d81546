namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Properties {
    using System;
    
    
    internal partial class MessageText {
        
        /// <summary>
        ///   Looks up a localized string similar to Preparing to start simulation
        ///
        ///Simulation Status
        ///
        ///{0}{1}Verifying the operational status of the robots
        ///{2}Checking for invalid targets
        ///{3}Instructions
        ///{4}{7}Positions of external axes (if any)
        ///{5}{8}TCP speed
        ///{6}{9}Painting instructions and certain other instructions.
        ///
        ///(Yellow:Validating Green:Success  Red:Failure).
        ///.
        /// </summary>
        internal static string MSG_SIMULATION_START_WARNINGS {
            get {
                return ResourceManager.GetString("MSG_SIMULATION_START_WARNINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulations running on handup.
        ///Do you really wish to simulate?.
        /// </summary>
        internal static string MSG_SIMULATION_TEXT {
            get {
                return ResourceManager.GetString("MSG_SIMULATION_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Splitting imported workpiece(s).
        /// </summary>
        internal static string MSG_SPLITTING_PROGRESS {
            get {
                return ResourceManager.GetString("MSG_SPLITTING_PROGRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spray fan.
        /// </summary>
        internal static string MSG_SPRAY_FAN_HEADER {
            get {
                return ResourceManager.GetString("MSG_SPRAY_FAN_HEADER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spray fan instance not found. Unable to create new spray fan in: .
        /// </summary>
        internal static string MSG_SPRAY_FAN_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_SPRAY_FAN_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spray Fans.
        /// </summary>
        internal static string MSG_SPRAY_FANS {
            get {
                return ResourceManager.GetString("MSG_SPRAY_FANS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spray fan name cannot be empty.
        /// </summary>
        internal static string MSG_SPRAYFANNAME_EMPTY {
            get {
                return ResourceManager.GetString("MSG_SPRAYFANNAME_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting new production..
        /// </summary>
        internal static string MSG_STARING_PRODUCTION {
            get {
                return ResourceManager.GetString("MSG_STARING_PRODUCTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to stop the simulation?.
        /// </summary>
        internal static string MSG_STOP_SIMULATION {
            get {
                return ResourceManager.GetString("MSG_STOP_SIMULATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program(s) synchronized to all Virtual and Real controllers.
        /// </summary>
        internal static string MSG_SUCCESS_CREATE_NEW_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_SUCCESS_CREATE_NEW_PROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch cycle.
        /// </summary>
        internal static string MSG_SWITCHOFFSET {
            get {
                return ResourceManager.GetString("MSG_SWITCHOFFSET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync.
        /// </summary>
        internal static string MSG_SYNC {
            get {
                return ResourceManager.GetString("MSG_SYNC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync end: .
        /// </summary>
        internal static string MSG_SYNC_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_SYNC_COMPLETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Programs sync end: .
        /// </summary>
        internal static string MSG_SYNC_PROGRAMS_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_SYNC_PROGRAMS_COMPLETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Programs sync started for Real Controller: .
        /// </summary>
        internal static string MSG_SYNC_PROGRAMS_STARTED {
            get {
                return ResourceManager.GetString("MSG_SYNC_PROGRAMS_STARTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync Started for Real Controller: .
        /// </summary>
        internal static string MSG_SYNC_STARTED {
            get {
                return ResourceManager.GetString("MSG_SYNC_STARTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Virtual controller sync end: .
        /// </summary>
        internal static string MSG_SYNC_VC_COMPLETED {
            get {
                return ResourceManager.GetString("MSG_SYNC_VC_COMPLETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sync Started for Virtual Controller: .
        /// </summary>
        internal static string MSG_SYNC_VC_STARTED {
            get {
                return ResourceManager.GetString("MSG_SYNC_VC_STARTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization Failed as:.
        /// </summary>
        internal static string MSG_SYNCHRONIZATION_FAILED {
            get {
                return ResourceManager.GetString("MSG_SYNCHRONIZATION_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronization of programs in progress.
        /// </summary>
        internal static string MSG_SYNCPROGRAMS {
            get {
                return ResourceManager.GetString("MSG_SYNCPROGRAMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid target(s).
        /// </summary>
        internal static string MSG_TARGET_INVALID {
            get {
                return ResourceManager.GetString("MSG_TARGET_INVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target(s) out of reach.
        /// </summary>
        internal static string MSG_TARGET_OUT_OF_REACH {
            get {
                return ResourceManager.GetString("MSG_TARGET_OUT_OF_REACH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is already a timeout for this work piece.
        /// </summary>
        internal static string MSG_TIMEOUT_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("MSG_TIMEOUT_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to transfer brush files.
        /// </summary>
        internal static string MSG_TRANSFER_BRUSH_FILES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_BRUSH_FILES_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brush task file transfer success: .
        /// </summary>
        internal static string MSG_TRANSFER_BRUSH_FILES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_BRUSH_FILES_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to transfer index files.
        /// </summary>
        internal static string MSG_TRANSFER_INDEX_FILES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_INDEX_FILES_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index task files transfer success: .
        /// </summary>
        internal static string MSG_TRANSFER_INDEX_FILES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_INDEX_FILES_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to transfer map files.
        /// </summary>
        internal static string MSG_TRANSFER_MAP_FILES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MAP_FILES_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapping task files transfer success: .
        /// </summary>
        internal static string MSG_TRANSFER_MAP_FILES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MAP_FILES_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to transfer module files.
        /// </summary>
        internal static string MSG_TRANSFER_MODULES_FAILED {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MODULES_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module files transfer success: .
        /// </summary>
        internal static string MSG_TRANSFER_MODULES_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_TRANSFER_MODULES_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to load modules. Event module will not be transferred. Event might not work at robot if event is occurring for the first time optimized parameters will be in progress.
        /// </summary>
        internal static string MSG_UNABLE_TO_LOAD_MODULE {
            get {
                return ResourceManager.GetString("MSG_UNABLE_TO_LOAD_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to sync modules. Event module will not be transferred. Event might not work at robot if event is occurring for the first time optimized parameters will be in progress.
        /// </summary>
        internal static string MSG_UNABLE_TO_SYNC_MODULE {
            get {
                return ResourceManager.GetString("MSG_UNABLE_TO_SYNC_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsaved Selections will be lost. Do you wish to continue?.
        /// </summary>
        internal static string MSG_UNSAVED_CHANGES {
            get {
                return ResourceManager.GetString("MSG_UNSAVED_CHANGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are unsaved versions(*). Do you want to save them?.
        /// </summary>
        internal static string MSG_UNSAVEDVERSION {
            get {
                return ResourceManager.GetString("MSG_UNSAVEDVERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are unsaved versions(*). Do you want to use &apos;{0}&apos; irrespective of unsaved changes?.
        /// </summary>
        internal static string MSG_UNSAVEDVERSION_USE {
            get {
                return ResourceManager.GetString("MSG_UNSAVEDVERSION_USE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating workobject. Please wait....
        /// </summary>
        internal static string MSG_UPDATE_WORKOBJECT {
            get {
                return ResourceManager.GetString("MSG_UPDATE_WORKOBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unsynced program(s) can be transferred to controller using &apos;Bucket Command&apos; tool to include events defined using Mapping Editor..
        /// </summary>
        internal static string MSG_USE_MAPPING_EDITOR {
            get {
                return ResourceManager.GetString("MSG_USE_MAPPING_EDITOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid.
        /// </summary>
        internal static string MSG_VALID {
            get {
                return ResourceManager.GetString("MSG_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter Brush Table Number between 1 and 20.
        /// </summary>
        internal static string MSG_VALID_BRUSHTABLE_NUMBER {
            get {
                return ResourceManager.GetString("MSG_VALID_BRUSHTABLE_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Version to save as favorite.
        /// </summary>
        internal static string MSG_VERSION_NOT_SELECTED {
            get {
                return ResourceManager.GetString("MSG_VERSION_NOT_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seems there is a lot of differences between selections of this version in process(es) and in RAPID event. If sync&apos;ed it may lead to a lot of edit(s) in RL program to convert into DRAVEVIO L. .
        /// </summary>
        internal static string MSG_WARNING_REPLICATE {
            get {
                return ResourceManager.GetString("MSG_WARNING_REPLICATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workobject setting on virtual controller does not have a connection to original workobject.
        /// </summary>
        internal static string MSG_WOBJ_NOCONNECTION {
            get {
                return ResourceManager.GetString("MSG_WOBJ_NOCONNECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workobject updated.
        /// </summary>
        internal static string MSG_WOBJ_UPDATED {
            get {
                return ResourceManager.GetString("MSG_WOBJ_UPDATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local and remote workobjects are identical.
        /// </summary>
        internal static string MSG_WOBJ_UPTODATE {
            get {
                return ResourceManager.GetString("MSG_WOBJ_UPTODATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work object specified in work piece mapping is not present on real controller. Unable to transfer work object to real controller.
        /// </summary>
        internal static string MSG_WORKOBJECT_NOTPRESENT_RC {
            get {
                return ResourceManager.GetString("MSG_WORKOBJECT_NOTPRESENT_RC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work object specified in work piece mapping is not present on virtual controller. Unable to transfer work object to virtual controller.
        /// </summary>
        internal static string MSG_WORKOBJECT_NOTPRESENT_VC {
            get {
                return ResourceManager.GetString("MSG_WORKOBJECT_NOTPRESENT_VC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece configuration for &apos;{0}&apos; not found..
        /// </summary>
        internal static string MSG_WORKPIECE_CONFIGURATION_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_CONFIGURATION_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copying Workpiece to folder..
        /// </summary>
        internal static string MSG_WORKPIECE_COPY_TO_FOLDER {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_COPY_TO_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece deleted successfully..
        /// </summary>
        internal static string MSG_WORKPIECE_DELETED {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_DELETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece already exists. Please choose a different name..
        /// </summary>
        internal static string MSG_WORKPIECE_EXISTS {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter a valid Workpiece name..
        /// </summary>
        internal static string MSG_WORKPIECE_INVALIDNAME {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_INVALIDNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece Library Path not found. Kindly check if the path is valid..
        /// </summary>
        internal static string MSG_WORKPIECE_LIBRARY_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_LIBRARY_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading workpiece from library failed..
        /// </summary>
        internal static string MSG_WORKPIECE_LOAD_FAILED {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_LOAD_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapping folder do not exists for &apos;{0}&apos; in the workpiece library path..
        /// </summary>
        internal static string MSG_WORKPIECE_MAPPING_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_MAPPING_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece not found..
        /// </summary>
        internal static string MSG_WORKPIECE_NOT_PRESENT {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_NOT_PRESENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing &apos;{0}&apos; deletes all the selections associated with that work piece. Selections will be removed from current open time stamp. If you wish to persist them please Save As in the desirable time stamp before removing. Selections will be permanently lost if time stamps containing them are deleted.
        ///
        ///Wish to proceed?..
        /// </summary>
        internal static string MSG_WORKPIECE_REMOVE_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSG_WORKPIECE_REMOVE_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide a valid Workpiece name
        ///  a-z,A-Z,0-9, &apos;_&apos; or &apos;-&apos;.
        /// </summary>
        internal static string MSG_WORKPIECES_NAME_NOT_EMPTY {
            get {
                return ResourceManager.GetString("MSG_WORKPIECES_NAME_NOT_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide an workpiece name.
        /// </summary>
        internal static string MSG_WORKPIECES_TEXT_NOT_EMPTY {
            get {
                return ResourceManager.GetString("MSG_WORKPIECES_TEXT_NOT_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to write to XML file.
        /// </summary>
        internal static string MSG_XML_WRITE_FAILED {
            get {
                return ResourceManager.GetString("MSG_XML_WRITE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        internal static string MSG_YES {
            get {
                return ResourceManager.GetString("MSG_YES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Near missing occurred..
        /// </summary>
        internal static string NEARMISSOCCURED {
            get {
                return ResourceManager.GetString("NEARMISSOCCURED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program Name:.
        /// </summary>
        internal static string NEW_PROGRAM_NAME_TEXT {
            get {
                return ResourceManager.GetString("NEW_PROGRAM_NAME_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program Number:.
        /// </summary>
        internal static string NEW_PROGRAM_NUMBER_TEXT {
            get {
                return ResourceManager.GetString("NEW_PROGRAM_NUMBER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SprayFan.
        /// </summary>
        internal static string NewSprayFan {
            get {
                return ResourceManager.GetString("NewSprayFan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Conveyor In Station.
        /// </summary>
        internal static string NO_CONVEYOR_INSTATION {
            get {
                return ResourceManager.GetString("NO_CONVEYOR_INSTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No License Found..
        /// </summary>
        internal static string NO_LICENSE_FOUND {
            get {
                return ResourceManager.GetString("NO_LICENSE_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No panels defined by user.
        /// </summary>
        internal static string NO_PANELS_DEFINED {
            get {
                return ResourceManager.GetString("NO_PANELS_DEFINED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No path created.. 
        ///
        ///Run full simulation again..
        /// </summary>
        internal static string NO_PATH_CREATED {
            get {
                return ResourceManager.GetString("NO_PATH_CREATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No relevant selection found for edit.
        /// </summary>
        internal static string NO_RELEVANT_SELECTION {
            get {
                return ResourceManager.GetString("NO_RELEVANT_SELECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No body found in selection..
        /// </summary>
        internal static string NOBODYFOUND {
            get {
                return ResourceManager.GetString("NOBODYFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workpiece not mapped.
        /// </summary>
        internal static string NOMAPPING {
            get {
                return ResourceManager.GetString("NOMAPPING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string NONE_TEXT {
            get {
                return ResourceManager.GetString("NONE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Reachable.
        /// </summary>
        internal static string NOT_REACHABLE {
            get {
                return ResourceManager.GetString("NOT_REACHABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Degree.
        /// </summary>
        internal static string OFFSET_DEGREE {
            get {
                return ResourceManager.GetString("OFFSET_DEGREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset:.
        /// </summary>
        internal static string OFFSET_TEXT {
            get {
                return ResourceManager.GetString("OFFSET_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optimized Params.
        /// </summary>
        internal static string OPTIMIZE_PARAMETERS_HEADER_TEXT {
            get {
                return ResourceManager.GetString("OPTIMIZE_PARAMETERS_HEADER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paint Deposition.
        /// </summary>
        internal static string PAINT_DEPOSITION {
            get {
                return ResourceManager.GetString("PAINT_DEPOSITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Painting Type:.
        /// </summary>
        internal static string PAINTING_TYPE {
            get {
                return ResourceManager.GetString("PAINTING_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Painting PowerPac Basic.
        /// </summary>
        internal static string PaintingPowerPacBasic {
            get {
                return ResourceManager.GetString("PaintingPowerPacBasic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Painting Optimization Assistant.
        /// </summary>
        internal static string PAINTL_PROPERTIES {
            get {
                return ResourceManager.GetString("PAINTL_PROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel is created..
        /// </summary>
        internal static string PANELCREATED {
            get {
                return ResourceManager.GetString("PANELCREATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel deleted.
        /// </summary>
        internal static string PANELDELETED {
            get {
                return ResourceManager.GetString("PANELDELETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New panel is created after reference.
        /// </summary>
        internal static string PANELUPDATED {
            get {
                return ResourceManager.GetString("PANELUPDATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter:.
        /// </summary>
        internal static string PARAMETER_TEXT {
            get {
                return ResourceManager.GetString("PARAMETER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected work piece is filterred to add selections..
        /// </summary>
        internal static string PART_FILTERED {
            get {
                return ResourceManager.GetString("PART_FILTERED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mesh is already divided..
        /// </summary>
        internal static string PARTS_ALREADY_DIVIDED {
            get {
                return ResourceManager.GetString("PARTS_ALREADY_DIVIDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mesh is already expanded..
        /// </summary>
        internal static string PARTS_ALREADY_EXPANDED {
            get {
                return ResourceManager.GetString("PARTS_ALREADY_EXPANDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mesh cannot be expanded further..
        /// </summary>
        internal static string PARTS_EXPAND_FURTHER {
            get {
                return ResourceManager.GetString("PARTS_EXPAND_FURTHER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work piece is not imported.
        /// </summary>
        internal static string PARTS_NOT_IMPORTED {
            get {
                return ResourceManager.GetString("PARTS_NOT_IMPORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work piece is not selected..
        /// </summary>
        internal static string PARTS_NOT_SELECTED {
            get {
                return ResourceManager.GetString("PARTS_NOT_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path generated on selection..
        /// </summary>
        internal static string PATH_CREATED {
            get {
                return ResourceManager.GetString("PATH_CREATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path Dir:.
        /// </summary>
        internal static string PATH_DIR {
            get {
                return ResourceManager.GetString("PATH_DIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path offset (mm):.
        /// </summary>
        internal static string PATH_OFFSET_MM {
            get {
                return ResourceManager.GetString("PATH_OFFSET_MM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path: .
        /// </summary>
        internal static string PATH_TEXT {
            get {
                return ResourceManager.GetString("PATH_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel execution and release motion planner..
        /// </summary>
        internal static string PathView_Button_Execute_MoveTo_Help {
            get {
                return ResourceManager.GetString("PathView_Button_Execute_MoveTo_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pitch (mm):.
        /// </summary>
        internal static string PITCH_MM {
            get {
                return ResourceManager.GetString("PITCH_MM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position:.
        /// </summary>
        internal static string POSITION_TEXT {
            get {
                return ResourceManager.GetString("POSITION_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        internal static string PREVIEW {
            get {
                return ResourceManager.GetString("PREVIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CuttingPlanes.
        /// </summary>
        internal static string PREVIEW_CUTTINGPLANES {
            get {
                return ResourceManager.GetString("PREVIEW_CUTTINGPLANES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target associated can be deleted from Process Editor window..
        /// </summary>
        internal static string PROCE_ASSOCIATE_TARGET_DELETED {
            get {
                return ResourceManager.GetString("PROCE_ASSOCIATE_TARGET_DELETED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process Template:.
        /// </summary>
        internal static string PROCESS_TEMPLATE_TEXT {
            get {
                return ResourceManager.GetString("PROCESS_TEMPLATE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processed file does not exist. Run the Preview again..
        /// </summary>
        internal static string PROCESSED_CAD_NOTEXIST {
            get {
                return ResourceManager.GetString("PROCESSED_CAD_NOTEXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculating.
        /// </summary>
        internal static string PROCESSING {
            get {
                return ResourceManager.GetString("PROCESSING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program File:.
        /// </summary>
        internal static string PROGRAM_FILE {
            get {
                return ResourceManager.GetString("PROGRAM_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple Work Pieces.
        /// </summary>
        internal static string PROPERTIES_MULTIPLE_SELECTION {
            get {
                return ResourceManager.GetString("PROPERTIES_MULTIPLE_SELECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        internal static string PROPERTIES_TEXT {
            get {
                return ResourceManager.GetString("PROPERTIES_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program:.
        /// </summary>
        internal static string PRORGAM_TEXT {
            get {
                return ResourceManager.GetString("PRORGAM_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to mirror the imported workpiece(s)?.
        /// </summary>
        internal static string QUESTION_MIRROR {
            get {
                return ResourceManager.GetString("QUESTION_MIRROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulations running in paint studio on virtual controller.
        ///Do you wish to simulate?.
        /// </summary>
        internal static string QUICK_SIMULATION_TEXT {
            get {
                return ResourceManager.GetString("QUICK_SIMULATION_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyse Report.
        /// </summary>
        internal static string RBN_ANALYSE_REPORT_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_ANALYSE_REPORT_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Batch.
        /// </summary>
        internal static string RBN_BATCH_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_BATCH_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Batch History.
        /// </summary>
        internal static string RBN_BATCH_HISTORY {
            get {
                return ResourceManager.GetString("RBN_BATCH_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Batch History.
        /// </summary>
        internal static string RBN_BATCH_HISTORY_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_BATCH_HISTORY_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List.
        /// </summary>
        internal static string RBN_BATCH_LIST {
            get {
                return ResourceManager.GetString("RBN_BATCH_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure.
        /// </summary>
        internal static string RBN_BATCH_SETUP {
            get {
                return ResourceManager.GetString("RBN_BATCH_SETUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit/Add batch list.
        /// </summary>
        internal static string RBN_BATCH_SETUP_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_BATCH_SETUP_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simulation.
        /// </summary>
        internal static string RBN_BTN_FULLSIMULATION {
            get {
                return ResourceManager.GetString("RBN_BTN_FULLSIMULATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Simulation.
        /// </summary>
        internal static string RBN_BTN_QUICKSIMULATION {
            get {
                return ResourceManager.GetString("RBN_BTN_QUICKSIMULATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string RBN_CANCEL {
            get {
                return ResourceManager.GetString("RBN_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel Current running batch.
        /// </summary>
        internal static string RBN_CANCEL_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_CANCEL_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string RBN_CLOSE_TAB {
            get {
                return ResourceManager.GetString("RBN_CLOSE_TAB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close Tab.
        /// </summary>
        internal static string RBN_CLOSE_TAB_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_CLOSE_TAB_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ensure Safe Motion.
        /// </summary>
        internal static string RBN_COLLISIONSET_CAPTION {
            get {
                return ResourceManager.GetString("RBN_COLLISIONSET_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Run Batch: Event subscription is in progress.
        /// </summary>
        internal static string RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_EVENT_SUBSCRIPTION_PROGRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Run Batch: A batch is already executing.
        /// </summary>
        internal static string RBN_DISABLED_REASON_EXECUTING {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_EXECUTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Run Batch: Controller not in execution state.
        /// </summary>
        internal static string RBN_DISABLED_REASON_EXECUTION_STATE {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_EXECUTION_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Run Batch: No batch is currently running.
        /// </summary>
        internal static string RBN_DISABLED_REASON_NOBATCH_EXECUTING {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_NOBATCH_EXECUTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Run Batch: No batch defined.
        /// </summary>
        internal static string RBN_DISABLED_REASON_NOBATCHES {
            get {
                return ResourceManager.GetString("RBN_DISABLED_REASON_NOBATCHES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller is not connected.
        /// </summary>
        internal static string RBN_DISABLEDREASON_CONTROLLERNOTCONNECTED {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_CONTROLLERNOTCONNECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No paint operation.
        ///Batch run is not meaningful.
        ///Run full simulation or quick sync..
        /// </summary>
        internal static string RBN_DISABLEDREASON_INVALIDEVENTINST {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_INVALIDEVENTINST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Virtual mode is different,
        ///check workspace.
        /// </summary>
        internal static string RBN_DISABLEDREASON_MOVETORUNNING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_MOVETORUNNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No report available.
        /// </summary>
        internal static string RBN_DISABLEDREASON_NO_REPORT_AVAILABLE {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NO_REPORT_AVAILABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect to controller to run batch..
        /// </summary>
        internal static string RBN_DISABLEDREASON_NOACTIVECONTROLLER {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOACTIVECONTROLLER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Change Exists.
        /// </summary>
        internal static string RBN_DISABLEDREASON_NOCHANGESEXIST {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOCHANGESEXIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ensure Safe Motion not supplied.
        /// </summary>
        internal static string RBN_DISABLEDREASON_NOCOLLISIONSETS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOCOLLISIONSETS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Make sure controller is connected and work piece is mapped.
        /// </summary>
        internal static string RBN_DISABLEDREASON_NOMAPPING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOMAPPING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expedite sync not valid for non paint packs..
        /// </summary>
        internal static string RBN_DISABLEDREASON_NONPAINT {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NONPAINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No paint instructions.
        ///Events are not meaningful. 
        ///Run full simulation in paint studio..
        /// </summary>
        internal static string RBN_DISABLEDREASON_NOPAINTINSSTRUCTIONS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOPAINTINSSTRUCTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Target in Process Editor.
        ///Batch run is not meaningful..
        /// </summary>
        internal static string RBN_DISABLEDREASON_NOTARGETSELECTIONS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOTARGETSELECTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please import work piece source file to create Batch list..
        /// </summary>
        internal static string RBN_DISABLEDREASON_NOWORKPIECEIMPORTED {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_NOWORKPIECEIMPORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Run Batch: Save version to Rapid is in progress.
        /// </summary>
        internal static string RBN_DISABLEDREASON_SAVETORAPIDINPROGRESS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_SAVETORAPIDINPROGRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot Run Batch: Simulation is already running.
        /// </summary>
        internal static string RBN_DISABLEDREASON_SIMULATIONRUNNING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_SIMULATIONRUNNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot run batch without event instance..
        /// </summary>
        internal static string RBN_DISABLEDREASON_UAS {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_UAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events defined is not a paint event..
        /// </summary>
        internal static string RBN_DISABLEDREASON_VALIDEVENTFORPAINT {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_VALIDEVENTFORPAINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to   Cannot Run Batch: Work piece is Loading in the station..
        /// </summary>
        internal static string RBN_DISABLEDREASON_WORKPIECELOADING {
            get {
                return ResourceManager.GetString("RBN_DISABLEDREASON_WORKPIECELOADING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        internal static string RBN_ENABLED {
            get {
                return ResourceManager.GetString("RBN_ENABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable or Disable Batch / Setup Option.
        /// </summary>
        internal static string RBN_ENABLED_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_ENABLED_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Batch List.
        /// </summary>
        internal static string RBN_EXECUTE {
            get {
                return ResourceManager.GetString("RBN_EXECUTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute Current Batch List.
        /// </summary>
        internal static string RBN_EXECUTE_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_EXECUTE_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to e.
        /// </summary>
        internal static string RBN_GROUP_CONVEYOR {
            get {
                return ResourceManager.GetString("RBN_GROUP_CONVEYOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage.
        /// </summary>
        internal static string RBN_GROUP_MANAGE {
            get {
                return ResourceManager.GetString("RBN_GROUP_MANAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History.
        /// </summary>
        internal static string RBN_HISTORY {
            get {
                return ResourceManager.GetString("RBN_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create New List.
        /// </summary>
        internal static string RBN_NEW_BATCH_LIST {
            get {
                return ResourceManager.GetString("RBN_NEW_BATCH_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create New Batch List from work piece imported.
        /// </summary>
        internal static string RBN_NEW_BATCH_LIST_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_NEW_BATCH_LIST_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause.
        /// </summary>
        internal static string RBN_PAUSE {
            get {
                return ResourceManager.GetString("RBN_PAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause Current running batch.
        /// </summary>
        internal static string RBN_PAUSE_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_PAUSE_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reachability.
        /// </summary>
        internal static string RBN_REACHABILITY_CAPTION {
            get {
                return ResourceManager.GetString("RBN_REACHABILITY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reachability.
        /// </summary>
        internal static string RBN_REACHABILITY_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_REACHABILITY_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume.
        /// </summary>
        internal static string RBN_RESUME {
            get {
                return ResourceManager.GetString("RBN_RESUME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume Current running batch.
        /// </summary>
        internal static string RBN_RESUME_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_RESUME_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select List.
        /// </summary>
        internal static string RBN_SELECT_BATCH_LIST {
            get {
                return ResourceManager.GetString("RBN_SELECT_BATCH_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected ongoing batch item is deleted..
        /// </summary>
        internal static string RBN_SELECTED_EMPTY {
            get {
                return ResourceManager.GetString("RBN_SELECTED_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure.
        /// </summary>
        internal static string RBN_SETUP_POPUP_CONFIGURE {
            get {
                return ResourceManager.GetString("RBN_SETUP_POPUP_CONFIGURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        internal static string RBN_VIEW_SPRAY_FAN {
            get {
                return ResourceManager.GetString("RBN_VIEW_SPRAY_FAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Spray Fan.
        /// </summary>
        internal static string RBN_VIEW_SPRAY_FAN_HELPTEXT {
            get {
                return ResourceManager.GetString("RBN_VIEW_SPRAY_FAN_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference Frames.
        /// </summary>
        internal static string REFERENCE_FRAME_HEADER_TEXT {
            get {
                return ResourceManager.GetString("REFERENCE_FRAME_HEADER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing conveyor will destroy the current new simulation path.
        ///Run simulation again. Do you wish to proceed?..
        /// </summary>
        internal static string RESET_CONVEYOR {
            get {
                return ResourceManager.GetString("RESET_CONVEYOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        internal static string RESET_TEXT {
            get {
                return ResourceManager.GetString("RESET_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        internal static string RIBBON_ABOUT_CAPTION {
            get {
                return ResourceManager.GetString("RIBBON_ABOUT_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shows about files.
        /// </summary>
        internal static string RIBBON_ABOUT_HELPTEXT {
            get {
                return ResourceManager.GetString("RIBBON_ABOUT_HELPTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse.
        /// </summary>
        internal static string RIBBON_BROWSE_WORKPIECE {
            get {
                return ResourceManager.GetString("RIBBON_BROWSE_WORKPIECE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse and import workpiece..
        /// </summary>
        internal static string RIBBON_BROWSEWORKPIECE {
            get {
                return ResourceManager.GetString("RIBBON_BROWSEWORKPIECE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flip by 180 Deg.
        /// </summary>
        internal static string RIBBON_CAPTION_FLIPBY180 {
            get {
                return ResourceManager.GetString("RIBBON_CAPTION_FLIPBY180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotate 90 Deg Clockwise.
        /// </summary>
        internal static string RIBBON_CAPTION_ROTATECLOCKWISE {
            get {
                return ResourceManager.GetString("RIBBON_CAPTION_ROTATECLOCKWISE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotate 90 Deg Counter Clockwise.
        /// </summary>
        internal static string RIBBON_CAPTION_ROTATECOUNTERCLOCKWISE {
            get {
                return ResourceManager.GetString("RIBBON_CAPTION_ROTATECOUNTERCLOCKWISE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure.
        /// </summary>
        internal static string RIBBON_CONFIGURE {
            get {
                return ResourceManager.GetString("RIBBON_CONFIGURE", resourceCulture);
            }
        }
    }
}
