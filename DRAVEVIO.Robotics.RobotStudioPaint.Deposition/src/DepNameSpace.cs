/*
 * Declares five view directions and a profile status enum with three distinct values.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    public enum View
    {
        Top,
        Left,
        Right,
        Front,
        Back
    }

    public enum ProfileStatus
    {
        Empty,
        Recorded,
        Executed,
        /// <summary>
        /// Each name from here on is an alias for an earlier value, so for example None == Empty is
        /// true.
        /// </summary>
        None = Empty,
        NoPathRecorded = Empty,
        PathRecorded = Recorded,
        SimulationCompleted = Executed
    }
}
