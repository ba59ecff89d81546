using System;
using System.Collections.Generic;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Process.Mesh;
namespace DRAVEVIO.Robotics.RobotStudioPaint.Process
{
    /// <summary>
    /// Public class to expose mesh bounding box method
    /// and provide utility methods to calculate bounding
    /// box for model/subset of model (group of face)
    /// </summary>
    public static class BoundingBox
    {
        #region Public API
        /// <summary>
        /// Calculate the minimum volume bounding box around the model.
        /// <param name="vertices">vertices of the model whose bounding box is to be calculated</param>
        /// <param name="trans">translation of bounding box with respect to world's reference frame</param>
        /// <param name="ori">orientation of bounding box with respect to world's reference frame</param>
        /// <param name="minCorner">minimum coordinate of bounding box in local's reference frame</param>
        /// <param name="maxCorner">maximum coordinate of bounding box in local's reference frame</param>
        /// <param name="token">general cancellation token</param>
        /// <para>After calculation, rotation of the bounding box with respect to world's reference frame:
        /// DRAVEVIO.Robotics.Math.Matrix4 globalRot = new DRAVEVIO.Robotics.Math.Matrix4(new Vector3(0), ori);</para>
        /// <para>and translation of the bounding box with respect to world's reference frame:
        /// DRAVEVIO.Robotics.Math.Matrix4 trans = new DRAVEVIO.Robotics.Math.Matrix4(trans, new eulerZYX(0, 0, 0));</para>
        /// <para>The transformation matrix returned can be build as following:
        /// DRAVEVIO.Robotics.Math.Matrix4 localToWorldTransform = globalRot*trans;</para>
        /// </summary>
        public static void CalculateMinVolumeBoundingBox(IList<Vector3> vertices, 
            out Vector3 trans, out Vector3 ori, out Vector3 minCorner, out Vector3 maxCorner, CancellationToken token = default)
        {
            // The outputs start at zero so that an empty or null vertex list returns a zero box
            // rather than failing.
            trans = new Vector3();
            ori = new Vector3();
            minCorner = new Vector3();
            maxCorner = new Vector3();
            if (vertices == null || vertices.Count == 0) return;

            try
            {
                // The orientation is refined about Z, then Y, then X. Each pass starts from the
                // orientation left by the one before, so changing the order changes the result.
                RotateAxis(vertices, ref ori, Axis.Z, out minCorner, out maxCorner);
                // Cancellation is checked only between axis passes, so a pass that has started
                // runs to the end.
                if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                RotateAxis(vertices, ref ori, Axis.Y, out minCorner, out maxCorner);
                if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                RotateAxis(vertices, ref ori, Axis.X, out minCorner, out maxCorner);
                if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
               
                // Here the box corner is still given in the rotated frame. Rotating it by the
                // orientation gives its world position, and that becomes trans.
                Matrix4 localToWorldRot = new Matrix4(new Vector3(0, 0, 0), ori);
                Matrix4 localToWorldMatrix = new Matrix4(minCorner);
                Matrix4 csTransformation = localToWorldRot.Multiply(localToWorldMatrix);
                trans = csTransformation.Translation;

                // The box is rebased so its minimum corner is the local origin. For example, a min
                // of (1,2,3) and a max of (4,6,8) become (0,0,0) and (3,4,5).
                maxCorner = maxCorner - minCorner;
                minCorner = new Vector3();                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calculate bounding box by rotating it around specified axis
        /// in reference frame of the bounding box with specified degree.
        /// </summary>
        /// <param name="axis">axis to rotate</param>
        /// <param name="degree">degree to rotate</param>
        /// <param name="vertices">vertices of model whose bounding box to be rototed</param>
        /// <param name="trans">bounding box translation with respect to world's reference frame</param>
        /// <param name="ori">orientation of bounding box with respect to world's reference frame</param>
        /// <param name="minCorner">minimum coordinate of bounding box in local's (local to bounding box itself) reference frame</param>
        /// <param name="maxCorner">maximum coordinate of bounding box in local's (local to bounding box itself) reference frame</param>
        /// <param name="token"></param>
        /// <remarks>this is utility function, can be used to update settings</remarks>
        public static void RotateBoundingBox(Axis axis, double degree,
            IList<Vector3> vertices, ref Vector3 trans, ref Vector3 ori, 
            ref Vector3 minCorner, ref Vector3 maxCorner, CancellationToken token = default)
        {
            // A zero angle leaves every output unchanged, and a null list does too.
            if (vertices == null || degree == 0) return;
            List<Vector3> tempVertices = TranformVerticesToLocal(vertices, trans, ori);
            Matrix4 rot = new Matrix4(new Vector3(0, 0, 0), new Quaternion(1, 0, 0, 0));
            // The angle is in degrees and is turned into radians here. For example, 90 gives about
            // 1.5708.
            rot.Rotate(new Vector3(axis), degree * System.Math.PI / 180.0);
            for (int i = 0; i < tempVertices.Count; i++)
            {
                if (token.IsCancellationRequested) token.ThrowIfCancellationRequested();
                tempVertices[i] = rot.MultiplyPoint(tempVertices[i]);
            }
            // With no vertices the old corners are kept, and the frame is still rotated using
            // them.
            if (tempVertices.Count > 0)
            {             
                //Calculate the bounding box by getting the global extremum points
                CalculateGlobalBoundingBox(tempVertices, out minCorner, out maxCorner);
            }
            //calculate translation & rotation with respect to world
            Matrix4 M = new Matrix4(minCorner, new Quaternion(1, 0, 0, 0));
            // The inverse rotation is built about the new min corner, which moves the box frame to
            // match the rotated vertices.
            M.Rotate(new Vector3(0, 0, 0), new Vector3(axis), -degree * 3.1415926 / 180.0);
            Matrix4 csTransformation = (new Matrix4(trans, ori)).Multiply(M);
            trans = csTransformation.Translation;
            // The orientation is read back as ZYX Euler angles, the same form the other methods
            // take as ori.
            ori = csTransformation.EulerZYX;
            
            //global min, max corner to local reference
            maxCorner = maxCorner - minCorner;
            // As in the main calculation, the min corner becomes the origin and max holds the size
            // of the box.
            minCorner = new Vector3();
         
        }
        
        /// <summary>
        /// Calculates the global minimum and maximum points of the set of parts
        /// </summary>
        /// <param name="partList">list of parts</param>
        /// <param name="minCorner">Mimimum corner of the global bounding box</param>
        /// <param name="maxCorner">Maximum corner of the global bounding box</param>
        internal static void CalculatePartsGlobalBoundingBox(
                    IList<ProjectObject> partList, out Vector3 minCorner, out Vector3 maxCorner)
        {
            if (partList == null)
            {
                minCorner = new Vector3();
                maxCorner = new Vector3();
                return;
            }
            // Vertices are taken in world coordinates, so the box is axis-aligned to the world
            // frame.
            PaintMeshModel2 meshModel = new PaintMeshModel2(partList, default);
            IList<Vector3> vertices = meshModel.GetVerticesInWorld();
            if (vertices.Count > 0) CalculateGlobalBoundingBox(vertices, out minCorner, out maxCorner);
            else
            {
                minCorner = new Vector3();
                maxCorner = new Vector3();
            }

        }
        /// <summary>
        /// Calculates the global minimum and maximum points
        /// </summary>
        /// <param name="vertices">List of vertices</param>
        /// <param name="minCorner">Mimimum corner of the bounding box</param>
        /// <param name="maxCorner">Mmaximum corner of the bounding box</param>
        private static void CalculateGlobalBoundingBox(IList<Vector3> vertices, out Vector3 minCorner, out Vector3 maxCorner)
        {
            // Both corners start at the first vertex, so an empty list must never reach here;
            // callers check Count before calling.
            minCorner = vertices[0];
            maxCorner = vertices[0];

            try
            {
                foreach (Vector3 v in vertices)
                {
                    //Max min for x
                    if (minCorner.x > v.x) { minCorner.x = v.x; }
                    if (maxCorner.x < v.x) { maxCorner.x = v.x; }

                    //Max min for y
                    if (minCorner.y > v.y) { minCorner.y = v.y; }
                    if (maxCorner.y < v.y) { maxCorner.y = v.y; }

                    //Max min for z
                    if (minCorner.z > v.z) { minCorner.z = v.z; }
                    if (maxCorner.z < v.z) { maxCorner.z = v.z; }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        private static double GetBoundingBoxVolume(Vector3 minCorner, Vector3 maxCorner)
        {
            Vector3 differene = maxCorner - minCorner;
            // A flat box would have zero volume and stop the search, so one zero side is given
            // 0.002. Only the first zero side found is padded, so with two zero sides the volume
            // stays 0.
            if (differene.x == 0) differene.x += 0.002;
            else if (differene.y == 0) differene.y += 0.002;
            else if(differene.z == 0) differene.z += 0.002;
            double boundingBoxVolume = differene.x * differene.y * differene.z;
            return boundingBoxVolume;
        }
        private static void RotateAxis(IList<Vector3> vertices, ref Vector3 ori, Axis axis,
                              out Vector3 minCorner, out Vector3 maxCorner)
        {
            minCorner = new Vector3();
            maxCorner = new Vector3();
            try
            {
                List<Vector3> localVertices = TranformVerticesToLocal(vertices, new Vector3(), ori);
                if (localVertices.Count > 0) CalculateGlobalBoundingBox(localVertices, out minCorner, out maxCorner);
                
                double boundingBoxVolume = GetBoundingBoxVolume(minCorner, maxCorner);
                // A zero volume after padding means the points lie on a line or a single point, so
                // there is nothing to rotate and the starting frame is kept.
                if (boundingBoxVolume == 0)
                {
                    return;
                }
                double prevVolume = 0;
                // The search starts with 30 degree steps, pi/6, and halves the step each time it
                // reverses, until the step is below 0.001 radian. That is about ten halvings.
                double portion = 3.1415926 / 6;
                double pitch = portion;
                int multiplier = 1;
                // Only one flag is ever set, so the loop turns the one axis named by the caller.
                bool rotateXaxis = false;
                bool rotateYaxis = false;
                bool rotateZaxis = false;
                if (axis == Axis.X)
                    rotateXaxis = true;
                else if (axis == Axis.Y)
                    rotateYaxis = true;
                else if (axis == Axis.Z)
                    rotateZaxis = true;
                while (rotateXaxis || rotateYaxis || rotateZaxis)
                {
                    //converge till the pitch drops below 0.001 radian
                    if (rotateXaxis)
                    {
                        if (pitch < 0.0010)
                        {
                            rotateXaxis = false;
                            // The step is reset so that a later axis would start again at 30
                            // degrees.
                            pitch = portion;
                            continue;
                        }
                        ori.x += pitch * multiplier;
                    }
                    else if (rotateYaxis)
                    {
                        if (pitch < 0.0010)
                        {
                            rotateYaxis = false;
                            pitch = portion;
                            continue;
                        }
                        ori.y += pitch * multiplier;
                    }
                    else if (rotateZaxis)
                    {
                        if (pitch < 0.0010)
                        {
                            rotateZaxis = false;
                            continue;
                        }
                        ori.z += pitch * multiplier;
                    }
                    localVertices = TranformVerticesToLocal(vertices, new Vector3(), ori);
                    if (localVertices.Count > 0) CalculateGlobalBoundingBox(localVertices, out minCorner, out maxCorner);
                    var aftRotateVolume = GetBoundingBoxVolume(minCorner, maxCorner);                   
                    // When the volume does not shrink and is larger than the last trial, the
                    // search reverses direction and halves the step. A smaller volume is kept as
                    // the new best.
                    if (boundingBoxVolume <= aftRotateVolume)
                    {
                        // The first trial compares against prevVolume 0, so it always reverses
                        // when it makes the box no smaller.
                        if (aftRotateVolume > prevVolume)
                        {
                            multiplier = -multiplier;
                            pitch *= 0.5;
                        }
                    }
                    else
                    {
                        boundingBoxVolume = aftRotateVolume;
                    }
                    // The orientation is never rolled back after a worse trial. Later steps move
                    // on from the current angle.
                    prevVolume = aftRotateVolume;

                }
                //Sometimes if the oriention is not correct, then the condition is not true for the original orientation or 90 degree or 180 degree or 270 degree
                Vector3 temp_min = new Vector3(), temp_max = new Vector3();
                Vector3 main_ori = new Vector3(), next_ori = new Vector3();
                next_ori = ori;
                main_ori = ori;
                // Quarter turns of 0, 90, 180 and 270 degrees keep the same volume. The first one
                // where the box is at least as long across the first of the two other axes is
                // chosen, which fixes a single, predictable orientation.
                for (int i = 0; i < 4; i++)
                {
                    if (axis == Axis.X)
                    {
                        next_ori.x = main_ori.x + i * System.Math.PI / 180.0 * 90;
                    }
                    else if (axis == Axis.Y)
                    {
                        next_ori.y = main_ori.y + i * System.Math.PI / 180.0 * 90;
                    }
                    else if (axis == Axis.Z)
                    {
                        next_ori.z = main_ori.z + i * System.Math.PI / 180.0 * 90;
                    }
                    localVertices = TranformVerticesToLocal(vertices, new Vector3(), next_ori);
                    if (localVertices.Count > 0) CalculateGlobalBoundingBox(localVertices, out temp_min, out temp_max);
                    var newBoundingBoxVolume = GetBoundingBoxVolume(temp_min, temp_max);
                    var bBoxSize = temp_max - temp_min;
                    // If no quarter turn meets this test, the orientation and corners from the
                    // search loop are kept.
                    if (((axis == Axis.Z && bBoxSize.x >= bBoxSize.y)
                        || (axis == Axis.Y && bBoxSize.x >= bBoxSize.z)
                        || (axis == Axis.X && bBoxSize.y >= bBoxSize.z))
                        )
                    {
                        //We choose the one which lengthens the bounding box in the axis of rotation, because if we rotate anyway the volume will be higher afterwards.
                        boundingBoxVolume = newBoundingBoxVolume;
                        ori = next_ori;
                        minCorner = temp_min;
                        maxCorner = temp_max;
                        break;
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        #endregion
        #region Utility methods
        /// <summary>
        /// Transforms vertices from global reference frame to the local one
        /// </summary>
        /// <param name="vertices">list of the vertices in global reference frame</param>
        /// <param name="trans">translation of the local reference frame</param>
        /// <param name="ori">orientation of the local reference frame</param>
        /// <returns>Transformed list</returns>
        public static List<Vector3> TranformVerticesToLocal(IList<Vector3> vertices, Vector3 trans, Vector3 ori)
        {
            if (vertices == null) return null;
            List<Vector3> localVertices = new List<Vector3>();
           
            try
            {
                // With no translation or rotation the vertices are copied as they are, which skips
                // the matrix work.
                if (trans.AlmostEquals(new Vector3(0, 0, 0)) && ori.AlmostEquals(new Vector3(0, 0, 0)))
                {
                    //Clone the whole list directly for the faster control
                    localVertices.AddRange(vertices);
                }
                else
                {
                    // Inverting the frame's matrix maps world points into the local frame, the
                    // reverse of trans and ori.
                    Matrix4 M = new Matrix4(trans, ori).Inverse();
                    foreach (var v in vertices)
                    {
                        Matrix4 point = M.Multiply(new Matrix4(v));
                        localVertices.Add(new Vector3(point.Translation.x, point.Translation.y, point.Translation.z));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return localVertices;
        }
        #endregion
    }
}
