using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder
{
    /// <summary>
    /// A sink that records a given list of signals: they are enabled when a recording has started
    /// and disabled when it stops.
    /// </summary>
    public abstract class DataRecorderSinkBase2 : DataRecorderSinkBase
    {
        private readonly List<DataRecorderSignal> _signals;

        protected DataRecorderSinkBase2(string sinkId, IList<DataRecorderSignal> signals) : base(sinkId)
        {
            _signals = new List<DataRecorderSignal>(signals ?? new DataRecorderSignal[0]);
            Started += (s, e) => OnSignalsEnabled(0, _signals);
            Stopping += (s, duration) => OnSignalsDisabled(duration, _signals);
        }

        public IList<DataRecorderSignal> Signals => _signals.AsReadOnly();

        protected abstract void OnSignalsEnabled(double time, IEnumerable<DataRecorderSignal> signals);

        protected abstract void OnSignalsDisabled(double time, IEnumerable<DataRecorderSignal> signals);
    }
}
