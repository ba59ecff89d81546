/*
 * Extends Part and Wire with two kinds of helpers. The first stores attributes through
 * ObjAttributes under fixed keys; the Wire overloads act on the wire's parent Part, so wires
 * sharing a part share the values. The second works on wire geometry: it finds a direction at a
 * point, either from path generator frames or from edge tangents, and gives a point's position as
 * a fraction of the wire's length. A further helper walks the coedges to find an end point. Points
 * come in global coordinates and are mapped into the wire body's local frame before being compared
 * with edge geometry.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using static RobotStudio.API.Internal.ApiExtensionMethods;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public static class PpWireExtension
    {
        /// <summary>
        /// Key value to access the RobotPathCreated in the part
        /// </summary>
        private const string cKeyRobotPathCreated = "ppKeyRobotPathCreated";

        /// <summary>
        /// Key under which the surface profile type is stored as an int.
        /// </summary>
        private const string cKeySurfaceProfileType = "ppKeySurfaceProfileType";

        /// <summary>
        /// Key under which the base plate search side is stored as a double.
        /// </summary>
        private const string cKeyBasePlateSearchSide = "ppKeyBasePlateSearchSide";

        /// <summary>
        /// Set Robot Path Created attribute for to the wire part
        /// </summary>
        /// <param name="w"></param>
        /// <param name="RobotPathCreated"></param>
        public static void SetRobotPathCreated(this Part WirePart, bool RobotPathCreated)
        {
            // WriteBool writes only when the key is missing or the stored value differs, and it
            // logs any exception instead of throwing it.
            ObjAttributes.WriteBool(WirePart, cKeyRobotPathCreated, RobotPathCreated);
        }

        /// <summary>
        /// Get Robot Path Created value of wire's JPart
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public static bool GetRobotPathCreated(this Part WirePart)
        {
            // A missing key gives false; a stored value that is not a bool fails the cast, which
            // is logged, and the default is returned.
            return ObjAttributes.ReadBool(WirePart, cKeyRobotPathCreated, false);
        }

        /// <summary>
        /// Set Robot Path Created attribute for the parent part of wire
        /// </summary>
        /// <param name="w"></param>
        /// <param name="RobotPathCreated"></param>
        public static void SetRobotPathCreated(this Wire w, bool RobotPathCreated)
        {
            // The flag is kept on the parent part, not on the wire itself.
            ObjAttributes.WriteBool(w.GetInternalParentOfType<Part>(), cKeyRobotPathCreated, RobotPathCreated);
        }

        /// <summary>
        /// Get Robot Path Created value of wire's parent JPart
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public static bool GetRobotPathCreated(this Wire w)
        {
            return ObjAttributes.ReadBool(w.GetInternalParentOfType<Part>(), cKeyRobotPathCreated, false);
        }
        
        public static void SetSurfaceProfileType(this Wire w, int SurfaceProfileType)
        {
            ObjAttributes.WriteInt(w.GetInternalParentOfType<Part>(), cKeySurfaceProfileType, SurfaceProfileType);
        }
        public static int GetSurfaceProfileType(this Wire w)
        {
            // ReadInt returns 0 when the key is missing or holds something other than an int.
            return ObjAttributes.ReadInt(w.GetInternalParentOfType<Part>(), cKeySurfaceProfileType);
        }
        public static void SetSurfaceProfileType(this Part p, int SurfaceProfileType)
        {
            ObjAttributes.WriteInt(p, cKeySurfaceProfileType, SurfaceProfileType);
        }
        public static int GetSurfaceProfileType(this Part p)
        {
            return ObjAttributes.ReadInt(p, cKeySurfaceProfileType);
        }

        public static void SetBasePlateSearchSide(this Part p, double BasePlateSearchSide)
        {
            // WriteDouble replaces the stored value only when it differs from the new value.
            ObjAttributes.WriteDouble(p, cKeyBasePlateSearchSide, BasePlateSearchSide);
        }
        public static double GetBasePlateSearchSide(this Part p)
        {
            // Returns 0 when no double is stored under the key.
            return ObjAttributes.ReadDouble(p, cKeyBasePlateSearchSide);
        }

        /// <summary>
        /// Builds frames along the wire and looks for the first pair i-1, i where the point, seen
        /// in frame i-1, lies ahead of it on y but short of frame i and within 0.02 on x and z. For
        /// example, with frame i at local y 0.05, the point (0.01, 0.03, -0.005) matches, and the
        /// result is frame i-1's y axis.
        /// </summary>
        public static bool GetPathVectorAtTestPoint(this Wire w, Vector3 PointOnCurve, out Vector3 PathVector)
        {
            bool retval = false;
            PathVector = new Vector3();
            // A new generator is created on every call, so no frames carry over between calls.
            global::RobotStudio.API.Internal.PathGenerator m_pathGen = new global::RobotStudio.API.Internal.PathGenerator();
            try
            {
                m_pathGen.AddWire(w);
                m_pathGen.MaxRadius = 0.2;
                m_pathGen.MinDistance = 0.001;
                m_pathGen.CordaFault = 0.0001;
                m_pathGen.Circular = false;
                m_pathGen.ConstantLength = false;
                m_pathGen.UseReferenceSurface = false;

                // Coedges[0] is read before the count is checked, so a wire with no coedges throws
                // here; the empty catch then returns false.
                if (w.Coedges[0].Reversed && w.Coedges.Count == 1)
                {
                    m_pathGen.Reverse();
                }

                // Matrices must be generated before GetMatrices returns anything to test against.
                m_pathGen.GenerateMatrices();

                List<Matrix4> matList = m_pathGen.GetMatrices();

                m_pathGen.ClearPreview();

                // The loop starts at 1 because each test pairs frame i-1 with the next frame.
                for (int i = 1; i < matList.Count; i++)
                {
                    Matrix4 tocalTrans = matList[i-1];

                    tocalTrans = tocalTrans.Inverse();
                    Vector3 local1, local2;
                    local1 = tocalTrans.MultiplyPoint(PointOnCurve);

                    tocalTrans = matList[i - 1];
                    tocalTrans = tocalTrans.Inverse();
                    // Frame i's origin in frame i-1's coordinates sets how far along y the segment
                    // reaches.
                    local2 = tocalTrans.MultiplyPoint(matList[i].Translation);

                    if (local1.y > 0 && local1.y < local2.y)
                    {
                        if (System.Math.Abs(local1.x) < .02 && System.Math.Abs(local1.z) < .02) // finally max of 20mm behind line
                        {
                            // Takes the y column of frame i-1 as the direction of travel, matching
                            // the y test above.
                            PathVector = new Vector3(matList[i - 1].y);
                            retval = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            // Returns false when no frame pair matched or when any step threw.
            return retval;
        }
        /// <summary>
        /// Finds the tangent at a point by projecting it onto each edge in the wire's local space.
        /// The tangent is flipped when the matching coedge is reversed or the wire is closed.
        /// </summary>
        public static bool GetPathVectorAtTestPointOrg(this Wire w, Vector3 PointOnCurve, out Vector3 PathVector)
        {
            bool retval = false;
            PathVector = new Vector3();
            try 
            {
                // Edges are queried in body-local coordinates, so the point is mapped through the
                // inverse global transform first.
                Matrix4 transform = w.Body.Transform.GlobalMatrix;
                Matrix4 inverseTransform = transform.Inverse();

                bool wireClosed = w.Closed;

                Vector3 p = inverseTransform.MultiplyPoint(PointOnCurve);
                double param = 0;


                foreach (Coedge c in w.Coedges)
                {
                    Edge e = c.Edge;

                    ParameterRange r = new ParameterRange();

                    if (e.GetParameterRange(ref r))
                    {
                        param = e.GetParameterAtPoint(p);

                        // The projected parameter must fall inside the edge's range, and the point
                        // it gives must be within 0.001 of the input; otherwise the next coedge is
                        // tried.
                        if (param >= r.Start && param <= r.End)
                        {
                            Vector3 p2 = e.GetPointAtParameter(param);

                            if (p.AlmostEquals(p2, 0.001))
                            {
                                Vector3 tangent = e.GetTangent(param);
                                double length = w.GetLengthAtPoint(p);

                                if (c.Reversed || wireClosed)
                                {
                                    tangent = tangent.Multiply(-1);
                                }

                                // MultiplyVector rotates the local tangent into global space
                                // without adding the translation.
                                PathVector = transform.MultiplyVector(tangent);
                                retval = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
            return retval;
        }

        /// <summary>
        /// Returns the point's position as a fraction of the wire length and outputs the absolute
        /// length to it. Lengths of the edges passed before the match are added up. For example,
        /// edges of 2 and 3 with the point 1 along the second give 3, so 0.6 is returned; if that
        /// coedge is reversed, the result is 2 + (3 - 1) = 4, so 0.8.
        /// </summary>
        public static double GetParameterAtPoint(this Wire w, Vector3 PointOnCurve, out double LengthToPoint)
        {
            LengthToPoint = 0;
            try
            {
                Matrix4 transform = w.Body.Transform.GlobalMatrix;
                Matrix4 inverseTransform = transform.Inverse();

                double wireLen = w.Length;
                bool wireClosed = w.Closed;

                Vector3 p = inverseTransform.MultiplyPoint(PointOnCurve);
                double param = 0;


                foreach (Coedge c in w.Coedges)
                {
                    Edge e = c.Edge;

                    ParameterRange r = new ParameterRange();

                    if (e.GetParameterRange(ref r))
                    {
                        param = e.GetParameterAtPoint(p);

                        if (param >= r.Start && param <= r.End)
                        {
                            Vector3 p2 = e.GetPointAtParameter(param);

                            if (p.AlmostEquals(p2, 0.001))
                            {
                                double length = e.GetLengthAtParameter(param);

                                // A reversed coedge, or a closed wire of exactly two coedges, is
                                // measured from the edge's far end.
                                if (c.Reversed || (wireClosed && w.Coedges.Count == 2))
                                {
                                    LengthToPoint += (e.Length - length);
                                    return LengthToPoint / w.Length;
                                }

                                LengthToPoint += length;
                                return LengthToPoint / w.Length;
                            }
                        }

                        // An edge that does not hold the point counts in full, but only if its
                        // parameter range could be read.
                        LengthToPoint += e.Length;
                    }
                }
            }
            catch
            {

            }
            // With no match this returns the summed lengths of the readable edges over the wire
            // length; after an exception it returns the partial sum. A zero-length wire gives NaN
            // or infinity from the double division rather than an exception.
            return LengthToPoint / w.Length;
        }

        /// <summary>
        /// Steps from Start through the coedges in order. When the current point is within 0.001 of
        /// an edge's start, it moves to that edge's end; otherwise it is set to that edge's start.
        /// For edges A and B joined end to start, a Start on A's start moves to A's end, then to
        /// B's end, which is returned in global coordinates.
        /// </summary>
        public static Vector3 GetGlobalEndOfWire(this Wire w, Vector3 Start)
        {

            Matrix4 transform = w.Body.Transform.GlobalMatrix;
            // With no coedges, the start vertex position is what gets transformed and returned.
            Vector3 cursor = w.StartVertex.Position;
            Vector3 p = transform.Inverse().MultiplyPoint(Start);

            foreach (Coedge c in w.Coedges)
            {

                Edge e = c.Edge;

                Vector3 sPoint;

                if (!c.Reversed)
                {
                    sPoint = e.StartVertex.Position;
                }
                else
                {
                    sPoint = e.EndVertex.Position;
                }

                ParameterRange p1 = new ParameterRange();

                // An edge whose parameter range cannot be read leaves the point unchanged, and the
                // point is still recorded as the cursor.
                if (e.GetParameterRange(ref p1))
                {
                    Vector3 p2 = new Vector3();
                    p2 = e.GetPointAtParameter(p1.Start);

                    if (p.Subtract(p2).Length() < 0.001)
                    {
                        p = e.GetPointAtParameter(p1.End);
                    }
                    else
                    {
                        p = p2;
                    }
                }

                cursor = p;
            }
            // There is no exception handling here, so geometry errors reach the caller.
            return transform.MultiplyPoint(cursor);
        }
    }
}
