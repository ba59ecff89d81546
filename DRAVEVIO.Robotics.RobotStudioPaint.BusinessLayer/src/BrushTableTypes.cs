/*
 * Declares the callback that reports a file change to a brush device's brush table.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public delegate void BrushTableChangeDelegate(IBrushDevice sender, IBrushTable brushTable, FileChangedType changeType);
}
