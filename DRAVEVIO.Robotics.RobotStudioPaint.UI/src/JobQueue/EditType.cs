/*
 * Lists three edit kinds, New, Edit and Insert, with implicit values 0 to 2.
 */
using DRAVEVIO.Robotics.RobotStudioPaint;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.JobQueue
{
    public enum EditType
    {
        New,
        Edit,
        Insert
    }
}
