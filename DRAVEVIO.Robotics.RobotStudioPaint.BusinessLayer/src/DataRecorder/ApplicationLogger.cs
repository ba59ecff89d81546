/*
 * Sends error messages and exceptions to the logging helpers of the Common layer.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder
{
    internal static class ApplicationLogger
    {
        public static void LogError(string message) => Helper.OutputLog(LogMessageSeverity.Error, message);

        public static void LogException(Exception exception) => Helper.ErrorLog(exception);
    }
}
