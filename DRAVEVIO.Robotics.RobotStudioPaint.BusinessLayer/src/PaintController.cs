/*
 * Ties one station virtual controller to an optional linked real controller and keeps local copies
 * of the real controller's files in step with it. The constructor collects the motion tasks, loads
 * brush colours, reads the link settings (address, name, credentials) from a station attribute,
 * and reads key and option details. Connecting runs in a fixed order: Connect registers the
 * address, then SubscribeToRCStatusChange finds or creates a controller reference (ctrlref). Later
 * connection-state events call Connect again and raise InitilizeFileService, and
 * InitializeFileService creates the remote machine and registers the remote file-change handlers.
 * Those handlers always refresh a cache folder but write the home and baseline copies only when
 * they are absent or have no pending change. Pending changes live in ChangedObject and
 * DistributionObject and round-trip through Modifications.xml via CreateXmlForModifiedData and
 * ValidateAndCreateData.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.ServiceModel;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using DRAVEVIO.Robotics.Controllers;
    using DRAVEVIO.Robotics.Controllers.Discovery;
    using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
    using DRAVEVIO.Robotics.Controllers.RapidDomain;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Controllers;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudioPaint.Common;
    using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
    using Dravevio.Robotics.Paint.Io.FileService;
    using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6;
    using global::RobotStudio.API.Internal;
    using global::RobotStudio.Services.RobApi;
    using Task = DRAVEVIO.Robotics.Controllers.RapidDomain.Task;
    using String = System.String;
    #endregion

    /// <summary>
    /// Controller Business Object
    /// </summary>
    public class PaintController : PaintProjectObject
    {
        /// <summary>
        /// Guards only the lazy creation in RobApi2Connection, so two threads reading that property
        /// at once cannot each build their own connection.
        /// </summary>
        private object _lockObject = new object();
        #region Fields

        /// <summary>
        /// Controller Connection
        /// </summary>
        private ControllerMappingInfo ControllerMappingInfo;

        /// <summary>
        /// Reference is used by Controller Manager
        /// </summary>
        private ControllerObjectReference ctrlref;

        /// <summary>
        /// Information stream ID
        /// </summary>
        private Guid m_informationStreamId = Guid.Empty;

        /// <summary>
        /// Login Status check variable
        /// </summary>
        private bool IsLoggedIn;

        /// <summary>
        /// Associated Programs
        /// </summary>
        private List<Program> programList;

        /// <summary>
        /// Renamed modules
        /// </summary>
        public Dictionary<string, string> RenamedModules = new Dictionary<string, string>();

        /// <summary>
        /// Renamed procedures
        /// </summary>
        public Dictionary<string, string> RenamedProcedures = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// Creates the paint controller for the station controller
        /// </summary>
        /// <param name="con">Station controller</param>
        public PaintController(RsIrc5Controller con) : base(con)
        {
            // Must be assigned before the calls below, because each of them reads
            // m_irc5Controller: CreateLgTasks walks its tasks, GetLinkedOnlineController reads its
            // UniqueId, and UpdateKeyAndOptionDetails reads its connection.
            m_irc5Controller = con;
            // The setter writes base.Name, but the overridden getter returns the station
            // controller's DisplayName, so Name reads back as DisplayName, not as con.Name.
            Name = con.Name;
            ID = con.UniqueId;
            CreateLgTasks();
            UpdateBrushColorCollection();
            // Fills m_linkControllerIP, m_linkControllerName and the credentials. Connect and
            // InitializeFileService read these later, so this has to run before any connection
            // attempt.
            GetLinkedOnlineController();
            // This is an async void method and is not awaited, so VirtualKey and
            // IsShopfloorPPPEnabledInVirtual may be set only after the constructor has returned.
            UpdateKeyAndOptionDetails();
            // Makes the key and option details refresh each time the station controller's system
            // state changes to one of the states tested in the handler.
            m_irc5Controller.SystemStateChanged += this.m_irc5Controller_SystemStateChanged;
        }

        #region Public Properties
        public bool CCEnable { get; set; }

        /// <summary>
        /// Return the programs list from the associated controller
        /// If Programsmap.xml exists, this function returns that, 
        /// otherwise it reads data from the PaintProgramsMap.xml
        /// </summary>
        public List<Program> ControllerPrograms
        {
            get
            {
                // Each read calls GetControllerPrograms, which re-reads the program map through
                // PaintMappings and builds a new list, so changes made to a list returned earlier
                // are not kept.
                GetControllerPrograms();
                return controllerPrograms;
            }
        }

        /// <summary>
        /// Gets or sets ConveyorData
        /// </summary>
        public CnvPosRecordSet ConveyorData { get; set; }

        /// <summary>
        /// Gets ConveyorEnable
        /// </summary>
        public bool ConveyorEnable
        {
            get
            {
                // Not cached; the conveyor option is checked against the current VirtualController
                // on every read.
                return ControllerOperation.CheckConveyorOption(VirtualController);
            }
        }

        /// <summary>
        /// JobQueue
        /// </summary>
        public virtual IJobQueue JobQueue
        {
            get
            {
                // The queue is created only when the system state is Started. InitializeJobQueue
                // also requires IsPaintSystem, so this can still return null for a started system
                // that is not a paint system.
                if (_jobQueue == null && this.GetControllerState() == SystemState.Started)
                {
                    this.InitializeJobQueue();
                }

                return _jobQueue;
            }
        }
        /// <summary>
        /// Created lazily by the CommandClient getter through InitCommandClient. It stays null when
        /// that fails, so each later read tries again.
        /// </summary>
        private CommandClient _commandClient;
        #region Paths
        /// <summary>
        /// File watcher on the Alias directory
        /// </summary>
        public FileDirectoryWatcher AliasFileWatcher
        {
            get
            {
                if (m_aliasFileWatcher == null)
                {
                    var watchingFilter = new[] { "*" + PaintFileExtension.Map };
                    // Reading PaintMappings calls RefreshData as a side effect, so the first read
                    // of this property also reloads the mapping data.
                    m_aliasFileWatcher = new FileDirectoryWatcher(this, PaintMappings.HomePath, watchingFilter);
                }

                return m_aliasFileWatcher;
            }
        }

        /// <summary>
        /// Gets the Base Directory of the active RW environment
        /// </summary>
        public string BaseDirectory
        {
            get
            {
                // SystemPath of the station controller. Every home-based folder below (home,
                // programs, alias, brush tables, system.xml) is derived from it.
                return this.Irc5Controller.SystemPath;
            }
        }

        /// <summary>
        /// Gets the Baseline folder of the controller
        /// </summary>
        public string BaselineDirectory
        {
            get
            {
                // The folder name joins the display name and the system id, for example "Cell1"
                // and system id "S" give TempDirectory\Baseline\Cell1_S. Renaming the controller
                // therefore points to a different baseline folder.
                var programBaselineDirectory =
                    Path.Combine(AppConfiguration.TempDirectory, "Baseline", this.Name + "_" + this.m_irc5Controller.SystemId);
                // Each read checks the file system and creates the folder if it is missing, so
                // callers can write into the returned path right away.
                if (!Directory.Exists(programBaselineDirectory))
                {
                    Directory.CreateDirectory(programBaselineDirectory);
                }

                return programBaselineDirectory;
            }
        }

        /// <summary>
        /// Gets the Baseline folder of the program
        /// </summary>
        public string BaselineProgramsDirectory
        {
            get
            {
                // Built on BaselineDirectory, so reading this also creates the parent baseline
                // folder when needed.
                var programBaselineDirectory = Path.Combine(this.BaselineDirectory, "programs");
                if (!Directory.Exists(programBaselineDirectory))
                {
                    Directory.CreateDirectory(programBaselineDirectory);
                }

                return programBaselineDirectory;
            }
        }

        /// <summary>
        /// File watcher on the Brush directory
        /// </summary>
        public FileDirectoryWatcher BrushFileWatcher
        {
            get
            {
                if (m_brushFileWatcher == null)
                {
                    var watchingFilter = new[] { "*" + PaintFileExtension.BrushTable };
                    // IPS is created lazily by its own getter, so the first read here also builds
                    // the IPS object and takes its Path as the watched folder.
                    m_brushFileWatcher = new FileDirectoryWatcher(this, this.IPS.Path, watchingFilter);
                }

                return m_brushFileWatcher;
            }
        }

        /// <summary>
        /// Gets the Brush Table Directory
        /// </summary>
        public string BrushTableDirectory
        {
            get
            {
                // A fixed relative path under the system folder; it is created if missing, so the
                // path always exists when returned.
                string tableDirectory = Path.Combine(this.BaseDirectory, @"home\Paint\IPS\A1Brush");
                if (!Directory.Exists(tableDirectory))
                {
                    Directory.CreateDirectory(tableDirectory);
                }

                return tableDirectory;
            }
        }

        /// <summary>
        /// Gets the Cache area of the controller
        /// </summary>
        public string CacheDirectory
        {
            get
            {
                // Uses the same name scheme as BaselineDirectory but under the Cache folder.
                // Remote downloads land here before any copy into home or baseline.
                var programCacheDirectory =
                    Path.Combine(AppConfiguration.TempDirectory, "Cache", this.Name + "_" + this.m_irc5Controller.SystemId);
                if (!Directory.Exists(programCacheDirectory))
                {
                    Directory.CreateDirectory(programCacheDirectory);
                }

                return programCacheDirectory;
            }
        }

        /// <summary>
        /// Gets the Cache Programs area
        /// </summary>
        public string CacheProgramsDirectory
        {
            get
            {
                // GetModulesFromRC empties this folder before each full download, so after a
                // successful fetch it mirrors the real controller's programs folder.
                var programCacheDirectory = Path.Combine(this.CacheDirectory, "programs");
                if (!Directory.Exists(programCacheDirectory))
                {
                    Directory.CreateDirectory(programCacheDirectory);
                }

                return programCacheDirectory;
            }
        }
        #endregion Paths

        /// <summary>
        /// ChangedObject
        /// </summary>
        public ChangedObjects ChangedObject
        {
            get
            {
                // Lazy creation means this getter never returns null once read; the null checks on
                // ChangedObject elsewhere are therefore always satisfied.
                if (m_ChangedObject == null)
                {
                    m_ChangedObject = new ChangedObjects();
                }

                return m_ChangedObject;
            }
        }

        /// <summary>
        /// DistributionObject
        /// </summary>
        public DistributionObjects DistributionObject
        {
            get
            {
                // Same lazy pattern as ChangedObject; this holds the brush files and the
                // ChangedFiles set that gate whether remote changes may overwrite home copies.
                if (m_DistributionObject == null)
                {
                    m_DistributionObject = new DistributionObjects();
                }

                return m_DistributionObject;
            }
        }

        /// <summary>
        /// File watcher on the Program directory
        /// </summary>
        public FileDirectoryWatcher FileWatcher
        {
            get
            {
                if (m_fileWatcher == null)
                {
                    // Watches both module and index files in ProgramsDirectory; reading
                    // ProgramsDirectory creates that folder if it does not exist yet.
                    var watchingFilter = new[] { "*" + PaintFileExtension.Mod, "*" + PaintFileExtension.Index };
                    m_fileWatcher = new FileDirectoryWatcher(this, this.ProgramsDirectory, watchingFilter);
                }

                return m_fileWatcher;
            }
        }

        /// <summary>
        /// Gets the default folder of the controller
        /// </summary>
        public string HomeDirectory
        {
            get
            {
                // Created on demand like the other folder getters.
                var programDefaultDirectory = Path.Combine(this.BaseDirectory, "home");
                if (!Directory.Exists(programDefaultDirectory))
                {
                    Directory.CreateDirectory(programDefaultDirectory);
                }

                return programDefaultDirectory;
            }
        }

        /// <summary>
        /// Gets IPS
        /// </summary>
        public IPS IPS
        {
            get
            {
                if (m_ips == null)
                {
                    // Built once with this controller as owner, then reused for every brush-table
                    // operation.
                    m_ips = new IPS(this);
                }

                return m_ips;
            }
        }

        /// <summary>
        /// Associated station controller
        /// </summary>
        public RsIrc5Controller Irc5Controller
        {
            get
            {
                return m_irc5Controller;
            }

            set
            {
                // Only a different controller resets the cache. Clearing m_VirtualController makes
                // the VirtualController getter look the controller up again by the new SystemId.
                if (m_irc5Controller != value)
                {
                    m_irc5Controller = value;

                    // Remove reference from private member 
                    // Added to fix null reference when renaming workcell.
                    this.m_VirtualController = null;
                }
            }
        }

        /// <summary>
        /// Gets the folder holding the modification data of the controller
        /// </summary>
        public string ModificationControllerDirectory
        {
            get
            {
                // Unlike the other folder getters, this does not create the folder. It is passed
                // to XMLHelper when Modifications.xml is read or written.
                return Path.Combine(AppConfiguration.ModificationsDirectory, this.Name + "_" + this.m_irc5Controller.SystemId);
            }
        }

        /// <summary>
        /// Dirty flag
        /// </summary>
        public bool IsDirty
        {
            // Set by UpdateControllerDirtyState from the change dictionaries, and set to true by
            // ValidateAndCreateData when stored modifications are restored.
            get;
            set;
        }

        /// <summary>
        /// IsIpsOnline
        /// </summary>
        public bool IsIpsOnline
        {
            get
            {
                // Both IsIpsOnline and IsOnline test only whether ctrlref is set.
                // SubscribeToRCStatusChange and CreateControllerObjRef set it, and Disconnect
                // clears it.
                return ctrlref != null;
            }
        }

        /// <summary>
        /// IsOnline
        /// </summary>
        public bool IsOnline
        {
            get
            {
                // ctrlref stays set after a connection drop (that handler only clears
                // m_remoteMachine), so this can stay true while the remote machine is null.
                return ctrlref != null;
            }
        }

        /// <summary>
        /// Virtual Key flag
        /// </summary>
        public string VirtualKey
        {
            // Holds the virtual controller's system serial id, set asynchronously by
            // UpdateKeyAndOptionDetails.
            get;
            set;
        }

        /// <summary>
        /// Real Key flag
        /// </summary>
        public string RealKey
        {
            // Holds the real controller's serial id, set in Connect when the reference is
            // connected; it is reset to empty on disconnect or on a failed file-service
            // connection.
            get;
            set;
        }

        /// <summary>
        /// Shop Floor Programming enabled flag
        /// </summary>
        public bool IsShopfloorPPPEnabledInVirtual
        {
            // Set by UpdateKeyAndOptionDetails from the option check on the virtual controller's
            // connection.
            get;
            set;
        }

        /// <summary>
        /// Shop Floor Programming enabled flag
        /// </summary>
        public bool IsShopfloorPPPEnabledInReal
        {
            // Set in Connect from the real controller's option check and reset to false on
            // disconnect or on failure.
            get;
            set;
        }

        #region Shortcut Properties
        
        public bool IsRW6
        {
            get
            {
                // True only when a virtual controller exists and its major version is at least 6.
                // It chooses the RW6 types for DataServer, JobQueue and the socket command
                // variables.
                return VirtualController != null && VirtualController.RobotWareVersion.Major >= 6;
            }
        }

        /// <summary>
        /// Gets whether the System is PW_6.07
        /// </summary>
        public bool IsPaintWare607
        {
            get
            {
                // Tests major at least 6 and minor at least 7. For example, version 6.07 gives
                // true and 6.06 gives false; with no virtual controller the result is false.
                return VirtualController != null && VirtualController.RobotWareVersion.Major >= 6 && VirtualController.RobotWareVersion.Minor >= 7;
            }
        }

        /// <summary>
        /// Gets true if the system is a Paint System
        /// </summary>
        public bool IsPaintSystem
        {
            get
            {
                // Options are read only while the virtual controller is connected; otherwise the
                // result is false even for a paint system.
                if (this.VirtualController != null && this.VirtualController.Connected)
                {
                    // Matches by substring of each option description, so any option whose
                    // description contains the text counts.
                    return this.VirtualController.RobotWare.Options.Any(x => x.Description.Contains(@"PaintWare"));
                }

                return false;
            }
        }
        internal DRAVEVIO.Robotics.RobApi2.RobApi2Connection RobApi2Connection
        {
            get
            {
                // The lock makes the null check and the assignment atomic, so concurrent callers
                // share one connection object.
                lock (this._lockObject)
                {
                    if (_robApi2Connection == null)
                    {
                        // Connects to the local host on WebServicesPort. That port is -1 when
                        // there is no virtual controller, and the connection built on the first
                        // read is the one kept for later reads.
                        _robApi2Connection = new DRAVEVIO.Robotics.RobApi2.RobApi2Connection($@"127.0.0.1:{this.WebServicesPort}",
                            @"Default User", @"robotics");
                    }
                }

                return _robApi2Connection;
            }
        }

        /// <summary>
        /// Colleation of PaintBrushes of the Controller
        /// </summary>
        public BrushColorCollection PaintBrushColors
        {
            get
            {
                // The colours are stored on the station controller, not here;
                // UpdateBrushColorCollection fills that collection during construction.
                return this.m_irc5Controller.BrushIndicatorColors;
            }
        }

        /// <summary>
        /// Gets PaintMapping.xml data
        /// </summary>
        public Mappings PaintMappings
        {
            get
            {
                // The Mappings object is created once, but RefreshData runs on every read, so each
                // access re-reads the mapping files.
                if (m_mappings == null)
                    m_mappings = new Mappings(this);
                m_mappings.RefreshData();
                return m_mappings;
            }
        }

        /// <summary>
        /// Gets Remote Machine
        /// </summary>
        public RemoteMachine PaintRemoteMachine
        {
            get
            {
                // Null until InitializeFileService creates it. It is cleared by Disconnect, by a
                // connection drop, or when the file service fails to connect.
                return m_remoteMachine;
            }
        }

        /// <summary>
        /// Gets the Program folder of the controller
        /// </summary>
        public string ProgramsDirectory
        {
            get
            {
                // Created on demand; the program watcher, the module downloads and routine parsing
                // all use this folder as the local home copy.
                var programDefaultDirectory = Path.Combine(this.BaseDirectory, @"home\programs");
                if (!Directory.Exists(programDefaultDirectory))
                {
                    Directory.CreateDirectory(programDefaultDirectory);
                }

                return programDefaultDirectory;
            }
        }

        /// <summary>
        /// Gets the Alias folder of the controller
        /// </summary>
        public string AliasDirectory
        {
            get
            {
                // Created on demand; GenerateChangedObjAndDistributionObj checks alias files here
                // by joining this path and the stored module name.
                var programDefaultDirectory = Path.Combine(this.BaseDirectory, @"home\alias");
                if (!Directory.Exists(programDefaultDirectory))
                {
                    Directory.CreateDirectory(programDefaultDirectory);
                }

                return programDefaultDirectory;
            }
        }

        /// <summary>
        /// Gets the Temporary folder of the controller
        /// </summary>
        public string TemporaryDirectory
        {
            get
            {
                // Keyed only by display name, unlike the cache and baseline folders, which also
                // include the system id.
                var programTemporaryDirectory = Path.Combine(AppConfiguration.TempDirectory, "CopyTmp", Name);
                if (!Directory.Exists(programTemporaryDirectory))
                {
                    Directory.CreateDirectory(programTemporaryDirectory);
                }

                return programTemporaryDirectory;
            }
        }

        /// <summary>
        /// Gets the virtual controller of this LG
        /// </summary>
        public Controller VirtualController
        {
            get
            {
                // Looked up by parsing SystemId as a Guid. While the lookup returns null, every
                // read tries it again.
                if (m_VirtualController == null && this.m_irc5Controller != null)
                {
                    m_VirtualController = ControllerOperation.GetController(new Guid(m_irc5Controller.SystemId));
                    if (m_VirtualController != null)
                    {
                        // The handler is attached once per successful lookup, because after that
                        // the cached controller is returned directly.
                        m_VirtualController.ConnectionChanged += this.VirtualController_ConnectionChanged;
                    }
                }

                return m_VirtualController;
            }
        }

        private int WebServicesPort
        {
            get
            {
                // -1 signals that there is no virtual controller; otherwise the port comes from
                // the controller info for its system id.
                var _webServicesPort = -1;

                if (this.VirtualController != null)
                {
                    var _controllerInfo = ControllerOperation.GetControllerInfo(this.VirtualController.SystemId);
                    _webServicesPort = _controllerInfo.WebServicesPort;
                }

                return _webServicesPort;
            }
        }
        #endregion Shortcut Properties

        #endregion

        #region Methods
        /// <summary>
        /// Raised with true from InitializeFileService on a worker thread, after the remote machine
        /// has been created or reused.
        /// </summary>
        public event FetchRcChangedDataEventHandler FetchRcChangedData;
        /// <summary>
        /// Carries the new connected state; raised from Connect, Disconnect, the connection-state
        /// handler and the controller-removed handler.
        /// </summary>
        public event RcStatusChangedEventHandler RcConnectionStateChanged;
        /// <summary>
        /// Raised after a reconnection with the reference's current connection state; the bool
        /// argument matches the parameter of InitializeFileService.
        /// </summary>
        public event InitializeFileServiceEventhandler InitilizeFileService;
        /// <summary>
        /// Disables File watcher events
        /// </summary>
        public void DisableFileWatcherEvents()
        {
            // Reading each watcher property may construct that watcher. The remote file handlers
            // call this before writing into watched folders and re-enable events in their finally
            // blocks.
            this.FileWatcher.DisableEvents();
            this.AliasFileWatcher.DisableEvents();
            this.BrushFileWatcher.DisableEvents();
        }

        /// <summary>
        /// Enables File watcher events
        /// </summary>
        public void EnableFileWatcherEvents()
        {
            this.FileWatcher.EnableEvents();
            this.AliasFileWatcher.EnableEvents();
            this.BrushFileWatcher.EnableEvents();
        }

        /// <summary>
        /// Unsubscribes Connection status change event
        /// </summary>
        public void UnsubscribeToRCStatusChange()
        {
            // Detaches both handlers attached by SubscribeToRCStatusChange, but leaves ctrlref
            // set; Disconnect clears it afterwards.
            if (ctrlref != null)
            {
                ctrlref.RobControllerConnection.ConnectionStateChanged -= this.RobControllerConnection_ConnectionStateChanged;
                ControllerManager.ControllerRemoved -= this.ControllerManager_ControllerRemoved;
            }
        }

        /// <summary>
        /// Compared with a controller reference's SystemIdString after braces are trimmed. It is
        /// filled by AddToRemoteController or through the LinkControllerID setter.
        /// </summary>
        private string m_linkControllerID = string.Empty;
        
        /// <summary>
        /// Filled from the station mapping; empty when no mapping or no address is stored.
        /// </summary>
        private string m_linkControllerIP = string.Empty;
        
        /// <summary>
        /// Filled from the mapping's SystemName and passed to RemoteMachineFactory together with
        /// the address.
        /// </summary>
        private string m_linkControllerName = string.Empty;
        
        private void AddToRemoteController()
        {
            IPAddress ip;
            // TryParse leaves ip null when the text is not an address, so host names or empty
            // values skip the registration below.
            IPAddress.TryParse(m_linkControllerIP, out ip);
            if (ip != null)
            {
                // Registers the address with the network scanner first, so that the
                // controller-info lookup that follows can find it.
                NetworkScanner.AddRemoteController(m_linkControllerIP);
                ControllerInfo ci = ControllerOperation.GetControllerInfo(ip);
                if (ci != null)
                {
                    // Guid.ToString gives the id without braces, which is why the reference
                    // lookups trim braces from SystemIdString before comparing.
                    m_linkControllerID = ci.SystemId.ToString();
                    m_linkControllerInfo = ci;
                }
            }
        }
        
        private async void ControllerManager_ControllerRemoved(object sender, ControllerReferenceChangedEventArgs e)
        {
            // Reacts only when the removed reference is the one this controller holds. It
            // disconnects fully, which clears ctrlref and the remote machine, then tells listeners
            // the link is down.
            if (ctrlref != null && e.Controller.SystemIdString == ctrlref.SystemIdString)
            {
                // Code added to clean up and reset the connection state if controller object reference is deleted by Robot Studio.
                await this.ConnectToRemoteMachine(false);

                // Raise an event to update the UI so that this change could be reflected in GUI.
                RcConnectionStateChanged?.Invoke(this, false);
            }
        }
        
        private async void UpdateKeyAndOptionDetails()
        {
            // Reads the virtual controller's connection. Nothing is set when there is no
            // connection or it is not a RobControllerConnection.
            var controllerConnection = Irc5Controller.ControllerConnection;
            if (controllerConnection != null && controllerConnection.RobConnection != null)
            {
                var robotWareConnection = controllerConnection.RobConnection as RobControllerConnection;
                if (robotWareConnection != null)
                {
                    // The serial id is read even when the connection is not connected; the option
                    // check below needs a live connection.
                    VirtualKey = await ControllerOperation.GetSystemSerialIdAsync(robotWareConnection);

                    if (robotWareConnection.IsConnected)
                    {
                        IsShopfloorPPPEnabledInVirtual =
                            await robotWareConnection.Controller.IsOptionPresent("PAINTINGPOWERPAC");
                    }
                }
            }
        }

        
        private async Task<bool> CreateControllerObjRef()
        {
            bool connectionStatus = false;

            // With an empty link id, no reference is added, and the lookup below can only match a
            // reference whose trimmed id is empty.
            if (!string.IsNullOrEmpty(LinkControllerID))
            {
                try
                {
                    // Asks the controller manager to create a reference for the linked id; any
                    // RobApiException ends the attempt with false.
                    await ControllerManager.ControllerReferences.Add(new Guid(LinkControllerID));
                }
                catch (RobApiException rae)
                {
                    // Only this one result code is written to the output log; other
                    // RobApiExceptions return false without logging.
                    if ((int)rae.RobHResult == unchecked((int)0xC0048411))
                    {
                        Helper.OutputLog(LogMessageSeverity.Error, rae.Message);
                    }

                    return false;
                }
            }

            // Sets the field, not a local. For example "{AB12}" is trimmed to "AB12" and matches a
            // link id of "ab12", because the comparison ignores case.
            ctrlref = ControllerManager.ControllerReferences.FirstOrDefault(c =>
                c.SystemIdString.Trim(new char[] { '{', '}' }).Equals(LinkControllerID, StringComparison.InvariantCultureIgnoreCase));
            if (ctrlref != null)
            {
                // Indicates that the connection is "connctable" that is we are able to connect to the controller based on references we give.
                connectionStatus = true;
            }

            return connectionStatus;
        }
        private void m_irc5Controller_SystemStateChanged(object sender, EventArgs e)
        {
            // Refreshes key and option details when the system reaches Started or the state with
            // numeric value 5.
            if (m_irc5Controller.SystemState == SystemState.Started ||
                m_irc5Controller.SystemState == (SystemState)5)
            {
                UpdateKeyAndOptionDetails();
            }
        }
        
        private async void RobControllerConnection_ConnectionStateChanged(object sender, EventArgs e)
        {
            try
            {
                // This local shadows the field, so the handler reads the reference's state without
                // changing the stored ctrlref.
                ControllerObjectReference ctrlref = ControllerManager.ControllerReferences.FirstOrDefault(c =>
                                            c.SystemIdString.Trim(new char[] { '{', '}' })
                                            .Equals(LinkControllerID, StringComparison.InvariantCultureIgnoreCase));

                if (ctrlref != null)
                {
                    if (ctrlref.RobControllerConnection.IsConnected)
                    {
                        // Connect refreshes the real controller key and options and raises
                        // RcConnectionStateChanged(true) before file-service initialization is
                        // requested.
                        await Connect();
                        InitilizeFileService?.Invoke(this, ctrlref.RobControllerConnection.IsConnected);
                    }
                    else
                    {
                        // On a drop only the remote machine is released; ctrlref and its
                        // subscriptions stay, so a later reconnect event can restore the link.
                        this.m_remoteMachine = null;
                    }
                    
                    // Raised in both branches. After a reconnect, listeners receive true once from
                    // Connect and again here.
                    RcConnectionStateChanged?.Invoke(this, ctrlref.RobControllerConnection.IsConnected);
                }
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }
        
        private async Task<bool> SubscribeToRCStatusChange()
        {
            try
            {
                // Looks for an existing reference first, so a reference already made by another
                // controller with the same link id is reused.
                ctrlref = ControllerManager.ControllerReferences.FirstOrDefault(reference =>
                                         reference.SystemIdString.Trim(new char[] { '{', '}' })
                                         .Equals(LinkControllerID, StringComparison.InvariantCultureIgnoreCase));

                if (ctrlref == null)
                {
                    // CreateControllerObjRef assigns the field ctrlref itself, which is why the
                    // null check below runs again rather than using status alone.
                    bool status = await CreateControllerObjRef();
                    if (!status)
                    {
                        return false;
                    }
                }

                if (ctrlref != null)
                {
                    // Removing before adding keeps exactly one subscription when this method is
                    // called repeatedly for the same reference.
                    ctrlref.RobControllerConnection.ConnectionStateChanged -= this.RobControllerConnection_ConnectionStateChanged;
                    ctrlref.RobControllerConnection.ConnectionStateChanged += this.RobControllerConnection_ConnectionStateChanged;

                    // The controller-removed event is static on ControllerManager, so it gets the
                    // same remove-then-add treatment to avoid duplicate handler calls.
                    ControllerManager.ControllerRemoved -= this.ControllerManager_ControllerRemoved;
                    ControllerManager.ControllerRemoved += this.ControllerManager_ControllerRemoved;

                    return true;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            // Reached when no reference could be found or created after CreateControllerObjRef
            // succeeded, or when an exception was logged.
            return false;
        }

        /// <summary>
        /// Gets or Sets Link controller IP
        /// </summary>
        public string LinkControllerID
        {
            get
            {
                return m_linkControllerID; 
            }
            // Assigns only when the stored value is non-null and differs from the new one;
            // otherwise the write is ignored.
            set
            {
                // Make sure whatever values are set and get shouldnt cross and we should not get null value. 
                if (m_linkControllerID != null && m_linkControllerID != value)
                {
                    m_linkControllerID = value;
                }
            }
        }

        /// <summary>
        /// Gets or Sets Link controller info
        /// </summary>
        public ControllerInfo LinkControllerInfo
        {
            get
            {
                return m_linkControllerInfo; 
            }
            // Assigns only when the value differs; null is accepted here, unlike the string link
            // properties.
            set
            {
                // Make sure whatever values are set and get shouldnt cross and we should not get null value. 
                if (m_linkControllerInfo != value)
                {
                    m_linkControllerInfo = value;
                }
            }
        }
        
        public string LinkControllerIP
        {
            get
            {
                return m_linkControllerIP;
            }
            // Same rule as LinkControllerID: the write applies only when the stored value is
            // non-null and different.
            set
            {
                // Make sure whatever values are set and get shouldnt cross and we should not get null value. 
                if (m_linkControllerIP != null && m_linkControllerIP != value)
                {
                    m_linkControllerIP = value;
                }
            }
        }

        /// <summary>
        /// Gets or Sets Link controller name
        /// </summary>
        public string LinkControllerName
        {
            get
            {
                return m_linkControllerName;
            }

            // Same conditional assignment as the other link string properties.
            set
            {
                // Make sure whatever values are set and get shouldnt cross and we should not get null value. 
                if (m_linkControllerName != null && m_linkControllerName != value)
                {
                    m_linkControllerName = value;
                }
            }
        }

        public override string Name
        {
            // Returns the station controller's DisplayName, or an empty string before a controller
            // is assigned; values written through the setter are not returned.
            get
            {
                if (this.m_irc5Controller != null)
                {
                    return this.m_irc5Controller.DisplayName;
                }

                return string.Empty;
            }

            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Gets or sets Programs
        /// </summary>
        public List<Program> Programs
        { 
            get
            {
                // When PaintProgramsMap.xml is missing the load leaves programList null, so every
                // read tries the load again until the file exists.
                if (this.programList == null)
                {
                    GetProgramsFromPaintProgramsMap();
                }

                return programList; 
            }

            set
            {
                // Replaces the cached list; SaveProgramMapping writes whatever list is stored
                // here.
                this.programList = value;
            }
        }
        
        /// <summary>
        /// Gets or sets SimulationTimeStamp
        /// </summary>
        public double SimulationTimeStamp
        {
            get
            {
                return this.m_simulationTimeStamp;
            }

            set
            {
                this.m_simulationTimeStamp = value;
            }
        }

        /// <summary>
        /// Gets the list of PaintTasks of this controller
        /// </summary>
        public PaintTaskCollection Tasks
        {
            get
            {
                // Filled by CreateLgTasks in the constructor; the first entry is used as "the"
                // task by UpdateWorkobject and GenerateChangedObjAndDistributionObj.
                return m_tasks;
            }
        }

        /// <summary>
        /// Gets or sets VCBS enable flag
        /// </summary>
        public bool VCBSEnable
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the workobjects associated with this controller
        /// </summary>
        public List<WorkObject> Workobjects
        {
            get
            {
                // Null when no program map could be loaded. Otherwise it is one flat list of every
                // program's work objects, and an object listed in two programs appears twice.
                List<WorkObject> workObjects = null;
                if (Programs != null)
                {
                    workObjects = new List<WorkObject>();
                    Programs.ForEach(pgm => workObjects.AddRange(pgm.WorkObjects));
                }

                return workObjects;
            }
        }

        /// <summary>
        /// Gets or sets  Bell Checked
        /// </summary>
        public bool BellChecked { get; set; }

        public CommandClient CommandClient
        {
            get
            {
                // InitCommandClient can leave the field null (system state unknown, controller not
                // connected, or lookup failure), and then null is returned.
                if (_commandClient == null)
                {
                    InitCommandClient();
                }

                return _commandClient;
            }
        }

        public ControllerMappingInfo controllerMappingInfo
        {
            // Exposes the private field of the same type name; GetLinkedOnlineController fills it
            // from the station attribute.
            get { return this.ControllerMappingInfo; }
            set { this.ControllerMappingInfo = value; }
        }

        public ControllerMastership ControllerMastership
        {
            // Only InitializeJobQueue's non-RW6 branch creates the mastership, so this is null for
            // RW6 systems or before the queue exists.
            get { return this.mastership; }
        }
        public DataServerBase DataServer
        {
            get
            {
                // The server type is chosen from IsRW6 at the first read and then kept for the
                // life of this object.
                if (_dataServer == null)
                    if (this.IsRW6)
                    {
                        _dataServer = new DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6.Rw6DataServer(this);
                    }
                    else
                    {
                        _dataServer = new RABServer(this);
                    }

                return _dataServer;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Add the Paint Tasks of Type "Long" to the PaintController
        /// </summary>
        public void CreateLgTasks()
        {
            // Appends to m_tasks without clearing it, so each call adds one PaintTask per motion
            // task of the station controller.
            foreach (RsTask t in this.m_irc5Controller.Tasks)
            {
                if (t.IsMotionTask)
                {
                    this.m_tasks.Add(new PaintTask(this, t));
                }
            }
        }

        /// <summary>
        /// Deletes from ChangedObjects
        /// </summary>
        /// <param name="module">Module Name</param>
        public void DeleteFromChangedObjects(string module)
        {
            // Removes the pending change entry for the given key; ChangedObject is created on
            // demand and is never null here.
            if (this.ChangedObject != null && this.ChangedObject.ProgramFiles.ContainsKey(module))
            {
                this.ChangedObject.ProgramFiles.Remove(module);
            }
        }

        /// <summary>
        /// Rebuilt from scratch by GetControllerPrograms on every read of ControllerPrograms.
        /// </summary>
        private List<Program> controllerPrograms;

        /// <summary>
        /// Pulls the PaintProgramsMap.xml and gets the list of programs
        /// </summary>
        public void GetControllerPrograms()
        {
            // Each map entry pairs a program number with its name; for example 3 mapped to "Door"
            // becomes a Program with Number 3 and Name "Door".
            Dictionary<int, string> programsMap = this.PaintMappings.ReadProgramMap();
            controllerPrograms = new List<Program>();
            foreach (int key in programsMap.Keys)
            {
                Program program = new Program();
                program.Number = key;
                program.Name = programsMap[key];
                // Marks the freshly built program as unchanged, so it does not count as an edit.
                program.AcceptChanges();
                controllerPrograms.Add(program);
            }
        }

        /// <summary>
        /// Gets the Controller Operating State
        /// </summary>
        /// <returns>DRAVEVIO.Robotics.RobotStudio.Stations.SystemState</returns>
        public SystemState GetControllerState()
        {
            // Reads the station controller's state directly, so it reflects the simulated system
            // state, not the linked real controller.
            return this.Irc5Controller.SystemState;
        }

        /// <summary>
        /// Gets the CnvPosRecords for the Controller
        /// </summary>
        public void GetConveyorRecordsForController()
        {
            // Takes the full record set from the recorder and keeps only what belongs to this
            // controller's ID.
            var conveyorData = SimulationRecorder.GetConveyorRecordSet();
            ConveyorData = new CnvPosRecordSet();
            // Get programs with valid conveyor position records
            var program = conveyorData.ProgramInfo.Where(pgm =>  pgm.ConveyorPosRecords.Exists(record => record.ControllerUniqueID == this.ID)).ToList();
            ConveyorData.ProgramInfo = program;
            // Strips the other controllers' records from the kept programs, so P ends up holding
            // only A's records.
            ConveyorData.ProgramInfo.ForEach(pgm => pgm.ConveyorPosRecords.RemoveAll(record => record.ControllerUniqueID != this.ID));
        }

        /// <summary>
        /// Sets the conveyor value to be recorded
        /// </summary>
        /// <param name="cnv">Conveyor to be used</param>
        /// <param name="conveyorAbsPosition"> Absolute conveyor position</param>
        public void SetConveyorValue(Conveyor cnv, double conveyorAbsPosition)
        {
            if (cnv != null)
            {
                // A null conveyor is ignored; otherwise the belt moves to the given absolute
                // position.
                cnv.MoveBeltTo(conveyorAbsPosition);
            }
        }

        /// <summary>
        /// Get the conveyor absolute position
        /// </summary>
        /// <param name="cnv">Conveyor to be used</param>
        /// <param name="controllerID"> ControllerID to be used</param>
        /// <param name="ConveyorPos"> Record Conveyor position </param>
        /// <returns></returns>
        public double GetConveyorAbsPosition(Conveyor cnv, string controllerID, double ConveyorPos)
        {
            // Get ConveyorConnection for this controller if exists

            float linkDistFrmVCToZP = 0;
            
            if (cnv != null)        
            {
                // Finds the layout connection that belongs to the controller whose UniqueId
                // matches the given id.
                var conveyorConnection = cnv.Layout.ConveyorConnections.FirstOrDefault(p => p.Irc5Controller != null &&
                    p.Irc5Controller.UniqueId == controllerID);

                if (conveyorConnection != null)
                {
                    // Get link distance to zero point from the virtual controllers controllers
                    var syncOffset = conveyorConnection.SynchronizationSwitchOffset == null ? 0 : (double)conveyorConnection.SynchronizationSwitchOffset;
                    // The offset is the travel offset plus the sync offset, for example 200 + 50 =
                    // 250; the result is stored as a float.
                    linkDistFrmVCToZP = (float)(conveyorConnection.TravelOffset + syncOffset);
                }
            }
            
            // With no conveyor or no matching connection the offset stays 0, so the recorded
            // position is returned unchanged; for example 1000 plus 250 gives 1250.
            return ConveyorPos + linkDistFrmVCToZP;
        }

        /// <summary>
        /// Gets the online link control information
        /// </summary>
        public void GetLinkedOnlineController()
        {
            try
            {
                // Only a saved station (file info with a directory) is read; otherwise the link
                // fields keep their empty initial values.
                if (PaintStation.Instance.Station.FileInfo != null && PaintStation.Instance.Station.FileInfo.Directory != null)
                {
                    // When the station has no mapping attribute, the returned info asks for
                    // default credentials and has no address or name.
                    this.controllerMappingInfo = GetRealControllerSystemID(this.Irc5Controller.UniqueId);
                    if (!string.IsNullOrEmpty(this.controllerMappingInfo.ControllerMappingValue.SystemName))
                    {
                        m_linkControllerName = this.controllerMappingInfo.ControllerMappingValue.SystemName;
                    }
                    else
                    {
                        m_linkControllerName = string.Empty;
                    }

                    if (!string.IsNullOrEmpty(this.controllerMappingInfo.ControllerMappingValue.SystemIP))
                    {
                        m_linkControllerIP = this.controllerMappingInfo.ControllerMappingValue.SystemIP;
                    }
                    else
                    {
                        m_linkControllerIP = string.Empty;
                    }
                    // Default credentials come from the application options; calling ToString on a
                    // missing option throws, and the catch below logs that.
                    if (this.controllerMappingInfo.ControllerMappingValue.IsDefaultCredentialChecked)
                    {
                        object defaultUserName = Options.GetValue("RobotStudio", "DefaultUserName");
                        userName = defaultUserName.ToString();
                        object defaultPassword = Options.GetValue("RobotStudio", "DefaultPassword");
                        password = defaultPassword.ToString();
                    }
                    else
                    {
                        // Explicit credentials are copied as stored; an empty user name or
                        // password becomes an empty string rather than staying at an earlier
                        // value.
                        if (!string.IsNullOrEmpty(this.controllerMappingInfo.ControllerMappingValue.UserName))
                        {
                            userName = this.controllerMappingInfo.ControllerMappingValue.UserName;
                        }
                        else
                        {
                            userName = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(this.controllerMappingInfo.ControllerMappingValue.Password))
                        {
                            password = this.controllerMappingInfo.ControllerMappingValue.Password;
                        }
                        else
                        {
                            password = string.Empty;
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
        /// Gets a particular module from RC to the local program area
        /// </summary>
        /// <param name="moduleName">Module Name</param>
        public void GetModuleFromRC(string moduleName)
        {
            try
            {
                //Initialize file path
                var path = Path.Combine(Path.Combine("programs", moduleName));
                var programCachePath = Path.Combine(this.CacheProgramsDirectory, moduleName);
                var programPath = Path.Combine(this.ProgramsDirectory, moduleName);
                var programBaselinePath = Path.Combine(this.BaselineProgramsDirectory, moduleName);
                // Works only when a reference exists and the file service created a remote
                // machine.
                if (this.IsOnline && this.PaintRemoteMachine != null)
                {
                    if (PaintRemoteMachine.FileServiceMc.FileExists(path, true))
                    {
                        // Downloads into the cache first; home and baseline copies are made from
                        // that cached file.
                        var backupStream = this.PaintRemoteMachine?.GetFile(SpecialFolderId.Programs, moduleName, false);
                        if (backupStream != null)
                        {
                            // Writes stream to specified file path.
                            FileOperation.WriteStreamToFile(programCachePath, backupStream);

                            // Check if the file exist on local controller folder, just to maintain a copy locally
                            if (!File.Exists(programPath))
                            {
                                // The home copy is written only when missing, so a local copy that
                                // already exists is never overwritten here.
                                File.Copy(programCachePath, programPath, true);
                            }

                            // Check if the file exist on baseline controller folder, Baseline gets updated on program pointer change
                            if (!File.Exists(programBaselinePath))
                            {
                                // The baseline is seeded only when absent.
                                File.Copy(programCachePath, programBaselinePath, true);
                            }
                        }
                    }
                    else if (File.Exists(programCachePath))
                    {
                        // When the module no longer exists remotely, only the cached copy is
                        // removed; the home and baseline copies stay.
                        File.Delete(programCachePath);
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                // A faulted or failed service channel ends the file service process rather than
                // retrying.
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (FileServiceException fse)
            {
                // A file service error is logged as a warning before the process is ended, unlike
                // the communication failures above.
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.OutputLog(LogMessageSeverity.Warning, fse.Message);
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Gets Programs from RC to the local program area
        /// </summary>
        public void GetModulesFromRC()
        {
            try
            {
                if (this.IsOnline)
                {
                    // Null when no remote machine exists; the cache is still cleared below in that
                    // case.
                    var moduleList = this.PaintRemoteMachine?.FileServiceMc.GetDir("programs", false);

                    // Deleting the cache folder's content for explicit transfer of files from controller
                    foreach (string filePath in Directory.GetFiles(CacheProgramsDirectory, "*.*", SearchOption.AllDirectories))
                    {
                        File.Delete(filePath);
                    }
                    if (moduleList != null)
                    {
                        // Files download in parallel; each item handles its own errors, so one
                        // failure does not stop the others.
                        Parallel.ForEach(moduleList, file =>
                        {
                            try
                            {
                                // IsOnline is checked per file, so clearing ctrlref partway
                                // through stops the remaining downloads.
                                if (!file.IsDirectory && this.IsOnline)
                                {
                                    var programCachePath = Path.Combine(CacheProgramsDirectory, file.Name);
                                    var backupStream = this.PaintRemoteMachine?.GetFile(SpecialFolderId.Programs, file.Name, false);
                                    if (backupStream != null)
                                    {
                                        // Writes stream to specified file path.
                                        FileOperation.WriteStreamToFile(programCachePath, backupStream);

                                        var programName = Path.GetFileNameWithoutExtension(file.Name);

                                        //Copy to Home Directory

                                        var path = Path.Combine(ProgramsDirectory, file.Name);
                                        // The home copy is written only when missing, and
                                        // CopyToPath also skips modules with a pending
                                        // distribution change.
                                        if (!File.Exists(path))
                                        {
                                            CopyToPath(programCachePath, path, programName);
                                        }
                                    }
                                }
                            }
                            catch (CommunicationObjectFaultedException)
                            {
                                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
                            }
                            catch (CommunicationException)
                            {
                                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
                            }
                            
                            catch (FileServiceException)
                            {
                                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
                            }
                            catch (AggregateException)
                            {
                                // Every per-file service or timeout error ends the file service
                                // process, while other errors are only logged.
                                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
                            }
                            catch (TimeoutException)
                            {
                                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
                            }
                            catch (Exception ex)
                            {
                                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
                            }
                        });
                    }

                    // Logged once the loop finishes, even when some files failed inside it.
                    DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.OutputLog(LogMessageSeverity.Information, "Fetching Program files completed.");
                }
            }
            catch (TimeoutException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Gets the programs associated with specific module
        /// </summary>
        /// <param name="moduleName">Module Name</param>
        /// <returns>List of Programs</returns>
        public List<Program> GetProgramsAssociatedWithModule(string moduleName)
        {
            // Matches module names ignoring case; each program appears once even if it lists the
            // module several times.
            return this.Programs.Where(pgm => pgm.Modules.Any(mod => mod.Name.Equals(moduleName, StringComparison.InvariantCultureIgnoreCase))).ToList();
        }

        /// <summary>
        /// Gets the Programs from PaintProgramsMap.xml
        /// </summary>
        /// <returns>Success if true</returns>
        public bool GetProgramsFromPaintProgramsMap()
        {
            bool isSucceeded = true;
            string programsMapFile = Path.Combine(this.BaseDirectory, @"home\Paint\PaintProgramsMap.xml");
            // The map file sits at home\Paint\PaintProgramsMap.xml under the system folder, the
            // same file SaveProgramMapping writes.
            if (File.Exists(programsMapFile))
            {
                // The list is created before deserializing, so a corrupt file leaves an empty list
                // (not null) and the method returns false.
                programList = new List<Program>();
                StreamReader streamReader = null;
                try
                {
                    var xmlSerializer = new XmlSerializer(typeof(PaintProgramsMap));
                    // Read as UTF-8, matching the StreamWriter default used by SaveProgramMapping.
                    streamReader = new StreamReader(programsMapFile, Encoding.UTF8);
                    PaintProgramsMap deserializedObject = (PaintProgramsMap)xmlSerializer.Deserialize(streamReader);
                    this.programList.AddRange(deserializedObject.Programs);
                }
                catch
                {
                    isSucceeded = false;
                }
                finally
                {
                    if (streamReader != null)
                    {
                        streamReader.Close();
                    }
                }
            }
            else
            {
                // A missing file sets the list to null, so the Programs getter tries again on its
                // next read.
                isSucceeded = false;
                this.programList = null;
            }

            return isSucceeded;
        }

        /// <summary>
        /// Gets robware path
        /// </summary>
        /// <returns>Path of robware</returns>
        public string GetRobwarePath()
        {
            string path = string.Empty;

            // Reads system.xml from the system folder and returns the path attribute of the first
            // Media element; an empty string is returned when the file does not exist.
            string systemXmlPath = this.BaseDirectory + @"\system.xml";
            if (File.Exists(systemXmlPath))
            {
                var doc = new XmlDocument();
                doc.Load(systemXmlPath);

                var xpath = @"//Media[@path]";
                path = doc.SelectSingleNode(xpath).Attributes["path"].Value;
            }
            return path;
        }

        /// <summary>
        /// Gets the workobjects associated with a program
        /// </summary>
        /// <param name="programNumber">Program Number</param>
        /// <returns>List of WorkObjects</returns>
        public List<WorkObject> GetWorkObjectsAssociatedWithProgram(int programNumber)
        {
            // Returns null when no program map is loaded or no program has that number; otherwise
            // a new list copied from that program's work objects.
            List<WorkObject> workObjects = null;
            if (this.Programs != null)
            {
                var program = this.Programs.FirstOrDefault(pgm => pgm.Number == programNumber);
                if (program != null)
                {
                    workObjects = program.WorkObjects.ToList();
                }
            }

            return workObjects;
        }

        /// <summary>
        /// Loads brush tables from RC
        /// </summary>
        public void LoadBrushTables()
        {
            // Delegates to the active brush device, which reloads its tables.
            this.IPS.ActiveBrushDevice.RefreshTables();
        }

        /// <summary>
        /// Loads the programs from RC
        /// </summary>
        public void LoadPrograms()
        {
            try
            {
                CancellationTokenSource cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;
                // 100000 ms is a 100 second limit for the whole download.
                int timeoutMs = 100000;
                // The token is passed only to StartNew; GetModulesFromRC itself does not take it.
                System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Factory.StartNew(GetModulesFromRC, token);
                // If the wait runs out, the token is cancelled and the file service process is
                // ended.
                if (!task.Wait(timeoutMs, token))
                {
                    cts.Cancel();
                    // The task timed out.
                    Helper.ExitFileServiceProcess();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Register File changed events handler
        /// </summary>
        public void Register()
        {
            CancellationTokenSource cts = new CancellationTokenSource();
            CancellationToken token = cts.Token;
            // Subscription is limited to 5 seconds before the file service process is ended.
            int timeoutMs = 5000;
            System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Factory.StartNew(RegisterFileChanged, token);
            if (!task.Wait(timeoutMs, token))
            {
                cts.Cancel();
                // The task timed out.
                Helper.ExitFileServiceProcess();
            }
            // Resets the cursor that callers such as InitializeFileService set to the wait cursor.
            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Registering FileChanged event
        /// </summary>
        public void RegisterFileChanged()
        {
            try
            {
                // Requires the remote machine. IsOnline and IsIpsOnline test the same reference,
                // so both handlers are attached together.
                if (m_remoteMachine != null)
                {
                    if (IsOnline)
                    {
                        this.m_remoteMachine.FileServiceMc.FileChanged += this.FileServiceMc_FileChanged;
                    }

                    if (this.IsIpsOnline)
                    {
                        this.m_remoteMachine.FileServiceIps.FileChanged += this.FileServiceIps_FileChanged;
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Saves program mappings to PaintProgramsMap.xml
        /// </summary>
        public void SaveProgramMapping()
        {
            if (Programs != null)
            {
                // Writes to the same file that GetProgramsFromPaintProgramsMap reads, under
                // home\Paint in the system folder.
                string programsMapFile = Path.Combine(this.BaseDirectory, @"home\Paint\PaintProgramsMap.xml");
                string paintFolder = Path.Combine(this.BaseDirectory, @"home\Paint");
                // The Paint folder may not exist for a new system, so it is created before the
                // writer opens the file.
                if (!Directory.Exists(paintFolder))
                {
                    Directory.CreateDirectory(paintFolder);
                }
                StreamWriter streamWriter = null;
                try
                {
                    var xmlSerializer = new XmlSerializer(typeof(PaintProgramsMap));
                    streamWriter = new StreamWriter(programsMapFile);
                    PaintProgramsMap paintMaps = new PaintProgramsMap();
                    // Serializes the current Programs list wrapped in the map type, replacing the
                    // file's earlier content.
                    paintMaps.Programs = Programs;
                    xmlSerializer.Serialize(streamWriter, paintMaps);
                }
                catch (Exception ex)
                {
                    DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
                    // Rethrows after logging, so callers such as UpdateMappingFile see the
                    // failure; the writer is still closed in finally.
                    throw;
                }
                finally
                {
                    if (streamWriter != null)
                    {
                        streamWriter.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Function to check whether scope rules are defined on the controller
        /// </summary>
        /// <returns></returns>
        public bool ScopeRulesDefined()
        {
            var observerId = this.ID;
            // Uses this controller's ID as the observer id; a null folder set for programs means
            // no scope rules are defined.
            if (Dravevio.Robotics.Paint.Io.FileService.RemoteDistributionServices.Current.GetDistributionFolderSet(observerId, SpecialFolderId.Programs) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the Entry point of the Task to Main
        /// </summary>
        /// <param name="module">Module name</param>
        public void SetEntryPointToMain(string module)
        {
            try
            {
                // Changes are made only while the simulation is not running; the entry point of
                // the station controller's first task becomes the given module.
                if (Simulator.State != SimulationState.Running)
                {
                    var paintTask = this.Irc5Controller.Tasks.FirstOrDefault();
                    if (paintTask != null)
                    {
                        paintTask.EntryPoint = module;
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Set's the program pointer to the module and routine specified
        /// </summary>
        /// <param name="module">Name of the module</param>
        /// <param name="routine">Name of the routine</param>
        /// <param name="task">Task</param>
        public void SetProgramPointer(string module, string routine, Task task)
        {
            try
            {
                // Same guard: the pointer is set only when the simulation is not running, and
                // errors are logged.
                if (Simulator.State != SimulationState.Running)
                {
                    task.SetProgramPointer(module, routine);
                }
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// UnRegister File changed events handler
        /// </summary>
        public void UnRegister()
        {
            CancellationTokenSource cts = new CancellationTokenSource();
            CancellationToken token = cts.Token;
            // Unsubscription gets the same 5 second limit and timeout handling as Register.
            int timeoutMs = 5000;
            System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Factory.StartNew(UnRegisterFileChanged, token);
            if (!task.Wait(timeoutMs, token))
            {
                cts.Cancel();
                // The task timed out.
                Helper.ExitFileServiceProcess();
            }
            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Unregistering FileChanged event
        /// </summary>
        public void UnRegisterFileChanged()
        {
            try
            {
                // Detaches both remote handlers; this relies on ctrlref still being set, which is
                // why Disconnect calls this before clearing it.
                if (m_remoteMachine != null)
                {
                    if (IsOnline)
                    {
                        this.m_remoteMachine.FileServiceMc.FileChanged -= this.FileServiceMc_FileChanged;
                    }

                    if (this.IsIpsOnline)
                    {
                        this.m_remoteMachine.FileServiceIps.FileChanged -= this.FileServiceIps_FileChanged;
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (TimeoutException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Updates brush table on change
        /// </summary>
        /// <param name="e">File changed event schema</param>
        public void UpdateBrushTableOnChange(ChangedEventArgs e)
        {
            // A null content stream leaves everything unchanged; otherwise the cache copy is
            // always rewritten first.
            var content = e.GetFileContent();
            if (content != null)
            {
                var cachePath = Path.Combine(this.IPS.ActiveBrushDevice.CachePath, e.FileName);
                FileOperation.WriteStreamToFile(cachePath, content);

                var homePath = Path.Combine(this.IPS.ActiveBrushDevice.HomePath, e.FileName);
                var baselinePath = Path.Combine(this.IPS.ActiveBrushDevice.BaselinePath, e.FileName);
                var fileName = Path.GetFileNameWithoutExtension(e.FullPath);

                // When a home copy exists, the cache is compared with it; zero changed lines clear
                // the device's robot-changed flag, and the home file is never overwritten here.
                if (File.Exists(homePath))
                {
                    var changedLines = FileDifference.GetChangedLines(homePath, cachePath, true);
                    if (changedLines == 0)
                    {
                        this.IPS.ActiveBrushDevice.FileChangedOnRobot = false;
                    }
                }
                else if (fileName != null && (this.DistributionObject != null && !this.DistributionObject.BrushFiles.ContainsKey(fileName)))
                {
                    File.Copy(cachePath, homePath, true);
                }

                // The baseline is seeded under the same rule but independently, so a missing
                // baseline gets filled even when a home copy exists.
                if (!File.Exists(baselinePath) && fileName != null && (this.DistributionObject != null && !this.DistributionObject.BrushFiles.ContainsKey(fileName)))
                {
                    File.Copy(cachePath, baselinePath, true);
                }
            }
        }

        /// <summary>
        /// Updates the IsDirty flag based on change objects
        /// </summary>
        public void UpdateControllerDirtyState()
        {
            // Dirty when any of the three change dictionaries has an entry; for example one alias
            // entry and no program or index entries gives true.
            this.IsDirty = (this.ChangedObject.ProgramFiles.Count != 0) ||
                            ((this.ChangedObject.AliasFiles.Count != 0) ||
                            (this.ChangedObject.IndexFiles.Count != 0));

        }

        /// <summary>
        /// Update the mapping file programs and modules
        /// </summary>
        /// <param name="oldModuleName">Module name</param>
        /// <param name="newModuleName">New Module name</param>
        public void UpdateMappingFile(string oldModuleName, string newModuleName)
        {
            // Does nothing and saves nothing when no program map is loaded.
            if (this.Programs == null)
            {
                return;
            }

            // Collects, ignoring case, every module across all programs whose name equals the old
            // name; a module used by two programs is renamed in both.
            var modulesToBeUpdated = from program in Programs
                                        from module in program.Modules.Where(module => module.Name.Equals(oldModuleName, StringComparison.InvariantCultureIgnoreCase))
                                        select module;
            foreach (var module in modulesToBeUpdated)
            {
                module.Name = newModuleName;
            }

            // Saves even when no module matched, so the map file is rewritten on every call with a
            // loaded map.
            this.SaveProgramMapping();
        }

        /// <summary>
        /// Updates the workobject data and returns the Dictionary of workobjects that does not exist
        /// </summary>
        /// <param name="workObjects">Workobject list</param>
        /// <returns>Dictionary of workobjets that does not exist</returns>
        public Dictionary<string, string> UpdateWorkobject(List<WorkObject> workObjects)
        {
            Dictionary<string, string> unAvailableWorkObjects = new Dictionary<string, string>();
            if (workObjects != null)
            {
                foreach (WorkObject workObject in workObjects)
                {
                    if (workObject != null)
                    {
                        // Uses the first paint task, so at least one motion task must exist; an
                        // empty message means the update succeeded.
                        string failureMsg = this.Tasks.First().UpdateWorkObjectData(workObject.Name, workObject.ModuleName);
                        // Keeps only the first failure for each work object name, so duplicates in
                        // the input do not throw on Add.
                        if (!String.IsNullOrEmpty(failureMsg) && !unAvailableWorkObjects.ContainsKey(workObject.Name))
                        {
                            unAvailableWorkObjects.Add(workObject.Name, failureMsg);
                        }
                    }
                }
            }
            return unAvailableWorkObjects;
        }

        /// <summary>
        /// Writes CS file from modification object
        /// </summary>
        /// <param name="moduleName">Module name</param>
        public void WriteToFile(string moduleName)
        {
            PaintDataObject paintDataObject = new PaintDataObject();
            // A new data object is made per call; the module name and system folder decide where
            // it writes.
            paintDataObject.WriteToFile(moduleName, this.BaseDirectory);
        }

        /// <summary>
        /// Get the corresponding Rapid module per selection
        /// </summary>
        /// <param name="server">DravevioRabService server</param>
        /// <returns>SysyemVariable</returns>
        internal SystemVariable GetSocketCommandResult(RABServer server)
        {
            // Both branches build the same variable type but cache it in separate fields. Once
            // created, later calls return the cached object and ignore the server argument.
            if (IsRW6)
            {
                if (_resultVariable == null)
                {
                    _resultVariable = new SocketCommandResultVariable(server);
                }
                return _resultVariable;
            }
            else
            {
                if (_socketCommandResultVariable == null)
                {
                    _socketCommandResultVariable = new SocketCommandResultVariable(server);
                }
                return _socketCommandResultVariable;
            }
        }

        /// <summary>
        /// Get the corresponding Rapid module per selection
        /// </summary>
        /// <param name="server">DravevioRabService server</param>
        /// <returns>SysyemVariable</returns>
        internal SystemVariable GetSocketCommandTag(RABServer server)
        {
            // RW6 systems get the RobAPI2-based command variable, older systems the socket
            // variable; each is cached after the first call.
            if (IsRW6)
            {
                if (_robAPI2SocketCommand == null)
                {
                    _robAPI2SocketCommand = new RobAPI2SocketCommand(server);
                }
                return _robAPI2SocketCommand;
            }
            else
            {
                if (_socketCommandVariable == null)
                {
                    _socketCommandVariable = new SocketCommandVariable(server);
                }
                return _socketCommandVariable;
            }
        }

        /// <summary>
        /// Initializes JobQueue
        /// </summary>
        public void InitializeJobQueue()
        {
            // Runs once per object and only for paint systems, so non-paint systems keep a null
            // queue.
            if (_jobQueue == null && this.IsPaintSystem)
            {
                if (this.IsRW6)
                {
                    _jobQueue = new DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6.JobQueue(this);
                }
                else
                {
                    _jobQueue = new DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.JobQueue(this);
                    // Only the older queue gets a mastership object, which the
                    // ControllerMastership property exposes.
                    this.mastership = new ControllerMastership(this);
                }
            }
        }

        /// <summary>
        /// Starts the VC clock
        /// </summary>
        /// <param name="signalValue"> Signal to be added </param>
        private void StartVcClock(bool signalValue)
        {
            try
            {
                // Writes a fixed digital signal; nothing happens when the virtual controller or
                // the signal is missing.
                string clockSignalName = "doStartVClock";

                if (this.VirtualController == null)
                {
                    return;
                }

                Signal signal = this.VirtualController.IOSystem.GetSignal(clockSignalName);
                if (signal == null)
                {
                    return;
                }

                //Check if controller is not in AUTO or Simultion and starts motion clock
                if (this.VirtualController.OperatingMode != ControllerOperatingMode.Auto && this.VirtualController.OperatingMode != ControllerOperatingMode.AutoChange)
                {
                    signal.Value = (signalValue ? (float)1 : (float)0);
                }
            }
            catch (ModeRejectException ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
        }
        internal void RemoveModuleFromController(string moduleName)
        {
            foreach (var paintTask in this.Tasks)
            {
                // Looks up the virtual controller task with the same name as each paint task;
                // tasks that are not found are skipped.
                Task task = ControllerOperation.GetTask(this.VirtualController, paintTask.Name);
                if (task == null)
                {
                    continue;
                }

                Module module = task.GetModule(moduleName);
                if (module != null)
                {
                    // Deletes the module from every task that holds it, not only the first.
                    module.Delete();
                }
            }
        }
        
        /// <summary>
        /// Updates when file changes
        /// </summary>
        /// <param name="e">Event Args</param>
        /// <param name="cachePath">Cache Path</param>
        /// <param name="homePath">Backup Path</param>
        /// <param name="baselinePath">Baseline Path</param>
        private static void UpdateOnFileChange(Dravevio.Robotics.Paint.Io.FileService.ChangedEventArgs e, string cachePath, string homePath, string baselinePath)
        {
            // Writes the remote content into the cache when present; the copies below use whatever
            // file is in the cache.
            var content = e.GetFileContent();
            if (content != null)
            {
                FileOperation.WriteStreamToFile(cachePath, content);
            }

            // The home and baseline copies are seeded only when absent, so later remote changes
            // update only the cache.
            if (!File.Exists(homePath))
            {
                File.Copy(cachePath, homePath, true);
            }

            if (!File.Exists(baselinePath))
            {
                File.Copy(cachePath, baselinePath, true);
            }
        }

        /// <summary>
        /// Intializes fie serice for file transfer
        /// </summary>
        /// <returns> True if connected, else false </returns>
        public async Task<bool> InitializeFileService(bool shouldInitialize)
        {
            try
            {
                // The wait cursor is reset in finally, even when the work fails.
                Cursor.Current = Cursors.WaitCursor;
                if (shouldInitialize)
                {
                    // The setup runs on a pool thread, so FetchRcChangedData is raised off the
                    // calling thread.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        // Reuses an existing remote machine, so repeated calls do not reconnect.
                        if (this.m_remoteMachine == null)
                        {
                            // Uses the link address, link name and credentials loaded by
                            // GetLinkedOnlineController.
                            this.m_remoteMachine = RemoteMachineFactory.Create(
                                m_linkControllerIP, m_linkControllerName,
                                this.userName, this.password, string.Empty);

                            //this remote machine creation fails when FileService could not be connected.
                            if (this.m_remoteMachine.FileServiceMc != null && !this.m_remoteMachine.FileServiceMc.Connected)
                            {
                                this.m_remoteMachine = null;
                                IsShopfloorPPPEnabledInReal = false;
                                RealKey = string.Empty;
                            }
                        }
                        // Raised and followed by Register even when the machine was discarded;
                        // Register then does nothing because m_remoteMachine is null.
                        FetchRcChangedData?.Invoke(this, true);
                        this.Register();
                    });
                }
            }
            catch (FileServiceException)
            {
                // Both failure paths end the file service process and log the address that could
                // not be reached.
                Helper.ExitFileServiceProcess();
                Helper.OutputLog(LogMessageSeverity.Error, string.Format("Error while connecting to the controller : {0}", m_linkControllerIP));
            }
            catch (Exception)
            {
                Helper.ExitFileServiceProcess();
                Helper.OutputLog(LogMessageSeverity.Error, string.Format("Error while connecting to the controller : {0}", m_linkControllerIP));
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // The result reflects only whether a remote machine exists afterwards, not whether
            // shouldInitialize was true.
            return this.m_remoteMachine != null;
        }

        /// <summary>
        /// Connects the Remote machine
        /// </summary>
        private async Task<bool> Connect()
        {
            bool status = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Only an address that parses as an IP is registered with the network scanner,
                // which also updates the link id used to find the reference.
                if (!string.IsNullOrEmpty(m_linkControllerIP))
                {
                    IPAddress ipaddress;
                    IPAddress.TryParse(m_linkControllerIP, out ipaddress);
                    // If it is a valid IP address, then add this controller into Network scanner's remote controller.
                    if (ipaddress != null)
                    {
                        AddToRemoteController();
                    }
                }

                // if control objectreference is null, then create control object reference.
                if (ctrlref == null)
                {
                    // Runs only when no reference is held. The method's result is this status, so
                    // it stays false when a reference already existed before the call.
                    status = await this.SubscribeToRCStatusChange();

                    // if status is true then we are able to make the connection. Else move ahead to execute remaining part of the code to check if we are able to proceed further.
                    if (!status)
                    {
                        // A failed subscription clears the remote machine and the real-controller
                        // key and option state.
                        this.m_remoteMachine = null;
                        IsShopfloorPPPEnabledInReal = false;
                        RealKey = string.Empty;
                    }
                }

                if (ctrlref != null)
                {
                    var controller = ctrlref?.RobControllerConnection;
                    if (controller != null && controller.IsConnected)
                    {
                        // The option check and the serial id read need a connected reference; when
                        // it is not connected, the previous values remain.
                        IsShopfloorPPPEnabledInReal = await controller.Controller.IsOptionPresent("PAINTINGPOWERPAC");

                        RealKey = await ControllerOperation.GetSystemSerialIdAsync(controller);
                    }
                    // Raised with true whenever a reference exists, whether or not it is connected
                    // yet.
                    RcConnectionStateChanged?.Invoke(this, true);
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                // Channel failures end the file service process; other exceptions are only logged.
                Helper.ExitFileServiceProcess();
                Helper.OutputLog(LogMessageSeverity.Error, string.Format("Error while connecting to the controller : {0}", m_linkControllerIP));
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Helper.ExitFileServiceProcess();
                Helper.OutputLog(LogMessageSeverity.Error, string.Format("Error while connecting to the controller : {0}", m_linkControllerIP));
            }
            catch (Exception)
            {
                Helper.OutputLog(LogMessageSeverity.Error, string.Format("Error while connecting to the controller : {0}", m_linkControllerIP));
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return status;
        }

        /// <summary>
        /// Copies file from cached path to the Program path if programName was found in changedObjects
        /// </summary>
        /// <param name="programCachePath">programCachePath</param>
        /// <param name="path">path</param>
        /// <param name="programName">programName</param>
        private void CopyToPath(string programCachePath, string path, string programName)
        {
            // Copies unless a pending distribution change exists for the module. For example, with
            // "Door" in ChangedFiles.ProgramFiles, the download of Door.mod is not copied into
            // home.
            if ((this.DistributionObject != null))
            {
                // With no ChangedFiles set at all, the copy always happens.
                if (this.DistributionObject.ChangedFiles == null)
                {
                    File.Copy(programCachePath, path, true);
                }
                else if ((programName != null) && (!this.DistributionObject.ChangedFiles.ProgramFiles.ContainsKey(programName)))
                {
                    File.Copy(programCachePath, path, true);
                }
            }
            else
            {
                File.Copy(programCachePath, path, true);
            }
        }

        /// <summary>
        /// Disconnects the Remote machine
        /// </summary>
        private async System.Threading.Tasks.Task Disconnect()
        {
            try
            {
                // Unregisters the file handlers first, because UnRegisterFileChanged checks
                // IsOnline, which needs ctrlref still set.
                this.UnRegister();

                this.UnsubscribeToRCStatusChange();

                try
                {
                    // Only remove the Controller Object if it is mapped to only one virtual controller.
                    if (PaintStation.Instance.Controllers.Count(c => c.LinkControllerID.Equals(ctrlref.SystemIdString.Trim(new char[] { '{', '}' }), StringComparison.InvariantCultureIgnoreCase) && c.IsOnline) == 1)
                    {
                        await ControllerManager.ControllerReferences.Remove(ctrlref);
                    }
                }
                catch (Exception)
                {

                }
                // Clears every piece of real-controller state, so IsOnline becomes false and the
                // key and option flags are reset.
                this.m_remoteMachine = null;
                this.ctrlref = null;
                IsShopfloorPPPEnabledInReal = false;
                RealKey = string.Empty;

                // Listeners are told the link is down after the state has been cleared.
                RcConnectionStateChanged?.Invoke(this, false);
            }
            catch
            {
                Helper.OutputLog(LogMessageSeverity.Error, string.Format("Error while disconnecting from the controller : {0}", m_linkControllerIP));
            }
        }

        /// <summary>
        /// File changed event handler for Ips
        /// </summary>
        /// <param name="sender">callback object</param>
        /// <param name="e">File chnaged callback event value</param>
        private void FileServiceIps_FileChanged(object sender, Dravevio.Robotics.Paint.Io.FileService.ChangedEventArgs e)
        {
            try
            {
                // Events stay disabled while brush files are written and are re-enabled in
                // finally, even after an early return.
                this.DisableFileWatcherEvents();

                var extension = Path.GetExtension(e.FileName);
                // Only brush table files are handled; other extensions from the IPS file service
                // are ignored.
                if (extension != null && extension.Equals(PaintFileExtension.BrushTable, StringComparison.InvariantCultureIgnoreCase))
                {
                    var fileName = Path.GetFileNameWithoutExtension(e.FileName);
                    if (fileName == null)
                    {
                        return;
                    }

                    var file = e.FileName;
                    var cachePath = Path.Combine(this.IPS.ActiveBrushDevice.CachePath, file);
                    var homePath = Path.Combine(this.IPS.ActiveBrushDevice.HomePath, file);
                    var baselinePath = Path.Combine(this.IPS.ActiveBrushDevice.BaselinePath, file);

                    // Change types other than Deleted, Created and Changed fall through without
                    // action.
                    switch ((FileChangedType)e.FileChangeType)
                    {
                        case FileChangedType.Deleted:
                            // The cache copy is always removed on a remote delete.
                            if (File.Exists(cachePath))
                            {
                                File.Delete(cachePath);
                            }

                            // The home copy, and then the baseline, are deleted only when the
                            // brush file has no pending distribution entry, so local changes
                            // survive a remote delete.
                            if (File.Exists(homePath) && (this.DistributionObject != null && !this.DistributionObject.BrushFiles.ContainsKey(fileName)))
                            {
                                File.Delete(homePath);

                                if (File.Exists(baselinePath))
                                {
                                    File.Delete(baselinePath);
                                }
                            }

                            break;
                        case FileChangedType.Created:
                        case FileChangedType.Changed:
                            // Created and Changed share the same update path, which compares the
                            // new content with the home copy.
                            this.UpdateBrushTableOnChange(e);
                            break;
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (FileServiceException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
            finally
            {
                EnableFileWatcherEvents();
            }
        }

        /// <summary>
        /// File changed event handler for Mc
        /// </summary>
        /// <param name="sender">callback object</param>
        /// <param name="e">File chnaged callback event value</param>
        private void FileServiceMc_FileChanged(object sender, Dravevio.Robotics.Paint.Io.FileService.ChangedEventArgs e)
        {
            try
            {
                // Events stay disabled while local folders are written and are re-enabled in
                // finally.
                this.DisableFileWatcherEvents();

                var extension = Path.GetExtension(e.FileName);
                if (extension != null)
                {
                    // Module files are mirrored into cache, home and baseline by the rules in
                    // UpdateOnFileChange.
                    if (extension.Equals(@".mod", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var programName = Path.GetFileNameWithoutExtension(e.FileName);
                        if (programName == null)
                        {
                            return;
                        }

                        var program = e.FileName;
                        var programCachePath = Path.Combine(this.CacheProgramsDirectory, program);
                        var programHomePath = Path.Combine(this.ProgramsDirectory, program);
                        var programBaselinePath = Path.Combine(this.BaselineProgramsDirectory, program);

                        switch ((FileChangedType)e.FileChangeType)
                        {
                            case FileChangedType.Created:
                                UpdateOnFileChange(e, programCachePath, programHomePath, programBaselinePath);
                                break;
                            case FileChangedType.Changed:
                                UpdateOnFileChange(e, programCachePath, programHomePath, programBaselinePath);
                                break;
                            case FileChangedType.Deleted:
                                // The cache copy is always removed on a remote delete.
                                if (File.Exists(programCachePath))
                                {
                                    File.Delete(programCachePath);
                                }

                                if (File.Exists(programHomePath))
                                {
                                    // The home copy is deleted only when there is no local change,
                                    // the distribution change set exists, and it has no entry for
                                    // the program; if ChangedFiles is null the home copy is kept.
                                    if (!this.ChangedObject.ProgramFiles.ContainsKey(programName)
                                        && this.DistributionObject != null
                                        && this.DistributionObject.ChangedFiles != null
                                        && !this.DistributionObject.ChangedFiles.ProgramFiles.ContainsKey(programName))
                                    {
                                        File.Delete(programHomePath);

                                        // The baseline goes only together with the home copy.
                                        if (File.Exists(programBaselinePath))
                                        {
                                            File.Delete(programBaselinePath);
                                        }
                                    }
                                }

                                break;
                        }
                    }
                    else if (extension.Equals(@".map", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var aliasFileName = Path.GetFileNameWithoutExtension(e.FullPath);

                        if (aliasFileName == null)
                        {
                            return;
                        }

                        switch ((FileChangedType)e.FileChangeType)
                        {
                            case FileChangedType.Created:
                            case FileChangedType.Changed:
                                // Deleted alias files are not handled; only creations and changes
                                // are passed on.
                                this.PaintMappings.UpdateAliasFileOnChange(e);
                                break;
                        }
                    }
                    else if (extension.Equals(@".ndx", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var indexFileName = Path.GetFileNameWithoutExtension(e.FullPath);

                        if (indexFileName == null)
                        {
                            return;
                        }

                        // Of the index files, only the one named "segments" (any case) is
                        // processed.
                        if (!indexFileName.Equals("segments", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return;
                        }

                        switch ((FileChangedType)e.FileChangeType)
                        {
                            case FileChangedType.Created:
                            case FileChangedType.Changed:
                                // Creations and changes update the segments data through
                                // PaintMappings; deletions are ignored.
                                this.PaintMappings.UpdateSegmentsFileOnChange(e);
                                break;
                        }
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                // Channel and file service failures end the file service process; other errors are
                // only logged.
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (FileServiceException)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }
            finally
            {
                EnableFileWatcherEvents();
            }
        }

        /// <summary>
        /// Returns the RC to which VC is linked
        /// </summary>
        /// <param name="vcUniqueID">VC unique id</param>
        /// <returns></returns>
        private ControllerMappingInfo GetRealControllerSystemID(string vcUniqueID)
        {
            // Starts from defaults holding only the virtual controller's id and name, and returns
            // them when no mapping matches.
            var realControllerInfo = new ControllerMappingInfo();
            realControllerInfo.VcUniqueID = vcUniqueID;
            realControllerInfo.VcName = this.Irc5Controller.Name;
            try
            {
                string controllerMappingVal = string.Empty;
                var station = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;
                // With no mapping attribute on the station, default credentials are requested and
                // no address or name is set.
                if (!station.Attributes.ContainsAttributeKey("VcRcMapping"))
                {
                    realControllerInfo.ControllerMappingValue.IsDefaultCredentialChecked = true;
                    return realControllerInfo;
                }
                controllerMappingVal = station.Attributes["VcRcMapping"].ToString();
                var doc = new XmlDocument();
                doc.LoadXml(controllerMappingVal);
                // Expects a Controllers root element whose VirtualController children each have an
                // OnlineController child.
                var controllers = doc.SelectNodes("Controllers");

                if (controllers != null)
                {
                    foreach (XmlNode node in XmlHelper.FindChildNodes(controllers.Item(0), "VirtualController"))
                    {
                        var uniqueID = XmlHelper.ReadAttributeValue(node, "UniqueID");
                        // The first VirtualController whose UniqueID equals the given id wins; the
                        // loop stops there.
                        if (uniqueID == vcUniqueID)
                        {
                            var rcNode = XmlHelper.FindChildNode(node, "OnlineController");

                            // The OnlineController's SystemID attribute is the value stored as
                            // SystemIP, which GetLinkedOnlineController later uses as the link
                            // address.
                            realControllerInfo.ControllerMappingValue.SystemIP = XmlHelper.ReadAttributeValue(rcNode, "SystemID");
                            realControllerInfo.ControllerMappingValue.SystemName = XmlHelper.ReadAttributeValue(rcNode, "SystemName");

                            // Convert.ToBoolean treats a missing attribute (null) as false and
                            // parses "True" or "False"; other text throws, and the catch returns
                            // what was filled so far.
                            realControllerInfo.ControllerMappingValue.IsDefaultCredentialChecked = Convert.ToBoolean(XmlHelper.ReadAttributeValue(rcNode, "IsDefaultCredentialChecked"));

                            realControllerInfo.ControllerMappingValue.UserName = XmlHelper.ReadAttributeValue(rcNode, "UserName");
                            // The stored password is decrypted before use; a decryption failure is
                            // logged and the rest of the info stays unset.
                            realControllerInfo.ControllerMappingValue.Password = PasswordHelper.DecryptPassword(XmlHelper.ReadAttributeValue(rcNode, "Password"));

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return realControllerInfo;
        }

        /// <summary>
        /// Reads routines from module
        /// </summary>
        /// <param name="moduleName">Module Name</param>
        /// <returns>List of module names</returns>
        private List<string> GetRoutinesFromModule(string moduleName)
        {
            string path = Path.Combine(this.ProgramsDirectory, moduleName + PaintFileExtension.Mod);
            var routines = new List<string>();
            try
            { 
                // Modules are read as code page 1252 from the local home programs folder.
                using (var reader = new StreamReader(path, Encoding.GetEncoding(1252)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Skips lines that begin with "!" and considers any other line containing
                        // "PROC", ignoring case.
                        if (!line.StartsWith("!") && line.ToUpper(CultureInfo.InvariantCulture).Contains("PROC"))
                        {
                            // For example, "PROC main()" splits into "PROC" and "main", and only
                            // "main" is kept; an "ENDPROC" line adds nothing because the word
                            // contains "PROC".
                            var splitLine = line.Split(new char[] { ' ', '\t', '\n', '(', ')' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            foreach (string word in splitLine)
                            {
                                // Names are added once, in the order first seen; the check against
                                // "PROC" is case-sensitive.
                                if (!string.IsNullOrEmpty(word) && !word.Contains("PROC") && !word.Contains("ENDPROC") && !routines.Contains(word))
                                {
                                    routines.Add(word);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            // Never null: a read error is logged and the routines found up to that point are
            // returned.
            return routines;
        }

        /// <summary>
        /// Initializes the command client
        /// </summary>
        private void InitCommandClient()
        {
            try
            {
                // Gives up silently when the system state is unknown or the virtual controller is
                // not connected, leaving the client null.
                if (this.Irc5Controller.SystemState == SystemState.Unknown || !this.VirtualController.Connected)
                {
                    return;
                }

                // The port is read from a data value in a named task and module of the virtual
                // controller and converted to an integer; a missing item throws and is logged.
                int port = Convert.ToInt32(this.VirtualController.Rapid.GetTask("guisock").GetModule("global").GetRapidData("nGuiSocketPort").StringValue);
                // The client always targets the local host, where the virtual controller runs.
                _commandClient = new CommandClient(IPAddress.Parse("127.0.0.1"), port);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Remote Machine property change callback
        /// </summary>
        /// <param name="sender">callback object</param>
        /// <param name="e">callback event value</param>
        private void VirtualController_ConnectionChanged(object sender, ConnectionChangedEventArgs e)
        {
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Overrrien Equality facility
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>True if both are equal</returns>
        public override bool Equals(object obj)
        {
            try
            {
                // Base equality is tried first; two wrappers of the same station controller also
                // compare equal.
                if (base.Equals(obj))
                {
                    return true;
                }

                if (obj is PaintController pc && pc.Irc5Controller == this.Irc5Controller)
                {
                    return true;
                }

                // Also compares equal to the station controller object itself, so either form can
                // be used in lookups that use Equals.
                if (obj is RsIrc5Controller ir && ir == this.Irc5Controller)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            return false;
        }

        public void ForceToAutoMode(bool toOnline)
        {
            if (VirtualController != null)
            {
                // Does nothing without a virtual controller; the toOnline argument is not used.
                ControllerOperation.ForceControllerToAutoMode(VirtualController);
            }
        }

        public ControllerObjectReference GetControllerObjectReference()
        {
            foreach (var reference in ControllerManager.ControllerReferences)
            {
                // Matches only station-controller references whose id equals SystemId ignoring
                // case; braces are not trimmed here, unlike the link-id lookups.
                if (reference.IsStationController && (reference.SystemIdString.ToLower() == this.Irc5Controller.SystemId.ToLower()))
                {
                    return reference;
                }
            }
            return null;
        }
        /// <summary>
        /// Overriden HashCode
        /// </summary>
        /// <returns>Base Hashcode</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Checks whether the robot system mode is Edit mode or not
        /// </summary>
        /// <param name="toOnline">Whether system needs to be connected live</param>
        public bool IsControllerInAutoMode(bool toOnline)
        {
            // True when toOnline is set, when there is no virtual controller, or when the mode is
            // Auto; for example toOnline false with a manual-mode controller gives false.
            return (toOnline || this.VirtualController == null || (this.VirtualController.OperatingMode == ControllerOperatingMode.Auto));
        }

        /// <summary>
        /// Overriden ToString()
        /// </summary>
        /// <returns>Tostring</returns>
        public override string ToString()
        {
            if (this.m_irc5Controller != null)
            {
                return this.m_irc5Controller.DisplayName;
            }

            return string.Empty;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Collection of Tasks and corresponding programs
        /// </summary>
        private PaintTaskCollection m_tasks = new PaintTaskCollection();

        /// <summary>
        /// Alias File watcher
        /// </summary>
        private FileDirectoryWatcher m_aliasFileWatcher = null;

        /// <summary>
        /// Brush File watcher
        /// </summary>
        private FileDirectoryWatcher m_brushFileWatcher = null;

        /// <summary>
        /// Local copy of Changes done in Robot System
        /// </summary>
        private ChangedObjects m_ChangedObject = null;

        /// <summary>
        /// Copy of Changes that were between Baseline and Current
        /// </summary>
        private DistributionObjects m_DistributionObject = null;

        /// <summary>
        /// IPS System
        /// </summary>
        private IPS m_ips = null;

        /// <summary>
        /// The Controller
        /// </summary>
        private RsIrc5Controller m_irc5Controller = null;

        /// <summary>
        /// Utility for the Paintprogram.map, all alias files and Segments index file
        /// </summary>
        private Mappings m_mappings = null;

        /// <summary>
        /// RC object
        /// </summary>
        private RemoteMachine m_remoteMachine = null;

        /// <summary>
        /// Vitual controller object
        /// </summary>
        private Controller m_VirtualController = null;

        /// <summary>
        /// Linked controller info for paint controller object
        /// </summary>
        private ControllerInfo m_linkControllerInfo = null;

        /// <summary>
        /// Filled from the station mapping or the default options, then passed to
        /// RemoteMachineFactory in InitializeFileService.
        /// </summary>
        private string password;
        /// <summary>
        /// Set together with password by GetLinkedOnlineController.
        /// </summary>
        private string userName;

        #endregion

        #region DataFields

        /// <summary>
        /// Snapshot of the simulation time stamp taken by RecordStartSimulationTime.
        /// </summary>
        public double StartSimulationTime;

        /// <summary>
        /// File watcher on the Program directory
        /// </summary>
        private FileDirectoryWatcher m_fileWatcher = null;

        /// <summary>
        /// Reset to 0 by ResetSimulationTime.
        /// </summary>
        private double m_simulationTimeStamp = 0;

        /// <summary>
        /// Created only for older systems in InitializeJobQueue.
        /// </summary>
        private ControllerMastership mastership = null;
        /// <summary>
        /// Cached by GetSocketCommandResult for systems below version 6.
        /// </summary>
        private SocketCommandResultVariable _socketCommandResultVariable;
        /// <summary>
        /// Cached by GetSocketCommandTag for systems below version 6.
        /// </summary>
        private SocketCommandVariable _socketCommandVariable;
        /// <summary>
        /// Created once by the DataServer getter.
        /// </summary>
        private DataServerBase _dataServer;
        /// <summary>
        /// Guarded by _lockObject in the RobApi2Connection getter.
        /// </summary>
        private DRAVEVIO.Robotics.RobApi2.RobApi2Connection _robApi2Connection;
        /// <summary>
        /// Cached by GetSocketCommandTag for version 6 and later.
        /// </summary>
        private RobAPI2SocketCommand _robAPI2SocketCommand;
        /// <summary>
        /// Cached by GetSocketCommandResult for version 6 and later.
        /// </summary>
        private SocketCommandResultVariable _resultVariable;
        /// <summary>
        /// Static, so all controllers share one counter; GenerateChangedObjAndDistributionObj
        /// increments it and ValidateAndCreateData resets it after marking this controller dirty.
        /// </summary>
        private static int _changedObjectCount = 0;
        #endregion

        #region Delegates
        /// <summary>
        /// The bool says whether the link to the real controller is considered connected.
        /// </summary>
        public delegate void FetchRcChangedDataEventHandler(PaintController sender, bool isConnected);
        public delegate void RcStatusChangedEventHandler(PaintController sender, bool isConnected);
        public delegate void InitializeFileServiceEventhandler(PaintController sender, bool isConnected);
        /// <summary>
        /// Created by InitializeJobQueue, usually through the JobQueue getter once the system is
        /// started.
        /// </summary>
        private IJobQueue _jobQueue;
        #endregion
        #region Public methods
        public bool RestartRW6System()
        {
            try
            {
                // Attempts a restart only for a connected virtual controller; otherwise false is
                // returned at the end.
                if (this.VirtualController != null && this.VirtualController.Connected)
                {
                    // A warm restart needs mastership of both RAPID and configuration. When either
                    // is missing, the request is released and false is returned.
                    Mastership master = Mastership.Request(this.VirtualController);
                    try
                    {
                        if (this.VirtualController.Rapid.IsMaster && this.VirtualController.Configuration.IsMaster)
                        {
                            // A warm restart keeps the system loaded; success returns true after a
                            // debug message.
                            this.VirtualController.Restart(ControllerStartMode.Warm);
                            Helper.OutputLogDebug(Name, @"Controller was successfully warmstarted");
                            return true;
                        }
                        else
                        {
                            Helper.OutputLog(LogMessageSeverity.Error, Name, @"Failed to warmstart the controller. Unable to get master...");
                        }
                    }
                    finally
                    {
                        // Mastership is released on every path.
                        master.Release();
                    }
                }
            }
            catch (Exception ex)
            {
                DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.ErrorLog(ex);
            }

            return false;
        }

        /// <summary>
        /// Remembers the current simulation time as start time
        /// </summary>
        public void RecordStartSimulationTime()
        {
            // Copies the current time stamp, so a later ResetSimulationTime does not change the
            // recorded start.
            StartSimulationTime = m_simulationTimeStamp;
        }

        /// <summary>
        /// Resets the simulation time stamp
        /// </summary>
        public void ResetSimulationTime()
        {
            // Resets only the running stamp; StartSimulationTime keeps its value.
            m_simulationTimeStamp = 0;
        }

        /// <summary>
        /// Stops the RAPID execution of the controller
        /// </summary>
        public void StopRapid()
        {
            (Irc5Controller.ControllerConnection.RobConnection as RobControllerConnection).Rapid.StopExecution(RobStopMode.Stop, false);
        }

        /// <summary>
        /// Checks whether commands can be executed on the controller
        /// </summary>
        /// <returns>True if the job queue is available and the system is started</returns>
        public bool CanExecuteCommand()
        {
            // Reading JobQueue may create the queue as a side effect; commands are allowed only
            // with a queue and a started system.
            if (this.JobQueue == null || Irc5Controller.SystemState != SystemState.Started)
            {
                return false;
            }

            return true;
        }
        #endregion
        #region Distribution Object
        public void AddToDistributionObjects(ScopeRuleInfo scopeRuleInfo, string originalFile)
        {
            // The key is the file name without extension, for example "Door.mod" becomes "Door".
            var fileName = Path.GetFileNameWithoutExtension(originalFile);

            if (fileName == null)
            {
                return;
            }

            // The scope rule supplies only the change type; no comparison result is stored.
            ChangeInfo ci = new ChangeInfo(scopeRuleInfo.ChangeType, null);

            // Any earlier entry is replaced, so the latest change type wins, and the entry is
            // written to ChangedObject, not DistributionObject.
            if (this.ChangedObject.ProgramFiles.ContainsKey(fileName))
            {
                this.ChangedObject.ProgramFiles.Remove(fileName);
            }

            this.ChangedObject.ProgramFiles.Add(fileName, ci);
        }

        public void AddToDistributionObjects(ChangeType changeType, string originalFile, SpecialFolderId specialFolderId = SpecialFolderId.Programs)
        {
            if (specialFolderId == SpecialFolderId.BrushTables)
            {
                // Brush tables are keyed by name without extension, and the extension is added
                // back for the comparison.
                var fileName = Path.GetFileNameWithoutExtension(originalFile);

                if (fileName != null)
                {
                    string file = fileName + PaintFileExtension.BrushTable;
                    // The transfer action compares this file for this controller and is stored
                    // with the entry.
                    var transferAction = FileDifference.GetTransferAction(this, file);

                    ChangeInfo ci = new ChangeInfo(changeType, transferAction);

                    // An existing entry is reused, so its other data is kept while the comparison
                    // result and type are updated.
                    if (this.DistributionObject.BrushFiles.ContainsKey(fileName))
                    {
                        ci = this.DistributionObject.BrushFiles[fileName];
                        ci.ComparisonResult = transferAction;
                        this.DistributionObject.BrushFiles.Remove(fileName);
                    }

                    ci.Type = changeType;

                    this.DistributionObject.BrushFiles.Add(fileName, ci);
                }
            }
            else if (specialFolderId == SpecialFolderId.Programs)
            {
                // Program keys keep originalFile exactly as passed, unlike the scope-rule
                // overload, which strips the extension.
                var file = originalFile;

                ChangeInfo ci = new ChangeInfo(changeType, null);

                // try to retain the change data, if the module exist previously in ChangedObject
                ChangeInfo prevChangeInfo = null;
                if (this.ChangedObject.ProgramFiles.ContainsKey(file))
                {
                    prevChangeInfo = this.ChangedObject.ProgramFiles[file];
                    this.ChangedObject.ProgramFiles.Remove(file);
                }

                // Retain Change data only if previous change is "New", else update change data to client changes.
                if (prevChangeInfo != null && prevChangeInfo.Type == ChangeType.NEW)
                {
                    this.ChangedObject.ProgramFiles.Add(file, prevChangeInfo);
                }
                else
                {
                    this.ChangedObject.ProgramFiles.Add(file, ci);
                }
            }
            else if (specialFolderId == SpecialFolderId.Alias)
            {
                var file = originalFile;

                ChangeInfo ci = new ChangeInfo(changeType, null);

                // Alias entries are replaced outright, so the latest change type wins.
                if (this.ChangedObject.AliasFiles.ContainsKey(file))
                {
                    this.ChangedObject.AliasFiles.Remove(file);
                }

                this.ChangedObject.AliasFiles.Add(file, ci);
            }
            else if (specialFolderId == SpecialFolderId.Index)
            {
                var file = originalFile;

                ChangeInfo ci = new ChangeInfo(changeType, null);

                // Index entries follow the same replace rule as aliases.
                if (this.ChangedObject.IndexFiles.ContainsKey(file))
                {
                    this.ChangedObject.IndexFiles.Remove(file);
                }

                this.ChangedObject.IndexFiles.Add(file, ci);
            }
        }
        #endregion

        #region Common Methods
        /// <summary>
        /// Method to check whether the loaded module has declared routines in other modules.
        /// </summary>
        /// <param name="moduleName"> Module Name</param>
        /// <returns>Flag signifying whether any base routines are declared</returns>
        public bool CheckIfPathExists(string moduleName)
        {
            var paths = new List<string>();

            // Reads routine names from the local copy of the module in the programs folder.
            var routines = GetRoutinesFromModule(moduleName);

            if (routines == null)
            {
                return true;
            }

            // Only the first task's path procedures are considered.
            var path = this.Irc5Controller.Tasks.First().PathProcedures;

            if (path != null)
            {
                foreach (var procedure in path)
                {
                    foreach (string routine in routines)
                    {
                        // A routine counts when a path procedure of the same name, ignoring case,
                        // belongs to a different module.
                        if (procedure.Name.Equals(routine, StringComparison.InvariantCultureIgnoreCase) &&
                            (procedure.ModuleName.Equals(moduleName, StringComparison.InvariantCultureIgnoreCase) == false) &&
                            (paths.Contains(procedure.Name) == false))
                        {
                            paths.Add(procedure.Name);
                        }
                    }
                }
                // For example, module A declaring "p1" while the first task has path procedure
                // "p1" in module B gives false.
                if (paths.Count > 0)
                {
                    return false;
                }
            }

            // True when no clash is found or when the task has no path procedures.
            return true;
        }

        /// <summary>
        /// Connects to Remote machine
        /// </summary>
        /// <param name="toConnect">bool</param>
        /// <returns>bool</returns>
        public async Task<bool> ConnectToRemoteMachine(bool toConnect)
        {
            bool connected = false;
            if (!toConnect)
            {
                // Disconnecting always returns false.
                await this.Disconnect();
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                // The result is Connect's status, which comes from the reference subscription.
                connected = await this.Connect();
                Cursor.Current = Cursors.Arrow;
            }

            return connected;
        }

        /// <summary>
        /// Logs off from the VC
        /// </summary>
        public void ControllerLogoff()
        {
            try
            {
                // Only logs off a session opened by ControllerLogon; errors are swallowed and the
                // flag is then left unchanged.
                if (this.IsLoggedIn)
                {
                    this.m_VirtualController.Logoff();
                    this.IsLoggedIn = false;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Logs into the VC
        /// </summary>
        /// <returns> Success flag </returns>
        public bool ControllerLogon()
        {
            try
            {
                // Uses the cached field, not the VirtualController property, so the property must
                // have been read before; otherwise the call fails and false is returned.
                this.m_VirtualController.Logon(UserInfo.DefaultUser);
                this.IsLoggedIn = true;

                return true;
            }
            catch
            {
                this.IsLoggedIn = false;
            }

            return false;
        }

        /// <summary>
        /// Saves the paint color collection to controller
        /// </summary>
        public void UpdateBrushColorCollection()
        {
            var brushColorSelectorXml = new XmlDocument();
            try
            {
                // Read brushcolorselector.xml, if available
                var brushColorSelectorXmlFile = Station.ActiveStation.Documents.FirstOrDefault(projectDoc =>
                {
                    var file = Path.GetFileName(projectDoc.Name);
                    return file != null && file.Equals("BrushColorSelector.xml");
                });

                if (brushColorSelectorXmlFile == null)
                {
                    // Controller is not created from station pack, but created from templates.
                    if (File.Exists(StationHelper.PPTemplatesBrushColors))
                    {
                        brushColorSelectorXml.Load(StationHelper.PPTemplatesBrushColors);
                    }
                }
                else
                {
                    // Controller is created from station pack, read brushcolorselector file data
                    var tempPath = Path.GetTempPath();
                    var filePath = Path.Combine(tempPath, "BrushColorSelector.xml");
                    // The document's bytes are written to a temporary file so XmlDocument can load
                    // them, and the file is deleted afterwards.
                    File.WriteAllBytes(filePath, brushColorSelectorXmlFile.GetData());

                    brushColorSelectorXml.Load(filePath);
                    File.Delete(filePath);
                }

                // Brushes which corresponds to reserved air are specified as (0, null), which needs to be skipped and rest to be set in the indicator color collection
                var brushColorSelectors = brushColorSelectorXml.SelectNodes(@"BrushColorSelector/Brush");
                foreach (XmlNode childNode in brushColorSelectors)
                {
                    // Number and Color are read as attributes; a missing attribute throws and the
                    // catch logs it, which stops the rest of the loop.
                    int brushNum = Convert.ToInt32(childNode.Attributes["Number"].InnerText);
                    string brushColor = childNode.Attributes["Color"].InnerText;

                    // Brush 0 is skipped; an empty colour becomes Color.Empty, otherwise an HTML
                    // colour string such as "#FF0000" is parsed.
                    if (brushNum != 0)
                    {
                        System.Drawing.Color color = System.Drawing.Color.Empty;
                        if (!string.IsNullOrEmpty(brushColor))
                        {
                            color = System.Drawing.ColorTranslator.FromHtml(brushColor);
                        }

                        // An existing entry for the brush number is replaced, so the last
                        // definition in the file wins.
                        if (m_irc5Controller.BrushIndicatorColors.Contains(brushNum))
                        {
                            m_irc5Controller.BrushIndicatorColors.Remove(brushNum);
                        }

                        m_irc5Controller.BrushIndicatorColors.Add(brushNum, color);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        #endregion

        public void ValidateAndCreateData()
        {
            // The modification file is read once for changed objects and once for distribution
            // objects.
            string fileName = "Modifications.xml";
            List<ChangeNDistributionData> modificationList = XMLHelper.ValidateNCreateData(this.ModificationControllerDirectory, fileName, FileDataType.changeObject);
            List<ChangeNDistributionData> distributionList = XMLHelper.ValidateNCreateData(this.ModificationControllerDirectory, fileName, FileDataType.DistributionObject);
            // Distribution entries are rebuilt before the changed entries.
            if (distributionList != null && distributionList.Count > 0)
            {
                GenerateChangedObjAndDistributionObj(distributionList, true);
            }
            if (modificationList != null && modificationList.Count > 0)
            {
                GenerateChangedObjAndDistributionObj(modificationList, false);
                // Any restored changed entry marks this controller dirty, and the shared counter
                // is then reset for the next call.
                if (_changedObjectCount > 0)
                {
                    this.IsDirty = true;
                    _changedObjectCount = 0;
                }
            }
        }

        private void GenerateChangedObjAndDistributionObj(List<ChangeNDistributionData> dataList, bool generateDistributionObject)
        {
            // Module names of the first task's programs decide which stored program changes still
            // apply.
            var controllerStateModules = this.Tasks.First().Programs.Select(program => program.Name).ToList();
            foreach (ChangeNDistributionData data in dataList)
            {
                ChangeType changeType;
                // Text that does not parse leaves the enum at its default value, and the entry is
                // still processed.
                Enum.TryParse(data.ChangeType, out changeType);
                SpecialFolderId specialFolderId;
                Enum.TryParse(data.SpecialFolderId, out specialFolderId);
                //As the distribution obj is controller state dependent-try to build the distribution obj only in the right controller state.
                if (!generateDistributionObject)
                {
                    //controller state changed Modules
                    if (controllerStateModules.Contains(data.ModuleName) || specialFolderId != SpecialFolderId.Programs)
                    {
                        this.AddToDistributionObjects(changeType, data.ModuleName, specialFolderId);
                        _changedObjectCount++;
                    }
                }
                else
                {
                    //Distribution Obj-only for top level changed -All or New modules are there to be considered.
                    if (!Directory.Exists(this.ProgramsDirectory))
                    {
                        return;
                    }

                    // Entries whose files are gone are skipped with a warning; programs check
                    // module plus ".mod", aliases the name as stored, brush tables through
                    // IsBrushTablePresent.
                    if ((specialFolderId == SpecialFolderId.Programs && !File.Exists(Path.Combine(this.ProgramsDirectory, data.ModuleName) + PaintFileExtension.Mod)) ||
                        specialFolderId == SpecialFolderId.Alias && !File.Exists(this.AliasDirectory + @"\" + data.ModuleName) ||
                        specialFolderId == SpecialFolderId.BrushTables && !IsBrushTablePresent(data.ModuleName))
                    {
                        string message = string.Format("Module: {0} has been deleted.", data.ModuleName);
                        DRAVEVIO.Robotics.RobotStudioPaint.Common.Helper.OutputLog(LogMessageSeverity.Warning, message);
                        continue;
                    }

                    this.AddToDistributionObjects(changeType, data.ModuleName, specialFolderId);
                    if (specialFolderId != SpecialFolderId.BrushTables)
                    {
                        // Brush tables were handled fully by AddToDistributionObjects; other kinds
                        // also update the distribution set.
                        this.DistributionObject.UpdateDistributionObjects(this, data.ModuleName, specialFolderId, false);
                    }
                }
            }
        }

        private bool IsBrushTablePresent(string name)
        {
            bool isPresent;
            // For these systems the device state change is switched on around the lookup and off
            // again afterwards.
            if (this.IsPaintWare607)
            {
                this.IPS.ActiveBrushDevice.SetStateChange(true);
                var folderName = Helper.ComputeFolderName(name);
                // Tables whose computed folder is A1Brush sit directly under the home path; others
                // sit in their subfolder, for example folder F gives HomePath\F\name plus the
                // extension.
                if (folderName != @"A1Brush")
                    isPresent = File.Exists(Path.Combine(this.IPS.ActiveBrushDevice.HomePath, folderName, name) + PaintFileExtension.BrushTable);
                else
                    isPresent = File.Exists(Path.Combine(this.IPS.ActiveBrushDevice.HomePath, name) + PaintFileExtension.BrushTable);
                this.IPS.ActiveBrushDevice.SetStateChange(false);
            }
            else
                isPresent = File.Exists(Path.Combine(this.IPS.ActiveBrushDevice.HomePath, name) + PaintFileExtension.BrushTable);
            return isPresent;
        }

        public void CreateXmlForModifiedData()
        {
            // Changed entries for programs, aliases and index files are queued as change-object
            // data with their type, key and folder.
            foreach (KeyValuePair<string, ChangeInfo> pair in this.ChangedObject.ProgramFiles)
            {
                XMLHelper.WriteData(pair.Value.Type.ToString(), pair.Key, SpecialFolderId.Programs.ToString(), FileDataType.changeObject);
            }
            foreach (KeyValuePair<string, ChangeInfo> pair in this.ChangedObject.AliasFiles)
            {
                XMLHelper.WriteData(pair.Value.Type.ToString(), pair.Key, SpecialFolderId.Alias.ToString(), FileDataType.changeObject);
            }
            foreach (KeyValuePair<string, ChangeInfo> pair in this.ChangedObject.IndexFiles)
            {
                XMLHelper.WriteData(pair.Value.Type.ToString(), pair.Key, SpecialFolderId.Index.ToString(), FileDataType.changeObject);
            }
            // Only non-empty distribution sets are queued, and they are marked as
            // distribution-object data.
            if (this.DistributionObject?.BrushFiles.Count > 0)
            {
                foreach (KeyValuePair<string, ChangeInfo> pair in this.DistributionObject.BrushFiles)
                {
                    XMLHelper.WriteData(pair.Value.Type.ToString(), pair.Key, SpecialFolderId.BrushTables.ToString(), FileDataType.DistributionObject);
                }
            }
            if (this.DistributionObject?.ChangedFiles?.ProgramFiles.Count > 0)
            {
                foreach (KeyValuePair<string, ChangeInfo> pair in this.DistributionObject.ChangedFiles.ProgramFiles)
                {
                    XMLHelper.WriteData(pair.Value.Type.ToString(), pair.Key, SpecialFolderId.Programs.ToString(), FileDataType.DistributionObject);
                }
            }
            if (this.DistributionObject?.ChangedFiles?.AliasFiles.Count > 0)
            {
                foreach (KeyValuePair<string, ChangeInfo> pair in this.DistributionObject.ChangedFiles.AliasFiles)
                {
                    XMLHelper.WriteData(pair.Value.Type.ToString(), pair.Key, SpecialFolderId.Alias.ToString(), FileDataType.DistributionObject);
                }
            }
            if (this.DistributionObject?.ChangedFiles?.IndexFiles.Count > 0)
            {
                foreach (KeyValuePair<string, ChangeInfo> pair in this.DistributionObject.ChangedFiles.IndexFiles)
                {
                    XMLHelper.WriteData(pair.Value.Type.ToString(), pair.Key, SpecialFolderId.Index.ToString(), FileDataType.DistributionObject);
                }
            }
            string fileName = "Modifications.xml";
            // Writes the queued entries to Modifications.xml in the modification folder, the file
            // ValidateAndCreateData reads back.
            XMLHelper.CreateXml(this.ModificationControllerDirectory, fileName);
        }
    }
}
