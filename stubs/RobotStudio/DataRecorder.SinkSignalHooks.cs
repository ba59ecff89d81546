// Stand-in for the host program's signal data recorder (DRAVEVIO RobotStudio): the simulator's recorder, its sinks by id, and the built-in signals of the station's controllers.
namespace DRAVEVIO.Robotics.RobotStudio
{
    public abstract partial class DataRecorderSinkBase
    {
        protected virtual void OnSignalEnabled(double time, DataRecorderSignal signal) { }
        protected virtual void OnSignalDisabled(double time, DataRecorderSignal signal) { }
    }
}
