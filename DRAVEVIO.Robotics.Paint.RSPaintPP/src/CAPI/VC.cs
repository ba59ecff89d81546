/*
 * Connects the add-in to the virtual controllers of the active station and runs program queries
 * and edits on them. InitScanner or UpdateController rebuilds the shared RsVirtControllers list.
 * Each station controller with at least one task gets a PpRsControllerInfo entry, and a live
 * Controller object is then attached to each matching entry. ConnectionChanged events are
 * subscribed only when every attach succeeds. Disconnects reported by PpRsVirtControllers are
 * passed on through ControllerDisconnected. The query and edit methods look controllers up in that
 * list, so they find nothing until one of the two build methods has run.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using RS = DRAVEVIO.Robotics.RobotStudio.Stations;
using RBCont = DRAVEVIO.Robotics.Controllers;
using System.Windows;
using RBCont_Disc = DRAVEVIO.Robotics.Controllers.Discovery;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI
{
    /// <summary>
    /// Owns one PpRsVirtControllers for its whole life. The constructor subscribes to that object's
    /// disconnect event, and Dispose unsubscribes, tears down every connection and releases it.
    /// </summary>
    public class VC : IDisposable
    {
        #region Callback Events

        public delegate void VCEventHandler(object sender, EventArgs e);

        #endregion Callback Events

        #region Member Variables

        public PpRsVirtControllers RsVirtControllers;
        /// <summary>
        /// Holds the handlers added through ControllerDisconnected.
        /// RsVirtControllerList_ControllerDisconnected invokes them with a null sender.
        /// </summary>
        private VCEventHandler ck;
        public event VCEventHandler ControllerDisconnected
        {
            add { ck += value; }
            remove { ck -= value; }
        }
        /// <summary>
        /// Created on the first InitScanner call and reused by later calls. Dispose drops the
        /// reference.
        /// </summary>
        private RBCont_Disc.NetworkScanner scanner;
        #endregion Member Variables


        #region CS Implementation

        /// <summary>
        /// The constructor of the class.
        /// <b>Do not call IRC/API functions in the constructor!</b>
        /// </summary>
        public VC()
        {
            RsVirtControllers = new PpRsVirtControllers();
            // Passes list-level disconnect notices on to this object's own subscribers.
            RsVirtControllers.ControllerDisconnected += new PpRsVirtControllers.VCEventHandler(RsVirtControllerList_ControllerDisconnected);
        }

        /// <summary>
        /// Called before the destructor of the CS component is invoked. The CS implementation shall
        /// perform all necessary action to remove all references of this object.
        /// </summary>
        public void Dispose()
        {
            if (RsVirtControllers != null)
            {
                // A new delegate for the same instance method compares equal to the one added in
                // the constructor, so this removes that subscription.
                RsVirtControllers.ControllerDisconnected -= new PpRsVirtControllers.VCEventHandler(RsVirtControllerList_ControllerDisconnected);
            }
            // Logs off and disposes connected controllers and empties the list before the owned
            // PpRsVirtControllers releases its helper controls.
            ResetControls();
            RsVirtControllers.Dispose();
            RsVirtControllers = null;
            scanner = null;
        }
        #endregion CS Implementation

        #region Public Functions

        /// <summary>
        /// Can be called more than once. It checks for a null list, and the list is left empty
        /// afterwards, so a second call finds nothing to tear down.
        /// </summary>
        public void ResetControls()
        {
            if (RsVirtControllers != null)
            {
                RsVirtControllers.DeactivateVirtControllerEvents();
            }
        }
        /// <summary>
        /// Initialize the Controler Scanner
        /// </summary>
        public bool InitScanner()
        {
            // Clears the list and drops existing connections first, so a repeated call rebuilds
            // the list from scratch instead of appending duplicate entries.
            RsVirtControllers.DeactivateVirtControllerEvents();
            RS.Station RsStation = (RS.Station)DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject;
            // Cnt counts only the controllers that were accepted, while i stays the station index.
            // Example: with station controllers A (no tasks), B and C, B gets Cnt 0 with station
            // index 1, and C gets Cnt 1 with station index 2.
            int Cnt = 0;
            for (int i = 0; i < RsStation.Irc5Controllers.Count; i++)
            {
                LgController LController = new LgController(RsStation.Irc5Controllers[i]);
                PpRsControllerInfo wRInfo = new PpRsControllerInfo(LController, Cnt, i);
                // Controllers that have no task get no entry, and no connection is ever attached
                // for them.
                if (wRInfo.TaskInfoList.Count > 0)
                {
                    RsVirtControllers.List.Add(wRInfo);
                    LController.ControllerIndex = i;
                    Cnt = Cnt + 1;
                }
            }
            bool isAllControllerOk = true;
            try
            {
                //Force refresh RsController[] list
                if (this.scanner == null)
                {
                    this.scanner = new RBCont_Disc.NetworkScanner();
                }
                // Scan refreshes the discovery data. GetControllers below then filters it down to
                // virtual controllers only.
                scanner.Scan();

                RBCont.ControllerInfo[] TouchControllerList = scanner.GetControllers(RBCont_Disc.NetworkScannerSearchCriterias.Virtual);
                // Finding no virtual controllers, or having no station entries to match them
                // against, counts as a failure.
                if (TouchControllerList.Length > 0 && RsVirtControllers.List.Count > 0)
                {
                    for (int i = 0; i < TouchControllerList.Length; i++)
                    {
                        // Discovered controllers without a base directory are skipped.
                        if (TouchControllerList[i].BaseDirectory != null)
                        {
                            // Discovered controllers are matched by system name against each
                            // entry's ShortName. A discovered controller with no matching entry is
                            // ignored and does not count as a failure.
                            PpRsControllerInfo RsInfo = RsVirtControllers.FindRsControllerInfo(TouchControllerList[i].SystemName);
                            if (RsInfo != null)
                            {
                                RsInfo.VirtController = new RBCont.Controller(TouchControllerList[i].SystemId);
                                RsInfo.BaseDirectory = TouchControllerList[i].BaseDirectory.ToString();
                                RBCont.Controller login = RBCont.ControllerFactory.CreateFrom(TouchControllerList[i]);
                                // The first controller that fails this check stops the loop,
                                // leaving the later entries without a connection, and the whole
                                // call then reports false.
                                if (IsControllerInReadyMode(login) == true)
                                {
                                    RsInfo.VirtControllerAdd(login);
                                }
                                else
                                {
                                    isAllControllerOk = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    isAllControllerOk = false;
                }
            }
            catch
            {
                isAllControllerOk = false;
            }

            // Events are subscribed only when the list has entries and every attach succeeded. In
            // any other case everything is torn down, so no half-connected list is left behind.
            if (RsVirtControllers.List.Count > 0 && isAllControllerOk != false)
            {
                RsVirtControllers.ActivateVirtControllerEvents();
            }
            else
            {
                ResetControls();
            }
            return isAllControllerOk;
        }

        public bool UpdateController()
        {
            // Builds the list from the station's own controller objects instead of a network scan.
            // Only controllers that are paused, or whose connection is neither initializing nor
            // connected, are taken.
            RsVirtControllers.DeactivateVirtControllerEvents();
            RS.Station RsStation = (RS.Station)DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject;
            int Cnt = 0;
            for (int i = 0; i < RsStation.Irc5Controllers.Count; i++)
            {
                if (
                    RsStation.Irc5Controllers[i].SystemState == RS.SystemState.Paused ||
                    (
                    RsStation.Irc5Controllers[i].ControllerConnection.State != global::RobotStudio.API.Internal.ApiControllerConnectionState.Initializing &&
                    RsStation.Irc5Controllers[i].ControllerConnection.State != global::RobotStudio.API.Internal.ApiControllerConnectionState.Connected)
                   )
                {
                    LgController LController = new LgController(RsStation.Irc5Controllers[i]);
                    // Both index arguments are Cnt, so here the entry's numbers equal its position
                    // in the list, unlike InitScanner, which also passes the station index.
                    PpRsControllerInfo wRInfo = new PpRsControllerInfo(LController, Cnt, Cnt);
                    if (wRInfo.TaskInfoList.Count > 0)
                    {
                        RsVirtControllers.List.Add(wRInfo);
                        LController.ControllerIndex = Cnt;
                        Cnt = Cnt + 1;
                    }
                }
            }
            bool isAllControllerOk = true;
            try
            {
                if (RsStation.Irc5Controllers.Count > 0 && RsVirtControllers.List.Count > 0)
                {
                    for (int i = 0; i < RsStation.Irc5Controllers.Count; i++)
                    {
                        // Station controllers without a system path are skipped.
                        if (RsStation.Irc5Controllers[i].SystemPath != null)
                        {
                            PpRsControllerInfo RsInfo = RsVirtControllers.FindRsControllerInfo(RsStation.Irc5Controllers[i].Name);
                            if (RsInfo != null)
                            {
                                // Uses the same state test as the first loop, so connections are
                                // attached only to controllers that produced an entry.
                                if (
                                    RsStation.Irc5Controllers[i].SystemState == RS.SystemState.Paused ||
                                    (
                                    RsStation.Irc5Controllers[i].ControllerConnection.State != global::RobotStudio.API.Internal.ApiControllerConnectionState.Initializing &&
                                    RsStation.Irc5Controllers[i].ControllerConnection.State != global::RobotStudio.API.Internal.ApiControllerConnectionState.Connected)
                                   )
                                {
                                    // Surrounding double quotes are trimmed and the value is
                                    // lowercased before parsing. A value that is not a GUID makes
                                    // the Guid constructor throw, which the catch below turns into
                                    // false.
                                    string str = RsStation.Irc5Controllers[i].SystemId.ToLower().Trim('\"');
                                    System.Guid id = new System.Guid(str);

                                    RsInfo.VirtController = new RBCont.Controller(id);
                                    RsInfo.BaseDirectory = RsStation.Irc5Controllers[i].SystemPath.ToString();

                                    // Unlike InitScanner, the same Controller instance stored in
                                    // VirtController is the one passed to VirtControllerAdd.
                                    if (IsControllerInReadyMode(RsInfo.VirtController) == true)
                                    {
                                        RsInfo.VirtControllerAdd(RsInfo.VirtController);
                                    }
                                    else
                                    {
                                        isAllControllerOk = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    isAllControllerOk = false;
                }
            }
            catch
            {
                isAllControllerOk = false;
            }

            if (RsVirtControllers.List.Count > 0 && isAllControllerOk != false)
            {
                RsVirtControllers.ActivateVirtControllerEvents();
            }
            else
            {
                ResetControls();
            }
            return isAllControllerOk;
        }
        /// <summary>
        /// Returns false for null and true for any other controller. The controller itself is never
        /// queried.
        /// </summary>
        private bool IsControllerInReadyMode(RBCont.Controller Cont)
        {
            bool retVal = false;
            try
            {
                if (Cont == null)
                {
                    return false;
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
            }
            return retVal;
        }

        /// <summary>
        /// The controller status is updated again
        /// </summary>
        /// <returns>True if the function is executed successfully.</returns>
        public bool UpdateControllerInfo()
        {
            // Returns false when the list is missing or empty. Entries without an attached
            // controller are skipped. The first entry that is not ready, or whose refresh fails,
            // returns false at once. An exception is logged, the overall result becomes false, and
            // the loop goes on.
            bool allControllerInfoOK = true;
            if (RsVirtControllers == null)
            {
                return false;
            }
            if (RsVirtControllers.List.Count == 0)
            {
                return false;
            }
            if (RsVirtControllers == null)
            {
                return false;
            }
            for (int i = 0; i < RsVirtControllers.List.Count; i++)
            {
                try
                {
                    PpRsControllerInfo RsControllerInfo = RsVirtControllers.List[i];
                    if (RsControllerInfo.VirtController != null)
                    {
                        if (!RsControllerInfo.InReadyMode())
                        {
                            return false;
                        }
                        // Update Info
                        if (!RsControllerInfo.UpdateControllerInfo())
                        {
                            return false;
                        }
                    }
                }
                catch (Exception c)
                {
                    PaintAddin.ErrorLog(c);
                    allControllerInfoOK = false;
                }
            }
            return allControllerInfoOK;
        }

        private void RsVirtControllerList_ControllerDisconnected(object sender, EventArgs e)
        {
            // The sender is always null and fresh EventArgs replace the original ones, so
            // subscribers cannot tell which controller dropped.
            EventArgs ee = new EventArgs();
            if (this.ck != null)
            {
                this.ck(null, ee);
            }
        }

        /// <summary>
        /// Logs on as the default user and reports any failure as false instead of throwing.
        /// </summary>
        private bool ControllerLogon(RBCont.Controller VirtController)
        {
            try
            {
                VirtController.Logon(RBCont.UserInfo.DefaultUser);
                return true;
            }
            catch
            {
                return false;
            }

        }

        public void ResetProgramPointer(string SystemPath, RS.RsTask RsTask)
        {
            LgTask wLTask = new LgTask(RsTask);
            RS.RsIrc5Controller RsController = RsTask.Parent as RS.RsIrc5Controller;
            // Looks up the connection by the station controller's Name, matched against entry
            // ShortName. When there is no entry, or no attached controller, the method does
            // nothing.
            RBCont.Controller VControllers = RsVirtControllers.GetVirtController(RsController.Name);
            if (VControllers != null)
            {
                // Any exception in this block, whether from the mastership request, the mode
                // change, the task lookup or the reset, is logged as a warning and not rethrown.
                try
                {
                    // Rapid mastership is held across both the mode change and the reset, and the
                    // using block releases it even when an exception is thrown.
                    using (RBCont.Mastership.Request(VControllers.Rapid))
                    {
                        if (VControllers.OperatingMode != DRAVEVIO.Robotics.Controllers.ControllerOperatingMode.Auto)
                        {
                            SetOperatingModeAuto(VControllers);
                        }
                        RBCont.RapidDomain.Task VirtualTask = FindTaskByName(VControllers, RsTask.Name);
                        VirtualTask.ResetProgramPointer();
                    }
                }
                catch (Exception ex)
                {
                    PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Warning, VControllers.Name, "Could not get Mastership, " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Only a timeout is caught here. Other exceptions from Attach or ChangeMode reach the
        /// caller; in ResetProgramPointer that caller logs them.
        /// </summary>
        private void SetOperatingModeAuto(RBCont.Controller aController)
        {
            RBCont.VirtualPanel panel = RBCont.VirtualPanel.Attach(aController);
            try
            {
                panel.ChangeMode(RBCont.ControllerOperatingMode.Auto);
            }
            catch (TimeoutException ex)
            {
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Warning, aController.Name, "Could not go to Auto, " + ex.Message);
            }
            finally
            {
                panel.Dispose();
            }
        }

        /// <summary>
        /// Deletes the file only when it exists. IO and permission errors are logged instead of
        /// thrown.
        /// </summary>
        private static void DeleteFile(string FileName)
        {
            try
            {
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        public bool ForceAllControllersToAutoMode()
        {
            // Entries are processed in list order. An entry that is not ready ends the loop
            // without marking failure. A failed mode change is logged, marks failure and also ends
            // the loop, so later entries are left unchanged.
            bool allAutoModeOK = true;
            for (int i = 0; i < RsVirtControllers.List.Count; i++)
            {
                PpRsControllerInfo rsControllerInfo = RsVirtControllers.List[i];
                if (!rsControllerInfo.InReadyMode())
                {
                    break;
                }
                bool autoModeOK = rsControllerInfo.ForceControllerToAutoMode();
                if (!autoModeOK)
                {
                    PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, rsControllerInfo.ShortName, "Controller is not in Auto Mode");
                    allAutoModeOK = false;
                    break;
                }
            }
            return allAutoModeOK;
        }

        /// <summary>
        /// Checks if the module is in the Rapid program
        /// </summary>
        /// <returns>True if the module is in the Rapid program.</returns>
        public bool ContainsModule(RobotStudio.ProjectObject rsTask, string moduleName, bool checkSystemModulesOnly)
        {
            // The connection is found by LgController.ShortName(), which must equal the entry's
            // ShortName. Module names are compared exactly and are case-sensitive. With
            // checkSystemModulesOnly set, a non-system module of the same name does not count. A
            // missing controller or task yields false.
            LgController Cont = new LgController((RS.RsIrc5Controller)rsTask.Parent);
            RBCont.Controller vControllers = RsVirtControllers.GetVirtController(Cont.ShortName());
            if (vControllers != null)
            {
                RBCont.RapidDomain.Task vTask = FindTaskByName(vControllers, rsTask.Name);
                if (vTask != null)
                {
                    RBCont.RapidDomain.Module[] modules = vTask.GetModules();
                    foreach (RBCont.RapidDomain.Module module in modules)
                    {
                        if (checkSystemModulesOnly)
                        {
                            if (module.IsSystem && module.Name == moduleName)
                            {
                                return true;
                            }
                        }
                        else if (module.Name == moduleName)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Remove a module from the Rapid program
        /// </summary>
        /// <returns>True if successful</returns>
        public bool RemoveModule(RobotStudio.ProjectObject RsTask, string ModuleName)
        {
            LgController Cont = new LgController((RS.RsIrc5Controller)RsTask.Parent);
            // This lookup goes by base directory through FindRsControllerInfo(RsIrc5Controller),
            // not by name as ContainsModule does.
            PpRsControllerInfo RsControllerInfo = RsVirtControllers.FindRsControllerInfo(Cont.Controller);
            if (RsControllerInfo == null)
            {
                return false;
            }
            if (!RsControllerInfo.InReadyMode())
            {
                return false;
            }
            // Auto mode is forced before the removal. If it cannot be reached, the error is logged
            // and the module stays loaded.
            bool wModeAutoOK = RsControllerInfo.ForceControllerToAutoMode();
            if (wModeAutoOK)
            {
                LgVcTask VcTask = new LgVcTask(RsControllerInfo.VirtController, RsTask.Name);
                // A null VcTask means no task was resolved for the name, so nothing is removed.
                if (VcTask.VcTask != null)
                {
                    VcTask.RemoveModule(ModuleName);
                    return true;
                }
            }
            else
            {
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, RsControllerInfo.ShortName, "Failed to RemoveModule: " + ModuleName + "Controller not in Auto Mode");
            }
            return false;
        }

        /// <summary>
        /// This function searches for all the modules which are loaded on the virtual controller task and
        /// removes every module that isn't a system module from the task.
        /// </summary>
        /// <param name="rsTask">The RsTask containing the modules.</param>
        /// <returns>Boolean value indicating the function executed successfully</returns>
        public bool CleanTaskModules(RobotStudio.ProjectObject rsTask)
        {
            // The parent is cast before the try, so the catch can still name the controller in its
            // log message.
            RS.RsIrc5Controller controller = (RS.RsIrc5Controller)rsTask.Parent;
            try
            {
                LgController Cont = new LgController(controller);
                PpRsControllerInfo RsControllerInfo = RsVirtControllers.FindRsControllerInfo(Cont.Controller);
                if (RsControllerInfo == null)
                {
                    return false;
                }
                if (!RsControllerInfo.InReadyMode())
                {
                    return false;
                }
                bool wModeAutoOK = RsControllerInfo.ForceControllerToAutoMode();
                if (wModeAutoOK)
                {
                    LgVcTask VcTask = new LgVcTask(RsControllerInfo.VirtController, rsTask.Name);
                    PpModuleInfoList modulesInfoList = VcTask.GetModuleInfoList();
                    if (VcTask.VcTask != null)
                    {
                        foreach(PpModuleInfo mInfo in modulesInfoList)
                        {
                            // Only non-system modules are removed, one at a time, using the module
                            // list that was read before the loop.
                            if (!mInfo.IsSystem)
                                VcTask.RemoveModule(mInfo.Name);
                        }
                    }
                }
                else
                {
                    PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, controller.ToString(), "Failed to clean modules in task: " + rsTask.Name + "reason: Controller not in Auto Mode");
                    return false;
                }
                return true;
            }
            catch(Exception ex)
            {
                // Any failure during lookup, the mode change or a removal is logged with the task
                // name and returns false. Modules removed before the failure stay removed.
                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Error, controller.ToString(), "Failed to clean modules in task: " + rsTask.Name + "reason: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks if a procedure is in the Rapid program
        /// </summary>
        /// <returns>True if the procedure is in the Rapid program.</returns>
        public bool ContainsProcedure(RobotStudio.ProjectObject RsTask, string ProcedureName)
        {
            LgController Cont = new LgController((RS.RsIrc5Controller)RsTask.Parent);
            // Looks up the connection by ShortName, just as ContainsModule does. The routine
            // search itself is done by SearchTaskForProcName.
            RBCont.Controller vControllers = RsVirtControllers.GetVirtController(Cont.ShortName());
            if (vControllers != null)
            {
                RBCont.RapidDomain.Task vTask = FindTaskByName(vControllers, RsTask.Name);
                if (vTask != null)
                {
                    return SearchTaskForProcName(vTask, ProcedureName);
                }
            }
            return false;
        }
        /// <summary>
        /// Perform a Mastership action with the given Controller object.
        /// </summary>
        /// <returns>Mastership object if successful, otherwise null.</returns>
        private RBCont.Mastership RequestMaterShip(RBCont.Controller Cont)
        {
            // Mastership is requested only in Auto mode. In any other mode, or when the request
            // throws, null is returned. A non-null result holds Rapid mastership until it is
            // disposed, as the using block in ResetProgramPointer shows.
            try
            {
                RBCont.Mastership Mast = null;
                if (Cont.OperatingMode == RBCont.ControllerOperatingMode.Auto)
                {
                    Mast = RBCont.Mastership.Request(Cont.Rapid);
                }
                return Mast;
            }
            catch (System.Exception ex)
            {
                PaintAddin.ErrorLog(ex);
                return null;
            }
        }
        /// <summary>
        /// Gets a Task object from the task name.
        /// </summary>
        /// <returns>Task object if successful, otherwise null.</returns>
        private RBCont.RapidDomain.Task FindTaskByName(RBCont.Controller Controller, string TaskName)
        {
            // The match on the task name is exact and case-sensitive. The first match wins, and no
            // match gives null.
            RBCont.RapidDomain.Task[] Tasks = Controller.Rapid.GetTasks();
            for (int i = 0; i < Tasks.Length; i++)
            {
                if (Tasks[i].Name == TaskName)
                {
                    return Tasks[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the procedure name from the given task.
        /// </summary>
        /// <returns>True if the procedure is found.</returns>
        private bool SearchTaskForProcName(RBCont.RapidDomain.Task Task, string ProcedureName)
        {
            // Every routine found is logged as information. The loop does not stop at a match, so
            // all eligible modules are still searched and logged. Names are lowercased before
            // comparing, so "Main" matches "main".
            bool recieve = false;
            RBCont.RapidDomain.Module[] Mods = Task.GetModules();
            foreach (RBCont.RapidDomain.Module Mod in Mods)
            {
                // Encoded, no-view, read-only, system and view-only modules are skipped, so a
                // routine that exists only in such a module is reported as absent.
                if (Mod.IsEncoded == false && Mod.IsNoView == false && Mod.IsReadOnly == false && Mod.IsSystem == false && Mod.IsViewOnly == false)
                {
                    // A block search that is not recursive and limited to routines, with global
                    // symbols included, is run once for each module.
                    RBCont.RapidDomain.RapidSymbolSearchProperties search = new RBCont.RapidDomain.RapidSymbolSearchProperties();
                    search.SearchMethod = RBCont.RapidDomain.SymbolSearchMethod.Block;
                    search.GlobalSymbols = true;
                    search.Recursive = false;
                    search.Types = RBCont.RapidDomain.SymbolTypes.Routine;
                    // A failed search gives null, and that module then adds nothing to the result.
                    RBCont.RapidDomain.RapidSymbol[] RSymbol = GetRapidSymbolsInModule(Mod, search, string.Empty);
                    if (RSymbol != null)
                    {
                        foreach (RBCont.RapidDomain.RapidSymbol Symbol in RSymbol)
                        {
                            try
                            {
                                PaintAddin.OutputLog(RobotStudio.LogMessageSeverity.Information, "Found: " + Task.Name + " " + Mod.Name + " " + Symbol.Name.ToString());
                                if (Symbol.Name.ToLower() == ProcedureName.ToLower())
                                {
                                    recieve = true;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                PaintAddin.ErrorLog(ex);
                            }
                        }
                    }
                }
            }
            return recieve;
        }

        private RBCont.RapidDomain.RapidSymbol[] GetRapidSymbolsInModule(RBCont.RapidDomain.Module Module, RBCont.RapidDomain.RapidSymbolSearchProperties SearchProperties, string DataType)
        {
            try
            {
                // Any exception from the search becomes null, which SearchTaskForProcName treats
                // as a module with no symbols.
                return Module.SearchRapidSymbol(SearchProperties, DataType, string.Empty);
            }
            catch
            {
                return null;
            }
        }
        #endregion Public Functions
    }

}
