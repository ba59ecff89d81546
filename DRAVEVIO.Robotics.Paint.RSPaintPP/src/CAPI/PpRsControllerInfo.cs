/*
 * Holds the add-in's view of one virtual controller. The constructor copies names and paths from
 * the LgController, collects its motion tasks, creates the brush folders and, when a brush-table
 * station exists, registers a brush-table system under the short name. The live Controller is
 * attached later through VirtControllerAdd, which also logs on, and the controller methods rely on
 * that call having been made. UpdateControllerInfo turns installed RobotWare options into the
 * CCEnable, VCBSEnable and ConveyorEnable flags. The other methods check readiness, force Auto
 * mode and stop RAPID execution, logging failures through PaintAddin.OutputLog and returning
 * false.
 */
using System;
using System.Collections;
using ArrayList = System.Collections.ArrayList;
using System.Threading;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;

using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio.Stations.Forms;

using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.VirtualApplicator;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI
{
    public class PpRsControllerInfo
    {
        public int Index;
        public string BaseDirectory;
        public string ShortName;
        public string ToolTipText;
        public int ControllerIndex;
        public PpRsTaskInfoList TaskInfoList;
        public Controller VirtController;
        public int PaintStrokeInfo;
        /// <summary>
        /// Set true only when VirtControllerAdd performs a logon itself, and false when that logon
        /// throws; ControllerLogOff acts only when it is true.
        /// </summary>
        public bool IsLoggedIn;
        private bool bellChecked;
        public string RobotWarePath = string.Empty;
        BrushTableSystem BTSystemObj;
        private bool isVCBSEnable = false;
        private bool isCCEnable = false;

        public PpRsControllerInfo(LgController LgController, int Index, int ControllerIndex)
        {
            // Until VirtControllerAdd supplies a controller, UpdateControllerInfo and InReadyMode
            // return false.
            VirtController = null;
            this.Index = Index;
            this.ControllerIndex = ControllerIndex;
            BaseDirectory = LgController.BaseDirectory;
            ShortName = LgController.ShortName();
            ToolTipText = LgController.Controller.SystemId;

            TaskInfoList = LgController.GetAllMotionTasks();
            // Runs after BaseDirectory is assigned because both folder paths are built from it.
            CreateFolderStructure();

            if (PaintAddin.BTStationObj != null)
            {
                BTSystemObj = new BrushTableSystem();
                BTSystemObj.SystemName = ShortName;
                PaintAddin.BTStationObj.BrushTableSystemCollection.Add(BTSystemObj);
            }
        }
        /// <summary>
        /// Creates BaseDirectory\BrushSpecification and BaseDirectory\IPS\A1Brush when missing;
        /// CreateDirectory also makes the intermediate IPS folder. File-system exceptions are not
        /// caught and leave the constructor.
        /// </summary>
        private void CreateFolderStructure()
        {
            if (!System.IO.Directory.Exists(BaseDirectory + @"\BrushSpecification"))
            {
                System.IO.Directory.CreateDirectory(BaseDirectory + @"\BrushSpecification");
            }
            if (!System.IO.Directory.Exists(BaseDirectory + @"\IPS\A1Brush"))
            {
                System.IO.Directory.CreateDirectory(BaseDirectory + @"\IPS\A1Brush");
            }
        }

        /// <summary>
        /// The setter replaces the brush table only when one is already registered; if no
        /// brush-table station existed at construction, the backing field stays null and every
        /// assignment is dropped.
        /// </summary>
        internal BrushTableSystem SystemBrushTable
        {
            get { return BTSystemObj; }
            set
            {
                if (BTSystemObj != null)
                {
                    BTSystemObj = value;
                }
            }
        }
        
        /// <summary>
        /// Linear, case-sensitive search by task name; a miss returns a new default PpRsTaskInfo
        /// rather than null, so it can only be told apart by its empty TaskName.
        /// </summary>
        public PpRsTaskInfo FindPpRsTaskInfo(string TaskName)
        {
            for (int i = 0; i < TaskInfoList.Count; i++)
                if (TaskInfoList[i].TaskName == TaskName) return TaskInfoList[i];
            return new PpRsTaskInfo();
        }

        /// <summary>
        /// A miss returns a default object whose TaskIndex is 0, so a lookup of index 0 yields an
        /// object with that index whether or not such a task exists.
        /// </summary>
        public PpRsTaskInfo FindPpRsTaskInfo(int TaskIndex)
        {
            for (int i = 0; i < TaskInfoList.Count; i++)
                if (TaskInfoList[i].TaskIndex == TaskIndex)
                    return TaskInfoList[i];
            return new PpRsTaskInfo();
        }

        /// <summary>
        /// Logs on as the default user and reports any exception as false; unlike VirtControllerAdd
        /// it leaves IsLoggedIn unchanged.
        /// </summary>
        public bool ControllerLogOn()
        {
            try
            {
                VirtController.Logon(UserInfo.DefaultUser);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool BellChecked
        {
            get { return this.bellChecked; }
            set { this.bellChecked = value; }
        }
        public bool VCBSEnable
        {
            get { return isVCBSEnable; }
            set { isVCBSEnable = value; }
        }
        public bool CCEnable
        {
            get { return isCCEnable; }
            set { isCCEnable = value; }
        }
        public bool ConveyorEnable { get; set; }
        /// <summary>
        /// Scans every installed RobotWare option once. Flags are only ever set to true here, never
        /// cleared, so a repeated call cannot switch a feature off. Any exception is logged and
        /// returns false, and flags set before it stay set.
        /// </summary>
        public bool UpdateControllerInfo()
        {
            bool RetVal = true;

            try
            {
                if (VirtController == null) return false;

                if (VirtController != null)
                {
                    #region Robotware options
                    for (int i = 0; i < VirtController.RobotWare.Options.Count; i++)
                    {
                        RobotWareOption option = VirtController.RobotWare.Options[i];

                        // Color change is enabled when the small, medium or large package lists
                        // its color-change sub-option; package names match as substrings,
                        // sub-option names exactly.
                        if (IsOption(option.Description, "PaintWare Small package") && option.SubOptions.Count > 0)
                        {
                            RobotWareOptionCollection subOptions;
                            subOptions = option.SubOptions;
                            foreach (RobotWareOption subOption in subOptions)
                            {
                                if (subOption.Description == "Small Package Color Change")
                                {
                                    CCEnable = true;
                                }
                            }
                        }
                        if (IsOption(option.Description, "PaintWare Medium package") && option.SubOptions.Count > 0)
                        {
                            RobotWareOptionCollection subOptions;
                            subOptions = option.SubOptions;
                            foreach (RobotWareOption subOption in subOptions)
                            {
                                if (subOption.Description == "Medium Package Color Change")
                                {
                                    CCEnable = true;
                                }
                            }
                        }
                        // Only the large package can set VCBSEnable, through its compact CBS
                        // handler sub-option.
                        if (IsOption(option.Description, "PaintWare Large package") && option.SubOptions.Count > 0)
                        {
                            RobotWareOptionCollection subOptions;
                            subOptions = option.SubOptions;
                            foreach (RobotWareOption subOption in subOptions)
                            {
                                if (subOption.Description == "Compact CBS Robot (Handler)")
                                {
                                    VCBSEnable = true;
                                }
                                if (subOption.Description == "Large Package Color Change")
                                {
                                    CCEnable = true;
                                }
                            }
                        }

                        // Substring match, so any option whose description contains this text sets
                        // ConveyorEnable.
                        if (IsOption(option.Description, ("606-1")))
                        {
                            ConveyorEnable = true;
                        }
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " UpdateControllerInfo: ", ex.ToString());
                RetVal = false;
            }
            return RetVal;
        }
        
        /// <summary>
        /// True only when RAPID reports Stopped; every exception, including one from a null
        /// controller, is swallowed and reads as false, so false means running or unknown.
        /// </summary>
        public bool AllTasksNotExecuting()
        {
            bool RetVal = false;

            try
            {
                RetVal = VirtController.Rapid.ExecutionStatus == DRAVEVIO.Robotics.Controllers.RapidDomain.ExecutionStatus.Stopped;
            }
            catch
            {
            }

            return RetVal;
        }
        
        /// <summary>
        /// Returns false at the first failed condition: the controller must be connected, at the
        /// mechanical-unit-sync run level, in none of the unknown, guard-stop or emergency-stop
        /// states, and in none of the unknown, changing, transition or system-failure modes.
        /// Exceptions are logged and also give false.
        /// </summary>
        public bool InReadyMode()
        {
            bool RetVal = false;

            try
            {
                if (VirtController == null) return false;
                if (!VirtController.Connected) return false;
                if (VirtController.RunLevel != Level.LevelMechanicalUnitSync) return false;
                if (VirtController.State == ControllerState.Unknown || VirtController.State == ControllerState.GuardStop || VirtController.State == ControllerState.EmergencyStop) return false;
                if (VirtController.OperatingMode == ControllerOperatingMode.ModeUnknown || VirtController.OperatingMode == ControllerOperatingMode.ChangeMode || VirtController.OperatingMode == ControllerOperatingMode.Transition || VirtController.OperatingMode == ControllerOperatingMode.SysFail) return false;

                RetVal = true;
            }
            catch (DRAVEVIO.Robotics.GeneralException ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " VcInReadyMode Failed: ", ex.Message);
            }
            catch
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " VcInReadyMode Failed ", "");
            }
            return RetVal;
        }
        
        public bool ForceControllerToAutoMode()
        {
            return ForceControllerToAutoMode(false);
        }

        /// <summary>
        /// Returns true at once when the mode is already Auto. Otherwise it attaches a
        /// VirtualPanel, starts an asynchronous change with acknowledgement on, and polls the mode
        /// instead of waiting on the callback. VirtController is read before the try block, so it
        /// must be set.
        /// </summary>
        public bool ForceControllerToAutoMode(bool ShowMsgBox)
        {
            bool RetVal = false;
            VirtualPanel vp = null;

            if (VirtController.OperatingMode == ControllerOperatingMode.Auto)
            {
                RetVal = true;
            }
            else
            {
                try
                {
                    vp = VirtualPanel.Attach(VirtController);
                    vp.AcknowledgeModeChanges = true;
                    vp.BeginChangeOperatingMode(ControllerOperatingMode.Auto, new AsyncCallback(ChangedMode), vp);

                    // After a first 100 ms wait it polls every 100 ms for at most 100 retries,
                    // giving up after about 10.1 seconds (100 + 100 × 100 ms).
                    int retryCount = 0;
                    Thread.Sleep(100);
                    while (VirtController.OperatingMode != ControllerOperatingMode.Auto && retryCount < 100)
                    {
                        Thread.Sleep(100);
                        retryCount++;
                    }

                    if (VirtController.OperatingMode == ControllerOperatingMode.Auto)
                    {
                        RetVal = true;
                    }
                    else
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " ForceControllerToAutoMode Failed: ", "");
                    }
                }
                catch (DRAVEVIO.Robotics.GeneralException ex)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " ForceControllerToAutoMode Failed: ", ex.Message);
                }
                catch (TimeoutException ex)
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " ForceControllerToAutoMode Failed: ", ex.Message);
                }
                catch
                {
                    PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " ForceControllerToAutoMode Failed: ", "");
                }
                finally
                {
                    // Runs on every outcome: the message box appears only on failure with
                    // ShowMsgBox set, and the panel is disposed whenever Attach succeeded.
                    if (!RetVal)
                    {
                        if (ShowMsgBox)
                        {
                            System.Windows.Forms.MessageBox.Show(ShortName + 
                                ": Not able to set the controller to Auto Mode\r\nRetry Operation",
                                ResManager.GetString("MSG_PP_NAME"),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    }
                    if (vp != null)
                    {
                        vp.Dispose();
                    }
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Completion callback for BeginChangeOperatingMode; it does nothing because the result is
        /// detected by polling OperatingMode.
        /// </summary>
        void ChangedMode(IAsyncResult iar)
        {
            return;
        }
        
        /// <summary>
        /// Errors are ignored and IsLoggedIn keeps its value after logging off.
        /// </summary>
        public void ControllerLogOff()
        {
            try
            {
                if (IsLoggedIn) VirtController.Logoff();
            }
            catch { }
        }

        /// <summary>
        /// An already stopped program counts as success with no stop issued. Otherwise it requests
        /// an immediate stop and polls every 200 ms up to 200 times, about 40 seconds, before
        /// logging a failure; exceptions are logged and return false.
        /// </summary>
        public bool StopProgramExecution()
        {
            bool RetVal = false;

            try
            {
                if (VirtController.Rapid.ExecutionStatus == DRAVEVIO.Robotics.Controllers.RapidDomain.ExecutionStatus.Stopped)
                {
                    RetVal = true;
                }
                else
                {
                    VirtController.Rapid.Stop(DRAVEVIO.Robotics.Controllers.RapidDomain.StopMode.Immediate);

                    int retryStopCount = 0;
                    while (VirtController.Rapid.ExecutionStatus != DRAVEVIO.Robotics.Controllers.RapidDomain.ExecutionStatus.Stopped && retryStopCount < 200)
                    {
                        System.Threading.Thread.Sleep(200);
                        retryStopCount++;
                    }

                    if (VirtController.Rapid.ExecutionStatus == DRAVEVIO.Robotics.Controllers.RapidDomain.ExecutionStatus.Stopped)
                    {
                        RetVal = true;
                    }
                    else
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " StopProgramExecution:", "Failed");
                    }
                }
            }
            catch (DRAVEVIO.Robotics.GeneralException ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " StopProgramExecution:", "Failed " + ex.Message);
            }
            catch
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, ShortName + " StopProgramExecution:", "Failed");
            }

            return RetVal;
        }
        
        /// <summary>
        /// The controller is stored first, so it is kept even if the logon fails. Logon happens
        /// only when no user or a user other than the default is logged on; if the default user is
        /// already on, IsLoggedIn keeps its earlier value.
        /// </summary>
        public void VirtControllerAdd(Controller VirtController)
        {
            this.VirtController = VirtController;
            try
            {
                if (this.VirtController.CurrentUser == null || this.VirtController.CurrentUser.Name != UserInfo.DefaultUser.Name)
                {
                    this.VirtController.Logon(UserInfo.DefaultUser);
                    this.IsLoggedIn = true;
                }
            }
            catch
            {
                this.IsLoggedIn = false;
            }
        }

        /// <summary>
        /// Case-sensitive substring test: "PaintWare Large package X" matches "PaintWare Large
        /// package". OptionDescription must not be null.
        /// </summary>
        private bool IsOption(string OptionDescription, string OptionName)
        {
            if (OptionDescription.Contains(OptionName))
            {
                return true;
            }
            return false;
        }
    }
}
