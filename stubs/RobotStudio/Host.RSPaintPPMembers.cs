// Stand-in for the host program's API (DRAVEVIO RobotStudio): the station, RAPID, geometry, window and licence members that the 001 add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudio
{
    public enum LicenseHoldType { Session, Transient }

    public static partial class LicenseValidator
    {
        /// <summary>No licence can be acquired.</summary>
        public static bool AcquireLicense(string feature, LicenseHoldType hold) => false;
        /// <summary>
        /// This does nothing here, since AcquireLicense never grants a licence in this stub. In the
        /// host it gives back a feature that was held.
        /// </summary>
        public static void ReleaseLicense(string feature) { }
    }

    public partial class UndoContext
    {
        public event EventHandler Undone;
        public event EventHandler Redone;
        internal void OnUndone() => Undone?.Invoke(this, EventArgs.Empty);
        /// <summary>The names of the steps that can be undone, latest first.</summary>
        public string[] GetUndoNames() => done.Select(d => d.Name).ToArray();
    }

    public abstract partial class HostedAddInBase
    {
        /// <summary>The add-in asks the host to deactivate it.</summary>
        public void Deactivate() => OnDeactivate();
    }

    public static partial class ApiConfiguration
    {
        /// <summary>
        /// This gives the running program's base folder, not the host's own binaries folder.
        /// </summary>
        public static string Bin32Directory => AppDomain.CurrentDomain.BaseDirectory;
    }

    public partial class ProjectObjectCollection<T>
    {
        public T[] ToArray() => items.ToArray();
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class IRC5ControllerCollection : ProjectObjectCollection<RsIrc5Controller>
    {
        public IRC5ControllerCollection(ProjectObject owner) : base(owner) { }
        public bool TryGetIrc5Controller(string name, out RsIrc5Controller controller) { controller = this[name]; return controller != null; }
    }

    public partial class RsIrc5ControllerCollection : IRC5ControllerCollection { }

    public partial class RsTaskCollection : ProjectObjectCollection<RsTask>
    {
        public RsTaskCollection(ProjectObject owner) : base(owner) { }
    }

    public partial class RsMechanicalUnitCollection : ProjectObjectCollection<RsMechanicalUnit>
    {
        public RsMechanicalUnitCollection(ProjectObject owner) : base(owner) { }
    }

    public partial class RsDataDeclarationCollection : ProjectObjectCollection<RsDataDeclaration>
    {
        public RsDataDeclarationCollection(ProjectObject owner) : base(owner) { }
    }

    /// <summary>The colours that show brush numbers 0 to 15 along painted paths: the host's default palette until set.</summary>
    public partial class BrushColorCollection
    {
        public BrushColorCollection()
        {
            for (int i = 0; i < 16; i++) this[i] = (System.Drawing.Color.FromArgb(255, (i * 97) % 256, (i * 53 + 80) % 256, (i * 151 + 160) % 256));
        }
    }

    public partial class RsIrc5Controller
    {
    }

    public partial class Station
    {
        public TemporaryGraphicCollection TemporaryGraphics { get; } = new TemporaryGraphicCollection();
        public bool IsDirty { get; set; }
        public ProjectObject GetObjectFromUniqueId(string id) => Descendants.FirstOrDefault(o => o.UniqueId == id);
    }

    public partial class RsTask
    {
        private RsProcessDefinition activeProcessDefinition;
        public RsProcessDefinition ActiveProcessDefinition { get => activeProcessDefinition ?? ProcessDefinitions.FirstOrDefault(); set => activeProcessDefinition = value; }
        public bool Simulate { get; set; } = true;
        public bool Visible { get; set; } = true;
        /// <summary>
        /// This checks only the length, the first letter and the allowed characters. A RAPID
        /// reserved word passes here, though RAPID does not allow reserved words as names.
        /// </summary>
        public static bool IsValidRapidName(string name) => !string.IsNullOrEmpty(name) && name.Length <= 32 && char.IsLetter(name[0]) && name.All(c => char.IsLetterOrDigit(c) || c == '_');
    }

    public partial class RsPathProcedure
    {
        public bool ShowName { get; set; }
        public bool Visible { get; set; } = true;
    }

    public abstract partial class GraphicComponent
    {
        public double Opacity { get; set; } = 1;
    }

    public partial class GraphicComponentGroup
    {
        public void DeleteGeometry() { foreach (var gc in GraphicComponents.ToArray()) GraphicComponents.Remove(gc); }
    }

    public partial class Edge
    {
        public Body Body { get; internal set; }
    }

    /// <summary>A closed run of edges around a face.</summary>
    public partial class Loop
    {
        public List<Coedge> Coedges { get; } = new List<Coedge>();
    }

    public partial class Face
    {
        public System.Drawing.Color Color { get; set; } = System.Drawing.Color.Gray;

        /// <summary>The face's boundary: the edges of its triangles that no other triangle of the face shares.</summary>
        public List<Loop> Loops
        {
            get
            {
                var count = new Dictionary<(int, int), int>();
                for (int i = 0; i + 2 < TriangleIndices.Count; i += 3)
                    for (int k = 0; k < 3; k++)
                    {
                        int a = TriangleIndices[i + k], b = TriangleIndices[i + (k + 1) % 3];
                        var key = (System.Math.Min(a, b), System.Math.Max(a, b));
                        count[key] = count.TryGetValue(key, out int n) ? n + 1 : 1;
                    }
                var loop = new Loop();
                foreach (var e in count.Where(c => c.Value == 1).Select(c => c.Key))
                    loop.Coedges.Add(new Coedge(new Edge(new Vertex(Vertices[e.Item1]), new Vertex(Vertices[e.Item2])) { Body = Body }));
                return loop.Coedges.Count > 0 ? new List<Loop> { loop } : new List<Loop>();
            }
        }

        /// <summary>The normal of the triangle nearest to the point (body coordinates).</summary>
        public void GetNormalToSurface(Vector3 point, ref Vector3 normal, ref Vector3 closest)
        {
            // This picks the triangle whose centroid lies nearest to the point and returns that
            // centroid as closest. The host gives the nearest point on the face's surface instead,
            // so the two results can differ.
            double best = double.MaxValue;
            for (int i = 0; i + 2 < TriangleIndices.Count; i += 3)
            {
                var c = (Vertices[TriangleIndices[i]] + Vertices[TriangleIndices[i + 1]] + Vertices[TriangleIndices[i + 2]]) / 3;
                double d = c.Distance(point);
                if (d < best) { best = d; closest = c; normal = (Vertices[TriangleIndices[i + 1]] - Vertices[TriangleIndices[i]]).Cross(Vertices[TriangleIndices[i + 2]] - Vertices[TriangleIndices[i]]); normal.Normalize(); }
            }
        }
    }

    public partial class Shell : ProjectObject
    {
        /// <summary>The body whose faces the shell bounds.</summary>
        public Body Body { get; internal set; }
        public Shell() { Faces = new ProjectObjectCollection<Face>(this); }
        public ProjectObjectCollection<Face> Faces { get; }
    }

    public partial class TemporaryGraphic
    {
        /// <summary>The object the graphic follows.</summary>
        public ProjectObject AttachedTo { get; private set; }
        public void Attach(ProjectObject obj) => AttachedTo = obj;
    }

    public partial class ToolDataInfo
    {
        public GraphicComponent ToolComponent { get; set; }
    }

    public partial class Mechanism
    {
        public event EventHandler JointValuesChanged;
    }

    public abstract partial class RsInstructionDescription : ProjectObject { }

    public partial class RsActionInstructionDescription
    {
        public string InformationText { get; set; }
        public RsInstructionTemplate ActiveTemplate { get; set; }
    }

    public static partial class Simulator
    {
        /// <summary>
        /// This only changes the state in this stub; no simulation runs, unlike the host.
        /// </summary>
        public static void Start() => SetState(SimulationState.Running);
        public static void Stop() => SetState(SimulationState.Stopped);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public enum SnapMode { None, Part, Object, Edge, Surface, PartGroupBody }

    public partial class GraphicPicker
    {
        public SelectionModes SelectionMode { get; set; } = SelectionModes.Part;
        public SnapMode SnapMode { get; set; }
        public System.Drawing.Color SelectionColor { get; set; } = System.Drawing.Color.Yellow;
    }

    public partial class NumericTextBox
    {
        public System.Windows.Forms.ErrorProvider ErrorProviderControl { get; set; }
        public string ExpressionErrorString { get; set; }
        public string MaxValueErrorString { get; set; }
        public string MinValueErrorString { get; set; }
        public string LabelText { get; set; }
        public bool ShowLabel { get; set; }
        public double StepSize { get; set; } = 1;
        public bool UserEdited { get; set; }
        public BuiltinQuantity Quantity { get; set; }
    }

    public partial class NumericTextBoxArray
    {
        public System.Windows.Forms.ErrorProvider ErrorProviderControl { get; set; }
        public string ExpressionErrorString { get; set; }
        public string MaxValueErrorString { get; set; }
        public string MinValueErrorString { get; set; }
        public string LabelText { get; set; }
        public BuiltinQuantity LabelQuantity { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowLabel { get; set; }
        public bool VerticalLayout { get; set; }
        public event EventHandler ValueChanged;
        internal void OnValueChanged() => ValueChanged?.Invoke(this, EventArgs.Empty);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    public partial class ExecuteCommandEventArgs { public string Id => CommandId; }
    public partial class UpdateCommandUIEventArgs { public string Id => CommandId; }

    /// <summary>A ribbon button, as the add-in finds it in its groups.</summary>
    public partial class RibbonButton : CommandBarButton
    {
        public RibbonButton(string id, string caption) : base(id, caption) { }
    }

    public partial class CommandBarButton
    {
        public bool DefaultEnabled { get; set; } = true;
        public System.Drawing.Image LargeImage { get; set; }
    }

    /// <summary>The context menu that the host shows for a kind of object.</summary>
    public partial class CommandBarContextPopup : CommandBarPopup
    {
        public CommandBarContextPopup(string id) : base(id) { }
    }

    public abstract partial class Window
    {
        public event EventHandler VisibleChanged;
        private bool visible = true;
        public bool VisibleLocked { get; set; }
        internal void OnVisibleChanged() => VisibleChanged?.Invoke(this, EventArgs.Empty);
    }

    public partial class ToolWindow : IDisposable
    {
        public ToolWindow(object id, System.Windows.Forms.Control control, string caption) : this(id as string ?? id?.ToString(), control, caption) { }
        public bool ActiveTab { get; set; }
        /// <summary>Docks the window as a tab beside another.</summary>
        public void DockTabbed(Window other) { UIEnvironment.Windows.AddTabbed(this, other); }
        public void Dispose() { Close(); Control?.Dispose(); }
    }

    public static partial class UIEnvironment
    {
        private static readonly Dictionary<Type, CommandBarContextPopup> contextMenus = new Dictionary<Type, CommandBarContextPopup>();
        public static CommandBarContextPopup GetContextMenu(Type type) => contextMenus.TryGetValue(type, out var m) ? m : contextMenus[type] = new CommandBarContextPopup("ContextMenu" + type.Name);
        /// <summary>The text shown in the notification area of the graphics view; null when hidden.</summary>
        public static string NotificationText { get; private set; }
        /// <summary>
        /// This only stores the text. The icon, help menu and help key are ignored and nothing is
        /// drawn, unlike the host, which shows the notification area.
        /// </summary>
        public static void ShowNotificationArea(System.Drawing.Image icon, string text, CommandBarPopup helpMenu, string helpKey) => NotificationText = text;
        public static void HideNotificationArea() => NotificationText = null;
    }

    /// <summary>A library file's information: its name and preview picture.</summary>
    public partial class DocumentInfo
    {
        public string FileName { get; private set; }
        public string Name => System.IO.Path.GetFileNameWithoutExtension(FileName);
        public System.Drawing.Image Preview { get; private set; }
        /// <summary>
        /// The file is not opened in this stub, and the preview is a blank 32 by 32 bitmap. The
        /// host takes the preview stored in the library file.
        /// </summary>
        public static DocumentInfo FromFile(string file) => new DocumentInfo { FileName = file, Preview = new System.Drawing.Bitmap(32, 32) };
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Controllers
{
    public partial class ControllerConnection
    {
        /// <summary>
        /// Every connection reports Virtual here until it is set. The host reports the controller's
        /// actual connection state.
        /// </summary>
        public global::RobotStudio.API.Internal.ApiControllerConnectionState State { get; set; } = global::RobotStudio.API.Internal.ApiControllerConnectionState.Virtual;
    }
}

namespace RobotStudio.API.Internal
{
    /// <summary>Connected is an online real controller; a station's own virtual controller is Virtual.</summary>
    public enum ApiControllerConnectionState { Initializing, Connected, Virtual }


    /// <summary>The arguments of a routine call, as a project object.</summary>
    public partial class RoutineArgumentList : DRAVEVIO.Robotics.RobotStudio.ProjectObject { }

    public static partial class ArgumentListFormatter
    {
        /// <summary>"Name := value" of each enabled argument, comma separated.</summary>
        public static string GetFormattedArgumentList(RsInstruction instruction, object options) =>
            string.Join(", ", instruction.InstructionArguments.Where(a => a.Enabled).Select(a => a.Name + ":=" + a.Value));
    }
}

namespace DRAVEVIO.Robotics.Math
{
    public partial struct Vector4
    {
        public Vector4(double x, double y, double z) : this(x, y, z, 0) { }
        /// <summary>Scales x, y, z to unit length (w is kept).</summary>
        public void Normalize() { double l = System.Math.Sqrt(x * x + y * y + z * z); if (l > 0) { x /= l; y /= l; z /= l; } }
    }

    public partial struct Quaternion
    {
        /// <summary>The rotation as Euler angles about X, then Y, then Z (radians).</summary>
        public Vector3 EulerXYZ
        {
            get => new Matrix4(new Vector3(), this).EulerZYX;
            set { var m = new Matrix4(new Vector3(), value); this = m.Quaternion; }
        }
    }

    public partial struct Vector3
    {
        /// <summary>A direction given in one frame, expressed in another (no translation).</summary>
        public Vector3 TransformVector(Matrix4 from, Matrix4 to) => TransformPoint(from, to) - new Vector3().TransformPoint(from, to);
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public partial class RsMoveInstruction
    {
    }

    public partial class RsActionInstruction
    {
        internal RsActionInstruction() { }
    }

    public partial class RsInstruction
    {
        /// <summary>A new instruction of the same kind with the same name and argument values.</summary>
        public virtual ProjectObject Copy()
        {
            var copy = this is RsMoveInstruction m ? new RsMoveInstruction { MotionType = m.MotionType } : this is RsActionInstruction ? new RsActionInstruction() : new RsInstruction();
            copy.Name = Name;
            foreach (var a in InstructionArguments) copy.InstructionArguments.Add(new RsInstructionArgument(a.Name, a.Value) { Enabled = a.Enabled });
            return copy;
        }
    }

    public partial class RsRobTarget
    {
        public ProjectObject Copy() => new RsRobTarget { Name = Name, ModuleName = ModuleName, Local = Local, StorageType = StorageType, ExternalAxes = ExternalAxes, ConfigurationData = ConfigurationData, ConfigurationStatus = ConfigurationStatus, Frame = { Matrix = Frame.Matrix } };
    }

    public partial class RsDataDeclaration
    {
        /// <summary>The instructions of the task whose arguments name this data.</summary>
        public RsInstruction[] GetReferencingInstructions() =>
            FindParent<RsTask>()?.PathProcedures.SelectMany(p => p.Instructions).Where(i => i.InstructionArguments.Any(a => a.Value == Name)).ToArray() ?? new RsInstruction[0];
    }

    public partial class RsTask
    {
        public RsTarget[] FindTargetsByRobTarget(string robTargetName) => Targets.Where(t => t.RobTarget?.Name == robTargetName).ToArray();
    }

    public partial class RsProcessDefinitionCollection
    {
        /// <summary>The process definitions every task has: Move (MoveL, MoveJ, MoveC) and MoveAbs (MoveAbsJ), each with a Default template.</summary>
        public static RsProcessDefinitionCollection CreateDefault()
        {
            var move = new RsProcessDefinition("Move");
            var moveTemplate = new RsMoveInstruction().GetProcessTemplate();
            moveTemplate.Name = "Default";
            move.ProcessTemplates.Add(moveTemplate);
            var moveAbs = new RsProcessDefinition("MoveAbs");
            var absTemplate = new RsProcessTemplate { Name = "Default", ActiveMotionType = MotionType.Joint };
            var absJ = new RsInstructionTemplate { Name = "MoveAbsJ", MotionType = MotionType.Joint };
            absJ.ArgumentNames.AddRange(new[] { "ToJointPos", "Speed", "Zone", "Tool" });
            absTemplate.Templates[MotionType.Joint] = absJ;
            moveAbs.ProcessTemplates.Add(absTemplate);
            return new RsProcessDefinitionCollection { move, moveAbs };
        }
    }

    public partial class RsProcessDefinition
    {
        private RsProcessTemplate active;
        public RsProcessTemplate ActiveProcessTemplate { get => active ?? ProcessTemplates.FirstOrDefault(); set => active = value; }
    }

    public partial class RsProcessTemplate
    {
        public MotionType ActiveMotionType { get; set; } = MotionType.Linear;
    }

    /// <summary>Reports how far a long operation has come.</summary>
    public partial class ProgressNotification
    {
        public ProgressNotification(Action<string> report) { this.report = report; }
        private readonly Action<string> report;
        public void Report(string step) => report?.Invoke(step);
    }

    public partial class RsTarget
    {
        /// <summary>Moves the task's robot to the target: true when a configuration reaches it.</summary>
        public bool JumpTo(RsToolData tool, ConfigurationData configuration)
        {
            var mechanism = FindParent<RsTask>()?.Mechanism;
            if (tool != null && mechanism?.Joints.Count == 0) return mechanism.JumpTool(this, tool);
            var found = mechanism?.GetAllConfigurationsAsync(this, tool).Result;
            if (found == null || found.Length == 0) return false;
            return mechanism.SetJointValues((found.FirstOrDefault(c => c == configuration) ?? found[0]).GetJointValues(), false);
        }
    }

    public partial class Mechanism
    {
        public ConfigurationData[] GetAllConfigurations(RsTarget target, RsToolData tool, bool closest) => GetAllConfigurationsAsync(target, tool, closest).Result;
    }

    public partial class Edge
    {
        /// <summary>The edge's direction; an edge is straight in the stand-in.</summary>
        public Vector3 GetTangent(Vector3 point) { var d = EndVertex.Position - StartVertex.Position; d.Normalize(); return d; }
    }

    public partial class Body
    {
        public ProjectObject Copy()
        {
            var copy = new Body { Name = Name };
            copy.Transform.Matrix = Transform.Matrix;
            foreach (var f in Faces)
            {
                var g = new Face { Name = f.Name, Color = f.Color };
                g.Vertices.AddRange(f.Vertices); g.TriangleIndices.AddRange(f.TriangleIndices);
                copy.Faces.Add(g);
            }
            foreach (var s in Shells.Where(s => s.Faces.Count == 0)) { var t = new Shell { Body = copy }; foreach (var w in s.Wires) t.Wires.Add(new Wire(copy, w.Coedges.Select(c => c.StartVertex.Position).Concat(new[] { w.EndVertex.Position }))); copy.Shells.Add(t); }
            return copy;
        }

        /// <summary>A wire body through the points.</summary>
        public static Body CreatePolyLine(Vector3[] points)
        {
            var body = new Body(); var shell = new Shell { Body = body };
            shell.Wires.Add(new Wire(body, points)); body.Shells.Add(shell);
            return body;
        }

        /// <summary>One wire body made of the wires one after another.</summary>
        public static Body[] JoinCurves(Wire[] wires) => new[] {
            CreatePolyLine(wires.SelectMany(w => w.Coedges.Select(c => c.StartVertex.Position).Concat(new[] { w.EndVertex.Position })).ToArray()) };
    }

    public partial class Part
    {
        public ProjectObject Copy()
        {
            var copy = new Part { Name = Name, Color = Color, Visible = Visible, Opacity = Opacity };
            copy.Transform.Matrix = Transform.Matrix;
            foreach (var b in Bodies) copy.Bodies.Add((Body)b.Copy());
            return copy;
        }
    }

    public partial class GraphicComponentGroup
    {
        public ProjectObject Copy()
        {
            var copy = new GraphicComponentGroup { Name = Name, Visible = Visible };
            copy.Transform.Matrix = Transform.Matrix;
            foreach (var gc in GraphicComponents) copy.GraphicComponents.Add((GraphicComponent)(gc is Part p ? p.Copy() : gc is GraphicComponentGroup g ? g.Copy() : gc));
            return copy;
        }

        /// <summary>The box around the group's parts.</summary>
        public global::RobotStudio.API.BoundingBox GetBoundingBox(bool global)
        {
            var boxes = GraphicComponents.OfType<Part>().Select(p => p.GetBoundingBox(global)).Concat(GraphicComponents.OfType<GraphicComponentGroup>().Select(g => g.GetBoundingBox(global))).ToList();
            return global::RobotStudio.API.BoundingBox.FromPoints(boxes.SelectMany(b => new[] { b.min, b.max }));
        }
    }

    public partial class InformationStream
    {
        /// <summary>
        /// This ignores the subscriber and clears every signal subscription, not only those of that
        /// subscriber.
        /// </summary>
        public void UnsubscribeIOSignals(Guid subscriber) => _signals.Clear();
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    public enum FreehandMode { Connected, Disconnected, None, Select, Jog, Flat, DisableFreehand }
}

namespace RobotStudio.API.Internal
{
    public static partial class ControllerHelper
    {
        /// <summary>The names of the task's data of a RAPID type (in the module, or visible to it when global).</summary>
        public static string[] GetDataNamesByDataType(RsTask task, string module, string routine, string dataType, bool includeGlobal) =>
            task.DataDeclarations.Where(d => string.Equals(d.DataType, dataType, StringComparison.OrdinalIgnoreCase) && (d.ModuleName == module || includeGlobal && !d.Local)).Select(d => d.Name).ToArray();
    }

    /// <summary>Graphic properties of objects shown in the 3D view.</summary>
    public static partial class GfxProperties
    {
        public static void SetVisible(DRAVEVIO.Robotics.RobotStudio.ProjectObject obj, bool visible)
        {
            if (obj is GraphicComponent gc) gc.Visible = visible;
            else if (obj is RsMoveInstruction m) m.Visible = visible;
            else if (obj is RsPathProcedure p) p.Visible = visible;
        }
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Environment
{
    /// <summary>The host's progress pane text.</summary>
    public static partial class ProgressPane
    {
        public static string Text { get; private set; }
        public static void SetText(string text) => Text = text;
        public static void OnProgress(string step) => Text = step;
    }
}
