/*
 * Holds one animation segment: for each mechanism, an ordered list of joint-value arrays that an
 * animator interpolates between, plus the segment's motion type, length, flags and target data.
 * AddMechanismPathIncrement builds these lists one array at a time. GetConfigurationDataAtStart
 * reads a list's first array to get a robot configuration. GetJointSegmentPresentToSelected reads
 * the lists to derive a new two-point joint segment.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;
using System.Collections.Generic;


namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class AnimationPathSegment
    {
        public string MainMechanismName { get; set; } = string.Empty;
        public double SegmentLength { get; set; }
        /// <summary>
        /// Defaults to true. When it is false, the animator requires at least two arrays per
        /// mechanism and skips setting the exact end values after the animation.
        /// </summary>
        public bool SegmentComplete { get; set; } = true;
        public bool StartPointReachable { get; set; } = false;
        public bool EndPointReachable { get; set; } = false;
        public int ValueCount { get; set; }
        /// <summary>
        /// Keyed by mechanism, so each mechanism has one list. The animator treats the first entry
        /// as the start and the last entry as the end.
        /// </summary>
        public Dictionary<Mechanism, List<double[]>> MechanismList  = new Dictionary<Mechanism, List<double[]>>();
        public MotionType MotionType = MotionType.Linear;
        public AnimationSegmentTargetData TargetDataMidPoint = new AnimationSegmentTargetData();
        public AnimationSegmentTargetData TargetDataToPoint = new AnimationSegmentTargetData();

        /// <summary>
        /// Appends to the mechanism's existing list, or creates the list on first use, so repeated
        /// calls for one mechanism extend its path in call order.
        /// </summary>
        public void AddMechanismPathIncrement(Mechanism Mechanism, double[] AxesValues)
        {
            if (MechanismList.ContainsKey(Mechanism))
            {
                MechanismList[Mechanism].Add(AxesValues);
            }
            else
            {
                List<double[]> NewData = new List<double[]>();
                NewData.Add(AxesValues);
                MechanismList.Add(Mechanism, NewData);
            }
        }
        /// <summary>
        /// Takes the first robot with at least one array, in dictionary enumeration order, and
        /// computes its configuration from that robot's first array. When no robot has values, a
        /// default-constructed ConfigurationData is returned.
        /// </summary>
        public ConfigurationData GetConfigurationDataAtStart()
        {
            ConfigurationData RetVal = new ConfigurationData(); ;
            foreach (KeyValuePair<Mechanism, List<double[]>> kvp in MechanismList)
            {
                if (kvp.Key.MechanismType == MechanismType.Robot && kvp.Value.Count > 0)
                {
                    double[] StartValues = kvp.Value[0];
                    RetVal = kvp.Key.GetConfiguration(StartValues);
                    break;
                }
            }
            return RetVal;
        }
        public AnimationPathSegment(MotionType MotionType)
        {
            this.MotionType = MotionType;
            
        }

        public AnimationPathSegment()
        {
            
        }
        /// <summary>
        /// Builds a Joint segment with exactly two arrays per mechanism: the mechanism's current
        /// joint values, then this segment's value at fraction To. Joint segments with more than
        /// one array use pair interpolation, and all others use list interpolation. The new segment
        /// keeps SegmentLength 0, so the animator times it from joint angles alone.
        /// </summary>
        public AnimationPathSegment GetJointSegmentPresentToSelected(double To)
        {
            AnimationPathSegment Segment = new AnimationPathSegment(MotionType.Joint);
            foreach (KeyValuePair<Mechanism, List<double[]>> kvp in MechanismList)
            {
                // set Current joint values
                double[] jointPoint = kvp.Key.GetJointValues();
                Segment.AddMechanismPathIncrement(kvp.Key, jointPoint);
                if (MotionType == MotionType.Joint && kvp.Value.Count > 1)
                {
                    jointPoint = MathHelper.InterpolateJointValuePair(kvp, To);
                }
                else
                {
                    jointPoint = MathHelper.GetInterpolatedJointArray(kvp.Value, To);
                }
                Segment.AddMechanismPathIncrement(kvp.Key, jointPoint);
            }
            return Segment;
        }
    }
}
