using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Writes new robot axis values into a joint target.
    /// </summary>
    internal static class PathEditingHelper
    {
        internal static void UpdateRsJointTarget(RsJointTarget jointTarget, Mechanism mechanism, RobotAxisValues robotAxes)
        {
            jointTarget.SetRobotAxes(robotAxes, false);
        }
    }
}
