/*
 * Lists four control choices; members take implicit values 0 to 3, with AllAxis as the default.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    internal enum ControlType
    {
        AllAxis,
        Position,
        Rotation,
        All

    }
}
