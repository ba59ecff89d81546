// Stand-in for the host program's API (DRAVEVIO RobotStudio): station events and look-ups that 009 uses.
using System;
using System.Collections.Generic;
using System.Linq;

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
        public event EventHandler Undoing, Undone, Redoing, Redone;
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
        public List<IOSignal> IOSignals { get; } = new List<IOSignal>();
        /// <summary>The user coordinate system; the station's frame until the user sets another.</summary>
        public Transform UCS => Transform;
        public Transform Transform => _transform ?? (_transform = new Transform(this));
        private Transform _transform;
        public bool IsDirty { get; set; }
        public event EventHandler Saved;
        public ProjectObject GetObjectFromUniqueId(string uniqueId) => FindObjects(o => o.UniqueId == uniqueId).FirstOrDefault();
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

    public partial class SmartComponent
    {
        public List<IOSignal> IOSignals { get; } = new List<IOSignal>();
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
        /// <summary>A wire body through the points in order.</summary>
        public static Body CreatePolyLine(Vector3[] points)
        {
            var body = new Body();
            var shell = new Shell();
            shell.Wires.Add(new Wire(body, points));
            body.Shells.Add(shell);
            return body;
        }
    }

    public partial class Conveyor
    {
        public double TargetVelocity { get; set; }
    }

    public partial class RsTask
    {
        public RsProcessDefinition ActiveProcessDefinition { get; set; }
    }

    public partial class RsPathProcedure
    {
        public bool Visible { get; set; } = true;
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
        public static object ActiveConfiguration { get; set; }
        public static event EventHandler Tick;
        /// <summary>Runs the simulation clock in steps of 24 ms, raising Tick each step.</summary>
        public static System.Threading.Tasks.Task StartAsync()
        {
            CurrentTime = 0; State = SimulationState.Running;
            timer = new System.Threading.Timer(_ => { if (State != SimulationState.Running) return; CurrentTime += 24; Tick?.Invoke(null, EventArgs.Empty); }, null, 0, 24);
            return System.Threading.Tasks.Task.CompletedTask;
        }
        public static System.Threading.Tasks.Task StopAsync() { timer?.Dispose(); timer = null; State = SimulationState.Stopped; return System.Threading.Tasks.Task.CompletedTask; }
        public static System.Threading.Tasks.Task PauseAsync() { State = SimulationState.Paused; return System.Threading.Tasks.Task.CompletedTask; }
        public static System.Threading.Tasks.Task ResumeAsync() { State = SimulationState.Running; return System.Threading.Tasks.Task.CompletedTask; }
    }
}
