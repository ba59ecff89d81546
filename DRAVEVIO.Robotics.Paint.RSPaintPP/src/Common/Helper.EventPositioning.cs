/*
 * Positions graphical brush-event markers on the paint path and writes their positions back into
 * SetBrush instructions; it also aligns coordinate frames, looks up move instructions and does
 * point arithmetic along line segments. EventPositioning takes the targets of the PaintL
 * instructions before and after a given instruction and picks the dominant axis of that segment
 * with ComputeMajorAxis and isGreater. For each associated SetBrush instruction it turns the
 * coordinate argument into a fraction along the segment with CalculateSlope and interpolates the
 * marker point with GetEventPosition. It stores that point on the tree node and, on request,
 * rewrites the instruction through ChangeEventValues. When PpBrowser.undoDeletePaintStrokeStepName
 * is set, each edit is bracketed in an undo step. Most methods catch every exception, log it
 * through PaintAddin and return null, a zero vector or a partly built result.
 */
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ToolWindows;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio;
using System;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using System.Xml;
using DRAVEVIO.Robotics.RobotStudioPaint.Process;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;


namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    public partial class Helper
    {

        #region Graphical Event positioning code
        /// <summary>
        /// Repositions the marker of every SetBrush instruction tied to the PaintL after the given
        /// instruction. The marker is placed on the segment from the previous PaintL target to the
        /// next PaintL target. When bchangeinternalvalue is true, the computed point is also
        /// written back into each instruction's arguments. Nothing happens unless both neighbours
        /// are PaintL moves with resolvable targets.
        /// </summary>
        internal static void EventPositioning(RsInstruction instruction, bool bchangeinternalvalue)
        {
            try
            {
                //Retrieve Prev and Next Instruction
                RsInstruction prevInstruction = GetPrevPaintLInstruction(instruction);
                RsInstruction nextInstruction = GetNextPaintLInstruction(instruction);

                Vector3 tempcurrent = new Vector3();
                Vector3 tempnext = new Vector3();

                // Both the PaintL checks and the null checks must hold, so an instruction at the
                // start or end of a stroke leaves its events untouched.
                if (IsPrevMoveInstructionPaintL(instruction) && IsNextMoveInstructionPaintL(instruction) && prevInstruction != null && nextInstruction != null)
                {
                    RsTarget prevTarget = GetTargetFromInstruction((RsMoveInstruction)prevInstruction);
                    // Despite its name, currTarget is the target of the next PaintL, and it
                    // becomes the far end of the segment.
                    RsTarget currTarget = GetTargetFromInstruction((RsMoveInstruction)nextInstruction);

                    if (prevTarget != null && currTarget != null)
                    {
                        // Only the translations are used. The segment runs from the previous
                        // target's position to the next target's position.
                        tempcurrent = prevTarget.Transform.Matrix.Translation;
                        tempnext = currTarget.Transform.Matrix.Translation;

                        // Compute Major Axis
                        IndicatorObject.EventObjectAxis majorAxis = ComputeMajorAxis(tempcurrent, tempnext);
                        double slope = 0;
                        string axis = null;
                        Vector3 tempVector3 = new Vector3();
                        double AxisPosition = 0d;

                        //Any updation to PPControl setBrush instruction
                        ArrayList ppControlSetBrushInstruction = GetAllAssociatedSetBrusheInstructions(nextInstruction);

                        // The SetBrush instructions are found from the next instruction, so the
                        // events belong to the segment that ends at that PaintL.
                        if (ppControlSetBrushInstruction != null && ppControlSetBrushInstruction.Count > 0)
                        {
                            foreach (RsInstruction setBrushInstruction in ppControlSetBrushInstruction)
                            {
                                #region undo
                                // Each SetBrush update is its own undo step. ChangeEventValues
                                // opens a further step inside it when it runs.
                                if (PpBrowser.undoDeletePaintStrokeStepName != null)
                                {
                                    PaintAddin.UndoStepStart(PpBrowser.undoDeletePaintStrokeStepName, true);
                                }
                                #endregion
                                try
                                {
                                // The tree node is looked up by the instruction's unique id. A
                                // null node skips the X and Y branches and the Z branch test.
                                TreeViewNodeData.NodeSetBrush ppSetBrush = (TreeViewNodeData.NodeSetBrush)GetNodeFromUniqueId(setBrushInstruction.UniqueId);
                                double val = 0;
                                double valueY = 0;
                                double valZ = 0;
                                // Arguments 1 to 3 hold the X, Y and Z event coordinates, scaled
                                // by 1000 relative to target translations, so 0.001 brings them
                                // back to translation units. Parsing uses the current culture,
                                // which is also the culture ChangeEventValues writes with.
                                if (setBrushInstruction.InstructionArguments[1].Value != "" && double.TryParse(setBrushInstruction.InstructionArguments[1].Value, out val))
                                {
                                    slope = CalculateSlope(val * 0.001, tempcurrent.x, tempnext.x);
                                }
                                if (setBrushInstruction.InstructionArguments[2].Value != "" && double.TryParse(setBrushInstruction.InstructionArguments[2].Value, out valueY))
                                {
                                    slope = CalculateSlope(valueY * 0.001, tempcurrent.y, tempnext.y);
                                }
                                if (setBrushInstruction.InstructionArguments[3].Value != "" && double.TryParse(setBrushInstruction.InstructionArguments[3].Value, out valZ))
                                {
                                    // Each coordinate that parses overwrites slope, so Z wins over
                                    // Y and Y wins over X. If none parses, slope stays 0 and the
                                    // marker lands on the previous target.
                                    slope = CalculateSlope(valZ * 0.001, tempcurrent.z, tempnext.z);
                                }         
                                
                                // Get Correct AxisPosition
                                if (majorAxis == IndicatorObject.EventObjectAxis.xAxis)
                                {
                                    axis = "X";
                                    if (ppSetBrush != null)
                                    {
                                        // Maps the fraction back to the major-axis coordinate.
                                        // Example: prev x 0.2, next x 0.6, argument 1 "300" gives
                                        // 0.3, so slope is 0.25 and AxisPosition is 0.3.
                                        AxisPosition = tempcurrent.x + slope * (tempnext.x - tempcurrent.x);
                                        // Checks that the point lies between the two targets for
                                        // both rising and falling segments. With the example
                                        // above, an argument of "700" gives 0.7, which fails the
                                        // check and snaps the marker to the previous target.
                                        if (((tempcurrent.x <= AxisPosition && tempnext.x >= AxisPosition) || (tempcurrent.x > AxisPosition && tempnext.x < AxisPosition)))
                                        {
                                            tempVector3 = GetEventPosition(tempcurrent, tempnext, AxisPosition, slope, axis);
                                            ppSetBrush.EventPosition = new Matrix4(tempVector3);
                                        }
                                        else
                                        {
                                            // if out of scope position it at curr position
                                            tempVector3 = tempcurrent;
                                            ppSetBrush.EventPosition = new Matrix4(tempVector3);
                                        }

                                        // Write-back uses the snapped point too, so an
                                        // out-of-range argument is replaced by the previous
                                        // target's coordinate.
                                        if (bchangeinternalvalue)
                                        {
                                            ChangeEventValues(ppSetBrush, setBrushInstruction, tempVector3, "X");
                                        }
                                    }


                                }
                                else if (majorAxis == IndicatorObject.EventObjectAxis.yAxis)
                                {
                                    axis = "Y";
                                    if (ppSetBrush != null)
                                    {
                                        // Same as the X branch but along Y. When slope came from
                                        // the Y argument itself, AxisPosition equals that parsed
                                        // value.
                                        AxisPosition = tempcurrent.y + slope * (tempnext.y - tempcurrent.y);
                                       
                                        if (((tempcurrent.y <= AxisPosition && tempnext.y >= AxisPosition) || (tempcurrent.y > AxisPosition && tempnext.y < AxisPosition)))
                                        {
                                            tempVector3 = GetEventPosition(tempcurrent, tempnext, AxisPosition, slope, axis);
                                            ppSetBrush.EventPosition = new Matrix4(tempVector3);
                                        }
                                        else
                                        {
                                            // if out of scope position it at curr position
                                            tempVector3 = tempcurrent;
                                            ppSetBrush.EventPosition = new Matrix4(tempVector3);
                                        }

                                        if (bchangeinternalvalue)
                                        {
                                            ChangeEventValues(ppSetBrush, setBrushInstruction, tempVector3, "Y");
                                        }
                                    }


                                }

                                else if (ppSetBrush != null && majorAxis == IndicatorObject.EventObjectAxis.zAxis)
                                {
                                    axis = "Z";
                                    // The Z branch also requires an associated event object on the
                                    // node; the X and Y branches do not.
                                    if (ppSetBrush.AssociatedEventObject != null)
                                    {
                                        AxisPosition = tempcurrent.z + slope * (tempnext.z - tempcurrent.z);
                                        if (((tempcurrent.z <= AxisPosition && tempnext.z >= AxisPosition) || (tempcurrent.z > AxisPosition && tempnext.z < AxisPosition)))
                                        {
                                            tempVector3 = GetEventPosition(tempcurrent, tempnext, AxisPosition, slope, axis);
                                            ppSetBrush.EventPosition = new Matrix4(tempVector3);

                                        }
                                        else
                                        {
                                            // if out of scope position it at curr position
                                            tempVector3 = tempcurrent;
                                            ppSetBrush.EventPosition = new Matrix4(tempVector3);
                                        }

                                        if (bchangeinternalvalue)
                                        {
                                            ChangeEventValues(ppSetBrush, setBrushInstruction, tempVector3, "Z");
                                        }
                                    }
                                }

                                }
                                finally
                                {
                                #region undo
                                // Closes the undo step opened at the top of this iteration.
                                if (PpBrowser.undoDeletePaintStrokeStepName != null)
                                {
                                    PaintAddin.UndoStepEnd();
                                }
                                #endregion
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including fewer than four arguments on an instruction, stops all
                // remaining SetBrush updates and is only logged.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPReferesh:EventPositioning", ex.Message);
            }
        }

        /// <summary>
        /// Syncs a SetBrush tree node with its instruction and writes ToPoint into the instruction.
        /// ToPoint lands in the argument for the given axis, and the other two coordinate arguments
        /// are cleared. axis must be "X", "Y" or "Z"; any other value changes no coordinates.
        /// </summary>
        internal static void ChangeEventValues(NodeSetBrush ppsetbrush, RsInstruction setbrush, Vector3 ToPoint, string axis)
        {
            try
            {
                #region undo

                // Opens its own undo step, which nests inside the one EventPositioning may already
                // have open.
                if (PpBrowser.undoDeletePaintStrokeStepName != null)
                {
                    PaintAddin.UndoStepStart(PpBrowser.undoDeletePaintStrokeStepName, true);
                }
                #endregion
                if (Project.ActiveProject != null)
                {

                    // An empty applicator argument maps to the sentinel -99 on the node.
                    if (setbrush.InstructionArguments[4].Value == "")
                    {
                        ppsetbrush.ApplicatorNumber = -99;
                    }
                    else
                    {
                        try
                        {
                            // A value that is not an integer also yields -99, and the argument is
                            // cleared so the instruction and node agree.
                            ppsetbrush.ApplicatorNumber = Convert.ToInt32((setbrush.InstructionArguments[4].Value));
                        }
                        catch
                        {
                            ppsetbrush.ApplicatorNumber = -99;
                            setbrush.InstructionArguments[4].Value = "";
                        }
                    }
                    if (setbrush.InstructionArguments.Count > 4)
                    {
                        try
                        {
                            // Any failure reading argument 5 is swallowed. The argument is cleared
                            // and the node set to "Disabled" only when the instruction has exactly
                            // six arguments.
                            ppsetbrush.ConditionalParamter = setbrush.InstructionArguments[5].Value.ToString();
                        }
                        catch
                        {
                            if (setbrush.InstructionArguments.ToArray().Length == 6)
                            {
                                setbrush.InstructionArguments[5].Value = "";
                                ppsetbrush.ConditionalParamter = "Disabled";
                            }
                        }
                    }


                    if ((axis == "X"))
                    {
                        // Scales back by 1000 and rounds to two decimals. Example: x 0.304567
                        // becomes "304.57". Clearing Y and Z leaves a single coordinate, which
                        // EventPositioning reads back.
                        setbrush.InstructionArguments[1].Value = System.Math.Round(ToPoint.x * 1000, 2).ToString();
                        setbrush.InstructionArguments[2].Value = "";
                        setbrush.InstructionArguments[3].Value = "";
                    }
                    if ((axis == "Y"))
                    {
                        setbrush.InstructionArguments[1].Value = "";
                        setbrush.InstructionArguments[2].Value = System.Math.Round(ToPoint.y * 1000, 2).ToString();
                        setbrush.InstructionArguments[3].Value = "";
                    }
                    if ((axis == "Z"))
                    {
                        setbrush.InstructionArguments[1].Value = "";
                        setbrush.InstructionArguments[2].Value = "";
                        setbrush.InstructionArguments[3].Value = System.Math.Round(ToPoint.z * 1000, 2).ToString();
                    }
                    // Refreshes the node label, since changed arguments alter the instruction's
                    // display name.
                    ppsetbrush.Text = setbrush.DisplayName;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "PPReferesh:ChangeEventValues", ex.Message);
            }
            finally
            {
                #region undo
                if (PpBrowser.undoDeletePaintStrokeStepName != null)
                {
                    PaintAddin.UndoStepEnd();
                }
                #endregion
            }
        }
        /// <summary>
        /// This function aligns the Matrix with the alignment vector
        /// </summary>
        internal static Matrix4 AlignMatrix(Matrix4 origMat, Vector3 alignVec, string alignAxis)
        {
            Matrix4 rotTransform = new Matrix4();
            try
            {
                // Puts alignVec in the chosen row and builds the other two rows by cross products,
                // keeping the frame right-handed. Example: alignVec (1,0,0) with an original Z of
                // (0,0,1) gives Y = (0,1,0) and Z = (0,0,1). alignVec should not be parallel to
                // the original axis used, or the cross product is zero.
                if (alignAxis == "X")
                {
                    rotTransform.x = new Vector4(alignVec, 0.0);
                    rotTransform.y = new Vector4(new Vector3(origMat.z).Cross(alignVec), 0.0);
                    rotTransform.z = new Vector4(alignVec.Cross(new Vector3(rotTransform.y)), 0.0);
                }
                else if (alignAxis == "Y")
                {
                    rotTransform.y = new Vector4(alignVec, 0.0);
                    rotTransform.z = new Vector4(new Vector3(origMat.x).Cross(alignVec), 0.0);
                    rotTransform.x = new Vector4(alignVec.Cross(new Vector3(rotTransform.z)), 0.0);
                }
                else
                {
                    // Any alignAxis other than "X" or "Y" is treated as "Z".
                    rotTransform.z = new Vector4(alignVec, 0.0);
                    rotTransform.x = new Vector4(new Vector3(origMat.y).Cross(alignVec), 0.0);
                    rotTransform.y = new Vector4(alignVec.Cross(new Vector3(rotTransform.x)), 0.0);
                }
                //normalize     
                rotTransform.x.Normalize();
                rotTransform.y.Normalize();
                rotTransform.z.Normalize();
                //reset translation of the new matrix to the original matrix position
                rotTransform.t = origMat.t;
            }
            catch (Exception ex)
            {
                // On failure the partly built matrix is still returned.
                PaintAddin.OutputLog(LogMessageSeverity.Error, "ManulPaintStroke:AlignMatrix", ex.Message);
            }
            return rotTransform;
        }


        /// <summary>
        /// This method aligns the object matrix on the lock axis and the alignment axis of the previous target projected onto the lock plane
        /// </summary>
        internal static void AlignLockMatrix(ref Matrix4 FinalMatrix, ref Matrix4 PrevTargetPos, out Matrix4 alignMat, out Matrix4 objMat, string aAxis, string lAxis)
        {
            // Neither ref argument is changed. alignMat is just PrevTargetPos handed back, and
            // objMat starts as FinalMatrix.
            string lockAxis = lAxis;
            string alignAxis = aAxis;
            alignMat = PrevTargetPos;
            objMat = FinalMatrix;
            Vector3 temp = GetVectorByStringID(alignMat, alignAxis);
            Vector3 temp1 = GetVectorByStringID(objMat, alignAxis);
            // The object's lock axis stays fixed. The previous target's align axis is moved into a
            // plane through the origin built from that lock axis.
            Vector3 lineLockVec = GetVectorByStringID(objMat, lockAxis);
            Plane lockAxisPlane = new Plane(lineLockVec, new Vector3(0, 0, 0));
            // The projected direction is normalized and becomes the new align axis, so the object
            // turns only about its lock axis.
            Vector3 projPoint = lockAxisPlane.ProjectPoint(temp);
            projPoint.Normalize();
            // Builds the final frame from the lock axis and the projected align axis, keeping the
            // object's original translation.
            objMat = CreateRightHandedMatrixFromTwoAxis(lineLockVec, projPoint, objMat.t, lockAxis, alignAxis);
        }


        /// <summary>
        /// Funciton to shift graphical events based on the loaded project
        /// </summary>
        public static void ShiftGraphicalEvent(TreeNode FromEvent, Vector3 ToPaintL ,RsWorkObject rsWorkObject)
        {
            try
            {
                // ToPaintL is taken as a pure translation with identity rotation.
                Matrix4 tempMat = new Matrix4(ToPaintL);
                // The cast throws if FromEvent is not a SetBrush node; the catch below logs that.
                NodeSetBrush node = (NodeSetBrush)FromEvent;
                IndicatorObject ctn=node.AssociatedEventObject;
                if (ctn != null && ctn.Name == node.AssociatedEventObject.Name)
                {
                    if (rsWorkObject != null)
                    {
                        // The point is given relative to the work object. Premultiplying by the
                        // object frame's global matrix places the marker in world coordinates.
                        Matrix4 workObjMatfobj = rsWorkObject.ObjectFrame.GlobalMatrix;
                        tempMat = workObjMatfobj * tempMat;
                    }
                    // Only the marker's placement changes; its colour and active axis are passed
                    // back unchanged.
                    ctn.ChangeIndicatorObjectAxis(ctn.ObjectColor, node.AssociatedEventObject.ActiveEventObjectAxis, tempMat);
                }

            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }

        }

        public static RsInstruction GetRsInstruction(RsWorkObject workObj, RsTarget target)
        {
            try
            {
                // Searches the active task of the active station. If the active project is not a
                // Station, the null reference is caught and null is returned.
                Station station = Project.ActiveProject as Station;
                // get all the Path Procedures associated with the current station.
                var allMoveInstructions = from p in station.ActiveTask.PathProcedures
                                          from p1 in p.Instructions.OfType<RsMoveInstruction>()
                                          select new { p, p1 };
                // Search for the Move Instructions based on target and workobject
                var filter = allMoveInstructions.Where(pp1 => ((RsInstruction)pp1.p1).InstructionArguments[0].Value == target.Name && ((RsInstruction)pp1.p1).InstructionArguments[6].Value == workObj.Name && ((RsDataDeclaration)(target.RobTarget)).ModuleName == pp1.p.ModuleName).Select(pp2 => pp2.p1).FirstOrDefault();
                // Returns the first move instruction whose argument 0 names the target and
                // argument 6 names the work object, and whose procedure lives in the module that
                // declares the robtarget. Returns null if nothing matches.
                return filter;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return null;
        }

        public static RsInstruction[] GetRsInstructionsfromWorkObject(RsWorkObject workObj)
        {
            // Returns every instruction that references the work object declaration, not only move
            // instructions.
            return ((RsDataDeclaration)workObj).GetReferencingInstructions();
        }

        /// <summary>
        /// Collects every move instruction in the target's own task that names the target in
        /// argument 0 or 1, limited to procedures in the robtarget's module. The list is empty
        /// rather than null when the target is null, has no parent, or the parent is not a task.
        /// </summary>
        public static ArrayList GetRsInstruction(RsTarget target)
        {
            ArrayList rapidInstructions = new ArrayList();
            try
            {
                if (target != null && target.Parent != null)
                {
                    RsTask task = target.Parent as RsTask;

                    if (task != null)
                    {
                        // Procedures are scanned in task order and matches are kept in instruction
                        // order, so duplicates across procedures are all returned.
                        rapidInstructions.AddRange(
                         (from pathProc in (from pathProc in task.PathProcedures from inst in pathProc.Instructions.OfType<RsMoveInstruction>() select new { pathProc, inst })
                          where
                          (target.Name == ((RsInstruction)(pathProc.inst)).InstructionArguments[0].Value ||
                          target.Name == ((RsInstruction)(pathProc.inst)).InstructionArguments[1].Value
                          )
                 && ((RsDataDeclaration)(target.RobTarget)).ModuleName == pathProc.pathProc.ModuleName
                          select pathProc.inst).ToList());
                    }
                }
                return rapidInstructions;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return rapidInstructions;
            }
        }
      
        /// <summary>
        /// This function computes the major axis of the event positioning
        /// </summary>
        public static IndicatorObject.EventObjectAxis ComputeMajorAxis(Vector3 vec3Point1, Vector3 vec3Point2)
        {
            double X1 = vec3Point1.x;
            double Y1 = vec3Point1.y;
            double Z1 = vec3Point1.z;
            double X2 = vec3Point2.x;
            double Y2 = vec3Point2.y;
            double Z2 = vec3Point2.z;

            // Absolute differences are used, so the direction of travel does not matter.
            double difX = System.Math.Abs(X2 - X1);
            double difY = System.Math.Abs(Y2 - Y1);
            double difZ = System.Math.Abs(Z2 - Z1);

            // Example: (0,0,0) to (0.1,0.5,0.2) gives Y. For ties, (0,0,0) to (1,1,0) returns -1
            // and therefore X, while (0,1,1) gives Y, since X does not change there.
            int val = isGreater(difX, difY, difZ);

            if (val == -1)
            {
                return difX < difY ? IndicatorObject.EventObjectAxis.yAxis : IndicatorObject.EventObjectAxis.xAxis;
            }
            if (0 == val)
            {
                return IndicatorObject.EventObjectAxis.xAxis;
            }
            else if (1 == val)
            {
                return IndicatorObject.EventObjectAxis.yAxis;
            }
            else if (2 == val)
            {
                return IndicatorObject.EventObjectAxis.zAxis;
            }

            // Reached only if isGreater returns something other than -1, 0, 1 or 2, which it never
            // does.
            return IndicatorObject.EventObjectAxis.xAxis;
        }


        internal static int isGreater(double diffX, double diffY, double diffZ)
        {
            // All comparisons are strict, so a shared maximum matches no branch and returns -1.
            if (diffX > diffY && diffX > diffZ)
            {
                return 0;
            }
            else if (diffY > diffZ && diffY > diffX)
            {
                return 1;
            }
            else if (diffZ > diffX && diffZ > diffY)
            {
                return 2;
            }
            return -1;
        }

        /// <summary>
        /// This function calculates the slope of the line drawn between two vectors using line equation method
        /// </summary>
        public static double CalculateSlope(double coordinateValue, double axisCoordinateValueCurrent, double axisCoordinateValueNext)
        {
            double slope = 0d;
            // Returns the fraction t of the way from current to next at which the coordinate is
            // reached. Example: current 0.2, next 0.6, value 0.3 gives 0.25. Values below 0 or
            // above 1 lie outside the segment. Equal current and next give infinity or NaN, not an
            // exception.
            slope = (coordinateValue - axisCoordinateValueCurrent) / (axisCoordinateValueNext - axisCoordinateValueCurrent);
            return slope;
        }


        /// <summary>
        /// Funtion to get the orientation of the event based on the majoraxis
        /// </summary>
        public static Vector3 GetEventPosition(Vector3 currentVector, Vector3 nextVector, double axisPosition, double slope, string axis)
        {
             Vector3 tempVector = new Vector3();
            try
            {
                 tempVector = new Vector3();
                // The major-axis coordinate comes from axisPosition, and the other two are
                // interpolated at fraction slope. An axis string other than "X", "Y" or "Z" leaves
                // the freshly constructed vector unchanged.
                if (axis == "X")
                {
                    double y = currentVector.y + slope * (nextVector.y - currentVector.y);
                    double z = currentVector.z + slope * (nextVector.z - currentVector.z);
                    Vector3 tempVectorX = new Vector3(axisPosition, y, z);
                    tempVector = tempVectorX;
                }
                else if (axis == "Y")
                {
                    double x = currentVector.x + slope * (nextVector.x - currentVector.x);
                    double z = currentVector.z + slope * (nextVector.z - currentVector.z);
                    Vector3 tempVectorY = new Vector3(x, axisPosition, z);
                    tempVector = tempVectorY;
                }
                else if (axis == "Z")
                {
                    double x = currentVector.x + slope * (nextVector.x - currentVector.x);
                    double y = currentVector.y + slope * (nextVector.y - currentVector.y);
                    Vector3 tempVectorZ = new Vector3(x, y, axisPosition);
                    tempVector = tempVectorZ;
                }
                return tempVector;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return Vector3.ZeroVector;
            }

        }


        /// <summary>
        /// Function returns the Node Tasknode
        /// </summary>
        public static System.Windows.Forms.TreeNode GetTaskNode(string ControllerName)
        {
            try
            {
                // Only the first controller whose short name matches is used, and null is returned
                // if none does.
                for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                {
                    PpRsControllerInfo temp = PaintAddin.myVc.RsVirtControllers.List[i];
                    PpBrowser bro = PaintAddin.browserWindow;
                    if (temp.ShortName == ControllerName)
                    {
                        // The tab page is keyed by the controller short name, and its first
                        // control is expected to be the tree. A missing tab throws and is logged,
                        // returning null.
                        TreeView tree = bro.TabCtrl.TabPages[temp.ShortName].Controls[0] as TreeView;
                        if (tree != null)
                        {
                            // The task node is taken as the first child of the tree's first root
                            // node.
                            TreeNode taskNode = tree.Nodes[0].Nodes[0];
                            return taskNode;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }

        #endregion

      

        #region graphical event offset
 
        /// <summary>
        /// Function computes the offsett position vector based on given offset value
        /// </summary>
        public static Vector3 CalOffsetAxis(Vector3 vecPoint1, Vector3 vecPoint2, double doubOffset)
        {
            try
            {
                // Coincident points return vecPoint2 unchanged, which avoids dividing by zero.
                double distBw2Points = vecPoint1.Distance(vecPoint2);
                if (distBw2Points != 0)
                {
                    double targetDist = distBw2Points + doubOffset;
                    double difValuebw2Axises1 = CalDistBw2Point(vecPoint1.x, vecPoint2.x);
                    // Works out to vecPoint1 minus the unit direction toward vecPoint2 times the
                    // offset, so a positive offset extends the line past vecPoint1. Example:
                    // (0,0,0), (1,0,0), offset 0.2 gives (-0.2,0,0). A negative offset moves
                    // toward vecPoint2.
                    double offsetAxis = vecPoint2.x - (difValuebw2Axises1 * targetDist / distBw2Points);
                    double difValuebw2Axises2 = CalDistBw2Point(vecPoint1.y, vecPoint2.y);
                    double offsetAxis2 = vecPoint2.y - (difValuebw2Axises2 * targetDist / distBw2Points);
                    double difValuebw2Axises3 = CalDistBw2Point(vecPoint1.z, vecPoint2.z);
                    double offsetAxis3 = vecPoint2.z - (difValuebw2Axises3 * targetDist / distBw2Points);
                    Vector3 offsetAxisVec = new Vector3(offsetAxis, offsetAxis2, offsetAxis3);
                    return offsetAxisVec;
                }
                return vecPoint2;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return Vector3.ZeroVector;
            }
        }

        /// <summary>
        /// Compute offset  value based on offset arg
        /// </summary>
        public static Vector3 CalOffsetAxisValue(Vector3 vecPoint1, Vector3 vecPoint2, double doubOffset)
        {
            try
            {
                // Coincident points return vecPoint2 unchanged.
                double distBw2Points = vecPoint1.Distance(vecPoint2);
                if (distBw2Points != 0)
                {
                    double offsetAxis = 0.0, offsetAxis2 = 0.0, offsetAxis3 = 0.0;         

                    double targetDist = doubOffset;

                    // Each coordinate moves doubOffset units from vecPoint1 toward vecPoint2.
                    // Example: (0,0,0), (2,0,0), offset 0.5 gives (0.5,0,0). Offsets above the
                    // segment length go past vecPoint2.
                    offsetAxis2 = vecPoint1.y - ((vecPoint1.y - vecPoint2.y) * targetDist / distBw2Points);

                    offsetAxis = vecPoint1.x - ((vecPoint1.x - vecPoint2.x) * targetDist / distBw2Points);

                    offsetAxis3 = vecPoint1.z - ((vecPoint1.z - vecPoint2.z) * targetDist / distBw2Points);

                    Vector3 offsetAxisVec = new Vector3(offsetAxis, offsetAxis2, offsetAxis3);

                    return offsetAxisVec;
                }
                return vecPoint2;
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return Vector3.ZeroVector;
            }
        }
        
        public static double CalculateOffset(double x, double y, double z, double graphicX, double graphicY, double graphicZ)
        {
            int exponent = 2;
            double x1 = graphicX - x;
            double y1 = graphicY - y;
            double z1 = graphicZ - z;
            // Straight-line distance between the two points. Example: (0,0,0) and (3,4,0) give 5.
            double offsetValue = System.Math.Sqrt((System.Math.Pow(x1, exponent) + System.Math.Pow(y1, exponent) + System.Math.Pow(z1, exponent)));
            return offsetValue;
        }

        /// <summary>
        /// Method to calculate the difference between 2 doublePoints
        /// </summary>
        private static double CalDistBw2Point(double doublePoint1, double doublePoint2)
        {
            // Signed difference, second minus first. The callers rely on this sign to set the
            // direction along the line.
            double resultPoint = doublePoint2 - doublePoint1;
            return resultPoint;
        }

        /// <summary>
        /// Method to calculate the point by last two specified points and one offset value.This point lies on the line that is
        /// formed by the last two doublePoints, or on its extended.
        /// </summary>
        public static Vector3 CalPointBtwLine(Vector3 vecPoint1, Vector3 vecPoint2, double doubOffset)
        {
            double distBw2Points = vecPoint1.Distance(vecPoint2);
            double difValuebw2Axises1 = CalDistBw2Point(vecPoint1.x, vecPoint2.x);
            // Moves doubOffset units from vecPoint1 toward vecPoint2, or beyond it. When the
            // points coincide, dividing by zero distance makes every component NaN without
            // throwing, because this is double arithmetic.
            double cfgx = vecPoint1.x + (difValuebw2Axises1 * (doubOffset / distBw2Points));
            double difValuebw2Axises2 = CalDistBw2Point(vecPoint1.y, vecPoint2.y);
            double cfgy = vecPoint1.y + (difValuebw2Axises2 * (doubOffset / distBw2Points));
            double difValuebw2Axises3 = CalDistBw2Point(vecPoint1.z, vecPoint2.z);
            double cfgz = vecPoint1.z + (difValuebw2Axises3 * (doubOffset / distBw2Points));
            Vector3 finalVec = new Vector3(cfgx, cfgy, cfgz);
            return finalVec;
        }

        public static Vector3 CalPointBtwLine(Vector3 vecPoint1, Vector3 vecPoint2, char chAxis, double MajorAxis)
        {
            try
            {
                double distBw2Points = vecPoint1.Distance(vecPoint2);
                double doubOffset = 0.0, difValuebw2Axises1 = 0.0, difValuebw2Axises2 = 0.0, difValuebw2Axises3 = 0.0;

                // Only uppercase 'X', 'Y' and 'Z' match. Any other character leaves doubOffset at
                // 0, and vecPoint1 is returned.
                if ('X' == chAxis)
                {
                    difValuebw2Axises1 = CalDistBw2Point(vecPoint1.x, vecPoint2.x);
                    // The offset is the distance along the line at which X reaches MajorAxis.
                    // Example: x from 0 to 2 on a line of length 2 with MajorAxis 0.5 gives offset
                    // 0.5.
                    doubOffset = (MajorAxis - vecPoint1.x) / difValuebw2Axises1 * distBw2Points;
                }

                if ('Y' == chAxis)
                {
                    difValuebw2Axises2 = CalDistBw2Point(vecPoint1.y, vecPoint2.y);
                    doubOffset = (MajorAxis - vecPoint1.y) / difValuebw2Axises2 * distBw2Points;
                }

                if ('Z' == chAxis)
                {
                    difValuebw2Axises3 = CalDistBw2Point(vecPoint1.z, vecPoint2.z);
                    doubOffset = (MajorAxis - vecPoint1.z) / difValuebw2Axises3 * distBw2Points;
                }

                // All three coordinates move by the same fraction along the line.
                return CalPointBtwLine(vecPoint1, vecPoint2, doubOffset);
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return Vector3.ZeroVector;
            }
        }

        #endregion

    }
}
