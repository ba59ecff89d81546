using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality
{
    /// <summary>Hands the values of the signals it records to the job queue or cycle time window that made it.</summary>
    internal class DataRecorderSink : DataRecorderSinkBase
    {
        private readonly object _owner;

        public DataRecorderSink(string sinkId, object owner) : base(sinkId)
        {
            _owner = owner;
        }

        protected override void OnData(double time, DataRecorderSignal signal, object value)
        {
            if (_owner is JobControl.JobQueue.JobQueue)
                ((JobControl.JobQueue.JobQueue)_owner).CheckdoQueuePauseSignal(value);
            else if (_owner is CycleTimeAnalysis.CycleTimeAnalyser)
                ((CycleTimeAnalysis.CycleTimeAnalyser)_owner).CheckdoQueuePauseSignal(signal, value);
        }
    }
}
