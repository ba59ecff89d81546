// Stand-in for the host program's API (DRAVEVIO RobotStudio): what the paint business layer asks of the station (controller links, RAPID sync, tasks, joint targets, mechanisms, conveyors, saving), in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.Services.RobApi;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public static partial class Logger
    {
        public static void AddMessage(LogMessage message, bool activate) { AddMessage(message); if (activate) ActivateMessage(message); }
    }

    public partial class AttributeCollection
    {
        public string[] GetAttributeKeys() => Keys.Cast<object>().Select(k => k.ToString()).ToArray();
    }

    public abstract partial class ProjectObject
    {
        protected ProjectObject InternalParent { get => Parent; set => Parent = value; }
    }

    public partial class ProjectDocument
    {
        public string UniqueId { get; } = Guid.NewGuid().ToString();
    }

    public abstract partial class DataRecorderSinkBase
    {
        public string Id => SinkId;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public static partial class ShellTaskDialog
    {
        public static DialogResult ShowErrorMessage(string text) => MessageBox.Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Controllers
{
    public partial class ControllerReferenceChangedEventArgs
    {
        public ControllerObjectReference Controller => ControllerReference;
    }

    public partial class ControllerObjectReference
    {
        public string SystemIdString => SystemId;
        /// <summary>True for a controller of the active station (a virtual controller).</summary>
        public bool IsStationController => Station.ActiveStation?.Irc5Controllers.Any(c => string.Equals(c.SystemId, SystemId, StringComparison.OrdinalIgnoreCase)) == true;
    }

    public partial class ControllerReferenceCollection
    {
        public new Task Remove(ControllerObjectReference reference)
        {
            if (base.Remove(reference)) ControllerManager.RaiseRemoved(reference);
            return Task.CompletedTask;
        }
    }

    public static partial class ControllerManager
    {
        internal static void RaiseRemoved(ControllerObjectReference r) => ControllerRemoved?.Invoke(null, new ControllerReferenceChangedEventArgs(r));
    }

    /// <summary>A station controller's link to its RAPID connection.</summary>
    public partial class ControllerConnection
    {
        internal ControllerConnection(RsIrc5Controller controller) { RobConnection = global::RobotStudio.Services.Controller.ControllerExtensions.GetControllerConnection(controller); }
        public object RobConnection { get; }
    }
}

namespace RobotStudio.Services.RobApi
{
    public enum RobStopMode { Stop, Cycle, Instruction }

    public partial class RobControllerConnection
    {
        public RobController Controller => new RobController(Rapid.Controller);
    }

    /// <summary>The controller behind a connection: its RobotWare options.</summary>
    public partial class RobController
    {
        private readonly RsIrc5Controller controller;
        internal RobController(RsIrc5Controller controller) { this.controller = controller; }
        /// <summary>
        /// This stub answers from the Options list, which starts empty, so every option reads as
        /// absent until something adds it. The host asks the controller system for its installed
        /// options.
        /// </summary>
        public Task<bool> IsOptionPresent(string option) => Task.FromResult(controller?.Options.Contains(option) == true);
        /// <summary>The stand-in's controllers carry no key: the serial id is always null, so no key check passes.</summary>
        public Task<string> GetSystemSerialIdAsync() => Task.FromResult<string>(null);
    }

    public partial class RobRapid
    {
        /// <summary>
        /// Both arguments are ignored here. The stub only sets the station controller's SystemState
        /// to Stopped, which raises SystemStateChanged, whereas the host's call stops RAPID program
        /// execution in the way the stop mode gives.
        /// </summary>
        public Task StopExecution(RobStopMode mode, bool useStopRoutine)
        {
            if (Controller != null) Controller.SystemState = SystemState.Stopped;
            return Task.CompletedTask;
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        /// <summary>The station has one simulation configuration to begin with.</summary>
        public List<SimulationConfiguration> SimulationConfigurations { get; } = new List<SimulationConfiguration> { new SimulationConfiguration { Name = "SimulationConfiguration" } };
        /// <summary>Writes the station's outline (controllers, tasks, components) to the file.</summary>
        public void SaveAs(string fileName)
        {
            OnSaving(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            // Unlike the host's station file, this stub writes a plain-text outline: a "Station"
            // line, then a "Controller name systemId" line per controller followed by a " Task
            // name" line per task, then a "Component name" line per graphic component. Nothing
            // written here can be opened again as a station.
            File.WriteAllLines(fileName, new[] { "Station " + Name }.Concat(Irc5Controllers.SelectMany(c => new[] { "Controller " + c.Name + " " + c.SystemId }.Concat(c.Tasks.Select(t => " Task " + t.Name))))
                .Concat(GraphicComponents.Select(g => "Component " + g.Name)));
            FileInfo = new FileInfo(fileName);
        }
        public void Save() => SaveAs(FileInfo?.FullName ?? throw new InvalidOperationException("The station has not been saved before."));
    }

    public partial class CollisionSet
    {
        public List<ProjectObject> FirstGroup { get; } = new List<ProjectObject>();
        public List<ProjectObject> SecondGroup { get; } = new List<ProjectObject>();
    }

    public partial class RsIrc5Controller
    {
        private string systemPath;
        private SystemState systemState = SystemState.Running;
        /// <summary>The controller system's folder; by default DRAVEVIO_CONTROLLERS (or %TEMP%\DRAVEVIO.Controllers)\name.</summary>
        public string SystemPath
        {
            get => systemPath ?? Path.Combine(System.Environment.GetEnvironmentVariable("DRAVEVIO_CONTROLLERS") ?? Path.Combine(Path.GetTempPath(), "DRAVEVIO.Controllers"), Name ?? SystemId);
            set => systemPath = value;
        }
        public SystemState SystemState { get => systemState; set { systemState = value; SystemStateChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler SystemStateChanged;
        /// <summary>The RobotWare options of the system.</summary>
        public List<string> Options { get; } = new List<string>();
        public Controllers.ControllerConnection ControllerConnection => new Controllers.ControllerConnection(this);
        public RsMechanicalUnit[] FindMechanicalUnitsByMechanism(Mechanism mechanism) => MechanicalUnits.Where(u => u.Mechanism == mechanism).ToArray();
    }

    public partial class RsTask
    {
        public string EntryPoint { get; set; } = "main";
        public bool IsMotionTask { get; set; } = true;
        public bool IsValidRapidNameInTaskScope(string name, string moduleName) => IsValidRapidNameInModuleScope(moduleName, name);
        public void JumpHome() => Mechanism?.SetJointValues(Mechanism.GetHomePosition(), false);

        /// <summary>Adds the process definitions (elements with a Name ending in ProcessDefinition) and action instruction descriptions (ending in InstructionDescription) that the XML names.</summary>
        public void ImportProcessDefinitions(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element || reader.GetAttribute("Name") is not string name) continue;
                if (reader.LocalName.EndsWith("ProcessDefinition") && !ProcessDefinitions.Contains(name)) ProcessDefinitions.Add(ImportProcessTemplates(reader, new RsProcessDefinition(name)));
                else if (reader.LocalName.EndsWith("InstructionDescription") && !InstructionDescriptions.Contains(name)) InstructionDescriptions.Add(ImportInstructionDescription(reader, name));
            }
        }

        /// <summary>"Module/Name" names an object of the task, or "file://file/Name" a word in that module file; else a log message says so.</summary>
        private bool SyncObject(string path, Func<string, string, bool> inTask, List<SyncLogMessage> log)
        {
            bool found;
            if (path.StartsWith("file:"))
            {
                var file = Path.GetDirectoryName(path.Substring(5).TrimStart('/', '\\'));
                found = File.Exists(file) && Regex.IsMatch(File.ReadAllText(file), @"\b" + Regex.Escape(Path.GetFileName(path)) + @"\b", RegexOptions.IgnoreCase);
            }
            else
            {
                var i = path.IndexOf('/');
                found = i > 0 && inTask(path.Substring(0, i), path.Substring(i + 1));
            }
            if (!found) log?.Add(new SyncLogMessage { Text = path + " was not found", StringArguments = new[] { path, "{0} was not found" } });
            return found;
        }
        public Task<bool> SyncDataAsync(string path, SyncDirection direction, List<SyncLogMessage> log) =>
            Task.FromResult(SyncObject(path, (m, n) => DataDeclarations.Any(d => Same(d.ModuleName, m) && Same(d.Name, n)), log));
        public Task<bool> SyncPathProcedureAsync(string path, SyncDirection direction, List<SyncLogMessage> log) =>
            Task.FromResult(SyncObject(path, (m, n) => PathProcedures.Any(p => Same(p.ModuleName, m) && Same(p.Name, n)), log));

        /// <summary>Succeeds for a file that holds a RAPID module.</summary>
        public Task<RapidSyncResult> SynchronizeModuleFileAsync(string fileName, SyncDirection direction, List<string> procedures)
        {
            // This stub ignores the procedures list. Success only means the file exists and its
            // text begins with MODULE, and towards the controller nothing is written. The host
            // loads or saves the module's content.
            var result = new RapidSyncResult { Success = File.Exists(fileName) && File.ReadAllText(fileName).TrimStart().StartsWith("MODULE", StringComparison.OrdinalIgnoreCase) };
            if (!result.Success) result.LogMessages.Add(new SyncLogMessage { Text = fileName + " holds no module", StringArguments = new[] { fileName, "Module {0} could not be synchronized" } });
            else if (direction == SyncDirection.Down || direction == SyncDirection.ToStation)
            {
                // Towards the station the module's procedures become the task's path procedures.
                string text = File.ReadAllText(fileName), module = Regex.Match(text, @"MODULE\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
                foreach (Match m in Regex.Matches(text, @"^\s*PROC\s+(\w+)", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    var proc = PathProcedures.FirstOrDefault(p => Same(p.ModuleName, module) && Same(p.Name, m.Groups[1].Value));
                    if (proc == null) PathProcedures.Add(proc = new RsPathProcedure(m.Groups[1].Value) { ModuleName = module });
                    result.SynchronizedPathProcedures.Add(proc);
                }
            }
            return Task.FromResult(result);
        }
    }

    public partial class RsWorkObject
    {
        public bool Visible { get; set; } = true;
        public bool ShowName { get; set; }
    }

    public partial class RsToolData
    {
        public RsLoadData LoadData { get; set; }
    }

    public partial class RsActionInstruction
    {
        public TrigValidity TrigValidity { get; set; }
    }

    public partial class RsJointTarget
    {
        public bool IsInline { get; set; }
        public void SetRobotAxes(RobotAxisValues values, bool convertFromSI) => RobotAxes = convertFromSI ? new RobotAxisValues(values.GetAxisValues().Select(v => v * 180 / System.Math.PI).ToArray()) : values;
        public void SetExternalAxes(ExternalAxisValues values, bool convertFromSI) => ExternalAxes = convertFromSI ? values.Convert(FindParent<RsTask>(), false) : values;
        public RsJointTarget Copy()
        {
            var eax = new ExternalAxisValues();
            ExternalAxisValues.SetAxisValues(ref eax, ExternalAxes.GetAxisValues());
            return new RsJointTarget { Name = Name, ModuleName = ModuleName, Local = Local, StorageType = StorageType, RobotAxes = new RobotAxisValues(RobotAxes.GetAxisValues()), ExternalAxes = eax };
        }
    }

    public partial class RsMoveInstruction
    {
        public string ProcessDefinitionName { get; set; }
        public string ProcessTemplateName { get; set; }
        public RsInstructionArgument GetViaPointArgument() => InstructionArguments["ViaPoint"];
        /// <summary>A circular move through cirTarget to toTarget.</summary>
        public RsMoveInstruction(RsTask task, string processDefinition, string processTemplate, string workObject, string cirTarget, string toTarget, string tool)
            : this(task, processDefinition, processTemplate, MotionType.Circular, workObject, toTarget, tool)
        {
            InstructionArguments["CirPoint"].Value = cirTarget;
        }
        /// <summary>An absolute joint move to a joint target.</summary>
        public RsMoveInstruction(RsTask task, string processDefinition, string processTemplate, string jointTarget)
        {
            Name = "MoveAbsJ";
            MotionType = MotionType.Joint;
            ProcessDefinitionName = processDefinition;
            ProcessTemplateName = processTemplate;
            foreach (var a in new[] { "ToJointPos", "Speed", "Zone", "Tool" }) InstructionArguments.Add(new RsInstructionArgument(a, a == "ToJointPos" ? jointTarget : string.Empty));
        }
    }

    public partial class GraphicComponent : IAttachableChild { }

    /// <summary>A mounting point of a mechanism; attaching with mount moves the child onto it.</summary>
    public partial class MechanismFlange
    {
        private readonly Mechanism mechanism;
        internal MechanismFlange(Mechanism mechanism) { this.mechanism = mechanism; }
        public List<IAttachableChild> Children { get; } = new List<IAttachableChild>();
        public void Attach(IAttachableChild child, bool mount)
        {
            if (!Children.Contains(child)) Children.Add(child);
            if (mount && child is GraphicComponent gc) gc.Transform.GlobalMatrix = mechanism.Transform.GlobalMatrix * mechanism.CalculateForwardKinematics(mechanism.GetJointValues(), out _);
        }
        public void Detach(IAttachableChild child) => Children.Remove(child);
    }

    public partial class Mechanism
    {
        private MechanismFlange flange;
        public MechanismFlange[] GetFlanges() => new[] { flange ??= new MechanismFlange(this) };
        public List<ToolDataInfo> ToolData { get; } = new List<ToolDataInfo>();
        public ToolDataInfo[] GetToolDataInfo() => ToolData.ToArray();
    }

    /// <summary>A conveyor's link to the controller that tracks it.</summary>
    public partial class ConveyorConnection
    {
        public RsIrc5Controller Irc5Controller { get; set; }
        public double TravelOffset { get; set; }
        public double? SynchronizationSwitchOffset { get; set; }
        public List<ConveyorObject> Queue { get; } = new List<ConveyorObject>();
        /// <summary>The object the controller tracks.</summary>
        public ConveyorObject ConnectedObject { get; internal set; }
    }

    public partial class ConveyorLayout
    {
        public List<ConveyorConnection> ConveyorConnections { get; } = new List<ConveyorConnection>();
    }

    public partial class Conveyor
    {
        public double BeltPosition { get; private set; }
        /// <summary>Moves the belt, and the objects on it, to the position.</summary>
        public void MoveBeltTo(double position)
        {
            foreach (var o in ConveyorObjects) o.Position += position - BeltPosition;
            BeltPosition = position;
        }
    }

    public partial class ConveyorObject
    {
        public void AttachWorkObject(RsWorkObject workObject) { if (!AttachedWorkObjects.Contains(workObject)) AttachedWorkObjects.Add(workObject); }
        public void DetachWorkObject(RsWorkObject workObject) => AttachedWorkObjects.Remove(workObject);
    }

    /// <summary>Queues objects on a conveyor connection. The stand-in runs no RAPID, so there is no WaitWobj to wait for.</summary>
    public partial class ConveyorConnectionQueueManager
    {
        private readonly ConveyorConnection connection;
        public ConveyorConnectionQueueManager(ConveyorConnection connection) { this.connection = connection; }
        public Task WaitForWaitWobj(int timeout) => Task.CompletedTask;
        public Task AddObjectToQueue(ConveyorObject conveyorObject) { connection.Queue.Add(conveyorObject); return Task.CompletedTask; }
        /// <summary>Connects the first queued object to the controller.</summary>
        public Task ForceConnection()
        {
            if (connection.Queue.Count > 0) { connection.ConnectedObject = connection.Queue[0]; connection.Queue.RemoveAt(0); }
            return Task.CompletedTask;
        }
    }

    /// <summary>The brush indicator colours of a paint controller by brush number; an unset number gives Color.Empty.</summary>
    public partial class BrushColorCollection
    {
        public new System.Drawing.Color this[int brush] { get => TryGetValue(brush, out var c) ? c : System.Drawing.Color.Empty; set => base[brush] = value; }
        public bool Contains(int brush) => ContainsKey(brush);
    }
}
