/*
 * Lists five reference frames; Global, declared first, is the default value 0.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    public enum ReferenceFrame
    {
        Global, 
        Local,
        Workobject,
        Tool,
        UCS
    }
}
