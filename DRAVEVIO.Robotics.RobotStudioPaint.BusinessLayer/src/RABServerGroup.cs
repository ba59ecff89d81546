/*
 * Runs a named set of tags that a timer refreshes in the background. The timer fires once per
 * schedule and WorkerThread re-arms it at the end of each pass; while Active is true a pass polls
 * the tags and raises the group update event. Tags are made through the server's FindOrCreateTag
 * and kept in _tags, which is locked for every read and change. Disposing stops the group, then
 * disposes its tags and the timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.ConfigurationDomain;
using DRAVEVIO.Robotics.Controllers.ExtensionMethods;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    internal sealed class RABServerGroup : DataServerGroupBase
    {
        private string _name;
        internal RABServer _server;
        internal System.Collections.Generic.List<RABServerTag> _tags = new List<RABServerTag>();
        private bool _active = false;
        private int _exceptionCount = 0;
        private Timer _updateTimer;
        private bool disposed = false;

        public RABServerGroup(RABServer server, string name)
        {
            _server = server;
            _name = name;
            // A one-shot timer: the period is Infinite, so the callback reschedules itself.
            _updateTimer = new Timer(WorkerThread, null, GetUpdateRate(), Timeout.Infinite);
        }

        private uint GetUpdateRate()
        {
            // Rates below 100 ms are raised to 100: 50 gives 100, 250 stays 250.
            return _updaterate < 100 ? 100 : _updaterate;
        }

        private void WorkerThread(object obj)
        {
            // A callback already queued when the group was disposed does nothing.
            if (disposed)
                return;

            try
            {
                if (_active)
                    RefreshTags();

                // Re-arming happens only here, after the pass, so an exception before it leaves
                // the timer stopped and the group inactive.
                if (_updateTimer != null)
                    _updateTimer.Change(GetUpdateRate(), Timeout.Infinite);
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
                _active = false;
                Helper.OutputLog(LogMessageSeverity.Warning, "IRC5 server", string.Format("Signal group: {0} was set to inactive after a exception. See internal log for more details", Name));
            }
        }

        private void RefreshTags()
        {
            if (_server.paintController.VirtualController != null && _server.paintController.VirtualController.Connected)
            {
                List<RABServerTag> list = null;

                // Works on a copy so tags can be added or removed while the controller calls run
                // outside the lock.
                lock (_tags)
                {
                    list = _tags.ToList();
                }

                foreach (RABServerTag tag in list)
                {
                    try
                    {
                        // Only SystemVariable tags are polled; RapidVariable keeps its value
                        // current from the controller's ValueChanged event.
                        if (tag is SystemVariable)
                        {
                            ((SystemVariable)tag).RefreshTag();
                        }

                    }
                    catch (Exception exception)
                    {
                        // Logs the first failure and then every thousandth (counts 0, 1000, 2000),
                        // so a tag failing on each pass does not flood the log.
                        if (_exceptionCount++ % 1000 == 0)
                            Helper.ErrorLog(exception);
                    }
                }

                // Raised after each connected pass, even if some tags failed.
                FireOnGroupDataUpdate();
            }
        }

        public override bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;


                if (_updateTimer == null)
                    return;

                try
                {
                    if (_active)
                    {
                        _updateTimer.Change(GetUpdateRate(), Timeout.Infinite);
                    }
                    else
                    {
                        // A due time of Infinite stops the timer; the exceptions caught below come
                        // from a timer disposed or cleared by Dispose meanwhile.
                        _updateTimer.Change(Timeout.Infinite, GetUpdateRate());
                    }
                }
                catch (ObjectDisposedException)
                {
                }
                catch (NullReferenceException)
                {
                }
            }
        }

        public override IDataServerTag AddTag(string TagName)
        {
            lock (_tags)
            {
                //whether the tag is already exist, if exist , do not create it.
                foreach (RABServerTag tag in _tags)
                {
                    // The match ignores case. The check is repeated under the server lock before
                    // the add below, so two concurrent calls for the same name add only one tag.
                    if (tag.Name.ToLower() == TagName.ToLower())
                    {
                        return tag;
                    }
                }
            }
               
            //if tag not exist, create it.
            lock (_server)
            {
                lock (_tags)
                {
                    RABServerTag existing = _tags.FirstOrDefault(t => t.Name.ToLower() == TagName.ToLower());
                    if (existing != null)
                        return existing;
                }

                // Returns null for paths the server does not map to a tag, and nothing is added
                // then.
                RABServerTag tag = _server.FindOrCreateTag(TagName);
                if( tag == null)
                        return null;

                lock (_tags)
                {
                    _tags.Add(tag);
                }

                return tag;
            }
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }

        public override bool RemoveAllTags()
        {
            lock (_tags)
            {
                // Each tag is disposed after removal, which gives back its shared controller
                // objects through the server.
                for (int i = _tags.Count - 1; i >= 0; i--)
                {
                    RABServerTag tag = _tags[i];
                    _tags.Remove(tag);
                    tag.Dispose();
                }
                _tags.Clear();
            }

            return true;
        }

        public override bool RemoveTag(IDataServerTag Tag)
        {
            // The cast throws for another tag type; a tag not in this group returns false and is
            // not disposed.
            RABServerTag t = (RABServerTag)Tag;
            lock (_tags)
            {
                if (_tags.Contains(t))
                {
                    _tags.Remove(t);
                    t.Dispose();
                    return true;
                }
            }
            return false;
        }

        public override IDataServerTag[] TagList
        {
            get
            {
                lock (_tags)
                {
                    return _tags.ToArray();
                }
            }
        }

        public override uint UpdateRate
        {
            get
            {
                return _updaterate;
            }
            set
            {
                // Takes effect at the next re-arm, since GetUpdateRate is read each time the timer
                // is scheduled.
                _updaterate = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Clearing Active first stops refreshes before the tags are disposed.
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
}
