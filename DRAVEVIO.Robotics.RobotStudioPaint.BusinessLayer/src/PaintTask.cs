/*
 * Wraps one robot task of a paint station and gives the paint layer the operations it needs on
 * that task. These cover creating and copying path procedures, importing targets from CSV, looking
 * up zone, speed, tool and workobject data, and moving modules between files, the station and the
 * virtual controller. Most methods read or change the wrapped RsTask. Controller-side work goes
 * through TaskInVC, which finds the controller task with the same name, and through the parent
 * PaintController's directories and controllers. Workobject updates happen in two steps that share
 * wobjModuleChangedList: UpdateWorkObjectData records entries, then CreateWorkobjects or
 * SyncWorkobjects act on them, and ClearWobjChangedList empties the list between runs.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.ProcessPac;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.DataAccessLayer;
using System;
using String = System.String;
using Module = DRAVEVIO.Robotics.Controllers.RapidDomain.Module;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    // This class will contain data and behavior related to a PP.  This includes procedures, setings, etc... Think more of the 
    // behavior and less of the visual representation.
    //
    public class PaintTask : PaintProjectObject
    {
        /// <summary>
        /// Workobjects recorded by UpdateWorkObjectData, keyed by workobject name only, with the
        /// module name and the virtual controller value held in WobjInfo. The first entry for a
        /// name is kept, and later entries with the same name are ignored even when they come from
        /// another module. CreateWorkobjects and SyncWorkobjects iterate this dictionary, and
        /// ClearWobjChangedList empties it.
        /// </summary>
        private Dictionary<string, WobjInfo> wobjModuleChangedList;
        /// <summary>
        /// Folder the CSV open dialog starts in. CreatePathFromCSV replaces it with the folder of
        /// each file the user picks, so the next import in the life of this object opens there.
        /// </summary>
        private string defaultImportDirectory;

        #region Constructor
        /// <summary>
        /// This constructor is called in the creation of a new PP
        /// </summary>
        /// <param name=”task”></param>
        public PaintTask(RsTask task) : base(task)
        {
            // Task is set first because AddTemplates below reads and changes the task's
            // instruction descriptions and process definitions.
            Task = task;
            this.wobjModuleChangedList = new Dictionary<string, WobjInfo>();
            // The import dialog starts in the resolved desktop folder path.
            this.defaultImportDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            // Every construction replaces the task's paint and conveyor instruction descriptions
            // with those in the template folders. Errors there are logged inside AddTemplates and
            // do not stop the constructor.
            AddTemplates();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// This constructor is called in the PP being deserialized from disk.
        /// </summary>
        /// <param name=”task”></param>
        public PaintTask(PaintController lgCon, RsTask task) : base(task)
        {
            // This constructor also records the owning controller, which the directory, virtual
            // controller and online lookups below depend on. ParentController has a private setter
            // and is assigned only here, so an object built with the other constructor has it
            // null.
            Task = task;
            ParentController = lgCon;
            // AddTemplates runs before the changed-list dictionary exists, which works because it
            // touches only Task.
            AddTemplates();
            this.wobjModuleChangedList = new Dictionary<string, WobjInfo>();
            this.defaultImportDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Nothing in this class adds programs. Every PaintPath lookup here (ActiveProcedure,
        /// GetAllProcedures and GetProcedureByID) walks these programs and their path collections.
        /// </summary>
        private readonly PaintProgramCollection m_programs = new PaintProgramCollection();

        public PaintProgramCollection Programs
        {
            get { return m_programs; }
        }

        /// <summary>
        /// Finds the PaintPath whose ID equals the unique id of the station's active task's active
        /// procedure, which can belong to a task other than this one. The break leaves only the
        /// inner loop, so scanning continues through the remaining programs and the last match
        /// wins. The result is null when nothing matches.
        /// </summary>
        public PaintPath ActiveProcedure
        {
            get
            {
                PaintPath selProc = null;
                foreach (PaintProgram prog in Programs)
                {
                    foreach (PaintPath path in prog.PathCollection)
                    {
                        if (path.ID == PaintStation.Instance.Station.ActiveTask.ActivePathProcedure.UniqueId)
                        {
                            selProc = path;
                            break;
                        }
                    }
                }
                return selProc;
            }
        }

        // Wrap the RoboticsAPI name attribute and disallow changing the name
        public override string Name
        {
            // Gives an empty string rather than null when no task is set.
            get { return Task?.Name ?? string.Empty; }
            set
            {
                if (Task != null && string.IsNullOrEmpty(value))
                    Task.Name = value;
            }
        }

        public RsTask Task { get; private set; }

        public PaintController ParentController { get; private set; }

        // Wrap the RoboticsAPI identifier attribute
        public override string ID
        {
            // Reads Task without the null check that Name has, so it needs a task to be set.
            get { return Task.UniqueId; }
        }

        /// <summary>
        /// Set by CreateTargetWithRapidInfo to the jHomePos joint target it created, or to the one
        /// it found already declared in sysdata.
        /// </summary>
        public RsJointTarget JointTgt { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Get Virtual Controller task with the same name as this
        /// </summary>
        /// <param name="vc">Controller to search in</param>
        /// <returns></returns>
        public Controllers.RapidDomain.Task TaskInVC(Controller vc)
        {
            // A null controller gives null without logging anything.
            if (vc == null)
                return null;

            try
            {
                // The lookup is by this task's name, so the controller must hold a task with the
                // same name. With no task set, the method falls through to the final null.
                if (Task != null)
                    return vc.Rapid.GetTask(Task.Name);
            }
            catch (GenericControllerException)
            {
                // A GenericControllerException gives null quietly, while any other exception is
                // logged first. Callers must handle null in every case.
                return null;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Devides Module name slot with unique Module names in the Task
        /// </summary>
        /// <param name="inCludeTargets"></param>
        public List<string> GetModuleNamesInTask(bool inCludeTargets = true)
        {
            // Collects module names in first-seen order without duplicates: modules of targets
            // first (when inCludeTargets is true), then modules of path procedures. Example:
            // targets in m1 and m2 and procedures in m2 and m3 give m1, m2, m3.
            List<String> modulesCollection = new List<string>();
            try
            {
                //Get all Targets Module name
                if (inCludeTargets)
                {
                    foreach (RsTarget target in Task.Targets)
                    {
                        if (!modulesCollection.Contains(target.RobTarget.ModuleName))
                            modulesCollection.Add(target.RobTarget.ModuleName);
                    }
                }

                //Get All Procedure Module name
                foreach (RsPathProcedure path in Task.PathProcedures)
                {
                    if (!modulesCollection.Contains(path.ModuleName))
                        modulesCollection.Add(path.ModuleName);
                }
            }
            catch (Exception ex)
            {
                // A failure part way through is logged, and the names gathered so far are
                // returned.
                Helper.ErrorLog(ex);
            }
            return modulesCollection;
        }

        /// <summary>
        /// To get targets which are associated with Module 
        /// This is made to get the targets to check when the module is loaded again 
        /// </summary>
        /// <param name="modName"></param>
        /// <returns></returns>
        public List<RsTarget> GetTargetsBasedOnModuleNameInTask(string modName)
        {
            // The Contains check keeps a target listed twice in Task.Targets from appearing twice
            // in the result. The module name match is exact and case-sensitive.
            List<RsTarget> taskTargets = new List<RsTarget>();
            try
            {
                foreach (RsTarget target in Task.Targets)
                {
                    // This compares the robtarget's module name against modName.
                    // Every target whose module name is modName is returned.
                    if (target.RobTarget.ModuleName.Equals(modName) && !taskTargets.Contains(target))
                        taskTargets.Add(target);
                }
            }
            catch (Exception ex)
            {
                // On an exception the targets found so far are returned after logging.
                Helper.ErrorLog(ex);
            }
            return taskTargets;
        }

        /// <summary>
        /// To get targets which are associated with Module 
        /// This is made to get targets which are present in the active module(work to be saved)
        /// </summary>
        /// <param name="modName"></param>
        /// <returns></returns>
        public List<RsPathProcedure> GetPathsBasedOnModuleNameInTask(string modName)
        {
            // Same pattern as the target lookup: an exact, case-sensitive module name match,
            // duplicates dropped, and the partial list returned on error.
            List<RsPathProcedure> taskPaths = new List<RsPathProcedure>();
            try
            {
                foreach (RsPathProcedure path in Task.PathProcedures)
                {            
                    if (path.ModuleName.Equals(modName) && !taskPaths.Contains(path))
                        taskPaths.Add(path);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return taskPaths;
        }

        /// <summary>
        /// Returns an unique name in the specified Module scope
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="baseName"></param>
        /// <param name="seperator"></param>
        /// <param name="stepRate"></param>
        /// <returns></returns>
        public string GetValidRapidNameInModuleScope(string moduleName, string baseName, string seperator, int stepRate)
        {
            // Stays empty if anything below throws, so an empty return means the name could not be
            // built.
            string uniquename = string.Empty;
            try
            {
                // The separator is part of the prefix. baseName Path and separator _ give Path_,
                // so only names of the form Path_ followed by digits count.
                string basename = baseName + seperator;
                // An invalid prefix is only logged, and the search still runs.
                if (!Task.IsValidRapidNameInModuleScope(moduleName, basename))
                    Helper.OutputLog(LogMessageSeverity.Error, "", basename + "is invalid rapid name");

                // counter ends as the highest all-digit suffix found, or 0 when there is none. The
                // result is that value plus stepRate.
                int counter = 0;
                char[] ch = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

                // Only data declarations in moduleName are scanned here. The prefix match ignores
                // case, so PATH_7 counts for Path_.
                foreach (RsDataDeclaration data in Task.DataDeclarations)
                {
                    //Module name should match and Name should match the baseName we specified
                    if ((data.ModuleName == moduleName) && data.Name.StartsWith(basename, StringComparison.OrdinalIgnoreCase))
                    {
                        string currname = data.Name.Remove(0, basename.Length);
                        if (!string.IsNullOrEmpty(currname))
                        {
                            // Trimming every digit from the end leaves nothing only when the
                            // suffix is all digits, so Path_1a is skipped here. A bare Path_ has
                            // already been skipped by the empty check.
                            if (currname.TrimEnd(ch).Length == 0)
                            {
                                // A digit run too large for int makes Convert.ToInt32 throw, which
                                // ends the method through the catch with an empty result.
                                int suffix = Convert.ToInt32(currname);
                                if (suffix > counter)
                                    counter = suffix;
                            }
                        }
                    }
                }

                // Procedures are scanned across the whole task, not only in moduleName, so a
                // Path_30 in another module still raises the counter.
                foreach (RsPathProcedure path in Task.PathProcedures)
                {
                    // Name should match the baseName we specified
                    if (path.Name.StartsWith(basename, StringComparison.OrdinalIgnoreCase))
                    {
                        string currname = path.Name.Remove(0, basename.Length);
                        if (!string.IsNullOrEmpty(currname))
                        {
                            if (currname.TrimEnd(ch).Length == 0)
                            {
                                int suffix = Convert.ToInt32(currname);
                                if (suffix > counter)
                                    counter = suffix;
                            }
                        }
                    }
                }

                // Example: with data Path_10 and Path_20 in the module and a procedure Path_30
                // elsewhere, counter is 30 and stepRate 10 gives Path_40. With no matches at all,
                // the first name is Path_10.
                uniquename = string.Format("{0}{1}", basename, counter + stepRate);
                if (!Task.IsValidRapidNameInModuleScope(moduleName, uniquename))
                    Helper.OutputLog(LogMessageSeverity.Error, "", uniquename + "is invalid rapid name");
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return uniquename;
        }

        /// <summary>
        /// To synchronize the given path procedure, retrying once on failure
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public async Task<bool> SyncRsPathProcedure(RsPathProcedure path)
        {
            // The Synchronize flag is switched on before syncing and is not reset if both attempts
            // fail.
            bool syncSuccess = false;
            path.Synchronize = true;
            try
            {
                List<SyncLogMessage> syncLog = new List<SyncLogMessage>();
                // The procedure is addressed as module/name, for example m3/Path_10, and synced in
                // the Up direction. The sync log list is filled by the call but not read here.
                syncSuccess = await Task.SyncPathProcedureAsync($"{path.ModuleName}/{path.Name}", SyncDirection.Up, syncLog);
            }
            catch (Exception)
            {
                // Any exception from the first attempt triggers exactly one more identical
                // attempt. A failure there is logged and false is returned. A first attempt that
                // returns false without throwing is not retried.
                try
                {
                    List<SyncLogMessage> syncLog = new List<SyncLogMessage>();
                    syncSuccess = await Task.SyncPathProcedureAsync($"{path.ModuleName}/{path.Name}", SyncDirection.Up, syncLog);
                }
                catch (Exception x)
                {
                    Helper.ErrorLog(x);
                }
            }
            return syncSuccess;
        }

        /// <summary>
        /// Synchronizes every path procedure of the task to the VC
        /// </summary>
        public void SynchronizeToVC()
        {
            // ToList takes a snapshot of the procedures before syncing starts. Each sync is waited
            // on before the next one begins, so the caller is blocked until every procedure has
            // been handled.
            foreach (var path in Task.PathProcedures.ToList())
            {
                SyncRsPathProcedure(path).Wait();
            }
        }

        /// <summary>
        /// Returns the global matrix of the robot base
        /// </summary>
        /// <returns></returns>
        public Matrix4 GetRobotBaseFrame()
        {
            // The global matrix of the task mechanism's transform, which places the robot base in
            // station coordinates.
            return Task.Mechanism.Transform.GlobalMatrix;
        }

        /// <summary>
        /// Creates a new path procedure in the given module and makes it the active one
        /// </summary>
        /// <param name="moduleName">The module of the new procedure</param>
        /// <param name="procedureAsMain">If true the procedure is named main followed by the module name</param>
        /// <returns>The created path procedure</returns>
        public RsPathProcedure CreatePath(string moduleName, bool procedureAsMain)
        {
            // With procedureAsMain the name is main followed by the module name, for example
            // mainm3 for module m3; GetValidRapidModuleName avoids module names that would clash
            // with such a procedure. Otherwise the name is the next free Path_ name in steps of
            // 10.
            RsPathProcedure newPath = new RsPathProcedure(!procedureAsMain ? GetValidRapidNameInModuleScope(moduleName, "Path", "_", 10) : $"{"main"}{moduleName}") { ModuleName = moduleName };
            // The new procedure also becomes the task's active procedure, so later code that reads
            // the active procedure sees it.
            Task.PathProcedures.Add(newPath);
            Task.ActivePathProcedure = newPath;

            return newPath;
        }

        #region CSV
        public void CreatePathFromCSV(RsPathProcedure pathProcedure)
        {
            try
            {
                // Marks the header row, the first line of the file, to be skipped.
                bool FirstTime = true;
                // Works on the station's active task, which is not necessarily this object's task,
                // and makes the given procedure its active procedure.
                RsTask task = Station.ActiveStation.ActiveTask;
                task.ActivePathProcedure = pathProcedure;

                ShellOpenFileDialog openFileDialog = new ShellOpenFileDialog();
                openFileDialog.MultiSelect = false;
                openFileDialog.DefaultExt = "csv";           // Required file extension 
                openFileDialog.InitialDirectory = defaultImportDirectory;        //stores the default directory setting
                String FileName = "";

                // Cancelling the dialog leaves FileName empty, and the method returns without
                // changes.
                if (openFileDialog.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
                {
                    FileName = openFileDialog.FileName;                            //Stores the file path of the loaded file.
                    defaultImportDirectory = Path.GetDirectoryName(openFileDialog.FileName); //stores the updated file path in the js file.
                }
                if (string.IsNullOrEmpty(FileName))
                    return;
                using (var reader = new StreamReader(FileName))
                {
                    // Peek lets the loop stop at the end of the file, so ReadLine never returns
                    // null inside it.
                    while (reader.Peek() != -1) // -1 when there is no more data to read
                    {
                        //storing the contents read into a string
                        string line = reader.ReadLine();

                        // Skip the first line since it just contain the header
                        if (FirstTime)
                        {
                            FirstTime = false;
                            continue;
                        }

                        // For an empty line FirstOrDefault gives the null character, which IndexOf
                        // does not find, so index is -1 and the line is skipped; any other line
                        // gives 0. Split always returns at least one element, so the length test
                        // only guards the indexing below.
                        var index = line.IndexOf(line.FirstOrDefault());
                        var values = line.Split(',');
                        if (index != -1 && values.Length != 0)
                        {
                            // Rows with an empty first column are skipped without a message.
                            if (string.IsNullOrEmpty(values[0])) continue;
                        }
                        else
                            continue;

                        // A name the task rejects as a Rapid symbol in this scope, such as one
                        // already in use, is reported and the row is skipped.
                        if (!task.IsValidRapidNameInTaskScope(values[0], pathProcedure.ModuleName))
                        {
                            Helper.OutputLog(LogMessageSeverity.Warning, "Rapid Symbol " + values[0] + " already exists");
                            continue;
                        }
                        // Expected row: name,x,y,z,rx,ry,rz. It needs at least seven columns, all
                        // of them non-empty; extra columns are ignored.
                        if (values.Length > 6 && !string.IsNullOrEmpty(values[0]) && !string.IsNullOrEmpty(values[1]) && !string.IsNullOrEmpty(values[2]) && !string.IsNullOrEmpty(values[3])
                            && !string.IsNullOrEmpty(values[4]) && !string.IsNullOrEmpty(values[5]) && !string.IsNullOrEmpty(values[6]))
                        {
                            // A robtarget declaration in the procedure's module and a station
                            // target on the active workobject are both created and added to the
                            // task before the pose is set.
                            RsRobTarget newTarget = new RsRobTarget();
                            newTarget.Name = values[0];
                            newTarget.ModuleName = pathProcedure.ModuleName;

                            RsWorkObject activeWobj = Station.ActiveStation.ActiveTask.ActiveWorkObject;
                            task.DataDeclarations.Add(newTarget);

                            RsTarget rsTarget = new RsTarget(activeWobj, newTarget);
                            rsTarget.Name = newTarget.Name;
                            task.Targets.Add(rsTarget);
                            //changing the mm to M as Robotstudio takes points in m
                            rsTarget.Transform.GlobalMatrix = new Matrix4(
                                new Vector3(Convert.ToDouble(values[1])/1000, Convert.ToDouble(values[2])/1000, Convert.ToDouble(values[3]) / 1000),
                                new Vector3(Globals.DegToRad(Convert.ToDouble(values[4])), Globals.DegToRad(Convert.ToDouble(values[5])), Globals.DegToRad(Convert.ToDouble(values[6])))
                                );

                            string toolData = task.ActiveTool.Name;
                            // Each accepted row becomes a linear move of the Paint instruction
                            // with its Default template, using the active workobject and the
                            // task's active tool. Moves are appended in file order.
                            RsMoveInstruction move = new RsMoveInstruction(task, "Paint", "Default", MotionType.Linear, activeWobj.Name, rsTarget.Name, toolData);
                            pathProcedure.Instructions.Add(move);
                        }
                        else
                        {
                            // Rows with fewer than seven columns, or with an empty value among the
                            // first seven, are reported and skipped.
                            Helper.OutputLog(LogMessageSeverity.Warning, "Empty Values in csv for " + values[0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including an unreadable file or an unparsable number, stops the
                // import here. Rows already processed stay in the task.
                Helper.OutputLog(LogMessageSeverity.Warning, "File Format not supported "+ex.Message);
            }
        }
        #endregion

        #region CreateProcedureFromExistingProcedure
        /// <summary>
        /// To Create a new procedure from an existing procedure
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public RsPathProcedure CreateProcedureFromExistingProcedure(PaintProjectObject temp, string moduleName,bool ShouldNewTargetBeCreated)
        {
            // The source is looked up by temp's name inside moduleName, so temp must name a
            // procedure in that module.
            var procedure = this.Task.FindPathProcedureFromModuleScope(temp.Name, moduleName);
            // The name is made unique in the scope of moduleName.
            RsPathProcedure newProcedure = new RsPathProcedure(GetValidRapidNameInModuleScope(moduleName, "Path", "_", 10)) { ModuleName = moduleName };

            // If the source procedure is not found, the copy fails, so the caller's paste is
            // rolled back instead of adding an empty procedure.
            if (procedure == null)
                throw new ArgumentException(string.Format("Procedure {0} was not found in the scope of module {1}.", temp.Name, moduleName));

            // Only move and action instructions are copied, in their original order. Other
            // instruction kinds are left out, and a copy that comes back null is dropped.
            foreach (var inst in procedure.Instructions)
            {
                if (inst is RsMoveInstruction)
                {
                    var move = CreateMoveInstructionFromExistingInstruction( inst as RsMoveInstruction, newProcedure, ShouldNewTargetBeCreated);
                    
                    if (move != null)
                    {
                        newProcedure.Instructions.Add(move);
                    }
                }

                if (inst is RsActionInstruction)
                {
                    var act = CreateActionInstructionFromExistingInstruction(inst as RsActionInstruction);

                    if (act != null)
                    {
                        newProcedure.Instructions.Add(act);
                    }
                }
            }
            // The new procedure is returned without being added to the task's PathProcedures. Any
            // targets created for its moves are already in Task.Targets.
            return newProcedure;
        }

        /// <summary>
        /// To Create a new Action Instruction from an Existing Action Instruction
        /// </summary>
        /// <param name="actionInstruction"></param>
        /// <returns></returns>
        private RsActionInstruction CreateActionInstructionFromExistingInstruction(RsActionInstruction actionInstruction)
        {
            // The template is found by the instruction's name. When none is found, null is
            // returned and the caller drops the instruction.
            RsInstructionTemplate instructionTemplate = Helper.GetRsInstructionTemplate(actionInstruction.Name);
            RsActionInstruction acIns = null;
            if (instructionTemplate != null)
            {
                // The copy is created on the station's active task with the template's description
                // name and template name, and then gets the source's argument values.
                acIns = new RsActionInstruction(Station.ActiveStation.ActiveTask, instructionTemplate?.Parent.Name, instructionTemplate?.Name);
                SetArgumentValue(actionInstruction, acIns);
            }
            return acIns;
        }

        /// <summary>
        /// To Create a New Move instruction from an Existing Move Instruction
        /// </summary>
        /// <param name="rsmoveInstruction"></param>
        /// <param name="procedure"></param>
        private RsMoveInstruction CreateMoveInstructionFromExistingInstruction(RsMoveInstruction rsmoveInstruction, RsPathProcedure procedure, bool shouldNewTargetBeCreated)
        {
            // Stays null unless one of the branches below builds an instruction. A move with
            // neither a robtarget nor a joint target returns null and is dropped by the caller.
            RsMoveInstruction moveInst = null;
            PaintMoveInstruction ins = new PaintMoveInstruction(rsmoveInstruction);

            var toPoint = ins?.ToPoint;
            var cirPoint = ins?.CirPoint;
            RsTarget newPointToMove = null;
            RsTarget newCircularToPointToMove = null;

            var toJointTarget = ins?.ToJointTarget;
            RsJointTarget jointTargetToMove = null;

            if(rsmoveInstruction?.GetToRobTarget()!= null || toJointTarget != null)
            {
                // Single-point move: it reuses the source target, or, with
                // shouldNewTargetBeCreated, gets a fresh target for the new procedure on the same
                // workobject, which is added to the task.
                if (toPoint != null && cirPoint == null)
                {
                    newPointToMove = toPoint;

                    if (shouldNewTargetBeCreated)
                    {
                        newPointToMove = ins.CreateRsTarget(procedure, toPoint, rsmoveInstruction.GetWorkObject());

                        if (newPointToMove != null)
                        {
                            Task.Targets.Add(newPointToMove);
                        }
                    }

                    moveInst = ins.CreateMoveInstruction(rsmoveInstruction, newPointToMove);
                }

                // A circular move sets its own to-point here, because the linear branch above
                // requires no circle point.
                if (cirPoint != null)
                {
                    newCircularToPointToMove = cirPoint;
                    // When target copies are requested, both the circle point and the end point
                    // get new targets. A missing end point stays null and is passed on as null.
                    newPointToMove = toPoint;
                    if (shouldNewTargetBeCreated)
                    {
                        newCircularToPointToMove = ins.CreateRsTarget(procedure, cirPoint, rsmoveInstruction.GetWorkObject());

                        if (newCircularToPointToMove != null)
                        {
                            Task.Targets.Add(newCircularToPointToMove);
                        }

                        if (toPoint != null)
                        {
                            newPointToMove = ins.CreateRsTarget(procedure, toPoint, rsmoveInstruction.GetWorkObject());

                            if (newPointToMove != null)
                            {
                                Task.Targets.Add(newPointToMove);
                            }
                        }
                    }
                    moveInst = ins.CreateCircularMoveInstruction(rsmoveInstruction, newCircularToPointToMove, newPointToMove);
                }

                // Joint targets are checked last, so for a move that has both a robtarget end
                // point and a joint target, the joint instruction built here replaces the earlier
                // result.
                if (toJointTarget != null)
                {
                    jointTargetToMove = toJointTarget;
                    if (shouldNewTargetBeCreated)
                    {
                        RsJointTarget rsJointTarget = new RsJointTarget();
                        rsJointTarget = toJointTarget.Copy() as RsJointTarget;
                        // The copy gets the new name, is added to the task and is used by the
                        // new instruction.
                        rsJointTarget.Name = PaintStation.Instance.ActiveTask.GetValidRapidNameInModuleScope(toJointTarget.ModuleName, toJointTarget.Name, "_", 1);
                        // The name uses a step of 1 on the active station task. Copying jPos when
                        // jPos_1 and jPos_2 exist in its module gives jPos_3; with none existing
                        // it gives jPos_1.
                        Task.DataDeclarations.Add(rsJointTarget);
                        jointTargetToMove = rsJointTarget;
                    }

                    moveInst = ins.CreateJointInstruction(rsmoveInstruction, jointTargetToMove);
                }

                if (moveInst != null)
                {
                    // Speed, zone and tool are copied from the source, so the new move keeps the
                    // source's motion settings.
                    SetArgumentValueForMoveInstruction(rsmoveInstruction, moveInst);
                }
            }
            return moveInst;
        }

        /// <summary>
        /// set Argument Value for Move Instruction
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        private void SetArgumentValueForMoveInstruction(RsInstruction source, RsInstruction destination)
        {
            // Each argument is looked up by its exact name, so both instructions are expected to
            // have arguments named Speed, Zone and Tool.
            if (source == null && destination == null) return;

            destination.InstructionArguments.FirstOrDefault(x => x.Name == "Speed").Value = source.InstructionArguments.FirstOrDefault(x => x.Name == "Speed").Value;
            destination.InstructionArguments.FirstOrDefault(x => x.Name == "Zone").Value = source.InstructionArguments.FirstOrDefault(x => x.Name == "Zone").Value;
            destination.InstructionArguments.FirstOrDefault(x => x.Name == "Tool").Value = source.InstructionArguments.FirstOrDefault(x => x.Name == "Tool").Value;
        }

        /// <summary>
        /// set Argument Value for Action Instruction
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        private void SetArgumentValue(RsInstruction source, RsInstruction destination)
        {
            // Arguments are matched by name. Source arguments with no destination argument of the
            // same name are skipped, and destination arguments not in the source keep their
            // template values. Both the value and the enabled state are copied.
            if (source == null && destination == null) return;

            foreach (RsInstructionArgument arg in source.InstructionArguments)
            {
                RsInstructionArgument instructionArgument = destination.InstructionArguments.FirstOrDefault(x => x.Name == arg.Name);
                if (instructionArgument != null)
                {
                    instructionArgument.Value = arg.Value;
                    instructionArgument.Enabled = arg.Enabled;
                }
            }
        }
        #endregion

        /// <summary>
        /// To dynamically change module name
        /// </summary>
        /// <returns></returns>
        public string GetValidRapidModuleName(int modCount)
        {
            // The names to avoid come from the module names of the station's active PaintTask
            // (targets and procedures) plus the names of the .mod files in the programs directory.
            List<string> filesAndModName = PaintStation.Instance.ActiveTask.GetModuleNamesInTask();

            // Gets all .mod files
            DirectoryInfo dir = new DirectoryInfo(ParentController.ProgramsDirectory);
            filesAndModName.AddRange(dir.GetFiles("*.mod").Select(file => Path.GetFileNameWithoutExtension(file.Name)));

            // Candidates are m followed by the count. Example: starting at 1, with m1 used in the
            // task and m2.mod on disk, the calls try m1 and m2 and return m3.
            string modName = "m" + modCount;
            // Check whether mod files does not contain generated name & active task scope has this name and PathProcedure does not contain main+genereted name
            if (!filesAndModName.Contains(modName) && PaintStation.Instance.ActiveTask.Task.IsValidRapidNameInTaskScope(modName) && !Task.PathProcedures.Any(x => x.Name == "main" + modName))
            {
                return modName;
            }
            modCount++;
            // Each name already in use costs one more recursive call, so the recursion depth grows
            // with the number of consecutive names taken.
            return GetValidRapidModuleName(modCount);
            
        }

        #region GetZoneData
        public List<string> GetZoneData()
        {
            // Null is returned when reading the file fails with anything other than a controller
            // exception.
            List<string> listZone = null;
            try
            {
                listZone = GetZoneFromFile();
            }
            catch (GenericControllerException)
            {
                // A controller exception while reading the file falls back to searching the
                // virtual controller, and that list is returned unsorted.
                GetZoneFromRapid(out listZone);
                return listZone;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            if (listZone != null)
            {
                // Sorting is by the first letter, then numerically by the first run of digits.
                // Example: z1, z5, z10 instead of z1, z10, z5. Names with no digits are
                // compared as plain text.
                listZone.Sort(CompareRapidDataNames);
            }
            return listZone;
        }

        /// <summary>
        /// Orders zone and speed names by their first letter, then numerically by the first run of
        /// digits, e.g. z1, z5, z10. Names with no digits are compared as plain text.
        /// </summary>
        private static int CompareRapidDataNames(string s1, string s2)
        {
            // Group 1 is the first letter that is directly followed by digits, and group 2 is
            // those digits, both taken from the first such match anywhere in the name. Without a
            // match both groups are empty.
            const string pattern = @"([A-Za-z])([0-9]+)";
            string prefix1 = Regex.Match(s1, pattern).Groups[1].Value;
            string prefix2 = Regex.Match(s2, pattern).Groups[1].Value;
            // Different prefixes decide the order on their own. Example: fine has no match and so
            // an empty prefix, which sorts before z1. v100 and z10 are ordered by v and z alone.
            if (prefix1 != prefix2)
                return string.Compare(prefix1, prefix2, StringComparison.Ordinal);
            string nStr1 = Regex.Match(s1, pattern).Groups[2].Value;
            string nStr2 = Regex.Match(s2, pattern).Groups[2].Value;
            // Reached only with equal prefixes. When either side has no digits, the whole names
            // are compared ordinally.
            if (nStr1.Length == 0 || nStr2.Length == 0)
                return string.Compare(s1, s2, StringComparison.Ordinal);
            // Example: z5 against z10 compares 5 with 10, so z5 comes first. A digit run longer
            // than int can hold makes int.Parse throw, and because the sorts run outside the try
            // blocks, that exception leaves GetZoneData or GetSpeedData.
            return int.Parse(nStr1).CompareTo(int.Parse(nStr2));
        }

        private List<string> GetZoneFromFile()
        {
            List<String> zoneList;
            // Reads from the controller's base directory and the media path given by
            // GetRobwarePath. A GenericControllerException from here triggers the Rapid fallback
            // in GetZoneData.
            PaintDataObject.GetZoneFromFile(ParentController.BaseDirectory, GetRobwarePath(), out zoneList);

            return zoneList;
        }

        public void GetZoneFromRapid(out List<string> arrZone)
        {
            arrZone = new List<string>();

            // Searches block-wise and recursively for constants of type zonedata in the controller
            // task. Names are deduplicated by their string form.
            RapidSymbolSearchProperties sprop = RapidSymbolSearchProperties.CreateDefault();
            sprop.SearchMethod = SymbolSearchMethod.Block;
            sprop.Types = SymbolTypes.Constant;
            sprop.Recursive = true;

            // Search and Read Constants of zonedata
            RapidSymbol[] rapidSymbols = TaskInVC(ParentController.VirtualController).SearchRapidSymbol(sprop, "zonedata", string.Empty);
            foreach (RapidSymbol sym in rapidSymbols)
            {
                if (!arrZone.Contains(sym.ToString()))
                    arrZone.Add(sym.ToString());
            }
        }

        public string GetRobwarePath()
        {
            // system.xml is expected directly in the controller's base directory. The first Media
            // element with a path attribute supplies the result.
            string selSystemFilePath = ParentController.BaseDirectory + "\\system.xml";
            if (File.Exists(selSystemFilePath))
            {
                // path to our file
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(selSystemFilePath);
                String strPath = "//Media[@path]";
                return xDoc.SelectSingleNode(strPath).Attributes["path"].Value;
            }
            // Without the file a warning is logged and an empty path is returned for callers to
            // pass on.
            Helper.OutputLog(LogMessageSeverity.Warning, ParentController.Irc5Controller.DisplayName, "Unable to find Base.sys");
            return String.Empty;
        }
        #endregion

        #region GetAllToolData

        public List<String> GetAllToolData()
        {
            // Display names of every tooldata declaration in the task, deduplicated. The partial
            // list is returned on error.
            List<String> toolDataCollection = new List<String>();

            try
            {
                foreach (RsDataDeclaration dataDec in this.Task.DataDeclarations)
                {
                    if (dataDec is RsToolData)
                    {
                        RsToolData td = dataDec as RsToolData;
                        if (!toolDataCollection.Contains(td.DisplayName))
                            toolDataCollection.Add(td.DisplayName);
                    }                    
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return toolDataCollection;
        }
        #endregion

        #region GetAllPaths
        public List<PaintPath> GetAllProcedures()
        {
            // Flattens the paths of every program into one list, program by program, keeping each
            // program's order.
            List<PaintPath> list = new List<PaintPath>();
            foreach (PaintProgram prgm in Programs)
            {
                list.AddRange(prgm.PathCollection);
            }
            return list;
        }
        #endregion

        #region GetSpeedData
        public List<String> GetSpeedData()
        {
            List<string> listSpeed = null;
            try
            {
                // Same flow as GetZoneData: read from the file first, fall back to an unsorted
                // Rapid search on a controller exception, and return null on any other error.
                listSpeed = GetSpeedFromFile();
            }
            catch (GenericControllerException)
            {
                GetSpeedFromRapid(out listSpeed);
                return listSpeed;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            if (listSpeed != null)
            {
                // Sorting speed name in asecnding order
                listSpeed.Sort(CompareRapidDataNames);
            }

            return listSpeed;
        }

        private void GetSpeedFromRapid(out List<string> arrSpeed)
        {
            // Unlike the zone search, InUse is turned off here, and variables are read after
            // constants, with duplicates dropped. A controller task that is not found gives an
            // empty list.
            arrSpeed = new List<string>();

            RapidSymbolSearchProperties sprop = RapidSymbolSearchProperties.CreateDefault();
            sprop.SearchMethod = SymbolSearchMethod.Block;
            sprop.Types = SymbolTypes.Constant;
            sprop.Recursive = true;
            sprop.InUse = false;

            Controllers.RapidDomain.Task pTask = TaskInVC(ParentController.VirtualController);

            if (pTask != null)
            {
                // Search and Read Constants of speeddata
                RapidSymbol[] rapidSymbols = pTask.SearchRapidSymbol(sprop, "speeddata", string.Empty);
                foreach (RapidSymbol sym in rapidSymbols)
                {
                    if (!arrSpeed.Contains(sym.ToString()))
                        arrSpeed.Add(sym.ToString());
                }

                //Search and Read Variables of speeddata
                sprop.Types = SymbolTypes.Variable;
                rapidSymbols = pTask.SearchRapidSymbol(sprop, "speeddata", string.Empty);
                foreach (RapidSymbol sym in rapidSymbols)
                {
                    if (!arrSpeed.Contains(sym.ToString()))
                        arrSpeed.Add(sym.ToString());
                }
            }
        }
        #endregion

        #region GetWObjData
        public List<String> GetWObjsFromRapid()
        {
            // Collects persistent and then variable wobjdata names from the controller task in
            // first-seen order without duplicates. The list is empty when the task is not found.
            List<String> wobjCollection = new List<string>();

            RapidSymbolSearchProperties sprop = RapidSymbolSearchProperties.CreateDefault();
            sprop.SearchMethod = SymbolSearchMethod.Block;
            sprop.Types = SymbolTypes.Persistent;
            sprop.Recursive = true;
            sprop.InUse = false;

            Controllers.RapidDomain.Task pTask = TaskInVC(ParentController.VirtualController);

            if (pTask != null)
            {
                // Search and Read Persistents of wobjdata
                RapidSymbol[] rapidSymbols = pTask.SearchRapidSymbol(sprop, "wobjdata", string.Empty);
                foreach (RapidSymbol sym in rapidSymbols)
                {
                    if (!wobjCollection.Contains(sym.ToString()))
                        wobjCollection.Add(sym.ToString());
                }

                //Search and Read Variables of wobjdata
                sprop.Types = SymbolTypes.Variable;
                rapidSymbols = pTask.SearchRapidSymbol(sprop, "wobjdata", string.Empty);
                foreach (RapidSymbol sym in rapidSymbols)
                {
                    if (!wobjCollection.Contains(sym.ToString()))
                        wobjCollection.Add(sym.ToString());
                }
            }
            return wobjCollection;
        }

        private List<string> GetSpeedFromFile()
        {
            List<String> speedList;
            // Uses the same base directory and media path as the zone lookup, passed to the speed
            // reader.
            PaintDataObject.GetSpeedFromFile(ParentController.BaseDirectory, GetRobwarePath(), out speedList);

            return speedList;
        }
        #endregion

        /// <summary>
        /// To Load program for selected paint procedures in the RS Station.
        /// </summary>
        /// <param name="rapidModule">Full path of the selected module</param>
        /// <param name="procedureList">List of Procedures selected in the Rapid Module</param>
        /// <param name="brushSpecification">Spec Type for Brush Module</param>
        /// <param name="workpiece">Workpiece Size for Brush Module</param>
        /// <param name="reason">if method fail this parameter will have reason for failure</param>
        /// <returns>fail or success after loading the completing the Load</returns>
        public bool LoadProgramInStation(string rapidModule, List<String> procedureList, string brushSpecification, string workpiece, out string reason)
        {
            // The result is true exactly when LoadModuleFromFile leaves reason empty. An exception
            // that escapes it is logged and leaves reason as it was.
            reason = string.Empty;
            try
            {
                this.LoadModuleFromFile(rapidModule, out reason);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }

            return reason == string.Empty;
        }

        /// <summary>
        /// To Sync module with all procedures present in the module data
        /// </summary>
        /// <param name="rapidModule">Full path of the Module</param>
        /// <param name="procedureList">List of Procedures selected in the Rapid Module</param>
        public async Task<RapidSyncResult> SyncToStationAsync(string rapidModule, List<String> procedureList)
        {
            // Always delegates to the first task of the parent controller with the Down direction,
            // whichever task this object wraps.
            return await this.ParentController.Tasks.First().SyncToHomeAsync(rapidModule, procedureList, SyncDirection.Down);
        }
        /// <summary>
        /// To Sync module with all procedures present in the module data
        /// </summary>
        /// <param name="rapidModule">Full path of the Module</param>
        /// <param name="procedureList">List of Procedures selected in the Rapid Module</param>
        public async Task<RapidSyncResult> SyncToHomeAsync(string rapidModule, List<String> procedureList, SyncDirection syncDirection = SyncDirection.Up)
        {
            // rapidModule is a file name relative to the programs directory, and the module name
            // is that name without its extension.
            string rapidModulefilepath = Path.Combine(ParentController.ProgramsDirectory, rapidModule);
            string moduleName = Path.GetFileNameWithoutExtension(rapidModule);

            // A missing file is first created as an empty module, so the sync has a file to work
            // on. For example, m3.mod gets the lines MODULE m3 and ENDMODULE.
            if (!File.Exists(rapidModulefilepath))
            {
                using (var sw = new StreamWriter(rapidModulefilepath, true, Encoding.UTF8))
                {
                    sw.WriteLine("MODULE {0}", moduleName);
                    sw.WriteLine("ENDMODULE");
                    sw.Close();
                }
            }

            // The sync itself is done by the station-wide SyncPath for this object's controller,
            // using the full file path and the module name.
            return await PaintStation.Instance.SyncPath(ParentController, rapidModulefilepath, Path.GetFileNameWithoutExtension(rapidModule), syncDirection);
        }

        /// <summary>
        /// To Sync module with all procedures present in the module data
        /// </summary>
        /// <param name="rapidModule">Full path of the Module</param>
        /// <param name="procedureList">List of Procedures selected in the Rapid Module</param>
        public void SyncToStation(string rapidModule, List<String> procedureList)
        {
            PaintController currentController = ParentController;

            // rapidModule may be a full path. If no file exists there, it is treated as a module
            // name under the programs directory with .mod added; if that does not exist either,
            // nothing happens.
            string rapidModulefilepath = rapidModule;
            if (!File.Exists(rapidModulefilepath))
            {
                rapidModulefilepath = Path.Combine(currentController.ProgramsDirectory, rapidModule + ".mod");
            }

            if(File.Exists(rapidModulefilepath))
            {
                string moduleName = Path.GetFileNameWithoutExtension(rapidModulefilepath);
                // Each listed name is matched to a procedure in this module or created new, then
                // made active with syncing switched on, and pulled down from the file.
                foreach(string path in procedureList)
                {
                    RsPathProcedure currPathProcedure = Task.FindPathProcedureFromModuleScope(path, moduleName);
                    if (currPathProcedure == null)
                    {
                        // A new procedure is added before it has a module; the module name is
                        // assigned after the if/else in both cases.
                        currPathProcedure = new RsPathProcedure(path);
                        Task.PathProcedures.Add(currPathProcedure);
                    }
                    else
                    {
                        // When a procedure was found, this loop replaces it with the last
                        // procedure in this module that has the same name.
                        foreach (RsPathProcedure currPathProcedure1 in Task.PathProcedures.ToList())
                        {
                            if (path == currPathProcedure1.Name && currPathProcedure1.ModuleName == moduleName)
                            {
                                currPathProcedure = currPathProcedure1;
                            }
                        }
                    }
                    currPathProcedure.ModuleName = moduleName;
                    Task.ActivePathProcedure = currPathProcedure;
                    currPathProcedure.Synchronize = true;
                    string uriString = "file://" + Path.Combine(rapidModulefilepath, path);

                    // Each sync is waited on synchronously through Result. A false result is
                    // logged, and the loop goes on to the next procedure.
                    if (!Task.SyncPathProcedureAsync(uriString, SyncDirection.Down, new List<SyncLogMessage>()).Result)
                    {
                        Helper.OutputLog(LogMessageSeverity.Error, currentController.Name, "Station could not be Synchronized");
                    }
                }
            }
        }

        /// <summary>
        /// To sync the module to station with all routines present in the module
        /// </summary>
        /// <param name="rapidModule"></param>
        /// <param name="procedureList"></param>
        /// <param name="allRoutines"></param>
        public void SyncToStation(string rapidModule, List<String> procedureList, bool allRoutines)
        {
            PaintController currentController = ParentController;
            string moduleName = Path.GetFileNameWithoutExtension(rapidModule);
            // Here the source is the module as loaded in the virtual controller, not a file.
            // Nothing happens when the module is not found.
            Module module = ControllerOperation.GetModule(currentController.VirtualController, Task.Name, moduleName);
            if (module != null)
            {
                foreach (Routine routine in ControllerOperation.GetRoutines(module))
                {
                    // allRoutines takes every routine of the module; otherwise only routines named
                    // in procedureList are taken.
                    if (allRoutines || procedureList.Contains(routine.Name))
                    {
                        RsPathProcedure currPath = Task.FindPathProcedureFromModuleScope(routine.Name, moduleName);
                        if (currPath == null)
                        {
                            currPath = new RsPathProcedure(routine.Name);
                            Task.PathProcedures.Add(currPath);
                        }
                        else
                        {
                            foreach (RsPathProcedure currPath1 in Task.PathProcedures.ToList())
                            {
                                if (routine.Name == currPath1.Name && currPath1.ModuleName == moduleName)
                                {
                                    currPath = currPath1;
                                }
                            }
                        }
                        currPath.ModuleName = moduleName;
                        Task.ActivePathProcedure = currPath;
                        currPath.Synchronize = true;

                        // After a successful pull, the target names used by paint instructions are
                        // gathered and passed to UpdateTargetNames. Both read the station's active
                        // task, which holds this procedure as active only when this task is that
                        // active task.
                        if (Task.SyncPathProcedureAsync($"{currPath.ModuleName}/{currPath.Name}", SyncDirection.Down, new List<SyncLogMessage>()).Result)
                        {
                            ArrayList list = this.GetTargetNamesFromPaintInstructions();
                            this.UpdateTargetNames(currPath.ModuleName, list);
                        }
                        else
                        {
                            Helper.OutputLog(LogMessageSeverity.Error, "", "Station could not be Synchronized");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To Get the Home and ready position of selected system in jont target format
        /// </summary>
        /// <param name="selectedTarget"></param>
        /// <returns></returns>
        public JointTarget GetPositionsFromRapid(string selectedTarget)
        {
            // A default JointTarget is the result when the controller is missing or not connected,
            // when the module is missing, or on any error.
            JointTarget jointTarget = new JointTarget();
            try
            {
                Controller vc = ParentController.VirtualController;
                if (vc != null && vc.Connected)
                {
                    // Getting the Target name
                    string name = selectedTarget == "jHomePos" ? "jHomePos" : selectedTarget == "jMtrlChPos" ? "jMtrlChPos" : selectedTarget == "jReadyPos" ? "jReadyPos" : selectedTarget == "jUserPos" ? "jUserPos" : "";
                    // The explicit name chain lets only jHomePos, jMtrlChPos, jReadyPos and
                    // jUserPos through. Any other non-empty value is looked up under an empty
                    // name, and if that lookup fails the error is logged and the default is
                    // returned.
                    if (!string.IsNullOrEmpty(selectedTarget))
                    {
                        // Values are read from the sysdata module of task T_ROB1, whatever task
                        // this object wraps. Without that module the default joint target is
                        // returned.
                        if (vc.Rapid.GetTask("T_ROB1").GetModule("sysdata") == null)
                        {
                            return jointTarget;
                        }
                        jointTarget = (JointTarget)vc.Rapid.GetTask("T_ROB1").GetModule("sysdata").GetRapidData(new string[] { name }).Value;
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return jointTarget;
        }

        #region UpdateWorkObjectData

        /// <summary>
        /// To Compare the Workobject in the selected module with the current value in Controller 
        /// If user wants to overwrite the value then it will fill localworkobject with the value get from Controller
        /// </summary>
        /// <param name="workobjectName"></param>
        /// <param name="moduleName"></param>
        public string UpdateWorkObjectData(string workobjectName, string moduleName)
        {
            // Get a reference to the controller and RAPID representations
            RapidData virtualWData = null;
            // Holds a message key for the caller. It stays empty when the name or module is
            // missing, or when either controller is not connected in online mode.
            string contents = string.Empty;
            Controller rc = null;
            try
            {
                if (string.IsNullOrEmpty(workobjectName)) return string.Empty;
                if (string.IsNullOrEmpty(moduleName)) return string.Empty;

                Controller vc = ParentController.VirtualController;
                if (vc == null)
                {
                    // Without a virtual controller nothing is compared or recorded.
                    return contents = "MESSAGE_CONTROLLER_NOT_STARTED";
                }

                Controllers.RapidDomain.Task tk = TaskInVC(vc);

                // Online mode compares the real controller's value with the virtual one and copies
                // the real value over when they differ. Offline mode only compares the virtual
                // value with the station's workobject.
                if (ParentController.IsOnline)
                {
                    // Connecting to the real controller happens on every call, and the connection
                    // is disposed when the method finishes.
                    rc = Controller.Connect(ParentController.LinkControllerInfo.SystemId, ConnectionType.RobotStudio, false);
                    Controllers.RapidDomain.Task rTk = TaskInVC(rc);

                    if (rc != null && rc.Connected && vc != null && vc.Connected)
                    {
                        // Get tha matching RAPID wobjdata (we need to fill this)
                        try
                        {
                            // An error reading the virtual value sets the key and leaves
                            // virtualWData null, which returns just below. The list call there
                            // records nothing, because it ignores null data.
                            virtualWData = tk.GetModule(moduleName).GetRapidData(new string[] { workobjectName });
                        }
                        catch
                        {
                            contents = "MESSAGE_WOBJ_DOESNOTEXIST_VIRTUAL";
                        }
                        
                        if (virtualWData == null)
                        {
                            AddToWorkobjectChangedList(workobjectName, moduleName, null);
                            return contents;
                        }

                        // Get thw wobjdata in the real controller to check if values are
                        // different from those already in the PP (and if so then
                        // update the PP and the local controller in RobotStudio)
                        Module rmod = null;
                        try
                        {
                            // When the module cannot be read from the real controller, the final
                            // else records the virtual value without any comparison. The key is
                            // set only when the read threw.
                            rmod = rTk.GetModule(moduleName);
                        }
                        catch
                        {
                            contents = "MESSAGE_WOBJ_DOESNOTEXIST_ONLINE";
                        }

                        if (rmod != null)
                        {
                            RapidData realWData = null;
                            try
                            {
                                realWData = rmod.GetRapidData(new string[] { workobjectName });
                            }
                            catch (RapidSymbolNotFoundException)
                            {
                                // The key says the workobject was not updated when an earlier step
                                // has already set a message, and otherwise that it is missing
                                // online.
                                if (string.IsNullOrEmpty(contents))
                                {
                                    contents = "MESSAGE_WOBJ_DOESNOTEXIST_ONLINE";
                                }
                                else
                                {
                                    contents = "MESSAGE_WOBJ_NOTUPDATED";
                                }
                            }

                            if (realWData != null)
                            {
                                if (realWData.Value != null)
                                {
                                    // Update the information available to this extension if it differs, and inform the user
                                    if (!virtualWData.StringValue.Equals(realWData.StringValue))
                                    {                                    
                                        // FillFromString parses the real controller's text form
                                        // into the virtual data's value object. That object is
                                        // then written back to the virtual controller and
                                        // recorded, with MSG_WOBJ_UPDATED as the result.
                                        IRapidData data = virtualWData.Value;
                                        data.FillFromString(realWData.StringValue);

                                        // We have the RobotWare MasterShip, so update the content directly
                                        if (vc.IsMaster)
                                        {
                                            virtualWData.Value = data;
                                            contents = "MSG_WOBJ_UPDATED";
                                            AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                                        }
                                        // We do NOT have the MasterShip, so request it before we update the content
                                        // (The using will assure it is released afterwards)
                                        else
                                        {
                                            using (Mastership.Request(vc))
                                            {
                                                virtualWData.Value = data;
                                                AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                                                contents = "MSG_WOBJ_UPDATED";
                                            }
                                        }
                                    }
                                    // The value is unchanged, so inform the user
                                    else
                                    {
                                        // When both controllers hold the same text, the value is
                                        // checked against the station workobject of the same name
                                        // and module, if one exists; otherwise the virtual value
                                        // is simply recorded.
                                        RsWorkObject robWobj = GetWorkObject(moduleName, workobjectName); //For offline case
                                        if (robWobj != null)
                                        {
                                            contents = GetComparisonResult(workobjectName, moduleName, robWobj, virtualWData);
                                        }
                                        else
                                        {
                                            AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                                        }
                                    }
                                }
                                else
                                {
                                    // With a null real value, or when the real data or module
                                    // could not be read in the branches below, the virtual value
                                    // is recorded as it is.
                                    AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                                }
                            }
                            else
                            {
                                AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                            }
                        }
                        else
                        {
                            AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                        }
                    }
                }
                else
                {
                    // Offline path: the same comparison against the station workobject, without a
                    // real controller connection.
                    RsWorkObject robWobj = GetWorkObject(moduleName, workobjectName); //For offline case
                    try
                    {
                        virtualWData = tk.GetModule(moduleName).GetRapidData(new string[] { workobjectName });
                    }
                    catch
                    {
                        contents = "MESSAGE_WOBJ_DOESNOTEXIST_VIRTUAL";
                    }
                    if (virtualWData != null)
                    {
                        if (robWobj != null)
                        {
                            contents = GetComparisonResult(workobjectName, moduleName, robWobj, virtualWData);
                        }
                        else
                        {
                            AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                        }
                    }
                    else
                    {
                        AddToWorkobjectChangedList(workobjectName, moduleName, null);
                    }

                    // This key overwrites whatever the comparison returned, so offline callers get
                    // MSG_WOBJ_NOCONNECTION. The comparison still records its entry in the changed
                    // list.
                    contents = "MSG_WOBJ_NOCONNECTION";
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the key reached so far is returned.
                Helper.ErrorLog(ex);
            }
            finally
            {
                // The real controller connection opened above is disposed on every exit path,
                // including the early returns.
                rc?.Dispose();
            }
            return contents;
        }

        /// <summary>
        /// To get Workobject with the module and wobj name
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="wobjName"></param>
        /// <returns></returns>
        public RsWorkObject GetWorkObject(string moduleName, string wobjName)
        {
            // Matches workobject name and module name ignoring case, and returns the first match
            // or null.
            return this.Task.FindDataDeclarationsByType(typeof(RsWorkObject)).ToList().FirstOrDefault(wobj => wobj.Name.Equals(wobjName, StringComparison.InvariantCultureIgnoreCase) && wobj.ModuleName.Equals(moduleName, StringComparison.InvariantCultureIgnoreCase)) as RsWorkObject;
        }

        /// <summary>
        /// To get the comparison between the Robot and Virtual controller workobject
        /// </summary>
        /// <param name="workobjectName"></param>
        /// <param name="moduleName"></param>
        /// <param name="wobj"></param>
        /// <param name="virtualWData"></param>
        /// <returns></returns>
        private string GetComparisonResult(string workobjectName, string moduleName, RsWorkObject wobj, RapidData virtualWData)
        {
            string time;
            // The result is MSG_WOBJ_UPDATED when the station workobject differs from the virtual
            // controller value and MSG_WOBJ_UPTODATE when they match. The value is recorded in
            // both cases.
            if (!MathHelper.CompareWorkObject(wobj, (WobjData)virtualWData.Value))
            {
                AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                time = "MSG_WOBJ_UPDATED";
            }
            else
            {
                AddToWorkobjectChangedList(workobjectName, moduleName, virtualWData);
                time = "MSG_WOBJ_UPTODATE";
            }

            return time;
        }

        /// <summary>
        /// To Add the changed workobject info to wobjChangeCollection
        /// </summary>
        /// <param name="workobjectName"></param>
        /// <param name="moduleName"></param>
        /// <param name="virtualWData"></param>
        private void AddToWorkobjectChangedList(string workobjectName, string moduleName, RapidData virtualWData)
        {
            // Only a value holding WobjData is recorded. Null data or other data types leave the
            // list unchanged.
            if (virtualWData != null && virtualWData.Value is WobjData)
            {
                WobjInfo wobjInfo = virtualWData != null ? new WobjInfo(moduleName, (WobjData)virtualWData.Value) : new WobjInfo(moduleName, WobjData.Empty);
                // The first entry per workobject name wins, and later values for that name are not
                // stored.
                if (!wobjModuleChangedList.ContainsKey(workobjectName))
                    wobjModuleChangedList.Add(workobjectName, wobjInfo);
            }
        }

        /// <summary>
        /// To clear the workobject changed List 
        /// </summary>
        public void ClearWobjChangedList()
        {
            wobjModuleChangedList.Clear();
        }

        /// <summary>
        /// To Save changed workobject to the locally created module 
        /// </summary>
        /// <param name="workObjectName"></param>
        /// <param name="moduleName"></param>
        public async void SyncWorkObjectData(string workObjectName, string moduleName)
        {
            //First will create an workobject in the active station under specified module
            this.CreateWorkobject(workObjectName, moduleName);            

            // The declaration is created first, so the data sync below has a workobject in the
            // station to fill.
            Controller vc = ParentController.VirtualController;
            if (vc != null)
            {
                Controllers.RapidDomain.Task tk = TaskInVC(vc);

                if (tk != null)
                {
                    try
                    {
                        Module mod = tk.GetModule(moduleName);
                        if (mod != null)
                        {
                            // Save the updated module to disk, and sync it to our station 
                            // (then we have an up to date wobjdata in our station that we can read)
                            mod.SaveToFile(AppConfiguration.CommonPaintAppDataDirectory);
                            // The saved file is looked for under the module name with no extension
                            // added. Only when it is there is the named workobject pulled down
                            // from it, after which the file is deleted.
                            string filename = Path.Combine(AppConfiguration.CommonPaintAppDataDirectory, moduleName);
                            if (File.Exists(filename))
                            {
                                // As an async void method this cannot be awaited, so
                                // SyncWorkobjects returns before these syncs finish. Exceptions
                                // thrown here are logged by the catch below.
                                await Task.SyncDataAsync("file://" + filename + "/" + workObjectName, SyncDirection.Down, new List<SyncLogMessage>());
                                File.Delete(filename);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Helper.ErrorLog(ex);
                    }
                }
            }
        }

        /// <summary>
        /// To Create all confirmed workobject as work object data object in current task for syncing to PC
        /// </summary>
        public void CreateWorkobjects()
        {
            // Creates a declaration for each recorded workobject in its recorded module. Names
            // that are already declared are left alone by CreateWorkobject.
            foreach (var wobj in wobjModuleChangedList.Keys)
            {
                WobjInfo info = wobjModuleChangedList[wobj];                
                CreateWorkobject(wobj, info.ModuleName);
            }
        }

        /// <summary>
        /// To create workobject data declaration in the current task
        /// </summary>
        /// <param name="workObjectName"></param>
        /// <param name="moduleName"></param>
        private void CreateWorkobject(string workObjectName, string moduleName)
        {
            // Skips names already used in the task scope or already declared in the module, so a
            // second call adds nothing.
            if (Task.IsValidRapidNameInTaskScope(workObjectName) && Task.FindDataDeclarationFromModuleScope(workObjectName, moduleName) == null)
            {
                // This will create a data declaration
                RsDataDeclaration wobjData = new RsWorkObject()
                {
                    Name = workObjectName,
                    ModuleName = moduleName
                };
                Task.DataDeclarations.Add(wobjData);
            }
        }
        #endregion
        
        /// <summary>
        /// To sync all the workorbject which are updated by the user
        /// </summary>
        public void SyncWorkobjects()
        {
            foreach (var wobj in wobjModuleChangedList.Keys)
            {
                WobjInfo info = wobjModuleChangedList[wobj];
                // Each call starts an async sync and does not wait for it, so the syncs for
                // several workobjects may overlap.
                SyncWorkObjectData(wobj, info.ModuleName);
            }
        }

        #region DeleteModules
        public bool DeleteModules()
        {
            // True once at least one module is deleted. False when none qualified, or when the
            // controller is missing or disconnected.
            bool status = false;
            try
            {
                Controller vc = ParentController.VirtualController;
                if (vc != null && vc.Connected)
                {
                    foreach (Module mod in this.TaskInVC(vc).GetModules())
                    {
                        // Only user modules qualify; system, read-only, no-view, no-step-in and
                        // encoded modules are kept.
                        if (!mod.IsSystem && !mod.IsReadOnly && !mod.IsNoView && !mod.IsNoStepIn && !mod.IsEncoded)
                        {
                            // Deleting needs mastership. It is requested only when not already
                            // held, and the using block releases it.
                            if (vc.IsMaster)
                            {
                                mod.Delete();
                                status = true;
                            }
                            else
                            {
                                using(Mastership.Request(vc))
                                {
                                    mod.Delete();
                                    status = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (GenericControllerException)
            {
                // A controller error returns false even if some modules were already deleted
                // before it.
                status = false;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                status = false;
            }
            return status;
        }

        public void DeleteSpecificModules(List<string> modulesToDelete)
        {
            try
            {
                Controller vc = ParentController.VirtualController;
                if (vc != null && vc.Connected)
                {
                    foreach (Module mod in this.TaskInVC(vc).GetModules())
                    {
                        // Same filter as DeleteModules, limited to the listed names, which must
                        // match the module name exactly. Errors are only logged.
                        if (modulesToDelete.Contains(mod.Name) && !mod.IsSystem && !mod.IsReadOnly && !mod.IsNoView && !mod.IsNoStepIn && !mod.IsEncoded)
                        {
                            if (vc.IsMaster)
                            {
                                mod.Delete();
                            }
                            else
                            {
                                using (Mastership.Request(vc))
                                {
                                    mod.Delete();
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
        }

        #endregion


        /// <summary>
        /// Create a Target with the joint target in the e.System provided
        /// </summary>
        /// <param name="rapidInfo">joint target Info retrieved from Rapid</param>
        /// <param name="task">the task in which the joint target needs to be added</param>
        /// <returns></returns>
        public bool CreateTargetWithRapidInfo(JointTarget rapidInfo, RsTask task)
        {
            bool status = false;
            try
            {
                // The joint target is always named jHomePos in module sysdata and stored as a
                // constant, whatever rapidInfo was read from.
                RsJointTarget jointTarget = new RsJointTarget();
                jointTarget.Name = "jHomePos";
                jointTarget.ModuleName = "sysdata";
                jointTarget.StorageType = RapidStorageType.Constant;
                
                // All six external axis values and all six robot axis values are copied from the
                // controller data.
                ExternalAxisValues ExAxis = new ExternalAxisValues();
                ExAxis.Eax_a = rapidInfo.ExtAx.Eax_a;
                ExAxis.Eax_b = rapidInfo.ExtAx.Eax_b;
                ExAxis.Eax_c = rapidInfo.ExtAx.Eax_c;
                ExAxis.Eax_d = rapidInfo.ExtAx.Eax_d;
                ExAxis.Eax_e = rapidInfo.ExtAx.Eax_e;
                ExAxis.Eax_f = rapidInfo.ExtAx.Eax_f;

                RobotAxisValues RobAxis = new RobotAxisValues();
                RobAxis.Rax_1 = rapidInfo.RobAx.Rax_1;
                RobAxis.Rax_2 = rapidInfo.RobAx.Rax_2;
                RobAxis.Rax_3 = rapidInfo.RobAx.Rax_3;
                RobAxis.Rax_4 = rapidInfo.RobAx.Rax_4;
                RobAxis.Rax_5 = rapidInfo.RobAx.Rax_5;
                RobAxis.Rax_6 = rapidInfo.RobAx.Rax_6;

                jointTarget.SetExternalAxes(ExAxis, false);
                jointTarget.SetRobotAxes(RobAxis, false);

                // When sysdata already declares jHomePos, that declaration is kept and the values
                // just built are discarded, so an existing home position is not changed.
                RsDataDeclaration found = task.FindDataDeclarationFromModuleScope(jointTarget.Name, "sysdata");
                if (found == null)
                {
                    task.DataDeclarations.Add(jointTarget);
                    jointTarget.IsInline = false;
                }
                else
                    jointTarget = found as RsJointTarget;

                JointTgt = jointTarget;
                // True unless an exception was logged; JointTgt then refers to the new or existing
                // declaration.
                status = true;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return status;
        }
        #region Get/Update TargetNames
        /// <summary>
        /// To Get Target Names used in instructions of the current Active Procedure
        /// </summary>
        /// <returns></returns>
        public ArrayList GetTargetNamesFromPaintInstructions()
        {
            // Works on the active project's station and its active task, not on this object's
            // task. When there is no active procedure the list is empty.
            Station selStation = Project.ActiveProject as Station;
            ArrayList targetList = new ArrayList();
            try
            {
                if (selStation.ActiveTask.ActivePathProcedure != null)
                {
                    foreach (RsInstruction inst in selStation.ActiveTask.ActivePathProcedure.Instructions)
                    {
                        // For instructions whose name starts with PaintL, the first argument's
                        // value is collected as a target name.
                        if (inst.Name.StartsWith("PaintL"))
                        {
                            RsInstructionArgument[] arguments = inst.InstructionArguments.ToArray();
                            targetList.Add(arguments[0].Value);

                            //Checking if wobj is missing then fill it with default Wobj0
                            RsMoveInstruction moveInst = inst as RsMoveInstruction;
                            // An empty workobject argument is filled with wobj0 on every move
                            // instruction, PaintL or not, so this method also changes the
                            // instructions it reads.
                            if (moveInst.GetWObjArgument().Value == string.Empty)
                                moveInst.GetWObjArgument().Value = "wobj0";
                        }
                        else if (!inst.Name.StartsWith("PaintL") && inst is RsMoveInstruction)
                        {
                            //Checking if wobj is missing then fill it with default Wobj0
                            RsMoveInstruction moveInst = inst as RsMoveInstruction;
                            if (moveInst.GetWObjArgument().Value == string.Empty)
                                moveInst.GetWObjArgument().Value = "wobj0";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            // Names are collected in instruction order and may repeat.
            return targetList;
        }

        /// <summary>
        /// Update the target names
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="list"></param>
        public void UpdateTargetNames(string moduleName, ArrayList list)
        {
            try
            {
                Station selStation = Project.ActiveProject as Station;
                Hashtable targetNames = new Hashtable();

                // An empty list leaves everything unchanged.
                if (list.Count > 0)
                {
                    foreach (RsTarget target in selStation.ActiveTask.Targets)
                    {
                        // Targets whose name starts with il and that match a listed robtarget name
                        // in moduleName are marked inline. Every matching target, il or not, is
                        // renamed to its robtarget's name.
                        if (target.Name.StartsWith("il"))
                        {
                            foreach (string nam in list)
                            {
                                //if both are same update inline
                                if (target.RobTarget.Name == nam && target.RobTarget.ModuleName == moduleName)
                                {
                                    target.RobTarget.IsInline = true;
                                    target.Name = target.RobTarget.Name;
                                    // Each listed name is recorded once, mapped to the name of the
                                    // robtarget it matched.
                                    if (!targetNames.ContainsKey(nam))
                                    {
                                        targetNames.Add(nam, target.RobTarget.Name);
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (string name in list)
                            {
                                if (target.RobTarget.Name == name && target.RobTarget.ModuleName == moduleName)
                                {
                                    if (target.RobTarget.Local)
                                    {
                                        target.RobTarget.Local = true;
                                    }

                                    target.Name = target.RobTarget.Name;

                                    if (!targetNames.ContainsKey(name))
                                    {
                                        targetNames.Add(name, target.RobTarget.Name);
                                    }
                                }
                            }
                        }
                    }

                    // Any instruction in the active procedure whose first argument equals a
                    // recorded name gets that argument set to the mapped robtarget name.
                    foreach (DictionaryEntry dict in targetNames)
                    {
                        foreach (RsInstruction selInstruction in selStation.ActiveTask.ActivePathProcedure.Instructions)
                        {
                            RsInstructionArgument[] arguments = selInstruction.InstructionArguments.ToArray();
                            if (arguments.Length != 0)
                            {
                                if (arguments[0].Value == dict.Key.ToString())
                                {
                                    arguments[0].Value = dict.Value.ToString();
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
        }       
        #endregion

        #region LoadProgram
        /// <summary>
        /// Load the module in respective controller
        /// </summary>
        /// <param name="rapidModule"></param>
        /// <param name="tk"></param>
        /// <returns></returns>
        private bool LoadModuleInController(string rapidModule, Controllers.RapidDomain.Task tk)
        {
            bool status = false;
            // Loading happens only while the simulation is running or paused; otherwise false is
            // returned without touching the controller.
            if (Simulator.State == SimulationState.Running || Simulator.State == SimulationState.Paused)
            {
                // Replace mode swaps out a module of the same name that is already in the task.
                status = tk.LoadModuleFromFile(rapidModule, RapidLoadMode.Replace);                
            }
            return status;
        }

        /// <summary>
        /// To Load Module from file
        /// </summary>
        /// <param name="rapidModule">Module File Path</param>
        /// <param name="reason">Reason incase of exception</param>
        /// <returns>Success/Failure</returns>
        public bool LoadModuleFromFile(string rapidModule, out string reason)
        {
            bool status = false;
            // reason holds a message key on failure and stays empty on success.
            reason = string.Empty;
            try
            {
                PaintController currController = ParentController;

                Controllers.RapidDomain.Task currTask = this.TaskInVC(currController.VirtualController);

                if (currController.VirtualController != null)
                {
                    // Only Init or ManualFullSpeed mode allows loading; any other mode gives
                    // AUTO_MODE_REQUEST.
                    if (currController.VirtualController.OperatingMode== ControllerOperatingMode.Init
                        || currController.VirtualController.OperatingMode == ControllerOperatingMode.ManualFullSpeed)
                    {
                        // Mastership is requested only when not already held, and the using block
                        // releases it.
                        if (currController.VirtualController.IsMaster)
                        {
                            status = LoadModuleInController(rapidModule, currTask);
                        }
                        else
                        {
                            using (Mastership.Request(currController.VirtualController))
                            {
                                status = LoadModuleInController(rapidModule, currTask);
                            }
                        }

                        // A false result, including the stopped-simulation case inside
                        // LoadModuleInController, gives UNABLE_TO_LOADPROGRAM.
                        if (!status)
                            reason = "UNABLE_TO_LOADPROGRAM" ;
                    }
                    else
                        reason = "AUTO_MODE_REQUEST" ;
                }
                else
                    reason = "UNABLE_TO_LOADPROGRAM";
            }
            catch (GenericControllerException)
            {
                // Every exception maps to the same key and is not logged.
                reason = "UNABLE_TO_LOADPROGRAM";
            }
            catch (Exception)
            {
                reason = "UNABLE_TO_LOADPROGRAM";
            }
            return status;
        }
        #endregion

        #region GetProcedureByID
        /// <summary>
        /// The selected procedureId
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        public PaintPath GetProcedureByID(string uniqueID)
        {
            PaintPath selectedProcedure = null;
            try
            {
                foreach (PaintProgram program in this.Programs)
                {
                    //if condition will be executed as soon as the Procedure is found and will break the execution of outer foreach loop
                    selectedProcedure = program.PathCollection.Where(path => path.ID == uniqueID).FirstOrDefault();
                    // The first match across programs in their order wins; null when no path has
                    // the id.
                    if(selectedProcedure != null)
                    break;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return selectedProcedure;
        }
        #endregion

        #region CreateConveyorWobj
        public RsWorkObject CreateConveyorWorkobject(string conveyorName, bool fromUI)
        {
            // The whole creation is one undo step. On failure the step is discarded and the
            // exception rethrown, and the finally block ends the step either way.
            Project.UndoContext.BeginUndoStep("Create ConveyorWorkObject");
            PaintController currentController = PaintStation.Instance.ActiveController;
            // Always uses the first task of the station's active controller, not this object's
            // task.
            PaintTask currentTask = currentController.Tasks[0];
            try
            {
                RsWorkObject objwobj = new RsWorkObject();
                if(!fromUI)
                {
                    // Without a name from the UI, the next free wobjtrack_ name is taken with a
                    // step of 1, for example wobjtrack_1 when none exist.
                    objwobj.Name = currentTask.Task.GetValidRapidName("wobjtrack", "_", 1);
                }
                else
                {
                    objwobj.Name = conveyorName;
                }

                objwobj.Visible = true;
                objwobj.ShowName = true;
                objwobj.RobotHold = false;
                // The user frame is tied to mechanical unit CNV1 and is not programmed, and the
                // workobject is not held by the robot.
                objwobj.UserFrameMechanicalUnit = "CNV1";
                objwobj.UserFrameProgrammed = false;

                currentTask.Task.DataDeclarations.Add(objwobj);
                currentTask.Task.ActiveWorkObject = (RsWorkObject)(currentTask.Task.FindDataDeclarationFromModuleScope(objwobj.Name, objwobj.ModuleName));
                // The second assignment makes the new object the active workobject, whatever the
                // lookup above returned.
                currentTask.Task.ActiveWorkObject = objwobj;
                Helper.OutputLog(LogMessageSeverity.Information, currentController.Irc5Controller.DisplayName + " : " + objwobj.Name + " created.");
                return currentTask.Task.ActiveWorkObject;
            }
            catch
            {
                Project.UndoContext.CancelUndoStep(CancelUndoStepType.DiscardChanges);
                throw;
            }
            finally
            {
                Project.UndoContext.EndUndoStep();
            }
        }
        #endregion

        #region Instruction descriptions and process definitions
        public RsActionInstructionDescription FindActionInstructionDescription(string instName)
        {
            try
            {
                // Null when the description is missing or is not an action description; errors are
                // logged.
                if (Task.InstructionDescriptions.Contains(instName))
                {
                    RsActionInstructionDescription description = Task.InstructionDescriptions[instName] as RsActionInstructionDescription;
                    if (description != null)
                        return description;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }

        public RsMoveInstructionDescription FindMoveInstructionDescription(string instName)
        {
            try
            {
                // Same lookup, accepting only move instruction descriptions.
                if (Task.InstructionDescriptions.Contains(instName))
                {
                    RsMoveInstructionDescription description = Task.InstructionDescriptions[instName] as RsMoveInstructionDescription;
                    if (description != null)
                        return description;
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return null;
        }

        public RsProcessDefinition FindProcessDefinition(string procDefName)
        {
            // Null when no process definition has that name.
            if (Task.ProcessDefinitions.Contains(procDefName))
                return Task.ProcessDefinitions[procDefName];

            return null;
        }

        public RsProcessTemplate FindProcessTemplate(RsProcessDefinition procDef, string procTemplateName)
        {
            // Linear search; the first template with an exactly equal name wins, otherwise null.
            for (int i = 0; i < procDef.ProcessTemplates.Count; i++)
            {
                if (procDef.ProcessTemplates[i].Name == procTemplateName)
                    return procDef.ProcessTemplates[i];
            }
            return null;
        }
        #endregion

        public RsJointTarget FindJointTargetByName(string jointTargetName)
        {
            // Case-sensitive match on the name; the first one found, or null.
            foreach (RsJointTarget jointTarget in Task.FindDataDeclarationsByType(typeof(RsJointTarget)))
            {
                if (jointTarget.Name == jointTargetName)
                    return jointTarget;
            }
            return null;
        }

        /// <summary>
        /// Checks if the data needs to be synchronized; in real controller mode each data is synchronized once
        /// </summary>
        /// <param name="dataTypeName"></param>
        /// <param name="dataName"></param>
        /// <param name="realControllerMode"></param>
        /// <param name="updatedData"></param>
        /// <returns></returns>
        public bool NeedToSynchronizeData(string dataTypeName, string dataName, bool realControllerMode, Hashtable updatedData)
        {
            // Outside real controller mode every call returns true, and nothing is recorded in the
            // table.
            if (realControllerMode)
            {
                // The key joins the lower-cased type and data names; for example, tooldata and
                // Tool1 give tooldatatool1.
                string key = dataTypeName.ToLower(CultureInfo.InvariantCulture) + dataName.ToLower(CultureInfo.InvariantCulture);
                // A key seen before returns its stored flag. This method only ever stores true, so
                // false can come back only from entries the caller put in the table.
                if (updatedData.Contains(key))
                    return (bool)updatedData[key];

                // The first request for a key records it and returns true, so each piece of data
                // is synchronized once per table.
                updatedData.Add(key, true);
            }
            return true;
        }

        #region ToolData
        public List<RsToolData> GetTaskToolData()
        {
            List<RsToolData> toolDataList = new List<RsToolData>();
            try
            {
                StationHelper.GetStation();
                // Declarations are fetched by the type name tooldata and kept only if they are
                // RsToolData. On error the list gathered so far is returned.
                foreach (RsDataDeclaration dataDec in Task.FindDataDeclarationsByType("tooldata"))
                {
                    if (dataDec is RsToolData)
                        toolDataList.Add(dataDec as RsToolData);
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            return toolDataList;
        }

        public RsToolData CheckAndGetTaskToolData(string tdName)
        {
            // Without a task nothing is looked up or generated.
            if (Task == null)
                return null;

            RsToolData toolData = GetTaskToolData(tdName);
            if (toolData != null)
                return toolData;

            // A missing tooldata is created with default values, so with a task set this returns a
            // tooldata unless generation throws.
            return GenerateTooldata(tdName);
        }

        public RsToolData GetTaskToolData(string tdName)
        {
            string name = tdName;
            // A qualified name keeps only the part after the last slash: T_ROB1/tool1 becomes
            // tool1, which is then compared ignoring case.
            int index = name.LastIndexOf('/');
            if (index >= 0)
                name = tdName.Substring(index + 1);

            foreach (RsToolData toolData in GetTaskToolData())
            {
                if (toolData.Name.ToLower() == name.ToLower())
                    return toolData;
            }
            return null;
        }

        public Matrix4 GetTaskToolDataFrame(string tdName)
        {
            RsToolData toolData = CheckAndGetTaskToolData(tdName);
            // Identity is returned only when there is no task, because a missing tooldata is
            // generated.
            if (toolData == null)
                return Matrix4.Identity;

            return toolData.Frame.Matrix;
        }

        public void AttachTool(GraphicComponent tool)
        {
            if (Task == null || tool == null)
                return;

            // The tool is attached to the first flange of the task's mechanism.
            Task.Mechanism.GetFlanges()[0].Attach((IAttachableChild)tool, true);
            Mechanism toolMechanism = tool as Mechanism;
            // Only tool mechanisms add tooldata: one per tool data info, named and framed from
            // that info. When the name is already declared, the user is asked whether to replace
            // the declaration; answering no keeps the existing one.
            if (toolMechanism != null && toolMechanism.MechanismType == MechanismType.Tool)
            {
                foreach (ToolDataInfo info in toolMechanism.GetToolDataInfo())
                {
                    RsToolData toolData = new RsToolData();
                    toolData.Name = info.Name;
                    toolData.Frame.GlobalMatrix = info.ToolFrame;
                    RsDataDeclaration existing = Task.FindDataDeclarationFromModuleScope(toolData.Name, toolData.ModuleName);
                    if (existing != null)
                    {
                        if (UIHelper.ShowPPPMessageBox("There already exists a tooldata named " + toolData.Name + ". Do you want to replace it?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Task.DataDeclarations.Remove(existing);
                            Task.DataDeclarations.Add(toolData);
                        }
                    }
                    else
                    {
                        Task.DataDeclarations.Add(toolData);
                    }
                }
            }
        }

        public void DetachTool(GraphicComponent tool)
        {
            if (Task == null || tool == null)
                return;

            try
            {
                // Errors from detaching are only logged.
                Task.Mechanism.GetFlanges()[0].Detach((IAttachableChild)tool);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public bool TooldataExists(string tdName)
        {
            // Compares by DisplayName, while GetTaskToolData compares by Name.
            foreach (RsDataDeclaration dataDec in Task.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                RsToolData toolData = dataDec as RsToolData;
                if (toolData != null && toolData.DisplayName == tdName)
                    return true;
            }
            return false;
        }

        public RsToolData GenerateTooldata(string tdName)
        {
            // New tooldata: identity frame, held by the robot, persistent, synchronized, with an
            // empty module name. Its load data is built from mass 1.0, a (0, 0, 0.01) vector,
            // identity orientation and a (0.01, 0.01, 0.01) vector.
            RsToolData toolData = new RsToolData();
            toolData.Name = tdName;
            toolData.Frame.Matrix = Matrix4.Identity;
            toolData.RobotHold = true;
            toolData.Synchronize = true;
            toolData.ModuleName = "";
            toolData.StorageType = RapidStorageType.Persistent;
            Task.DataDeclarations.Add(toolData);

            RsLoadData loadData = new RsLoadData(1.0, new Vector3(0.0, 0.0, 0.01), Quaternion.Identity, new Vector3(0.01, 0.01, 0.01));
            toolData.LoadData = loadData;

            // This second Add runs only when a lookup by the given name does not find the tool
            // after the first Add.
            if (toolData != null && GetTaskToolData(tdName) == null)
                Task.DataDeclarations.Add(toolData);

            return toolData;
        }
        #endregion

        #region Workobjects
        public List<RsWorkObject> GetTaskWobjs()
        {
            List<RsWorkObject> wobjList = new List<RsWorkObject>();
            // Every RsWorkObject declaration in the task, in the order the task returns them.
            foreach (RsDataDeclaration dataDec in Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                RsWorkObject wobj = dataDec as RsWorkObject;
                if (wobj != null)
                    wobjList.Add(wobj);
            }
            return wobjList;
        }

        public bool WobjExists(string wobjName)
        {
            foreach (RsDataDeclaration dataDec in Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                RsWorkObject wobj = dataDec as RsWorkObject;
                // Matches DisplayName, while GetWobjByName matches Name.
                if (wobj != null && wobj.DisplayName == wobjName)
                    return true;
            }
            return false;
        }

        public RsWorkObject GetWobjByName(string name)
        {
            foreach (RsDataDeclaration dataDec in Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
            {
                RsWorkObject wobj = dataDec as RsWorkObject;
                // Exact, case-sensitive Name match across all modules; the first one found, or
                // null.
                if (wobj != null && wobj.Name == name)
                    return wobj;
            }
            return null;
        }

        public RsWorkObject CheckAndGetTaskWobj(string name, string moduleName)
        {
            // An existing workobject is found by name in any module, so moduleName only applies to
            // a newly created one.
            RsWorkObject wobj = GetWobjByName(name);
            if (wobj != null)
                return wobj;

            // A new workobject is persistent, synchronized and not held by the robot, and is added
            // to the task before it is returned.
            wobj = new RsWorkObject();
            wobj.Name = name;
            wobj.RobotHold = false;
            wobj.Synchronize = true;
            wobj.ModuleName = moduleName;
            wobj.StorageType = RapidStorageType.Persistent;
            Task.DataDeclarations.Add(wobj);
            return wobj;
        }
        #endregion

        #region Robot joints
        public void JumpHome(RsTask task, bool updateController)
        {
            Mechanism mechanism = task.Mechanism;
            // updateController is passed through to the mechanism together with its home joint
            // values.
            mechanism.SetJointValues(mechanism.GetHomePosition(), updateController);
        }

        public double[] GetRobotJointValues(RsTask task)
        {
            return task.Mechanism.GetJointValues();
        }

        public bool SetRobotJointValues(RsTask task, double[] jointValues)
        {
            Mechanism mechanism = task.Mechanism;
            // Without a mechanism false is returned; otherwise the result of setting the joints,
            // with the controller flag off.
            if (mechanism == null)
                return false;

            return mechanism.SetJointValues(jointValues, false);
        }

        public void TaskJumpHome()
        {
            try
            {
                // The command acts on the current selection, so the selection is replaced with
                // this task first, and the previous selection is lost.
                Selection.SelectedObjects.Clear();
                Selection.SelectedObjects.Add(Task);
                UIHelper.GetCmdBarJumpHome().Execute();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public void SetActiveTask()
        {
            try
            {
                // Makes this task the station's active task; errors are logged.
                StationHelper.GetStation().ActiveTask = Task;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public void TaskJointJog()
        {
            try
            {
                // Same selection pattern as TaskJumpHome, running the joint-jog command on this
                // task.
                Selection.SelectedObjects.Clear();
                Selection.SelectedObjects.Add(Task);
                UIHelper.GetCmdBarModifyMechJoint().Execute();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }
        #endregion

        #region Templates
        /// <summary>
        /// Replaces the paint and conveyor instruction templates of the task with the ones in the template folders
        /// </summary>
        private void AddTemplates()
        {
            try
            {
                // Existing paint descriptions and definitions are removed only when Paint.xml is
                // present, so the import that follows replaces them instead of adding to them.
                string templateFile = Path.Combine(StationHelper.PPPaintInstructionTemplatesFolder, "Paint.xml");
                if (File.Exists(templateFile))
                {
                    DeleteInstructionDescription("PaintL");
                    DeleteInstructionDescription("PaintLDO");
                    DeleteInstructionDescription("PaintC");
                    DeleteInstructionDescription("SetBrush");
                    DeleteProcessDefinition("Paint");
                    DeleteProcessDefinition("PaintDO");
                    DeleteProcessDefinition("ProcessDefinitions_Paint_0");
                    DeleteProcessDefinition("ProcessDefinitions_PaintC_0");
                    DeleteProcessDefinition("ProcessDefinitions_PaintDO_0");
                }
                // ImportProcessDefinitions throws when the file is missing. The catch then logs
                // it, and the conveyor template below is not imported either.
                ImportProcessDefinitions(templateFile);

                templateFile = Path.Combine(StationHelper.PPTemplatesActionInstFolder, "CnvSync.xml");
                if (File.Exists(templateFile))
                {
                    // CnvSync is removed and re-imported the same way, when its file exists.
                    DeleteInstructionDescription("CnvSync");
                }
                ImportProcessDefinitions(templateFile);
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }

        public void ImportProcessDefinitions(string xmlFileName)
        {
            string fileName = xmlFileName;
            // A missing file raises an exception instead of being skipped.
            if (!File.Exists(fileName))
                throw new FileNotFoundException(string.Format("XML file '{0}' not found", fileName));

            using (XmlTextReader reader = new XmlTextReader(xmlFileName))
            {
                // With no resolver set, the reader does not fetch external resources that the XML
                // refers to.
                reader.XmlResolver = null;
                Task.ImportProcessDefinitions(reader);
            }
        }

        public void DeleteProcessDefinition(string definitionName)
        {
            RsProcessDefinition procDef = null;
            // Nothing is removed when no definition has the name.
            Task.ProcessDefinitions.TryGetProcessDefinition(definitionName, out procDef);
            if (procDef != null)
                Task.ProcessDefinitions.Remove(procDef);
        }

        public void DeleteInstructionDescription(string descriptionName)
        {
            RsInstructionDescription description = null;
            // Nothing is removed when no description has the name.
            Task.InstructionDescriptions.TryGetInstructionDescription(descriptionName, out description);
            if (description != null)
                Task.InstructionDescriptions.Remove(description);
        }
        #endregion

        #region Instructions
        public RsPathCallInstruction CreateProcedureCallInstruction(string procedureName)
        {
            return new RsPathCallInstruction(procedureName);
        }

        public RsActionInstruction CreateActionInstruction(string DescriptionName, string TemplateName)
        {
            try
            {
                // Null when the description is missing or has no template of that name. A
                // description that is not an action description makes the cast throw, which also
                // gives null.
                if (Task.InstructionDescriptions.Contains(DescriptionName) && GetActionInstructionTemplate((RsActionInstructionDescription)Task.InstructionDescriptions[DescriptionName], TemplateName) != null)
                    return new RsActionInstruction(Task, DescriptionName, TemplateName);

                return null;
            }
            catch
            {
                return null;
            }
        }

        private RsInstructionTemplate GetActionInstructionTemplate(RsActionInstructionDescription ActionInstructionDescription, string TemplateName)
        {
            // The first template with an exactly equal name, or null.
            for (int i = 0; i < ActionInstructionDescription.InstructionTemplates.Count; i++)
            {
                if (ActionInstructionDescription.InstructionTemplates[i].Name == TemplateName)
                    return ActionInstructionDescription.InstructionTemplates[i];
            }
            return null;
        }
        #endregion

        #region Simulation
        public void EnableSimulation(bool setActive)
        {
            // Uses the station's first simulation configuration and this controller's entry in it,
            // and sets the Active flag of this task's entry.
            ControllerSimulationConfiguration controllerConfig = PaintStation.Instance.Station.SimulationConfigurations.FirstOrDefault().ControllerConfigurations[ParentController.Irc5Controller];
            if (controllerConfig != null && Task != null)
                controllerConfig.TaskConfigurations[Task].Active = setActive;
        }

        public bool SetEntryPoint(string procedureName)
        {
            bool status = true;
            try
            {
                // Sets this task's entry point in the active station's first simulation
                // configuration. Any error is logged and gives false.
                ControllerSimulationConfiguration controllerConfig = Station.ActiveStation.SimulationConfigurations[0].ControllerConfigurations[ParentController.Irc5Controller];
                if (controllerConfig != null)
                    controllerConfig.TaskConfigurations[Task].EntryPoint = procedureName;
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
                status = false;
            }
            return status;
        }
        #endregion

        #endregion
    }
}
