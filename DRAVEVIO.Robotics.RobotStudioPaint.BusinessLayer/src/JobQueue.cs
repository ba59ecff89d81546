/*
 * Mirrors a paint controller's RAPID job queue, current program, material, option, cycle time and
 * robot state through data server tags, and sends job queue edits as PCP commands. The constructor
 * creates two active server groups, one with UpdateRate 500 and one with 250, adds the tags and
 * attaches a callback to each, which converts the value and raises the matching event. The local
 * queue is rebuilt from the queue tag into a locked list when that tag changes or when the size
 * tag reports a count different from the last rebuild, and callers always receive read-only
 * copies. Append, Insert, ModifyJob, Delete and the other commands do not touch the local list; it
 * changes only when the tags update.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using System.Timers;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class JobQueue:IJobQueue
    {
        private PaintCommands paintCommands;
        private PaintController controller;



        private const string MATERIAL_PREFIX = @"Rapid.pnttask.mcglobal.";
        private const string GLOBAL_PREFIX = @"Rapid.pnttask.global.";
        private const string QDATA_PREFIX = @"Rapid.pnttask.qdata.";
        private const string ROBOT_JOBQUEUE_STATE = GLOBAL_PREFIX + "nQueueState";
        private const string RAPID_NEXT_MATERIAL_VARIABLENAME = "Rapid.pnttask.mcglobal.nSelMtrlIndex";
        private const string RAPID_JOB_QUEUE_VARIABLENAME = "Rapid.pnttask.qdata.JobQueue";
        private const string RAPID_JOB_QUEUE_JOB_QUEUE_SIZE_VARIABLENAME = "Rapid.pnttask.qdata.nJobQueueSize";
        private const string RAPID_CURRENT_PROGRAM_INDEX_VARIABLENAME = "Rapid.pnttask.global.nCurrProgIndex";
        private const string RAPID_CURRENT_PROGRAM_MODULE_VARIABLENAME = "Rapid.pnttask.global.stCurrModule";
        private const string RAPID_CURRENT_OPTION_VARIABLENAME = "Rapid.pnttask.global.nCurrJobOption";
        private const string RAPID_CURRENT_MATERIAL_VARIABLENAME = "Rapid.pnttask.global.nCurrMtrlIndex";
        private const string LASTCYCLETIME_TAGNAME = @"Rapid.pnttask.global.nLastCycleTime";



        /// <summary>
        /// Holds the queue array, its size and the last cycle time, all read at UpdateRate 500.
        /// </summary>
        private IDataServerGroup _jobQueueServerGroup;
        /// <summary>
        /// Holds the current program, material, option and robot state tags, read at UpdateRate
        /// 250.
        /// </summary>
        private IDataServerGroup _paintTagsServerGroup;
        private IDataServerTag _jdQueueTag;
        private IDataServerTag _jobQueueSize;
        private IDataServerTag _currentProgramIndexTag;
        private IDataServerTag _currentProgramModuleTag;
        private IDataServerTag _currentMaterialTag;
        private IDataServerTag _currentOptionTag;
        private IDataServerTag _lastCycleTimeTag;

        private IDataServerTag _robotStateTag;
        private IDataServerTag _robotProcessStateTag;
        private IDataServerTag _robotErrorTag;

        /// <summary>
        /// Recomputed by the state handler; holds its default value until the first state callback
        /// arrives.
        /// </summary>
        private Status _robotStatus;

        public Status RobotState
        {
            get { return this._robotStatus; }
        }

        public IPaintCommands Commands
        {
            get
            {
                return this.paintCommands;
            }
        }

        public PaintController Controller
        {
            get
            {
                return this.controller;
            }
        }



   

        public event ChangedEventHandler<object, IProgram> ProgramChanged;
        public event ChangedEventHandler<object, IMaterial> MaterialChanged;
        public event ChangedEventHandler<object, int> OptionChanged;
        public event ChangedEventHandler<object, IMaterial> NextMaterialChanged;
        public event QueueChangedEventHandler QueueChanged;
        public event EventHandler<EventArgs> LastCycleTimeChanged;
        public event EventHandler<EventArgs> OperationModeChanged;

        private string ROBOT_ROBOTSTATE = GLOBAL_PREFIX + "nRobotState";
        private string ROBOT_PROCESSSTATE = GLOBAL_PREFIX + "nProcessState";
        /// <summary>
        /// An I/O output rather than a RAPID variable; its only effect here is to trigger a status
        /// recompute.
        /// </summary>
        private string ROBOT_ROBOTERROR = @"IO.Output.RobotError";


        internal JobQueue(PaintController controller)
        {
            this.controller = controller;
            this.paintCommands = new PaintCommands(this.controller);


            _jobQueueServerGroup = controller.DataServer.AddServerGroup("JobQueue");
            _jobQueueServerGroup.UpdateRate = 500;
            _jobQueueServerGroup.Active = true;

            _paintTagsServerGroup = controller.DataServer.AddServerGroup("PaintTags");
            _paintTagsServerGroup.UpdateRate = 250;
            _paintTagsServerGroup.Active = true;

            // UpdateJobQueue reads this tag to know how many queue records are live; while it is
            // null or has no value a rebuild leaves the local queue empty.
            _jobQueueSize = _jobQueueServerGroup.AddTag(RAPID_JOB_QUEUE_JOB_QUEUE_SIZE_VARIABLENAME);

            _jdQueueTag = _jobQueueServerGroup.AddTag(RAPID_JOB_QUEUE_VARIABLENAME);
            _lastCycleTimeTag = _jobQueueServerGroup.AddTag(LASTCYCLETIME_TAGNAME);
            _lastCycleTimeTag.OnDataChanged += new DataChangeCallback(_lastCycleTimeTag_OnDataChanged);

            _jdQueueTag.OnDataChanged += new DataChangeCallback(m_jdQueueTag_OnDataUpdate);
            _jobQueueSize.OnDataChanged += new DataChangeCallback(m_jobQueueSize_OnDataChanged);

            _currentProgramIndexTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_PROGRAM_INDEX_VARIABLENAME);
            _currentProgramModuleTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_PROGRAM_MODULE_VARIABLENAME);
            _currentMaterialTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_MATERIAL_VARIABLENAME);
            _currentOptionTag = _paintTagsServerGroup.AddTag(RAPID_CURRENT_OPTION_VARIABLENAME);
            _currentProgramIndexTag.OnDataChanged += new DataChangeCallback(m_CurrentProgramIndexTag_OnDataUpdate);
            _currentMaterialTag.OnDataChanged += new DataChangeCallback(m_CurrentMaterialTag_OnDataUpdate);
            _currentOptionTag.OnDataChanged += new DataChangeCallback(m_CurrentOptionTag_OnDataUpdate);

            // State, process state and the error output all share one handler, so a change on any
            // of them recomputes _robotStatus from the robot state tag and raises
            // OperationModeChanged.
            _robotStateTag = _paintTagsServerGroup.AddTag(ROBOT_ROBOTSTATE);
            _robotStateTag.OnDataChanged += new DataChangeCallback(_robotStateTag_OnDataChanged);
            _robotProcessStateTag = _paintTagsServerGroup.AddTag(ROBOT_PROCESSSTATE);
            _robotProcessStateTag.OnDataChanged += new DataChangeCallback(_robotStateTag_OnDataChanged);
            _robotErrorTag = _paintTagsServerGroup.AddTag(ROBOT_ROBOTERROR);
            _robotErrorTag.OnDataChanged += new DataChangeCallback(_robotStateTag_OnDataChanged);
        }

        /// <summary>
        /// Reads _robotStateTag whichever of the three tags fired, so process state and error
        /// changes only refresh the same status.
        /// </summary>
        void _robotStateTag_OnDataChanged(IDataServerTag tag)
        {
            try
            {
                _robotStatus = ConvertToStatus(_robotStateTag);
            }
            catch (Exception ex)
            {
                Common.Helper.ErrorLog(ex);
                // Used when the state value cannot be parsed as an integer.
                _robotStatus = Status.Disabled;
            }

            // Raised on every callback, even when the computed status is the same as before.
            if (OperationModeChanged != null)
            {
                OperationModeChanged(this, new EventArgs());
            }
        }

        void _lastCycleTimeTag_OnDataChanged(IDataServerTag tag)
        {
            if (LastCycleTimeChanged != null)
                this.LastCycleTimeChanged(this, new EventArgs());
        }

        void m_CurrentOptionTag_OnDataUpdate(IDataServerTag tag)
        {
            if (this.OptionChanged != null)
            {
                // A null tag value is passed as -1; a value int.Parse rejects throws inside the
                // callback, since there is no try here.
                this.OptionChanged(this, ConvertTagToInt(tag.Value));
            }
        }

        void m_NextMaterialTag_OnDataUpdate(IDataServerTag tag)
        {
            if (this.NextMaterialChanged != null)
            {
                this.NextMaterialChanged(this, GetMaterial(ConvertTagToInt(tag.Value)));
            }
        }

        void m_CurrentMaterialTag_OnDataUpdate(IDataServerTag tag)
        {
            if (this.MaterialChanged != null)
            {
                // Subscribers get null for a null tag value or an index with no matching material,
                // and a NoMaterial for index 0.
                this.MaterialChanged(this, GetMaterial(ConvertTagToInt(tag.Value)));
            }
        }

        /// <summary>
        /// Boxed ints are unboxed directly and any other type is parsed from its string form, so
        /// "5" gives 5 while "5.5" makes int.Parse throw. Null gives -1, which GetProgram and
        /// GetMaterial treat as no value.
        /// </summary>
        private int ConvertTagToInt(object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(int))
                {
                    return (int)value;
                }
                else
                {
                    return int.Parse(value.ToString());
                }
            }
            return -1;
        }

        /// <summary>
        /// Maps state codes 0 to 5 onto Status in order. A missing tag, a null value or any other
        /// integer gives Unknown, while a non-integer value makes int.Parse throw, which the state
        /// handler catches.
        /// </summary>
        internal static Status ConvertToStatus(IDataServerTag iDataServerTag)
        {
            if (iDataServerTag == null || iDataServerTag.Value == null)
            {
                return Status.Unknown;
            }
            switch (int.Parse(iDataServerTag.Value.ToString()))
            {
                case 0:
                    return Status.Initializing;
                case 1:
                    return Status.Disabled;
                case 2:
                    return Status.Stopped;
                case 3:
                    return Status.ExecutingIdle;
                case 4:
                    return Status.StoppedInJob;
                case 5:
                    return Status.ExecutingJob;
                default:
                    return Status.Unknown;
            }
        }

        void m_CurrentProgramIndexTag_OnDataUpdate(IDataServerTag tag)
        {
            // The tag argument is not used; the Program property re-reads _currentProgramIndexTag
            // and resolves it.
            if (this.ProgramChanged != null)
                this.ProgramChanged(this, this.Program);
        }

        void m_jobQueueSize_OnDataChanged(IDataServerTag tag)
        {
            // Rebuilds only when the size differs from the count stored by the last completed
            // rebuild: with _lastQueueUpdatedSize 3, a new size of 3 is skipped and 4 reads the
            // queue tag. A null size also converts to -1, so it matches the initial value and is
            // skipped.
            if (ConvertTagToInt(tag.Value) != this._lastQueueUpdatedSize)
            {
                UpdateJobQueue(this._jdQueueTag);
            }
        }

        void m_jdQueueTag_OnDataUpdate(IDataServerTag tag)
        {
            UpdateJobQueue(tag);
        }

        /// <summary>
        /// Guarded by locking on itself. It is cleared and refilled in place and never reassigned,
        /// so every lock uses the same object.
        /// </summary>
        List<IJobData> _queue = new List<IJobData>();
        /// <summary>
        /// Entry count of the last completed rebuild; -1 means no rebuild has finished yet.
        /// </summary>
        int _lastQueueUpdatedSize = -1;

        void UpdateJobQueue(IDataServerTag tag)
        {
            try
            {
                // The nested lock below takes the same monitor again. Monitor locks are reentrant,
                // so the same thread does not block on it.
                lock (this._queue)
                {

                    // A value that is not a list of data nodes leaves the local queue untouched
                    // and raises no event.
                    if (tag.Value is IList<IDataNode>)
                    {
                        IList<IDataNode> queue = tag.Value as IList<IDataNode>;

                        lock (this._queue)
                        {
                            this._queue.Clear();
                            if (_jobQueueSize != null && _jobQueueSize.Value != null)
                            {
                                // The size tag, not the list length, bounds the loop, so only the
                                // first entries records are read. If entries exceeds the list
                                // length, indexing throws into the outer catch, which logs it
                                // before the count is stored or the event is raised.
                                int entries = int.Parse(_jobQueueSize.Value.ToString());
                                Helper.OutputLogDebug("JobQueue, jdQueueTag_onUpdate", "nEntries = " + entries);
                                for (int i = 0; i < entries; i++)
                                {
                                    // Children 4 and 5 of each record are not read; the job ID
                                    // from child 0 goes into JobData's last argument.
                                    this._queue.Add(new JobData(this.controller, int.Parse(queue[i].Children[1].Value.ToString())//Program
                                                                , int.Parse(queue[i].Children[2].Value.ToString())//Material
                                                                , int.Parse(queue[i].Children[3].Value.ToString())//Option
                                                                , int.Parse(queue[i].Children[6].Value.ToString())//Quantity 
                                                                , int.Parse(queue[i].Children[0].Value.ToString())));//JobID

                                }

                                // Stored only after every entry has parsed, so a failed rebuild
                                // does not make the next matching size look already handled.
                                _lastQueueUpdatedSize = entries;
                            }

                            if (this.QueueChanged != null)
                            {
                                // Raised while the queue lock is still held, so a slow handler
                                // delays Queue readers and further rebuilds.
                                this.QueueChanged(this, this.GetQueueCopy());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// True only for a non-null response whose Result is Success; every other outcome becomes
        /// false with no detail.
        /// </summary>
        private bool SendPcpCommand(PaintCommandIds paintCommand, params int[] args)
        {
            IPcpResponse response = Commands.ExecutePCPCommand(paintCommand, args);

            return response!=null && response.Result == PaintCommandResult.Success;
        }

        #region IJobQueue Members

        /// <summary>
        /// Asks the controller for one queue position instead of reading the local list. Return
        /// parameters 0 to 4 are passed in order as JobData's five values, and a Result other than
        /// Success gives null.
        /// </summary>
        public IJobData GetJob(int nQueuePos)
        {
            int[] args = new int[] { nQueuePos };
            IPcpResponse response = Commands.ExecutePCPCommand(PaintCommandIds.JobQueueReadInfo, args);
            if (response.Result == PaintCommandResult.Success)
            {
                return new JobData(this.controller, int.Parse(response.ReturnParameters[0])
                                                , int.Parse(response.ReturnParameters[1])
                                                , int.Parse(response.ReturnParameters[2])
                                                , int.Parse(response.ReturnParameters[3])
                                                , int.Parse(response.ReturnParameters[4]));
            }

            return null;
        }

        public bool ModifyJob(IJobData job)
        {
            try
            {
                // Eight arguments with the job ID last; positions 3, 4 and 6 are sent as 0. An
                // exception while building or sending is logged and reported as false.
                int[] args = new int[] { job.Program,
                                job.Material,
                                job.Option ,  
                                0, 
                                0, 
                                job.Quantity , 
                                0,
                                job.ID};
                
                
                return SendPcpCommand(PaintCommandIds.JobQueueModify, args);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return false;
        }

        public bool Delete(IJobData job)
        {
            int[] args = new int[] { job.ID };
            return SendPcpCommand(PaintCommandIds.JobQueueDelete, args);
        }

        public bool Append(IJobData job)
        {
            // Six arguments carrying no ID or position, with 0 at positions 3 and 4.
            int[] args = new int[] { job.Program,
                                job.Material,
                                job.Option ,  
                                0, 
                                0, 
                                job.Quantity};
            return SendPcpCommand(PaintCommandIds.JobQueueAppend, args);
        }


        public bool Erase()
        {
            return SendPcpCommand(PaintCommandIds.JobQueueErase);
        }

        public bool Clear()
        {
            return SendPcpCommand(PaintCommandIds.JobQueueClear);
        }

        public bool IsInhibited
        {
            get;
            set;
        }

        public bool Insert(IJobData job)
        {
            // Same layout as ModifyJob, but the last slot carries job.Position instead of the job
            // ID.
            int[] args = new int[] { job.Program,
                                job.Material,
                                job.Option ,  
                                0, 
                                0, 
                                job.Quantity,
                                0,
                                job.Position};
            return SendPcpCommand(PaintCommandIds.JobQueueInsert, args);
        }

        public bool Shift()
        {
            return SendPcpCommand(PaintCommandIds.JobQueueShift);
        }

        public IJobData CreateJobData(int program, int material, int option, int quantity)
        {
            // Builds a local JobData with ID 0; nothing reaches the controller until it is passed
            // to a command such as Append or Insert.
            return new JobData(controller, program, material, option, quantity,0);
        }


        public IList<IJobData> Queue
        {
            get
            {
                lock (this._queue)
                {
                    // An empty local list triggers a rebuild from the queue tag before copying, so
                    // the first read fills it; while the queue really is empty, every read
                    // rebuilds again.
                    if (_queue.Count == 0)
                        //if we get a property changed event on job queue we should always invoke Jobqueue when get. 
                        this.UpdateJobQueue(this._jdQueueTag);
                    return GetQueueCopy();
                }
            }
        }
        private IList<IJobData> GetQueueCopy()
        {
            // Copied under the lock and wrapped read-only, so later rebuilds do not change what
            // the caller holds. The JobData objects themselves are shared, not copied.
            List<IJobData> queue = new List<IJobData>();
            lock (this._queue)
            {
                foreach (IJobData j in this._queue)
                {
                    queue.Add(j);
                }
            }
            return queue.AsReadOnly();
        }
        /// <summary>
        /// -1 gives null, 0 gives a NoProgram placeholder, and any other index is looked up in the
        /// controller's paint mappings: 4 returns the first program whose Index is 4, or null when
        /// none has it.
        /// </summary>
        private IProgram GetProgram(int index)
        {
            IProgram p = null;
            if (index != -1)
            {
                if (index != 0)
                    p = controller.PaintMappings.Programs.FirstOrDefault(pgm => pgm.Index == index);
                else
                    p = new NoProgram();
            }
            return p;
        }
        /// <summary>
        /// Same rules as GetProgram applied to materials, with NoMaterial for index 0.
        /// </summary>
        private IMaterial GetMaterial(int index)
        {
            IMaterial p = null;
            if (index != -1)
            {
                if (index != 0)
                    p = controller.PaintMappings.Materials.FirstOrDefault(mat => mat.Index == index);
                else
                    p = new NoMaterial();
            }
            return p;
        }

        public IProgram Program
        {
            get
            {
                int index = -1;
                // Read from the tag on each get; a null value becomes -1 and so null, while a
                // non-numeric value makes int.Parse throw to the caller.
                object o = this._currentProgramIndexTag.Value;
                if (o != null)
                    index = int.Parse(o.ToString());
                return GetProgram(index);
            }
        }

        public IMaterial Material
        {
            get
            {
                int index = -1;
                // Same handling as Program: null gives null, a non-numeric value throws.
                object o = this._currentMaterialTag.Value;
                if (o != null)
                    index = int.Parse(o.ToString());
                return GetMaterial(index);
            }
        }

        public int Option
        {
            get
            {
                try
                {
                    // Unlike Program and Material, a missing value and a parse failure both give 0
                    // instead of null or an exception.
                    if (this._currentOptionTag != null && this._currentOptionTag.Value != null)
                        return int.Parse(_currentOptionTag.Value.ToString());
                    else
                        return 0;
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                    return 0;
                }
            }
        }

        public double LastCycleTime
        {
            get
            {
                double cycleTime = -1;

                if (this._lastCycleTimeTag != null && this._lastCycleTimeTag.Value != null)
                    cycleTime = Convert.ToDouble(_lastCycleTimeTag.Value);

                return cycleTime;
            }
        }
        #endregion

    }
}
