/*
 * Builds rectangular cutting quads across a box, slices mesh models with them into line wires, and
 * orders the wires into one curve per plane. GetClippingNumber turns a size, offset and pitch into
 * the start distance and count that the pitch overload of CalculateClippingPlane steps through;
 * the ClippingNumber overload spreads planes evenly instead, and both move each corner through the
 * pose from trans and ori. CalculateClippingCurve cuts each mesh triangle with each plane through
 * IntersectTrianglePlane and IntersectEdgePlane. It then passes each plane's segments to
 * GeometryHelper.ArrangeWires and HandleOverlappingCurves, and finally reverses curves in place so
 * neighbouring curves run opposite ways.
 */
using System;
using System.Collections.Generic;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Holds no state; each method works only on its arguments.
    /// </summary>
    internal static class ClippingPlane
    {
        /// <summary>
        /// Returns quads for the x, then y, then z axis; each quad lies in a plane normal to one
        /// axis and spans the box's full extent on the other two. Counts are truncated toward zero
        /// and negatives become 0. Cancellation is checked only between axes and throws
        /// OperationCanceledException.
        /// </summary>
        public static List<Vector3[]> CalculateClippingPlane(Vector3 trans, Vector3 ori, Vector3 minCorner, Vector3 maxCorner, Vector3 startDistance, Vector3 clippingNumber, double pitch, bool reverse, bool createAtCenter,System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            // Stays null on every early return, so callers must expect null as well as an empty
            // list (all counts and start distances zero).
            List<Vector3[]> clippingPlanes = null;
            try
            {
                int i = 0, j = 0, k = 0;

                if (clippingNumber.x != 0)
                {
                    // The cast truncates toward zero, so a fractional count such as 4.5 from
                    // GetClippingNumber becomes 4.
                    i = (int)clippingNumber.x;
                }

                if (clippingNumber.y != 0)
                {
                    j = (int)clippingNumber.y;
                }

                if (clippingNumber.z != 0)
                {
                    k = (int)clippingNumber.z;
                }

                Vector3 differenceBetweenCorners = maxCorner - minCorner;
                // Corners that almost coincide on all three axes return null rather than an empty
                // list.
                if (!differenceBetweenCorners.AlmostEquals(new Vector3(0, 0, 0)))
                {
                    if (i < 0)
                    {
                        i = 0;
                    }
                    if (j < 0)
                    {
                        j = 0;
                    }
                    if (k < 0)
                    {
                        k = 0;
                    }
                    // The width test is exact, and an axis asked for planes with zero width makes
                    // the whole call return null, even if other axes could be cut.
                    if (i > 0)
                    {
                        if (maxCorner.x == minCorner.x)
                        {
                            return clippingPlanes;
                        }
                    }
                    if (j > 0)
                    {
                        if (maxCorner.y == minCorner.y)
                        {
                            return clippingPlanes;
                        }
                    }
                    if (k > 0)
                    {
                        if (maxCorner.z == minCorner.z)
                        {
                            return clippingPlanes;
                        }
                    }

                    Vector3[] points = new Vector3[4];
                    double x = 0, y = 0, z = 0;
                    clippingPlanes = new List<Vector3[]>();
                    // Centre mode emits at most one quad per axis with a positive count, one pitch
                    // past the start distance, and ignores reverse and the size of the count.
                    if (createAtCenter)
                    {
                        if (i>0)
                        {
                            // Each quad needs its own array because the list keeps the reference
                            // and the final loop rewrites the corners in place.
                            points = new Vector3[4];
                            // Example: minCorner.x 0, startDistance.x 0.1 and pitch 0.2 place the
                            // plane at x = 0.3.
                            x = minCorner.x + startDistance.x + pitch;
                            // Corners run (min y, min z), (min y, max z), (max y, max z), (max y,
                            // min z), so consecutive corners walk round the rectangle.
                            points[0].x = x;
                            points[0].y = minCorner.y;
                            points[0].z = minCorner.z;

                            points[1].x = x;
                            points[1].y = minCorner.y;
                            points[1].z = maxCorner.z;

                            points[2].x = x;
                            points[2].y = maxCorner.y;
                            points[2].z = maxCorner.z;

                            points[3].x = x;
                            points[3].y = maxCorner.y;
                            points[3].z = minCorner.z;
                            clippingPlanes.Add(points);
                        }
                        // Checked once per axis, not once per plane.
                        if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                        if (j > 0)
                        {
                            points = new Vector3[4];
                            y = minCorner.y + startDistance.y + pitch;
                            points[0].x = minCorner.x;
                            points[0].y = y;
                            points[0].z = minCorner.z;

                            points[1].x = minCorner.x;
                            points[1].y = y;
                            points[1].z = maxCorner.z;

                            points[2].x = maxCorner.x;
                            points[2].y = y;
                            points[2].z = maxCorner.z;

                            points[3].x = maxCorner.x;
                            points[3].y = y;
                            points[3].z = minCorner.z;
                            clippingPlanes.Add(points);
                        }
                        if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                        if (k > 0)
                        {
                            points = new Vector3[4];
                            z = minCorner.z + startDistance.z + pitch;
                            points[0].x = minCorner.x;
                            points[0].y = minCorner.y;
                            points[0].z = z;

                            points[1].x = maxCorner.x;
                            points[1].y = minCorner.y;
                            points[1].z = z;

                            points[2].x = maxCorner.x;
                            points[2].y = maxCorner.y;
                            points[2].z = z;

                            points[3].x = minCorner.x;
                            points[3].y = maxCorner.y;
                            points[3].z = z;
                            clippingPlanes.Add(points);
                        }
                        if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                    }
                    // Stepped mode: an axis with a positive count gets count + 1 quads (count 0 to
                    // i inclusive), and an axis with count 0 but a positive start distance gets
                    // one quad at that distance.
                    if(!createAtCenter)
                    {
                        if (i > 0 || startDistance.x > 0)
                        {
                            for (int count = 0; count <= i; count++)
                            {
                                points = new Vector3[4];
                                // Example: minCorner.x 0, startDistance.x 0.1, pitch 0.2 and i = 4
                                // give x = 0.1, 0.3, 0.5, 0.7, 0.9. Nothing bounds x by
                                // maxCorner.x, so a large pitch or count can place quads past the
                                // box.
                                x = minCorner.x + startDistance.x + pitch * count;
                                points[0].x = x;
                                points[0].y = minCorner.y;
                                points[0].z = minCorner.z;

                                points[1].x = x;
                                points[1].y = minCorner.y;
                                points[1].z = maxCorner.z;

                                points[2].x = x;
                                points[2].y = maxCorner.y;
                                points[2].z = maxCorner.z;

                                points[3].x = x;
                                points[3].y = maxCorner.y;
                                points[3].z = minCorner.z;
                                // Reverse mirrors the plane coordinate against the box extent. For
                                // example, with extent 1.0 and x = 0.3, the plane moves to 0.7.
                                // The mirrored value is taken relative to minCorner, so it stays
                                // inside the box.
                                if (reverse)
                                {
                                    for (int p = 0; p < 4; p++)
                                    {
                                        points[p].x = minCorner.x + differenceBetweenCorners.x - (x - minCorner.x);
                                    }
                                }
                                clippingPlanes.Add(points);
                            }
                        }
                        if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                        // Same stepping along y; the quads span x and z.
                        if (j > 0 || startDistance.y > 0)
                        {
                            for (int count = 0; count <= j; count++)
                            {
                                points = new Vector3[4];
                                y = minCorner.y + startDistance.y + pitch * count;
                                points[0].x = minCorner.x;
                                points[0].y = y;
                                points[0].z = minCorner.z;

                                points[1].x = minCorner.x;
                                points[1].y = y;
                                points[1].z = maxCorner.z;

                                points[2].x = maxCorner.x;
                                points[2].y = y;
                                points[2].z = maxCorner.z;

                                points[3].x = maxCorner.x;
                                points[3].y = y;
                                points[3].z = minCorner.z;
                                if (reverse)
                                {
                                    for (int p = 0; p < 4; p++)
                                    {
                                        // Mirrors y against the box extent, as the x loop does.
                                        points[p].y = minCorner.y + differenceBetweenCorners.y - (y - minCorner.y);
                                    }
                                }
                                clippingPlanes.Add(points);
                            }
                        }
                        if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                        // Same stepping along z; corners here run (min x, min y), (max x, min y),
                        // (max x, max y), (min x, max y).
                        if (k > 0 || startDistance.z > 0)
                        {
                            for (int count = 0; count <= k; count++)
                            {
                                points = new Vector3[4];
                                z = minCorner.z + startDistance.z + pitch * count;
                                points[0].x = minCorner.x;
                                points[0].y = minCorner.y;
                                points[0].z = z;

                                points[1].x = maxCorner.x;
                                points[1].y = minCorner.y;
                                points[1].z = z;

                                points[2].x = maxCorner.x;
                                points[2].y = maxCorner.y;
                                points[2].z = z;

                                points[3].x = minCorner.x;
                                points[3].y = maxCorner.y;
                                points[3].z = z;
                                if (reverse)
                                {
                                    for (int p = 0; p < 4; p++)
                                    {
                                        points[p].z = minCorner.z + differenceBetweenCorners.z - (z - minCorner.z);
                                    }
                                }
                                clippingPlanes.Add(points);
                            }
                        }
                        if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                    }
                    // Maps every quad from box coordinates into the pose built from trans and ori.
                    // Writing points[n] changes the array the list holds, so the list itself is
                    // updated. The same matrix is rebuilt for each quad.
                    for (int m = 0; m < clippingPlanes.ToArray().Length; m++)
                    {
                        points = clippingPlanes[m];
                        Matrix4 matrix = new Matrix4(trans, ori);
                        for (int n = 0; n < 4; n++)
                            points[n] = matrix.MultiplyPoint(points[n]);
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace; the try block adds no
                // handling.
                throw;
            }
            return clippingPlanes;
        }

        /// <summary>
        /// Spreads planes evenly: an axis with a positive count gets that many quads, dividing its
        /// extent into count + 1 equal slabs, so no quad lies on a box face. Quads overshoot the
        /// max side by 0.1 for x and y planes and by 0.02 for z planes. Returns null only when all
        /// extents are almost zero. It takes no cancellation token and, unlike the pitch overload,
        /// does not give up on a zero-width axis.
        /// </summary>
        public static List<Vector3[]> CalculateClippingPlane(Vector3 trans, Vector3 ori, Vector3 minCorner, Vector3 maxCorner, ClippingNumber clippingNumber)
        {
            List<Vector3[]> clippingPlanes = null;
            try
            {
                int i = 0, j = 0, k = 0;

                if (clippingNumber.XClippingPlanes != 0)
                {
                    i = clippingNumber.XClippingPlanes;
                }

                if (clippingNumber.YClippingPlanes != 0)
                {
                    j = clippingNumber.YClippingPlanes;
                }

                if (clippingNumber.ZClippingPlanes != 0)
                {
                    k = clippingNumber.ZClippingPlanes;
                }

                Vector3 differenceBetweenCorners = maxCorner - minCorner;
                if (!differenceBetweenCorners.AlmostEquals(new Vector3(0, 0, 0)))
                {
                    if (i < 0)
                    {
                        i = 0;
                    }
                    if (j < 0)
                    {
                        j = 0;
                    }
                    if (k < 0)
                    {
                        k = 0;
                    }
                    // A zero-width axis is widened by 0.005 on each side. differenceBetweenCorners
                    // was taken before this, so a count on that axis gets increment 0 and every
                    // such quad sits at the widened minimum.
                    if (maxCorner.x.Equals(minCorner.x))
                    {
                        maxCorner.x = maxCorner.x + 0.005;
                        minCorner.x = minCorner.x - 0.005;
                    }
                    if (maxCorner.y.Equals(minCorner.y))
                    {
                        maxCorner.y = maxCorner.y + 0.005;
                        minCorner.y = minCorner.y - 0.005;
                    }
                    if (maxCorner.z.Equals(minCorner.z))
                    {
                        maxCorner.z = maxCorner.z + 0.005;
                        minCorner.z = minCorner.z - 0.005;
                    }
                    clippingPlanes = new List<Vector3[]>();
                    Vector3[] points;
                    Vector3 increment = new Vector3();
                    if (i > 0)
                    {
                        // Example: extent 1.0 with i = 3 gives increment 0.25 and quads at min +
                        // 0.25, 0.5 and 0.75.
                        increment.x = (differenceBetweenCorners.x / (i + 1));
                    }
                    if (j > 0)
                    {
                        increment.y = (differenceBetweenCorners.y / (j + 1));
                    }
                    if (k > 0)
                    {
                        increment.z = (differenceBetweenCorners.z / (k + 1));
                    }
                    if (i > 0)
                    {
                        for (int count = 1; count <= i; count++)
                        {
                            points = new Vector3[4];
                            double x = minCorner.x + increment.x * count;
                            points[0].x = x;
                            points[0].y = minCorner.y;
                            points[0].z = minCorner.z;
                            // A min-side coordinate exactly equal to 0 is moved to a small
                            // negative value, so the quad then reaches past 0 on that side, much
                            // as the + 0.1 reaches past the max side.
                            if (points[0].y.Equals(0))
                            {
                                points[0].y = -0.1;
                            }
                            if (points[0].z.Equals(0))
                            {
                                points[0].z = -0.1;
                            }
                            points[1].x = x;
                            points[1].y = minCorner.y;
                            points[1].z = maxCorner.z + 0.1;
                            if (points[1].y.Equals(0))
                            {
                                points[1].y = -0.02;
                            }
                            points[2].x = x;
                            points[2].y = maxCorner.y + 0.1;
                            points[2].z = maxCorner.z + 0.1;
                            points[3].x = x;
                            points[3].y = maxCorner.y + 0.1;
                            points[3].z = minCorner.z;
                            if (points[3].z.Equals(0))
                            {
                                points[3].z = -0.1;
                            }
                            clippingPlanes.Add(points);
                        }
                    }
                    if (j > 0)
                    {
                        for (int count = 1; count <= j; count++)
                        {
                            points = new Vector3[4];
                            double y = minCorner.y + increment.y * count;
                            // A y plane within 0.000001 of zero is shifted by 0.00001; only the y
                            // axis gets this nudge.
                            if (System.Math.Abs(System.Math.Abs(y) - 0) < 0.000001)
                            {
                                y += (double)0.00001;
                            }
                            points[0].x = minCorner.x;
                            points[0].y = y;
                            points[0].z = minCorner.z;
                            if (points[0].x.Equals(0))
                            {
                                points[0].x = -0.1;
                            }
                            if (points[0].z.Equals(0))
                            {
                                points[0].z = -0.1;
                            }
                            points[1].x = minCorner.x;
                            points[1].y = y;
                            points[1].z = maxCorner.z + 0.1;
                            if (points[1].x.Equals(0))
                            {
                                points[1].x = -0.1;
                            }
                            points[2].x = maxCorner.x + 0.1;
                            points[2].y = y;
                            points[2].z = maxCorner.z + 0.1;
                            points[3].x = maxCorner.x + 0.1;
                            points[3].y = y;
                            points[3].z = minCorner.z;
                            if (points[3].z.Equals(0))
                            {
                                points[3].z = -0.1;
                            }
                            clippingPlanes.Add(points);
                        }
                    }
                    if (k > 0)
                    {
                        for (int count = 1; count <= k; count++)
                        {
                            points = new Vector3[4];
                            double z = minCorner.z + increment.z * count;
                            points[0].x = minCorner.x;
                            points[0].y = minCorner.y;
                            points[0].z = z;
                            if (points[0].x.Equals(0))
                            {
                                points[0].x = -0.02;
                            }
                            if (points[0].y.Equals(0))
                            {
                                points[0].y = -0.02;
                            }
                            // The z quads overshoot by 0.02 rather than 0.1, and their zero
                            // min-side coordinates become -0.02.
                            points[1].x = maxCorner.x + 0.02;
                            points[1].y = minCorner.y;
                            points[1].z = z;
                            if (points[1].y.Equals(0))
                            {
                                points[1].y = -0.02;
                            }
                            points[2].x = maxCorner.x + 0.02;
                            points[2].y = maxCorner.y + 0.02;
                            points[2].z = z;
                            points[3].x = minCorner.x;
                            points[3].y = maxCorner.y + 0.02;
                            points[3].z = z;
                            if (points[3].x.Equals(0))
                            {
                                points[3].x = -0.02;
                            }
                            clippingPlanes.Add(points);
                        }
                    }
                    // The same in-place move into the trans and ori pose as in the pitch overload.
                    for (int m = 0; m < clippingPlanes.ToArray().Length; m++)
                    {
                        points = clippingPlanes[m];
                        Matrix4 matrix = new Matrix4(trans, ori);
                        for (int n = 0; n < 4; n++)
                            points[n] = matrix.MultiplyPoint(points[n]);
                    }
                }
            }
            catch
            {
                throw;
            }
            return clippingPlanes;
        }

        /// <summary>
        /// Returns one wire array per plane that cut any triangle, in plane order. Planes that hit
        /// nothing add no entry, so result indices need not match planeCornerList. Returns null
        /// when paintMM, its MeshModelList or planeCornerList is null. Wires are in world
        /// coordinates: corners go into each model's frame for the cut, and segment ends come back
        /// through the model's Coordinate.
        /// </summary>
        internal static List<Wire[]> CalculateClippingCurve(Vector3 trans, PaintMeshModel2 paintMM, List<Vector3[]> planeCornerList, PaintTemplate setting, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            List<Wire[]> calculatedWire = null;
            try
            {
                if (paintMM != null && paintMM.MeshModelList != null && planeCornerList != null)
                {
                    calculatedWire = new List<Wire[]>();
                    // Planes are processed in list order, which fixes the order of the returned
                    // curves and the direction pass below.
                    for (int i = 0; i < planeCornerList.Count; i++)
                    {
                        if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                        Vector3[] corners = planeCornerList[i];
                        List<Wire> wireCurveBase = new List<Wire>();
                        for (int j = 0; j < paintMM.MeshModelList.Count; j++)
                        {
                            if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                            var model = paintMM.MeshModelList[j];
                            // A model whose Coordinate almost equals the pose from a zero vector
                            // and Quaternion(1, 0, 0, 0) uses the corners as given; any other
                            // model gets corners mapped by its inverse Coordinate.
                            var identity = new Matrix4(new Vector3(), new Quaternion(1, 0, 0, 0));
                            var isTransformed = !(model.Coordinate.AlmostEquals(identity));
                            var clippingEdges = new Vector3[4];
                            if (isTransformed)
                            {
                                Matrix4 imj = model.Coordinate.Inverse();
                                for (int k = 0; k < corners.Length; k++)
                                    clippingEdges[k] = imj.MultiplyPoint(corners[k]);
                            }
                            else
                                clippingEdges = corners;

                            // Only the first three corners define the plane. The quad's extent
                            // plays no part, so triangles are cut by the whole unbounded plane.
                            Plane newPlane = new Plane(clippingEdges[0], clippingEdges[1], clippingEdges[2]);

                            // TriangleIndices is read in groups of three vertex indices, one group
                            // per triangle.
                            for (int k = 0; k < model.TriangleIndices.Count; k += 3)
                            {
                                Triangle tri = new Triangle(model.Vertices[model.TriangleIndices[k]], model.Vertices[model.TriangleIndices[k + 1]], model.Vertices[model.TriangleIndices[k + 2]]);
                                List<Vector3> intersectionPoints = IntersectTrianglePlane(tri, newPlane);
                                if (intersectionPoints != null)
                                {
                                    // Results with one or three points are dropped; for example, a
                                    // plane through a vertex that also crosses the opposite edge
                                    // gets the vertex from two edges plus a third point.
                                    if (intersectionPoints.Count == 2)
                                    {
                                        Vector3 p1 = intersectionPoints[0];
                                        Vector3 p2 = intersectionPoints[1];

                                        if (isTransformed)
                                        {
                                            p1 = model.Coordinate.MultiplyPoint(p1);
                                            p2 = model.Coordinate.MultiplyPoint(p2);
                                        }
                                        // A segment shared by adjacent triangles or models is kept
                                        // once; ends are matched in either order with AlmostEquals
                                        // by a linear scan over this plane's wires.
                                        bool isOverlap = false;
                                        foreach (var item in wireCurveBase)
                                        {
                                            if ((item.StartVertex.Position.AlmostEquals(p1) && item.EndVertex.Position.AlmostEquals(p2)) ||
                                                (item.StartVertex.Position.AlmostEquals(p2) && item.EndVertex.Position.AlmostEquals(p1)))
                                            {
                                                isOverlap = true;
                                                break;
                                            }
                                        }

                                        if (!isOverlap)
                                        {
                                            // Each segment becomes its own line body, and only the
                                            // first wire of its first shell is kept.
                                            Body body = Body.CreateLine(p1, p2);
                                            wireCurveBase.Add(body.Shells[0].Wires[0]);
                                        }
                                    }
                                }
                            }
                        }
                        if (wireCurveBase.Count > 0)
                        {
                            Wire[] clippedWire = wireCurveBase.ToArray();

                            // arrange wire curve to make it from the end to the other end.
                            GeometryHelper.ArrangeWires(ref clippedWire);
                            // Only the longest run without a sharp fold is kept; see
                            // HandleOverlappingCurves.
                            List< Wire> arrangedWire = HandleOverlappingCurves(clippedWire);
                            calculatedWire.Add(arrangedWire.ToArray());
                        }
                    }

                    // After finishing calcultaion, reverse the clipping to match built-paths creation info so that it has the same direction with other clipped curves and paths.
                    if (calculatedWire.Count>0)
                    {
                        if (calculatedWire[0].Length>0)
                        {
                            // Compares the distances from trans to the first curve's two ends. The
                            // curve is reversed when the start is nearer and StartCorner is
                            // BottomLeft or BottomRight, or when it is farther and StartCorner is
                            // TopLeft or TopRight; equal distances never reverse it. With no
                            // setting, the first curve is always reversed.
                            var start = calculatedWire[0][0].StartVertex.Position;
                            var end = calculatedWire[0][calculatedWire[0].GetLength(0) - 1].EndVertex.Position;
                            if(setting!=null)
                            {
                                if((trans.Distance(start)<trans.Distance(end) && (setting.StartCorner == Corner.BottomLeft || setting.StartCorner == Corner.BottomRight)) || (trans.Distance(start)>trans.Distance(end) && (setting.StartCorner ==Corner.TopLeft || setting.StartCorner == Corner.TopRight)))
                                {
                                    // If the direction is not the same, reverse the curve for the first clipping curve.
                                    Wire[] arrangedWire = calculatedWire[0];
                                    List<Wire> reversedArrangedWire = new List<Wire>(); ;

                                    // Reversing flips every wire and reverses their order, writing
                                    // back into the same array, so the list entry changes in
                                    // place.
                                    for (int i = arrangedWire.GetLength(0) - 1; i >= 0; i--)
                                    {
                                        arrangedWire[i].ReverseDirection();
                                        reversedArrangedWire.Add(arrangedWire[i]);
                                    }

                                    for (int i = 0; i < arrangedWire.GetLength(0); i++)
                                    {
                                        arrangedWire.SetValue(reversedArrangedWire[i], i);
                                    }
                                }
                            }
                            else
                            {
                                // If the direction is not the same, reverse the curve for the first clipping curve.
                                Wire[] arrangedWire = calculatedWire[0];
                                List<Wire> reversedArrangedWire = new List<Wire>(); ;

                                for (int i = arrangedWire.GetLength(0) - 1; i >= 0; i--)
                                {
                                    arrangedWire[i].ReverseDirection();
                                    reversedArrangedWire.Add(arrangedWire[i]);
                                }

                                for (int i = 0; i < arrangedWire.GetLength(0); i++)
                                {
                                    arrangedWire.SetValue(reversedArrangedWire[i], i);
                                }
                            }
                            
                        }
                    }

                    // If direction is not same between the first and following clipping plane curve, reverse the following one.
                    if (calculatedWire.Count > 0)
                    {
                        // Curve i + 1 is compared with curve i after curve i may itself have been
                        // flipped, so directions alternate down the list.
                        for(int i=0;i< calculatedWire.Count-1;i++)
                        {
                            if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                            var firstCurve = calculatedWire[i];
                            if(firstCurve.Length==0)
                            {
                                continue;
                            }
                            var firstCurveEndPoint = firstCurve[firstCurve.Length - 1].EndVertex.Position;

                            var nextClippingCurve = calculatedWire[i + 1];
                            if (nextClippingCurve.Length == 0)
                            {
                                continue;
                            }
                            Vector3 nextClippingCurveStartPoint = new Vector3();
                            Vector3 nextClippingCurveEndPoint = new Vector3();
                            if (nextClippingCurve.Length != 0)
                            {
                                nextClippingCurveStartPoint = nextClippingCurve[0].StartVertex.Position;
                                nextClippingCurveEndPoint= nextClippingCurve[nextClippingCurve.Length - 1].EndVertex.Position;
                            }

                            // The distances only choose which test applies; the flip itself is
                            // decided by a positive dot product, meaning both curves run the same
                            // way.
                            bool isReverseDirection = false;

                            var distanceToStart = firstCurveEndPoint.Distance(nextClippingCurveStartPoint);
                            var distanceToEnd = firstCurveEndPoint.Distance(nextClippingCurveEndPoint);

                            // The first curve may be just one .
                            if (System.Math.Abs(distanceToStart - distanceToEnd) < 0.00001)
                            {
                                // Equal distances from curve i's end to both ends of the next
                                // curve, as when the next curve starts where it ends, leave the
                                // choice to the directions of the two first wires.
                                var firstCurveDirection = firstCurve[0].EndVertex.Position- firstCurve[0].StartVertex.Position;
                                var nextCurveDirection = nextClippingCurve[0].EndVertex.Position - nextClippingCurve[0].StartVertex.Position;

                                if (firstCurveDirection.Dot(nextCurveDirection)>0)
                                {
                                    isReverseDirection = true;

                                }
                            }
                            else
                            {
                                // Otherwise the start-to-end chords of the two whole curves are
                                // compared.
                                var firstCurveDirection = firstCurve[firstCurve.Length - 1].EndVertex.Position - firstCurve[0].StartVertex.Position;
                                var nextCurveDirection = nextClippingCurve[nextClippingCurve.Length - 1].EndVertex.Position - nextClippingCurve[0].StartVertex.Position;

                                if (firstCurveDirection.Dot(nextCurveDirection) > 0)
                                {
                                    isReverseDirection = true;
                                }
                            }

                            if (isReverseDirection)
                            {
                                // If the direction is not the same, reverse the following clipping curve.
                                Wire[] arrangedWire = calculatedWire[i+1];
                                List<Wire> reversedArrangedWire = new List<Wire>(); ;

                                for (int j = arrangedWire.GetLength(0) - 1; j >= 0; j--)
                                {
                                    arrangedWire[j].ReverseDirection();
                                    reversedArrangedWire.Add(arrangedWire[j]);
                                }

                                for (int j = 0; j < arrangedWire.GetLength(0); j++)
                                {
                                    arrangedWire.SetValue(reversedArrangedWire[j], j);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return calculatedWire;
        }

        /// <summary>
        /// Returns null when no edge meets the plane, otherwise one to three hit points. Edge
        /// Point2 to Point3 is tested only after a hit on an edge from Point1. Any two of the three
        /// edges include one through Point1, so a two-point crossing is never missed.
        /// </summary>
        private static List<Vector3> IntersectTrianglePlane(Triangle t, Plane plane)
        {
            List<Vector3> interPoints = null;
            try
            {
                double s = -1;
                Vector3 pt = new Vector3();

                double[] npl = new double[4];
                // Packs the plane as n[0]x + n[1]y + n[2]z + n[3] = 0, the form IntersectEdgePlane
                // evaluates.
                npl[0] = plane.x; npl[1] = plane.y; npl[2] = plane.z; npl[3] = plane.d;

                pt = IntersectEdgePlane(t.Point1, t.Point2, npl, ref s);
                // The same s is reused for each edge; IntersectEdgePlane assigns it on every path,
                // so a value from the previous edge never carries over.
                if (s >= 0 && s <= 1)
                {
                    if (interPoints == null) { interPoints = new List<Vector3>(); }
                    interPoints.Add(pt);
                }

                pt = IntersectEdgePlane(t.Point1, t.Point3, npl, ref s);
                if (s >= 0 && s <= 1)
                {
                    if (interPoints == null) { interPoints = new List<Vector3>(); }
                    interPoints.Add(pt);
                }

                if (interPoints != null)
                {
                    pt = IntersectEdgePlane(t.Point2, t.Point3, npl, ref s);
                    if (s >= 0 && s <= 1)
                    {
                        if (interPoints == null) { interPoints = new List<Vector3>(); }
                        interPoints.Add(pt);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return interPoints;
        }

        /// <summary>
        /// Sets s to the hit's fraction of the way from p0 to p1 and returns the point when s is in
        /// [0, 1]. Otherwise it returns the zero vector with s outside that range, -1 for a
        /// parallel edge. Example: p0 (0,0,0), p1 (2,0,0), n (1,0,0,-1): the unit direction is
        /// (1,0,0), s = -(0 - 1)/1 = 1, dividing by length 2 gives 0.5, and the point is (1,0,0).
        /// </summary>
        private static Vector3 IntersectEdgePlane(Vector3 p1, Vector3 p0, double[] n, ref double s)
        {
            Vector3 intersectionPoint = new Vector3();

            try
            {
                Vector3 p1p0 = (p1 - p0);
                p1p0.Normalize();

                // The test is exact, and an edge lying in the plane also lands here, so it yields
                // no point.
                if (n[0] * p1p0[0] + n[1] * p1p0[1] + n[2] * p1p0[2] == 0)
                {
                    s = -1;
                }
                else
                {
                    // s starts as the signed distance from p0 to the plane along the unit
                    // direction. A negative s, with the plane behind p0, is left unscaled and
                    // counts as a miss.
                    s = -(n[0] * p0[0] + n[1] * p0[1] + n[2] * p0[2] + n[3]) / (n[0] * p1p0[0] + n[1] * p1p0[1] + n[2] * p1p0[2]);

                    if (s >= 0)
                    {
                        // Dividing by the edge length turns the distance into a 0-to-1 fraction;
                        // beyond 1 the plane lies past p1.
                        s = s / (p1.Distance(p0));
                        if (s <= 1)
                        {
                            intersectionPoint = new Vector3();
                            intersectionPoint[0] = p0[0] + s * (p1[0] - p0[0]);
                            intersectionPoint[1] = p0[1] + s * (p1[1] - p0[1]);
                            intersectionPoint[2] = p0[2] + s * (p1[2] - p0[2]);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return intersectionPoint;
        }

        /// <summary>
        /// Splits the arranged wires into runs wherever consecutive wires turn back by more than
        /// 160 degrees, and returns the run with the greatest summed Length. newWires[0] is read
        /// unconditionally, so at least one wire is required. Example: wires A 2 and B 3, a fold,
        /// then C 1 and D 1 give runs [A, B] = 5 and [C, D] = 2, so [A, B] is returned.
        /// </summary>
        private static List<Wire> HandleOverlappingCurves(Wire[] newWires)
        {
            List<Wire> bestPartsList = new List<Wire>();
            try
            {
                List<Wire> currentPartsList = new List<Wire>();
                currentPartsList.Add(newWires[0]);
                // Should not use integer here, in some case, the total length can exceed the max value of int.
                double longestPartsLength = 0;
                double currentPartsLength = newWires[0].Length;
                if (newWires.GetLength(0) > 1)
                {
                    for (int i = 0; i < newWires.GetLength(0) - 1; i++)
                    {
                        Vector3 firstCurveVectorOnNewCurve = new Vector3();
                        firstCurveVectorOnNewCurve = newWires[i].EndVertex.Position - newWires[i].StartVertex.Position;
                        firstCurveVectorOnNewCurve.Normalize();

                        Vector3 nextCurveVectorOnNewCurve = new Vector3();
                        nextCurveVectorOnNewCurve = newWires[i+1].EndVertex.Position - newWires[i+1].StartVertex.Position;
                        nextCurveVectorOnNewCurve.Normalize();

                        // Turn angle in radians between the directions of wire i and wire i + 1; a
                        // value near PI means wire i + 1 runs back along wire i.
                        double angleBetweenTwoVectors = System.Math.Acos(firstCurveVectorOnNewCurve.Dot(nextCurveVectorOnNewCurve));

                        Vector3 nextCurveVector = new Vector3();
                        // nextCurveVector points from wire i's end to wire i + 1's end;
                        // connectionVector, below, points from wire i's end to wire i + 1's start.
                        nextCurveVector = newWires[i+1].EndVertex.Position - newWires[i].EndVertex.Position;
                        nextCurveVector.Normalize();

                        Vector3 connectionVector = new Vector3();
                        connectionVector = newWires[i+1].StartVertex.Position - newWires[i].EndVertex.Position;
                        connectionVector.Normalize();

                        double angleBetweenInlineAndConnectionVector = System.Math.Acos(nextCurveVector.Dot(connectionVector));

                        double angleBetweenInlineAndNextCurveVector = System.Math.Acos(firstCurveVectorOnNewCurve.Dot(nextCurveVector));

                        bool isReCalculationOfClippingNeeded = false;
                        bool isAngleBetweenInlineAndConnectionVectorExceed90 = false;
                        bool isAngleBetweenTwoVectorsDeclineOver160 = false;
                        bool isAngleBetweenInlineAndNextCurveVectorBelow90 = false;
                        if (angleBetweenInlineAndConnectionVector> System.Math.PI/2)
                        {
                            isAngleBetweenInlineAndConnectionVectorExceed90 = true;
                        }

                        // 160 degrees converted to radians; this flag alone decides where runs
                        // split.
                        if (angleBetweenTwoVectors >160*System.Math.PI/180)
                        {
                            isAngleBetweenTwoVectorsDeclineOver160 = true;
                        }

                        if(!isAngleBetweenInlineAndConnectionVectorExceed90 && isAngleBetweenTwoVectorsDeclineOver160 &&(angleBetweenInlineAndNextCurveVector< System.Math.PI / 2))
                        {
                            isAngleBetweenInlineAndNextCurveVectorBelow90 = true;
                        }
                            if (isAngleBetweenInlineAndConnectionVectorExceed90 || isAngleBetweenInlineAndNextCurveVectorBelow90)
                            {
                                isReCalculationOfClippingNeeded = true;
                            }

                        if (isReCalculationOfClippingNeeded)
                        {
                            Body connectBody = Body.CreateLine(newWires[i].StartVertex.Position, newWires[i + 1].StartVertex.Position);

                            newWires[i] = connectBody.Shells[0].Wires[0];
                        }

                        if (isAngleBetweenTwoVectorsDeclineOver160)
                        {
                            // A run only replaces the best one when it is strictly longer, so the
                            // earlier of two equal runs is kept. A new run starts with the wire
                            // after the fold.
                            if(currentPartsLength > longestPartsLength)
                            {
                                bestPartsList = currentPartsList;
                                longestPartsLength = currentPartsLength;
                            }

                            currentPartsList = new List<Wire> { newWires[i + 1] };
                            currentPartsLength = newWires[i + 1].Length;
                        }
                        else
                        {
                            currentPartsList.Add(newWires[i+1]);
                            // The length added is that of the appended wire i + 1.
                            currentPartsLength = currentPartsLength+ newWires[i+1].Length;
                        }
                    }
                }

                // The check uses >=, so the final run wins a tie. With a single wire, that wire is
                // returned.
                if(currentPartsLength>= longestPartsLength)
                {
                    bestPartsList = currentPartsList;
                    longestPartsLength = currentPartsLength;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return bestPartsList;
        }

        /// <summary>
        /// Fills only the axis named by direction: its start distance is startingOffset and its
        /// count is the fractional (size - offset) / pitch, which CalculateClippingPlane later
        /// truncates. Example: size.x 1.0, offset 0.1 and pitch 0.2 give 4.5, hence 4 and five
        /// planes. Any other direction leaves both outputs zero.
        /// </summary>
        internal static void GetClippingNumber(Vector3 size, ref Vector3 startDistance, ref Vector3 clippingNumber, double startingOffset, double pitch, CurveDirection direction)
        {
            // Both ref arguments are replaced, so the values passed in are discarded.
            startDistance = new Vector3();

            clippingNumber = new Vector3();

            try
            {
                if (direction == CurveDirection.XAxis)
                {
                    startDistance.x = startingOffset;
                    clippingNumber.x = (size.x - startDistance.x) / pitch;
                }
                if (direction == CurveDirection.YAxis)
                {
                    startDistance.y = startingOffset;
                    clippingNumber.y = (size.y - startDistance.y) / pitch;
                }
                if (direction == CurveDirection.ZAxis)
                {
                    startDistance.z = startingOffset;
                    clippingNumber.z = (size.z - startDistance.z) / pitch;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
