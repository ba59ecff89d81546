namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    using DRAVEVIO.Robotics.Math;
    using DRAVEVIO.Robotics.RobotStudio.Environment;

    #region Mesh Computing Enum
    /// <summary>
    /// Catalog the relationship between plane and triangle.
    /// </summary>
    public enum Planeside
    {
        /// <summary>
        /// The only state of the enum can be found in implementation code.
        /// In triangleCutOperator, the triangle will be set to negative.
        /// While in PartCutOperator, the triangow's state will be set from Unknow to negative.
        /// </summary>
        Negative = -1,

        /// <summary>
        /// When cut a part with a plane, this enum is used to tag a triangle that intersects the plane.
        /// </summary>
        OnThePlane = 0,

        /// <summary>
        /// The only state of the enum can be found in implementation code.
        /// In triangleCutOperator, the triangle will be set to positive.
        /// While in PartCutOperator, the triangow's state will be set from Unknow to positive.
        /// </summary>
        Positive = 1,

        /// <summary>
        /// Triangle may come here is either because the triangle is Onthe plane or the triangle's state will remain unknown.
        /// A witness for the last causing is cutting a triangle whose values are: 
        /// point1: 400, 0, 0      distance to plane: 0
        /// point2: 200, 0, 0      distance to plane: 0
        /// point3: 100, 0, 100    distance to plane: 7.07106781186547e-005
        /// </summary>
        Unknown = 2,
    }
    #endregion

    #region Operator Enum
    /// <summary>
    /// Represent the batch type
    /// </summary>
    public enum BatchType
    {
        /// <summary>
        /// There is no batch needed to generate
        /// </summary>
        None,

        /// <summary>
        /// Batches for SC properties are needed
        /// </summary>
        SCProperty,

        /// <summary>
        /// Batches for SC signal are needed
        /// </summary>
        SCSignal,

        /// <summary>
        /// Batches for Rapid data Properties are needed
        /// </summary>
        Rapid,

        /// <summary>
        /// Batches for IO Signals are needed
        /// </summary>
        IOSignal,

        /// <summary>
        /// Batch for the program
        /// </summary>
        Program,

        /// <summary>
        /// Batch for the Conveyor object
        /// </summary>
        Conveyor,

        /// <summary>
        /// Batch for the Timeout
        /// </summary>
        Timeout,
    }

    /// <summary>
    /// enum for spliting the direction of a curve spanned by triangle edge.
    /// </summary>
    internal enum CurveDirection
    {
        /// <summary>
        /// Split in the direction in parall with X axis.
        /// </summary>
        XAxis,

        /// <summary>
        /// Split in the direction in parall with Y axis.
        /// </summary>
        YAxis,

        /// <summary>
        /// Split in the direction in parall with Z axis.
        /// </summary>
        ZAxis,
    }

    /// <summary>
    /// Has no members beyond the three names. Their order sets the values 0, 1 and 2.
    /// </summary>
    internal enum EdgeLength
    {
        Long,

        Middle,

        Short,
    }

    /// <summary>
    /// Overall code for the operators
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// Notify that the operator doesn't perform any actions.
        /// </summary>
        None,

        /// <summary>
        /// Code for success
        /// </summary>
        Success,

        /// <summary>
        /// When there's no part imported
        /// </summary>
        PartsNotImported,

        /// <summary>
        /// When you attempt to cut a already cut body.
        /// </summary>
        PartAlreadyDivided,

        /// <summary>
        /// When you attempt to expand already expanded part.
        /// </summary>
        PartAlreadyExpanded,

        /// <summary>
        /// When you attempt to expand an sub part, which can be further expanded.
        /// </summary>
        FurtherExpand,

        /// <summary>
        /// Generic error of execution failure of operator
        /// </summary>
        ErrorInExecution,

        /// <summary>
        /// Part is filtered (Used for paint process)
        /// </summary>
        PartFiltered,

        /// <summary>
        /// No parts are selected
        /// </summary>
        NoPartsSelected,

        /// <summary>
        /// After filtering Sub Parts, no parts are left
        /// </summary>
        SubPartsFiltered,

        PassedSpaceLimit,
    }

    /// <summary>
    /// enum for painting type of path.
    /// </summary>
    internal enum PaintingStyle
    {
        /// <summary>
        /// The orientation of the tool won't change.
        /// </summary>
        StayOn,

        /// <summary>
        /// The orientation of the tool real-changed.
        /// </summary>
        Regular,
    }

    /// <summary>
    /// State of the point after execute the operator
    /// </summary>
    public enum PointType
    {
        /// <summary>
        /// Acceleration starts
        /// </summary>
        AccelerationStarts,

        /// <summary>
        /// Turn on external paint system
        /// </summary>
        TriggerOn,

        /// <summary>
        /// It the point is none of the them, it is a working area point
        /// </summary>
        IntermediatePoint,

        /// <summary>
        /// Point where a hole starts
        /// </summary>
        HoleStarts,

        /// <summary>
        /// Point where a hole ends
        /// </summary>
        HoleEnds,

        /// <summary>
        /// Turn off external paint system
        /// </summary>
        TriggerOff,

        /// <summary>
        /// Deceleration ends
        /// </summary>
        DecelerationEnds,

        /// <summary>
        /// Point where big turns starts
        /// </summary>
        SharpTurnStarts,

        /// <summary>
        /// Point where big turns ends
        /// </summary>
        SharpTurnEnds,

        /// <summary>
        /// To be removed point.
        /// </summary>
        RemoveLater,

        /// <summary>
        /// Points that not defined.
        /// </summary>
        NotDefined,

        /// <summary>
        /// Turn off the inter.
        /// </summary>
        InterOff,

        /// <summary>
        /// Turn on the inter.
        /// </summary>
        InterOn,

        /// <summary>
        /// Points type used when calculating the Zone point.
        /// </summary>
        ZoneB
    }

    /// <summary>
    /// Indicates the type of path. Used to filter certain types of process level. Suppose we have a path that contains two processing levels, and we had set this option to specific path, when generate modify instruction, this path would won't generate modify instructions.
    /// </summary>
    public enum ProcessLevel
    {
        /// <summary>
        /// Process Level: The modify target will be ActiveWorkObject. In this path, the target would have no transform information and would refer only to the corresponding triangle.
        /// </summary>
        MeshBody,

        /// <summary>
        /// Process Level: The modify calculation target will be a sub active work object which will inherit the tranform information from triangle's original part.And the modify key word for this path is ActiveWorkObject.
        /// </summary>
        MeshFace,

        /// <summary>
        /// Process Level: This path will generate two points. For each point, its modify target would be the second sub ActiveWorkObject, while the parant object would be the first  sub ActiveWorkObject. The origin of created sub active work object is at the centroid of the original triangle, the orientation of the the sub object is formulated with normal of the triangle and the closest edge.
        /// </summary>
        Gap,

        /// <summary>
        /// Error: The triangle may come into this state when it cannot cut the boundary of active work object. So the triangle will remain state unknown.
        /// </summary>
        NoTriangle,
    }

    /// <summary>
    /// Instruction used visitor pattern to linked with method of observer pattern.
    /// </summary>
    public enum SetBrushInstruction
    {
        /// <summary>
        /// Profile of the brush is included with its file in path selecting.
        /// </summary>
        Include,

        /// <summary>
        /// Profile of the brush is not be required when using library brushes.
        /// </summary>
        Exclude,

        NotComplete,
    }

    /// <summary>
    /// Level of the body that operator acts on.
    /// </summary>
    public enum SplitLevel
    {
        /// <summary>
        /// Aims at a part.
        /// </summary>
        Body,

        /// <summary>
        /// Aims at a face of the part.
        /// </summary>
        Face,

        /// <summary>
        /// Aims at a gap between parts.
        /// </summary>
        Gap,
    }

    /// <summary>
    /// Enum for choosing the narrow corner of the fictitious plane as start point when sort the triangle.
    /// </summary>
    internal enum StartPoint
    {
        /// <summary>
        /// The point at origin.
        /// </summary>
        Corner1,

        /// <summary>
        /// The point in positive X axix.
        /// </summary>
        Corner2,

        /// <summary>
        /// The point in positive Z axix.
        /// </summary>
        Corner3,

        /// <summary>
        /// The opposite of Corner one, at the point (X,0,Z).
        /// </summary>
        Corner4,
    }

    /// <summary>
    /// The reference of the feature item.
    /// </summary>
    public enum TargetScope 
    {
        /// <summary>
        /// Refers to data item under the "work object" section of the program configuration file.
        /// </summary>
        Global,

        /// <summary>
        /// Refers to data item under the sub section of the "SprayInstruction" branch of the program. Used in edit process which has no "work object" section.
        /// </summary>
        Local,

        /// <summary>
        /// Refers to data item defined inline.
        /// </summary>
        Inline,
        System,
        Module,
        RobTargetOnly
    }

    #endregion Operator Enum
}
