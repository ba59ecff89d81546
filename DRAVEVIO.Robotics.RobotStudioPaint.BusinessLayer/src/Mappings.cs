/*
 * Loads numbered mapping files into in-memory lists and keeps the controller's alias files and
 * segments index in step with local copies. Program, material and option-code maps are read from
 * HOME/alias, and segments.ndx from the programs directory. The path properties create any missing
 * folder or empty file as they are read, so every load finds a file to open. Syncing streams a
 * file from the controller into the cache folder, always copies it on to the baseline folder, and
 * copies it to the home folder only when that file has no pending change in ChangedObject or
 * DistributionObject. Fetches from the controller run on a worker task that the caller waits on
 * for up to 5000 ms; if the wait runs out, the file service process is ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravevio.Robotics.Paint.Io.FileService;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.Interfaces;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Mappings class which has mapping programs,materials and options
    /// </summary>
    public class Mappings : IMapping
    {
        #region Global Variables
        /// <summary>
        /// Backing field for BrushMapType; this class only stores it and never reads it itself.
        /// </summary>
        private BrushMapType mapType;
        /// <summary>
        /// Paint application controller
        /// </summary>
        private readonly PaintController controller;
        /// <summary>
        /// List of all programs
        /// </summary>
        private readonly List<IProgram> programMapList = new List<IProgram>();
        /// <summary>
        /// List of all materials
        /// </summary>
        private readonly List<IMaterial> materialMapList = new List<IMaterial>();
        /// <summary>
        /// Filled by GetOptionCodeData from optionCode.map, one entry per key of the parsed map.
        /// </summary>
        private readonly List<IOptionCode> optionCodeList = new List<IOptionCode>();
        /// <summary>
        /// Filled by GetSegmentsData from segments.ndx, one SegmentsMapping per key.
        /// </summary>
        private readonly List<ISegments> segmentsList = new List<ISegments>();

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for Mappings class
        /// </summary>
        /// <param name="controller">Paint application controller</param>
        public Mappings(PaintController controller)
        {
            // Every path property reads its directories from this controller, so a null controller
            // makes those properties throw NullReferenceException.
            this.controller = controller;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Get all Allias files from PaintRemoteMachine.
        /// And update them to the Cache folder and Home folder as well as Baseline folder.
        /// </summary>
        public void GetAliasFilesFromRC()
        {
            try
            {
                // The wait cursor stays on until the finally block, which covers the blocking wait
                // below.
                Cursor.Current = Cursors.WaitCursor;
                var tokenSource = new CancellationTokenSource();
                CancellationToken ct = tokenSource.Token;

                // Milliseconds the calling thread blocks waiting for the worker task.
                int timeOut = 5000;
                // The token only stops a task that has not started yet; GetAliasFromLinkedRC never
                // reads it once it is running.
                Task task = Task.Factory.StartNew(GetAliasFromLinkedRC, ct);
                // Wait returns false when 5000 ms pass before the task finishes, and in that case
                // the file service process is ended.
                if (!task.Wait(timeOut, ct))
                { tokenSource.Cancel(); Helper.ExitFileServiceProcess(); }
                // Written whether the wait finished or timed out.
                Helper.OutputLog(LogMessageSeverity.Information, "Fetching Alias files completed.");
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                // Runs on every path, so the arrow cursor comes back even after a logged
                // exception.
                Cursor.Current = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Same timed fetch pattern for segments.ndx, but with no try/catch here; an exception from
        /// the wait goes to the caller, and the cursor reset below is then skipped.
        /// </summary>
        internal void GetSegmentFileFromRC()
        {
            Cursor.Current = Cursors.WaitCursor;
            var tokenSource = new CancellationTokenSource();
            CancellationToken ct = tokenSource.Token;

            // Milliseconds to wait before ending the file service process.
            int timeOut = 5000;
            Task task = Task.Factory.StartNew(GetSegmentsFileFromLinkedRC, ct);
            if (!task.Wait(timeOut, ct))
            { tokenSource.Cancel(); Helper.ExitFileServiceProcess(); }
            Cursor.Current = Cursors.Arrow;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Stored for callers only; no method in this class reads it.
        /// </summary>
        public BrushMapType BrushMapType
        {
            get
            {
                return mapType;
            }

            set
            {
                mapType = value;
            }
        }
        /// <summary>
        /// Path Of Home folder
        /// </summary>
        public string HomePath
        {
            get
            {
                // HOME/alias under BaseDirectory. Reading this property creates the folder,
                // including any missing parent folders, before returning.
                string homePath = Path.Combine(controller.BaseDirectory, "HOME", "alias");
                if (!Directory.Exists(homePath))
                {
                    Directory.CreateDirectory(homePath);
                }
                return homePath;
            }
        }
        /// <summary>
        /// Path Of Cache folder
        /// </summary>
        public string CachePath
        {
            get
            {
                // The alias folder under the cache directory, created on read if missing;
                // GetAliasFromLinkedRC empties it before each full fetch.
                string cachePath = Path.Combine(controller.CacheDirectory, "alias");
                if (!Directory.Exists(cachePath))
                {
                    Directory.CreateDirectory(cachePath);
                }
                return cachePath;
            }
        }
        /// <summary>
        /// Path Of Baseline folder
        /// </summary>
        public string BaselinePath
        {
            get
            {
                // Baseline copy of the alias files, created on read if missing; every fetched
                // alias file is written here whether or not it has pending changes.
                string baselinePath = Path.Combine(controller.BaselineDirectory, "alias");
                if (!Directory.Exists(baselinePath))
                {
                    Directory.CreateDirectory(baselinePath);
                }
                return baselinePath;
            }
        }
        public string ProgramMapPath
        {
            get
            {
                // Path combine with home folder , program map file names
                string programMapPath = Path.Combine(HomePath, "program.map");
                // The using block with an empty body closes the new handle at once, leaving a
                // zero-length map file, so later reads find a file instead of throwing
                // FileNotFoundException.
                if (!File.Exists(programMapPath)) { using (File.Create(programMapPath)) ; }
                return programMapPath;
            }
        }
        private string MaterialMapPath
        {
            get
            {
                // Path combine with home folder , material map file names
                string materialMapPath = Path.Combine(HomePath, "material.map");
                // Same create-if-missing rule as ProgramMapPath, through HomePath, so the alias
                // folder is created too.
                if (!File.Exists(materialMapPath)) { using (File.Create(materialMapPath)) ; }
                return materialMapPath;
            }
        }
        private string OptionCodePath
        {
            get
            {
                // Path combine with home folder , optioncode map file names
                string optionCodePath = Path.Combine(HomePath, "optionCode.map");
                // Same create-if-missing rule for the option-code map in the home alias folder.
                if (!File.Exists(optionCodePath)) { using (File.Create(optionCodePath)) ; }
                return optionCodePath;
            }
        }
        public string SegmentsPath
        {
            get
            {
                // This index sits in the programs directory, not under HOME/alias; an empty file
                // is created if none exists.
                string path = Path.Combine(controller.ProgramsDirectory, "segments.ndx");
                if (!File.Exists(path)) { using (File.Create(path)) ; }
                // Returns the same combined path that was checked above.
                return Path.Combine(controller.ProgramsDirectory, "segments.ndx");
            }
        }

        /// <summary>
        /// Programs List
        /// </summary>
        public List<IProgram> Programs { get { return programMapList; } }
        /// <summary>
        /// Materials List
        /// </summary>
        public List<IMaterial> Materials { get { return materialMapList; } }
        /// <summary>
        /// Option codes List
        /// </summary>
        public List<IOptionCode> OptionCodes { get { return optionCodeList; } }

        /// <summary>
        /// Live list: RefreshSegmentsData clears and refills this same instance, so callers holding
        /// it see the reload.
        /// </summary>
        public List<ISegments> Segments { get { return segmentsList; } }

        #endregion

        #region Private  Methods
        /// <summary>
        /// Rebuilds Programs from program.map: the list is cleared, then one ProgramMapping is
        /// added per dictionary key, with the key as index and the value as alias.
        /// </summary>
        private void GetProgramData()
        {
            programMapList.Clear();
            PaintDataObject paintDataObject = new PaintDataObject();
            Dictionary<int, string> programMapDictionary = paintDataObject.GetMappingdata(ProgramMapPath);
            foreach (int key in programMapDictionary.Keys)
            {
                IProgram program = new ProgramMapping(key, programMapDictionary[key]);
                programMapList.Add(program);
            }
            // Ascending by index; for example, keys 5, 1 and 3 end up in the order 1, 3, 5. The
            // other loaders do not sort.
            programMapList.Sort((x, y) => x.Index.CompareTo(y.Index)); //to sort by the value of the index number.
        }
        /// <summary>
        /// Returns the parsed program map without rebuilding objects; because the list is cleared
        /// first, Programs stays empty until RefreshProgramData runs again.
        /// </summary>
        public Dictionary<int, string> ReadProgramMap()
        {
            programMapList.Clear();
            PaintDataObject paintDataObject = new PaintDataObject();
            return paintDataObject.GetMappingdata(ProgramMapPath);
        }

        /// <summary>
        /// Rebuilds Segments from segments.ndx; the order follows the dictionary's enumeration,
        /// since nothing sorts it.
        /// </summary>
        private void GetSegmentsData()
        {
            segmentsList.Clear();
            PaintDataObject paintDataObject = new PaintDataObject();
            Dictionary<int, string> segmentsDictionary = paintDataObject.GetMappingdata(SegmentsPath);
            foreach (int key in segmentsDictionary.Keys)
            {
                // Each value is split on commas by the SegmentsMapping constructor.
                ISegments segments = new SegmentsMapping(key, segmentsDictionary[key]);
                segmentsList.Add(segments);
            }
        }
        /// <summary>
        /// Rebuilds Materials from material.map, unsorted, in the dictionary's enumeration order.
        /// </summary>
        private void GetMaterialData()
        {
            materialMapList.Clear();
            PaintDataObject paintDataObject = new PaintDataObject();
            Dictionary<int, string> materialMapDictionary = paintDataObject.GetMappingdata(MaterialMapPath);
            foreach (int key in materialMapDictionary.Keys)
            {
                IMaterial material = new MaterialMapping(key, materialMapDictionary[key]);
                materialMapList.Add(material);
            }
        }
        /// <summary>
        /// Rebuilds OptionCodes from optionCode.map, unsorted, in the dictionary's enumeration
        /// order.
        /// </summary>
        private void GetOptionCodeData()
        {
            optionCodeList.Clear();
            PaintDataObject paintDataObject = new PaintDataObject();
            Dictionary<int, string> optioncodeMapDictionary = paintDataObject.GetMappingdata(OptionCodePath);
            foreach (int key in optioncodeMapDictionary.Keys)
            {
                IOptionCode optioncode = new OptionCodeMapping(key, optioncodeMapDictionary[key]);
                optionCodeList.Add(optioncode);
            }
        }
        /// <summary>
        /// Reads the program map through PaintDataObject.ReadProgramMap; unlike ReadProgramMap
        /// above, it leaves Programs untouched.
        /// </summary>
        public List<int> GetProgramNamesInMapFile()
        {
            PaintDataObject paintDataObject = new PaintDataObject();
            return paintDataObject.ReadProgramMap(ProgramMapPath);
        }


        /// <summary>
        /// Delete's all the alias files from Cache folder. Copy's all alias files from PaintRemoteMachine to Cache folder.
        /// If the Copirresponding file is not in changed list then copy from Cache folder file to Home folder file.
        /// Copy's all alias files from PaintRemoteMachine to Baseline folder.
        /// </summary>
        private void GetAliasFromLinkedRC()
        {
            // Runs on the worker task started by GetAliasFilesFromRC.
            try
            {
                // With no station instance or no controller, nothing is fetched and the folders
                // are left as they are.
                if (PaintStation.Instance != null && controller != null)
                {
                    PaintController pController = controller;
                    // Offline controllers are skipped entirely, so the cache folder is not emptied
                    // either.
                    if (pController.IsOnline)
                    {
                        //Delete all the alias files from the Cache folder.
                        foreach (string file in Directory.GetFiles(CachePath, "*.*", SearchOption.AllDirectories))
                        {
                            // The cache is emptied first, so a file whose download stream comes
                            // back null stays absent and is skipped by the File.Exists check
                            // below, instead of an old cached copy being spread to home and
                            // baseline.
                            File.Delete(file);
                        }
                        // Perform Copy operations
                        if (pController.PaintRemoteMachine != null)
                        {
                            //Getting alias files from controller.
                            RemoteFileSystemInfo[] files = pController.PaintRemoteMachine.GetDir(SpecialFolderId.DiskAlias, false);
                            // Iterates the entries the controller lists for the alias folder.
                            foreach (RemoteFileSystemInfo fis in files)
                            {
                                // Subfolders are skipped; only plain files are copied.
                                if (!fis.IsDirectory)
                                {
                                    //Copy alias files from RC to Cache folder and Baseline folder
                                    string strSource = Path.Combine(CachePath, fis.Name);

                                    // Downloads each file fresh; a null stream leaves no cache
                                    // file for this name.
                                    Stream fileStream = pController.PaintRemoteMachine?.GetFile(SpecialFolderId.DiskAlias, fis.Name, false);

                                    if (fileStream != null)
                                        FileOperation.WriteStreamToFile(strSource, fileStream);

                                    if (File.Exists(strSource))
                                    {
                                        string target = Path.Combine(HomePath, fis.Name);
                                        string strTarget = Path.Combine(BaselinePath, fis.Name);
                                        // Home is overwritten only when the file has no pending
                                        // change in either the controller's ChangedObject or
                                        // DistributionObject.ChangedFiles, so local edits waiting
                                        // to be distributed survive a fetch. When ChangedFiles is
                                        // null, home is never updated.
                                        if (!pController.ChangedObject.AliasFiles.ContainsKey(fis.Name) && pController.DistributionObject.ChangedFiles != null && !pController.DistributionObject.ChangedFiles.AliasFiles.ContainsKey(fis.Name))
                                        {
                                            //Copy the alias files from Cache folder to the HOME folder.
                                            File.Copy(strSource, target, true);
                                        }
                                        // Baseline always takes the controller's version, with
                                        // overwrite enabled.
                                        File.Copy(strSource, strTarget, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException)
            {
                // CommunicationObjectFaultedException derives from CommunicationException, so its
                // catch has to come first; both end the file service process instead of logging.
                Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                // Any other failure is logged and swallowed, so the waiting caller sees a finished
                // task even when the fetch stopped partway.
                Helper.ErrorLog(ex);
            }
        }



        /// <summary>
        /// Handles a single changed alias file reported by an event. The cache folder is not
        /// emptied here, so if the event yields no stream, any copy already in the cache is what
        /// gets copied on.
        /// </summary>
        public void UpdateAliasFileOnChange(ChangedEventArgs eventArgs)
        {
            try
            {
                // The event's file name is combined with the folder paths as given.
                string strSource = Path.Combine(CachePath, eventArgs.FileName);
                Stream fileStream = eventArgs.GetFileContent();
                if (fileStream != null)
                    FileOperation.WriteStreamToFile(strSource, fileStream);

                if (File.Exists(strSource))
                {
                    string target = Path.Combine(HomePath, eventArgs.FileName);

                    string strTarget = Path.Combine(BaselinePath, eventArgs.FileName);
                    // Same pending-change guard as the full fetch: home is left alone while the
                    // file is in ChangedObject or DistributionObject.ChangedFiles, or when
                    // ChangedFiles is null.
                    if (!controller.ChangedObject.AliasFiles.ContainsKey(eventArgs.FileName) && controller.DistributionObject.ChangedFiles != null && !controller.DistributionObject.ChangedFiles.AliasFiles.ContainsKey(eventArgs.FileName))
                    {
                        File.Copy(strSource, target, true);
                    }
                    // Baseline is always refreshed with overwrite enabled.
                    File.Copy(strSource, strTarget, true);
                }
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Worker-task body for GetSegmentFileFromRC; it syncs only the single segments.ndx file.
        /// </summary>
        private void GetSegmentsFileFromLinkedRC()
        {
            try
            {
                if (PaintStation.Instance != null && controller != null)
                {
                    PaintController pController = controller;
                    if (pController.IsOnline)
                    {
                        // The cache copy lives in the cache programs directory, not in the alias
                        // cache.
                        string strSource = Path.Combine(controller.CacheProgramsDirectory, "segments.ndx");
                        // Relative path checked on the controller's file service before any
                        // download is tried.
                        string item = System.IO.Path.Combine("programs", "segments.ndx");
                        // If the controller has no segments.ndx, nothing is downloaded and the
                        // local copies stay as they are.
                        if (pController.PaintRemoteMachine != null && pController.PaintRemoteMachine.FileServiceMc.FileExists(item, false))
                        {
                            Stream fileStream = pController.PaintRemoteMachine.GetFile(SpecialFolderId.Programs, "segments.ndx", false);

                            if (fileStream != null)
                                FileOperation.WriteStreamToFile(strSource, fileStream);

                            if (File.Exists(strSource))
                            {
                                string target = Path.Combine(controller.ProgramsDirectory, "segments.ndx");
                                string strTarget = Path.Combine(controller.BaselineProgramsDirectory, "segments.ndx");
                                // The guard uses the IndexFiles category, so a pending change to
                                // segments.ndx keeps the local programs copy from being
                                // overwritten.
                                if (!pController.ChangedObject.IndexFiles.ContainsKey("segments.ndx") && pController.DistributionObject.ChangedFiles != null && !pController.DistributionObject.ChangedFiles.IndexFiles.ContainsKey("segments.ndx"))
                                {
                                    File.Copy(strSource, target, true);
                                }
                                // The baseline programs copy always takes the controller's
                                // version.
                                File.Copy(strSource, strTarget, true);
                            }
                        }
                    }
                }
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Event-driven counterpart of GetSegmentsFileFromLinkedRC, with the same cache-then-copy
        /// steps and the same home guard, but with no online check and no check that the file
        /// exists on the controller.
        /// </summary>
        public void UpdateSegmentsFileOnChange(ChangedEventArgs eventArgs)
        {
            try
            {
                string strSource = Path.Combine(controller.CacheProgramsDirectory, "segments.ndx");
                Stream fileStream = eventArgs.GetFileContent();
                if (fileStream != null)
                    FileOperation.WriteStreamToFile(strSource, fileStream);

                if (File.Exists(strSource))
                {
                    string target = Path.Combine(controller.ProgramsDirectory, "segments.ndx");

                    string strTarget = Path.Combine(controller.BaselineProgramsDirectory, "segments.ndx");
                    // A pending change to segments.ndx, or a null ChangedFiles, leaves the
                    // programs copy untouched.
                    if (!controller.ChangedObject.IndexFiles.ContainsKey("segments.ndx") && controller.DistributionObject.ChangedFiles != null && !controller.DistributionObject.ChangedFiles.IndexFiles.ContainsKey("segments.ndx"))
                    {
                        File.Copy(strSource, target, true);
                    }
                    File.Copy(strSource, strTarget, true);
                }
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                Helper.ExitFileServiceProcess();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// Reloads all four lists from disk in a fixed order. Each loader clears its list first, so
        /// an exception partway leaves later lists holding their previous contents.
        /// </summary>
        public void RefreshData()
        {
            RefreshProgramData();
            RefreshMaterialData();
            RefreshOptionCodeData();
            RefreshSegmentsData();
        }

       /// <summary>
       /// Rebuilds and sorts Programs by index.
       /// </summary>
       public void RefreshProgramData()
        {
            GetProgramData();
        }

        public void RefreshMaterialData()
        {
            GetMaterialData();
        }

        public void RefreshOptionCodeData()
        {
            GetOptionCodeData();
        }

        /// <summary>
        /// Rereads segments.ndx through SegmentsPath, which creates an empty file if it is missing.
        /// </summary>
        public void RefreshSegmentsData()
        {
            GetSegmentsData();
        }

    }

    /// <summary>
    /// ProgramMapping class which has all program Infomation's
    /// </summary>
    public class ProgramMapping : IProgram, IComparable
    {
        /// <summary>
        /// Program Number i.e.Index
        /// </summary>
        private int m_index;
        /// <summary>
        /// Program Name
        /// </summary>
        private string m_alias;

        /// <summary>
        /// Both values are stored unchecked; a null alias makes CompareTo throw
        /// NullReferenceException.
        /// </summary>
        public ProgramMapping(int index, string aliasName)
        {
            m_index = index;
            m_alias = aliasName;
        }

        #region IProgram Members
        /// <summary>
        /// Explicit implementation: Index and Alias can be reached only through an IProgram
        /// reference.
        /// </summary>
        int IProgram.Index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }
        string IProgram.Alias
        {
            get
            {
                return m_alias;
            }
            set
            {
                m_alias = value;
            }
        }
        #endregion
        #region IComparable Members
        /// <summary>
        /// Describes ProgramMapping Order
        /// </summary>
        /// <param name="obj">ProgramMapping to compare with</param>
        /// <returns>0 if equal,1 if object greater,-1 if less</returns>
        int IComparable.CompareTo(object obj)
        {
            // Orders by alias with string.CompareTo, which is culture-sensitive; the index is
            // ignored, unlike the index sort in GetProgramData.
            if (obj is IProgram)
            {
                IProgram prog = (IProgram)obj;
                return this.m_alias.CompareTo(prog.Alias);
            }
            // Comparing against anything that is not an IProgram, null included, throws instead of
            // returning an order.
            throw new ArgumentException("Object is not IProgram");
        }
        #endregion
        /// <summary>
        /// Index and alias joined by a comma; for example, index 3 and alias "Prime" give
        /// "3,Prime".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1}", m_index, m_alias);
        }
    }

    /// <summary>
    /// MaterialMapping class which has all material Infomation's
    /// </summary>
    public class MaterialMapping : IMaterial, IComparable
    {
        /// <summary>
        /// Material Number i.e.Index
        /// </summary>
        private int m_index;
        /// <summary>
        /// /MaterialMapping Name
        /// </summary>
        private string m_alias;

        /// <summary>
        /// Same shape as ProgramMapping: index and alias are stored unchecked.
        /// </summary>
        public MaterialMapping(int index, string aliasName)
        {
            m_index = index;
            m_alias = aliasName;
        }

        #region IMaterial Members
        /// <summary>
        /// Explicit implementation: reachable only through an IMaterial reference.
        /// </summary>
        int IMaterial.Index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }
        string IMaterial.Alias
        {
            get
            {
                return m_alias;
            }
            set
            {
                m_alias = value;
            }
        }
        #endregion
        #region IComparable Members
        /// <summary>
        /// Describes MaterialMapping Order
        /// </summary>
        /// <param name="obj">MaterialMapping to compare with</param>
        /// <returns>0 if equal,1 if object greater,-1 if less</returns>
        int IComparable.CompareTo(object obj)
        {
            // Orders by alias with culture-sensitive comparison; null or non-IMaterial arguments
            // throw ArgumentException.
            if (obj is IMaterial)
            {
                IMaterial prog = (IMaterial)obj;
                return this.m_alias.CompareTo(prog.Alias);
            }
            throw new ArgumentException("Object is not IMaterial");
        }
        #endregion
        /// <summary>
        /// Index and alias joined by a comma, as in ProgramMapping.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1}", m_index, m_alias);
        }
    }

    /// <summary>
    /// Index and alias pair for option codes; unlike the program and material mappings, ToString
    /// gives only the alias.
    /// </summary>
    public class OptionCodeMapping : IOptionCode, IComparable
    {
        #region Public Constructors
        /// <summary>
        /// Public Constructor
        /// </summary>
        /// <param name="index">Index(line number)</param>
        /// <param name="aliasName">Alias name</param>
        public OptionCodeMapping(int index, string aliasName)
        {
            // Both values are stored unchecked; a null alias breaks CompareTo.
            m_index = index;
            m_alias = aliasName;
        }
        #endregion
        #region OptionCode Implementations
        /// <summary>
        /// Index for accessing alias name
        /// </summary>
        int IOptionCode.Index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }

        /// <summary>
        /// Name in alias file
        /// </summary>
        string IOptionCode.Alias
        {
            get
            {
                return m_alias;
            }
            set
            {
                m_alias = value;
            }
        }
        #endregion OptionCode Implementations
        #region IComparable Implementation
        /// <summary>
        /// To Sort Option Code Using alias name
        /// </summary>
        /// <param name="obj">Option Code to compare</param>
        /// <returns>0 if equal, >0 greater ,<0 less </returns>
        int IComparable.CompareTo(object obj)
        {
            // Sorting compares aliases only; a null or non-IOptionCode argument throws
            // ArgumentException.
            if (obj is IOptionCode)
            {
                IOptionCode opCode = (IOptionCode)obj;
                return this.m_alias.CompareTo(opCode.Alias);
            }
            throw new ArgumentException("Object is not IOptionCode");
        }
        #endregion
        /// <summary>
        /// Returns the bare alias, so list controls that show items through ToString display the
        /// name without its index.
        /// </summary>
        public override string ToString()
        {
            return m_alias;
        }
        #region Private Memeber Variables
        /// <summary>
        /// Numbering
        /// </summary>
        private int m_index;
        /// <summary>
        /// Alias names
        /// </summary>
        private string m_alias;
        #endregion
    }

    /// <summary>
    /// One segment line: an index and the program names listed for it. Unlike the other mappings,
    /// its members are public, not explicit interface implementations.
    /// </summary>
    public class SegmentsMapping : ISegments, IComparable
    {
        /// <summary>
        /// Segments Number i.e.Index
        /// </summary>
        private int m_index;
        /// <summary>
        /// Programs names
        /// </summary>
        private List<string> programs = new List<string>();
        


        /// <summary>
        /// A null string throws NullReferenceException at Split.
        /// </summary>
        public SegmentsMapping(int index, string segments)
        {
            m_index = index;
            // Splits on every comma with nothing trimmed; for example, "P1,P2" gives ["P1","P2"]
            // and an empty string gives one empty entry.
            programs = segments.Split(',').ToList();
        }
        public int Index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }
        public List<string> Programs
        {
            get
            {
                return programs;
            }
            set
            {
                programs = value;
            }
        }
        /// <summary>
        /// Returns 0 for any argument, so every segment compares equal and a sort by this
        /// comparison imposes no order.
        /// </summary>
        public int CompareTo(object obj)
        {
            return 0;
        }
      
    }
}
