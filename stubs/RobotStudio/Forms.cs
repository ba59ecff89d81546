// Stand-in for the host program's WinForms controls (DRAVEVIO.Robotics.RobotStudio.Stations.Forms): plain controls that hold their values; the graphics view keeps its temporary graphics as a list and draws nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.RobotStudio.Stations.Forms
{
    [Flags]
    public enum SelectionModes { None = 0, Default = 1, Part = 1, Body = 2, Face = 4, Edge = 8, Point = 16, Target = 32, Frame = 64, Line = 128, Assembly = 256, Component = 512, GraphicsComponent = Component, Geometry = 1024, Selection = 2048, Shape = 4096, Surface = Face, Targets = Target, Tree = 8192, Vertex = Point, FaceLoop = 128, Feature = 256, Normal = 1, Object = 1024, PickSelect = 2048 }

    public partial class Picker
    {
    }

    /// <summary>The 3D view of the station.</summary>
    public partial class GraphicControl : Control
    {
        public GraphicControl() { ActiveGraphicControl = this; }
        public static GraphicControl ActiveGraphicControl { get; set; }
        public Camera Camera { get; set; } = new Camera();
        /// <summary>
        /// The camera is replaced at once, because animate and time are ignored in this stub,
        /// whereas the host can move the view over that time.
        /// </summary>
        public void SyncCamera(Camera camera, bool animate, float time) { Camera = camera; }
        /// <summary>The object the view is zoomed on, if any.</summary>
        public ProjectObject ExaminedObject { get; private set; }
        public bool CanExamineObject(ProjectObject o) => o is GraphicComponent;
        public void ExamineObject(ProjectObject o, double time) => ExaminedObject = o;
        public bool CanUnexamine() => ExaminedObject != null;
        public void Unexamine(double time) => ExaminedObject = null;
        public TemporaryGraphicCollection TemporaryGraphics { get; } = new TemporaryGraphicCollection();
        public Picker Picker { get; } = new Picker();
    }

    public partial class Camera
    {
        public Vector3 LookAt { get; set; }
        public Vector3 LookFrom { get; set; } = new Vector3(10, 10, 10);
        public int LockRotate { get; set; } = -1;
        public int LockTranslate { get; set; } = -1;
        public int LockZoom { get; set; } = -1;
    }

    /// <summary>A row of numeric text boxes, for example x, y and z of a position.</summary>
    public partial class NumericTextBoxArray : UserControl
    {
        private readonly List<NumericTextBox> boxes = new List<NumericTextBox>();
        public int NumTextBoxes
        {
            get => boxes.Count;
            set
            {
                while (boxes.Count < value) { var b = new NumericTextBox { Left = boxes.Count * 60, Width = 56 }; boxes.Add(b); Controls.Add(b); }
                while (boxes.Count > value) { Controls.Remove(boxes[boxes.Count - 1]); boxes.RemoveAt(boxes.Count - 1); }
            }
        }
        public NumericTextBox this[int index] => boxes[index];
    }

    /// <summary>A text box that holds a number in SI units.</summary>
    public partial class NumericTextBox : TextBox
    {
        private double value;
        public double MinValue { get; set; } = double.MinValue;
        public double MaxValue { get; set; } = double.MaxValue;
        public double Value { get => value; set { this.value = value; Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture); ValueChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler ValueChanged;
    }
}

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    /// <summary>A shape drawn in the 3D view for a while; the stand-in keeps its pose and colour.</summary>
    public partial class TemporaryGraphic
    {
        internal TemporaryGraphicCollection Owner;
        public TemporaryGraphic(string kind, Matrix4 matrix, Color color) { Kind = kind; Matrix = matrix; Color = color; }
        public string Kind { get; }
        public Matrix4 Matrix { get; set; }
        public Color Color { get; set; }
        public object Tag { get; set; }
        public bool Pickable { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool FixedSize { get; set; }
        public bool Topmost { get; set; }
        public void Delete() => Owner?.Remove(this);
    }

    public partial class TemporaryGraphicCollection : List<TemporaryGraphic>
    {
        public void Update() => RemoveAll(g => !g.Visible);
        private TemporaryGraphic Add(string kind, Matrix4 m, Color c) { var g = new TemporaryGraphic(kind, m, c) { Owner = this }; Add(g); return g; }
        private static Matrix4 At(Vector3 p) => new Matrix4(p);
        public TemporaryGraphic DrawPart(Matrix4 m, Part part, double opacity = 1) => Add("Part", m, part?.Color ?? Color.Gray);
        public TemporaryGraphic DrawPart(Matrix4 m, Part part) => DrawPart(m, part, 1);
        /// <summary>
        /// These draw calls keep only a kind, a pose and a colour. DrawArrow drops the tip length
        /// and width, DrawLine keeps only its start point, and DrawPart drops the opacity, whereas
        /// the host draws the shapes in the view.
        /// </summary>
        public TemporaryGraphic DrawArrow(Vector3 from, Vector3 to, double tipLength, double width, Color color) => Add("Arrow", Matrix4.FromTwoPointXZ(from, to, from + Vector3.UnitZ), color);
        public TemporaryGraphic DrawText(Vector3 position, string text) => Add("Text:" + text, At(position), Color.Black);
        public TemporaryGraphic DrawCone(Matrix4 m, double radius, double height, Color color) => Add("Cone", m, color);
        public TemporaryGraphic DrawCylinder(Matrix4 m, double radius, double height, Color color) => Add("Cylinder", m, color);
        public TemporaryGraphic DrawBox(Matrix4 m, Vector3 size, Color color) => Add("Box", m, color);
        public TemporaryGraphic DrawLine(Vector3 from, Vector3 to, double width, Color color) => Add("Line", At(from), color);
        public TemporaryGraphic DrawMarker(Vector3 position, int size, int width, bool topmost, Color color) => Add("Marker", At(position), color);
        public TemporaryGraphic DrawSphere(Vector3 center, double radius, Color color) => Add("Sphere", At(center), color);
        public TemporaryGraphic DrawCircle(Matrix4 m, double radius, double width, Color color) => Add("Circle", m, color);
        public TemporaryGraphic DrawFrame(Matrix4 m, double size, double width) => Add("Frame", m, Color.Black);
    }
}
