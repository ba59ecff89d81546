/*
 * Inserts SetBrush paint instructions into a path procedure in one of two ways: a single
 * instruction at the user's selected or picked spot (the public InsertSetBrushInstruction), or a
 * start and end pair inside a given list of move instructions (the internal overload). Both ways
 * build an RsActionInstruction from the SetBrush template. They then find the segment's two target
 * vectors, its major axis and a value on that axis, fill the X/Y/Z arguments through
 * SetInstructionArguments, and add the instruction to the procedure. The methods hand results to
 * each other through static fields, not return values, so the axis computation must run before the
 * direction sequence, the argument filling and the insertion read those fields. The picked
 * position and picked object come from UIManager, and pickedObject is cleared once an instruction
 * has been added.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public static class InsertEventMethods
    {
        /// <summary>
        /// The fields below carry state between calls: each insert overwrites them, and most are
        /// never reset, so a value left from a previous insert can be read when the current one
        /// computes nothing.
        /// </summary>
        private static RsActionInstruction rsActionInstruction = null;
        /// <summary>
        /// Target whose work object frame is used to convert the picked position into that work
        /// object's coordinates.
        /// </summary>
        private static RsTarget dominantRsTarget = null;
        /// <summary>
        /// Two-element pair from GetTargetVectors; index 0 and index 1 are the ends of the segment
        /// the new instruction falls in.
        /// </summary>
        private static Vector3[] targetVectors = null;
        /// <summary>
        /// Value on majorAxis, rounded to two decimals; written into the X, Y or Z argument whose
        /// name matches majorAxis.
        /// </summary>
        private static double majorAxisValue = 0.0;
        /// <summary>
        /// Holds the work object's global matrix; it is inverted and then inverted again in
        /// SetPickedPositionVector.
        /// </summary>
        private static Matrix4 workObjectGlobalMatrix;
        private static Axis majorAxis;
        private static DirectionSequence dirSequence;
        private static RsPathProcedure nodeProc;
        /// <summary>
        /// Picked point in the work object frame, scaled by 1000; set only when the pick passes the
        /// range check in SetPickedPositionVector.
        /// </summary>
        private static Vector3 vecPickedVectorPoint = new Vector3(0.0, 0.0, 0.0);
        /// <summary>
        /// Copy of UIManager's picked position; an all-zero value is treated as no pick, and the
        /// segment midpoint is used instead.
        /// </summary>
        private static Vector3 pickedPosition = new Vector3(0.0, 0.0, 0.0);
        /// <summary>
        /// Point handed to GetPrevRsInstructionBasedonMajorAxis to locate where the new instruction
        /// goes along the major axis.
        /// </summary>
        private static Vector3 selectedInstVector = new Vector3(0.0, 0.0, 0.0);
        /// <summary>
        /// Method is called to insert the SetBrush paint actionInstruction
        /// </summary>
        public static void InsertSetBrushInstruction()
        {
            // Must be copied before GetNewMajorAxisValue runs, because that method tests this
            // field to choose between the picked point and the midpoint.
            pickedPosition = UIManager.Instance.pickedPosition;
            RsInstructionTemplate templateAction = Helper.GetRsInstructionTemplate("SetBrush");
            rsActionInstruction = new RsActionInstruction(Station.ActiveStation.ActiveTask, templateAction.Parent.Name, templateAction.Name);
            PaintActionInstruction actionInstruction = new PaintActionInstruction(rsActionInstruction);
            // Fills targetVectors, majorAxis, majorAxisValue and selectedInstVector, which every
            // later step in this method reads.
            GetNewMajorAxisValue(actionInstruction);
            ProjectObject selectobject = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
            rsActionInstruction.Visible = true;
            rsActionInstruction.UIVisible = true;
            RsPathProcedure nodeProcedure = null;
            if (selectobject != null)
            {
                // A selected procedure is used directly; for any other selected object, the
                // procedure is taken from its parent, and it stays null if that parent is not a
                // procedure.
                if (selectobject is RsPathProcedure)
                    nodeProcedure = selectobject as RsPathProcedure;
                else
                    nodeProcedure = selectobject.Parent as RsPathProcedure;
            }
            // The picked object replaces the selection only after the procedure has been found, so
            // the procedure comes from the selection while the anchor instruction for the lookups
            // below comes from the pick.
            if (UIManager.Instance.pickedObject != null)
                selectobject = UIManager.Instance.pickedObject;
            // When no segment was found, dirSequence is left as the previous insert set it.
            if (targetVectors != null)
                dirSequence = actionInstruction.SetDirectionSequence(majorAxis, targetVectors[0], targetVectors[1]);
            RsInstruction prevInstrWithMajorAxis = actionInstruction.GetPrevRsInstructionBasedonMajorAxis(
                selectedInstVector, dirSequence, majorAxis, selectobject as RsInstruction);
            // With a previous PaintL, the coordinate, App and Cond arguments are filled; without
            // one, only the brush number is set and the X/Y/Z arguments are left untouched.
            if (Helper.GetPrevPaintLInstruction(selectobject as RsInstruction) != null)
            {
                SetInstructionArguments();
            }
            else
            {
                rsActionInstruction.InstructionArguments[0].Value = "3";
            }

            // Without a procedure the instruction is built but never added, and the browser,
            // selection and pickedObject are left unchanged.
            if (nodeProcedure != null)
            {
                if (prevInstrWithMajorAxis != null)
                {
                    // The position found along the major axis takes priority; if none is found,
                    // the fallback below uses the instruction just before the anchor.
                    nodeProcedure.Instructions.Add(rsActionInstruction, prevInstrWithMajorAxis);
                }
                else
                {
                    nodeProcedure.Instructions.Add(rsActionInstruction, Helper.GetPrevRsInstruction(selectobject as RsInstruction));
                }
                UIManager.Instance.RefreshProjectBrowser();
                Helper.OutputLog(LogMessageSeverity.Information, string.Format("{0} {1}",
                  rsActionInstruction.DisplayName, ResManager.GetString("MSG_NEW_SETBRUSH")));
                // After the insert, the tool control window is hidden and the new instruction
                // becomes the only selected object.
                DRAVEVIO.Robotics.RobotStudio.Environment.UIEnvironment.Windows["ToolControlWindow"].Visible = false;
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Clear();
                DRAVEVIO.Robotics.RobotStudio.Selection.SelectedObjects.Add(rsActionInstruction);
                // Cleared so the next insert does not reuse this pick.
                UIManager.Instance.pickedObject = null;
            }
        }
        /// <summary>
        /// Method is used to make the selection in the GraphicControl visible as PickSelect
        /// because by default state is SelectOnPick.
        /// </summary>
        private static void IntializePick()
        {
            // Both the active graphic control and its picker are checked, since either can be
            // absent; if so, nothing changes.
            if (GraphicControl.ActiveGraphicControl != null && GraphicControl.ActiveGraphicControl.Picker != null)
            {
                GraphicControl.ActiveGraphicControl.Picker.SelectionMode = SelectionModes.PickSelect;
            }
        }
        /// <summary>
        /// To Get new MajorAxis value
        /// </summary>
        /// <param name="newInstruction"></param>
        private static void GetNewMajorAxisValue(PaintActionInstruction newInstruction)
        {
            // Any exception is logged and the method returns; if it is thrown before the reset
            // below, for example by the cast of the previous PaintL instruction, the fields keep
            // their values from the earlier insert.
            try
            {
                ProjectObject selectedObject = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
                if (selectedObject != null)
                {
                    RsMoveInstruction firstInstruction = (RsMoveInstruction)Helper.GetPrevPaintLInstruction
                        (selectedObject as RsInstruction);
                    RsMoveInstruction nextInstrucion = null;
                    // The segment runs from the previous PaintL to the next PaintL when an action
                    // instruction is selected, or to the selected move instruction itself.
                    if (selectedObject is RsActionInstruction)
                    {
                        nextInstrucion = Helper.GetNextPaintLInstruction(selectedObject as RsInstruction) as RsMoveInstruction;
                    }
                    else if (selectedObject is RsMoveInstruction)
                    {
                        nextInstrucion = selectedObject as RsMoveInstruction;
                    }

                    // Reset to their first values, so a call that finds no segment does not reuse
                    // the axis, value and point of an earlier insert.
                    targetVectors = null;
                    majorAxis = default(Axis);
                    majorAxisValue = 0.0;
                    selectedInstVector = new Vector3(0.0, 0.0, 0.0);
                    // Both ends are required; if either is missing, targetVectors stays null and
                    // the reset values remain.
                    if (firstInstruction != null && nextInstrucion != null)
                    {
                        targetVectors = newInstruction.GetTargetVectors(firstInstruction, nextInstrucion);
                    }
                    // Checked separately; targetVectors stays null when no segment is found now.
                    if (targetVectors != null)
                    {
                        majorAxis = newInstruction.ComputeMajorAxis(targetVectors[0], targetVectors[1]);
                        // SetPickedPositionVector runs only after targetVectors is set, because it
                        // checks the pick against these two targets.
                        if (!pickedPosition.Equals(new Vector3(0, 0, 0)))
                        {
                            SetPickedPositionVector();
                            // If the pick failed the range check, vecPickedVectorPoint still holds
                            // the point from an earlier pick, and that point is what is read here.
                            majorAxisValue = Helper.GetMajorAxisValue(vecPickedVectorPoint, majorAxis);
                            selectedInstVector = vecPickedVectorPoint;
                        }
                        else
                        {
                            Vector3 midPoint = Helper.CalculateMidPoint(targetVectors[0], targetVectors[1]); // Calculated midPoint from two targets
                            majorAxisValue = Helper.GetMajorAxisValue(midPoint, majorAxis);
                            selectedInstVector = midPoint;
                        }
                        // Example: 123.456 becomes 123.46; this rounded value is what appears in
                        // the instruction argument.
                        majorAxisValue = System.Math.Round(majorAxisValue, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// To Get Major Axis Value
        /// </summary>
        /// <param name="newInstruction"></param>
        /// <param name="previousInstruction1"></param>
        /// <param name="nextPaintL"></param>
        /// <param name="isFirstInst"></param>
        /// <param name="tgtVector"></param>
        private static void GetMajorAxisValue
        (PaintActionInstruction newInstruction, RsMoveInstruction previousInstruction1,
        RsMoveInstruction nextPaintL, bool isFirstInst, Vector3[] tgtVector)
        {
            try
            {
                // Runs only when one object is selected; the list overload selects the first
                // instruction beforehand so that this check passes for both the start and the end
                // brush.
                ProjectObject selectedObject = Selection.SelectedObjects.SingleSelectedObject as ProjectObject;
                if (selectedObject != null)
                {
                    // Unlike GetNewMajorAxisValue, nothing is reset here: when no segment is
                    // found, majorAxis, majorAxisValue and selectedInstVector keep their earlier
                    // values.
                    targetVectors = newInstruction.GetTargetVectors(previousInstruction1, nextPaintL);
                    if (targetVectors != null)
                    {
                        majorAxis = newInstruction.ComputeMajorAxis(targetVectors[0], targetVectors[1]);
                        // The start brush is measured at tgtVector[0] and the end brush at
                        // tgtVector[1], so the end call needs at least two elements in tgtVector.
                        if (isFirstInst)
                        {
                            majorAxisValue = Helper.GetMajorAxisValue(tgtVector[0], majorAxis);
                            selectedInstVector = tgtVector[0];
                        }
                        else
                        {
                            majorAxisValue = Helper.GetMajorAxisValue(tgtVector[1], majorAxis);
                            selectedInstVector = tgtVector[1];
                        }
                        majorAxisValue = System.Math.Round(majorAxisValue, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Sets the picked position vector.
        /// </summary>
        private static void SetPickedPositionVector()
        {
            try
            {
                Project project = Project.ActiveProject;
                System.Windows.Forms.MouseButtons mouseButtons = System.Windows.Forms.Control.MouseButtons;
                // Nothing is computed while the right mouse button is held, so
                // vecPickedVectorPoint is left unchanged.
                if (mouseButtons != System.Windows.Forms.MouseButtons.Right)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                    if (UIManager.Instance.pickedObject != null)
                    {
                        Matrix4 translationMatrix = new Matrix4();
                        dominantRsTarget = null;
                        // For a picked action instruction, the frame comes from the next PaintL's
                        // target; for a picked move instruction, it comes from that instruction's
                        // own target.
                        if (UIManager.Instance.pickedObject is RsActionInstruction)
                        {
                            RsInstruction nextPaintL = Helper.GetNextPaintLInstruction(UIManager.Instance.pickedObject as RsInstruction);
                            if (nextPaintL != null)
                                dominantRsTarget = Helper.GetTargetFromInstruction(nextPaintL);
                        }
                        else if (UIManager.Instance.pickedObject is RsMoveInstruction)
                        {
                            dominantRsTarget = Helper.GetTargetFromInstruction(UIManager.Instance.pickedObject as RsInstruction);
                        }
                        workObjectGlobalMatrix = new Matrix4();
                        if (dominantRsTarget != null)
                            workObjectGlobalMatrix = dominantRsTarget.WorkObject.ObjectFrame.GlobalMatrix;
                        Matrix4 pickedPositionMatrix = new Matrix4(pickedPosition);
                        // Inverting the work object matrix and multiplying it by the picked
                        // position gives the pick in work object coordinates; the second inversion
                        // restores the field.
                        workObjectGlobalMatrix.InvertRigid();
                        translationMatrix = workObjectGlobalMatrix * pickedPositionMatrix;
                        Vector3 translationVector = new Vector3(translationMatrix.Translation.x, translationMatrix.Translation.y, translationMatrix.Translation.z);
                        Matrix4 translationMatrixObjectFrame = new Matrix4(translationVector);
                        workObjectGlobalMatrix.InvertRigid();

                        // calculated pickedPointVector in the object Frame.
                        double pickedPointX = System.Math.Round(translationMatrix.Translation.x, 3) * 1000;
                        double pickedPointY = System.Math.Round(translationMatrix.Translation.y, 3) * 1000;
                        double pickedPointZ = System.Math.Round(translationMatrix.Translation.z, 3) * 1000;
                        if (targetVectors != null)
                        {
                            double vec1x = System.Math.Round(targetVectors[0].x, 3);
                            double vec1y = System.Math.Round(targetVectors[0].y, 3);
                            double vec1z = System.Math.Round(targetVectors[0].z, 3);
                            double vec2x = System.Math.Round(targetVectors[1].x, 3);
                            double vec2y = System.Math.Round(targetVectors[1].y, 3);
                            double vec2z = System.Math.Round(targetVectors[1].z, 3);

                            // The pick is accepted if it lies between the targets on any one axis,
                            // whichever way the segment runs along that axis.
                            if ((System.Math.Min(vec1x, vec2x) <= pickedPointX && pickedPointX <= System.Math.Max(vec1x, vec2x)) ||
                                (System.Math.Min(vec1y, vec2y) <= pickedPointY && pickedPointY <= System.Math.Max(vec1y, vec2y)) ||
                                (System.Math.Min(vec1z, vec2z) <= pickedPointZ && pickedPointZ <= System.Math.Max(vec1z, vec2z)))
                            {
                                double convertVecX = System.Math.Round(translationMatrix.Translation.x, 3);
                                double convertVecY = System.Math.Round(translationMatrix.Translation.y, 3);
                                double convertVecZ = System.Math.Round(translationMatrix.Translation.z, 3);

                                vecPickedVectorPoint = new Vector3(convertVecX * 1000, convertVecY * 1000, convertVecZ * 1000);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// To assign the selected x,y,z coordinates value to instruction arguments.
        /// </summary>
        private static void SetInstructionArguments()
        {
            try
            {
                // Arguments are written by fixed position: index 0 brush number, 1 to 3 X, Y and
                // Z, 4 App and 5 Cond.
                foreach (RsInstructionArgument argument in rsActionInstruction.InstructionArguments)
                {
                    switch (argument.Name)
                    {
                        case "BrushNumber":
                            rsActionInstruction.InstructionArguments[0].Value = "3";
                            break;
                        case "X":
                            // Only the argument whose name equals majorAxis gets the value and
                            // stays enabled; the other two coordinates are emptied and disabled.
                            // Example: majorAxis Y and value 150.25 give Y "150.25" with X and Z
                            // empty.
                            if (argument.Name == majorAxis.ToString())
                            {
                                // InvariantCulture keeps the decimal point as "." whatever the
                                // machine's locale, so 150.25 is never written as "150,25".
                                rsActionInstruction.InstructionArguments[1].Value =
                                    majorAxisValue.ToString(CultureInfo.InvariantCulture);
                                rsActionInstruction.InstructionArguments[2].Value = string.Empty;
                                rsActionInstruction.InstructionArguments[3].Value = string.Empty;
                                rsActionInstruction.InstructionArguments[1].Enabled = true;
                                rsActionInstruction.InstructionArguments[2].Enabled = false;
                                rsActionInstruction.InstructionArguments[3].Enabled = false;
                            }
                            break;
                        case "Y":
                            if (argument.Name == majorAxis.ToString())
                            {
                                rsActionInstruction.InstructionArguments[2].Value = majorAxisValue.ToString(CultureInfo.InvariantCulture);
                                rsActionInstruction.InstructionArguments[1].Value = string.Empty;
                                rsActionInstruction.InstructionArguments[3].Value = string.Empty;
                                rsActionInstruction.InstructionArguments[1].Enabled = false;
                                rsActionInstruction.InstructionArguments[2].Enabled = true;
                                rsActionInstruction.InstructionArguments[3].Enabled = false;
                            }
                            break;
                        case "Z":
                            if (argument.Name == majorAxis.ToString())
                            {
                                rsActionInstruction.InstructionArguments[3].Value = majorAxisValue.ToString(CultureInfo.InvariantCulture);
                                rsActionInstruction.InstructionArguments[1].Value = string.Empty;
                                rsActionInstruction.InstructionArguments[2].Value = string.Empty;
                                rsActionInstruction.InstructionArguments[1].Enabled = false;
                                rsActionInstruction.InstructionArguments[2].Enabled = false;
                                rsActionInstruction.InstructionArguments[3].Enabled = true;
                            }
                            break;
                        case "App":
                            // The argument's current value is written back to index 4, which is
                            // enabled only when that value is non-empty; Cond below follows the
                            // same rule at index 5.
                            rsActionInstruction.InstructionArguments[4].Value = argument.Value;
                            rsActionInstruction.InstructionArguments[4].Enabled = !string.IsNullOrEmpty(argument.Value);
                            break;
                        case "Cond":
                            rsActionInstruction.InstructionArguments[5].Value = argument.Value;
                            rsActionInstruction.InstructionArguments[5].Enabled = !string.IsNullOrEmpty(argument.Value);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Insert the start and end SetBrush instructions on the given path procedure
        /// </summary>
        /// <param name="pathProcedure"></param>
        /// <param name="instructionList"></param>
        /// <param name="tgtVector"></param>
        /// <param name="startBrushNumber"></param>
        /// <param name="endBrushNumber"></param>
        internal static void InsertSetBrushInstruction(RsPathProcedure pathProcedure, List<RsInstruction> instructionList,
            Vector3[] tgtVector, int startBrushNumber, int endBrushNumber)
        {
            // The array needs at least two move instructions; a single element is skipped,
            // and non-move entries fail the casts.
            RsInstruction[] instructionsArray = instructionList.ToArray();
            // Emptying the selection first and then selecting the first instruction gives
            // GetMajorAxisValue the single selected object it requires.
            RsInstructionTemplate templateAction = Helper.GetRsInstructionTemplate("SetBrush");
            rsActionInstruction = new RsActionInstruction(Station.ActiveStation.ActiveTask, templateAction.Parent.Name, templateAction.Name);
            Selection.SelectedObjects.Clear();
            if (instructionsArray.Length > 1)
            {
                Selection.SelectedObjects.Add(instructionsArray[0]);
                //Start Brush Active
                RsMoveInstruction previousInstruction = (RsMoveInstruction)instructionsArray[0];
                RsMoveInstruction nextInstruction = (RsMoveInstruction)instructionsArray[1];
                // The start brush uses the first two instructions and anchors at index 1. Example
                // with five instructions: the start uses 0 and 1, and the end uses 3 and 4 with
                // anchor 4; with two instructions, both calls use the same pair and anchor 1.
                AddSetBrush(pathProcedure, previousInstruction, nextInstruction, instructionsArray, 1, true, tgtVector, startBrushNumber);

                //End Brush Active
                previousInstruction = (RsMoveInstruction)instructionsArray[instructionsArray.Length - 2];
                nextInstruction = (RsMoveInstruction)instructionsArray[instructionsArray.Length - 1];
                // A fresh instruction is needed because AddSetBrush adds whatever
                // rsActionInstruction holds, and the start brush has already been added.
                rsActionInstruction = new RsActionInstruction(Station.ActiveStation.ActiveTask, templateAction.Parent.Name, templateAction.Name);
                AddSetBrush(pathProcedure, previousInstruction, nextInstruction, instructionsArray, (instructionsArray.Length - 1), false, tgtVector, endBrushNumber);

            }
        }
        /// <summary>
        /// To Insert SetBrush Instruction , Calculate Major axis and its corresponding value based on
        /// targets.
        /// </summary>
        /// <param name="pathProcedure"></param>
        /// <param name="previousInstruction"></param>
        /// <param name="nextInstruction"></param>
        /// <param name="instructionsArray"></param>
        /// <param name="i"></param>
        /// <param name="isFirstInst"></param>
        /// <param name="tgtVector"></param>
        /// <param name="brushNumber"></param>
        private static void AddSetBrush(RsPathProcedure pathProcedure, RsMoveInstruction previousInstruction,
            RsMoveInstruction nextInstruction, RsInstruction[] instructionsArray, int i, bool isFirstInst, Vector3[] tgtVector, int brushNumber)
        {
            // Wraps the current rsActionInstruction field, so the caller must assign a new
            // instruction to it before each call.
            PaintActionInstruction actionInstruction = new PaintActionInstruction(rsActionInstruction);
            UIManager.Instance.pickedObject = previousInstruction as RsInstruction;
            // Fills the shared axis fields from this pair before the direction sequence and the
            // position lookup read them.
            GetMajorAxisValue(actionInstruction, previousInstruction, nextInstruction, isFirstInst, tgtVector);
            rsActionInstruction.Visible = true;
            rsActionInstruction.UIVisible = true;
            nodeProc = pathProcedure;
            if (targetVectors != null)
                dirSequence = actionInstruction.SetDirectionSequence(majorAxis, targetVectors[0],
                    targetVectors[1]);
            RsInstruction prevInstrWithMajorAxis = actionInstruction.GetPrevRsInstructionBasedonMajorAxis(
                selectedInstVector, dirSequence, majorAxis, instructionsArray[i]);
            if (Helper.GetPrevPaintLInstruction(instructionsArray[i]) != null)
                SetInstructionArguments();
            // Set after SetInstructionArguments, which writes "3" into index 0; doing it in this
            // order makes the requested brush number win.
            rsActionInstruction.InstructionArguments[0].Value = brushNumber.ToString();
            if (prevInstrWithMajorAxis != null)
            {
                nodeProc.Instructions.Add(rsActionInstruction, prevInstrWithMajorAxis);
            }
            else
            {
                // Fallback when no position along the major axis is found: the instruction just
                // before the anchor at index i.
                nodeProc.Instructions.Add(rsActionInstruction, Helper.GetPrevRsInstruction(instructionsArray[i]));
            }
            //Refresh Project Browser
            UIManager.Instance.RefreshProjectBrowser();
            // Cleared after each insert, so the pick set at the start of this method does not
            // carry over into later inserts.
            UIManager.Instance.pickedObject = null;
        }
    }
}
