namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports
{
    /// <summary>Kinds of events in a recorded session's report; All selects every kind.</summary>
    public enum EventType
    {
        All,
        WindowStarted,
        Error,
        Collision,
        NearMiss,
        NearMissCollision
    }
}
