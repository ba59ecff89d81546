// Stand-in for the robot controller SDK (DRAVEVIO.Robotics.RobApi2): paint services - commands, job queue, cycle log, robot state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.Controllers;
using RapidExecution = DRAVEVIO.Robotics.Controllers.RapidDomain.ExecutionStatus;

namespace DRAVEVIO.Robotics.RobApi2.Paint
{
    /// <summary>The paint commands the device carries out (numbers as the paint command protocol).</summary>
    public enum CommandId
    {
        GetMaster = 1, ReleaseMaster = 2, ControllerStopExecution = 102, ControllerStartContinueProgExec = 103, ControllerInhibitProdExec = 105,
        SystemMotorsOn = 200, SystemMotorsOff = 201, SetBrushFactor = 320, GetBrushFactor = 321, MaterialLoad = 401,
        JobQueueErase = 416, JobQueueAppend = 421, JobQueueInsert = 422, JobQueueShift = 423, JobQueueReadInfo = 424, JobQueueDelete = 426,
        JobQueueModify = 427, JobQueueClear = 428, SetAccumulatedVolume = 570, GetAccumulatedVolume = 571, ResetAccumulatedVolume = 572
    }

    public enum CommandResultCode { Success = 0, Failed = -1, Unhandled = -2, NotMaster = -3, InvalidValue = -5, IllegalSystemMode = -6 }

    public enum ControllerState { Initializing, SystemFailure, Disabled, Stopped, StoppedInJob, ExecutingIdle, ExecutingJob }

    public class CommandResult
    {
        public CommandResult(CommandResultCode result) : this(result, "") { }
        internal CommandResult(CommandResultCode result, string data) { Result = result; Data = data; }
        public CommandResultCode Result { get; private set; }
        public bool Success { get { return Result == CommandResultCode.Success; } }
        public bool HaveData { get { return !string.IsNullOrEmpty(Data); } }
        /// <summary>Return values, comma separated.</summary>
        public string Data { get; private set; }
    }

    public class JobQueueEntry
    {
        public int Id { get; internal set; }
        public int ProgramIndex { get; internal set; }
        public int MaterialIndex { get; internal set; }
        public int ProgramOption1 { get; internal set; }
        public int Quantity { get; internal set; }
    }

    public class CycleLogEntry
    {
        public int ProgramIndex { get; internal set; }
        public int JobId { get; internal set; }
        public DateTime StartTime { get; internal set; }
        /// <summary>Seconds the job spent at the head of the queue.</summary>
        public double InModuleDuration { get; internal set; }
    }

    public class QueueChangedEventArgs : EventArgs { }
    public class CycleLogEventArgs : EventArgs { }

    public class RobotState
    {
        internal RobotState(ControllerState state) { State = state; }
        public ControllerState State { get; private set; }
    }

    /// <summary>The paint state of one controller system: its job queue, cycle log, material and stored values.</summary>
    internal sealed class PaintDevice
    {
        static readonly ConditionalWeakTable<ControllerSystem, PaintDevice> devices = new ConditionalWeakTable<ControllerSystem, PaintDevice>();
        internal readonly List<JobQueueEntry> Queue = new List<JobQueueEntry>();
        internal readonly List<CycleLogEntry> Log = new List<CycleLogEntry>();
        internal readonly Dictionary<string, double> Values = new Dictionary<string, double>();
        internal int NextId = 1, Material;
        internal bool Inhibited;
        internal DateTime HeadSince = DateTime.Now;
        internal event EventHandler<QueueChangedEventArgs> QueueChanged;
        internal event EventHandler<CycleLogEventArgs> CycleLogChanged;

        internal static PaintDevice Of(ControllerSystem system) { return devices.GetValue(system, s => new PaintDevice()); }

        internal void FireQueue() { QueueChanged?.Invoke(this, new QueueChangedEventArgs()); }
        internal void FireLog() { CycleLogChanged?.Invoke(this, new CycleLogEventArgs()); }
    }

    public class PaintService
    {
        internal PaintService(RobApi2Connection connection)
        {
            Connection = connection;
            Command = new CommandService(this);
            JobQueue = new JobQueueService(this);
            CycleLog = new CycleLogService(this);
        }

        internal RobApi2Connection Connection { get; private set; }
        internal PaintDevice Device { get { return PaintDevice.Of(Connection.System); } }
        public CommandService Command { get; private set; }
        public JobQueueService JobQueue { get; private set; }
        public CycleLogService CycleLog { get; private set; }

        /// <summary>Derived from RAPID execution, the job queue and the inhibit flag.</summary>
        public RobotState RobotState
        {
            get
            {
                ControllerSystem s = Connection.System;
                PaintDevice d = Device;
                bool jobs;
                lock (d) jobs = d.Queue.Count > 0;
                if (d.Inhibited) return new RobotState(ControllerState.Disabled);
                if (s.Execution == RapidExecution.Running) return new RobotState(jobs ? ControllerState.ExecutingJob : ControllerState.ExecutingIdle);
                return new RobotState(jobs ? ControllerState.StoppedInJob : ControllerState.Stopped);
            }
        }
    }

    public class JobQueueService
    {
        readonly PaintService paint;
        internal JobQueueService(PaintService paint) { this.paint = paint; }

        public Task<List<JobQueueEntry>> GetQueueAsync()
        {
            return Task.Run(() => { PaintDevice d = paint.Device; lock (d) return d.Queue.ToList(); });
        }

        public Task AddHandlerToChangedEvent(EventHandler<QueueChangedEventArgs> handler) { paint.Device.QueueChanged += handler; return Task.FromResult(0); }
        public Task RemoveHandlerToChangedEvent(EventHandler<QueueChangedEventArgs> handler) { paint.Device.QueueChanged -= handler; return Task.FromResult(0); }
    }

    public class CycleLogService
    {
        readonly PaintService paint;
        internal CycleLogService(PaintService paint) { this.paint = paint; }

        /// <summary>The last finished job (one shifted out of the queue), or null.</summary>
        public CycleLogEntry LastEntry
        {
            get { PaintDevice d = paint.Device; lock (d) return d.Log.LastOrDefault(); }
        }

        public Task AddHandlerToChangedEvent(EventHandler<CycleLogEventArgs> handler) { paint.Device.CycleLogChanged += handler; return Task.FromResult(0); }
        public Task RemoveHandlerToChangedEvent(EventHandler<CycleLogEventArgs> handler) { paint.Device.CycleLogChanged -= handler; return Task.FromResult(0); }
    }

    public class CommandService
    {
        readonly PaintService paint;
        internal CommandService(PaintService paint) { this.paint = paint; }

        public Task<CommandResult> ExecuteCommandAsync(int commandId, List<object> args)
        {
            return Task.Run(() => Execute((CommandId)commandId, (args ?? new List<object>()).Select(a => Convert.ToDouble(a, CultureInfo.InvariantCulture)).ToArray()));
        }

        CommandResult Execute(CommandId id, double[] a)
        {
            ControllerSystem s = paint.Connection.System;
            PaintDevice d = paint.Device;
            Func<int, int> I = k => (int)a[k];
            switch (id)
            {
                case CommandId.GetMaster:
                    try { s.RequestMaster(paint.Connection, true, false); return Ok(); }
                    catch (InvalidOperationException) { return new CommandResult(CommandResultCode.NotMaster); }
                case CommandId.ReleaseMaster: s.ReleaseMaster(paint.Connection, true, false); return Ok();
                case CommandId.ControllerStopExecution: s.SetExecution(RapidExecution.Stopped); return Ok();
                case CommandId.ControllerStartContinueProgExec:
                    if (s.Mode != ControllerOperatingMode.Auto) return new CommandResult(CommandResultCode.IllegalSystemMode);
                    s.SetExecution(RapidExecution.Running);
                    return Ok();
                case CommandId.ControllerInhibitProdExec: d.Inhibited = true; return Ok();
                case CommandId.SystemMotorsOn: s.State = Controllers.ControllerState.MotorsOn; return Ok();
                case CommandId.SystemMotorsOff: s.State = Controllers.ControllerState.MotorsOff; return Ok();
                case CommandId.MaterialLoad: d.Material = I(0); return Ok();
                case CommandId.SetBrushFactor: lock (d) d.Values["brush:" + I(0) + ":" + I(2)] = a[3]; return Ok();
                case CommandId.GetBrushFactor: return Read(d, "brush:" + I(0) + ":" + I(2), null);
                case CommandId.SetAccumulatedVolume: lock (d) d.Values["volume:" + I(0) + ":" + I(1)] = a[2]; return Ok();
                case CommandId.GetAccumulatedVolume: return Read(d, "volume:" + I(0) + ":" + I(1), 0.0);
                case CommandId.ResetAccumulatedVolume:
                    lock (d) foreach (string key in d.Values.Keys.Where(k => k.StartsWith(a.Length > 1 ? "volume:" + I(1) + ":" + I(2) : "volume:")).ToList()) d.Values.Remove(key);
                    return Ok();
            }
            lock (d)
            {
                int count = d.Queue.Count;
                switch (id)
                {
                    case CommandId.JobQueueAppend:
                    case CommandId.JobQueueInsert:
                        var job = new JobQueueEntry { Id = d.NextId++, ProgramIndex = I(0), MaterialIndex = I(1), ProgramOption1 = I(2), Quantity = I(8) };
                        int at = id == CommandId.JobQueueInsert ? Math.Max(0, Math.Min(count, I(9) - 1)) : count;
                        if (at == 0) d.HeadSince = DateTime.Now;
                        d.Queue.Insert(at, job);
                        break;
                    case CommandId.JobQueueModify:
                        JobQueueEntry e = d.Queue.FirstOrDefault(j => j.Id == I(9));
                        if (e == null) return new CommandResult(CommandResultCode.InvalidValue);
                        e.ProgramIndex = I(0); e.MaterialIndex = I(1); e.ProgramOption1 = I(2); e.Quantity = I(8);
                        break;
                    case CommandId.JobQueueDelete:
                        if (d.Queue.RemoveAll(j => j.Id == I(0)) == 0) return new CommandResult(CommandResultCode.InvalidValue);
                        break;
                    case CommandId.JobQueueClear:
                    case CommandId.JobQueueErase:
                        d.Queue.Clear();
                        break;
                    case CommandId.JobQueueShift:
                        if (count == 0) return new CommandResult(CommandResultCode.InvalidValue);
                        JobQueueEntry done = d.Queue[0];
                        d.Queue.RemoveAt(0);
                        var entry = new CycleLogEntry { ProgramIndex = done.ProgramIndex, JobId = done.Id, StartTime = d.HeadSince, InModuleDuration = (DateTime.Now - d.HeadSince).TotalSeconds };
                        d.Log.Add(entry);
                        d.HeadSince = DateTime.Now;
                        d.FireLog();
                        break;
                    case CommandId.JobQueueReadInfo:
                        if (I(0) < 1 || I(0) > count) return new CommandResult(CommandResultCode.InvalidValue);
                        JobQueueEntry r = d.Queue[I(0) - 1];
                        return new CommandResult(CommandResultCode.Success, string.Join(",", r.ProgramIndex, r.MaterialIndex, r.ProgramOption1, r.Quantity, r.Id));
                    default:
                        return new CommandResult(CommandResultCode.Unhandled);
                }
            }
            d.FireQueue();
            return Ok();
        }

        static CommandResult Ok() { return new CommandResult(CommandResultCode.Success); }

        static CommandResult Read(PaintDevice d, string key, double? unset)
        {
            double v;
            lock (d) if (!d.Values.TryGetValue(key, out v)) { if (unset == null) return new CommandResult(CommandResultCode.InvalidValue); v = unset.Value; }
            return new CommandResult(CommandResultCode.Success, v.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
