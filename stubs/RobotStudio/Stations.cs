// Stand-in for the host program's station model (DRAVEVIO.Robotics.RobotStudio.Stations): parts, bodies, controllers, tasks, targets, paths and instructions held in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum MotionType { Linear, Joint, Circular, Undefined, AbsoluteJoint = Joint, Circle = Circular }
    public enum MechanismType { Robot, Tool, ExternalAxis, Conveyor, Device, Other, ExternalMechanicalUnit, ExternalKinematics, RobotArm = Robot, IndustrialRobot = Robot, TableMechanism = ExternalAxis, TCPRobot }

    /// <summary>A station: the open project with its graphic components and robot controllers.</summary>
    public partial class Station : Project
    {
        public Station()
        {
            GraphicComponents = new GraphicComponentCollection(this);
            Irc5Controllers = new RsIrc5ControllerCollection(this);
        }
        public static Station ActiveStation => ActiveProject as Station;
        public GraphicComponentCollection GraphicComponents { get; }
        public RsIrc5ControllerCollection Irc5Controllers { get; }
        public RsTask ActiveTask { get => _activeTask; set { _activeTask = value; ActiveTaskChanged?.Invoke(this, new ProjectObjectPropertyChangedEventArgs(this, "ActiveTask")); } }
        public event EventHandler Closed;
        public void Close() => Closed?.Invoke(this, EventArgs.Empty);
        /// <summary>
        /// This stub does nothing here, so nothing is redrawn, whereas the host program updates the
        /// station's graphics view when this is called.
        /// </summary>
        public void UpdateGraphics(bool force = false) { }
    }

    public partial class GraphicComponentCollection : ProjectObjectCollection<GraphicComponent>
    {
        public GraphicComponentCollection(ProjectObject owner) : base(owner) { }
    }

    /// <summary>Anything placed in the station with a frame.</summary>
    public abstract partial class GraphicComponent : ProjectObject
    {
        protected GraphicComponent() { Transform = new Transform(this); }
        public Transform Transform { get; }
        public bool Visible { get; set; } = true;
        public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Gray;
    }

    /// <summary>The frame of an object: a local matrix relative to its parent and the global matrix.</summary>
    public partial class Transform
    {
        private readonly ProjectObject owner;
        private Matrix4 matrix = Matrix4.Identity;
        public Transform(ProjectObject owner) { this.owner = owner; }
        public Matrix4 Matrix { get => matrix; set => matrix = value; }
        public Matrix4 GlobalMatrix
        {
            get
            {
                for (var p = owner?.Parent; p != null; p = p.Parent)
                    if (p is GraphicComponent gc) return gc.Transform.GlobalMatrix.Multiply(matrix);
                return matrix;
            }
            set
            {
                for (var p = owner?.Parent; p != null; p = p.Parent)
                    if (p is GraphicComponent gc) { matrix = gc.Transform.GlobalMatrix.Inverse().Multiply(value); return; }
                matrix = value;
            }
        }
        public double X { get => matrix.t.x; set => matrix.t.x = value; }
        public double Y { get => matrix.t.y; set => matrix.t.y = value; }
        public double Z { get => matrix.t.z; set => matrix.t.z = value; }
        public double RX { get => matrix.EulerZYX.x; set { var e = matrix.EulerZYX; e.x = value; matrix.EulerZYX = e; } }
        public double RY { get => matrix.EulerZYX.y; set { var e = matrix.EulerZYX; e.y = value; matrix.EulerZYX = e; } }
        public double RZ { get => matrix.EulerZYX.z; set { var e = matrix.EulerZYX; e.z = value; matrix.EulerZYX = e; } }
        public Vector3 Translation { get => matrix.Translation; set => matrix.Translation = value; }
    }

    public partial class Part : GraphicComponent
    {
        public Part() { Bodies = new ProjectObjectCollection<Body>(this); }
        public ProjectObjectCollection<Body> Bodies { get; }
    }

    public partial class GraphicComponentGroup : GraphicComponent
    {
        public GraphicComponentGroup() { GraphicComponents = new GraphicComponentCollection(this); }
        public GraphicComponentCollection GraphicComponents { get; }
    }

    public partial class SmartComponent : GraphicComponent
    {
        public SmartComponent() { GraphicComponents = new GraphicComponentCollection(this); }
        public GraphicComponentCollection GraphicComponents { get; }
    }

    public partial class Mechanism : GraphicComponent
    {
        public Mechanism() { GraphicComponents = new GraphicComponentCollection(this); }
        public GraphicComponentCollection GraphicComponents { get; }
        public MechanismType MechanismType { get; set; }
    }


    public partial class Body : ProjectObject
    {
        /// <summary>The faces hang on the body's face shell, which joins the body's Shells with the first face.</summary>
        public Body()
        {
            var shell = new Shell { Body = this, Parent = this };
            Faces = shell.Faces;
            Faces.Changed += (s, e) => { if (Faces.Count > 0 && !Shells.Contains(shell)) Shells.Add(shell); };
            ChildLists.Add(Shells);
            Transform = new Transform(this);
        }
        public ProjectObjectCollection<Face> Faces { get; }
        public Transform Transform { get; }
        public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Gray;
    }

    public partial class Face : ProjectObject
    {
    }

    public partial class Conveyor : Mechanism
    {
    }

    public partial class ConveyorObject : ProjectObject
    {
    }

    /// <summary>The brush indicator colours of a paint controller, indexed by brush number.</summary>
    public partial class BrushColorCollection : Dictionary<int, System.Drawing.Color>
    {
    }

    public partial class ExternalAxisValues
    {
        public double Eax_a, Eax_b, Eax_c, Eax_d, Eax_e, Eax_f;
    }
}
