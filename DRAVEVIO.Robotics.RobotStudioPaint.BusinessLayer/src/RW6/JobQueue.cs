/*
 * Gives access to a paint controller's job queue and to the material, option and program it is
 * running. Queue changes go out as PCP commands through PaintCommands, each reporting success as a
 * bool. The current queue is read from the controller's JobQueue service into the cached list
 * _queue. Current status comes from RAPID variables polled as tags of a "PaintTags" data-server
 * group set up by the constructor, and tag changes raise MaterialChanged, OptionChanged and
 * ProgramChanged. The controller's queue and cycle-log change events are subscribed to when the
 * first handler joins QueueChanged or LastCycleTimeChanged, and dropped when the last one leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobApi2;
using DRAVEVIO.Robotics.RobApi2.Paint;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using static DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    public class JobQueue : IJobQueue
    {
        private PaintCommands paintCommands;
        /// <summary>
        /// Each status variable name below is this prefix plus the variable. The first segment
        /// "Rapid" makes Rw6DataServer.CreateTag route these tags to its RAB backend, since only
        /// names starting with "RW" go elsewhere.
        /// </summary>
        private const string GLOBAL_PREFIX = "Rapid.T_ROB1.pntloop.";
        private const string RAPID_CURRENT_MATERIAL_VARIABLENAME = GLOBAL_PREFIX + "nMaterialIndex";
        private const string RAPID_CURRENT_OPTION_VARIABLENAME = GLOBAL_PREFIX + "nOption1";
        private const string RAPID_CURRENT_PROGRAM_INDEX_VARIABLENAME = GLOBAL_PREFIX + "nProgramIndex";
        private const string RAPID_CURRENT_PROGRAM_MODULE_VARIABLENAME = GLOBAL_PREFIX + "stProgramModule";
#pragma warning disable IDE1006
        private PaintController _controller;
#pragma warning restore IDE1006
        /// <summary>
        /// A tag is null when the group's AddTag returns null for its name; every reader and the
        /// handler setup check for null before use.
        /// </summary>
        private IDataServerTag _currentMaterialTag;
        private IDataServerTag _currentOptionTag;
        private IDataServerTag _currentProgramIndexTag;
        private IDataServerTag _currentProgramModuleTag;
        /// <summary>
        /// Group that owns the four tags; it polls them and raises their OnDataChanged events.
        /// </summary>
        private IDataServerGroup _paintTagsServerGroup;
        /// <summary>
        /// Cached copy of the controller's queue. Null means it has not been read since
        /// QueueChanged last gained its first subscriber, and the Queue getter reads it then.
        /// UpdateQueue refills it in place under a lock on the list.
        /// </summary>
        private List<IJobData> _queue;

        public IPaintCommands Commands
        {
            get { return this.paintCommands; }
        }

        /// <summary>
        /// OnOperationModeChange
        /// </summary>
        public event EventHandler<EventArgs> OperationModeChanged = delegate { };


        /// <summary>
        /// Initializes a new instance of the <see cref="JobQueue"/> class.
        /// </summary>
        /// <param name="rW6Controller">The r W6 controller.</param>
        public JobQueue(PaintController rW6Controller)
        {
            _controller = rW6Controller;
            paintCommands = new PaintCommands(_controller);
            // Runs last because tag setup needs _controller.DataServer, and the handlers it
            // attaches read the properties of this instance.
            SetupIoSignals();
        }

        /// <summary>
        /// Gets the connection of the controller.
        /// </summary>
        private RobApi2Connection RobApi2Connection
        {
            get { return _controller.RobApi2Connection; }
        }

        #region Paint queue service

        /// <summary>
        /// Occurs when [last cycle time changed].
        /// </summary>
        public event EventHandler<EventArgs> LastCycleTimeChanged
        {
            add
            {
                // Checked before adding, so the controller subscription is made only for the first
                // handler; Task.Run keeps the add from waiting on the controller.
                var shouldRegister = _lastCycleTimeChanged == null
                                     || _lastCycleTimeChanged.GetInvocationList().Count() == 0;
                _lastCycleTimeChanged += value;
                if (shouldRegister)
                {
                    // register to the CycleLogChanged event
                    Task.Run(async () => await RobApi2Connection.Paint.CycleLog.AddHandlerToChangedEvent(CycleLogChanged));
                }
            }
            remove
            {
                _lastCycleTimeChanged -= value;

                // Checked after removing, so the controller subscription is dropped only when no
                // handler is left.
                var unregister = _lastCycleTimeChanged == null
                                 || _lastCycleTimeChanged.GetInvocationList().Count() == 0;
                if (unregister)
                {
                    // unregister from the CycleLogChanged event
                    Task.Run(
                        async () =>
                            await RobApi2Connection.Paint.CycleLog.RemoveHandlerToChangedEvent(CycleLogChanged));
                }
            }
        }
#pragma warning disable RECS0165
        private event EventHandler<EventArgs> _lastCycleTimeChanged;
#pragma warning restore RECS0165

        /// <summary>
        ///     The time stamp of the last cycle in seconds.
        /// </summary>
        public double LastCycleTime
        {
            get
            {
                // Uses the InModuleDuration of the newest cycle-log entry; with no entry yet the
                // getter returns -1.
                var cycleLogEntry = RobApi2Connection.Paint.CycleLog.LastEntry;
                if (cycleLogEntry != null)
                {
                    return cycleLogEntry.InModuleDuration;
                }

                return -1;
            }
        }

        #endregion

        #region Current status of the robot

        /// <summary>
        ///     OnMaterialChanged
        /// </summary>
        public event ChangedEventHandler<object, IMaterial> MaterialChanged;

        /// <summary>
        ///     OnOptionChanged
        /// </summary>
        public event ChangedEventHandler<object, int> OptionChanged;

        /// <summary>
        ///     OnProgramChanged
        /// </summary>
        public event ChangedEventHandler<object, IProgram> ProgramChanged;

        /// <summary>
        ///     Gets the current material from the PAINT I/O signal.
        /// </summary>
        /// <value>
        ///     The material.
        /// </value>
        public IMaterial Material
        {
            get 
            {
                // -1 stands for no readable tag value and makes GetMaterial return null. The value
                // is parsed as an int from its text; text that isn't an integer makes int.Parse
                // throw to the caller, since unlike Option there is no catch here.
                int index = -1;
                if (_currentMaterialTag != null)
                {
                    var value = _currentMaterialTag.Value;
                    if (value != null)
                    {
                        index = int.Parse(value.ToString());
                    }
                }
                return GetMaterial(index); 
            }
        }

        /// <summary>
        ///     Gets the option.
        /// </summary>
        /// <value>
        ///     The option.
        /// </value>
        public int Option
        {
            get
            {
                // Returns 0 both when the tag or its value is missing and when parsing fails (the
                // latter after logging), so 0 doesn't tell these cases apart.
                try
                {
                    return _currentOptionTag != null && _currentOptionTag.Value != null
                            ? int.Parse(_currentOptionTag.Value.ToString())
                            : 0;
                }
                catch (Exception e)
                {
                    Helper.ErrorLog(e);
                    return 0;
                }
            }
        }

        /// <summary>
        ///     Gets the current program.
        /// </summary>
        /// <value>
        ///     The program.
        /// </value>
        public IProgram Program
        {
            get
            {
                // Parses the same way as Material: -1 when there is no value, which GetProgram
                // turns into null.
                int index = -1;
                if (_currentProgramIndexTag != null)
                {
                    var value = _currentProgramIndexTag.Value;
                    if (value != null)
                    {
                        index = int.Parse(value.ToString());
                    }
                }

                return GetProgram(index);
            }
        }
        #endregion

        #region Job queue access and manipulation

        /// <summary>
        ///     Occurs when [job queue change].
        /// </summary>
        public event QueueChangedEventHandler QueueChanged
        {
            add
            {
                // As with LastCycleTimeChanged, checked before adding so only the first subscriber
                // registers with the controller.
                var shouldRegister = _queueChanged == null || _queueChanged.GetInvocationList().Count() == 0;
                _queueChanged += value;
                if (shouldRegister)
                {
                    // Changes were not followed without a subscriber, so the next read of Queue reads the controller again.
                    _queue = null;
                    // register to the JobQueueChanged event
                    Task.Run(async () => await RobApi2Connection.Paint.JobQueue.AddHandlerToChangedEvent(JobQueueChanged));
                }
            }
            remove
            {
                _queueChanged -= value;

                // Checked after removing; once unregistered, _queue stops being refreshed until a
                // new first subscriber clears it.
                var unregister = _queueChanged == null || _queueChanged.GetInvocationList().Count() == 0;
                if (unregister)
                {
                    // unregister from the JobQueueChanged event
                    Task.Run(async () => await RobApi2Connection.Paint.JobQueue.RemoveHandlerToChangedEvent(JobQueueChanged));
                }
            }
        }
#pragma warning disable RECS0165
        private event QueueChangedEventHandler _queueChanged;
#pragma warning restore RECS0165

        /// <summary>
        ///     Gets or sets the queue.
        /// </summary>
        /// <value>
        ///     The queue.
        /// </value>
        /// 
        public IList<IJobData> Queue
        {
            get
            {
                // The read runs on the thread pool and the wait is capped at 3000 ms. GetQueue
                // assigns a new empty list before it awaits the controller, so a read still
                // running when the wait ends leaves the getter returning that list, possibly
                // empty.
                if (_queue == null)
                {
                    Task.Run(() => GetQueue()).Wait(3000);
                    return _queue;
                }
                // This is the live cache, which UpdateQueue clears and refills under a lock on it.
                // Without a QueueChanged subscriber nothing refreshes it, so it stays as last
                // read.
                return _queue;
            }
        }

        /// <summary>
        ///     Gets the job from its position in the list
        /// </summary>
        /// <param name="nQueuePos">Position in list.</param>
        /// <returns>IJobData object if sucessful. NULL if unable to retrieve.</returns>
        public IJobData GetJob(int nQueuePos)
        {
            // Reads one queue entry by position. On success the five return parameters are parsed
            // as program, material, option, quantity and ID, the same order CreateJobData and
            // UpdateQueue pass to JobData; any other result returns null.
            var result = paintCommands.ExecutePCPCommand(PaintCommandIds.JobQueueReadInfo, nQueuePos);
            if (result.Result == PaintCommandResult.Success)
            {
                return new JobData(_controller, int.Parse(result.ReturnParameters[0]),
                    int.Parse(result.ReturnParameters[1]),
                    int.Parse(result.ReturnParameters[2]), int.Parse(result.ReturnParameters[3]),
                    int.Parse(result.ReturnParameters[4]));
            }
            return null;
        }

        #endregion


        #region States

        /// <summary>
        /// Gets the robot state.
        /// </summary>
        /// <value>
        /// The robot state.
        /// </value>
        public Status RobotState
        {
            get
            {
                return GetRobotState();
            }
        }
        #endregion

        /// <summary>
        /// Appends a Job to the Queue.
        /// </summary>
        /// <param name="job">The Job.</param>
        public bool Append(IJobData job)
        {
            // The command takes program, material, option, five zeros and quantity, ten ints in
            // all. Insert and ModifyJob send the same ten plus one more.
            return SendPcpCommand(PaintCommandIds.JobQueueAppend, job.Program, job.Material, job.Option, 0, 0, 0, 0, 0, job.Quantity);
        }

        /// <summary>
        /// Creates the job data.
        /// </summary>
        /// <param name="program">The program.</param>
        /// <param name="material">The material.</param>
        /// <param name="option">The option.</param>
        /// <param name="quantity">The quantity.</param>
        public IJobData CreateJobData(int program, int material, int option, int quantity)
        {
            // Only builds a local JobData with ID 0; nothing reaches the controller until it is
            // passed to Append or Insert.
            return new JobData(_controller, program, material, option, quantity, 0);
        }

        /// <summary>
        /// Deletes the specified Job from the Queue.
        /// </summary>
        /// <param name="job">The Job.</param>
        public bool Delete(IJobData job)
        {
            // Only the job's ID is sent, so the job must carry the ID the controller gave it, as
            // jobs from Queue or GetJob do.
            return SendPcpCommand(PaintCommandIds.JobQueueDelete, job.ID);
        }

        /// <summary>
        /// Erases the Queue.
        /// </summary>
        public bool Erase()
        {
            return SendPcpCommand(PaintCommandIds.JobQueueErase);
        }

        /// <summary>
        /// Clears the Queue.
        /// </summary>
        public bool Clear()
        {
            return SendPcpCommand(PaintCommandIds.JobQueueClear);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inhibited.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is inhibited; otherwise, <c>false</c>.
        /// </value>
        public bool IsInhibited { get; set; }

        /// <summary>
        /// Inserts the specified Job to the specified pos. IJobData.Position.
        /// </summary>
        /// <param name="job">The job.</param>
        public bool Insert(IJobData job)
        {
            // The eleventh argument is job.Position, the place to insert at.
            return SendPcpCommand(PaintCommandIds.JobQueueInsert, job.Program, job.Material, job.Option, 0, 0, 0, 0,
                0, job.Quantity, job.Position);
        }

        /// <summary>
        ///     Modify the quantity of a job
        ///     Note: Parameters of job not used except for acquiring ID
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        public bool ModifyJob(IJobData job)
        {
            try
            {
                // The eleventh argument is job.ID, which picks the entry to change. Unlike the
                // other commands, an exception here is logged and reported as false.
                return SendPcpCommand(PaintCommandIds.JobQueueModify, job.Program, job.Material, job.Option, 0, 0, 0, 0,
                    0, job.Quantity, job.ID);
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }

            return false;
        }

        /// <summary>
        /// Shifts this instance.
        /// </summary>
        public bool Shift()
        {
            return SendPcpCommand(PaintCommandIds.JobQueueShift);
        }

        #region Private methods

        private void _currentMaterialTag_OnDataChanged(IDataServerTag tag)
        {
            // Each of these handlers ignores the tag passed in and re-reads its property, so
            // subscribers get the parsed value; here that is the mapped material or null.
            if (MaterialChanged != null)
            {
                MaterialChanged.Invoke(this, Material);
            }
        }

        private void _currentOptionTag_OnDataChanged(IDataServerTag tag)
        {
            if (OptionChanged != null)
            {
                OptionChanged.Invoke(this, Option);
            }
        }

        private void _currentProgramIndexTag_OnDataChanged(IDataServerTag tag)
        {
            if (ProgramChanged != null)
            {
                ProgramChanged.Invoke(this, Program);
            }
        }

        private void CycleLogChanged(object sender, CycleLogEventArgs e)
        {
            this.FireCycleLogChanged();
        }

        private void FireCycleLogChanged()
        {
            // Raised with empty EventArgs; subscribers read LastCycleTime for the value.
            if (_lastCycleTimeChanged != null)
            {
                _lastCycleTimeChanged(this, new EventArgs());
            }
        }

        private void FireJobQueueChanged()
        {
            if (_queueChanged != null)
            {
                // Reading Queue may itself start a controller read if _queue is null. The copy is
                // taken under the same lock UpdateQueue holds while refilling, so subscribers get
                // a list that later refreshes don't change.
                var queue = Queue;
                List<IJobData> snapshot;
                lock (queue)
                {
                    snapshot = queue.ToList();
                }
                _queueChanged(this, snapshot);
            }
        }

        private IMaterial GetMaterial(int index)
        {
            IMaterial returnValue = null;
            // Index -1 gives null and 0 gives a NoMaterial. Any other index gives the first
            // material in the controller's PaintMappings with that Index, or null when none
            // matches; for example, a tag value of 3 returns the mapping whose Index is 3.
            if (index != -1)
            {
                IMaterial map;
                if (index != 0)
                {
                    map = _controller.PaintMappings.Materials.FirstOrDefault(mat => mat.Index == index);
                }
                else
                {
                    map = new NoMaterial();
                }
                returnValue = map;
            }
            return returnValue;
        }


        private IProgram GetProgram(int index)
        {
            IProgram returnValue = null;
            // Maps the same way as GetMaterial: -1 gives null, 0 a NoProgram, and other indexes
            // the first program in PaintMappings with that Index.
            if (index != -1)
            {
                IProgram maps;
                if (index != 0)
                {
                    maps = _controller.PaintMappings.Programs.FirstOrDefault(pgm => pgm.Index == index);
                }
                else
                {
                    maps = new NoProgram();
                }
                returnValue = maps;
            }
            return returnValue;
        }

        ///<summary>
        ///Gets the robot state.
        ///</summary>
        ///<returns></returns>
        private Status GetRobotState()
        {
            try
            {
                // Runs the state read on a task and blocks on Result. An exception inside the task
                // arrives wrapped in AggregateException and becomes Status.Unknown after logging.
                return Task.Factory.StartNew(() => UpdateImageSource()).Result;
            }
            catch (System.Threading.ThreadAbortException tae)
            {
                Helper.ErrorLog(tae);
                return Status.Unknown;
            }
            catch (AggregateException ae)
            {
                Helper.ErrorLog(ae);
                return Status.Unknown;
            }
        }

        /// <summary>
        /// Updates the image source.
        /// </summary>
        /// <returns></returns>
        private Status UpdateImageSource()
        {
            // Returns Unknown when the paint service or its robot state is missing. Each
            // ControllerState below maps to the Status of the same name, and any other state maps
            // to Unknown.
            if (RobApi2Connection.Paint == null || RobApi2Connection.Paint.RobotState == null)
            {
                return Status.Unknown;
            }
            switch (RobApi2Connection.Paint.RobotState.State)
            {
                case ControllerState.Initializing:
                    return Status.Initializing;
                case ControllerState.SystemFailure:
                    return Status.SystemFailure;
                case ControllerState.Disabled:
                    return Status.Disabled;
                case ControllerState.Stopped:
                    return Status.Stopped;
                case ControllerState.StoppedInJob:
                    return Status.StoppedInJob;
                case ControllerState.ExecutingIdle:
                    return Status.ExecutingIdle;
                case ControllerState.ExecutingJob:
                    return Status.ExecutingJob;
                default:
                    return Status.Unknown;
            }
        }

        /// <summary>
        /// Gets the queue.
        /// </summary>
        /// <returns></returns>
        private async Task<List<IJobData>> GetQueue()
        {
            // A fresh list replaces any earlier one, so references held from before keep their old
            // contents.
            _queue = new List<IJobData>();
            await UpdateQueue();
            return _queue;
        }

        /// <summary>
        /// Callback used when the job queue of the controller changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JobQueueChanged(object sender, QueueChangedEventArgs e)
        {

            // Refreshes on the thread pool so the controller's callback isn't held up.
            // FireJobQueueChanged runs only after UpdateQueue finishes, so subscribers get the new
            // contents.
            Task.Run(async () =>
            {
                await UpdateQueue();
                FireJobQueueChanged();
            });
        }


        /// <summary>
        /// Sends the PCP command.
        /// </summary>
        /// <param name="paintCommand">The proc.</param>
        /// <param name="args">The arg0.</param>
        /// <returns></returns>
        private bool SendPcpCommand(PaintCommandIds paintCommand, params int[] args)
        {
            var response = paintCommands.ExecutePCPCommand(paintCommand, args);
            // True only for a non-null response whose result is Success.
            return !(response == null || response.Result != PaintCommandResult.Success);
        }

        /// <summary>
        /// Setups the io signals.
        /// </summary>
        private void SetupIoSignals()
        {
            _paintTagsServerGroup = _controller.DataServer.AddServerGroup("PaintTags");
            // Polled every 250 ms and active at once, so the tags start refreshing on the group's
            // next timer tick.
            _paintTagsServerGroup.UpdateRate = 250;
            _paintTagsServerGroup.Active = true;

            // Only the program index, material and option tags get change handlers below; the
            // program module tag is added without one.
            _currentProgramIndexTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_PROGRAM_INDEX_VARIABLENAME);
            _currentProgramModuleTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_PROGRAM_MODULE_VARIABLENAME);
            _currentMaterialTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_MATERIAL_VARIABLENAME);
            _currentOptionTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_OPTION_VARIABLENAME);

            if (_currentProgramIndexTag != null)
                _currentProgramIndexTag.OnDataChanged += _currentProgramIndexTag_OnDataChanged;

            if (_currentMaterialTag != null)
                _currentMaterialTag.OnDataChanged += _currentMaterialTag_OnDataChanged;

            if (_currentOptionTag != null)
                _currentOptionTag.OnDataChanged += _currentOptionTag_OnDataChanged;
        }

        /// <summary>
        /// Updates the queue.
        /// </summary>
        private async Task UpdateQueue()
        {
            // Covers a call from JobQueueChanged before anything has created the list.
            if (_queue == null)
                _queue = new List<IJobData>();

            // The controller read is awaited outside the lock, and only the clear and refill are
            // locked. Readers that lock the list, as FireJobQueueChanged does, therefore see it
            // either before or after a refill, never half filled.
            var q = await RobApi2Connection.Paint.JobQueue.GetQueueAsync();

            lock (_queue)
            {
                _queue.Clear();
                foreach (var position in q)
                {
                    // Each controller entry maps to JobData as program index, material index,
                    // option 1, quantity and Id.
                    _queue.Add(new JobData(_controller, position.ProgramIndex,
                        position.MaterialIndex,
                        position.ProgramOption1, position.Quantity, position.Id));
                }
            }
        }

        #endregion
    }
}
