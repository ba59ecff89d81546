// Stand-in for the host program's signal data recorder (DRAVEVIO RobotStudio): the simulator's recorder, its sinks by id, and the built-in signals of the station's controllers.
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public abstract partial class DataRecorderSinkBase
    {
        /// <summary>The signals this sink records.</summary>
        public List<DataRecorderSignal> Signals { get; } = new List<DataRecorderSignal>();
        protected virtual void OnSignalEnabled(double time, DataRecorderSignal signal) { }
        protected virtual void OnSignalDisabled(double time, DataRecorderSignal signal) { }
    }

    public partial class DataRecorderSinkCollection : List<DataRecorderSinkBase>
    {
        public DataRecorderSinkBase this[string sinkId] => Find(s => s.SinkId == sinkId);
        public bool Contains(string sinkId) => this[sinkId] != null;
    }

    public enum BuiltInDataRecorderMotionSignal { AbstractTasksSelectedMechunitMotionOffsLocationExtjoint1, ControllerTimestampJointTarget }

    /// <summary>The signals the station's controllers offer, named "\system\[unit\]kind\signal".</summary>
    public partial class BuiltInControllerSourceSignals
    {
        private readonly Station station;
        internal BuiltInControllerSourceSignals(Station station) { this.station = station; }
        private RsIrc5Controller Controller(string systemId) => station.Irc5Controllers.FirstOrDefault(c => c.SystemId == systemId);
        private DataRecorderSignal Signal(string systemId, string unit, string kind, string name)
        {
            var c = Controller(systemId);
            if (c == null || (unit != null && !c.MechanicalUnits.Any(u => u.Name == unit))) return null;
            var path = DataRecorderSignal.GetPathFromParameters(new[] { systemId, unit, kind, name }.Where(p => p != null).ToArray());
            return new DataRecorderSignal(path, path.Replace(systemId, c.Name), new DataRecorderSignalInfo());
        }
        public DataRecorderSignal GetIOSignal(string systemId, string signalName) => Signal(systemId, null, "IOSignal", signalName);
        public DataRecorderSignal GetJointSignalByMechanicalUnit(string systemId, string mechanicalUnit, int axis) => Signal(systemId, mechanicalUnit, "JointSignal", "J" + axis);
        public DataRecorderSignal GetMotionSignal(string systemId, string mechanicalUnit, BuiltInDataRecorderMotionSignal signal) => Signal(systemId, mechanicalUnit, "MotionSignal", signal.ToString());
    }

    public partial class BuiltInDataRecorderSignals
    {
        public BuiltInControllerSourceSignals ControllerSignals { get; internal set; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public static partial class Simulator
    {
        public static DataRecorderBase DataRecorder { get; } = new DataRecorderBase();
    }

    public partial class Station
    {
        private BuiltInDataRecorderSignals builtInSignals;
        public BuiltInDataRecorderSignals BuiltInDataRecorderSignals => builtInSignals ?? (builtInSignals = new BuiltInDataRecorderSignals { ControllerSignals = new BuiltInControllerSourceSignals(this) });
    }
}
