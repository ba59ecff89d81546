/*
 * Holds the program's shared strings as compile-time constants. These include controller file
 * paths and extensions, display labels, culture names, regular expressions, command and menu
 * identifiers, dotted settings keys, XML node and attribute names and event-log names. Nothing
 * here runs. Each member is a public const, so the C# compiler copies its value into every
 * assembly that reads it, and a changed value only reaches those assemblies once they are rebuilt.
 * Several members hold the same text under different names, and others differ only in letter case,
 * so editing one never changes its twin.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// The class is not static and declares no instance members, so callers read its values through
    /// the type name, as in StringConstants.STRCOMMA, and never need an instance.
    /// </summary>
    public class StringConstants
    {
        
        #region string Constants

     /// <summary>
     /// The @ prefix keeps every backslash literally, so this value is \home\alias\program.map;
     /// STRHOMEALIASPATH + "program" + STRDOTMAP builds exactly the same text.
     /// </summary>
     public const string STRPROGRAMMAPPATH = @"\home\alias\program.map";
     

     public const string STRMATERIALMAPPATH = @"\home\alias\material.map";
     

     /// <summary>
     /// Its folder is spelled in lower case, while STRHOMEPROGRAMSPATH spells the same folder with
     /// HOME in capitals, so the two strings compare unequal under ordinal comparison.
     /// </summary>
     public const string STRSEGMENTSPATH = @"\home\programs\segments.ndx";

     public const string STRALBTABPATH = @"\IPS\a1btab.ndx";

     public const string STRPROGRAMINDEX = "ProgramIndex";

     public const string STRMATERIALINDEX = "MaterialIndex";

     public const string STRNULL = "";

     public const string STRCOMMA = ",";

     public const string STRINDEXFILEEDITOR = "Index and mapping file editor";

     public const string STRPSTATUSKEY = "pStatusKey";

     public const string STRMSTATUSKEY = "mStatusKey";

     public const string STRPROGRAM = "Program";

     public const string STRMATERIAL = "Material";

     public const string STRINDEX = "Index";

     public const string STRMATERIALNAME = "Material Name";

     public const string STRPROGRAMNAME = "Program Name";

     /// <summary>
     /// STRSEGMENTS1 holds the capitalised form of this value, and an ordinal comparison treats the
     /// two as different strings.
     /// </summary>
     public const string STRSEGMENTS = "segments";

     public const string STRALBTAB = "a1btab";

     public const string STRCLEAN = "clean";

     public const string STRFILL = "fill";

     public const string STRVALVE = "valve";

     /// <summary>
     /// C# identifiers are case-sensitive, so this member and STRPROGRAM can coexist with values
     /// that differ only in their first letter; ordinal comparisons keep them apart,
     /// case-insensitive ones do not.
     /// </summary>
     public const string STRprogram = "program";

     public const string STRmaterial = "material";

     public const string STRCBSADDR = "cbsaddr";

     public const string STRCBSCART = "cbscart";

     public const string STRCBSMTRL = "cbsmtrl";

     /// <summary>
     /// The value starts with a space, so appending it to a name separates the words: "Material" +
     /// STRGRADE gives "Material Grade". STRGRADE1 is the lower-case form without the space.
     /// </summary>
     public const string STRGRADE = " Grade";

     public const string STRVALVENUMBER = "Valve Number";

     public const string STRCBSADDRESS = "CBS Address";

     public const string STRCBSCART1 = "CBS Cart";

     public const string STRCBSMATERIAL = "CBS Material";

     public const string STRSEGMENTS1 = "Segments";

     public const string STRBRUSHTABLENUMBER = "Brush Table Number";

     /// <summary>
     /// The trailing backslash lets a file name and STRDOTNDX be appended directly:
     /// STRHOMEMCDATAPATH + "x" + STRDOTNDX gives \HOME\mcdata\x.ndx.
     /// </summary>
     public const string STRHOMEMCDATAPATH = @"\HOME\mcdata\";

     public const string STRDOTNDX = ".ndx";

     public const string STRTRUE = "true";

     public const string STRLETTERC = "c";

     public const string STRCLN = "cln";

     public const string STRDOTMOD = ".mod";

     public const string STRGRADE1 = "grade";

     public const string STRHOMEALIASPATH = @"\home\alias\";

     public const string STRDOTMAP = ".map";

     public const string STRHOMEPROGRAMSPATH = @"\HOME\programs\";

     public const string STRDELETEMENU = "deleteMenu";

     /// <summary>
     /// Holds the same letters as STRALBTAB but with different capitals, so only a case-insensitive
     /// comparison treats the two as equal.
     /// </summary>
     public const string STRALBTAB1 = "A1bTab";

     public const string STRDOUBLEBUFFERED = "DoubleBuffered";

     public const string STRBTNADDBACKGROUNDIMAGE = "btnAdd.BackgroundImage";

     /// <summary>
     /// Starts with a backslash and has none at the end, so it is appended to a folder path that
     /// lacks a trailing separator: "dir" + STRBRUSHSPECIFICATIONPATH gives dir\Spray Patterns.
     /// </summary>
     public const string STRBRUSHSPECIFICATIONPATH = @"\Spray Patterns";

     /// <summary>
     /// Ends with a space, dash and space, so a name appended to it reads as "Brush Specification -
     /// name".
     /// </summary>
     public const string STRBRUSHSPECIFICATION = "Brush Specification - ";

     /// <summary>
     /// Despite the member name, the value is the .csv extension.
     /// </summary>
     public const string STRDOTBS = ".csv";

     public const string STRCOLORNAME = "ColorName";

     /// <summary>
     /// Matches a whole string that starts with an ASCII letter and continues with ASCII letters or
     /// digits only. The first alternative covers a single letter and the second covers longer
     /// names, so "a" and "a1" match, while "1a", "a_b" and the empty string fail.
     /// </summary>
     public const string STRREGEXP1 = @"^(?:[a-zA-Z]|[a-zA-Z][a-zA-Z0-9]+)$";

     public const string STRNONE = "none";

     public const string STRPAINTING_POWERPAC = "Painting_PowerPac";

     public const string STRVALID = "Valid";

     public const string STRSEGOEUI = "Segoe UI";

     /// <summary>
     /// CultureInfo accepts culture names in any letter case, but this value and STR_EN_US1 differ
     /// in case, so an ordinal string comparison between them fails.
     /// </summary>
     public const string STR_EN_US = "en-US";

     public const string STR_EN_US1 = "en-us";

     public const string STR_DE_DE = "de-de";

     /// <summary>
     /// es-ES_tradnl is the .NET culture name for Spanish with traditional sort order; like the
     /// other lower-case names here, it is accepted by CultureInfo regardless of case.
     /// </summary>
     public const string STR_ES_ES_TRADNL = "es-es_tradnl";

     public const string STR_FR_FR = "fr-fr";

     public const string STR_IT_IT = "it-it";

     public const string STR_JA_JP = "ja-jp";

     public const string STRPAINTING = "Painting";

     public const string STRCONTROLLERNAME = "ControllerName";

     /// <summary>
     /// A composite-format placeholder: String.Format(STRREGZERO, 5) returns "5", the argument's
     /// string form.
     /// </summary>
     public const string STRREGZERO = "{0}";

     public const string STRPREFERENCES = "Preferences";

     /// <summary>
     /// Used as a regular expression, this is a character class that matches any one of \ / : * ? "
     /// &lt; &gt; |. Those are the characters Windows forbids in file names, so a match anywhere in
     /// a name signals at least one of them.
     /// </summary>
     public const string STRREGEXP2 = @"[\\/:*?""<>|]";

     public const string STRTURNINGOFFSET = "Turning Offset : O4 (mm)";

     public const string STREDGEOFFSET = "Edge Offset : O5 (mm)";

     /// <summary>
     /// The @ prefix makes this a single backslash character.
     /// </summary>
     public const string STRDOUBLESLASH = @"\";

     public const string STRLENGTHNAME = "LengthName";

     public const string STRWIDTHNAME = "WidthName";

     public const string STRPITCH = "Pitch";

     public const string STRSPARYDIST = "SparyDist";

     public const string STRTCPSPEED = "TCPSpeed";

     /// <summary>
     /// These two hold bare names, while the three OLDPAINT members below carry the
     /// ProcessDefinitions_ prefix and a _0 suffix, so the two groups never compare equal.
     /// </summary>
     public const string STRPROCESSDEFINITIONS_PAINT_0 = "Paint";

     public const string STR_PROCESS_DEFINITIONS_PAINT_DO_0 = "PaintDO";

     public const string STR_PROCESS_DEFINITIONS_OLDPAINT_0 = "ProcessDefinitions_Paint_0";
     
     public const string STR_PROCESS_DEFINITIONS_OLDPAINT_DO_0 = "ProcessDefinitions_PaintDO_0";

     public const string STR_PROCESS_DEFINITIONS_OLDPAINT_C_0 = "ProcessDefinitions_PaintC_0";

     /// <summary>
     /// Holds the same text as STRSETBRUSH; the two are separate constants, so changing one leaves
     /// the other as it is.
     /// </summary>
     public const string STR_SETBRUSH_INSTDESC = "SetBrush";

     public const string STR_PAINTL_INSTDESC = "PaintL";

     public const string STR_PAINTLDO_INSTDESC = "PaintLDO";

     public const string STR_PAINTC_INSTDESC = "PaintC";

     public const string STR_CNVSYNC_INSTDESC = "CnvSync";

     /// <summary>
     /// Wrapped in colons, unlike the instruction names above, so ":PaintL:" in STRPAINTL never
     /// equals STR_PAINTL_INSTDESC.
     /// </summary>
     public const string STRFINISHSTEPNAME = ":Finish:";

     public const string STRAPPROACHINGOFFSET = "APPROACHINGOFFSET";

     public const string STRDEPARTINGOFFSET = "DEPARTINGOFFSET";

     public const string STRAPPROACH = "Approach";

     public const string STRDEPART = "Depart";

     public const string STREND = "END";

     public const string STRSTART = "START";

     public const string STRSETBRUSH = "SetBrush";
     
     public const string STRDEFAULT = "Default";

     public const string STRBRUSHNUMBER = "BrushNumber";

     public const string STRMPS = "mps";

     public const string STRPAINTL = ":PaintL:";

     public const string STRLETTERX = "X";

     public const string STRLETTERZ = "Z";

     public const string STRLETTERY = "Y"; 

     /// <summary>
     /// The index, map and module extensions below repeat STRDOTNDX, STRDOTMAP and STRDOTMOD under
     /// second names.
     /// </summary>
     public const string BRUSHTABLE_EXTENSION = ".bt"; 

     public const string INDEXFILE_EXTENSION = ".ndx";

     public const string MAPFILE_EXTENSION = ".map";
     
     public const string MODFILE_EXTENSION = ".mod";

     public const string STRMESHMODEL_BOUNDINGBOX = "MeshModel_BoundingBox";
      
     public const string STRMESHMODEL_CLIPPINGCURVE = "MeshModel_ClippingCurve";

     public const string STRMESHMODEL_CLIPPINGPLANE = "MeshModel_ClippingPlane";

	 /// <summary>
	 /// Holds a single forward slash.
	 /// </summary>
	 public const string STRBACKSLASH =  "/";

     public const string STRWORKPIECES = "Workpieces";
     
     public const string STRSELECTEDFACES = "SelectedFaces";

     public const string STRPAINTPANELAREA = "PaintPanelArea";

     public const string STRUNIQUEID = "UniqueId";

     public const string STRNAME = "name";

     public const string STRRENAMEPANEL = "Rename Panel";

     public const string STRRENAMEWORKPIECE = "Rename Workpiece";

     public const string STRPAINTGRID = "PaintGrid";

     //EventLog constants

     public const string EVENTLOG = "EventLogSignal";
     public const string COLLISION = "Collision";
     public const string NEARMISS = "NearMiss";
     public const string COMMON = "Common";
     public const string MOTION = "Motion";
     /// <summary>
     /// Starts with a comma and space, and PROGRAMINDEX has no trailing space: PROGRAMINDEX + 3 +
     /// JOBOPTION + 1 gives "Program Index:3, Job Option: 1".
     /// </summary>
     public const string JOBOPTION = ", Job Option: ";
     public const string PROGRAMINDEX = "Program Index:";
     public const string A1Brush = "A1Brush";
     public const string c1Position = "c1Position";
     /// <summary>
     /// A regular string, so the doubled backslash is an escape and the value holds one backslash:
     /// Joint\J1.
     /// </summary>
     public const string Joint1 = "Joint\\J1";
     public const string Joint2 = "Joint\\J2";
     public const string Joint3 = "Joint\\J3";
     public const string Joint4 = "Joint\\J4";
     public const string Joint5 = "Joint\\J5";
     public const string Joint6 = "Joint\\J6";
     public const string JobComplete = "JobComplete";
     public const string TargetChanged = "Target Changed";
     /// <summary>
     /// WPF pack URIs of the application authority, which address image files compiled as resources
     /// into the named UI assembly; the resource path after component/ must match the file's path
     /// in that assembly.
     /// </summary>
     public const string URI_WARNING = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Warning.png";
     public const string URI_INFORMATION = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/information.png";
     public const string URI_ERROR = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Error.png";
     public const string URI_REACHABLE_WITH_CONFIG = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/ReachableWithOtherConfiguration.png";

     /// <summary>
     /// When these are used as XML element or attribute names, matching is case-sensitive, so each
     /// value must match the document's spelling exactly; Connections and Connection differ only by
     /// the final s.
     /// </summary>
     public const string XML_IO_CONNECTIONS = "Connections";
     public const string XML_IO_CONNECTION = "Connection";
     public const string XML_IO_SOURCE_NAME = "SourceName";
     public const string XML_IO_SOURCE_SIGNAL = "SourceSignal";
     public const string XML_IO_SOURCE_TYPE = "SourceType";
     public const string XML_IO_TARGET_NAME = "TargetName";
     public const string XML_IO_TARGET_TYPE = "TargetType";
     public const string XML_IO_TARGET_SIGNAL = "TargetSignal";
     public const string XML_IO_SMARTCOMPONENT = "SmartComponent";
     public const string XML_IO_STATIONSIGNAL = "StationSignal";
     public const string XML_IO_CONTROLLER = "Controller";
     #region Identifying a Paintable Workpiece
     public const string ATTRIBUTE_PERSIST_MESH = "PersistMesh";
     public const string ATTRIBUTE_PANEL_INFO = "PanelInfo";
     /// <summary>
     /// The value differs from strIdentifiedAsWorkpiece below ("PaintWorkpiece" against
     /// "IdentifiedAsWorkpiece"), so the two are not interchangeable.
     /// </summary>
     public const string ATTRIBUTE_IDENTIFIED_AS_WORKPIECE = "PaintWorkpiece";
     #endregion

     #region Menu IDs - Panel Menu
     public const string STRDELETE_WORKPIECE = "Delete Workpiece";
     public const string STRPAINTINGMESHMODEL = "PaintingMeshModel";
     public const string STRPASTEWORKPIECE = "Paste Workpiece";
     public const string STREDITCOPY = "EditCopy";
     public const string STREDITPASTE = "EditPaste";
     public const string STREDITDELETE = "EditDelete";
     public const string STRFILECLOSE = "FileClose";
     #endregion

     #region Menu IDs - Home
     public const string FRAME_SELECTION_LEVEL_ID = "ViewSelectionLevelTarget";
     public const string INSTRUCTION_SELECTION_LEVEL_ID = "ViewSelectionLevelInstruction";
     public const string FREEHAND_MOVE_ID = "ViewFreehandModeMove";
     public const string FREEHAND_ROTATE_ID = "ViewFreehandModeRotate";
     public const string DEFAULT_LAYOUT_ID = "ViewDefaultLayout";
     #endregion

     #region Menu IDs - Modeling
     public const string STRMENUTOOLATTARGET = "MenuToolAtTarget";
     #endregion

     #region Tab IDs - Tabs
     public const string STRCONVEYOR = "Conveyor";
     #endregion

     #region File Extensions
     public const string STRDOTRSLIB = ".rslib";
     #endregion

     #region String Constants
     public const string STRPAINTINGPOWERPAC = "Painting PowerPac";
     #endregion

     #region Menu ID
     public const string STRCOPY = "Copy";
     #endregion

     #region Delete
     public const string STRDELETE = "Delete";
     #endregion

     #region Rename
     public const string STRRENAME = "Rename";
     #endregion

     #region BrushSpecificationCmdHandler
     /// <summary>
     /// Three brush-specification affixes with different leading characters (underscore, colon, and
     /// colon plus space), which keeps names built from them distinct, for example "x" +
     /// STRBRUSHSPECIFICATIONPREFIX gives x_BrushSpecification.
     /// </summary>
     public const string STRBRUSHSPECIFICATIONPREFIX = "_BrushSpecification";
     public const string STRBRUSHSPECIFICATION1 = ":BrushSpecification";
     public const string STRBRUSHTABLE = ": Edit Brush Table";
     public const string STRUNDERSCORE = "_";
     #endregion

     #region Menu Items
     public const string STR_VIEW_EXAMINE = "ViewExamine";
     public const string STR_VIEW_UNEXAMINE = "ViewUnexamine";
     #endregion

     #region BrushTableCmdBarControl
     public const string STR_BRUSH_TABLES = "BrushTables";
     #endregion

     #region CommonOperationsCmdBarControl
     public const string STR_BACK = "Back";
     public const string STR_DEL = "Del";
     #endregion

     #region PaintToolCtrl
     public const string STR_GRPBOX_BRUSH = "grpBoxBrush";
     #endregion

     #region CmdHandlerUtility
     public const string STR_SIMULATION_PLAY = "SimulationPlay";
     public const string STR_ID_SIMULATION_STOP = "SimulationStop";
     public const string STR_ID_SIMULATION_STEP = "SimulationStep";

     public const string STR_ID_TARGET_NAMES = "TargetNames";
     public const string STR_APP = "App";
     public const string STR_COND = "Cond";

     public const string STR_ID_VIEW_SHOW_TARGETNAMES = "ViewShowTargetNames";
     public const string STR_ID_VIEW_SHOW_FRAMENAMES = "ViewShowFrameNames";
     public const string STR_ID_VIEW_SHOW_PATHNAMES = "ViewShowPathNames";
     public const string STR_ID_VIEW_SHOW_ALLFRAMES = "ViewShowAllFrames";
     public const string STR_ID_VIEW_SHOW_ALLPATHS = "ViewShowAllPaths";
     public const string STR_ID_VIEW_SHOW_ALLPARTS = "ViewShowAllParts";
     public const string STR_ID_VIEW_SHOW_ALLMECHANISMS = "ViewShowAllMechanisms";
     public const string STR_ID_VIEW_SHOW_ALLTAGS = "ViewShowAllTags";

     public const string STR_SELECTED_REF_FRAME_STYLE = "SelectedRefFrameStyle";
     public const string STR_UNSELECTED_REF_FRAME_STYLE = "UnselectedRefFrameStyle";

     public const string STR_ID_CREATE_MOVE_INSTRUCTION_CONTEXT_MENU_DISPATCH = "CreateMoveInstructionContextMenuDispatch";
     public const string STR_ID_CREATE_MOVE_INSTRUCTION_CONTEXT_MENU = "CreateMoveInstructionContextMenu";
     public const string STR_ID_CREATE_ACTION_INSTRUCTION_CONTEXT_MENU_COMMAND = "CreateActionInstructionContextMenuCommand";
     public const string STR_ID_INSERT_MANUAL_PAINTSTROKE_CONTEXT_MENU = "CreatePaintStrokeContextMenu";
     public const string STR_MOVE = "Move";
     public const string STR_MOVE_ABS = "MoveAbs";

     public const string STR_TOOL_CONTROL_WINDOW = "ToolControlWindow";

     public const string STR_FILE_IMPORT_GEOMETRY = "FileImportGeometry";
     public const string STR_FILE_IMPORT_LIBRARY = "FileImportLibrary";

     public const string STR_SPEED = "Speed";
     public const string STR_ZONE = "Zone";
     public const string STR_TOOL = "Tool";
     public const string STR_WOBJ = "WObj";

     public const string STR_TOOL_EDIT_INSTRUCTION = "ToolEditInstruction";
     public const string STR_MENU_MODIFY_TARGET = "MenuModifyTarget";
     public const string STR_ID_LOCATEMOVE = "FindMoveInstructionsFromTarget";
     public const string STR_ID_LOCATETARGET = "FindTargetsFromMoveInstructions";

     public const string STR_ID_IOSIMULATOR = "ControllerIOSimulator";
     public const string STR_ID_CMD_MODIFY_WORKOBJECT = "Cmd_Modify_Workobject";
     public const string STR_ID_TARGET_CONFIGURATIONS = "TargetConfigurations";

     public const string STR_RSACTIONINSTRUCTION_WITH_GFX = "RsActionInstructionWithGfx";

     public const string STR_DEFAULT_MODULENAME = "Module1";

     public const string STR_CMDBOXCOLLISION = "cmdBoxCollision";
     public const string STR_COLLISION_SET_INFO = "COLLISION_SET_INFO";

     public const string STR_MENU_MERGETOPART = "MergeToPart";
     #endregion

     #region ConveyorOptions
     /// <summary>
     /// Holds the same value as STRUNIQUEID, yet differs in case from XML_ATTRIBUTE_UNIQUE_ID
     /// ("UniqueID"), so a case-sensitive attribute lookup with one never finds an attribute
     /// written with the other.
     /// </summary>
     public const string strUniqueIdAttribute = "UniqueId";

     public const string strWorkpieces = "SelectedWorkPieces";

     public const string strWorkpieceCollection = "SelectedMeshedWPs";

     public const string strWorkpiece = "SelectedMeshedWP";

     public const string strPanelCollection = "SelectedPanels";

     public const string strPanel = "SelectedPanel";

     public const string strSurfaceCollection = "SelectedSurfaces";

     public const string strSurface = "SelectedSurface";

     /// <summary>
     /// Holds the same value as STRNAME.
     /// </summary>
     public const string strNameAttribute = "name";

     public const string strIdentifiedAsWorkpiece = "IdentifiedAsWorkpiece";

     #endregion

     #region PaintingPowerPacIDs
     public const string STR_ROBOTSTUDIO = "RobotStudio";
     /// <summary>
     /// Keys are dotted paths grouped by prefix (BrushTables, SprayFanTables, Simulation, Settings,
     /// Connection); a stored setting is found by the value, not by the member name.
     /// </summary>
     public const string STR_BRUSHTABLE_EDITING = "Painting.BrushTables.GraphicalEditing";
     public const string STR_BRUSHTABLE_ROWS = "Painting.BrushTables.BrushTableRows";
     public const string STR_SPRAYFANTABLE_ROWS = "Painting.SprayFanTables.TableRows";
     public const string STR_SPRAYFAN_NAME= "Painting.SprayFanTables.Name";
     public const string STR_BASE_SIMULATION_TIME = "Painting.Simulation.BaseSimulationTime";
     public const string STR_OVVERRIDE_SIMULATION_TIME = "Painting.Simulation.OverrideBaseSimulationTime";
     public const string STR_DEFAULT_MATERIAL = "Painting.Simulation.DefaultMaterial";
     public const string STR_DEFAULT_OPTION = "Painting.Simulation.DefaultOption";
     public const string STR_DEFAULT_QUANTITY = "Painting.Simulation.DefaultQuantity";
     public const string STR_RESET_CONVEYOR = "Painting.Simulation.ResetConveyor";
     public const string STR_STOP_SIM_WHEN_QUEUE_EMPTY = "Painting.Simulation.StopSimOnQueueEmpty";
     public const string STR_CLEAR_QUEUE_BEFORE_SIM = "Painting.Simulation.ClearQueueBeforeSim";
     public const string STR_FIRST_PGM_IN_QUEUE = "Painting.Simulation.FirstProgram";
     public const string STR_LAST_PGM_IN_QUEUE = "Painting.Simulation.LastProgram";
     public const string STR_RECORDING_ENABLED = "Painting.Simulation.RecordingEnabled";
     public const string STR_RECORD_COVEYOR_POS = "Painting.Simulation.RecordConveyorPosition";
     public const string STR_RECORD_PAINT_CONSUMPTION = "Painting.Simulation.RecordPaintConsumption";
     public const string STR_RECORD_CYCLE_TIME = "Painting.Simulation.RecordCycleTime";
     /// <summary>
     /// The value omits the word Record that the member name contains, so the stored key is
     /// Painting.Simulation.Collisions.
     /// </summary>
     public const string STR_RECORD_COLLISIONS = "Painting.Simulation.Collisions";
     public const string STR_RECORD_EVENTLOGS = "Painting.Simulation.EventLogs";
     public const string STR_WORKPIECE_LOCATION = "Painting.Settings.WorkpieceLocation";
     public const string STR_VIEW_PAINTSTROKES = "Painting.Settings.ViewPaintStrokes";
     /// <summary>
     /// This key sits under the Simulation group, while the neighbouring view and programming keys
     /// sit under Settings.
     /// </summary>
     public const string STR_SHOW_SPRAYFAN = "Painting.Simulation.ShowSprayFan";
     public const string STR_DURING_PROGRAMMING = "Painting.Settings.DuringProgramming";
     public const string STR_UPDATE_WOBJ_VALUES = "Painting.Connection.UpdateWobjValues";
     public const string STR_AUTO_CONNECT = "Painting.Connection.AutoConnectVCRC";

     public const string BATCH_ATTRIBUTE = "BATCHLIST";
     public const string STR_MOVE_TO_SPEED_VALUE = "Painting.Settings.MoveToSpeed";
     #endregion

     #region  New simulation framework
     public const string XML_NODE_CONTROLLERS = "Controllers";
     public const string XML_NODE_VIRTUAL_CONTROLLER = "VirtualController";
     public const string XML_ATTRIBUTE_UNIQUE_ID = "UniqueID";

     public const string XML_NODE_ONLINE_CONTROLLER = "OnlineController";
     public const string XML_ATTRIBUTE_SYSTEM_ID = "SystemID";
     public const string XML_ATTRIBUTE_SYSTEM_NAME = "SystemName";
     public const string XML_ATTRIBUTE_USER_NAME= "UserName";
     public const string XML_ATTRIBUTE_PASSWORD= "Password";
     public const string XML_ATTRIBUTE_IsDefaultCredentialChecked = "IsDefaultCredentialChecked";
     
     /// <summary>
     /// Holds a colon padded by spaces, so "a" + STRCOLON + "b" gives "a : b".
     /// </summary>
     public const string STRCOLON = " : ";
     /// <summary>
     /// Holds one space character, so "a" + STREMPTY + "b" gives "a b".
     /// </summary>
     public const string STREMPTY = " ";
     public const string DEFAULT_USERNAME = "DefaultUserName";
     public const string DEFAULT_PASSWORD = "DefaultPassword";

     public const string STR_NO_MC = "NO MC";
     public const string STR_PROGRAM = "Program";
     public const string STR_HASH = "#";

     #endregion;

     #region Distribution Rules
     public const string LinkedGeometryUpdate = "LinkedGeometryUpdate";
     public const string ACTION = "Action";
     public const string PARTOF = "PartOf";
     public const string DISTRIBUTIONRULES= "DistributionRules";
     public const string SCOPE= "Scope";
     /// <summary>
     /// Ends in an underscore, the same text that PATH carries inside its quoted name.
     /// </summary>
     public const string CELL1= "Cell1_";
     public const string RULE= "Rule";
     public const string DR_NAME= "Name";
     public const string PATH= "//Rule[@Name='Cell1_";

        #endregion;
        #endregion;
    }
}
