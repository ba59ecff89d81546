using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
    /// <summary>
    /// Helpers for the station's smart components and the IO connections between them.
    /// </summary>
    public static partial class SC_Helper
    {
        /// <summary>
        /// Connects a signal of one object to a signal of another, once.
        /// </summary>
        public static void AddIOConnection(Station station, ProjectObject source, string sourceSignal, ProjectObject target, string targetSignal)
        {
            if (station == null || station.Connections.Any(c => c.Source == source && c.SourceSignal == sourceSignal && c.Target == target && c.TargetSignal == targetSignal))
                return;
            station.Connections.Add(new IOConnection(source, sourceSignal, target, targetSignal));
        }
    }
}
