using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Process.Path
{
    /// <summary>
    /// This class is to create the grid curve on the free surface
    /// </summary>
    static class Grid
    {

        /// <summary>
        /// Create the grid curve 
        /// </summary>
        /// <param name="xAxis">whethe or not to create the grid curve alone X axis</param>
        /// <param name="yAxis">whethe or not to create the grid curve alone Y axis</param>
        /// <param name="zAxis">whethe or not to create the grid curve alone Z axis</param>
        /// <param name="offset">the offset of the grid curve</param>
        /// <param name="pitch">the space between two neighboring curve of the same price</param>
        /// <param name="xRotationValue">the offset angle around X axis</param>
        /// <param name="yRotationValue">the offset angle around Y axis</param>
        /// <param name="zRotationValue">the offset angle around Z axis</param>
        /// <param name="token">when user cancel the action,this token will be record it</param>
        internal static void CreateCurve(bool xAxis, bool yAxis, bool zAxis,
            double offset, double pitch, int xRotationValue, int yRotationValue, int zRotationValue, System.Threading.CancellationToken token = new System.Threading.CancellationToken())
        {
            try
            {
                //Get the cad model info
                Vector3 trans, ori, minCorner, maxCorner;
                PaintMeshModel2 paintMM;
                IList<Vector3> vertices;
                // The model and its bounding box are computed once and shared by all three axes;
                // each axis call receives its own copy of the box values.
                GetCADModelInfo(out trans, out ori, out minCorner, out maxCorner, out paintMM, out vertices, token);

                //Create the X axis grid curve
                List<Wire[]> clippingCurveXAxis = null;
                List<Wire[]> clippingCurveYAxis = null;
                List<Wire[]> clippingCurveZAxis = null;

                //X clipping curve
                string xWiresGroupName = string.Empty;
                string yWiresGroupName = string.Empty;
                string zWiresGroupName = string.Empty;
                // ThrowIfCancellationRequested already checks the flag, so the outer test only
                // avoids a call.
                if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                if (xAxis)
                {
                    // from the new clipping plane
                    clippingCurveXAxis = CreateCurve(CurveDirection.XAxis, offset, 
                        pitch, xRotationValue, trans, ori,
                        minCorner, maxCorner, paintMM, vertices, token);
                }
                // The group name stays empty when the axis was not requested or produced no
                // curves, and the display call still runs with that empty name.
                if (clippingCurveXAxis != null && clippingCurveXAxis.Count > 0) xWiresGroupName = RSNames.XClippingCurve;
                // Each axis is displayed before the next one is computed, so a cancellation later
                // leaves earlier axes already shown.
                CommonFunctions.DisplayClippingCurve(clippingCurveXAxis, xWiresGroupName, token);

                //Y clipping curve
                if (yAxis)
                {
                    // from the new clipping plane
                    clippingCurveYAxis = CreateCurve(CurveDirection.YAxis, offset, pitch, yRotationValue, trans, ori,
                            minCorner, maxCorner, paintMM, vertices, token);
                }
                if (clippingCurveYAxis != null && clippingCurveYAxis.Count > 0) yWiresGroupName = RSNames.YClippingCurve;

                CommonFunctions.DisplayClippingCurve(clippingCurveYAxis, yWiresGroupName, token);

                //Z clipping curve
                if (zAxis)
                {
                    // from the new clipping plane
                    clippingCurveZAxis = CreateCurve(CurveDirection.ZAxis, offset, pitch, zRotationValue, trans, ori,
                            minCorner, maxCorner, paintMM, vertices, token);
                }
                if (clippingCurveZAxis != null && clippingCurveZAxis.Count > 0) zWiresGroupName = RSNames.ZClippingCurve;
                CommonFunctions.DisplayClippingCurve(clippingCurveZAxis, zWiresGroupName, token);

            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace, including
                // OperationCanceledException from the token.
                throw;
            }
            return;
        }
        
        /// <summary>
        /// Create the clipping curves on the model along the given direction
        /// </summary>
        /// <param name="token">the token to record if the action is being canceled by the user</param>
        /// <returns>the clipping curves on the model</returns>
        private static List<Wire[]> CreateCurve(CurveDirection direction, double offset, double pitch, int rotationAngle,
            Vector3 trans, Vector3 ori, Vector3 minCorner, Vector3 maxCorner, PaintMeshModel2 paintMM,
            IList<Vector3> arrVertices, System.Threading.CancellationToken token = new System.Threading.CancellationToken())
        {
            try
            {
                // The angle is whole degrees from the caller; zero skips the rotation entirely.
                double dRotationAngle = Convert.ToDouble(rotationAngle);

                //Rotate the bounding box along the rotation axis, while arrVertices is also rotated simutaneously
                if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                // Rotation is always about Z whatever the cut direction, and it changes trans, ori
                // and the corners locally and arrVertices in place.
                if (dRotationAngle != 0) BoundingBox.RotateBoundingBox(Axis.Z, dRotationAngle, arrVertices, ref trans, ref ori, 
                    ref minCorner, ref maxCorner);
                //The total number and distance between neighboring clipping planes
                Vector3 totalClippingNumber = new Vector3();
                Vector3 clippingDistance = new Vector3();
                // Counts and spacing per axis come from the box size, e.g. a box 1.0 x 0.5 x 0.2
                // with the chosen offset and pitch.
                ClippingPlane.GetClippingNumber(maxCorner - minCorner, ref totalClippingNumber, ref clippingDistance, offset, pitch, direction);

                //Get the curve of the first clipping plane which is only in the middle plane
                bool isFlap = false;
                List<Vector3[]> Lo_Planes;

                Lo_Planes = ClippingPlane.CalculateClippingPlane(trans, ori, minCorner, maxCorner,
                        totalClippingNumber, clippingDistance, pitch, isFlap, false, token: token);


                //Get the curve on the model
                List<Wire[]> clippingCurves = null;
                // A null plane list yields a null result, which the caller treats as no curves for
                // that axis.
                if (Lo_Planes != null)
                    clippingCurves = ClippingPlane.CalculateClippingCurve(trans, paintMM, Lo_Planes, null, token);

                return clippingCurves;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get the CAD model information including the bounding box and corresponding information
        /// </summary>
        private static void GetCADModelInfo(out Vector3 trans, out Vector3 ori, out Vector3 minCorner, out Vector3 maxCorner,
            out PaintMeshModel2 paintMM, out IList<Vector3> verticesList, System.Threading.CancellationToken token = new System.Threading.CancellationToken())
        {
            //Retrieve the CAD model list from selection
            IList<ProjectObject> partList = CommonFunctions.RetrievePartListFromSelection();

            // All selected parts are merged into one mesh model so one bounding box covers them
            // all.
            paintMM = new PaintMeshModel2(partList);
            verticesList = paintMM.GetVerticesInWorld();

			//Calculate the minimum volume bounding box
			BoundingBox.CalculateMinVolumeBoundingBox(verticesList, out trans, out ori, out minCorner, out maxCorner,token);

			// A flat extent of zero on an axis is widened by 0.005 each side, e.g. a planar part
			// gets a 0.01 thick box, so clipping spacing is never computed on a zero length.
			if (maxCorner.x == minCorner.x)
			{
				maxCorner.x += 0.005;
				minCorner.x -= 0.005;
            }
            if (maxCorner.y == minCorner.y)
            {
                maxCorner.y += 0.005;
                minCorner.y -= 0.005;
            }
            if (maxCorner.z == minCorner.z)
            {
                maxCorner.z += 0.005;
                minCorner.z -= 0.005;
            }
        }

    }
}
