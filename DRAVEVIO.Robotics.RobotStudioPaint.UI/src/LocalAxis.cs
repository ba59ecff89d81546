using DRAVEVIO.Robotics.RobotStudioPaint;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// The enum of local axis.
    /// </summary>
    public enum LocalAxis
    {
        /// <summary>
        /// dafault
        /// </summary>
        Undefined,
        /// <summary>
        /// The x axis.
        /// </summary>
        X,
        /// <summary>
        /// The y axis.
        /// </summary>
        Y,
        /// <summary>
        /// The z axis.
        /// </summary>
        Z
    }
}
