namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
}
