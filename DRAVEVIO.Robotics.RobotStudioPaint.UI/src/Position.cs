/*
 * Lists six components, Tx through Oz, with implicit values 0 to 5.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    internal enum Position
    {
        Tx,
        Ty,
        Tz,
        Ox,
        Oy,
        Oz

    }
}
