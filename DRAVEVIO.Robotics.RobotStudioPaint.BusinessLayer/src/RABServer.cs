/*
 * Exposes a connected virtual controller as a tag data server. BrowseTags lists IO signals,
 * persistent RAPID variables and fixed System names as dotted paths, and FindOrCreateTag turns
 * such a path back into a tag by its first segment. Groups made by AddServerGroup hold those tags
 * and call back into the server through it. The server also keeps a reference-counted cache of
 * controller IO signal and RAPID data objects in _tags, so tags naming the same item share one
 * object, which is disposed when its last user releases it. Both cache lookups check the
 * connection first and return null when it is down, leaving counts untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using System.Xml.Linq;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// The RabServer implements a data server using the RAB-API.
    /// </summary>
    public class RABServer : DataServerBase
    {
        #region Private Variables
        /// <summary>
        /// Fixed System paths that BrowseTags lists alongside IO and RAPID names.
        /// </summary>
        private const string SYSTEM_CONTROLLER_DATETIME = "System.Controller.DateTime";
        private const string SYSTEM_CONTROLLER_EXECUTIONSTATE = "System.Controller.ExecutionState";
        private const string SYSTEM_CONTROLLER_RUNLEVEL = "System.Controller.RunLevel";
        internal const string SYSTEM_CONTROLLER_SOCKETCOMMAND = "System.Controller.SocketCommand";
        internal const string SYSTEM_CONTROLLER_SOCKETCOMMANDRESULT = "System.Controller.SocketCommandResult";
        private const string SYSTEM_CONTROLLER_STATE = "System.Controller.State";
        private const string SYSTEM_CONTROLLER_VERSION = "System.Controller.Version";
        private const string SYSTEM_MOTION_XPOSITION = "System.Motion.XPosition";
        private const string SYSTEM_MOTION_YPOSITION = "System.Motion.YPosition";
        private const string SYSTEM_MOTION_ZPOSITION = "System.Motion.ZPosition";
        private const string SYSTEM_MOTION_JOINTPOSITION = "System.Motion.JointPosition";
        private const string SYSTEM_MOTION_LINEARPOSITION = "System.Motion.LinearPosition";
        private const string SYSTEM_MOTION_ROBOTPOSITION = "System.Motion.RobotPosition";
        private const string SYSTEM_MOTION_SPEEDRATIO = "System.Motion.SpeedRatio";

        /// <summary>
        /// Source of the virtual controller, its connection state and mastership; groups and tags
        /// reach it through their server reference.
        /// </summary>
        internal PaintController paintController;
        /// <summary>
        /// Groups owned by this server, guarded by locking the list itself.
        /// </summary>
        private List<RABServerGroup> _groups = new List<RABServerGroup>();
        /// <summary>
        /// Shared controller objects with use counts, keyed case-insensitively by IO signal name or
        /// by "task.module.variable" for RAPID data; guarded by locking the list.
        /// </summary>
        private List<SignalTags> _tags = new List<SignalTags>();
        /// <summary>
        /// Built on the first browse and reused by later ones.
        /// </summary>
        private RapidSymbolSearchProperties _rapidSymbolSearchProperties;
        /// <summary>
        /// Holds the modules of the task browsed last; it is overwritten for each task.
        /// </summary>
        private Module[] _modules = null;
        private bool disposed = false;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Only keeps the controller wrapper; connection state is read live from it whenever it is
        /// needed.
        /// </summary>
        public RABServer(PaintController controller)
            : base("IRC5/RAB", "IRC5_", string.Empty, string.Empty, string.Empty)
        {
            paintController = controller;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Function to make a browse search for all signals. 
        /// </summary>
        /// <param name="OnTagFound">If a tag is found, this callback will be invoked</param>
        /// <param name="OnTagSearchComplete">If the search is complete this callback will be invoked</param>
        public override void BrowseTags(TagFound OnTagFound, TagSearchComplete OnTagSearchComplete)
        {
            // The list is delivered through OnTagSearchComplete even when the controller is
            // offline, in which case it stays empty.
            List<TagMetadata> tags = new List<TagMetadata>();
            if (paintController.VirtualController.Connected)
            {
                // Each of the three sections has its own try, so a failure while reading IO still
                // leaves RAPID and System names listed.
                try
                {
                    foreach (IOFilterTypes type in Enum.GetValues(typeof(IOFilterTypes)))
                    {
                        // The None value is skipped; every other filter type is queried and its
                        // name becomes the second path segment, as in IO.<type>.<signal>.
                        if (type != IOFilterTypes.None)
                        {
                            SignalCollection signals = paintController.VirtualController.IOSystem.GetSignals(type);
                            if (signals != null)
                            {
                                foreach (Signal signal in signals)
                                {
                                    // Add processdata signal to tag list
                                    string path = "IO." + type.ToString() + "." + signal.Name;
                                    AddTagName(path, tags, IOSignal.GetSignalType(signal), OnTagFound);
                                }
                            }
                            else
                            {
                                Helper.OutputLog(LogMessageSeverity.Warning, this.Name, "Unable to find any IO signals on the system (" + IPAddress + ")");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Helper.ErrorLog(e);
                }

                // Add Rapid Variables
                try
                {
                    // Block search for persistent variables only, set up once and reused.
                    if (_rapidSymbolSearchProperties == null)
                    {
                        _rapidSymbolSearchProperties = RapidSymbolSearchProperties.CreateDefault();
                        _rapidSymbolSearchProperties.SearchMethod = SymbolSearchMethod.Block;
                        _rapidSymbolSearchProperties.Types = SymbolTypes.PersistentVariable;
                    }

                    Task[] tasks = paintController.VirtualController.Rapid.GetTasks();
                    // RAPID paths are Rapid.<task>.<module>.<symbol>, the four-part form that
                    // RapidVariable splits back into task, module and variable.
                    foreach (Task t in tasks)
                    {
                        _modules = t.GetModules();

                        foreach (Module m in _modules)
                        {
                            RapidSymbol[] symbols = m.SearchRapidSymbol(_rapidSymbolSearchProperties, string.Empty, string.Empty);

                            foreach (RapidSymbol symbol in symbols)
                            {
                                string path = "Rapid." + t.Name + "." + m.Name + "." + symbol.Name;
                                // RAPID types are not read while browsing, so these entries carry
                                // TagType.Unknown.
                                AddTagName(path, tags, OnTagFound);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }

                // Add SystemVariables
                try
                {
                    // The fixed System names are listed whether or not the controller offers them.
                    AddTagName(SYSTEM_CONTROLLER_DATETIME, tags, OnTagFound);
                    AddTagName(SYSTEM_CONTROLLER_EXECUTIONSTATE, tags, OnTagFound);
                    AddTagName(SYSTEM_CONTROLLER_RUNLEVEL, tags, OnTagFound);
                    AddTagName(SYSTEM_CONTROLLER_SOCKETCOMMAND, tags, OnTagFound);
                    AddTagName(SYSTEM_CONTROLLER_SOCKETCOMMANDRESULT, tags, OnTagFound);
                    AddTagName(SYSTEM_CONTROLLER_STATE, tags, OnTagFound);
                    AddTagName(SYSTEM_CONTROLLER_VERSION, tags, OnTagFound);
                    AddTagName(SYSTEM_MOTION_XPOSITION, tags, OnTagFound);
                    AddTagName(SYSTEM_MOTION_YPOSITION, tags, OnTagFound);
                    AddTagName(SYSTEM_MOTION_ZPOSITION, tags, OnTagFound);
                    AddTagName(SYSTEM_MOTION_JOINTPOSITION, tags, OnTagFound);
                    AddTagName(SYSTEM_MOTION_LINEARPOSITION, tags, OnTagFound);
                    AddTagName(SYSTEM_MOTION_ROBOTPOSITION, tags, OnTagFound);
                    AddTagName(SYSTEM_MOTION_SPEEDRATIO, tags, OnTagFound);
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }
            }

            // The whole list is delivered once, after all per-tag callbacks; a null callback is
            // allowed.
            if (OnTagSearchComplete != null)
                OnTagSearchComplete.Invoke(this, tags, SearchResult.ListIsComplete);
        }

        /// <summary>
        /// Funktion to add a new groupname. IDataServerGroup (GroupBase in this case) will contain several tags.
        /// </summary>
        /// <param name="groupName">A group name</param>
        /// <returns>A IDataServerGroup.</returns>
        public override IDataServerGroup AddServerGroup(string groupName)
        {
            // Null or empty names are rejected.
            if (string.IsNullOrEmpty(groupName))
                throw new ArgumentNullException("GroupName");

            lock (_groups)
            {
                foreach (RABServerGroup group in _groups)
                {
                    // Names compare ignoring case; a duplicate is reported as an alarm with
                    // Severity.OK and the loop stops, but a new group is still created and added
                    // below, so two groups can share a name.
                    if (string.Compare(group.Name, groupName, true) == 0)
                    {
                        FireOnAlarmMessage(DateTime.Now, Name, Severity.OK, "Duplicated group name : " + groupName);
                        break;
                    }
                }

                // The group's constructor starts its own timer, so it is already scheduled when
                // returned.
                RABServerGroup newGroup = new RABServerGroup(this, groupName);
                _groups.Add(newGroup);
                return newGroup;
            }
        }

        public override void RemoveServerGroup(IDataServerGroup group)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            // The cast throws for a group of any other type.
            RABServerGroup g = (RABServerGroup)group;
            lock (_groups)
            {
                // A group not in this server's list is neither disposed nor removed.
                if (_groups.Contains(g))
                {
                    g.Dispose();
                    _groups.Remove(g);
                }
            }
        }

        public override int GetNumberOfGroups(bool onlyActive)
        {
            lock (_groups)
            {
                // With onlyActive false every group counts; otherwise only those whose Active flag
                // is set.
                if (onlyActive == false)
                    return _groups.Count;

                int count = 0;
                foreach (RABServerGroup group in _groups)
                {
                    if (group.Active)
                        count++;
                }
                return count;
            }
        }

        public override int GetNumberOfTags(bool onlyActive)
        {
            lock (_tags)
            {
                // Counts cache entries, that is distinct IO signals and RAPID data objects in use,
                // not the tags held in groups.
                return _tags.Count;
            }
        }

        public override ServerState DataAccessStatus
        {
            get
            {
                // Disconnected reads as Offline and connected as Running; AlarmStatus returns the
                // same value.
                if (!paintController.VirtualController.Connected)
                    return ServerState.Offline;

                return ServerState.Running;
            }
        }

        public override ServerState AlarmStatus
        {
            get { return DataAccessStatus; }
        }
        #endregion

        #region Internal Methods

        private void AddTagName(string tagPath, List<TagMetadata> tags, TagFound OnTagFound)
        {
            // Tags without a known type are listed as Unknown.
            AddTagName(tagPath, tags, TagType.Unknown, OnTagFound);
        }

        private void AddTagName(string tagPath, List<TagMetadata> tags, TagType type, TagFound OnTagFound)
        {
            // The list and the callback each receive their own TagMetadata instance.
            tags.Add(new TagMetadata(tagPath, type));
            if (OnTagFound != null)
                OnTagFound.Invoke(this, new TagMetadata(tagPath, type));
        }

        /// <summary>
        /// Dispatches on the first dot-separated segment ignoring case: "Rapid.T1.M1.x" gives
        /// "RAPID" and a RapidVariable, an "IO" path an IOSignal, a "System" path CreateSystemTag;
        /// any other prefix leaves the tag null. The time taken goes to the debug log.
        /// </summary>
        internal RABServerTag FindOrCreateTag(string name)
        {
            DateTime time = DateTime.Now; ;
            RABServerTag tag = null;
            string[] components = name.Split('.');
            if (components.Length > 0)
            {
                switch (components[0].ToUpper())
                {
                    case "IO": tag = new IOSignal(this, name); break;
                    case "RAPID": tag = new RapidVariable(this, name); break;
                    case "SYSTEM": tag = CreateSystemTag(name); break;
                }
            }
            Helper.OutputLogDebug(Name, (DateTime.Now.Subtract(time).TotalMilliseconds) + " msec to create tag: " + name);
            return tag;
        }

        /// <summary>
        /// Only the two socket command paths map to tags, both supplied by the paint controller
        /// rather than built here; every other System path returns null, so FindOrCreateTag returns
        /// null for it too.
        /// </summary>
        private SystemVariable CreateSystemTag(string name)
        {
            SystemVariable socketTag = null;
            switch (name)
            {
                case SYSTEM_CONTROLLER_SOCKETCOMMAND:
                    socketTag = GetSocketCommandTag();
                    break;
                case SYSTEM_CONTROLLER_SOCKETCOMMANDRESULT:
                    socketTag = GetSocketCommandResult();
                    break;
            }

            return socketTag;
        }

        private SystemVariable GetSocketCommandResult()
        {
            return paintController.GetSocketCommandResult(this);
        }

        private SystemVariable GetSocketCommandTag()
        {
            return paintController.GetSocketCommandTag(this);
        }



        /// <summary>
        /// Disposing disposes every group, which disposes their tags, before the base is disposed;
        /// a second call returns at once.
        /// </summary>
        public override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                lock (_groups)
                {
                    foreach (RABServerGroup group in _groups)
                    {
                        group.Dispose();
                    }
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Returns the shared IO signal object for this name, fetching it from the IO system on
        /// first use, and adds one to its use count; each call must be matched by one RemoveSignal.
        /// The entry is counted even when the lookup yields null, and nothing is counted when the
        /// controller is disconnected.
        /// </summary>
        internal Signal GetIoSignal(string signalName)
        {
            if (paintController.VirtualController.Connected)
            {
                lock (_tags)
                {
                    // Matching ignores case, so names differing only in case share one entry.
                    SignalTags t = _tags.Where(x => x.SignalName.Equals(signalName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                    if (t == null)
                    {
                        Signal signal = paintController.VirtualController.IOSystem.GetSignal(signalName);
                        t = new SignalTags()
                        {
                            SignalName = signalName,
                            Count = 0,
                            Tag = signal
                        };
                        _tags.Add(t);
                    }

                    t.Count++;

                    return t.Tag as Signal;
                }
            }

            return null;
        }

        /// <summary>
        /// Drops one use; at zero the object is disposed and the entry removed. Example: two tags
        /// on one name give a count of 2, the first release leaves 1 and keeps the object, the
        /// second reaches 0 and disposes it. An unknown name is ignored.
        /// </summary>
        internal void RemoveSignal(string signalName)
        {
            lock (_tags)
            {
                SignalTags t = _tags.Where(x => x.SignalName.Equals(signalName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

                if (t != null)
                {
                    t.Count--;

                    if( t.Count == 0)
                    {
                        if (t.Tag != null)
                            t.Tag.Dispose();
                        _tags.Remove(t);
                    }
                }
            }
        }

        /// <summary>
        /// Same counting as GetIoSignal, keyed by "task.module.variable". The RAPID lookup can
        /// throw for a missing task, module or symbol, and then no entry is added.
        /// </summary>
        internal RapidData GetRapidData(string taskName, string moduleName, string variableName)
        {
            string signalName = string.Format("{0}.{1}.{2}", taskName, moduleName, variableName);
            if (paintController.VirtualController.Connected)
            {
                lock (_tags)
                {
                    SignalTags t = _tags.Where(x => x.SignalName.Equals(signalName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

                    if (t == null)
                    {
                        RapidData rd = paintController.VirtualController.Rapid.GetRapidData(taskName, moduleName, variableName);
                        t = new SignalTags()
                        {
                            SignalName = signalName,
                            Count = 0,
                            Tag = rd
                        };

                        _tags.Add(t);
                    }

                    t.Count++;

                    return t.Tag as RapidData;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the same key as GetRapidData so the release finds the entry created there.
        /// </summary>
        internal void RemoveRapidData(string taskName, string moduleName, string variableName)
        {
            string signalName = string.Format("{0}.{1}.{2}", taskName, moduleName, variableName);
            RemoveSignal(signalName);
        }
        #endregion
    }

    /// <summary>
    /// A cache entry: the shared controller object and how many tags currently hold it.
    /// </summary>
    internal class SignalTags
    {
        public string SignalName { get; set; }
        public IDisposable Tag { get; set; }
        public int Count { get; set; }
    }
}
