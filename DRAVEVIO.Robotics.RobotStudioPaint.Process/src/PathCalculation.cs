/*
 * Turns wire curves on a paint panel into robot target points and then refines those points in
 * place. CalculatePosition splits each curve at gaps (HandleHoleAlongCurve), samples positions
 * along its edges (CalculatePositionOnEdges) and tags trigger and hole points, giving a
 * PaintPathPoints nested as path, then segment, then point. AddStayOnTurnPoint, SmoothPosition,
 * CalculateOrientation and ChangeOrientation each edit that same structure by inserting, moving,
 * re-orienting or deleting points, with OffsetPoint and IJKToRPY supplying projected points and
 * Euler angles. The PaintTemplate is shared state: CalculatePosition writes its Curve field before
 * each sampling call. Points that SmoothPosition only marks as RemoveLater are deleted by
 * CalculateOrientation, so smoothing has to run before orientation for those points to disappear.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;

using System.Linq;
using System.Threading;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    internal class PathCalculation
    {
        /// <summary>
        /// Every member is static, and the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private PathCalculation()
        {
        }

        /// <summary>
        /// Each input curve becomes one entry of the result, holding one point list per gap-free
        /// segment. A curve with no gap gives a single segment whose first point is TriggerOn and
        /// whose last point is TriggerOff. Cancellation is checked before and after the gap split,
        /// and an OperationCanceledException leaves through the catch-and-rethrow like any other
        /// exception.
        /// </summary>
        public static PaintPathPoints CalculatePosition(
            IList<Wire[]> curves,
            PaintingType type,
            PaintTemplate setting,
            CancellationToken token)
        {
            PaintPathPoints points = null;
            try
            {
                points = new PaintPathPoints();
                for (int i = 0; i < curves.Count; i++)
                {   //handle each curve 
                    // If cancellation is requested, ThrowIfCancellationRequested throws, and the
                    // general catch below passes the cancellation on to the caller.
                    if (token.IsCancellationRequested)
                        token.ThrowIfCancellationRequested();
                    // Wrapping the single curve in a list makes HandleHoleAlongCurve return only
                    // this curve's segments, in order along the curve.
                    List<Wire[]> listWires = new List<Wire[]>();
                    listWires.Add(curves[i]);
                    List<Wire[]> newCurves = HandleHoleAlongCurve(listWires, type, setting);
                    List<List<Coedge>> coedgeLists = new List<List<Coedge>>();
                    foreach (Wire[] wires in newCurves)
                    {
                        List<Coedge> edges = new List<Coedge>();
                        foreach (Wire wire in wires)
                        {
                            // Only the first coedge of each wire is used, so each wire contributes
                            // exactly one edge to the segment's edge list.
                            edges.Add(wire.Coedges[0]);
                        }
                        coedgeLists.Add(edges);
                    }

                    if (token.IsCancellationRequested)
                        token.ThrowIfCancellationRequested();

                    Collection<Collection<TargetPoint>> pt = new Collection<Collection<TargetPoint>>();

                    for (int j = 0; j < coedgeLists.Count; j++)
                    {  //handle each hole
                        List<Coedge> edgeList = coedgeLists[j];

                        // setting.Curve is written into the shared template here and read back by
                        // CalculatePositionOnEdges to choose edge margins and trigger points.
                        // Curve 0 always gets FirstCurve, so with a single curve LastCurve is
                        // never chosen. Other painting types leave Curve unchanged.
                        if (type == PaintingType.NormalPainting)
                        {
                            if (i == 0)
                            {
                                setting.Curve = CurveOrder.FirstCurve;
                            }
                            else if (i == curves.Count - 1)
                            {
                                setting.Curve = CurveOrder.LastCurve;
                            }
                            else
                            {
                                setting.Curve = CurveOrder.MiddleCurve;
                            }
                        }

                        Collection<TargetPoint> perPt = CalculatePositionOnEdges(edgeList, type, setting);
                        // Tags depend on the segment's position: with three segments, the first
                        // runs TriggerOn to HoleStarts, the middle HoleEnds to HoleStarts, and the
                        // last HoleEnds to TriggerOff. These overwrite the attributes
                        // CalculatePositionOnEdges set. A list with fewer than two points gets no
                        // tags but is still added below.
                        if (perPt.Count >= 2)
                        {
                            TargetPoint startPt = perPt[0];
                            TargetPoint endPt = perPt[perPt.Count - 1];
                            if (coedgeLists.Count == 1)
                            {
                                startPt.Attribute = PointType.TriggerOn;
                                endPt.Attribute = PointType.TriggerOff;
                            }
                            else if (coedgeLists.Count > 1)
                            {
                                if (j == 0)
                                {
                                    startPt.Attribute = PointType.TriggerOn;
                                    endPt.Attribute = PointType.HoleStarts;
                                }
                                else if (j == coedgeLists.Count - 1)
                                {
                                    startPt.Attribute = PointType.HoleEnds;
                                    endPt.Attribute = PointType.TriggerOff;
                                }
                                else
                                {
                                    startPt.Attribute = PointType.HoleEnds;
                                    endPt.Attribute = PointType.HoleStarts;
                                }
                            }
                        }
                        pt.Add(perPt);
                    }
                    points.Add(pt);
                }
            }
            catch (Exception ex)
            {
                // throw; rethrows the same exception with its original stack trace, so the caller
                // sees cancellations and failures unchanged and receives no partial result.
                throw;
            }
            return points;
        }

        /// <summary>
        /// Add stay_on target point when the robot changes route after finishing an item of stroke
        /// </summary>
        public static void AddStayOnTurnPoint(PaintPanel panel, PaintPathPoints pointList, PaintTemplate setting)
        {
            // Every path except the first gets two extra points around its first point, and every
            // path except the last gets two around its final point. Each join between paths
            // therefore gains a ZoneB turn point plus an InterOn or InterOff point on both sides.
            // The new points come from OffsetPoint, so they lie on the nearest panel surface. The
            // orientation already stored on the points is read. When more than one path exists,
            // the last segment of path 0 and the first segment of path 1 must be non-empty.
            try
            {
                int reduceStatue = 1;
                // reduceStatue sets the rotation direction for every path. It becomes -1 when the
                // step from the end of path 0 to the start of path 1 runs against the sense given
                // by the local Y and Z axes at the end of path 0.
                if (pointList.Count > 1)
                {
                    Collection<Collection<TargetPoint>> listA = pointList[0];
                    Collection<Collection<TargetPoint>> listB = pointList[1];

                    Collection<TargetPoint> pListA = listA[listA.Count - 1];
                    Collection<TargetPoint> pListB = listB[0];

                    TargetPoint endPointA = pListA[pListA.Count - 1];
                    TargetPoint startPointB = pListB[0];

                    Vector3 offsetAB = startPointB.Frame.Transform.Translation - endPointA.Frame.Transform.Translation;
                    offsetAB.Normalize();
                    Matrix4 featurePoint = endPointA.Frame.Transform.Matrix;
                    Vector3 direction = featurePoint.GetAxisVector(Axis.Y);
                    Vector3 normal = featurePoint.GetAxisVector(Axis.Z);
                    // The Acos of the triple product is converted to degrees. A product of 1 gives
                    // 0 and keeps 1, a product of 0 gives 90 and also keeps 1, and a product of -1
                    // gives 180 and flips the direction to -1.
                    double angle = System.Math.Acos(offsetAB.Cross(direction).Dot(normal)) * 180 / 3.1415926;
                    if (angle > 90)
                    {
                        reduceStatue = -1;
                    }
                }

                for (int i = 0; i < pointList.Count; i++)
                {   //handle each path
                    Collection<Collection<TargetPoint>> listP = pointList[i];
                    int sign;
                    // Even paths use sign 1 and odd paths use -1, matching CalculateOrientation,
                    // which treats odd paths as running in reverse.
                    if (i % 2 == 0)
                    {
                        sign = 1;
                    }
                    else
                    {
                        sign = -1;
                    }
                    // offsetZ is the slope TurningOffset*0.001 over Pitch, angle is its
                    // arctangent, and offsetPitch is the hypotenuse. With TurningOffset 50 and
                    // Pitch 0.05, offsetZ is 1, angle is about 0.785 and offsetPitch is about
                    // 0.0707.
                    double offsetZ = setting.TurningOffset*0.001 / setting.Pitch;
                    double angle = System.Math.Atan(offsetZ);
                    double offsetPitch = setting.Pitch * System.Math.Sqrt(1 + offsetZ * offsetZ);
                    if (i != 0)
                    {
                        Collection<TargetPoint> points = listP[0];
                        //Reduce flow on 
                        if (points.Count > 0)
                        {
                            TargetPoint p = points[0];

                            Matrix4 mdf = p.Frame.Transform.GlobalMatrix;
                            // The copied global matrix is turned about its own Z axis through the
                            // point so that its Y axis tilts by the slope angle. That tilted axis
                            // gives the turn point's offset direction, while the reduced-flow
                            // point uses the unrotated Y axis.
                            mdf.Rotate(p.Frame.Transform.Translation, mdf.GetAxisVector(Axis.Z), reduceStatue * sign * angle);
                            Vector3 vectorK = mdf.GetAxisVector(Axis.Y);
                            vectorK.Normalize();
                            // aP lies offsetPitch along the negated tilted axis, scaled by sign.
                            // raP lies ReducedFlowOffset along the negated own Y axis, scaled by
                            // -sign. OffsetPoint projects both onto the panel.
                            TargetPoint aP = OffsetPoint(panel, p.Frame.Transform.Translation, -vectorK, offsetPitch, sign);
                            TargetPoint raP = OffsetPoint(panel, p.Frame.Transform.Translation, -p.Frame.Transform.Matrix.GetAxisVector(Axis.Y), setting.ReducedFlowOffset, -sign);
                            // aP takes the original point's Euler angles in place of the ones
                            // OffsetPoint derived.
                            aP.Frame.Transform.RX = p.Frame.Transform.RX;
                            aP.Frame.Transform.RY = p.Frame.Transform.RY;
                            aP.Frame.Transform.RZ = p.Frame.Transform.RZ;
                            // Insertion order matters: after aP goes to index 0, the original
                            // point sits at index 1, so raP inserted at index 2 lands right after
                            // it, giving aP, p, raP.
                            points.Insert(0, aP);
                            aP.Attribute = PointType.ZoneB;
                            points.Insert(2, raP);
                            raP.Attribute = PointType.InterOff;
                        }
                    }
                    // This applies to every path but the last, on that path's final segment, and
                    // only when that segment has points.
                    if (i != pointList.Count - 1 && listP[listP.Count - 1].Count > 0)
                    {
                        Collection<TargetPoint> points = listP[listP.Count - 1];
                        // The final sub-stroke is only used when it is non-empty.
                        TargetPoint p = points[points.Count - 1];
                        //Reduce Flow Before Turing
                        Matrix4 mdf = p.Frame.Transform.GlobalMatrix;
                        mdf.Rotate(p.Frame.Transform.Translation, mdf.GetAxisVector(Axis.Z), reduceStatue * sign * angle);
                        Vector3 vectorK = mdf.GetAxisVector(Axis.Y);
                        vectorK.Normalize();
                        // bP and rbP mirror aP and raP with the signs swapped.
                        TargetPoint bP = OffsetPoint(panel, p.Frame.Transform.Translation, -vectorK, offsetPitch, -sign);
                        TargetPoint rbP = OffsetPoint(panel, p.Frame.Transform.Translation, -p.Frame.Transform.Matrix.GetAxisVector(Axis.Y), setting.ReducedFlowOffset, sign);
                        bP.Frame.Transform.RX = p.Frame.Transform.RX;
                        bP.Frame.Transform.RY = p.Frame.Transform.RY;
                        bP.Frame.Transform.RZ = p.Frame.Transform.RZ;
                        points.Add(bP);
                        bP.Attribute = PointType.ZoneB;
                        // After bP is appended, index Count-2 holds the original last point, so
                        // rbP goes just before it, giving rbP, p, bP at the tail.
                        points.Insert(points.Count - 2, rbP);
                        rbP.Attribute = PointType.InterOn;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }


        /// <summary>
        /// Smooth path
        /// </summary>
        public static void SmoothPosition(PaintPathPoints pointList, PaintTemplate setting)
        {
            // Three passes run over every segment. The first takes a running three-point average
            // of positions. The second removes nearly straight interior points. The third removes
            // points closer than MaxChordDev unless they begin a sharp turn. A point in the second
            // or second-to-last slot is only marked RemoveLater. Any exception is caught and
            // dropped, which can leave the list partly processed.
            try
            {
                //Interval of points
                foreach (Collection<Collection<TargetPoint>> pointArray in pointList)
                {
                    foreach (Collection<TargetPoint> pt in pointArray)
                    {
                        if (pt != null && pt.Count > 4)
                        {
                            // Only indices 2 to Count-3 move, so the first two and last two points
                            // keep their positions. With five points only index 2 is averaged,
                            // using points 1, 2 and 3.
                            for (int i = 1; i < pt.Count - 3; i++)
                            {
                                TargetPoint pre = pt[i];
                                TargetPoint p = pt[i + 1];
                                TargetPoint next = pt[i + 2];
                                Vector3 pre_v = pre.Frame.Transform.Translation;
                                Vector3 v = p.Frame.Transform.Translation;
                                Vector3 next_v = next.Frame.Transform.Translation;
                                // pre was already moved on the previous iteration, so each average
                                // uses the smoothed predecessor and the raw successor.
                                p.Frame.Transform.X = (pre_v.x + v.x + next_v.x) / 3.0;
                                p.Frame.Transform.Y = (pre_v.y + v.y + next_v.y) / 3.0;
                                p.Frame.Transform.Z = (pre_v.z + v.z + next_v.z) / 3.0;
                            }
                        }
                    }
                }
                //Delete close points
              
                int forre_count = 0;
                foreach (Collection<Collection<TargetPoint>> pointArray in pointList)
                {
                    foreach (Collection<TargetPoint> pt in pointArray)
                    {
                        if (pt != null && pt.Count > 2)
                        {
                            // Each window pre, p, next tests its middle point. Count is re-read on
                            // every iteration because points are removed inside the loop.
                            for (int i = 0; i < pt.Count - 2; i++)
                            {
                                TargetPoint pre = pt[i];
                                TargetPoint p = pt[i + 1];
                                TargetPoint next = pt[i + 2];
                                Vector3 pre_v = pre.Frame.Transform.Translation;
                                Vector3 v = p.Frame.Transform.Translation;
                                Vector3 next_v = next.Frame.Transform.Translation;
                                double curvature = CalculateCurvature(pre_v, v, next_v);
                                // A curvature below 1/MaxRadius means the circle through the three
                                // points is wider than MaxRadius, so p adds little bend. For
                                // (0,0,0), (1,1,0), (2,0,0) the curvature is 1, and with MaxRadius
                                // 2 the point is kept because 1 exceeds 0.5. A NaN curvature,
                                // which comes from coincident points, also removes p.
                                if (double.IsNaN(curvature) || curvature < 1 / setting.MaxRadius)
                                {
                                    // When p is the second or second-to-last point, it is marked
                                    // instead of deleted.
                                    if (i == 0 || i == pt.Count - 3)
                                    {
                                        p.Attribute = PointType.RemoveLater;
                                    }
                                    else
                                    {
                                        // After the removal, the decrement repeats the same i, so
                                        // the window re-forms around the point that moved into p's
                                        // place.
                                        pt.Remove(p);
                                        i--;
                                        forre_count++;
                                    }
                                }
                            }
                        }
                    }
                }

                // The limit is converted to radians so it can be compared with the Acos results
                // below.
                double maxTurnRadian = Globals.DegToRad(setting.MaxTurnAngleInDegree);
                foreach (Collection<Collection<TargetPoint>> pointArray in pointList)
                {
                    foreach (Collection<TargetPoint> pt in pointArray)
                    {
                        if (pt != null && pt.Count > 2)
                        {
                            // Each adjacent pair p, next is examined, and a pair closer than
                            // MaxChordDev is thinned unless the path turns sharply there.
                            for (int i = 0; i < pt.Count - 1; i++)
                            {
                                TargetPoint p = pt[i];
                                TargetPoint next = pt[i + 1];
                                Vector3 v = p.Frame.Transform.Translation;
                                Vector3 next_v = next.Frame.Transform.Translation;
                                Vector3 next_2_v;
                                if (i < pt.Count - 2)
                                {
                                    TargetPoint next_2 = pt[i + 2];
                                    next_2_v = next_2.Frame.Transform.Translation;
                                }
                                else
                                    next_2_v = new Vector3();
                                if (v.Distance(next_v) < setting.MaxChordDev)
                                {
                                    if (i < pt.Count - 2)
                                    {
                                        //To check turning point
                                        Vector3 dir = next_v - v;
                                        Vector3 dir2 = next_2_v - next_v;
                                        dir.Normalize();
                                        dir2.Normalize();
                                        // radian is the turn between the segments p to next and
                                        // next to next2: 0 for a straight line and pi for a
                                        // reversal. A NaN from a zero-length segment is treated as
                                        // no turn.
                                        double radian = System.Math.Acos(dir.Dot(dir2));
                                        if (double.IsNaN(radian) || radian < maxTurnRadian)
                                        {
                                            // Here next is deleted, or at the ends only marked
                                            // RemoveLater, as in the previous pass.
                                            if (i == 0 || i == pt.Count - 3)
                                            {
                                                next.Attribute = PointType.RemoveLater;
                                            }
                                            else
                                            {
                                                pt.Remove(next);
                                                i--;
                                                forre_count++;
                                            }
                                        }
                                        else
                                        {
                                            // A short pair that turns by at least
                                            // MaxTurnAngleInDegree is kept and tagged as the start
                                            // and end of a sharp turn.
                                            p.Attribute = PointType.SharpTurnStarts;
                                            next.Attribute = PointType.SharpTurnEnds;
                                        }
                                    }
                                    else
                                    {
                                        // When next is the segment's last point, p is removed
                                        // instead, so the final point stays.
                                        if (pt.Count > 2)
                                        {
                                            pt.Remove(p);
                                            i--;
                                            forre_count++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// change the orientation of the target points near a corner point or a another path is totally opposite direction 
        /// </summary>
        public static void ChangeOrientation(PaintPathPoints pointList)
        {
            // Within each segment, the X axes of neighbouring points are compared. When they
            // differ by more than 90 degrees, the later point is turned half a turn about its Z
            // axis. Each flipped point then becomes the reference for its successor, so flips can
            // chain along a segment. Exceptions are caught and dropped.
            try
            {
                foreach (Collection<Collection<TargetPoint>> pointArray in pointList)
                {
                    foreach (Collection<TargetPoint> pt in pointArray)
                    {
                        if (pt != null)
                        {
                            for (int i = 0; i < pt.Count - 1; i++)
                            {
                                TargetPoint p = pt[i];
                                TargetPoint next = pt[i + 1];
                                Vector3 v = p.Frame.Transform.Matrix.GetAxisVector(Axis.X);
                                Vector3 next_v = next.Frame.Transform.Matrix.GetAxisVector(Axis.X);
                                // The dot product of unit X axes is the cosine of the angle
                                // between them, so Acos gives 0 for equal axes and pi for opposite
                                // axes.
                                double angle = System.Math.Acos(v.Dot(next_v));
                                //If the orientation  change more than 90 degree, we need to change it again
                                if (angle > System.Math.PI / 2.0)
                                {
                                    Matrix4 mdf = next.Frame.Transform.Matrix;
                                    // With direction -Y and normal Z, IJKToRPY builds X = (-Y)×Z =
                                    // -X and Y = Z×(-X) = -Y. Z stays while X and Y reverse, which
                                    // is a 180 degree turn about the tool Z axis.
                                    mdf.EulerZYX = IJKToRPY(-mdf.GetAxisVector(Axis.Y), mdf.GetAxisVector(Axis.Z));
                                    next.Frame.Transform.Matrix = mdf;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// handle hole in curve
        /// </summary>
        private static List<Wire[]> HandleHoleAlongCurve(IList<Wire[]> curves, PaintingType type, PaintTemplate setting)
        {
            // Each curve is scanned for a gap between one wire's end vertex and the next wire's
            // start vertex. For AirHoleLine, a long enough gap cuts the curve into separate wire
            // arrays. Every other gap is bridged by a straight line wire so the array stays
            // continuous. If an exception occurs, it is dropped and the arrays built so far are
            // returned.
            List<Wire[]> newCurves = new List<Wire[]>();
            try
            {
                for (int i = 0; i < curves.Count; i++)
                {
                    Wire[] wires = curves[i];
                    // wires is reassigned inside this loop, so the bound is re-read on every pass.
                    for (int j = 0; j < wires.GetLength(0) - 1; j++)
                    {
                        Wire preWire = wires[j];
                        Wire nextWire = wires[j + 1];
                        Vector3 pt1 = preWire.EndVertex.Position;
                        Vector3 pt2 = nextWire.StartVertex.Position;
                        double dis = pt1.Distance(pt2);
                        // Gaps of 1e-05 or less count as touching and are left alone.
                        if (dis > 1e-05)
                        {
                            bool isCutLine = false;
                            double cutLen = pt1.Distance(pt2);
                            List<Wire> wiresBeforeGap = new List<Wire>();
                            List<Wire> wiresAfterGap = new List<Wire>();

                            double offsetTriggerOn = setting.OffsetTriggerOn;
                            double offsetTriggerOff = setting.OffsetTriggerOff;
                            double holeWidth = setting.HoleWidth;
                            double minDis = setting.MinPointDistance;

                            // Only AirHoleLine gaps longer than both trigger offsets plus
                            // HoleWidth are considered for a cut. For every other type, isCutLine
                            // stays false and the gap is bridged.
                            if (type == PaintingType.AirHoleLine && cutLen > offsetTriggerOn + offsetTriggerOff + holeWidth)
                            {
                                double pt1ToPointOn = 0;
                                double pt2ToPointOff = 0;
                                // The wires are split at the gap, and the lengths on each side are
                                // summed.
                                for (int k = 0; k < wires.GetLength(0); k++)
                                {
                                    if (k <= j)
                                    {
                                        wiresBeforeGap.Add(wires[k]);
                                        pt1ToPointOn += wires[k].Length;
                                    }
                                    else
                                    {
                                        wiresAfterGap.Add(wires[k]);
                                        pt2ToPointOff += wires[k].Length;
                                    }
                                }
                                double pt1ToOriPoint = 0;
                                if (offsetTriggerOn >= 0)
                                {
                                    // This is the distance from the trigger-on offset to the next
                                    // multiple of MinPointDistance. With offsetTriggerOn 0.03 and
                                    // minDis 0.02, (int)(1.5) is 1, so the result is 0.02×2−0.03 =
                                    // 0.01. A negative offset gives its magnitude.
                                    pt1ToOriPoint = minDis * ((int)(offsetTriggerOn / minDis) + 1) - offsetTriggerOn;
                                }
                                else
                                {
                                    pt1ToOriPoint = -offsetTriggerOn;
                                }

                                // isTrigOn and isTrigOff flag a side whose wire length, adjusted
                                // by the offsets, falls under one MinPointDistance. Each flag
                                // drops its own trigger offset from the gap length needed for a
                                // cut. With both flags set, only HoleWidth must be exceeded; with
                                // neither, the gap must exceed all three values added together.
                                bool isTrigOn = pt1ToPointOn + offsetTriggerOff - pt1ToOriPoint < minDis;
                                bool isTrigOff = (pt2ToPointOff + offsetTriggerOff - pt1ToOriPoint < minDis) && pt2ToPointOff < pt1ToOriPoint;
                                if (isTrigOn && !isTrigOff && cutLen > offsetTriggerOff + holeWidth)
                                {
                                    isCutLine = true;
                                }
                                if (!isTrigOn && isTrigOff && cutLen > offsetTriggerOn + holeWidth)
                                {
                                    isCutLine = true;
                                }
                                if (isTrigOn && isTrigOff && cutLen > holeWidth)
                                {
                                    isCutLine = true;
                                }
                                if (!isTrigOn && !isTrigOff && cutLen > offsetTriggerOn + offsetTriggerOff + holeWidth)
                                {
                                    isCutLine = true;
                                }

                            }
                            // A cut stores the wires before the gap as one segment and restarts
                            // the scan on the wires after it. Setting j to -1 makes it 0 after the
                            // loop increment.
                            if (isCutLine)
                            {
                                newCurves.Add(wiresBeforeGap.ToArray()); ;
                                wires = wiresAfterGap.ToArray();
                                j = -1;
                            }
                            else
                            {

                                // Otherwise a straight line wire from pt1 to pt2 is inserted after
                                // wire j. The next iteration then pairs that bridge with the
                                // following wire, and their gap is zero.
                                List<Wire> bridgedWires = new List<Wire>(wires);
                                Body body = Body.CreateLine(pt1, pt2);
                                bridgedWires.Insert(j + 1, body.Shells[0].Wires[0]);
                                wires = bridgedWires.ToArray();
                            }
                        }
                    }
                    // The wires left after any cuts form the curve's last segment.
                    newCurves.Add(wires);
                }
            }
            catch (Exception ex)
            {

            }
            return newCurves;
        }

        /// <summary>
        /// calculate position on edges
        /// </summary>
        private static Collection<TargetPoint> CalculatePositionOnEdges(IList<Coedge> edges, PaintingType type,PaintTemplate setting)
        {
            // Points are sampled every MinPointDistance along the straight chords between each
            // coedge's start and end vertices. Trigger-on and trigger-off points are added beyond
            // the ends where the painting type and curve order select them. Only positions and
            // attributes are set, and orientation is left for CalculateOrientation. An empty edge
            // list gives an empty collection, and an exception returns the points built so far.
            Collection<TargetPoint> pt = new Collection<TargetPoint>();
            if (edges.Count == 0)
                return pt;
            try
            {
                // lens[k] is the length of the first k edges. Edges of length 0.1 and 0.2 give
                // lens = [0, 0.1, 0.3], and lens[edges.Count] is the total length.
                double[] lens = new double[edges.Count + 1];
                lens[0] = 0;
                for (int i = 1; i <= edges.Count; i++)
                {
                    lens[i] = lens[i - 1] + edges[i - 1].Edge.Length;
                }

                Coedge startEdge = edges[0];
                Coedge endEdge = edges[edges.Count - 1];
                Vector3 startEdgeDir = startEdge.EndVertex.Position - startEdge.StartVertex.Position;
                startEdgeDir.Normalize();
                Vector3 endEdgeDir = endEdge.EndVertex.Position - endEdge.StartVertex.Position;
                endEdgeDir.Normalize();

                double TriggerOn = setting.OffsetTriggerOn;
                double TriggerOff = setting.OffsetTriggerOff;
                double MinPointDistance = setting.MinPointDistance;

                // By default, sampling starts and stops one MinPointDistance inside the ends.
                double edgeTriggerOn = MinPointDistance;
                double edgeTriggerOFF = MinPointDistance;

                //Calculate along striped on whole panel
                if (type == PaintingType.NormalPainting && setting.Curve != CurveOrder.FirstCurve)
                {
                    // On NormalPainting curves other than the first, the start margin becomes
                    // TurnEdgeOffset + Pitch. The next check does the same for the end margin on
                    // curves other than the last.
                    edgeTriggerOn = setting.TurnEdgeOffset + setting.Pitch;
                }
                if (type == PaintingType.NormalPainting && setting.Curve != CurveOrder.LastCurve)
                {
                    edgeTriggerOFF = setting.TurnEdgeOffset + setting.Pitch;
                }
                // When the chain closes on itself, both trigger points fall on the shared start
                // and end vertex.
                if (startEdge.StartVertex.Position.AlmostEquals(endEdge.EndVertex.Position))
                {
                    TriggerOn = 0;
                    TriggerOff = 0;
                }
                // triggerPointOn lies TriggerOn back from the first vertex along the first edge's
                // direction. triggerPointOff lies TriggerOff past the last vertex along the last
                // edge's direction.
                Vector3 triggerPointOn = startEdge.StartVertex.Position - new Vector3(TriggerOn * startEdgeDir.x, TriggerOn * startEdgeDir.y, TriggerOn * startEdgeDir.z);
                Vector3 triggerPointOff = endEdge.EndVertex.Position + new Vector3(TriggerOff * endEdgeDir.x, TriggerOff * endEdgeDir.y, TriggerOff * endEdgeDir.z);

                // A TriggerOn point is added only for AirHoleLine and for the first NormalPainting
                // curve.
                if (type == (PaintingType.AirHoleLine) || (type == PaintingType.NormalPainting && setting.Curve == CurveOrder.FirstCurve))
                {
                    TargetPoint ptOn = new TargetPoint();
                    ptOn.Frame.Transform.X = triggerPointOn.x;
                    ptOn.Frame.Transform.Y = triggerPointOn.y;
                    ptOn.Frame.Transform.Z = triggerPointOn.z;
                    ptOn.Attribute = PointType.TriggerOn;
                    pt.Add(ptOn);
                }

                Vector3 preEdgeEndPos = new Vector3();
                Vector3 nextEdgeBeginPos = new Vector3();

                //Calculate the points
                int startIndex = 0;
                // This is the number of grid points between the margins. With total length 300,
                // both margins 20 and spacing 20, (260/20) gives 13, so 14 points are placed at
                // 20, 40 … 280. The cast truncates toward zero, so a span short by less than one
                // spacing still yields 1.
                int pointCount = (int)((lens[edges.Count] - edgeTriggerOn - (edgeTriggerOFF)) / MinPointDistance) + 1;

                // When the margins overlap by more than one spacing but the length still exceeds
                // the start margin, one point is kept at the start margin.
                if (pointCount < 1 && lens[edges.Count] - edgeTriggerOn > 0)
                {
                    pointCount = 1;
                }
                if (pointCount > 0)
                {
                    for (int i = 0; i < pointCount; i++)
                    {
                        // ptDis is the arc-length position of sample i, measured from the first
                        // vertex.
                        double ptDis = edgeTriggerOn + MinPointDistance * i;

                        for (int j = startIndex; j < edges.Count; j++)
                        {
                            // startIndex only moves forward because ptDis grows, so edges already
                            // passed are not searched again. A ptDis beyond the total length
                            // matches no edge and adds no point.
                            if (lens[j] <= ptDis && ptDis <= lens[j + 1])
                            {
                                TargetPoint ptInner = new TargetPoint();
                                Coedge edge = edges[j];
                                preEdgeEndPos = edge.StartVertex.Position;
                                nextEdgeBeginPos = edge.EndVertex.Position;
                                // This is linear interpolation along the chord. With lens [0, 0.1,
                                // 0.3] and ptDis 0.15, edge 1 matches and the point lies 0.05/0.2
                                // = 0.25 of the way from that edge's start vertex to its end
                                // vertex.
                                ptInner.Frame.Transform.X = preEdgeEndPos.x + (ptDis - lens[j]) / edge.Edge.Length * (nextEdgeBeginPos.x - preEdgeEndPos.x);
                                ptInner.Frame.Transform.Y = preEdgeEndPos.y + (ptDis - lens[j]) / edge.Edge.Length * (nextEdgeBeginPos.y - preEdgeEndPos.y);
                                ptInner.Frame.Transform.Z = preEdgeEndPos.z + (ptDis - lens[j]) / edge.Edge.Length * (nextEdgeBeginPos.z - preEdgeEndPos.z);
                                ptInner.Attribute = PointType.IntermediatePoint;
                                pt.Add(ptInner);
                                break;
                            }
                            else
                            {
                                startIndex = j + 1;
                            }
                        }
                    }
                }

                // A TriggerOff point is added only for AirHoleLine and for the last NormalPainting
                // curve.
                if (type == PaintingType.AirHoleLine || (type == PaintingType.NormalPainting && setting.Curve == CurveOrder.LastCurve))
                {
                    // When the length cannot fit both margins, the trigger-off point is the last
                    // vertex itself. If it cannot even fit the start margin, the first vertex is
                    // added before it, with no attribute set here, so the segment still has two
                    // points.
                    if (lens[edges.Count] - edgeTriggerOn - edgeTriggerOFF < 0)
                    {
                        if (lens[edges.Count] - edgeTriggerOn < 0)//Pattern Too Simple
                        {
                            Coedge firstedge = edges[0];
                            if (firstedge != null)
                            {
                                TargetPoint s1 = new TargetPoint();
                                s1.Frame.Transform.X = firstedge.StartVertex.Position.x;
                                s1.Frame.Transform.Y = firstedge.StartVertex.Position.y;
                                s1.Frame.Transform.Z = firstedge.StartVertex.Position.z;
                                pt.Add(s1);
                            }
                        }
                        TargetPoint ptEnd = new TargetPoint();
                        Coedge lastedge = edges[edges.Count - 1];
                        ptEnd.Frame.Transform.X = lastedge.EndVertex.Position.x;
                        ptEnd.Frame.Transform.Y = lastedge.EndVertex.Position.y;
                        ptEnd.Frame.Transform.Z = lastedge.EndVertex.Position.z;
                        ptEnd.Attribute = PointType.TriggerOff;
                        pt.Add(ptEnd);
                    }
                    else
                    {
                        // In the usual case, the extended trigger-off point computed above is
                        // used.
                        TargetPoint ptOff = new TargetPoint();
                        ptOff.Frame.Transform.X = triggerPointOff.x;
                        ptOff.Frame.Transform.Y = triggerPointOff.y;
                        ptOff.Frame.Transform.Z = triggerPointOff.z;
                        ptOff.Attribute = PointType.TriggerOff;
                        pt.Add(ptOff);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return pt;
        }

        /// <summary>
        /// offset point
        /// </summary>
        private static TargetPoint OffsetPoint(PaintPanel panel,Vector3 point, Vector3 offsetDir, double offsetDistance, int sign)
        {
            //This method offsets point along vector with offset distance.
            Vector3 ptOnAir = point + offsetDir * sign * offsetDistance;
            // The point is moved by sign×offsetDistance along offsetDir and then snapped to the
            // closest surface point among the panel's parts. Parts whose nearest point is 100000
            // or more away are ignored, and if no part is closer, nearPoint stays the zero vector.
            double min = 100000;
            Vector3 nearPoint = new Vector3();
            Vector3 nearNormal = new Vector3();
            
            Face _face;
            foreach (Part part in panel)
            {
                part.TryGetNormalToSurface(ptOnAir, out var newPoint, out var normal, out _face);
                double dis = ptOnAir.Distance(newPoint);
                if (dis < min)
                {
                    min = dis;
                    nearPoint = newPoint;
                    nearNormal = normal;
                }
            }
            // The frame's Z axis is the inward normal. Its direction axis points from the surface
            // point toward the original point when sign is 1, and away from it when sign is -1.
            Vector3 rpy = IJKToRPY((double)(-sign) * (nearPoint - point), -nearNormal);
            TargetPoint refPt = new TargetPoint();
            refPt.Frame.Transform.RX = rpy.x;
            refPt.Frame.Transform.RY = rpy.y;
            refPt.Frame.Transform.RZ = rpy.z;
            refPt.Frame.Transform.Translation = nearPoint;
            return refPt;
        }

        /// <summary>
        /// Calculate the orientation.
        /// </summary>
        public static void CalculateOrientation(PaintPanel panel, PaintPathPoints pointList, PaintingType type, PaintTemplate setting)
        {
            // For every point, Euler angles are built from the travel direction and the panel
            // normal at that point. Acceleration and deceleration points are added at segment
            // ends, and points marked RemoveLater are deleted last. Odd-indexed paths count as
            // running in reverse, so their direction vector is negated. Exceptions are caught and
            // dropped, which can leave a segment partly processed.
            try
            {
                bool isReverse = false;
                int reverse = 1;
                for (int i = 0; i < pointList.Count; i++)
                {
                    Collection<Collection<TargetPoint>> ptList = pointList[i];
                    if (i % 2 == 1)
                    {
                        isReverse = true;
                        reverse = -1;
                    }
                    else
                    {
                        isReverse = false;
                        reverse = 1;
                    }

                    //Calculate the normal to the surface
                    foreach (Collection<TargetPoint> pt in ptList)
                    {
                        Vector3 toolVector = new Vector3();
                        for (int j = 0; j < pt.Count; j++)
                        {
                            TargetPoint p = pt[j];

                            Vector3 currentPoint = p.Frame.Transform.Translation;
                            if (j < pt.Count - 1)
                            {
                                TargetPoint next = pt[j + 1];
                                // On even paths, toolVector points from the next point back to the
                                // current one; on odd paths, it points from the current point to
                                // the next.
                                toolVector = currentPoint - next.Frame.Transform.Translation;
                                if (isReverse)
                                {
                                    toolVector = -toolVector;
                                }
                                toolVector.Normalize();
                                double min = 100000;
                                Vector3 nearPoint = new Vector3();
                                Vector3 nearNormal = new Vector3();
                                Vector3 averageNormal = new Vector3();
                                int overlap = 0;
                               
                                Face _face;
                                foreach (Part part in panel)
                                {
                                    part.TryGetNormalToSurface(currentPoint, out var newPoint, out var normal, out _face);
                                    double dis = currentPoint.Distance(newPoint);
                                    // Parts within 1e-05 of the point, as at a seam between parts,
                                    // all count: their normals are summed and averaged instead of
                                    // using a single nearest part.
                                    if (dis < 0.00001)
                                    {
                                        overlap++;
                                        averageNormal = normal + averageNormal;
                                        continue;
                                    }

                                    if (dis < min)
                                    {
                                        min = dis;
                                        nearPoint = newPoint;
                                        nearNormal = normal;
                                    }
                                }

                                // The averaged normal from touching parts takes precedence over
                                // the nearest-part normal.
                                if (overlap > 0)
                                {
                                    nearNormal = averageNormal / overlap;
                                }

                                // Passing the negated normal makes the frame's Z axis point into
                                // the surface.
                                Vector3 rpy = IJKToRPY(-toolVector, -nearNormal);
                                p.Frame.Transform.X = currentPoint.x;
                                p.Frame.Transform.Y = currentPoint.y;
                                p.Frame.Transform.Z = currentPoint.z;
                                // A NaN angle, which a zero direction vector can produce, leaves
                                // the previously stored angle in place.
                                if (!double.IsNaN(rpy.x))
                                    p.Frame.Transform.RX = rpy.x;
                                if (!double.IsNaN(rpy.y))
                                    p.Frame.Transform.RY = rpy.y;
                                if (!double.IsNaN(rpy.z))
                                    p.Frame.Transform.RZ = rpy.z;
                            }
                            else
                            {
                                // The last point has no successor, so it copies the angles of the
                                // point before it.
                                p.Frame.Transform.X = currentPoint.x;
                                p.Frame.Transform.Y = currentPoint.y;
                                p.Frame.Transform.Z = currentPoint.z;
                                if (pt.Count >= 2)
                                {
                                    TargetPoint pre = pt[pt.Count - 2];
                                    p.Frame.Transform.RZ = pre.Frame.Transform.RZ;
                                    p.Frame.Transform.RY = pre.Frame.Transform.RY;
                                    p.Frame.Transform.RX = pre.Frame.Transform.RX;
                                }
                            }
                            // Acceleration points go on every AirHoleLine segment and on segments
                            // of the first NormalPainting path, except a segment that starts at a
                            // hole end.
                            if (type == PaintingType.AirHoleLine || (type == PaintingType.NormalPainting && i == 0))
                            {
                                if (j == 0)
                                {
                                    if (p.Attribute != PointType.HoleEnds)
                                    {
                                        TargetPoint ptac = new TargetPoint();
                                        ptac.Attribute = PointType.AccelerationStarts;
                                        // toolVector×reverse undoes the odd-path negation, so the
                                        // acceleration point lies OffsetAcceleration before the
                                        // first point, on the side away from the second point.
                                        if (toolVector.Length() >= 0.0 || !double.IsNaN(toolVector[0]))
                                            ptac.Frame.Transform.X = p.Frame.Transform.X + setting.OffsetAcceleration * toolVector[0] * reverse;
                                        if (toolVector.Length() >= 1.0 || !double.IsNaN(toolVector[1]))
                                            ptac.Frame.Transform.Y = p.Frame.Transform.Y + setting.OffsetAcceleration * toolVector[1] * reverse;
                                        if (toolVector.Length() >= 2.0 || !double.IsNaN(toolVector[2]))
                                            ptac.Frame.Transform.Z = p.Frame.Transform.Z + setting.OffsetAcceleration * toolVector[2] * reverse;
                                        ptac.Frame.Transform.RX = p.Frame.Transform.RX;
                                        ptac.Frame.Transform.RY = p.Frame.Transform.RY;
                                        ptac.Frame.Transform.RZ = p.Frame.Transform.RZ;
                                        // Inserting at index 0 shifts p to index 1, and j++ keeps
                                        // j on p so the loop resumes with the next original point.
                                        pt.Insert(0, ptac);
                                        j++;
                                    }
                                }
                            }
                            // Deceleration points are added at the last point of each segment of
                            // AirHoleLine, or of the last NormalPainting path, unless that point
                            // starts a hole.
                            if (type == PaintingType.AirHoleLine || (type == PaintingType.NormalPainting && i == pointList.Count - 1))
                            {
                                //Insert the deceleration point
                                if (j == pt.Count - 1)
                                {
                                    if (p.Attribute != PointType.HoleStarts)
                                    {
                                        TargetPoint ptdc = new TargetPoint();
                                        ptdc.Attribute = PointType.DecelerationEnds;
                                        // At the last point, toolVector still holds the direction
                                        // from the previous pair, so the point lands
                                        // OffsetDeceleration beyond the end in the travel
                                        // direction.
                                        if (toolVector.Length() >= 0.0 || !double.IsNaN(toolVector[0]))
                                            ptdc.Frame.Transform.X = p.Frame.Transform.X - setting.OffsetDeceleration * toolVector[0] * reverse;
                                        if (toolVector.Length() >= 1.0 || !double.IsNaN(toolVector[1]))
                                            ptdc.Frame.Transform.Y = p.Frame.Transform.Y - setting.OffsetDeceleration * toolVector[1] * reverse;
                                        if (toolVector.Length() >= 2.0 || !double.IsNaN(toolVector[2]))
                                            ptdc.Frame.Transform.Z = p.Frame.Transform.Z - setting.OffsetDeceleration * toolVector[2] * reverse;
                                        ptdc.Frame.Transform.RX = p.Frame.Transform.RX;
                                        ptdc.Frame.Transform.RY = p.Frame.Transform.RY;
                                        ptdc.Frame.Transform.RZ = p.Frame.Transform.RZ;
                                        pt.Add(ptdc);
                                        // j++ steps past the appended point, so it gets no
                                        // orientation pass of its own and the loop ends.
                                        j++;
                                    }
                                }
                            }
                        }
                        // RemoveLater points are deleted only after every orientation is computed,
                        // so they still served as neighbours for the direction vectors.
                        for (int j = 0; j < pt.Count; j++)
                        {
                            TargetPoint p = pt[j];
                            if (p.Attribute == PointType.RemoveLater)
                            {
                                pt.Remove(p);
                                j--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Convert a direction and a normal vector to Euler angles
        /// </summary>
        private static Vector3 IJKToRPY(Vector3 vDirection, Vector3 vNormal)
        {
            // A right-handed frame is built whose Z column is vNormal as passed in. X is direction
            // × normal and Y is normal × X, both normalized, and the frame's ZYX Euler angles are
            // returned. If building the frame throws, the angles of a new Matrix4 are returned.
            Matrix4 orientation = new Matrix4();
            try
            {
                // For direction (1,0,0) and normal (0,0,1), X = (0,-1,0) and Y = (1,0,0).
                Vector3 vP = vDirection.Cross(vNormal);
                Vector3 vQ = vNormal.Cross(vP);
                vP.Normalize();
                vQ.Normalize();
                orientation = new Matrix4(vP, vQ, vNormal, new Vector3(0.0, 0.0, 0.0));
            }
            catch (Exception ex)
            {

            }
            return orientation.EulerZYX;
        }

        /// <summary>
        /// Calculate curvature
        /// </summary>
        private static double CalculateCurvature(Vector3 v0, Vector3 v1, Vector3 v2)
        {
            //Calculate the curvature
            double radius = 0;
            // The result is the curvature 1/R of the circle through the three points; the variable
            // named radius holds that reciprocal.
            try
            {
                Vector3 v0v1 = v1 - v0;
                Vector3 v1v2 = v2 - v1;
                Vector3 v0v2 = v2 - v0;
                double a = v0v1.Length();
                double b = v1v2.Length();
                double c = v0v2.Length();
                // The law of cosines gives alpha, the angle at v1 between sides a and b, which
                // lies opposite side c.
                double alpha = System.Math.Acos((a * a + b * b - c * c) / (2 * a * b));
                // By the law of sines, R = c / (2 sin alpha), and sin(pi − alpha) equals sin
                // alpha. For (0,0,0), (1,1,0), (2,0,0): a = b = √2, c = 2, the cosine is 0, alpha
                // = pi/2, R = 1 and the result is 1. Collinear points give alpha = pi, so R grows
                // without bound and the result is near 0. A repeated point makes a or b zero, and
                // the result is NaN.
                double R = 0.5 * c / System.Math.Sin(System.Math.PI - alpha);
                radius = 1.0 / R;
            }
            catch (Exception ex)
            {

            }
            return radius;
        }

    }
}
