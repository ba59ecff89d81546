/*
 * Holds one report event: its offset in seconds, the session start as text, the event type, a
 * value, an optional collision set name and a log severity.
 */
using System;

using RS = DRAVEVIO.Robotics.RobotStudio;
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports
{
    public class EventLogInfo
    {
        /// <summary>
        /// When not given, the collision set is an empty string and the severity is Information, as
        /// for entries that do not come from collisions.
        /// </summary>
        public EventLogInfo(double time, string SessionStartTime, EventType type, object value, string collisionSet = "", RS.LogMessageSeverity logtype = RS.LogMessageSeverity.Information)
        {
            Time = time;
            StartTime = SessionStartTime;
            Event = type;
            Value = value;
            CollisionSet = collisionSet;
            LogType = logtype;
        }

        public RS.LogMessageSeverity LogType { get; private set; }
        public string StartTime { get; private set; }
        public double Time { get; private set; }
        public string CollisionSet { get; private set; }
        public EventType Event { get; private set; }
        public Object Value { get; private set; }
    }
}
