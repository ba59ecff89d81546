/*
 * Manages paint programs for one selected paint controller. Each program has RAPID modules, work
 * objects, station libraries and an optional spray fan file. OnControllerSelectionChanged stores
 * the controller, loads work object names from its first RAPID task, then SyncPrograms rebuilds
 * Programs from the controller's program map and saved program list. Edits are staged: added or
 * renamed .mod files and browsed .rslib files go into ManageProgramsCacheDirectory, and programs
 * are flagged through IsChanged or IsRemoved. OnSave writes the mapping and moves staged files to
 * the controller and workpiece folders, while OnCancel deletes the cache and resyncs. Selecting a
 * program rebuilds the module, work object and library views, and the remove and
 * reference-position handlers act on the current item of those views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using String = System.String;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Programs
{
    /// <summary>
    /// View model to manage RAPID modules, Libraries and workobjects information against a program number
    /// </summary>
    public class VmManagePrograms : FileEditorBase
    {        
        /// <summary>
        /// Pack URIs for icon resources in this UI assembly; they are assigned to ImagePath on
        /// modules and libraries and to SprayFanStatusImage.
        /// </summary>
        private const string URI_WARNING = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Warning.png";
        private const string URI_ERROR = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/Unavailable.png";
        private const string URI_INFORMATION = "pack://application:,,,/DRAVEVIO.Robotics.RobotStudioPaint.UI;component/Resources/information.png";
		/// <summary>
		/// Backing fields for the spray fan status properties; they are written through the
		/// property setters so the view is notified.
		/// </summary>
		private string sprayFanStatusImage;
        private string sprayFanStatusImageToolTip;
        /// <summary>
        /// Default view over Programs, sorted by Number; its CurrentChanged event drives
        /// OnProgramSelectionChanged.
        /// </summary>
        private ICollectionView ProgramsView;
        /// <summary>
        /// Default view over the selected program's Modules; RemoveModule takes its current item.
        /// It is rebuilt on selection change and again at the end of CreateNewProgram.
        /// </summary>
        internal ICollectionView ModulesView;
        /// <summary>
        /// Default view over the selected program's WorkObjects, read by RefPosChanged and
        /// RemoveWorkObject; rebuilt on selection change and by AddWorkObject.
        /// </summary>
        private ICollectionView WorkObjectsView;
        /// <summary>
        /// Default view over the selected program's Libraries; RemoveLibrary removes its current
        /// item.
        /// </summary>
        private ICollectionView LibrariesView;
        /// <summary>
        /// Set only in OnControllerSelectionChanged; most methods below dereference it directly, so
        /// they are meant to run after a controller has been chosen.
        /// </summary>
        public PaintController SelectedController { get; private set; }
        /// <summary>
        /// Assigned by OnProgramSelectionChanged and SyncPrograms; the CanExecute delegates of the
        /// add, browse and remove-program commands test it for null.
        /// </summary>
        public Program SelectedProgram { get; set; }
        public ObservableCollection<Program> Programs { get; set; }
        public ObservableCollection<string> StationLibraries { get; set; }
        public ObservableCollection<string> StationWorkObjects { get; set; }
        public ObservableCollection<string> SprayFans { get; set; }
        /// <summary>
        /// Recomputed on every read: the names of active-station documents whose extension is .csv,
        /// compared case-insensitively, so "Fan.CSV" is included. Returns an empty list when there
        /// is no active station.
        /// </summary>
        private List<string> SprayFansInStation
        {
            get
            {
                if (Station.ActiveStation == null)
                {
                    return new List<string>();
                }
                return Station.ActiveStation.Documents.Where(projDoc => string.Equals(Path.GetExtension(projDoc.Name), ".csv", StringComparison.OrdinalIgnoreCase)).Select(projDoc => projDoc.Name).ToList();
            }
        }
        /// <summary>
        /// A single value for the whole view rather than per program, so whichever program
        /// UpdateSprayFanStatusIcon handled last decides what is shown.
        /// </summary>
        public string SprayFanStatusImage
		{
		    get { return sprayFanStatusImage; }
		    set
		    {
		        sprayFanStatusImage = value; 
                OnPropertyChanged("SprayFanStatusImage");
		    }
		}

        public string SprayFanStatusImageToolTip
        {
            get { return sprayFanStatusImageToolTip; }
            set
            {
                sprayFanStatusImageToolTip = value;
                OnPropertyChanged("SprayFanStatusImageToolTip");
            }
        }

        #region Warning State for Programs
        /// <summary>
        /// The getter has a side effect: it folds changed work objects or libraries of the selected
        /// program into SelectedProgram.IsChanged, and that flag then stays true until
        /// AcceptChanges. Only the selected program's children are inspected; other programs count
        /// only through their own IsChanged. It returns false while Programs is null.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                if (SelectedProgram != null)
                {
                    SelectedProgram.IsChanged = SelectedProgram.IsChanged || SelectedProgram.WorkObjects.Any(wobj => wobj.IsChanged) || SelectedProgram.Libraries.Any(lib => lib.IsChanged);
                }
                if (Programs != null)
                {
                    bool anyChange = Programs.Any(pgm => pgm.IsChanged);
                    return anyChange;
                }
                return false;
            }
        }
		#endregion

        #region Command Bindings

        /// <summary>
        /// Each command is created on first read and cached in the fields declared after the
        /// constructor. Commands whose predicate tests SelectedProgram are disabled when nothing is
        /// selected.
        /// </summary>
        public ICommand AddModuleCommand
        {
            get
            {
                if (addModuleCommand == null)
                {
                    addModuleCommand = new RelayCommand(param => AddModules(), param => SelectedProgram != null);
                }
                return addModuleCommand;
            }
        }

        public ICommand AddWObjCommand
        {
            get
            {
                if (addWObjCommand == null)
                {
                    addWObjCommand = new RelayCommand(param => AddWorkObject(), param => SelectedProgram != null);
                }
                return addWObjCommand;
            }
        }

        public ICommand AddLibraryCommand
        {
            get
            {
                if (addLibraryCommand == null)
                {
                    addLibraryCommand = new RelayCommand(param => AddLibrary(), param => SelectedProgram != null);
                }
                return addLibraryCommand;
            }
        }

        public ICommand BrowseLibraryCommand
        {
            get
            {
                if (browseLibraryCommand == null)
                {
                    browseLibraryCommand = new RelayCommand(param => BrowseLibrary(), param => SelectedProgram != null);
                }
                return browseLibraryCommand;
            }
        }

        /// <summary>
        /// Always enabled; RemoveLibrary does nothing when the libraries view has no current item,
        /// and exceptions are logged.
        /// </summary>
        public ICommand RemoveLibraryCommand
        {
            get
            {
                if (removeLibraryCommand == null)
                {
                    removeLibraryCommand = new RelayCommand(param => RemoveLibrary(), param => true);
                }
                return removeLibraryCommand;
            }
        }

        public ICommand RemoveWobjCommand
        {
            get
            {
                if (removeWobjCommand == null)
                {
                    removeWobjCommand = new RelayCommand(param => RemoveWorkObject(), param => true);
                }
                return removeWobjCommand;
            }
        }

        /// <summary>
        /// Re-applies the single-reference-position rule in RefPosChanged whenever the flag is
        /// toggled.
        /// </summary>
        public ICommand RefPosChangedCommand
        {
            get
            {
                if (refPosChangedCommand == null)
                {
                    refPosChangedCommand = new RelayCommand(param => RefPosChanged(), param => true);
                }
                return refPosChangedCommand;
            }
        }

        /// <summary>
        /// Always enabled; the dialog opened by CreateNewProgram supplies the name and number.
        /// </summary>
        public ICommand CreateNewCommand
        {
            get
            {
                if (createNewCommand == null)
                {
                    createNewCommand = new RelayCommand(param => CreateNewProgram(), param => true);
                }
                return createNewCommand;
            }
        }
        
        /// <summary>
        /// Enabled only with a selection, because RemoveProgram only marks SelectedProgram.
        /// </summary>
        public ICommand RemoveProgramCommand
        {
            get
            {
                if (removeProgramCommand == null)
                {
                    removeProgramCommand = new RelayCommand(param => RemoveProgram(), param => SelectedProgram != null);
                }
                return removeProgramCommand;
            }
        }

        public ICommand RemoveModCommand
        {
            get
            {
                if (removeModCommand == null)
                {
                    removeModCommand = new RelayCommand(param => RemoveModule(), param => true);
                }
                return removeModCommand;
            }
        }

        #endregion Command Bindings

        #region Constructor

        /// <summary>
        /// The SprayFans list starts with an empty entry so a program can have no spray fan,
        /// followed by the station's .csv document names. SyncPrograms later appends fan names
        /// stored in programs that are not among those documents.
        /// </summary>
        public VmManagePrograms()
		{
			this.Programs = new ObservableCollection<Program>();
		    ProgramsView = CollectionViewSource.GetDefaultView(Programs);
			ProgramsView.SortDescriptions.Add(new SortDescription("Number", ListSortDirection.Ascending));
			// This handler is the only place that rebuilds the three child views from the current
			// program.
			ProgramsView.CurrentChanged += (sender, args) => OnProgramSelectionChanged();
			GetStationLibraries();
            SprayFans = new ObservableCollection<string>();
            SprayFans.Add(string.Empty);
			SprayFans.AddRange(Station.ActiveStation.Documents.Where(projDoc => string.Equals(Path.GetExtension(projDoc.Name), ".csv", StringComparison.OrdinalIgnoreCase)).Select(projDoc => projDoc.Name));
		}
        #endregion Constructor

        private ICommand browseLibraryCommand;
        private ICommand removeLibraryCommand;
        private ICommand addWObjCommand;
        private ICommand addLibraryCommand;
        private ICommand addModuleCommand;
        private ICommand removeWobjCommand;
        private ICommand refPosChangedCommand;
        private ICommand createNewCommand;
        private ICommand removeProgramCommand;
        private ICommand removeModCommand;

        #region CRUD Operations
        private void RemoveProgram()
        {
            // The program is only marked IsRemoved and stays in Programs. OnSave deletes its
            // cached modules and drops it, while OnCancel restores it through SyncPrograms.
            if (SelectedProgram != null && RobotStudioPaint.Common.UIHelper.ShowPPPMessageBox(ResManager.GetString("MSG_CONFIRM_REMOVE_PROGRAM"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                this.SelectedProgram.IsRemoved = true;
            }
        }

        /// <summary>
        /// On OK, a program is built from the dialog's name and number and added. When the dialog
        /// does not request an empty program, work objects and libraries are cloned from the chosen
        /// source program, its spray fan name is copied, and every module is renamed into a new
        /// file.
        /// </summary>
        private void CreateNewProgram()
        {
            var frmNewProgram = new FrmCreateNewProgram(this);
            if (frmNewProgram.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var newProgram = new Program();
                newProgram.Name = frmNewProgram.UcNewProgram.ProgramName;
                // Convert.ToInt32 parses the dialog's program number text.
                newProgram.Number = Convert.ToInt32(frmNewProgram.UcNewProgram.ProgramNumber);
                Programs.Add(newProgram);
                // MoveCurrentTo raises CurrentChanged, so SelectedProgram and the child views
                // already point at newProgram during the copy below. That is why
                // SelectedProgram.IsChanged further down marks the new program.
                ProgramsView.MoveCurrentTo(newProgram);
                if (!frmNewProgram.UcNewProgram.IsEmptyProgram)
                {
                    if (SelectedController.Programs != null)
                    {
                        // The source is looked up in SelectedController.Programs, the list written
                        // by OnSave, so a program added but not yet saved cannot serve as a
                        // source.
                        Program sourceProgram = SelectedController.Programs.FirstOrDefault(program => program.Number == frmNewProgram.UcNewProgram.SourceProgram.Number);
                        if (sourceProgram != null)
                        {
                            foreach (var wobj in sourceProgram.WorkObjects)
                            {
                                newProgram.WorkObjects.Add(wobj.Clone());
                            }

                            foreach (var library in sourceProgram.Libraries)
                            {
                                newProgram.Libraries.Add(library.Clone());
                            }

                            newProgram.SprayFan = sourceProgram.SprayFan;
                            foreach (var module in sourceProgram.Modules)
                            {
                                // Example: module "Paint" copied into program 12 becomes
                                // "Paint_12". If that name is not a valid RAPID name in the first
                                // task, or Paint_12.mod already exists in ProgramsDirectory, the
                                // loop tries "Paint_12_1", then "Paint_12_2", and so on.
                                string modifiedModName = string.Format("{0}_{1}", module.Name, newProgram.Number);
                                int i = 1;
                                string validatedName = modifiedModName;
                                string modPath = Path.Combine(SelectedController.ProgramsDirectory, validatedName + ".mod");
                                while (!SelectedController.Tasks[0].Task.IsValidRapidNameInTaskScope(validatedName) || File.Exists(modPath))
                                {
                                    validatedName = string.Format("{0}_{1}", modifiedModName, i++);
                                    modPath = Path.Combine(SelectedController.ProgramsDirectory, validatedName + ".mod");
                                }
                                // RenameModule writes the renamed copy into the cache directory
                                // under validatedName, and OnSave later moves it to the
                                // controller's programs directory.
                                RenameModule(module.Name, validatedName);
                                var moduleEntry = new ModuleInfo(validatedName);
                                newProgram.Modules.Add(moduleEntry); 
                                this.SelectedProgram.IsChanged = true;
                            }
                        }
                    }
                }
                // Rebinds ModulesView to the modules of the program now selected, so RemoveModule
                // acts on the new program's list.
                ModulesView = CollectionViewSource.GetDefaultView(SelectedProgram.Modules);
            }
        }

        /// <summary>
        /// Keeps at most one reference position per program. IsReferencePosition is held as text
        /// ("True" or "False"), and TryParse leaves isReferencePos false when the text cannot be
        /// parsed.
        /// </summary>
        private void RefPosChanged()
        {
            try
            {
                WorkObject selectedWObj = WorkObjectsView.CurrentItem as WorkObject;
                if (selectedWObj != null)
                {
                    // A work object missing either its name or its module name cannot be the
                    // reference, so its flag is reset to "False".
                    if (string.IsNullOrEmpty(selectedWObj.Name) || string.IsNullOrEmpty(selectedWObj.ModuleName))
                    {
                        selectedWObj.IsReferencePosition = false.ToString();
                        return;
                    }
                    bool isReferencePos;
                    bool.TryParse(selectedWObj.IsReferencePosition, out isReferencePos);
                    if (isReferencePos)
                    {
                        // Setting one work object as the reference clears the flag on every other
                        // work object in the selected program.
                        SelectedProgram.WorkObjects.Where(item => item != selectedWObj).ToList().ForEach(wObj =>
                        {
                            wObj.IsReferencePosition = false.ToString();
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Removes the current item of the work objects view and flags the program as changed;
        /// exceptions are logged.
        /// </summary>
        private void RemoveWorkObject()
        {
            try
            {
                WorkObject selWObj = WorkObjectsView.CurrentItem as WorkObject;

                if (selWObj != null)
                {
                    this.SelectedProgram.WorkObjects.Remove(selWObj);
                    this.SelectedProgram.IsChanged = true;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Removes the current item of the libraries view from the selected program and flags it as
        /// changed.
        /// </summary>
        private void RemoveLibrary()
        {
            try
            {
                Library selLib = LibrariesView.CurrentItem as Library;

                if (selLib != null)
                {
                    this.SelectedProgram.Libraries.Remove(selLib);
                    this.SelectedProgram.IsChanged = true;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Adds an empty Library row for the user to fill in. It is refused while an unnamed row
        /// already exists, so at most one blank row is pending.
        /// </summary>
        private void AddLibrary()
        {
            try
            {
                if (SelectedProgram.Libraries.Any(item => string.IsNullOrEmpty(item.Name)))
                {
                    return;
                }
                SelectedProgram.Libraries.Add(new Library());
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// The chosen file name is added to StationLibraries and to the selected program. The file
        /// is copied into the cache only if a file of that name is not already there, so an earlier
        /// staged copy is kept. OnSave later moves cached .rslib files into the workpiece folder.
        /// </summary>
        private void BrowseLibrary()
        {
            var filePath = FileOperation.SelectRsLibrary();
            if (!string.IsNullOrEmpty(filePath))
            {
                var fileName = Path.GetFileName(filePath);
                Library lib = new Library() { Name = fileName };
                StationLibraries.Add(fileName);
                if (!File.Exists(Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, fileName)))
                {
                    File.Copy(filePath, Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, fileName));
                }
                SelectedProgram.Libraries.Add(lib);
                var fileFoundInPath = CheckWhetherFilePresentInWorkpieces(lib);
                // A library already under WorkpieceDirectory gets no icon. Otherwise the
                // information icon and tooltip name the workpiece folder the file will be copied
                // to.
                if (fileFoundInPath)
                {
                    lib.ImagePath = null;
                    lib.ToolTipInfo = string.Empty;
                }
                else
                {
                    lib.ImagePath = URI_INFORMATION;
                    lib.ToolTipInfo = string.Format(ResManager.GetString("MSG_WORKPIECE_COPY_TO_FOLDER"), AppConfiguration.WorkpieceDirectory);
                }
            }
        }

        /// <summary>
        /// Searches WorkpieceDirectory and its subfolders for "&lt;name without
        /// extension&gt;.rslib". For example, a library named "Door" or "Door.rslib" matches
        /// Workpieces\Door\Door.rslib. Any error, such as a missing directory, is logged and
        /// reported as not found.
        /// </summary>
        private bool CheckWhetherFilePresentInWorkpieces(Library lib)
        {
            bool foundFile = false;
            try
            {
                var strFileNameToSearch = Path.GetFileNameWithoutExtension(lib.Name) + ".rslib";
                foundFile = Directory.GetFiles(AppConfiguration.WorkpieceDirectory, strFileNameToSearch, SearchOption.AllDirectories).Any();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return foundFile;
        }
        /// <summary>
        /// Unnamed libraries and libraries found in the workpiece folder are cleared of icon and
        /// warning. Any other library gets the error icon, the "not present" tooltip and
        /// IsInWarningState, unlike the information icon BrowseLibrary gives a freshly staged file.
        /// </summary>
        internal void UpdateLibraryStatusIcon(Program program)
        {
            if(program == null)
            {
                return;
            }
            foreach (var library in program.Libraries)
            {
                if (CheckWhetherFilePresentInWorkpieces(library) || string.IsNullOrEmpty(library.Name))
                {
                    library.ImagePath = null;
                    library.ToolTipInfo = string.Empty;
                    library.IsInWarningState = false;
                }
                else
                {
                    library.ImagePath = URI_ERROR;
                    library.ToolTipInfo = string.Format(ResManager.GetString("MSG_WORKPIECE_NOT_PRESENT"), AppConfiguration.WorkpieceDirectory);
                    library.IsInWarningState = true;
                }
            }
        }
        /// <summary>
        /// Another row is refused only while a row has both an empty name and an empty module name,
        /// so a row with just a name still allows a new one. The non-short-circuit &amp; gives the
        /// same result as &amp;&amp; here. Afterwards the view is rebound to the list.
        /// </summary>
        private void AddWorkObject()
        {
            try
            {
                if (SelectedProgram.WorkObjects.Any(item => string.IsNullOrEmpty(item.Name) & string.IsNullOrEmpty(item.ModuleName)))
                {
                    return;
                }
                SelectedProgram.WorkObjects.Add(new WorkObject());
                WorkObjectsView = CollectionViewSource.GetDefaultView(SelectedProgram.WorkObjects);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Picks the first free name from GetValidRapidModuleName and writes a minimal RAPID module
        /// into the cache. For program 5 that is MODULE m5 containing PROC mainm5(). The module
        /// reaches the controller's programs directory only when OnSave copies it.
        /// </summary>
        internal void CreateNewBlankModule()
        {
            try
            {
                var modName = GetValidRapidModuleName(0);
                using (var tw = new StreamWriter(Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, modName + ".mod")))
                {
                    // The writes complete in order before the writer is
                    // disposed.
                    tw.WriteLine(string.Format("MODULE {0}", modName));
                    tw.WriteLine(string.Format("PROC {0}()", "main" + modName));
                    tw.WriteLine("ENDPROC");
                    tw.WriteLine("ENDMODULE");
                }
                var moduleEntry = new ModuleInfo(modName) { ImagePath = URI_INFORMATION };
                moduleEntry.ToolTipInfo = string.Format(ResManager.GetString("MSG_MODULE_ADDED_TO_PROGRAM"),SelectedController.ProgramsDirectory);
                
                this.SelectedProgram.Modules.Add(moduleEntry);
                this.SelectedProgram.IsChanged = true;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Collects taken names from the active task's modules and from .mod files in both the
        /// controller's programs directory and the cache. It then tries m&lt;Number&gt;, then
        /// m&lt;Number&gt;_1, m&lt;Number&gt;_2, and so on, recursing with the count. For program 7
        /// with m7.mod already cached, the result is m7_1. List.Contains is case-sensitive, so a
        /// module "M7" does not block "m7".
        /// </summary>
        private string GetValidRapidModuleName(int modCount)
        {
            List<string> existingMods = PaintStation.Instance.ActiveTask.GetModuleNamesInTask(true);
            DirectoryInfo dirInfo = new DirectoryInfo(SelectedController.ProgramsDirectory);
            existingMods.AddRange(dirInfo.GetFiles("*.mod").Select(file => Path.GetFileNameWithoutExtension(file.Name)));
            dirInfo = new DirectoryInfo(AppConfiguration.ManageProgramsCacheDirectory);
            existingMods.AddRange(dirInfo.GetFiles("*.mod").Select(file => Path.GetFileNameWithoutExtension(file.Name)));
            string modName = modCount == 0 ? string.Format("m{0}", SelectedProgram.Number) : string.Format("m{0}_{1}", SelectedProgram.Number, modCount);
            if (!existingMods.Contains(modName) && PaintStation.Instance.ActiveTask.Task.IsValidRapidNameInTaskScope(modName))
            {
                return modName;
            }
            else
            {
                ++modCount;
                return GetValidRapidModuleName(modCount);
            }
        }

        /// <summary>
        /// The multi-select dialog opens in the controller's programs directory. Files whose name
        /// matches a module already in the program (case-sensitive) are skipped with an information
        /// message. Each other file gets an entry with the information icon and is copied,
        /// overwriting, into the cache for OnSave to copy back.
        /// </summary>
        private void AddModules()
        {
            try
            {
                FileOperation.DefaultImportDirectory = SelectedController.ProgramsDirectory;
                var fileNames = FileOperation.SelectMultipleRapidModuleFiles();
                if (fileNames != null && fileNames.Any())
                {
                    foreach (var fileName in fileNames)
                    {
                        var bareFileName = Path.GetFileName(fileName);
                        var fileNameWithoutExtn = Path.GetFileNameWithoutExtension(bareFileName);

                        if (SelectedProgram.Modules.Any(module => module.Name == fileNameWithoutExtn))
                        {
                            Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_MOD_ALREADY_ASSOCIATED"), bareFileName));
                            continue;
                        }

                        var moduleEntry = new ModuleInfo(fileNameWithoutExtn) { ImagePath = URI_INFORMATION };
                        moduleEntry.ToolTipInfo = string.Format(ResManager.GetString("MSG_MODULE_ADDED_TO_PROGRAM"), SelectedController.ProgramsDirectory);
                        SelectedProgram.Modules.Add(moduleEntry);
                        SelectedProgram.IsChanged = true;
                        // The entry is added before the copy; if the copy throws, the catch below
                        // logs it and the remaining selected files are not processed.
                        File.Copy(fileName, Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, bareFileName), true);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Removes the current module entry and deletes only its staged copy in the cache; any file
        /// in the controller's programs directory is left in place.
        /// </summary>
        private void RemoveModule()
        {
            try
            {
                var ModuleInfo = ModulesView.CurrentItem as ModuleInfo;
                if (ModuleInfo != null)
                {
                    SelectedProgram.Modules.Remove(ModuleInfo);
                    SelectedProgram.IsChanged = true;
                    var modPath = Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, ModuleInfo.Name + ".mod");
                    if (File.Exists(modPath))
                    {
                        File.Delete(modPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Returns an empty string on success, or a localized message when the names are equal, the
        /// source file is missing, or an exception occurs. The source is taken from the
        /// controller's programs directory first, then the cache. The result is always written to
        /// the cache as newName.mod, read and written line by line in code page 1252.
        /// </summary>
        public string RenameModule(string oldName, string newName)
        {
            string errorMsg = string.Empty;
            try
            {
                if (newName == oldName)
                {
                    return ResManager.GetString("MSG_MOD_NAME_SAME_AS_CURRENT");
                }

                //Look for the mod file in the VC program path first, then in the cache
                string modFilePath = string.Empty;
                string activeControllerModPath = Path.Combine(SelectedController.ProgramsDirectory, oldName + ".mod");
                string tempCacheModPath = Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, oldName + ".mod");                
                if (File.Exists(activeControllerModPath))
                {
                    modFilePath = activeControllerModPath;
                }
                else if (File.Exists(tempCacheModPath))
                {
                    modFilePath = tempCacheModPath;
                }
                else
                {
                    return ResManager.GetString("MSG_MOD_NOT_PRESENT");
                }
                
                string modifiedFile = Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, newName + ".mod");
                // The writer below opens the same target with append false, so the copied content
                // is replaced by the rewritten lines.
                File.Copy(modFilePath,modifiedFile, true);
                using (StreamReader reader = new StreamReader(modFilePath, Encoding.GetEncoding(1252)))
                {
                    using (StreamWriter writer = new StreamWriter(modifiedFile, false, Encoding.GetEncoding(1252)))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Lines are split on spaces and tabs. A line whose first word starts
                            // with "!", a RAPID comment, is written through unchanged.
                            var wordsInLine = line.Split(new[] { ' ', '\t', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            if (wordsInLine.Count > 0 && wordsInLine.First().StartsWith("!"))
                            {
                                writer.WriteLine(line);
                                continue;
                            }
                            // Only a word exactly equal to MODULE matches, so ENDMODULE lines fall
                            // through. The whole line is uppercased before the replacement. For
                            // example, "MODULE Paint(SYSMODULE)" renamed from Paint to Paint_12
                            // becomes "MODULE Paint_12(SYSMODULE)", and other text on the line
                            // stays uppercase.
                            if (wordsInLine.Any(word => word.ToUpper().Equals("MODULE")))
                            {
                                line = line.ToUpper().Replace(oldName.ToUpper(), newName);
                                writer.WriteLine(line);
                            }
                            else
                            {
                                // On declaration lines with a PROC word, LOCAL procedures keep
                                // their name. The word after PROC gets a suffix: "PROC main()" in
                                // program 12 becomes "PROC main_12()". If that name is not valid
                                // in the first task's scope, the suffix is added again, giving
                                // main_12_12.
                                if (wordsInLine.Any(word => word.ToUpper().Equals("PROC")))
                                {
                                    if (wordsInLine.Any(word => word.ToUpper().Equals("LOCAL")))
                                    {
                                        //Skipping Local Procedures
                                        writer.WriteLine(line);
                                        continue;
                                    }
                                    int procIndex = wordsInLine.FindIndex(word => word.ToUpper().Equals("PROC")) + 1;
                                    if (wordsInLine.Count > procIndex)
                                    {
                                        // IndexOf('(') returns -1 when the parenthesis is not
                                        // attached to the name, and the whole word is then the name.
                                        int parenIndex = wordsInLine[procIndex].IndexOf('(');
                                        string procName = parenIndex >= 0 ? wordsInLine[procIndex].Substring(0, parenIndex) : wordsInLine[procIndex];
                                        string newProcName = string.Format("{0}_{1}", procName, SelectedProgram.Number);
                                        while (!SelectedController.Tasks[0].Task.IsValidRapidNameInTaskScope(newProcName))
                                        {
                                            newProcName = string.Format("{0}_{1}", newProcName, SelectedProgram.Number);
                                        }
                                        wordsInLine[procIndex] = wordsInLine[procIndex].Replace(procName, (newProcName));
                                        // The line is rebuilt from its words joined by single
                                        // spaces, so indentation and tabs on renamed PROC lines
                                        // are not kept.
                                        line = string.Join(" ", wordsInLine);
                                    }
                                    else
                                    {
                                        writer.WriteLine(line);
                                        continue;

                                    }
                                }
                                writer.WriteLine(line);
                            }
                        }
                    }
                }
                // Flags the selected program as changed once the rewrite completes without an
                // exception.
                SelectedProgram.IsChanged = true;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                errorMsg = ResManager.GetString("MSG_ERR_RENAME_MODULE");
            }

            return errorMsg;
        }
        #endregion
        #region Helper Functions
        /// <summary>
        /// Reads the view's current item and raises the change notification so bindings update.
        /// When a program is selected, it rebuilds the module, work object and library views over
        /// its collections.
        /// </summary>
        private void OnProgramSelectionChanged()
        {
            SelectedProgram = ProgramsView.CurrentItem as Program;
            OnPropertyChanged("SelectedProgram");
            if (SelectedProgram != null)
            {
                ModulesView = CollectionViewSource.GetDefaultView(SelectedProgram.Modules);
                WorkObjectsView = CollectionViewSource.GetDefaultView(SelectedProgram.WorkObjects);
                LibrariesView = CollectionViewSource.GetDefaultView(SelectedProgram.Libraries);
            }

        }
        /// <summary>
        /// Reloads the controller's program map and replaces Programs with ControllerPrograms. Each
        /// program's child lists are then cleared and refilled from the saved program with the same
        /// Number, if one exists. Status icons are refreshed, and spray fan names missing from
        /// SprayFans are appended so the selector can show them. AcceptChanges then makes the
        /// freshly loaded state clean.
        /// </summary>
        private void SyncPrograms()
        {
            try
            {
                if (SelectedController == null)
                {
                    return;
                }
                SelectedController.GetProgramsFromPaintProgramsMap();
                Programs.Clear();
                Programs.AddRange(SelectedController.ControllerPrograms);
                foreach (var controllerProgram in Programs)
                {
                    controllerProgram.Modules.Clear();
                    controllerProgram.WorkObjects.Clear();
                    controllerProgram.Libraries.Clear();
                    if (SelectedController.Programs != null)
                    {
                        Program sourceProgram = SelectedController.Programs.FirstOrDefault(pgm => pgm.Number == controllerProgram.Number);
                        if (sourceProgram != null)
                        {
                            controllerProgram.Modules.AddRange(sourceProgram.Modules);
                            UpdateModuleStatusIcons(controllerProgram);
                            controllerProgram.WorkObjects.AddRange(sourceProgram.WorkObjects);
                            controllerProgram.Libraries.AddRange(sourceProgram.Libraries);
                            UpdateLibraryStatusIcon(controllerProgram);
                            if(!String.IsNullOrEmpty(sourceProgram.SprayFan)
                                && !SprayFans.Contains(sourceProgram.SprayFan))
                                SprayFans.Add(sourceProgram.SprayFan);
                            controllerProgram.SprayFan = sourceProgram.SprayFan;
                            UpdateSprayFanStatusIcon(controllerProgram);
                        }
                    }
                    // UpdateStatus and AcceptChanges run for every program, including those
                    // without a saved counterpart.
                    controllerProgram.UpdateStatus();
                    controllerProgram.AcceptChanges();
                }
                if (Programs.Count > 0)
                {
                    SelectedProgram = Programs.First();
                    // MoveCurrentToFirst moves to the first item in the view's Number order. When
                    // this raises CurrentChanged, OnProgramSelectionChanged overwrites
                    // SelectedProgram with that item and rebuilds the child views.
                    ProgramsView.MoveCurrentToFirst();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Clears the shared spray fan icon when the program has no spray fan, or when its fan is a
        /// .csv document in the active station. Otherwise it shows the error icon with the "not
        /// found" tooltip.
        /// </summary>
        internal void UpdateSprayFanStatusIcon(Program program)
        {
            if (program == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(program.SprayFan)
                || SprayFansInStation.Contains(program.SprayFan)){
                this.SprayFanStatusImage = null;
                this.SprayFanStatusImageToolTip = null;
			    return;
            }
            this.SprayFanStatusImage = URI_ERROR;
            this.SprayFanStatusImageToolTip = ResManager.GetString("MSG_SPRAY_FAN_NOT_FOUND");
        }

        /// <summary>
        /// Checks only the controller's programs directory. A module that so far exists only in the
        /// cache shows the error icon until OnSave copies it across.
        /// </summary>
        private void UpdateModuleStatusIcons(Program program)
        {
            if (program == null)
            {
                return;
            }
            foreach (var module in program.Modules)
            {
               if (File.Exists(Path.Combine(SelectedController.ProgramsDirectory, module.Name + ".mod")))
                {
                    module.ImagePath = null;
                    module.IsInWarningState = false;
                }
                else
                {
                    module.ImagePath = URI_ERROR;
                    module.ToolTipInfo = string.Format(ResManager.GetString("MSG_MODULE_NOT_PRESENT"), SelectedController.ProgramsDirectory);
                    module.IsInWarningState = true;
                }
            }
        }

        /// <summary>
        /// Order matters here. The cache is made writable, removed programs are dropped, and the
        /// controller list and mapping are saved. The program map file is then rewritten, and
        /// finally each changed program's staged files are moved out of the cache. Unchanged
        /// programs only get their status updated and changes accepted.
        /// </summary>
        public override void OnSave()
        {
            try
            {
                if (SelectedController.Programs == null)
                {
                    SelectedController.Programs = new List<Program>();
                }
                Helper.ChangeFilePermissionsRecursively(AppConfiguration.ManageProgramsCacheDirectory);
                // Iterates backwards so removing an item does not skip the one after it.
                for (int i = Programs.Count - 1; i >= 0; i--)
                {
                    var pgm = Programs[i];
                    if (pgm.IsRemoved)
                    {
                        foreach (var module in pgm.Modules)
                        {
                            var modPath = Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, module.Name + ".mod");
                            if (File.Exists(modPath))
                            {
                                File.Delete(modPath);
                            }
                        }
                        Programs.Remove(pgm);
                    }
                }
                // The controller's list is replaced only after removed programs are gone, so they
                // are not saved.
                SelectedController.Programs.Clear();
                SelectedController.Programs.AddRange(Programs);

                SelectedController.SaveProgramMapping();

                SelectedController.GetProgramsFromPaintProgramsMap();
                // The map file is truncated, then one "Number,Name" line is written per program in
                // collection order, for example "12,Door".
                File.WriteAllText(SelectedController.PaintMappings.ProgramMapPath, string.Empty);
                using (StreamWriter writer = File.AppendText(SelectedController.PaintMappings.ProgramMapPath))
                {
                    foreach (var pgm in Programs)
                    {
                        writer.WriteLine(string.Format("{0},{1}", pgm.Number, pgm.Name));
                    }
                }
                foreach (var pgm in Programs)
                {
                    if (!pgm.IsChanged)
                    {
                        pgm.UpdateStatus();
                        pgm.AcceptChanges();
                        continue;
                    }
                    // Each cached module is copied over the controller's file and then deleted
                    // from the cache. A failure is logged per module, the loop continues, and a
                    // module that failed to copy keeps its cached file.
                    foreach (var module in pgm.Modules)
                    {
                        var srcFilePath = Path.Combine(AppConfiguration.ManageProgramsCacheDirectory, module.Name + ".mod");
                        var destFilePath = Path.Combine(SelectedController.ProgramsDirectory, module.Name + ".mod");                        
                        if (File.Exists(srcFilePath))
                        {
                            try
                            {
                                File.Copy(srcFilePath, destFilePath, true);
                                File.Delete(srcFilePath);
                                Helper.OutputLog(LogMessageSeverity.Information, SelectedController.Name, string.Format(ResManager.GetString("MSG_MOD_COPIED_TO_PROGRAMS"), Path.GetFileName(destFilePath), Path.GetDirectoryName(destFilePath)));
                            }
                            catch (Exception ex)
                            {
                                Helper.ErrorLog(ex);
                            }
                        }
                    }
                    // Iterates backwards while removing work objects that have an empty name or
                    // module name.
                    for (int i = pgm.WorkObjects.Count - 1; i >= 0; i--)
                    {
                        var wobj = pgm.WorkObjects[i];
                        // Work objects without a name or a module name are dropped on save.
                        if (string.IsNullOrEmpty(wobj.Name) || string.IsNullOrEmpty(wobj.ModuleName))
                        {
                            pgm.WorkObjects.Remove(wobj);
                        }
                    }
                    // Scans the whole cache for .rslib files on each changed program, so the first
                    // changed program moves all staged libraries. For example, Door.rslib goes to
                    // WorkpieceDirectory\Door\Door.rslib. The folder is created if needed, and an
                    // existing target's permissions are changed before it is overwritten.
                    foreach (var libraryFile in Directory.GetFiles(AppConfiguration.ManageProgramsCacheDirectory, "*.rslib"))
                    {
                        var destFolderPath = Path.Combine(AppConfiguration.WorkpieceDirectory, Path.GetFileNameWithoutExtension(libraryFile));
                        if (!Directory.Exists(destFolderPath))
                        {
                            Directory.CreateDirectory(destFolderPath);
                        }
                        var destFilePath = Path.Combine(destFolderPath, Path.GetFileName(libraryFile));
                        if (File.Exists(destFilePath))
                        {
                            Helper.ChangeFilePermissions(destFilePath);
                        }
                        File.Copy(libraryFile, destFilePath, true);
                        File.Delete(libraryFile);
                        Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_LIB_COPIED_TO_WORKPIECES"), Path.GetFileName(destFilePath), AppConfiguration.WorkpieceDirectory));
                    }
                    // The icons are refreshed after the files have moved, so modules and libraries
                    // now present lose their error state.
                    UpdateModuleStatusIcons(pgm);
                    UpdateLibraryStatusIcon(pgm);
                    UpdateSprayFanStatusIcon(pgm);
                    pgm.UpdateStatus();
                    pgm.AcceptChanges();
                }
                Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_PROGRAM_SAVE_SUCCESS"));                
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        
        /// <summary>
        /// Discards every staged module and library by deleting the whole cache directory.
        /// SyncPrograms then reloads programs from the controller's saved state.
        /// </summary>
        public override void OnCancel()
        {
            Helper.ChangeFilePermissionsRecursively(AppConfiguration.ManageProgramsCacheDirectory);
            Directory.Delete(AppConfiguration.ManageProgramsCacheDirectory, true);
            SyncPrograms();
        }

        /// <summary>
        /// Work object names are loaded before the programs are synced; an exception from either
        /// step is logged.
        /// </summary>
        public override void OnControllerSelectionChanged(PaintController currentController)
        {
            try
            {
                SelectedController = currentController;
                GetWorkObjectsFromVC();
                SyncPrograms();                
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Fills StationLibraries with the display names of the station's top-level graphic
        /// components that are Parts or GraphicComponentGroups. The constructor calls it once, and
        /// BrowseLibrary later appends to the list.
        /// </summary>
        private void GetStationLibraries()
        {
            if (StationLibraries == null)
            {
                StationLibraries = new ObservableCollection<string>();
            }
            StationLibraries.Clear();
            StationLibraries.AddRange(PaintStation.Instance.Station.GraphicComponents.Where(gc => gc is Part || gc is GraphicComponentGroup).Select(item => item.DisplayName));
        }

        /// <summary>
        /// Lists work object names read from the RAPID code of the controller's first task; the
        /// list stays empty when no controller is selected.
        /// </summary>
        private void GetWorkObjectsFromVC()
        {
            if (StationWorkObjects == null)
            {
                StationWorkObjects = new ObservableCollection<string>();
            }
            StationWorkObjects.Clear();
            if (SelectedController != null)
            {
                var wobjsFromRapid = SelectedController.Tasks[0].GetWObjsFromRapid();
                StationWorkObjects.AddRange(wobjsFromRapid);
            }
        }
        /// <summary>
        /// Searches every module of the first task in the virtual controller for a persistent
        /// wobjdata symbol with the work object's name, using a recursive block search. Each module
        /// with a match overwrites ModuleName, so with several matches the last module visited
        /// wins. With no match, ModuleName keeps its previous value.
        /// </summary>
        public void GetModuleNameForWobj(WorkObject selectedWobj)
        {
            if (selectedWobj == null || string.IsNullOrEmpty(selectedWobj.Name))
            {
                return;
            }

            try
            {
                var modules = SelectedController.Tasks[0].TaskInVC(SelectedController.VirtualController).GetModules();
                var sProp = RapidSymbolSearchProperties.CreateDefault();
                sProp.SearchMethod = SymbolSearchMethod.Block;
                sProp.Types = SymbolTypes.Persistent;
                sProp.Recursive = true;
                sProp.InUse = false;

                modules.ToList().ForEach(mod =>
                {
                    RapidSymbol[] symbols = mod.SearchRapidSymbol(sProp, "wobjdata", selectedWobj.Name);
                    if (symbols != null && symbols.Any())
                    {
                        selectedWobj.ModuleName = mod.Name;
                    }
                });
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        #endregion
    }
}
