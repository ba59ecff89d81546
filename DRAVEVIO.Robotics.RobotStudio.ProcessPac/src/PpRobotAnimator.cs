using DRAVEVIO.Robotics.RobotStudio.Diagnostics;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    //
    // We send the robot graphic component to the actual robot model. 
    // It shows how the GetJointValues methods is used for retrieving, updating and animating a robot model.
    //
    public class PpRobotAnimator
    {
        /// <summary>
        /// Animates one mechanism from its current joints to TargetJointValues.
        /// </summary>
        private readonly Mechanism _mechanism;

        public double[] TargetJointValues { get; private set; }

        private Task _updateTask = null;

        public bool Done { get; private set; } = false;

        public PpRobotAnimator(Mechanism mechanism)
        {
            if (mechanism == null)
            {
                throw new System.ArgumentNullException(nameof(mechanism));
            }
            _mechanism = mechanism;
        }

        /// <summary>
        /// Returns false if no target has been set, if the move is cancelled, or if the final set
        /// fails. Done is set in every case.
        /// </summary>
        public async Task<bool> AnimateRobotAsync(int SpeedSetting, CancellationToken Token, bool UpdateController = false)
        {
            bool RetVal = false;
            double duration = 0;
            if (TargetJointValues != null)
            {
                const double velocityInDegreesPerSecond = 22.5;

                double[] initialJointValues = _mechanism.GetJointValues();
                // The largest joint change in degrees. The arrays are assumed to be the same
                // length; Zip stops at the shorter one.
                double dif = initialJointValues.Zip(TargetJointValues, (i, t) => { return System.Math.Abs(t - i); }).Max() * (180 / System.Math.PI);
                int speedSetting = SpeedSetting < 1 ? 1 : SpeedSetting;
                if (speedSetting > 10) speedSetting = 10;
                // For example, 45 degrees at speed 1 gives 2 s.
                duration = dif / (velocityInDegreesPerSecond * speedSetting);
                _mechanism.Highlight(true, _mechanism.Color);
                if (duration > 0.01)
                {
                    await ApiServices.Graphics.Animation.Animate(
                        new Action<double>((t) =>
                        {
                            if (!Token.IsCancellationRequested)
                            {
                                // animate the robot
                                try
                                {
                                    _mechanism.SetJointValuesAsync(InterpolateArray(initialJointValues, TargetJointValues, t), false).Wait(Token);
                                }
                                catch (OperationCanceledException)
                                {
                                    RetVal = false;
                                }
                            }
                            else
                            {
                                RetVal = false;
                            }
                        }
                    ),
                duration / 4,
                "Robot Animation");
                }
                // On cancel the robot stays in its interpolated pose and no final undo step is
                // recorded.
                if (Token.IsCancellationRequested)
                {
                    RetVal = false;
                }
                else
                {
                    // Set the exact target values for the last segment.
                    Project.UndoContext.AppendToUndoStep("Robot Animation");
                    bool Result = await _mechanism.SetJointValuesAsync(TargetJointValues, UpdateController);
                    RetVal = Result;
                    Project.UndoContext.EndUndoStep();
                }
                _mechanism.Highlight(false, _mechanism.Color);
            }
            Done = true;
            return RetVal;
        }

        /// <summary>
        /// Linear interpolation for each element: t = 0 gives initial and t = 1 gives target. t is
        /// not clamped.
        /// </summary>
        public static double[] InterpolateArray(double[] initialValues, double[] targetValues, double t)
        {
            if (initialValues.Length != targetValues.Length)
                throw new ArgumentException("Non-matching array lengths.");

            double[] result = new double[initialValues.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (1 - t) * initialValues[i] + t * targetValues[i];
            }

            return result;
        }

        //
        // The only API call that must be performed from the main thread is to retrieve all attributes for a target.
        // To allow this method to be called from a background thread, the first thing we do is to initiate a task for
        // us continuing from this method that will run on main thread. That allows us to immediately exit this method
        // and thus guaranteed to return control to the callee. 
        //
        public void SetTargetJointValues(RsTarget target)
        {
            // The inverse kinematics task can start only once for each animator.
            if (_updateTask != null)
            {
                throw new InvalidOperationException("May only set target once");
            }
            _updateTask = SetTargetJointValuesInternal(target);
            ObserveTask(_updateTask);
        }
        //
        // This method is used when the animator is running and another robot is moved into the same location.
        // Then this method is called to update the Animator to the new target position.
        //
        public void SetTargetJointValues(double[] jointValues)
        {
            // Overwrites the target unless an update task is still running and has not faulted.
            if (_updateTask == null || _updateTask.IsCompleted || _updateTask.IsFaulted)
            {
                TargetJointValues = jointValues;
            }
        }

        public async Task SetTargetJointValuesInternal(RsTarget target)
        {
            //
            // Note: Any attributes that needs to be accessed later must be retrieved from RobotStudio first. 
            // It is not allowed to retrieve attributes from a background thread which is the reason for retrieving the 
            // values here instead of later in the RobotAnimator.        
            //
            TargetJointValues = await GetJointValues(target);
        }

        private static Task<double[]> GetJointValues(RsTarget target)
        {
            // The tool providing the transform the target object is attached to is associated 
            // with the first referencing move instruction or active tool if no instruction are available.
            RsToolData tool = GetFirstAssociatedToolData(target);
            // Requires the target's parent to be an RsTask; otherwise the cast throws.
            return ((RsTask)target.Parent).Mechanism.CalculateInverseKinematicsAsync(target, tool, true);
        }

        private static RsToolData GetFirstAssociatedToolData(RsTarget target)
        {
            RsMoveInstruction instruction = GetFirstAssociatedInstruction(target);

            return instruction == null
              ? ((RsTask)target.Parent).ActiveTool
              : instruction.GetToolData();
        }

        private static RsMoveInstruction GetFirstAssociatedInstruction(RsTarget target)
        {
            return target.RobTarget.GetReferencingInstructions()
              .OfType<RsMoveInstruction>()
              .FirstOrDefault();
        }

        /// <summary>
        /// Fire-and-forget wrapper so that inverse kinematics failures are logged instead of going
        /// unobserved.
        /// </summary>
        private async void ObserveTask(Task task)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                ApplicationLogger.LogException(e, false);
            }
        }
    }
}
