/*
 * Wraps a RobotStudio path procedure for the paint layer and reads its move instructions through
 * PaintMoveInstruction. From them it gathers ToPoint, CirPoint and joint targets, tool data and a
 * combined configuration status. It also rewrites target frames in three ways: spreading a spin
 * along the path length, re-aiming targets from a home TCP pose, or rotating about a local axis.
 * Name and ID come from the wrapped procedure. Stroke flips, rotations, deletions and counts go
 * through PathElements. Several methods catch every exception and return false or nothing, so
 * targets changed before the failure stay changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class PaintPath : PaintProjectObject
    {
        /// <summary>
        /// Holds the same constructor argument as the base ProjectObject. Name reads and writes
        /// this field directly, while Path goes through the base object.
        /// </summary>
        private DRAVEVIO.Robotics.RobotStudio.Stations.RsPathProcedure m_path;

        /// <summary>
        /// Get the path procedure for this path
        /// </summary>
        public RsPathProcedure Path
        {
            get
            {
                // Casts the base object back, so the result is null when the wrapped object is not
                // a path procedure.
                return this.ProjectObject as RsPathProcedure;
            }
        }

        private PaintProgram m_program;

        /// <summary>
        /// Get the program object in which this path belongs to
        /// </summary>
        public PaintProgram Program
        {
            get
            {
                return m_program;
            }
        }

        /// <summary>
        /// Gets unique ID of path procedure
        /// </summary>
        public override string ID
        {
            get
            {
                // The null-conditional makes ID null instead of throwing when Path is null.
                return Path?.UniqueId;
            }
        }

        /// <summary>
        /// Created empty with the path; the stroke rotation, flip and delete calls below all act on
        /// this collection.
        /// </summary>
        private PathElementsCollection m_paintstrokes = new PathElementsCollection();

        /// <summary>
        /// Get the robot instructions for this path/program
        /// </summary>
        public PathElementsCollection PathElements
        {
            get
            {
                return m_paintstrokes;
            }
        }

        /// <summary>
        /// Gets path name
        /// </summary>
        public override string Name
        {
            get
            {
                // Empty rather than null when no procedure is wrapped, so callers can compare
                // names without a null check.
                if (m_path != null)
                {
                    return m_path.Name;
                }
                else
                {
                    return String.Empty;
                }
            }
            set
            {
                // The base constructor assigns Name before m_path is set, so that first assignment
                // reaches this setter while m_path is null and is dropped. Null or empty names are
                // also ignored.
                if (m_path != null && !String.IsNullOrEmpty(value))
                {
                    this.m_path.Name = value;
                }
            }
        }

        /// <summary>
        /// Gets approach or reach configuration status
        /// </summary>
        public ConfigurationStatus TargetsConfigStatus
        {
            get
            {
                // Starts at PathReady and keeps the lowest status found across move instructions,
                // relying on the enum order. Reaching ToApproach ends the scan early.
                ConfigurationStatus configStatus = ConfigurationStatus.PathReady;

                foreach (RsInstruction instr in Path.Instructions)
                {
                    RsMoveInstruction source = instr as RsMoveInstruction;
                    if (source != null)
                    {
                        // do RsInstruction -> PaintInstruction
                        PaintMoveInstruction lgInstr = new PaintMoveInstruction(source);
                        if (configStatus > lgInstr.TargetsConfigStatus)
                        {
                            configStatus = lgInstr.TargetsConfigStatus;
                            if (configStatus == ConfigurationStatus.ToApproach)
                                break;
                        }
                    }
                }
                return configStatus;
            }
        }

        /// <summary>
        /// Path Constructor
        /// </summary>
        /// <param name="path"></param>
        public PaintPath(PaintProgram program, RsPathProcedure path)
            : base(path)
        {
            this.m_path = path;
            this.m_program = program;
        }
        /// <summary>
        /// Spreads a spin, a rotation of each ToPoint target about its own z axis, along the path
        /// in proportion to arc length. The spin is centred on the first target at or past half the
        /// path length. Returns false when there are no move targets or any step throws, and true
        /// otherwise.
        /// </summary>
        public bool AdjustSpinAngle(double rangeAngle, bool keepCenterPoint, bool isConvex)
        {
            try
            {
                RsPathProcedure path = this.Path;
                List<RsTarget> targets = new List<RsTarget>();
                List<double> cumlatedTargetsDistance = new List<double>();

                // distance and totalLen both sum the straight-line gaps between consecutive
                // targets, so they end equal. totalLen is used only if no first point was found.
                double distance = 0.0;
                double totalLen = 0.0;

                RsTarget prevTarget = null;
                RsTarget firstPoint = null;
                RsTarget endPoint = null;

                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i] is RsMoveInstruction)
                    {
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget target = (new PaintMoveInstruction((path.Instructions[i] as RsMoveInstruction))).ToPoint;
                        targets.Add(target);
                        if (targets.Count > 1)
                        {
                            totalLen += target.Transform.Matrix.Translation.Distance(targets[targets.Count - 2].Transform.Matrix.Translation);
                        }

                        PaintTarget lgPoint = new PaintTarget(target);
                        if (firstPoint == null)
                        {
                            firstPoint = target;
                        }
                        if (prevTarget != null)
                        {
                            distance += target.Transform.Matrix.Translation.Distance(prevTarget.Transform.Matrix.Translation);
                        }
                        // firstPoint is set on the first target, so prevTarget always follows the
                        // latest target here.
                        if (firstPoint != null)
                            prevTarget = target;
                        else
                            prevTarget = null;
                    }
                }

                // A path without move instructions has nothing to adjust and is reported as false.
                if (targets.Count == 0)
                {
                    return false;
                }

                if (firstPoint == null)
                {
                    firstPoint = targets[0];
                    distance = totalLen;
                }
                // endPoint is not assigned in the first loop, so it becomes the last target.
                if (endPoint == null)
                {
                    endPoint = targets[targets.Count - 1];
                }

                double cumlatedDistance = 0.0;
                RsTarget actualPoint = null;
                int actualPointIndex = -1;

                RsTarget firstSegmentPoint = null;
                RsTarget lastSegmentPoint = null;

                // The second pass builds cumulatedTargetsDistance with one entry per target: 0 for
                // the first, then the running arc length. Targets at positions 0, 10, 20 and 40 on
                // a line give [0, 10, 20, 40].
                prevTarget = null;
                for (int i = 0; i < targets.Count; i++)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget target = targets[i];
                    PaintTarget lgPoint = new PaintTarget(target);
                    if (target == firstPoint)
                    {
                        firstSegmentPoint = target;
                    }
                    else if (target == endPoint)
                    {
                        lastSegmentPoint = target;
                    }
                    if (prevTarget != null)
                    {
                        cumlatedDistance += target.Transform.Matrix.Translation.Distance(prevTarget.Transform.Matrix.Translation);
                        cumlatedTargetsDistance.Add(cumlatedDistance);
                    }
                    else if (lastSegmentPoint != null)
                    {
                        cumlatedTargetsDistance.Add(cumlatedDistance);
                    }
                    else
                        cumlatedTargetsDistance.Add(0.0);

                    if (firstSegmentPoint != null && lastSegmentPoint == null)
                    {
                        prevTarget = target;
                    }
                    else
                        prevTarget = null;

                    // Picks the first target whose running length reaches half the total. With [0,
                    // 10, 20, 40], half is 20, so index 2 becomes the middle target.
                    if (cumlatedDistance >= distance / 2 && actualPoint == null)
                    {
                        actualPoint = target;
                        actualPointIndex = i;
                    }
                }

                double centerPoint = 0.0;
                // The middle target's spin is read before the reset loop below zeroes it, so it
                // can be added back to every target as an offset.
                if (keepCenterPoint)
                {
                    PaintTargetMath lgMath = new PaintTargetMath(actualPoint);
                    centerPoint = lgMath.AngleXYS.z;
                }
                // Reset the spin angle of all targets to 0
                for (int i = 0; i < targets.Count; i++)
                {
                    DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget target = targets[i];
                    Matrix4 oldM = target.Transform.Matrix;
                    PaintTargetMath lgMath = new PaintTargetMath(target);
                    Vector3 xyMag = lgMath.AngleXYS;
                    xyMag.z = 0.0;
                    lgMath.AngleXYS = xyMag;
                    lgMath.UpdateTarget(target);
                }

                // With no range and no centre to keep, the only effect is that every spin is now
                // zero.
                if (rangeAngle == 0.0 && !keepCenterPoint)
                    return true;

                // A reference point is placed behind the middle target along its local y by the
                // average segment length, distance / target count. For example, 40 / 4 = 10.
                Matrix4 prevMatrix = actualPoint.Transform.Matrix;
                Matrix4 prevMatrix1 = prevMatrix;
                prevMatrix1.TranslateLocal(0.0, -distance / targets.Count, 0.0);


                int angleSign = 1;

                // When the middle target is the first, there is no preceding target to test and
                // the sign stays 1.
                if (actualPointIndex > 0)
                {
                    angleSign = this.CalcAngleSign(prevMatrix1.Translation, prevMatrix.Translation, targets[actualPointIndex - 1].Transform.Matrix.Translation,
                        new Vector3(targets[actualPointIndex - 1].Transform.Matrix.z));
                }

                // The loop runs over target indexes; every entry in targets comes from a move
                // instruction.
                for (int targetIdx = 0; targetIdx < targets.Count; targetIdx++)
                {
                    if (targets[targetIdx] != null)
                    {
                        DRAVEVIO.Robotics.RobotStudio.Stations.RsTarget target = targets[targetIdx];
                        double angle = 0.0;
                        // A zero-length path gets no spread, only the centre offset added below,
                        // which also avoids dividing by zero.
                        if (distance == 0.0)
                        {
                            angle = 0.0;
                        }
                        else if (targetIdx <= actualPointIndex)
                        {
                            // Both branches reduce to rangeAngle * (c - cMid) / distance, where c
                            // is this target's running length and cMid the middle target's. For
                            // [0, 10, 20, 40] with the middle at index 2 and range R, this gives
                            // -R/2, -R/4, 0 and +R/2.
                            double range = rangeAngle * cumlatedTargetsDistance[actualPointIndex] / distance;
                            angle = -1.0 * range * (cumlatedTargetsDistance[actualPointIndex] - cumlatedTargetsDistance[targetIdx]) / cumlatedTargetsDistance[actualPointIndex];
                        }
                        else
                        {
                            angle = rangeAngle * (distance - cumlatedTargetsDistance[actualPointIndex]) / distance *
                                 (cumlatedTargetsDistance[targetIdx] - cumlatedTargetsDistance[actualPointIndex]) / (distance - cumlatedTargetsDistance[actualPointIndex]);
                        }

                        Matrix4 matrix = target.Transform.Matrix;
                        angle += centerPoint;
                        // isConvex reverses the direction. Each target turns about its own z axis
                        // through its own origin, and the result is written back to the target.
                        if (isConvex)
                            matrix.Rotate(matrix.Translation, new Vector3(matrix.z), -1 * angleSign * angle);
                        else
                            matrix.Rotate(matrix.Translation, new Vector3(matrix.z), angleSign * angle);

                        target.Transform.Matrix = matrix;

                    }
                }
                return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// For each target, takes the frame GetBestTCPFrame builds at the target's global position
        /// and tilts it so its z axis lines up with the target's z axis. That frame then replaces
        /// the target's global frame, so only the target's position and z direction carry over.
        /// </summary>
        public void AdjustSpinAngle(RsTarget[] targets, Matrix4 robotGlobalFrame, Matrix4 homePositionTCP)
        {
            foreach (RsTarget target in targets)
            {
                Vector3 targetLocation = target.Transform.GlobalMatrix.Translation;
                Matrix4 posTcp = GetBestTCPFrame(targetLocation, robotGlobalFrame, homePositionTCP);

                Vector3 posTcpZ = new Vector3(posTcp.z);
                Vector3 targetZ = new Vector3(target.Transform.GlobalMatrix.z);

                // angle is the angle between the two z axes; when they already coincide the frame
                // is used unrotated.
                double angle = posTcpZ.Angle(targetZ);
                Vector3 cross = posTcpZ.Cross(targetZ);
                if (!Globals.AlmostEquals(angle, 0.0))
                {
                    // Opposite axes give no usable cross-product direction, so the frame is turned
                    // half a turn about its own y axis instead.
                    if (Globals.AlmostEquals(angle, System.Math.PI))
                    {
                        cross = new Vector3(posTcp.y);
                        cross.Normalize();
                        posTcp.Rotate(posTcp.Translation, cross, System.Math.PI);
                    }
                    else
                    {
                        // Rotates about the normalized cross product of the two z axes by the
                        // angle between them, carrying the TCP z axis onto the target's.
                        cross.Normalize();
                        if ((posTcpZ.Cross(targetZ)).Dot(cross) < 0) angle *= -1;
                        posTcp.Rotate(posTcp.Translation, cross, angle);
                    }
                }

                target.Transform.GlobalMatrix = posTcp;
            }
        }

        /// <summary>
        /// Rotates every ToPoint target about one of its own axes, through its own origin, by
        /// angle. An axis value other than X, Y or Z writes the frame back unchanged. An exception
        /// silently stops the loop, leaving earlier targets rotated.
        /// </summary>
        public void RotateAlongLocalAxis(double angle, eAxis axis)
        {
            try
            {
                RsPathProcedure path = this.Path;
                for (int i = 0; i < path.Instructions.Count; i++)
                {
                    if (path.Instructions[i] is RsMoveInstruction)
                    {
                        RsTarget target = (new PaintMoveInstruction((path.Instructions[i] as RsMoveInstruction))).ToPoint;

                        Matrix4 matrix = target.Transform.Matrix;
                        switch (axis)
                        {
                            case eAxis.Z:
                                matrix.Rotate(matrix.Translation, new Vector3(matrix.z), angle);
                                break;
                            case eAxis.Y:
                                matrix.Rotate(matrix.Translation, new Vector3(matrix.y), angle);
                                break;
                            case eAxis.X:
                                matrix.Rotate(matrix.Translation, new Vector3(matrix.x), angle);
                                break;
                        }
                        target.Transform.Matrix = matrix;
                    }
                }
            }
            catch (System.Exception) { }

        }

        /// <summary>
        /// Gets all ToPoint and CirPoint targets from the path
        /// Note: this method will have a performance impact. Use only when necessary.
        /// </summary>
        public RsTarget[] GetAllToPointAndCirPointTargets()
        {
            // For each move instruction the ToPoint is added before the CirPoint, and null points
            // are skipped. A move with both points therefore adds two entries in that order, and
            // non-move instructions add none.
            RsPathProcedure path = this.Path;
            int len = path.Instructions.Count;
            //
            // Iterate all instruction in the path
            //
            List<RsTarget> targets = new List<RsTarget>();
            for (int i = 0; i < len; i++)
            {
                RsMoveInstruction moveInst = path.Instructions[i] as RsMoveInstruction;
                if (moveInst != null)
                {
                    PaintMoveInstruction lgCs = new PaintMoveInstruction(moveInst);
                    if (lgCs.ToPoint != null)
                    {
                        targets.Add(lgCs.ToPoint);
                    }
                    if (lgCs.CirPoint != null)
                    {
                        targets.Add(lgCs.CirPoint);
                    }
                }
            }
            return targets.ToArray();
        }
        /// <summary>
        /// Gets all joint targets from the path
        /// Note: this method will have a performance impact. Use only when necessary.
        /// </summary>
        public RsJointTarget[] GetAllJointTargets()
        {
            RsPathProcedure path = this.Path;
            int len = path.Instructions.Count;
            //
            // Iterate all instruction in the path
            //
            List<RsJointTarget> targets = new List<RsJointTarget>();
            // Only move instructions with a non-null ToJointTarget contribute, in instruction
            // order.
            for (int i = 0; i < len; i++)
            {
                RsMoveInstruction moveInst = path.Instructions[i] as RsMoveInstruction;
                if (moveInst != null)
                {
                    PaintMoveInstruction lgCs = new PaintMoveInstruction(moveInst);
                    if (lgCs.ToJointTarget != null)
                    {
                        targets.Add(lgCs.ToJointTarget);
                    }
                }
            }
            return targets.ToArray();
        }


        public RsToolData GetToolDataInFirstMoveInstruction()
        {
            RsToolData toolData = null;

            RsPathProcedure path = this.Path;
            int instructionCount = path.Instructions.Count;
            // Only the first move instruction is read; the result is null when the path has none.
            for (int i = 0; i < instructionCount; i++)
            {
                if (path.Instructions[i] is RsMoveInstruction)
                {
                    PaintMoveInstruction lgInstr = new PaintMoveInstruction(path.Instructions[i] as RsMoveInstruction);
                    toolData = lgInstr.ToolData;
                    break;
                }
            }

            return toolData;
        }

        /// <summary>
        /// Builds an orientation for a target position from the home TCP pose. The home TCP is
        /// taken relative to the robot frame through the inverse. Its orientation is turned about
        /// the base z axis by the horizontal angle from home to target, then tilted by the
        /// remaining elevation. The frame is then moved onto the target and mapped back through
        /// robotGlobalFrame.
        /// </summary>
        private Matrix4 GetBestTCPFrame(Vector3 targetLocation, Matrix4 robotGlobalFrame, Matrix4 homePositionTCP)
        {
            targetLocation = targetLocation.TransformPoint(Matrix4.Identity, robotGlobalFrame);
            homePositionTCP = robotGlobalFrame.Inverse().Multiply(homePositionTCP);
            Matrix4 result;
            Vector3 hptTranslation = homePositionTCP.Translation;
            // A home TCP straight above or below the base origin gives no horizontal direction, so
            // x = 1 supplies a reference for the yaw step.
            if (hptTranslation.x == 0.0 && hptTranslation.y == 0.0)
                hptTranslation.x = 1.0;
            Vector3 targetTranslation = targetLocation;
            double yAngle = 0.0;
            double rotationAngle = 0.0;

            Vector3 zAxisVector = Vector3.ZVector;

            //Check rotation part degenerate cases
            Vector3 yAxisVector = Vector3.ZVector.Cross(targetTranslation);
            zAxisVector.Normalize();
            yAxisVector.Normalize();
            // When a position lies on the base z axis, no yaw or horizontal tilt axis can be
            // derived. The frame is then only pitched a quarter turn about y: negative when the
            // target is higher than home, positive when lower, and not at all at equal height.
            if (targetTranslation.x == 0.0 && targetTranslation.y == 0.0 ||
                hptTranslation.x == 0.0 && hptTranslation.y == 0.0)
            {
                yAxisVector = Vector3.YVector;
                if (targetLocation.z > homePositionTCP.Translation.z)
                {
                    rotationAngle = System.Math.PI / -2;
                }
                else if (targetLocation.z < homePositionTCP.Translation.z)
                {
                    rotationAngle = System.Math.PI / 2;
                }
            }
            else
            {
                Vector3 homePositionRotationProjected = new Vector3(hptTranslation.x, hptTranslation.y, 0);
                Vector3 targetLocationRotationProjected = new Vector3(targetTranslation.x, targetTranslation.y, 0);
                // Signed angle in the XY plane from home to target, positive counterclockwise seen
                // from +z. Home at (1, 0) and target at (0, 1) give +π/2.
                yAngle = homePositionRotationProjected.Angle(targetLocationRotationProjected);
                if ((homePositionRotationProjected.Cross(targetLocationRotationProjected)).Dot(zAxisVector) < 0) yAngle *= -1;
                Matrix4 homePositionRotationRotated = new Matrix4(hptTranslation);
                homePositionRotationRotated.Rotate(new Vector3(0, 0, 0), zAxisVector, yAngle);
                Vector3 homePositionRotationRotatedPoint = homePositionRotationRotated.Translation;
                // After the yaw the home point lies in the target's vertical plane. rotationAngle
                // is the remaining angle to the target, signed about yAxisVector, which is z ×
                // target.
                rotationAngle = homePositionRotationRotatedPoint.Angle(targetTranslation);
                if ((homePositionRotationRotatedPoint.Cross(targetTranslation)).Dot(yAxisVector) < 0) rotationAngle *= -1;
            }
            // The yaw is applied before the tilt, both about the robot origin, so the tilt axis
            // matches the target direction. Overwriting the translation keeps only the home
            // orientation.
            Matrix4 posFrame = homePositionTCP;
            posFrame.Rotate(new Vector3(0, 0, 0), zAxisVector, yAngle);
            posFrame.Rotate(new Vector3(0, 0, 0), yAxisVector, rotationAngle);
            posFrame.Translation = targetLocation;
            result = robotGlobalFrame.Multiply(posFrame);

            return result;
        }

        /// <summary>
        /// Builds a frame at Trans with x toward PosX and z taken from zv made perpendicular to
        /// that x. Returns -1 when NormalPos lies on the negative-y side of that frame, and 1
        /// otherwise, including exactly on it.
        /// </summary>
        private int CalcAngleSign(Vector3 Trans, Vector3 PosX, Vector3 NormalPos, Vector3 zv)
        {
            int sign;
            Vector3 posxv = PosX - Trans;
            posxv.Normalize();
            Vector3 NZ = zv;
            NZ.Normalize();
            Vector3 NY = NZ.Cross(posxv);
            NZ = posxv.Cross(NY);
            Matrix4 M = new Matrix4(Trans);
            M.x = new Vector4(posxv, 0.0);
            M.y = new Vector4(NY, 0.0);
            M.z = new Vector4(NZ, 0.0);

            if (M.Inverse().MultiplyPoint(NormalPos).y < 0.0)
            {
                sign = -1;
            }
            else
            {
                sign = 1;
            }

            return sign;
        }

        /// <summary>
        /// Passes the module name, mode and data to each move instruction's UpdateSyncReferences in
        /// instruction order. Other instructions are cast to RsActionInstruction. An exception
        /// anywhere ends the pass silently, leaving later instructions unvisited.
        /// </summary>
        public void UpdateSyncReferences(bool RealControllerMode, Hashtable UpdatedData)
        {
            try
            {
                if (this.Path != null)
                {
                    for (int i = 0; i < this.Path.Instructions.Count; i++)
                    {
                        if (this.Path.Instructions[i] is RsMoveInstruction)
                        {
                            PaintMoveInstruction paintInstr = new PaintMoveInstruction((RsMoveInstruction)this.Path.Instructions[i]);
                            paintInstr.UpdateSyncReferences(this.Path.ModuleName, RealControllerMode, UpdatedData);
                        }
                        else
                        {
                            PaintActionInstruction paintInstr = new PaintActionInstruction((RsActionInstruction)this.Path.Instructions[i]);
                        }
                    }
                }
            }
            catch (System.Exception) { }
        }

		/// <summary>
		/// Finds path procedure calls
		/// </summary>
		public System.Collections.ArrayList FindPathProcCalls()
		{
			// Collects the distinct names of action instructions marked as path procedure calls,
			// in first-seen order. Calls A, B, A give [A, B].
			System.Collections.ArrayList pathProcCallArray = new System.Collections.ArrayList();
			if (this.Path.Instructions.Count > 0)
			{
                for (int i = 0; i < this.Path.Instructions.Count; i++)
                {
                    if (this.Path.Instructions[i] is RsActionInstruction)
                    {
                        PaintActionInstruction paintInstr = new PaintActionInstruction((RsActionInstruction)this.Path.Instructions[i]);
                        if (paintInstr.IsPathProcedureCall)
                        {
                            // Check if it is already added. 
                            if (!pathProcCallArray.Contains(paintInstr.ActionInstruction.Name))
                                pathProcCallArray.Add(paintInstr.ActionInstruction.Name);

                        }
                    }
                }
			}
			return pathProcCallArray;
        }

        /// <summary>
        /// Returns the largest number after the first underscore in paint-stroke element names, for
        /// example "Stroke_3" and "Stroke_7" give 7, and 0 when there are none. A name with no
        /// underscore or a non-numeric part throws; it is logged and the maximum so far is
        /// returned.
        /// </summary>
        public int GetPaintStrokeCount()
        {
            int count = 0;
            try
            {
                foreach (PaintPathElement pe in PathElements)
                {
                    if (pe.IsPaintStroke)
                    {
                        string[] lineInformation = pe.Name.Split('_');
                        if (count == 0)
                        {
                            count = int.Parse(lineInformation[1]);
                        }
                        if (int.Parse(lineInformation[1]) >= count)
                        {
                            count = int.Parse(lineInformation[1]);
                        }
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return count;
            }
        }

        /// <summary>
        /// Make this path procedure to be active, which ensures that newly created stuff
        /// goes into this path.
        /// </summary>
        public void SetActiveProcedure()
        {
            (this.m_path.Parent as RsTask).ActivePathProcedure = m_path;
        }

        public void Flip180()
        {
            new RsTarget(new RsWorkObject(), new RsRobTarget());
            PathElements.Flip180();
        }

        public void RotateClockwise()
        {
            new RsTarget(new RsWorkObject(), new RsRobTarget());
            PathElements.RotateClockwise();
        }

        public void RotateCounterClockwise()
        {
            new RsTarget(new RsWorkObject(), new RsRobTarget());
            PathElements.RotateCounterClockwise();
        }

        internal void DeleteTargets()
        {
            PathElements.DeleteTargets();
        }

        /// <summary>
        /// Matches by ID across every stroke's contents and stops at the first hit, so a different
        /// instance with an equal ID counts as contained.
        /// </summary>
        public bool Contains(PaintProjectObject inst)
        {
            bool contains = false;
            foreach (PaintPathElement pe in PathElements)
            {
                if (pe.PaintStrokeContents.Exists(instruction => instruction.ID == inst.ID))
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }

        /// <summary>
        /// Show or hide the target accociated with this path
        /// </summary>
        /// <param name="show"></param>
        public void ShowHideTargets(bool show)
        {
            // Covers both ToPoint and CirPoint targets of every move instruction, as collected
            // above.
            foreach (RsTarget t in this.GetAllToPointAndCirPointTargets())
                t.Visible = show;
        }

        public void Simulate()
        {
            QuickSimulator.Instance.Simulate(this);
        }
    }
}
