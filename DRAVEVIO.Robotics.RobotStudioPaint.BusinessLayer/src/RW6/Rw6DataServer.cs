/*
 * Data server for a controller that hands out named tags from two backends. Names whose first
 * dot-separated segment is "RW" go to an RwsServer over the controller's RobApi2 connection; all
 * others go to a RABServer, which also supplies the data-access and alarm status. It keeps the
 * groups it creates so it can count, remove and dispose them, and groups call back into CreateTag
 * when tags are added. Tag browsing is delegated to the RAB backend through a BrowseForTags
 * helper, kept in a list until its search completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    public class Rw6DataServer : DataServerBase
    {
        private readonly List<Rw6ServerGroup> _groups = new List<Rw6ServerGroup>();
        private readonly List<BrowseForTags> _browse = new List<BrowseForTags>();
        private RwsServer _rwsServer;
        private RABServer _rabServer;
        
        /// <summary>
        /// The base receives the name "RW6/RWS", an id of "RW6_" plus the controller's IP address,
        /// and that address as a string for the remaining three arguments.
        /// </summary>
        public Rw6DataServer(PaintController controller)
            : base("RW6/RWS"
                , "RW6_" + controller.VirtualController.IPAddress, controller.VirtualController.IPAddress.ToString()
                , controller.VirtualController.IPAddress.ToString(), controller.VirtualController.IPAddress.ToString())
        {
            this._rabServer = new RABServer(controller);
            this._rwsServer = new RwsServer(controller.RobApi2Connection, string.Empty);
        }


        public override ServerState DataAccessStatus
        {
            get { return this._rabServer.DataAccessStatus; }
        }

        public override ServerState AlarmStatus
        {
            get { return this._rabServer.AlarmStatus; }
        }
        

        public override void BrowseTags(TagFound OnTagFound, TagSearchComplete OnTagSearchComplete)
        {
            BrowseForTags browser = new BrowseForTags(this);
            lock (this._browse)
                this._browse.Add(browser);
            browser.BrowseTags(OnTagFound, OnTagSearchComplete);
        }

        private void RemoveBrowseSearch(BrowseForTags browseForTags)
        {
            lock (this._browse)
                this._browse.Remove(browseForTags);
        }

        public override IDataServerGroup AddServerGroup(string groupName)
        {
            // An empty name is refused like a null one.
            if (string.IsNullOrEmpty(groupName))
                throw new ArgumentNullException("GroupName");

            lock (this._groups)
            {
                // A name already in use, compared ignoring case, only raises an informational
                // alarm; a new group with that name is still created and added.
                foreach (Rw6ServerGroup group in this._groups)
                {
                    if (group.Name.Equals(groupName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        base.FireOnAlarmMessage(DateTime.Now, Name, Severity.Informational, "Duplicated group name : " + groupName);
                        break;
                    }
                }
                Rw6ServerGroup newGroup = new Rw6ServerGroup(this, groupName);
                this._groups.Add(newGroup);
                return newGroup;
            }
        }

        public override void RemoveServerGroup(IDataServerGroup group)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            // A group of any other type becomes null here, so Contains is false and nothing is
            // removed or disposed.
            Rw6ServerGroup rw6group = group as Rw6ServerGroup;

            lock (this._groups)
            {
                if (this._groups.Contains(rw6group))
                {
                    rw6group.Dispose();
                    this._groups.Remove(rw6group);
                }
            }
        }

        public override int GetNumberOfTags(bool onlyActive)
        {
            // is not available
            return -1;
        }

        public override int GetNumberOfGroups(bool onlyActive)
        {
            lock (this._groups)
            {
                // With onlyActive set, only groups whose Active is true are counted.
                if (!onlyActive)
                    return this._groups.Count;

                int activeGroups = 0;
                foreach (Rw6ServerGroup group in this._groups)
                {
                    if (group.Active)
                        activeGroups++;
                }
                return activeGroups;
            }
        }
        public override void Dispose(bool disposing)
        {
            lock (this._groups)
            {
                // Groups are disposed from a copy of the list, which is cleared afterwards; the
                // backends are disposed after the groups.
                foreach (Rw6ServerGroup group in this._groups.ToList())
                    group.Dispose();
                this._groups.Clear();
            }

            if (this._rabServer != null)
                this._rabServer.Dispose(disposing);

            if (this._rwsServer != null)
                this._rwsServer.Dispose(disposing);
        }

        internal ServerTagBase CreateTag(string name)
        {
            var time = DateTime.Now;
            ServerTagBase result = null;
            // The first segment, uppercased, picks the backend: "RAPID.T_ROB1..." or
            // "Rapid.T_ROB1..." goes to the RAB server, and "rw.x" goes to the RWS server. The
            // explicit IO, RAPID and SYSTEM cases share the default branch, and the elapsed time
            // is logged at debug level.
            var parts = name.Split('.');
            if (parts.Length > 0)
            {
                switch (parts[0].ToUpper())
                {
                    case "RW":
                        result = _rwsServer.CreateTag(name);
                        break;
                    case "IO":
                    case "RAPID":
                    case "SYSTEM":
                    default:
                        result = _rabServer.FindOrCreateTag(name);
                        break;
                }
            }
            Helper.OutputLogDebug(this.Name, (DateTime.Now.Subtract(time).TotalMilliseconds + " msec to create tag: " + name));
            return result;
        }

        private class BrowseForTags
        {
            private readonly List<TagMetadata> _tags = new List<TagMetadata>();
            private TagSearchComplete _OnTagSearchComplete = null;
            private Rw6DataServer _dataServer;
            /// <summary>
            /// Counts backend completions still awaited; only the RAB backend is browsed, so one
            /// completion finishes the search.
            /// </summary>
            private int _searchCompleteExpected = 1;

            public BrowseForTags(Rw6DataServer rw6DataServer)
            {
                _dataServer = rw6DataServer;
                this._searchCompleteExpected = 1;   
            }

            internal void BrowseTags(TagFound OnTagFound, TagSearchComplete OnTagSearchComplete)
            {
                this._tags.Clear();
                this._OnTagSearchComplete = OnTagSearchComplete;
                _dataServer._rabServer.BrowseTags(OnTagFound, SearchComplete);
            }

            private void SearchComplete(IDataServer server, IEnumerable<TagMetadata> tags, SearchResult result)
            {
                // Tags from each completion accumulate. When the count reaches zero, the caller's
                // callback gets all of them with the last result, and the helper removes itself
                // from the server's _browse list.
                lock (this._tags)
                {
                    this._searchCompleteExpected -= 1;
                    this._tags.AddRange(tags);
                    if (this._searchCompleteExpected == 0 && this._OnTagSearchComplete != null)
                    {
                        this._OnTagSearchComplete(this._dataServer, this._tags, result);
                        this._dataServer.RemoveBrowseSearch(this);
                    }
                }
            }


        }

    }




}
