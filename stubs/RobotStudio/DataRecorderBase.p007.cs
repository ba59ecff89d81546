// Stand-in for the host program's signal data recorder and process definitions (DRAVEVIO RobotStudio): the same types as DataRecorder.p002.cs, so that this branch builds alone. Drop this file once p002 is merged (with its Sinks as DataRecorderSinkCollection).
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class DataRecorderSignalInfo { }

    public partial class DataRecorderSignal
    {
        public DataRecorderSignal(string id, string displayPath, DataRecorderSignalInfo info) { Id = id; DisplayPath = displayPath; Info = info; }
        public string Id { get; }
        public string DisplayPath { get; }
        public DataRecorderSignalInfo Info { get; }
        public static string GetPathFromParameters(string[] parameters) => "\\" + string.Join("\\", parameters);
    }

    public abstract partial class DataRecorderSinkBase
    {
        protected DataRecorderSinkBase(string sinkId) { SinkId = sinkId; }
        public string SinkId { get; }
        protected virtual void OnStart() { }
        protected virtual void OnStop(double duration) { }
        protected virtual void OnData(double time, DataRecorderSignal signal, object value) { }
        internal void Start() => OnStart();
        internal void Stop(double duration) => OnStop(duration);
        internal void Data(double time, DataRecorderSignal signal, object value) => OnData(time, signal, value);
    }

    /// <summary>Records signal values into its sinks between Start and Stop.</summary>
    public partial class DataRecorderBase
    {
        private DateTime _start;
        public DataRecorderSinkCollection Sinks { get; } = new DataRecorderSinkCollection();
        public bool IsRecording { get; private set; }
        public double Time => IsRecording ? (DateTime.UtcNow - _start).TotalSeconds : 0;
        public void Start() { _start = DateTime.UtcNow; IsRecording = true; foreach (var s in Sinks) s.Start(); }
        public void Record(DataRecorderSignal signal, object value, double time) { if (IsRecording) foreach (var s in Sinks) s.Data(time, signal, value); }
        public void Stop() { double d = Time; IsRecording = false; foreach (var s in Sinks) s.Stop(d); }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsProcessDefinition : ProjectObject
    {
        public List<RsProcessTemplate> ProcessTemplates { get; } = new List<RsProcessTemplate>();
    }
}
