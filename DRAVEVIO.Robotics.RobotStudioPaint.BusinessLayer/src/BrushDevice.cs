/*
 * Manages the A1Brush brush device of an IPS. It resolves the local home, cache and baseline
 * folders for brush table files, reads channel definitions from controller attributes, and
 * creates, lists and deletes .bt tables. It also copies tables from the robot's file service into
 * the local cache and home folders. On PaintWare607 controllers tables can live in subfolders:
 * ActiveBrushDirectory picks one, and the path properties append it unless it is "A1Brush". While
 * IsConnectionInProgress is set through SetStateChange, HomePath and CachePath point at the device
 * root, so code that scans or downloads adds subfolder names itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using System.IO;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.ServiceModel;


namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// One instance is built per IPS. The constructor reads controller attributes at once, so
    /// ips.Controller and its Irc5Controller must already be set.
    /// </summary>
    public class BrushDevice : IBrushDevice
    {
        /// <summary>
        /// This event is static, so subscribers are told about changes on every BrushDevice
        /// instance. It is raised with a null sender and null arguments, so handlers must read the
        /// new table from the device.
        /// </summary>
        public static event EventHandler ActiveBrushTablechanged;
        /// <summary>
        /// Static, and raised with a null sender and null arguments each time ActiveBrushDirectory
        /// is assigned, even when the value does not change.
        /// </summary>
        public static event EventHandler ActiveBrushFolderchanged;

        /// <summary>
        /// Raised only by RaiseBrushTableChangedEvent, after the active table has been replaced.
        /// </summary>
        public event BrushTableChangeDelegate OnBrushTableChanged;

        #region struct members
        private readonly IPS m_ips;
        private IBrushTable activeBrushTable;
        #endregion

        #region class members

        private readonly string m_name = string.Empty;

        /// <summary>
        /// Filled by UpdateBrushChannels. Its order is the order of values in each new brush,
        /// because BrushTable.AddBrush fills value i from channel i.
        /// </summary>
        private IList<IBrushChannel> _channels = new List<IBrushChannel>();
        private string m_path = string.Empty;
        private string m_cachePath = string.Empty;
        private string m_baselinePath = string.Empty;
        /// <summary>
        /// Default unit, kept until UpdateBrushChannels finds a matching device node in the
        /// controller attribute XML and takes that node's Unit attribute.
        /// </summary>
        private string m_unit = "Nl/min";
        /// <summary>
        /// Empty until ActiveBrushDirectory is first read or assigned. An empty value or "A1Brush"
        /// makes HomePath use the device root.
        /// </summary>
        private string _activeBrushDirectory = string.Empty;
        /// <summary>
        /// Rebuilt by UpdateSubFolderList: "A1Brush" comes first, followed by the folder names
        /// found under the device root.
        /// </summary>
        private List<string> _subFolder = new List<string>();        
        #endregion

        #region Constructors
        public BrushDevice(IPS ips)
        {
            m_name = "A1Brush";
            m_ips = ips;
            // Channels are read first. UpdateSubFolderList then scans the disk through HomePath,
            // which creates the home folder if it is missing.
            UpdateBrushChannels();
            UpdateSubFolderList();

        }
        #endregion

        /// <summary>
        /// Update Subfolders
        /// </summary>
        public void UpdateSubFolderList()
        {
            // On other controllers the list is left untouched, so it stays empty unless something
            // assigns SubFolders.
            if (m_ips.Controller.IsPaintWare607)
            {
                // Setting the in-progress flag makes HomePath resolve to the device root instead
                // of the active subfolder, so the scan always lists the top-level folders.
                SetStateChange(true);

                SubFolders.Clear();
                SubFolders.Add("A1Brush");

                // Only folder names are collected; files are ignored. Example: folders "10", "B",
                // "2" and "A" give the list A1Brush, 2, 10, A, B.
                var subFolder = Directory.GetDirectories(HomePath);
                List<string> brushFolders = new List<string>();

                foreach (string fileName in subFolder)
                {
                    var folderName = Path.GetFileName(fileName);

                    if (fileName != null)
                    {
                        brushFolders.Add(folderName);
                    }
                }
                // Integer subfolder names sort numerically, so "2" comes before "10". Other names
                // follow them in name order.
                SubFolders.AddRange(brushFolders.OrderBy(n => { int v; return int.TryParse(n, out v) ? v : int.MaxValue; }).ThenBy(n => n, StringComparer.Ordinal));
                // Clearing the flag lets later path reads include the active subfolder again.
                SetStateChange(false);
            }
        }

        /// <summary>
        /// True while a folder scan or robot download runs. HomePath and CachePath ignore the
        /// active subfolder while it is set; BaselinePath does not.
        /// </summary>
        public bool IsConnectionInProgress { get; set; }


      
		#region IBrushDevice Members

        /// <summary>
        /// Gets the path of the devices brush tables, on disk. 
        /// </summary>
        public string HomePath
        {
            get
            {
                // Example: on PaintWare607, with active directory "2" and no scan running, the
                // result is the IPS path plus A1Brush/2. With "A1Brush", an empty value or a scan
                // in progress, it is the IPS path plus A1Brush. The field is recomputed on every
                // read.
                m_path = m_ips.Controller.IsPaintWare607 && !string.IsNullOrEmpty(_activeBrushDirectory)
                    && _activeBrushDirectory != "A1Brush" && !IsConnectionInProgress
                        ? Path.Combine(m_ips.Path, m_name, _activeBrushDirectory)
                        : Path.Combine(m_ips.Path, m_name);

                // Each read creates the folder when it is missing, so callers can list or write
                // into it without checking first.
                if (!Directory.Exists(m_path))
                {
                    Directory.CreateDirectory(m_path);
                }

                return m_path;
            }
        }


        /// <summary>
        /// Sets or gets the ActiveBrushDirectory.
        /// </summary>
        public string ActiveBrushDirectory
        {
            get
            {
                // Lazy default: refresh the list and take its first entry, which is "A1Brush" on
                // PaintWare607. On other controllers the list can be empty, which gives null, and
                // the getter tries again on the next read.
                if (string.IsNullOrEmpty(_activeBrushDirectory))
                {
                    UpdateSubFolderList();
                    _activeBrushDirectory = SubFolders.FirstOrDefault();
                }
                return _activeBrushDirectory;
            }
            set
            {
                // Assigning neither refreshes SubFolders nor checks that the folder exists;
                // HomePath creates the folder on its next read.
                _activeBrushDirectory = value;
                //onActiveBrushFolderChanged.
                if (ActiveBrushFolderchanged != null)
                {
                    ActiveBrushFolderchanged(null, null);
                }
            }
        }

        /// <summary>
        /// Sets or gets the SubFolders property.
        /// </summary>
        public List<string> SubFolders
        {
            // Returns the list object itself, so a caller that changes it changes what
            // UpdateSubFolderList later clears and refills.
            get { return _subFolder; }
            set { _subFolder = value; }
        }

        /// <summary>
        /// Gets the path where the cache brush files is placed.
        /// </summary>
        public string CachePath
        {
            get
            {
                // Same rule as HomePath, but rooted at the IPS cache path. GetBrushTables and
                // GetBrushTable write robot downloads here before copying them to HomePath.
                m_cachePath = m_ips.Controller.IsPaintWare607 && _activeBrushDirectory != null
                    && _activeBrushDirectory != "A1Brush" && !IsConnectionInProgress
                        ? Path.Combine(m_ips.CachePath, m_name, _activeBrushDirectory)
                        : Path.Combine(m_ips.CachePath, m_name);

                if (!Directory.Exists(m_cachePath))
                {
                    Directory.CreateDirectory(m_cachePath);
                }

                return m_cachePath;
            }
        }

        /// <summary>
        /// Gets the path where the base line cache
        /// </summary>
        public string BaselinePath
        {
            get
            {
                // Unlike HomePath and CachePath, this choice ignores IsConnectionInProgress, so it
                // keeps pointing at the active subfolder during a scan.
                m_baselinePath = m_ips.Controller.IsPaintWare607 && _activeBrushDirectory != null
                    && _activeBrushDirectory != "A1Brush"
                        ? Path.Combine(m_ips.BaselinePath, m_name, _activeBrushDirectory)
                        : Path.Combine(m_ips.BaselinePath, m_name);

                if (!Directory.Exists(m_baselinePath))
                {
                    Directory.CreateDirectory(m_baselinePath);
                }

                return m_baselinePath;
            }
        }        

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets and Sets the unit of the device.
        /// </summary>
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// Gets and Sets the channels associated with the device.
        /// </summary>
        public IList<IBrushChannel> Channels
        {
            // The setter replaces the list object that UpdateBrushChannels clears and refills.
            get { return _channels; }
            set { _channels = value; }
        }

        /// <summary>
        /// Gets a collection of brush tables.
        /// </summary>
        public IList<IBrushTable> BrushTables
        {
            get
            {
                // Each read rescans the current HomePath and returns new BrushTable objects, so
                // unsaved changes made through one returned table are not seen through a later
                // read.
                return GetBrushTableFiles();                
            }
        }

        /// <summary>
        /// Gets and Sets the active brush table.
        /// </summary>
        public IBrushTable ActiveBrushTable
        {
            get { return activeBrushTable; }
            set
            {
                // The field is set before the attribute write, so the new table is already visible
                // even if that write throws.
                activeBrushTable = value;

                // Sets attribute on RAPID: "NameOfIps": [IpsBrushTableName]
                ObjAttributes.WriteString(m_ips.Controller.Irc5Controller, "Active_" + m_ips.ActiveBrushDevice.Name, activeBrushTable == null ? string.Empty : activeBrushTable.Name);

                // Raised after the controller attribute has been written, with a null sender and
                // null arguments.
                if (ActiveBrushTablechanged != null)
                {
                    ActiveBrushTablechanged(null, null);
                }

            }
        }

        /// <summary>
        /// Creates a new brush conting of the specified amount of brushes and 
        /// gives it the name of the specified table number. The brush table is saved 
        /// in the temporary brush table directory. 
        /// </summary>
        /// <param name="brushes">The amount of brushes the brush table contains.</param>
        /// <param name="tableNumber">The number of the brush table.</param>
        /// <returns>Returns a brush table.</returns>
        public IBrushTable CreateBrushTable(int brushes, int tableNumber)
        {
            // Example: brushes 3 and tableNumber 5 give table5.bt in the temporary directory.
            // HomePath/table5.bt is kept as the destination for a later Save(true).
            var name = "table" + tableNumber;
            string tempFilePath = Path.Combine(AppConfiguration.BrushTableTempDirectory, name + ".bt");
            string filePath = Path.Combine(this.HomePath, name + ".bt");

            var _paintDataObject = new PaintDataObject();
            // The data layer creates the file in the temporary directory before the table object
            // is built on that path.
            _paintDataObject.CreateBrushTable(AppConfiguration.BrushTableTempDirectory, name);

            //Create a file in the IPS path
            BrushTable brushTable = new BrushTable(tempFilePath, filePath);

            // Each added brush gets one value per channel of the IPS's active brush device, set to
            // that channel's minimum. A brushes value of zero or less adds none.
            for (int i = 1; i <= brushes; i++)
                brushTable.AddBrush(m_ips);

            // Save(false) writes only the temporary file. The home folder is untouched until the
            // table is saved with true.
            brushTable.Save(false);            

            return brushTable;
        }

        /// <summary>
        /// Makes the specified brush table the active one and raises 
        /// the OnBrushTableChanged event sending
        /// the specified brush table and a string representing 
        /// what action that caused it.
        /// </summary>
        /// <param name="brushTable">The brush table that has been changed.</param>
        /// <param name="changeType">Describes what has been changed.</param>
        public void RaiseBrushTableChangedEvent(IBrushTable brushTable, FileChangedType changeType)
        {
            // Goes through the property setter, so the controller attribute and the static event
            // are updated before the instance event fires.
            ActiveBrushTable = brushTable;

            if (OnBrushTableChanged != null)
            {
                OnBrushTableChanged(this, brushTable, changeType);
            }
        }

        public bool FileChangedOnRobot { get; set; }
        
        /// <summary>
        /// Deletes the brushtable file on the devces brush table path.
        /// </summary>
        /// <param name="brushTable">The brush table to be deleted.</param>
        /// <returns>Returns true if operation succeeds, false otherwise.</returns>
        public bool DeleteBrushTable(IBrushTable brushTable)
        {
            // The file is found by table name in the current HomePath, so the active subfolder
            // decides which file is removed. Returns false when no such file exists there.
            string filePath = Path.Combine(HomePath, brushTable.Name + ".bt");

            if (File.Exists(filePath))
            {
                File.Delete(filePath);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Runs GetBrushTables on a worker task and waits at most 10 seconds. False means it did
        /// not finish in time or the wait threw. Waiting does not stop the task, so after a timeout
        /// the download keeps running.
        /// </summary>
        public bool RefreshTables()
        {
            try
            {
                CancellationTokenSource source = new CancellationTokenSource();
                CancellationToken token = source.Token;
                int timeout = 10000;
                bool isCompleted = Task.Factory.StartNew(GetBrushTables, token).Wait(timeout, token);

                if (!isCompleted)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        #region DEVICE CHANNELS

        /// <summary>
        /// Get brush tables
        /// </summary>
        private void GetBrushTables()
        {
            // Copies the robot's brush device folder locally. Top-level files go to CachePath and,
            // through CopyToPath, to HomePath; on PaintWare607 each subfolder's files go to the
            // matching subfolder of both. Communication and file service failures call
            // Helper.ExitFileServiceProcess, other errors are logged, and one failing file does
            // not stop the others.
            try
            {
                // With the flag set, CachePath and HomePath point at the device root for the whole
                // download. That is why the subfolder branch below adds parentDir itself.
                SetStateChange(true);

                if (m_ips.Controller != null)
                {
                    PaintController controller = m_ips.Controller;
                    // The whole cache tree, subfolders included, is emptied before downloading, so
                    // files no longer on the robot do not stay in the cache. The home folder is
                    // not cleared.
                    if (controller.IsIpsOnline)
                    {
                        //Deleting its own Cache firstly to fetach the lates files from Robot.
                        foreach (string tempFileName in Directory.GetFiles(CachePath, "*.*", SearchOption.AllDirectories))
                        {
                            File.Delete(tempFileName);
                        }

                        if (controller.PaintRemoteMachine != null)
                        {
                            var fileList = controller.PaintRemoteMachine.FileServiceIps.GetDir(Name, false);

                            if (fileList != null)
                            {
                                // Files and folders are processed concurrently, so CopyToPath and
                                // directory creation can run on several threads at once.
                                Parallel.ForEach(fileList, (file, state) =>
                                {
                                    try
                                    {
                                        if (!controller.IsOnline)
                                        {
                                            // Break stops new iterations from starting, but the
                                            // current iteration carries on to the download below.
                                            state.Break();
                                        }
                                        if (!file.IsDirectory) // copy brushtable files directly in brush device directory
                                        {
                                            string brushCachePath = Path.Combine(CachePath, file.Name);
                                            Stream binaryResult = controller.PaintRemoteMachine?.FileServiceIps.GetFile(file.Path, false);

                                            if (binaryResult != null)
                                            {
                                                FileOperation.WriteStreamToFile(brushCachePath, binaryResult);

                                                string tableName = Path.GetFileNameWithoutExtension(file.Name);
                                                string mainPath = Path.Combine(HomePath, file.Name);
                                                // The cached copy is always rewritten, but a home
                                                // copy is only created when none exists, so existing
                                                // files in HomePath are kept.
                                                CopyToPath(tableName, mainPath, controller, brushCachePath);
                                            }
                                        }
                                        else if (file.IsDirectory && controller.IsPaintWare607) // Copy brushtable file on subdirectory, download file from robot
                                        {
                                            // Subfolder contents are listed and downloaded in a
                                            // nested parallel loop. Folders nested more than one
                                            // level deep are skipped by the IsDirectory test.
                                            Parallel.ForEach(controller.PaintRemoteMachine.FileServiceIps.GetDir(file.Path, false), (f) =>
                                            {
                                                try
                                                {
                                                    if (!f.IsDirectory)
                                                    {
                                                        // The robot folder name becomes the local subfolder
                                                        // name. Example: a robot file table3.bt whose parent
                                                        // folder is 2 is cached as CachePath/2/table3.bt and
                                                        // copied to HomePath/2/table3.bt.
                                                        string parentDir = Path.GetFileName(Path.GetDirectoryName(f.Path));

                                                        string brushCachePath = Path.Combine(CachePath, parentDir, f.Name);
                                                        Stream binaryResult = controller.PaintRemoteMachine.FileServiceIps.GetFile(f.Path, false);
                                                        if (binaryResult != null)
                                                        {
                                                            // The cache was emptied recursively above, so the
                                                            // subfolder has to be recreated before writing into
                                                            // it.
                                                            if (!Directory.Exists(Path.GetDirectoryName(brushCachePath)))
                                                            {
                                                                Directory.CreateDirectory(Path.GetDirectoryName(brushCachePath));
                                                            }
                                                            FileOperation.WriteStreamToFile(brushCachePath, binaryResult);

                                                            string tableName = Path.GetFileNameWithoutExtension(f.Name);
                                                            string mainPath = Path.Combine(HomePath, parentDir, f.Name);
                                                            CopyToPath(tableName, mainPath, controller, brushCachePath);
                                                        }

                                                    }
                                                }
                                                catch (CommunicationObjectFaultedException)
                                                {
                                                    Helper.ExitFileServiceProcess();
                                                }
                                                catch (CommunicationException)
                                                {
                                                    Helper.ExitFileServiceProcess();
                                                }
                                                catch (Dravevio.Robotics.Paint.Io.FileService.FileServiceException)
                                                {
                                                    Helper.ExitFileServiceProcess();
                                                }
                                                catch (AggregateException)
                                                {
                                                    Helper.ExitFileServiceProcess();
                                                }
                                                catch (Exception ex)
                                                {
                                                    Helper.ErrorLog(ex);
                                                }
                                            });
                                        }
                                    }
                                    catch (CommunicationObjectFaultedException)
                                    {
                                        Helper.ExitFileServiceProcess();
                                    }
                                    catch (CommunicationException)
                                    {
                                        Helper.ExitFileServiceProcess();
                                    }
                                    catch (Dravevio.Robotics.Paint.Io.FileService.FileServiceException)
                                    {
                                        Helper.ExitFileServiceProcess();
                                    }
                                    catch (AggregateException)
                                    {
                                        Helper.ExitFileServiceProcess();
                                    }
                                    catch (TimeoutException)
                                    {
                                        Helper.ExitFileServiceProcess();
                                    }
                                    catch (Exception ex)
                                    {
                                        Helper.ErrorLog(ex);
                                    }
                                });
                            }

                            // Logged once both loops end, including when an iteration broke off
                            // early.
                            Helper.OutputLog(LogMessageSeverity.Information, "Fetching Brush files completed.");
                        }
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (CommunicationException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            // Every exception is caught above, so this line always runs and the path properties
            // return to the active subfolder.
            SetStateChange(false);
        }

        /// <summary>
        /// Only sets IsConnectionInProgress. Callers wrap folder scans and downloads between true
        /// and false.
        /// </summary>
        public void SetStateChange(bool val)
        {
            IsConnectionInProgress = val;
        }

        /// <summary>
        /// Copies a cached file to its home location only when no home file exists, the
        /// controller's DistributionObject is present, and its BrushFiles does not list the table
        /// name. A null DistributionObject means nothing is copied. The overwrite flag matters
        /// little, because the existence check limits copies to new files.
        /// </summary>
        private static void CopyToPath(string tableName, string path, PaintController Controller, string brushCachePath)
        {
            if (tableName != null && !File.Exists(path))
            {
                if (Controller.DistributionObject != null && !Controller.DistributionObject.BrushFiles.ContainsKey(tableName))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(path)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                    }

                    File.Copy(brushCachePath, path, true);
                }
            }
        }

        /// <summary>
        /// Deletes the brush files from the cache directory.
        /// </summary>
        private void DeleteFilesFromCache()
        {
            //Clear the folder first and then fetch the the files
            DirectoryInfo di = new DirectoryInfo(CachePath);
            // Deletes only files directly in CachePath; subfolder contents remain, unlike the
            // recursive clear in GetBrushTables.
            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete();
            }
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Gets a list with the brush table files of the devie.
        /// </summary>
        private List<IBrushTable> GetBrushTableFiles()
        {
            // Each .bt file in the current HomePath becomes an unloaded BrushTable. Its contents
            // are read on first access to Brushes or Channels.
            var _brushTables = Directory
                                .GetFiles(HomePath, "*.bt")
                                .ToList()
                                .Select(brushTable => new BrushTable(brushTable))
                                .Cast<IBrushTable>()
                                .ToList();

            // Sorting uses BrushTable.CompareTo, so tables are ordered by the number taken from a
            // "tableN" name. Tables without such a number hold -1 and come first.
            _brushTables.Sort();

            return _brushTables;
        }

        /// <summary>
        /// Reades channel data attached to the IPS object.
        /// </summary>
        public void UpdateBrushChannels()
        {

            // Cleared first so that repeated calls rebuild the list instead of appending to it.
            _channels.Clear();

            // The controller attribute named after the device holds XML of the form
            // BrushDevices/BrushDevice with Name and Unit attributes, Channel children with Name,
            // Max and Min, and a BrushMapType child with Name. Only device nodes whose Name
            // matches are used.
            if (m_ips.Controller.Irc5Controller.Attributes.ContainsAttributeKey(m_name))
            {
                string channelData = ObjAttributes.ReadString(m_ips.Controller.Irc5Controller, m_name);
                XmlDocument xmlDocument = new XmlDocument();

                xmlDocument.LoadXml(channelData);
                XmlNodeList brushDeviceNodes = xmlDocument.SelectNodes("BrushDevices/BrushDevice");
                if (brushDeviceNodes != null)
                {
                    foreach (XmlNode brushDeviceNode in brushDeviceNodes)
                    {
                        if (XmlHelper.ReadAttributeString(brushDeviceNode, "Name") == m_name)
                        {
                            var unit = XmlHelper.ReadAttributeString(brushDeviceNode, "Unit");
                            // This unit replaces the default and is given to every channel created
                            // from this node.
                            m_unit = unit;

                            XmlNodeList channelNodes = brushDeviceNode.SelectNodes("Channel");

                            foreach (XmlNode channelNode in channelNodes)
                            {
                                var channelName = XmlHelper.ReadAttributeString(channelNode, "Name");
                                var max = XmlHelper.ReadAttributeInt(channelNode, "Max");
                                var min = XmlHelper.ReadAttributeInt(channelNode, "Min");

                                // The constructor takes the maximum before the minimum.
                                BrushChannel brushChannel = new BrushChannel(channelName, m_unit, max, min);
                                _channels.Add(brushChannel);
                            }

                            var brushMapType = XmlHelper.ReadAttributeString(brushDeviceNode.SelectSingleNode("BrushMapType"), "Name");
                            // Enum.Parse throws for a name that is not a BrushMapType member. The
                            // parsed value is stored on the controller's paint mappings, not on
                            // this device.
                            BrushMapType bType = (BrushMapType)Enum.Parse(typeof(BrushMapType), brushMapType);
                            m_ips.Controller.PaintMappings.BrushMapType = bType;
                        }
                    }
                }
            }
            else
            {
                // Without the attribute, five fixed channels are used, each with minimum 0 and no
                // unit. The order Fluid, Atom, Shape, Shape2, HighVolt sets the value order of new
                // brushes.
                BrushChannel fluid = new BrushChannel("Fluid", String.Empty, 300, 0);
                BrushChannel atom = new BrushChannel("Atom", String.Empty, 400, 0);
                BrushChannel shape = new BrushChannel("Shape", String.Empty, 500, 0);
                BrushChannel shape2 = new BrushChannel("Shape2", String.Empty, 500, 0);
                BrushChannel highVolt = new BrushChannel("HighVolt", String.Empty, 400, 0);

                _channels.Add(fluid);
                _channels.Add(atom);
                _channels.Add(shape);
                _channels.Add(shape2);
                _channels.Add(highVolt);
            }
        }


        public override string ToString()
        {
            return this.Name;
        }

        #endregion

        #region IBrushDevice Members


        /// <summary>
        /// Downloads one table from the robot into CachePath and compares it with the copy in
        /// HomePath. Returns the downloaded stream only when FileDifference reports changed lines.
        /// Returns null when nothing changed, when the IPS or remote machine is offline or missing,
        /// when the file is absent on the robot, or on any error.
        /// </summary>
        Stream IBrushDevice.GetBrushTable(string brushTableName)
        {
            try
            {
                if (m_ips.Controller != null)
                {
                    PaintController controller = m_ips.Controller;

                    if (controller.IsIpsOnline)
                    {
                        // The robot path is built from the device name only, so the active
                        // subfolder is not part of it.
                        string filepath = "/" + m_name + "/" + brushTableName;
                        //Copying only if there is any change in the file

                        if (controller.PaintRemoteMachine != null && controller.PaintRemoteMachine.FileServiceIps.FileExists(filepath, false))
                        {
                            Stream binaryResult = controller.PaintRemoteMachine.FileServiceIps.GetFile(filepath, false);

                            string brushCachePath = Path.Combine(CachePath, brushTableName);
                            string mainPath = Path.Combine(HomePath, brushTableName);

                            // The download is written to the cache before the comparison, so the
                            // cached file matches the robot even when null is returned.
                            FileOperation.WriteStreamToFile(brushCachePath, binaryResult);

                            var result = FileDifference.GetChangedLines(mainPath, brushCachePath, true);

                            if (result == 0)
                            {
                                return null;//Ignoring 'No change comparison'.
                            }
                            else if (result > 0)
                                return binaryResult;//Returning the file stream if differences are found.
                        }
                    }
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (CommunicationException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            return null;

        }

        #endregion
    }
}
