/*
 * Moves simulated mechanisms to the positions programmed in move instructions and keeps the
 * targets' configuration data in step with what the motion produced. MoveToInstruction builds
 * animation path segments from the previous move instruction to the selected one and adds matching
 * segments for synchronized tasks. It first joint-moves every mechanism to its segment start, then
 * plays the animation and writes the reached configuration back under undo. JumpToMoveAsync and
 * MoveToCircLinAsync step a mechanism through interpolated joint values or Cartesian frames,
 * moving the active external axes alongside each step and recording robot steps in
 * MoveToSegmentRecorder.Steps. TryMoveTaskRobotToPosition solves a free world position, falling
 * back to a temporary target, a configuration search and a track move; the remaining helpers
 * interpolate joint arrays, convert external-axis units, validate configuration chains and build
 * tube display points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using RobotStudio.API.Internal;


namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    /// <summary>
    /// Holds no fields; the shared state is the station itself (Station.ActiveStation, mechanism
    /// joint values, target data) and the MoveToSegmentRecorder.Steps list that the stepping loops
    /// append to.
    /// </summary>
    public static class MoveToHelper
    {
        /// <summary>
        /// Move to Jump instruction.
        /// </summary>

        public static async Task<SegmentMoveResult> MoveToInstruction(RsMoveInstruction mv, System.Threading.CancellationToken Token, int AnimationSpeed, bool MoveFromPresentLocation, bool UpdateController = false, double AnimationPointStart =0, bool VrMode = false)
        {
            // Result starts as an empty SegmentMoveResult and is replaced once the mechanism type
            // is known; because the catch only logs, an exception part way returns whatever Result
            // held when it occurred.
            SegmentMoveResult Result = new SegmentMoveResult();
            List<AnimationPathSegment> segmentList = new List<AnimationPathSegment>();
            try
            {

                // The task owning the instruction supplies the mechanism, and the mechanism type
                // picks the robot or external-unit branch; any other type builds no segment and
                // leaves segmentList empty.
                RsTask task = mv.GetInternalParentOfType<RsTask>();
                RsMoveInstruction mvBefore = null;
                // With MoveFromPresentLocation set, mvBefore stays null, so no path from the
                // previous point is built; the robot branch then depends on the reachability check
                // further down, and the external branch takes its null case, which reports
                // MovedFromPresentLocation.
                if (MoveFromPresentLocation == false)
                {
                    mvBefore = mv.GetPriorMoveInstruction();
                }
                // Names of the tasks moving synchronously with mv; AddSegmentsFromOtherTasks only
                // produces segments when this list holds two or more names.
                List<string> syncTaskList = await mv.GetSyncTasksList();
                AnimationPathSegment mainSegment = new AnimationPathSegment();

                if (task.Mechanism.MechanismType == MechanismType.Robot)
                {
                    Result = new SegmentMoveResult(mvBefore, mv);

                    
                    if (mvBefore != null)
                    {
                        Result.StartPointDisplayName = mvBefore.DisplayName;
                        // Joint motion, or a move whose destination is a joint target rather than
                        // a robtarget, is animated as a joint interpolation from mvBefore and the
                        // end motion type is reported as Joint.
                        if (mv.GetMotionType() == MotionType.Joint || mv.HasToRobTarget() == false)
                        {
                            mainSegment = await MathHelper.GetAnimatedJointMove(mv, mvBefore);
                            segmentList.Add(mainSegment);
                            List<AnimationPathSegment> segm = await AddSegmentsFromOtherTasks(mv, mvBefore, syncTaskList);
                            if (segm.Count > 0)
                            {
                                segmentList.AddRange(segm);
                            }
                            Result.MoveToResultEnd.MotionType = MotionType.Joint;
                        }
                        else
                        {
                            
           
                            // Unreachable instructions get all their robtargets marked
                            // CouldNotSolve inside an undo step before the path is computed; a
                            // successful run later can overwrite that status through
                            // UpdateTargetConfigurations.
                            if(mv.Reachable != ReachabilityState.Reachable)
                            {
                                ProcessPacHelper.WithUndo("Updated configuration status: " + mv.Name, () => SetAllTargetsConfigurationStatus(mv, ConfigurationStatus.CouldNotSolve));
                            }
                            if (task.Mechanism.MultiAxisRobot)
                            {
                                mainSegment = await MathHelper.GetAnimationLinCircPathSegmentMultiAxesRobot(mv, mvBefore, new ConfigurationData(), true, 5, 5);
                            }
                            else
                            {
                                mainSegment = await MathHelper.GetAnimationLinCircPathSegment(mv, mvBefore, new ConfigurationData(), true);
                            }

                            // A segment with one value or none is left out of segmentList, and the
                            // synchronized tasks' segments are then not collected either;
                            // mainSegment itself still drives the reachability and completion
                            // checks below.
                            if(mainSegment.ValueCount > 1)
                            {
                                segmentList.Add(mainSegment);
                                List<AnimationPathSegment> segm = await AddSegmentsFromOtherTasks(mv, mvBefore, syncTaskList);
                                if(segm.Count > 0)
                                {
                                    segmentList.AddRange(segm);
                                }
                            }

                        }
                    }

                    // The fallback discards every segment collected so far, sets
                    // MovedFromPresentLocation and reports a Joint end motion; synchronized tasks
                    // are then asked for segments with null as their start instruction.
                    if (mainSegment.StartPointReachable == false)
                    {
                        // if Move before not reachable try to move from present location
                       mainSegment = await MathHelper.GetAnimatedJointMove(mv);
                       // SegmentComplete is forced to true so that the completion check after the
                       // animation depends only on whether the animation itself finished.
                       mainSegment.SegmentComplete = true;
                       segmentList.Clear();
                       segmentList.Add(mainSegment);
                        Result.MovedFromPresentLocation = true;
                        Result.MoveToResultEnd.MotionType = MotionType.Joint;
                        List<AnimationPathSegment> segm = await AddSegmentsFromOtherTasks(mv, null, syncTaskList);
                        if (segm.Count > 0)
                        {
                            segmentList.AddRange(segm);
                        }
                    }

                }
                else if (task.Mechanism.MechanismType == MechanismType.ExternalMechanicalUnit)
                {
                   
                        // External units only build a segment from mvBefore when
                        // AnimationPointStart is 0; with a non-zero start point mainSegment and
                        // segmentList stay as created above.
                        if (mvBefore != null)
                        {
                            Result = new SegmentMoveResult(mvBefore, mv);
                            if(AnimationPointStart == 0)
                            {
                                mainSegment = MathHelper.GetExternalAxesAnimationJointPathSegment(mv, mvBefore);
                            // Reachability flags are set by hand because the external-axes builder
                            // is only checked for SegmentComplete here; without them the animation
                            // gated on StartPointReachable and EndPointReachable below would be
                            // skipped.
                            if (mainSegment.SegmentComplete)
                            {
                                mainSegment.StartPointReachable = true;
                                mainSegment.EndPointReachable = true;
                                segmentList.Clear();
                                segmentList.Add(mainSegment);
                                Result.MovedFromPresentLocation = false;
                                Result.MoveToResultEnd.MotionType = MotionType.Joint;
                                List<AnimationPathSegment> segm = await AddSegmentsFromOtherTasks(mv, mvBefore, syncTaskList);
                                if (segm.Count > 0)
                                {
                                    segmentList.AddRange(segm);
                                }
                            }
                            }                          
                        }
                        else
                        {
                            // No previous move: the segment is built with a null start and the
                            // result reports MovedFromPresentLocation.
                            Result = new SegmentMoveResult(null, mv);

                            mainSegment = MathHelper.GetExternalAxesAnimationJointPathSegment(mv, null);
                            if (mainSegment.SegmentComplete)
                            {
                            mainSegment.StartPointReachable = true;
                            mainSegment.EndPointReachable = true;
                            segmentList.Clear();
                                segmentList.Add(mainSegment);
                                Result.MovedFromPresentLocation = true;
                                Result.MoveToResultEnd.MotionType = MotionType.Joint;
                                List<AnimationPathSegment> segm = await AddSegmentsFromOtherTasks(mv, null, syncTaskList);
                                if (segm.Count > 0)
                                {
                                    segmentList.AddRange(segm);
                                }
                            }
                        }

                }

                // One animation object carries the main segment and all synchronized segments, so
                // they run in the same Run call at AnimationSpeed.
                PpLinearCircSegmentAnimation animation = new PpLinearCircSegmentAnimation(AnimationSpeed, VrMode);
                ;
                if (segmentList.Count > 0)
                {
                    animation.AddSegments(segmentList);
                }          

                // Nothing moves unless the main segment's start is reachable; an
                // AnimationPointStart above zero resumes the animation from that point instead of
                // first jumping the mechanisms to the segment starts.
                if (mainSegment.StartPointReachable == true)
                {

                    if(AnimationPointStart > 0)
                    {
                        animation.SetAnimationStartPoint(AnimationPointStart);
                    }
                    else
                    {
                         if (segmentList.Count > 0)
                        {
                            // Before animating, each mechanism in segmentList is joint-moved to
                            // the start of its segment, so the path animation begins at the path's
                            // first point rather than wherever the mechanism was standing.
                            Result.MoveToResultStart = await JointMoveMechanismsToStartPosition(segmentList, VrMode);
                        }
                    }
                   

                    if (mainSegment.EndPointReachable == true)
                    {
                            // MoveToResultEnd is only replaced by the animation result when the
                            // end is reachable; otherwise it keeps the value it held before, which
                            // the check below then evaluates.
                            Result.MoveToResultEnd = await animation.Run(Token, UpdateController);
                    }
                 }


                // Configuration data is written back only when the animation finished and the
                // segment was complete; any other outcome sets MoveFailed and NoSolution.
                if (Result.MoveToResultEnd.Complete == true && mainSegment.SegmentComplete == true)
                {

                    // The write and its undo step happen only when
                    // ConfigurationAndOrStatusNeedToBeUpdated reports a difference between the
                    // target and the reached configuration with status Solved.
                    if (mv.ConfigurationAndOrStatusNeedToBeUpdated(Result.MoveToResultEnd.ConfigData, ConfigurationStatus.Solved))
                    {
                        if (task.Mechanism.MultiAxisRobot)
                        {
                            // For multi-axis robots the arm angle is read after the animation, so
                            // it belongs to the reached pose, and is stored in the first external
                            // axis of each updated target.
                            double armAngle = GetPresentMultiAxisRobotArmAngle(task.Mechanism);
                            ProcessPacHelper.WithUndo("Updated configuration: " + Result.ToPointDisplayName, () => UpdateTargetConfigurations(mv, mainSegment,armAngle));
                        }
                        else
                        {
                            ProcessPacHelper.WithUndo("Updated configuration: " + Result.ToPointDisplayName, () => UpdateTargetConfigurations(mv, mainSegment));
                        }
                    }
                }
                else
                {
                    Result.MoveToResultEnd.MoveFailed = true;
                    Result.MoveToResultEnd.NoSolution = true;
                }


            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so callers can only learn about a failure
                // through the fields of the returned result.
                DRAVEVIO.Robotics.RobotStudio.Diagnostics.ApplicationLogger.LogException("MoveToHelper.MoveToInstruction", ex);
            }
            return Result;

        }

      

        /// <summary>
        /// Returns the present arm angle of a multi-axis robot in degrees, converted with RadToDeg
        /// from the value GetArmPlaneInfo reports; a mechanism that is not multi-axis, or a failed
        /// query, gives 0, which cannot be told apart from a real zero angle.
        /// </summary>
        public static double GetPresentMultiAxisRobotArmAngle(DRAVEVIO.Robotics.RobotStudio.Stations.Mechanism mech)
        {
            if (!mech.MultiAxisRobot)
            {
                return 0;
            }

            // The matrices, joint angle and configuration exist only to satisfy GetArmPlaneInfo's
            // ref parameters; only armAngle is read afterwards.
            Matrix4 ArmTrackPointModel = new Matrix4();
            Matrix4 ArmTrackPointWorld = new Matrix4();
            double armAngle = 0;
            double jointAngle = 0;
            int configuration = 0;
            if (ControllerHelper.GetArmPlaneInfo(mech, ref ArmTrackPointModel, ref ArmTrackPointWorld, ref armAngle, ref jointAngle, ref configuration))
            {
                return Math.Globals.RadToDeg(armAngle);
            }
            return 0;
        }


        /// <summary>
        /// For each segment, takes the joint segment returned by
        /// GetJointSegmentPresentToSelected(0), copies the mechanism name so the animation
        /// attributes it to the same mechanism, and runs all of them together at speed setting 10
        /// with Run(false); the result becomes Result.MoveToResultStart.
        /// </summary>
        private static async Task<MoveToResult> JointMoveMechanismsToStartPosition(List<AnimationPathSegment> SegmentList, bool VrMode)
        {
            List<AnimationPathSegment> SegmentListStart = new List<AnimationPathSegment>();
            foreach (AnimationPathSegment  pathSegment in SegmentList)
            {
                AnimationPathSegment startJPathSegment = pathSegment.GetJointSegmentPresentToSelected(0);
                startJPathSegment.MainMechanismName = pathSegment.MainMechanismName;
                SegmentListStart.Add(startJPathSegment);
            }

            //create the class PpLinearCircSegmentAnimation
            PpLinearCircSegmentAnimation animationStart = new PpLinearCircSegmentAnimation(10, VrMode);
            //add the path segments
            animationStart.AddSegments(SegmentListStart);
            //carry out the animation
            return await animationStart.Run(false);
        }

        



        /// <summary>
        /// Collects path segments for the other tasks of a synchronized move so they run alongside
        /// the main one. Each other task contributes at most one segment, built from its
        /// instruction with the same sync identifier; with fewer than two synchronized tasks the
        /// list comes back empty.
        /// </summary>
        private static async Task<List<AnimationPathSegment>> AddSegmentsFromOtherTasks(RsMoveInstruction MvInstrction, RsMoveInstruction StartMvInstrction, List<string> TaskList)
        {
            List<AnimationPathSegment> newSegments = new List<AnimationPathSegment>();

            if (TaskList.Count < 2)
            {
                return newSegments;
            }

            RsTask utask = null;
            // utask is the task returned for the instruction's work object user frame; its name is
            // excluded in the loop below together with the instruction's own task.
            MathHelper.GetUserFrameMechanicalUnit(MvInstrction.GetWorkObject(), out utask);
            string coordTaskName = string.Empty;
            if (utask != null)
            {
                coordTaskName = utask.Name;
            }


            RsTask task = MvInstrction.GetInternalParentOfType<RsTask>();
            foreach (string tn in TaskList)
            {
                if (coordTaskName == tn) // skip if the user frame is moving
                {
                    continue;
                }
                if (task.Name == tn)
                {
                    continue;
                }

                // Finds the instruction in task tn that carries the same sync identifier and
                // instruction count as the main instruction; null means this task has no partner
                // and it is passed over.
                RsMoveInstruction MovInstr = GetSyncedInstruction(MvInstrction, tn);

                if(MovInstr != null)
                {
                    RsTask Task = MovInstr.GetInternalParentOfType<RsTask>();
               

                    AnimationPathSegment segmentToAdd = null;
                    RsMoveInstruction PriorMoveInstruction = MovInstr.GetPriorMoveInstruction();

                    RsMoveInstruction MoveInstrction = null;


                    // A start instruction is looked up only when both the main move and the
                    // partner have a previous move; MoveInstrction is kept only if it equals the
                    // partner's own previous move, otherwise it is set to null and the partner's
                    // segment is built without a start.
                    if (StartMvInstrction != null && PriorMoveInstruction != null)
                    {
                        MoveInstrction = GetSyncedInstruction(StartMvInstrction, tn);
                  

                        Boolean sameAlreadyPlayed = PriorMoveInstruction.Equals(MoveInstrction);
                        if (MoveInstrction != null && sameAlreadyPlayed == false)
                        {
                            MoveInstrction = null; // has already been played
                        }

                    }
                    


                    // Robot partners: joint motion or no start gives a joint segment; linear or
                    // circular motion uses the multi-axis builder, the Cartesian builder when the
                    // partner's work object has a programmed user frame, and otherwise a joint
                    // segment. The builders get false where MoveToInstruction passes true for the
                    // main segment.
                    if (Task.Mechanism.MechanismType == MechanismType.Robot )
                    {
                        if (MovInstr.GetMotionType() == MotionType.Joint || MoveInstrction == null)
                        {
                            segmentToAdd = await MathHelper.GetAnimationJointPathSegment(MovInstr, MoveInstrction);
                        }
                        else
                        {
                            if (Task.Mechanism.MultiAxisRobot)
                            {
                                segmentToAdd = await MathHelper.GetAnimationLinCircPathSegmentMultiAxesRobot(MovInstr, MoveInstrction, new ConfigurationData(), false, 5, 5);
                            }
                            else
                            {
                               
                                
                                if (MovInstr.GetWorkObject().UserFrameProgrammed)                                
                                {
                                    segmentToAdd = await MathHelper.GetAnimationLinCircPathSegment(MovInstr, MoveInstrction, new ConfigurationData(), false);
                                }
                                else
                                {
                                    segmentToAdd = await MathHelper.GetAnimationJointPathSegment(MovInstr, MoveInstrction);
                                }
                            }
                        }
                    }
                    else if (Task.Mechanism.MechanismType == MechanismType.ExternalMechanicalUnit)
                    {
                        segmentToAdd = MathHelper.GetExternalAxesAnimationJointPathSegment(MovInstr, MoveInstrction);
                    }
                    // Incomplete segments are dropped, so a partner whose motion cannot be
                    // computed is simply not animated.
                    if (segmentToAdd.SegmentComplete)
                    {
                        newSegments.Add(segmentToAdd);
                    }

                }




            }
            return newSegments;

        }

        /// <summary>
        /// Looks up the counterpart of MvInstruction in the named task of the same controller,
        /// using the sync identifier and the instruction count that GetSyncIdentName returns with
        /// it. An empty identifier, a name matching no other task, or a missing counterpart all
        /// give null; the instruction's own task is never searched even if its name is passed.
        /// </summary>
        private static RsMoveInstruction GetSyncedInstruction(RsMoveInstruction MvInstruction, string TaskName)
        {
            RsMoveInstruction MovInstr = null;
            int ptInstrCount = 0;
            string syncIdent = MvInstruction.GetSyncIdentName(out ptInstrCount);
            if (syncIdent.Length > 0)
            {
                RsTask task = MvInstruction.GetInternalParentOfType<RsTask>();                        
                RsIrc5Controller ic5 =  task.GetInternalParentOfType<RsIrc5Controller>();

                foreach (RsTask ctask in ic5.Tasks)
                {
                    if (ctask.Equals(task))
                    {
                        continue;
                    }
                    if (ctask.Name != TaskName)
                    {
                        continue;
                    }
                    // The first other task with the requested name ends the search, whether or not
                    // it holds a matching instruction.
                    MovInstr = ctask.ActivePathProcedure.GetMultiMoveMoveInstruction(syncIdent, ptInstrCount);
                    break;

                }
            }
            return MovInstr;


        }  
        
        /// <summary>
        /// Returns five settings built from the integers 1 to 5 in ascending order; the
        /// IncMoveToSpeedSetting constructor decides what each number means.
        /// </summary>
        public static List<IncMoveToSpeedSetting> GetMoveToSpeedSettingList()
        {
            List<IncMoveToSpeedSetting> speedSettings = new List<IncMoveToSpeedSetting>();


            for (int speed = 1; speed < 6; speed++)
            {
                IncMoveToSpeedSetting speedSetting = new IncMoveToSpeedSetting(speed);
                speedSettings.Add(speedSetting);
            }
            return speedSettings;
        }

        public static IncMoveToSpeedSetting GetFastMoveToSpeedSetting()
        {


            // A fixed setting outside the 1 to 5 list; new TimeSpan(50000) is 50,000 ticks of 100
            // ns, which is 5 ms.
            return new IncMoveToSpeedSetting(new TimeSpan(50000), 6.0 / 1000, System.Math.PI / 300, System.Math.PI / 45, 10);

        }
        /// <summary>
        /// Creates a temporary robtarget with a name from GetValidRapidName using the prefix
        /// pVrTest, declares it in the task, wraps it in a target relative to the wobj0 work object
        /// found in module scope, places it at TestPosition in world coordinates and registers it
        /// in the task's targets. The caller owns the result and must hand it to RemoveTestTarget.
        /// </summary>
        public static RsTarget AddTestTarget(RsTask Task, Matrix4 TestPosition)
        {
            RsRobTarget robTarget = new RsRobTarget();
            robTarget.Name = Task.GetValidRapidName("pVrTest", "_", 10);
            Task.DataDeclarations.Add(robTarget);
            RsTarget TargetTest = new RsTarget(Task.FindDataDeclarationFromModuleScope("wobj0") as RsWorkObject, robTarget);
            TargetTest.Transform.GlobalMatrix = TestPosition;
            Task.Targets.Add(TargetTest);
            return TargetTest;



        }
        /// <summary>
        /// Same as the first overload, but the robtarget is also given ExtAx (with
        /// ConvertFromSIToRapid forwarded to SetExternalAxes) and ReferenceConfig before the target
        /// is placed.
        /// </summary>
        public static RsTarget AddTestTarget(RsTask Task, Matrix4 TestPosition, ConfigurationData ReferenceConfig, ExternalAxisValues ExtAx, Boolean ConvertFromSIToRapid)
        {

            RsRobTarget robTarget = new RsRobTarget();
            robTarget.Name = Task.GetValidRapidName("pVrTest", "_", 10);
            Task.DataDeclarations.Add(robTarget);
            robTarget.SetExternalAxes(ExtAx, ConvertFromSIToRapid);
            robTarget.ConfigurationData = ReferenceConfig;

            RsTarget TargetTest = new RsTarget(Task.FindDataDeclarationFromModuleScope("wobj0") as RsWorkObject, robTarget);
            TargetTest.Transform.GlobalMatrix = TestPosition;

            Task.Targets.Add(TargetTest);
            return TargetTest;

        }

        /// <summary>
        /// Uses the given work object and takes the owning task from it, so the work object must
        /// belong to a task for the name lookup and declaration to work.
        /// </summary>
        public static RsTarget AddTestTarget(RsWorkObject wobj, Matrix4 TestPosition)
        {
            RsRobTarget robTarget = new RsRobTarget();
            RsTask Task = wobj.GetInternalParentOfType<RsTask>();
            robTarget.Name = Task.GetValidRapidName("pVrTest", "_", 10);
            Task.DataDeclarations.Add(robTarget);
            RsTarget TargetTest = new RsTarget(wobj, robTarget);
            TargetTest.Transform.GlobalMatrix = TestPosition;
            Task.Targets.Add(TargetTest);
            return TargetTest;


        }

        /// <summary>
        /// Reverses AddTestTarget: the target leaves the task's targets first, then its robtarget
        /// declaration is removed, the opposite of the creation order.
        /// </summary>
        public static void RemoveTestTarget(RsTask Task, RsTarget targetTest)
        {
                  
            RsRobTarget robTarget = targetTest.RobTarget;
            Task.Targets.Remove(targetTest);
            Task.DataDeclarations.Remove(robTarget);

        }


        /// <summary>
        /// Tries to bring the task's robot to a world position with its active tool. A direct
        /// inverse kinematics solve comes first; if it fails or AlwaysSearchBestConfig is set, a
        /// temporary target gives all configurations and the first entry of the list built by
        /// PpConfigurationSelectionTools is used; if still none and the robot rides on a track, the
        /// track is moved toward the goal and the search repeated. Returns true only when the final
        /// animation at speed setting 5 reports success.
        /// </summary>
        public static async Task<bool> TryMoveTaskRobotToPosition(RsTask task, Matrix4 ToPosition, ConfigurationData ReferenceConfig, bool AlwaysSearchBestConfig, bool PrioritizeAxis5, ExternalAxisValues ExtAxSI, bool UpdateController = false)
        {
            bool Sucsess = false;

            try
            {

                Matrix4 matPose = Matrix4.Identity;
                Matrix4 matTool = Matrix4.Identity;

                // With a robot-held tool the pose is the goal expressed in the robot base frame
                // and the tool matrix is the tool's own frame; with a stationary tool the pose is
                // the stationary tool's world frame in base coordinates and the tool matrix is the
                // goal relative to tool0.
                if (task.ActiveTool.RobotHold)
                {
                    matPose = task.Mechanism.Transform.GlobalMatrix.Inverse().Multiply(ToPosition);                    
                    matTool = task.ActiveTool.Frame.Matrix;                   
                }
                else
                {
                    matPose = task.Mechanism.Transform.GlobalMatrix.Inverse().Multiply(task.ActiveTool.Frame.GlobalMatrix);
                    RsToolData tool0 = task.FindDataDeclarationFromModuleScope("tool0") as RsToolData;
                    matTool = tool0.Frame.GlobalMatrix.Inverse().Multiply(ToPosition);
                }


                // The present joint values seed the multi-axis inverse kinematics call below.
                double[] jointValues = task.Mechanism.GetJointValues();


                if (await task.Mechanism.CanReachAsync(matPose, matTool))
                {
                    double[] jv = null;

                    // Multi-axis robots use ExtAxSI.Eax_a as arm angle unless it equals 9E+09, in
                    // which case the present angle from GetArmPlaneInfo is kept; the angle is
                    // passed as the single extra axis value. If GetArmPlaneInfo fails, jv stays
                    // null and the configuration search runs.
                    if (AlwaysSearchBestConfig == false)
                    {
                        if (task.Mechanism.MultiAxisRobot == true)
                        {

                            Matrix4 ArmTrackPointModel = new Matrix4();
                            Matrix4 ArmTrackPointWorld = new Matrix4();
                            double armAngle = 0;
                            double jointAngle = 0;
                            int configuration = 0;
                            if(ControllerHelper.GetArmPlaneInfo(task.Mechanism, ref ArmTrackPointModel, ref ArmTrackPointWorld, ref armAngle, ref jointAngle, ref configuration))
                            {
                                if (ExtAxSI.Eax_a != 9E+09 )
                                {
                                    armAngle = ExtAxSI.Eax_a;
                                }
                                double[] axes = new double[] { armAngle };

                                jv = await task.Mechanism.CalculateInverseKinematicsAsync(matPose, jointValues, axes, matTool, false);
                            }
                            

                        }
                        else
                        {
                            jv = await task.Mechanism.CalculateInverseKinematicsAsync(matPose, matTool, false);
                        }
                    }
                    

                    // jv is always null here when AlwaysSearchBestConfig is true, since the direct
                    // solve is skipped in that case.
                    if((jv == null || AlwaysSearchBestConfig == true ) )
                    {
                        //if we couldn't just move to it with our given position (e.g. we don't know in which area we're looking)
                        //then we _need_ to have a rapid target available, so we can retrieve _all_ possible available solutions.
                        /* Create test target */
                        RsTarget targetTest = null;

                        // Multi-axis robots with a given arm angle get a test target in wobj0 that
                        // carries ExtAxSI and ReferenceConfig; every other case gets a plain
                        // target in the active work object.
                        if(task.Mechanism.MultiAxisRobot == true && ExtAxSI.Eax_a != 9E+09)
                        {
                            //Eax_a is the track arm angle for the DRAVEVIO 6 axis robots
                            ProcessPacHelper.WithUndoAppend("Add TestTarget",
                            () =>
                            {

                                targetTest = AddTestTarget(task, ToPosition, ReferenceConfig, ExtAxSI, false);
                            }
                            );

                        }else
                        {
                            ProcessPacHelper.WithUndoAppend("Add TestTarget",
                            () =>
                            {
                                targetTest = AddTestTarget(task.ActiveWorkObject, ToPosition);
                            }
                            );
                        }

                        /* Get all configurations */
                        ConfigurationData[] configs = await task.Mechanism.GetAllConfigurationsAsync(targetTest, task.ActiveTool, true);
                        // A null or empty configuration list leaves jv null, which lets the track
                        // fallback below run.
                        if (configs != null && configs.Length > 0)
                        {

                            // PrioritizeAxis5 only reaches this first selection; the retry after a
                            // track move uses the constructor without it.
                            PpConfigurationSelectionTools ConfigSolutionTool = new PpConfigurationSelectionTools(configs, task.Mechanism.GetConfiguration(), ReferenceConfig, "NoTarget", true, PrioritizeAxis5);
                            ConfigSolutionTool.GetSolutionList();
                            ConfigurationData cd = ConfigSolutionTool.ConfigurationDatas[0].ConfigurationData;
                            jv = cd.GetJointValues();
                        }

                        // GetTrackAndOffset returns the mechanism carrying the robot, or null when
                        // there is none, which skips the track fallback.
                        Mechanism track =  MechanismExtensions.GetTrackAndOffset(task.Mechanism, out Matrix4 offset);

                        if (jv == null && track != null)
                        {
                            
                            // The track is asked to travel the world vector from the active tool's
                            // present position to the goal; for example, a goal 0.5 further along
                            // +x than the tool gives direction (0.5, 0, 0).
                            Vector3 direction = ToPosition.Translation - task.ActiveTool.Frame.GlobalMatrix.Translation;
                            bool success = false;

                            // A track that is itself a robot is solved with Cartesian inverse
                            // kinematics; any other track is moved joint by joint.
                            if(track.MechanismType == MechanismType.Robot)
                            {
                               success = await TryToMoveRobotGantry(track, direction);
                            }
                            else
                            {
                                success = await TryToMoveExtAxesGantry(track, direction, ToPosition.Translation);
                            }

                            if (success)
                            {
                                if (task.Mechanism.MultiAxisRobot == true && ExtAxSI.Eax_a != 9E+09)
                                {
                                    // The retry reuses the temporary target, which has not been
                                    // removed yet, so the configurations are recomputed with the
                                    // track at its new position.
                                    configs = await task.Mechanism.GetAllConfigurationsAsync(targetTest, task.ActiveTool, true);
                                }
                                else
                                {
                                    configs = await task.Mechanism.GetAllConfigurationsAsync(targetTest, task.ActiveTool);
                                }

                                    if (configs != null && configs.Length > 0 && success)
                                    {
                                        PpConfigurationSelectionTools ConfigSolutionTool = new PpConfigurationSelectionTools(configs, task.Mechanism.GetConfiguration(), ReferenceConfig, "NoTarget", true);
                                        ConfigSolutionTool.GetSolutionList();
                                        ConfigurationData cd = ConfigSolutionTool.ConfigurationDatas[0].ConfigurationData;
                                        jv = cd.GetJointValues();
                                    }
                             }
                        }
                        // When no exception occurs, the temporary target is removed on every path
                        // through this block, including when no solution was found.
                        ProcessPacHelper.WithUndoAppend("Remove TestTarget",
                           () =>
                           {

                               RemoveTestTarget(task, targetTest);
                           }
                           );


                    }

                 
                    // Only a found solution is animated, at speed setting 5, with UpdateController
                    // passed through.
                    if (jv != null)
                    {
                        Sucsess = await AnimateRobotJointMoveRS(task.Mechanism, jv, 5,UpdateController);
                    }
                }

            }
            catch (Exception ex)
            {                
                // Exceptions are logged with their message and the method returns false.
                Logger.AddMessage(new LogMessage("MoveActiveMechanismToPosition Error " + ex.Message));
            }
            return Sucsess;
        }

        /// <summary>
        /// Moves a non-robot track so that the robot it carries gets closer to the goal. Linear
        /// joints are shifted along the world axis they align with by the matching component of
        /// Translation; other joints with a non-zero range are turned in one-degree steps while the
        /// forward-kinematics position approaches TargetPosGlobal. success reflects the final
        /// animation at speed setting 5.
        /// </summary>
        private static async Task<bool> TryToMoveExtAxesGantry(Mechanism Gantry, Vector3 Translation, Vector3 TargetPosGlobal)
        {

            bool success = false;
            try
            {
                JointType[] jointTypes = Gantry.GetJointTypes();
                double[] jvStart = Gantry.GetJointValues();
                double[] jvTo = Gantry.GetJointValues();
                Gantry.GetJointLimits(jvStart, out double[] limitsMin, out double[] limitsMax);
                for (int i = 0; i < jointTypes.Length; i++)
                {
                    if (jointTypes[i] == JointType.LinearJoint)
                    {
                        // The joint's world direction is the z axis of the track's world transform
                        // multiplied by that joint's transform, cleaned before the z column is
                        // read.
                        Matrix4 mat = Gantry.Transform.GlobalMatrix;
                        mat = mat.Multiply(Gantry.GetJointTransform(i));
                        mat.Clean();
                        Vector3 direction = new Vector3(mat.z);
                        jvTo[i] = GetUpdatedJointValue(direction, jvStart[i], limitsMin[i], limitsMax[i], Translation);
                    }
                    else
                    {
                        if (System.Math.Abs(limitsMax[i] - limitsMin[i]) > 0)
                        {
                            QualeLia.AdditionalTools.CKT_KinSolver ExtJointSolver = new QualeLia.AdditionalTools.CKT_KinSolver(Gantry); //test joint moves      
                            bool no_solution = false;
                            Matrix4 startMat = ExtJointSolver.KinForward(jvStart, ref no_solution);
                            Vector3 targTrans = TargetPosGlobal;
                            Vector3 mTrans = startMat.Translation;
                            double dist = mTrans.Distance(targTrans);
                            double min = dist;
                            // Hill climbing: if a first +1° probe ends farther from the goal, the
                            // step flips to −1°. For example, with distance 1.00 at the start and
                            // 1.02 after the probe, the loop steps back down through the start
                            // value and keeps going while the distance does not grow, stopping and
                            // clamping at a joint limit.
                            double stepSize = 1.0 * System.Math.PI / 180;
                            jvTo[i] += stepSize;
                            Matrix4 mat = ExtJointSolver.KinForward(jvTo, ref no_solution);
                            mTrans = mat.Translation;
                            dist = mTrans.Distance(targTrans);
                            if (dist > min)
                            {
                                stepSize *= -1;
                            }
                            double lastDist = dist;

                            while (dist <= lastDist)
                            {
                                lastDist = dist;
                                jvTo[i] = jvTo[i] + stepSize;
                                if (jvTo[i] > limitsMax[i])
                                {
                                    jvTo[i] = limitsMax[i];
                                    break;
                                }
                                if (jvTo[i] < limitsMin[i])
                                {
                                    jvTo[i] = limitsMin[i];
                                    break;
                                }
                                mat = ExtJointSolver.KinForward(jvTo, ref no_solution);
                                mTrans = mat.Translation;
                                dist = mTrans.Distance(targTrans);
                            }
                        }
                    }
                }

                success = await AnimateRobotJointMoveRS(Gantry, jvTo, 5,false);
            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage("TryToMoveExtAxesGantry Error " + ex.Message));
            }

            return success;
        }

        /// <summary>
        /// Moves a track that is itself a robot by shifting its forward-kinematics frame by
        /// Translation, retrying with the factors 1.0, 0.9, 0.8 and so on while the factor stays at
        /// or above 0.1 until inverse kinematics gives joints inside the limits. The first in-limit
        /// solution is animated at speed setting 5 and ends the loop whatever the animation
        /// returns.
        /// </summary>
        private static async Task<bool> TryToMoveRobotGantry(Mechanism Gantry, Vector3 Translation)
        {
            
            bool success = false;
            try
            {

                QualeLia.AdditionalTools.CKT_KinSolver Solver = new QualeLia.AdditionalTools.CKT_KinSolver(Gantry); //test joint moves      
                double[] jvStart = Gantry.GetJointValues();
                bool no_solution = false;
                Matrix4 startMat = Solver.KinForward(jvStart, ref no_solution);
                double multiply = 1.0;
                bool insideLimits = false;
                while (!insideLimits && multiply >= 0.1)
                {
                    // The factor is lowered after it is used, so the first attempt applies the
                    // full translation.
                    Vector3 mulTranslation = Translation.Multiply(multiply);
                    multiply -= 0.1;
                    Matrix4 mat = startMat;
                    mat.Translation = startMat.Translation.Add(mulTranslation);
                    QualeLia.AdditionalTools.CKT_KinResult Result = await Solver.KinInverseAsync(jvStart, mat);
                    // Both the solver's limit flag and IsValidJointArray must pass; a null, empty,
                    // NaN or infinite joint array counts as outside the limits.
                    insideLimits = !Result.OutsideLimits && IsValidJointArray(Result.Joints);
                    if (insideLimits)
                    {
                        double[] results = Result.Joints;
                        if(results.Length == 4)
                        {
                            // Don't ask why, but it has to be set to 0
                            results[3] = 0;
                        }

                        success = await AnimateRobotJointMoveRS(Gantry, results, 5, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage("TryToMoveRobotGantry Error " + ex.Message));
            }
            return success;
        }

        /// <summary>
        /// Shifts a linear joint value by the component of Translation along the world axis the
        /// joint points along, accepting an angle below 0.1 between AxisDirection and ±x, ±y or ±z;
        /// a direction matching none keeps PresentValue. The result is clamped to [Min, Max].
        /// Example: direction (1, 0, 0), PresentValue 0.5, Translation.x 0.3 and Max 0.7 give 0.8,
        /// clamped to 0.7; direction (0, −1, 0) with Translation.y 0.2 gives 0.3.
        /// </summary>
        public static double GetUpdatedJointValue(Vector3 AxisDirection, double PresentValue, double Min, double Max, Vector3 Translation)
        {
            double newPos = PresentValue;
            if (AxisDirection.Angle(new Vector3(1, 0, 0)) < 0.1)
            {
                newPos = PresentValue + Translation.x;
            }
            else if (AxisDirection.Angle(new Vector3(-1, 0, 0)) < 0.1)
            {
                newPos = PresentValue - Translation.x;
            }
            else if (AxisDirection.Angle(new Vector3(0, 1, 0)) < 0.1)
            {
                newPos = PresentValue + Translation.y;
            }
            else if (AxisDirection.Angle(new Vector3(0, -1, 0)) < 0.1)
            {
                newPos = PresentValue - Translation.y;
            }
            else if (AxisDirection.Angle(new Vector3(0, 0, 1)) < 0.1)
            {
                newPos = PresentValue + Translation.z;
            }
            else if (AxisDirection.Angle(new Vector3(0, 0, -1)) < 0.1)
            {
                newPos = PresentValue - Translation.z;
            }

            if (newPos > Max)
            {
                newPos = Max;

            }
            else if (newPos < Min)
            {
                newPos = Min;
            }

            return newPos;
        }

        /// <summary>
        /// Chooses the configuration and external axes a new target should start from. The default
        /// is the mechanism's present configuration and the task's present external axis values;
        /// unless UsePresentMechanismConfig is set or SelectedInstruction is null, they are
        /// replaced by those of a reference move: the move before SelectedInstruction when
        /// inserting before it, otherwise SelectedInstruction itself if it is a move instruction,
        /// else the move before it.
        /// </summary>
        public static ConfigurationData GetReferenceConfiguration(RsTask task, RsInstruction SelectedInstruction, bool UsePresentMechanismConfig, bool InsertBefore, out ExternalAxisValues ExtAxSI)
        {
            ConfigurationData configData = new ConfigurationData();
            ExtAxSI = new ExternalAxisValues();
            configData = task.Mechanism.GetConfiguration();
            double[] eaxValues = task.GetExternalAxisJointValues();
            ExternalAxisValues.SetAxisValues(ref ExtAxSI, eaxValues);

            if (UsePresentMechanismConfig == false && SelectedInstruction != null)
            {
                RsMoveInstruction Mvinstr = null;
                if (InsertBefore)
                {
                    Mvinstr = SelectedInstruction.GetPriorMoveInstruction();
                }
                else
                {
                    // The type is recognized by its display name string, so any instruction
                    // reporting another display name falls back to the prior move.
                    if (SelectedInstruction.TypeDisplayName == "RsMoveInstruction")
                    {
                        Mvinstr = SelectedInstruction as RsMoveInstruction;
                    }
                    else
                    {
                        Mvinstr = SelectedInstruction.GetPriorMoveInstruction();
                    }

                }

                if (Mvinstr != null)
                {
                    // Robtargets supply their stored configuration; joint targets have their joint
                    // values turned into a configuration by the mechanism. External axes are read
                    // with the true flag in both cases.
                    if (Mvinstr.HasToRobTarget())
                    {
                        ExtAxSI = Mvinstr.GetToRobTarget().GetExternalAxes(true);
                        configData = Mvinstr.GetToRobTarget().ConfigurationData;
                    }
                    else
                    {
                        ExtAxSI = Mvinstr.GetToJointTarget().GetExternalAxes(true);
                        double[] jv = Mvinstr.GetToJointTarget().GetJointValues(task.Mechanism, true);
                        configData = task.Mechanism.GetConfiguration(jv);
                    }
                }
            }
            return configData;
        }

        /// <summary>
        /// Linear joint animation without PpRobotAnimator: the duration is the largest joint change
        /// divided by 10, at least 0.1, cut into slices of 0.005 with a 5 ms (50,000-tick) pause
        /// each, and each slice sets interpolated joints and redraws the active graphic view. The
        /// minimum of 0.1 gives about 20 slices; the return value is that of the last set.
        /// </summary>
        public static async Task<bool> AnimateRobotJointMoveRSOrg(Mechanism Mech, double[] jvTo)
        {
            double[] jvStart = Mech.GetJointValues();
            bool result = false;
            double maxMove = jvStart.Zip(jvTo, (i, t) => System.Math.Abs(t - i)).Max();
            double animationTime = maxMove / 10.0;
            double loopWaitTime = 0.005;
            TimeSpan delay = new TimeSpan(50000);
            if (animationTime < 0.1)
            {
                animationTime = 0.1;
            }
            int loopCount = (int)System.Math.Truncate(animationTime / loopWaitTime);

            for (int i = 0; i <= loopCount; ++i)
            {
                // a starts at 1/loopCount, reaches 1 at i = loopCount − 1 and is capped at 1 for
                // the final pass, so the animation always ends exactly on jvTo.
                double a = (i + 1.0) / loopCount;
                if (a > 1)
                {
                    a = 1;                  
                }

                result = Mech.SetJointValuesAsync(InterpolateArray(jvStart, jvTo, a)).Result;
                Stations.Forms.GraphicControl.ActiveGraphicControl.Update();
                await Task.Delay(delay);
            }

            return result;
        }
       

        /// <summary>
        /// Animates a mechanism to jvTo through PpRobotAnimator at the given speed setting, default
        /// 10; the token source is created locally, so callers cannot cancel this animation.
        /// </summary>
        public static async Task<bool> AnimateRobotJointMoveRS(Mechanism Mech, double[] jvTo, int SpeedSetting = 10, bool UpdateController = false)
        {

            PpRobotAnimator animator = new PpRobotAnimator(Mech);
            animator.SetTargetJointValues(jvTo);
            System.Threading.CancellationTokenSource Cancel = new System.Threading.CancellationTokenSource();
            return await animator.AnimateRobotAsync(SpeedSetting, Cancel.Token, UpdateController);


        }

        /// <summary>
        /// Cancellable variant: the caller's token goes to the animator, and no controller-update
        /// flag is passed.
        /// </summary>
        public static async Task<bool> AnimateRobotJointMoveRS(Mechanism Mech, double[] jvTo, int SpeedSetting, System.Threading.CancellationToken Token)
        {

            PpRobotAnimator animator = new PpRobotAnimator(Mech);
            animator.SetTargetJointValues(jvTo);
            return await animator.AnimateRobotAsync(SpeedSetting, Token);
        }

        /// <summary>
        /// Places the task's robot directly at a world position with no animation and no
        /// configuration search: the same pose and tool matrices as in TryMoveTaskRobotToPosition
        /// are built, the returned inverse kinematics solution is applied and
        /// GraphicControl.UpdateAll redraws. Returns false when the position is unreachable, no
        /// solution is returned or setting the joints fails.
        /// </summary>
        public static async Task<bool> TryMoveRobotToLocation(RsTask task, Matrix4 ToPosition)
        {
            bool Sucsess = false;

            Matrix4 matPose = Matrix4.Identity;
            Matrix4 matTool = Matrix4.Identity;

            if (task.ActiveTool.RobotHold)
            {
                matPose = task.Mechanism.Transform.GlobalMatrix.Inverse().Multiply(ToPosition);
                matTool = task.ActiveTool.Frame.Matrix;
            }
            else
            {
                matPose = task.Mechanism.Transform.GlobalMatrix.Inverse().Multiply(task.ActiveTool.Frame.GlobalMatrix);
                RsToolData tool0 = task.FindDataDeclarationFromModuleScope("tool0") as RsToolData;
                matTool = tool0.Frame.GlobalMatrix.Inverse().Multiply(ToPosition);
            }



           
             bool CanReach = await task.Mechanism.CanReachAsync(matPose, matTool);
            double[] jv = null;
            if (CanReach)
            {
                jv = await task.Mechanism.CalculateInverseKinematicsAsync(matPose, matTool, false);
                if (jv != null)
                {
                    Sucsess = await task.Mechanism.SetJointValuesAsync(jv);
                    GraphicControl.UpdateAll();
                }
            }

            return Sucsess;
        }
        /// <summary>
        /// Linear blend of two equal-length arrays at parameter t, element by element (1 −
        /// t)·initial + t·target, with t not clamped. Example: initial {0, 4}, target {8, 0} and t
        /// 0.25 give {2, 3}. Different lengths throw ArgumentException.
        /// </summary>
        public static double[] InterpolateArray(double[] initialValues, double[] targetValues, double t)
        {
            if (initialValues.Length != targetValues.Length)
            {
                throw new ArgumentException("Non-matching array lengths.");
            }

            double[] result = new double[initialValues.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (1.0 - t) * initialValues[i] + t * targetValues[i];
            }

            return result;
        }


        /// <summary>
        /// Moves the instruction's mechanism to its destination in joint space rather than along
        /// the programmed path. External units step their axes from present values to the joint
        /// target's external axes; robots interpolate from present joints to the target joints in
        /// steps no larger than SpeedSetting.MaxJointOri, moving the task's external axes over the
        /// same number of steps. Only the robot branch fills the result with the reached
        /// configuration, and only when the last step succeeds; cancellation sets Canceled and
        /// leaves the mechanism where it stopped.
        /// </summary>
        public static async Task<MoveToResult> JumpToMoveAsync(this RsMoveInstruction instr, System.Threading.CancellationToken Token, IncMoveToSpeedSetting SpeedSetting, bool UpdateController = false)
        {
            MoveToResult Result = new MoveToResult();

            try
            {
                RsTask task = instr.GetInternalParentOfType<RsTask>();
                Mechanism mech = task.Mechanism;
               

                if(mech.MechanismType == MechanismType.ExternalMechanicalUnit)
                {                  
                    double[] startExtAxis = mech.GetJointValues();
                    double[] extAxesStart = GetPresentEaxValues(task);
                    ExternalAxisValues extAxesTo = instr.GetToJointTarget().GetExternalAxes(true);
                    double[] extAxesEnd = extAxesTo.GetAxisValues();


                    // JointMoveArray receives start and end axis arrays with MaxJointOri and
                    // decides on its own whether the move is split into increments.
                    JointMoveArray _moveOperation = new JointMoveArray(extAxesStart, extAxesEnd, SpeedSetting.MaxJointOri);

                    if (_moveOperation.MakeIncrementalMove)
                    {
                        while (_moveOperation.MoveComplete != true)
                        {
                            if (Token.IsCancellationRequested == true)
                            {
                                Result.Canceled = true;
                                break;
                            }

                            // Only the last increment is applied with the controller-update flag
                            // when UpdateController is set; intermediate steps are applied with
                            // false.
                            PathSegmentStep stepRecording = await JumpEaxValuesAsyncRecorded(task, _moveOperation.GetNexEaxJointValues(true), _moveOperation.LastMoveIncrement && UpdateController);

                            if (_moveOperation.MoveComplete)
                            {
                                break;
                            }
                            await Task.Delay(SpeedSetting.ThreadWaitTime);

                        }
                    }
                    else
                    {
                        // A move that is not incremental is applied in one jump to the end values.
                        await JumpEaxValuesAsyncRecorded(task, extAxesEnd, UpdateController);
                    }


                }
                else
                {

                    double[] jvStart = mech.GetJointValues();
                    double[] extAxesStart = GetPresentEaxValues(task);
                    RsToolData tool = instr.GetToolData();
                    Matrix4 matEnd = new Matrix4();

                    double[] jvTo;
                   
                    double[] extAxesEnd;
                    if (instr.HasToRobTarget())
                    {
                        RsTarget tEnd = instr.GetToTarget();
                        RsRobTarget rt = tEnd.RobTarget;
                        var eaxEd = rt.GetExternalAxes(true);
                        extAxesEnd = eaxEd.GetAxisValues();

                        // External axes are jumped to the target's values before solving, so the
                        // inverse kinematics below runs with the external axes at the target;
                        // extAxesStart was read before this jump, so the stepping loop still
                        // interpolates them from their original positions.
                        await MechanismHelper.JumpEaxAsync(tEnd);
                        string cd = tEnd.RobTarget.ConfigurationData.ToString();
                        // The stored configuration's joint values are used directly; an empty
                        // array or a status other than Solved triggers an inverse kinematics solve
                        // instead.
                        jvTo = tEnd.RobTarget.ConfigurationData.GetJointValues();
                        if(jvTo.Length == 0 || tEnd.RobTarget.ConfigurationStatus != ConfigurationStatus.Solved)
                        {
                            jvTo = await mech.CalculateInverseKinematicsAsync(tEnd, tool, true);
                        }
                        ConfigurationData cdTarget = new ConfigurationData();
                        if (jvTo != null)
                        {
                            cdTarget = mech.GetConfiguration(jvTo);
                            // Configurations are compared as strings; a solution whose text
                            // differs from the stored configuration is logged and discarded, which
                            // forces the search below.
                            if (cd != cdTarget.ToString())
                            {
                                Logger.AddMessage(new LogMessage(tEnd.Name + " Config missmatch " + cd + " Found " + cdTarget.ToString()));
                                jvTo = null;
                            }
                        }                                 
                        if (jvTo == null)                        
                        {
                            // Searches all configurations for the instruction and takes the one
                            // whose text matches the stored configuration, or index 0 when none
                            // matches; with no configuration at all the default result is returned
                            // without moving the robot, although the external axes were already
                            // jumped.
                            var nearConfig = await task.Mechanism.GetAllConfigurationsAsync(instr, true);                        
                            if (nearConfig.Length > 0)
                            {
                                int solFound = 0;
                                for (int sol = 0; sol < nearConfig.Length; sol++)
                                {
                                    if (cd == nearConfig[sol].ToString())
                                    {
                                        solFound = sol;
                                        Logger.AddMessage(new LogMessage(tEnd.Name + " Search solution " + cd));
                                        break;
                                    }
                                }
                                jvTo = nearConfig[solFound].GetJointValues();
                            }
                            else
                            {
                                return Result;
                            }
                        }
                        matEnd = tEnd.Transform.GlobalMatrix;
                    }
                    else // joint target
                    {
                        var jt = instr.GetToJointTarget();                        
                        var eaxEd = jt.GetExternalAxes(true);
                        extAxesEnd = eaxEd.GetAxisValues();


                        // Joint targets are converted to a world frame by forward kinematics for
                        // JointMoveArray, and their robot axes give jvTo.
                        matEnd = GetJointTargetPosition(instr);
                        jvTo = jt.GetRobotAxes(true).GetAxisValues();
                    }

                   // JointMoveArray gets the tool's present world frame and the end frame;
                   // JointMove is filled with interpolated joints and EaxJointMove is built over
                   // JointMove.Length − 1 steps, which gives both arrays the same length so each
                   // loop pass takes one entry from each.
                   JointMoveArray _moveOperation = new JointMoveArray(task.ActiveTool.Frame.GlobalMatrix, matEnd);
                    _moveOperation.JointMove = GetInterpolatedJointMove(jvStart, jvTo, SpeedSetting.MaxJointOri);
                    _moveOperation.EaxJointMove = GetEaxJointMoveArray(extAxesStart, extAxesEnd, _moveOperation.JointMove.Length - 1);

                    if (_moveOperation.MakeIncrementalMove)
                    {
                        while (_moveOperation.MoveComplete != true)
                        {
                            if (Token.IsCancellationRequested == true)
                            {
                                Result.Canceled = true;
                                break;
                            }

                            // Each pass moves the external axes first, then records them together
                            // with the robot joints in one PathSegmentStep added to
                            // MoveToSegmentRecorder.Steps before the robot itself is set.
                            PathSegmentStep stepRecording = await JumpEaxValuesAsyncRecorded(task, _moveOperation.GetNexEaxJointValues(), _moveOperation.LastMoveIncrement && UpdateController);

                            double[] mi = _moveOperation.GetNexJointValues();
                            stepRecording.AddMechanismStep(new PathSegmentMechanismStep(task.Name, true, mech.Name, mi));
                            MoveToSegmentRecorder.Steps.Add(stepRecording);


                            // A failed set stops the loop without a result; success on the final
                            // step captures the reached configuration.
                            bool success = await mech.SetJointValuesAsync(mi, _moveOperation.LastMoveIncrement && UpdateController);
                            if (success && _moveOperation.MoveComplete)
                            {
                                Result = new MoveToResult(mech.GetConfiguration());
                            }
                            if (success == false || _moveOperation.MoveComplete)
                            {
                                break;

                            }
                            await Task.Delay(SpeedSetting.ThreadWaitTime);

                        }
                    }
                    else
                    {
                        // Without increments the external axes receive GetNexEaxJointValues() once
                        // and the robot is set straight to jvTo; nothing is recorded.
                        await JumpEaxValuesAsync(task, _moveOperation.GetNexEaxJointValues(), UpdateController);
                        if (await mech.SetJointValuesAsync(jvTo, UpdateController))
                        {
                            Result = new MoveToResult(mech.GetConfiguration());
                        }

                    }
                }
            }
            catch (Exception ex) 
            {
                Logger.AddMessage(new LogMessage("JumpToMoveAsync Error " + ex.Message));
            }
            return Result;
        }

        /// <summary>
        /// Returns the world frame of the robot at the instruction's joint target: forward
        /// kinematics of the target's joint values, multiplied onto the mechanism's world
        /// transform. An Invalid kinematics result gives a default-constructed Matrix4.
        /// </summary>
        private static Matrix4 GetJointTargetPosition(RsMoveInstruction MvInstruction)
        {
            Matrix4 ret = new Matrix4();

            RsJointTarget jt = MvInstruction.GetToJointTarget();
            {
                RsTask task = MvInstruction.GetInternalParentOfType<RsTask>();
                Mechanism mech = task.Mechanism;
                ForwardKinematicsResult result = ForwardKinematicsResult.Success;
                double[] jvv = jt.GetJointValues(mech, true);
                Matrix4 mat1 = mech.CalculateForwardKinematics(jvv, out result);
                if (result != ForwardKinematicsResult.Invalid)
                {
                    ret = mech.Transform.GlobalMatrix.Multiply(mat1);
                }
            }


            return ret;
        }

      

      



        /// <summary>
        /// Validates the entirety of a given <see cref="double[]"/> making sure all array elements are not nan and not infinity.
        /// </summary>
        /// <param name="JointArray"><see cref="double[]"/> to validate.</param>
        public static Boolean IsValidJointArray(double[] JointArray)
        {
            // Null and empty arrays count as invalid too; callers use this to reject solver
            // results before applying them.
            if (JointArray == null) { return false; }
            if(JointArray.Length <1) { return false; }
            for ( int i = 0; i< JointArray.Length; i ++)
            {
                if (double.IsNaN(JointArray[i])) { return false; }
                if (double.IsInfinity(JointArray[i])) { return false; }
            } 

            return true;
        }



        /// <summary>
        /// Moves the robot along the Cartesian path of a linear or circular move from the tool's
        /// present position, stepping through interpolated frames and solving inverse kinematics at
        /// each one. A circular move is one segment through the circle point; a linear move with a
        /// via point is two segments, to the via point and then to the end. External axes are
        /// interpolated to each segment target's values in step with the frames. A solver exception
        /// returns at once with MoveFailed.
        /// </summary>
        public static async Task<MoveToResult> MoveToCircLinAsync(this RsMoveInstruction instr, System.Threading.CancellationToken Token, IncMoveToSpeedSetting SpeedSetting)
        {
            MoveToResult Result = new MoveToResult();
            try
            {
               
                double[] extAxis;
            

                List<RsTarget> tlist = new List<RsTarget>();
                // tlist always ends with the destination target; for a circular move it is [circle
                // point, end] with one motion, for a move with a via point [via, end] with two
                // motions, otherwise [end].
                int motionCount = 1;
                if (instr.GetMotionType() == MotionType.Circular)
                {
                    RsTarget Ttemp = instr.GetCirTarget();
                    tlist.Add(Ttemp);
                }
                else
                {
                    RsTarget Ttemp = instr.GetViaTarget();
                    if (Ttemp != null)
                    {
                        tlist.Add(Ttemp);
                        motionCount = 2;
                    }
                }
                tlist.Add(instr.GetToTarget());


                RsTask task = instr.GetInternalParentOfType<RsTask>();
                Mechanism mech = task.Mechanism;
                RsToolData tool = instr.GetToolData();

                Mechanism parentTrack = MechanismExtensions.GetTrackAndOffset(mech, out Matrix4 robotOffset);
                QualeLia.AdditionalTools.CKT_KinSolver Solver;
                // When the robot rides on a track the solver is built for both mechanisms, and the
                // track's joints enter each inverse kinematics call.
                if (parentTrack != null)
                {
                    Solver = new QualeLia.AdditionalTools.CKT_KinSolver(task.Mechanism, parentTrack);
                }
                else
                {
                    Solver = new QualeLia.AdditionalTools.CKT_KinSolver(task.Mechanism);
                }


              







                for (int seg = 0; seg < motionCount; ++seg)
                {
                    // The start frame is re-read for each segment, so the second segment of a via
                    // move starts where the first one ended.
                    Matrix4 matEndReal = tool.Frame.GlobalMatrix;

                    extAxis = MoveToHelper.GetPresentEaxValues(task);
                RsTarget targetTo = tlist[seg];
                QualeLia.AdditionalTools.CKT_IPOMatrix ToFrame = null;
                double distIpo = 0;
                // Two targets with one motion means circular: the interpolator runs from the
                // present frame through tlist[0] to tlist[1]; otherwise it interpolates a straight
                // path to the current segment's target.
                if (tlist.Count == 2 && motionCount == 1) // Circ Move
                {
                    ToFrame = MoveToHelper.GetCircInterpolatedPathSegment(matEndReal, tlist[0], tlist[1], SpeedSetting.MaxDistIpoPos, SpeedSetting.MaxDistIpoOri, out distIpo);
                    targetTo = tlist[1];
                }
                else
                {
                    ToFrame = MoveToHelper.GetLinInterpolatedPathSegment(matEndReal, tlist[seg], SpeedSetting.MaxDistIpoPos, SpeedSetting.MaxDistIpoOri, out distIpo);
                }


                Matrix4 robtargFrame = targetTo.Transform.GlobalMatrix;
                Matrix4 PosFrame = robtargFrame.Inverse();
                ExternalAxisValues eax = targetTo.RobTarget.GetExternalAxes(true);
                double[] eaxEndValue = eax.GetAxisValues();




                JointMoveArray _moveOperation = new JointMoveArray(matEndReal, targetTo.Transform.GlobalMatrix);
                // External axes get one value per interpolated frame, from the present values to
                // the target's values; axes whose start value is 9E+09 keep 9E+09 throughout.
                _moveOperation.EaxJointMove = GetEaxJointMoveArray(extAxis, eaxEndValue,ToFrame.Count-1);

                for (int sg = 0; sg < ToFrame.Count; ++sg)
                {
                    // if move is short break the move
                    if (_moveOperation.MakeIncrementalMove)
                    {
                        // Cancellation is only honoured during the last segment and only when
                        // JointMoveArray treats the move as incremental; a short move, or the
                        // first part of a via move, runs to its end.
                        if ((seg == motionCount - 1) && Token.IsCancellationRequested == true)
                        {
                            Result.Canceled = true;
                            break;
                        }
                    }

                    PathSegmentStep stepRecording = await MoveToHelper.JumpEaxValuesAsyncRecorded(task, _moveOperation.GetNexEaxJointValues(), false);


                    Matrix4 mat = ToFrame.ExecuteStep(sg);
                    matEndReal = targetTo.Transform.GlobalMatrix.Multiply(PosFrame.Multiply(mat));


                    if(parentTrack != null)
                    {
                        // Track joints are read after JumpEaxValuesAsyncRecorded moved them, so
                        // each solve uses this step's track position; in this branch the steps are
                        // not added to MoveToSegmentRecorder.Steps.
                        double[] ExtJvTo = ((QualeLia.AdditionalTools.CKT_KinSolver)Solver).ParentMechanismTrack.GetJointValues();
                        try
                        {
                            // ConfigData is captured before each solve, so a failure caught below
                            // still returns the configuration reached at the previous frame.
                            Result.ConfigData = mech.GetConfiguration();
                            QualeLia.AdditionalTools.CKT_KinResult res = await ((QualeLia.AdditionalTools.CKT_KinSolver)Solver).KinInverseAsync(tool, ((QualeLia.AdditionalTools.CKT_KinSolver)Solver).ParentMechanismRobot.GetJointValues(), ExtJvTo, matEndReal);
                            double[] JvTo = res.Joints;
                            await mech.SetJointValuesAsync(JvTo, false);
                            if (sg == ToFrame.Count - 1) // last frame
                            {
                                Result = new MoveToResult(mech.GetConfiguration());
                            }
                        }catch
                        {
                            Result.MoveFailed = true;
                            return Result;
                        }

                    }
                    else
                    {
                        QualeLia.AdditionalTools.CKT_KinResult res;
                        try
                        { 
                            res = await Solver.KinInverseAsync(tool, mech.GetJointValues(), matEndReal);
                        }catch
                        {
                            Result.MoveFailed = true;
                            return Result;
                        }
                        // A solution outside the limits or with invalid numbers is skipped: the
                        // robot stays at the previous frame and the loop moves on, so if this
                        // happens on the final frame Result keeps its earlier value.
                        if (!res.OutsideLimits && IsValidJointArray(res.Joints))
                        {
                            double[] JvTo = res.Joints;
                            stepRecording.AddMechanismStep(new PathSegmentMechanismStep(task.Name, true, mech.Name, JvTo));
                            MoveToSegmentRecorder.Steps.Add(stepRecording);
                            bool success = await mech.SetJointValuesAsync(JvTo, false);
                            if (success && sg == ToFrame.Count - 1) // last frame
                            {
                                // On the final frame the present joints are set once more with the
                                // controller-update flag true, so only the end pose is applied
                                // with it.
                                await mech.SetJointValuesAsync(mech.GetJointValues(), true);
                                Result = new MoveToResult(mech.GetConfiguration());
                                break;
                            }
                            if (success && sg < ToFrame.Count - 1)
                            {
                                // Intermediate frames redraw the active graphic view and wait
                                // SpeedSetting.ThreadWaitTime, which sets the playback pace.
                                GraphicControl.ActiveGraphicControl.Update();
                                await Task.Delay(SpeedSetting.ThreadWaitTime);
                            }
                        }
                    }
                }
                }
            }
            catch (Exception ex)
            {       
                    Logger.AddMessage(new LogMessage("MoveToCircLinAsync Error " + ex.Message));
            }
            return Result;
        }


        /// <summary>
        /// Writes a configuration and status to the instruction's destination robtarget; a null
        /// instruction or a destination without a robtarget changes nothing, and exceptions are
        /// only logged.
        /// </summary>
        public static void SetToPointConfiguration(RsMoveInstruction instruction, ConfigurationData ConfigData, ConfigurationStatus ConfStatus)
        {
            try
            {

            
                if (instruction == null)
                {
                    return;
                }



                var target = instruction.GetToRobTarget();
                if (target != null)
                {
                    target.ConfigurationData = ConfigData;
                    target.ConfigurationStatus = ConfStatus;
                }

            }
            catch (Exception ex)
            {
                Logger.AddMessage(new LogMessage("SetToPointConfiguration Error " + ex.Message));
            }
        }
        /// <summary>
        /// Splits the move between two external-axis arrays into StepCount equal increments and
        /// returns StepCount + 1 entries from Start to To. An axis whose start value is 9E+09 keeps
        /// 9E+09 in every entry. Example: Start {0, 9E+09}, To {10, 9E+09} and StepCount 4 give
        /// first-axis values 0, 2.5, 5, 7.5 and 10. Callers pass one less than their robot or frame
        /// step count, so both sequences have equal length.
        /// </summary>
        public static IncJointMove[] GetEaxJointMoveArray(double[] Start, double[] To, double StepCount)
        {
            List<IncJointMove> moveList = new List<IncJointMove>();
            double[] increment = new double[Start.Length];

            for (int i = 0; i < Start.Length; i++)
            {
                if(Start[i] != 9E+09)
                {
                    increment[i] = (To[i] - Start[i]) / StepCount;
                }

            }

            for (int i = 0; i <= StepCount; i++)
            {
                double[] jvs = new double[Start.Length];
                for (int j = 0; j < Start.Length; j++)
                {
                    if (Start[j] != 9E+09)
                    {
                        jvs[j] = Start[j] + increment[j] * i;
                    }
                    else
                    {
                        jvs[j] = 9E+09;
                    }
                }
                IncJointMove jm = new IncJointMove(jvs);
                moveList.Add(jm);
            }
            return moveList.ToArray(); ;
        }

        /// <summary>
        /// Packs the present external-axis values, converted by GetPresentEaxValues with
        /// ConvertToRapid set, into Eax_a to Eax_f; the task's value array must hold at least six
        /// entries. JointMove turns off the arm-angle substitution for multi-axis robots.
        /// </summary>
        public static ExternalAxisValues GetPresentExternalAxes(RsTask task, Boolean JointMove = false)
        {
            double[] eaxValues = GetPresentEaxValues(task, true, JointMove);
            ExternalAxisValues eax = new ExternalAxisValues();
            eax.Eax_a = eaxValues[0];
            eax.Eax_b = eaxValues[1];
            eax.Eax_c = eaxValues[2];
            eax.Eax_d = eaxValues[3];
            eax.Eax_e = eaxValues[4];
            eax.Eax_f = eaxValues[5];
            return eax;
        }
        public static double[] GetPresentEaxValues(RsTask task)
        {
            return GetPresentEaxValues(task, false, false);
        }
        
        /// <summary>
        /// Starts from the task's external axis values and overwrites them with the live joints of
        /// each active mechanical unit that has a mechanism. Logical axis n ≥ 7 goes to index n −
        /// 7, so 7 maps to 0 and 9 to 2. For a multi-axis robot, unless JointMove is set, only
        /// index 0 is replaced by its arm angle, in degrees when ConvertToRapid is set; other units
        /// have each joint passed through ConvertToRapidUnit when ConvertToRapid is set.
        /// </summary>
        public static double[] GetPresentEaxValues(RsTask task, Boolean ConvertToRapid, Boolean JointMove = false)
        {
            double[] eaxValues = task.GetExternalAxisJointValues();
            foreach (RsMechanicalUnit mecUnit in MechanismHelper.GetMechanicalUnitsOfMode(task, MechanicalUnitActivationMode.Active))
            {
                Mechanism mec = mecUnit.Mechanism;
                if (mec != null)
                {                                        
                    int[] la = mecUnit.GetLogicalAxis();
                    int[] MechanismJointIndex = mecUnit.GetMechanismJointIndex();
                    double[] jvs = mec.GetJointValues();
                    JointType[] jointTypes = mec.GetJointTypes();
                    if(mec.MultiAxisRobot == true && JointMove == false)
                    {

                        Matrix4 ArmTrackPointModel = new Matrix4();
                        Matrix4 ArmTrackPointWorld = new Matrix4();
                        double armAngle = 0;
                        double jointAngle = 0;
                        int configuration = 0;
                        if (ControllerHelper.GetArmPlaneInfo(mec, ref ArmTrackPointModel, ref ArmTrackPointWorld, ref armAngle, ref jointAngle, ref configuration))
                        {
                            if (ConvertToRapid)
                            {
                                eaxValues[0] = Math.Globals.RadToDeg(armAngle);
                            }
                            else
                            {
                                eaxValues[0] = armAngle;
                            }
                        }                    
                    }else
                    {
                        // la and MechanismJointIndex are parallel arrays; the shorter one bounds
                        // the loop, and joint indices beyond the mechanism's joint count are
                        // passed over.
                        for (int e = 0; e < la.Length && e < MechanismJointIndex.Length; e++)
                        {
                            if (la[e] >= 7 && MechanismJointIndex[e] < jvs.Length)
                            {
                                if (ConvertToRapid)
                                {
                                    eaxValues[la[e] - 7] = ConvertToRapidUnit(jvs[MechanismJointIndex[e]], jointTypes[MechanismJointIndex[e]]);
                                }
                                else
                                {
                                    eaxValues[la[e] - 7] = jvs[MechanismJointIndex[e]];
                                }
                            }
                        }
                    }
                }
            }
            return eaxValues;
        }
        


        /// <summary>
        /// Applies external-axis values to each active mechanical unit that has a mechanism and is
        /// not a conveyor. For each logical axis n ≥ 7 the value at index n − 7 replaces the mapped
        /// joint unless it equals 9E9; a unit is only written when at least one joint was assigned,
        /// and its remaining joints keep their present values.
        /// </summary>
        public static async Task JumpEaxValuesAsync(RsTask task, double[] externalAxisValues, bool updateController)
        {
            RsMechanicalUnit[] mechanicalUnits = MechanismHelper.GetMechanicalUnitsOfMode(task, MechanicalUnitActivationMode.Active);
            foreach (RsMechanicalUnit mecUnit in mechanicalUnits)
            {
                Mechanism mec = mecUnit.Mechanism;
                if (mec != null)
                {
                    // skip conveyors
                    if (mecUnit.IsConveyor())
                    {
                        continue;
                    }
                    int[] logInd = mecUnit.GetLogicalAxis();
                    int[] MechanismJointIndex = mecUnit.GetMechanismJointIndex();
                    
                    double[] jvs = mec.GetJointValues();
                    Boolean newValue = false;
                    for (int j = 0; j < logInd.Length && j < MechanismJointIndex.Length; j++)
                    {
                        if (logInd[j] >= 7)
                        {
                            if (externalAxisValues[logInd[j] - 7] != 9E9)
                            {
                                if (MechanismJointIndex[j] < jvs.Length)
                                {
                                    newValue = true;
                                    jvs[MechanismJointIndex[j]] = externalAxisValues[logInd[j] - 7];
                                }
                            }
                        }
                    }
                    if (newValue)
                    {
                        await mec.SetJointValuesAsync(jvs, updateController);
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping and skipping as JumpEaxValuesAsync, but each written unit's full joint
        /// array is also added to the returned PathSegmentStep before it is applied. The step is
        /// marked with false, where JumpToMoveAsync and MoveToCircLinAsync pass true when they add
        /// the robot's joints.
        /// </summary>
        public static async Task<PathSegmentStep> JumpEaxValuesAsyncRecorded(RsTask task, double[] externalAxisValues, bool updateController)
        {
            PathSegmentStep stepRecording = new PathSegmentStep();
            RsMechanicalUnit[] mechanicalUnits = MechanismHelper.GetMechanicalUnitsOfMode(task, MechanicalUnitActivationMode.Active);
            foreach (RsMechanicalUnit mecUnit in mechanicalUnits)
            {
                Mechanism mec = mecUnit.Mechanism;
                if (mec != null)
                {
                    // skip conveyors
                    if (mecUnit.IsConveyor())
                    {
                        continue;
                    }
                    int[] logInd = mecUnit.GetLogicalAxis();
                    int[] MechanismJointIndex = mecUnit.GetMechanismJointIndex();

                    double[] jvs = mec.GetJointValues();
                    Boolean newValue = false;
                    for (int j = 0; j < logInd.Length && j < MechanismJointIndex.Length; j++)
                    {
                        if (logInd[j] >= 7)
                        {
                            if (externalAxisValues[logInd[j] - 7] != 9E9)
                            {
                                if (MechanismJointIndex[j] < jvs.Length)
                                {
                                    newValue = true;
                                    jvs[MechanismJointIndex[j]] = externalAxisValues[logInd[j] - 7];
                                }
                            }
                        }
                    }
                    if (newValue)
                    {
                        stepRecording.AddMechanismStep(new PathSegmentMechanismStep(task.Name, false, mec.Name, jvs));
                        await mec.SetJointValuesAsync(jvs, updateController);
                    }
                }
            }
            return stepRecording;
        }

        

        /// <summary>
        /// Converts a joint value for program data: rotational joints are multiplied by 180/π
        /// (radians to degrees), all other types by 1000. Values of 9E9 and above pass through.
        /// Example: rotational 1.5708 gives about 90; linear 0.25 gives 250.
        /// </summary>
        static double ConvertToRapidUnit(double ExtAxValue, JointType JointType)
        {

            double result = ExtAxValue;
            if(ExtAxValue < 9E9)
            {

                if (JointType == JointType.RotationalJoint)
                {
                    result = (ExtAxValue) * (180 / System.Math.PI);
                }
                else
                {
                    result = (ExtAxValue) * 1000;
                }
            }
            return result;
        }


        /// <summary>
        /// Builds the interpolator for a circular move from Start through Circ to End with the
        /// given position and orientation increments, and returns the arc length as SegmentLength:
        /// radius times the sum of the two unsigned angles between the radius vectors. Example:
        /// radius 0.5 and two 90° angles give 0.5·π ≈ 1.571. If ThreePointCircle reports no circle,
        /// SegmentLength stays 0 and the interpolator is still returned.
        /// </summary>
        public static QualeLia.AdditionalTools.CKT_IPOMatrix GetCircInterpolatedPathSegment(Matrix4 Start, RsTarget Circ, RsTarget End
            , double LinIncrement, double AngIncrement, out double SegmentLength)
        {
            SegmentLength = 0;

            QualeLia.AdditionalTools.CKT_IPOMatrix result = new QualeLia.AdditionalTools.CKT_IPOMatrix(Start, Circ.Transform.GlobalMatrix, End.Transform.GlobalMatrix,
              LinIncrement, AngIncrement);
            double radi = 0;
            Vector3 center = new Vector3();
            Vector3 pnormal = new Vector3();
            if (MathFunctions.ThreePointCircle(Start.Translation, Circ.Transform.GlobalMatrix.Translation, End.Transform.GlobalMatrix.Translation,
                    out radi, out center, out pnormal))
            {
                Vector3 v1 = Start.Translation.Subtract(center);
                Vector3 v2 = Circ.Transform.GlobalMatrix.Translation.Subtract(center);
                Vector3 v3 = End.Transform.GlobalMatrix.Translation.Subtract(center);
                double a1 = v1.Angle(v2);
                double a2 = v2.Angle(v3);
                SegmentLength = radi * (a1 + a2);
            }

            return result;
        }
        /// <summary>
        /// Straight-line counterpart: SegmentLength is the distance between the two positions,
        /// ignoring any orientation change.
        /// </summary>
        public static QualeLia.AdditionalTools.CKT_IPOMatrix GetLinInterpolatedPathSegment(Matrix4 Start, RsTarget End, double LinIncrement, double AngIncrement, out double SegmentLength)
        {
           
            QualeLia.AdditionalTools.CKT_IPOMatrix result = new QualeLia.AdditionalTools.CKT_IPOMatrix(Start, End.Transform.GlobalMatrix,
              LinIncrement, AngIncrement);

            Vector3 s = new Vector3();
            s = Start.Translation;
            SegmentLength = s.Distance(End.Transform.GlobalMatrix.Translation);
            return result;
        }




        /// <summary>
        /// Splits a joint move into equal steps so that no joint changes by more than
        /// MaxAngIncrement per step: steps = round(largest change / MaxAngIncrement) + 1, and steps
        /// + 1 entries are returned, from Start to To. Example: Start {0, 0}, To {1.0, 0.5} and
        /// MaxAngIncrement 0.1 give 11 steps and 12 entries, with increments 1/11 and 0.5/11.
        /// Identical arrays give one step and two copies of Start; MaxAngIncrement must be
        /// positive.
        /// </summary>
        public static IncJointMove[] GetInterpolatedJointMove(double[] Start, double[] To, double MaxAngIncrement)
        {
            List<IncJointMove> ret = new List<IncJointMove>();           

            double maxStep = 0;




            for (int i = 0; i < Start.Length; ++i)
            {
                double z = System.Math.Abs(To[i] - Start[i]);
                if (z > maxStep)
                {
                    maxStep = z;
                }

            }
            double dd = Start.Zip(To, (i, t) => System.Math.Abs(t - i)).Max();
            int steps = (System.Convert.ToInt32(System.Math.Round(maxStep / MaxAngIncrement, 0)) + 1);

            double[] increments = new double[Start.Length];
            for (int i = 0; i < Start.Length; ++i)
            {
                increments[i] = (To[i] - Start[i]) / steps;
            }
            for (int j = 0; j <= steps; ++j)
            {
                double[] jval = new double[Start.Length];
                for (int i = 0; i < Start.Length; ++i)
                {
                    jval[i] = Start[i] + increments[i] * j;
                }
                IncJointMove rt = new IncJointMove(jval);
                ret.Add(rt);
            }



            return ret.ToArray();
        }

        /// <summary>
        /// Variant with separate limits for rotational and linear joints: each kind gets its own
        /// step count and the larger one is used so both limits hold. Example: largest linear
        /// change 0.2 at increment 0.006 gives round(33.3) + 1 = 34, largest rotation 0.5 at 0.05
        /// gives 11, so 34 steps and 35 entries. Joints of other types are interpolated but do not
        /// affect the count.
        /// </summary>
        public static IncJointMove[] GetInterpolatedJointMove(double[] Start, double[] To, JointType[] JointTypes, double MaxTranslateIncrement, double MaxAngRotationIncrement)
        {
            List<IncJointMove> ret = new List<IncJointMove>();

            double maxStepRotation = 0;
            double maxStepTranslation = 0;




            for (int i = 0; i < Start.Length; ++i)
            {
                double z = System.Math.Abs(To[i] - Start[i]); 
                if(JointTypes[i] == JointType.RotationalJoint)
                {
                    if (z > maxStepRotation)
                    {
                        maxStepRotation = z;
                    }
                }else if (JointTypes[i] == JointType.LinearJoint)
                {
                    if (z > maxStepTranslation)
                    {
                        maxStepTranslation = z;
                    }
                }
                

            }
           
            int stepsTranslation = (Convert.ToInt32(System.Math.Round(maxStepTranslation / MaxTranslateIncrement, 0)) + 1);
            int stepsRotation = (Convert.ToInt32(System.Math.Round(maxStepRotation / MaxAngRotationIncrement, 0)) + 1);
            // min speed
            int steps = stepsTranslation;
            if(stepsRotation > stepsTranslation)
            {
                steps = stepsRotation;
            }

            double[] increments = new double[Start.Length];
            for (int i = 0; i < Start.Length; ++i)
            {
                increments[i] = (To[i] - Start[i]) / steps;
            }
            for (int j = 0; j <= steps; ++j)
            {
                double[] jval = new double[Start.Length];
                for (int i = 0; i < Start.Length; ++i)
                {
                    jval[i] = Start[i] + increments[i] * j;
                }
                IncJointMove rt = new IncJointMove(jval);
                ret.Add(rt);
            }



            return ret.ToArray();
        }


        /// <summary>
        /// Builds a frame at translation from the z1 and xv directions with FromTwoPointXZ, then
        /// builds a second frame from that frame's own z and x axes, so the result uses the axes as
        /// FromTwoPointXZ resolved them instead of the raw inputs.
        /// </summary>
        public static Matrix4 SpinAroundZVtoXV(Vector3 translation, Vector3 z1, Vector3 xv)
        {


            DRAVEVIO.Robotics.Math.Matrix4 targetFrame = DRAVEVIO.Robotics.Math.Matrix4.FromTwoPointXZ(translation, translation.Add(z1), translation.Add(xv));
            return DRAVEVIO.Robotics.Math.Matrix4.FromTwoPointXZ(translation, translation.Add(new DRAVEVIO.Robotics.Math.Vector3(targetFrame.z)), translation.Add(new DRAVEVIO.Robotics.Math.Vector3(targetFrame.x)));
        }



        #region Tubes
        /// <summary>
        /// Returns tube centre-line points for drawing a path, in the coordinates of the first
        /// frame and starting with its origin. A C_Fine point after a Fine or C_Fine point adds the
        /// arc through it and the two points before it; a FlyBy point after a C_Fine or FlyBy point
        /// adds its position; the Fine or C_Fine point right after an arc is skipped; other
        /// combinations add nothing. pathFramesTypes needs one entry per frame.
        /// </summary>
        public static List<Vector3> GetDisplayTubeArray(List<Matrix4> pathFrames, List<RsPointType> pathFramesTypes, double tubeRadius)
        {
            List<Vector3> DrawPoints = new List<Vector3>();

            Matrix4 InverBase = pathFrames[0].Inverse();

            DrawPoints.Add(InverBase.MultiplyPoint(pathFrames[0].Translation));
        
            bool doNotDraw = false;
            for (int z = 1; z < pathFrames.Count; ++z)
            {

                if (((pathFramesTypes[z] == RsPointType.Fine) || (pathFramesTypes[z] == RsPointType.C_Fine)) && doNotDraw)
                {
                    doNotDraw = false;
                    continue;
                }

                if (((pathFramesTypes[z - 1] == RsPointType.Fine) || (pathFramesTypes[z - 1] == RsPointType.C_Fine)) && (pathFramesTypes[z] == RsPointType.C_Fine))
                {
                    DrawPoints.AddRange(GetCircleSegmentsPoints(InverBase, pathFrames[z - 2].Translation , pathFrames[z - 1].Translation , pathFrames[z].Translation , tubeRadius));
                    doNotDraw = true;
                    continue;

                }
                if (((pathFramesTypes[z - 1] == RsPointType.C_Fine) || (pathFramesTypes[z - 1] == RsPointType.FlyBy)) && (pathFramesTypes[z] == RsPointType.FlyBy))
                {
                    DrawPoints.Add(InverBase.MultiplyPoint(pathFrames[z].Translation));
                    doNotDraw = false;
                    continue;
                }



            }



            return DrawPoints;
        }

        /// <summary>
        /// Samples the arc through p1, p2 and p3 and returns the points after p1 up to and
        /// including p3, transformed by ToCableFrame; no circle gives an empty list. A frame at the
        /// centre with x toward p1 locates p2, and twice p2's polar angle is taken as the arc
        /// angle. Segments = round(angle / acos((r − 0.6·TubeRadius) / r)), at least 2, and exactly
        /// 2 when TubeRadius is not below r. Example: r 0.1, TubeRadius 0.01 and angle π/2 give
        /// acos(0.94) ≈ 0.348, 1.571 / 0.348 ≈ 4.5, so 5 segments, 4 intermediate points plus p3.
        /// </summary>
        private static List<Vector3> GetCircleSegmentsPoints(Matrix4 ToCableFrame, Vector3 p1, Vector3 p2, Vector3 p3, double TubeRadius)
        {

            List<Vector3> Points = new List<Vector3>();
            double radius = 0;
            Vector3 pCenter = new Vector3();
            Vector3 pNormal = new Vector3();
            if (MathFunctions.ThreePointCircle(p1, p2, p3,
                    out radius, out pCenter, out pNormal))
            {
                Matrix4 middleCenter = Matrix4.FromTwoPointXZ(pCenter, p1, pCenter.Add(pNormal));
                Vector3 visualMiddle = middleCenter.Inverse().MultiplyPoint(p2); // visualMiddle = relative to start point position of circle
                double circleStepAngle = System.Math.Atan2(visualMiddle.y, visualMiddle.x) * 2.0; // length of the circle segment
                double circleSegments = 2; // minimum number of segments
                if (TubeRadius < radius)
                {
                    circleSegments = System.Math.Round(circleStepAngle / System.Math.Acos((radius - TubeRadius * 0.6) / radius)); // calculate the number of segments to fullfil proper tube visualization
                    if (circleSegments < 2)
                    {
                        circleSegments = 2; // minimum number of segments
                    }
                }
                // Each pass rotates the frame once more by one segment angle about its z axis, so
                // the i-th point lies i + 1 segments along the arc.
                for (int i = 0; i < circleSegments - 1; ++i)
                {
                    middleCenter.Rotate(middleCenter.Translation, new Vector3(middleCenter.z), circleStepAngle / circleSegments);

                    Vector3 interTarget = middleCenter.MultiplyPoint(new Vector3((double)radius, (double)0, (double)0));
                    Points.Add(ToCableFrame.MultiplyPoint(interTarget));
                }

                Points.Add(ToCableFrame.MultiplyPoint(p3));
            }

            return Points;

        }
        #endregion Tubes

        /// <summary>
        /// Returns a PathGenerator with circular output, no constant length and no reference
        /// surface; the maximum radius, chord fault and minimum distance can be overridden by the
        /// caller.
        /// </summary>
        public static global::RobotStudio.API.Internal.PathGenerator GetDefaultPathGenerator(double MaxRadius = 0.2, double CordaFault = 0.00001, double MinDistance = 0.0002)
        {
            return new global::RobotStudio.API.Internal.PathGenerator
            {
                MaxRadius = MaxRadius,
                CordaFault = CordaFault,
                MinDistance = MinDistance,
                Circular = true,
                ConstantLength = false,
                UseReferenceSurface = false
            };
        }

        /// <summary>
        /// Runs ValidateConfigurationSolutionOnPathSection for each candidate configuration in
        /// turn, then calls SortConfigurationDatasList on the whole set; always returns true.
        /// </summary>
        public static async Task<bool> CheckReachabilityForLinearCircSegments(RsMoveInstruction StartMoveInstruction, PpConfigurationSelectionTools ConfigurationDatas)
        {

            foreach(PpConfigurationSolution cd in ConfigurationDatas.ConfigurationDatas)
            {
                await ValidateConfigurationSolutionOnPathSection(StartMoveInstruction, cd);
            }
            ConfigurationDatas.SortConfigurationDatasList();

            return true;


        }



        /// <summary>
        /// Checks whether a starting configuration can be carried through the run of linear and
        /// circular moves that follows StartMoveInstruction. The start instruction is recorded with
        /// the given configuration, then each following move is computed from the previous one
        /// using the configuration reached at its end, and each reached end and mid point is
        /// recorded in the solution. The walk stops at the first move that is neither linear nor
        /// circular, or at the first incomplete segment, which marks the solution invalid; always
        /// returns true.
        /// </summary>
        public static async Task<bool> ValidateConfigurationSolutionOnPathSection(RsMoveInstruction StartMoveInstruction, PpConfigurationSolution ConfigurationSolution)
        {
           

            RsPathProcedure path = StartMoveInstruction.GetInternalParentOfType<RsPathProcedure>();
            RsTask task = StartMoveInstruction.GetInternalParentOfType<RsTask>();
            RsMoveInstruction priorMoveinstr = StartMoveInstruction.GetNextMoveInstruction();
            // startIndex is the path index of the next move instruction after
            // StartMoveInstruction, where the walk begins; non-move instructions later in the path
            // are passed over.
            int startIndex = priorMoveinstr.GetPathMoveInstructionIndex();
            RsMoveInstruction StartMoveInstructionToProcess = StartMoveInstruction;

            if (startIndex < path.Instructions.Count)
            {
                ConfigurationData ConfigDataForward = ConfigurationSolution.ConfigurationData;
                ConfigurationSolution.AddSegmentTargetData(new AnimationSegmentTargetData(StartMoveInstruction, ConfigDataForward));


                for (int pathIndex = startIndex; pathIndex < path.Instructions.Count; ++pathIndex)
                {


                        if (path.Instructions[pathIndex].TypeDisplayName == "RsMoveInstruction")
                    {
                        RsMoveInstruction mv = (RsMoveInstruction)path.Instructions[pathIndex];

                        // Unreachable robtarget moves are marked CouldNotSolve in the current undo
                        // step before their segment is computed; a completed segment does not
                        // reset that status here.
                        if (mv.HasToRobTarget() && mv.Reachable !=ReachabilityState.Reachable)
                        {
                            ProcessPacHelper.WithUndoAppend("Updated configuration status: " + mv.Name, () => SetAllTargetsConfigurationStatus(mv, ConfigurationStatus.CouldNotSolve));
                        }

                        PpInstructionType InstType = mv.GetInstructionType();
                        if (mv.GetMotionType()!= MotionType.Linear && mv.GetMotionType() != MotionType.Circular)
                        {
                            break;
                        }
 
                        AnimationPathSegment segment = new AnimationPathSegment();
                        if (task.Mechanism.MultiAxisRobot)
                        {
                            // Both builders receive the forward configuration, true, 2 and 0.3,
                            // whereas MoveToInstruction calls them with fewer arguments or with 5
                            // and 5.
                            segment = await MathHelper.GetAnimationLinCircPathSegmentMultiAxesRobot(mv, StartMoveInstructionToProcess, ConfigDataForward, true, 2, 0.3);
                        }
                        else
                        {
                            segment = await MathHelper.GetAnimationLinCircPathSegment(mv, StartMoveInstructionToProcess, ConfigDataForward, true, 2, 0.3);
                        }

                        if (segment.SegmentComplete)
                        {
                            // Chaining: the configuration reached at this move's end becomes the
                            // reference for the next move, and this move becomes the next
                            // segment's start.
                            ConfigDataForward = segment.TargetDataToPoint.ConfigData;

                            StartMoveInstructionToProcess = mv;
                            // A mid point with an empty unique id is not recorded, so only moves
                            // whose segment carries a mid-point target add a second entry.
                            if (segment.TargetDataMidPoint.TargetUniqueId != string.Empty)
                            {
                                ConfigurationSolution.AddSegmentTargetData(segment.TargetDataMidPoint);
                            }
                            ConfigurationSolution.AddSegmentTargetData(segment.TargetDataToPoint);




                        }
                        else
                        {
                            // The value counts path positions from startIndex, including any
                            // non-move instructions in between; a failure at startIndex itself
                            // gives 1.
                            ConfigurationSolution.SetNotValidForProcessSegment(pathIndex-startIndex+1);
                            break;
                        }

                    }
                }

            }
          


            return true;

        }


        /// <summary>
        /// Sets one status on every robtarget returned by GetAllRobTargets for the instruction,
        /// whatever their present status.
        /// </summary>
        public static void SetAllTargetsConfigurationStatus(RsMoveInstruction MoveInstr,ConfigurationStatus Status)
        {
            List<RsRobTarget> RobTargets = MoveInstr.GetAllRobTargets();
            foreach(RsRobTarget target in RobTargets)
            {
                target.ConfigurationStatus = Status;
            }


        }
        /// <summary>
        /// Writes the configurations recorded in a validated solution back to their targets,
        /// located by unique id across the whole station. Targets not found or without a robtarget
        /// are passed over, and a target already Solved with an equal configuration is left
        /// untouched.
        /// </summary>
        public static void UpdateTargetConfigurations(PpConfigurationSolution ConfigurationSolution)
        {
            if (ConfigurationSolution.SegmentTargetDatas.Count == 0)
            {
                return;
            }
            foreach (AnimationSegmentTargetData targetData in ConfigurationSolution.SegmentTargetDatas)
            {

                // FirstOrDefault stops the lazy breadth-first search at the first match, so each
                // lookup walks the station tree only as far as needed.
                RsTarget tg = GetObjectFromUniqueId(targetData.TargetUniqueId).FirstOrDefault() as RsTarget;
                if (tg != null)
                {
                    if(tg.RobTarget != null)
                    {
                        if (tg.RobTarget.ConfigurationStatus != ConfigurationStatus.Solved || tg.RobTarget.ConfigurationData != targetData.ConfigData)
                        {
                            tg.RobTarget.ConfigurationStatus = ConfigurationStatus.Solved;
                            tg.RobTarget.ConfigurationData = targetData.ConfigData;
                        }
                    }
                  
                }
            }
        }

        /// <summary>
        /// Like the two-argument overload, but also stores InternalAxesValue in the first external
        /// axis of the destination and of the circle or via robtarget, read and written with false
        /// as the external-axes flag so the value is stored as given; targets are written
        /// unconditionally rather than only on change. MoveToInstruction passes the arm angle in
        /// degrees here.
        /// </summary>
        public static void UpdateTargetConfigurations(RsMoveInstruction MoveInst, AnimationPathSegment AnimationPathSegment, double InternalAxesValue)
        {
            
                    RsRobTarget target = MoveInst.GetToRobTarget();


                    if (target != null)
                    {
                ExternalAxisValues EAX = target.GetExternalAxes(false);
                EAX.Eax_a = InternalAxesValue;
                target.SetExternalAxes(EAX, false);
                target.ConfigurationStatus = ConfigurationStatus.Solved;
                        target.ConfigurationData = AnimationPathSegment.TargetDataToPoint.ConfigData;

                    }

                    // The circle target takes precedence; the via target is used only when there
                    // is no circle target, and either one is updated only when the segment
                    // recorded a mid point.
                    target = MoveInst.GetCirRobTarget();
                    if (target == null)
                    {
                        target = MoveInst.GetViaRobTarget();
                    }

                    if (target != null && AnimationPathSegment.TargetDataMidPoint.TargetUniqueId != string.Empty)
                    {
                        ExternalAxisValues EAX = target.GetExternalAxes(false);
                        EAX.Eax_a = InternalAxesValue;
                        target.SetExternalAxes(EAX, false);
                        target.ConfigurationStatus = ConfigurationStatus.Solved;
                        target.ConfigurationData = AnimationPathSegment.TargetDataMidPoint.ConfigData;

                    }

                }
        /// <summary>
        /// Copies the segment's end and mid-point configurations into the destination robtarget and
        /// the circle (or else via) robtarget, setting status Solved; each is written only when its
        /// status or configuration differs, and the mid point only when the segment recorded one.
        /// </summary>
        public static void UpdateTargetConfigurations(RsMoveInstruction MoveInst, AnimationPathSegment AnimationPathSegment)
        {



            RsRobTarget target = MoveInst.GetToRobTarget();
            if (target != null)
            {
                if (target.ConfigurationStatus != ConfigurationStatus.Solved || target.ConfigurationData != AnimationPathSegment.TargetDataToPoint.ConfigData)
                {
                    target.ConfigurationStatus = ConfigurationStatus.Solved;
                    target.ConfigurationData = AnimationPathSegment.TargetDataToPoint.ConfigData;
                }
            }

            target = MoveInst.GetCirRobTarget();
            if (target == null)
            {
                target = MoveInst.GetViaRobTarget();
            }

            if (target != null && AnimationPathSegment.TargetDataMidPoint.TargetUniqueId != string.Empty)
            {
                if (target.ConfigurationStatus != ConfigurationStatus.Solved || target.ConfigurationData != AnimationPathSegment.TargetDataMidPoint.ConfigData)
                {
                    target.ConfigurationStatus = ConfigurationStatus.Solved;
                    target.ConfigurationData = AnimationPathSegment.TargetDataMidPoint.ConfigData;
                }
            }
        }




        /// <summary>
        /// Lazily walks the active station's object tree breadth-first and yields every object
        /// whose UniqueId matches; the walk continues past matches, so enumerating the whole result
        /// visits the full tree.
        /// </summary>
        public static IEnumerable<ProjectObject> GetObjectFromUniqueId(string uniqueId)
        {
            Queue<ProjectObject> q = new Queue<ProjectObject>();
            q.Enqueue(Station.ActiveStation);

            while (q.Count > 0)
            {
                var obj = q.Dequeue();
                if (obj.UniqueId == uniqueId)
                {
                    yield return obj;
                }

                foreach (var child in obj?.Children)
                {
                    q.Enqueue(child);
                }
            }
        }



        /// <summary>
        /// Variant of the reference-configuration lookup that returns no external axes: the same
        /// choice of move instruction, with GetConfigFromPriorInst in the role of InsertBefore. A
        /// null instruction gives a default ConfigurationData.
        /// </summary>
        public static ConfigurationData GetReferenceConfigurationOrg(RsMoveInstruction Inst, bool UsePresentMechanismConfig, bool GetConfigFromPriorInst)
        {
            ConfigurationData configData = new ConfigurationData();
            if (Inst == null)
            {
                return configData;
            }
            RsTask task = Inst.GetInternalParentOfType<RsTask>();
            configData = task.Mechanism.GetConfiguration();

            if (UsePresentMechanismConfig == false && Inst != null)
            {
                RsMoveInstruction Mvinstr = null;
                if (GetConfigFromPriorInst)
                {
                    Mvinstr = Inst.GetPriorMoveInstruction();
                }
                else
                {
                    if (Inst.TypeDisplayName == "RsMoveInstruction")
                    {
                        Mvinstr = Inst;
                    }
                    else
                    {
                        Mvinstr = Inst.GetPriorMoveInstruction();
                    }

                }

                if (Mvinstr != null)
                {
                    if (Mvinstr.HasToRobTarget())
                    {
                        configData = Mvinstr.GetToRobTarget().ConfigurationData;
                    }
                    else
                    {
                        double[] jv = Mvinstr.GetToJointTarget().GetJointValues(task.Mechanism, true);
                        configData = task.Mechanism.GetConfiguration(jv);
                    }
                }
            }
            return configData;
        }




        /// <summary>
        /// Convenience overload that discards the external axes.
        /// </summary>
        public static ConfigurationData GetReferenceConfiguration(RsInstruction SelectedInstruction, bool UsePresentMechanismConfig, bool InsertBefore)
        {
            ExternalAxisValues eax = new ExternalAxisValues();
            return GetReferenceConfiguration(SelectedInstruction, UsePresentMechanismConfig, InsertBefore, out eax);
        }


        /// <summary>
        /// Same selection as the task-based overload, but the task is taken from
        /// SelectedInstruction, so a null instruction returns a default ConfigurationData and empty
        /// external axes instead of reading the present mechanism.
        /// </summary>
        public static ConfigurationData GetReferenceConfiguration(RsInstruction SelectedInstruction, bool UsePresentMechanismConfig, bool InsertBefore, out ExternalAxisValues ExtAxSI)
        {
            ConfigurationData configData = new ConfigurationData();
            ExtAxSI = new ExternalAxisValues();
            if(SelectedInstruction == null)
            {
                return configData;
            }
            RsTask task = SelectedInstruction.GetInternalParentOfType<RsTask>();
            configData = task.Mechanism.GetConfiguration();
            double[] eaxValues = task.GetExternalAxisJointValues();
            ExternalAxisValues.SetAxisValues(ref ExtAxSI, eaxValues);

            if (UsePresentMechanismConfig == false && SelectedInstruction != null)
            {
                RsMoveInstruction Mvinstr = null;
                if (InsertBefore)
                {
                    Mvinstr = SelectedInstruction.GetPriorMoveInstruction();
                }
                else
                {
                    if (SelectedInstruction.TypeDisplayName == "RsMoveInstruction")
                    {
                        Mvinstr = SelectedInstruction as RsMoveInstruction;
                    }
                    else
                    {
                        Mvinstr = SelectedInstruction.GetPriorMoveInstruction();
                    }

                }

                if (Mvinstr != null)
                {
                    if (Mvinstr.HasToRobTarget())
                    {
                        ExtAxSI = Mvinstr.GetToRobTarget().GetExternalAxes(true);
                        configData = Mvinstr.GetToRobTarget().ConfigurationData;
                    }
                    else
                    {
                        ExtAxSI = Mvinstr.GetToJointTarget().GetExternalAxes(true);
                        double[] jv = Mvinstr.GetToJointTarget().GetJointValues(task.Mechanism, true);
                        configData = task.Mechanism.GetConfiguration(jv);
                    }
                }
            }
            return configData;
        }
    }
}
