// Stand-in for the host program's API (DRAVEVIO RobotStudio): pausing the simulation, as the host's Pause command does.
namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public static partial class Simulator
    {
        public static void Pause() => SetState(SimulationState.Paused);
    }
}
