/*
 * Computes joint-space animation data for robot move instructions and edits target orientations
 * and external-axis values. Joint moves resolve each end point to joint values through
 * GetMechanismJointValues and the inverse-kinematics helpers. Linear and circular moves are
 * sampled into an interpolated pose sequence, and each pose is solved with the previous step's
 * joints as the seed. Coordinated motion is found through the mechanical unit that moves the work
 * object's user frame, which may belong to another task. The instruction is paired with its
 * synchronized partner, and the target is re-expressed relative to where that unit, and any track,
 * carries the robot base. Several paths change the station: they switch units on, write verified
 * configurations back to instructions, add and remove temporary targets, or move a carrying
 * mechanism to home and back, and some of these edits are wrapped in undo steps.
 */
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Diagnostics;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using QualeLia.AdditionalTools;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public static partial class MathHelper
    {
        /// <summary>
        /// Returns the unit named as the work object's user-frame unit, but only when the user
        /// frame is not programmed. For a null work object or a programmed user frame it returns
        /// null and FoundInOtherTask stays false. The name is searched in the work object's own
        /// task first and then in the controller's other tasks. FoundInOtherTask becomes true only
        /// for a hit in another task.
        /// </summary>
        public static RsMechanicalUnit GetUserFrameMechanicalUnit(RsWorkObject WorkObject, out bool FoundInOtherTask)
        {
            RsMechanicalUnit CoordinatedMechanicalUnit = null;
            FoundInOtherTask = false;
            if (WorkObject != null)
            {
                if (!WorkObject.UserFrameProgrammed)
                {
                    CoordinatedMechanicalUnit = GetMechUnitByName(WorkObject.GetInternalParentOfType<RsTask>(), WorkObject.UserFrameMechanicalUnit, out FoundInOtherTask);
                }
            }
            return CoordinatedMechanicalUnit;
        }

        /// <summary>
        /// Same lookup as the overload above, but it reports the other task itself. CoordinatedTask
        /// stays null when the unit belongs to the work object's own task. Callers therefore read a
        /// non-null unit with a non-null task as coordination with a unit driven by a separate
        /// task, and a non-null unit with a null task as a unit in the same task.
        /// </summary>
        public static RsMechanicalUnit GetUserFrameMechanicalUnit(RsWorkObject WorkObject, out RsTask CoordinatedTask)
        {
            RsMechanicalUnit CoordinatedMechanicalUnit = null;
            CoordinatedTask = null;
            if (WorkObject != null)
            {
                if(!WorkObject.UserFrameProgrammed)
                {
                    CoordinatedMechanicalUnit = GetMechUnitByName(WorkObject.GetInternalParentOfType<RsTask>(), WorkObject.UserFrameMechanicalUnit, out CoordinatedTask);
                }
            }
            return CoordinatedMechanicalUnit;
        }

        /// <summary>
        /// Gives the frame of the unit's last active joint with every joint value set to zero. The
        /// zeroed array has the same length as the mechanism's joint array, so
        /// GetExtAxLastJointFrame takes its full-array branch for multi-joint units. A null unit
        /// gives the identity matrix.
        /// </summary>
        public static Matrix4 GetExtAxLastJointFrameAt_0(RsMechanicalUnit exMech)
        {
            if (exMech == null) { return Matrix4.Identity; }

            double[] jv = exMech.Mechanism.GetJointValues();
            for (int i = 0; i < jv.Length; i++)
            {
                jv[i] = 0.0;
            }
            return GetExtAxLastJointFrame(exMech, jv);
        }

        /// <summary>
        /// Gives the frame of the last active joint at the unit's present joint values. Callers
        /// compare it with the frame at a target's values to find how far the unit carries the work
        /// object between now and that target.
        /// </summary>
        public static Matrix4 GetExtAxLastJointFrame(RsMechanicalUnit exMech)
        {
            if(exMech == null){ return Matrix4.Identity; }
            return GetExtAxLastJointFrame(exMech, exMech.Mechanism.GetJointValues());
        }

        /// <summary>
        /// Computes the world frame of the unit's last active joint for the given joint values. It
        /// returns identity for a null unit or when the joint transform cannot be computed. jv may
        /// be either the mechanism's full joint array or only the unit's active-joint values, given
        /// in active-joint order.
        /// </summary>
        public static Matrix4 GetExtAxLastJointFrame(RsMechanicalUnit exMech, double[] jv)
        {
            Matrix4 Mtrx = Matrix4.Identity;
            if (exMech != null)
            {
                Matrix4 Ax_Mtrx = Matrix4.Identity;
                // GetActiveJoints holds one-based joint numbers, so the last entry minus one is an
                // index into the full array. Example: active joints {3} give index 2.
                if (exMech.MechanicalUnitType == MechanicalUnitType.ExternalAxisSingle)
                {
                    var axis = exMech.GetActiveJoints();
                    var index = axis[axis.Length-1] - 1;
                    double jointValue = 0;
                    // A one-element jv is taken as the joint value itself. A longer jv is read at
                    // the last active joint's position in the full array.
                    if (jv.Length == 1)
                    {
                        jointValue = jv[0];
                    }
                    else
                    {
                        jointValue = jv[index];
                    }

                    Matrix4 _pMatrix = exMech.BaseFrame.GlobalMatrix;
                    // For a single-axis unit, the rotation is about the base frame's own origin
                    // and z axis, so a joint value of zero leaves the base frame unchanged.
                    _pMatrix.Rotate(_pMatrix.Translation, new Vector3(_pMatrix.z), jointValue);
                    Mtrx = _pMatrix;
                }
                else
                {
                    // For a multi-joint unit, the mechanism's present full joint array is the
                    // template, so joints outside the unit's active set keep their present values.
                    double[] allJointValues = exMech.Mechanism.GetJointValues();
                    int[] jointIndices = exMech.GetActiveJoints();
                    int index = jointIndices[jointIndices.Length - 1] - 1;
                    // When jv is shorter than the full array, it is treated as active-joint
                    // values: jv[i] goes into the slot of the i-th active joint. Example: active
                    // joints {2,3} and jv {0.1,0.2} set full[1]=0.1 and full[2]=0.2. jv must hold
                    // no more entries than the unit has active joints.
                    if (allJointValues.Length != jv.Length)
                    {
                        for (int i = 0; i < jv.Length; i++)
                        {
                            allJointValues[jointIndices[i] - 1] = jv[i];
                        }

                        // GetJointTransform gives the joint frame relative to the mechanism, so
                        // the result is premultiplied by the mechanism's world matrix. If the call
                        // fails, Mtrx stays identity.
                        if(exMech.Mechanism.GetJointTransform(index, allJointValues, ref Ax_Mtrx))
                        {
                            Mtrx = (exMech.Mechanism as GraphicComponent).Transform.GlobalMatrix.Multiply(Ax_Mtrx);
                        }
                    }
                    else
                    {
                        // When jv already has the full length, it is used unchanged.
                        if(exMech.Mechanism.GetJointTransform(index, jv, ref Ax_Mtrx))
                        {
                            Mtrx = (exMech.Mechanism as GraphicComponent).Transform.GlobalMatrix.Multiply(Ax_Mtrx);
                        }
                    }
                }
            }
            return Mtrx;
        }

        /// <summary>
        /// Computes the world end frame of an external unit through forward kinematics for the
        /// given joint values and reports whether this succeeded. result starts as Success, so a
        /// null unit returns true with ToolFrame left at identity, and the single-axis branch
        /// always returns true.
        /// </summary>
        public static bool GetExtAxesToolFrame(RsMechanicalUnit exMech, double[] jv, out Matrix4 ToolFrame)
        {
            ForwardKinematicsResult result = ForwardKinematicsResult.Success;

            ToolFrame = Matrix4.Identity;
            if (exMech != null)
            {
                Matrix4 Mtrx = Matrix4.Identity;
                // Single-axis units use the same base-frame rotation as GetExtAxLastJointFrame
                // instead of forward kinematics.
                if (exMech.MechanicalUnitType == MechanicalUnitType.ExternalAxisSingle)
                {
                    var axis = exMech.GetActiveJoints();
                    var index = axis[axis.Length - 1] - 1;
                    double jointValue = 0;
                    if (jv.Length == 1)
                    {
                        jointValue = jv[0];
                    }
                    else
                    {
                        jointValue = jv[index];
                    }

                    Matrix4 _pMatrix = exMech.BaseFrame.GlobalMatrix;
                    _pMatrix.Rotate(_pMatrix.Translation, new Vector3(_pMatrix.z), jointValue);
                    ToolFrame = _pMatrix;
                }
                else
                {
                    // Here jv is always read as active-joint values and scattered into the full
                    // array by one-based joint number. Passing a full array works only when its
                    // length does not exceed the active-joint count.
                    double[] allJointValues = exMech.Mechanism.GetJointValues();
                    int[] jointIndices = exMech.GetActiveJoints();
                    
                    for (int i = 0; i < jv.Length; i++)
                    {
                        allJointValues[jointIndices[i] - 1] = jv[i];
                    }
						
                    // Forward kinematics returns the end frame relative to the mechanism. That
                    // frame is moved into world coordinates only when the result is Success;
                    // otherwise ToolFrame stays identity and the method returns false.
                    Matrix4 matrix = exMech.Mechanism.CalculateForwardKinematics(allJointValues,out result);

                    if (result == ForwardKinematicsResult.Success)
                    {
                        ToolFrame = (exMech.Mechanism as GraphicComponent).Transform.GlobalMatrix.Multiply(matrix);
                    }
                }
            }
            return result == ForwardKinematicsResult.Success;
        }

        /// <summary>
        /// Finds a unit by name, first among the units of the given task and then among the other
        /// tasks of the same controller. CoordinatedTask is set only for a match in another task,
        /// so a non-null result with a null task means the unit is in the given task. Returns null
        /// when no task has a unit with that name. The name comparison is exact and case-sensitive.
        /// </summary>
        private static RsMechanicalUnit GetMechUnitByName(RsTask task, string MechUnitName, out RsTask CoordinatedTask)
        {
            RsMechanicalUnit[] mechUnits = RsIrc5Controller.FindMechanicalUnitsByTask(task);
            CoordinatedTask = null;

            for (int i = 0; i < mechUnits.Length; i++)
            {
                if (mechUnits[i].Name == MechUnitName)
                {
                    return mechUnits[i];
                }
            }

            // Tasks are visited in the controller's order and the first match wins, so a name that
            // appears in two other tasks resolves to the earlier one.
            foreach (var controllerTask in task.GetInternalParentOfType<RsIrc5Controller>().Tasks)
            {
                if(!controllerTask.Equals(task))
                {
                    RsMechanicalUnit[] mechUnitsMotionTasks = RsIrc5Controller.FindMechanicalUnitsByTask(controllerTask);

                    for (int i = 0; i < mechUnitsMotionTasks.Length; i++)
                    {
                        if (mechUnitsMotionTasks[i].Name == MechUnitName)
                        {
                            CoordinatedTask = controllerTask;
                            return mechUnitsMotionTasks[i];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same two-stage search as the overload above, but it reports only whether the match came
        /// from another task.
        /// </summary>
        private static RsMechanicalUnit GetMechUnitByName(RsTask task, string MechUnitName, out bool FoundInOtherTask)
        {
            RsMechanicalUnit[] mechUnits = RsIrc5Controller.FindMechanicalUnitsByTask(task);
            FoundInOtherTask = false;

            for (int i = 0; i < mechUnits.Length; i++)
            {
                if (mechUnits[i].Name == MechUnitName)
                {
                    return mechUnits[i];
                }
            }

            foreach (var controllerTask in task.GetInternalParentOfType<RsIrc5Controller>().Tasks)
            {
                if (!controllerTask.Equals(task))
                {
                    RsMechanicalUnit[] mechUnitsMotionTasks = RsIrc5Controller.FindMechanicalUnitsByTask(controllerTask);

                    for (int i = 0; i < mechUnitsMotionTasks.Length; i++)
                    {
                        if (mechUnitsMotionTasks[i].Name == MechUnitName)
                        {
                            FoundInOtherTask = true;
                            return mechUnitsMotionTasks[i];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first unit of the given task whose mechanism equals the given one, or null.
        /// Only that task is searched, so a mechanism driven by another task is not found.
        /// </summary>
        public static RsMechanicalUnit GetMechUnitFromMechanism(RsTask task, Mechanism Mechanism)
        {
            RsMechanicalUnit[] mechUnits = RsIrc5Controller.FindMechanicalUnitsByTask(task);

            for (int i = 0; i < mechUnits.Length; i++)
            {
                if (mechUnits[i].Mechanism.Equals(Mechanism))
                {
                    return mechUnits[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Treats the list as joint arrays spaced evenly over t in [0,1] and blends the two
        /// neighbours linearly. A t at or past either end returns the first or last array reference
        /// itself. Example: with 5 arrays and t=0.3, duration is 4, the position is 1.2, index is 1
        /// and remainder is 0.2, so the result is Values[1] + 0.2 × (Values[2] − Values[1]). Zip
        /// truncates the result to the shorter of the two neighbours.
        /// </summary>
        public static double[] GetInterpolatedJointArray(List<double[]> Values, double t)
        {
            if (t >= 1.0) { return Values[Values.Count - 1]; }
            if (t <= 0.0) { return Values[0]; }
 
            double duration = Values.Count - 1;
            int index = (int)System.Math.Floor(duration * t);
            double remainder = (duration * t) - (System.Math.Floor(duration * t));

            return Values[index + 1].Zip(Values[index], (a, b) => (a - b) * (remainder) + b).ToArray();
        }

        /// <summary>
        /// Blends only the first two arrays of a mechanism's list at t, using (1−t)·start +
        /// t·target. Entries whose start value equals 9.0E+09 are copied through unchanged. When
        /// the list holds a single array nothing is blended, and the new array keeps its default
        /// zeros.
        /// </summary>
        public static double[] InterpolateJointValuePair(KeyValuePair<Mechanism, List<double[]>> Item, double t)
        {
            double valToSkip = 9.0E+09;
            double[] StartArray = Item.Value[0];
            double[] EndArray = new double[StartArray.Length];
            if (Item.Value.Count > 1)
            {
                double[] TargetArray = Item.Value[1];
                for (int i = 0; i < EndArray.Length; i++)
                {
                    if (StartArray[i] == valToSkip)
                    {
                        EndArray[i] = valToSkip;
                    }
                    else
                    {
                        EndArray[i] = (1 - t) * StartArray[i] + t * TargetArray[i];
                    }
                }
            }
            return EndArray;
        }

        /// <summary>
        /// Blends two equal-length arrays linearly; a length mismatch throws ArgumentException. An
        /// initial entry equal to 9.0E+09 stays 9.0E+09 for any t. Example: initial {0, 9.0E+09},
        /// target {1, 5} and t=0.25 give {0.25, 9.0E+09}. t is not clamped, so values outside [0,1]
        /// extrapolate.
        /// </summary>
        public static double[] InterpolateArray(double[] initialValues, double[] targetValues, double t)
        {
            if (initialValues.Length != targetValues.Length)
            {
                throw new ArgumentException("Non-matching array lengths.");
            }
            double valToSkip = 9.0E+09;
            double[] interpolatedValues = new double[initialValues.Length];
            for (int i = 0; i < interpolatedValues.Length; i++)
            {
                if (initialValues[i] == valToSkip)
                {
                    interpolatedValues[i] = valToSkip;
                }
                else
                {
                    interpolatedValues[i] = (1 - t) * initialValues[i] + t * targetValues[i];
                }
            }
            return interpolatedValues;
        }

        /// <summary>
        /// Builds an absolute-joint segment from the end of StartInstruction to this instruction's
        /// target. Without a start instruction it starts from the present tool frame and joints.
        /// The end joints come from inverse kinematics, which changes when the work object's user
        /// frame is moved by a unit in another task or in the same task. A joint-target end is read
        /// directly. Any exception is logged, and the partly filled segment is returned.
        /// </summary>
        public static async Task<AnimationPathSegment> GetAnimationJointPathSegment(this RsMoveInstruction instr, RsMoveInstruction StartInstruction)
        {
            AnimationPathSegment jointMovePathSegment = new AnimationPathSegment(MotionType.AbsoluteJoint);

            try
            {

                RsTask task = instr.GetInternalParentOfType<RsTask>();
                RsTarget tEnd = instr.GetToTarget();
                RsJointTarget ToJointTarget = instr.GetToJointTarget();
                // When the instruction carries no tool data, the task's active tool is used for
                // every inverse-kinematics call below.
                RsToolData toolData = instr.GetToolData();
                if (toolData == null)
                {
                    toolData = task.ActiveTool;
                }

                Matrix4 StartMatrix = Matrix4.Identity;
                Mechanism Mech = task.Mechanism;
                jointMovePathSegment.MainMechanismName = Mech.Name;
                double[] jv = new double[0];
                // The start source sets StartMatrix, which only feeds SegmentLength, and it sets
                // the start joint values. External-axis increments for the start are added before
                // the main mechanism's.
                if (StartInstruction != null && StartInstruction.HasToRobTarget())
                {
                    RsTarget tStart = StartInstruction.GetToTarget();
                    StartMatrix = tStart.Transform.GlobalMatrix;
                    // For a robtarget start, the external axes are added before
                    // GetMechanismJointValues is awaited. That call may also write a verified
                    // configuration back to the start instruction.
                    GetExtAxAnimationPathIncrement(task, tStart.RobTarget.GetExternalAxes(true).GetAxisValues(), jointMovePathSegment);
                    jv = ((await GetMechanismJointValues(StartInstruction)).JointValues);
                }
                else if (StartInstruction != null)
                {
                    RsJointTarget jt = StartInstruction.GetToJointTarget();
                    StartMatrix = jt.GetGlobalMatrix();
                    jv = jt.GetJointValues(task.Mechanism, true);
                    GetExtAxAnimationPathIncrement(task, jt.GetExternalAxes(true).GetAxisValues(), jointMovePathSegment);
                }
                else
                {
                    // Without a start instruction, the tool's present world frame and the
                    // mechanism's present joints serve as the start, and the external axes start
                    // at their present values.
                    StartMatrix = toolData.Frame.GlobalMatrix;
                    GetExtAxAnimationPathIncrement(task, jointMovePathSegment);
                    jv = Mech.GetJointValues();
                }

                // An empty start array is not added, so the main mechanism can end up with end
                // values but no matching start entry.
                if (jv != null && jv.Length != 0)
                {
                    jointMovePathSegment.AddMechanismPathIncrement(Mech, jv);
                }

                // A robtarget end: the user-frame unit lookup below decides which of three
                // branches solves the end joints.
                if (tEnd != null)
                {
                    ExternalAxisValues extAx = tEnd.RobTarget.GetExternalAxes(true);
                    GetExtAxAnimationPathIncrement(task, extAx.GetAxisValues(), jointMovePathSegment);

                    RsTask mechTask = null;
                    // A non-null mechTask means the unit that moves the user frame belongs to
                    // another task.
                    RsMechanicalUnit UserFrameMech = GetUserFrameMechanicalUnit(instr.GetWorkObject(), out mechTask);
                    if (UserFrameMech != null && mechTask != null)
                    {
                        // The coordinating unit is switched on when activation is allowed and it
                        // is currently off. This changes the station's state directly, outside any
                        // undo step.
                        if (UserFrameMech.ActivationAllowed && UserFrameMech.ActivationMode == MechanicalUnitActivationMode.Off)
                        {
                            UserFrameMech.ActivationMode = MechanicalUnitActivationMode.On;
                        }

                        Mechanism EXM = UserFrameMech.Mechanism;
                        RsPathProcedure proc = mechTask.ActivePathProcedure;
                        int idx = 0;
                        // The partner is the instruction in the coordinating task's active path
                        // procedure with the same sync identifier and index. Without a partner,
                        // the target is solved like an uncoordinated one in the else branch.
                        string SyncID = instr.GetSyncIdentName(out idx);
                        RsMoveInstruction multiMoveinstr = proc.GetMultiMoveMoveInstruction(SyncID, idx);
                        if (multiMoveinstr != null)
                        {
                            // mtx starts as the robot's world matrix. If the robot sits on a
                            // track, mtx is replaced by the track-carried base pose computed from
                            // the end target's external-axis values.
                            Matrix4 mtx = Mech.Transform.GlobalMatrix;
                            Matrix4 bF;
                            Mechanism otherMech = Mech.GetTrackAndOffset(out bF);

                            if (otherMech != null)
                            {
                                int[] activeJoints = GetMechUnitFromMechanism(task, otherMech).GetLogicalAxis();
                                double[] ja = otherMech.GetJointValues();

                                // Logical-axis lists may contain -1 entries. These are dropped
                                // when the counts differ, and forward kinematics runs only if the
                                // filtered count then equals the track's joint count.
                                if (activeJoints.Length != ja.Length)
                                {
                                    activeJoints = activeJoints.Where(a => a != -1).ToArray();
                                }
                                if (activeJoints.Length == ja.Length)
                                {
                                    ja = extAx.GetAxisValues(activeJoints);
                                    ForwardKinematicsResult Result;
                                    Matrix4 Trackmtx = otherMech.CalculateForwardKinematics(ja, out Result);
                                    if (Result == ForwardKinematicsResult.Success)
                                    {
                                        // The robot base becomes the track's world pose times its
                                        // flange pose times the base offset, so the target can be
                                        // expressed relative to the moving base.
                                        mtx = otherMech.Transform.GlobalMatrix * Trackmtx * bF;
                                    }
                                }
                            }

                            // The end pose follows from the coordinating unit's motion:
                            // extAxisMove = frame at end values × inverse(present frame) × target
                            // world pose. The target is thus carried rigidly with the unit's last
                            // joint and then expressed in the base frame mtx.
                            Matrix4 extAxisMatrix = Matrix4.Identity;
                            Matrix4 extAxisStartMatrix = GetExtAxLastJointFrame(UserFrameMech);

                            // For a robot as coordinating unit, its start joints come from its
                            // prior move instruction, or stay at its present joints when there is
                            // no start instruction or no prior instruction. Its end joints come
                            // from the synchronized instruction.
                            if (EXM.MechanismType == MechanismType.Robot)
                            {
                                double[] priorjv = EXM.GetJointValues();
                                double[] jvt = EXM.GetJointValues();
                                RsMoveInstruction priorMvInstr = multiMoveinstr.GetPriorMoveInstruction();
                                if (multiMoveinstr.HasToRobTarget())
                                {
                                    RsTarget target = multiMoveinstr.GetToTarget();
                                    RsToolData tool = multiMoveinstr.GetToolData();
                                    // The partner's robtarget is solved with its own target and
                                    // tool; a joint-target partner is read from its stored values.
                                    jvt = await EXM.CalculateInverseKinematicsAsync(target, tool, true);
                                }
                                else
                                {
                                    RsJointTarget jt = multiMoveinstr.GetToJointTarget();
                                    jvt = jt.GetJointValues(EXM, true);
                                }
                                if (StartInstruction != null && priorMvInstr != null)
                                {
                                    if (priorMvInstr.HasToRobTarget())
                                    {
                                        RsTarget target = priorMvInstr.GetToTarget();
                                        RsToolData tool = priorMvInstr.GetToolData();
                                        priorjv = await EXM.CalculateInverseKinematicsAsync(target, tool, true);
                                    }
                                    else
                                    {
                                        RsJointTarget jt = priorMvInstr.GetToJointTarget();
                                        priorjv = jt.GetJointValues(EXM, true);
                                    }
                                }
                                // The coordinating robot gets exactly two increments, start then
                                // end, before the main mechanism's end values are added.
                                jointMovePathSegment.AddMechanismPathIncrement(EXM, priorjv);
                                jointMovePathSegment.AddMechanismPathIncrement(EXM, jvt);
                                Matrix4 extAxisMatrix2 = GetExtAxLastJointFrame(UserFrameMech, jvt);
                                Matrix4 extAxisMove = extAxisMatrix2.Multiply(extAxisStartMatrix.Inverse().Multiply(tEnd.Transform.GlobalMatrix));
                                extAxisMatrix = mtx.Inverse().Multiply(extAxisMove);
                                // SegmentLength is the straight distance from StartMatrix to the
                                // carried target position, not to the target's present position.
                                jointMovePathSegment.SegmentLength = StartMatrix.Translation.Distance(extAxisMove.Translation);
                            }
                            else if (EXM.MechanismType == MechanismType.ExternalKinematics)
                            {
                                // For external kinematics as coordinating unit, the coordinating
                                // task's external axes are added at present values and then at the
                                // partner joint target's values.
                                GetExtAxAnimationPathIncrement(mechTask, jointMovePathSegment);

                                ExternalAxisValues ExtAx = multiMoveinstr.GetToJointTarget().GetExternalAxes(true);

                                GetExtAxAnimationPathIncrement(mechTask, ExtAx.GetAxisValues(), jointMovePathSegment);

                                // GetAxisValues with the unit's logical axes picks only that
                                // unit's values in logical-axis order, which
                                // GetExtAxLastJointFrame treats as active-joint values.
                                double[] extAxisMoveMatrix = ExtAx.GetAxisValues(UserFrameMech.GetLogicalAxis());
                                Matrix4 extAxisMoveMatrix2 = GetExtAxLastJointFrame(UserFrameMech, extAxisMoveMatrix);
                                Matrix4 extAxisMove = extAxisMoveMatrix2.Multiply(extAxisStartMatrix.Inverse().Multiply(tEnd.Transform.GlobalMatrix));
                                extAxisMatrix = mtx.Inverse().Multiply(extAxisMove);
                                jointMovePathSegment.SegmentLength = StartMatrix.Translation.Distance(extAxisMove.Translation);
                            }

                            // Robots flagged MultiAxisRobot use the extra-axis solver, seeded from
                            // the target's configuration. Others use the pose-based solver with
                            // configuration matching. A null result marks the segment incomplete,
                            // and no end values are added.
                            double[] j_Values = null;
                            if (task.Mechanism.MultiAxisRobot)
                            {
                                j_Values = await CalculateInverseKinematicsAsyncMultiAxesRobot(task, Mech, extAxisMatrix, toolData, false, tEnd);
                            }
                            else
                            {
                                j_Values = await CalculateInverseKinematicsAsync(task, Mech, extAxisMatrix, toolData, false, tEnd.RobTarget.ConfigurationData);
                            }
                            if (j_Values != null)
                            {
                                jointMovePathSegment.AddMechanismPathIncrement(Mech, j_Values);
                            }
                            else
                            {
                                jointMovePathSegment.SegmentComplete = false;
                            }
                        }
                        else
                        {
                            // No partner instruction: the target is solved directly, and
                            // SegmentLength is the straight distance from the start to the
                            // target's present world position.
                            jointMovePathSegment.SegmentLength = (tEnd.Transform.GlobalMatrix.Translation.Subtract(StartMatrix.Translation)).Length();
                            // Direct inverse kinematics is tried first. If it fails, the
                            // instruction's possible configurations are listed, and the one whose
                            // text matches the target's stored configuration is taken, or the
                            // first entry when none matches.
                            double[] j_Values_Main = await Mech.CalculateInverseKinematicsAsync(tEnd, toolData, true);
                            if (j_Values_Main == null)
                            {
                                ConfigurationData[] configurations = await Mech.GetAllConfigurationsAsync(instr, true);
                                if (configurations != null && configurations.Length > 0)
                                {
                                    int sel = 0;
                                    for (int i = 0; i < configurations.Length; i++)
                                    {
                                        if (tEnd.RobTarget.ConfigurationData.ToString() == configurations[i].ToString())
                                        {
                                            sel = i;
                                            break;
                                        }
                                    }
                                    j_Values_Main = configurations[sel].GetJointValues();
                                }
                            }
                            if (j_Values_Main != null)
                            {
                                jointMovePathSegment.AddMechanismPathIncrement(Mech, j_Values_Main);
                            }
                            else
                            {
                                jointMovePathSegment.SegmentComplete = false;
                            }
                        }
                    }
                    else if (UserFrameMech != null)
                    {
                        // The user-frame unit belongs to this same task. The target's own
                        // external-axis values place both the track and the unit, and no partner
                        // instruction is involved.
                        Matrix4 Mtrx = Mech.Transform.GlobalMatrix;

                        Matrix4 bF;
                        Mechanism otherMech = Mech.GetTrackAndOffset(out bF);

                        if (otherMech != null)
                        {
                            int[] activeJoints = GetMechUnitFromMechanism(task, otherMech).GetLogicalAxis();
                            double[] ja = otherMech.GetJointValues();

                            if (activeJoints.Length != ja.Length)
                            {
                                activeJoints = activeJoints.Where(a => a != -1).ToArray();
                            }
                            if (activeJoints.Length == ja.Length)
                            {
                                ja = extAx.GetAxisValues(activeJoints);
                                ForwardKinematicsResult Result;
                                Matrix4 Trackmtx = otherMech.CalculateForwardKinematics(ja, out Result);
                                if (Result == ForwardKinematicsResult.Success)
                                {
                                    Mtrx = otherMech.Transform.GlobalMatrix * Trackmtx * bF;
                                }
                            }
                        }

                        RsMechanicalUnit exMech = UserFrameMech;

                        Matrix4 extAxisMatrix = Matrix4.Identity;
                        Matrix4 extAxisStartMatrix = GetExtAxLastJointFrame(exMech);
                        // The unit's end values are read from the target's external axes by
                        // logical axis. The carried pose is then expressed in the base frame Mtrx.
                        double[] extAxisMoveMatrix = extAx.GetAxisValues(exMech.GetLogicalAxis());
                        Matrix4 extAxisMatrix2 = GetExtAxLastJointFrame(exMech, extAxisMoveMatrix);
                        Matrix4 extAxisMove = extAxisMatrix2.Multiply(extAxisStartMatrix.Inverse().Multiply(tEnd.Transform.GlobalMatrix));
                        extAxisMatrix = Mtrx.Inverse().Multiply(extAxisMove);
                        jointMovePathSegment.SegmentLength = StartMatrix.Translation.Distance(extAxisMove.Translation);

                        // This overload lists configurations from the instruction itself when the
                        // direct solve's configuration does not match.
                        double[] j_Values = await CalculateInverseKinematicsAsync(instr, Mech, extAxisMatrix, toolData, false, tEnd.RobTarget.ConfigurationData);

                        if (j_Values != null)
                        {
                            jointMovePathSegment.AddMechanismPathIncrement(Mech, j_Values);
                        }
                        else
                        {
                            jointMovePathSegment.SegmentComplete = false;
                        }
                    }
                    else
                    {
                        jointMovePathSegment.SegmentLength = (tEnd.Transform.GlobalMatrix.Translation.Subtract(StartMatrix.Translation)).Length();
                        // No coordinating unit: the same direct solve and configuration fallback
                        // as in the multi-move branch above.
                        double[] j_Values_Main = await Mech.CalculateInverseKinematicsAsync(tEnd, toolData, true);
                        if (j_Values_Main == null)
                        {
                            ConfigurationData[] configurations = await Mech.GetAllConfigurationsAsync(instr, true);
                            if (configurations != null && configurations.Length > 0)
                            {
                                int sel = 0;
                                for (int i = 0; i < configurations.Length; i++)
                                {
                                    if (tEnd.RobTarget.ConfigurationData.ToString() == configurations[i].ToString())
                                    {
                                        sel = i;
                                        break;
                                    }
                                }
                                j_Values_Main = configurations[sel].GetJointValues();
                            }
                        }
                        if (j_Values_Main != null)
                        {
                            jointMovePathSegment.AddMechanismPathIncrement(Mech, j_Values_Main);
                        }
                        else
                        {
                            jointMovePathSegment.SegmentComplete = false;
                        }
                    }
                }
                else if (ToJointTarget != null)
                {
                    // Joint-target end: its external axes and stored joint values are added
                    // directly without inverse kinematics, and SegmentLength is not set here.
                    ExternalAxisValues ExtAx = ToJointTarget.GetExternalAxes(true);
                    GetExtAxAnimationPathIncrement(task, ExtAx.GetAxisValues(), jointMovePathSegment);
                    jointMovePathSegment.AddMechanismPathIncrement(Mech, ToJointTarget.GetJointValues(Mech, true));
                }

                return jointMovePathSegment;
            }
            catch (Exception E)
            {
                // Errors stop the build. The segment is returned with the increments already
                // added, and no completion flag is changed.
                ApplicationLogger.LogException(E);
                return jointMovePathSegment; //animation Error
            }
        }

        /// <summary>
        /// Builds a joint segment from the present state to this instruction's target. First come
        /// the present external axes, then the target's external axes. The coordinated mechanism
        /// and the task mechanism each get a present-values increment followed by the resolved
        /// values. Returns a fresh empty absolute-joint segment when the instruction has neither a
        /// robtarget nor a joint target.
        /// </summary>
        public static async Task<AnimationPathSegment> GetAnimatedJointMove(this RsMoveInstruction MvInstr)
        {
            AnimationPathSegment jointMove = new AnimationPathSegment(MotionType.AbsoluteJoint);

            try
            {
                RsTask task = MvInstr.GetInternalParentOfType<RsTask>();
                jointMove.MainMechanismName = task.Mechanism.Name;
                GetExtAxAnimationPathIncrement(task, jointMove);

                AnimationPoint endPoint = new AnimationPoint();
                // tStart is this instruction's to-target. Resolving it through
                // GetMechanismJointValues may also write a verified configuration back to the
                // instruction.
                RsTarget tStart = MvInstr.GetToTarget();
                RsJointTarget jointTarget = MvInstr.GetToJointTarget();
                if (tStart != null)
                {
                    endPoint = await GetMechanismJointValues(MvInstr);
                    GetExtAxAnimationPathIncrement(task, tStart.RobTarget.GetExternalAxes(true).GetAxisValues(), jointMove);
                }
                else if (jointTarget != null)
                {
                    endPoint = new AnimationPoint(task.Mechanism, jointTarget.GetJointValues(task.Mechanism, true));
                    GetExtAxAnimationPathIncrement(task, jointTarget.GetExternalAxes(true).GetAxisValues(), jointMove);
                }
                else
                {
                    return new AnimationPathSegment(MotionType.AbsoluteJoint);
                }

                // Each mechanism present in the end point gets its present joints as the first
                // increment and the resolved values as the second.
                if (endPoint.CordinationdMechanism != null)
                {
                    jointMove.AddMechanismPathIncrement(endPoint.CordinationdMechanism, endPoint.CordinationdMechanism.GetJointValues());
                    jointMove.StartPointReachable = true;
                    jointMove.AddMechanismPathIncrement(endPoint.CordinationdMechanism, endPoint.CordinationdJointValues);
                    jointMove.EndPointReachable = true;
                }

                if (endPoint.TaskMechanism != null)
                {
                    jointMove.AddMechanismPathIncrement(endPoint.TaskMechanism, endPoint.TaskMechanism.GetJointValues());
                    jointMove.StartPointReachable = true;
                    jointMove.AddMechanismPathIncrement(endPoint.TaskMechanism, endPoint.JointValues);
                    jointMove.EndPointReachable = true;
                }

                jointMove.SegmentComplete = false;
                return jointMove;
            }
            catch (Exception E)
            {
                ApplicationLogger.LogException(E);
                return jointMove;
            }
        }

        /// <summary>
        /// Builds a joint segment between the end of StartMvInstr and the end of MvInstr. Each end
        /// is resolved through GetMechanismJointValues for robtargets, or from the joint target's
        /// stored values. StartPointReachable and EndPointReachable record whether joint values
        /// were obtained. An unreachable end marks the segment incomplete and adds no
        /// task-mechanism end values.
        /// </summary>
        public static async Task<AnimationPathSegment> GetAnimatedJointMove(this RsMoveInstruction MvInstr, RsMoveInstruction StartMvInstr)
        {
            AnimationPathSegment jointMovePathSegment = new AnimationPathSegment(MotionType.AbsoluteJoint);

            try
            {
                RsTask task = MvInstr.GetInternalParentOfType<RsTask>();
                jointMovePathSegment.MainMechanismName = task.Mechanism.Name;

                AnimationPoint startPoint = new AnimationPoint();
                RsTarget tStart = StartMvInstr.GetToTarget();
                RsJointTarget startJointTarget = StartMvInstr.GetToJointTarget();
                if (tStart != null)
                {
                    startPoint = await GetMechanismJointValues(StartMvInstr);
                    GetExtAxAnimationPathIncrement(task, tStart.RobTarget.GetExternalAxes(true).GetAxisValues(), jointMovePathSegment);
                }
                else if (startJointTarget != null)
                {
                    startPoint = new AnimationPoint(task.Mechanism, startJointTarget.GetJointValues(task.Mechanism, true));
                    GetExtAxAnimationPathIncrement(task, startJointTarget.GetExternalAxes(true).GetAxisValues(), jointMovePathSegment);
                }
                jointMovePathSegment.StartPointReachable = startPoint.JointValues != null;

                AnimationPoint endPoint = new AnimationPoint();
                RsTarget tEnd = MvInstr.GetToTarget();
                RsJointTarget endJointTarget = MvInstr.GetToJointTarget();
                if (tEnd != null)
                {
                    endPoint = await GetMechanismJointValues(MvInstr);
                    // If the start added no external-axis increments, present values are added
                    // first, so each external mechanism has a start entry before its end values.
                    if (jointMovePathSegment.MechanismList.Count == 0)
                    {
                        GetExtAxAnimationPathIncrement(task, jointMovePathSegment);
                    }
                    GetExtAxAnimationPathIncrement(task, tEnd.RobTarget.GetExternalAxes(true).GetAxisValues(), jointMovePathSegment);
                }
                else if (endJointTarget != null)
                {
                    endPoint = new AnimationPoint(task.Mechanism, endJointTarget.GetJointValues(task.Mechanism, true));
                    if (jointMovePathSegment.MechanismList.Count == 0)
                    {
                        GetExtAxAnimationPathIncrement(task, jointMovePathSegment);
                    }
                    GetExtAxAnimationPathIncrement(task, endJointTarget.GetExternalAxes(true).GetAxisValues(), jointMovePathSegment);
                }
                jointMovePathSegment.EndPointReachable = endPoint.JointValues != null;

                // The coordinated mechanism's start values come from the start point when that
                // point was coordinated too; otherwise they are its present joints.
                if (endPoint.CordinationdMechanism != null && jointMovePathSegment.EndPointReachable)
                {
                    if (startPoint.CordinationdMechanism != null)
                    {
                        jointMovePathSegment.AddMechanismPathIncrement(startPoint.CordinationdMechanism, startPoint.CordinationdJointValues);
                    }
                    else
                    {
                        jointMovePathSegment.AddMechanismPathIncrement(endPoint.CordinationdMechanism, endPoint.CordinationdMechanism.GetJointValues());
                    }
                    jointMovePathSegment.AddMechanismPathIncrement(endPoint.CordinationdMechanism, endPoint.CordinationdJointValues);
                }

                // Start values for the task mechanism are added only when found. The end can still
                // be added alone, which leaves that mechanism with a single entry.
                if (jointMovePathSegment.StartPointReachable)
                {
                    jointMovePathSegment.AddMechanismPathIncrement(startPoint.TaskMechanism, startPoint.JointValues);
                }

                if (jointMovePathSegment.EndPointReachable)
                {
                    jointMovePathSegment.AddMechanismPathIncrement(endPoint.TaskMechanism, endPoint.JointValues);
                }
                else
                {
                    jointMovePathSegment.SegmentComplete = false;
                }

                return jointMovePathSegment;
            }
            catch (Exception E)
            {
                ApplicationLogger.LogException(E);
                return jointMovePathSegment;
            }
        }

        /// <summary>
        /// Builds a segment that moves only the external axes, from the start instruction's joint
        /// target (or present values without a start instruction) to this instruction's joint
        /// target. The task mechanism gets no increments. A start instruction with a robtarget
        /// instead of a joint target ends in a logged exception, and the segment has no increments.
        /// </summary>
        public static AnimationPathSegment GetExternalAxesAnimationJointPathSegment(this RsMoveInstruction instr, RsMoveInstruction StartInstruction)
        {
            AnimationPathSegment jointMovePathSegment = new AnimationPathSegment(MotionType.AbsoluteJoint);

            try
            {
                RsTask task = instr.GetInternalParentOfType<RsTask>();
                RsJointTarget ToJointTarget = instr.GetToJointTarget();
                Mechanism Mech = task.Mechanism;
                jointMovePathSegment.MainMechanismName = Mech.Name;

                if (StartInstruction != null)
                {
                    RsJointTarget jt = StartInstruction.GetToJointTarget();
                    GetExtAxAnimationPathIncrement(task, jt.GetExternalAxes(true).GetAxisValues(), jointMovePathSegment);
                }
                else
                {
                    GetExtAxAnimationPathIncrement(task, jointMovePathSegment);
                }

                if (ToJointTarget != null)
                {
                    ExternalAxisValues ExtAx = ToJointTarget.GetExternalAxes(true);
                    GetExtAxAnimationPathIncrement(task, ExtAx.GetAxisValues(), jointMovePathSegment);
                }
            }
            catch (Exception E)
            {
                ApplicationLogger.LogException(E);
            }
            return jointMovePathSegment;
        }

        /// <summary>
        /// Resolves an instruction's end point into an AnimationPoint holding the task mechanism's
        /// joints and, for coordinated moves, the coordinating mechanism's values. Robtargets are
        /// solved in one of three ways: coordinated with a unit of another task, coordinated with a
        /// unit of this task, or uncoordinated, optionally on a track. For absolute-joint
        /// instructions, a solved configuration may be written back as Verified inside an undo
        /// step. A null instruction returns an empty point.
        /// </summary>
        private static async Task<AnimationPoint> GetMechanismJointValues(RsMoveInstruction MvInstr)
        {
            AnimationPoint point = new AnimationPoint();
            if (MvInstr == null)
            {
                return point;
            }

            RsTask task = MvInstr.GetInternalParentOfType<RsTask>();
            Mechanism mechanism = task.Mechanism;

            if (MvInstr.HasToRobTarget())
            {
                RsTask coordinatedTask = null;
                RsMechanicalUnit coordinatedMechanicalUnit = GetUserFrameMechanicalUnit(MvInstr.GetWorkObject(), out coordinatedTask);

                // If the partner is marked reachable, its configuration is verified and it carries
                // joint values, the point starts with those stored values for the coordinating
                // mechanism. These are replaced below whenever the partner is resolved again.
                if (coordinatedMechanicalUnit != null && coordinatedTask != null)
                {
                    int idx = 0;
                    string syncId = MvInstr.GetSyncIdentName(out idx);
                    RsMoveInstruction coordInstr = coordinatedTask.ActivePathProcedure.GetMultiMoveMoveInstruction(syncId, idx);
                    if (coordInstr != null && coordInstr.HasToRobTarget())
                    {
                        RsRobTarget coordRobTarget = coordInstr.GetToRobTarget();
                        double[] coordJointValues = coordRobTarget.ConfigurationData.GetJointValues();
                        if (coordInstr.Reachable == ReachabilityState.Reachable && coordJointValues.Length != 0 && coordRobTarget.ConfigurationStatus == ConfigurationStatus.Verified)
                        {
                            point = new AnimationPoint(coordinatedTask.Name, coordinatedTask.Mechanism, coordJointValues);
                        }
                    }
                }

                RsToolData tool = MvInstr.GetToolData();
                RsTarget target = MvInstr.GetToTarget();
                double[] jv = null;
                // The target's external-axis values place the track and same-task units below. The
                // external-kinematics branch replaces them with the partner joint target's values.
                ExternalAxisValues extAx = target.RobTarget.GetExternalAxes(true);

                if (coordinatedMechanicalUnit != null && coordinatedTask != null)
                {
                    if (coordinatedMechanicalUnit.ActivationAllowed && coordinatedMechanicalUnit.ActivationMode == MechanicalUnitActivationMode.Off)
                    {
                        coordinatedMechanicalUnit.ActivationMode = MechanicalUnitActivationMode.On;
                    }

                    Mechanism coordinatedMechanism = coordinatedMechanicalUnit.Mechanism;
                    int idx = 0;
                    string syncId = MvInstr.GetSyncIdentName(out idx);
                    RsMoveInstruction coordInstr = coordinatedTask.ActivePathProcedure.GetMultiMoveMoveInstruction(syncId, idx);
                    if (coordInstr != null)
                    {
                        bool isMovedByTrack = false;
                        // The robot base's world pose, carried by the track at these axis values
                        // when there is a track.
                        Matrix4 robotBaseGlobalMatrix = GetTaskMechanismBaseLocation(task, extAx, out isMovedByTrack);
                        Matrix4 poseInBase = Matrix4.Identity;
                        Matrix4 extAxisStartMatrix = GetExtAxLastJointFrame(coordinatedMechanicalUnit);

                        // For a coordinating robot, its end joints are solved from its robtarget
                        // or read from its joint target. Its last-joint frame at those values,
                        // compared with its present frame, shows how far the work object moves
                        // with it.
                        if (coordinatedMechanism.MechanismType == MechanismType.Robot)
                        {
                            double[] coordJointValues = coordinatedMechanism.GetJointValues();
                            if (coordInstr.HasToRobTarget())
                            {
                                RsTarget coordTarget = coordInstr.GetToTarget();
                                RsToolData coordTool = coordInstr.GetToolData();
                                coordJointValues = await coordinatedMechanism.CalculateInverseKinematicsAsync(coordTarget, coordTool, true);
                            }
                            else
                            {
                                coordJointValues = coordInstr.GetToJointTarget().GetJointValues(coordinatedMechanism, true);
                            }
                            Matrix4 extAxisMatrix = GetExtAxLastJointFrame(coordinatedMechanicalUnit, coordJointValues);
                            Matrix4 extAxisMove = extAxisMatrix.Multiply(extAxisStartMatrix.Inverse().Multiply(target.Transform.GlobalMatrix));
                            poseInBase = robotBaseGlobalMatrix.Inverse().Multiply(extAxisMove);
                            point = new AnimationPoint(coordinatedTask.Name, coordinatedMechanism, coordJointValues);
                        }
                        else if (coordinatedMechanism.MechanismType == MechanismType.ExternalKinematics)
                        {
                            // For external kinematics, the partner's joint target supplies the
                            // axes. robotBaseGlobalMatrix was computed from this instruction's
                            // target axes before extAx is replaced here.
                            extAx = coordInstr.GetToJointTarget().GetExternalAxes(true);
                            double[] coordAxisValues = extAx.GetAxisValues(coordinatedMechanicalUnit.GetLogicalAxis());
                            Matrix4 extAxisMatrix = GetExtAxLastJointFrame(coordinatedMechanicalUnit, coordAxisValues);
                            Matrix4 extAxisMove = extAxisMatrix.Multiply(extAxisStartMatrix.Inverse().Multiply(target.Transform.GlobalMatrix));
                            poseInBase = robotBaseGlobalMatrix.Inverse().Multiply(extAxisMove);
                            point = new AnimationPoint(coordinatedTask.Name, coordinatedMechanism, coordAxisValues);
                        }

                        // If the task robot cannot be solved, control falls through to the final
                        // return, and the point then carries only the coordinating mechanism's
                        // values.
                        if (task.Mechanism.MultiAxisRobot)
                        {
                            jv = await CalculateInverseKinematicsAsyncMultiAxesRobot(task, mechanism, poseInBase, tool, false, target);
                        }
                        else
                        {
                            jv = await CalculateInverseKinematicsAsync(task, mechanism, poseInBase, tool, false, target.RobTarget.ConfigurationData);
                        }

                        if (jv != null)
                        {
                            // The solved joints become configuration data. For absolute-joint
                            // moves whose stored configuration or status differs, that
                            // configuration is written back as Verified in an undoable step, and
                            // the point is filled from its joint values.
                            ConfigurationData newConfig = mechanism.GetConfiguration(jv);
                            if (MvInstr.GetMotionType() == MotionType.AbsoluteJoint && MvInstr.ConfigurationAndOrStatusNeedToBeUpdated(newConfig, ConfigurationStatus.Verified))
                            {
                                ProcessPacHelper.WithUndoAppend("Updated Configuration: ", () => {
                                    MoveToHelper.SetToPointConfiguration(MvInstr, newConfig, ConfigurationStatus.Verified);
                                });
                            }
                            point.UpdateMainValues(mechanism, newConfig.GetJointValues());
                            return point;
                        }
                    }
                    else
                    {
                        // No partner: solve the target directly. If that fails, take the
                        // configuration whose text matches the stored one, or else the first.
                        jv = await mechanism.CalculateInverseKinematicsAsync(target, tool, true);
                        if (jv == null)
                        {
                            ConfigurationData[] configurations = await mechanism.GetAllConfigurationsAsync(MvInstr, true);
                            if (configurations.Length != 0)
                            {
                                int sel = 0;
                                for (int i = 0; i < configurations.Length; i++)
                                {
                                    if (target.RobTarget.ConfigurationData.ToString() == configurations[i].ToString())
                                    {
                                        sel = i;
                                        break;
                                    }
                                }
                                jv = configurations[sel].GetJointValues();
                            }
                        }

                        if (jv != null)
                        {
                            ConfigurationData newConfig = mechanism.GetConfiguration(jv);
                            if (MvInstr.GetMotionType() == MotionType.AbsoluteJoint && MvInstr.ConfigurationAndOrStatusNeedToBeUpdated(newConfig, ConfigurationStatus.Verified))
                            {
                                ProcessPacHelper.WithUndoAppend("Updated Configuration: ", () => {
                                    MoveToHelper.SetToPointConfiguration(MvInstr, newConfig, ConfigurationStatus.Verified);
                                });
                            }
                            return new AnimationPoint(mechanism, newConfig.GetJointValues());
                        }
                    }
                }
                else if (coordinatedMechanicalUnit != null)
                {
                    // Coordinating unit in this same task: its end values come from the target's
                    // own external axes, picked by logical axis.
                    bool isMovedByTrack = false;
                    Matrix4 robotBaseGlobalMatrix = GetTaskMechanismBaseLocation(task, extAx, out isMovedByTrack);
                    Matrix4 extAxisStartMatrix = GetExtAxLastJointFrame(coordinatedMechanicalUnit);
                    double[] coordAxisValues = extAx.GetAxisValues(coordinatedMechanicalUnit.GetLogicalAxis());
                    Matrix4 extAxisMatrix = GetExtAxLastJointFrame(coordinatedMechanicalUnit, coordAxisValues);
                    Matrix4 extAxisMove = extAxisMatrix.Multiply(extAxisStartMatrix.Inverse().Multiply(target.Transform.GlobalMatrix));
                    Matrix4 poseInBase = robotBaseGlobalMatrix.Inverse().Multiply(extAxisMove);

                    jv = await CalculateInverseKinematicsAsync(MvInstr, mechanism, poseInBase, tool, false, target.RobTarget.ConfigurationData);
                    if (jv != null)
                    {
                        ConfigurationData newConfig = mechanism.GetConfiguration(jv);
                        if (MvInstr.GetMotionType() == MotionType.AbsoluteJoint && MvInstr.ConfigurationAndOrStatusNeedToBeUpdated(newConfig, ConfigurationStatus.Verified))
                        {
                            ProcessPacHelper.WithUndoAppend("Updated Configuration: ", () => {
                                MoveToHelper.SetToPointConfiguration(MvInstr, newConfig, ConfigurationStatus.Verified);
                            });
                        }
                        return new AnimationPoint(mechanism, newConfig.GetJointValues());
                    }
                }
                else
                {
                    // Uncoordinated: on a track, the target is solved relative to the
                    // track-carried base; otherwise it is solved directly for the mechanism.
                    bool isMovedByTrack = false;
                    Matrix4 robotBaseGlobalMatrix = GetTaskMechanismBaseLocation(task, extAx, out isMovedByTrack);
                    if (isMovedByTrack)
                    {
                        Matrix4 poseInBase = robotBaseGlobalMatrix.Inverse().Multiply(target.Transform.GlobalMatrix);
                        jv = await CalculateInverseKinematicsAsync(MvInstr, mechanism, poseInBase, tool, false, target.RobTarget.ConfigurationData);
                    }
                    else
                    {
                        jv = await task.Mechanism.CalculateInverseKinematicsAsync(target, tool, true);
                    }

                    // When the solve fails and the first listed configuration is used instead,
                    // forceConfigurationUpdate makes the write-back happen for any motion type.
                    bool forceConfigurationUpdate = false;
                    if (jv == null)
                    {
                        ConfigurationData[] configurations = await task.Mechanism.GetAllConfigurationsAsync(MvInstr, true);
                        if (configurations != null && configurations.Length != 0)
                        {
                            jv = configurations[0].GetJointValues();
                            forceConfigurationUpdate = true;
                        }
                    }

                    if (jv != null)
                    {
                        ConfigurationData newConfig = mechanism.GetConfiguration(jv);
                        if (forceConfigurationUpdate || (MvInstr.GetMotionType() == MotionType.AbsoluteJoint && MvInstr.ConfigurationAndOrStatusNeedToBeUpdated(newConfig, ConfigurationStatus.Verified)))
                        {
                            ProcessPacHelper.WithUndoAppend("Updated Configuration: ", () => {
                                MoveToHelper.SetToPointConfiguration(MvInstr, newConfig, ConfigurationStatus.Verified);
                            });
                        }
                        point = new AnimationPoint(mechanism, newConfig.GetJointValues());
                    }
                }
            }
            else
            {
                // Joint targets are read directly from their stored values for the task mechanism.
                RsJointTarget jointTarget = MvInstr.GetToJointTarget();
                point = new AnimationPoint(mechanism, jointTarget.GetJointValues(mechanism, true));
            }
            return point;
        }

        /// <summary>
        /// Returns the world matrix of the task robot's base. Normally this is the robot's own
        /// world matrix. On a track whose active-joint count matches, it is track world matrix ×
        /// track forward kinematics at the given external-axis values × the mount offset bF.
        /// IsMovedByTrack is true only when that track pose was computed.
        /// </summary>
        private static Matrix4 GetTaskMechanismBaseLocation(RsTask task, ExternalAxisValues extAx, out bool IsMovedByTrack)
        {
            IsMovedByTrack = false;
            Matrix4 baseMatrix = task.Mechanism.Transform.GlobalMatrix;

            Matrix4 bF;
            Mechanism Track = task.Mechanism.GetTrackAndOffset(out bF);
            if (Track != null)
            {
                int[] activeJoints = GetMechUnitFromMechanism(task, Track).GetLogicalAxis();
                double[] ja = Track.GetJointValues();

                if (activeJoints.Length != ja.Length)
                {
                    activeJoints = activeJoints.Where(a => a != -1).ToArray();
                }
                if (activeJoints.Length == ja.Length)
                {
                    ja = extAx.GetAxisValues(activeJoints);
                    ForwardKinematicsResult Result;
                    Matrix4 Trackmtx = Track.CalculateForwardKinematics(ja, out Result);
                    if (Result == ForwardKinematicsResult.Success)
                    {
                        Matrix4 trackFlange = Trackmtx * bF;
                        baseMatrix = Track.Transform.GlobalMatrix * trackFlange;
                        IsMovedByTrack = true;
                    }
                }
            }
            return baseMatrix;
        }

        /// <summary>
        /// Solves a pose given in the mechanism's base frame and accepts the solution only if its
        /// configuration text equals Config's. Otherwise it lists the configurations the
        /// instruction allows and returns the one whose text matches Config, or the first entry. If
        /// that list is null or empty, the first solve's result is returned unchanged, which may be
        /// null.
        /// </summary>
        private static async Task<double[]> CalculateInverseKinematicsAsync(RsMoveInstruction instr, Mechanism mechanism, Matrix4 pose, RsToolData tool, bool FixedObject, ConfigurationData Config)
        {
            // The tool enters as its frame's Matrix property rather than its GlobalMatrix.
            double[] jv = await mechanism.CalculateInverseKinematicsAsync(pose, tool.Frame.Matrix, FixedObject);

            if (jv != null && jv.Length != 0)
            {
                ConfigurationData newConfig = mechanism.GetConfiguration(jv);
                // Configurations are compared through ToString, so two configurations count as
                // equal when their text forms are equal.
                if (Config.ToString() == newConfig.ToString())
                {
                    return jv;
                }
            }

            ConfigurationData[] configurations = await mechanism.GetAllConfigurationsAsync(instr, true);

            if (configurations != null && configurations.Length > 0)
            {
                int sel = 0;
                for (int i = 0; i < configurations.Length; i++)
                {
                    if (Config.ToString() == configurations[i].ToString())
                    {
                        sel = i;
                        break;
                    }
                }
                jv = configurations[sel].GetJointValues();
            }
            return jv;
        }

        /// <summary>
        /// Solver for robots with an extra arm axis. The extra value is fixed to the target's
        /// external axis a, and the solve is seeded from the target's stored joints, or the robot's
        /// present joints when the configuration holds none. A solution with matching configuration
        /// text is returned directly. Otherwise a temporary target is added at the world pose, its
        /// configurations are listed, and the target is removed again, each step as a separate undo
        /// step.
        /// </summary>
        private static async Task<double[]> CalculateInverseKinematicsAsyncMultiAxesRobot(RsTask task, Mechanism mechanism, Matrix4 pose, RsToolData tool, bool FixedObject, RsTarget ReferenceTarget)
        {
            double[] jv = null;
            ExternalAxisValues extAxes = ReferenceTarget.RobTarget.GetExternalAxes(true);
            ConfigurationData Config = ReferenceTarget.RobTarget.ConfigurationData;

            double[] seedJointValues = Config.GetJointValues();
            if (seedJointValues.Length == 0)
            {
                seedJointValues = task.Mechanism.GetJointValues();
            }

            Matrix4 armPlaneFrame = new Matrix4();
            Matrix4 armPlaneReference = new Matrix4();
            double armPlaneAngle = 0;
            double armPlaneOffset = 0;
            int armPlaneIndex = 0;
            ControllerHelper.GetArmPlaneInfo(task.Mechanism, ref armPlaneFrame, ref armPlaneReference, ref armPlaneAngle, ref armPlaneOffset, ref armPlaneIndex);

            double[] extAxisValue = new double[] { extAxes.Eax_a };
            // Only Eax_a is passed as the extra-axis value.
            jv = await task.Mechanism.CalculateInverseKinematicsAsync(pose, seedJointValues, extAxisValue, tool.Frame.Matrix, false);

            if (jv != null && jv.Length != 0)
            {
                ConfigurationData newConfig = mechanism.GetConfiguration(jv);
                if (Config.ToString() == newConfig.ToString())
                {
                    return jv;
                }
            }

            RsTarget testTarget = null;
            // The base-frame pose is turned back into world coordinates because the temporary
            // target is placed in world terms, along with the configuration and external axes.
            Matrix4 poseInWorld = (mechanism as GraphicComponent).Transform.GlobalMatrix.Multiply(pose);
            ProcessPacHelper.WithUndoAppend("Add TestTarget", () => {
                testTarget = MoveToHelper.AddTestTarget(task, poseInWorld, Config, extAxes, true);
            });

            // Configurations are listed while the temporary target exists, so the removal has to
            // stay after this await.
            ConfigurationData[] configurations = await mechanism.GetAllConfigurationsAsync(testTarget, tool, true);

            ProcessPacHelper.WithUndoAppend("Remove TestTarget", () => {
                MoveToHelper.RemoveTestTarget(task, testTarget);
            });

            if (configurations != null && configurations.Length > 0)
            {
                int sel = 0;
                for (int i = 0; i < configurations.Length; i++)
                {
                    if (Config.ToString() == configurations[i].ToString())
                    {
                        sel = i;
                        break;
                    }
                }
                jv = configurations[sel].GetJointValues();
            }
            return jv;
        }

        /// <summary>
        /// Works like the instruction-based overload, but its configuration fallback lists
        /// configurations for a temporary target. That target is created at the world pose in the
        /// task's work object named wobj0 and removed afterwards, and both steps are undoable.
        /// </summary>
        private static async Task<double[]> CalculateInverseKinematicsAsync(RsTask task, Mechanism mechanism, Matrix4 pose, RsToolData tool, bool FixedObject, ConfigurationData Config)
        {
            double[] jv = await mechanism.CalculateInverseKinematicsAsync(pose, tool.Frame.Matrix, FixedObject);

            if (jv != null && jv.Length != 0)
            {
                ConfigurationData newConfig = mechanism.GetConfiguration(jv);
                if (Config.ToString() == newConfig.ToString())
                {
                    return jv;
                }
            }

            RsTarget testTarget = null;
            RsWorkObject wObj0 = task.GetWorkObjectByName("wobj0");
            Matrix4 poseInWorld = (mechanism as GraphicComponent).Transform.GlobalMatrix.Multiply(pose);
            ProcessPacHelper.WithUndoAppend("Add TestTarget", () => {
                testTarget = MoveToHelper.AddTestTarget(wObj0, poseInWorld);
            });

            ConfigurationData[] configurations = await mechanism.GetAllConfigurationsAsync(testTarget, tool, true);

            ProcessPacHelper.WithUndoAppend("Remove TestTarget", () => {
                MoveToHelper.RemoveTestTarget(task, testTarget);
            });

            if (configurations != null && configurations.Length > 0)
            {
                int sel = 0;
                for (int i = 0; i < configurations.Length; i++)
                {
                    if (Config.ToString() == configurations[i].ToString())
                    {
                        sel = i;
                        break;
                    }
                }
                jv = configurations[sel].GetJointValues();
            }
            return jv;
        }

        /// <summary>
        /// Samples a linear or circular move, optionally with a via point, into a sequence of
        /// task-robot joint arrays. The Cartesian path runs from the start instruction's end to
        /// this instruction's target in steps bounded by MaxDistIpoPos (mm) and MaxDistIpoOri
        /// (degrees). Each step pose is solved seeded with the previous step's joints, and external
        /// axes are blended alongside. A missing start instruction or start target returns a
        /// segment with no increments.
        /// </summary>
        public static async Task<AnimationPathSegment> GetAnimationLinCircPathSegment(this RsMoveInstruction instr, RsMoveInstruction StartInstruction, ConfigurationData StartConfigData, bool IsMainMechanism = false, double MaxDistIpoPos = 1, double MaxDistIpoOri = 0.1)
        {
            // Worked values: the default 1 mm becomes 0.001 m, and the default 0.1° becomes about
            // 0.001745 rad.
            double MaxDistanceInterpolationPosition = MaxDistIpoPos / 1000;//convert from mm to m
            double MaxDistanceInterpolationOrientation = MaxDistIpoOri * (System.Math.PI / 180);//convert from degrees to radians

            // One interpolation pass, or two when a via point splits the path at the via target.
            int IpoSegCount = 1;

            List<RsTarget> targets = new List<RsTarget>();

            RsTask task = instr.GetInternalParentOfType<RsTask>();
            Mechanism Mech = task.Mechanism;
            RsToolData toolData = instr.GetToolData();

            AnimationPathSegment linCircAnimationSegment = new AnimationPathSegment(MotionType.Linear);
            
            if (StartInstruction == null)
            {
                return linCircAnimationSegment;
            }

            if (IsMainMechanism)
            {
                linCircAnimationSegment.MainMechanismName = Mech.Name;
            }
            RsTarget tEnd = instr.GetToTarget();
            RsWorkObject wObjLin = instr.GetWorkObject();

            linCircAnimationSegment.TargetDataToPoint = new AnimationSegmentTargetData(tEnd.UniqueId);

            // targets ends up as [circle point, end], [via, end] or [end]. Later, Count == 2 with
            // a single pass selects the circle case.
            if (instr.GetMotionType() == MotionType.Circle)
            {
                linCircAnimationSegment.MotionType = MotionType.Circle;
                RsTarget circPointTarget = instr.GetCirTarget();
                targets.Add(circPointTarget);

                linCircAnimationSegment.TargetDataMidPoint = new AnimationSegmentTargetData(circPointTarget.UniqueId);
            }
            else
            {
                //Via PLotting not supported, so either via or none
                RsTarget Via = instr.GetViaTarget();
                if (Via != null)
                {
                    targets.Add(Via);
                    IpoSegCount = 2;
                    linCircAnimationSegment.TargetDataMidPoint = new AnimationSegmentTargetData(Via.UniqueId);
                }
            }
            targets.Add(tEnd);

            // GetTrackAndOffset returns the track that carries the robot, or null, together with
            // the mount offset in mBP.
            Matrix4 mBP = Matrix4.Identity;
            Mechanism otherMech = Mech.GetTrackAndOffset(out mBP);
            QualeLia.AdditionalTools.CKT_KinSolver kin = null;
            RsMechanicalUnit TaskMechanism = null;
            // With a track, the solver is built for robot and track, and TaskMechanism is the
            // track's unit, whose logical axes pick the track values out of the external axes.
            if (otherMech != null)
            {
                kin = new QualeLia.AdditionalTools.CKT_KinSolver(task.Mechanism, otherMech);
                TaskMechanism = GetMechUnitFromMechanism(task, otherMech);
            }
            else
            {
                kin = new QualeLia.AdditionalTools.CKT_KinSolver(task.Mechanism);
            }

            double[] jvCTask = null;
            double[] jvTask = null;
            RsTask CoordinatedTask = null;
            RsMechanicalUnit CoordinatedMechanicalUnit = GetUserFrameMechanicalUnit(instr.GetWorkObject(), out CoordinatedTask);
            Mechanism CoordinatedMechanism = null;
            // Coordinated with a unit of another task: the unit's start and end values default to
            // the coordinating task's present external-axis values. When a sync identifier finds a
            // partner, they are replaced by the values at the partner's prior instruction and at
            // the partner itself.
            if (CoordinatedMechanicalUnit != null && CoordinatedTask != null)
            {
                jvCTask = MoveToHelper.GetPresentEaxValues(CoordinatedTask);
                jvTask = jvCTask;
                CoordinatedMechanism = CoordinatedMechanicalUnit.Mechanism;
                //Check what the task was at the start of the coordinated move instruction
                int idx = 0;
                string SyncID = instr.GetSyncIdentName(out idx);
                if (SyncID.Length > 0)
                {
                    RsPathProcedure proc = CoordinatedTask.ActivePathProcedure;
                    RsMoveInstruction multiMoveinstr = proc.GetMultiMoveMoveInstruction(SyncID, idx);
                    if (multiMoveinstr != null)
                    {
                        RsMoveInstruction priorMvInstr = multiMoveinstr.GetPriorMoveInstruction();

                        // Robot partners yield joint arrays, while other partners yield full
                        // external-axis arrays; the loop below handles each kind separately.
                        jvCTask = await GetJointValuesForInstruction(CoordinatedTask, CoordinatedMechanism, priorMvInstr);

                        jvTask = await GetJointValuesForInstruction(CoordinatedTask, CoordinatedMechanism, multiMoveinstr);
                    }
                }
            }

            // With no track but a mechanism the robot is attached to in the station, the path is
            // placed relative to the robot's frame with that mover at home, instead of task.Frame.
            bool IsIntpolateAcrossNonCoordinatedSystem = otherMech == null && GetNonCoordMechanismMover(task.Mechanism) != null;

            Matrix4 robot_BaseMatrix = IsIntpolateAcrossNonCoordinatedSystem ? GetNonCoordTaskFrame(task.Mechanism, IsIntpolateAcrossNonCoordinatedSystem) : task.Frame;
            //Get InitialjointValues
            double[] jv = StartConfigData.GetJointValues();

            //Get Ext Ax Values
            double[] extAxes = MoveToHelper.GetPresentEaxValues(task);

            // StartMatrix is rebuilt below as object frame × target matrix, premultiplied by the
            // user frame when it is programmed. The end frames are built the same way, so both
            // ends share one frame chain.
            Matrix4 StartMatrix = toolData.Frame.GlobalMatrix;
            Matrix4 startUFmatrix = Matrix4.Identity;
            RsToolData StartToolData = toolData;

            RsTarget st = StartInstruction.GetToTarget();
            RsJointTarget sjt = StartInstruction.GetToJointTarget();

            StartToolData = StartInstruction.GetToolData();

            if (st != null)
            {
                RsRobTarget rt = StartInstruction.GetToRobTarget();
                ExternalAxisValues exAx = rt.GetExternalAxes(true);

                extAxes = exAx.GetAxisValues();
                StartMatrix = st.WorkObject.ObjectFrame.Matrix * st.Transform.Matrix;
                if (st.WorkObject.UserFrameProgrammed)
                {
                    StartMatrix = st.WorkObject.UserFrame.Matrix * StartMatrix;
                }

                // In this branch, StartConfigData joints win as the seed when present. The start
                // counts as reachable if the instruction is marked reachable, if its stored joints
                // are within 0.5° of the robot's present joints, or if GetMechanismJointValues
                // resolves it.
                if (StartInstruction.Reachable == ReachabilityState.Reachable)
                {
                    if (jv.Length == 0)
                    {
                        jv = rt.ConfigurationData.GetJointValues();
                    }
                    linCircAnimationSegment.StartPointReachable = true;
                }
                else
                {
                    double[] j_current = Mech.GetJointValues();
                    ConfigurationData Config = rt.ConfigurationData;       
                    double[] j_inst = Config.GetJointValues();

                    //First check if what's in the robtarget matches... if so, no difference between Instruction line and animaiton start
                    if (MathHelper.IsMatchingJointValueArrays(j_inst, j_current))
                    {
                        if (jv.Length == 0)
                        {
                            jv = rt.ConfigurationData.GetJointValues();
                        }
                        linCircAnimationSegment.StartPointReachable = true;
                    }
                    else
                    {
                        // GetMechanismJointValues may also write a verified configuration back to
                        // the start instruction.
                        AnimationPoint StartPoint = await MathHelper.GetMechanismJointValues(StartInstruction);
                        if (StartPoint.JointValues != null && StartPoint.JointValues.Length > 0)
                        {
                            if (jv.Length == 0)
                            {
                                jv = StartPoint.JointValues;
                            }
                            linCircAnimationSegment.StartPointReachable = true;
                        }
                    }
                }
            }
            else if (sjt != null)
            {
                // Joint-target start: it counts as reachable when its pose lies more than 0.001
                // from the world origin, and the seed always comes from the joint target.
                Matrix4 startMatrixTemp = sjt.GetGlobalMatrix();
                linCircAnimationSegment.StartPointReachable = startMatrixTemp.Translation.Length() > 0.001;

                ExternalAxisValues exAx = sjt.GetExternalAxes(true);
                extAxes = exAx.GetAxisValues();
                // The joint target's pose is combined with the tool frame and brought into the
                // robot's own frame.
                startUFmatrix = startMatrixTemp.Multiply(toolData.Frame.Matrix);
                Matrix4 startFrame = task.Mechanism.Transform.GlobalMatrix.Inverse();
                StartMatrix = startFrame.Multiply(startUFmatrix);

                jv = sjt.GetJointValues(task.Mechanism, true);
            }
            else
            {
                return linCircAnimationSegment;
            }

            QualeLia.AdditionalTools.CKT_IPOMatrix ipoMtrx = null;
            double ArcLength = 0;
            RsTarget targetFrmt = targets[0];
            Matrix4 EndMtrx = Matrix4.Identity;
            bool IsCirc = false;

            // Circle: the interpolator gets start, circle point and end, and ArcLength is the arc
            // length. Otherwise the first pass runs from start to targets[0], the via point or the
            // end, with ArcLength as the straight distance. For a via move only the first leg's
            // length enters SegmentLength.
            if (targets.Count == 2 && IpoSegCount == 1)
            {
                ipoMtrx = GetCircInterpolatedPathSegment(StartToolData, toolData, StartMatrix, targets[0], targets[1], MaxDistanceInterpolationPosition, MaxDistanceInterpolationOrientation, out ArcLength);
                targetFrmt = targets[1];
                IsCirc = true;
            }
            else
            {
                EndMtrx = targetFrmt.WorkObject.ObjectFrame.Matrix * targetFrmt.Transform.Matrix;
                if (targetFrmt.WorkObject.UserFrameProgrammed)
                {
                    EndMtrx = targetFrmt.WorkObject.UserFrame.Matrix * EndMtrx;
                }
                ipoMtrx = new QualeLia.AdditionalTools.CKT_IPOMatrix(StartToolData, toolData, StartMatrix, EndMtrx, MaxDistanceInterpolationPosition, MaxDistanceInterpolationOrientation);
                ArcLength = StartMatrix.Translation.Distance(EndMtrx.Translation);
            }
            // extAxesTarget is the end of the first leg: the end target's axes, or for a via move
            // the via target's axes.
            ExternalAxisValues extAxTarget = targetFrmt.RobTarget.GetExternalAxes(true);
            double[] extAxesTarget = extAxTarget.GetAxisValues();

            linCircAnimationSegment.SegmentLength = linCircAnimationSegment.SegmentLength + ArcLength;

            int IndexStart = 0;
            // Each pass walks step indices 0 to Count−1. t = index/(Count−1) drives the external
            // axes, the coordinated unit and the midpoint test.
            while (IndexStart < IpoSegCount)
            {
                // Second pass, for via moves only: external axes restart at the via target's
                // values, and the path runs from EndMtrx, the via frame, to the end target.
                if (IndexStart == 1)
                {
                    //instruction has via, no point on tool, build curve data + orientation/reposition/workobject changes, add target point, repeat
                    extAxTarget = targetFrmt.RobTarget.GetExternalAxes(true);
                    extAxes = extAxTarget.GetAxisValues();

                    targetFrmt = targets[1];

                    extAxTarget = targetFrmt.RobTarget.GetExternalAxes(true);
                    extAxesTarget = extAxTarget.GetAxisValues();

                    Matrix4 ToolFrame = targetFrmt.WorkObject.ObjectFrame.Matrix * targetFrmt.Transform.Matrix;
                    if (targetFrmt.WorkObject.UserFrameProgrammed)
                    {
                        ToolFrame = targetFrmt.WorkObject.UserFrame.Matrix * ToolFrame;
                    }
                    ipoMtrx = new QualeLia.AdditionalTools.CKT_IPOMatrix(toolData, toolData, EndMtrx, ToolFrame, MaxDistanceInterpolationPosition, MaxDistanceInterpolationOrientation);
                }
                int index = 0;
                while (index < ipoMtrx.Count)
                {
                    double t = (double)index / (double)(ipoMtrx.Count - 1);

                    double[] extAxIpoValues = MathHelper.InterpolateArray(extAxes, extAxesTarget, (double)index / (double)(ipoMtrx.Count - 1));
                    MathHelper.GetExtAxAnimationPathIncrement(task, extAxIpoValues, linCircAnimationSegment);
                    Matrix4 matrix = Matrix4.Identity;

                    // Robot-held work object: the interpolated pose is used as it is. Otherwise
                    // the step pose is carried through the coordinating unit's frame at the
                    // blended values, or through the robot base frame.
                    if (wObjLin.RobotHold)
                    {
                        matrix = ipoMtrx.ExecuteStep(index);
                    }
                    else if (CoordinatedMechanicalUnit != null && CoordinatedTask != null)
                    {
                        // Partner values are blended from jvCTask to jvTask. A coordinating robot
                        // receives them as its own increment. External units receive them through
                        // GetExtAxAnimationPathIncrement and then have their own axes picked out
                        // by logical axis.
                        double[] jvCTask_CTargetIpo = MathHelper.InterpolateArray(jvCTask, jvTask, (double)index / (double)(ipoMtrx.Count - 1));
                        double[] jvSegModified = null;
                        Matrix4 CAxMovedMtrx = ipoMtrx.ExecuteStep(index);

                        if (CoordinatedMechanism.MechanismType == MechanismType.Robot)
                        {
                            double[] jvUF = jvCTask_CTargetIpo;
                            jvSegModified = jvUF;
                            linCircAnimationSegment.AddMechanismPathIncrement(CoordinatedMechanism, jvSegModified);
                        }
                        else
                        {
                            //Needs the Extnernal MechUnit, not the Main Mechanism
                            MathHelper.GetExtAxAnimationPathIncrement(CoordinatedTask, jvCTask_CTargetIpo, linCircAnimationSegment);
                            ExternalAxisValues extAx2 = new ExternalAxisValues();
                            ExternalAxisValues.SetAxisValues(ref extAx2, jvCTask_CTargetIpo);
                            jvSegModified = extAx2.GetAxisValues(CoordinatedMechanicalUnit.GetLogicalAxis());
                        }

                        Matrix4 frameMatrix = Matrix4.Identity;
                        // If the unit's frame cannot be computed, matrix stays identity and the
                        // solve below targets that pose.
                        if (MathHelper.GetExtAxesToolFrame(CoordinatedMechanicalUnit, jvSegModified, out frameMatrix))
                        {
                            matrix = frameMatrix.Multiply(CAxMovedMtrx);
                        }
                    }
                    else if (CoordinatedMechanicalUnit != null)
                    {
                        Matrix4 CAxMovedMtrx = ipoMtrx.ExecuteStep(index);
                        ExternalAxisValues extAx2 = new ExternalAxisValues();
                        ExternalAxisValues.SetAxisValues(ref extAx2, extAxIpoValues);
                        double[] jvSegModified = extAx2.GetAxisValues(CoordinatedMechanicalUnit.GetLogicalAxis());
                        Matrix4 frameMatrix = Matrix4.Identity;
                        if (MathHelper.GetExtAxesToolFrame(CoordinatedMechanicalUnit, jvSegModified, out frameMatrix))
                        {
                            matrix = frameMatrix.Multiply(CAxMovedMtrx);
                        }
                    }
                    else
                    {
                        // robot_BaseMatrix is either task.Frame or the home-pose frame under a
                        // non-coordinated mover.
                        matrix = robot_BaseMatrix * ipoMtrx.ExecuteStep(index);
                    }

                    QualeLia.AdditionalTools.CKT_KinResult result;
                    try
                    {
						// An empty seed, meaning no start configuration from any source, stops
						// with a warning in the log and an incomplete segment.
						if (jv.Length == 0)
						{
							Logger.AddMessage(new LogMessage("Config Data not available, Set instruction configuration", LogMessageSeverity.Warning));
							linCircAnimationSegment.SegmentComplete = false;
							return linCircAnimationSegment;
						}

						// With a track, the solver gets the track's blended values picked by its
						// logical axes; otherwise it gets only the seed and the pose.
						if (otherMech != null)
                        {
                            ExternalAxisValues extAxTrack = new ExternalAxisValues();
                            ExternalAxisValues.SetAxisValues(ref extAxTrack, extAxIpoValues);
                            double[] jvTrack = extAxTrack.GetAxisValues(TaskMechanism.GetLogicalAxis());
                            result = await kin.KinInverseAsync(toolData, jv, jvTrack, matrix);
                        }
                        else
                        {
                            result = await kin.KinInverseAsync(toolData, jv, matrix);
                        }
                    }
                    catch
                    {
                        linCircAnimationSegment.SegmentComplete = false;
                        return linCircAnimationSegment;
                    }
                    // Each reachable step is appended and becomes the next seed, which keeps
                    // consecutive solutions near each other. For circles, the configuration at the
                    // first step past t = 0.49 is stored once for the circle point. The last
                    // step's configuration is stored for the end target.
                    if (IsReachable(kin.ParentMechanismRobot, result))
                    {
                        linCircAnimationSegment.AddMechanismPathIncrement(kin.ParentMechanismRobot, result.Joints);
                        jv = result.Joints;
                        if ((IsCirc) && (double)index / (double)(ipoMtrx.Count - 1) > 0.49)
                        {
                            IsCirc = false;
                            linCircAnimationSegment.TargetDataMidPoint.ConfigData = kin.ParentMechanismRobot.GetConfiguration(result.Joints);
                        }
                        else if (index == ipoMtrx.Count - 1)
                        {
                            linCircAnimationSegment.TargetDataToPoint.ConfigData = kin.ParentMechanismRobot.GetConfiguration(result.Joints);
                        }
                    }
                    else
                    {
                        // The first unreachable step ends the inner loop only, so a via move still
                        // runs its second pass.
                        linCircAnimationSegment.SegmentComplete = false;
                        break;
                    }
                    index = index + 1;
                    // ValueCount holds the number of steps solved so far in the current pass.
                    linCircAnimationSegment.ValueCount = index;
                }
                IndexStart = IndexStart + 1;
            }
            linCircAnimationSegment.EndPointReachable = true;
            return linCircAnimationSegment;
        }

        /// <summary>
        /// True when both arrays are non-null, non-empty and equal in length, and every pair
        /// differs by at most 0.5° expressed in radians (about 0.00873). Example: {0.100, 1.0} and
        /// {0.105, 1.0} match, while {0.100} and {0.110} do not.
        /// </summary>
        private static bool IsMatchingJointValueArrays(double[] array1, double[] array2)
        {
            if (array1 == null || array2 == null)
            {
                return false;
            }
            if (array1.Length != array2.Length || array1.Length == 0)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (System.Math.Abs(array1[i] - array2[i]) > 0.5 * (System.Math.PI / 180))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A result counts as reachable when its joints form a valid array and either lie inside
        /// the limits or still give a valid array after conversion to configuration data and back.
        /// </summary>
        private static bool IsReachable(Mechanism Mech, QualeLia.AdditionalTools.CKT_KinResult KinResult)
        {
            if (!MoveToHelper.IsValidJointArray(KinResult.Joints))
            {
                return false;
            }
            if (!KinResult.OutsideLimits)
            {
                return true;
            }
            if (MoveToHelper.IsValidJointArray(Mech.GetConfiguration(KinResult.Joints).GetJointValues()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Values of a coordinating mechanism at an instruction. Robots use the joint target's
        /// values or solve the robtarget; other mechanisms read the joint target's full
        /// external-axis array. With no instruction, robots give their present joints and other
        /// mechanisms give the task's present external-axis values.
        /// </summary>
        private static async Task<double[]> GetJointValuesForInstruction(RsTask task, Mechanism Mech, RsMoveInstruction MvInst)
        {
            double[] jointValues = null;
            if (MvInst != null)
            {
                RsJointTarget jointTarget = MvInst.GetToJointTarget();
                if (Mech.MechanismType == MechanismType.Robot)
                {
                    if (jointTarget != null)
                    {
                        jointValues = jointTarget.GetJointValues(Mech, true);
                    }
                    else
                    {
                        RsTarget target = MvInst.GetToTarget();
                        RsToolData tool = MvInst.GetToolData();
                        jointValues = await Mech.CalculateInverseKinematicsAsync(target, tool, true);
                    }
                }
                else
                {
                    jointValues = jointTarget.GetExternalAxes(true).GetAxisValues();
                }
            }
            else if (Mech.MechanismType == MechanismType.Robot)
            {
                jointValues = Mech.GetJointValues();
            }
            else
            {
                jointValues = MoveToHelper.GetPresentEaxValues(task);
            }
            return jointValues;
        }

        /// <summary>
        /// Variant of the linear/circular sampler for a task robot with an extra arm axis. Each
        /// step is solved by the mechanism's own inverse kinematics, with the extra value blended
        /// linearly from the start's axis a to the end's. A coordinated unit of another task
        /// follows a precomputed joint move between the two synchronized partners. Solutions must
        /// have seven joints, and a jump above π in the third joint ends the segment incomplete.
        /// Defaults are 5 mm and 5°.
        /// </summary>
        public static async Task<AnimationPathSegment> GetAnimationLinCircPathSegmentMultiAxesRobot(this RsMoveInstruction MvInstr, RsMoveInstruction StartInstruction, ConfigurationData StartConfigData, bool MainMechanism = false, double MaxDistIpoPos = 5, double MaxDistIpoOri = 5)
        {
            double MaxDistanceInterpolationPosition = MaxDistIpoPos / 1000;//convert from mm to m
            double MaxDistanceInterpolationOrientation = MaxDistIpoOri * (System.Math.PI / 180);//convert from degrees to radians

            int IpoSegCount = 1;

            List<RsTarget> targets = new List<RsTarget>();

            RsTask task = MvInstr.GetInternalParentOfType<RsTask>();
            Mechanism Mech = task.Mechanism; //Main Mechanism     
            RsToolData toolData = MvInstr.GetToolData();

            // Created without a motion type argument, unlike the segment in the other sampler.
            AnimationPathSegment linCircAnimationSegment = new AnimationPathSegment();
            if (StartInstruction == null)
            {
                return linCircAnimationSegment;
            }
            if (MainMechanism)
            {
                linCircAnimationSegment.MainMechanismName = Mech.Name;
            }
            RsTarget tEnd = MvInstr.GetToTarget();
            RsWorkObject wObjLin = MvInstr.GetWorkObject();

            linCircAnimationSegment.TargetDataToPoint = new AnimationSegmentTargetData(tEnd.UniqueId);

            // Unlike the other sampler, this one leaves MotionType unchanged for circles.
            if (MvInstr.GetMotionType() == MotionType.Circle)
            {
                RsTarget circPointTarget = MvInstr.GetCirTarget();
                targets.Add(circPointTarget);

                linCircAnimationSegment.TargetDataMidPoint = new AnimationSegmentTargetData(circPointTarget.UniqueId);
            }
            else
            {
                //Via PLotting not supported, so either via or none
                RsTarget Via = MvInstr.GetViaTarget();
                if (Via != null)
                {
                    targets.Add(Via);
                    IpoSegCount = 2;
                    linCircAnimationSegment.TargetDataMidPoint = new AnimationSegmentTargetData(Via.UniqueId);
                }
            }

            // coordinatedMove receives the partner's start and end values only when both this
            // instruction and the start instruction have synchronized partners in the coordinating
            // task.
            RsTask mechTask = null;
            RsMechanicalUnit UserFrameMech = GetUserFrameMechanicalUnit(MvInstr.GetWorkObject(), out mechTask);
            AnimationPathSegment coordinatedMove = new AnimationPathSegment(MotionType.AbsoluteJoint);
            if (UserFrameMech != null && mechTask != null)
            {
                int idx = 0;
                string SyncID = MvInstr.GetSyncIdentName(out idx);
                RsPathProcedure procCoord = mechTask.ActivePathProcedure;
                RsMoveInstruction coordInstr = procCoord.GetMultiMoveMoveInstruction(SyncID, idx);
                if (coordInstr != null)
                {
                    idx = 0;
                    // StartInstruction is known to be set here, as it is checked near the start
                    // of this method.
                    SyncID = StartInstruction.GetSyncIdentName(out idx);
                    RsMoveInstruction coordStartInstr = procCoord.GetMultiMoveMoveInstruction(SyncID, idx);
                    if (coordStartInstr != null)
                    {
                        coordinatedMove = await GetAnimatedJointMove(coordInstr, coordStartInstr);
                    }
                }
            }

            targets.Add(tEnd);

            // Solving goes through Mech directly; the solver object only supplies
            // ParentMechanismRobot, under which the increments are stored.
            QualeLia.AdditionalTools.CKT_KinSolver kin = new QualeLia.AdditionalTools.CKT_KinSolver(task.Mechanism);

            //Get mounting frame of Robot
            Matrix4 robot_BaseMatrix = task.Frame;

            //Get InitialjointValues
            double[] jv = StartConfigData.GetJointValues();

            //Get Ext Ax Values
            double[] extAxes = MoveToHelper.GetPresentEaxValues(task);

            Matrix4 StartMatrix = toolData.Frame.GlobalMatrix;
            Matrix4 EndMtrx = Matrix4.Identity;
            RsToolData StartToolData = toolData;

            // externalAxesA defaults to 0 and is replaced by the start's axis a value for
            // robtarget and joint-target starts. The end value comes from this instruction's
            // target.
            double externalAxesA = 0;
            double externalAxesAtarget = tEnd.RobTarget.GetExternalAxes(true).Eax_a;

            RsTarget st = StartInstruction.GetToTarget();
            RsJointTarget sjt = StartInstruction.GetToJointTarget();
            StartToolData = StartInstruction.GetToolData();

            if (st != null)
            {
                RsRobTarget targetStart = StartInstruction.GetToRobTarget();
                ExternalAxisValues exAx = targetStart.GetExternalAxes(true);
                externalAxesA = exAx.Eax_a;
                extAxes = exAx.GetAxisValues();

                StartMatrix = st.WorkObject.ObjectFrame.Matrix * st.Transform.Matrix;
                if (st.WorkObject.UserFrameProgrammed)
                {
                    StartMatrix = st.WorkObject.UserFrame.Matrix * StartMatrix;
                }

                // Start reachability and seed follow the same rules as in
                // GetAnimationLinCircPathSegment.
                if (StartInstruction.Reachable == ReachabilityState.Reachable)
                {
                    if (jv.Length == 0)
                    {
                        jv = targetStart.ConfigurationData.GetJointValues();
                    }
                    linCircAnimationSegment.StartPointReachable = true;
                }
                else
                {
                    double[] j_current = Mech.GetJointValues();
                    ConfigurationData Config = targetStart.ConfigurationData;          
                    double[] j_inst = Config.GetJointValues();

                    //First check if what's in the robtarget matches... if so, no difference between Instruction line and animaiton start
                    if (MathHelper.IsMatchingJointValueArrays(j_inst, j_current))
                    {
                        if (jv.Length == 0)
                        {
                            jv = targetStart.ConfigurationData.GetJointValues();
                        }
                        linCircAnimationSegment.StartPointReachable = true;
                    }
                    else
                    {
                        AnimationPoint StartPoint = await MathHelper.GetMechanismJointValues(StartInstruction);
                        if (StartPoint.JointValues != null && StartPoint.JointValues.Length > 0)
                        {
                            if (jv.Length == 0)
                            {
                                jv = StartPoint.JointValues;
                            }
                            linCircAnimationSegment.StartPointReachable = true;
                        }
                    }
                }
            }
            else if (sjt != null)
            {
                Matrix4 startMatrixTemp = sjt.GetGlobalMatrix();
                linCircAnimationSegment.StartPointReachable = startMatrixTemp.Translation.Length() > 0.001;

                ExternalAxisValues exAx = sjt.GetExternalAxes(true);
                externalAxesA = exAx.Eax_a;
                extAxes = exAx.GetAxisValues();

                Matrix4 startUFmatrix = startMatrixTemp.Multiply(toolData.Frame.Matrix);
                Matrix4 startFrame = Mech.Transform.GlobalMatrix.Inverse();
                StartMatrix = startFrame.Multiply(startUFmatrix);

                jv = sjt.GetJointValues(task.Mechanism, true);
            }
            else
            {
                return linCircAnimationSegment;
            }

            QualeLia.AdditionalTools.CKT_IPOMatrix ipoMtrx = null;
            double ArcLength = 0;
            RsTarget targetFrmt = targets[0];
            bool IsCirc = false;

            // Same circle, linear and via selection as in the other sampler.
            if (targets.Count == 2 && IpoSegCount == 1)
            {
                ipoMtrx = GetCircInterpolatedPathSegment(StartToolData, toolData, StartMatrix, targets[0], targets[1], MaxDistanceInterpolationPosition, MaxDistanceInterpolationOrientation, out ArcLength);
                targetFrmt = targets[1];
                IsCirc = true;
            }
            else
            {
                EndMtrx = targetFrmt.WorkObject.ObjectFrame.Matrix * targetFrmt.Transform.Matrix;
                if (targetFrmt.WorkObject.UserFrameProgrammed)
                {
                    EndMtrx = targetFrmt.WorkObject.UserFrame.Matrix * EndMtrx;
                }
                ipoMtrx = new QualeLia.AdditionalTools.CKT_IPOMatrix(StartToolData, toolData, StartMatrix, EndMtrx, MaxDistanceInterpolationPosition, MaxDistanceInterpolationOrientation);
                ArcLength = StartMatrix.Translation.Distance(EndMtrx.Translation);
            }
            ExternalAxisValues exAx2 = targetFrmt.RobTarget.GetExternalAxes(true);
            double[] extAxesTarget = exAx2.GetAxisValues();

            linCircAnimationSegment.SegmentLength = linCircAnimationSegment.SegmentLength + ArcLength;

            int IndexStart = 0;
            while (IndexStart < IpoSegCount)
            {
                if (IndexStart == 1)
                {
                    //instruction has via, no point on tool, build curve data + orientation/reposition/workobject changes, add target point, repeat
                    exAx2 = targetFrmt.RobTarget.GetExternalAxes(true);
                    extAxes = exAx2.GetAxisValues();

                    targetFrmt = targets[1];

                    exAx2 = targetFrmt.RobTarget.GetExternalAxes(true);
                    extAxesTarget = exAx2.GetAxisValues();

                    Matrix4 ToolFrame = targetFrmt.WorkObject.ObjectFrame.Matrix * targetFrmt.Transform.Matrix;
                    if (targetFrmt.WorkObject.UserFrameProgrammed)
                    {
                        ToolFrame = targetFrmt.WorkObject.UserFrame.Matrix * ToolFrame;
                    }
                    ipoMtrx = new QualeLia.AdditionalTools.CKT_IPOMatrix(toolData, toolData, EndMtrx, ToolFrame, MaxDistanceInterpolationPosition, MaxDistanceInterpolationOrientation);
                }

                int index = 0;

                while (index < ipoMtrx.Count)
                {
                    double t = (double)index / (double)(ipoMtrx.Count - 1);

                    double[] extAxIpoValues = MathHelper.InterpolateArray(extAxes, extAxesTarget, t);
                    MathHelper.GetExtAxAnimationPathIncrement(task, extAxIpoValues, linCircAnimationSegment); 
                    Matrix4 matrix = Matrix4.Identity;

                    if (wObjLin.RobotHold)
                    {
                        matrix = ipoMtrx.ExecuteStep(index);
                    }
                    else if (coordinatedMove.MechanismList.Count == 1)
                    {
                        // Exactly one mechanism in coordinatedMove means the partner move was
                        // found. Its first two arrays are blended at t, and the result both places
                        // the step pose and becomes the coordinating mechanism's increment.
                        Matrix4 CAxMovedMtrx = ipoMtrx.ExecuteStep(index);
                        double[] coordJointValues = MathHelper.InterpolateJointValuePair(coordinatedMove.MechanismList.Last(), t);
                        Matrix4 frameMatrix = Matrix4.Identity;
                        if (MathHelper.GetExtAxesToolFrame(UserFrameMech, coordJointValues, out frameMatrix))
                        {
                            matrix = frameMatrix.Multiply(CAxMovedMtrx);
                            linCircAnimationSegment.AddMechanismPathIncrement(mechTask.Mechanism, coordJointValues);
                        }
                    }
                    else
                    {
                        matrix = robot_BaseMatrix * ipoMtrx.ExecuteStep(index);
                    }

                    double[] result = null;
                    try
                    {
                        // Example: an extra axis going from 0.2 to 0.6 at t=0.25 gives 0.3.
                        double mechanicalExtAxis = GetInterpolatedValue(externalAxesA, externalAxesAtarget, t);
                        double[] extAxisValue = new double[1] { mechanicalExtAxis };
                        // The solve takes the pose in the robot's base frame and is seeded with
                        // the previous step's joints; an empty seed skips it and leaves result
                        // null.
                        Matrix4 poseInBase = Mech.Transform.GlobalMatrix.Inverse().Multiply(matrix);
                        if(jv.Length > 0)
                        {
                            result = await Mech.CalculateInverseKinematicsAsync(poseInBase, jv, extAxisValue, toolData.Frame.Matrix, false);
                        }
                    }
                    catch
                    {
                        linCircAnimationSegment.SegmentComplete = false;
                        return linCircAnimationSegment;
                    }

                    // Anything other than a seven-joint result, including a skipped solve, ends
                    // this pass and marks the segment incomplete.
                    if (result != null && result.Length == 7)
                    {
                        // Index 2 is the third joint. A change above π between successive steps,
                        // after the first step, ends the segment with an info log entry.
                        double internalAxisValueChange = System.Math.Abs(jv[2] - result[2]);
                        if (index > 0 && internalAxisValueChange > System.Math.PI)
                        {
                            linCircAnimationSegment.SegmentComplete = false;
                            ApplicationLogger.LogInfo("Step " + index + " internalAxisValueChange: " + internalAxisValueChange + " Axis flipped");
                            break;
                        }

                        linCircAnimationSegment.AddMechanismPathIncrement(kin.ParentMechanismRobot, result);
                        jv = result;
                        if ((IsCirc) && (double)index / (double)(ipoMtrx.Count - 1) > 0.49)
                        {
                            IsCirc = false;
                            linCircAnimationSegment.TargetDataMidPoint.ConfigData = Mech.GetConfiguration(result);
                        }
                        else if (index == ipoMtrx.Count - 1)
                        {
                            linCircAnimationSegment.TargetDataToPoint.ConfigData = Mech.GetConfiguration(result);
                        }
                    }
                    else
                    {
                        linCircAnimationSegment.SegmentComplete = false;
                        break;
                    }
                    index = index + 1;
                    linCircAnimationSegment.ValueCount = index;
                }
                IndexStart = IndexStart + 1;
            }
            linCircAnimationSegment.EndPointReachable = true;
            return linCircAnimationSegment;
        }

        /// <summary>
        /// Linear blend: t=0 gives Start and t=1 gives End.
        /// </summary>
        private static double GetInterpolatedValue(double Start, double End, double t)
        {
            return ((1 - t) * Start + t * End);
        }

        /// <summary>
        /// Builds the circular interpolator from the start frame through the circle point to the
        /// end, each frame built as object frame × target, times the user frame when programmed.
        /// SegmentLength is radius × (angle start→circle point + angle circle point→end) about the
        /// fitted centre, or 0 if the three points give no circle. Example: radius 0.1 with two 90°
        /// angles gives 0.1 × π ≈ 0.314.
        /// </summary>
        private static QualeLia.AdditionalTools.CKT_IPOMatrix GetCircInterpolatedPathSegment(RsToolData StartTool, RsToolData EndTool, Matrix4 StartMatrix, RsTarget Circ, RsTarget End, double LinIncrement, double AngIncrement,out double SegmentLength)
        {
            SegmentLength = 0;
            Matrix4 CircFrame = Circ.WorkObject.ObjectFrame.Matrix * Circ.Transform.Matrix;
            if (Circ.WorkObject.UserFrameProgrammed)
            {
                CircFrame = Circ.WorkObject.UserFrame.Matrix * CircFrame;
            }

            Matrix4 EndFrame = End.WorkObject.ObjectFrame.Matrix * End.Transform.Matrix;
            if (End.WorkObject.UserFrameProgrammed)
            {
                EndFrame = End.WorkObject.UserFrame.Matrix * EndFrame;
            }

            QualeLia.AdditionalTools.CKT_IPOMatrix ipoMtrx = new QualeLia.AdditionalTools.CKT_IPOMatrix(StartTool, EndTool, StartMatrix, CircFrame, EndFrame, LinIncrement, AngIncrement);

            double radius = 0;
            Vector3 center = new Vector3();
            Vector3 normalVector = new Vector3();

            if (MathFunctions.ThreePointCircle(StartMatrix.Translation, Circ.Transform.GlobalMatrix.Translation, End.Transform.GlobalMatrix.Translation, out radius, out center, out normalVector))
            {
                Vector3 cP1 = StartMatrix.Translation.Subtract(center);
                Vector3 cP2 = Circ.Transform.GlobalMatrix.Translation.Subtract(center);
                Vector3 cP3 = End.Transform.GlobalMatrix.Translation.Subtract(center);

                double angle1 = cP1.Angle(cP2);
                double angle2 = cP2.Angle(cP3);

                SegmentLength = radius * (angle1 + angle2);
            }

            return ipoMtrx;
        }

        /// <summary>
        /// Linear interpolator between a given start frame and the end target's world frame.
        /// SegmentLength is the straight distance between their origins.
        /// </summary>
        public static QualeLia.AdditionalTools.CKT_IPOMatrix GetLinInterpolatedPathSegment2(Matrix4 Start, RsTarget End, double LinIncrement, double AngIncrement, out double SegmentLength)
        {
            QualeLia.AdditionalTools.CKT_IPOMatrix ipoMtrx = new QualeLia.AdditionalTools.CKT_IPOMatrix(Start, End.Transform.GlobalMatrix, LinIncrement, AngIncrement);
            SegmentLength = Start.Translation.Distance(End.Transform.GlobalMatrix.Translation);
            return ipoMtrx;
        }

        /// <summary>
        /// Adds one increment with present joints for each active unit of the task other than the
        /// task robot itself; an external-kinematics task mechanism is still included. Conveyors,
        /// the named single-axis units and mechanisms with 7 or more active joints are left out.
        /// Always returns true.
        /// </summary>
        public static bool GetExtAxAnimationPathIncrement(RsTask task, AnimationPathSegment AnimationPathSegment)
        {
            RsMechanicalUnit[] mechUnits = MechanismHelper.GetMechanicalUnitsOfMode(task, MechanicalUnitActivationMode.On);
            for (int idx = 0; idx < mechUnits.Length; idx++)
            {
                RsMechanicalUnit exMech = mechUnits[idx];
                Mechanism mechanism = exMech.Mechanism;
                if (mechanism != null)
                {
                    if (!mechanism.Equals(task.Mechanism) || mechanism.MechanismType == MechanismType.ExternalKinematics)
                    {
                        if (!exMech.IsConveyor() && !IsMultiAxisRobotSingleAxis(exMech) && mechanism.NumActiveJoints < 7)
                        {
                            double[] jointValues = mechanism.GetJointValues();
                            AnimationPathSegment.AddMechanismPathIncrement(mechanism, jointValues);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Writes external-axis values into the present joint arrays of the task's active units and
        /// adds the results as increments. Logical axis numbers from 7 upward index
        /// externalAxisValues from 0, so logical axis 8 reads externalAxisValues[1]. Values equal
        /// to 9.0E+09 are skipped, and a unit is added only when at least one value was written.
        /// Always returns true.
        /// </summary>
        public static bool GetExtAxAnimationPathIncrement(RsTask task, double[] externalAxisValues, AnimationPathSegment AnimationPathSegment)
        {
            RsMechanicalUnit[] rsMechanicalUnits = MechanismHelper.GetMechanicalUnitsOfMode(task, MechanicalUnitActivationMode.On);
            for (int unitIndex = 0; unitIndex < rsMechanicalUnits.Length; unitIndex++)
            {
                RsMechanicalUnit CoordinatedMechanicalUnit = rsMechanicalUnits[unitIndex];
                if(CoordinatedMechanicalUnit != null)
                {
                    Mechanism mechanism = CoordinatedMechanicalUnit.Mechanism;
                    if (mechanism != null)
                    {
                        if (!CoordinatedMechanicalUnit.IsConveyor() && !IsMultiAxisRobotSingleAxis(CoordinatedMechanicalUnit) && mechanism.NumActiveJoints < 7)
                        {
                            int[] activeJoints = CoordinatedMechanicalUnit.GetLogicalAxis();
                            int[] driveModuleIndex = CoordinatedMechanicalUnit.GetMechanismJointIndex();
                            double[] ja = mechanism.GetJointValues();

                            bool AddValues = false;

                            // Logical axes and drive indices are walked in parallel up to the
                            // shorter list. Example: logical axes {7} with drive index {0} and
                            // external values {1.5, …} set ja[0]=1.5.
                            for (int i = 0; i < activeJoints.Length && i < driveModuleIndex.Length; i++)
                            {
                                if (activeJoints[i] >= 7 && externalAxisValues[activeJoints[i] - 7] != 9.0E+09 && driveModuleIndex[i] < ja.Length)
                                {
                                    AddValues = true;
                                    ja[driveModuleIndex[i]] = externalAxisValues[activeJoints[i] - 7];
                                }
                            }

                            if (AddValues)
                            {
                                AnimationPathSegment.AddMechanismPathIncrement(mechanism, ja);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True only for single-axis external units named ROB_1_7, ROB_L_7 or ROB_R_7; such units
        /// are left out of the external-axis increments.
        /// </summary>
        private static bool IsMultiAxisRobotSingleAxis(RsMechanicalUnit MechUnit)
        {
            if(MechUnit.MechanicalUnitType != MechanicalUnitType.ExternalAxisSingle)
            {
                return false;
            }
            if (MechUnit.Name == "ROB_1_7")
            {
                return true;
            }
            else if (MechUnit.Name == "ROB_L_7")
            {
                return true;
            }
            else if (MechUnit.Name == "ROB_R_7")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the mechanism that carries this one through a station attachment. The mechanism
        /// must sit directly under the station. The first attachment whose child is this mechanism
        /// yields its parent's parent if that is a Mechanism; otherwise the result is null.
        /// </summary>
        private static Mechanism GetNonCoordMechanismMover(Mechanism mechanism)
        {
            if (mechanism == null)
            {
                return null;
            }
            
            Station station = mechanism.Parent as Station;
            if (station == null)
            {
                return null;
            }
            
            foreach (Attachment attachment in station.Attachments)
            {
                if ((attachment != null) && (attachment.AttachmentChild != null) && (attachment.AttachmentParent != null) && attachment.AttachmentChild.Equals(mechanism))
                {
                    return attachment.AttachmentParent.Parent as Mechanism;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Returns the robot's world matrix as it would be with its carrying mechanism at home. The
        /// mover is set to home, the matrix is read, and the mover is set back to its saved joints,
        /// so these three steps must keep this order. With no home position, the present pose is
        /// read. Returns identity when the flag is false, for a null mechanism, or when there is no
        /// mover.
        /// </summary>
        private static Matrix4 GetNonCoordTaskFrame(Mechanism mechanism, bool NonCoordTrack)
        {
            if (!NonCoordTrack)
            {
                return Matrix4.Identity;
            }
            if (mechanism == null)
            {
                return Matrix4.Identity;
            }
            
            Mechanism mechanism2 = GetNonCoordMechanismMover(mechanism);
            if (mechanism2 == null)
            {
                return Matrix4.Identity;
            }
            
            double[] jointValues = mechanism2.GetJointValues();
            double[] homePosition = mechanism2.GetHomePosition();
 
            if(homePosition.Length > 0)
            {
                mechanism2.SetJointValues(homePosition, false);
            }
            Matrix4 globalMatrix = mechanism.Transform.GlobalMatrix;
            mechanism2.SetJointValues(jointValues, false);
            
            return globalMatrix;
        }

        /// <summary>
        /// Builds a frame at translation from two directions, then builds it again from the first
        /// result's own z and x axes. Callers pass a target's z axis and a desired x direction to
        /// re-orient the target about its origin.
        /// </summary>
        public static Matrix4 SpinAroundZVtoXV(Vector3 translation, Vector3 z1, Vector3 xv)
        {
            Matrix4 temp = Matrix4.FromTwoPointXZ(translation, translation.Add(z1), translation.Add(xv));
            Matrix4 final = Matrix4.FromTwoPointXZ(translation, translation.Add(new Vector3(temp.z)), translation.Add(new Vector3(temp.x)));

            return final;
        }

        /// <summary>
        /// Collects every target of the given instructions and passes them to
        /// SetTargetsToGravityPosition; a null or empty list does nothing.
        /// </summary>
        public static void SetTargetsToGravityPositionAction(List<RsMoveInstruction> Instructions, int gravityVector = 4)
        {
            List<RsTarget> tgts = new List<RsTarget>();
            if (Instructions != null && Instructions.Count > 0)
            {
                foreach (var item in Instructions)
                {
                    tgts.AddRange(item.GetAllTargets());
                }
                MathHelper.SetTargetsToGravityPosition(tgts, gravityVector);
            }
        }

        /// <summary>
        /// Computes external-axis values in degrees for each target from one axis of the target
        /// frame expressed in its object frame, and writes them for the unit that moves the work
        /// object. gravityVector selects the axis: 0 is +x, 1 is −x, 2 is +y, 3 is −y, 4 is +z and
        /// 5 is −z; other values skip the target. Errors are logged as one generic message.
        /// </summary>
        public static void SetTargetsToGravityPosition(List<RsTarget> tgts, int gravityVector = 4)
        {
            RsTarget tgt;
            // The first target's task is used for every target's unit lookup.
            RsTask task = tgts[0].GetInternalParentOfType<RsTask>();

            try
            {

                Vector3 v3 = new Vector3();
                Matrix4 translate;
                Matrix4 oMatrix;
                ExternalAxisValues extAx;

                RsMechanicalUnit mechUnit = null;

                bool FoundInOtherTask = false;
                bool MechUnitFound = false;

                int[] logicalAxis = null;

                double j1 = 0;
                double j2 = 0;

                bool IsCoordinated = false;

                for (int i = 0; i < tgts.Count; i++)
                {
                    tgt = tgts[i];

                    if (tgt.WorkObject != null)
                    {
                        if (!tgt.WorkObject.UserFrameProgrammed)
                        {
                            // The unit is resolved from the first target whose lookup succeeds
                            // with one or two logical axes. After that, MechUnitFound keeps it for
                            // all later targets, and failed lookups only skip their own target.
                            if (!MechUnitFound)
                            {
                                mechUnit = GetMechUnitByName(task, tgt.WorkObject.UserFrameMechanicalUnit, out FoundInOtherTask);

                                if (mechUnit == null) { continue; }

                                logicalAxis = mechUnit.GetLogicalAxis();
                                // The logical-axis count selects the formula: two axes get a tilt
                                // and a rotation, one axis gets a single angle, and any other
                                // count skips the target.
                                if (logicalAxis.Length == 2) //two axis alignment
                                {
                                    IsCoordinated = true;
                                }
                                else if (logicalAxis.Length == 1) //Robot Axis alignment
                                {

                                    // For a one-axis unit, the previous angle j1 starts at the
                                    // unit's present joint value converted from radians to
                                    // degrees, so the first target unwraps toward the present
                                    // pose. Two-axis units start both previous angles at 0.
                                    double[] jv = mechUnit.Mechanism.GetJointValues();
                                    int idx = mechUnit.GetActiveJoints()[0] - 1;
                                    j1 = (180.0f * (jv[idx] / System.Math.PI));
                                    IsCoordinated = false;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            MechUnitFound = true;
                            
                            translate = tgt.Transform.Matrix;
                            oMatrix = tgt.WorkObject.ObjectFrame.Matrix * translate;

                            // oMatrix is the object frame times the target's own matrix; its
                            // chosen axis becomes v3.
                            if (gravityVector == 0)
                            {
                                v3 = new Vector3(oMatrix.x);
                            }
                            else if (gravityVector == 1)
                            {
                                v3 = new Vector3(oMatrix.x);
                                v3 = -1 * v3;
                            }
                            else if (gravityVector == 2)
                            {
                                v3 = new Vector3(oMatrix.y);
                            }
                            else if (gravityVector == 3)
                            {
                                v3 = new Vector3(oMatrix.y);
                                v3 = -1 * v3;

                            }
                            else if (gravityVector == 4)
                            {
                                v3 = new Vector3(oMatrix.z);
                            }
                            else if (gravityVector == 5)
                            {
                                v3 = new Vector3(oMatrix.z);
                                v3 = -1 * v3;
                            }
                            else
                            {
                                continue;
                            }
                            double EAx_A = 0;
                            double EAx_B = 0;

                            // Two-axis case: tilt A = acos(−v.z) and rotation B = atan2(−v.x,
                            // −v.y). When the unit's first joint is negative, the tilt is negated
                            // and B uses atan2(v.x, v.y) instead. Example: v = (0, 0, −1) gives A
                            // = 0 and B = atan2(0, 0) = 0.
                            if (IsCoordinated)
                            {
                                if (mechUnit.Mechanism.GetJointValues()[0] >= 0)
                                {
                                    EAx_A = System.Math.Acos(-v3.z) * (180 / System.Math.PI);
                                    EAx_B = System.Math.Atan2(-v3.x, -v3.y) * (180 / System.Math.PI);
                                }
                                else
                                {
                                    EAx_A = -System.Math.Acos(-v3.z) * (180 / System.Math.PI);
                                    EAx_B = System.Math.Atan2(v3.x, v3.y) * (180 / System.Math.PI);
                                }
                            }
                            else
                            {
                                // One-axis case: A = atan2(v.y, −v.x). Example: v = (1, 0, 0)
                                // gives atan2(0, −1) = 180°.
                                EAx_A = System.Math.Atan2(v3.y, -v3.x) * (180 / System.Math.PI);
                            }

                            // Shifts by 360° until the value lies within ±180° of the previous
                            // one. Example: previous 170° and new −170° differ by −340, so the new
                            // value becomes 190°.
                            if (EAx_A - j1 > 180)
                            {
                                while (EAx_A - j1 > 180)
                                {
                                    EAx_A = EAx_A - 360.0f;
                                }
                            }
                            else if (EAx_A - j1 < -180)
                            {
                                while (EAx_A - j1 < -180)
                                {
                                    EAx_A = EAx_A + 360.0f;
                                }
                            }

                            if (EAx_B - j2 > 180)
                            {
                                while (EAx_B - j2 > 180)
                                {
                                    EAx_B = EAx_B - 360.0f;
                                }
                            }
                            else if (EAx_B - j2 < -180)
                            {
                                while (EAx_B - j2 < -180)
                                {
                                    EAx_B = EAx_B + 360.0f;
                                }
                            }


                            // The axes are read and written with the conversion flag off, so the
                            // degree values go into the robtarget unchanged.
                            extAx = tgt.RobTarget.GetExternalAxes(false);
                            if (IsCoordinated)
                            {
                                // Logical axis numbers 7 to 12 select Eax_a to Eax_f. A goes to
                                // the first logical axis and B to the second; numbers outside that
                                // range write nothing.
                                if (logicalAxis[0] == 7)
                                {
                                    extAx.Eax_a = EAx_A;
                                }
                                else if (logicalAxis[0] == 8)
                                {
                                    extAx.Eax_b = EAx_A;
                                }
                                else if (logicalAxis[0] == 9)
                                {
                                    extAx.Eax_c = EAx_A;
                                }
                                else if (logicalAxis[0] == 10)
                                {
                                    extAx.Eax_d = EAx_A;
                                }
                                else if (logicalAxis[0] == 11)
                                {
                                    extAx.Eax_e = EAx_A;
                                }
                                else if (logicalAxis[0] == 12)
                                {
                                    extAx.Eax_f = EAx_A;
                                }

                                if (logicalAxis[1] == 7)
                                {
                                    extAx.Eax_a = EAx_B;
                                }
                                else if (logicalAxis[1] == 8)
                                {
                                    extAx.Eax_b = EAx_B;
                                }
                                else if (logicalAxis[1] == 9)
                                {
                                    extAx.Eax_c = EAx_B;
                                }
                                else if (logicalAxis[1] == 10)
                                {
                                    extAx.Eax_d = EAx_B;
                                }
                                else if (logicalAxis[1] == 11)
                                {
                                    extAx.Eax_e = EAx_B;
                                }
                                else if (logicalAxis[1] == 12)
                                {
                                    extAx.Eax_f = EAx_B;
                                }
                            }
                            else
                            {
                                if (logicalAxis[0] == 7)
                                {
                                    extAx.Eax_a = EAx_A;
                                }
                                else if (logicalAxis[0] == 8)
                                {
                                    extAx.Eax_b = EAx_A;
                                }
                                else if (logicalAxis[0] == 9)
                                {
                                    extAx.Eax_c = EAx_A;
                                }
                                else if (logicalAxis[0] == 10)
                                {
                                    extAx.Eax_d = EAx_A;
                                }
                                else if (logicalAxis[0] == 11)
                                {
                                    extAx.Eax_e = EAx_A;
                                }
                                else if (logicalAxis[0] == 12)
                                {
                                    extAx.Eax_f = EAx_A;
                                }
                            }
                            tgt.RobTarget.SetExternalAxes(extAx, false);
                            // The written values become the reference for unwrapping the next
                            // target.
                            j1 = EAx_A;
                            j2 = EAx_B;
                        }
                    }
                }
            }
            catch
            {
                Logger.AddMessage("Error.");
            }
        }

        /// <summary>
        /// Applies ModPosExtAxesOnInstruction to each instruction; a null or empty list does
        /// nothing.
        /// </summary>
        public static void ModPosExtAxesOnInstructionList(List<RsMoveInstruction> Instructions, bool IncludeExtAxes, bool IncludeTrack)
        {
            if (Instructions != null && Instructions.Count > 0)
            {
                foreach (var item in Instructions)
                {
                    MathHelper.ModPosExtAxesOnInstruction(item, IncludeExtAxes, IncludeTrack);
                }
            }
        }

        /// <summary>
        /// Only instructions with a robtarget change; each of their targets receives the present
        /// external-axis values.
        /// </summary>
        public static void ModPosExtAxesOnInstruction(RsMoveInstruction Instruction, bool IncludeExtAxes, bool IncludeTrack)
        {
            if (Instruction.HasToRobTarget())
            {
                List<RsTarget> allTargets = Instruction.GetAllTargets();
                for(int i=0;i< allTargets.Count; i++)
                {
                    ModPosExtAxesOnTarget(allTargets[i], IncludeExtAxes, IncludeTrack);
                }
            }
        }

        /// <summary>
        /// Copies the present joint values of the task's active external units, and optionally of
        /// the robot's track, into the target's external axes. The target is written back only if
        /// something was copied. The track is excluded by name from the first pass, so only
        /// IncludeTrack controls it.
        /// </summary>
        public static void ModPosExtAxesOnTarget(RsTarget tgt, bool IncludeExtAxes, bool IncludeTrack)
        {
            bool UpdateExAx = false;
            ExternalAxisValues extAx = tgt.RobTarget.GetExternalAxes(true);
            RsTask task = tgt.GetInternalParentOfType<RsTask>();
            string TrackName = string.Empty;

            Matrix4 bF;
            Mechanism Track = task.Mechanism.GetTrackAndOffset(out bF);
            if (Track != null)
            {
                TrackName = Track.Name;
            }

            if (IncludeExtAxes)
            {
                RsMechanicalUnit[] exMechs = MechanismHelper.GetMechanicalUnitsOfMode(task, MechanicalUnitActivationMode.On);
                for(int i=0;i< exMechs.Length; i++)
                {
                    if(exMechs[i].Mechanism.Name != TrackName)
                    {
                        double[] maxJointValues = exMechs[i].Mechanism.GetJointValues();
                        int[] LogicalAxis = exMechs[i].GetLogicalAxis();
                        int[] ActiveJointIndex = exMechs[i].GetActiveJoints();
                        // When the joint array length differs from the logical-axis count, active
                        // joints are picked in order. Example: active joints {2,3} take values[1]
                        // and values[2].
                        if (maxJointValues.Length != LogicalAxis.Length)
                        {
                            double[] jv = new double[LogicalAxis.Length];
                            for (int k = 0; k < ActiveJointIndex.Length; k++)
                            {
                                jv[k] = maxJointValues[ActiveJointIndex[k] - 1];
                            }
                            ExternalAxisValues.SetAxisValues(ref extAx, jv, LogicalAxis);
                        }
                        else
                        {
                            ExternalAxisValues.SetAxisValues(ref extAx, maxJointValues, LogicalAxis);
                        }
                        UpdateExAx = true;
                    }
                }
            }
            
            if (IncludeTrack && Track != null)
            {
                RsMechanicalUnit[] exMechs = MechanismHelper.GetMechanicalUnits(Track);
                // The track is written only when it maps to exactly one mechanical unit.
                if (exMechs.Length == 1)
                {
                    double[] maxJointValuesTrack = Track.GetJointValues();
                    int[] LogicalAxisTrack = exMechs[0].GetLogicalAxis();
                    ExternalAxisValues.SetAxisValues(ref extAx, maxJointValuesTrack, LogicalAxisTrack);
                    UpdateExAx = true;
                }
            }

            if (UpdateExAx)
            {
                // The write uses the same conversion flag as the read at the top of the method.
                tgt.RobTarget.SetExternalAxes(extAx, true);
            }
        }

        /// <summary>
        /// Re-orients every target of the given instructions about its own z axis toward
        /// WorldX_Vector; a null or empty list does nothing.
        /// </summary>
        public static void ModPosTargetXVectOnInstructionList(List<RsMoveInstruction> Instructions, Vector3 WorldX_Vector)
        {
            if (Instructions != null && Instructions.Count > 0)
            {
                foreach (var item in Instructions)
                {
                    foreach(var target in item.GetAllTargets())
                    {
                        ModPosTargetXVect(target, WorldX_Vector);
                    }
                }
            }
        }

        /// <summary>
        /// For a programmed user frame or a robot-held work object, the world vector is used
        /// directly. Otherwise the vector is taken into the unit's frame at the target's
        /// external-axis values and back out through the unit's present frame, so x matches
        /// WorldX_Vector once the unit reaches those values. Without such a unit, or if a frame
        /// fails, the target stays unchanged. ConfigurationStatus is reset to None.
        /// </summary>
        private static void ModPosTargetXVect(RsTarget Target, Vector3 WorldX_Vector)
        {
            RsTask task = Target.GetInternalParentOfType<RsTask>();
            RsWorkObject wObj = Target.WorkObject;
            if (wObj.UserFrameProgrammed || wObj.RobotHold)
            {
                Vector3 z1 = new Vector3(Target.Transform.GlobalMatrix.z);
                Matrix4 pMatrix = Target.Transform.GlobalMatrix;
                Matrix4 mUpdatedSpin = SpinAroundZVtoXV(pMatrix.Translation, z1, WorldX_Vector);
                UpdateTargetFrame(Target, mUpdatedSpin, ConfigurationStatus.None);
            }
            else
            {
                bool FoundInOtherTask = false;
                RsMechanicalUnit UserFrameMechUnit = GetUserFrameMechanicalUnit(wObj, out FoundInOtherTask);
                if (UserFrameMechUnit != null)
                {
                    double[] extAxes = Target.RobTarget.GetExternalAxes(true).GetAxisValues(UserFrameMechUnit.GetLogicalAxis());

                    Matrix4 exAxMtrx = Matrix4.Identity;
                    if (MathHelper.GetExtAxesToolFrame(UserFrameMechUnit, extAxes, out exAxMtrx))
                    {
                        Matrix4 invExAxMtrx = exAxMtrx.Inverse();
                        Vector3 WorldStartLocalvVector = invExAxMtrx.MultiplyVector(WorldX_Vector);

                        Matrix4 startingExAxMtrx = Matrix4.Identity;
                        if (MathHelper.GetExtAxesToolFrame(UserFrameMechUnit, UserFrameMechUnit.Mechanism.GetJointValues(), out startingExAxMtrx))
                        {
                            Vector3 WorldStartAxisXvector = startingExAxMtrx.MultiplyVector(WorldStartLocalvVector);

                            Vector3 z1 = new Vector3(Target.Transform.GlobalMatrix.z);
                            Matrix4 pMatrix = Target.Transform.GlobalMatrix;

                            Matrix4 mUpdatedSpin = SpinAroundZVtoXV(pMatrix.Translation, z1, WorldStartAxisXvector);
                            UpdateTargetFrame(Target, mUpdatedSpin, ConfigurationStatus.None);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spins the start target so its x follows the active tool's x. Each later move target up
        /// to EndIndex then gets the start target's x carried through the coordinating unit's
        /// frames. Each spin is a separate undo step, and errors are swallowed.
        /// </summary>
        private static void ModPosSelectedTargetsTool_X(RsMoveInstruction StartInstruction, int EndIndex)
        {
            try
            {
                RsPathProcedure proc = StartInstruction.GetInternalParentOfType<RsPathProcedure>();

                RsTask task = proc.GetInternalParentOfType<RsTask>();
                RsTarget tStart = StartInstruction.GetToTarget();

                Matrix4 mTool0 = task.ActiveTool.Frame.GlobalMatrix;
                Vector3 translation2 = tStart.Transform.GlobalMatrix.Translation;
                Vector3 z = new Vector3(tStart.Transform.GlobalMatrix.z);
                Vector3 xv = new Vector3(mTool0.x);

                Matrix4 mUpdatedSpin = SpinAroundZVtoXV(translation2, z, xv);

                ProcessPacHelper.WithUndo("Spin " + tStart.Name, () => {
                    UpdateTargetFrame(tStart, mUpdatedSpin, ConfigurationStatus.None);
                });

                // Instructions are indexed directly in proc.Instructions from StartIndex+1 through
                // EndIndex inclusive; any whose display name is not RsMoveInstruction is skipped.
                int StartIndex = StartInstruction.GetPathMoveInstructionIndex();
                if (StartIndex < EndIndex)
                {
                    Vector3 localX = new Vector3(tStart.Transform.GlobalMatrix.x);

                    //MainMechanism Ext Ax
                    bool FoundInOtherTask = false;
                    RsMechanicalUnit UserFrameMechUnit = GetUserFrameMechanicalUnit(StartInstruction.GetWorkObject(), out FoundInOtherTask);

                    Matrix4 startingExAxMtrx = GetExtAxLastJointFrame(UserFrameMechUnit);
                    Matrix4 exAxMtrx;

                    for (int i = StartIndex + 1; i <= EndIndex; i++)
                    {
                        if (proc.Instructions[i].TypeDisplayName == "RsMoveInstruction")
                        {
                            RsMoveInstruction item2 = (RsMoveInstruction)proc.Instructions[i];
                            
                            RsTarget tgt = item2.GetToTarget();
                            // localX is taken into the unit's frame at the later target's axis
                            // values and back out through the present frame, mirroring
                            // ModPosTargetXVect.
                            exAxMtrx = GetExtAxLastJointFrame(UserFrameMechUnit, tgt.RobTarget.GetExternalAxes(true).GetAxisValues());
                            Matrix4 invExAxMtrx = exAxMtrx.Inverse();

                            Vector3 Start_mView_IncLocal = invExAxMtrx.MultiplyVector(localX);
                            Vector3 Start_mCpuTcp_X4 = startingExAxMtrx.MultiplyVector(Start_mView_IncLocal);

                            translation2 = tgt.Transform.GlobalMatrix.Translation;
                            Vector3 z2 = new Vector3(tgt.Transform.GlobalMatrix.z);

                            Matrix4 mUpdatedSpin2 = MathHelper.SpinAroundZVtoXV(translation2, z2, Start_mCpuTcp_X4);
                            ProcessPacHelper.WithUndo("Spin " + tgt.Name, () => {
                                UpdateTargetFrame(tgt, mUpdatedSpin2, ConfigurationStatus.None);
                            });
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets a target's world frame, configuration status and external axes; a null target is
        /// ignored. convertFromSIToRapidData is passed through to SetExternalAxes.
        /// </summary>
        public static void UpdateTargetFrame (RsTarget Target, Matrix4 frame, ExternalAxisValues ExtAx, ConfigurationStatus ConfigStatus, bool convertFromSIToRapidData)
        {
            if (Target == null) { return; }
            Target.Transform.GlobalMatrix = frame;
            Target.RobTarget.ConfigurationStatus = ConfigStatus;
            Target.RobTarget.SetExternalAxes(ExtAx, convertFromSIToRapidData);
        }

        /// <summary>
        /// Sets the world frame and configuration status only, leaving external axes untouched.
        /// </summary>
        public static void UpdateTargetFrame(RsTarget Target, Matrix4 frame, ConfigurationStatus ConfigStatus)
        {
            if (Target == null) { return; }
            Target.Transform.GlobalMatrix = frame;
            Target.RobTarget.ConfigurationStatus = ConfigStatus;
        }

        /// <summary>
        /// Finds the closest normal along a direction and using a specific offset to project onto the part
        /// </summary>
        /// <param name="stn">Station where the search will be made</param>
        /// <param name="ExcluedPartList">List of parts (UUID) to be excluded from the search</param>
        /// <param name="PointOnWire">Targets cartesian corrdinates relative to the World Object</param>
        /// <param name="NormalVector">original vector. Direction of the Vector is used for updated. Not the option used for searching for a hit on the part</param>
        /// <param name="PathTangent">Direction of the path (rate of change to get a tanget. Used to construct the coordinates</param>
        /// <param name="ProcessSide">1, or -1 to get the correct tilt angle for the search</param>
        /// <param name="PointOnSurface">Cartesian point of the intersection on the part within the search</param>
        /// <param name="UpdatedNormalVector">Extracted normal at the intersection</param>
        /// <param name="SearchLocationSearchFrame_Y">How far along Y to search for the intersection</param>
        /// <param name="ClosePart">Part that has been hit by the search can be passed out if cleared first and passed back in on return, such that it can be used to lookup the next point</param>
        /// <param name="SeamOpening">Opening for the seam to extend the search to hit the part, within the available Y. Set it to 0 if not required</param>
        /// <param name="color">Not used</param>
        /// <returns>False if no path computed</returns>
        public static bool GetUpdatedNormalVector(Station stn, List<string> ExcluedPartList, Vector3 PointOnWire, Vector3 NormalVector, Vector3 PathTangent, double ProcessSide, out Vector3 PointOnSurface, out Vector3 UpdatedNormalVector, double SearchLocationSearchFrame_Y, ref Part ClosePart, out double DistToSearchStart, double ProjectedDistToSearchStart, double SeamOpening, System.Drawing.Color color)
        {
            bool Updated = false;
            UpdatedNormalVector = NormalVector;
            PointOnSurface = PointOnWire;
            DistToSearchStart = ProjectedDistToSearchStart;

            try
            {
                //Generate Matrix locally
                Matrix4 mBase = Matrix4.FromTwoPointXZ(PointOnWire, PointOnWire.Add(PathTangent), PointOnWire.Add(NormalVector));
                
                // A positive SeamOpening tilts the search frame about its own x axis by
                // ProcessSide × SeamOpening.
                if (SeamOpening > 0)
                {
                    mBase.Rotate(mBase.Translation, new Vector3(mBase.x), ProcessSide * SeamOpening);
                }

                //Step 1: Get those 2 vectors
                double Y_offset_frame = 0.01;

                // The search line crosses the frame's z=0 plane at y =
                // min(SearchLocationSearchFrame_Y, 0.01) × ProcessSide and runs from z=+0.01 to
                // z=−0.01, tilted 20° in y. Example: Y=0.02 with side 1 gives a 0.01 offset, and
                // tan 20° × 0.01 ≈ 0.00364, so the line runs from (0, 0.01364, 0.01) to (0,
                // 0.00636, −0.01).
                double Y_IncFromZeroLocation = SearchLocationSearchFrame_Y > 0.01 ? 0.01 : SearchLocationSearchFrame_Y;
                Y_IncFromZeroLocation = Y_IncFromZeroLocation * ProcessSide;
                double Search1 = 20 * (System.Math.PI / 180);
                double YearchY1 = (Y_IncFromZeroLocation + ProcessSide * System.Math.Tan(Search1) * Y_offset_frame);
                double YearchY2 = (Y_IncFromZeroLocation + (-1.0) * ProcessSide * System.Math.Tan(Search1) * Y_offset_frame);

                Vector3 startSearch1 = new Vector3(0, YearchY1, Y_offset_frame);
                Vector3 endSearch1 = new Vector3(0, YearchY2, -Y_offset_frame);
                Vector3 hitPoint = new Vector3();
                Vector3 hitNormal = new Vector3();
                double DistToStart_MilliMeters = 0;

                // On a hit, the surface point, normal and measured distance replace the inputs.
                // Otherwise the inputs are returned unchanged and the result is false.
                if (GetNormalToSurfaceAlongVector(stn, ExcluedPartList, mBase.MultiplyPoint(startSearch1), mBase.MultiplyPoint(endSearch1), out hitPoint, out hitNormal, ref ClosePart, out DistToStart_MilliMeters, ProjectedDistToSearchStart))
                { 
                    PointOnSurface = hitPoint;
                    UpdatedNormalVector = hitNormal;
                    DistToSearchStart = DistToStart_MilliMeters;
                    Updated = true;
                }
            }
            catch
            {
                
            }
            return Updated;
        }

        /// <summary>
        /// Finds the closest normal along a direction and using a specific offset to project onto the part. Guaranteed to hit the part due to using a larger search volume
        /// </summary>
        /// <param name="stn">Station where the search will be made</param>
        /// <param name="ExcluedPartList">List of parts (UUID) to be excluded from the search</param>
        /// <param name="PointOnWire">Targets cartesian corrdinates relative to the World Object</param>
        /// <param name="PointerVector">original vector. Direction of the Vector is used for updated. Not the option used for searching for a hit on the part</param>
        /// <param name="PathTangent">Direction of the path (rate of change to get a tanget. Used to construct the coordinates</param>
        /// <param name="ProcessSide">1, or -1 to get the correct tilt angle for the search</param>
        /// <param name="PointOnSurface">Cartesian point of the intersection on the part within the search</param>
        /// <param name="NormalVector">Extracted normal at the intersection</param>
        /// <returns>False if no path computed</returns>
        public static bool GetBasePlateNormal(Station stn, List<string> ExcluedPartList, Vector3 PointOnWire, Vector3 PointerVector, Vector3 PathTangent, double ProcessSide, out Vector3 PointOnSurface, out Vector3 NormalVector)
        {
            bool Updated = false;
            NormalVector = PointerVector;
            PointOnSurface = PointOnWire;

            try
            {
                double PointerLength = PointerVector.Length();
                Matrix4 mBase = Matrix4.FromTwoPointXZ(PointOnWire, PointOnWire.Add(PathTangent), PointOnWire.Add(PointerVector));

                // TraceAngle holds a local y offset rather than an angle: one tenth of the pointer
                // length, with a floor of 0.002. Example: length 0.015 gives 0.002, and length
                // 0.05 gives 0.005.
                double TraceAngle = ((PointerVector.Length()) / 10.0) < 0.002 ? 0.002 : (PointerVector.Length() / 10.0);

                //Step 1: Get those 2 vectors
                Vector3 v3_3 = new Vector3(0, TraceAngle * ProcessSide, (PointerVector.Length()));
                // Each probe runs in local z from the pointer length above the wire point to 0.004
                // below it.
                Vector3 v3_4 = new Vector3(0, TraceAngle * ProcessSide, -4.0/1000.0);
                Vector3 hitPoint = new Vector3();
                Vector3 hitNormal = new Vector3();
                double DistToStart_MilliMeters = 0;

                // A fresh Part has no parent, so the search scans all parts instead of reusing a
                // cached one.
                Part foundPart = new Part();

                double ProjectedDistance = PointerVector.Length();

                if (GetNormalToSurfaceAlongVector(stn, ExcluedPartList, mBase.MultiplyPoint(v3_3), mBase.MultiplyPoint(v3_4), out hitPoint, out hitNormal, ref foundPart, out DistToStart_MilliMeters, ProjectedDistance))
                {
                    //Step 2
                    ProjectedDistance = DistToStart_MilliMeters;

                    v3_3 = new Vector3(0, TraceAngle * 2 * ProcessSide, (PointerVector.Length()));
                    v3_4 = new Vector3(0, TraceAngle * 2 * ProcessSide, -4.0 / 1000.0);
                    Vector3 hitPoint2 = new Vector3();
                    Vector3 hitNormal2 = new Vector3();
                    if (GetNormalToSurfaceAlongVector(stn, ExcluedPartList, mBase.MultiplyPoint(v3_3), mBase.MultiplyPoint(v3_4), out hitPoint2, out hitNormal2, ref foundPart, out DistToStart_MilliMeters, ProjectedDistance))
                    {
                        // The second probe uses twice the offset. If its normal differs from the
                        // first by an angle above 0.1, the second hit is used; otherwise the first
                        // is kept.
                        if (hitNormal.Angle(hitNormal2) > 0.1)
                        {
                            PointOnSurface = hitPoint2;
                            NormalVector = hitNormal2;
                        }
                        else
                        {
                            PointOnSurface = hitPoint;
                            NormalVector = hitNormal;
                        }
                    }
                    else
                    {
                        PointOnSurface = hitPoint;
                        NormalVector = hitNormal;
                    }

                    Updated = true;
                }
            }
            catch
            {
                
            }
            return Updated;
        }

        private static bool IsPartVisible(Part part)
        {
            bool PartVisible = part.Visible;
            if (!PartVisible)
            {
                return PartVisible;
            }
            // A part counts as hidden when any of its group ancestors is hidden.
            foreach (ProjectObject o in part.GetAllParents(false))
            {
                if (o.TypeDisplayName == "Group")
                {
                    PartVisible = PartVisible && ((GraphicComponent)o).Visible;
                }
            }
            return PartVisible;
        }

        /// <summary>
        /// Casts a ray from Start toward End and returns the surface point and normal at the
        /// closest hit. A FoundPart with a parent is tried first and kept only if its hit lies
        /// within 0.002 of ProjectedDistToSearchStart. Otherwise it becomes an empty Part, and
        /// every visible, non-excluded part with geometry is searched, counting only hits nearer
        /// than End. False means no part was found or no normal was obtained.
        /// </summary>
        private static bool GetNormalToSurfaceAlongVector(Station Stn, List<string> ExcluedPartList, Vector3 Start, Vector3 End, out Vector3 HitPoint, out Vector3 HitNormal, ref Part FoundPart, out double DistToSearchStart, double ProjectedDistToSearchStart)
        {
            bool FoundHit = false;
            DistToSearchStart = ProjectedDistToSearchStart;
            double MinDist = Double.MaxValue;

            Vector3 searchMagnitude = End.Subtract(Start);
            Vector3 searchDirection = searchMagnitude.Normalized();
            Vector3 hitPoint = Start;
            // HitNormal and HitPoint both start as Start, so they hold the start point whenever no
            // normal is found.
            HitNormal = Start;
            HitPoint = Start;
            Face face = new Face();
            Vector3 hitPt1 = new Vector3();

            if (FoundPart.Parent != null)
            {
                if (FoundPart.IntersectRay(Start, searchDirection, out hitPt1, out face))
                {
                    hitPoint = hitPt1;
                    DistToSearchStart = Start.Distance(hitPt1);
                    // Example: projected 0.010 and measured 0.0135 differ by 0.0035, which exceeds
                    // 0.002, so the cached part is dropped and the full search runs.
                    if (System.Math.Abs(DistToSearchStart - ProjectedDistToSearchStart) > 0.002)
                    {
                        FoundPart = new Part();
                    }
                }
                else
                {
                    FoundPart = new Part();
                }
            }
            

            Face face2 = new Face();
            Vector3 hitPt2 = new Vector3();
            
            if (FoundPart.Parent == null)
            {
                foreach (Part item in Stn.FindGraphicComponentsByType(typeof(Part)))
                {
                    if (item.HasGeometry)
                    {
                        if (IsPartVisible(item) && !ExcluedPartList.Contains(item.UniqueId))
                        {
                            if (item.IntersectRay(Start, searchDirection, out hitPt2, out face2))
                            {
                                if (Start.Distance(hitPt2) < MinDist && (Start.Distance(hitPt2)) < Start.Distance(End))
                                {
                                    MinDist = Start.Distance(hitPt2);
                                    DistToSearchStart = MinDist;
                                    FoundPart = item;
                                    hitPoint = hitPt2;
                                }
                            }
                        }
                    }
                }
            }

            Face face3 = new Face();
            if (FoundPart.Parent != null)
            {
                if (FoundPart.HasGeometry)
                {
                    FoundHit = FoundPart.TryGetNormalToSurface(hitPoint, out HitPoint, out HitNormal, out face3);
                }
            }
            return FoundHit;
        }

        /// <summary>
        /// Returns the synchronized partner instruction in the other task that moves this
        /// instruction's user frame, found by sync identifier and index in that task's active path
        /// procedure. Returns null for a null instruction, no coordinating unit, a unit in the same
        /// task, or no partner.
        /// </summary>
        public static RsMoveInstruction GetCoordRsMoveInstruction(RsMoveInstruction mvInstr)
        {
            if (mvInstr == null)
            {
                return null;
            }

            RsTask CoordinatedTask = null;
            RsMechanicalUnit CoordMechUnit = GetUserFrameMechanicalUnit(mvInstr.GetWorkObject(), out CoordinatedTask);
            if (CoordMechUnit != null)
            {
                if (CoordinatedTask != null)
                {
                    int idx = 0;
                    string SyncID = mvInstr.GetSyncIdentName(out idx);

                    RsMoveInstruction instr = CoordinatedTask.ActivePathProcedure.GetMultiMoveMoveInstruction(SyncID, idx);

                    if (instr != null)
                    {
                        return instr;
                    }
                }
            }
            return null;
        }
    }
}
