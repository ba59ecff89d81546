// Stand-in for the host program's station model (DRAVEVIO.Robotics.RobotStudio.Stations): controller state, RAPID lookups and conveyors, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    /// <summary>A controller's state. A started controller is running: Started and Running (Run) are one state, so that each check passes for it; the later states keep their numbers.</summary>
    public enum SystemState { Unknown, Idle, Starting, Started, Running = Started, Run = Running, Stopped = 5, Paused, Reset, Virtual, Virtualized, VirtualController, Corrupt, Halted, Motoron, MotorsOff, MotorsOn, Off }

    public partial class ExternalAxisValues
    {
        public const double NOT_USED = 9E+09;
        public static void SetAxisValues(ref ExternalAxisValues values, double[] axes)
        {
            values.Eax_a = axes[0]; values.Eax_b = axes[1]; values.Eax_c = axes[2];
            values.Eax_d = axes[3]; values.Eax_e = axes[4]; values.Eax_f = axes[5];
        }
    }

    public partial class RsTask
    {
        /// <summary>The current values of the task's six external axes.</summary>
        public double[] ExternalAxisJointValues { get; set; } = Enumerable.Repeat(ExternalAxisValues.NOT_USED, 6).ToArray();
        public double[] GetExternalAxisJointValues() => (double[])ExternalAxisJointValues.Clone();
        public RsDataDeclaration FindDataDeclarationFromModuleScope(string name, string moduleName) =>
            DataDeclarations.FirstOrDefault(d => d.Name == name && d.ModuleName == moduleName) ?? DataDeclarations.FirstOrDefault(d => d.Name == name && !d.Local);
        public RsDataDeclaration[] FindDataDeclarationsByType(Type type) => DataDeclarations.Where(type.IsInstanceOfType).ToArray();
        public RsTarget[] FindTargetsByRobTarget(RsRobTarget robTarget) => Targets.Where(t => t.RobTarget == robTarget).ToArray();
        public RsInstructionDescriptionCollection InstructionDescriptions { get; } = RsInstructionDescriptionCollection.CreateDefault();
        public IEnumerable<RsInstruction> AllInstructions => PathProcedures.SelectMany(p => p.Instructions);
    }

    public partial class RsWorkObject
    {
        public RsInstruction[] GetReferencingInstructions()
        {
            var task = Parent as RsTask;
            if (task == null) return new RsInstruction[0];
            return task.AllInstructions.Where(i => i.InstructionArguments.Any(a => a.Value == Name)
                || (i is RsMoveInstruction m && task.FindTargetsByRobTarget(task.DataDeclarations[m.GetToPointArgument()?.Value ?? ""] as RsRobTarget).Any(t => t.WorkObject == this))).ToArray();
        }
    }

    public partial class RsMoveInstruction
    {
        public RsInstructionArgument GetToPointArgument() => InstructionArguments["ToPoint"];
        public RsInstructionArgument GetCirPointArgument() => InstructionArguments["CirPoint"];
        public RsInstructionArgument GetToJointPosArgument() => InstructionArguments["ToJointPos"];
    }

    /// <summary>Describes an instruction that a task knows: its name, arguments and, for moves, its motion type.</summary>
    public abstract partial class RsInstructionDescription
    {
        protected RsInstructionDescription(string name) { Name = name; }
        public string Name { get; }
    }

    public partial class RsMoveInstructionDescription : RsInstructionDescription
    {
        public RsMoveInstructionDescription(string name, MotionType motionType) : base(name) { MotionType = motionType; }
        public MotionType MotionType { get; }
    }

    public partial class RsActionInstructionDescription : RsInstructionDescription
    {
        public RsActionInstructionDescription(string name) : base(name) { InstructionTemplates.Add(new RsInstructionTemplate { Name = name }); }
        public List<RsInstructionTemplate> InstructionTemplates { get; } = new List<RsInstructionTemplate>();
    }

    public partial class RsInstructionDescriptionCollection : List<RsInstructionDescription>
    {
        public RsInstructionDescription this[string name] => this.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        public bool Contains(string name) => this[name] != null;
        public bool Remove(string name) { var d = this[name]; return d != null && Remove(d); }
        public bool TryGetInstructionDescription(string name, out RsInstructionDescription description) { description = this[name]; return description != null; }
        /// <summary>
        /// Only four move descriptions exist here, so a lookup of any other instruction name gives
        /// null and Contains gives false; in the host program, a task's descriptions come from the
        /// instructions its controller offers, including action instructions.
        /// </summary>
        public static RsInstructionDescriptionCollection CreateDefault() => new RsInstructionDescriptionCollection
        {
            new RsMoveInstructionDescription("MoveL", MotionType.Linear), new RsMoveInstructionDescription("MoveJ", MotionType.Joint),
            new RsMoveInstructionDescription("MoveC", MotionType.Circular), new RsMoveInstructionDescription("MoveAbsJ", MotionType.Joint),
        };
    }

    public partial class GraphicComponent
    {
        /// <summary>The graphic components directly inside this one.</summary>
        public IEnumerable<GraphicComponent> ChildInstances => Children.OfType<GraphicComponent>();
    }

    /// <summary>How objects ride on a conveyor: their prototypes and the jog position of each.</summary>
    public partial class ConveyorLayout
    {
        internal Conveyor Owner;
        public ConveyorObjectSource ObjectSource { get; } = new ConveyorObjectSource();
        public Conveyor Conveyor => Owner;
        public void JogObjectTo(ConveyorObject obj, double position) => obj.Position = position;
    }

    public partial class ConveyorObjectSource
    {
        public List<GraphicComponent> ConveyorObjectsPrototypesReadonly { get; } = new List<GraphicComponent>();
    }

    public partial class Conveyor
    {
        private ConveyorLayout layout;
        public ConveyorLayout Layout => layout ??= new ConveyorLayout { Owner = this };
        public List<ConveyorObject> ConveyorObjects { get; } = new List<ConveyorObject>();
        public double TravelDistance { get; set; }
    }

    public partial class ConveyorObject
    {
        /// <summary>Distance along the conveyor.</summary>
        public double Position { get; set; }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public interface IHasGraphicComponents
    {
        GraphicComponentCollection GraphicComponents { get; }
    }

    public partial class Station : IHasGraphicComponents
    {
        public List<CollisionSet> CollisionSets { get; } = new List<CollisionSet>();
        /// <summary>IO connections between smart components: source, source signal, target, target signal.</summary>
        public List<IOConnection> Connections { get; } = new List<IOConnection>();
    }

    public partial class IOConnection
    {
        public IOConnection(ProjectObject source, string sourceSignal, ProjectObject target, string targetSignal) { Source = source; SourceSignal = sourceSignal; Target = target; TargetSignal = targetSignal; }
        public ProjectObject Source { get; }
        public string SourceSignal { get; }
        public ProjectObject Target { get; }
        public string TargetSignal { get; }
    }

    public partial class CollisionSet : ProjectObject
    {
        public bool Active { get; set; } = true;
    }

    public partial class GraphicComponentGroup : IHasGraphicComponents { }
    public partial class Mechanism : IHasGraphicComponents { }

    public partial class SmartComponent : IHasGraphicComponents
    {
        public ProjectObject RoleObject { get; set; }
        public string CodeBehindLocation { get; set; } = string.Empty;
        public DynamicPropertyCollection Properties { get; } = new DynamicPropertyCollection();
    }

    public partial class GraphicComponent
    {
        public override string TypeDisplayName => GetType().Name;
        /// <summary>A copy of this component with its children.</summary>
        public virtual GraphicComponent CopyInstance()
        {
            // MemberwiseClone copies fields shallowly, so every reference-typed field of the copy
            // points at the same object as in the original. Only the UniqueId backing field (set
            // through reflection) and Parent are given new values. The library's copy gives the
            // new component its own copies of its children instead.
            var copy = (GraphicComponent)MemberwiseClone();
            typeof(ProjectObject).GetField("<UniqueId>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(copy, Guid.NewGuid().ToString());
            copy.Parent = null;
            return copy;
        }
    }

    public partial class Part
    {
        /// <summary>Loads a part from a file. The stand-in reads no CAD format: it gives an empty part named after the file.</summary>
        public static Part Load(string path)
        {
            if (!System.IO.File.Exists(path)) throw new System.IO.FileNotFoundException(path);
            return new Part { Name = System.IO.Path.GetFileNameWithoutExtension(path) };
        }
    }

    /// <summary>A saved library of components; the stand-in keeps a loaded library's root as an empty group.</summary>
    public partial class GraphicComponentLibrary
    {
        public GraphicComponent RootComponent { get; private set; }
        public static GraphicComponentLibrary Load(string path, bool readOnly)
        {
            if (!System.IO.File.Exists(path)) throw new System.IO.FileNotFoundException(path);
            return new GraphicComponentLibrary { RootComponent = new GraphicComponentGroup { Name = System.IO.Path.GetFileNameWithoutExtension(path) } };
        }
    }

    public partial class ConveyorObject
    {
        public List<RsWorkObject> AttachedWorkObjects { get; } = new List<RsWorkObject>();
    }

    public partial class RsInstructionTemplate
    {
        public MotionType MotionType { get; set; }
        public List<string> ArgumentNames { get; } = new List<string>();
        public Dictionary<string, string> DefaultValues { get; } = new Dictionary<string, string>();
        public string DefaultValue(string argument) => DefaultValues.TryGetValue(argument, out var v) ? v : string.Empty;
    }

    /// <summary>The templates of a process: one instruction template per motion type.</summary>
    public partial class RsProcessTemplate
    {
        public Dictionary<MotionType, RsInstructionTemplate> Templates { get; } = new Dictionary<MotionType, RsInstructionTemplate>();
        public RsInstructionTemplate GetTemplate(MotionType motionType) => Templates.TryGetValue(motionType, out var t) ? t : null;
    }

    public partial class RsMoveInstruction
    {
        private RsProcessTemplate processTemplate;
        public RsProcessTemplate GetProcessTemplate() => processTemplate ??= DefaultProcessTemplate();
        private static RsProcessTemplate DefaultProcessTemplate()
        {
            var p = new RsProcessTemplate();
            foreach (var (m, name, args) in new[] { (MotionType.Linear, "MoveL", "ToPoint,Speed,Zone,Tool,WObj"), (MotionType.Joint, "MoveJ", "ToPoint,Speed,Zone,Tool,WObj"), (MotionType.Circular, "MoveC", "CirPoint,ToPoint,Speed,Zone,Tool,WObj") })
            {
                var t = new RsInstructionTemplate { Name = name, MotionType = m };
                t.ArgumentNames.AddRange(args.Split(','));
                p.Templates[m] = t;
            }
            return p;
        }
        /// <summary>Makes this instruction follow the template: its name, motion type and argument list with the template's default values.</summary>
        public void SetInstructionTemplate(RsInstructionTemplate template)
        {
            Name = template.Name;
            MotionType = template.MotionType;
            InstructionArguments.Clear();
            foreach (var a in template.ArgumentNames) InstructionArguments.Add(new RsInstructionArgument(a, template.DefaultValue(a)));
        }
    }

    public partial class Body
    {
        /// <summary>A flat rectangular sheet of the given size centred on the matrix origin, in its xy plane.</summary>
        public static Body CreateSurfaceRectangle(Matrix4 matrix, double length, double width)
        {
            // The length and width arguments are never read here: the body gets only its matrix
            // and one empty face named Face1, with no geometry. The library's method builds a
            // rectangular sheet of the given size.
            var b = new Body { Name = "Rectangle" };
            b.Transform.Matrix = matrix;
            b.Faces.Add(new Face { Name = "Face1" });
            return b;
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio
{
    public partial class ProjectObject
    {
        public T GetInternalParentOfType<T>() where T : ProjectObject => FindParent<T>();
    }
}
