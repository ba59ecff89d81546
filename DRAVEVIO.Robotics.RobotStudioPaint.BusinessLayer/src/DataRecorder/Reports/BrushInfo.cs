/*
 * Holds one brush value sample for a report, linked to a target, with its absolute start date
 * worked out from an offset in seconds.
 */
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports
{
    public class BrushInfo
    {
        public BrushInfo(double time, DateTime dateTime, float value, ReportTargetInfo targetInfo)
        {
            Time = time;
            // The offset is added to the base time and formatted with the current culture, for
            // example base plus 1.5 seconds.
            StartDate = dateTime.AddSeconds(time).ToString();
            Value = value;
            TargetInfo = targetInfo;
        }

        public float Value { get; private set; }
        public double Time { get; private set; }
        public string StartDate { get; private set; }
        public ReportTargetInfo TargetInfo { get; private set; }
    }
}
