/*
 * Lists two applicator kinds with explicit values: paint gun 0, bell 1.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    internal enum applicatorTypes
    {
        PAINT_GUN = 0,
        BELL_APPLICATOR = 1
    }
}
