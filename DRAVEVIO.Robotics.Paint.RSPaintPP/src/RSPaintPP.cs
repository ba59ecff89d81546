/*
 * Defines the payloads used to report changes to station objects (tasks, mechanisms, paths,
 * instructions, targets, work objects and tool data), together with the shared static state of the
 * PaintAddin partial class. PpObjectChangedData describes one change and gets its controller and
 * task indices from the object's owning task through LgTask. PpObjectChangedList collects these
 * records, and PpObjectChangedDatas pairs the list with refresh flags. Five static handlers pass
 * program pointer changes to the virtual fluid device report while a VC exists, and unhook
 * themselves once it is gone. Brush signal events from a controller's information stream become
 * BrushEvent records, tagged with the module and routine at the end of that controller's list in
 * programExStatusPerController, and are appended to brushEvents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers;

using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.VirtualCBS;

using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ContextMenu.Grid;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.SimplifyCADModel.MeshModel.Controls;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.ProcessWorkpiece.Workpiece;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.Programming;

using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Ribbon;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintCell.PaintPreference;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis;

using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.PaintThickness;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualFluidDevice;

using DRAVEVIO.Robotics.RobotStudio.UI;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP
{
    #region Paint_Custom_Events

    /// <summary>
    /// Groups a batch of change records with flags that tell consumers what to refresh; the
    /// constructor always creates the list, so List starts non-null and is one object for the life
    /// of the instance unless a caller replaces the public field.
    /// </summary>
    public class PpObjectChangedDatas
    {
        public PpObjectChangedList List;
        /// <summary>
        /// Nothing in this class sets these flags to true; they start false and Clear returns all
        /// four to false.
        /// </summary>
        public bool RefreshProgTree;
        public bool RefreshAllPathViews;
        public bool RefreshPathViewIfNeeded;
        public bool UnReDone;

        public PpObjectChangedDatas()
        {
            this.List = new PpObjectChangedList();
        }

        /// <summary>
        /// Resets the instance for reuse by emptying the existing list in place rather than
        /// replacing it, so any reference to List held elsewhere sees the same now-empty
        /// collection.
        /// </summary>
        public void Clear()
        {
            this.List.Clear();

            RefreshProgTree = false;
            RefreshAllPathViews = false;
            RefreshPathViewIfNeeded = false;
            UnReDone = false;
        }
    }

    /// <summary>
    /// Typed ICollection wrapper over an ArrayList; Add is the only way in and accepts only
    /// PpObjectChangedData, so the cast in the indexer holds for every stored item.
    /// </summary>
    public class PpObjectChangedList : ICollection
    {
        private ArrayList List = new ArrayList();

        /// <summary>
        /// Read-only indexer; an index outside 0..Count-1 throws ArgumentOutOfRangeException from
        /// the underlying ArrayList.
        /// </summary>
        public PpObjectChangedData this[int index]
        {
            get
            {
                return (PpObjectChangedData)this.List[index];
            }
        }

        /// <summary>
        /// Copies items in insertion order into the target array starting at index; bounds and
        /// element-type checks are left to ArrayList.CopyTo.
        /// </summary>
        public void CopyTo(Array a, int index)
        {
            this.List.CopyTo(a, index);
        }
        public int Count
        {
            get
            {
                return this.List.Count;
            }
        }
        /// <summary>
        /// Returns the wrapper itself as the lock object; with IsSynchronized false, callers
        /// sharing one list across threads must lock on SyncRoot themselves.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Enumerates the underlying ArrayList, so calling Add or Clear during a foreach makes the
        /// next MoveNext throw InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }

        /// <summary>
        /// Duplicates and null are accepted as given; a null entry comes back as null from the
        /// indexer.
        /// </summary>
        public void Add(PpObjectChangedData NewChangedData)
        {
            this.List.Add(NewChangedData);
        }

        public void Clear()
        {
            this.List.Clear();
        }
    }

    // Paint Powerpac Custom Changed Event
    public class PpObjectChangedData
    {
        #region Variables/Properties

        // Robot Target
        public RsTarget Target;

        // Joint Target
        public RsJointTarget JointTarget;

        // Workobject Target
        public RsWorkObject WorkObject;

        // Tool Data Target
        public RsToolData ToolData;

        // Controller Index
        public int ControllerIndex = -1;

        // Task Index
        public int TaskIndex = -1;

        // Changed Object Target (Station, RsTask, RsTarget, RsPathProcedure, RsInstruction...)
        public string ChangeObject = "";
        /// <summary>
        /// ChangeObject holds a fixed type tag written by the constructor, such as "RsTarget" or
        /// "Station", while ChangeObjectName holds the changed object's own name; together they
        /// identify what changed without holding a reference for most types.
        /// </summary>
        public string ChangeObjectName = "";

        // Changed Object Type
        public ProjectObjectChangeType ChangeType = ProjectObjectChangeType.Unknown;

        #endregion

        #region Initializations

        // Station Changed
        public PpObjectChangedData(Station stn, ProjectObjectChangeType ChangeType)
        {
            // A station belongs to no task, so both indices are kept at -1 here, the same value
            // the field initializers give.
            this.ChangeObject = "Station";
            this.ChangeObjectName = stn.Name;
            this.ControllerIndex = -1;
            this.TaskIndex = -1;

            this.ChangeType = ChangeType;
        }

        // RapidTask Changed
        public PpObjectChangedData(RsTask Task, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsTask";
            this.ChangeObjectName = Task.Name;
            // LgTask converts the task into controller and task indices; every task-scoped
            // constructor below repeats this lookup on the owning task.
            LgTask lgTask = new LgTask(Task);
            this.ControllerIndex = lgTask.ControllerIndex;
            this.TaskIndex = lgTask.TaskIndex;

            this.ChangeType = ChangeType;
        }

        // Mechanism Changed
        public PpObjectChangedData(Mechanism Mech, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "Mechanism";
            this.ChangeObjectName = Mech.Name;
            // The mechanism's parent is taken as its owning task, so the indices come from that
            // task.
            LgTask lgTask = new LgTask((RsTask)Mech.Parent);
            this.ControllerIndex = lgTask.ControllerIndex;
            this.TaskIndex = lgTask.TaskIndex;

            this.ChangeType = ChangeType;
        }

        // ProcPath New/Removed/Renamed/Reordered/Selected/Changed
        public PpObjectChangedData(RsPathProcedure PathProcedure, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsPathProcedure";
            this.ChangeObjectName = PathProcedure.Name;
            this.ChangeType = ChangeType;

            // A procedure with no parent skips the lookup, so ControllerIndex and TaskIndex keep
            // their -1 defaults, the same as a station change.
            if (PathProcedure.Parent != null)
            {
                LgTask lgTask = new LgTask((RsTask)PathProcedure.Parent);
                this.ControllerIndex = lgTask.ControllerIndex;
                this.TaskIndex = lgTask.TaskIndex;
            }
        }

        // RapidInstruction New/Removed/Renamed/Reordered/Changed
        public PpObjectChangedData(RsInstruction Instruction, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsInstruction";
            this.ChangeObjectName = Instruction.Name;
            this.ChangeType = ChangeType;

            if (Instruction.Parent != null)
            {
                // An instruction's parent is its procedure, so the owning task used for the lookup
                // is the grandparent.
                LgTask lgTask = new LgTask((RsTask)Instruction.Parent.Parent);
                this.ControllerIndex = lgTask.ControllerIndex;
                this.TaskIndex = lgTask.TaskIndex;
            }
        }

        // Target Changed
        public PpObjectChangedData(RsTarget Target, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsTarget";
            this.ChangeObjectName = Target.Name;
            // Each of Target, JointTarget, WorkObject and ToolData is filled only by its own
            // constructor and the other three stay null, so a consumer should read the field that
            // matches ChangeObject.
            this.Target = Target;
            this.ChangeType = ChangeType;

            if (Target.Parent != null)
            {
                LgTask lgTask = new LgTask((RsTask)this.Target.Parent);
                this.ControllerIndex = lgTask.ControllerIndex;
                this.TaskIndex = lgTask.TaskIndex;
            }
        }

        // Joint Target Changed
        public PpObjectChangedData(RsJointTarget JointTarget, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsJointTarget";
            this.ChangeObjectName = JointTarget.Name;
            this.JointTarget = JointTarget;
            this.ChangeType = ChangeType;

            if (JointTarget.Parent != null)
            {
                LgTask lgTask = new LgTask((RsTask)this.JointTarget.Parent);
                this.ControllerIndex = lgTask.ControllerIndex;
                this.TaskIndex = lgTask.TaskIndex;
            }
        }

        // Workobject Changed
        public PpObjectChangedData(RsWorkObject WorkObject, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsWorkObject";
            this.ChangeObjectName = WorkObject.Name;
            this.WorkObject = WorkObject;
            this.ChangeType = ChangeType;

            if (WorkObject.Parent != null)
            {
                LgTask lgTask = new LgTask((RsTask)this.WorkObject.Parent);
                this.ControllerIndex = lgTask.ControllerIndex;
                this.TaskIndex = lgTask.TaskIndex;
            }
        }

        // Tool Data Changed
        public PpObjectChangedData(RsToolData ToolData, ProjectObjectChangeType ChangeType)
        {
            this.ChangeObject = "RsToolData";
            this.ChangeObjectName = ToolData.Name;
            this.ToolData = ToolData;
            this.ChangeType = ChangeType;

            if (ToolData.Parent != null)
            {
                LgTask lgTask = new LgTask((RsTask)this.ToolData.Parent);
                this.ControllerIndex = lgTask.ControllerIndex;
                this.TaskIndex = lgTask.TaskIndex;
            }
        }

        #endregion
    }

    #endregion

    public partial class PaintAddin : HostedAddInBase
    {
        #region ver 4.0 : events

        /// <summary>
        /// While a VC exists, the event goes to the fluid device report, tagged with this handler's
        /// name so the report can tell which of the five handlers fired; if vfd is null at that
        /// moment, the event is dropped and the subscription stays. Once myVc is null, the handler
        /// removes itself from the sending task, so later pointer changes on that task no longer
        /// reach it; a sender that is not a RapidDomain Task stays subscribed.
        /// </summary>
        private static void Controller5_ProgramPointerChanged(object sender, ProgramPositionEventArgs e)
        {
            if (PaintAddin.myVc != null)
            {
                if (PaintAddin.vfd != null)
                {
                    PaintAddin.vfd.HandleProgramPointerChange("controller5_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task taskObj = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (taskObj != null)
                    {
                        taskObj.ProgramPointerChanged -= PaintAddin.Controller5_ProgramPointerChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as Controller5_ProgramPointerChanged, with its own tag string and its own
        /// self-removal.
        /// </summary>
        private static void Controller6_ProgramPointerChanged(object sender, ProgramPositionEventArgs e)
        {
            if (PaintAddin.myVc != null)
            {
                if (PaintAddin.vfd != null)
                {
                    PaintAddin.vfd.HandleProgramPointerChange("controller6_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task taskObj = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (taskObj != null)
                    {
                        taskObj.ProgramPointerChanged -= PaintAddin.Controller6_ProgramPointerChanged;
                    }
                }
            }            
        }

        /// <summary>
        /// Same pattern as Controller5_ProgramPointerChanged, with its own tag string and its own
        /// self-removal.
        /// </summary>
        private static void Controller7_ProgramPointerChanged(object sender, ProgramPositionEventArgs e)
        {
            if (PaintAddin.myVc != null)
            {
                if (PaintAddin.vfd != null)
                {
                    PaintAddin.vfd.HandleProgramPointerChange("controller7_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task taskObj = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (taskObj != null)
                    {
                        taskObj.ProgramPointerChanged -= PaintAddin.Controller7_ProgramPointerChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as Controller5_ProgramPointerChanged, with its own tag string and its own
        /// self-removal.
        /// </summary>
        private static void Controller8_ProgramPointerChanged(object sender, ProgramPositionEventArgs e)
        {
            if (PaintAddin.myVc != null)
            {
                if (PaintAddin.vfd != null)
                {
                    PaintAddin.vfd.HandleProgramPointerChange("controller8_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task taskObj = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (taskObj != null)
                    {
                        taskObj.ProgramPointerChanged -= PaintAddin.Controller8_ProgramPointerChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as Controller5_ProgramPointerChanged, with its own tag string and its own
        /// self-removal.
        /// </summary>
        private static void Controller9_ProgramPointerChanged(object sender, ProgramPositionEventArgs e)
        {
            if (PaintAddin.myVc != null)
            {
                if (PaintAddin.vfd != null)
                {
                    PaintAddin.vfd.HandleProgramPointerChange("controller9_ProgramPointerChanged", e);
                }
            }
            else
            {
                if (sender != null)
                {
                    DRAVEVIO.Robotics.Controllers.RapidDomain.Task taskObj = sender as DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
                    if (taskObj != null)
                    {
                        taskObj.ProgramPointerChanged -= PaintAddin.Controller9_ProgramPointerChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the station controller whose InformationStream equals the sender and returns that
        /// controller's ToString text. It returns null whenever the lookup fails: when no
        /// controller matches, or when an exception is thrown (for example a null stream compared
        /// in the loop, or no active Station), which is logged first.
        /// </summary>
        private static string GetControllerNamefromInfoStream(object sender)
        {
            try
            {
                // The as cast gives null for a sender of another type instead of throwing here;
                // the failure only shows up at the Equals call inside the loop.
                InformationStream eventStream = sender as InformationStream;
                Station mainStationObject = Project.ActiveProject as Station;
                RsIrc5ControllerCollection rsControllers = mainStationObject.Irc5Controllers;

                foreach (RsIrc5Controller irc5Controller in rsControllers)
                {
                    if (eventStream.Equals(irc5Controller.InformationStream))
                    {
                        // This text is the key CreateBrushEvent uses in
                        // programExStatusPerController, so keys stored there must use the same
                        // controller text.
                        return irc5Controller.ToString();
                    }
                }
            }
            catch (Exception stationEx)
            {
                PaintAddin.ErrorLog(stationEx);
            }

            return null;
        }

        private static void Stream_EventsAvailable(Object sender, InformationStreamEventArgs e)
        {
            try
            {
                // Every event of each batch is examined; an event that is not an
                // IOSignalChangeEvent is skipped.
                foreach (var streamEvent in e.GetEvents())
                {
                    IOSignalChangeEvent signalValue = streamEvent as IOSignalChangeEvent;
                    if (signalValue == null)
                    {
                        continue;
                    }

                    // A null value, or one whose text is empty, carries no brush number, so the event
                    // is skipped before the name test.
                    if (signalValue.Value == null || signalValue.Value.ToString() == string.Empty)
                    {
                        continue;
                    }

                    string signalName = signalValue.Name.ToString();

                    // The signal name is lowercased before comparison, so any casing of the brush
                    // signal name matches.
                    if (signalName.ToLower() == "a1brush")
                    {
                        // Runs inside this try block, so an exception from CreateBrushEvent, such as a
                        // failed parse, is logged here and does not propagate back to the stream.
                        PaintAddin.CreateBrushEvent(sender, signalValue);
                    }
                }
            }
            catch (Exception streamEx)
            {
                PaintAddin.ErrorLog(streamEx);
            }
        }

        /// <summary>
        /// Builds one BrushEvent from a brush signal change. It parses the value as the brush
        /// number, takes the signal timestamp, finds the controller from the stream, and labels the
        /// event with the module and routine from the end of that controller's execution list.
        /// </summary>
        internal static void CreateBrushEvent(object sender, IOSignalChangeEvent signalValue)
        {
            string brushNo = signalValue.Value.ToString();

            if (!string.IsNullOrEmpty(brushNo))
            {
                // int.Parse throws FormatException for a value that is not an integer, such as
                // "3.5"; called from Stream_EventsAvailable, that exception is logged and no event
                // is recorded.
                int brushNum = int.Parse(brushNo);
                double timestamp = signalValue.Timestamp;
                string controllerName = PaintAddin.GetControllerNamefromInfoStream(sender);

                string moduleName = "";
                string routineName = "";

                // Module and routine stay empty strings when the controller name is null, has no
                // entry in the table, or its list is empty.
                if (controllerName != null && PaintAddin.programExStatusPerController.Contains(controllerName))
                {
                    // The stored value is cast to List<ProgramPointerInfo>; a value of any other
                    // type throws InvalidCastException, which the stream handler catches and logs.
                    List<ProgramPointerInfo> taskExecutionStack = (List<ProgramPointerInfo>)PaintAddin.programExStatusPerController[controllerName];
                    if (taskExecutionStack.Count > 0)
                    {
                        // The last list element is used; for a list holding (M1, main) then (M2,
                        // r1), the event gets module M2 and routine r1.
                        moduleName = taskExecutionStack[taskExecutionStack.Count - 1].moduleName;
                        routineName = taskExecutionStack[taskExecutionStack.Count - 1].routineName;
                    }
                }

                // Events with brush number 901 are skipped. Every other value, including 0 and
                // negatives, is appended, even when controllerName is null.
                if (brushNum != 901)
                {
                    BrushEvent newEvent = new BrushEvent(controllerName, brushNum, timestamp, moduleName, routineName);

                    PaintAddin.brushEvents.Add(newEvent);
                }
            }
        }

        public static ExecuteCommandEventHandler menuItemPanel_ExecuteCommand { get; set; }
        #endregion

        #region Common

        #region Static_Variables

        public static string PPPinstallDirName = "Painting PowerPac 5.12";

        //Cycle time save
        internal static string CycleTimeSavePath = string.Empty;

        // Expirationdate
        static string _ExpirationDate = string.Empty;

        // DocumentWindow
        internal static string[] _visibleWindows = new string[] { "Output", "FindResults", "ToolControlWindow" };

        static bool isGridVisible = true;

        internal static bool IsGridEditorOpen = false;
        public static CreateGrid gridUI = null;
        public static PanelArea panelAreaUI = null;
        internal static bool IsPanelAreaOpen = false;

        public static VirtualFluidDeviceReport vfd = null;

        // Paint Preference Geometry....
        internal static Preferences preferenceObj = null;
        public static AutoPaintStroke generatePathEditor = null;

        public static DivideWorkpieceNewUI divideWorkpieceHandler = null;

        public static PaintDeposition ptsHandler = null;

        public static bool checkGeneratePathWindow = false;

        static PpRsControllerInfo rsControllerInfo = null;

        internal static VCBSControl cbsEditor = null;

        //cycleTime analyser
        internal static CycleTimeAnalyser _cycleTimeAnalyser = null;
        internal static CycleTimeStationReportCollection _cycleTimeReportCollection = null;

        //for wobj initial declaration
        internal static string wobjName = "";
        #endregion

        #region Static_Properties

        static bool controllersAddedRemoved = false;

        public static string copiedControllerName = string.Empty;
        public static string pastingControllername = string.Empty;

        #endregion

        #region Variables/Properties

        private static Station stationObject = null;

        internal static PaintSpecifications paintSpecificationObj = null;

        public static PaintPreferences PpPreferences = null;

        internal static BrushTableStation BTStationObj = null;

        internal static bool isModifyEventOpen = false;

        internal static string undoRefBoundingBoxStepName = null;
        #endregion

        #region Paint_DataSupervison_Refresh

        private static bool _DataSupervisionActive = false;

        public static bool CheckAlreadyInserted = false;

        public static string undoRenameProgramStepName = null;
        public static string undoRenameProcedureStepName = null;

        #endregion

        #region Paint_Solution_Load_UnLoad_Initialization

        private static bool _PP_Loading = false;
        public static VC myVc = null;
        private static bool _PP_UnLoading = false;
        #endregion

        #region Painting_UpIndicators

        public static TemporaryGraphic graphic = null;
        public static IndicatorObject PickedEventObject = null;
        public static ArrayList arrPathIndicators = new ArrayList();
        public static ArrayList arrEndSetBrushList = new ArrayList();

        #endregion

        #region Paint_Events_Implement

        public static bool isRibbonState = false;
        public static bool isRibbonStartStop = false;
        #endregion

        #region Painting_Methods_Nodes

        public static int programIndex = 0;
        public static string programName = "";

        public static string workPiece = "";
        public static string brushDefn = "";

        /// <summary>
        /// Evaluated once at type initialization, when programName is still empty, so procedureName
        /// starts as "main"; later assignments to programName do not change it.
        /// </summary>
        public static string procedureName = "main" + programName;
        public static string strundostepname = null;

        public static int programNumber = 3;

        public static int Count = 0;
        #endregion

        #region Paint_SpecificationGUI

        public static PaintSpecificationGUI paintSpecificationEditor = null;

        public static BrushTable brushTableEditor = null;
        #endregion

        #region Painting_ProgramTree

        public static int iPaintStrokeCount = 0;
        #endregion

        #region Paint_Virtual_Stacker

        public static bool IsConveyorSetupOpen = false;

        public static bool IsVFDOpen = false;
        #endregion

        public static double startTargetX = 0;
        public static double startTargetY = 0;
        public static double startTargetZ = 0;
        public static double endTargetX = 0;
        public static double endTargetY = 0;
        public static double endTargetZ = 0;

        public static double hoveredPositionX = 0;
        public static double hoveredPositionY = 0;
        public static double hoveredPositionZ = 0;

        public static Vector3 previousHoveredTargetPoint = new Vector3(0, 0, 0);
        public static Vector3 currentHoveredTargetPoint = new Vector3(0, 0, 0);

        public static Face prevObjectFace = null;
        public static Face objectFace = null;

        public static bool bmultiselection = false;

        public static bool checkPanelWindow = false;

        public static bool invokeProjectObjectChange = false;
        internal static bool invokeProjObjOnPlayStop = true;

        public static bool checkCreateMeshWindow = false;

        public static bool checkExtractSurfaceWindow = false;

        public static bool isQuickRunOpen = false;

        public static bool isPaintDepositionOpen = false;

        public static List<TreeNode> multiselectedlist = new List<TreeNode>();

        public static NewPanel createPanelEditor = null;

        public static Hashtable HtSetBrushCollection = new Hashtable();

        public static Hashtable vcList = new Hashtable();

        public static TreeNode pPBrowserRootProgramNode = null;
        public static TreeNode pPBrowserRootSystemNode = null;

        public static RsRobTarget LastKnownGoodTarget = null;

        public static bool IsPathEventIndicators = false;
        public static Hashtable htProgramAssociations = new Hashtable();
        public static Hashtable HtProgramProcedure = new Hashtable();
        public static Hashtable htConveyorSteps = new Hashtable();
        public static string UndoOnFinishPaintStroke = "";
        public static int eventCount = 0;
        public static bool IsConveyorParametersOpen = false;

        private static Guid _ioStreamGuid = new Guid("12345678-9012-3456-7890-124356879012");

        private static bool eventHandlersAssigned = false;

        //Brush Table

        internal static string brushTableFilesLoc = "\\IPS\\A1Brush\\";
        internal static bool loadBTable = false;
        internal static Hashtable brushTableCollection = new Hashtable();

        #region programMap
        internal static string programMapFileLoc = "\\HOME\\alias\\program.map";
        internal static Hashtable programMapFile = new Hashtable();
        #endregion

        #region materialMap
        internal static string materialMapFileLoc = "\\HOME\\alias\\material.map";
        internal static Hashtable materialMapFile = new Hashtable();
        #endregion

        #region A1btabNDX
        internal static string a1btabNdxFileLoc = "\\IPS\\a1btab.ndx";
        internal static Hashtable a1btabNdxFile = new Hashtable();
        #endregion

        /// <summary>
        /// brushEvents holds BrushEvent objects in arrival order as CreateBrushEvent appends them;
        /// because it is an ArrayList, readers cast each element back to BrushEvent.
        /// </summary>
        internal static ArrayList brushEvents = new ArrayList();
        internal static Hashtable classifiedBrushEvents = new Hashtable();

        internal static Hashtable classifiedBrushEvents_Module = new Hashtable();
        internal static Hashtable classifiedBrushEvents_Routine = new Hashtable();
        internal static Hashtable fluidConsumptionPerController = new Hashtable();

        /// <summary>
        /// Keyed by the controller text from GetControllerNamefromInfoStream; each value must be a
        /// List&lt;ProgramPointerInfo&gt;, whose last element CreateBrushEvent reads.
        /// </summary>
        internal static Hashtable programExStatusPerController = new Hashtable();
        internal static Hashtable controller_EventHandlers = new Hashtable();

        //actions regarding simulation
        internal static bool isSimulating = false;
        internal static bool isSimulationRunning = false;

        private static int deleteKeyClicked = 0;
        internal static PpDeletedObjectDataCollection PpDeletedObj = new PpDeletedObjectDataCollection();

        public static System.Globalization.CultureInfo culture = null;

        //closing active ddocuments
        public static DRAVEVIO.Robotics.RSPaintPP.Functionality.DocumentWindowService service = null;
        public static bool closeAllPaintDocumentWindows = false;

        #region Instruction Execution
        internal static List<RsPathProcedure> currentProcedures = new List<RsPathProcedure>();
        #endregion

        #region EncoderResolution_applied_on

        public static bool MechanismState = false;

        public static bool EncoderUnitState = false;

        public static bool InstructionState = false;

        public static bool PartSequencingState = false;

        #endregion

        #endregion

        internal static TabPaintingPP tabPaintingPP = null;

        internal static string[] systemMods = new string[] { "main", "mainloop", "mainsys", "log", "brushmap", "options", "calibdata", "base", "constant", "custmain"
                                                           , "global" ,"linkedm", "pw_init", "pw_instr", "qextra", "robdata", "sysdata", "user", "cycinfo", "config", "csvparse"};

        /// <summary>
        /// The ArrayList constructor copies systemMods at type initialization, so adding to either
        /// collection does not affect the other. All entries are lowercase, and Contains uses
        /// case-sensitive string equality, so a name such as Main is found only after lowercasing.
        /// </summary>
        internal static ArrayList sysModules = new ArrayList(systemMods);
        internal static ArrayList moduleList = new ArrayList();
        #region Paint_Constructor

        private static List<RsTarget> lstRsTargets = new List<RsTarget>();

        private static List<TreeNode> selectedNode = null;
        private static List<RsPathProcedure> pathsList = null;

        public static LgTask gTask = null;
        public static int stepStart = 0;
        private static string currentStepName = string.Empty;
        public static int stepEnd = 0;

        private static bool _LicenseInfoDisplayed = false;

        private static bool refreshNeeded = false;

        private static string lastPointedProgram = string.Empty;
        #endregion
    }

    /// <summary>
    /// One entry of a controller's execution list as read by CreateBrushEvent; the constructor
    /// takes the module first and the routine second, the reverse of the field order.
    /// </summary>
    public class ProgramPointerInfo
    {
        public string routineName;
        public string moduleName;

        public ProgramPointerInfo(string modName, string rName)
        {
            this.routineName = rName;
            this.moduleName = modName;
        }
    }

    /// <summary>
    /// Record of one brush change. controllerName may be null when the stream matched no
    /// controller, moduleName and rName are empty when no list entry was available, and timestamp
    /// is the signal event's value unchanged.
    /// </summary>
    public class BrushEvent
    {
        public string controllerName;
        public int brushNo;
        public double timestamp;
        public string moduleName;
        public string rName;

        public BrushEvent(string conName, int bNo, double tStamp, string modName, string routineName)
        {
            this.controllerName = conName;
            this.brushNo = bNo;
            this.timestamp = tStamp;
            this.moduleName = modName;
            this.rName = routineName;
        }
    }

    /// <summary>
    /// Same pattern as PpObjectChangedDatas but without refresh flags; Clear only empties the
    /// existing list, keeping the same list object.
    /// </summary>
    public class PpModifiedDatas
    { 
        public PpModifiedList List;
        public PpModifiedDatas()
        {
            this.List = new PpModifiedList();
        }
        
        public void Clear()
        {
            this.List.Clear();
        }
    }
}
