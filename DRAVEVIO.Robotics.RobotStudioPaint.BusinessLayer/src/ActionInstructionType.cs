/*
 * Lists the action instruction kinds: SetBrush, Other and Gun.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public enum ActionInstructionType
    {
        SetBrush,
        Other,
        Gun
    }
}
