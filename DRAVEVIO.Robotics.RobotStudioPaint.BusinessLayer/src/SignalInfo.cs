namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports;
    using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;

    /// <summary>
    /// Class to manage target and robot state data that corresponds to a DataRecorder signals.
    /// </summary>
    public class SignalInfo
    {
        /// <summary>
        /// Constructs a SignalInfo instance
        /// </summary>
        /// <param name="signals">List of DataRecorder signals</param>
        /// <param name="seasionStartTime">DataRecorderSignal start time. This is the start time of the session.</param>
        /// <param name="dbContent">Content of DataRecorder database</param>
        /// <param name="controller">The controller that shall be analyzed</param>
        /// <param name="ct">Cancellation Token</param>
        public SignalInfo(List<Signal> signals, string seasionStartTime, DataStore dbContent, PaintController controller, CancellationToken ct = default)
        {
            // Every list is created before the loop, so each property is an empty list, never
            // null, when the signal list is empty or no signal matches.
            this.DbContent = dbContent;
            this.StartTime = seasionStartTime;
            this.A1BrushSignals = new List<LogItemNumber>();
            this.Joint_J1_Signals = new List<LogItemNumber>();
            this.Joint_J2_Signals = new List<LogItemNumber>();
            this.Joint_J3_Signals = new List<LogItemNumber>();
            this.Joint_J4_Signals = new List<LogItemNumber>();
            this.Joint_J5_Signals = new List<LogItemNumber>();
            this.Joint_J6_Signals = new List<LogItemNumber>();
            this.c1PositionSignals = new List<LogItemNumber>();
            this.JobCompleteSignals = new List<LogItemBit>();
            this.TargetChangedSignals = new List<LogItemString>();
            this.ExternalJoint_J1_Signals = new List<LogItemNumber>();
            this.Signals = signals;

            // Either unit may be null; the ?. below then passes a null name to the joint and
            // target-change checks instead of throwing here.
            var mechanicalUnit = HelperFunction.GetMechanicalunit(controller, MechanicalUnitType.Robot);
            var externalJoint = HelperFunction.GetMechanicalunit(controller, MechanicalUnitType.LinearTrack);

            // Cancellation is checked once per signal, so fetching and sorting one large signal
            // runs to the end before the token is seen again.
            foreach (var signal in this.Signals)
            {
                // Check for cancellation.
                ct.ThrowIfCancellationRequested();

                // The checks below are separate ifs, not else-ifs, so one number signal's items
                // can go into several lists when more than one check matches.
                if (signal.DataType == SignalDataType.Number)
                {
                    // Items are sorted by InternalTime within this signal only. When two signals
                    // feed the same list, AddRange appends one block after the other, so the list
                    // is ordered within each block but not overall.
                    var signalItems = this.DbContent.GetNumberLogItemsBySignal(signal.SignalId).OrderBy(o => o.InternalTime).ToList().AsReadOnly();
                    if (HelperFunction.IsIoSignalAvailableForController(signal, controller, "A1Brush"))
                    {
                        this.A1BrushSignals.AddRange(signalItems);
                    }

                    if (HelperFunction.IsIoSignalAvailableForController(signal, controller, "c1Position"))
                    {
                        this.c1PositionSignals.AddRange(signalItems);
                    }

                    if (HelperFunction.IsJointSignalAvailableForController(signal, controller, mechanicalUnit?.Name, 1))
                    {
                        this.Joint_J1_Signals.AddRange(signalItems);
                    }

                    if (HelperFunction.IsJointSignalAvailableForController(signal, controller, mechanicalUnit?.Name, 2))
                    {
                        this.Joint_J2_Signals.AddRange(signalItems);
                    }

                    if (HelperFunction.IsJointSignalAvailableForController(signal, controller, mechanicalUnit?.Name, 3))
                    {
                        this.Joint_J3_Signals.AddRange(signalItems);
                    }

                    if (HelperFunction.IsJointSignalAvailableForController(signal, controller, mechanicalUnit?.Name, 4))
                    {
                        this.Joint_J4_Signals.AddRange(signalItems);
                    }

                    if (HelperFunction.IsJointSignalAvailableForController(signal, controller, mechanicalUnit?.Name, 5))
                    {
                        this.Joint_J5_Signals.AddRange(signalItems);
                    }

                    if (HelperFunction.IsJointSignalAvailableForController(signal, controller, mechanicalUnit?.Name, 6))
                    {
                        this.Joint_J6_Signals.AddRange(signalItems);
                    }

                    // Joint 1 of the linear track unit uses the same joint check as the robot
                    // axes, but with the track's name.
                    if (HelperFunction.IsJointSignalAvailableForController(signal, controller, externalJoint?.Name, 1))
                    {
                        this.ExternalJoint_J1_Signals.AddRange(signalItems);
                    }
                }

                // Signals of any type other than number, digital input or text string are skipped.
                if (signal.DataType == SignalDataType.DigitalInput)
                {
                    var signalItems = this.DbContent.GetBitLogItemsBySignal(signal.SignalId).OrderBy(o => o.InternalTime).ToList().AsReadOnly();
                    if (HelperFunction.IsIoSignalAvailableForController(signal, controller, "JobComplete"))
                    {
                        // Only samples whose value is true are kept; false samples of the job
                        // complete signal never reach the list.
                        signalItems.Where(x => x.Value).ToList().ForEach(x => this.JobCompleteSignals.Add(x));
                    }
                }

                if (signal.DataType == SignalDataType.TextString)
                {
                    var signalItems = this.DbContent.GetStringLogItemsBySignal(signal.SignalId).OrderBy(o => o.InternalTime).ToList().AsReadOnly();

                    // Check for target change
                    if (HelperFunction.IsTargetChangeSignalAvailableForController(signal, controller, mechanicalUnit?.Name))
                    {
                        // Target changes are matched on the robot unit's name, not the linear
                        // track's.
                        this.TargetChangedSignals.AddRange(signalItems);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the start time of DataRecorderSignal.
        /// </summary>
        /// <value>
        /// The start time of DataRecorderSignal.
        /// </value>
        public string StartTime { get; private set; }

        /// <summary>
        /// Gets a list of a1brush signals.
        /// </summary>
        /// <value>
        /// The a1brush signals.
        /// </value>
        public List<LogItemNumber> A1BrushSignals { get; private set; }

        /// <summary>
        /// Gets a list of c1position signals.
        /// </summary>
        /// <value>
        /// The c1position signals.
        /// </value>
        public List<LogItemNumber> c1PositionSignals { get; private set; }

        /// <summary>
        /// Gets the DataRecorder content as a DataStore.
        /// </summary>
        /// <value>
        /// Database based on DataStore.
        /// </value>
        public DataStore DbContent { get; private set; }

        /// <summary>
        /// Gets a list of job complete signals.
        /// </summary>
        /// <value>
        /// The job complete signals.
        /// </value>
        public List<LogItemBit> JobCompleteSignals { get; private set; }

        /// <summary>
        /// Gets a list of Joint1 signals.
        /// </summary>
        /// <value>
        /// The joint J1 signals.
        /// </value>
        public List<LogItemNumber> Joint_J1_Signals { get; private set; }

        /// <summary>
        /// Gets a list of Joint2 signals.
        /// </summary>
        /// <value>
        /// The joint J2 signals.
        /// </value>
        public List<LogItemNumber> Joint_J2_Signals { get; private set; }

        /// <summary>
        /// Gets a list of Joint3 signals.
        /// </summary>
        /// <value>
        /// The joint J3 signals.
        /// </value>
        public List<LogItemNumber> Joint_J3_Signals { get; private set; }

        /// <summary>
        /// Gets a list of Joint4 signals.
        /// </summary>
        /// <value>
        /// The joint J4 signals.
        /// </value>
        public List<LogItemNumber> Joint_J4_Signals { get; private set; }

        /// <summary>
        /// Gets a list of Joint5 signals.
        /// </summary>
        /// <value>
        /// The joint J5 signals.
        /// </value>
        public List<LogItemNumber> Joint_J5_Signals { get; private set; }

        /// <summary>
        /// Gets a list of Joint6 signals.
        /// </summary>
        /// <value>
        /// The joint J6 signals.
        /// </value>
        public List<LogItemNumber> Joint_J6_Signals { get; private set; }

        /// <summary>
        /// Gets a list of external joint1 signals.
        /// </summary>
        /// <value>
        /// The joint J1 signals.
        /// </value>
        public List<LogItemNumber> ExternalJoint_J1_Signals { get; private set; }

        /// <summary>
        /// Gets a list of DataRecorderSignals.
        /// </summary>
        /// <value>
        /// The signals of DataRecorder.
        /// </value>
        public List<Signal> Signals { get; private set; }

        /// <summary>
        /// Gets a list of target changed signals.
        /// </summary>
        /// <value>
        /// The target change signals.
        /// </value>
        public List<LogItemString> TargetChangedSignals { get; private set; }
    }
}
