using System.ComponentModel;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Configuration.Distribution_Rule
{
    /// <summary>
    /// Defines the supported operations when abstracting a single robot rule to a dual robot rule.
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// Simple copy of both non-mirror and mirror motions to both left and right robots.
        /// </summary>
        [Description("Simple copy")]
        Copy = 0,
        /// <summary>
        /// Copies the non-mirror motions as-is to the left robot, and the mirror motions to the right robot.
        /// </summary>
        [Description("Apply mirror to the right robot")]
        Mirror = 1
    }
}
