using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder
{
    /// <summary>
    /// A sink that records a given list of signals: they are enabled when a recording has started
    /// and disabled when it stops.
    /// </summary>
    public abstract class DataRecorderSinkBase2 : DataRecorderSinkBase
    {
        protected DataRecorderSinkBase2(string sinkId, IList<DataRecorderSignal> signals) : base(sinkId)
        {
            if (signals != null) Signals.AddRange(signals);
            Started += (s, e) => OnSignalsEnabled(0, Signals.ToArray());
            Stopping += (s, duration) => OnSignalsDisabled(duration, Signals.ToArray());
        }

        protected abstract void OnSignalsEnabled(double time, IEnumerable<DataRecorderSignal> signals);

        protected abstract void OnSignalsDisabled(double time, IEnumerable<DataRecorderSignal> signals);
    }
}
