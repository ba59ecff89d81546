using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.Math;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    #region #Templates

    /// <summary>
    /// A named set of paint settings. Most numeric setters clamp their input: a value out of range
    /// is replaced by a fixed default instead of being rejected.
    /// </summary>
    [Serializable]
    public class PaintTemplate
    {
        //TemplateName
        private string _templateName;
        [XmlAttribute("name")]
        public string PaintTemplateName
        {
            get { return this._templateName; }
            set { _templateName = value; }
        }

        //PaintTool
        private string _tool;
        [XmlElement("Tool")]
        public string PaintTool
        {
            get { return this._tool; }
            set { this._tool = value; }
        }

        //PaintSpeed
        private string _paintSpeed;
        [XmlElement("PaintSpeed")]
        public string PaintSpeed
        {
            get { return this._paintSpeed; }
            set { this._paintSpeed = value; }
        }

        //PaintZone
        private string _paintZone;
        [XmlElement("PaintZone")]
        public string PaintZone
        {
            get { return this._paintZone; }
            set { this._paintZone = value; }
        }

        //PaintTransportSpeed
        private string _transportSpeed;
        [XmlElement("TransportSpeed")]
        public string PaintTransportSpeed
        {
            get { return this._transportSpeed; }
            set { this._transportSpeed = value; }
        }

        //PaintTransportZone
        private string _transportZone;
        [XmlElement("TransportZone")]
        public string PaintTransportZone
        {
            get { return this._transportZone; }
            set { this._transportZone = value; }
        }

        //PaintApproachingOffset
        private double _approachingOffset;
        [XmlElement("ApproachingOffset")]
        public double PaintApproachingOffset
        {
            get { return this._approachingOffset; }
            set
            {
                // Only values in the range (0, 1000] are kept. Zero, negatives and values above
                // 1000 become 150.
                if (value > 0 && value <= 1000)
                    this._approachingOffset = value;
                else
                    this._approachingOffset = 150;
                // OffsetAcceleration follows every assignment. For example, an offset of 150 gives
                // 0.15. Setting OffsetAcceleration directly afterwards breaks this link until the
                // offset is set again.
                OffsetAcceleration = _approachingOffset/1000;
            }
        }

        //PaintStartBrushNumber
        private int _startBrushNumber;
        [XmlElement("StartBrushNumber")]
        public int PaintStartBrushNumber
        {
            get { return this._startBrushNumber; }
            set
            {
                // Only values from 0 to 99 are kept. Anything else becomes 2.
                if (value >= 0 && value <= 99)
                    this._startBrushNumber = value;
                else
                    this._startBrushNumber = 2;
            }
        }

        //PaintEndBrushNumber
        private int _endBrushNumber;
        [XmlElement("EndBrushNumber")]
        public int PaintEndBrushNumber
        {
            get { return this._endBrushNumber; }
            set
            {
                // Only values from 0 to 99 are kept. Anything else becomes 1.
                if (value >= 0 && value <= 99)
                    this._endBrushNumber = value;
                else
                    this._endBrushNumber = 1;
            }
        }

        //PaintDepartingOffset
        private double _departingOffset;
        [XmlElement("DepartingOffset")]
        public double PaintDepartingOffset
        {
            get { return this._departingOffset; }
            set
            {
                // Only values in the range (0, 1000] are kept. Anything else becomes 150.
                if (value > 0 && value <= 1000)
                    this._departingOffset = value;
                else
                    this._departingOffset = 150;
                // OffsetDeceleration follows every assignment. For example, an offset of 250 gives
                // 0.25.
                OffsetDeceleration = _departingOffset/1000;
            }
        }

        //PaintStartingCorner
        private double _startingCorner;

        [XmlElement("StartingCorner")]
        public double StartingCorner
        {
            get { return this._startingCorner; }
            set
            {
                // The range check accepts fractions such as 2.5, which StartCorner later rounds to
                // a whole number. Values outside 1 to 4 become 1.
                if (value >= 1 && value <= 4)
                    this._startingCorner = value;
                else
                    this._startingCorner = 1;
            }
        }

        //PaintPitch
        private double _pitch;

        [XmlElement("Pitch")]
        public double Pitch
        {
            get { return this._pitch; }
            set
            {
                // Only values from 0.001 to 2.0 are kept. Anything else becomes 0.15. The lower
                // bound also keeps the division in GetClippingNumber away from zero.
                if (value >= 0.001 && value <= 2.0)
                    this._pitch = value;
                else
                    this._pitch = 0.15;
            }
        }

        //PaintHoleWidth
        private double _holeWidth;
        [XmlElement("HoleWidth")]
        public double HoleWidth
        {
            get { return this._holeWidth; }
            set
            {
                // Values outside 0.2 to 1.0 become 0.2, the lower bound.
                if (value >= 0.2 && value <= 1.0)
                    this._holeWidth = value;
                else
                    this._holeWidth = 0.2;
            }
        }

        //OffsetPath
        private double _offsetPath;
        [XmlElement("Path")]
        public double OffsetPath
        {
            get { return this._offsetPath; }
            set
            {
                // Values outside 0.0001 to 1.0 become 1.0, the upper bound and not the lower one.
                if (value >= 0.0001 && value <= 1.0)
                    this._offsetPath = value;
                else
                    this._offsetPath = 1.0;
            }
        }

        //OffsetTriggerOff
        private double _offsetTriggerOff;

        [XmlElement("TriggerOff")]
        public double OffsetTriggerOff
        {
            get { return this._offsetTriggerOff; }
            set
            {
                // Values outside -0.2 to 0.2 become 0.1.
                if (value >= -0.2 && value <= 0.2)
                    this._offsetTriggerOff = value;
                else
                    this._offsetTriggerOff = 0.1;
            }
        }

        //OffsetTriggerOn
        private double _offsetTriggerOn;

        [XmlElement("TriggerOn")]
        public double OffsetTriggerOn
        {
            get { return this._offsetTriggerOn; }
            set
            {
                // Values outside -0.2 to 0.2 become 0.1.
                if (value >= -0.2 && value <= 0.2)
                    this._offsetTriggerOn = value;
                else
                    this._offsetTriggerOn = 0.1;
            }
        }

        /// <summary>
        /// The four limits MinPointDistance, MaxRadius, MaxChordDev and MaxTurnAngleInDegree are
        /// stored without any range check.
        /// </summary>
        private double _minPointDistance;
        [XmlElement("MinPointDistance")]
        public double MinPointDistance
        {
            get { return this._minPointDistance; }
            set { this._minPointDistance = value; }
        }

        private double _maxRadius;
        [XmlElement("MaxRadius")]
        public double MaxRadius
        {
            get { return this._maxRadius; }
            set { this._maxRadius = value; }
        }

        private double _maxChordDev;
        [XmlElement("MaxChordDev")]
        public double MaxChordDev
        {
            get { return this._maxChordDev; }
            set { this._maxChordDev = value; }
        }

        private double _maxTurnAngleInDegree;
        [XmlElement("MaxTurnAngleInDegree")]
        public double MaxTurnAngleInDegree
        {
            get { return this._maxTurnAngleInDegree; }
            set { this._maxTurnAngleInDegree = value; }
        }

        //OffsetAcceleration
        private double _offsetAcceleration;

        /// <summary>
        /// Has no XmlElement attribute, but as a public read/write property it is still written to
        /// XML. On load, the order of elements decides whether this value or the one derived from
        /// PaintApproachingOffset wins.
        /// </summary>
        public double OffsetAcceleration
        {
            get { return this._offsetAcceleration; }
            set { this._offsetAcceleration = value; }
        }

        //OffsetDeceleration
        private double _offsetDeceleration;

        public double OffsetDeceleration
        {
            get { return this._offsetDeceleration; }
            set { this._offsetDeceleration = value; }
        }

        //EnumStartingCorner
        private Corner _enumStartingCorner;

        //Corner
        public Corner StartCorner
        {
            // Convert.ToInt32 rounds to the nearest even integer at .5, so 2.5 gives 2 and 3.5
            // gives 4. If the stored value matches no case, the last enum value cached in the
            // field is returned.
            get
            {
                // The getter writes to the cached field, so reading this property has a side
                // effect.
                switch (Convert.ToInt32(StartingCorner))
                {
                    case 1:
                        this._enumStartingCorner = Corner.Corner1;
                        break;
                    case 2:
                        this._enumStartingCorner = Corner.Corner2;
                        break;
                    case 3:
                        this._enumStartingCorner = Corner.Corner3;
                        break;
                    case 4:
                        this._enumStartingCorner = Corner.Corner4;
                        break;
                    default:
                        break;
                }
                return this._enumStartingCorner;
            }
            set
            {
                // Setting the enum also updates StartingCorner, so the two stay consistent. An
                // undefined enum value leaves StartingCorner as it was.
                this._enumStartingCorner = value;
                switch (_enumStartingCorner)
                {
                    case Corner.Corner1:
                        StartingCorner = Convert.ToDouble(1);
                        break;
                    case Corner.Corner2:
                        StartingCorner = Convert.ToDouble(2);
                        break;
                    case Corner.Corner3:
                        StartingCorner = Convert.ToDouble(3);
                        break;
                    case Corner.Corner4:
                        StartingCorner = Convert.ToDouble(4);
                        break;
                    default:
                        break;
                }
            }
        }

        //EnumAlongEdge
        private EnumEdgeType _alongEdge;

        [XmlElement("AlongEdge")]
        public EnumEdgeType EnumAlongEdge
        {
            get { return this._alongEdge; }
            set { this._alongEdge = value; }
        }

        //Curve
        private PaintingType _paintingType;

        /// <summary>
        /// PaintingType and Curve have no XML attribute, but being public read/write properties
        /// they are still serialized under their property names.
        /// </summary>
        public PaintingType PaintingType
        {
            get { return this._paintingType; }
            set { _paintingType = value; }
        }

        private CurveOrder _curveOrder;

        public CurveOrder Curve
        {
            get { return this._curveOrder; }
            set { _curveOrder = value; }
        }

        //sparyAngle
        private int _sparyAngle;

        /// <summary>
        /// Written as an XML attribute, not as a child element, unlike most other settings.
        /// </summary>
        [XmlAttribute("SprayAngle")]
        public int PaintSprayAngle
        {
            get { return this._sparyAngle; }
            set { _sparyAngle = value; }
        }

        //ReducedFlowBrushNumber
        private int _reducedFlowBrushNumber;

        /// <summary>
        /// The XML element name is spelled "ReducedFlowBrshNumber". Files already saved depend on
        /// this exact spelling, so renaming it would make those values fail to load.
        /// </summary>
        [XmlElement("ReducedFlowBrshNumber")]
        public int ReducedFlowBrushNumber
        {
            get { return this._reducedFlowBrushNumber; }
            set { this._reducedFlowBrushNumber = value; }
        }

        //ReducedFlowOffset
        private double _reducedFlowOffset;
        [XmlElement("ReducedFlowOffset")]
        public double ReducedFlowOffset
        {
            get { return this._reducedFlowOffset; }
            set { this._reducedFlowOffset = value; }
        }

        //TurningZone
        private string _turningZone;

        [XmlElement("TurningZone")]
        public string TurningZone
        {
            get { return this._turningZone; }
            set { this._turningZone = value; }
        }

        //TurnEdgeOffset
        private double _turnEdgeOffset;
        [XmlElement("TurnEdgeOffset")]
        public double TurnEdgeOffset
        {
            get { return this._turnEdgeOffset; }
            set { this._turnEdgeOffset = value; }
        }

        //TurningOffset
        private double _turningOffset;
        [XmlElement("TurningOffset")]
        public double TurningOffset
        {
            get { return this._turningOffset; }
            set { this._turningOffset = value; }
        }

        /// <summary>
        /// Constructor for PaintTemplate
        /// </summary>
        public PaintTemplate()
        {
            // Sets every field to a usable default. XmlSerializer calls this constructor before
            // applying the values it reads, so any element missing from the file keeps the default
            // set here.
            this._paintingType = PaintingType.Regular;
            this._curveOrder = CurveOrder.First;
            PaintTemplateName = "PaintDefaultTemplate";
            PaintTool = "tool0";
            PaintSpeed = "v800";
            PaintZone = "z100";
            PaintTransportSpeed = "v2000";
            PaintTransportZone = "z50";
            // These values pass through the clamping setters, which also set OffsetAcceleration to
            // 0.15 and OffsetDeceleration to 0.15.
            PaintApproachingOffset = Convert.ToDouble(150);
            PaintDepartingOffset = Convert.ToDouble(150);
            PaintStartBrushNumber = 2;
            PaintEndBrushNumber = 1;
            EnumAlongEdge = EnumEdgeType.Long;
            StartingCorner = Convert.ToDouble(1);
            Pitch = Convert.ToDouble(0.15);
            HoleWidth = Convert.ToDouble(0.2);
            // A path offset of 0.001 is inside the accepted range, so it is kept as given.
            OffsetPath = Convert.ToDouble(0.001);
            OffsetTriggerOn = Convert.ToDouble(0.1);
            OffsetTriggerOff = Convert.ToDouble(0.1);
            MinPointDistance = 0.006;
            MaxRadius = 100;
            MaxChordDev = 0.15;
            MaxTurnAngleInDegree = 18;
            ReducedFlowBrushNumber = 3;
            ReducedFlowOffset = Convert.ToDouble(0.001);
            TurningZone = "z100";
            TurningOffset = 0;
            TurnEdgeOffset = 0;
        }

        /// <summary>
        /// Constructor for PaintTemplate
        /// </summary>
        /// <param name="templateName">Template name, used to identify this PaintTemplate</param>
        public PaintTemplate(string templateName)
            : this()
        {
            // Keeps all the defaults from the parameterless constructor and changes only the name.
            this.PaintTemplateName = templateName;
        }

        /// <summary>
        /// Constructor for PaintTemplate
        /// </summary>
        /// <param name="templateName">Template name, used to identify this PaintTemplate</param>
        /// <param name="tool">Paint tool, value of the tool data on robot controller, used in command: MoveL \ Tool</param>
        /// <param name="paintSpeed">Paint speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="paintZone">Paint zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="transportSpeed">Transport speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="transportZone">Transport zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="approachingOffset">Approaching offset, used in command: MoveL \ Offs \ z</param>
        /// <param name="startBrushNumber">Start brush number, used to output to the robot controller io device</param>
        /// <param name="endBrushNumber">End brush number, used to output to the robot controller io device</param>
        /// <param name="departingOffset">Departing offset, used in command: MoveL \ Offs \ z</param>
        public PaintTemplate(string templateName, string tool,
                     string paintSpeed, string paintZone, string transportSpeed, string transportZone,
                     double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset)
            : this()
        {
            // Chains to the parameterless constructor. Fields that are not assigned here,
            // such as Pitch, HoleWidth, StartingCorner and the path limits, keep the defaults
            // set there.
            this.PaintTemplateName = templateName;
            this.PaintTool = tool;
            this.PaintSpeed = paintSpeed;
            this.PaintZone = paintZone;
            this.PaintTransportSpeed = transportSpeed;
            this.PaintTransportZone = transportZone;
            this.PaintApproachingOffset = approachingOffset;
            this.PaintDepartingOffset = departingOffset;
            this.PaintStartBrushNumber = startBrushNumber;
            this.PaintEndBrushNumber = endBrushNumber;
        }

        /// <summary>
        /// Constructor for PaintTemplate
        /// </summary>
        /// <param name="templateName">Template name, used to identify this PaintTemplate</param>
        /// <param name="tool">Paint tool, value of the tool data on robot controller, used in command: MoveL \ Tool</param>
        /// <param name="paintSpeed">Paint speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="paintZone">Paint zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="transportSpeed">Transport speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="transportZone">Transport zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="approachingOffset">Approaching offset, used in command: MoveL \ Offs \ z</param>
        /// <param name="startBrushNumber">Start brush number, used to output to the robot controller io device</param>
        /// <param name="endBrushNumber">End brush number, used to output to the robot controller io device</param>
        /// <param name="departingOffset">Departing offset, used in command: MoveL \ Offs \ z</param>
        /// <param name="startCorner">StartCorner, used to instruct the sequence from which cuboid points to paint preparation path</param>
        /// <param name="pitch">Pitch, the distance between two clippings</param>
        /// <param name="holeWidth">HoleWidth, the width to identify the part of clipping without paint</param>
        /// <param name="path">OffsetPath, the path offset in its original X,Y or Z direction of the paint preparation path</param>
        /// <param name="triggerOn">OffsetTriggerOn, the distance between paint On point and clipping point, also used in trigger instruction</param>
        /// <param name="triggerOff">OffsetTriggerOff, the distance between paint Off point and clipping point, also used in trigger instruction</param>
        /// <param name="reducedFlowBrushNumber">The brush number for Reduced flow</param>
        /// <param name="reducedFlowOffset">The offset of Reduced flow point to cuboid</param>
        /// <param name="turningZone">The speed data used by the robotpaint without material</param>
        /// <param name="turningAngle">A set angle of the robotpaint not taking material</param>
        /// <param name="turningEdgeOffset">The distance between the edge of the workpiece and the turning point</param>
        public PaintTemplate(string templateName, string tool, string paintSpeed, string paintZone, string transportSpeed, string transportZone,
            double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset,
            double startCorner, double pitch, double holeWidth, double path, double triggerOn, double triggerOff,int reducedFlowBrushNumber, double reducedFlowOffset, 
            string turningZone, double turningAngle, double turningEdgeOffset)
        {
            // Also does not chain to the parameterless constructor, so PaintingType and Curve keep
            // the first enum value.
            this.PaintTemplateName = templateName;
            this.PaintTool = tool;
            this.PaintSpeed = paintSpeed;
            this.PaintZone = paintZone;
            this.PaintTransportSpeed = transportSpeed;
            this.PaintTransportZone = transportZone;
            this.PaintApproachingOffset = approachingOffset;
            this.PaintDepartingOffset = departingOffset;
            this.PaintStartBrushNumber = startBrushNumber;
            this.PaintEndBrushNumber = endBrushNumber;
            this.StartingCorner = startCorner;
            this.Pitch = pitch;
            this.HoleWidth = holeWidth;
            this.OffsetPath = path;
            this.OffsetTriggerOn = triggerOn;
            this.OffsetTriggerOff = triggerOff;
            this.EnumAlongEdge = EnumEdgeType.Long;
            this.MinPointDistance = 0.006;
            this.MaxRadius = 100;
            this.MaxChordDev = 0.15;
            this.MaxTurnAngleInDegree = 18;
            this.ReducedFlowBrushNumber = reducedFlowBrushNumber;
            this.ReducedFlowOffset = reducedFlowOffset;
            this.TurningZone = turningZone;
            // The turningAngle parameter is stored in TurningOffset.
            this.TurningOffset = turningAngle;
            this.TurnEdgeOffset = turningEdgeOffset;
        }

        /// <summary>
        /// Update the existing PaintTemplate
        /// </summary>
        /// <param name="templateName">Template name, used to identify this PaintTemplate</param>
        /// <param name="tool">Paint tool, value of the tool data on robot controller, used in command: MoveL \ Tool</param>
        /// <param name="paintSpeed">Paint speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="paintZone">Paint zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="transportSpeed">Transport speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="transportZone">Transport zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="approachingOffset">Approaching offset, used in command: MoveL \ Offs \ z</param>
        /// <param name="startBrushNumber">Start brush number, used to output to the robot controller io device</param>
        /// <param name="endBrushNumber">End brush number, used to output to the robot controller io device</param>
        /// <param name="departingOffset">Departing offset, used in command: MoveL \ Offs \ z</param>
        public void Update(string templateName, string tool,
                        string paintSpeed, string paintZone, string transportSpeed, string transportZone,
                        double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset)
        {
            // Only these ten fields change. Every other setting of the template keeps its current
            // value.
            this.PaintTemplateName = templateName;
            this.PaintTool = tool;
            this.PaintSpeed = paintSpeed;
            this.PaintZone = paintZone;
            this.PaintTransportSpeed = transportSpeed;
            this.PaintTransportZone = transportZone;
            this.PaintApproachingOffset = approachingOffset;
            this.PaintDepartingOffset = departingOffset;
            this.PaintStartBrushNumber = startBrushNumber;
            this.PaintEndBrushNumber = endBrushNumber;
        }

        /// <summary>
        /// Update the existing PaintTemplate
        /// </summary>
        /// <param name="templateName">Template name, used to identify this PaintTemplate</param>
        /// <param name="tool">Paint tool, value of the tool data on robot controller, used in command: MoveL \ Tool</param>
        /// <param name="paintSpeed">Paint speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="paintZone">Paint zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="transportSpeed">Transport speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="transportZone">Transport zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="approachingOffset">Approaching offset, used in command: MoveL \ Offs \ z</param>
        /// <param name="startBrushNumber">Start brush number, used to output to the robot controller io device</param>
        /// <param name="endBrushNumber">End brush number, used to output to the robot controller io device</param>
        /// <param name="departingOffset">Departing offset, used in command: MoveL \ Offs \ z</param>
        /// <param name="startCorner">StartCorner, used to instruct the sequence from which cuboid points to paint preparation path</param>
        /// <param name="pitch">Pitch, the distance between two clippings</param>
        /// <param name="holeWidth">HoleWidth, the width to identify the part of clipping without paint</param>
        /// <param name="path">OffsetPath, the path offset in its original X,Y or Z direction of the paint preparation path</param>
        /// <param name="triggerOn">OffsetTriggerOn, the distance between paint On point and clipping point, also used in trigger instruction</param>
        /// <param name="triggerOff">OffsetTriggerOff, the distance between paint Off point and clipping point, also used in trigger instruction</param>
        /// /// <param name="reducedFlowBrushNumber">The brush number for Reduced flow</param>
        /// <param name="reducedFlowOffset">The offset of Reduced flow point to cuboid</param>
        /// <param name="turningZone">The speed data used by the robotpaint without material</param>
        /// <param name="turningAngle">A set angle of the robotpaint not taking material</param>
        /// <param name="turningEdgeOffset">The distance between the edge of the workpiece and the turning point</param>
        public void Update(string templateName, string tool, string paintSpeed, string paintZone, string transportSpeed, string transportZone,
            double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset,
            double startCorner, double pitch, double holeWidth, double path, double triggerOn, double triggerOff, int reducedFlowBrushNumber, 
            double reducedFlowOffset, string turningZone, double turningAngle, double turningEdgeOffset)
        {
            // EnumAlongEdge and the path limits are not touched here, unlike in the matching
            // constructor.
            this.PaintTemplateName = templateName;
            this.PaintTool = tool;
            this.PaintSpeed = paintSpeed;
            this.PaintZone = paintZone;
            this.PaintTransportSpeed = transportSpeed;
            this.PaintTransportZone = transportZone;
            this.PaintApproachingOffset = approachingOffset;
            this.PaintDepartingOffset = departingOffset;
            this.PaintStartBrushNumber = startBrushNumber;
            this.PaintEndBrushNumber = endBrushNumber;
            this.StartingCorner = startCorner;
            this.Pitch = pitch;
            this.HoleWidth = holeWidth;
            this.OffsetPath = path;
            this.OffsetTriggerOn = triggerOn;
            this.OffsetTriggerOff = triggerOff;
            this.ReducedFlowBrushNumber = reducedFlowBrushNumber;
            this.ReducedFlowOffset = reducedFlowOffset;
            this.TurningZone = turningZone;
            // As in the constructor, turningAngle is stored in TurningOffset.
            this.TurningOffset = turningAngle;
            this.TurnEdgeOffset = turningEdgeOffset;
        }

        /// <summary>
        /// GetClippingNumber
        /// </summary>
        public void GetClippingNumber(Vector3 size, ref Vector3 startDistance, ref Vector3 clippingNumber)
        {
            // Both outputs are reset, so axes that are not selected stay at zero.
            startDistance = new Vector3();
            clippingNumber = new Vector3();

            Axis longestEdge, middleEdge, shortestEdge;
            // GetEdgeLength returns size unchanged and only reports the order of the axes.
            size = GetEdgeLength(size, out longestEdge, out middleEdge, out shortestEdge);

            // "&&" binds tighter than "||", so each test reads (edge type and matching axis) or
            // (edge type and matching axis) or (edge type and matching axis). For
            // EnumEdgeType.Long the stripes step along the middle edge, and for Middle along the
            // longest edge. Exactly one axis matches.
            if (this._alongEdge == EnumEdgeType.Long && middleEdge == Axis.X || this._alongEdge == EnumEdgeType.Middle && longestEdge == Axis.X || this._alongEdge == EnumEdgeType.Short && shortestEdge == Axis.X)
            {
                startDistance.x = this._offsetPath;
                // This result is fractional, not rounded. For example, a size of 1.0 with an
                // offset of 0.001 and a pitch of 0.15 gives (1.0 - 0.001) / 0.15 = 6.66.
                clippingNumber.x = (size.x - startDistance.x) / this._pitch;
            }
            if (this._alongEdge == EnumEdgeType.Long && middleEdge == Axis.Y || this._alongEdge == EnumEdgeType.Middle && longestEdge == Axis.Y || this._alongEdge == EnumEdgeType.Short && shortestEdge == Axis.Y)
            {
                startDistance.y = this._offsetPath;
                clippingNumber.y = (size.y - startDistance.y) / this._pitch;
            }
            if (this._alongEdge == EnumEdgeType.Long && middleEdge == Axis.Z || this._alongEdge == EnumEdgeType.Middle && longestEdge == Axis.Z || this._alongEdge == EnumEdgeType.Short && shortestEdge == Axis.Z)
            {
                startDistance.z = this._offsetPath;
                clippingNumber.z = (size.z - startDistance.z) / this._pitch;
            }
        }

        /// <summary>
        /// get edge length
        /// </summary>
        public static Vector3 GetEdgeLength(Vector3 size, out Axis longestEdge, out Axis middleEdge, out Axis shortestEdge)
        {
            // Ties go to the earlier axis, in the order X, Y, Z. A NaN component fails every
            // comparison and leaves all three axes at None.
            longestEdge = Axis.None;
            middleEdge = Axis.None;
            shortestEdge = Axis.None;
            // For example, a size of (2, 5, 3) gives Y as longest, Z as middle and X as shortest.
            if (size.x >= size.y && size.x >= size.z)
            {
                longestEdge = Axis.X;
                if (size.y >= size.z) { middleEdge = Axis.Y; shortestEdge = Axis.Z; }
                else { middleEdge = Axis.Z; shortestEdge = Axis.Y; }
            }
            else if (size.y >= size.x && size.y >= size.z)
            {
                longestEdge = Axis.Y;
                if (size.x >= size.z) { middleEdge = Axis.X; shortestEdge = Axis.Z; }
                else { middleEdge = Axis.Z; shortestEdge = Axis.X; }
            }
            else if (size.z >= size.y && size.z >= size.x)
            {
                longestEdge = Axis.Z;
                if (size.y >= size.x) { middleEdge = Axis.Y; shortestEdge = Axis.X; }
                else { middleEdge = Axis.X; shortestEdge = Axis.Y; }
            }
            return size;
        }
    }

    #endregion

    #region #Preferences

    /// <summary>
    /// An ordered list of templates in which names are kept unique by AddTemplate.
    /// </summary>
    [Serializable]
    public class PaintTemplates
    {
        /// <summary>
        /// The list property has only a getter, so XmlSerializer fills this same list that the
        /// constructor creates.
        /// </summary>
        private List<PaintTemplate> _templateList;
        
        [XmlArray("PaintTemplates"), XmlArrayItem("PaintTemplate")]
        public List<PaintTemplate> PaintTemplatesList
        {
            get { return this._templateList; }
        }

        /// <summary>
        /// Constructor for PaintTemplates
        /// </summary>
        public PaintTemplates()
        {
            this._templateList = new List<PaintTemplate>();
        }

        public PaintTemplate this[int index]
        {
            get { return _templateList[index]; }
        }

        public int Count { get { return _templateList.Count; } }

        /// <summary>
        /// Add a PaintTemplate
        /// </summary>
        /// <param name="newTemplate"></param>
        public void AddTemplate(PaintTemplate newTemplate)
        {
            // A template whose name is already in the list is silently ignored, and no error is
            // raised. The name comparison is case-sensitive.
            if (!this.ContainsTemplate(newTemplate))
                this._templateList.Add(newTemplate);
        }

        /// <summary>
        /// Determine if the PaintTemplate exist
        /// </summary>
        /// <param name="newTemplate"></param>
        /// <returns></returns>
        private bool ContainsTemplate(PaintTemplate newTemplate)
        {
            bool found = false;
            // The loop keeps going after a match, so the whole list is always scanned.
            foreach (PaintTemplate templateTmp in _templateList)
            {
                if (templateTmp.PaintTemplateName == newTemplate.PaintTemplateName)
                    found = true;
            }
            return found;
        }

        /// <summary>
        /// Remove a specific PaintTemplate
        /// </summary>
        /// <param name="oldTemplate"></param>
        public void Remove(PaintTemplate oldTemplate)
        {
            // Removal uses reference equality, because PaintTemplate does not override Equals.
            if (this._templateList.Contains(oldTemplate))
                this._templateList.Remove(oldTemplate);
        }

        /// <summary>
        /// Edit the existing PaintTemplate and update new information
        /// </summary>
        /// <param name="oldTemplate"></param>
        /// <param name="newTemplate"></param>
        public void Edit(PaintTemplate oldTemplate, PaintTemplate newTemplate)
        {
            if (this._templateList.Contains(oldTemplate) && oldTemplate.PaintTemplateName == newTemplate.PaintTemplateName)
            {
                this._templateList[this._templateList.IndexOf(oldTemplate)] = newTemplate;
                return;
            }
            // Otherwise the new template is added, skipping the name check that AddTemplate makes.
            this._templateList.Add(newTemplate);
        }

        /// <summary>
        /// Clear the PaintTemplates
        /// </summary>
        public void Clear()
        {
            this._templateList.Clear();
        }
    }

    /// <summary>
    /// The root object written and read by XmlObjectSerialization.SerializeObject and
    /// DeserializeObject.
    /// </summary>
    [XmlRoot("PaintPreferences")]
    public class PaintPreferences
    {
        //Templates for Paint
        private PaintTemplates _templates;

        [XmlElement]
        public PaintTemplates Templates
        {
            get { return this._templates; }
            set { this._templates = value; }
        }

        /// <summary>
        /// Constructor for PaintPreferences
        /// </summary>
        public PaintPreferences()
        {
            this._templates = new PaintTemplates();
        }
    }

    /// <summary>
    /// The "SetDefaults" XML root, which wraps one "Defaults" element.
    /// </summary>
    [XmlRoot("SetDefaults")]
    public class Defaults
    {
        private Default _defaults;

        [XmlElement("Defaults")]
        public Default DefaultNode
        {
            get { return this._defaults; }
            set { this._defaults = value; }
        }
    }

    /// <summary>
    /// A plain set of default values. Unlike PaintTemplate, its setters do not clamp anything.
    /// </summary>
    [Serializable]
    public class Default
    {
        //PaintTool
        private string _tool;
        [XmlElement("Tool")]
        public string PaintTool
        {
            get { return this._tool; }
            set { this._tool = value; }
        }

        //PaintSpeed
        private string _paintSpeed;
        [XmlElement("PaintSpeed")]
        public string PaintSpeed 
        {
            get { return this._paintSpeed; }
            set { this._paintSpeed = value; }
        }

        //PaintZone
        private string _paintZone;
        [XmlElement("PaintZone")]
        public string PaintZone
        {
            get { return this._paintZone; }
            set { this._paintZone = value; }
        }

        //PaintTransportSpeed
        private string _transportSpeed;
        [XmlElement("TransportSpeed")]
        public string PainttTransportSpeed 
        {
            get { return this._transportSpeed; }
            set { this._transportSpeed = value; }
        }

        //PaintTransportZone
        private string _transportZone;
        [XmlElement("TransportZone")]
        public string PaintTransportZone 
        {
            get { return this._transportZone; }
            set { this._transportZone = value; }
        }

        //PaintApproachingOffset
        private double _approachingOffset;
        [XmlElement("ApproachingOffset")]
        public double PaintApproachingOffset 
        {
            get { return this._approachingOffset; }
            set { this._approachingOffset = value; }
        }

        //PaintStartBrushNumber
        private int _startBrushNumber;
        [XmlElement("StartBrushNumber")]
        public int PaintStartBrushNumber 
        {
            get { return this._startBrushNumber; }
            set { this._startBrushNumber = value; }
        }

        //PaintEndBrushNumber
        private int _endBrushNumber;
        [XmlElement("EndBrushNumber")]
        public int PaintEndBrushNumber 
        {
            get { return this._endBrushNumber; }
            set { this._endBrushNumber = value; }
        }

        //PaintDepartingOffset
        private double _departingOffset;
        [XmlElement("DepartingOffset")]
        public double PaintDepartingOffset 
        {
            get { return this._departingOffset; }
            set { this._departingOffset = value; }
        }

        /// <summary>
        /// Fixed constructor for serializable function
        /// </summary>
        public Default() { }

        /// <summary>
        /// Constructor for Default
        /// </summary>
        /// <param name="tool">Paint tool, value of the tool data on robot controller, used in command: MoveL \ Tool</param>
        /// <param name="paintSpeed">Paint speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="paintZone">Paint zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="transportSpeed">Transport speed, value of the speed data on robot controller, used in command: MoveL \ Speed</param>
        /// <param name="transportZone">Transport zone, value of the zone data on robot controller, used in command: MoveL \ Zone</param>
        /// <param name="approachingOffset">Approaching offset, used in command: MoveL \ Offs \ z</param>
        /// <param name="startBrushNumber">Start brush number, used to output to the robot controller io device</param>
        /// <param name="endBrushNumber">End brush number, used to output to the robot controller io device</param>
        /// <param name="departingOffset">Departing offset, used in command: MoveL \ Offs \ z</param>
        public Default(string tool, string paintSpeed, string paintZone, string transportSpeed, string transportZone,
                     double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset)
        {
            this.PaintTool = tool;
            this.PaintSpeed = paintSpeed;
            this.PaintZone = paintZone;
            this.PainttTransportSpeed = transportSpeed;
            this.PaintTransportZone = transportZone;
            this.PaintStartBrushNumber = startBrushNumber;
            this.PaintEndBrushNumber = endBrushNumber;
            this.PaintApproachingOffset = approachingOffset;
            this.PaintDepartingOffset=departingOffset;
        }
    }

    #endregion
}
