// Stand-in for the host program's API (DRAVEVIO RobotStudio): pausing the simulation, as the host's Pause command does.
using System;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public static partial class Simulator
    {
        public static void Pause() { State = SimulationState.Paused; StateChanged?.Invoke(null, EventArgs.Empty); }
    }
}
