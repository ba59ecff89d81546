/*
 * Pairs a target's unique id with a configuration, describing one point of an animation segment.
 */
using DRAVEVIO.Robotics.RobotStudio.Stations;
using RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudio.ProcessPac
{
    public class AnimationSegmentTargetData
    {
        public string TargetUniqueId { get; set; } = string.Empty;
        public ConfigurationData ConfigData { get; set; }

        public AnimationSegmentTargetData()
        {

        }
        public AnimationSegmentTargetData(string TargetUniqueId)
        {
            this.TargetUniqueId = TargetUniqueId;
        }
        /// <summary>
        /// Takes the id from the move instruction's to-target and stores the configuration exactly
        /// as it is passed in.
        /// </summary>
        public AnimationSegmentTargetData(RsMoveInstruction MoveInstruction, ConfigurationData ConfigData)
        {
            this.TargetUniqueId = MoveInstruction.GetToTarget().UniqueId;
            this.ConfigData = ConfigData;

        }
    }
}
