/*
 * Named group of tags that polls its tags on a one-shot timer, which reschedules itself after each
 * run. Tags are made by the owning Rw6DataServer's CreateTag and held in _tags, which every access
 * locks; refreshing works on a copy so polls don't block adding or removing tags. A tick refreshes
 * the SystemVariable tags and raises the group's data update only while Active is true. An
 * exception escaping a tick turns the group inactive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    [DebuggerDisplay("ServerGroup: {Name}")]
    public class Rw6ServerGroup : DataServerGroupBase
    {
        private List<ServerTagBase> _tags = new List<ServerTagBase>();
        private string _name;
        private bool _active;
        private int _exceptionCount;
        private Timer _updateTimer;
        private bool disposed;
        private Rw6DataServer _server;

        #region Construction and Destruction

        public Rw6ServerGroup(Rw6DataServer server, string name)
        {
            this._name = name;
            this._server = server;
            // Period -1 makes the timer fire once, and WorkerThread sets the next tick itself, so
            // ticks never overlap. The first delay uses the rate at construction, so an UpdateRate
            // set afterwards takes effect from the second tick.
            this._updateTimer = new Timer(new TimerCallback(this.WorkerThread), null, this.GetUpdateRate(), -1);
        }

        #endregion

        #region IDataServerGroup members
        public override bool Active
        {
            get { return this._active; }
            set { this._active = value; }
        }

        public override string Name
        {
            get { return this._name; }
        }

        public override IDataServerTag[] TagList
        {
            get
            {
                lock (this._tags)
                {
                    return this._tags.ToArray();
                }
            }
        }

        public override uint UpdateRate
        {
            get { return this._updaterate; }
            set { this._updaterate = value; }
        }

        public override IDataServerTag AddTag(String TagName)
        {
            lock (this._tags)
            {
                // Check for duplicates
                foreach (ServerTagBase tag in this._tags)
                {
                    // A name already in the group, compared ignoring case, returns the existing
                    // tag instead of creating another.
                    if (tag.Name.ToLower() == TagName.ToLower())
                        return tag;
                }
            }
            // Creation is serialized on the server object, so groups of one server don't create
            // tags concurrently. A null from CreateTag is returned without adding anything.
            lock (_server)
            {
                // Create the tag in the server, we need to do this since the server itself implements caching in a static for the tags
                ServerTagBase tag = _server.CreateTag(TagName);
                if (tag == null)
                    return null;
                lock (this._tags)
                    this._tags.Add(tag);
                return tag;
            }
        }

        public override bool RemoveAllTags()
        {
            lock (this._tags)
            {
                // Each tag is removed and then disposed, working from the end of the list
                // backwards.
                for (int i = this._tags.Count - 1; i >= 0; --i)
                {
                    ServerTagBase t = this._tags[i];
                    this._tags.Remove(t);
                    t.Dispose();
                }
                this._tags.Clear();
            }
            return true;
        }

        public override bool RemoveTag(IDataServerTag Tag)
        {
            // A tag that isn't a ServerTagBase makes this cast throw InvalidCastException.
            ServerTagBase t = (ServerTagBase)Tag;
            lock (this._tags)
            {
                if (this._tags.Contains(t))
                {
                    this._tags.Remove(t);
                    t.Dispose();
                    return true;
                }
            }
            return false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // A second call returns at once. Without disposing, tags and timer are left alone, but
            // the flag still stops WorkerThread from polling.
            if (this.disposed)
                return;
            if (disposing)
            {
                this._active = false;
                this.RemoveAllTags();
                if (this._updateTimer != null)
                {
                    this._updateTimer.Dispose();
                    this._updateTimer = null;
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }

        private uint GetUpdateRate()
        {
            // Sets a floor of 100 ms: a rate of 50 gives 100, while the 250 that JobQueue sets
            // stays 250.
            if (this._updaterate < 100U)
                return 100U;
            else
                return this._updaterate;
        }

        private void WorkerThread(object obj)
        {
            if (!this.disposed)
            {
                try
                {
                    // An inactive group still reschedules, so setting Active back to true resumes
                    // polling at the next tick.
                    if (this._active)
                    {
                        this.RefreshTags();
                    }
                    if (this._updateTimer != null)
                        this._updateTimer.Change(GetUpdateRate(), -1);
                }
                catch (Exception e)
                {
                    // When an exception escapes, the group becomes inactive and the timer is not
                    // rescheduled, so polling stops.
                    Helper.ErrorLog(e);
                    this._active = false;
                    Helper.OutputLog(RobotStudio.LogMessageSeverity.Warning, "IRC5 server", string.Format("Signal group: {0} was set to inactive after a exception. See internal log for more details", Name));
                }
            }
        }

        private void RefreshTags()
        {
            List<ServerTagBase> toRefresh = null;
            lock (this._tags)
            {
                // Tags are refreshed from a copy taken under the lock, so AddTag and RemoveTag
                // aren't held up by slow reads.
                toRefresh = this._tags.ToList();
            }
            foreach (var tag in toRefresh)
            {
                try
                {
                    // Only tags that are SystemVariable are refreshed; others are left as they
                    // are.
                    if (tag as SystemVariable != null)
                        (tag as SystemVariable).RefreshTag();
                }
                catch (Exception e)
                {
                    //need to avoid filling up logs with too many logs in case of stable problem with connection.
                    if (_exceptionCount++ % 1000 == 0)
                    {
                        // The counter is shared by all tags and never reset, so the 1st, 1001st,
                        // 2001st and later failures in that sequence are the ones logged.
                        Helper.ErrorLog(e);
                    }
                }
            }

            // Raised after every refresh pass, even when some tags failed.
            base.FireOnGroupDataUpdate();
        }
    }
}
