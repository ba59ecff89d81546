using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using Dravevio.Robotics.Paint.Io.FileService;
using global::RobotStudio.API.Internal;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// This class encapsulates Station Project Object and used to Maintain Station related Data.
    /// </summary>
    public class PaintStation : PaintProjectObject
    {
        /// <summary>
        /// Paint Controllers Collection
        /// </summary>
        private PaintControllerCollection m_controllers = new PaintControllerCollection();

        /// <summary>
        /// ChangedObject Dictionary
        /// </summary>
        private Dictionary<ProjectObject, ProjectObjectChangeType> changedDictionary = new Dictionary<ProjectObject, ProjectObjectChangeType>();

        private List<ControllerMappingInfo> controllerCollection;

        public Dictionary<PaintController, List<string>> controllerModuleNames;

        private static bool m_simulationStoppedForViewerRecording = false;

        private static PaintStation m_station;

        private PaintPreferences ppPreferences;

        private Station stn;

        /// <summary>
        /// WorkObject manipulator positional transform reference index
        /// </summary>
        private int m_activeTransformIndex = 1;

        private BatchInfo m_BatchInfo;

        /// <summary>
        /// Prevents a default instance of the <see cref="PaintStation"/> class from being created
        /// </summary>
        /// <param name="stn">
        /// Parameter Station - rs station 
        /// </param>
        private PaintStation(Station stn)
            : base(stn)
        {
            this.stn = stn;
            this.InitSettings();
            // The handler is attached to a static event and detached again in Dispose.
            ProjectObject.ProjectObjectChanged += this.ProjectObject_ProjectObjectChanged;
        }

        /// <summary>
        /// This event is raised whenever RobotController is added or removed from the station.
        /// </summary>
        public event EventHandler ControllerListChanged;

        #region Properties

        /// <summary>
        /// Gets or sets LastRecordedName.
        /// </summary>
        public string LastRecordedName { get; set; }

        /// <summary>
        /// Gets or sets ControllerCollection.
        /// </summary>
        public List<ControllerMappingInfo> ControllerCollection {
            get {
                if (controllerCollection == null) {
                    controllerCollection = new List<ControllerMappingInfo>();
                }

                return controllerCollection;
            }

            set
            {
                controllerCollection = value;
            }
        }

        /// <summary>
        /// Gets the singleton instance of PaintStation
        /// </summary>
        public static PaintStation Instance {
            // The instance is built lazily, from the active project, on first access. When no
            // station is open this returns null without caching, so the next access tries again.
            get
            {
                if (m_station == null)
                {
                    var rStation = Project.ActiveProject as Station;
                    if (rStation != null) {
                        m_station = new PaintStation(rStation);
                    }
                }

                return m_station;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether SimulationStoppedForViewerRecording.
        /// </summary>
        public static bool SimulationStoppedForViewerRecording
        {
            get
            {
                return m_simulationStoppedForViewerRecording;
            }

            set
            {
                m_simulationStoppedForViewerRecording = value;
            }
        }

        /// <summary>
        /// Gets ActiveController.
        /// </summary>
        public PaintController ActiveController
        {
            get
            {
                // The active controller is the one whose tasks contain the active task. This is
                // null when ActiveTask is null or belongs to no loaded controller.
                return Controllers.Where(controller => controller.Tasks.Contains(ActiveTask)).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets or sets BatchInfo.
        /// </summary>
        public BatchInfo BatchInfo
        {
            get
            {
                if (m_BatchInfo == null)
                {
                    m_BatchInfo = new BatchInfo(Instance.Name, Instance.Station.UniqueId);
                }

                return m_BatchInfo;
            }

            set
            {
                m_BatchInfo = value;
            }
        }
        #endregion

        /// <summary>
        /// Used to intialize PaintStation instance, so that GetActiveTask will be frame work Active Task
        /// </summary>
        public static void InitializePaintStation()
        {
            // Unlike Instance, this always replaces the singleton, even when one already exists.
            // The constructor also subscribes the new instance to ProjectObjectChanged.
            m_station?.Dispose();
            m_station = new PaintStation(Project.ActiveProject as Station);
        }

        #region property
        /// <summary>
        /// Gets the Active PaintTask based on the Station Project Object
        /// </summary>
        public PaintTask ActiveTask
        {
            get
            {
                // This is null when the framework's active task has no PaintTask. That happens
                // before LoadControllers has run for its controller.
                return this.GetPaintTask(this.stn.ActiveTask.UniqueId);
            }
        }

        /// <summary>
        /// Gets or sets ActiveTransformIndex.
        /// </summary>
        public int ActiveTransformIndex
        {
            get { return m_activeTransformIndex; }
            set { m_activeTransformIndex = value; }
        }

        /// <summary>
        /// Gets ChangedDictionary.
        /// </summary>
        public Dictionary<ProjectObject, ProjectObjectChangeType> ChangedDictionary
        {
            get
            {
                return this.changedDictionary;
            }
        }

        /// <summary>
        /// Gets Controllers.
        /// </summary>
        public PaintControllerCollection Controllers
        {
            get
            {
                return this.m_controllers;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsBrowserRefreshNeeded.
        /// </summary>
        public bool IsBrowserRefreshNeeded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsSprayFanDocumentsUpdated.
        /// </summary>
        public bool IsSprayFanDocumentsUpdated { get; set; }

        /// <summary>
        /// Gets a value indicating whether IsWorkobjectUpdateRequired.
        /// </summary>
        public bool IsWorkobjectUpdateRequired
        {
            get
            {
                return (bool)DRAVEVIO.Robotics.RobotStudio.Options.GetValue(
                    "RobotStudio", "Painting.Connection.UpdateWobjValues");
            }
        }

        /// <summary>
        /// Gets PpPreferences.
        /// </summary>
        public PaintPreferences PpPreferences
        {
            get
            {
                return this.ppPreferences;
            }
        }

        /// <summary>
        /// Gets Station.
        /// </summary>
        public Station Station
        {
            get
            {
                return this.stn;
            }
        }
        #endregion

        /// <summary>
        /// To check if atleast one RAPID controller connected and in Automode.
        /// </summary>
        /// <returns>True or False.</returns>
        public bool CheckAtleastOneRealControllerConnected()
        {
            var isAtleastOneRealControllerConnected = false;

            if (Controllers != null)
            {
                var controllerIsActive = from controller in Controllers
                where controller.PaintRemoteMachine != null
                select controller;

                isAtleastOneRealControllerConnected = controllerIsActive.Any();
            }

            return isAtleastOneRealControllerConnected;
        }

        /// <summary>
        /// Check for Controller Modification.
        /// </summary>
        /// <returns>True or False.</returns>
        public bool CheckControllerChanged()
        {
            // ActiveController is null when no active task is mapped to a loaded controller,
            // and the result is then false.
            var controller = Instance.ActiveController;

            return controller != null && controller.ChangedObject != null
                && (controller.ChangedObject.ProgramFiles.Count > 0
                    || (controller.ChangedObject.AliasFiles.Count > 0 || controller.ChangedObject.IndexFiles.Count > 0));
        }

        /// <summary>
        /// Check if any changes have been made in the RAPID Controller Station.
        /// </summary>
        public void CheckControllerComplete()
        {
            var station = StationHelper.GetStation();
            if (station == null)
            {
                return;
            }

            var removedControllers = false;
            var addedControllers = false;

            // Newly added controllers are loaded before the removal check.
            // CheckControllerStillValid can then judge the full, updated collection.
            foreach (var control in station.Irc5Controllers)
            {
                if (Controllers.GetControllerByRsCtrl(control) == null)
                {
                    // Controller has been added
                    addedControllers = true;
                    this.LoadController(control);
                }
            }

            removedControllers = this.Controllers.CheckControllerStillValid();

            // Updating UI if any changes have been done in RAPID Controller Station.Added or Removed.
            if ((addedControllers || removedControllers) && this.ControllerListChanged != null)
            {
                this.ControllerListChanged(this, null);
            }
        }

        /// <summary>
        /// Creates a new brush specification in the station spray pattern directory.
        /// </summary>
        /// <param name="fileName">.csv file of the brush specification</param>
        /// <param name="brushNumber">Number of the brush</param>
        public void CreateBrushSpecification(string fileName, decimal brushNumber)
        {
            var objPaintData = new PaintDataObject();
            objPaintData.CreateNewBrushSpecification(AppConfiguration.SprayPatternsStationNameDirectory, fileName, Convert.ToInt32(brushNumber));
        }

        /// <summary>
        /// Dispose the Paint Station Instance
        /// </summary>
        public void Dispose()
        {
            // The change handler is detached and the singleton reference is cleared. The next
            // Instance access builds a new PaintStation for the active project.
            ProjectObject.ProjectObjectChanged -= this.ProjectObject_ProjectObjectChanged;
            PaintStation.m_station = null;
        }

        /// <summary>
        /// Filter the Changed Objects
        /// </summary>
        public void FilterChangedObjects()
        {
            try
            {
                List<ProjectObject> processedObjectList = new BaseObjectCollection<ProjectObject>();
                if (Instance?.ChangedDictionary != null)
                {
                    // Objects to be dropped are gathered in processedObjectList and removed after
                    // the loop. Removing inside the foreach would invalidate the key enumerator.
                    foreach (var proObj in Instance.ChangedDictionary.Keys)
                    {
                        if (proObj != null)
                        {
                            var changeType = Instance.ChangedDictionary[proObj];

                            switch (changeType)
                            {
                                case ProjectObjectChangeType.Rename:

                                    if (proObj is RsRobTarget)
                                    {
                                        var robTarget = proObj as RsRobTarget;
                                        var moduleName = robTarget.ModuleName;

                                        // A renamed target with no parent, or whose parent is not
                                        // a task inside a controller, is considered detached. It
                                        // is dropped from the change set because it cannot be sent
                                        // to any controller.
                                        if (robTarget.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }
                                        }
                                        else
                                        {
                                            if (!(robTarget.Parent is RsTask task) || task.Parent == null)
                                            {
                                                if (!processedObjectList.Contains(proObj))
                                                {
                                                    processedObjectList.Add(proObj);
                                                }

                                                continue;
                                            }

                                            // A task whose parent is not an IRC5 controller is
                                            // skipped and stays in the dictionary. It will be
                                            // looked at again on the next filter pass.
                                            if (!(task.Parent is RsIrc5Controller ctrlRs)) continue;
                                            var changedController = Instance.Controllers.GetBaseObjectByID(ctrlRs.UniqueId);
                                            if (changedController == null || moduleName == null) continue;
                                            changedController.AddToDistributionObjects(ChangeType.EDIT, moduleName);

                                            // When the renamed target's module is no longer a
                                            // program of the first task, the module is removed
                                            // from ProgramFiles again. This undoes the EDIT mark
                                            // added just above, so a module that no longer exists
                                            // is not sent.
                                            var ctrlTask = changedController.Tasks.FirstOrDefault();
                                            var prgs = ctrlTask?.Programs.FirstOrDefault(p => p.Name == moduleName);

                                            if (ctrlTask == null || prgs != null) continue;
                                            changedController.ChangedObject.ProgramFiles.Remove(moduleName);
                                        }
                                    }

                                    break;
                                case ProjectObjectChangeType.ReferencesChanged:
                                    // An argument change is traced up the chain argument →
                                    // instruction → path procedure → task → controller. The first
                                    // broken link marks the object as detached and drops it. The
                                    // path's module is the one marked as edited.
                                    if (proObj is RsInstructionArgument)
                                    {
                                        if (proObj.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }
                                        }
                                        else
                                        {
                                            if (!(proObj.Parent is RsInstruction instruction) ||
                                                instruction.Parent == null)
                                            {
                                                if (!processedObjectList.Contains(proObj))
                                                {
                                                    processedObjectList.Add(proObj);
                                                }

                                                continue;
                                            }

                                            if (!(instruction.Parent is RsPathProcedure path) ||
                                                path.Parent == null)
                                            {
                                                if (!processedObjectList.Contains(proObj))
                                                {
                                                    processedObjectList.Add(proObj);
                                                }

                                                continue;
                                            }

                                            if (!(path.Parent is RsTask task) || task.Parent == null)
                                            {
                                                if (!processedObjectList.Contains(proObj))
                                                {
                                                    processedObjectList.Add(proObj);
                                                }

                                                continue;
                                            }

                                            if (!(task.Parent is RsIrc5Controller ctrlRs)) continue;
                                            var foundController = Instance.Controllers.GetBaseObjectByID(ctrlRs.UniqueId);
                                            if (foundController == null)
                                            {
                                                continue;
                                            }

                                            foundController.AddToDistributionObjects(ChangeType.EDIT, path.ModuleName);
                                        }
                                    }
                                    else if (proObj is RsPathProcedure)
                                    {
                                        var path = proObj as RsPathProcedure;
                                        var task = proObj.Parent as RsTask;

                                        if (task?.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }

                                            continue;
                                        }

                                        if (!(task.Parent is RsIrc5Controller ctrlRs)) continue;
                                        var foundController = Instance.Controllers.GetBaseObjectByID(ctrlRs.UniqueId);
                                        if (foundController == null)
                                        {
                                            continue;
                                        }

                                        foundController.AddToDistributionObjects(ChangeType.EDIT, path.ModuleName);
                                    }
                                    else if (proObj is RsRobTarget)
                                    {
                                        var robTarget = proObj as RsRobTarget;
                                        var task = proObj.Parent as RsTask;
                                        if (task?.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }

                                            continue;
                                        }

                                        if (!(task.Parent is RsIrc5Controller ctrlRs)) continue;
                                        var foundController = Instance.Controllers.GetBaseObjectByID(ctrlRs.UniqueId);
                                        if (foundController == null)
                                        {
                                            continue;
                                        }

                                        foundController.AddToDistributionObjects(ChangeType.EDIT, robTarget.ModuleName);
                                    }
                                    else if (proObj is RsJointTarget)
                                    {
                                        var jointTarget = proObj as RsJointTarget;
                                        var task = proObj.Parent as RsTask;
                                        if (task?.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }

                                            continue;
                                        }

                                        if (!(task.Parent is RsIrc5Controller ctrlRs)) continue;
                                        var foundController = Instance.Controllers.GetBaseObjectByID(ctrlRs.UniqueId);
                                        if (foundController == null)
                                        {
                                            continue;
                                        }

                                        foundController.AddToDistributionObjects(ChangeType.EDIT, jointTarget.ModuleName);
                                    }

                                    break;

                                case ProjectObjectChangeType.ValueChanged:
                                    // ValueChanged has no continue after a drop. Entries that are
                                    // kept remain in the dictionary after they have been marked,
                                    // so repeated calls mark the same module again.
                                    if (proObj is RsPathProcedure)
                                    {
                                        var path = proObj as RsPathProcedure;
                                        var task = proObj.Parent as RsTask;
                                        if (task?.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }
                                        }
                                        else
                                        {
                                            if (!(task.Parent is RsIrc5Controller rs)) continue;
                                            var correspondingCtrl = Instance.Controllers.GetBaseObjectByID(rs.UniqueId);
                                            correspondingCtrl?.AddToDistributionObjects(ChangeType.EDIT, path.ModuleName);
                                        }
                                    }
                                    else if (proObj is RsRobTarget)
                                    {
                                        var target = proObj as RsRobTarget;
                                        var task = proObj.Parent as RsTask;
                                        if (task?.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }
                                        }
                                        else
                                        {
                                            if (!(task.Parent is RsIrc5Controller contrl)) continue;
                                            var correspondingCtrl = Instance.Controllers.GetBaseObjectByID(contrl.UniqueId);
                                            correspondingCtrl?.AddToDistributionObjects(ChangeType.EDIT, target.ModuleName);
                                        }
                                    }
                                    else if (proObj is RsJointTarget)
                                    {
                                        var jtarget = proObj as RsJointTarget;
                                        var task = proObj.Parent as RsTask;
                                        if (task?.Parent == null)
                                        {
                                            if (!processedObjectList.Contains(proObj))
                                            {
                                                processedObjectList.Add(proObj);
                                            }
                                        }
                                        else
                                        {
                                            if (!(task.Parent is RsIrc5Controller contrl)) continue;
                                            var correspondingCtrl = Instance.Controllers.GetBaseObjectByID(contrl.UniqueId);
                                            correspondingCtrl?.AddToDistributionObjects(ChangeType.EDIT, jtarget.ModuleName);
                                        }
                                    }

                                    break;
                            }
                        }
                    }

                    // Only entries judged detached are removed. Entries that were marked for
                    // distribution stay in ChangedDictionary.
                    foreach (var obj in processedObjectList.Where(pObj => Instance.ChangedDictionary.ContainsKey(pObj)))
                    {
                        Instance.ChangedDictionary.Remove(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Gets all motion Paint Tasks from all the IRC5 Controllers
        /// </summary>
        /// <returns>PaintTaskCollection</returns>
        public PaintTaskCollection GetAllMotionTasks()
        {
            var paintTasks = new PaintTaskCollection();
            foreach (var ctrl in m_controllers)
            {
                paintTasks.AddRange(ctrl.Tasks);
            }

            return paintTasks;
        }

        /// <summary>
        /// Gets all Paint Tasks from all the IRC5 Controllers
        /// </summary>
        /// <returns>PaintTaskCollection</returns>
        public PaintTaskCollection GetAllTasks()
        {
            var paintTasks = new PaintTaskCollection();
            foreach (var ctrl in m_controllers)
            {
                paintTasks.AddRange(ctrl.Tasks);
            }

            return paintTasks;
        }

        /// <summary>
        /// Gets all Work objects from all the Controllers
        /// </summary>
        /// <returns>Collection RsWorkObjects</returns>
        public List<RsWorkObject> GetAllWorkObjects()
        {
            var allWobjs = new List<RsWorkObject>();
            try
            {
                foreach (var controller in Controllers)
                {
                    foreach (var paintTask in controller.Tasks)
                    {
                        // The type of the active work object is used to find every work object
                        // declaration in the task. Each declaration is cast to RsWorkObject.
                        var dataDecls = paintTask.Task.FindDataDeclarationsByType(paintTask.Task.ActiveWorkObject.GetType());
                        var ctrlActiveWobj = new RsWorkObject();
                        if (dataDecls != null)
                        {
                            for (var i = 0; i < dataDecls.Length; i++)
                            {
                                // Ignoring the "wobj0" wobj.
                                if (dataDecls[i].Name == "wobj0")
                                {
                                    continue;
                                }

                                ctrlActiveWobj = (RsWorkObject)dataDecls[i];
                                if (!allWobjs.Contains(ctrlActiveWobj))
                                {
                                    allWobjs.Add(ctrlActiveWobj);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return allWobjs;
            }

            return allWobjs;
        }

        /// <summary>
        /// Gets all Work objects from all the Controllers
        /// </summary>
        /// <returns>Collection RsWorkObjects</returns>
        public List<RsWorkObject> GetAllWorkObjects(Dictionary<string, string> workobjectNames)
        {
            var allWobjs = new List<RsWorkObject>();
            try
            {
                foreach (var controller in Controllers)
                {
                    foreach (var paintTask in controller.Tasks)
                    {
                        var dataDecls = paintTask.Task.FindDataDeclarationsByType(paintTask.Task.ActiveWorkObject.GetType());
                        var ctrlActiveWobj = new RsWorkObject();
                        if (dataDecls != null)
                        {
                            for (var i = 0; i < dataDecls.Length; i++)
                            {
                                // workobjectNames maps a controller name to a work object name. A
                                // declaration is kept only when its name is the value for this
                                // controller's key.
                                foreach (var name in workobjectNames.Keys)
                                {
                                    if (workobjectNames[name] == dataDecls[i].Name && controller.Name == name)
                                    {
                                        // Ignoring the "wobj0" wobj.
                                        if (dataDecls[i].Name != "wobj0")
                                        {
                                            ctrlActiveWobj = (RsWorkObject)dataDecls[i];
                                            if (!allWobjs.Contains(ctrlActiveWobj))
                                            {
                                                allWobjs.Add(ctrlActiveWobj);
                                            }
                                        }

                                        // The first matching key ends the search for this
                                        // declaration, including when that match is "wobj0".
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return allWobjs;
            }

            return allWobjs;
        }

        /// <summary>
        /// To Read the values from the .csv file and send that to the GUI
        /// </summary>
        /// <param name="fileName">file to be read</param>
        /// <param name="colorCollection">Color collection</param>
        /// <returns>
        /// BrushData type values
        /// </returns>
        public List<BrushData> GetBrushSpecificationValues(string fileName, BrushColorCollection colorCollection)
        {
            return Helper.GetBrushSpecificationValues(AppConfiguration.SprayPatternsStationNameDirectory, fileName, colorCollection);
        }

        /// <summary>
        /// method to retrieve available brush specification
        /// </summary>
        /// <param name="docID">station docID</param>
        /// <returns>
        /// The string arry of filenames
        /// </returns>
        public string[] GetExistingSprayPatterns(string docID)
        {
            // A .csv station document with id docID is copied to the spray pattern folder only if
            // no file of that name is there already. An existing local file always wins.
            foreach (var document in this.Station.Documents)
            {
                if (document.Type == ProjectDocumentType.File)
                {
                    if (document.UniqueId.Equals(docID) && Path.GetExtension(document.Name).Equals(".csv"))
                    {
                        var tempDocPath = Path.Combine(AppConfiguration.SprayPatternsStationNameDirectory, document.Name);
                        if (!File.Exists(tempDocPath))
                        {
                            File.WriteAllBytes(tempDocPath, document.GetData());
                        }
                    }
                }
            }

            var objPaintData = new PaintDataObject();
            return objPaintData.GetExistingBrushSpecifications(AppConfiguration.SprayPatternsStationNameDirectory);
        }

        /// <summary>
        /// Get PaintController for the corresponding RAPID Controller
        /// </summary>
        /// <param name="id">RAPID Controller Uniqueid</param>
        /// <returns>Paint Controller</returns>
        public PaintController GetPaintController(string id)
        {
            return Controllers.FirstOrDefault(cont => cont.ID == id);
        }

        /// <summary>
        /// Refreshes the controller's online status
        /// </summary>
        public void RefreshLinkController()
        {
            foreach (var controller in this.Controllers)
            {
                controller.GetLinkedOnlineController();
            }
        }

        /// <summary>
        /// Gets the Paint Task with the matching ID/UniqueID
        /// </summary>
        /// <param name="id">ID/UniqueID of Paint Task</param>
        /// <returns>Paint Task with the matching ID/UniqueID; null if no match is found</returns>
        public PaintTask GetPaintTask(string id)
        {
            foreach (var controller in m_controllers)
            {
                foreach (var task in controller.Tasks)
                {
                    if (task.ID == id)
                    {
                        return task;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Read JobQueue nad initializes JobQueue
        /// </summary>
        public void InitializeJobQueue()
        {
            this.Controllers.ForEach(
                controller =>
                {
                    // Reading the job queue if controller is online and task is created
                    if (controller.Irc5Controller.SystemState == SystemState.VirtualController)
                    {
                        // The entry point is reset only while simulation is not running. This is
                        // only for virtual controllers, and the first task must exist or First
                        // throws.
                        if (Simulator.State != SimulationState.Running)
                        {
                            controller.Tasks.First().Task.EntryPoint = "main";
                        }

                        controller.InitializeJobQueue();
                    }
                });
        }

        /// <summary>
        /// Jogs the conveyor to the position recorded for the target.
        /// </summary>
        /// <param name="target">Target on the conveyor work object</param>
        /// <param name="jointValues">Recorded joint values, or null</param>
        public void JogConveyor(RsTarget target, out double[] jointValues)
        {
            jointValues = null;
            // The target is taken to sit two levels under its controller, task then controller.
            // That shape is needed for the id to resolve.
            var controllerId = target.Parent.Parent.UniqueId;
            var controller = Instance.Controllers.GetBaseObjectByID(controllerId);
            if (controller == null)
            {
                return;
            }

            if (controller.ConveyorData == null)
            {
                controller.GetConveyorRecordsForController();
            }

            // The conveyor is found by exact runtime type name "Conveyor". A derived type with
            // another name is not found.
            var  station = Instance.Station.GraphicComponents.FirstOrDefault(mu => mu.GetType().Name.Equals("Conveyor")) as Conveyor;

            if (station == null || station.Layout.ObjectSource.ConveyorObjectsPrototypesReadonly.Count == 0)
            {
                return;
            }

            // Only targets on a work object moved by mechanical unit "CNV1" are jogged. Any other
            // unit leaves jointValues null.
            if (controller.ConveyorData == null || !target.WorkObject.UserFrameMechanicalUnit.Equals("CNV1"))
            {
                return;
            }

            foreach (var conveyorInfo in controller.ConveyorData.ProgramInfo)
            {
                // A record matches on controller id, module name and target name together. The
                // first program info holding such a record wins.
                var posRecord = conveyorInfo.ConveyorPosRecords.FirstOrDefault(
                    cnvRecord =>
                    cnvRecord.ControllerUniqueID == controllerId && cnvRecord.ModuleName == target.RobTarget.ModuleName
                    && cnvRecord.TargetName == target.Name);
                if (posRecord != null)
                {
                    var conveyorObject = Helper.ResetConveyorObject(station);

                    // Attached work objects are detached from the end by index, because
                    // DetachWorkObject changes the collection.
                    for (var count = conveyorObject.AttachedWorkObjects.Count - 1; count >= 0; count--)
                    {
                        var workObject = conveyorObject.AttachedWorkObjects[count];

                        conveyorObject.DetachWorkObject(workObject);
                    }

                    conveyorObject.AttachWorkObject(target.WorkObject);

                    // When the conveyor already stands at the recorded distance, the jog is
                    // skipped and jointValues stays null. The target work object is still
                    // attached.
                    if (station.Layout.Conveyor.TravelDistance == posRecord.CnvAbsValue)
                    {
                        break;
                    }

                    station.Layout.JogObjectTo(conveyorObject, posRecord.CnvAbsValue);
                    jointValues = posRecord.JointValues;
                    break;
                }
            }
        }

        /// <summary>
        /// TaskListLoader loads the RAPID Controller and associated Tasks
        /// </summary>
        public void LoadControllers()
        {
            foreach (var control in stn.Irc5Controllers)
            {
                this.LoadController(control);
            }
        }

        /// <summary>
        /// Sets the first Task in the first Paint Controller as the active Task
        ///  defaults to the first Paint Task available from the Main Paint Controller
        /// </summary>
        public void SetDefaultActiveTask()
        {
            var controller = Instance.Controllers.FirstOrDefault();
            var task = controller?.Tasks.FirstOrDefault();

            task?.SetActiveTask();
        }

        /// <summary>
        /// Remove Controller
        /// </summary>
        /// <param name="controllerId">Controller Id</param>
        public void RemoveController(string controllerId)
        {
            var toRemove = this.GetPaintController(controllerId);
            if (toRemove == null)
            {
                return;
            }

            m_controllers.Remove(toRemove);

            var controllerMapping = ControllerCollection.FirstOrDefault(x => x.VcUniqueID == controllerId);

            if (controllerMapping == null) return;
            ControllerCollection.Remove(controllerMapping);
        }

        /// <summary>
        /// Add Controller Control
        /// </summary>
        /// <param name="controller">Controller</param>
        public void AddController(RsIrc5Controller controller)
        {
            this.LoadController(controller);
        }

        /// <summary>
        /// Load Paint Templates
        /// </summary>
        public void LoadPaintTemplates()
        {
            // Reading XML from station attributes and then deserializing xml
            var objDeserializeFromXML = new XmlObjectSerialization();
            // Stored preferences always take precedence. Without them, one default template is
            // created and stored. That happens only when the in-memory preferences have no
            // templates.
            if (stn.Attributes.ContainsAttributeKey("Preferences"))
            {
                var strXmlData = stn.Attributes["Preferences"].ToString();
                this.ppPreferences = objDeserializeFromXML.DeserializeObject(strXmlData);
            }
            else
            {
                if (this.ppPreferences == null)
                {
                    this.ppPreferences = new PaintPreferences();
                }

                if (this.ppPreferences.Templates.Count == 0)
                {
                    // Attribute doesn't contain Preferences key
                    var objTemplate = new PaintTemplate();
                    this.ppPreferences.Templates.Clear();
                    this.ppPreferences.Templates.PaintTemplatesList.Add(objTemplate);
                    var serializedPaintPreferencesXmlObj = objDeserializeFromXML.SerializeObject(this.ppPreferences);

                    if (serializedPaintPreferencesXmlObj != null)
                    {
                        stn.Attributes.Add("Preferences", serializedPaintPreferencesXmlObj);
                    }
                }
            }
        }

        /// <summary>
        /// Validate controller data.
        /// This method is used to create the Programs,ConveyorData,DistributionData,EventMessages
        /// </summary>
        public void ValidateData()
        {
            foreach (var controller in this.Controllers)
            {
                controller.ValidateAndCreateData();
            }
        }

        /// <summary>
        /// Mirror Program named with last character as 'i' (excluding extension) to a new RAPID Program with last character 'o' (excluding extension)
        /// </summary>
        /// <param name="distributionService">Distribution Service of RMM controller SDK</param>
        /// <param name="sourceFile">The fully qualified pathname of the source file.</param>
        /// <param name="destinationFile">The fully qualified pathname of the destination file.</param>
        public void MirrorProgram(RemoteDistributionServices distributionService, string sourceFile, string destinationFile)
        {
            var objPaintDataObject = new PaintDataObject();
            // The reader is read to the end, then its BaseStream is rewound before it is passed
            // on. Both streams are disposed here.
            using (var srcStream = new StreamReader(sourceFile, Encoding.GetEncoding(1252)))
            {
                srcStream.ReadToEnd();
                srcStream.BaseStream.Position = 0;
                System.IO.Stream paintDataStream = distributionService.MirrorProgram(srcStream.BaseStream);
                using (FileStream objFileStream = new FileStream(destinationFile, FileMode.Create, FileAccess.Write))
                {
                    objPaintDataObject.ReadWriteStream(paintDataStream, objFileStream);
                }
            }
        }

        /// <summary>
        /// To Save the Controller Changed Content to File System
        /// </summary>
        /// <param name="controller">Robot Controller</param>
        /// <param name="moduleName">Module that has been changed in the simulation</param>
        public void SaveToFileSystem(PaintController controller, string moduleName)
        {
            if (!Directory.Exists(AppConfiguration.TempDirectory))
            {
                Directory.CreateDirectory(AppConfiguration.TempDirectory);
            }

            var synchronize = new Synchronize();
            synchronize.CopyPrograms2ProgramsFolder(controller, moduleName);
        }

        /// <summary>
        /// PP copies over all changes to physical RAPID program and Vars files
        /// </summary>
        public async Task SaveToRapid()
        {
            try
            {
                foreach (var controller in Instance.Controllers)
                {
                    var moduleList = new List<string>();
                    //Pushing to Rapid server 
                    if (controller.ChangedObject.ProgramFiles.Count > 0)
                    {
                        foreach (var programKey in controller.ChangedObject.ProgramFiles.Keys)
                        {
                            if (!moduleList.Contains(programKey))
                            {
                                moduleList.Add(programKey);
                            }

                            var filePath = Path.Combine(controller.ProgramsDirectory,
                                                programKey + ".mod");
                            if (File.Exists(filePath))
                            {
                                // Every changed module of every controller is pushed through the
                                // first task, one module at a time. Files missing from
                                // ProgramsDirectory are skipped without a message.
                                await
                                    controller.Tasks[0].Task.SynchronizeModuleFileAsync(
                                        filePath,
                                        SyncDirection.ToController,
                                        new List<string>());
                            }
                        }

                        // controllerModuleNames is never initialised in the shown code, so this
                        // call needs it to be assigned beforehand. A controller is added only
                        // once. A later call does not add new module names to an existing entry.
                        if (!this.controllerModuleNames.ContainsKey(controller))
                        {
                            controllerModuleNames.Add(controller, moduleList);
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
        /// PP copies over all changes to physical RAPID program and Vars files
        /// </summary>
        /// <returns>RapidSync operation result.</returns>
        public async Task<RapidSyncResult> SaveToRapid(string moduleName, PaintController controller)
        {
            // This stays null when nothing matches moduleName, when ProgramFiles is empty, or when
            // an exception is logged. Callers must handle a null result.
            RapidSyncResult result = null;
            try
            {
                // Pushing to Rapid server
                if (controller.ChangedObject.ProgramFiles.Count > 0)
                {
                    // The keys are walked from the end by index, so the loop keeps working if
                    // ProgramFiles changes during an await. Only the key equal to moduleName is
                    // acted on; every other changed module is skipped.
                    for (var index = controller.ChangedObject.ProgramFiles.Keys.Count - 1; index >= 0; index--)
                    {
                        var programKey = controller.ChangedObject.ProgramFiles.Keys.ElementAt(index);
                        if (programKey != moduleName)
                        {
                          continue;
                        }

                        var filePath = Path.Combine(controller.ProgramsDirectory,
                                                    programKey + ".mod");
                        // A missing module file gets a minimal two-line skeleton. For a module
                        // called "Foo" that is "MODULE Foo" then "ENDMODULE". Because of this, the
                        // File.Exists check below always passes for this key.
                        if (!File.Exists(filePath))
                        {
                            using (var sw = new StreamWriter(filePath, true, Encoding.UTF8))
                            {
                                sw.WriteLine("MODULE {0}", programKey);
                                sw.WriteLine("ENDMODULE");
                                sw.Close();
                            }
                        }

                        // When a renamed module is restored, its content is merged back from the renamed file.
                        if (File.Exists(filePath))
                        {
                            // RenamedModules maps a module name to the name it was renamed to. The
                            // content of that renamed file is appended into this module's file and
                            // the renamed file is deleted. The mapping entry is removed even when
                            // the renamed file is already gone.
                            if (controller.RenamedModules.ContainsKey(programKey))
                            {
                                var renamedValue = controller.RenamedModules[programKey];
                                if (!string.IsNullOrEmpty(renamedValue))
                                {
                                    // The mapping file is updated only for a non-empty renamed
                                    // value. The file lookup below still runs with an empty value,
                                    // giving the path of a file named just ".mod".
                                    controller.UpdateMappingFile(renamedValue, programKey);
                                }

                                var tempfilePath = Path.Combine(controller.ProgramsDirectory,
                                    renamedValue + ".mod");
                                if (File.Exists(tempfilePath))
                                {
                                    var contents = Helper.GetModuleContentFromFile(tempfilePath);

                                    // copy for Paint_Active and Paint_Records
                                    Helper.InsertLinesInFile(filePath, contents);
                                    File.Delete(tempfilePath);

                                    // Remove the renamed module from the changed program files of the distribution object.
                                    if (controller.DistributionObject != null &&
                                        controller.DistributionObject.ChangedFiles != null &&
                                        controller.DistributionObject.ChangedFiles.ProgramFiles.ContainsKey(renamedValue))
                                    {
                                        // After the merge the renamed module's file no longer
                                        // exists. Its pending change entry is dropped here so
                                        // distribution does not try to send a module that is gone.
                                        controller.DistributionObject.ChangedFiles.ProgramFiles.Remove(renamedValue);
                                    }
                                }

                                controller.RenamedModules.Remove(programKey);
                            }

                            // Set the return value due to we need use the sync result later.
                            result = await SyncPath(controller, filePath, moduleName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }

            return result;
        }

        /// <summary>
        /// Synchronizes module in RAPID task.
        /// </summary>
        /// <param name="controller">The PaintController instance.</param>
        /// <param name="path">Path to module (.mod) file.</param>
        /// <param name="moduleName">Name of module.</param>
        /// <param name="syncDirection">Direction of synchronization. Default: ToController.</param>
        /// <returns>RapidSync operation result.</returns>
        public async Task<RapidSyncResult> SyncPath(
            PaintController controller, string path, string moduleName, SyncDirection syncDirection = SyncDirection.ToController)
        {
            // Pre-Synchronize module-specific data.
            await SyncDataIfNeed(controller.Tasks[0], moduleName);

            RapidSyncResult rapidData = null;
            // Both attempts run through this method, so the first attempt's exception is captured
            // here instead of being thrown. It only matters as a retry signal and is never
            // rethrown.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo capturedException = null;
            // Try first time to synchronize module with task.
            try
            {
                rapidData =
                    await
                        controller.Tasks[0].Task.SynchronizeModuleFileAsync(
                            path, syncDirection, new List<string>());
            }
            catch (Exception ex)
            {
                capturedException = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
            }

            try
            {
                // Check if the operation was not sucessful.
                if (capturedException != null || rapidData == null || !rapidData.Success)
                {
                    // Synchronize all tool data.
                    await SyncToolData(controller);
                    // Synchronize all work object data.
                    await SyncWorkObjectData(controller);
                    // Try second time to synchronize module with task.
                    // In case of failure of second attempt nothing will be send to FCB.
                    return
                        await
                            controller.Tasks[0].Task.SynchronizeModuleFileAsync(
                                path, syncDirection, new List<string>());
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            // This point is reached when the first attempt succeeded or the retry threw. In the
            // retry-threw case rapidData holds the failed first result or null.
            return rapidData;
        }

        /// <summary>
        /// Synchronize module-specific data according targets that are present in module's paths.
        /// </summary>
        /// <param name="task">The PaintTask instance.</param>
        /// <param name="moduleName">Name of module.</param>
        private async Task SyncDataIfNeed(PaintTask task, string moduleName)
        {
            // Targets stored in a different module than moduleName are pushed to the controller on
            // their own before the module sync. The module refers to them but does not contain
            // them.
            var paths = task.GetPathsBasedOnModuleNameInTask(moduleName);
            foreach (var item in paths)
            {
                foreach (var mInstr in item.Instructions)
                {
                    var moveInstruction = mInstr as RsMoveInstruction;
                    if (moveInstruction == null)
                    {
                        continue;
                    }

                    var target = Helper.GetTargetByInstruction(moveInstruction);
                    // The order of the checks matters if RsJointTarget or RsRobTarget derive from
                    // RsTarget. RsTarget is checked last, and its module and name come from its
                    // RobTarget.
                    if (target is RsJointTarget)
                    {
                        var jtg = target as RsJointTarget;
                        if (jtg.ModuleName != moduleName)
                        {
                            // The data path has the form "Module/Name". A target "p10" in module
                            // "Tgts" becomes "Tgts/p10".
                            await
                                task.Task.SyncDataAsync(jtg.ModuleName + "/" + jtg.Name, SyncDirection.ToController, new List<SyncLogMessage>());
                        }
                    }
                    else if (target is RsRobTarget)
                    {
                        var rtg = target as RsRobTarget;
                        if (rtg.ModuleName != moduleName)
                        {
                            await
                                task.Task.SyncDataAsync(
                                    rtg.ModuleName + "/" + rtg.Name, SyncDirection.ToController, new List<SyncLogMessage>());
                        }
                    }
                    else if (target is RsTarget)
                    {
                        var rtg = target as RsTarget;
                        if (rtg.RobTarget.ModuleName != moduleName)
                        {
                            await
                                task.Task.SyncDataAsync(
                                    rtg.RobTarget.ModuleName + "/" + rtg.RobTarget.Name,
                                    SyncDirection.ToController, new List<SyncLogMessage>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Synchronize work objects data.
        /// </summary>
        /// <param name="controller">The PaintController instance.</param>
        internal async Task SyncWorkObjectData(PaintController controller)
        {
            var task = controller.Tasks.FirstOrDefault();
            if (task != null)
            {
                var wobjs = task.GetTaskWobjs();
                foreach (var wobj in wobjs)
                {
                    // Work objects with no module name cannot be addressed as "Module/Name", so
                    // they are skipped. Built-in data usually has no module name.
                    if (!string.IsNullOrEmpty(wobj.ModuleName))
                    {
                        await task.Task.SyncDataAsync(
                            wobj.ModuleName + "/" + wobj.Name, 
                            SyncDirection.ToController, new List<SyncLogMessage>());
                    }
                }
            }
        }

        /// <summary>
        /// Synchronize tool data.
        /// </summary>
        /// <param name="controller">The PaintController instance.</param>
        internal async Task SyncToolData(PaintController controller)
        {
            var task = controller.Tasks.FirstOrDefault();
            if (task != null)
            {
                var tools = task.GetTaskToolData();
                foreach (var tool in tools)
                {
                    if (!string.IsNullOrEmpty(tool.ModuleName))
                    {
                        await task.Task.SyncDataAsync(
                            tool.ModuleName + "/" + tool.Name, 
                            SyncDirection.ToController, new List<SyncLogMessage>());
                    }
                }
            }
        }

        /// <summary>
        /// set active object for manipulation.
        /// </summary>
        /// <param name="controlID">passing id of button which is clicked.</param>
        public void SetActiveTransformIndex(string controlID)
        {
            // An unknown controlID leaves the index unchanged. Values 0 to 4 match Local, Global,
            // Wobj, Tool and UCS, and 1, Global, is the starting value.
            switch (controlID)
            {
                case "ViewFreehandRefLocal":
                    m_activeTransformIndex = 0;
                    break;
                case "ViewFreehandRefGlobal":
                    m_activeTransformIndex = 1;
                    break;
                case "ViewFreehandRefWobj":
                    m_activeTransformIndex = 2;
                    break;
                case "ViewFreehandRefTool":
                    m_activeTransformIndex = 3;
                    break;
                case "ViewFreehandRefUCS":
                    m_activeTransformIndex = 4;
                    break;
            }
        }

        /// <summary>
        /// Update the PAINTinStudio with the new Version of the file from Simulation Env.
        /// </summary>
        /// <param name="modifiedFiles">
        /// Parameter modifiedFiles - list of modifed files ina controller.
        /// </param>
        /// <param name="findProgram">Flag for finding program in active task based on program name.</param>
        /// <returns>Task of the update operation</returns>
        public async Task UpdatePrograms(List<ProgramInfo> modifiedFiles, bool findProgram)
        {
            foreach (var programs in modifiedFiles)
            {
                // check for PaintTask associated with the program
                var paintTask = programs.Controller.Tasks.FirstOrDefault();
                if (paintTask != null)
                {
                    if (findProgram)
                    {
                        // With findProgram, only programs already known to the first task are
                        // refreshed. The name match ignores case.
                        if (paintTask.Programs.FirstOrDefault(
                            p => string.Equals(p.Name, programs.Name, StringComparison.InvariantCultureIgnoreCase))
                                    != null)
                        {
                            await this.UpdateGraphics(paintTask, programs);
                       }
                    }
                    else
                    {
                        await UpdateGraphics(paintTask, programs);
                    }
                }
            }
        }

        /// <summary>
        /// Method to initialise the variables when a new instance of PaintStation class is created
        /// </summary>
        private void InitSettings()
        {
            if (this.stn != null)
            {
                this.Name = this.stn.Name;
            }

            if (string.IsNullOrEmpty(this.Name))
            {
                // The fallback name is used when the station has no name or is null.
                this.Name = "Station0";
            }
        }

        /// <summary>
        /// Loads the RAPID Controller and the associated Paint Tasks
        /// </summary>
        /// <param name="rsCtrl">RAPID Controller</param>
        private void LoadController(RsIrc5Controller rsCtrl)
        {
            var controller = new PaintController(rsCtrl);
            m_controllers.Add(controller);
            // The RobotStudio-side collection and the mapping list grow together here.
            // RemoveController undoes both.
            ControllerCollection.Add(controller.controllerMappingInfo);
        }

        /// <summary>
        /// Event Handler - ProjectObject_ProjectObjectChanged
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void ProjectObject_ProjectObjectChanged(object sender, ProjectObjectChangedEventArgs e)
        {
            if (e.ChangedObject is Station || e.ChangedObject is RsTask || e.ChangedObject is RsPathProcedure)
            {
                this.IsBrowserRefreshNeeded = true;
            }

            // Any changed document may be a spray fan document.
            if (e.ChangedObject is ProjectDocument)
            {
                this.IsSprayFanDocumentsUpdated = true;
            }
        }

        /// <summary>
        /// To check if controller is in Automode.
        /// </summary>
        /// <returns>Boolean indicating whether all controllers are in Auto Mode.</returns>
        public bool CheckControllerAutoMode()
        {
            string controlsName = null;
            if (!Instance.Controllers.IsAllControllerInAutoMode(out controlsName))
            {
                UIHelper.ShowPPPMessageBox(String.Format(@"Controller not in Auto mode"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                UIHelper.GetCmdBarControlPanel().Execute();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forces all controllers to auto mode.
        /// </summary>
        public void ForceAllControllersToAutoMode()
        {
            m_controllers.ForceAllToAutoMode(false);
        }

        /// <summary>
        /// To move Robots to Home def position
        /// </summary>
        public void ForceAllRobotsToHome()
        {
            PaintTaskCollection paintTasks = this.GetAllMotionTasks();

            if (paintTasks.Count == 0)
            {
                return;
            }

            foreach (PaintTask myPaintTask in paintTasks)
            {
                try
                {
                    double[] target = myPaintTask.Task.Mechanism.GetHomePosition();
                    double[] actual = myPaintTask.Task.Mechanism.GetJointValues();

                    bool atHome = true;

                    // The mechanism counts as home when every home joint equals the current value
                    // within MathHelper tolerance. If the actual array is shorter this throws, and
                    // the empty catch below swallows it.
                    for (int i = 0; i < target.Length; i++)
                    {
                        var actualValue = actual[i];
                        var targetValue = target[i];

                        if (!MathHelper.EqualValues(actualValue, targetValue))
                        {
                            atHome = false;
                            break;
                        }
                    }

                    if (!atHome)
                    {
                        myPaintTask.Task.JumpHome();
                        // Graphics need a manual refresh after jumping home.
                        GraphicControl.UpdateAll();    
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Saves the Station by creating new station or by using existing one.
        /// </summary>
        /// <returns>Boolean value representing if the station is saved.</returns>
        public bool SaveStation()
        {
            var station = StationHelper.GetStation();

            var isSaveSuccess = false;

            // For an unnamed station the save path is built from the station's unique id in the
            // user stations folder.
            if (station.Name == string.Empty)
            {
                if (System.Windows.Forms.MessageBox.Show("Save the Station, Click on OK to Continue.", "Paintintg PowerPac", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                {
                    station.SaveAs(Path.Combine(AppConfiguration.UserStationsDirectory, station.UniqueId + ".rsstn"));
                    isSaveSuccess = true;
                }
            }
            else
            {
                station.Save();
                isSaveSuccess = true;
            }

            return isSaveSuccess;
        }

        /// <summary>
        /// To check and add controller to simulation scenarios.
        /// </summary>
        private bool CheckAddControllerToSimulationScenarios()
        {
            Station station = StationHelper.GetStation();

            if (station == null)
            {
                return false;
            }

            // Add controllers to sim scenarios.
            foreach (SimulationConfiguration simulationConfiguration in station.SimulationConfigurations)
            {
                foreach (PaintController controller in Instance.Controllers)
                {
                    if (!simulationConfiguration.SimulatedObjects.Contains(controller.Irc5Controller))
                    {
                        simulationConfiguration.SimulatedObjects.Add(controller.Irc5Controller);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// To check and remove controller from simulation scenarios.
        /// </summary>
        private void RemoveControllerFromSimulationScenarios()
        {
            Station station = StationHelper.GetStation();

            if (station == null)
            {
                return;
            }

            foreach (SimulationConfiguration simulationConfiguration in station.SimulationConfigurations)
            {
                // The loop goes backwards because Remove shifts later items. Every IRC5 controller
                // is removed, not only paint controllers.
                for (int i = simulationConfiguration.SimulatedObjects.Count - 1; i >= 0; i--)
                {
                    ProjectObject simulatedObject = simulationConfiguration.SimulatedObjects[i];

                    if (simulatedObject is RsIrc5Controller)
                    {
                        simulationConfiguration.SimulatedObjects.Remove(simulatedObject);

                        var log = string.Format(@"Removed controller: {0} from RobotStudio simulation scenario {1}", simulatedObject.Name, simulationConfiguration.Name);

                        Helper.OutputLog(LogMessageSeverity.Warning, log);
                    }
                }
            }
        }

        /// <summary>
        /// To Update the Graphics.
        /// </summary>
        /// <param name="paintTask">Passing Paint Task.</param>
        /// <param name="programs">program info.</param>
        private async Task UpdateGraphics(PaintTask paintTask, ProgramInfo programs)
        {
            // If the program has to be synchronized, the PP mark the controller's changed object as dirty,
            // and then synchronized the path between station module and virtual controller module.
            var syncResult = await paintTask.SyncToStationAsync(programs.ModulePath, new List<string>());
            // On success the program is marked as edited for distribution. On failure the dirty
            // flag is cleared only when no program files are pending.
            if (syncResult.Success)
            {
                programs.Controller.AddToDistributionObjects(ChangeType.EDIT, programs.Name);
            }
            else
            {
                // Don't set the controller to dirty, it can be handled in PP_UAS by refresh file system operation
                if (programs.Controller.ChangedObject.ProgramFiles.Count <= 0)
                {
                    // So undo can be handled in PP_UAS, here if the changedobject do not contain program file's info,
                    // PP must sent an refresh message for the program file
                    // refresh operation is handled in PP_UAS, the file info will be get from remote controller by file system
                    if (programs.Controller.IsDirty)
                    {
                        programs.Controller.IsDirty = false;
                    }
                }

                Helper.OutputLog(LogMessageSeverity.Error, programs.Controller.Name, 
                    string.Format(syncResult?.LogMessages[0].StringArguments[1], programs.Name));
            }
        }

        /// <summary>
        /// To Populate ProgramMapping, neccessary to populate the studio ProgramMapping.fcb.
        /// </summary>
        /// <returns>ProgramMapping collection.</returns>
        public List<Program> PopulatePrograms()
        {
            var programTableCollection = new List<Program>();

            foreach (var controller in Instance.Controllers)
            {
                foreach (var program in controller.ControllerPrograms)
                {
                    // For programs sharing a number across controllers with different names, one
                    // merged name is built through FormatString. The first program's object is
                    // changed in place.
                    if (programTableCollection.Exists(pgm => pgm.Number == program.Number))
                    {
                        if (programTableCollection.First(pgm => pgm.Number == program.Number).Name != program.Name)
                        {
                            var tmpProgram = programTableCollection.FirstOrDefault(x => x.Number == program.Number);
                            if (tmpProgram != null)
                            {
                                tmpProgram.Name = FormatString(tmpProgram.Name, program.Name);
                            }
                        }
                    }
                    else
                    {
                        programTableCollection.Add(program);
                    }
                }
            }

            programTableCollection.Sort((x, y) => x.Number.CompareTo(y.Number));
            return programTableCollection;
        }

        /// <summary>
        /// To format the Name of programs containing the same program number but different program name.
        /// </summary>
        /// <param name="availableProgramName">
        /// parameter programs name 
        /// </param>
        /// <param name="programName">
        /// parameter programs name 
        /// </param>
        /// <returns>
        /// String type value of program name
        /// </returns>
        private string FormatString(string availableProgramName, string programName)
        {
            string[] availableNames = availableProgramName.Split(new[] { ',', '<', '>' });
            if (!availableNames.Contains(programName))
            {
                // Names are merged into a sorted "<a,b>" list. Merging "<A,C>" with "B" gives
                // "<A,B,C>". The check compares whole names, so "Prog1" is not taken as present
                // in "<Prog10>".
                var programsList = availableNames.Where(x => !string.IsNullOrEmpty(x)).ToList();
                programsList.Add(programName);
                programsList.Sort();

                if (programsList.Count > 1)
                {
                    return string.Format("<{0}>", string.Join(",", programsList.ToArray()));
                }

                // This is reached only when the split gives no parts, for example an empty name.
                // The result is "<x,x>" with programName written twice.
                return string.Format("<{0},{1}>", programsList[0], programName);
            }

            return availableProgramName;
        }

        /// <summary>
        /// To Populate ProgramMapping, neccessary to populate the studio ProgramMapping.fcb.
        /// </summary>
        /// <returns>ProgramMapping collection.</returns>
        public List<IProgram> PopulateIPrograms()
        {
            List<IProgram> mergedList = new List<IProgram>();

            foreach (var controller in Instance.Controllers)
            {
                foreach (var program in controller.ControllerPrograms)
                {
                    if (mergedList.All(x => x.Index != program.Number))
                    {
                        mergedList.Add(new ProgramMapping(program.Number, program.Name));
                    }
                    else
                    {
                        var tmpProgram = mergedList.FirstOrDefault(x => x.Index == program.Number);
                        if (tmpProgram != null)
                        {
                            tmpProgram.Alias = FormatString(tmpProgram.Alias, program.Name);
                        }
                    }
                }
            }

            mergedList.Sort((x, y) => x.Index.CompareTo(y.Index));
            return mergedList;
        }

        /// <summary>
        /// To Populate Program Mapping.
        /// </summary>
        /// <param name="controller">Paint Controller.</param>
        /// <returns>Program Mapping collection.</returns>
        public List<Program> PopulatePrograms(PaintController controller)
        {
            var programTableCollection = new List<Program>();

            foreach (var ctrl in Instance.Controllers)
            {
                if (ctrl.ID.Equals(controller.ID, StringComparison.InvariantCultureIgnoreCase))
                {

                    foreach (var program in ctrl.ControllerPrograms)
                    {
                        if (programTableCollection.Exists(pgm => pgm.Number == program.Number))
                        {
                            var matchedProgram =
                                programTableCollection.First(pgm => pgm.Number == program.Number);
                            // Within one controller a number with conflicting names gets an empty
                            // name. The stored Program object itself is changed.
                            if (matchedProgram.Name != program.Name)
                            {
                                matchedProgram.Name = string.Empty;
                            }
                        }
                        else
                        {
                            programTableCollection.Add(program);
                        }
                    }
                }
            }

            programTableCollection.Sort((x, y) => x.Number.CompareTo(y.Number));
            return programTableCollection;
        }

        /// <summary>
        /// method gets list of material for active controller
        /// </summary>
        /// <returns>MaterialTable data (list of materials)</returns>
        public List<IMaterial> PopulateMaterials()
        {
            var programTableCollection = new List<IMaterial>();
            foreach (var ctrl in Instance.Controllers)
            {
                foreach (var material in ctrl.PaintMappings.Materials)
                {
                    if (programTableCollection.Exists(mtl => mtl.Index == material.Index))
                    {
                        var matchedMaterial = programTableCollection.First(mtl => mtl.Index == material.Index);
                        if (matchedMaterial.Alias != material.Alias)
                        {
                            // A material index whose alias differs between controllers is blanked.
                            // The IMaterial instance taken from the first controller is changed in
                            // place.
                            matchedMaterial.Alias = string.Empty;
                        }
                    }
                    else
                    {
                        programTableCollection.Add(material);
                    }
                }
            }

            return programTableCollection;
        }

        /// <summary>
        /// Get the program for the specified program (<program_number>,<program name>).
        /// </summary>
        /// <param name="index">Parameter index</param>
        /// <returns>Program data program data.</returns>
        public Program GetProgram(string index)
        {
            var programTableCollection = new List<Program>();
            foreach (var ctrl in Instance.Controllers)
            {
                foreach (var program in ctrl.ControllerPrograms)
                {
                    if (programTableCollection.Exists(pgm => pgm.Number == program.Number))
                    {
                        var matchedProgram =
                            programTableCollection.First(pgm => pgm.Number == program.Number);
                        if (matchedProgram.Name != program.Name)
                        {
                            matchedProgram.Name = string.Empty;
                        }
                    }
                    else
                    {
                        programTableCollection.Add(program);
                    }
                }
            }

            var programName = string.Empty;
            var programNumber = string.Empty;
            // index has the form "number,name", for example "3,Door". A program whose merged name
            // was blanked by a conflict never matches a non-empty name.
            var programinfo = index.Split(',');
            if (programinfo.Length > 0)
            {
                programNumber = programinfo[0];
            }

            if (programinfo.Length > 1)
            {
                programName = programinfo[1];
            }

            foreach (var program in programTableCollection)
            {
                if (program.Name.Equals(programName))
                {
                    if (program.Number.ToString().Equals(programNumber))
                    {
                        return program;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get the program for the specified program (<program_number>,<program name>).
        /// </summary>
        /// <param name="controllerId">Controller Id</param>
        /// <param name="index">Parameter index</param>
        /// <returns>Program data program data.</returns>
        public Program GetProgram(string controllerId, string index)
        {
            var programTableCollection = new List<Program>();
            foreach (var ctrl in Instance.Controllers)
            {
                if (ctrl.ID.Equals(controllerId, StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (var program in ctrl.ControllerPrograms)
                    {
                        if (programTableCollection.Exists(pgm => pgm.Number == program.Number))
                        {
                            var matchedProgram =
                                programTableCollection.First(pgm => pgm.Number == program.Number);
                            if (matchedProgram.Name != program.Name)
                            {
                                matchedProgram.Name = string.Empty;
                            }
                        }
                        else
                        {
                            programTableCollection.Add(program);
                        }
                    }

                    var programNumber = string.Empty;
                    // Only the number part of index is used here. The name after the comma is
                    // ignored.
                    var programinfo = index.Split(',');
                    if (programinfo.Length > 0)
                    {
                        programNumber = programinfo[0];
                    }

                    foreach (var program in programTableCollection)
                    {
                        if (program.Number.ToString().Equals(programNumber))
                        {
                            return program;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets material Index by passing material name in material table, returns the material Index of material
        /// </summary>
        /// <param name="materialName">Parameter materialName</param>
        /// <param name="index">Parameter index</param>
        /// <returns>Index of material .</returns>
        public IMaterial GetMaterial(string materialName, int index)
        {
            var programTableCollection = new List<IMaterial>();
            foreach (var ctrl in Instance.Controllers)
            {
                foreach (var material in ctrl.PaintMappings.Materials)
                {
                    if (programTableCollection.Exists(pgm => pgm.Index == material.Index))
                    {
                        var matchedMaterial =
                            programTableCollection.First(pgm => pgm.Index == material.Index);
                        if (matchedMaterial.Alias != material.Alias)
                        {
                            matchedMaterial.Alias = string.Empty;
                        }
                    }
                    else
                    {
                        programTableCollection.Add(material);
                    }
                }
            }

            foreach (var material in programTableCollection)
            {
                // Materials whose alias was blanked by a conflict never match a non-empty name.
                // The parameter index is not used in the lookup.
                if (material.Alias.Equals(materialName))
                {
                    return material;
                }
            }

            return null;
        }

        /// <summary>
        /// To writes a Serialized object of type Program Mapping to Xml based on spec. Writes output file based on Controllers.
        /// </summary>
        public void CreateXml()
        {
            foreach (var controller in m_controllers)
            {
                controller.CreateXmlForModifiedData();
            }
        }
    }
}
