using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System.ServiceModel;
using DocumentFormat.OpenXml.Spreadsheet;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using System.Xml.Linq;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.Interfaces;
using System.ServiceModel.Channels;
using System.Runtime.CompilerServices;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using System.IO.Compression;
using DocumentFormat.OpenXml;
using System.Security.Policy;
using DRAVEVIO.Robotics.Math;
using System.Drawing;



#region data structures and abstract interfaces
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Members take implicit values from 0, so default(ServerState) is Running, not Unknown. A
    /// field left unset will read as Running until something assigns it.
    /// </summary>
    public enum ServerState
    {
        Running,
        Offline,
        Unknown,
        Started
    }

    public delegate void ServerStateChangedCallback(object sender, ServerState state);
    public delegate void TagFound(IDataServer server, TagMetadata tag);
    public delegate void TagSearchComplete(IDataServer server, IEnumerable<TagMetadata> tags, SearchResult result);
    public delegate void GroupUpdateCallback(IDataServerGroup group);

    /// <summary>
    /// Each member is a distinct power of two, so values can be combined with bitwise OR and tested
    /// with a mask. No member is 0, so default(Severity) names no member.
    /// </summary>
    public enum Severity
    {
        Info = 0x01,
        Warning = 0x02,
        Error = 0x04,
        Debug = 0x08,
        OK = Info,
        Informational = Info
    }
    public enum ServerTypes
    {
        DataServer,
        FileServer
    }
    /// <summary>
    /// Members number from 0 upward in this order, ending with Good. Unknown is the default, and a
    /// numeric comparison puts Good above every other quality.
    /// </summary>
    public enum TagQuality
    {
        Unknown,
        NonExistent,
        Unavailable,
        Bad,
        Good
    }
    public enum TagType
    {
        Digital,
        Analog,
        Group,
        String,
        Unknown
    }
    /// <summary>
    /// Members number from 0 upward in this order. Reordering them changes the value any stored or
    /// compared result refers to.
    /// </summary>
    public enum SearchResult
    {
        ListIsComplete,
        ListMaybeComplete,
        ListIsIncomplete,
        ListingFailed
    }
    /// <summary>
    /// The values are signed degrees. Casting to int gives 180, 90 or -90, so a clockwise turn is
    /// positive and a counterclockwise turn is negative.
    /// </summary>
    public enum Rotate
    {
        FLIP180 = 180,
        CLOCKWISE = 90,
        COUNTERCLOCKWISE = -90

    }
    public enum ModuleType
    {
        NEW,
        OLD
    }
    public enum eAxis
    {
        X, Y, Z
    }
    public enum EnumCurveOrder
    {
        First,
        Middle,
        Last,
        Unknown,
    }

    /// <summary>
    /// XmlEnum fixes the serialized text as LONG, MIDDLE and SHORT. Members can be renamed without
    /// affecting XML, but changing those strings stops existing files from deserializing.
    /// </summary>
    [Serializable]
    public enum EnumEdgeType
    {
        [System.Xml.Serialization.XmlEnum("LONG")]
        Long,

        [System.Xml.Serialization.XmlEnum("MIDDLE")]
        Middle,

        [System.Xml.Serialization.XmlEnum("SHORT")]
        Short,
    }
    public enum EnumCorner
    {
        Corner1,
        Corner2,
        Corner3,
        Corner4
    }
    /// <summary>
    /// The values are explicit, so casting to and from int stays stable if members are reordered.
    /// </summary>
    public enum EnumMethodType
    {
        ClippingPlane = 0,
        Boundary = 1
    }
    /// <summary>
    /// Direction Sequence: Positive or Negative
    /// </summary>
    public enum DirectionSequence
    {
        /// <summary>
        /// Positive Direction
        /// </summary>
        POSITIVE,
        /// <summary>
        /// Negative Direction
        /// </summary>
        NEGATIVE
    }
    /// <summary>
    /// Distribute types
    /// </summary>
    public enum DistributionType
    {
        /// <summary>
        /// None
        /// </summary>
        NONE = 0,
        /// <summary>
        /// Copy type distribution
        /// </summary>
        COPY = 1,
        /// <summary>
        /// Mirror type distribution
        /// </summary>
        MIRROR = 2
    }
    /// <summary>
    /// Painting Type: StayOn or Regular
    /// </summary>
    public enum PaintingType
    {
        /// <summary>
        /// Stay On Painting
        /// </summary>
        StayOn = 0,
        /// <summary>
        /// Regular Painting
        /// </summary>
        Regular = 1
    }
    /// <summary>
    /// The values match PaintingType member for member, so a cast between the two enums keeps
    /// StayOn and Regular aligned. Changing one without the other breaks that mapping.
    /// </summary>
    public enum EnumPaintingType
    {
        StayOn = 0,
        Regular = 1
    }
    /// <summary>
    /// Values are implicit, counted from 0 in declaration order. Inserting a member in the middle
    /// shifts the number of every member after it.
    /// </summary>
    public enum ErrorCodes
    {
        MSG_MAJOR_AXIS_OUTOFREACH,
        MSG_MAJOR_AXIS_REACHABLE,
        MSG_MAJOR_AXIS_INVALID,
        MSG_AXIS_VALUE_OUTOFZONELIMITS,
        MSG_VALID,
        MSG_TARGET_OUTOFREACH,
        MSG_TARGET_WRONGCONFIGURATION,
        MSG_TARGET_SHARPTURN,
        MSG_TARGET_INVALID,
        MSG_CONTROLLER_NOTCONNECTED,
        MSG_CONTROLLER_SHUTDOWN,
        MSG_CONTROLLER_RESTARTING,
        MSG_TASK_ACTIVE,
        MSG_NOT_VALID,
        MSG_OUT_OF_RANGE,
        PAINT_OUTSIDE_PATH, ProcessApplicationAttNotHavePTSource, SUCCESS, VALIDTARGETPOINT
    }


    public enum FileDataType
    {
        changeObject,
        DistributionObject,
        ChangedFiles = changeObject
    }


    #endregion


    #region system
    /// <summary>
    /// NOTAPPLICABLE is 0, so it is what an uninitialized TransferAction holds.
    /// </summary>
    public enum TransferAction
    {
        NOTAPPLICABLE = 0,
        NOUPDATE,
        TRANSFER,
        DISCARDMERGE,
        DISCARD,
    }

    /// <summary>
    /// With Flags, Unknown is 0. HasFlag(Status.Unknown) is therefore true for every value, so test
    /// for Unknown by equality. The other members are single bits and can be combined. The
    /// Description text gives the display name, which differs from the member name for
    /// ExecutingIdle ("Idle").
    /// </summary>
    [Flags]
    public enum Status
    {
        [System.ComponentModel.Description("Unknown")]
        Unknown = 0x00,
        [System.ComponentModel.Description("Initializing")]
        Initializing = 0x01,
        [System.ComponentModel.Description("System Failure")]
        SystemFailure = 0x02,
        [System.ComponentModel.Description("Disabled")]
        Disabled = 0x04,
        [System.ComponentModel.Description("Stopped")]
        Stopped = 0x08,
        [System.ComponentModel.Description("Stopped In Job")]
        StoppedInJob = 0x10,
        [System.ComponentModel.Description("Idle")]
        ExecutingIdle = 0x20,
        [System.ComponentModel.Description("Executing Job")]
        ExecutingJob = 0x40,
    }
    public enum ExecutionState
    {
        Unknown,
        Init,
        SystemFailure,
        EmergencyStop,
        EmergencyStopNotAcknowledged,
        MotorsOff,
        Stopped,
        Ready,
        Production
    }

    /// <summary>
    /// The values are 0, 1, 2 and 4, so sources can be combined with bitwise OR and tested with a
    /// mask. None (0) means no bit is set.
    /// </summary>
    public enum Master
    {
        None = 0,
        FlexPaintPendant = 1 << 0,
        SystemInputs = 1 << 1,
        GUI = 1 << 2
    }

    public enum MasterResult
    {
        Granted,
        Rejected
    }

    /// <summary>
    /// Success is 0 and every failure is negative, so a check of result &lt; 0 catches all
    /// failures.
    /// </summary>
    public enum PaintCommandResult
    {
        Success = 0,
        CommandFailed = -1,
        UnknownCommand = -2,
        NotMaster = -3,
        Timeout = -4,
        InvalidValue = -5,
        IllegalSystemMode = -6,
        ResourceUnavailable = -7
    }

    /// <summary>
    /// The values are explicit, so the numbers stay fixed when the enum is cast to int.
    /// </summary>
    public enum StartupMode
    {
        Continue = 0,
        Cancel = 1,
        CancelHome = 2
    }
    /// <summary>
    /// The values rise with priority, so High compares greater than Normal.
    /// </summary>
    public enum ProgramPriority
    {
        Normal = 0,
        Medium = 1,
        High = 2
    }
    public enum TargetType
    {
        NonJoint,
        Joint
    }

    /// <summary>
    /// Paint Command constants. The paint commands are
    /// used when sending command messages to the Obj.
    /// </summary>
    public enum PaintCommandIds
    {
        /// <summary>
        /// Get master.
        /// </summary>
        GetMaster = 1,
        /// <summary>
        /// Release master.
        /// </summary>
        ReleaseMaster = 2,
        /// <summary>
        /// Flush log buffers.
        /// </summary>
        FlushLogBuffers = 5,
        /// <summary>
        /// Controller warm start.
        /// </summary>
        ControllerWarmStart = 100,
        /// <summary>
        /// Controller reset error.
        /// </summary>
        ControllerResetError = 101,
        /// <summary>
        /// Controller stop execution.
        /// </summary>
        ControllerStopExecution = 102,
        /// <summary>
        /// Controller start or continue program execution.
        /// </summary>
        ControllerStartContinueProgExec = 103,
        /// <summary>
        /// Controller cancel program execution.
        /// </summary>
        ControllerCancelProgramExec = 104,
        /// <summary>
        /// Controller inhibit production. BW37 specific command.
        /// </summary>
        ControllerInhibitProduction = 105,
        /// <summary>
        /// Controller mode change.
        /// </summary>
        ControllerModeChangeAck = 106,
        /// <summary>
        /// System Recovery.
        /// </summary>
        ControllerRecovery = 107,
        /// <summary>
        /// Spy log start.
        /// </summary>
        SpyLogStart = 120,
        /// <summary>
        /// Spy log stop.
        /// </summary>
        SpyLogStop = 121,
        /// <summary>
        /// Generate system dump.
        /// </summary>
        GenerateSystemDump = 122,
        /// <summary>
        /// Get free amount of memory in the robot program manager.
        /// </summary>
        GetFreeProgramMemory = 123,
        /// <summary>
        /// System motors on.
        /// </summary>
        SystemMotorsOn = 200,
        /// <summary>
        /// System motors off.
        /// </summary>
        SystemMotorsOff = 201,
        /// <summary>
        /// System positions teach.
        /// </summary>
        SystemPositionTeach = 210,
        /// <summary>
        /// Applicator enable.
        /// </summary>
        ApplicatorEnable = 302,
        /// <summary>
        /// Applicator disable.
        /// </summary>
        ApplicatorDisable = 303,
        /// <summary>
        /// High voltage enable. BW37 specific command.
        /// </summary>
        HighVoltageEnable = 314,
        /// <summary>
        /// High voltage disable. BW37 specific command.
        /// </summary>
        HighVoltageDisable = 315,
        /// <summary>
        /// Set brush factor.
        /// </summary>
        SetBrushFactor = 320,
        /// <summary>
        /// Get brush factor.
        /// </summary>
        GetBrushFactor = 321,
        /// <summary>
        /// Execute program by index.
        /// </summary>
        ExecuteProgramByIndex = 400,
        /// <summary>
        /// Load material.
        /// </summary>
        MaterialLoad = 401,
        /// <summary>
        /// Execute program by name.
        /// </summary>
        ExecuteProgramByName = 402,
        /// <summary>
        /// Reset material load flag.
        /// </summary>
        MaterialChangeCancel = 403,
        /// <summary>
        /// Material supply on.
        /// </summary>
        MaterialSupplyEnable = 404,
        /// <summary>
        /// Material supply off.
        /// </summary>
        MaterialSupplyDisable = 405,
        /// <summary>
        /// Material change suspend.
        /// </summary>
        MaterialChangeSuspend = 407,
        /// <summary>
        /// Resume material change if it is in suspended state.
        /// </summary>
        ResumeMaterialChange = 408,
        /// <summary>
        /// Checks whether material change is normal or suspended.
        /// </summary>
        GetMaterialChangeState = 409,
        /// <summary>
        /// Read material consumption. BW37 specific command.
        /// </summary>
        ReadMaterialConsumption = 410,
        /// <summary>
        /// Start execution.
        /// </summary>
        ExternalStart = 413,
        /// <summary>
        /// Job queue erase.
        /// </summary>
        JobQueueErase = 416,
        /// <summary>
        /// Get current job information.
        /// </summary>
        GetCurrentJobInformation = 419,
        /// <summary>
        /// Job queue peek.
        /// </summary>
        JobQueuePeek = 420,
        /// <summary>
        /// Job queue append job.
        /// </summary>
        JobQueueAppend = 421,
        /// <summary>
        /// Job queue insert job.
        /// </summary>
        JobQueueInsert = 422,
        /// <summary>
        /// Job queue shift job queue.
        /// </summary>
        JobQueueShift = 423,
        /// <summary>
        /// Job queue read job information at a specified queue position.
        /// </summary>
        JobQueueReadInfo = 424,
        /// <summary>
        /// Job queue read job ID from job entry.
        /// </summary>
        JobQueueGetIdFromEntry = 425,
        /// <summary>
        /// Job queue delete job.
        /// </summary>
        JobQueueDelete = 426,
        /// <summary>
        /// Job queue modify job.
        /// </summary>
        JobQueueModify = 427,
        /// <summary>
        /// Job queue clear.
        /// </summary>
        JobQueueClear = 428,
        /// <summary>
        /// Get cavity material.
        /// </summary>
        GetCavityMaterial = 430,
        /// <summary>
        /// Set cavity material.
        /// </summary>
        SetCavityMaterial = 431,
        /// <summary>
        /// Calibrate IPS curve.
        /// </summary>
        CalibrateIpsCurve = 500,
        /// <summary>
        /// Calibrate rotation sensor.
        /// </summary>
        CalibrateRotationSensor = 505,
        /// <summary>
        /// Set accumulated volume.
        /// </summary>
        SetAccumulatedVolume = 570,
        /// <summary>
        /// Get accumulated volume.
        /// </summary>
        GetAccumulatedVolume = 571,
        /// <summary>
        /// Reset accumulated volume.
        /// </summary>
        ResetAccumulatedVolume = 572,
        /// <summary>
        /// Save accumulated volume data.
        /// </summary>
        SaveAccumulatedVolumeData = 579,
        /// <summary>
        /// CBS servo enable.
        /// </summary>
        CBSServoEnable = 700,
        /// <summary>
        /// CBS servo brake.
        /// </summary>
        CBSServoBrake = 701,
        /// <summary>
        /// CBS servo calibration.
        /// </summary>
        CbsServoCalibration = 702,
        /// <summary>
        /// CBS servo acceleration.
        /// </summary>
        CbsServeroAcceleration = 703,
        /// <summary>
        /// CBS servo speed.
        /// </summary>
        CbsServoSpeed = 704,
        /// <summary>
        /// Reset internal CBS states and reread values from backup file.
        /// </summary>
        CbsResetStatesAndRereadData = 705,
        /// <summary>
        /// Reread the CBS bypass file from ctrl, only for UAS command line tool.
        /// </summary>
        CbsRereadBypassFile = 706,
        /// <summary>
        /// Reset the CBS maintenance counters for all spray guns.
        /// </summary>
        CbsResetMaintenanceCounters = 707,
        /// <summary>
        /// Save CBS data.
        /// </summary>
        SaveCbsData = 708,
        /// <summary>
        /// Get CBS state.
        /// </summary>
        GetCbsState = 709,
        /// <summary>
        /// CBS arm vertical op.
        /// </summary>
        CBSArmVerticalOp = 710,
        /// <summary>
        /// CBS gripper op.
        /// </summary>
        CbsGripperOp = 711,
        /// <summary>
        /// CBS servo move.
        /// </summary>
        CBSServoMove = 712,
        /// <summary>
        /// CBS station locking.
        /// </summary>
        CBSStationLocking = 713,
        /// <summary>
        /// CBS applicator control.
        /// </summary>
        CBSApplicatorControl = 714,
        /// <summary>
        /// Mark cartridge as unclean, only for UAS command line tool.
        /// </summary>
        CbsMarkCartridgeAsUnclean = 725,
        /// <summary>
        /// Mark IFS as unclean, only for UAS command line tool.
        /// </summary>
        CbsMarkIfsAsUnclean = 726,
        /// <summary>
        /// Add manual cartridge, only for UAS command line tool.
        /// </summary>
        CbsAddManualCartridge = 730,
        /// <summary>
        /// Remove manual cartridge, only for UAS command line tool.
        /// </summary>
        CbsRemoveManualCartridge = 731,
        /// <summary>
        /// CBS semi automatic maintenance op.
        /// </summary>
        CbsSemiAutomaticMaintenanceOp = 750,
        /// <summary>
        /// AES move applicator.
        /// </summary>
        AesMoveApplicator = 770,
        /// <summary>
        /// AES move cleaning unit.
        /// </summary>
        AesMoveCleaningUnit = 771,
        /// <summary>
        /// AES applicator chuck control.
        /// </summary>
        AesApplicatorChuckControl = 772,
        /// <summary>
        /// AES integrity check.
        /// </summary>
        AesIntegrityCheck = 775,
        /// <summary>
        /// FlexShield move cartridge.
        /// </summary>
        FlexShieldMoveCartridge = 801,
        /// <summary>
        /// FlexShield move DSF.
        /// </summary>
        FlexShieldMoveDSF = 802,
        /// <summary>
        /// FlexShield DCL pressure release.
        /// </summary>
        FlexShieldDclPressureRelease = 803,
        /// <summary>
        /// FlexShield sensor bypass.
        /// </summary>
        FlexShieldSensorBypass = 805,
        /// <summary>
        /// FlexShield abort.
        /// </summary>
        FlexShieldAbort = 810,
        /// <summary>
        /// FlexShield volume queue clear.
        /// </summary>
        FlexShieldVolumeQueueClear = 820
    }

    /// <summary>
    /// The values are positions in a brush argument list: the brush number at 0, then X, Y, Z, App
    /// and Cond at 1 to 5.
    /// </summary>
    public enum SetBrushArgument
    {
        BrushNumber = 0,
        X = 1,
        Y = 2,
        Z = 3,
        App = 4,
        Cond = 5,
        Applicator, BrushIndex, ConditionalParam
    }

    /// <summary>
    /// NOTAPPLICABLE is 0, so it is the default. The members after it take 1 to 7 in declaration
    /// order.
    /// </summary>
    public enum LoadAction
    {
        NOTAPPLICABLE=0,
        LOAD,
        LOADUPDATEBASELINE,
        UPDATEHOMEFROMCACHE,
        DISCARDMERGE,
        DISCARDMERGECONTINUE,
        LOADFROMHOMEONLY,
        LOADFROMROBOT,
    };

    public enum MoveInstructionType
    {
        PaintL,
        Move,
        L
    }

    public enum FileType
    {
        DUMMY,
        MODULE,
        BRUSH,
        INDEX,
        ALIAS,
    }
    /// <summary>
    /// Comparison results for two files - are they all the same, different or is there a name mismatch.
    /// </summary>
    public enum DiffResultSpanStatus
    {
        /// <summary>
        /// Members number from 0 in this order, and NoChange is the default.
        /// </summary>
        NoChange,
        Replace,
        DeleteSource,
        AddDestination
    }
    /// <summary>
    /// Exposed version of difference options since different files may have different number of fields to compare for diferences
    /// </summary>
    internal enum DiffStatus
    {
        /// <summary>
        /// Matched is positive and the failure states are negative, so a sign test separates a
        /// match from the rest.
        /// </summary>
        Matched = 1,
        NoMatch = -1,
        Unknown = -2,
    }
    public enum FileChangedType
    {
        Changed,
        Created,
        Deleted,
        Renamed,
        Unknown,
        ADDED, CHANGED, REMOVED
    }
    /// <summary>
    /// These are sequential codes, not bit flags. PROGRAM | BRUSH gives 3, which is SYSTEM and not
    /// PROGRAMBRUSH, so pick the combined member by name rather than OR-ing members together.
    /// </summary>
    public enum FileMapType
    {
        NONE = 0,
        PROGRAM = 1,
        BRUSH = 2,
        SYSTEM = 3,
        PROGRAMBRUSH = 4,
        PROGRAMSYSTEM = 5,
        BRUSHSYSTEM = 6,
        PROGRAMBRUSHSYSTEM = 7
    }
    #endregion
}

#region
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    #region interfaces

    /// <summary>
    /// The six joint values are float while Time is double.
    /// </summary>
    public interface ITarget
    {
        double Time { get; set; }
        string Value { get; set; }
        float Joint1 { get; set; }
        float Joint2 { get; set; }
        float Joint3 { get; set; }
        float Joint4 { get; set; }
        float Joint5 { get; set; }
        float Joint6 { get; set; }
    }
    public interface ICallback
    {
        /// <summary>
        /// The job is passed in as a delegate, so the implementer decides when and on which thread
        /// it runs.
        /// </summary>
        void CallbackIn(Action job);
    }
    public interface IServer : IDisposable
    {
        ServerTypes ServerType { get; }
        String Protocol { get; }
        PaintController ParentMachine { get; }
    }
    public interface IFileServiceInfo
    {
        /// <summary>
        /// Replica ID
        /// </summary>
        String ReplicaId { get; }
        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <value>The size.</value>
        Int64 Size { get; }
        /// <summary>
        /// Gets the local name value.
        /// </summary>
        /// <value>The name.</value>
        String Name { get; }
        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <returns></returns>
        String Path { get; }
        /// <summary>
        /// Gets the last modified time.
        /// </summary>
        /// <value>The last modified.</value>
        DateTime LastModified { get; }
        bool IsDirectory { get; }

    }
    public interface IFile : IFileServiceInfo
    {
        event EventHandler<FileChangedEventArgs> FileChanged;
        /// <summary>
        /// Gets the stream containing file data
        /// </summary>
        /// <returns>Stream or NULL</returns>
        Stream GetWriteStream();
        void Write(Stream stream);
        void SaveTempFile();
        Stream GetReadStream();
        String CreateTempFile();
        String GetPathToTempFile();
        String ReadToEnd();
    }
    public interface IDataNode
    {
        // Expose a list of children so children can be exposed as rows in a grid
        IList<IDataNode> Children { get; }

        // Expose the value for a single cell in grid
        object Value { get; }
    }
    /// <summary>
    /// Generic database server
    /// </summary>
    public interface IDataServer : IServer, IDisposable
    {
        event AlarmMessageCallback OnAlarmMessage;
        event ServerStateChangedCallback OnServerStateChange;
        String DataProgId { get; }
        String AlarmProgId { get; }
        int GetNumberOfTags(bool onlyActive);
        int GetNumberOfGroups(bool onlyActive);
        ServerState DataAccessStatus { get; }
        ServerState AlarmStatus { get; }
        void BrowseTags(TagFound OnTagFound, TagSearchComplete OnTagSearchComplete);
        IDataServerGroup AddServerGroup(String GroupName);
        void RemoveServerGroup(IDataServerGroup group);



    }
    /// <summary>
    /// UpdateRate is unsigned, so a negative rate cannot be expressed.
    /// </summary>
    public interface IDataServerGroup : IDisposable
    {
        event GroupUpdateCallback OnGroupUpdate;

        IDataServerTag AddTag(String TagName);
        ///<Summary>Removes a tag
        bool RemoveTag(IDataServerTag Tag);
        ///<Summary>Removes all tags from the server group.
        bool RemoveAllTags();
        /// <summary>
        /// This returns an array snapshot of the group's tags.
        /// </summary>
        IDataServerTag[] TagList { get; }
        String Name { get; }
        Boolean Active { get; set; }
        UInt32 UpdateRate { get; set; }
        bool IsDisposed { get; }
    }
    /// <summary>
    /// Generic interface for data eveents coming from the server
    /// </summary>
    public interface IDataServerTag : IDisposable
    {
        event DataChangeCallback OnDataChanged;
        event DataChangeBulkCallback OnDataBulkChanged;
        String Name { get; }
        String ConnectionName { get; }
        object Value { get; set; }
        String Unit { get; }
        TagQuality Quality { get; }
        DateTime? TimeStamp { get; }
        TimeSpan? Age { get; }
        TagType Type { get; }
        /// <summary>
        /// Set value without adding a new ChangeLogEntry.
        /// Used to parse the results of a write
        /// </summary>
        /// <param name="value">x</param>
        void SetValueNoChangeLogEntry(object value);
        /// <summary>
        /// Unlike CompareTo, this returns only equal or not equal.
        /// </summary>
        bool CompareValue(object value);
        int CompareTo(object value);        // returns 1 for current > value
        int CompareTo(object oldValue, object newValue);        // returns 1 for current > value
        String ValueToString();
        String ValueToString(String format);
    }

    #endregion
    /// <summary>
    /// Handlers receive the whole queue list, not just the entry that changed.
    /// </summary>
    public delegate void QueueChangedEventHandler(object sender, IList<IJobData> queue);
    /// <summary>
    /// One queue contract covers job editing, the current program, material and option, and robot
    /// state. Commands gives access to the command interface used alongside it.
    /// </summary>
    public interface IJobQueue
    {
        event ChangedEventHandler<object, IProgram> ProgramChanged;
        event ChangedEventHandler<object, IMaterial> MaterialChanged;
        event ChangedEventHandler<object, int> OptionChanged;
        event EventHandler<EventArgs> LastCycleTimeChanged;
        event QueueChangedEventHandler QueueChanged;
        event EventHandler<EventArgs> OperationModeChanged;

        IPaintCommands Commands { get; }
        IList<IJobData> Queue { get; }
        /// <summary>
        /// Jobs are looked up by their position in the queue, which IJobData also exposes as
        /// Position.
        /// </summary>
        IJobData GetJob(int nQueuePos);
        bool ModifyJob(IJobData job);
        bool Delete(IJobData job);
        bool Append(IJobData job);
        bool Erase();
        bool Clear();
        IProgram Program { get; }
        IMaterial Material { get; }
        int Option { get; }
        bool IsInhibited { get; set; }
        Status RobotState { get; }
        double LastCycleTime { get; }
        bool Insert(IJobData job);
        bool Shift();
        /// <summary>
        /// The job is built from the integer indexes of program, material and option, plus a
        /// quantity.
        /// </summary>
        IJobData CreateJobData(int program, int material, int option, int quantity);
    }
    public interface IProgram : IComparable
    {
        int Index { get; set; }
        String Alias { get; set; }
    }
    public interface IMaterial : IComparable
    {
        int Index { get; set; }
        String Alias { get; set; }
    }
    public interface IOptionCode : IComparable
    {
        int Index { get; set; }
        String Alias { get; set; }
    }
    public interface ISegments : IComparable
    {
        int Index { get; set; }
        List<string> Programs { get; set; }
    }
    /// <summary>
    /// ID has only a getter, while Position can be set. A job keeps its ID when its place in the
    /// queue changes.
    /// </summary>
    public interface IJobData
    {
        int Program { get; set; }
        int Material { get; set; }
        int Option { get; set; }
        int Quantity { get; set; }
        int ID { get; }
        int Position { get; set; }
        bool Equals(IJobData job);
        IProgram GetProgram();
        IMaterial GetMaterial();
    }
    /// <summary>
    /// RequestMaster reports Granted or Rejected rather than throwing, so callers must check the
    /// result before acting as master.
    /// </summary>
    public interface IMastership
    {
        bool IsMaster { get; }
        String CurrentMaster { get; }
        MasterResult RequestMaster();
        void ReleaseMaster();
    }
    /// <summary>
    /// Consolidated definition of all paint callable commands...
    /// </summary>
    public interface IPaintCommands : IDisposable
    {
        /// <summary>
        /// Master reports which sources currently hold mastership, as values of the Master enum.
        /// </summary>
        event EventHandler<MasterChangedEventArgs> MasterChanged;
        Master Master { get; }
        bool LoadMaterial(int index);
        /// <summary>
        /// This overload adds a force switch and a cavity number to the plain index load.
        /// </summary>
        bool LoadMaterial(int index, bool force, int cavity);
        bool ResetError();
        bool ResumeExecution();
        bool Stop();
        bool Start(StartupMode startMode);
        bool ExecuteProgram(int program, ProgramPriority priority);
        bool InhibitProduction();
        bool SetAccumulatedVolume(int program, int material, double volume);
        /// <summary>
        /// The volume comes back through the out parameter, and the bool reports whether the call
        /// succeeded.
        /// </summary>
        bool GetAccumulatedVolume(int program, int material, out double volume);
        bool ResetAccumulatedVolume(int program, int material);
        bool CancelMaterialChange();
        bool ResumeMaterialChange();
        bool SetBrushFactor(int applicator, int material, int channel, double factor);
        /// <summary>
        /// The factors come back as an array through the out parameter, next to the bool success
        /// flag.
        /// </summary>
        bool GetBrushFactors(int applicator, int material, out double[] factors);
        /// <summary>
        /// The two Execute overloads differ only in how arguments are passed: integers as params,
        /// or a list of objects.
        /// </summary>
        bool Execute(PaintCommandIds commandId, params int[] args);
        bool Execute(PaintCommandIds commandId, List<Object> args);
        /// <summary>
        /// This returns an IPcpResponse carrying the result code and the returned parameters, where
        /// Execute returns only a bool.
        /// </summary>
        IPcpResponse ExecutePCPCommand(PaintCommandIds commandId, params int[] args);
        /// <summary>
        /// This takes a raw int command id, so ids outside PaintCommandIds can still be sent.
        /// </summary>
        IPcpResponse ExecuteCustomPCPCommand(int commandId, params int[] args);
    }
    public interface IPcpResponse
    {
        PaintCommandResult Result { get; }
        string[] ReturnParameters { get; }
    }
    public interface IBrush
    {
        double[] Values { get; set; }
        string Description { get; set; }
    }
    /// <summary>
    /// IsDirty can be set from outside, so callers can mark or clear pending changes themselves.
    /// </summary>
    public interface IBrushTable : IComparable
    {
        bool IsDirty { get; set; }
        int Channels { get; }
        string Name { get; }
        int Number { get; }
        IList<IBrush> Brushes { get; }
        IBrush AddBrush(IPS ips);
        /// <summary>
        /// The toHomeFolder switch chooses whether the table is saved to the home folder.
        /// </summary>
        bool Save(Boolean toHomeFolder);
        bool SaveAs(Stream stream);
        /// <summary>
        /// EditorBrowsable(Never) hides this overload from IntelliSense. It still compiles and can
        /// be called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        bool Load(Stream stream);
        bool Load();
        void Remove(IBrush brush);

        ModuleType ModuleType { get; set; }
    }
    public interface IBrushTableIndexMapping
    {
        int this[int index] { get; }
    }
    public interface IBrushChannel
    {
        string Name { get; }
        string Unit { get; }
        int Max { get; }
        int Min { get; }
    }
    public interface IBrushDevice
    {
        string HomePath { get; }
        String ActiveBrushDirectory { get; set; }
        List<string> SubFolders { get; set; }
        String CachePath { get; }
        String BaselinePath { get; }
        String Name { get; }
        String Unit { get; set; }
        IList<IBrushChannel> Channels { get; set; }
        IList<IBrushTable> BrushTables { get; }
        event BrushTableChangeDelegate OnBrushTableChanged;
        /// <summary>
        /// The caller supplies both the brush count and the table number for the new table.
        /// </summary>
        IBrushTable CreateBrushTable(int brushes, int tableNumber);
        bool DeleteBrushTable(IBrushTable brushTable);
        bool RefreshTables();
        void UpdateSubFolderList();
        IBrushTable ActiveBrushTable { get; set; }
        void UpdateBrushChannels();
        Stream GetBrushTable(string tableName);
        bool FileChangedOnRobot { get; set; }
        /// <summary>
        /// The flag's meaning is defined by the implementer.
        /// </summary>
        void SetStateChange(bool b);
    }
    public interface IDiffList
    {
        /// <summary>
        /// Count is a method here, not a property.
        /// </summary>
        Int32 Count();
        IComparable GetByIndex(Int32 index);
    }
}
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables
{
    public interface ILogItem
    {
        /// <summary>
        /// InternalTime is an int while Time is a double, so the two clocks are kept as separate
        /// values.
        /// </summary>
        int SignalId { get; }
        double Time { get; }
        object ValueObject { get; }
        int InternalTime { get; }
        string RecordValue { get; }
    }
}
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.Interfaces
{
    public interface IMapping
    {
        List<IProgram> Programs { get; }
        List<IMaterial> Materials { get; }
        List<IOptionCode> OptionCodes { get; }
        List<ISegments> Segments { get; }
    }
}

#endregion
