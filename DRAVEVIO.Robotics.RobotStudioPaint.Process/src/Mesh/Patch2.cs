/*
 * Holds a growing list of triangles, seeded with one triangle, and decides whether the patch is
 * tiny by measuring the axis-aligned box around all its vertices. A patch can only be created from
 * a seed, so its list starts with one entry. Triangles hands out the live list, so any triangles
 * added through it are what IsPatchFiltered later measures.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh
{
    using DRAVEVIO.Robotics.Math;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudioPaint.Process;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class is used to collect all the adjacent triangles of a part. 
    /// </summary>
    internal class Patch2
    {
        #region Field
        /// <summary>
        /// A group of triangles.
        /// </summary>
        private List<Triangle> _triangles;

        #endregion Field

        /// <summary>
        /// Returns the field itself, not a copy, so changes made by callers change this patch.
        /// </summary>
        internal List<Triangle> Triangles
        {
            get { return this._triangles; }
        }

        #region Constructor
        /// <summary>
        /// initialize all the fields.
        /// </summary>
        private Patch2()
        {
            this._triangles = new List<Triangle>();
        }

        /// <summary>
        /// initialize the Patch, cache the witness triangle.
        /// </summary>
        /// <param name="seed">the witness triangle</param>
        internal Patch2(Triangle seed)
            : this()
        {
            // The seed gives the list at least one triangle, which IsPatchFiltered relies on when
            // it reads index 0.
            this._triangles.Add(seed);
        }
        #endregion

        #region method
        /// <summary>
        /// Returns true only when, in each of X, Y and Z, the spread of all vertices is at most
        /// tolerance. Example with tolerance 1: vertices (0,0,0), (0.5,0,0) and (0,0.5,0) give a
        /// spread of 0.5, so the loop continues. A later triangle with a vertex at (2,0,0) makes
        /// diff.x 2, which is above 1, so the result is false.
        /// </summary>
        internal bool IsPatchFiltered(double tolerance)
        {
            bool isFiltered = true;
            try
            {
                // Both corners start at the first vertex, so an empty list throws here, and the
                // catch rethrows that exception.
                Vector3 minPoint = this._triangles[0].Point1;
                Vector3 maxPoint = this._triangles[0].Point1;

                // The box grows triangle by triangle and is tested after each one. The loop stops
                // at the first triangle that pushes any axis past tolerance.
                foreach (Triangle trangle in this._triangles)
                {
                    // else-if is enough because minPoint never exceeds maxPoint, so a value below
                    // the minimum cannot also be above the maximum.
                    if (trangle.Point1.x < minPoint.x)
                        minPoint.x = trangle.Point1.x;
                    else if (trangle.Point1.x > maxPoint.x)
                        maxPoint.x = trangle.Point1.x;

                    if (trangle.Point1.y < minPoint.y)
                        minPoint.y = trangle.Point1.y;
                    else if (trangle.Point1.y > maxPoint.y)
                        maxPoint.y = trangle.Point1.y;

                    if (trangle.Point1.z < minPoint.z)
                        minPoint.z = trangle.Point1.z;
                    else if (trangle.Point1.z > maxPoint.z)
                        maxPoint.z = trangle.Point1.z;

                    if (trangle.Point2.x < minPoint.x)
                        minPoint.x = trangle.Point2.x;
                    else if (trangle.Point2.x > maxPoint.x)
                        maxPoint.x = trangle.Point2.x;

                    if (trangle.Point2.y < minPoint.y)
                        minPoint.y = trangle.Point2.y;
                    else if (trangle.Point2.y > maxPoint.y)
                        maxPoint.y = trangle.Point2.y;

                    if (trangle.Point2.z < minPoint.z)
                        minPoint.z = trangle.Point2.z;
                    else if (trangle.Point2.z > maxPoint.z)
                        maxPoint.z = trangle.Point2.z;

                    if (trangle.Point3.x < minPoint.x)
                        minPoint.x = trangle.Point3.x;
                    else if (trangle.Point3.x > maxPoint.x)
                        maxPoint.x = trangle.Point3.x;

                    if (trangle.Point3.y < minPoint.y)
                        minPoint.y = trangle.Point3.y;
                    else if (trangle.Point3.y > maxPoint.y)
                        maxPoint.y = trangle.Point3.y;

                    if (trangle.Point3.z < minPoint.z)
                        minPoint.z = trangle.Point3.z;
                    else if (trangle.Point3.z > maxPoint.z)
                        maxPoint.z = trangle.Point3.z;

                    Vector3 diff = maxPoint - minPoint;

                    // The test is written as negated greater-than, so an extent exactly equal to
                    // tolerance, or a NaN extent, still counts as within it.
                    if (!(diff.x > tolerance) && !(diff.y > tolerance) && !(diff.z > tolerance))
                    {

                        continue;
                    }
                    else
                    {
                        isFiltered = false;
                        break;
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
            return isFiltered;
        }
        #endregion
    }
}
