using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// A delegate that describes an alarm message callback function
    /// </summary>
    public delegate void AlarmMessageCallback(DateTime TimeStamp, IDataServer server, string Source, Severity Severity, string Message);
}
