/*
 * Builds and manages sets of temporary 3D graphics in the station's graphic view that mark a pose:
 * tool shapes, spheres, circles, frames, arrows, square planes, part copies, text labels, event
 * boxes and brush lines. Static factories find the document window's GraphicControl, subscribe to
 * its Disposed event, store type, pose, size and color, then call a private builder that discards
 * the current graphics and draws new ones; most factories then add a small three-line crosshair.
 * Main graphics and crosshair lines live in two separate arrays. Position moves each graphic by
 * its offset from the old pose, and ObjectSize redraws by type. Color, visibility, Topmost and
 * FixedSize are pushed onto the stored graphics. Remove, Dispose and the control's Disposed event
 * take the graphics out of the control.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using System.Drawing;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// This object contains all temporary graphics objects needed to draw
    /// its object in the GraphicControl. It handles all visualization of its
    /// object such as changing the location and visibility.
    /// </summary>
    public class IndicatorObject
    {
        /// <summary>
        /// Stored in _objectType by the factories; the ObjectSize setter switches on it to pick the
        /// builder that redraws the graphics. CreateEventPathColor reuses FaceTool and
        /// CreateIndicator_BoxEvent reuses SquareFace rather than having values of their own.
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
            SphereCrossHair = 12,
        };

        /// <summary>
        /// Only stored and returned through ActiveEventObjectAxis; the event box builder takes the
        /// library Axis type instead of this enum.
        /// </summary>
        public enum EventObjectAxis
        {
            xAxis = 0,
            yAxis = 1,
            zAxis = 2
        };

        /// <summary>
        /// Set by the factories or the two-argument constructor and set to null by the Disposed
        /// handler; every builder draws through its TemporaryGraphics collection.
        /// </summary>
        private GraphicControl _graphicControl;
        /// <summary>
        /// Main graphics of the indicator. It starts as an empty array so the loops in the
        /// properties and remove helpers run zero times before anything is drawn. Each builder
        /// replaces it with a new array of one or three elements, and Dispose sets it to null.
        /// </summary>
        private TemporaryGraphic[] _tempGraphicObjs = new TemporaryGraphic[0];
        /// <summary>
        /// Crosshair lines, three from CreateSphereCrossHair, or after BrushEvents the single brush
        /// line. Moved by Position and recolored by CrossHairColor. They show only while
        /// _showCrossHair is set.
        /// </summary>
        private TemporaryGraphic[] _tempGraphicCrossHair = new TemporaryGraphic[0];
        private TemporaryGraphic _tempGraphicText;
        private IndicatorObjectType _objectType;
        /// <summary>
        /// Reference pose of the indicator. Builders place their shapes relative to it, and the
        /// Position setter treats it as the old frame when it moves existing graphics.
        /// </summary>
        private Matrix4 _objectPosition;
        /// <summary>
        /// Scale every size-based builder derives from; its role depends on the type, for example
        /// the length of a frame axis or half the side of the square face.
        /// </summary>
        private double _objectSize;
        private Color _objectColor = Color.Green;
        /// <summary>
        /// Crosshair lines are created with this as their visibility, and the Visible setter shows
        /// them only when this is also true.
        /// </summary>
        private bool _showCrossHair = false;
        private Color _crosshairColor = Color.White;
        private RsActionInstruction _rsActionInstrObject;
        private EventObjectAxis _activeEventAxis;
        /// <summary>
        /// Empty unless the event box builder has run, which sets it from the shared counter.
        /// </summary>
        string name = string.Empty;
        /// <summary>
        /// Guards Dispose so that a second call does nothing.
        /// </summary>
        private bool _disposed = false;
        protected double _objectRadius;

        /// <summary>
        /// Initializes a new instance of the IndicatorObject class
        /// </summary>
        public IndicatorObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the IndicatorObject class
        /// </summary>
        /// <param name="gc">The GraphicControl that owns this object</param>
        /// <param name="tempGraphics">The TemporaryGraphics that comprises this indicator</param>
        public IndicatorObject(GraphicControl gc, TemporaryGraphic[] tempGraphics)
        {
            // The arrays are reset and the pose starts at identity, so a later Position assignment
            // carries graphics drawn around the identity frame to the requested pose, which
            // CreateArrowFrameIndicator relies on.
            _tempGraphicObjs = new TemporaryGraphic[0];
            _tempGraphicCrossHair = new TemporaryGraphic[0];
            _objectPosition = Matrix4.Identity;

            // Only the control is checked; tempGraphics is stored as given. Unlike the static
            // factories, this constructor does not subscribe to the control's Disposed event and
            // draws no crosshair.
            if (gc == null)
            {
                throw new ArgumentException("Graphic control can not be null!");
            }

            _tempGraphicObjs = tempGraphics;
            _graphicControl = gc;
        }

        /// <summary>
        /// Create an IndicatorObject from a temporary graphic
        /// </summary>
        /// <param name="tempGraphic">Temporary graphic</param>
        /// <returns>An IndicatorObject of the temporary graphic</returns>
        static public IndicatorObject CreateIndicator_FromIndicator(TemporaryGraphic tempGraphic)
        {
            // Wraps a graphic that is already drawn: pose and color are read back from it, and
            // type None keeps the ObjectSize setter from redrawing it.
            IndicatorObject Indicator = new IndicatorObject();
            
            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            // Subscribing lets the indicator drop its graphics when the view's control is
            // disposed. GetGraphicControl must find an open document window with a graphic
            // control, since its result is used at once here.
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);
            
            // Setup
            Indicator._objectType = IndicatorObjectType.None;
            Indicator._objectPosition = tempGraphic.Matrix;
            Indicator._objectSize = 0.0;
            Indicator._objectColor = tempGraphic.Color;
            Indicator._showCrossHair = false;

            Indicator._tempGraphicObjs = new TemporaryGraphic[1];
            Indicator._tempGraphicObjs[0] = tempGraphic;

            // Adds crosshair lines reaching 0.003 from the pose along each local axis. They start
            // hidden because _showCrossHair is false.
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Used only for changing indicator color
        /// </summary>
        /// <param name="color">Indicator object color.</param>
        internal void IndicatorObjectColor(Color color)
        {
            // Only the field changes; existing graphics keep their color until a builder draws
            // them again, whereas ObjectColor recolors them at once.
            _objectColor = color;
        }

        /// <summary>
        /// Show/hide the indicators.
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                // Visibility is read from the first main graphic alone. With no main graphics, as
                // for a crosshair-only or brush indicator, it reads false.
                return (_tempGraphicObjs != null && _tempGraphicObjs.Length > 0)
                    ? _tempGraphicObjs[0].Visible : false;
            }
            set
            {
                // Nothing happens when there are no main graphics or the first one already has the
                // requested state. A crosshair-only indicator is therefore shown and hidden
                // through ShowCrossHair, not here.
                if (_tempGraphicObjs != null && _tempGraphicObjs.Length > 0
                                            && _tempGraphicObjs[0].Visible != value)
                {
                    foreach (TemporaryGraphic g in _tempGraphicObjs)
                        g.Visible = value;

                    if (_tempGraphicCrossHair != null && _tempGraphicCrossHair.Length > 0)
                    {
                        // A line becomes visible only when both the new value and the crosshair
                        // flag are true; Visible = true with ShowCrossHair false keeps the lines
                        // hidden.
                        foreach (TemporaryGraphic tg in _tempGraphicCrossHair)
                            tg.Visible = value && _showCrossHair;
                    }
                }
            }
        }

        /// <summary>
        /// Create an IndicatorObject of Part
        /// </summary>
        /// <returns>An IndicatorObject of Part</returns>
        static public IndicatorObject CreateIndicator_FromPart(Part part, double opacity)
        {
            // The pose comes from the part's global matrix and opacity is passed on to DrawPart.
            // The overload below differs only in taking the color from the caller instead of blue.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.Part;
            Indicator._objectPosition = part.Transform.GlobalMatrix;
            Indicator._objectSize = 0.0;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            // This must follow the color assignment, because CreateFromPart paints the part in
            // _objectColor while drawing it.
            Indicator.CreateFromPart(part, opacity);
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Builds a three-arrow axis frame around the identity pose and then moves it to position;
        /// it adds no crosshair.
        /// </summary>
        static public IndicatorObject CreateArrowFrameIndicator(GraphicControl gc, Matrix4 position, double objSize)
        {
            if (gc == null)
            {
                throw new ArgumentException("Graphic control can not be null!");
            }
          
            // Each arrow runs from the end of an axis of length objSize back to the origin: x
            // tomato, y green, z blue. The values 0.015 and 5.0 are the same ones CreateRefFrame
            // reaches through ArrowTipLength(0.005).
            TemporaryGraphic[] tempGraphicObjs = new TemporaryGraphic[3];

            Matrix4 originFrame = Matrix4.Identity;
            Matrix4 axisEndFrame = Matrix4.Identity;
            axisEndFrame.TranslateLocal(objSize, 0.0, 0.0);
            tempGraphicObjs[0] = gc.TemporaryGraphics.DrawArrow(axisEndFrame.Translation, originFrame.Translation,
                                                    0.015, 5.0, Color.Tomato);

            originFrame = Matrix4.Identity;
            axisEndFrame = Matrix4.Identity;
            axisEndFrame.TranslateLocal(0.0, objSize, 0.0);
            tempGraphicObjs[1] = gc.TemporaryGraphics.DrawArrow(axisEndFrame.Translation, originFrame.Translation,
                                                    0.015, 5.0, Color.Green);

            originFrame = Matrix4.Identity;
            axisEndFrame = Matrix4.Identity;
            axisEndFrame.TranslateLocal(0.0, 0.0, objSize);
            tempGraphicObjs[2] = gc.TemporaryGraphics.DrawArrow(axisEndFrame.Translation, originFrame.Translation,
                                                    0.015, 5.0, Color.Blue);

            IndicatorObject Indicator = new IndicatorObject(gc, tempGraphicObjs);
            // The constructor set the pose to identity, so this goes through the Position setter
            // and moves every arrow by position. If position almost equals identity, the arrows
            // are left where they were drawn.
            Indicator.Position = position;

            return Indicator;
        }

        /// <summary>
        /// Create an event path painter
        /// </summary>
        /// <returns>An IndicatorObject</returns>
        static public IndicatorObject CreateEventPathColor(Vector3 startpt, Vector3 endpt, Color color)
        {
            // Draws a brush line between two points; the tool shape it builds first is replaced by
            // BrushEvents.
            IndicatorObject Indicator = new IndicatorObject();
            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.FaceTool;
            Indicator._objectSize = 10.0;
            Indicator._objectColor = Color.FromArgb(150, Color.Teal);
            Indicator._showCrossHair = false;
            // _objectPosition has not been assigned here, so the side tool is built from the
            // field's default value before BrushEvents removes it.
            Indicator.CreateSideTool();
            // Leaves only a 10-wide line from startpt to endpt in the crosshair array. It starts
            // hidden because _showCrossHair is false, so ShowCrossHair = true is what reveals it.
            Indicator.BrushEvents(startpt, endpt, color);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of Part with specific selection color
        /// </summary>
        /// <returns>An IndicatorObject of Part</returns>
        static public IndicatorObject CreateIndicator_FromPart(Part part, double opacity, Color indicatorColor)
        {
            // Same steps as the blue Part factory, but the caller chooses the color the part copy
            // is painted in.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.Part;
            Indicator._objectPosition = part.Transform.GlobalMatrix;
            Indicator._objectSize = 0.0;
            Indicator._objectColor = indicatorColor;
            Indicator._showCrossHair = false;
            Indicator.CreateFromPart(part, opacity);
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of NormalTool
        /// </summary>
        /// <returns>An IndicatorObject of NormalTool</returns>
        static public IndicatorObject CreateIndicator_NormalTool(Matrix4 position, double objSize)
        {
            // The teal color has alpha 150 of 255. The tool is drawn around the given pose with
            // three shapes scaled from objSize.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.NormalTool;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.FromArgb(150, Color.Teal);
            Indicator._showCrossHair = false;
            // CreateNormalTool reads _objectPosition and _objectSize, so both must be assigned
            // before this call.
            Indicator.CreateNormalTool();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Same steps as the normal tool factory, but the first shape is a wide cylinder instead of
        /// a cone.
        /// </summary>
        static public IndicatorObject CreateIndicator_FaceTool(Matrix4 position, double objSize)
        {
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.FaceTool;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.FromArgb(150, Color.Teal);
            Indicator._showCrossHair = false;
            Indicator.CreateFaceTool();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Same steps as the normal tool factory, with the longer offsets and shaft of the side
        /// tool layout.
        /// </summary>
        static public IndicatorObject CreateIndicator_SideTool(Matrix4 position, double objSize)
        {
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.SideTool;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.FromArgb(150, Color.Teal);
            Indicator._showCrossHair = false;
            Indicator.CreateSideTool();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of Sphere
        /// </summary>
        /// <returns>An IndicatorObject of Sphere</returns>
        static public IndicatorObject CreateIndicator_Sphere(Matrix4 position, double objSize)
        {
            // Blue sphere at the pose's translation, sized by objSize; the overload below takes
            // the color from the caller.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);


            // Setup
            Indicator._objectType = IndicatorObjectType.Sphere;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            // The sphere ignores the pose's rotation and is made pickable by the builder.
            Indicator.CreateSphere();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of Sphere with specific indicatorColor
        /// </summary>
        /// <returns>An IndicatorObject of Sphere</returns>
        static public IndicatorObject CreateIndicator_Sphere(Matrix4 position, double objSize, Color indicatorColor)
        {
            // Same as the blue sphere factory apart from the color.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);


            // Setup
            Indicator._objectType = IndicatorObjectType.Sphere;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = indicatorColor;
            Indicator._showCrossHair = false;
            Indicator.CreateSphere();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of Circle
        /// </summary>
        /// <returns>An IndicatorObject of Circle</returns>
        static public IndicatorObject CreateIndicator_Circle(Matrix4 position, double objSize)
        {
            // Blue circle drawn with the whole pose matrix and objSize.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.Circle;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            Indicator.CreateCircle();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of SquareFace
        /// </summary>
        /// <returns>An IndicatorObject of Square face</returns>
        static public IndicatorObject CreateGridReferenceplane(Matrix4 position, double objSize)
        {
            // A half-transparent square of side 2 × objSize built around the pose. Its type
            // SquareFace is shared with event boxes, which the ObjectSize setter tells apart by
            // the graphic's Tag.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.SquareFace;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            Indicator.CreateSquareFace();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of an event box
        /// </summary>
        /// <returns>An IndicatorObject of an event box</returns>
        static public IndicatorObject CreateIndicator_BoxEvent(Matrix4 position, double objSize, Color color, Axis eventObjectAxis)
        {
            // No crosshair is added here. objSize is stored, but the box dimensions are fixed
            // inside the builder.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.SquareFace;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = color;
            Indicator._showCrossHair = false;
            // color is used for the box and also kept as _objectColor, so ObjectColor reads it
            // back.
            Indicator.CreateSquareBoxFaceAsEvents(color, eventObjectAxis);

            return Indicator;
        }

        /// <summary>
        /// Crate an IndicatorObject of Text
        /// </summary>
        /// <returns>An IndicatorObject of Text</returns>
        static public IndicatorObject CreateIndicator_Text(Matrix4 position, string text)
        {
            // No size and no crosshair; type None keeps ObjectSize from touching the label.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.None;
            Indicator._objectPosition = position;
            Indicator._objectColor = Color.Gold;
            Indicator.CreateText(text);

            return Indicator;
        }

        protected void CreateText(string text)
        {
            // Clearing first means a second call replaces the label instead of adding another one
            // beside it.
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];

            // Only the translation is used, so the label ignores the pose's rotation. FixedSize is
            // switched off here, and the FixedSize property can turn it back on.
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawText(_objectPosition.Translation,
                                                                text);
            _tempGraphicObjs[0].FixedSize = false;
        }


        /// <summary>
        /// Create an IndicatorObject of RefFrame
        /// </summary>
        /// <returns>An IndicatorObject of RefFrame</returns>
        static public IndicatorObject CreateIndicator_RefFrame(Matrix4 position, double objSize)
        {
            // Blue type with three fixed-color arrows; their colors come from the builder, not
            // from _objectColor.
            IndicatorObject Indicator = new IndicatorObject();


            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);


            // Setup
            Indicator._objectType = IndicatorObjectType.RefFrame;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            Indicator.CreateRefFrame();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of RSFrame
        /// </summary>
        /// <returns>An IndicatorObject of RSFrame</returns>
        static public IndicatorObject CreateIndicator_RSFrame(Matrix4 position, double objSize)
        {
            // A single library frame graphic at the pose, plus the usual crosshair.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);


            // Setup
            Indicator._objectType = IndicatorObjectType.RSFrame;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            Indicator.CreateRSFrame();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }
                      
        /// <summary>
        /// Create an IndicatorObject of SearchVector
        /// </summary>
        /// <returns>An IndicatorObject of SearchVector</returns>
        static public IndicatorObject CreateIndicator_SearchVector(Matrix4 position, double objSize)
        {
            // One red arrow leaving the pose along local x, plus the crosshair.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.SearchVector;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            Indicator.CreateSearchVector();
            Indicator.CreateSphereCrossHair(0.003);

            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of ArrowAlongZ
        /// </summary>
        /// <returns>An IndicatorObject of ArrowAlongZ</returns>
        static public IndicatorObject CreateIndicator_ArrowAlongZ(Matrix4 position, double objSize)
        {
            // One arrow in the indicator color that points at the pose from along its local z.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.ArrowAlongZ;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            Indicator._showCrossHair = false;
            Indicator.CreateArrow();
            // This type gets a smaller crosshair, reaching 0.002 instead of 0.003 from the pose on
            // each axis.
            Indicator.CreateSphereCrossHair(0.002);
            return Indicator;
        }

        /// <summary>
        /// Create an IndicatorObject of Vector cross-hair
        /// </summary>
        /// <returns>An IndicatorObject of Vector cross-hair</returns>
        static public IndicatorObject CreateIndicator_SphereCrossHair(Matrix4 position, double objSize)
        {
            // objSize becomes the crosshair half-length and the crosshair is the whole indicator.
            // There are no main graphics, so Visible reads false and cannot show it, and
            // ObjectSize changes redraw nothing.
            IndicatorObject Indicator = new IndicatorObject();

            // Get graphic control
            Indicator._graphicControl = IndicatorObject.GetGraphicControl();
            Indicator._graphicControl.Disposed +=
                new EventHandler(Indicator._graphicControl_Disposed);

            // Setup
            Indicator._objectType = IndicatorObjectType.SphereCrossHair;
            Indicator._objectPosition = position;
            Indicator._objectSize = objSize;
            Indicator._objectColor = Color.Blue;
            // Unlike the other factories, the crosshair starts visible.
            Indicator._showCrossHair = true;
            Indicator.CreateSphereCrossHair(objSize);

            return Indicator;
        }

        /// <summary>
        /// Get and Set the matrix for this Indicator.
        /// </summary>
        public Matrix4 Position
        {
            get
            {
                return _objectPosition;
            }
            set
            {
                // AlmostEquals skips tiny changes, so a pose within tolerance leaves both the
                // graphics and the stored pose untouched.
                if (!_objectPosition.AlmostEquals(value))
                {

                    // Caluclate relative position
                    Matrix4[] relativeMatrices = new Matrix4[_tempGraphicObjs.Length];
                    Matrix4[] relativeCrossHairMatrices = new Matrix4[_tempGraphicCrossHair.Length];

                    // Offsets are inverse(old pose) × graphic matrix and must be taken before the
                    // pose is replaced. Example with no rotation: old pose at (1,0,0) and a
                    // graphic at (1.5,0,0) give an offset of (0.5,0,0), and a new pose at (2,0,0)
                    // then puts the graphic at (2.5,0,0).
                    for (int i = 0; i < _tempGraphicObjs.Length; i++)
                    {
                        relativeMatrices[i] = _objectPosition.Inverse().Multiply(_tempGraphicObjs[i].Matrix);
                    }
                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                    {
                        relativeCrossHairMatrices[i] = _objectPosition.Inverse().Multiply(_tempGraphicCrossHair[i].Matrix);
                    }

                    // Set position of indicator
                    _objectPosition = value;

                    // Set position of each indicator
                    for (int i = 0; i < _tempGraphicObjs.Length; i++)
                    {
                        // Applying new pose × offset keeps each shape's placement and rotation
                        // relative to the indicator without redrawing it.
                        _tempGraphicObjs[i].Matrix = _objectPosition.Multiply(relativeMatrices[i]);
                    }

                    // Crosshair lines, including a BrushEvents line, move the same way as the main
                    // graphics.
                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                    {
                        _tempGraphicCrossHair[i].Matrix = _objectPosition.Multiply(relativeCrossHairMatrices[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the SetBrush_ name set by the event box builder, or an empty string for other
        /// indicators.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Get and Set the RsActionInstruction for this Indicator.
        /// </summary>
        public RsActionInstruction RsActionInstrObject
        {
            // Stored for callers only; nothing in this class reads it.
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
        /// Get and set show cross hair for this Indicator.
        /// </summary>
        public bool ShowCrossHair
        {
            get
            {
                return _showCrossHair;
            }
            set
            {
                // Each crosshair line is set directly, whatever the main graphics' visibility.
                // This also shows or hides the BrushEvents line, which lives in the same array.
                _showCrossHair = value;
                for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                {
                    _tempGraphicCrossHair[i].Visible = _showCrossHair;
                }
            }
        }

        /// <summary>
        /// Get and set object size of this Indicator.
        /// </summary>
        public double ObjectSize
        {
            get
            {
                return _objectSize;
            }
            set
            {
                // Only a real change redraws. Each builder also clears the crosshair lines through
                // RemoveCrosshair, and this setter does not draw them again, so after a resize the
                // indicator has no crosshair.
                if (_objectSize != value)
                {
                    _objectSize = value;
                    switch (_objectType)
                    {
                        // These types are not drawn from the size (a part copy, a wrapped graphic,
                        // text) or consist only of a crosshair, so just the stored value changes.
                        case IndicatorObjectType.Part:
                        case IndicatorObjectType.SphereCrossHair:
                        case IndicatorObjectType.None:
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
                        case IndicatorObjectType.SquareFace:
                            // A first graphic tagged with this indicator marks an event box from
                            // CreateSquareBoxFaceAsEvents, which shares the SquareFace type.
                            // Skipping keeps that box rather than drawing a square plane in its
                            // place.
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
                    }
                }
            }
        }

        /// <summary>
        /// Get and set color of the Indicator
        /// </summary>
        public Color ObjectColor
        {
            get
            {
                return _objectColor;
            }
            set
            {
                // Only main graphics are recolored; crosshair lines keep CrossHairColor. Assigning
                // the current color skips the loop.
                if (_objectColor != value)
                {
                    _objectColor = value;
                    for (int i = 0; i < _tempGraphicObjs.Length; i++)
                    {
                        _tempGraphicObjs[i].Color = _objectColor;
                    }
                }
            }
        }

        /// <summary>
        /// Get and Set cross hair color for this Indicator.
        /// </summary>
        public Color CrossHairColor
        {
            get
            {
                return _crosshairColor;
            }
            set
            {
                // Recolors every crosshair line, including a BrushEvents line, and leaves the main
                // graphics alone.
                if (_crosshairColor != value)
                {
                    _crosshairColor = value;
                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                    {
                        _tempGraphicCrossHair[i].Color = _crosshairColor;
                    }
                }
            }
        }

        /// <summary>
        /// Get and set TopMost
        /// </summary>
        public bool Topmost
        {
            get
            {
                // Read from the first main graphic, or false when there is none. The setter
                // applies the value to main graphics and crosshair lines alike.
                return _tempGraphicObjs.Length > 0 && _tempGraphicObjs[0] != null
                    ? _tempGraphicObjs[0].Topmost : false;
            }
            set
            {
                foreach (TemporaryGraphic g in _tempGraphicObjs)
                    g.Topmost = value;
                foreach (TemporaryGraphic g in _tempGraphicCrossHair)
                    g.Topmost = value;
            }
        }

        /// <summary>
        /// Get and set FixedSized
        /// </summary>
        public bool FixedSize
        {
            get
            {
                // Read from the first main graphic, or false when there is none. The setter pushes
                // the value to both arrays.
                return _tempGraphicObjs.Length > 0 && _tempGraphicObjs[0] != null ?
                    _tempGraphicObjs[0].FixedSize : false;
            }
            set
            {
                foreach (TemporaryGraphic g in _tempGraphicObjs)
                    g.FixedSize = value;
                foreach (TemporaryGraphic g in _tempGraphicCrossHair)
                    g.FixedSize = value;
            }
        }

        /// <summary>
        /// Remove the IndicatorObject from the GraphicControl
        /// </summary>
        public void Remove()
        {
            // Graphics leave the control's collection and both arrays are emptied. The object
            // itself stays, but only a builder can give it graphics again.
            RemoveTempGraphic();
            RemoveCrosshair();
            
            if (_graphicControl != null)
            {
                // To make sure the indicator will be removed not just hidden.
                _graphicControl.TemporaryGraphics.Update();
            }

        }

        /// <summary>
        /// Create a part type of indicator.
        /// </summary>
        /// <param name="part">Part object.</param>
        /// <param name="opacity">Opacity.</param>
        private void CreateFromPart(Part part, double opacity)
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];

            // The part's own color is swapped for the indicator color only around the DrawPart
            // call and restored afterwards, so the station part keeps its color.
            Color savedColor = part.Color;
            part.Color = _objectColor;

            // Drawn at the part's global matrix rather than _objectPosition; the Part factories
            // set both to that same matrix.
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawPart(
                                    part.Transform.GlobalMatrix,
                                    part, opacity);

            part.Color = savedColor;
        }

        /// <summary>
        /// Create normal tool type of indicator
        /// </summary>
        private void CreateNormalTool()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            // Three shapes, a cone, a shaft cylinder and a box, placed by CalcNormalToolPositions.
            _tempGraphicObjs = new TemporaryGraphic[3];

            Matrix4[] matrices = new Matrix4[3];

            // _objectPosition is passed by ref but only read, so the pose itself is unchanged.
            CalcNormalToolPositions(ref _objectPosition, 
                                    ref matrices[0], ref matrices[1], ref matrices[2]);

            // With objSize 0.1 the cone gets 0.0015625 and 0.0125, the cylinder 0.00625 and 0.075
            // (s − s/4), and the box 0.05 × 0.0125 × 0.0125.
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawCone(
                                        matrices[0],
                                        _objectSize / 64.0, _objectSize / 8.0,
                                        _objectColor);

            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.DrawCylinder(
                                        matrices[1],
                                        _objectSize / 16.0, _objectSize - _objectSize / 4.0,
                                        _objectColor);

            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.DrawBox(
                                        matrices[2],
                                        new Vector3(_objectSize / 2.0,
                                        _objectSize / 8.0,
                                        _objectSize / 8.0),
                                        _objectColor);
        }

        /// <summary>
        /// Create face tool type of indicator
        /// </summary>
        private void CreateFaceTool()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            // Same layout as the normal tool, but the first shape is a cylinder (s/4, s/8) instead
            // of a cone; CalcFaceToolPositions gives the same offsets as the normal tool.
            _tempGraphicObjs = new TemporaryGraphic[3];

            Matrix4[] matrices = new Matrix4[3];

            CalcFaceToolPositions(ref _objectPosition, 
                                    ref matrices[0], ref matrices[1], ref matrices[2]);

            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawCylinder(
                                        matrices[0], _objectSize / 4.0, _objectSize / 8.0,
                                        _objectColor);

            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.DrawCylinder(
                                        matrices[1], _objectSize / 16.0,
                                        _objectSize - _objectSize / 4.0,
                                        _objectColor);

            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.DrawBox(
                                        matrices[2],
                                        new Vector3(_objectSize / 2.0,
                                                    _objectSize / 8.0,
                                                    _objectSize / 8.0),
                                                    _objectColor);
        }

        /// <summary>
        /// Create side tool type of indicator
        /// </summary>
        private void CreateSideTool()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            // With s = 0.08, the first cylinder gets 0.02 and 0.04, and the shaft gets 0.005 and
            // 0.03 (s − 5s/8). The box is the same s/2 × s/8 × s/8 as in the other tools.
            _tempGraphicObjs = new TemporaryGraphic[3];

            Matrix4[] matrices = new Matrix4[3];

            CalcSideToolPositions(ref _objectPosition,
                                    ref matrices[0], ref matrices[1], ref matrices[2]);

            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawCylinder(
                                        matrices[0],
                                        _objectSize / 4.0,
                                        _objectSize / 2.0,
                                        _objectColor);

            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.DrawCylinder(
                                        matrices[1],
                                        _objectSize / 16.0,
                                        _objectSize - 5.0 * _objectSize / 8.0,
                                        _objectColor);

            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.DrawBox(
                                            matrices[2],
                                            new Vector3(_objectSize / 2.0,
                                                        _objectSize / 8.0,
                                                        _objectSize / 8.0),
                                            _objectColor);

        }

        /// <summary>
        /// Create sphere type of indicator
        /// </summary>
        private void CreateSphere()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];

            // Only the pose's translation is passed, so the sphere carries no orientation from the
            // pose.
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawSphere(
                                            _objectPosition.Translation,
                                            _objectSize,
                                            _objectColor);
            // Set only on sphere and event box graphics among the builders.
            _tempGraphicObjs[0].Pickable = true;
        }

        /// <summary>
        /// Create circle type of indicator
        /// </summary>
        private void CreateCircle()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];

            // The circle takes the full pose matrix, rotation included, with _objectSize and 2.0
            // as its further arguments.
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawCircle(
                                            _objectPosition,
                                            _objectSize, 2.0,
                                            _objectColor);
        }

        /// <summary>
        /// Create a square face type of indicator
        /// </summary>
        private void CreateSquareFace()
        {
            RemoveTempGraphic();
            RemoveCrosshair();

            // Get part
            Part frame = new Part();

            // Get the global transformation matrix as this will be the pivot point
            Matrix4 transform = _objectPosition;

            // Move the matrix local half the column, row, level for it to align to
            // the centerpoint of the part
            transform.TranslateLocal(-_objectSize, -_objectSize, 0.0);

            // Create the body
            Body rectBody = Body.CreateSurfaceRectangle(Matrix4.Identity,
                                           2.0 * _objectSize, 2.0 * _objectSize);

            // Add body to part
            frame.Bodies.Add(rectBody);

            // The part exists only to feed DrawPart, which draws it at opacity 0.5. Example: s =
            // 0.05 gives a 0.1 × 0.1 rectangle, with the part frame shifted by (−0.05, −0.05, 0)
            // in the pose's local frame.
            frame.Color = _objectColor;
            frame.Transform.GlobalMatrix = transform;
            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawPart(
                    frame.Transform.GlobalMatrix,
                    frame, 0.5);
        }

        private void CreateSquareBoxFaceAsEvents(Color color, Axis eventAxis)
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            // Zero converted from the active angle unit is zero in any unit, so the box gets no
            // rotation: it is aligned with the global axes at the pose's translation, whatever the
            // pose's orientation.
            Vector3 rotation = new Vector3(DRAVEVIO.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(0.0),
                                                DRAVEVIO.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(0.0),
                                                DRAVEVIO.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(0.0));

            Matrix4 transform = new Matrix4(_objectPosition.Translation, rotation);

            Vector3 colorindicator = new Vector3(0.04, 0.04, 0.002);
            // The box is thin along the event axis. For X it is 0.004 × 0.05 × 0.05, and its
            // origin moves by minus half of each size (−0.002, −0.025, −0.025), the same half-size
            // shift CreateSquareFace uses. Any axis other than X or Y takes the Z branch.
            if (eventAxis == Axis.X)
            {
                transform.TranslateLocal(-0.002, -0.025, -0.025);
                colorindicator = new Vector3(0.004, 0.05, 0.05);
            }
            else if (eventAxis == Axis.Y)
            {
                transform.TranslateLocal(-0.025, -0.002, -0.025);
                colorindicator = new Vector3(0.05, 0.004, 0.05);
            }
            else
            {
                transform.TranslateLocal(-0.025, -0.025, -0.002);
                colorindicator = new Vector3(0.05, 0.05, 0.004);
            }
            // count is static, so names run SetBrush_1, SetBrush_2 and onward across all
            // indicators.
            count++;
            string countString = count.ToString();
            name = "SetBrush_" + countString;

            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawBox(transform, colorindicator, color);
            // Tag lets code holding the graphic reach this indicator, and the ObjectSize setter
            // checks it to leave the box alone.
            _tempGraphicObjs[0].Tag = this as IndicatorObject;
            _tempGraphicObjs[0].Pickable = true;
        }


        /// <summary>
        /// Create a refFrame type of indicator
        /// </summary>
        private void CreateRefFrame()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            // The x and z arrows run from distance s on their local axis back to the pose, in
            // tomato and blue. The y arrow instead spans from +s/4 to −s/8: with s = 0.08 it runs
            // from 0.02 to −0.01 and crosses the origin. Each arrow has a fixed color, so setting
            // ObjectColor later gives all three the one new color.
            _tempGraphicObjs = new TemporaryGraphic[3];

            Matrix4 ToPoint = _objectPosition;
            Matrix4 FromPoint = _objectPosition;

            FromPoint.TranslateLocal(_objectSize, 0.0, 0.0);
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawArrow(FromPoint.Translation,
                                                    ToPoint.Translation,
                                                    ArrowTipLength(0.005),
                                                    5.0, Color.Tomato);

            ToPoint = _objectPosition;
            FromPoint = _objectPosition;

            ToPoint.TranslateLocal(0.0, -_objectSize / 8.0, 0.0);
            FromPoint.TranslateLocal(0.0, _objectSize / 4.0, 0.0);
            _tempGraphicObjs[1] = _graphicControl.TemporaryGraphics.DrawArrow(FromPoint.Translation,
                                                    ToPoint.Translation, 
                                                    ArrowTipLength(0.005),
                                                    5.0, Color.Green);

            ToPoint = _objectPosition;
            FromPoint = _objectPosition;
            FromPoint.TranslateLocal(0.0, 0.0, _objectSize);
            _tempGraphicObjs[2] = _graphicControl.TemporaryGraphics.DrawArrow(FromPoint.Translation,
                                                    ToPoint.Translation,
                                                    ArrowTipLength(0.005),
                                                    5.0, Color.Blue);
        }

        /// <summary>
        /// Create an RSFrame type of indicator
        /// </summary>
        private void CreateRSFrame()
        {
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicObjs = new TemporaryGraphic[1];

            // Drawn at the full pose with _objectSize and 3.0 and no color argument.
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawFrame(_objectPosition,
                                                        _objectSize, 3.0);
        }

        /// <summary>
        /// Create a search vector type of indicator
        /// </summary>
        private void CreateSearchVector()
        {
            RemoveTempGraphic();
            RemoveCrosshair();

            Matrix4 ToPoint = _objectPosition;
            Matrix4 FromPoint = _objectPosition;
            
            _tempGraphicObjs = new TemporaryGraphic[1];
            
            // Unlike CreateArrow and CreateRefFrame, this arrow starts at the pose and points out
            // along local +x to distance s. It is always drawn red regardless of _objectColor.
            ToPoint.TranslateLocal(_objectSize, 0.0, 0.0);
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawArrow(FromPoint.Translation,
                                                    ToPoint.Translation,
                                                    ArrowTipLength(0.005),
                                                    5.0, Color.Red);
        }

        /// <summary>
        /// Create a traget type of indicator
        /// </summary>
        private void CreateArrow()
        {
            RemoveTempGraphic();
            RemoveCrosshair();

            Matrix4 ToPoint = _objectPosition;
            Matrix4 FromPoint = _objectPosition;

            // Starts s along local +z and ends at the pose, in the indicator color; s = 0.05
            // starts it 0.05 out on the pose's z axis.
            FromPoint.TranslateLocal(0.0, 0.0, _objectSize);
            _tempGraphicObjs = new TemporaryGraphic[1];
            _tempGraphicObjs[0] = _graphicControl.TemporaryGraphics.DrawArrow(FromPoint.Translation,
                                                    ToPoint.Translation,
                                                    ArrowTipLength(0.005),
                                                    5.0, _objectColor);
        }
        
        /// <summary>
        /// Create a sphere cross hair
        /// </summary>
        private void CreateSphereCrossHair(double size)
        {
            // Only the crosshair array is replaced; the main graphics are kept. Each of the three
            // lines is 2 × size long and centered on the pose along its local x, y or z axis: with
            // 0.003 it spans −0.003 to +0.003. Lines are width 4.0 in _crosshairColor.
            RemoveCrosshair();
            _tempGraphicCrossHair = new TemporaryGraphic[3];

            Matrix4 ToPoint = _objectPosition;
            Matrix4 FromPoint = _objectPosition;

            ToPoint.TranslateLocal(size, 0.0, 0.0);
            FromPoint.TranslateLocal(-size, 0.0, 0.0);

            _tempGraphicCrossHair[0] = _graphicControl.TemporaryGraphics.DrawLine(ToPoint.Translation,
                                                    FromPoint.Translation,
                                                    4.0, _crosshairColor);
            // The crosshair lines follow the crosshair flag; setting Visible or ShowCrossHair later
            // applies the flag again.
            _tempGraphicCrossHair[0].Visible = _showCrossHair;

            ToPoint = _objectPosition;
            FromPoint = _objectPosition;

            ToPoint.TranslateLocal(0.0, size, 0.0);
            FromPoint.TranslateLocal(0.0, -size, 0.0);

            _tempGraphicCrossHair[1] = _graphicControl.TemporaryGraphics.DrawLine(ToPoint.Translation,
                                                    FromPoint.Translation,
                                                    4.0, _crosshairColor);
            _tempGraphicCrossHair[1].Visible = _showCrossHair;

            ToPoint = _objectPosition;
            FromPoint = _objectPosition;
            ToPoint.TranslateLocal(0.0, 0.0, size);
            FromPoint.TranslateLocal(0.0, 0.0, -size);

            _tempGraphicCrossHair[2] = _graphicControl.TemporaryGraphics.DrawLine(ToPoint.Translation,
                                                    FromPoint.Translation,
                                                    4.0, _crosshairColor);
            _tempGraphicCrossHair[2].Visible = _showCrossHair;
        }

        /// <summary>
        /// Create an arrow cross hair
        /// </summary>
        private void CreateArrowCrossHair(double size)
        {
            // One line from the pose to size along local +z, width 4.0, in fixed white rather than
            // _crosshairColor.
            RemoveCrosshair();
            _tempGraphicCrossHair = new TemporaryGraphic[1];

            double arrowSize;
            Matrix4 ToPoint = _objectPosition;
            Matrix4 FromPoint = _objectPosition;

            arrowSize = size;

            FromPoint.TranslateLocal(0.0, 0.0, arrowSize);

            _tempGraphicCrossHair[0] = _graphicControl.TemporaryGraphics.DrawLine(ToPoint.Translation,
                                                    FromPoint.Translation,
                                                    4.0, Color.White);
            _tempGraphicCrossHair[0].Visible = _showCrossHair;
        }

        /// <summary>
        /// Calculates length of arrow tip
        /// </summary>
        /// <param name="ArrowWidth"></param>
        /// <returns></returns>
        private double ArrowTipLength(double ArrowWidth)
        {
            // Tip length is three times the width with a floor of 0.004: 0.005 gives 0.015, while
            // 0.001 gives 0.003, which is raised to 0.004.
            double length = 3.0 * ArrowWidth;

            if (length < 0.004)
                length = 0.004;

            return length;
        }

        /// <summary>
        /// Calculate normal tool positions
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <param name="m3"></param>
        private void CalcNormalToolPositions(ref Matrix4 Position, 
                                                ref Matrix4 m1, ref Matrix4 m2, ref Matrix4 m3)
        {
            // m1 is the pose moved s/8 back along its local z.
            m1 = Position;
            m1.TranslateLocal(0.0, 0.0, -_objectSize / 8.0);

            m2 = Position;
            // Position is _objectPosition passed by ref, so these reads match Position. The y and
            // z vectors are negated by Reverse before the s/8 move along m2's own local z.
            m2.y = this.Reverse(_objectPosition.y);
            m2.z = this.Reverse(_objectPosition.z);
            m2.TranslateLocal(0.0, 0.0, _objectSize / 8.0);

            // m3 starts from m2, moves 3s/4 along z, then −s/16 in y and −s/16 in x; with s = 0.08
            // that is 0.06 along z and −0.005 in each of y and x.
            m3 = m2;
            m3.TranslateLocal(0.0, 0.0, _objectSize - _objectSize / 4.0);
            m3.TranslateLocal(0.0, -_objectSize / 16.0, 0.0);
            m3.TranslateLocal(-_objectSize / 16.0, 0.0, 0.0);
        }

        /// <summary>
        /// Calculate side tool positions
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <param name="m3"></param>
        private void CalcSideToolPositions(ref Matrix4 Position, 
                                                ref Matrix4 m1, ref Matrix4 m2, ref Matrix4 m3)
        {
            // Same scheme as the normal tool with longer steps: m1 moves −s/2 in z, m2 is flipped
            // and moved +s/2, and m3 goes a further 3s/8 (s − 5s/8) plus −s/16 in y and x. With s
            // = 0.08 those steps are −0.04, 0.04 and 0.03.
            m1 = Position;
            m1.TranslateLocal(0.0, 0.0, -_objectSize / 2.0);

            m2 = Position;

            m2.y = this.Reverse(_objectPosition.y);
            m2.z = this.Reverse(_objectPosition.z);
            m2.TranslateLocal(0.0, 0.0, _objectSize / 2.0);

            m3 = m2;
            m3.TranslateLocal(0.0, 0.0, _objectSize - 5.0 * _objectSize / 8.0);
            m3.TranslateLocal(0.0, -_objectSize / 16.0, 0.0);
            m3.TranslateLocal(-_objectSize / 16.0, 0.0, 0.0);
        }

        /// <summary>
        /// Calculate face tool positions
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="m1"></param>
        /// <param name="m2"></param>
        /// <param name="m3"></param>
        private void CalcFaceToolPositions(ref Matrix4 Position,
                                            ref Matrix4 m1, ref Matrix4 m2, ref Matrix4 m3)
        {
            // Offsets are identical to CalcNormalToolPositions: −s/8, then +s/8 on the flipped
            // frame, then 3s/4 along z and −s/16 in y and x.
            m1 = Position;
            m1.TranslateLocal(0.0, 0.0, -_objectSize / 8.0);

            m2 = Position;
            m2.y = this.Reverse(_objectPosition.y);
            m2.z = this.Reverse(_objectPosition.z);
            m2.TranslateLocal(0.0, 0.0, _objectSize / 8.0);

            m3 = m2;
            m3.TranslateLocal(0.0, 0.0, _objectSize - _objectSize / 4.0);
            m3.TranslateLocal(0.0, -_objectSize / 16.0, 0.0);
            m3.TranslateLocal(-_objectSize / 16.0, 0.0, 0.0);
        }

        /// <summary>
        /// Get the Graphic Control
        /// </summary>
        /// <returns></returns>
        private static GraphicControl GetGraphicControl()
        {
            // Returns the control of the first window in UIEnvironment.Windows that is a
            // DocumentWindow hosting a GraphicControl.
            IList<Window> windows = UIEnvironment.Windows;

            foreach (Window window in windows)
            {
                if (window.Control is GraphicControl)
                {
                    if (window is DocumentWindow)
                    {
                        return window.Control as GraphicControl;
                    }
                }
            }
            // Reached when no such window is open.
            return null;
        }

        private void _graphicControl_Disposed(object sender, EventArgs e)
        {
            // The graphics are removed while the control is still set, and only then is the
            // reference dropped, so Dispose later skips the control.
            RemoveTempGraphic();
            RemoveCrosshair();
            _graphicControl = null;
        }

        private Vector4 Reverse(Vector4 v)
        {
            // Negates x, y and z and keeps w; for example (0, 1, 0, 0) becomes (0, −1, 0, 0).
            return new Vector4(-v.x, -v.y, -v.z, v.w);
        }

        public void BrushEvents(Vector3 startpt, Vector3 endpt, Color color)
        {
            // Replaces all graphics with one line of width 10 in the given color. The line is
            // stored in the crosshair array, so Position, CrossHairColor and ShowCrossHair act on
            // it, and it starts with the current crosshair flag as its visibility.
            RemoveTempGraphic();
            RemoveCrosshair();
            _tempGraphicCrossHair = new TemporaryGraphic[1];
            _tempGraphicCrossHair[0] = _graphicControl.TemporaryGraphics.DrawLine(startpt,
                                                    endpt,
                                                    10.0, color);
            _tempGraphicCrossHair[0].Visible = _showCrossHair;
        }

        /// <summary>
        /// To remove the temp graphic without destruct the IndicatorObject
        /// </summary>
        private void RemoveTempGraphic()
        {
            // Each non-null graphic is removed from the control's collection only when that
            // collection is not empty. The finally clears the slot whether or not Remove succeeds.
            for (int i = 0; i < _tempGraphicObjs.Length; i++)
            {
                if (_tempGraphicObjs[i] != null)
                {
                    try
                    {
                        if (_graphicControl.TemporaryGraphics.Count > 0)
                        {
                            _graphicControl.TemporaryGraphics.Remove(_tempGraphicObjs[i]);
                        }
                    }
                    finally
                    {
                        _tempGraphicObjs[i] = null;
                    }
                }
            }

            // An empty array rather than null, so the loops elsewhere run zero times afterwards.
            _tempGraphicObjs = new TemporaryGraphic[0];
        }

        private void RemoveCrosshair()
        {
            // Same steps as RemoveTempGraphic, applied to the crosshair lines.
            for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
            {
                if (_tempGraphicCrossHair[i] != null)
                {
                    try
                    {
                        if (_graphicControl.TemporaryGraphics.Count > 0)
                        {
                            _graphicControl.TemporaryGraphics.Remove(_tempGraphicCrossHair[i]);
                        }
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
        /// Stored for callers only; no drawing code reads it.
        /// </summary>
        public EventObjectAxis ActiveEventObjectAxis
        {
            get 
            {
                return _activeEventAxis;
            }
            set 
            {
                _activeEventAxis = value;
            }
        }

        /// <summary>
        /// Shared by all instances and raised once per event box to build its Name.
        /// </summary>
        private static int count;

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Unlike Remove, each graphic is also deleted after leaving the collection. The
            // removal step is skipped when the control is gone because its Disposed handler has
            // run. The finally deletes and clears each slot whether or not Remove succeeds.
            if (!_disposed)
            {
                for (int i = 0; i < _tempGraphicObjs.Length; i++)
                {
                    if (_tempGraphicObjs[i] != null)
                    {
                        try
                        {
                            if (_graphicControl != null)
                            {
                                if (_graphicControl.TemporaryGraphics.Count > 0)
                                {
                                    _graphicControl.TemporaryGraphics.Remove(_tempGraphicObjs[i]);
                                }
                            }
                        }
                        finally
                        {
                            _tempGraphicObjs[i].Delete();
                            _tempGraphicObjs[i] = null;
                        }
                    }
                }

                // After disposal the arrays are null rather than empty.
                _tempGraphicObjs = null;

                // The crosshair array is checked for null before its loop runs.
                if (_tempGraphicCrossHair != null)
                {
                    for (int i = 0; i < _tempGraphicCrossHair.Length; i++)
                    {
                        if (_tempGraphicCrossHair[i] != null)
                        {
                            try
                            {
                                if (_graphicControl != null)
                                {
                                    if (_graphicControl.TemporaryGraphics.Count > 0)
                                    {
                                        _graphicControl.TemporaryGraphics.Remove(_tempGraphicCrossHair[i]);
                                    }
                                }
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
                // A new delegate for the same method and instance compares equal to the one the
                // factories added, so this unsubscribes it.
                if (_graphicControl != null)
                    _graphicControl.Disposed -= new EventHandler(_graphicControl_Disposed);

                // Set last, so a second call returns at once.
                _disposed = true;
            }
        }
    }
}
