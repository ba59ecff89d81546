/*
 * Stores one mesh triangle as three points plus their mesh indexes, and splits it along a plane.
 * CutTriangle measures each vertex's signed distance to the plane and records the triangle's side
 * in Tag as a Planeside value. When the vertices lie on both sides, it builds three smaller
 * triangles from the two edge crossings and tags each with its own side. Triangles built without
 * indexes, including every sub-triangle from a cut, carry -1 for all three indexes.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh
{
    using DRAVEVIO.Robotics.Math;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Summary description for Triangle <see cref="Triangle"/>. In RobotStudio, triangles are the basic triangle node. 
    /// In this class, it is used to cache the triangle in context and during paint compute process.
    /// </summary>
    internal class Triangle
    {
        #region field

        /// <summary>
        /// the points of the triangle.
        /// </summary>
        private Vector3[] _points;

        /// <summary>
        /// the indexes of the triangle's points in the mesh.
        /// </summary>
        private List<int> _pointsIndexes;

        /// <summary>
        /// a communication variable.
        /// </summary>
        private object _tag;
        #endregion

        /// <summary>
        /// Shared by both other constructors, so the point array has three slots and the index list
        /// exists before they fill them.
        /// </summary>
        private Triangle()
        {
            this._points = new Vector3[3];
            this._pointsIndexes = new List<int>();
        }

        internal Vector3 Point1
        {
            get { return this._points[0]; }
        }

        internal int Point1Index
        {
            get { return this._pointsIndexes[0]; }
        }

        internal Vector3 Point2
        {
            get { return this._points[1]; }
        }

        internal int Point2Index
        {
            get { return this._pointsIndexes[1]; }
        }

        internal Vector3 Point3
        {
            get { return this._points[2]; }
        }

        internal int Point3Index
        {
            get { return this._pointsIndexes[2]; }
        }

        /// <summary>
        /// The live index list, which either constructor fills with three entries. Point1Index to
        /// Point3Index read its first three elements.
        /// </summary>
        internal List<int> PointsIndexes
        {
            get { return this._pointsIndexes; }
        }

        /// <summary>
        /// Communication variable.
        /// </summary>
        internal object Tag
        {
            // CutTriangle writes a Planeside value here, both on this triangle and on each
            // sub-triangle it creates.
            get { return this._tag; }
            set { this._tag = value; }
        }

        /// <summary>
        /// Initialized the Triangle, the triangle's and the indexes in mesh.
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="point3"></param>
        internal Triangle(Vector3 point1, Vector3 point2, Vector3 point3)
            : this()
        {
            this._points[0] = point1;
            this._points[1] = point2;
            this._points[2] = point3;

            // -1 marks a point with no known position in the mesh.
            this._pointsIndexes.Add(-1);
            this._pointsIndexes.Add(-1);
            this._pointsIndexes.Add(-1);
        }

        /// <summary>
        /// Initialized the Triangle with locationand index.
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="point3"></param>
        /// <param name="index1"></param>
        /// <param name="index2"></param>
        /// <param name="index3"></param>
        internal Triangle(Vector3 point1, Vector3 point2, Vector3 point3, int index1, int index2, int index3)
            : this()
        {
            this._points[0] = point1;
            this._points[1] = point2;
            this._points[2] = point3;

            this._pointsIndexes.Add(index1);
            this._pointsIndexes.Add(index2);
            this._pointsIndexes.Add(index3);
        }

        /// <summary>
        /// Method for cutting triangle with an fictitious plane.
        /// </summary>
        /// <param name="plane">The fictitious plane need to cut.</param>
        /// <returns></returns>
        public List<Triangle> CutTriangle(Plane plane)
        {
            List<Triangle> trianglesResult = new List<Triangle>();

            Triangle subTriangle1 = null;
            Triangle subTriangle2 = null;
            Triangle subTriangle3 = null;
            try
            {
                // Each d is the vertex's offset from its projection, measured along plane.Normal.
                // It is positive on the side the normal points to, negative on the other side, and
                // zero on the plane.
                double d1 = (Point1 - plane.ProjectPoint(Point1)).Dot(plane.Normal), d2 = (Point2 - plane.ProjectPoint(Point2)).Dot(plane.Normal), d3 = (Point3 - plane.ProjectPoint(Point3)).Dot(plane.Normal);

                // A vertex with d of zero fits either side, so a triangle that only touches the
                // plane is not cut. A triangle lying fully in the plane gets Positive because this
                // test runs first.
                if (d1 >= 0 && d2 >= 0 && d3 >= 0)
                {
                    //Triangle is positive
                    Tag = Planeside.Positive;
                }
                else if (d1 <= 0 && d2 <= 0 && d3 <= 0)
                {
                    //Triagnle is negative
                    Tag = Planeside.Negative;
                }
                else
                {
                    //Triangle intersect with the plane
                    Tag = Planeside.OnThePlane;

                    // Example: take a plane through the origin with normal (0,0,1) and vertices
                    // (0,0,1), (1,0,-1), (-1,0,-1). This gives d1 = 1 and d2 = d3 = -1. Edges 1-2
                    // and 1-3 cross the plane at (0.5,0,0) and (-0.5,0,0), so the first branch
                    // runs: the tip at Point1 is tagged Positive and the other two pieces
                    // Negative.
                    Vector3 optPoint12 = new Vector3(), optPoint13 = new Vector3(), optPoint23 = new Vector3();
                    bool result12 = plane.Intersect(Point1, Point2, ref optPoint12);
                    bool result13 = plane.Intersect(Point1, Point3, ref optPoint13);
                    bool result23 = plane.Intersect(Point2, Point3, ref optPoint23);

                    // The pair of crossed edges picks the vertex that is alone on its side. Pairs
                    // are tested in this order, so the first true pair wins, and if none is true
                    // all sub-triangles stay null.
                    if (result12 && result13)
                    {
                        // subTriangle1 is the tip cut off around Point1. subTriangle2 and
                        // subTriangle3 split the remaining four-sided piece along the diagonal
                        // from Point2 to optPoint13. Each piece keeps the vertex winding of the
                        // original triangle.
                        subTriangle1 = new Triangle(Point1, optPoint12, optPoint13);
                        subTriangle2 = new Triangle(Point2, optPoint13, optPoint12);
                        subTriangle3 = new Triangle(Point2, Point3, optPoint13);

                        // Only the lone vertex's sign is needed: the tip takes its side and the
                        // other two pieces take the opposite side.
                        if (d1 > 0)
                        {
                            subTriangle1.Tag = Planeside.Positive;
                            subTriangle2.Tag = Planeside.Negative;
                            subTriangle3.Tag = Planeside.Negative;
                        }
                        else
                        {
                            subTriangle1.Tag = Planeside.Negative;
                            subTriangle2.Tag = Planeside.Positive;
                            subTriangle3.Tag = Planeside.Positive;
                        }
                    }
                    else if (result12 && result23)
                    {
                        // Same scheme with Point2 as the lone vertex; the rest is split along the
                        // diagonal from Point1 to optPoint23.
                        subTriangle1 = new Triangle(Point2, optPoint23, optPoint12);
                        subTriangle2 = new Triangle(Point1, optPoint12, optPoint23);
                        subTriangle3 = new Triangle(Point3, Point1, optPoint23);

                        if (d2 > 0)
                        {
                            subTriangle1.Tag = Planeside.Positive;
                            subTriangle2.Tag = Planeside.Negative;
                            subTriangle3.Tag = Planeside.Negative;
                        }
                        else
                        {
                            subTriangle1.Tag = Planeside.Negative;
                            subTriangle2.Tag = Planeside.Positive;
                            subTriangle3.Tag = Planeside.Positive;
                        }
                    }
                    else if (result13 && result23)
                    {
                        // Point3 is the lone vertex here; the rest is split along the diagonal
                        // from Point2 to optPoint13.
                        subTriangle1 = new Triangle(Point3, optPoint13, optPoint23);
                        subTriangle2 = new Triangle(Point2, optPoint23, optPoint13);
                        subTriangle3 = new Triangle(Point1, Point2, optPoint13);

                        if (d3 > 0)
                        {
                            subTriangle1.Tag = Planeside.Positive;
                            subTriangle2.Tag = Planeside.Negative;
                            subTriangle3.Tag = Planeside.Negative;
                        }
                        else
                        {
                            subTriangle1.Tag = Planeside.Negative;
                            subTriangle2.Tag = Planeside.Positive;
                            subTriangle3.Tag = Planeside.Positive;
                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
            // The sub-triangles are added even when null, so the count stays three.
            trianglesResult.Add(subTriangle1);
            trianglesResult.Add(subTriangle2);
            trianglesResult.Add(subTriangle3);

            return trianglesResult;
        }
    }
}
