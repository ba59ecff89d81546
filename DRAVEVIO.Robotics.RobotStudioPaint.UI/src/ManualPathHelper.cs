/*
 * Turns operator clicks on part faces into target frames for a manual paint path, keeping state
 * between calls. GenerateFinalmatrix builds a frame on the picked face, with Z into the surface
 * and Y along the face's first boundary edge. From the second click on, it finds the move target
 * before TrgInstr, turns that target about its own Z so its Y points toward the new pick, and
 * aligns the new frame's X with it. Normalize supplies the surface frame, and the two
 * degree-of-freedom checks decide on the second click whether the X/Y pair is flipped. The fields
 * objectFace, prevObjectFace, LastKnownGoodTarget and isAxisDOF carry results from one call to the
 * next, so calls have to arrive in click order.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public class ManualPathHelper : ViewBase
    {
        #region ApplyManualPath

        /// <summary>
        /// Instruction the new target belongs to; every lookup of a previous move, action or PaintL
        /// instruction starts from it.
        /// </summary>
        public RsMoveInstruction TrgInstr;

        /// <summary>
        /// Face of the latest pick; a pick that is not a Face stores null here, so the next call
        /// sees no previous face.
        /// </summary>
        private Face objectFace;
        /// <summary>
        /// Face of the pick before the latest one, compared with objectFace to choose the same-face
        /// or different-face branch.
        /// </summary>
        private Face prevObjectFace;

        /// <summary>
        /// Previous target's RobTarget, kept between calls. It is cleared when TrgInstr has no
        /// preceding move instruction, and while it is non-null a first click (ClickCount 1) still
        /// reaches the target-update code.
        /// </summary>
        private RsRobTarget LastKnownGoodTarget = null;

        /// <summary>
        /// Inward surface normal (the negated face normal) saved by the latest same-face pick.
        /// </summary>
        private Vector3 _globalNormalVector;

        /// <summary>
        /// Position difference between the targets two and three PaintL instructions back, set by
        /// both degree-of-freedom checks.
        /// </summary>
        private Vector3 _lastPaintLDirectionVec;

        /// <summary>
        /// Decided on the second click and reused on later clicks; when true, the X and Y axes
        /// derived from the previous target are turned 180° about its Z axis.
        /// </summary>
        public bool isAxisDOF = false;

        #region Finalmatrix Calculation
        /// <summary>
        /// This method will give the final matrix based on selected target
        /// </summary>
        public Matrix4 GenerateFinalmatrix(GraphicPickEventArgs e, Matrix4 OrientedWorkObjectMatrix, Matrix4 FinalMatrix, RsTask rsPaintPathTask, Boolean isStayOn, Matrix4 workObjectGlobalMatrix, int ClickCount, ref bool temp, ref RsRobTarget robTarget)
        {
            #region On Part
            // in-case if operator clicks on the Picked object
            if (e.PickedObject != null)
            {
                var graphicObject = e.PickedObject;
                // Shift the face before objectFace is overwritten, so prevObjectFace refers to the
                // previous call's pick that hit an object.
                prevObjectFace = objectFace;
                Boolean loopExists = false;

                objectFace = graphicObject as Face;

                if (objectFace != null)
                {
                    #region SelectedSurfaceStatus


                    // A boundary loop is required: the tangent, and so the Y axis, comes from the
                    // first edge of the first loop, and without one no frame is built and temp is
                    // set.
                    if (objectFace.Loops.Count > 0)
                    {
                        loopExists = true;
                    }

                    RsTarget target = null;

                    //Create Coordinate System
                    Vector3 NormalVector = new Vector3(0.0, 0.0, 0.0);

                    Vector3 selectedsurfaceVector = new Vector3(0.0, 0.0, 0.0);
                    Vector3 Axis_X;
                    Vector3 Axis_Y;
                    Vector3 Axis_Z;

                    Vector3 Axis_X1 = new Vector3(0.0, 0.0, 0.0);
                    Vector3 Axis_Y1 = new Vector3(0.0, 0.0, 0.0);
                    Vector3 Axis_Z1 = new Vector3(0.0, 0.0, 0.0);

                    Vector3 PrevAxis_X;
                    Vector3 PrevAxis_Z;

                    Vector3 Normal = new Vector3(0.0, 0.0, 0.0);
                    Vector3 SurfaceNormal = new Vector3(0.0, 0.0, 0.0);

                    Vector3 Tan = new Vector3(0.0, 0.0, 0.0);

                    // The surface point is the translation of OrientedWorkObjectMatrix, not
                    // e.PickedPosition; GetNormalToSurface fills SurfaceNormal, which Normalize
                    // negates into the new frame's Z.
                    selectedsurfaceVector = new Vector3(OrientedWorkObjectMatrix.Translation.x, OrientedWorkObjectMatrix.Translation.y, OrientedWorkObjectMatrix.Translation.z);
                    objectFace.GetNormalToSurface(selectedsurfaceVector, ref SurfaceNormal, ref Normal);

                    // Find the move instruction before TrgInstr; if an action instruction sits
                    // directly before it, step past that action to the move before it.
                    RsInstruction instruction = RobotStudioPaint.Common.Helper.GetPrevRsInstruction(TrgInstr);
                    RsMoveInstruction paintInst = null;

                    if (instruction != null)
                    {
                        if (instruction is RsMoveInstruction)
                        {
                            paintInst = RobotStudioPaint.Common.Helper.GetPrevRsInstruction(TrgInstr) as RsMoveInstruction;
                        }
                        else if (instruction is RsActionInstruction)
                        {
                            paintInst = RobotStudioPaint.Common.Helper.GetPrevRsMoveInstruction(instruction as RsActionInstruction) as RsMoveInstruction;
                        }
                    }

                    if (paintInst != null)
                    {
                        target = RobotStudioPaint.Common.Helper.GetTargetFromInstruction(paintInst);

                        if (target != null)
                        {
                            Matrix4 currentTargetMatrix = target.Transform.GlobalMatrix;

                            if (prevObjectFace != null)
                            {
                                Vector3 currentTargetPosition = new Vector3(currentTargetMatrix.Translation.x, currentTargetMatrix.Translation.y, currentTargetMatrix.Translation.z);
                                // Normal of the previous face at the previous target's position,
                                // flipped to point into the surface; Normalize uses it as the Z of
                                // the previous frame.
                                prevObjectFace.GetNormalToSurface(currentTargetPosition, ref NormalVector, ref Normal);
                                NormalVector = NormalVector.Multiply(-1);
                                NormalVector.Normalize();
                                // Both faces must have loops, because Loops[0] is indexed on the
                                // previous face.
                                if (loopExists && prevObjectFace.Loops.Count > 0)
                                {
                                    Edge edge = prevObjectFace.Loops[0].Coedges[0].Edge;
                                    // GetTangent works in the body's local frame: the world point
                                    // is first mapped into the body's GlobalMatrix frame, and the
                                    // tangent is mapped back to world coordinates afterwards.
                                    var vec = currentTargetPosition.TransformPoint(Matrix4.Identity, edge.Body.Transform.GlobalMatrix);
                                    Tan = edge.GetTangent(vec);
                                    Tan = Tan.TransformVector(edge.Body.Transform.GlobalMatrix, Matrix4.Identity);
                                }
                            }
                            else if (loopExists)
                            {
                                // With no previous face, the tangent comes from the current face
                                // at the selected point.
                                Edge edge = objectFace.Loops[0].Coedges[0].Edge;
                                var vec = selectedsurfaceVector.TransformPoint(Matrix4.Identity, edge.Body.Transform.GlobalMatrix);
                                Tan = edge.GetTangent(vec);
                                Tan = Tan.TransformVector(edge.Body.Transform.GlobalMatrix, Matrix4.Identity);
                            }
                        }
                    }
                    else
                    {
                        // No preceding move instruction means there is no chain to continue, so on
                        // the next call a first click will not enter the update code.
                        LastKnownGoodTarget = null;
                    }

                    if (loopExists)
                    {
                        // Arguments map by position, not by name. Afterwards Axis_X1 holds the
                        // inward normal at the selected point, Axis_Y1 the earlier tangent,
                        // Axis_Z1 the inward previous normal, and Axis_X/Y/Z the new surface
                        // frame.
                        Normalize(ref Axis_X1, ref Axis_Y1, ref Axis_Z1, ref SurfaceNormal, ref NormalVector, ref Tan, ref selectedsurfaceVector, out PrevAxis_X, out PrevAxis_Z, out Axis_X, out Axis_Y, out Axis_Z);
                        // Frame at the selected point: Z into the surface, Y along the edge
                        // tangent, X = Y × Z. It is returned unchanged when the click gate below
                        // is not passed.
                        FinalMatrix = new Matrix4(Axis_X, Axis_Y, Axis_Z, selectedsurfaceVector);

                        //Calculating set of target based on clickcounts.If click count is less than 2 will not calculate any set of targets
                        if ((ClickCount >= 2) || ((ClickCount == 1) && LastKnownGoodTarget != null))
                        {
                            // Take the previous target's RobTarget only if some instruction
                            // precedes TrgInstr; a null here skips every update below.
                            LastKnownGoodTarget = RobotStudioPaint.Common.Helper.GetPrevRsInstruction(TrgInstr) != null ? target?.RobTarget : null;

                            if (LastKnownGoodTarget != null)
                            {
                                //create new targets
                                if (prevObjectFace == objectFace)
                                {
                                    // Despite its name, this is the picked point, used as the new
                                    // target position.
                                    Vector3 NewNormalVector = e.PickedPosition;

                                    //Get robtarget from previous instruction
                                    if (target != null)
                                    {
                                        Matrix4 oldTargetMatrix = target.Transform.GlobalMatrix;

                                        Vector3 OldTargetPosition = oldTargetMatrix.Translation;
                                        Vector3 OldTargetDirectionVector = new Vector3(target.Transform.GlobalMatrix.z.x, target.Transform.GlobalMatrix.z.y, target.Transform.GlobalMatrix.z.z);
                                        // PosN1 is the unit direction from the previous target to
                                        // the pick. rN1 = PosN1 × oldZ and sN1 = oldZ × rN1 form a
                                        // right-handed frame whose Y is PosN1 with its oldZ part
                                        // removed. Example: old position (0,0,0), oldZ (0,0,-1),
                                        // pick (100,0,0) give PosN1 (1,0,0), rN1 (0,1,0) and sN1
                                        // (1,0,0). A pick on the old Z line gives a zero cross
                                        // product.
                                        Vector3 PosN1 = NewNormalVector.Subtract(OldTargetPosition);
                                        PosN1.Normalize();

                                        Vector3 rN1 = PosN1.Cross(OldTargetDirectionVector);
                                        rN1.Normalize();

                                        Vector3 sN1 = OldTargetDirectionVector.Cross(rN1);
                                        sN1.Normalize();

                                        // Same construction, with the new point's inward normal
                                        // Axis_X1 in place of oldZ, for the new target's axes; s_0
                                        // takes rN1, the axis built from oldZ.
                                        Vector3 r_0 = PosN1.Cross(Axis_X1);
                                        Vector3 s_0 = Axis_X1.Cross(rN1);
                                        sN1.Normalize();

                                        if (ClickCount == 2)
                                        {
                                            // Decided only on the second click, from the unflipped
                                            // sN1; later clicks reuse the stored flag.
                                            this.isAxisDOF = FindDegreeOfFreedom(TrgInstr, sN1);
                                        }

                                        if (isAxisDOF)
                                        {
                                            // Reversing the direction flips the sign of both rN1
                                            // and sN1, a 180° turn about oldZ; in the example rN1
                                            // becomes (0,-1,0) and sN1 (-1,0,0).
                                            PosN1 = PosN1.Multiply(-1);
                                        }

                                        // All four axes are rebuilt so that the flip takes effect.
                                        rN1 = PosN1.Cross(OldTargetDirectionVector);
                                        rN1.Normalize();

                                        sN1 = OldTargetDirectionVector.Cross(rN1);
                                        sN1.Normalize();

                                        r_0 = PosN1.Cross(Axis_X1);
                                        s_0 = Axis_X1.Cross(rN1);
                                        sN1.Normalize();

                                        // Setting up the normal for futher use
                                        _globalNormalVector = Axis_X1;

                                        // New target frame at the pick: X is r_0, Y is s_0, Z is
                                        // the inward normal.
                                        Matrix4 FinalMatrixNew = new Matrix4(r_0, s_0, Axis_X1, NewNormalVector); // Matrix for rob target

                                        FinalMatrix = FinalMatrixNew;

                                        // Previous target with its position and Z kept, turned
                                        // about Z so its Y points toward the new pick.
                                        Matrix4 globalRoboTarget = new Matrix4(rN1, sN1, OldTargetDirectionVector, OldTargetPosition);

                                        // On a first click in normal mode, the previous target
                                        // keeps its own orientation.
                                        if (ClickCount == 1 && !isStayOn)
                                            globalRoboTarget = target.Transform.GlobalMatrix;

                                        if (!isStayOn)
                                        {
                                            // Normal mode
                                            Matrix4 localMatrix = workObjectGlobalMatrix * globalRoboTarget; // Local Co-ordinates to X - direction
                                            // The previous RobTarget receives its reoriented frame
                                            // and the caller's robTarget receives the new frame;
                                            // both objects are modified, not replaced.
                                            LastKnownGoodTarget.Frame.Matrix = localMatrix;

                                            robTarget.Frame.Matrix = FinalMatrixNew;
                                        }
                                        else if (ClickCount >= 3)
                                        {
                                            // Stay-ON mode
                                            // Keeps the X and Y axes of the previous target and takes Z and position from the final matrix.
                                            FinalMatrixNew = new Matrix4(target.Transform.GlobalMatrix.x, target.Transform.GlobalMatrix.y, FinalMatrix.z, FinalMatrix.t);
                                            // FinalMatrix already equals FinalMatrixNew here, so Z
                                            // is the inward normal and the position is the pick.
                                            // From the third click on, Stay-On does not rewrite
                                            // the previous target.
                                            FinalMatrix = FinalMatrixNew;
                                        }
                                        else if (ClickCount == 2)
                                        {
                                            //On ClickCount == 2 in Stay On Mode
                                            Matrix4 localMatrix = workObjectGlobalMatrix * globalRoboTarget; // Local Co-ordinates to X - direction
                                            // On the second click, Stay-On writes the same two
                                            // frames as normal mode, so the chain starts from a
                                            // reoriented target.
                                            LastKnownGoodTarget.Frame.Matrix = localMatrix;

                                            robTarget.Frame.Matrix = FinalMatrixNew;

                                            FinalMatrixNew = FinalMatrix;
                                        }
                                    }

                                    string mainAxisString, directionAxisString;

                                    mainAxisString = "X";
                                    directionAxisString = "Z";

                                    // This runs for every mode and click count in the same-face
                                    // branch, so it reshapes whatever FinalMatrix the steps above
                                    // produced.
                                    if (target != null)
                                    {
                                        Matrix4 orientationMatrix = target.Transform.GlobalMatrix;
                                        var swapedM = FinalMatrix;

                                        Vector3 mainAxisVector = RobotStudioPaint.Common.Helper.GetVectorByStringID(orientationMatrix, mainAxisString);
                                        Vector3 orignalMainAxisVector = RobotStudioPaint.Common.Helper.GetVectorByStringID(swapedM, mainAxisString);

                                        Vector3 directionalAxisVector = RobotStudioPaint.Common.Helper.GetVectorByStringID(swapedM, directionAxisString);

                                        // The previous X is projected onto the plane through the
                                        // origin normal to the new Z, and the frame is rebuilt
                                        // from Z and that projection. Z and position stay, and X
                                        // turns as close to the previous X as possible. Example:
                                        // previous X (0,1,0) and new Z (0,0.6,-0.8) give the
                                        // projection (0,0.64,0.48), normalized to (0,0.8,0.6).
                                        Plane tmpPlane = new Plane(directionalAxisVector, new Vector3(0, 0, 0));

                                        Vector3 projectedVector = tmpPlane.ProjectPoint(mainAxisVector);

                                        projectedVector.Normalize();

                                        swapedM = RobotStudioPaint.Common.Helper.CreateRightHandedMatrixFromTwoAxis(directionalAxisVector, projectedVector, swapedM.t, directionAxisString, mainAxisString);

                                        FinalMatrix = swapedM;
                                    }
                                }
                                else
                                {
                                    // Different face from the previous pick: the previous target
                                    // is reoriented the same way, but the new frame is aligned
                                    // through AlignLockMatrix or by projection.
                                    if (target != null)
                                    {
                                        Matrix4 oldTargetMatrix = target.Transform.GlobalMatrix;

                                        Vector3 OldTargetPosition = oldTargetMatrix.Translation;

                                        Vector3 NewNormalVector = e.PickedPosition;

                                        Vector3 PosN1 = NewNormalVector.Subtract(OldTargetPosition);
                                        PosN1.Normalize();

                                        Vector3 OldTargetDirectionVector = new Vector3(target.Transform.GlobalMatrix.z.x, target.Transform.GlobalMatrix.z.y, target.Transform.GlobalMatrix.z.z);
                                        Vector3 rN1 = PosN1.Cross(OldTargetDirectionVector);
                                        rN1.Normalize();

                                        Vector3 sN1 = OldTargetDirectionVector.Cross(rN1);
                                        sN1.Normalize();

                                        // This check uses a 100° limit and runs only in normal
                                        // mode when a PaintL instruction precedes TrgInstr;
                                        // otherwise the stored flag stays as it is.
                                        if (ClickCount == 2 && !isStayOn && RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(TrgInstr) != null)
                                        {
                                            this.isAxisDOF = FindDegreeOfFreedomPrevPaintInstruction(TrgInstr, sN1);
                                        }

                                        if (!isStayOn)
                                        {
                                            if (isAxisDOF)
                                            {
                                                PosN1 = PosN1.Multiply(-1);
                                            }

                                            rN1 = PosN1.Cross(OldTargetDirectionVector);
                                            rN1.Normalize();

                                            sN1 = OldTargetDirectionVector.Cross(rN1);
                                            sN1.Normalize();

                                            // With no previous face (the first face pick), nothing
                                            // is written and FinalMatrix stays the surface frame.
                                            if (prevObjectFace != null)
                                            {
                                                Matrix4 FinalMatrixNewOrientations = new Matrix4(rN1, sN1, OldTargetDirectionVector, OldTargetPosition);
                                                Matrix4 globalRoboTarget = workObjectGlobalMatrix * FinalMatrixNewOrientations;
                                                if (ClickCount == 1)
                                                {
                                                    FinalMatrixNewOrientations = target.Transform.GlobalMatrix;
                                                    globalRoboTarget = workObjectGlobalMatrix * FinalMatrixNewOrientations;
                                                }
                                                Matrix4 localMatrix = globalRoboTarget; // Local Co-ordinates to X - direction

                                                // Unlike the same-face branch, only the previous
                                                // RobTarget is written here; the caller's robTarget
                                                // is left unchanged.
                                                LastKnownGoodTarget.Frame.Matrix = localMatrix;

                                                Matrix4 currentTargetMatrix = new Matrix4();
                                                Matrix4 swapedMatrix = new Matrix4();

                                                // AlignLockMatrix receives the surface frame and the
                                                // reoriented previous frame, with axis ids X and Z;
                                                // its swapped output becomes the result.
                                                RobotStudioPaint.Common.Helper.AlignLockMatrix(ref FinalMatrix, ref FinalMatrixNewOrientations, out currentTargetMatrix, out swapedMatrix, "X", "Z");
                                                FinalMatrix = swapedMatrix;
                                            }
                                        }
                                        else
                                        {
                                            //using the Normal Motion
                                            if (ClickCount == 2)
                                            {
                                                var FinalMatrixNewOrientations = new Matrix4(rN1, sN1, OldTargetDirectionVector, OldTargetPosition);

                                                Matrix4 globalRoboTarget = workObjectGlobalMatrix * FinalMatrixNewOrientations;

                                                // In Stay-On, the second click writes the reoriented
                                                // previous frame straight to the target's Transform,
                                                // without the isAxisDOF flip.
                                                target.Transform.Matrix = globalRoboTarget;
                                            }

                                            // The previous target's X and Y are combined with Z
                                            // replaced by the inward normal (w 0 marks a
                                            // direction) at the surface point; X and Y are fitted
                                            // again below.
                                            FinalMatrix = new Matrix4(target.Transform.GlobalMatrix.x,
                                                                                        target.Transform.GlobalMatrix.y,
                                                                                         new Vector4(Axis_X1, 0),
                                                                                         FinalMatrix.t);

                                            string mainAxisString, directionAxisString;

                                            mainAxisString = "X";
                                            directionAxisString = "Z";

                                            Matrix4 orientationMatrix = target.Transform.GlobalMatrix;
                                            var swapedM = FinalMatrix;

                                            Vector3 mainAxisVector = RobotStudioPaint.Common.Helper.GetVectorByStringID(orientationMatrix, mainAxisString);
                                            Vector3 directionalAxisVector = RobotStudioPaint.Common.Helper.GetVectorByStringID(swapedM, directionAxisString);

                                            Plane tmpPlane = new Plane(directionalAxisVector, new Vector3(0, 0, 0));

                                            Vector3 projectedVector = tmpPlane.ProjectPoint(mainAxisVector);

                                            // If the previous X is parallel to the new Z, its
                                            // projection is zero and no X can be formed from it,
                                            // so AlignLockMatrix aligns on Y and Z instead.
                                            if (!projectedVector.AlmostEquals(new Vector3(0, 0, 0)))
                                            {
                                                projectedVector.Normalize();

                                                swapedM = RobotStudioPaint.Common.Helper.CreateRightHandedMatrixFromTwoAxis(directionalAxisVector, projectedVector, swapedM.t, directionAxisString, mainAxisString);
                                                FinalMatrix = swapedM;
                                            }
                                            else
                                            {
                                                Matrix4 currentTargetMatrix = target.Transform.GlobalMatrix;
                                                RobotStudioPaint.Common.Helper.AlignLockMatrix(ref FinalMatrix, ref currentTargetMatrix, out orientationMatrix, out swapedM, "Y", "Z");

                                                FinalMatrix = swapedM;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The face has no loops: temp flags that no frame was built, and
                        // FinalMatrix is returned as passed in.
                        temp = true;
                    }
                    #endregion
                }
                else
                {
                    // The picked object is not a Face, so no frame is built.
                    temp = true;
                }
            }
            else
            {
                // Nothing was picked, so no frame is built.
                temp = true;
            }
            #endregion

            // The other results of this method reach the caller through temp, robTarget, the
            // modified targets and the fields.
            return FinalMatrix;
        }

        #region Axis normalization
        /// <summary>
        /// This will normalize Axis
        /// </summary>
        private void Normalize(ref Vector3 NormalVector, ref Vector3 Axis_Y1, ref Vector3 NormalVectorPrev, ref Vector3 Normal, ref Vector3 NormalPrev, ref Vector3 Tan, ref Vector3 selectedsurfaceVector, out Vector3 Axis_X1, out Vector3 Axis_Z1, out Vector3 Axis_X, out Vector3 Axis_Y, out Vector3 Axis_Z)
        {
            // Parameter names differ from the caller's arguments. This first block builds the
            // previous frame: Y is the incoming tangent, Z is NormalPrev, X = Y × Z, and
            // NormalVectorPrev is also set to NormalPrev.
            Tan.Normalize();
            NormalVectorPrev = NormalPrev;
            Axis_Y1 = Tan;
            Axis_Z1 = NormalPrev;
            Axis_X1 = Axis_Y1.Cross(Axis_Z1);
            Axis_X1.Normalize();
            Axis_Y1.Normalize();
            Axis_Z1.Normalize();
            // Normal is negated so the new Z points into the surface.
            Normal = Normal.Multiply(-1);
            Normal.Normalize();
            // The tangent is recomputed on the current face at the selected point, replacing the
            // caller's Tan; objectFace needs at least one loop here.
            Edge edge = objectFace.Loops[0].Coedges[0].Edge;
            Tan = edge.GetTangent(selectedsurfaceVector.TransformPoint(Matrix4.Identity, edge.Body.Transform.GlobalMatrix));
            Tan = Tan.TransformVector(edge.Body.Transform.GlobalMatrix, Matrix4.Identity);
            Tan.Normalize();
            // The caller's first argument receives the inward normal.
            NormalVector = Normal;
            Axis_Y = Tan;
            Axis_Z = Normal;
            // X = Y × Z makes the frame right-handed; Y is only normalized, so it stays the edge
            // tangent.
            Axis_X = Axis_Y.Cross(Axis_Z);
            Axis_X.Normalize();
            Axis_Y.Normalize();
            Axis_Z.Normalize();
        }
        #endregion

        #region GetCursorAxisType

        /// <summary>
        /// Function to find axis of cursor based on the 
        /// input NewYAxis which in the latest Y axis formed based on cursor 
        /// Called on Click Count	== 2
        /// 
        /// In case cursor axis is opposite direction to formed Y axis
        /// isAxisDOF will be marked as true
        /// This will lead to use opposite directions while calculation of x and y axes 
        /// for new orientation
        /// </summary>
        private Boolean FindDegreeOfFreedom(RsMoveInstruction trgInstr, Vector3 yNew)
        {
            // This local shadows the field; the caller stores the result.
            Boolean isAxisDOF = false;

            // Three PaintL instructions before trgInstr are needed; with fewer, false is returned.
            if (RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(trgInstr) != null)
            {
                var prev = RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(trgInstr) as RsMoveInstruction;

                RobotStudioPaint.Common.Helper.GetTargetFromInstruction(prev);

                if (RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prev) != null)
                {
                    RsMoveInstruction prevOfprev = RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prev) as RsMoveInstruction;

                    var prce = RobotStudioPaint.Common.Helper.GetTargetFromInstruction(prevOfprev);

                    if (RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prevOfprev) != null)
                    {
                        RsTarget targetCur = RobotStudioPaint.Common.Helper.GetTargetFromInstruction(RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prevOfprev) as RsMoveInstruction);

                        // The reference Y axis belongs to the target two PaintL steps back, not
                        // the nearest one.
                        var PM = prce.Transform.GlobalMatrix.Translation;
                        var PN = targetCur.Transform.GlobalMatrix.Translation;

                        Vector3 yOld = new Vector3(prce.Transform.GlobalMatrix.y);
                        _lastPaintLDirectionVec = PM.Subtract(PN);

                        // Example: yNew (1,0,0) against yOld (-1,0,0) is 180°, so true; against
                        // (0,1,0) it is exactly 90°, so false.
                        if ((Globals.RadToDeg(yNew.Angle(yOld))) > 90.0)
                        {
                            isAxisDOF = true;
                            return isAxisDOF;
                        }
                        else
                        {
                            isAxisDOF = false;
                            return isAxisDOF;
                        }
                    }
                }
            }

            return isAxisDOF;
        }

        /// <summary>
        /// Function calculates the axis of cursor for 
        /// ClikCount == 2 in case the last J instruction 
        /// is not paintL or in Normal Mode
        /// 
        /// This function considers previous PaintL frame Y axis and compares it with the newly created instructions axis
        /// If AngleBetween Y Axis > 100 it will mark isAxis DOF as true
        /// </summary>
        private Boolean FindDegreeOfFreedomPrevPaintInstruction(RsMoveInstruction trgInstr, Vector3 y)
        {
            // The caller invokes this only when a PaintL precedes trgInstr, so prev is the nearest
            // PaintL.
            RsMoveInstruction prev = RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(trgInstr) as RsMoveInstruction;

            // With fewer than three PaintL instructions back, the field's current value is
            // returned unchanged, whereas FindDegreeOfFreedom returns false.
            if (RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prev) != null)
            {
                RsMoveInstruction prevOfprev = RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prev) as RsMoveInstruction;

                var prce = RobotStudioPaint.Common.Helper.GetTargetFromInstruction(prevOfprev);

                if (RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prevOfprev) != null)
                {
                    RsTarget targetCur = RobotStudioPaint.Common.Helper.GetTargetFromInstruction(RobotStudioPaint.Common.Helper.GetPrevPaintLInstruction(prevOfprev) as RsMoveInstruction);

                    var PM = prce.Transform.GlobalMatrix.Translation;
                    var PN = targetCur.Transform.GlobalMatrix.Translation;

                    Vector3 yOld = new Vector3(prce.Transform.GlobalMatrix.y);
                    _lastPaintLDirectionVec = PM.Subtract(PN);

                    // The field is written directly as well as returned; a 95° angle gives false
                    // here but true in FindDegreeOfFreedom.
                    if ((Globals.RadToDeg(y.Angle(yOld))) > 100.0)
                    {
                        isAxisDOF = true;
                        return isAxisDOF;
                    }
                    else
                    {
                        isAxisDOF = false;
                        return isAxisDOF;
                    }
                }
            }

            return isAxisDOF;
        }
        #endregion

        #endregion
        #endregion
    }
}
