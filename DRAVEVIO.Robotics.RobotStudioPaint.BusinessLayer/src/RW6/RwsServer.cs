/*
 * Connects a data server to one RobApi2 connection and serves its I/O signals as tags. Connection
 * events drive the reported server state, browsing lists every signal as "rw.io.<name>", and
 * CreateTag makes an RwsIoSignalTag for names of that form. Groups and tags live in two lists,
 * each guarded by a lock on the list itself. Dispose disposes the groups, detaches the connection
 * handler and then disposes the connection.
 */
using DRAVEVIO.Robotics.RobApi2.IoSystem;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    public class RwsServer : DataServerBase
    {
        private bool disposed;
        /// <summary>
        /// May be null; in that case no connection events are hooked and Dispose skips it.
        /// </summary>
        private DRAVEVIO.Robotics.RobApi2.RobApi2Connection _robApi2Connection;

        private List<RwsServerGroup> _groups = new List<RwsServerGroup>();
        private List<RwsServerTag> _tags = new List<RwsServerTag>();

        /// <summary>
        /// The base gets "RW6/RWS" and "RW6_" plus the host id, then the host id three more times;
        /// for example, host "ctrl1" gives "RW6_ctrl1".
        /// </summary>
        public RwsServer(DRAVEVIO.Robotics.RobApi2.RobApi2Connection robApi2Connection, string hostId) : base("RW6/RWS", "RW6_" + hostId, hostId, hostId, hostId)
        {
            _robApi2Connection = robApi2Connection;
            if (_robApi2Connection != null)
            {
                _robApi2Connection.ConnectionChanged += _transport_ConnectionChanged;
            }
        }

        /// <summary>
        /// Every state other than Connected, whatever the reason, is reported as Offline.
        /// </summary>
        private void _transport_ConnectionChanged(object sender, DRAVEVIO.Robotics.RobApi2.ConnectionChangedEventArgs e)
        {
            if (e.ConnectionState == DRAVEVIO.Robotics.RobApi2.RobApi2ConnectionState.Connected)
            {
                FireOnServerStateChanged(ServerState.Running);
            }
            else
            {
                FireOnServerStateChanged(ServerState.Offline);
            }
        }

        public DRAVEVIO.Robotics.RobApi2.RobApi2Connection Connection => _robApi2Connection;

        /// <summary>
        /// Returns at once; both callbacks run later on a pool thread.
        /// </summary>
        public override void BrowseTags(TagFound OnTagFound, TagSearchComplete OnTagSearchComplete)
        {
            List<TagMetadata> tags = new List<TagMetadata>();
            Task.Run(async () =>
            {
                try
                {
                    // Find IO Signals
                    var signals = await Connection.IoSystem.GetSignalsAsync();
                    foreach (DRAVEVIO.Robotics.RobApi2.IoSystem.IoSignal signal in signals)
                    {
                        // Every signal is listed as a String tag, whatever its real type.
                        TagMetadata tagName = new TagMetadata("rw.io." + signal.Name, TagType.String);
                        tags.Add(tagName);
                        OnTagFound?.Invoke(this, tagName);
                    }
                }
                catch (Exception ex)
                {
                    FireOnAlarmMessage(DateTime.Now, Name, Severity.Debug, "Browsing signals failed : " + ex.Message);
                }

                // Runs after the catch as well, so a failed browse still ends with ListIsComplete
                // and whatever signals were found before the error.
                OnTagSearchComplete?.Invoke(this, tags, SearchResult.ListIsComplete);
            });
        }

        public override IDataServerGroup AddServerGroup(string groupName)
        {
            // Both null and empty names throw ArgumentNullException.
            if (string.IsNullOrEmpty(groupName))
            {
                throw new ArgumentNullException("GroupName");
            }

            lock (_groups)
            {
                foreach (RwsServerGroup g in _groups)
                {
                    // A case-insensitive duplicate is only reported; the new group is still added.
                    if (string.Compare(g.Name, groupName, true) == 0)
                    {
                        FireOnAlarmMessage(DateTime.Now, Name, Severity.Debug, "Duplicated group name : " + groupName);
                        break;
                    }
                }

                RwsServerGroup newGroup = new RwsServerGroup(this, groupName);
                _groups.Add(newGroup);
                return newGroup;
            }
        }

        public override void RemoveServerGroup(IDataServerGroup group)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }

            // A group from another server type makes this cast throw InvalidCastException.
            RwsServerGroup opcGroup = (RwsServerGroup)group;

            lock (_groups)
            {
                // A group that is not in the list is ignored.
                if (_groups.Contains(opcGroup))
                {
                    // Disposed only when the group belongs to this server.
                    opcGroup.Dispose();
                    _groups.Remove(opcGroup);
                }
            }
        }

        public override int GetNumberOfGroups(bool onlyActive)
        {
            lock (_groups)
            {
                if (!onlyActive)
                {
                    return _groups.Count;
                }
                else
                {
                    // Counts groups whose Active flag is set, under the same lock that guards
                    // additions and removals.
                    int activeCount = 0;
                    foreach (RwsServerGroup g in _groups)
                    {
                        if (g.Active)
                        {
                            activeCount++;
                        }
                    }
                    return activeCount;
                }
            }
        }

        public override int GetNumberOfTags(bool onlyActive)
        {
            lock (_tags)
            {
                // The count always includes inactive tags, whatever onlyActive says.
                return _tags.Count;
            }
        }

        /// <summary>
        /// Reports Running whatever the connection state; AlarmStatus below returns this same
        /// value.
        /// </summary>
        public override ServerState DataAccessStatus
        {
            get { return ServerState.Running; }
        }

        public override ServerState AlarmStatus
        {
            get { return this.DataAccessStatus; }
        }


        private void AddTagName(string tagPath, List<TagMetadata> tags, TagFound OnTagFound)
        {
            AddTagName(tagPath, tags, TagType.Unknown, OnTagFound);
        }

        private void AddTagName(string tagPath, List<TagMetadata> tags, TagType type, TagFound OnTagFound)
        {
            tags.Add(new TagMetadata(tagPath, type));
            OnTagFound?.Invoke(this, new TagMetadata(tagPath, type));
        }

        public override void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                // The groups are disposed but stay in the list.
                lock (_groups)
                {
                    foreach (RwsServerGroup g in _groups)
                    {
                        g.Dispose();
                    }
                }

                if (_robApi2Connection != null)
                {
                    // The handler is detached before disposing the connection so no state change
                    // fires on a dead server.
                    _robApi2Connection.ConnectionChanged -= _transport_ConnectionChanged;
                    _robApi2Connection.Dispose();
                    _robApi2Connection = null;
                }
            }

            // The base is disposed before the flag is set, so an exception from the base leaves
            // this server not marked as disposed.
            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Removing a tag that is not in the list does nothing.
        /// </summary>
        internal void RemoveTag(RwsServerTag tag)
        {
            lock (_tags)
            {
                _tags.Remove(tag);
            }
        }

        /// <summary>
        /// Expects exactly three dotted parts with "io" in the middle, case-insensitive, such as
        /// "rw.io.&lt;signal&gt;"; anything else throws.
        /// </summary>
        internal RwsServerTag CreateTag(string name)
        {
            // A null name throws NullReferenceException here. The first part is not checked, so
            // "abc.io.sig" is accepted as well as "rw.io.sig".
            string[] parts = name.Split('.');
            if (parts.Length != 3)
                throw new Exception("Not a valid signal Name");

            // The upper-case comparison accepts "rw.IO.sig" and "rw.io.sig" alike; "rw.ai.sig"
            // reaches the throw below.
            string tagTypeAndHandler = parts[1].ToUpper();
            if (tagTypeAndHandler == "IO")
            {
                Helper.OutputLogDebug(GetType().Name, string.Format("Tag: {0} created.", name));
                // The tag reads the signal name from the third part of the name and starts binding
                // to the signal as it is built.
                RwsIoSignalTag tag = new RwsIoSignalTag(this, name);
                lock (_tags)
                {
                    // Added after construction, so the list holds only tags whose constructor
                    // finished.
                    _tags.Add(tag);
                }
                return tag;
            }
            else
            {
                throw new Exception("Not a valid signal Name");
            }

        }
    }
}
