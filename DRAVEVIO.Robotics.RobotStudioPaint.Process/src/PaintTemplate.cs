/*
 * Stores the parameters for one paint job and keeps most numeric ones inside fixed ranges. Each
 * range-checked setter either keeps the incoming value or replaces it with a fixed fallback, so an
 * out-of-range or NaN value read from XML never reaches its field. XmlSerializer maps the
 * properties to elements and attributes and builds instances through the parameterless
 * constructor, which sets every default through those same setters. The approach and depart
 * offsets also drive the derived acceleration and deceleration values. GetClippingNumber ranks the
 * bounding-box axes with GetEdgeLength, then works on the one axis that EnumAlongEdge selects: it
 * subtracts the start offset from that axis length and divides by the pitch.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;


namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{    /// <summary>
    /// PaintTemplate class
    /// </summary>
    [System.Serializable()]
	public class PaintTemplate
	{
        /// <summary>
        /// Written as an XML attribute, not as a child element like most of the settings below.
        /// </summary>
        [XmlAttribute("name")]
        public string PaintTemplateName
        {
            set { _templateName = value; }
            get { return _templateName; }
        }

        /// <summary>
        /// The tool, speed and zone settings (this one and the four that follow) are plain strings
        /// stored without any check, so null or empty values pass through unchanged.
        /// </summary>
        [XmlElement("Tool")]
        public string PaintTool
        {
            set { _tool = value; }
            get { return _tool; }
        }

        [XmlElement("PaintSpeed")]
        public string PaintSpeed
        {
            set { _paintSpeed = value; }
            get { return _paintSpeed; }
        }

        [XmlElement("PaintZone")]
        public string PaintZone
        {
            set { _paintZone = value; }
            get { return _paintZone; }

        }

        [XmlElement("TransportSpeed")]
        public string PaintTransportSpeed
        {
            set { _transportSpeed = value; }
            get { return _transportSpeed; }
        }

        [XmlElement("TransportZone")]
        public string PaintTransportZone
        {
            set { _transportZone = value; }
            get { return _transportZone; }
        }

        /// <summary>
        /// Accepts values in (0, 1000]; anything else, including zero, negatives and NaN, becomes
        /// 150. The setter also recomputes OffsetAcceleration as the stored offset divided by 1000,
        /// so 150 gives 0.15. A value written to OffsetAcceleration directly is overwritten the
        /// next time this property is set.
        /// </summary>
        [XmlElement("ApproachingOffset")]
        public double PaintApproachingOffset
        {
            set
            {
                if ((value > 0) && (value <= 1000))
                    _approachingOffset = value;
                else
                    _approachingOffset = 150;
                OffsetAcceleration = _approachingOffset / 1000;
            }
            get { return _approachingOffset; }
        }

        /// <summary>
        /// Valid brush numbers are 1 to 99. Outside that range the start brush falls back to 2,
        /// while the end brush below falls back to 1.
        /// </summary>
        [XmlElement("StartBrushNumber")]
        public int PaintStartBrushNumber
        {
            set {
                if ((value >= 1) && (value <= 99))
                    _startBrushNumber = value;
                else _startBrushNumber = 2;
            }
            get { return _startBrushNumber; }
        }

        [XmlElement("EndBrushNumber")]
        public int PaintEndBrushNumber
        {
            set {
                if ((value >= 1) && (value <= 99))
                    _endBrushNumber = value;
                else _endBrushNumber = 1;
            }
            get { return _endBrushNumber; }
        }

        /// <summary>
        /// Same range and fallback as the approaching offset. The stored value divided by 1000
        /// becomes OffsetDeceleration, so 150 gives 0.15.
        /// </summary>
        [XmlElement("DepartingOffset")]
        public double PaintDepartingOffset
        {
            set
            {
                if ((value > 0) && (value <= 1000))
                    _departingOffset = value;
                else
                    _departingOffset = 150;
                OffsetDeceleration = _departingOffset / 1000;
            }
            get { return _departingOffset; }
        }

        /// <summary>
        /// Kept as a double in [1, 4] with fallback 1, so fractional values such as 2.5 are stored
        /// as they are. StartCorner rounds them when it maps this value to the Corner enum.
        /// </summary>
        [XmlElement("StartingCorner")]
        public double StartingCorner
        {
            set {
                if ((value >= 1) && (value <= 4))
                    _startingCorner = value;
                else
                    _startingCorner = 1; 
            }
            get { return _startingCorner; }
        }

        /// <summary>
        /// GetClippingNumber divides by this value. Anything passed through this setter outside
        /// [0.001, 2] becomes 0.15, so a value set here is never zero or negative.
        /// </summary>
        [XmlElement("Pitch")]
        public double Pitch
        {
            set { 
                if((value >= 0.001) && (value <= 2))
                _pitch = value;
                else _pitch = 0.15;
            }
            get { return _pitch; }
        }
        /// <summary>
        /// The fallback 0.2 equals the lower bound, so any rejected value becomes the smallest
        /// allowed width.
        /// </summary>
        [XmlElement("HoleWidth")]
        public double HoleWidth
        {
            set {
                if ((value >= 0.200) && (value <= 1))
                    _holeWidth = value;
                else
                    _holeWidth = 0.2;
             }
            get { return _holeWidth; }
        }
        /// <summary>
        /// Serialized as the element Path. Accepts [0.0001, 1], and a rejected value becomes 1, the
        /// top of the range, not the 0.001 that the default constructor sets. GetClippingNumber
        /// subtracts this value from the edge length and uses it as the start distance.
        /// </summary>
        [XmlElement("Path")]
              public double OffsetPath
        {
            set
            {
                if ((value >= 0.0001) && (value <= 1))
                {
                    _offsetPath = value;
                }
                else
                    _offsetPath = 1;
            }
            get { return _offsetPath; }
        }

        /// <summary>
        /// Both trigger offsets accept [-0.2, 0.2], so negative offsets are allowed. Values outside
        /// that range fall back to 0.1.
        /// </summary>
        [XmlElement("TriggerOff")]
        public double OffsetTriggerOff
        {
            set
            {
                if ((value >= -0.200) && (value <= 0.200))
                    _offsetTriggerOff = value;
                else
                    _offsetTriggerOff = 0.1;
            }
            get { return _offsetTriggerOff; }
        }

        [XmlElement("TriggerOn")]
        public double OffsetTriggerOn
        {
            set
            {
                if ((value >= -0.200) && (value <= 0.200))
                    _offsetTriggerOn = value;
                else
                    _offsetTriggerOn = 0.1;

            }
            get { return _offsetTriggerOn; }
        }

        /// <summary>
        /// This property and the three below have no range check. The constructors set them to
        /// 0.006, 100, 0.15 and 18.
        /// </summary>
        [XmlElement("MinPointDistance")]
        public double MinPointDistance
        {
            set
            {
                _minPointDistance = value;
            }
            get
            {
                return _minPointDistance;
            }
        }

        [XmlElement("MaxRadius")]
        public double MaxRadius
        {
            set
            {
                _maxRadius = value;
            }
            get
            {
                return _maxRadius;
            }
        }

        [XmlElement("MaxChordDev")]
        public double MaxChordDev
        {
            set
            {
                _maxChordDev = value;
            }
            get
            {
                return _maxChordDev;
            }
        }

        [XmlElement("MaxTurnAngleInDegree")]
        public double MaxTurnAngleInDegree
        {
            set
            {
                _maxTurnAngleInDegree = value;
            }
            get
            {
                return _maxTurnAngleInDegree;
            }
        }

        /// <summary>
        /// Derived from PaintApproachingOffset, whose setter overwrites it. It has no Xml
        /// attribute, so XmlSerializer handles it as a public read/write property under its own
        /// name.
        /// </summary>
        public double OffsetAcceleration
        {
            set { _offsetAcceleration = value; }
            get { return _offsetAcceleration; }
        }
        
        /// <summary>
        /// Derived from PaintDepartingOffset in the same way: the departing setter overwrites it
        /// with the offset divided by 1000.
        /// </summary>
        public double OffsetDeceleration
        {
            set { _offsetDeceleration = value; }
            get { return _offsetDeceleration; }
        }

        /// <summary>
        /// Gives a second view of StartingCorner. The setter writes the matching number 1 to 4 into
        /// StartingCorner, and the getter rebuilds the enum from StartingCorner on every read, so
        /// the numeric value is the one that counts.
        /// </summary>
        public Corner StartCorner
        {
            set {
                _enumStartingCorner = value;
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
                    // An enum value outside the four named corners leaves StartingCorner
                    // unchanged. The getter then returns the corner that StartingCorner still
                    // holds, not the value just set.
                    default:
                        break;
                }
            }
            get {
                // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 maps to
                // Corner2 and 3.5 to Corner4. If the field still holds zero, as after the
                // ten-argument constructor, no case matches and the enum value stored earlier is
                // returned.
                switch (Convert.ToInt32(StartingCorner))
                { 
                     case 1:
                        _enumStartingCorner = Corner.Corner1;
                        break;
                    case 2:
                        _enumStartingCorner = Corner.Corner2;
                        break;
                    case 3:
                        _enumStartingCorner = Corner.Corner3;
                        break;
                    case 4:
                        _enumStartingCorner = Corner.Corner4;
                        break;
                    default:
                        break;
                
                }

            return _enumStartingCorner; }
        }

        /// <summary>
        /// Chooses which ranked axis GetClippingNumber fills. It is serialized with the XmlEnum
        /// names declared on EnumEdgeType.
        /// </summary>
        [XmlElement("AlongEdge")]
        public EnumEdgeType EnumAlongEdge
        {
            set { _alongEdge = value; }
            get { return _alongEdge; }
        }

        /// <summary>
        /// PaintingType and Curve carry no Xml attribute, so XmlSerializer writes them under their
        /// property names.
        /// </summary>
        public PaintingType PaintingType
        {
            set { _paintingType = value; }
            get { return _paintingType; }
        }

        public CurveOrder Curve
        {
            set { _curveOrder = value; }
            get { return _curveOrder; }
        }
        /// <summary>
        /// Serialized as an attribute named SprayAngle and stored without a range check.
        /// </summary>
        [XmlAttribute("SprayAngle")]
        public int PaintSprayAngle
        {
            set { _sparyAngle = value; }
            get { return _sparyAngle; }
        }
        /// <summary>
        /// The reduced-flow, turning-zone and turning-offset settings here and below are stored
        /// without any range check.
        /// </summary>
        [XmlElement("ReducedFlowBrshNumber")]
        public int ReducedFlowBrushNumber
        {
            set { _reducedFlowBrushNumber = value; }
            get { return _reducedFlowBrushNumber; }
        }
        [XmlElement("ReducedFlowOffset")]
        public double ReducedFlowOffset
        {
            set { _reducedFlowOffset = value; }
            get { return _reducedFlowOffset; }
        }

        [XmlElement("TurningZone")]
        public string TurningZone
        {
            set { _turningZone = value; }
            get { return _turningZone; }

        }
        [XmlElement("TurnEdgeOffset")]
        public double TurnEdgeOffset
        {
            set { _turnEdgeOffset = value; }
            get { return _turnEdgeOffset; }
        }
        [XmlElement("TurningOffset")]
        public double TurningOffset
        {
            set { _turningOffset = value; }
            get { return _turningOffset; }
        }
        /// <summary>
        /// These fields are guarded only through their property setters. GetClippingNumber reads
        /// _offsetPath, _pitch and _alongEdge directly.
        /// </summary>
        private string _templateName;
        private string _tool;
        private string _paintSpeed;
        private string _paintZone;
        private string _transportSpeed;
        private string _transportZone;
        private double _approachingOffset;
        private int _startBrushNumber;
        private int _endBrushNumber;
        private double _departingOffset;

        private double _startingCorner;
        private double _pitch;
        private double _turnEdgeOffset;
        private double _turningOffset;
        private double _holeWidth;
        private double _offsetPath;
        private double _offsetTriggerOff;
        private double _offsetTriggerOn;
        private double _offsetDeceleration;
        private double _offsetAcceleration;

        private EnumEdgeType _alongEdge;
        /// <summary>
        /// Acts as a cache for StartCorner, which overwrites it from _startingCorner on every read.
        /// </summary>
        private Corner _enumStartingCorner;

        private double _minPointDistance;
        private double _maxRadius;
        private double _maxChordDev;
        private double _maxTurnAngleInDegree;
        private int _reducedFlowBrushNumber;
        private double _reducedFlowOffset;

        private string _turningZone;
        private PaintingType _paintingType;
        private CurveOrder _curveOrder;
        private int _sparyAngle;

        /// <summary>
        /// Default constructor for XmlSerializer method
        /// </summary>
        public PaintTemplate()
		{
            // Every default goes through the property setters, so the two offsets also set
            // OffsetAcceleration and OffsetDeceleration to 0.15. XmlSerializer calls this
            // constructor first and then overwrites only the values present in the XML, so missing
            // elements keep these defaults.
            _paintingType = PaintingType.Regular;
            _curveOrder = CurveOrder.First;
            PaintTemplateName = "PaintDefaultTemplate";
            PaintTool = "tool0";
            PaintSpeed = "v800";
            PaintZone = "z100";
            PaintTransportSpeed = "v2000";
            PaintTransportZone = "z50";
            PaintApproachingOffset = Convert.ToDouble(150);
            PaintDepartingOffset = Convert.ToDouble(150);
            PaintStartBrushNumber = 2;
            PaintEndBrushNumber = 1;
            EnumAlongEdge = EnumEdgeType.Long;

            StartingCorner = Convert.ToDouble(1);
            Pitch = Convert.ToDouble(0.15);
            HoleWidth = Convert.ToDouble(0.2);

            // 0.001 lies inside the accepted range of OffsetPath, so it is stored as given and is
            // not replaced by the fallback 1.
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
        /// Construct method with template name isnput
        /// </summary>
        /// <param name="templateName">the name of template</param>
        public PaintTemplate(string templateName)
            : this()
        {
            // Runs after the default constructor, so every other setting keeps its default.
            PaintTemplateName = templateName;
        }

        /// <summary>
        /// Constructor of  PaintTemplate
        /// </summary>
        /// <param name="templateName">template name</param>
        /// <param name="tool">tool</param>
        /// <param name="paintSpeed">paint speed</param>
        /// <param name="paintZone">paint zone</param>
        /// <param name="transportSpeed">transport speed</param>
        /// <param name="approachingOffset">approaching offset</param>
        /// <param name="departingOffset">departing offset</param>
        public PaintTemplate(string templateName, string tool, string paintSpeed, string paintZone, string transportSpeed, string transportZone, double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset)
        {
            // This constructor does not chain to the default one, so settings that are not passed
            // in keep the field defaults. Numbers such as Pitch and StartingCorner stay zero,
            // TurningZone stays null, and each enum holds its first member, for example
            // PaintingType.StayOn and CurveOrder.First.
            PaintTemplateName = templateName;
            PaintTool = tool;
            PaintSpeed = paintSpeed;
            PaintZone = paintZone;
            PaintTransportSpeed = transportSpeed;
            PaintTransportZone = transportZone;
            PaintApproachingOffset = approachingOffset;
            PaintDepartingOffset = departingOffset;
            PaintStartBrushNumber = startBrushNumber;
            PaintEndBrushNumber = endBrushNumber;

        }

        /// <summary>
        /// Constructor of PaintTemplate
        /// </summary>
        /// <param name="templateName">template name</param>
        /// <param name="tool">tool</param>
        /// <param name="paintSpeed">paint speed</param>
        /// <param name="paintZone">paint zone</param>
        /// <param name="transportSpeed">transport speed</param>
        /// <param name="transportZone">transport zone</param>
        /// <param name="approachingOffset">approaching offset</param>
        /// <param name="departingOffset">departing offset</param>
        /// <param name="startCorner">starting corner</param>
        /// <param name="pitch">pitch</param>
        /// <param name="holeWidth">hole width</param>
        /// <param name="path">offsetPath</param>
        /// <param name="triggerOn">trigger on offset</param>
        /// <param name="triggerOff">trigger off offset</param>
        public PaintTemplate(string templateName, string tool, string paintSpeed, string paintZone, string transportSpeed, string transportZone, double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset, double startCorner, double pitch, double holeWidth, double path, double triggerOn, double triggerOff, int reducedFlowBrushNumber, double reducedFlowOffset, string turningZone, double turningAngle, double turningEdgeOffset)
            :this(templateName,  tool,  paintSpeed,  paintZone,  transportSpeed,  transportZone,  approachingOffset, startBrushNumber, endBrushNumber, departingOffset)
        {
           // Runs after the ten-argument constructor and adds the hatching, trigger and turning
           // settings. PaintingType, Curve and PaintSprayAngle stay at their field defaults of
           // StayOn, First and 0.
           StartingCorner = startCorner;
           Pitch = pitch;
           HoleWidth = holeWidth;
           OffsetPath = path;
           OffsetTriggerOn = triggerOn;
           OffsetTriggerOff = triggerOff;
           EnumAlongEdge = EnumEdgeType.Long;

           // These curve limits are fixed to the same values as in the default constructor and are
           // not taken from arguments.
           MinPointDistance = 0.006;
           MaxRadius = 100;
           MaxChordDev = 0.15;
           MaxTurnAngleInDegree = 18;
           ReducedFlowBrushNumber = reducedFlowBrushNumber;
           ReducedFlowOffset = reducedFlowOffset;
           TurningZone = turningZone;
           // The turningAngle argument is stored in TurningOffset.
           TurningOffset = turningAngle;
           TurnEdgeOffset = turningEdgeOffset;  
        }
        
        /// <summary>
        /// Update paint template
        /// </summary>
        /// <param name="templateName">template name</param>
        /// <param name="tool">tool</param>
        /// <param name="paintSpeed">paint speed</param>
        /// <param name="paintZone">paint zone</param>
        /// <param name="transportSpeed">transport speed</param>
        /// <param name="approachingOffset">approaching offset</param>
        /// <param name="departingOffset">departing offset</param>
        public void Update(string templateName, string tool, string paintSpeed, string paintZone, string transportSpeed, string transportZone, double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset)
        {
            // Overwrites only the ten core settings on an existing instance. Everything else keeps
            // its current value, whereas the matching constructor leaves those settings at field
            // defaults.
            PaintTemplateName = templateName;
            PaintTool = tool;
            PaintSpeed = paintSpeed;
            PaintZone = paintZone;
            PaintTransportSpeed = transportSpeed;
            PaintTransportZone = transportZone;
            PaintApproachingOffset = approachingOffset;
            PaintDepartingOffset = departingOffset;
            PaintStartBrushNumber = startBrushNumber;
            PaintEndBrushNumber = endBrushNumber;        
         }
        /// <summary>
        /// Update paint template
        /// </summary>
        /// <param name="templateName">template name</param>
        /// <param name="tool">tool</param>
        /// <param name="paintSpeed">paint speed</param>
        /// <param name="paintZone">paint zone</param>
        /// <param name="transportSpeed">transport speed</param>
        /// <param name="transportZone">transport zone</param>
        /// <param name="approachingOffset">approaching offset</param>
        /// <param name="departingOffset">departing offset</param>
        /// <param name="startCorner">starting corner</param>
        /// <param name="pitch">pitch</param>
        /// <param name="holeWidth">hole width</param>
        /// <param name="path">offsetPath</param>
        /// <param name="triggerOn">trigger on offset</param>
        /// <param name="triggerOff">trigger off offset</param>
        public void Update(string templateName, string tool, string paintSpeed, string paintZone, string transportSpeed, string transportZone, double approachingOffset, int startBrushNumber, int endBrushNumber, double departingOffset, double startCorner, double pitch, double holeWidth, double path, double triggerOn, double triggerOff, int reducedFlowBrushNumber, double reducedFlowOffset, string turningZone, double turningAngle, double turningEdgeOffset)
        {
            // Sets the same values as the long constructor except EnumAlongEdge and the four curve
            // limits, which keep their current values here. As in that constructor, turningAngle
            // goes into TurningOffset.
            PaintTemplateName = templateName;
            PaintTool = tool;
            PaintSpeed = paintSpeed;
            PaintZone = paintZone;
            PaintTransportSpeed = transportSpeed;
            PaintTransportZone = transportZone;
            PaintApproachingOffset = approachingOffset;
            PaintDepartingOffset = departingOffset;
            PaintStartBrushNumber = startBrushNumber;
            PaintEndBrushNumber = endBrushNumber;

            StartingCorner = startCorner;
            Pitch = pitch;
            HoleWidth = holeWidth;
         
            OffsetPath = path;
            OffsetTriggerOn = triggerOn;
            OffsetTriggerOff = triggerOff;

            ReducedFlowBrushNumber = reducedFlowBrushNumber;
            ReducedFlowOffset = reducedFlowOffset;
            TurningZone = turningZone;
            TurningOffset = turningAngle;
            TurnEdgeOffset = turningEdgeOffset;
        }

        /// <summary>
        /// Get clipping number of the object
        /// </summary>
        /// <param name="size">object size</param>
        /// <param name="startDistance">start distance of hatching</param>
        /// <param name="clippingNumber">clipping number of hatching</param>
        [CLSCompliant(false)]
        public void GetClippingNumber(Vector3 size, ref Vector3 startDistance, ref Vector3 clippingNumber)
        {
            // Both ref outputs are first replaced with new zero vectors. Their incoming values are
            // ignored, and every axis except the selected one stays zero.
            startDistance = new Vector3();
            clippingNumber = new Vector3();
            Axis edge1Axis, edge2Axis, edge3Axis;

            // GetEdgeLength returns size unchanged, so this call matters only for the axis ranking
            // it writes to its out parameters.
            size = GetEdgeLength(size, out edge1Axis, out edge2Axis, out edge3Axis);
            // The three conditions map EnumAlongEdge to a ranked axis: Long uses the middle-ranked
            // axis, Middle the longest, and Short the shortest. Because the ranked axes are
            // distinct, at most one block runs. If all axes stay None, as with NaN sizes, no block
            // runs and both outputs stay zero.
            if ((_alongEdge == EnumEdgeType.Long && edge2Axis == Axis.X) || (_alongEdge == EnumEdgeType.Middle && edge1Axis == Axis.X) || (_alongEdge == EnumEdgeType.Short && edge3Axis == Axis.X))
            {
                startDistance.x = _offsetPath;
                // The count is (edge length minus start offset) divided by the pitch. It is
                // neither rounded nor clamped, so an edge shorter than the offset gives a negative
                // count.
                clippingNumber.x = (size.x - startDistance.x) / _pitch;
            }
            if ((_alongEdge == EnumEdgeType.Long && edge2Axis == Axis.Y) || (_alongEdge == EnumEdgeType.Middle && edge1Axis == Axis.Y) || (_alongEdge == EnumEdgeType.Short && edge3Axis == Axis.Y))
            {
                startDistance.y = _offsetPath;
                // Example with size (2, 1, 0.5), EnumAlongEdge Long and the default settings: X
                // ranks longest and Y middle, so this block runs. It gives startDistance.y = 0.001
                // and clippingNumber.y = (1 - 0.001) / 0.15 = 6.66.
                clippingNumber.y = (size.y - startDistance.y) / _pitch;
             }
            if ((_alongEdge == EnumEdgeType.Long && edge2Axis == Axis.Z) || (_alongEdge == EnumEdgeType.Middle && edge1Axis == Axis.Z) || (_alongEdge == EnumEdgeType.Short && edge3Axis == Axis.Z))
            {
                startDistance.z = _offsetPath;
                clippingNumber.z = (size.z - startDistance.z) / _pitch;
            }
        }

        /// <summary>
        /// Get edge length
        /// </summary>
        /// <param name="size">object size</param>
        /// <param name="longestEdge">the longest edge axis</param>
        /// <param name="middleEdge">the middle edge axis</param>
        /// <param name="shortestEdge">the shortest edge axis</param>
        /// <returns>set object size as it was originally</returns>
        [CLSCompliant(false)]
        public static Vector3 GetEdgeLength(Vector3 size, out Axis longestEdge, out Axis middleEdge, out Axis shortestEdge)
        {
                  // All three outputs start as None. They stay None only when no branch below
                  // matches, which happens for NaN sizes because every comparison with NaN is
                  // false.
                  longestEdge = Axis.None;
            middleEdge = Axis.None;
            shortestEdge = Axis.None;
            // Ties are broken by test order because each test uses >=: X wins over Y and Z, then Y
            // over Z. So a cube (1, 1, 1) ranks X longest, Y middle and Z shortest.
            if (size.x >= size.y && size.x >= size.z)
            {
                longestEdge = Axis.X;
                if (size.y >= size.z)
                {
                    middleEdge = Axis.Y;
                    shortestEdge = Axis.Z;
                }
                else
                {
                    middleEdge = Axis.Z;
                    shortestEdge = Axis.Y;
                }
            }
            else if (size.y >= size.x && size.y >= size.z)
            {
                // Reached when Y is at least as long as X and Z but X did not qualify. For
                // example, (1, 3, 2) gives Y longest, Z middle and X shortest.
                longestEdge = Axis.Y;
                if (size.x >= size.z)
                {
                    middleEdge = Axis.X;
                    shortestEdge = Axis.Z;
                }
                else
                {
                    middleEdge = Axis.Z;
                    shortestEdge = Axis.X;
                }
            }
            else if (size.z >= size.y && size.z >= size.x)
            {
                // Reached only when Z is strictly longer than both X and Y. For example, (1, 2, 3)
                // gives Z longest, Y middle and X shortest.
                longestEdge = Axis.Z;
                if (size.y >= size.x)
                {
                    middleEdge = Axis.Y;
                    shortestEdge = Axis.X;
                }
                else
                {
                    middleEdge = Axis.X;
                    shortestEdge = Axis.Y;
                }
            }

            return size;
        }
	}
        
    /// <summary>
    /// Corner enumeration class
    /// </summary>
    public enum Corner
    {
        /// <summary>
        /// Corner1 -> P1 in path
        /// </summary>
        Corner1,
        /// <summary>
        /// Corner2 -> P2 in path
        /// </summary>
        Corner2,
        /// <summary>
        /// Corner3 -> P3 in path
        /// </summary>
        Corner3,
        /// <summary>
        /// Corner4 -> P4 in path
        /// </summary>
        Corner4,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        C,
        D
    }

    /// <summary>
    /// EnumEdgeType enumeration class
    /// </summary>
    [System.Serializable()]
    public enum EnumEdgeType
    {
        /// <summary>
        /// Longest Edge
        /// </summary>
        [System.Xml.Serialization.XmlEnum("LONG")]
        Long,
        /// <summary>
        /// Middle Edge
        /// </summary>
        [System.Xml.Serialization.XmlEnum("MIDDLE")]
        Middle,
        /// <summary>
        /// Shortest Edge
        /// </summary>
        [System.Xml.Serialization.XmlEnum("SHORT")]
        Short,
        Auto,
        AlongWidth,
        PerpendicularToWidth,
        LongEdge,
        MiddleEdge,
        ShortEdge,
        X,
        Y,
        Z
    }

    /// <summary>
    /// Painting type enumeration
    /// </summary>
    public enum PaintingType
    {
        /// <summary>
        /// StayOn pattern
        /// </summary>
        StayOn,
        /// <summary>
        /// Regular pattern
        /// </summary>
        Regular,
        InteriorPaint,
        NormalPainting,
        AirHoleLine,
        PaintL,
        MoveL,
        SprayGun,
        StateStayOn,
        Bell,
        Normal
    }
}
