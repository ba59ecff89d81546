/*
 * Polls a named group of server tags on a one-shot thread-pool timer that re-arms itself after
 * each tick, at the update rate but never under 100 ms. Ticks do nothing while the group is
 * inactive. An exception during a refresh is logged and sets the group inactive. Tags are created
 * through the owning server and kept in a list guarded by locking that list. A removed tag is
 * disposed and deregisters itself from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    /// <summary>
    /// Defines a collection type for RobotStudioPaint.ClientServer.ServerTag
    /// </summary>
    internal sealed class RwsServerGroup : DataServerGroupBase
    {
        private string _name;
        /// <summary>
        /// Every read or change of this list in this class happens under lock(_tags).
        /// </summary>
        internal List<RwsServerTag> _tags = new List<RwsServerTag>();
        internal RwsServer _server;

        private bool _active;
        private int _exceptionCount;
        private System.Threading.Timer _updateTimer;
        private bool disposed;

        public RwsServerGroup(RwsServer server, string name)
        {
            this._server = server;
            this._name = name;
            // The timer starts counting at construction even though the group starts inactive;
            // those early ticks only re-arm the timer.
            _updateTimer = new System.Threading.Timer(WorkerThread, null, GetUpdateRate(), -1);
        }

        private uint GetUpdateRate()
        {
            // Example: a rate of 50 gives 100, and 250 gives 250.
            if (_updaterate < 100) return 100;
            else return _updaterate;
        }

        /// <summary>
        /// This thread reads the values for all tags that belong to this signal 
        /// group.
        /// </summary>
        private void WorkerThread(object obj)
        {
            if (disposed) return;

            try
            {
                if (_active)
                {
                    RefreshTags();
                }
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
                // The group stays inactive until Active is set to true again, while the timer
                // keeps ticking.
                _active = false;
                Helper.OutputLogDebug(this.GetType().Name, string.Format("Signal group: {0} was set to inactive after a exception. See internal log for more details", Name));
            }
            //Restart timer.
            System.Threading.Timer timer = _updateTimer;
            // The field is copied first because Dispose can set it to null. A tick racing Dispose
            // can meet an already disposed timer, so ObjectDisposedException is ignored.
            if (timer != null && !disposed)
            {
                try { timer.Change(GetUpdateRate(), -1); }
                catch (ObjectDisposedException) { }
            }
        }

        private void RefreshTags()
        {
            lock (_tags)
            {
                foreach (RwsServerTag tag in _tags)
                {
                }
            }
            FireOnGroupDataUpdate();
        }

        /// <summary>
        /// Set this group to active or inactive state. An inactive signal group/group 
        /// will not read/write to I/O but stay in the inactive state.
        /// </summary>
        public override bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                if (_active)
                {
                    _updateTimer.Change(GetUpdateRate(), -1);
                }
                else
                {
                    // A due time of -1 stops the timer, so the period argument has no effect.
                    _updateTimer.Change(-1, GetUpdateRate());
                }
            }
        }

        public override IDataServerTag AddTag(string TagName)
        {
            RwsServerTag tag = null;
            // If the server returns null, nothing is added and null is returned.
            lock (_server)
            {
                tag = _server.CreateTag(TagName);
                if (tag != null) lock (_tags) _tags.Add(tag);
            }
            return tag;
        }

        /// <summary>
        /// The name of this group.
        /// </summary>
        public override string Name
        {
            get { return _name; }
        }

        public override bool RemoveAllTags()
        {
            lock (_tags)
            {
                // Each tag is taken out of the list before it is disposed, and disposing it also
                // deregisters it from the server.
                for (int i = _tags.Count - 1; i >= 0; i--)
                {
                    RwsServerTag t = _tags[i];
                    _tags.Remove(t);
                    t.Dispose();
                }
                _tags.Clear();
            }
            return true;
        }

        /// <summary>
        /// Remove a tag from this group.
        /// </summary>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public override bool RemoveTag(IDataServerTag Tag)
        {
            // A tag of another type throws InvalidCastException. A tag not in this group returns
            // false and is left undisposed.
            RwsServerTag tag = (RwsServerTag)Tag;
            lock (_tags)
            {
                if (_tags.Contains(tag))
                {
                    _tags.Remove(tag);
                    tag.Dispose();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The tags in this group.
        /// </summary>
        public override IDataServerTag[] TagList
        {
            get
            {
                IDataServerTag[] tagArray;
                lock (_tags)
                {
                    // Returns a copy, so callers can enumerate it while tags are added or removed.
                    tagArray = _tags.ToArray();
                }
                return tagArray;
            }
        }

        public override uint UpdateRate
        {
            get { return _updaterate; }
            set { _updaterate = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated calls return at once, so the base dispose runs only once.
            if (disposed) return;
            if (disposing)
            {
                _active = false;
                RemoveAllTags();
                if (_updateTimer != null)
                {
                    _updateTimer.Dispose();
                    _updateTimer = null;
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Base for server tags: a subclass supplies OnCreateTag, which CreateTag runs only if the tag
    /// is not disposed, releasing the tag's timer first either way.
    /// </summary>
    internal abstract class RwsServerTag : ServerTagBase
    {
        internal RwsServer _server;

        private System.Threading.Timer _timer;
        private bool disposed;

        public RwsServerTag(string name, RwsServer server)
            : base(name, server)
        {
            _server = server;
        }

        public override String ToString() { return Value != null ? Value.ToString() : "(null)"; }

        protected abstract void OnCreateTag();
        protected void CreateTag(object state)
        {
            if (disposed)
            {
                DisposeTimer();
                return;
            }
            DisposeTimer();
            OnCreateTag();
        }

        private void DisposeTimer()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            disposed = true;
            base.Dispose(disposing);
            // Deregistration comes after the base dispose; the group's RemoveTag has already taken
            // the tag out of its own list.
            _server.RemoveTag(this);
            DisposeTimer();
        }
    }
}
