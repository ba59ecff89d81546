// Stand-in for the host program's simulation control (DRAVEVIO.Robotics.RobotStudio.Stations): the simulator's state.
using System;

namespace DRAVEVIO.Robotics.RobotStudio.Stations
{
    public enum SimulationState { Stopped, Running, Paused, Ready, Initialized, Starting, Startup, Stopping, Reset }

    public static partial class Simulator
    {
        public static SimulationState State { get; set; } = SimulationState.Stopped;

        /// <summary>Changes the state and raises StateChanged; the data recorder records from a start out of Stopped until the stop,
        /// into the sinks present after StateChanged of the start.</summary>
        private static void SetState(SimulationState state)
        {
            if (State == state) return;
            var was = State;
            State = state;
            if (state == SimulationState.Stopped && DataRecorder.IsRecording) StopRecording();
            StateChanged?.Invoke(null, EventArgs.Empty);
            if (was == SimulationState.Stopped && state == SimulationState.Running) StartRecording();
        }
    }
}

namespace DRAVEVIO.Robotics.Math
{
    /// <summary>A plane given by its normal and a point on it.</summary>
    public partial struct Plane
    {
        public Plane(Vector3 normal, Vector3 point) { normal.Normalize(); Normal = normal; Point = point; }
        public Vector3 Normal { get; }
        public Vector3 Point { get; }
        public Vector3 ProjectPoint(Vector3 p) => p - Normal * (p - Point).Dot(Normal);
        public double GetDistance(Vector3 p) => (p - Point).Dot(Normal);
    }
}
