// Stand-in for the host program's API (DRAVEVIO RobotStudio): the signal data recorder (signals, sinks, recordings), custom project objects and RAPID sync results.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VC = DRAVEVIO.Robotics.Controllers;

namespace DRAVEVIO.Robotics.RobotStudio
{
    /// <summary>
    /// Records controller signals over time. DataRecorderBase.Start notes the start time, marks
    /// recording and starts each enabled sink; Record passes a value only to enabled sinks whose
    /// Signals list holds a signal with the same Id; Stop hands each enabled sink the seconds
    /// elapsed since Start. BuiltInControllerSourceSignals builds paths of the form
    /// "\#system\kind\name" and caches one signal object per path, so equal paths give the same
    /// object. Simulator.StartRecording takes each distinct signal id recorded by an enabled sink.
    /// For a three-part path such as "\#sys1\IOSignal\do1", it trims the '#' from "#sys1", looks up
    /// the controller's I/O device, records its value at time 0 and subscribes to the device's
    /// Changed event. It keeps an unsubscribe action for each subscription, and StopRecording runs
    /// these before it stops the recorder.
    /// </summary>
    public enum SignalDataType { Number, Int, Bool, String, DigitalInput, TextString, DigitalSignal, AnalogSignal, VariableSignal }

    public enum SignalInterpolationType { Linear, Step }

    public enum ProjectObjectChangeType { Attribute, Unknown, Rename, ReferencesChanged, ValueChanged, AttributesChanged, Added, ChildAdded, Activated, DisplayNameChanged, Create, Delete, Deleted, Undo, Modified, ModifiedChildren, Renamed, New, Add, AddedToCollection, AfterModify, AppliedDataChanged, AttributeChanged, AttributesUpdated, Changed, ChildRemoved, Inserted, Mapping, ModifyGraphicsGeometry, ModifyPartGeometry, NameChanged, PartAddedRemoved, PropertyValueUpdated, Remove, Removed, Selected, Set, UpdateFinished }

    public partial class DataRecorderSignalInfo
    {
        public SignalDataType DataType { get; set; }
        public SignalInterpolationType InterpolationType { get; set; }
        public BuiltinQuantity Quantity { get; set; }
        public string Tag { get; set; } = string.Empty;
    }

    /// <summary>A recordable signal, named by a backslash path such as "\#Controller\IOSignal\doSpray".</summary>
    public partial class DataRecorderSignal
    {
        public DataRecorderSignal(string id, string displayPath, DataRecorderSignalInfo info) { Id = id; DisplayPath = displayPath; Info = info; }
        public string Id { get; }
        public string DisplayPath { get; }
        public DataRecorderSignalInfo Info { get; }
        public static string[] GetParametersFromPath(string path) => path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        public static string GetPathFromParameters(string[] parameters) => "\\" + string.Join("\\", parameters);
        public override string ToString() => DisplayPath;
    }

    /// <summary>Receives what the recorder records: a start, samples and a stop.</summary>
    public abstract partial class DataRecorderSinkBase
    {
        protected DataRecorderSinkBase(string sinkId) { SinkId = sinkId; DisplayName = sinkId; }
        public string SinkId { get; }
        public string DisplayName { get; set; }
        public bool UIVisible { get; set; }
        public bool Enabled { get; set; } = true;
        public DataRecorderBase DataRecorder { get; internal set; }
        /// <summary>The signals this sink records.</summary>
        public List<DataRecorderSignal> Signals { get; } = new List<DataRecorderSignal>();
        /// <summary>Raised after OnStart, and before OnStop with the duration.</summary>
        protected event EventHandler Started;
        protected event EventHandler<double> Stopping;
        protected virtual void OnStart() { }
        protected virtual void OnStop(double duration) { }
        protected virtual void OnData(double time, DataRecorderSignal signal, object value) { }
        internal void Start() { OnStart(); Started?.Invoke(this, EventArgs.Empty); }
        internal void Stop(double duration) { Stopping?.Invoke(this, duration); OnStop(duration); }
        internal void Data(double time, DataRecorderSignal signal, object value) => OnData(time, signal, value);
        public override string ToString() => DisplayName;
    }

    public partial class DataRecorderSinkCollection : KeyedCollection<string, DataRecorderSinkBase>
    {
        protected override string GetKeyForItem(DataRecorderSinkBase sink) => sink.SinkId;
    }

    /// <summary>Something that offers signals to record, such as the controllers of a station.</summary>
    public interface IDataRecorderSource
    {
        IEnumerable<DataRecorderSignal> GetSignals();
    }

    /// <summary>Records signal values, with the time since Start, into the enabled sinks that record that signal.</summary>
    public partial class DataRecorderBase
    {
        private DateTime _start;
        public DataRecorderSinkCollection Sinks { get; } = new DataRecorderSinkCollection();
        public List<IDataRecorderSource> Sources { get; } = new List<IDataRecorderSource>();
        public bool IsRecording { get; private set; }
        public double Time => IsRecording ? (DateTime.UtcNow - _start).TotalSeconds : 0;
        public void Start()
        {
            _start = DateTime.UtcNow;
            IsRecording = true;
            foreach (var sink in Sinks.Where(s => s.Enabled)) { sink.DataRecorder = this; sink.Start(); }
        }
        public void Record(DataRecorderSignal signal, object value, double time)
        {
            if (IsRecording) foreach (var sink in Sinks.Where(s => s.Enabled && s.Signals.Any(g => g.Id == signal.Id))) sink.Data(time, signal, value);
        }
        public void Stop()
        {
            double duration = Time;
            IsRecording = false;
            foreach (var sink in Sinks.Where(s => s.Enabled)) sink.Stop(duration);
        }
    }

    /// <summary>The signals of the station's controllers, named "\#&lt;system id&gt;\&lt;kind&gt;\&lt;name&gt;".</summary>
    public partial class BuiltInControllerSourceSignals : IDataRecorderSource
    {
        private readonly Dictionary<string, DataRecorderSignal> _signals = new Dictionary<string, DataRecorderSignal>();
        private DataRecorderSignal Get(string systemId, string kind, string name, SignalDataType type)
        {
            string path = "\\#" + systemId + "\\" + kind + "\\" + name;
            if (!_signals.TryGetValue(path, out var signal))
                _signals[path] = signal = new DataRecorderSignal(path, path, new DataRecorderSignalInfo { DataType = type });
            return signal;
        }
        /// <summary>A digital signal records as Bool and a group signal as Int, an analog or unknown one as a number.</summary>
        public DataRecorderSignal GetIOSignal(string systemId, string signalName)
        {
            string type = FindIOSignal(systemId, signalName)?.Type.ToString() ?? string.Empty;
            return Get(systemId, "IOSignal", signalName, type.StartsWith("Digital") ? SignalDataType.Bool : type.StartsWith("Group") ? SignalDataType.Int : SignalDataType.Number);
        }
        /// <summary>The I/O signal in the system of the station's controller with that system id or unique id, or null.</summary>
        internal static VC.SignalDevice FindIOSignal(string controllerId, string signalName)
        {
            var controller = Stations.Station.ActiveStation?.Irc5Controllers.FirstOrDefault(c => c.SystemId == controllerId || c.UniqueId == controllerId);
            var system = Guid.TryParse(controller?.SystemId, out var id) ? VC.ControllerSystem.Scan().FirstOrDefault(s => s.Id == id) : null;
            VC.SignalDevice signal = null;
            if (system != null) lock (system.Sync) system.Signals.TryGetValue(signalName, out signal);
            return signal;
        }
        public DataRecorderSignal GetEventLogSignal(string systemId, int categoryId) => Get(systemId, "EventLog", categoryId.ToString(), SignalDataType.String);
        public DataRecorderSignal GetMotionSignal(string systemId, string mechanism, Stations.BuiltInDataRecorderMotionSignal signal) => Get(systemId, "MotionSignal\\" + mechanism, signal.ToString(), SignalDataType.String);
        public DataRecorderSignal GetJointSignalByMechanicalUnit(string systemId, string mechanism, int jointIndex) => Get(systemId, "JointSignal\\" + mechanism, jointIndex.ToString(), SignalDataType.Number);
        public IEnumerable<DataRecorderSignal> GetSignals() => _signals.Values;
    }

    public partial class BuiltInDataRecorderSignals
    {
        public BuiltInControllerSourceSignals ControllerSignals { get; } = new BuiltInControllerSourceSignals();
    }

    public static partial class ApiConfiguration
    {
        public static string LocalAppDataDirectory => System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "RobotStudio");
    }

    /// <summary>Context handed to a custom project object read back from a station file.</summary>
    public partial class LoadContext { }

    /// <summary>A project object of an add-in's own type; types are registered by name.</summary>
    public abstract partial class CustomProjectObject : ProjectObject
    {
        private static readonly Dictionary<string, Type> Registered = new Dictionary<string, Type>();
        protected CustomProjectObject() { }
        protected CustomProjectObject(LoadContext context) { }
        public static void RegisterType<T>(string name) where T : CustomProjectObject => Registered[name] = typeof(T);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        public BuiltInDataRecorderSignals BuiltInDataRecorderSignals { get; } = new BuiltInDataRecorderSignals();
    }

    public static partial class Simulator
    {
        public static DataRecorderBase DataRecorder { get; } = new DataRecorderBase();
        public static event EventHandler StateChanged;
        private static readonly List<Action> unwatch = new List<Action>();

        /// <summary>Starts the data recorder; each controller I/O signal that an enabled sink records gives its value now and at each change.</summary>
        private static void StartRecording()
        {
            DataRecorder.Start();
            foreach (var signal in DataRecorder.Sinks.Where(s => s.Enabled).SelectMany(s => s.Signals).GroupBy(s => s.Id).Select(g => g.First()))
            {
                string[] path = DataRecorderSignal.GetParametersFromPath(signal.Id);
                var io = path.Length == 3 && path[1] == "IOSignal" ? BuiltInControllerSourceSignals.FindIOSignal(path[0].TrimStart('#'), path[2]) : null;
                if (io == null) continue;
                EventHandler changed = (s, e) => DataRecorder.Record(signal, io.Value, DataRecorder.Time);
                io.Changed += changed;
                unwatch.Add(() => io.Changed -= changed);
                DataRecorder.Record(signal, io.Value, 0);
            }
        }

        private static void StopRecording()
        {
            unwatch.ForEach(u => u());
            unwatch.Clear();
            DataRecorder.Stop();
        }
    }

    public enum SyncDirection { ToController, StationToController, Up, Down, ToStation, FromVirtualController, DownloadOnly }

    /// <summary>A RAPID call of a path procedure.</summary>
    public partial class RsPathCallInstruction : RsInstruction
    {
        public RsPathCallInstruction(string procedureName) { Name = procedureName; }
    }

    public partial class RapidSyncResult
    {
        public bool Success { get; set; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Controllers
{
    public static partial class ControllerManager
    {
        public static DataRecorderBase DataRecorder => Stations.Simulator.DataRecorder;
    }
}
