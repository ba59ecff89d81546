/*
 * Abstract base for data servers. It adds alarm and state-change events, the data and alarm prog
 * IDs, and a queue of deferred jobs. CallbackIn adds a job to the queue and starts a one-shot
 * timer if none is pending. When the timer fires, DoJobCallback copies and clears the queue, drops
 * the timer, runs the jobs outside the lock, and then starts a new timer if more jobs arrived
 * meanwhile, including jobs queued by the jobs themselves. The delay is 500 ms when data access
 * has Started and 2000 ms otherwise. Dispose drops pending jobs and the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.Controllers;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public abstract class DataServerBase : ServerBase, IDataServer, ICallback
    {
        #region properties
        public abstract ServerState DataAccessStatus { get; }
        public abstract ServerState AlarmStatus { get; }

        public event AlarmMessageCallback OnAlarmMessage;
        public event ServerStateChangedCallback OnServerStateChange;
        public abstract void BrowseTags(TagFound OnTagFound, TagSearchComplete OnTagSearchComplete);
        public abstract IDataServerGroup AddServerGroup(string groupName);
        public abstract void RemoveServerGroup(IDataServerGroup group);

        public abstract int GetNumberOfTags(bool onlyActive);
        public abstract int GetNumberOfGroups(bool onlyActive);

        public string DataProgId { get { return _dataProgId; } }
        public string AlarmProgId { get { return _alarmProgId; } }
        #endregion

        #region construction
        /// <summary>
        /// Always throws, so subclasses must chain to the five-argument constructor.
        /// </summary>
        public DataServerBase()
        {
            throw new Exception("Use the ServerBase constructor that takes the ServerInfo and Parent as parameters");
        }

        public DataServerBase(string protocol, string name, string node, string dataProgId, string alarmProgId)
            : base(ServerTypes.DataServer, protocol, name, node)
        {
            _dataProgId = dataProgId;
            _alarmProgId = alarmProgId;
        }
        #endregion
        #region public functions
        /// <summary>
        /// Safe to call from any thread. Only a job queued while no timer exists starts one; later
        /// jobs join the same batch and run together when it fires.
        /// </summary>
        public void CallbackIn(Action job)
        {
            lock (_jobs)
            {
                _jobs.Add(job);
                if (_timer == null)
                {
                    // Period Timeout.Infinite makes the timer fire once; DoJobCallback decides
                    // whether to start another.
                    _timer = new Timer(DoJobCallback, null, GetCallbackTime(), Timeout.Infinite);
                }
            }
        }
        #endregion

        #region protected functions
        protected void FireOnAlarmMessage(DateTime timeStamp, string source, Severity severity, string message)
        {
            if (OnAlarmMessage != null)
                OnAlarmMessage(timeStamp, this, source, severity, message);
        }

        protected void FireOnServerStateChanged(ServerState state)
        {
            if (OnServerStateChange != null)
                OnServerStateChange(this, state);
        }
        #endregion

        /// <summary>
        /// Queued jobs are dropped without running. A batch already taken by DoJobCallback still
        /// runs.
        /// </summary>
        public override void Dispose(bool disposing)
        {
            lock (_jobs)
            {
                _jobs.Clear();
                if (_timer != null)
                    _timer.Dispose();
                _timer = null;
            }
        }

        #region private functions
        /// <summary>
        /// Runs on a timer thread. The timer is cleared inside the lock, so CallbackIn calls made
        /// while the batch runs only queue their jobs and do not start a second timer.
        /// </summary>
        private void DoJobCallback(object state)
        {
            List<Action> actions;
            lock (_jobs)
            {
                actions = _jobs.ToList();
                _jobs.Clear();
                if (_timer != null) _timer.Dispose();
                _timer = null;
            }

            // Jobs run outside the lock, so they can call CallbackIn without blocking. An
            // exception from one job stops the rest of that batch.
            foreach (Action a in actions)
                a();

            lock (_jobs)
            {
                // Jobs queued during the batch start a fresh timer with a newly computed delay.
                if (_jobs.Count() > 0)
                    _timer = new Timer(DoJobCallback, null, GetCallbackTime(), Timeout.Infinite);
            }

        }

        //need to wait longer for an still OPC item to become initialized
        private int GetCallbackTime()
        {
            // The status is read each time a timer is armed. For example, a server that has not
            // Started waits 2000 ms between batches.
            if (DataAccessStatus == ServerState.Started)
                return 500;
            else
                return 2000;
        }

        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region private data
        private string _dataProgId;
        private string _alarmProgId;
        private Timer _timer;
        /// <summary>
        /// Pending jobs. This list is also the lock for itself and for _timer.
        /// </summary>
        private List<Action> _jobs = new List<Action>();
        #endregion
    }

}
