/*
 * Builds and manages one composite 3D marker in the graphics view out of temporary graphics, held
 * in two arrays: the main shapes, and a secondary set that holds either a three-line crosshair or
 * a brush-path line. Static factories find the open document's graphic control, set the type,
 * pose, size and colour fields, then call a private Create method that removes any earlier
 * graphics and draws new ones from those fields. Later changes go through properties: Position
 * moves every graphic while keeping its offset from the anchor pose, ObjectSize redraws according
 * to the type, and colour, visibility, Topmost and FixedSize are pushed onto each graphic. Remove
 * clears the view, Dispose also deletes the graphics, and a Disposed handler drops everything when
 * the graphic control goes away.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.Math;
using System.Drawing;
using static DRAVEVIO.Robotics.RobotStudio.Quantity;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality
{
    /// <summary>
    /// One marker. Every Create method starts by removing what it owns, so the two graphic arrays
    /// only ever hold what is currently drawn. The arrays are empty rather than null at all times
    /// until Dispose sets them to null.
    /// </summary>
    public class IndicatorObject
    {
        /// <summary>
        /// Records which shape the marker was built as, so that the ObjectSize setter can redraw
        /// the same shape at the new size. None, Part and SphereCrossHair are never redrawn there.
        /// </summary>
        public enum IndicatorObjectType
        {
            None = 0,
            Part = 1,
            NormalTool = 2,
            FaceTool = 3,
            SideTool = 4,
            Sphere = 5,
            Circle = 6,
            SquareFace = 7,
            RefFrame = 8,
            RSFrame = 9,
            SearchVector = 10,
            ArrowAlongZ = 11,
            SphereCrossHair = 12
        }

        /// <summary>
        /// Chooses the world axis along which an event box is thin. The box's flat faces are normal
        /// to that axis.
        /// </summary>
        public enum EventObjectAxis
        {
            xAxis = 0,
            yAxis = 1,
            zAxis = 2
        }

        private GraphicControl _graphicControl;
        /// <summary>
        /// Read only by the ObjectSize setter, which uses it to pick the Create method for a
        /// redraw.
        /// </summary>
        private IndicatorObjectType _objectType;
        /// <summary>
        /// Anchor pose of the marker. The Create methods read it to place their shapes. The
        /// Position setter treats every drawn graphic as an offset from it.
        /// </summary>
        private Matrix4 _objectPosition;
        /// <summary>
        /// Main shapes. The Visible, Topmost and FixedSize getters read only element 0.
        /// </summary>
        private TemporaryGraphic[] _tempGraphicObjs = new TemporaryGraphic[0];
        private double _objectSize;
        private Color _objectColor = Color.Green;
        private bool _showCrossHair;
        /// <summary>
        /// Secondary graphics: either the three crosshair lines from CreateSphereCrossHair or the
        /// single line from BrushEvents. ShowCrossHair and CrossHairColor apply to this array only.
        /// </summary>
        private TemporaryGraphic[] _tempGraphicCrossHair = new TemporaryGraphic[0];
        private Color _crosshairColor = Color.White;
        protected double _objectRadius;
        private RsActionInstruction _rsActionInstrObject;
        /// <summary>
        /// Written by CreateSquareBoxFaceAsEvents, so it reports the axis of the event box that was
        /// last drawn.
        /// </summary>
        private EventObjectAxis _activeEventAxis;
        /// <summary>
        /// Stays empty except for spheres and event boxes, which set it to "SetBrush_" followed by
        /// the incremented PaintAddin.Count.
        /// </summary>
        private string name = string.Empty;

        // Keep track of whether the object has already been disposed
        private bool _disposed;
        public IndicatorObject()
        {
        }

        /// <summary>
        /// Wraps graphics that were drawn elsewhere. The pose is set to identity, so a later
        /// Position assignment treats the current world matrices of those graphics as offsets from
        /// the origin and carries them to the new pose.
        /// </summary>
        public IndicatorObject(GraphicControl gc, TemporaryGraphic[] tempGraphics)
        {
            _tempGraphicObjs = new TemporaryGraphic[0];
            _tempGraphicCrossHair = new TemporaryGraphic[0];
            _objectPosition = Matrix4.Identity;
            // The null check comes after the arrays are reset, so a failed construction still
            // leaves empty arrays and not null ones.
            if (gc == null)
            {
                throw new System.ArgumentException("Graphic control can not be null!");
            }
            _tempGraphicObjs = tempGraphics;
            _graphicControl = gc;
        }

        /// <summary>
        /// Adopts one graphic that already exists, taking its matrix and colour. The type None
        /// keeps ObjectSize changes from redrawing it, and a small crosshair is added around its
        /// pose.
        /// </summary>
        public static IndicatorObject CreateIndicator_FromIndicator(TemporaryGraphic tempGraphic)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.None;
            io._objectPosition = tempGraphic.Matrix;
            io._objectSize = 0;
            io._objectColor = tempGraphic.Color;
            io._showCrossHair = false;

            // The graphic becomes owned here, so Remove and Dispose will take it out of the view.
            io._tempGraphicObjs = new TemporaryGraphic[] { tempGraphic };
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        /// <summary>
        /// Changes only the stored colour. Shapes already drawn keep their colour until the next
        /// Create call, whereas the ObjectColor setter recolours them at once.
        /// </summary>
        internal void IndicatorObjectColor(Color color)
        {
            this._objectColor = color;
        }

        public virtual bool Visible
        {
            get
            {
                // Visibility is taken from the first main graphic alone. It is false when nothing
                // is drawn, which is always the case for a crosshair-only marker.
                return _tempGraphicObjs != null && _tempGraphicObjs.Length > 0 && _tempGraphicObjs[0].Visible == true;
            }
            set
            {
                // Nothing is done unless the first graphic's state differs. So when graphics in
                // the array disagree, setting the value the first one already has leaves the
                // others unchanged.
                if (_tempGraphicObjs != null && _tempGraphicObjs.Length > 0 && _tempGraphicObjs[0].Visible != value)
                {
                    foreach (TemporaryGraphic t in _tempGraphicObjs)
                    {
                        t.Visible = value;
                    }
                    if (_tempGraphicCrossHair !=null && _tempGraphicCrossHair.Length > 0)
                    {
                        foreach (TemporaryGraphic t in _tempGraphicCrossHair)
                        {
                            // Crosshair lines become visible only when the marker is shown and
                            // ShowCrossHair is true. Hiding the marker hides them regardless of
                            // that flag.
                            t.Visible = value && this._showCrossHair;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a copy of the part at its global pose in the default blue, at the given opacity,
        /// with a crosshair at the part's origin.
        /// </summary>
        public static IndicatorObject CreateIndicator_FromPart(Part part, double opacity)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.Part;
            io._objectPosition = part.Transform.GlobalMatrix;
            io._objectSize = 0;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            // CreateFromPart reads _objectColor, so that field must be set before this call.
            io.CreateFromPart(part, opacity);
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        /// <summary>
        /// Draws three coloured arrows along the world X, Y and Z axes at the origin, each objSize
        /// long. It then moves them to position through the Position setter. This marker has no
        /// crosshair and does not listen for the control's Disposed event.
        /// </summary>
        public static IndicatorObject CreateArrowFrameIndicator(GraphicControl gc,
            Matrix4 position, double objSize)
        {
            if (gc == null)
            {
                throw new System.ArgumentException(
                    "Graphic control can not be null!");
            }

            // Tip length and width are fixed here, not scaled by objSize.
            TemporaryGraphic[] arrowTempGraph = new TemporaryGraphic[3];

            // create arrowframe objects
            Matrix4 m1 = Matrix4.Identity;
            Matrix4 m2 = Matrix4.Identity;
            m2.TranslateLocal(objSize, 0, 0);
            // The arrow runs between the axis end point (objSize along X) and the origin. The Y
            // and Z arrows follow the same pattern.
            arrowTempGraph[0] = gc.TemporaryGraphics.DrawArrow(m2.Translation, m1.Translation, 0.015, 5, Color.Tomato);
            m1 = Matrix4.Identity;
            m2 = Matrix4.Identity;
            m2.TranslateLocal(0, objSize, 0);
            arrowTempGraph[1] = gc.TemporaryGraphics.DrawArrow(m2.Translation, m1.Translation, 0.015, 5, Color.Green);
            m1 = Matrix4.Identity;
            m2 = Matrix4.Identity;
            m2.TranslateLocal(0, 0, objSize);
            arrowTempGraph[2] = gc.TemporaryGraphics.DrawArrow(m2.Translation, m1.Translation, 0.015, 5, Color.Blue);

            // The object initializer runs after the constructor has set the pose to identity, so
            // every arrow keeps its origin-relative offset. If position is identity, AlmostEquals
            // short-circuits and the arrows stay where they are.
            return new IndicatorObject(gc, arrowTempGraph) { Position = position };
        }

        /// <summary>
        /// Creates a marker whose visible content is one thick line from startpt to endpt. The
        /// line is drawn in the given color.
        /// </summary>
        public static IndicatorObject CreateEventPathColor(
            Vector3 startpt, Vector3 endpt, Color color)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.FaceTool;

            io._objectSize = 10.0;
            io._objectColor = Color.FromArgb(150, Color.Teal);
            io._showCrossHair = false;

            // BrushEvents, called next, removes these side-tool shapes again. The result holds
            // only the line, stored in the crosshair array and hidden until ShowCrossHair is set
            // to true.
            io.CreateSideTool();
            io.BrushEvents(startpt, endpt, color);
            return io;
        }

        public static IndicatorObject CreateIndicator_FromPart(Part part, double opacity, Color indicatorColor)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.Part;
            io._objectPosition = part.Transform.GlobalMatrix;
            io._objectSize = 0;
            io._objectColor = indicatorColor;
            io._showCrossHair = false;

            io.CreateFromPart(part, opacity);
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_NormalTool(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.NormalTool;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.FromArgb(150, Color.Teal);
            io._showCrossHair = false;

            io.CreateNormalTool();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_FaceTool(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.FaceTool;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.FromArgb(150, Color.Teal);
            io._showCrossHair = false;

            io.CreateFaceTool();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_SideTool(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.SideTool;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.FromArgb(150, Color.Teal);
            io._showCrossHair = false;

            io.CreateSideTool();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        /// <summary>
        /// Sphere markers are pickable and receive a "SetBrush_" name, because CreateSphere
        /// increments the shared counter.
        /// </summary>
        public static IndicatorObject CreateIndicator_Sphere(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.Sphere;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateSphere();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_Sphere(Matrix4 position, double objSize,Color indicatorColor)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.Sphere;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = indicatorColor;
            io._showCrossHair = false;

            io.CreateSphere();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_Circle(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.Circle;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateCircle();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        /// <summary>
        /// Despite the name, this draws a pickable event box, not the translucent plane. The plane
        /// comes from CreateGridReferenceplane.
        /// </summary>
        public static IndicatorObject CreateIndicator_SquareFace(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.SquareFace;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateSquareFaceAsEvents(Color.Blue, EventObjectAxis.xAxis);
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        /// <summary>
        /// Draws a translucent square plane 2·objSize wide, centred on position. Because the type
        /// is SquareFace, any later resize redraws it with CreateSquareFace.
        /// </summary>
        public static IndicatorObject CreateGridReferenceplane(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.SquareFace;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateSquareFace();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        /// <summary>
        /// Solid event box at the point with axis-aligned sides. Its dimensions are fixed by
        /// eventObjectAxis, so objSize does not change the drawn size.
        /// </summary>
        public static IndicatorObject CreateIndicator_RectangularEventObject(Matrix4 position, double objSize, Color color, EventObjectAxis eventObjectAxis)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.SquareFace;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = color;
            io._showCrossHair = false;

            io.CreateSquareFaceAsEvents(color, eventObjectAxis);
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        /// <summary>
        /// The thin event box used for brush events. It has no crosshair. Its axis can be changed
        /// later through ChangeIndicatorObjectAxis.
        /// </summary>
        public static IndicatorObject CreateIndicator_BoxEvent(Matrix4 position, double objSize, Color color, EventObjectAxis eventObjectAxis)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.SquareFace;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = color;
            io._showCrossHair = false;

            // Sets ActiveEventObjectAxis and the name as side effects.
            io.CreateSquareBoxFaceAsEvents(color, eventObjectAxis);
            return io;
        }


        /// <summary>
        /// Places a gold text label at the translation of position. The orientation of position is
        /// ignored and no crosshair is drawn.
        /// </summary>
        public static IndicatorObject CreateIndicator_Text(Matrix4 position, string text)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            // The type is None, so an ObjectSize change leaves the label as it is.
            io._objectType = IndicatorObjectType.None;
            io._objectPosition = position;
            io._objectColor = Color.Gold;

            io.CreateText(text);

            return io;
        }

        /// <summary>
        /// Replaces the marker's graphics with a single text graphic at the anchor point.
        /// </summary>
        protected void CreateText(string text)
        {
            this.RemoveTempGraphic();
            this.RemoveCrosshair();
            this._tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawText(this._objectPosition.Translation, text);
            // FixedSize false lets the label scale with the zoom level instead of keeping a
            // constant screen size.
            _tempGraphicObjs[0].FixedSize = false;
        }


        public static IndicatorObject CreateIndicator_RefFrame(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.RefFrame;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateRefFrame();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_RSFrame(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.RSFrame;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateRSFrame();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_SearchVector(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.SearchVector;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateSearchVector();
            io.CreateSphereCrossHair(0.003);
            return io;
        }

        public static IndicatorObject CreateIndicator_ArrowAlongZ(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.ArrowAlongZ;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = false;

            io.CreateArrow();
            io.CreateSphereCrossHair(0.002);
            return io;
        }

        /// <summary>
        /// Only crosshair lines are drawn, each 2·objSize long. The main array stays empty, so
        /// Visible, ObjectColor and Topmost reads refer to nothing. Use ShowCrossHair and
        /// CrossHairColor instead.
        /// </summary>
        public static IndicatorObject CreateIndicator_SphereCrossHair(Matrix4 position, double objSize)
        {
            IndicatorObject io = new IndicatorObject();
            io._graphicControl = GetGraphicControl();
            io._graphicControl.Disposed += new EventHandler(io._graphicControl_Disposed);

            io._objectType = IndicatorObjectType.SphereCrossHair;
            io._objectPosition = position;
            io._objectSize = objSize;
            io._objectColor = Color.Blue;
            io._showCrossHair = true;

            io.CreateSphereCrossHair(objSize);
            return io;
        }

        /// <summary>
        /// Setting a new pose moves every main and crosshair graphic rigidly with the anchor. For
        /// example, with the old anchor translated to (1,0,0) and a graphic at (1,0,0.1), the local
        /// offset is (0,0,0.1). A new anchor at (2,0,0) then puts the graphic at (2,0,0.1).
        /// </summary>
        public Matrix4 Position
        {
            get
            {
                return _objectPosition;
            }
            set
            {
                // Near-equal poses are skipped, which avoids recomputing offsets for poses that
                // are the same up to rounding.
                if (!_objectPosition.AlmostEquals(value))
                {
                    Matrix4[] localPoses = new Matrix4[_tempGraphicObjs.Length];
                    Matrix4[] localPoses2 = new Matrix4[_tempGraphicCrossHair.Length];

                    // Offsets are computed as inverse(old anchor) × graphic matrix. This needs an
                    // invertible anchor, and it must happen before _objectPosition is overwritten.
                    for (int i = 0; i < _tempGraphicObjs.Length; i++)
                        localPoses[i] = _objectPosition.Inverse().Multiply(_tempGraphicObjs[i].Matrix);

                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                        localPoses2[i] = _objectPosition.Inverse().Multiply(_tempGraphicCrossHair[i].Matrix);

                    // From here each graphic's matrix is rebuilt as new anchor × its offset.
                    _objectPosition = value;

                    for (int i = 0; i < _tempGraphicObjs.Length; i++)
                        _tempGraphicObjs[i].Matrix = _objectPosition.Multiply(localPoses[i]);

                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                        _tempGraphicCrossHair[i].Matrix = _objectPosition.Multiply(localPoses2[i]);
                }
            }
        }

        /// <summary>
        /// Read-only. The name is assigned only when a sphere or an event box is drawn.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public RsActionInstruction RsActionInstrObject
        {
            get
            {
                return _rsActionInstrObject;
            }
            set
            {
                _rsActionInstrObject = value;
            }
        }

        /// <summary>
        /// Sets crosshair visibility directly, even while the marker itself is hidden. It does not
        /// affect a brush line that was already drawn with its own visibility.
        /// </summary>
        public bool ShowCrossHair
        {
            set
            {
                _showCrossHair = value;
                for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                {
                    _tempGraphicCrossHair[i].Visible = _showCrossHair;
                }
            }
            get
            {
                return _showCrossHair;
            }
        }

        /// <summary>
        /// A changed size redraws the shapes for the current type. Every Create method also removes
        /// the crosshair and does not redraw it, so after a resize the marker has no crosshair.
        /// </summary>
        public double ObjectSize
        {
            get
            {
                return _objectSize;
            }
            set
            {
                if (_objectSize != value)
                {
                    _objectSize = value;
                    switch (_objectType)
                    {
                        case IndicatorObjectType.None:
                        case IndicatorObjectType.Part:
                        case IndicatorObjectType.SphereCrossHair:
                            break;
                        case IndicatorObjectType.NormalTool:
                            CreateNormalTool();
                            break;
                        case IndicatorObjectType.FaceTool:
                            CreateFaceTool();
                            break;
                        case IndicatorObjectType.SideTool:
                            CreateSideTool();
                            break;
                        case IndicatorObjectType.Sphere:
                            CreateSphere();
                            break;
                        case IndicatorObjectType.Circle:
                            CreateCircle();
                            break;
                        // Plane markers are redrawn here as the translucent plane. Tagged event
                        // boxes made by the event factories have a fixed size and are kept.
                        case IndicatorObjectType.SquareFace:
                            if (_tempGraphicObjs.Length > 0 && _tempGraphicObjs[0] != null && ReferenceEquals(_tempGraphicObjs[0].Tag, this))
                                break;
                            CreateSquareFace();
                            break;
                        case IndicatorObjectType.RefFrame:
                            CreateRefFrame();
                            break;
                        case IndicatorObjectType.RSFrame:
                            CreateRSFrame();
                            break;
                        case IndicatorObjectType.SearchVector:
                            CreateSearchVector();
                            break;
                        case IndicatorObjectType.ArrowAlongZ:
                            CreateArrow();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The new colour is applied to every main graphic, so arrows with per-axis colours all end
        /// up in that one colour.
        /// </summary>
        public Color ObjectColor
        {
            get
            {
                return _objectColor;
            }
            set
            {
                if (_objectColor != value)
                {
                    _objectColor = value;
                    for (int i = 0; i < _tempGraphicObjs.Length; i++)
                        _tempGraphicObjs[i].Color = _objectColor;
                }
            }
        }

        public Color CrossHairColor
        {
            get
            {
                return _crosshairColor;
            }
            set
            {
                if (_crosshairColor != value)
                {
                    _crosshairColor = value;
                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                        _tempGraphicCrossHair[i].Color = _crosshairColor;
                }
            }
        }

        /// <summary>
        /// The getter reads the first main graphic only. The setter applies to main and crosshair
        /// graphics together.
        /// </summary>
        public bool Topmost
        {
            get
            {
                return _tempGraphicObjs.Length > 0 && _tempGraphicObjs[0] != null && _tempGraphicObjs[0].Topmost;
            }
            set
            {
                foreach (TemporaryGraphic t in _tempGraphicObjs)
                {
                    t.Topmost = value;
                }

                foreach (TemporaryGraphic t in _tempGraphicCrossHair)
                {
                    t.Topmost = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as Topmost. FixedSize true keeps a graphic's screen size constant while
        /// zooming.
        /// </summary>
        public bool FixedSize
        {
            get
            {
                return _tempGraphicObjs.Length > 0 && _tempGraphicObjs[0] != null && _tempGraphicObjs[0].FixedSize;

            }
            set
            {
                foreach (TemporaryGraphic t in _tempGraphicObjs)
                {
                    t.FixedSize = value;
                }

                foreach (TemporaryGraphic t in _tempGraphicCrossHair)
                {
                    t.FixedSize = value;
                }
            }
        }


        /// <summary>
        /// Removes all graphics from the view and refreshes it. The object can be reused afterwards
        /// by any Create path, because both arrays are left empty, not null.
        /// </summary>
        public void Remove()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            if (_graphicControl != null)
                _graphicControl.TemporaryGraphics.Update();
        }

        /// <summary>
        /// Draws the part through the temporary graphics in the indicator colour, at the given
        /// opacity.
        /// </summary>
        private void CreateFromPart(Part part, double opacity)
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];

            // The part's own colour is saved and then swapped for the indicator colour, because
            // DrawPart takes its colour from the part.
            Color color = part.Color;
            part.Color = _objectColor;

            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.
                DrawPart(part.Transform.GlobalMatrix, part, opacity);

            // The original colour is restored, so only the drawn copy keeps the indicator colour.
            part.Color = color;
        }

        /// <summary>
        /// Draws a tool symbol of a cone, a shaft cylinder and a box. For objSize 0.1: the cone has
        /// radius 0.0015625 and height 0.0125, the shaft radius 0.00625 and length 0.075, and the
        /// box is 0.05 × 0.0125 × 0.0125.
        /// </summary>
        private void CreateNormalTool()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[3];


            Matrix4[] objectPoses = new Matrix4[3];
            // The pose helper fills the three poses from the anchor. It reads _objectSize, so the
            // size must be current before this call.
            CalcNormalToolPositions(
                ref _objectPosition,
                ref objectPoses[0],
                ref objectPoses[1],
                ref objectPoses[2]
            );
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawCone(objectPoses[0],
                _objectSize / 64, _objectSize / 8, _objectColor);
            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.DrawCylinder(objectPoses[1], _objectSize / 16,
                _objectSize - _objectSize / 4, _objectColor);
            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.DrawBox(
                objectPoses[2],
                new Vector3(_objectSize / 2, _objectSize / 8, _objectSize / 8),
                _objectColor);
        }

        /// <summary>
        /// Same layout as the normal tool, but the end piece is a cylinder of radius objSize/4 and
        /// length objSize/8, the height of the cone it replaces. The poses come from
        /// CalcFaceToolPositions, which matches CalcNormalToolPositions.
        /// </summary>
        private void CreateFaceTool()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[3];


            Matrix4[] objectPoses = new Matrix4[3];
            CalcFaceToolPositions(
                ref _objectPosition,
                ref objectPoses[0],
                ref objectPoses[1],
                ref objectPoses[2]
            );
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawCylinder(objectPoses[0],
                _objectSize / 4, _objectSize / 8, _objectColor);
            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.DrawCylinder(objectPoses[1],
                _objectSize / 16, _objectSize - _objectSize / 4, _objectColor);
            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.DrawBox(
                objectPoses[2],
                new Vector3(_objectSize / 2, _objectSize / 8, _objectSize / 8),
                _objectColor);
        }

        /// <summary>
        /// Side-tool variant. The head cylinder has radius objSize/4 and length objSize/2, and the
        /// shaft is 3/8·objSize long. For objSize 0.08 that gives a head of radius 0.02 and length
        /// 0.04, and a shaft of length 0.03.
        /// </summary>
        private void CreateSideTool()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[3];
            Matrix4[] objectPoses = new Matrix4[3];
            CalcSideToolPositions(
                ref _objectPosition,
                ref objectPoses[0],
                ref objectPoses[1],
                ref objectPoses[2]);
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.
                DrawCylinder(objectPoses[0],
                    _objectSize / 4, _objectSize / 2, _objectColor);
            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.
                DrawCylinder(objectPoses[1],
                    _objectSize / 16, _objectSize - 5 * _objectSize / 8, _objectColor);
            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.
                DrawBox(objectPoses[2],
                    new Vector3(_objectSize / 2, _objectSize / 8, _objectSize / 8), _objectColor);
        }

        /// <summary>
        /// Draws a pickable sphere at the anchor point with radius _objectSize. The orientation of
        /// the anchor does not matter.
        /// </summary>
        private void CreateSphere()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];
            // eventnames
            PaintAddin.Count += 1;
            String countStr = (PaintAddin.Count).ToString();
            this.name = "SetBrush_" + countStr;
            //
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.
                DrawSphere(_objectPosition.Translation, _objectSize, _objectColor);
            // Pickable lets selection in the view hit this sphere. No Tag is set here, unlike the
            // event boxes.
            _tempGraphicObjs[0].Pickable = true;
        }

        /// <summary>
        /// Draws a circle of radius _objectSize in the anchor frame with line width 2, in the
        /// object colour.
        /// </summary>
        private void CreateCircle()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.
                DrawCircle(_objectPosition, _objectSize, 2, _objectColor);
        }

        /// <summary>
        /// Builds a square surface through a throwaway Part and draws it at 0.5 opacity. The part
        /// is never added to the station.
        /// </summary>
        private void CreateSquareFace()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            Part part = new Part();
            Matrix4 pose = _objectPosition;
            // The rectangle body starts at its local origin, so the pose is shifted by −size in X
            // and Y to centre it. For size 0.5 it spans −0.5 to 0.5 on both axes around the
            // anchor.
            pose.TranslateLocal(-_objectSize, -_objectSize, 0);
            
            // Sides are 2·size, so _objectSize acts as the half-width.
            Body face = Body.CreateSurfaceRectangle(Matrix4.Identity, 2.0 * _objectSize, 2.0 * _objectSize);
            
            part.Bodies.Add(face);
            part.Color = _objectColor;
            part.Transform.GlobalMatrix = pose;
            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawPart(part.Transform.GlobalMatrix,part,0.5);
        }

        /// <summary>
        /// Draws an axis-aligned solid box through a temporary Part at 0.9 opacity. It tags the box
        /// with this object so that a pick can be traced back to the marker.
        /// </summary>
        private void CreateSquareFaceAsEvents(Color color, EventObjectAxis eventAxis)
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            Part part = new Part();
            // A unique GUID name keeps the temporary part from clashing with any component already
            // in the station.
            string partName = System.Guid.NewGuid().ToString();
            part.Name = partName;

            // The part is added to the active station only while it is drawn, and removed again
            // below. The cast gives null when the active project is not a Station, so this method
            // requires an open station.
            Station station = Project.ActiveProject as Station;
            station.GraphicComponents.Add(part);

            Vector3 zeroRotationVector = new Vector3(Angle.ActiveMeasuringUnit.ConvertToSI(0),
                Angle.ActiveMeasuringUnit.ConvertToSI(0),
                Angle.ActiveMeasuringUnit.ConvertToSI(0));  // no rotation

            // The pose keeps only the anchor's translation. A zero rotation vector converts to
            // zero in any angle unit, so the box stays aligned with the world axes whatever the
            // anchor's orientation.
            Matrix4 pose = new Matrix4(_objectPosition.Translation, zeroRotationVector);

            Vector3 eventSize = new Vector3(0.04, 0.04, 0.002);

            // In each branch the offset is minus half of each box dimension, so a box placed from
            // its corner ends up centred on the anchor. For xAxis, (0.002, 0.02, 0.04) is offset
            // by (−0.001, −0.01, −0.02). The default eventSize above is always overwritten.
            if (eventAxis == EventObjectAxis.xAxis)
            {
                pose.TranslateLocal(-0.001, -0.01, -0.02);
                eventSize = new Vector3(0.002, 0.02, 0.04);
            }
            else if (eventAxis == EventObjectAxis.yAxis)
            {
                pose.TranslateLocal(-0.01, -0.001, -0.02);
                eventSize = new Vector3(0.02, 0.002, 0.04);
            }
            else
            {
                pose.TranslateLocal(-0.01, -0.02, -0.001);
                eventSize = new Vector3(0.02, 0.04, 0.002);
            }

            // The body is built with the shifted pose directly, so the part's own transform stays
            // at identity when it is drawn below.
            Body face = Body.CreateSolidBox(pose, eventSize);
            part.Bodies.Add(face);

            part.Color = color;
            part.PickingEnabled = true;

            // eventnames
            PaintAddin.Count += 1;
            String countStr = (PaintAddin.Count).ToString();
            this.name = "SetBrush_" + countStr;

            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawPart(part.Transform.GlobalMatrix, part, 0.9);
            // Tag carries this marker, so code handling a pick on the graphic can find its
            // IndicatorObject.
            _tempGraphicObjs[0].Tag = this;
            _tempGraphicObjs[0].Pickable = true;
            // The temporary graphic was made from the part while the part was in the station, and
            // the part is then taken out of the station again.
            station.GraphicComponents.Remove(part);
        }

        /// <summary>
        /// Draws a thin pickable box straight through the temporary graphics, with no Part
        /// involved. It records the chosen axis, names the marker and tags the box with this
        /// object.
        /// </summary>
        private void CreateSquareBoxFaceAsEvents(Color color, EventObjectAxis eventAxis)
        {
            RemoveTempGraphic();
            RemoveCrosshair();

            Vector3 zeroRotationVector = new Vector3(Angle.ActiveMeasuringUnit.ConvertToSI(0),
                Angle.ActiveMeasuringUnit.ConvertToSI(0),
                Angle.ActiveMeasuringUnit.ConvertToSI(0));  // no rotation

            Matrix4 pose = new Matrix4(_objectPosition.Translation, zeroRotationVector);

            Vector3 eventSize = new Vector3(0.04, 0.04, 0.002);

            // The boxes are 0.05 square and 0.004 thick along the chosen axis. Each offset is half
            // of each dimension, so the box is centred on the anchor, for example (−0.002, −0.025,
            // −0.025) for X.
            if (eventAxis == EventObjectAxis.xAxis)
            {
                this.ActiveEventObjectAxis = EventObjectAxis.xAxis;
                pose.TranslateLocal(-0.002, -0.025, -0.025);
                eventSize = new Vector3(0.004, 0.05, 0.05);
            }
            else if (eventAxis == EventObjectAxis.yAxis)
            {
                this.ActiveEventObjectAxis = EventObjectAxis.yAxis;
                pose.TranslateLocal(-0.025, -0.002, -0.025);
                eventSize = new Vector3(0.05, 0.004, 0.05);
            }
            else
            {
                this.ActiveEventObjectAxis = EventObjectAxis.zAxis;
                pose.TranslateLocal(-0.025, -0.025, -0.002);
                eventSize = new Vector3(0.05, 0.05, 0.004);
            }


            // eventnames
            PaintAddin.Count += 1;
            String countStr = (PaintAddin.Count).ToString();
            this.name = "SetBrush_" + countStr;

            _tempGraphicObjs = new TemporaryGraphic[1];
            // The colour argument is used here, not _objectColor, so the box can differ from the
            // stored colour until ObjectColor is set.
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawBox(pose,eventSize,color);
            _tempGraphicObjs[0].Tag = this;
            _tempGraphicObjs[0].Pickable = true;
        }


        /// <summary>
        /// Draws X, Y and Z arrows from the anchor in Tomato, Green and Blue. Each tip length comes
        /// from ArrowTipLength(0.005), which is 0.015.
        /// </summary>
        private void CreateRefFrame()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[3];

            Matrix4 m1 = _objectPosition;
            Matrix4 m2 = _objectPosition;

            m2.TranslateLocal(_objectSize, 0, 0);
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawArrow(m2.Translation,
                m1.Translation, ArrowTipLength(0.005), 5, Color.Tomato);
            m1 = _objectPosition;
            m2 = _objectPosition;
            // The Y arrow is drawn differently from the others: it runs from −size/8 to +size/4
            // along local Y, so it crosses the origin and is shorter than the X and Z arrows.
            m1.TranslateLocal(0, -_objectSize / 8, 0);
            m2.TranslateLocal(0, _objectSize / 4, 0);
            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.DrawArrow(m2.Translation,
                m1.Translation, ArrowTipLength(0.005), 5, Color.Green);
            m1 = _objectPosition;
            m2 = _objectPosition;
            m2.TranslateLocal(0, 0, _objectSize);
            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.DrawArrow(m2.Translation,
                m1.Translation, ArrowTipLength(0.005), 5, Color.Blue);
        }

        /// <summary>
        /// Uses the control's built-in frame graphic at the anchor, with axis length _objectSize
        /// and line width 3.
        /// </summary>
        private void CreateRSFrame()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.
                DrawFrame(_objectPosition, _objectSize, 3);
        }

        /// <summary>
        /// A single red arrow spanning _objectSize along the anchor's local X axis. Its end points
        /// are passed in the opposite order to CreateArrow's.
        /// </summary>
        private void CreateSearchVector()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            Matrix4 m1 = _objectPosition;
            Matrix4 m2 = _objectPosition;
            _tempGraphicObjs = new TemporaryGraphic[1];
            m1.TranslateLocal(_objectSize, 0, 0);
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.
                DrawArrow(m2.Translation, m1.Translation, ArrowTipLength(0.005), 5, Color.Red);
        }

        /// <summary>
        /// A single arrow spanning _objectSize along the anchor's local Z axis, in the object
        /// colour.
        /// </summary>
        private void CreateArrow()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            Matrix4 m1 = _objectPosition;
            Matrix4 m2 = _objectPosition;
            m2.TranslateLocal(0, 0, _objectSize);
            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.
                DrawArrow(m2.Translation, m1.Translation, ArrowTipLength(0.005), 5, this._objectColor);
        }

        /// <summary>
        /// Three lines of length 2·size through the anchor along its local axes, with width 4 and
        /// the crosshair colour. They start visible only when _showCrossHair is true.
        /// </summary>
        private void CreateSphereCrossHair(double size)
        {
            RemoveCrosshair();
            _tempGraphicCrossHair = new TemporaryGraphic[3];
            Matrix4 m1 = _objectPosition;
            Matrix4 m2 = _objectPosition;
            m1.TranslateLocal(size, 0, 0);
            m2.TranslateLocal(-size, 0, 0);
            _tempGraphicCrossHair[0] = _graphicControl.TemporaryGraphics.
                DrawLine(m1.Translation, m2.Translation, 4, this._crosshairColor);
            _tempGraphicCrossHair[0].Visible = this._showCrossHair;
            m1 = _objectPosition;
            m2 = _objectPosition;
            m1.TranslateLocal(0, size, 0);
            m2.TranslateLocal(0, -size, 0);
            _tempGraphicCrossHair[1] = _graphicControl.TemporaryGraphics.
                DrawLine(m1.Translation, m2.Translation, 4, this._crosshairColor);
            _tempGraphicCrossHair[1].Visible = this._showCrossHair;
            m1 = _objectPosition;
            m2 = _objectPosition;
            m1.TranslateLocal(0, 0, size);
            m2.TranslateLocal(0, 0, -size);
            _tempGraphicCrossHair[2] = _graphicControl.TemporaryGraphics.
                DrawLine(m1.Translation, m2.Translation, 4, this._crosshairColor);
            _tempGraphicCrossHair[2].Visible = this._showCrossHair;
        }

        /// <summary>
        /// Draws one white line of length size along local Z from the anchor. Its visibility
        /// follows _showCrossHair and not the crosshair colour.
        /// </summary>
        private void CreateArrowCrossHair(double size)
        {
            RemoveCrosshair();
            _tempGraphicCrossHair = new TemporaryGraphic[1];
            double length = size;
            Matrix4 m1 = _objectPosition;
            Matrix4 m2 = _objectPosition;
            m2.TranslateLocal(0, 0, length);
            _tempGraphicCrossHair[0] = _graphicControl.TemporaryGraphics.
                DrawLine(m1.Translation, m2.Translation, 4, Color.White);
            _tempGraphicCrossHair[0].Visible = this._showCrossHair;
        }

        /// <summary>
        /// The tip length is three times the width, but never below 0.004. For example, 0.005 gives
        /// 0.015, and 0.001 gives 0.003, which is raised to 0.004.
        /// </summary>
        private double ArrowTipLength(double ArrowWidth)
        {
            double Lt = 3 * ArrowWidth;
            if (Lt < 0.004)
                Lt = 0.004;
            return Lt;
        }

        /// <summary>
        /// Rebuilds the event box around the current anchor with a new axis and colour. This
        /// requires at least one main graphic, because element 0 is deleted without a check.
        /// </summary>
        public bool ChangeIndicatorObjectAxis(Color eventColor, EventObjectAxis objAxis)
        {
            // Delete removes the graphic itself. The new one-slot array holds null, so the
            // RemoveTempGraphic inside the rebuild skips it.
            _tempGraphicObjs[0].Delete();
            _tempGraphicObjs = new TemporaryGraphic[1];
            CreateSquareBoxFaceAsEvents(eventColor, objAxis);
            return true;
        }

        /// <summary>
        /// Same as the overload above, but the box is also moved to position, and it returns false
        /// without change when nothing is drawn. The anchor is assigned directly, not through
        /// Position, because the old graphic is being replaced rather than moved.
        /// </summary>
        public bool ChangeIndicatorObjectAxis(Color eventColor, EventObjectAxis objAxis, Matrix4 position)
        {
            if (_tempGraphicObjs.Length > 0)
            {
                _tempGraphicObjs[0].Delete();
                _tempGraphicObjs = new TemporaryGraphic[1];
                this._objectPosition = position;
                CreateSquareBoxFaceAsEvents(eventColor, objAxis);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the three tool poses: the cone sits objSize/8 back along the anchor's Z axis. The
        /// shaft frame is turned 180° about local X and starts objSize/8 along its own Z. The box
        /// sits 3/4·objSize further along and is shifted −objSize/16 in local X and Y.
        /// </summary>
        private void CalcNormalToolPositions(ref Matrix4 Position,
            ref Matrix4 m1, ref Matrix4 m2, ref Matrix4 m3)
        {
            m1 = Position;
            m1.TranslateLocal(0, 0, -_objectSize / 8);
            m2 = Position;
            // Negating both the Y and Z axis columns is a half turn about X. It keeps the frame
            // right-handed and points the shaft's local Z the other way.
            m2.y = Reverse(_objectPosition.y);
            m2.z = Reverse(_objectPosition.z);
            m2.TranslateLocal(0, 0, _objectSize / 8);
            // The box pose starts from the turned shaft frame, so its offsets run along the
            // reversed Z.
            m3 = m2;
            m3.TranslateLocal(0, 0, _objectSize - _objectSize / 4);
            m3.TranslateLocal(0, -_objectSize / 16, 0);
            m3.TranslateLocal(-_objectSize / 16, 0, 0);
        }



        /// <summary>
        /// Side-tool poses. The head sits objSize/2 back along Z, and the turned shaft frame starts
        /// objSize/2 along its own Z. The box sits a further 3/8·objSize along, matching the
        /// shorter shaft drawn in CreateSideTool.
        /// </summary>
        private void CalcSideToolPositions(ref Matrix4 Position,
            ref Matrix4 m1, ref Matrix4 m2, ref Matrix4 m3)
        {
            m1 = Position;
            m1.TranslateLocal(0, 0, -_objectSize / 2);
            m2 = Position;
            m2.y = Reverse(_objectPosition.y);
            m2.z = Reverse(_objectPosition.z);
            m2.TranslateLocal(0, 0,
                _objectSize / 2);
            m3 = m2;
            m3.TranslateLocal(0, 0, _objectSize - 5 * _objectSize / 8);
            m3.TranslateLocal(0, -_objectSize / 16, 0);
            m3.TranslateLocal(-_objectSize / 16, 0, 0);
        }


        /// <summary>
        /// Face-tool poses. The arithmetic is the same as for the normal tool, so the face cylinder
        /// takes the cone's place.
        /// </summary>
        private void CalcFaceToolPositions(ref Matrix4 Position,
            ref Matrix4 m1, ref Matrix4 m2, ref Matrix4 m3)
        {
            m1 = Position;
            m1.TranslateLocal(0, 0, -_objectSize / 8);
            m2 = Position;
            m2.y = Reverse(_objectPosition.y);
            m2.z = Reverse(_objectPosition.z);
            m2.TranslateLocal(0, 0, _objectSize / 8);
            m3 = m2;
            m3.TranslateLocal(0, 0, _objectSize - _objectSize / 4);
            m3.TranslateLocal(0, -_objectSize / 16, 0);
            m3.TranslateLocal(-_objectSize / 16, 0, 0);
        }


        /// <summary>
        /// Returns the graphic control of the first document window that shows one, or null if
        /// there is none. Every factory subscribes to its Disposed event straight away, so they
        /// require an open graphics document.
        /// </summary>
        private static GraphicControl GetGraphicControl()
        {
            foreach (Window w in UIEnvironment.Windows)
            {
                if (w.Control is GraphicControl && w is DocumentWindow)
                {
                    return (GraphicControl)w.Control;
                }
            }
            return null;
        }

        /// <summary>
        /// When the view closes, the graphics are dropped and the control is cleared. Remove then
        /// skips the refresh, and because both arrays are left empty, later removals have nothing
        /// to reach through the null control.
        /// </summary>
        private void _graphicControl_Disposed(object sender, EventArgs e)
        {
            this.RemoveTempGraphic();
            this.RemoveCrosshair();
            this._graphicControl = null;
        }

        //Helper method for tool creation.
        private Vector4 Reverse(Vector4 v)
        {
            // Negates the direction part of an axis column and keeps w. For a direction column w
            // is 0, so the result is the same axis pointing the opposite way.
            Vector4 newv = new Vector4(-v.x, -v.y, -v.z, v.w);
            return newv;
        }

        /// <summary>
        /// Replaces all graphics with one line of width 10 between two world points. The line is
        /// stored in the crosshair array, so ShowCrossHair and CrossHairColor control it, and it
        /// starts hidden unless the crosshair flag is set.
        /// </summary>
        public void BrushEvents(Vector3 startpt, Vector3 endpt, Color color)
        {
            this.RemoveTempGraphic();
            this.RemoveCrosshair();
            this._tempGraphicCrossHair = new TemporaryGraphic[1];
            this._tempGraphicCrossHair[0] = this._graphicControl.TemporaryGraphics.DrawLine(startpt, endpt, 10d, color);
            this._tempGraphicCrossHair[0].Visible = this._showCrossHair;
        }

        /// <summary>
        /// Takes each main graphic out of the control's collection and leaves an empty array. The
        /// graphics themselves are not deleted, which only Dispose does.
        /// </summary>
        private void RemoveTempGraphic()
        {
            for (int i = 0; i < _tempGraphicObjs.Length; i++)
            {
                if (_tempGraphicObjs[i] != null)
                {
                    try
                    {
                        // An empty collection is skipped, which avoids removing from a collection
                        // that has already been cleared.
                        if (_graphicControl.TemporaryGraphics.Count > 0)
                            _graphicControl.TemporaryGraphics.Remove(_tempGraphicObjs[i]);
                    }
                    finally
                    {
                        // The slot is cleared in finally, so a Remove that throws still leaves no
                        // reference behind before the exception propagates.
                        _tempGraphicObjs[i] = null;
                    }
                }
            }
            // An empty array, not null, keeps every loop over this field valid.
            _tempGraphicObjs = new TemporaryGraphic[0];
        }

        /// <summary>
        /// Same removal pattern as RemoveTempGraphic, for the crosshair or brush-line graphics.
        /// </summary>
        private void RemoveCrosshair()
        {
            for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
            {
                if (_tempGraphicCrossHair[i] != null)
                {
                    try
                    {
                        if (_graphicControl.TemporaryGraphics.Count > 0)
                            _graphicControl.TemporaryGraphics.Remove(_tempGraphicCrossHair[i]);
                    }
                    finally
                    {
                        _tempGraphicCrossHair[i] = null;
                    }
                }
            }
            _tempGraphicCrossHair = new TemporaryGraphic[0];
        }

        /// <summary>
        /// Setting this value only records it. It does not redraw the box;
        /// ChangeIndicatorObjectAxis does that.
        /// </summary>
        public EventObjectAxis ActiveEventObjectAxis
        {
            get
            {
                return _activeEventAxis;
            }
            set
            {
                this._activeEventAxis = value;
            }
        }

        /// <summary>
        /// Public entry point for cleanup. SuppressFinalize tells the runtime not to run a
        /// finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs once, guarded by _disposed. Each graphic is removed from the view when the control
        /// is still alive, then deleted. Both arrays end as null, so properties that loop over them
        /// cannot be used after disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                for (int i = 0; i < _tempGraphicObjs.Length; i++)
                {
                    if (_tempGraphicObjs[i] != null)
                    {
                        try
                        {
                            if (_graphicControl != null && _graphicControl.TemporaryGraphics.Count > 0)
                                _graphicControl.TemporaryGraphics.Remove(_tempGraphicObjs[i]);
                        }
                        finally
                        {
                            // Delete runs in finally, so each graphic is deleted even if removing
                            // it from the collection throws.
                            _tempGraphicObjs[i].Delete();
                            _tempGraphicObjs[i] = null;
                        }
                    }
                }
                _tempGraphicObjs = null;

                if (_tempGraphicCrossHair != null)
                {
                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                    {
                        if (_tempGraphicCrossHair[i] != null)
                        {
                            try
                            {
                                if (_graphicControl != null && _graphicControl.TemporaryGraphics.Count > 0)
                                    _graphicControl.TemporaryGraphics.Remove(_tempGraphicCrossHair[i]);
                            }
                            finally
                            {
                                _tempGraphicCrossHair[i].Delete();
                                _tempGraphicCrossHair[i] = null;
                            }
                        }
                    }
                }
                _tempGraphicCrossHair = null;
                if (_graphicControl != null)
                    _graphicControl.Disposed -= new EventHandler(_graphicControl_Disposed);
                _disposed = true;
            }
        }
    }
}
