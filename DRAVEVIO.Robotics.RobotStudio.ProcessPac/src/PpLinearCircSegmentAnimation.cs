/*
 * Plays back one or more AnimationPathSegment objects on their mechanisms and then, for a complete
 * first segment, sets the exact end joint values. ComputeDuration derives a time from the first
 * segment only, as the longer of a joint-angle time and a path-length time. SetAnimationStartPoint
 * trims or rewrites the segments' value lists in place before a run. Its stored start fraction
 * feeds the progress that the cancellable Run reports. Each tick interpolates every mechanism of
 * every segment at fraction t, using pair interpolation for joint motion and list interpolation
 * otherwise.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using RobotStudio.API.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class PpLinearCircSegmentAnimation
    {
        /// <summary>
        /// Both constructors clamp this to 1..10, but the public setter does not. It scales both
        /// the joint-angle speed and the linear travel speed in ComputeDuration.
        /// </summary>
        public int SpeedSetting { get; set; } = 5;

        /// <summary>
        /// Segments are played together. Index 0 drives validity, duration, highlight, the result's
        /// motion type and the main-mechanism configuration lookup, so at least one segment must be
        /// present before ValidSegment or any Run.
        /// </summary>
        private List<AnimationPathSegment> _Segments = new List<AnimationPathSegment>();
        private double _duration;
        /// <summary>
        /// False in VR mode, in which case Run and the cancellable Run skip highlighting.
        /// </summary>
        private bool _ShowHighlight = true;
        /// <summary>
        /// Fraction of the path, 0 by default, set by SetAnimationStartPoint. It is used only to
        /// map tick progress into AnimationPointEnd in the cancellable Run.
        /// </summary>
        private double _StoredNewStartPoint = 0;

        /// <summary>
        /// Starts with the given segment as index 0. Example: SpeedSetting 0 becomes 1, and 15
        /// becomes 10.
        /// </summary>
        public PpLinearCircSegmentAnimation(AnimationPathSegment PathSegment, int SpeedSetting, bool VrMode = false)
        {
            _ShowHighlight = !VrMode;
            _StoredNewStartPoint = 0;
            _Segments.Clear();
            _Segments.Add(PathSegment);
            this.SpeedSetting = SpeedSetting < 1 ? 1 : SpeedSetting;
            if (this.SpeedSetting > 10) this.SpeedSetting = 10;
        }
        /// <summary>
        /// Starts with no segments, so AddSegments must add at least one before ValidSegment or any
        /// Run reads index 0.
        /// </summary>
        public PpLinearCircSegmentAnimation(int SpeedSetting, bool VrMode = false)
        {
            _ShowHighlight = !VrMode;
            _StoredNewStartPoint = 0;
            _Segments.Clear();
            this.SpeedSetting = SpeedSetting < 1 ? 1 : SpeedSetting;
            if (this.SpeedSetting > 10) this.SpeedSetting = 10;
        }
        public void AddSegments(List<AnimationPathSegment> SegmentList)
        {
            _Segments.AddRange(SegmentList);
        }
        /// <summary>
        /// A complete first segment is accepted outright. Otherwise, every mechanism of every
        /// segment needs at least two value arrays to interpolate between. Example: an incomplete
        /// segment whose mechanism holds one array fails, and Run then returns at once.
        /// </summary>
        public bool ValidSegment()
        {
            if (_Segments[0].SegmentComplete) return true;
            foreach (AnimationPathSegment path in _Segments)
            {
                foreach (KeyValuePair<Mechanism, List<double[]>> kvp in path.MechanismList)
                {
                    if (kvp.Value.Count <= 1) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Changes the stored value lists in place. Anyone else holding these segments sees the
        /// change, and a second call works on the already trimmed or rewritten lists.
        /// </summary>
        public void SetAnimationStartPoint(double StartPoint)
        {
            //
            // The animation only runs from the given position to end.
            // Default is 0%  
            //
            _StoredNewStartPoint = StartPoint;
            foreach (AnimationPathSegment path in _Segments)
            {
                if (path.MotionType == MotionType.Joint)
                {
                    foreach (KeyValuePair<Mechanism, List<double[]>> kvp in path.MechanismList)
                    {
                        // For joint motion, the first entry is replaced by the interpolated value
                        // at StartPoint, so later ticks begin from that point instead of the
                        // original start.
                        kvp.Value[0] = MathHelper.InterpolateJointValuePair(kvp, StartPoint);
                    }
                }
                else
                {
                    foreach (KeyValuePair<Mechanism, List<double[]>> kvp in path.MechanismList)
                    {
                        // Lists with three or fewer entries, or a StartPoint of 1 or more, are
                        // left untouched.
                        if (kvp.Value.Count > 3 && StartPoint < 1)
                        {
                            // Example: with 11 entries, StartPoint 0.5 gives Start 5, which
                            // removes 4 leading entries and leaves 7. StartPoint 0.95 gives 9,
                            // capped to 8, which removes 7 and leaves 4. The cap always leaves at
                            // least four entries, and a Start of 0 or 1 removes nothing.
                            int Start = (int)System.Math.Floor((kvp.Value.Count - 1) * StartPoint);
                            if (Start > (kvp.Value.Count - 3)) Start = kvp.Value.Count - 3;
                            if (Start > 1) kvp.Value.RemoveRange(0, Start - 1);
                        }
                    }
                }
            }
        }

        public async Task<MoveToResult> Run(bool UpdateController = false)
        {
            // Returned unchanged when the segments fail ValidSegment, carrying only the first
            // segment's motion type.
            MoveToResult RetVal = new MoveToResult(_Segments[0].MotionType);
            if (!ValidSegment()) return RetVal;

            _duration = ComputeDuration();
            bool HighlightOn = false;
            // Below 0.01 seconds, no tick animation or highlight happens, and only the exact
            // end-value step below can move the mechanisms.
            if (_duration > 0.01)     // do an animated move.
            {
                if (_ShowHighlight)
                {
                    // Last() follows the dictionary's enumeration order; the same entry is looked
                    // up again to switch the highlight off afterwards.
                    KeyValuePair<Mechanism, List<double[]>> kvp = _Segments[0].MechanismList.Last();
                    kvp.Key.Highlight(true, kvp.Key.Color);
                    HighlightOn = true;
                }
                // Passes a quarter of the computed duration to the animation service. Each tick
                // sets every mechanism of every segment at fraction t and blocks on each set, so
                // the values apply in order within a tick. Tick sets always pass false; only the
                // final exact set passes UpdateController.
                await ApiServices.Graphics.Animation.Animate(
                    new Action<double>((t) =>
                    {
                        foreach (AnimationPathSegment path in _Segments)
                        {
                            foreach (var kvp in path.MechanismList)
                            {
                                double[] jointPoint;
                                if (path.MotionType == MotionType.Joint)
                                {
                                    jointPoint = MathHelper.InterpolateJointValuePair(kvp, t);
                                }
                                else
                                {
                                    jointPoint = MathHelper.GetInterpolatedJointArray(kvp.Value, t);
                                }
                                kvp.Key.SetJointValuesAsync(jointPoint, false).Wait();
                            }
                        }
                    }
                    ),
                _duration / 4,
                "Robot Animation");
            }
            // Only a complete first segment gets its exact end values at fraction 1, each set in
            // its own undo step. The configuration is read back only from the robot whose name
            // equals MainMechanismName and whose set succeeded; otherwise ConfigData stays as
            // constructed.
            if (_Segments[0].SegmentComplete)
            {
                foreach (var path in _Segments)
                {
                    foreach (KeyValuePair<Mechanism, List<double[]>> kvp in path.MechanismList)
                    {
                        double[] ValueArray;
                        if (path.MotionType == MotionType.Joint)
                        {
                            ValueArray = MathHelper.InterpolateJointValuePair(kvp, 1);
                        }
                        else
                        {
                            ValueArray = MathHelper.GetInterpolatedJointArray(kvp.Value, 1);
                        }
                        Project.UndoContext.AppendToUndoStep("Robot Animation");
                        bool Result = await kvp.Key.SetJointValuesAsync(ValueArray, UpdateController);
                        Project.UndoContext.EndUndoStep();
                        if (Result)
                        {
                            if (kvp.Key.MechanismType == MechanismType.Robot)
                            {
                                if (kvp.Key.Name == _Segments[0].MainMechanismName)
                                {
                                    RetVal.ConfigData = kvp.Key.GetConfiguration();
                                }
                            }
                        }
                    }
                }
            }
            // Switches the highlight off only when it was switched on, which requires both
            // highlighting enabled and a duration above 0.01.
            if (HighlightOn)
            {
                KeyValuePair<Mechanism, List<double[]>> kvp = _Segments[0].MechanismList.Last();
                kvp.Key.Highlight(false, kvp.Key.Color);
            }
            return RetVal;
        }
        /// <summary>
        /// Follows the same flow as the Run above, but checks cancellation on every tick and
        /// reports progress through AnimationPointEnd so a caller can resume from it.
        /// </summary>
        public async Task<MoveToResult> Run(CancellationToken Token, bool UpdateController = false)
        {
            MoveToResult RetVal = new MoveToResult(_Segments[0].MotionType);
            if (!ValidSegment()) return RetVal;

            _duration = ComputeDuration();
            bool HighlightOn = false;
            if (_duration > 0.01)     // do an animated move.
            {
                if (_ShowHighlight)
                {
                    KeyValuePair<Mechanism, List<double[]>> kvp = _Segments[0].MechanismList.Last();
                    kvp.Key.Highlight(true, kvp.Key.Color);
                    HighlightOn = true;
                }
                await ApiServices.Graphics.Animation.Animate(
                    new Action<double>((t) =>
                    {
                        if (Token.IsCancellationRequested)
                        {
                            // Stops the animation service instead of moving the mechanisms any
                            // further.
                            ApiServices.Graphics.Animation.Abort();
                        }
                        else
                        {
                            // Records progress so a caller can resume later. This maps t onto the
                            // range after the stored start point, as a fraction of the whole path.
                            RetVal.AnimationPointEnd = _StoredNewStartPoint + t * (1 - _StoredNewStartPoint);
                            foreach (AnimationPathSegment path in _Segments)
                            {
                                foreach (var kvp in path.MechanismList)
                                {
                                    double[] jointPoint;
                                    if (path.MotionType == MotionType.Joint)
                                    {
                                        jointPoint = MathHelper.InterpolateJointValuePair(kvp, t);
                                    }
                                    else
                                    {
                                        jointPoint = MathHelper.GetInterpolatedJointArray(kvp.Value, t);
                                    }

                                    kvp.Key.SetJointValuesAsync(jointPoint, false).Wait();
                                }
                            }
                        }
                    }
                    ),
                _duration / 4,
                "Robot Animation");
            }
            // A cancelled run skips the exact end values. The mechanisms stay where the last tick
            // put them, and AnimationPointEnd holds the last progress recorded by a tick.
            if (Token.IsCancellationRequested)
            {
                RetVal.Canceled = true;
            }
            else if (_Segments[0].SegmentComplete)
            {
                // Full progress is reported only when the end values are applied. An incomplete,
                // uncancelled segment keeps the progress from its last tick.
                RetVal.AnimationPointEnd = 1;
                foreach (var path in _Segments)
                {
                    foreach (KeyValuePair<Mechanism, List<double[]>> kvp in path.MechanismList)
                    {
                        double[] ValueArray;
                        if (path.MotionType == MotionType.Joint)
                        {
                            ValueArray = MathHelper.InterpolateJointValuePair(kvp, 1);
                        }
                        else
                        {
                            ValueArray = MathHelper.GetInterpolatedJointArray(kvp.Value, 1);
                        }
                        Project.UndoContext.AppendToUndoStep("Robot Animation");
                        bool Result = await kvp.Key.SetJointValuesAsync(ValueArray, UpdateController);
                        Project.UndoContext.EndUndoStep();
                        if (Result)
                        {
                            if (kvp.Key.MechanismType == MechanismType.Robot)
                            {
                                if (kvp.Key.Name == _Segments[0].MainMechanismName)
                                {
                                    RetVal.ConfigData = kvp.Key.GetConfiguration();
                                }
                            }
                        }
                    }
                }
            }
            if (HighlightOn)
            {
                KeyValuePair<Mechanism, List<double[]>> kvp = _Segments[0].MechanismList.Last();
                kvp.Key.Highlight(false, kvp.Key.Color);
            }
            return RetVal;
        }

        /// <summary>
        /// Steps the animation manually instead of through the animation service, redrawing after
        /// each segment. It has no ValidSegment check, no highlight and no cancellation, and
        /// returns a fresh MoveToResult that carries no configuration data.
        /// </summary>
        public async Task<MoveToResult> RunWithGraphicUpdate()
        {
            MoveToResult RetVal = new MoveToResult();
            _duration = ComputeDuration();
            // At 0.05 seconds or less, the loop is skipped and only the end-value step can move
            // the mechanisms.
            if (_duration > 0.05)
            {
                double t = 0;
                // Each step advances t by 0.02 divided by the duration. Example: a duration of 2 s
                // gives a step of 0.01, so t runs 0, 0.01 … 0.99 for 100 steps. Each segment adds
                // a 10 ms delay per step.
                double step = 1 / (_duration / 0.02);
                // All loop ticks share one undo step, which ends after t reaches 1.
                Project.UndoContext.AppendToUndoStep("Robot Animation");
                while (t < 1)
                {
                    foreach (AnimationPathSegment path in _Segments)
                    {
                        foreach (var kvp in path.MechanismList)
                        {
                            double[] jointPoint;
                            if (path.MotionType == MotionType.Joint)
                            {
                                jointPoint = MathHelper.InterpolateJointValuePair(kvp, t);
                            }
                            else
                            {
                                jointPoint = MathHelper.GetInterpolatedJointArray(kvp.Value, t);
                            }
                            kvp.Key.SetJointValuesAsync(jointPoint, false).Wait();
                        }
                        GraphicControl.UpdateAll();
                        await Task.Delay(10);
                    }
                    t += step;
                }
                Project.UndoContext.EndUndoStep();
            }
            // Unlike Run, the exact end values here always pass false for the controller update,
            // and they are applied only for a complete first segment.
            if (_Segments[0].SegmentComplete)
            {
                foreach (var path in _Segments)
                {
                    foreach (KeyValuePair<Mechanism, List<double[]>> kvp in path.MechanismList)
                    {
                        double[] ValueArray;
                        if (path.MotionType == MotionType.Joint)
                        {
                            ValueArray = MathHelper.InterpolateJointValuePair(kvp, 1);
                        }
                        else
                        {
                            ValueArray = MathHelper.GetInterpolatedJointArray(kvp.Value, 1);
                        }
                        Project.UndoContext.AppendToUndoStep("Robot Animation");
                        await kvp.Key.SetJointValuesAsync(ValueArray, false);
                        Project.UndoContext.EndUndoStep();
                    }
                }
                GraphicControl.UpdateAll();
                await Task.Delay(10);
            }
            return RetVal;
        }

        /// <summary>
        /// Returns the larger of a joint-angle time and a path-length time, both taken from the
        /// first segment only; other segments do not affect the duration.
        /// </summary>
        private double ComputeDuration()
        {
            double JointDuration = 0;
            // Stays at 0.5 s only when the first segment has no robot with values. Any such robot
            // overwrites it, even with 0 when its joints do not change.
            double ToDuration = 0.5;        //  0.5 sec
            double duration = 0;

            foreach (KeyValuePair<Mechanism, List<double[]>> kvp in _Segments[0].MechanismList)
            {
                if (kvp.Key.MechanismType == MechanismType.Robot && kvp.Value.Count > 0)
                {
                    double[] StartValues = kvp.Value[0];
                    double[] EndValues = kvp.Value[kvp.Value.Count - 1];
                    // Takes the largest absolute joint change between the first and last array and
                    // converts it from radians to degrees. Across several robots, the largest
                    // change wins because JointDuration keeps the running maximum.
                    double difference = StartValues.Zip(EndValues, (i, t) =>
                    {
                        return System.Math.Abs(t - i);
                    }).Max() * (180 / System.Math.PI);
                    if (JointDuration < difference) JointDuration = difference;
                    // Example: a 90-degree change at SpeedSetting 5 gives 90 / 112.5 = 0.8 s.
                    ToDuration = JointDuration / (22.5 * SpeedSetting);
                }
            }
            // A SegmentLength of zero or less leaves the length time at 0, so the joint time
            // decides.
            if (_Segments[0].SegmentLength > 0)
            {
                // Travel speed runs linearly from 10 at setting 1 to 1000 at setting 10. Example:
                // setting 5 gives a fraction of 4/9 and a speed of 450, so SegmentLength 0.9
                // yields 900 / 450 = 2.0 s. Against the 0.8 s joint time above, 2.0 s is returned.
                double speedSettingFraction = (double)(SpeedSetting - 1) / 9.0;
                double rangeup = 1000;
                double rangedown = 10;
                double travelSpeed = (rangeup - rangedown) * speedSettingFraction + rangedown;
                duration = _Segments[0].SegmentLength * 1000 / travelSpeed;
            }
            if (duration > ToDuration)
            {
                return duration;
            }
            return ToDuration;
        }

    }
}
