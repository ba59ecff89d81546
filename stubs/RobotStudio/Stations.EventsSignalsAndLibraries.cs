// Stand-in for the host program's API (DRAVEVIO RobotStudio): station events and look-ups that 009 uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public delegate void ProjectObjectPropertyChangedEventHandler(object sender, ProjectObjectPropertyChangedEventArgs e);

    public partial class ProjectObjectPropertyChangedEventArgs : EventArgs
    {
        public ProjectObjectPropertyChangedEventArgs(ProjectObject obj, string propertyName) { ProjectObject = obj; PropertyName = propertyName; }
        public ProjectObject ProjectObject { get; }
        public string PropertyName { get; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class Station
    {
        private RsTask _activeTask;
        /// <summary>Raised when another task becomes the active one.</summary>
        public event ProjectObjectPropertyChangedEventHandler ActiveTaskChanged;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class ProjectDocument
    {
        public ProjectDocument(string name, byte[] data) : this(name, ProjectDocumentType.File, data) { }
    }

    public abstract partial class HostedAddInBase
    {
    }

    public partial class ProjectObjectPropertyChangedEventArgs
    {
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }

    public enum ProjectDocumentFlags { None = 0, CheckedByUser = 1, IncludeInBackup = 2 }

    public partial class ProjectDocument
    {
        public ProjectDocumentFlags Flags { get; set; }
    }

    public partial class UndoContext
    {
        public event EventHandler Undoing, Redoing;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    using DRAVEVIO.Robotics.Math;

    /// <summary>A digital or analog signal of the station or of a smart component.</summary>
    public partial class IOSignal
    {
        public IOSignal(string name) { Name = name; }
        public string Name { get; }
        public object Value { get; set; }
    }

    public partial class Station
    {
        public IOSignalCollection IOSignals { get; } = new IOSignalCollection();
        /// <summary>The user coordinate system; the station's frame until the user sets another.</summary>
        public Transform UCS => Transform;
        public Transform Transform => _transform ?? (_transform = new Transform(this));
        private Transform _transform;
        public event EventHandler Saved;
        private IEnumerable<ProjectObject> FindObjects(Func<ProjectObject, bool> match)
        {
            var seen = new HashSet<ProjectObject>();
            var stack = new Stack<ProjectObject>(GraphicComponents.Cast<ProjectObject>().Concat(Irc5Controllers));
            while (stack.Count > 0)
            {
                var o = stack.Pop();
                if (!seen.Add(o)) continue;
                if (match(o)) yield return o;
                if (o is IHasGraphicComponents h) foreach (var c in h.GraphicComponents) stack.Push(c);
            }
        }
    }

    /// <summary>A property of a smart component, with the type its value must have.</summary>
    public partial class DynamicProperty
    {
        public DynamicProperty(string name, object value) { Name = name; Value = value; ValueType = value?.GetType() ?? typeof(object); }
        public string Name { get; }
        public object Value { get; set; }
        public Type ValueType { get; set; }
        public bool TrySetValue(object value)
        {
            if (value != null && !ValueType.IsInstanceOfType(value)) return false;
            Value = value;
            return true;
        }
        public override string ToString() => Value?.ToString();
    }

    public partial class DynamicPropertyCollection : List<DynamicProperty>
    {
        public DynamicProperty this[string name] => Find(p => p.Name == name);
        public void Add(string name, object value) => Add(new DynamicProperty(name, value));
    }

    public partial class IOSignalCollection : List<IOSignal>
    {
        public IOSignal this[string name] => this.FirstOrDefault(s => s.Name == name);
    }

    public partial class SmartComponent
    {
        public IOSignalCollection IOSignals { get; } = new IOSignalCollection();
    }

    public partial class Transform
    {
        /// <summary>This frame's matrix seen from another frame.</summary>
        public Matrix4 GetRelativeTransform(Transform reference) => reference.GlobalMatrix.Inverse().Multiply(GlobalMatrix);
        /// <summary>Sets the global matrix to reference * relative.</summary>
        public void SetRelativeTransform(Matrix4 reference, Matrix4 relative) => GlobalMatrix = reference.Multiply(relative);
    }

    public partial class Body
    {
    }

    public partial class Conveyor
    {
        public double TargetVelocity { get; set; }
    }

    public partial class RsTask
    {
    }

    public partial class RsPathProcedure
    {
    }

    public partial class RsInstruction
    {
        public bool UIVisible { get; set; } = true;
    }

    public partial class RsActionInstruction
    {
        public bool Visible { get; set; } = true;
    }

    public static partial class Simulator
    {
        private static System.Threading.Timer timer;
        /// <summary>Simulated time in milliseconds since the start.</summary>
        public static double CurrentTime { get; private set; }
        /// <summary>The simulation configuration of the active station.</summary>
        public static SimulationConfiguration ActiveConfiguration => Station.ActiveStation?.SimulationConfigurations.FirstOrDefault();
        public static event EventHandler Tick;
        /// <summary>Runs the simulation clock in steps of 24 ms, raising Tick each step.</summary>
        public static System.Threading.Tasks.Task StartAsync()
        {
            CurrentTime = 0; SetState(SimulationState.Running);
            timer = new System.Threading.Timer(_ => { if (State != SimulationState.Running) return; CurrentTime += 24; Tick?.Invoke(null, EventArgs.Empty); }, null, 0, 24);
            return System.Threading.Tasks.Task.CompletedTask;
        }
        public static System.Threading.Tasks.Task StopAsync() { timer?.Dispose(); timer = null; SetState(SimulationState.Stopped); return System.Threading.Tasks.Task.CompletedTask; }
        public static System.Threading.Tasks.Task PauseAsync() { SetState(SimulationState.Paused); return System.Threading.Tasks.Task.CompletedTask; }
        public static System.Threading.Tasks.Task ResumeAsync() { SetState(SimulationState.Running); return System.Threading.Tasks.Task.CompletedTask; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    using DRAVEVIO.Robotics.Math;

    public partial class Shell : ProjectObject
    {
    }

    /// <summary>A closed chain of edges bounding a face.</summary>
    public partial class Loop
    {
    }

    public partial class Face
    {
    }

    public partial class Edge
    {
    }

    public partial class Body
    {
    }

    public partial class Part
    {
    }

    public partial class GraphicComponent
    {
        /// <summary>Puts this object under a parent component, optionally keeping its place in the world.</summary>
        public void Attach(GraphicComponent parent, bool keepPosition, Matrix4 offset)
        {
            var global = Transform.GlobalMatrix;
            (Parent as IHasGraphicComponents)?.GraphicComponents.Remove(this);
            ((IHasGraphicComponents)parent).GraphicComponents.Add(this);
            Transform.GlobalMatrix = keepPosition ? global : offset;
        }
    }

    public partial class GraphicComponentGroup
    {
        /// <summary>The library the group was imported from, if any.</summary>
        public GraphicComponentLibrary Library { get; set; }
    }

    public partial class GraphicComponentLibrary
    {
        public bool ReadOnly { get; set; }
        /// <summary>Loads a library, reporting the progress from 0 to 1.</summary>
        public static GraphicComponentLibrary Load(string path, bool readOnly, Action<double> progress)
        {
            progress?.Invoke(0);
            var library = Load(path, readOnly);
            library.ReadOnly = readOnly;
            progress?.Invoke(1);
            return library;
        }
    }

    public partial class CollisionSet
    {
        public bool Highlight { get; set; }
        public bool IncludeInvisible { get; set; }
        public bool ShowMarkup { get; set; } = true;
        public double NearMissDistance { get; set; } = 0.01;
    }

    public partial class ConveyorObject
    {

        public List<ProjectObject> ChildInstances { get; } = new List<ProjectObject>();
    }

    public partial class Mechanism
    {
        /// <summary>The RAPID task that drives the mechanism.</summary>
        public RsTask Task { get; set; }
    }


    public partial class TemporaryGraphic
    {
    }

    public partial class Station
    {
    }

    public partial class ToolDataInfo
    {
    }

    public partial class RsDataDeclaration
    {
    }

    public partial class RsPathCallInstruction
    {
        public RsPathProcedure FindPathProcedure()
        {
            for (var p = Parent; p != null; p = p.Parent) if (p is RsTask t) return t.PathProcedures.FirstOrDefault(x => x.Name == Name);
            return null;
        }
    }

    public partial class RsTask
    {
    }

    public partial class RsProcessTemplate
    {
    }


    public partial class RsProcessDefinition
    {
    }

    public partial class RsTask
    {
        /// <summary>Sets the first external axes of the task (the rest keep their values).</summary>
        public void SetExternalAxisJointValues(double[] values) => Array.Copy(values, ExternalAxisJointValues, System.Math.Min(values.Length, ExternalAxisJointValues.Length));
        /// <summary>The external axis values of the task's active joint position (9E9 where unused).</summary>
        public ExternalAxisValues GetExternalAxisValues() { var v = new ExternalAxisValues(); ExternalAxisValues.SetAxisValues(ref v, GetExternalAxisJointValues()); return v; }
        /// <summary>Removes the data of a type that no instruction names.</summary>
        public void RemoveUnusedDataDeclarations(params string[] dataTypes)
        {
            foreach (var d in DataDeclarations.Where(d => dataTypes.Contains(d.DataType) && d.GetReferencingInstructions().Length == 0).ToList()) DataDeclarations.Remove(d);
        }
    }

    public partial class IOSignal
    {
        public Type GetValueType() => Value?.GetType() ?? typeof(double);
    }


    public partial class RapidSyncResult
    {
        public List<RsPathProcedure> SynchronizedPathProcedures { get; } = new List<RsPathProcedure>();
    }
}

namespace DRAVEVIO.Robotics.Math
{
    public partial struct Vector3
    {
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    using global::RobotStudio.API.Internal;

    public partial class GraphicComponent : IGfxObject
    {
        private GfxObjectState gfx;
        public GfxObjectState GetGfx() => gfx ?? (gfx = new GfxObjectState());
    }

    public partial class Body : IGfxObject
    {
        private GfxObjectState gfx;
        public GfxObjectState GetGfx() => gfx ?? (gfx = new GfxObjectState());
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public partial class Picker : GraphicPicker { }


    public partial class Picker
    {
        public bool EnableSelection { get; set; } = true;
        public SnapMode SnapMode { get; set; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public partial class GraphicControl
    {
        public ProjectObject RootObject { get; set; }
        public bool ShowFloor { get; set; } = true;
        public bool AdvancedLighting { get; set; }
        public static void CopySettings(GraphicControl source, GraphicControl target) { target.Camera = source.Camera; target.BackColor = source.BackColor; }
    }
}

namespace RobotStudio.API.Internal
{
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Stations;

    /// <summary>Moves or copies path procedures from one task to another.</summary>
    public static class MovePathToTaskCommandHandler
    {
        public static void Execute(RsTask source, ProjectObject[] objects, RsTask target, bool copy, bool includeTargets)
        {
            foreach (RsPathProcedure path in objects.OfType<RsPathProcedure>())
            {
                if (!copy) source.PathProcedures.Remove(path);
                // A copy made here carries only the name and none of the path's instructions, and
                // includeTargets is never read. The host's command copies the procedure with its
                // content.
                target.PathProcedures.Add(copy ? new RsPathProcedure { Name = path.Name } : path);
            }
        }
    }
}
