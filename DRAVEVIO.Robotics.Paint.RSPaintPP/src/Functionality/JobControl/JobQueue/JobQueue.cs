/*
 * Runs the job queue panel. It lists the paint systems in the station, builds space-separated text
 * commands and sends them over a local socket to each virtual controller. The commands append,
 * modify, delete or clear jobs, start execution, inhibit production and enable material supply.
 * Construction fills the controller list first, because every later command goes only to
 * controllers named in that list. It then registers a data recorder sink for the doQueuePause
 * signal, opens the JobQueueUpdate window and starts a one-second timer that rebuilds the grid
 * from the static AppendedJobsCollection, so local changes to the grid last only until the next
 * tick.
 */
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using System.Net;
using System.Collections;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudio;
using System.IO;
using System.Drawing;
using DRAVEVIO.Robotics.Paint.RSPaintPP.TreeViewNodeData;
using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
using DRAVEVIO.Robotics.Paint.RSPaintPP.ObjectLogic;
using DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl;
using DRAVEVIO.Robotics.RobotStudio.UI;
using DRAVEVIO.Robotics.RobotStudio.Environment;
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    /// <summary>
    /// It provides an interface which allows commands to be sent to the virtual controller for job queue execution
    /// </summary>
    public class JobQueue : SettingEditor
    {
        //string constants    
        const string appendCmdId = "421";
        /// <summary>
        /// Sent unchanged as the third token of every command this class builds, after the command
        /// ID and guiClientID.
        /// </summary>
        const string randomNumber = "21";
        /// <summary>
        /// Second token of every command. A command is its fields joined by single spaces, so
        /// startCmdId, guiClientID and randomNumber give "103 1 21".
        /// </summary>
        const string guiClientID = "1";
        /// <summary>
        /// SendStartCommand sends this ID with the two header tokens and nothing else.
        /// </summary>
        const string startCmdId = "103";
        const string stopCmdId = "102";
        /// <summary>
        /// EditJobs builds the modify command with eleven tokens; the last one is the job ID read
        /// from the grid's JobID column.
        /// </summary>
        const string modifyCmdId = "427";
        /// <summary>
        /// Both whole-queue delete paths use this ID, and the command carries only the three header
        /// tokens, "428 1 21".
        /// </summary>
        const string clearCmdId = "428";
        const string executeCmdId = "400";
        /// <summary>
        /// DeleteSelectedJob adds the selected row's JobID as a fourth token after the header.
        /// </summary>
        const string deleteSelectedJobCmdId = "426";

        /// <summary>
        /// Controller that dialog results are sent to. The double-click, delete-all and
        /// append-to-current handlers overwrite it from the dropdown, so it is only as fresh as the
        /// last of those calls.
        /// </summary>
        PpRsControllerInfo controllerInfo= null; // specific unit cell controller generated    
        /// <summary>
        /// Short name of the system picked in cmbSystem. It is also the source name in most error
        /// log entries written here.
        /// </summary>
        string currentController = string.Empty;

        /// <summary>
        /// Task handed to the Append and Edit dialogs.
        /// </summary>
        LgTask currentTask;
        /// <summary>
        /// The single polling timer. InitializeTimer creates it only when it is null, and
        /// UnInitializeTimer sets it back to null, so the pair can run again.
        /// </summary>
        public Timer timerCurrentButtonStatus;        
        /// <summary>
        /// Grid row the user last selected. Each tick clears and refills the grid, and
        /// UpdateUIDataGrid re-selects this index so the selection survives the refresh.
        /// </summary>
        int currentRowIndexItem;
        /// <summary>
        /// While true, EnableDisable returns false without querying the controller.
        /// </summary>
        bool unInitializedTimer;
        /// <summary>
        /// Controller whose connection each tick checks. It is set when the dropdown selection
        /// changes and stays null if that controller was not connected then; while it is null no
        /// buttons are disabled.
        /// </summary>
        PpRsControllerInfo controllerInfoInError;
        /// <summary>
        /// Short names of the paint systems accepted by UpdateSystemInfo. The start, inhibit,
        /// append and delete-all loops send only to controllers named here.
        /// </summary>
        List<string> controllerList = new List<string>();

        /// <summary>
        /// Companion window opened at start-up. It receives the controller list and the current
        /// selection, and DisposeDelegate closes it.
        /// </summary>
        JobQueueUpdate update;

        /// <summary>
        /// Initializes a new instance of JobQueue class
        /// </summary>
        /// <param name="task"></param>
        /// <param name="settingCtrl"></param>
        public JobQueue(LgTask task, DRAVEVIO.Robotics.Paint.RSPaintPP.PpSettingCtrl.SettingCtrl settingCtrl)
		{
            //store references to objects
            currentTask = task;
            //Initializes or register events for GUI controls       
            InitializeComponent();
            // Must run after InitializeComponent, because it fills cmbSystem and sets button state
            // on controls the designer code creates.
            InitialzeEdit(task);
            cmbSystem.Select();
            cmbSystem.Focus();
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }
                               
        /// <summary>
        /// Order matters. UpdateSystemInfo fills controllerList and selects the first system, and
        /// the later steps either filter controllers by that list or read the selection. The timer
        /// starts last, so the first tick finds the UI already set up.
        /// </summary>
        private void InitialzeEdit(LgTask task)
        {                           
            UpdateSystemInfo();
            CurrentController = cmbSystem.SelectedItem != null ? cmbSystem.SelectedItem.ToString() : string.Empty;
            // Caption only. The button's Tag, which btnHome_Click tests, is set later by
            // CheckInhibitSignalState or ChangeState when a doQueuePause value of 0 or 1 is seen.
            btnHome.Text = "Inhibit";                      
            SetEntryPointToMain();
            // Runs before the inhibit check. It sends to every connected controller with CCEnable
            // set, whether or not that controller is in controllerList.
            MaterialSupplyEnableCommand();           
            // Reads the current doQueuePause level once so the button starts in the matching mode;
            // ChangeState handles later values.
            CheckInhibitSignalState();
            InitializeDataRecorderSignal();
            //Start timer for updating current button status
            update = new JobQueueUpdate();
            update.Show();

            // The same call repeats on every dropdown selection change, so the window follows the
            // chosen controller.
            update.InitializeEdit(controllerList, CurrentController);                     
                           
            InitializeTimer();         
        }

        /// <summary>
        /// Subscribes this panel to the doQueuePause output of every controller in the station
        /// through a data recorder sink named JobQueueSink. It does nothing when no station is
        /// open.
        /// </summary>
        private void InitializeDataRecorderSignal()
        {
            Station project = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;

            //Check if the project is not empty
            if (project == null)
            {
                return;
            }

            //Check if the sink is already added. If it is already added then Remove the same            
            if (Simulator.DataRecorder.Sinks.Contains("JobQueueSink"))
            {
                // Removing any existing sink of this name first leaves exactly one, holding this
                // instance, so opening the panel repeatedly does not stack sinks.
                Simulator.DataRecorder.Sinks.Remove(Simulator.DataRecorder.Sinks["JobQueueSink"]);
            }

            //Add the sink
            Simulator.DataRecorder.Sinks.Add(new DataRecorderSink("JobQueueSink", this));

            RsIrc5ControllerCollection controllerCollection = project.Irc5Controllers;

            // Read back by name; it is the sink added just above.
            DataRecorderSink myDataRecorderSink = (DataRecorderSink)Simulator.DataRecorder.Sinks["JobQueueSink"];

            BuiltInControllerSourceSignals controllerSourceSignals = project.BuiltInDataRecorderSignals.ControllerSignals;

            foreach (RsIrc5Controller controller in controllerCollection)
            {
                if (controller != null)
                {
                    // Corrupt systems are skipped before any signal lookup.
                    if (controller.SystemState != DRAVEVIO.Robotics.RobotStudio.Stations.SystemState.Corrupt)
                    {                        
                        DataRecorderSignal doQueuePauseSignal = controllerSourceSignals.GetIOSignal(controller.SystemId, "doQueuePause");
                        // A controller without a doQueuePause signal gives null here and is left
                        // out.
                        if (doQueuePauseSignal != null)
                        {
                            // This check stops the same controller's signal from being added
                            // twice.
                            if (!myDataRecorderSink.Signals.Contains(doQueuePauseSignal))
                            {
                                myDataRecorderSink.Signals.Add(doQueuePauseSignal);                                                                                            
                            }
                        }                       
                    }
                }
            }       
        }

        /// <summary>
        /// Internal entry point for a new doQueuePause value; it only forwards to ChangeState.
        /// </summary>
        internal void CheckdoQueuePauseSignal(object signal)
        {
            ChangeState(signal);            
        }       

        /// <summary>
        /// Mirrors the last value ChangeState saw: false after an active value, true after an
        /// inactive one.
        /// </summary>
        bool doQueuePauseState = true;
        /// <summary>
        /// Switches the production button between its two modes from a signal value. For example,
        /// "True" lowercases to "true" and sets Tag "Play" and text "Resume", and "0" sets Tag
        /// "Inhibit". Any other string, such as "2", leaves the button unchanged.
        /// </summary>
        private void ChangeState(object signal)
        {
            if (signal == null)
            {
                return;
            }
            //btnHome.Tag needs to change instead of btnHome.Text as localization was creating issue while comapring the text value on production button
            if (((signal.ToString().ToLower()) == "true") || (signal.ToString() == "1"))
            {
                btnHome.Tag = "Play";
                btnHome.Text = "Resume";
                if (doQueuePauseState)
                {
                    doQueuePauseState = false;
                }
            }
            else if (((signal.ToString().ToLower()) =="false") || (signal.ToString() == "0"))
            {
                btnHome.Tag = "Inhibit";
                btnHome.Text = "Inhibit Production";
                if (!doQueuePauseState)
                {
                    doQueuePauseState = true;
                }                
            }
        }

        /// <summary>
        /// Gets or sets CurrentRowIndexItem
        /// </summary>
        public int CurrentRowIndexItem
        {
            get { return currentRowIndexItem;}
            set { currentRowIndexItem = value;}
        }

        /// <summary>
        /// Gets or sets CurrentController
        /// </summary>
        public string CurrentController
        {
            get { return currentController; }
            set { currentController = value; }
        }

        /// <summary>
        /// Gets or sets ControllerInfoInError
        /// </summary>
        public PpRsControllerInfo ControllerInfoInError
        {
            get { return controllerInfoInError; }
            set { controllerInfoInError = value; }
        }
       
        /// <summary>
        /// Creates the one-second polling timer once. A second call while the timer exists does
        /// nothing, so the tick handler is never attached twice.
        /// </summary>
        private void InitializeTimer()
        {
            if (timerCurrentButtonStatus == null)
            {
                timerCurrentButtonStatus = new Timer();
                timerCurrentButtonStatus.Enabled = false;
                timerCurrentButtonStatus.Interval = 1000;
                timerCurrentButtonStatus.Tick += new EventHandler(timerCurrentButtonStatus_Tick);
                // Start enables the timer again after the Enabled = false above, so the first tick
                // comes about one second later.
                timerCurrentButtonStatus.Start();;
            }
        }

        /// <summary>
        /// It uninitializes timer
        /// </summary>
        public void UnInitializeTimer()
        {
            // Detaching with a new delegate works because delegate equality compares the target
            // and the method. The field is nulled so that InitializeTimer can later create a fresh
            // timer.
            if (timerCurrentButtonStatus != null)
            {
                timerCurrentButtonStatus.Tick -= new EventHandler(timerCurrentButtonStatus_Tick);
                timerCurrentButtonStatus.Enabled = false;
                timerCurrentButtonStatus.Stop();
                timerCurrentButtonStatus = null;
            }
        }

        /// <summary>
        /// Closes and disposes the JobQueueUpdate window, if it was created.
        /// </summary>
        internal void DisposeDelegate()
        {
            if (update != null)
            {
                update.Close();
                update.Dispose();
            }            
        }
        
        /// <summary>
        /// Any exception from the refresh is logged and the timer keeps running, so a failed
        /// refresh is retried one second later.
        /// </summary>
        private void timerCurrentButtonStatus_Tick(object sender, EventArgs e)
        {
            try
            {              
                UpdateUIelements();
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }
        /// <summary>
        /// It allows the updation of User interface
        /// </summary>
        private void UpdateUIelements()
        {
            // Takes the current job values and the queued jobs from the static
            // AppendedJobsCollection; this panel only displays them and never writes them.
            string materialindex = AppendedJobsCollection.CMaterialIndex;            
            string programindex = AppendedJobsCollection.CProgramIndex;           
            string option = AppendedJobsCollection.CJobOption;
            Hashtable jobCollectionTable = AppendedJobsCollection.JCollectionTable;
            //Assigning values to labels
            if (programindex != "")
            {
                // An empty program or material index leaves the label's previous text in place.
                // The option label is always overwritten, even with an empty string.
                lblPValue.Text = programindex;
            }
            if (materialindex != "")
            {
                lblMat.Text = materialindex;
            }          
                                        
            lblQValue.Text = option;

            //enable buttons
            btnClear.Enabled = true;
            // The buttons are re-enabled on every tick. The check at the end disables them again
            // for a disconnected controller, so both states are recomputed each second.
            btnAppend.Enabled = true;
            btnHome.Enabled = true;
            allControllerJobsToolStripMenuItem.Enabled = true;
            allToolStripMenuItem.Enabled = true;
            // The grid is rebuilt from scratch, which drops the selection; UpdateUIDataGrid
            // restores it below.
            dgvAppendedJobs.Rows.Clear();
            // Entries are looked up by the integer keys 0 to Count - 1. A table with any other
            // keys gives null from the cast, the row add then throws, and the tick handler logs
            // it.
            for (int i = 0; i <= jobCollectionTable.Count - 1; i++)
            {
                JobCollection jobCollectionItem = jobCollectionTable[i] as JobCollection;  
                //Assign values to datagridview
                dgvAppendedJobs.Rows.Add(jobCollectionItem.CJobID, jobCollectionItem.CProgramIndex, jobCollectionItem.CMaterialIndex, jobCollectionItem.CJobOption, jobCollectionItem.CJobQuantity);                                               
            }
                      
            //Updating the UI
            UpdateUIDataGrid();

            // ControllerInfoInError only holds a controller that was connected when it was
            // selected, so this catches a later disconnect of the selected system.
            if ((ControllerInfoInError != null) && (ControllerInfoInError.VirtController != null) && (ControllerInfoInError.VirtController.Connected == false))
            {
                ControllerNotConnected();
            }           
        }
                
        /// <summary>
        /// Closes the properties tool window that hosts this editor. The GenericControllerException
        /// handlers call it after logging.
        /// </summary>
        private void StopJobQueueExecution()
        {
            //Close the attributes toolwindow to avoid exception
            PaintAddin.PropertiesToolWindow.CloseSettingEditor();
        }

        /// <summary>
        /// Method to disable button when controller gets disconnected
        /// </summary>
        private void ControllerNotConnected()
        {
            // Disables append, delete and production controls. The buttons are re-enabled at the
            // start of every tick and disabled again here while the controller stays disconnected.
            btnClear.Enabled = false;
            btnAppend.Enabled = false;
            allControllerJobsToolStripMenuItem.Enabled = false;
            allToolStripMenuItem.Enabled = false;
            btnHome.Enabled = false;
        }

        /// <summary>
        /// Selects the row whose index equals currentRowIndexItem. With 3 rows and an index of 5
        /// nothing is selected, and an empty grid is left as it is.
        /// </summary>
        private void UpdateUIDataGrid()
        {            
            if (dgvAppendedJobs.Rows.Count > 0)
            {
                for (int i = 0; i < dgvAppendedJobs.Rows.Count; i++)
                {
                    DataGridViewRow dgwRow = dgvAppendedJobs.Rows[i];
                    if (i == Convert.ToInt32(currentRowIndexItem))
                    {
                        dgwRow.Selected = true;
                        break;
                    }
                }
            }            
        }

        /// <summary>
        /// Method to establish connection to the controller to access the GuiClient Application
        /// </summary>
        /// <returns></returns>
        private JobQueueCommand ConnectionToController(PpRsControllerInfo controllerInfo)
        {
            // Stays null when the controller is missing or disconnected or the port lookup fails,
            // so every caller checks for null and Connected before sending.
            JobQueueCommand juiClient = null;
            try
            {
                if (controllerInfo != null && controllerInfo.VirtController != null && controllerInfo.VirtController.Connected == true)
                {
                    // The port is read from the Rapid variable nGuiSocketPort in module global of
                    // task guisock. A missing task, module or variable throws, and the catch below
                    // logs it.
                    RapidData guplportData = controllerInfo.VirtController.Rapid.GetTask("guisock").GetModule("global").GetRapidData(new string[] { "nGuiSocketPort" });
                    string portNum = guplportData.StringValue;
                    // Convert.ToInt32 throws on a non-numeric value, which also ends in the catch
                    // and a null result.
                    int nguiPortNum = Convert.ToInt32(portNum);

                    // The socket goes to the loopback address of this machine at that port. The
                    // caller owns the returned client and calls Disconnect after sending.
                    juiClient = new JobQueueCommand(IPAddress.Parse("127.0.0.1"), nguiPortNum);
                    juiClient.Connect();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return juiClient;
        }

        /// <summary>
        /// Method to get the required controller info to know the version on controller to make the data members visible in the web services
        /// </summary>
        /// <returns></returns>
        private PpRsControllerInfo GetControllerInfo(string controllerName)
        {
            // Searches the add-in's virtual controller list in order for the first connected entry
            // whose ShortName equals the name exactly, case included. It returns null when nothing
            // matches, so a disconnected controller is treated like an unknown one.
            PpRsControllerInfo controllerInfo = null;
            try
            {
                for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                {
                    PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];
                    if (info != null && info.VirtController != null && info.VirtController.Connected == true)
                    {
                        if (info.ShortName == controllerName)
                        {
                            controllerInfo = info;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
            return controllerInfo;
        }

        /// <summary>
        /// Update system dropdown menu in the UI
        /// </summary>
        private void UpdateSystemInfo()
        {
            try
            {
                // A station system is listed only if it has a task with the paintl instruction and
                // a connected entry in the controller list. Its major version must also not be 6.
                // Each accepted name goes into both the dropdown and controllerList.
                List<PaintSystemNode> systemNodes = PaintSystemNode.GetAllSystemsInCurrentStation();
                foreach (PaintSystemNode node in systemNodes)
                {
                    if (IsPaintSystem(node))
                    {
                        PpRsControllerInfo controllerInfo = GetControllerInfo(node.Text);
                        if (controllerInfo != null && controllerInfo.VirtController != null)
                        {
                            // The major version is compared as text, so only a major version of
                            // exactly 6 is excluded.
                            if (!controllerInfo.VirtController.RobotWareVersion.Major.ToString().Equals("6"))
                            {
                                cmbSystem.Items.Add(node.Text);
                                controllerList.Add(node.Text);
                            }
                        }
                    }
                }
                if (cmbSystem.Items.Count > 0)
                {
                    // Setting the index raises cmbSystem_SelectedIndexChanged, which sets
                    // CurrentController and ControllerInfoInError. During construction update is
                    // still null, so that handler skips the window update. With no accepted
                    // systems nothing is selected.
                    cmbSystem.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Method to check whether the controller contains paintl procedure or not
        /// </summary>
        private bool IsPaintSystem(PaintSystemNode systemNode)
        {
            // Treats a system as a paint system when any of its tasks has an instruction
            // description named paintl; the first such task ends the search.
            RsIrc5Controller ctrl=systemNode.RsNode as RsIrc5Controller;
            foreach (RsTask task in ctrl.Tasks)
            {
                if (task.InstructionDescriptions.Contains("paintl"))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Gets Title
        /// </summary>
        public override string Title
        {
            get
            {
                // The title is a localized string looked up by the resource key "Job Queue".
                return ResManager.GetString("Job Queue");
            }
        }

        /// <summary>
        /// Sets the entry point of every task to main, for each station controller whose
        /// DisplayName is in controllerList. controllerList holds the dropdown node texts, so a
        /// controller is handled only when those two names match.
        /// </summary>
        private void SetEntryPointToMain()
        {
            try
            {
                Station project = DRAVEVIO.Robotics.RobotStudio.Project.ActiveProject as Station;

                //Check if the project is not empty
                if (project != null)
                {
                    foreach (RsIrc5Controller controller in project.Irc5Controllers)
                    {
                        if (controller != null)
                        {
                            //check if the controller is a paint system. If yes set the entry point to main
                            if (controllerList.Contains(controller.DisplayName))
                            {
                                foreach (RsTask task in controller.Tasks)
                                {
                                    // Tasks are skipped while Simulator.State is Startup, the same
                                    // state in which btnHome_Click and StopExecution act.
                                    if ((task != null) && (Simulator.State != DRAVEVIO.Robotics.RobotStudio.Stations.SimulationState.Startup))
                                    {
                                        //make sure active task is same as selected the task to avoid encountering rapid program pointer not set error
                                        project.ActiveTask = task;
                                        // ActiveTask is assigned before EntryPoint so the task
                                        // being changed is the active one. After the loop, the
                                        // last task processed stays active.
                                        task.EntryPoint = "main";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        /// <summary>
        /// Method to check and update play button's state to ON or OFF.
        /// </summary>
        /// <returns></returns>
        private bool CheckButtonStateOnStartup()
        {
            // Returns true as soon as one connected paint controller's Rapid execution is running,
            // checking controllers in list order. It returns false when none is running or when an
            // error is logged.
            bool status = false;
            try
            {
                for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                {
                    PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];
                    if (info != null && info.VirtController != null && info.VirtController.Connected == true)
                    {
                        //check if controller is a paint system
                        if (controllerList.Contains(info.ShortName))
                        {
                            Controller controller = info.VirtController;
                            status = EnableDisable(controller);
                            if (status == true)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (GenericControllerException)
            {
                //This exception occurs when the controller is not connected
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, "Controller state unknown, Restart Controller");

                //Close the attributes toolwindow to avoid timer exception
                StopJobQueueExecution();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
            return status;
        }

        /// <summary>
        /// Sets the production button from the doQueuePause level of the first connected paint
        /// controller that has the signal with a value of 0 or 1. Later controllers are not
        /// consulted, and if none qualifies the Tag stays unset.
        /// </summary>
        private void CheckInhibitSignalState()
        {
            try
            {
                for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                {
                    PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];

                    if (info != null && info.VirtController != null && info.VirtController.Connected == true)
                    {
                        //check if controller is a paint system
                        if (controllerList.Contains(info.ShortName))
                        {
                            Controller controller = info.VirtController;
                            DRAVEVIO.Robotics.Controllers.IOSystemDomain.Signal signal = controller.IOSystem.GetSignal("doQueuePause");

                            if (signal != null)
                            {
                                // The cast expects doQueuePause to be a digital signal; any other
                                // signal type throws InvalidCastException, which the general catch
                                // logs.
                                DigitalSignal digitalSignal = (DigitalSignal)signal;
                                int val = digitalSignal.Get();
                                // A value of 1 puts the button in Resume mode (Tag Play) and 0 in
                                // Inhibit mode, the same mapping ChangeState uses for recorder
                                // values.
                                if (val == 1)
                                {
                                    //Play button will be enabled
                                    //btnHome.Text needs to change instead of btnHome.Text as localization was creating issue while comapring the text value on production button
                                    btnHome.Tag = "Play";
                                    btnHome.Text = "Resume";
                                    break;
                                }
                                else if (val == 0)
                                {
                                    //Inhibit button is enabled
                                    //btnHome.Text needs to change instead of btnHome.Text as localization was creating issue while comapring the text value on production button
                                    btnHome.Tag = "Inhibit";
                                    btnHome.Text = "Inhibit Production";
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (GenericControllerException)
            {
                //This exception occurs when the controller is not connected
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, "Controller state unknown, Restart Controller");
                StopJobQueueExecution();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        private void btnAppend_Click(object sender, EventArgs e)
        {           
        }
        
        /// <summary>
        /// Method to get the program index so that the program name on the list can be sent to controller
        /// </summary>
        /// <param name="controllerInfo"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <param name="toFind"></param>
        /// <returns></returns>
        private string GetProgramIndex(PpRsControllerInfo controllerInfo, string type, string value, string toFind)
        {
            // Resolves a name to its index, or an index to its name, using program.map or
            // material.map in the controller's HOME\alias folder. type selects the file and toFind
            // the direction. A missing program.map or an unknown type gives an empty string, while
            // a missing material.map gives "0" or "No MC".
            string programIndex = string.Empty;                //return type
            string mappedMaterialName = string.Empty;
            try
            {
                string mapfilepath = string.Empty;
                switch (type)
                {
                    case "program":
                        //Change based on the controller architecture
                        mapfilepath = Path.Combine((controllerInfo.BaseDirectory + "\\HOME\\alias"), "program.map");                        
                        if (File.Exists(mapfilepath))
                        {
                            // A toFind other than index or aliasName leaves the result empty.
                            if (toFind == "index")
                            {
                                string result = ReadFile(mapfilepath, value, "index");                                 
                                programIndex = result;
                            }
                            
                            else if (toFind == "aliasName")
                            {
                                string result = ReadFile(mapfilepath, value, "aliasName");
                                programIndex = result;
                            }
                        }  
                        break;

                    case "material":                        
                        //Change based on the controller architecture
                        mapfilepath = Path.Combine((controllerInfo.BaseDirectory + "\\HOME\\alias"), "material.map");
                        if (File.Exists(mapfilepath))
                        {
                            if (toFind == "index")
                            {
                                string result = ReadFile(mapfilepath, value, "index");                                
                                programIndex = result;
                            }
                           
                            else if (toFind == "aliasName")
                            {
                                string result = ReadFile(mapfilepath, value, "aliasName");
                                programIndex = result;
                            }
                        }
                        //It will take default value when there is no mapping file in the controller
                        else
                        {
                            if (toFind == "index")
                            {
                                // Without material.map, callers get material index 0, so append
                                // and modify still send a complete command.
                                string mapindexnull = "0";                                
                                programIndex = mapindexnull;
                            }
                            else if (toFind == "aliasName")
                            {
                                string mapindexnull = "No MC";                                
                                programIndex = mapindexnull;
                            }
                        }                                            
                        break;
                }
            }
            catch (Exception ex)
            {
                PaintAddin.ErrorLog(ex);
            }
            return programIndex;
        }

        /// <summary>
        /// Method to read the file content and get the required index for program and material
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="value"></param>
        /// <param name="toFind"></param>
        /// <returns></returns>
        public string ReadFile(string filePath, string value, string toFind)
        {
            // Scans the file for the first matching line that has exactly two comma-separated
            // fields, ignoring case. For index it compares value with the second field and returns
            // the first; for aliasName it compares with the first field and returns the second.
            // For example, the line "3,Base" gives "3" for ("base", index) and "Base" for ("3",
            // aliasName).
            string returnValue = string.Empty;
            try
            {
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader r = new StreamReader(fs);
                string line = r.ReadLine();
                int nextLine = 0;
                bool readLine = false;
                while (line != null)
                {
                    // Blank lines are read past without being split.
                    if (line != "")
                    {
                        string[] resultData = line.Split(',');                        
                        // Lines with no comma or with more than one comma are skipped, so a name
                        // that contains a comma can never match.
                        if (resultData.GetLength(0) == 2)
                        {
                            if (toFind == "index")
                            {
                                // Both sides are lowercased, so matching ignores case but not
                                // spaces: "3, Base" does not match "base".
                                if ((resultData[1].ToLower().ToString()) == (value.ToLower().ToString()))
                                {
                                    returnValue = resultData[0].ToString();
                                    readLine = true;
                                }
                            }
                            else if (toFind == "aliasName")
                            {
                                if ((resultData[0].ToLower().ToString()) == (value.ToLower().ToString()))
                                {
                                    returnValue = resultData[1].ToString();
                                    readLine = true;
                                }
                            }
                            
                        }
                        // Reading stops at the first match by setting line to null. With no match
                        // the whole file is read and the empty string is returned.
                        if (readLine == false)
                        {
                            line = r.ReadLine();
                            nextLine++;
                        }
                        else
                        {
                            line = null;
                        }
                    }
                    else
                    {
                        line = r.ReadLine();
                    }
                }
                r.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                // Any read error is logged and the value found so far, usually empty, is returned.
                PaintAddin.ErrorLog(ex);
            }
            return returnValue;
        }     
        
        /// <summary>
        /// Method to get the current row for editing job in right rows
        /// </summary>       
        
        private void dgvAppendedJobs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Records the selected row, refreshes controllerInfo from the dropdown, and opens the
            // editor only when the double-clicked row is the selected one. A double-click on the
            // header has RowIndex -1, so it never opens the editor.
            try
            {
                if (dgvAppendedJobs.RowCount > 0)
                {
                    if (dgvAppendedJobs.SelectedRows[0].Index != -1)
                    {
                        currentRowIndexItem = dgvAppendedJobs.SelectedRows[0].Index;
                    }
                }
                if (cmbSystem.Items.Count > 0 && cmbSystem.SelectedItem != null)
                {
                    // Refreshed here because EditJobs sends to controllerInfo, which other
                    // handlers may have pointed at another system.
                    controllerInfo = GetControllerInfo(cmbSystem.SelectedItem.ToString());
                }
                if (currentRowIndexItem == e.RowIndex)
                {
                    EditJobs();
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        /// <summary>
        /// Copies the chosen row into a ModifyJob and shows the Edit dialog modally. On OK it sends
        /// one modify command to controllerInfo, with indexes looked up in that controller's map
        /// files.
        /// </summary>
        private void EditJobs()
        {
            //Accommodate the data to be edited to the ModifyJob data members
            ModifyJob modifyJob = new ModifyJob();
            // Cells are addressed by column Name, so renaming a designer column breaks these
            // lookups. A null cell value throws, and the double-click handler logs it.
            modifyJob.ProgramName = dgvAppendedJobs.Rows[currentRowIndexItem].Cells["ProgramIndex"].Value.ToString();
            modifyJob.MaterialName = dgvAppendedJobs.Rows[currentRowIndexItem].Cells["MaterialIndex"].Value.ToString();
            modifyJob.Options = dgvAppendedJobs.Rows[currentRowIndexItem].Cells["Option"].Value.ToString();
            modifyJob.Quantity = dgvAppendedJobs.Rows[currentRowIndexItem].Cells["Quantity"].Value.ToString();
            // The job ID comes from the narrow JobID column and is sent unchanged as the last
            // token of the modify command.
            modifyJob.JobID = dgvAppendedJobs.Rows[currentRowIndexItem].Cells["JobID"].Value.ToString();

            Edit jqEdit = new Edit(currentTask, controllerInfo, modifyJob);
            Point ParentFormPositon = new Point(0, 0);

            // dgvAppendedJobs sits four containers below this control, so seven Parent steps reach
            // this control's third ancestor. Whether that ancestor is null decides whose Location
            // places the dialog: this control's second ancestor when it is null, its fourth
            // ancestor otherwise.
            if (dgvAppendedJobs.Parent.Parent.Parent.Parent.Parent.Parent.Parent == null)
            {
                //If jobqueue is docked, To set the position of edit dialog,get the Form layout position from its parent
                ParentFormPositon = dgvAppendedJobs.Parent.Parent.Parent.Parent.Parent.Parent.Location;
            }
            else
            {
                //If jobqueue is undocked, To set the position of edit dialog,get the Form layout position from its parent.parent
                ParentFormPositon = dgvAppendedJobs.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Location;
            }
                       
            Size userControlSize = this.Parent.Size;
            Point userControlPosition = new Point(userControlSize.Width, this.Parent.Size.Height);
            
            // Centres the dialog horizontally on the parent and puts the dialog's centre on the
            // parent's bottom edge. For example, an ancestor at (100, 50), a parent of 263 x 402
            // and a dialog of 300 x 200 give X = 100 - 150 + 131 = 81 and Y = 50 - 100 + 402 =
            // 352.
            Point editLocationPosition = new Point(ParentFormPositon.X - ((jqEdit.Size.Width / 2)) + (userControlPosition.X) / 2, ParentFormPositon.Y - ((jqEdit.Size.Height / 2)) + (userControlPosition.Y));
            jqEdit.Location = editLocationPosition;
            //Start Edit dialog
            jqEdit.ShowDialog();

            //Update the data upon clicking Ok button
            if (jqEdit.OKClick && controllerInfo != null && controllerInfo.VirtController != null && controllerInfo.VirtController.Connected == true)
            {
                // Sent only when the dialog returned with OKClick and the controller is still
                // connected. If the connection fails, the edit does nothing and only an error is
                // logged.
                JobQueueCommand juiClient = ConnectionToController(controllerInfo);
                string programIndex = GetProgramIndex(controllerInfo, "program", jqEdit.ProgramName, "index");
                string materialIndex= GetProgramIndex(controllerInfo, "material", jqEdit.MaterialName, "index");
                string modifyCmd;
                // An empty or "No Program" program is sent as index 0. Otherwise the program index
                // is used: program 3, material 2, option 0, quantity 5 and job 17 give "427 1 21 3
                // 2 0 1 1 5 0 17".
                if (jqEdit.ProgramName == "" || jqEdit.ProgramName == "No Program")
                {
                    modifyCmd = modifyCmdId + " " + guiClientID + " " + randomNumber + " " + "0" + " " + materialIndex + " " + jqEdit.Options + " " + "1" + " " + "1" + " " + jqEdit.Quantity + " " + "0" + " "+modifyJob.JobID;
                }
                else
                {
                    modifyCmd = modifyCmdId + " " + guiClientID + " " + randomNumber + " " + programIndex + " " + materialIndex + " " + jqEdit.Options + " " + "1" + " " + "1" + " " + jqEdit.Quantity + " " + "0"+ " "+modifyJob.JobID;
                }

                if (juiClient != null && juiClient.Connected == true)
                {                    
                    if (materialIndex != "" && (programIndex != "" || jqEdit.ProgramName == "" || jqEdit.ProgramName == "No Program"))
                    {
                        juiClient.ExecuteCommand(modifyCmd);
                    }
                    else
                    {
                        PaintAddin.OutputLog(LogMessageSeverity.Warning, jqEdit.ProgramName + " / " + jqEdit.MaterialName + " is not defined in the map file");
                    }
                    // The grid is not changed here; it shows whatever the next tick reads.
                    juiClient.Disconnect();
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {                
             // Height - 1 opens the delete menu one pixel above the button's bottom edge, so the
             // menu overlaps the button slightly.
             Point menuStripLocation = new Point(0, btnClear.Height-1);
             deleteContextMenuStrip.Show(btnClear, menuStripLocation, ToolStripDropDownDirection.BelowRight);
        }

        /// <summary>
        /// Method to delete jobs from specified controller or all the controllers
        /// </summary>
        private void DeleteAllControllerJobs()
        {
            try
            {                
                // Sends the clear command either to every connected paint controller or only to
                // the dropdown's system, depending on rbAllControllers. With the designer defaults
                // that radio button is checked, so the all-systems branch runs.
                string controllerNodeName = string.Empty;

                string clearCmd = clearCmdId + " " + guiClientID + " " + randomNumber;
                
                if (rbAllControllers.Checked == false)
                {
                    controllerNodeName = "Single System";

                    //get the controller info of the current controller
                    controllerInfo = GetControllerInfo(cmbSystem.SelectedItem.ToString());
                }
                else
                {
                    controllerNodeName = "All Systems";
                }

                // The label only picks the switch branch, and it always holds one of these two
                // values.
                switch (controllerNodeName)
                {
                    case "All Systems":
                        // Each controller gets its own short-lived connection. Afterwards the grid
                        // is emptied locally at once, and the next tick refills it from
                        // AppendedJobsCollection.
                        for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                        {
                            PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];

                            if (info != null && info.VirtController != null && info.VirtController.Connected == true)
                            {
                                //check if the controller is a paint system and then proceed with the deletion of jobs
                                if (controllerList.Contains(info.ShortName))
                                {
                                    JobQueueCommand juiClient = ConnectionToController(info);
                                    if (juiClient != null && juiClient.Connected == true)
                                    {
                                        //Send to GUIClient
                                        juiClient.ExecuteCommand(clearCmd);
                                        juiClient.Disconnect();
                                    }
                                }
                            }
                        }
                        //Once the command is sent clear the datagridview also
                        dgvAppendedJobs.Rows.Clear();
                        
                        break;
                    case "Single System":
                        if (controllerInfo != null)
                        {
                            JobQueueCommand juiClient = ConnectionToController(controllerInfo);
                            // In this branch the grid is cleared before sending, even when the
                            // connection then fails.
                            dgvAppendedJobs.Rows.Clear();
                            if (juiClient != null && juiClient.Connected == true)
                            {
                                //Send to GUIClient
                                juiClient.ExecuteCommand(clearCmd);
                                juiClient.Disconnect();
                            }
                        }
                        break;
                }                
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        /// <summary>
        /// Acts only while Simulator.State is Startup, and the Tag chooses between inhibiting and
        /// resuming. The button is disabled during the synchronous send; if the send throws, the
        /// re-enable line is skipped and the button stays disabled until the next tick re-enables
        /// it.
        /// </summary>
        private void btnHome_Click(object sender, EventArgs e)
        {
            try
            {
                if (Simulator.State == DRAVEVIO.Robotics.RobotStudio.Stations.SimulationState.Startup)
                {
                    //btnHome.Text needs to change instead of btnHome.Text as localization was creating issue while comapring the text value on production button
                    if (btnHome.Tag.ToString() == "Inhibit")
                    {
                        btnHome.Enabled = false;
                        ExecuteInhibitCommand();
                        btnHome.Enabled = true;
                    }
                    //btnHome.Text needs to change instead of btnHome.Text as localization was creating issue while comapring the text value on production button
                    else if (btnHome.Tag.ToString() == "Play")
                    {
                        btnHome.Enabled = false;
                        SendStartCommand();
                        btnHome.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        /// <summary>
        /// Method to check whether the current controller is in automatic mode or if the remote session is holded by any other client
        /// </summary>
        private void SendStartCommand()
        {
            // Sends the start command to each connected paint controller in Auto mode and logs an
            // information entry for the rest. The catch sits outside the loop, so an
            // InvalidOperationException from one controller ends the loop and the controllers
            // after it get nothing.
            try
            {
                for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                {
                    PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];

                    if (info != null && info.VirtController != null && info.VirtController.Connected == true)
                    {
                        //check if the controller is a paint system and further proceed with the operation
                        if (controllerList.Contains(info.ShortName))
                        {
                            //Check the Controller is in Automatic mode.
                            if (info.VirtController.OperatingMode == ControllerOperatingMode.Auto)
                            {
                                JobQueueCommand juiClient = ConnectionToController(info);

                                // Start carries only the header tokens, "103 1 21".
                                string startCmd = startCmdId + " " + guiClientID + " " + randomNumber;
                                if (juiClient != null && juiClient.Connected == true)
                                {
                                    juiClient.ExecuteCommand(startCmd);
                                    juiClient.Disconnect();
                                }
                            }
                            else
                            {
                                PaintAddin.OutputLog(LogMessageSeverity.Information, info.ShortName, "Automatic Mode is required to start execution from remote client");
                            }
                        }
                    }
                }
            }
            //This exception occurs when the remote client is held by another client
            catch (System.InvalidOperationException IOex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, "'", "Mastership is held by another client.'" + IOex.Message);
            }
        }
        
        /// <summary>
        /// Inhibit production signal to be set for controllers. Used in inhibit production button
        /// </summary>
        private void ExecuteInhibitCommand()
        {
            // Selects controllers the same way as SendStartCommand (connected, in controllerList,
            // Auto mode), but skips non-Auto controllers without logging. There is no catch here,
            // so errors reach btnHome_Click, which logs them. The command "105 1 21" goes out
            // through SendCommand rather than ExecuteCommand.
            for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
            {
                PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];
                if (info != null && info.VirtController != null && info.VirtController.Connected == true)
                {
                    if (controllerList.Contains(info.ShortName))
                    {
                        //Check the Controller is in Automatic mode.
                        if (info.VirtController.OperatingMode == ControllerOperatingMode.Auto)
                        {
                            JobQueueCommand juiClient = ConnectionToController(info);

                            string InhibitCmd = "105" + " " + guiClientID + " " + randomNumber;
                            if (juiClient != null && juiClient.Connected == true)
                            {
                                juiClient.SendCommand(InhibitCmd);
                                juiClient.Disconnect();
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Method call to script function to enable external material supply mc0
        /// </summary>
        public  void MaterialSupplyEnableCommand()
        {
            // Enables material supply on every connected controller whose CCEnable is true,
            // without the controllerList filter the other commands use. The command is "404 1 21
            // 1", and its last token is enableMc0.
            string enableMc0 = "1";
            for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
            {
                PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];
                if (info != null && info.VirtController != null && info.VirtController.Connected == true)
                {
                    if (info.CCEnable == true)
                    {
                        JobQueueCommand juiClient = ConnectionToController(info);

                        string enableMc0Cmd = "404" + " " + guiClientID + " " + randomNumber + " " + enableMc0;
                        if (juiClient != null && juiClient.Connected == true)
                        {
                            juiClient.ExecuteCommand(enableMc0Cmd);
                            juiClient.Disconnect();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// "All Controllers" asks CheckButtonStateOnStartup whether any paint controller is
        /// running, and "Current System" checks only the dropdown's controller. Any other name
        /// returns false. A disconnected current system gives null info, and the exception that
        /// follows is logged with a false result.
        /// </summary>
        private bool CheckControllerStatus(string controllerName)
        {
            bool status = false;
            try 
	        {	        
		        switch (controllerName)
                {
                    case "All Controllers":
                        status = CheckButtonStateOnStartup();
                        break;
                    case "Current System":
                        PpRsControllerInfo controllerInfo = GetControllerInfo(cmbSystem.SelectedItem.ToString());
                        Controller controller = controllerInfo.VirtController;
                        status = EnableDisable(controller);
                        break;
                }
	        }
	        catch (Exception ex)
	        {
		        PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
	        }
            return status;
        }

        /// <summary>
        /// Method to check and update button accordingly to ON or OFF state of button
        /// </summary>
        /// <param name="currentController"></param>
        /// <returns></returns>
        private bool EnableDisable(Controller currentController)
        {
            // Returns true only while the controller's Rapid execution status is Running; Stopped,
            // Undefined or any other status gives false. A GenericControllerException logs a
            // restart hint and closes the editor.
            bool enable = false;
            try
            {               
                if (unInitializedTimer == false)
                {
                    if (currentController.Rapid.ExecutionStatus == ExecutionStatus.Running)
                    {
                        enable = true;                    
                    }
                    else if (currentController.Rapid.ExecutionStatus == ExecutionStatus.Stopped || currentController.Rapid.ExecutionStatus == ExecutionStatus.Undefined)
                    {
                        enable = false;
                    }
                }
            }
            catch (GenericControllerException)
            {
                //This exception occurs when the controller is not connected
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, "Controller state unknown, Restart Controller");
                StopJobQueueExecution();
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
            return enable;
        }

        /// <summary>
        /// Method to enable or disable the production button
        /// </summary>
        /// <param name="state"></param>
        
        private void buttonStateChange(bool state)
        {
            if (state)
            {
                btnHome.Enabled = true;
            }
            else
            {
                btnHome.Enabled = false;
            }
        }
        
        /// <summary>
        /// Method to remove particular job on selected index
        /// </summary>
        /// 
        private void selectedJobToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelectedJob();
        }

        /// <summary>
        /// Deletes the selected row's job from the dropdown's controller by sending "426 1 21" plus
        /// the JobID cell value. MultiSelect is off, so the count check only rules out having no
        /// selection. The grid is not edited here; the next tick repopulates it.
        /// </summary>
        private void DeleteSelectedJob()
        {
            try
            {
                if (dgvAppendedJobs.RowCount > 0)
                {
                    if (dgvAppendedJobs.SelectedRows.Count == 1)
                    {
                        DataGridViewRow row = dgvAppendedJobs.SelectedRows[0];

                        PpRsControllerInfo controllerInfo = GetControllerInfo(cmbSystem.SelectedItem.ToString());

                        // A null controllerInfo, which a disconnected system gives, makes
                        // ConnectionToController return null, so nothing is sent.
                        JobQueueCommand juiClient = ConnectionToController(controllerInfo);

                        string jobId = row.Cells["JobID"].Value.ToString();
                        string deleteCmd = deleteSelectedJobCmdId + " " + guiClientID + " " + randomNumber + " " + jobId;

                        if (juiClient != null && juiClient.Connected == true)
                        {
                            //Send to GUIClient
                            juiClient.ExecuteCommand(deleteCmd);
                            juiClient.Disconnect();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        private void allControllerJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteAllControllerJobs();
        }

        private void currentControllerJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteCurrentControllerJobs();
        }

        /// <summary>
        /// Clears only the dropdown's controller with "428 1 21". Unlike DeleteAllControllerJobs it
        /// does not clear the grid, and leaves that to the next tick.
        /// </summary>
        private void DeleteCurrentControllerJobs()
        {
            try
            {
                PpRsControllerInfo controllerInfo = GetControllerInfo(cmbSystem.SelectedItem.ToString());
                if (controllerInfo != null)
                {
                    JobQueueCommand juiClient = ConnectionToController(controllerInfo);
                    string clearCmd = clearCmdId + " " + guiClientID + " " + randomNumber;
                    if (juiClient != null && juiClient.Connected == true)
                    {
                        //Send to GUIClient
                        juiClient.ExecuteCommand(clearCmd);
                        juiClient.Disconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        /// <summary>
        /// Stores the selected row so each tick can re-select it after the grid is rebuilt.
        /// </summary>
        private void dgvAppendedJobs_Click(object sender, EventArgs e)
        {
            if (dgvAppendedJobs.RowCount > 0)
            {
                if (dgvAppendedJobs.SelectedRows[0].Index != -1)
                {
                    currentRowIndexItem = dgvAppendedJobs.SelectedRows[0].Index;
                }
            }
        }

        /// <summary>
        /// Method to append jobs to all the controllers
        /// </summary> 
        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppendToAllControllers();
        }

        /// <summary>
        /// Shows the Append dialog once, then sends the job to every connected paint controller.
        /// Program and material names are resolved through each controller's own map files, so the
        /// same names can become different indexes on different controllers.
        /// </summary>
        private void AppendToAllControllers()
        {
            try
            {
                Append jqAppendDialog = new Append(currentTask);
                Point parentFormPositon = new Point(0, 0);

                // btnAppend sits three containers below this control, so six Parent steps reach
                // the same third ancestor that EditJobs tests. The two branches use this control's
                // second or fourth ancestor, as EditJobs does.
                if (btnAppend.Parent.Parent.Parent.Parent.Parent.Parent == null)
                {
                    //If jobqueue is docked, To set the position of append dialog,get the Form layout position from its parent
                    parentFormPositon = btnAppend.Parent.Parent.Parent.Parent.Parent.Location;
                }
                else
                {
                    //If jobqueue is undocked, To set the position of append dialog,get the Form layout position from its parent.parent
                    parentFormPositon = btnAppend.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Location;
                }

                // The parent's size is used here, whereas AppendToCurrentController uses this
                // control's own size, so the two dialogs can open in different places.
                Point userControlPosition = new Point(Parent.Size.Width, Parent.Size.Height);
                
                Point formLocationPosition = new Point(parentFormPositon.X - ((jqAppendDialog.Size.Width / 2)) + (userControlPosition.X) / 2, parentFormPositon.Y - ((jqAppendDialog.Size.Height / 2)) + (userControlPosition.Y));

                jqAppendDialog.Location = formLocationPosition;
                jqAppendDialog.ShowDialog();

                if (jqAppendDialog.OKClick)
                {
                    for (int i = 0; i < PaintAddin.myVc.RsVirtControllers.List.Count; i++)
                    {
                        PpRsControllerInfo info = PaintAddin.myVc.RsVirtControllers.List[i];

                        if (info.VirtController != null && info.VirtController.Connected == true)
                        {
                            //check if the controller is a paint system and then proceed with the opertaion
                            if (controllerList.Contains(info.ShortName))
                            {
                                JobQueueCommand juiClient = ConnectionToController(info);
                                if (juiClient != null && juiClient.Connected == true)
                                {
                                    string programIndex = GetProgramIndex(info, "program", jqAppendDialog.ProgramName, "index");
                                    string materialIndex = GetProgramIndex(info, "material", jqAppendDialog.MaterialName, "index");
                                    // If both indexes are found and the quantity is not "0", the
                                    // append is sent. An unknown program is sent as index 0 only
                                    // when the name is empty or "No Program"; otherwise a warning
                                    // is logged. An unknown material also logs a warning. When
                                    // both indexes are found but the quantity is "0", nothing is
                                    // sent and nothing is logged.
                                    if (programIndex != "" && materialIndex != "" && jqAppendDialog.Quantity != "0")
                                    {
                                        // For example, program 3, material 2, option 0 and
                                        // quantity 5 give "421 1 21 3 2 0 1 1 5". Append uses
                                        // SendCommand, while modify, clear, delete and start use
                                        // ExecuteCommand.
                                        string appendQueryToControllerCmd = appendCmdId + " " + guiClientID + " " + randomNumber + " " + programIndex + " " + materialIndex + " " + jqAppendDialog.Options + " " + "1" + " " + "1" + " " + jqAppendDialog.Quantity;
                                        juiClient.SendCommand(appendQueryToControllerCmd);
                                    }
                                    else if (programIndex == "")
                                    {
                                        if ((jqAppendDialog.ProgramName == "" || jqAppendDialog.ProgramName == "No Program") && jqAppendDialog.Quantity !="0")
                                        {
                                            string  appendNullProgram = appendCmdId + " " + guiClientID + " " + randomNumber + " " + "0" + " " + materialIndex + " " + jqAppendDialog.Options + " " + "1" + " " + "1" + " " + jqAppendDialog.Quantity;
                                            juiClient.SendCommand(appendNullProgram);
                                        }
                                        else
                                        {
                                            PaintAddin.OutputLog(LogMessageSeverity.Warning,jqAppendDialog.ProgramName + " is not defined in the program.map file");
                                        }
                                    }
                                    else if (materialIndex == "")
                                    {
                                       // A missing material.map yields "0", not an empty string,
                                       // so this warning only appears when a map file lacks the
                                       // name.
                                       PaintAddin.OutputLog(LogMessageSeverity.Warning,jqAppendDialog.MaterialName + " is not defined in the material.map file");
                                    }
                                    // Disconnect runs for every case above, including the ones
                                    // that only log a warning.
                                    juiClient.Disconnect();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        /// <summary>
        /// Method to append job to current controller that is selected in the system dropdown menu
        /// </summary>
        private void CurrentControllerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //get the current controller at the current instance
            CurrentController = cmbSystem.SelectedItem != null ? cmbSystem.SelectedItem.ToString() : string.Empty;
            // CurrentController is refreshed first because AppendToCurrentController reads it.
            AppendToCurrentController();
        }

        private void AppendToCurrentController()
        {
            try
            {
                // Shows the Append dialog for one controller, and on OK with a quantity other than
                // "0" appends the job there. The captured name is used for the dialog and for the
                // lookup after it, rather than reading the dropdown again. An empty or "No
                // Program" program is sent as index 0.
                string cController = CurrentController;
                Append jqAppendDialog = new Append(currentTask,cController);
                Point parentFormPositon = new Point(0, 0);

                if (btnAppend.Parent.Parent.Parent.Parent.Parent.Parent == null)
                {
                    //If jobqueue is docked, To set the position of append dialog,get the Form layout position from its parent
                    parentFormPositon = btnAppend.Parent.Parent.Parent.Parent.Parent.Location;
                }
                else
                {
                    //If jobqueue is undocked, To set the position of append dialog,get the Form layout position from its parent.parent
                    parentFormPositon = btnAppend.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Location;
                }

                Point userControlPosition = new Point(this.Size.Width, this.Size.Height);
                
                Point formLocationPosition = new Point(parentFormPositon.X - ((jqAppendDialog.Size.Width / 2)) + (userControlPosition.X) / 2, parentFormPositon.Y - ((jqAppendDialog.Size.Height / 2)) + (userControlPosition.Y));

                jqAppendDialog.Location = formLocationPosition;
                Func<DialogResult> df = jqAppendDialog.ShowDialog;
                // Invoke runs ShowDialog on the thread that owns this control. When called from
                // the UI thread, as this menu handler is, it runs at once and returns when the
                // dialog closes.
                this.Invoke(df);

                if (jqAppendDialog.OKClick)
                {
                    // The controller is looked up again after the dialog, so a controller that
                    // disconnected meanwhile gives null and nothing is sent.
                    controllerInfo = GetControllerInfo(cController);

                    if (controllerInfo != null)
                    {
                        JobQueueCommand juiClient = ConnectionToController(controllerInfo);
                        if (juiClient != null && juiClient.Connected == true)
                        {
                            string programIndex = GetProgramIndex(controllerInfo, "program", jqAppendDialog.ProgramName, "index");
                            string materialIndex = GetProgramIndex(controllerInfo, "material", jqAppendDialog.MaterialName, "index");
                            //if the quantity is not 0, jobs are appened to queue
                            if (jqAppendDialog.Quantity != "0")
                            {
                                if (materialIndex == "")
                                {
                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, jqAppendDialog.MaterialName + " is not defined in the material.map file");
                                    juiClient.Disconnect();
                                }
                                else if (jqAppendDialog.ProgramName == "" || jqAppendDialog.ProgramName == "No Program")
                                {
                                    string appendNullProgram = appendCmdId + " " + guiClientID + " " + randomNumber + " " + "0" + " " + materialIndex + " " + jqAppendDialog.Options + " " + "1" + " " + "1" + " " + jqAppendDialog.Quantity;
                                    juiClient.SendCommand(appendNullProgram);
                                    juiClient.Disconnect();
                                }
                                else if (programIndex == "")
                                {
                                    PaintAddin.OutputLog(LogMessageSeverity.Warning, jqAppendDialog.ProgramName + " is not defined in the program.map file");
                                    juiClient.Disconnect();
                                }
                                else
                                {
                                    string appendQueryToControllerCmd = appendCmdId + " " + guiClientID + " " + randomNumber + " " + programIndex + " " + materialIndex + " " + jqAppendDialog.Options + " " + "1" + " " + "1" + " " + jqAppendDialog.Quantity;
                                    juiClient.SendCommand(appendQueryToControllerCmd);
                                    juiClient.Disconnect();
                                }
                            }
                            else
                            {
                                juiClient.Disconnect();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, CurrentController, ex.Message);
            }
        }

        /// <summary>
        /// Method to stop controller execution
        /// </summary>                
        public void StopExecution()
        {
            // Stops the simulation only while Simulator.State is Startup; otherwise it does
            // nothing.
            if (Simulator.State == DRAVEVIO.Robotics.RobotStudio.Stations.SimulationState.Startup)
            {
                Simulator.Stop();
            }
        }

        /// <summary>
        /// Method to allow escappe key press to switch back to browser screen
        /// </summary>        
        private void JobQueue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is ignored, and Escape, character code 27, closes the properties editor
            // through the browser window. This handler is attached to the control, the dropdown,
            // both radio buttons and the grid.
            if (e.KeyChar == '\r')
            {
              return;
            }
            if (e.KeyChar == 27)
            {
                PaintAddin.browserWindow.ClosePropertiesSettingEditor();
            }
        }

        /// <summary>
        /// Keeps CurrentController, ControllerInfoInError and the update window in step with the
        /// dropdown. ControllerInfoInError is null when the chosen system is not connected, which
        /// turns off the disconnect check on each tick.
        /// </summary>
        private void cmbSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSystem.SelectedItem != null)
            {
                CurrentController = cmbSystem.SelectedItem.ToString();
                ControllerInfoInError = GetControllerInfo(CurrentController);
                if (update != null)
                {
                    update.InitializeEdit(controllerList, CurrentController);
                }                
            }            
        }

        private void btnAppend_MouseClick(object sender, MouseEventArgs e)
        {
            // BeginInvoke posts the menu display to the message queue, so the menu opens only
            // after the current mouse click has been fully handled.
            this.BeginInvoke((MethodInvoker)delegate()
            {
                Point menuStripLocation = new Point(0, btnAppend.Height - 1);
                appendContextMenuStrip.Show(btnAppend, menuStripLocation, ToolStripDropDownDirection.BelowRight);
            });
        }

        private void AppendJobs()
        {
            System.Threading.Tasks.Task ta = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                Point menuStripLocation = new Point(0, btnAppend.Height - 1);
                appendContextMenuStrip.Show(btnAppend, menuStripLocation, ToolStripDropDownDirection.BelowRight);
            });
        }

        private void cmbSystem_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppressing every key stops keyboard input from changing the selected system, so
            // only the mouse can change it.
            e.SuppressKeyPress = true;
        }

        private void gbProduction_LocationChanged(object sender, EventArgs e)
        {
            var f = gbProduction.Location.X;
        }

        //Declare components
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the two context menus, which are created with it, so disposing it
            // disposes them as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobQueue));
            this.appendContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CurrentControllerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.allControllerJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentControllerJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbProduction = new System.Windows.Forms.GroupBox();
            this.btnHome = new System.Windows.Forms.Button();
            this.tblPanel = new System.Windows.Forms.TableLayoutPanel();
            this.rbCurrentSystem = new System.Windows.Forms.RadioButton();
            this.rbAllControllers = new System.Windows.Forms.RadioButton();
            this.cmbSystem = new System.Windows.Forms.ComboBox();
            this.lblSystem = new System.Windows.Forms.Label();
            this.grbAJobs = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.lblPValue = new System.Windows.Forms.Label();
            this.lblMat = new System.Windows.Forms.Label();
            this.lblQValue = new System.Windows.Forms.Label();
            this.lblProgram = new System.Windows.Forms.Label();
            this.dgvAppendedJobs = new System.Windows.Forms.DataGridView();
            this.JobID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProgramIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Option = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Quantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnAppend = new System.Windows.Forms.Button();
            this.appendContextMenuStrip.SuspendLayout();
            this.deleteContextMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbProduction.SuspendLayout();
            this.tblPanel.SuspendLayout();
            this.grbAJobs.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAppendedJobs)).BeginInit();
            this.SuspendLayout();
            // 
            // appendContextMenuStrip
            // 
            this.appendContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.CurrentControllerToolStripMenuItem});
            this.appendContextMenuStrip.Name = "appendContextMenuStrip";
            this.appendContextMenuStrip.Size = new System.Drawing.Size(171, 48);
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.allToolStripMenuItem.Text = "All Controllers";
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // CurrentControllerToolStripMenuItem
            // 
            this.CurrentControllerToolStripMenuItem.Name = "CurrentControllerToolStripMenuItem";
            this.CurrentControllerToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.CurrentControllerToolStripMenuItem.Text = "Current Controller";
            this.CurrentControllerToolStripMenuItem.Click += new System.EventHandler(this.CurrentControllerToolStripMenuItem_Click);
            // 
            // deleteContextMenuStrip
            // 
            this.deleteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allControllerJobsToolStripMenuItem,
            this.currentControllerJobsToolStripMenuItem,
            this.selectedJobToolStripMenuItem});
            this.deleteContextMenuStrip.Name = "deleteContextMenuStrip";
            this.deleteContextMenuStrip.Size = new System.Drawing.Size(197, 70);
            // 
            // allControllerJobsToolStripMenuItem
            // 
            this.allControllerJobsToolStripMenuItem.Name = "allControllerJobsToolStripMenuItem";
            this.allControllerJobsToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.allControllerJobsToolStripMenuItem.Text = "All Controller Jobs";
            this.allControllerJobsToolStripMenuItem.Click += new System.EventHandler(this.allControllerJobsToolStripMenuItem_Click);
            // 
            // currentControllerJobsToolStripMenuItem
            // 
            this.currentControllerJobsToolStripMenuItem.Name = "currentControllerJobsToolStripMenuItem";
            this.currentControllerJobsToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.currentControllerJobsToolStripMenuItem.Text = "Current Controller Jobs";
            this.currentControllerJobsToolStripMenuItem.Click += new System.EventHandler(this.currentControllerJobsToolStripMenuItem_Click);
            // 
            // selectedJobToolStripMenuItem
            // 
            this.selectedJobToolStripMenuItem.Name = "selectedJobToolStripMenuItem";
            this.selectedJobToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.selectedJobToolStripMenuItem.Text = "Selected Job";
            this.selectedJobToolStripMenuItem.Click += new System.EventHandler(this.selectedJobToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panel1.Controls.Add(this.gbProduction);
            this.panel1.Controls.Add(this.cmbSystem);
            this.panel1.Controls.Add(this.lblSystem);
            this.panel1.Controls.Add(this.grbAJobs);
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(256, 393);
            this.panel1.TabIndex = 0;
            // 
            // gbProduction
            // 
            this.gbProduction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProduction.Controls.Add(this.btnClear);
            this.gbProduction.Controls.Add(this.btnAppend);
            this.gbProduction.Controls.Add(this.btnHome);
            this.gbProduction.Controls.Add(this.tblPanel);
            this.gbProduction.Location = new System.Drawing.Point(4, 273);
            this.gbProduction.MaximumSize = new System.Drawing.Size(249, 116);
            this.gbProduction.MinimumSize = new System.Drawing.Size(249, 116);
            this.gbProduction.Name = "gbProduction";
            this.gbProduction.Size = new System.Drawing.Size(249, 116);
            this.gbProduction.TabIndex = 8;
            this.gbProduction.TabStop = false;
            this.gbProduction.Text = "Production Control";
            this.gbProduction.LocationChanged += new System.EventHandler(this.gbProduction_LocationChanged);
            // 
            // btnHome
            // 
            this.btnHome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHome.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnHome.Location = new System.Drawing.Point(7, 74);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(234, 36);
            this.btnHome.TabIndex = 6;
            this.btnHome.UseVisualStyleBackColor = false;
            this.btnHome.Click += new System.EventHandler(this.btnHome_Click);
            // 
            // tblPanel
            // 
            this.tblPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblPanel.ColumnCount = 2;
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPanel.Controls.Add(this.rbCurrentSystem, 1, 0);
            this.tblPanel.Controls.Add(this.rbAllControllers, 0, 0);
            this.tblPanel.Location = new System.Drawing.Point(7, 20);
            this.tblPanel.Name = "tblPanel";
            this.tblPanel.RowCount = 1;
            this.tblPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPanel.Size = new System.Drawing.Size(234, 23);
            this.tblPanel.TabIndex = 10;
            this.tblPanel.Visible = false;
            // 
            // rbCurrentSystem
            // 
            this.rbCurrentSystem.AutoSize = true;
            this.rbCurrentSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbCurrentSystem.Location = new System.Drawing.Point(120, 3);
            this.rbCurrentSystem.Name = "rbCurrentSystem";
            this.rbCurrentSystem.Size = new System.Drawing.Size(111, 17);
            this.rbCurrentSystem.TabIndex = 9;
            this.rbCurrentSystem.Text = "Current Controller";
            this.rbCurrentSystem.UseVisualStyleBackColor = true;
            this.rbCurrentSystem.Visible = false;
            this.rbCurrentSystem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.JobQueue_KeyPress);
            // 
            // rbAllControllers
            // 
            this.rbAllControllers.AutoSize = true;
            this.rbAllControllers.Checked = true;
            this.rbAllControllers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbAllControllers.Location = new System.Drawing.Point(3, 3);
            this.rbAllControllers.Name = "rbAllControllers";
            this.rbAllControllers.Size = new System.Drawing.Size(111, 17);
            this.rbAllControllers.TabIndex = 8;
            this.rbAllControllers.TabStop = true;
            this.rbAllControllers.Text = "All Controllers";
            this.rbAllControllers.UseVisualStyleBackColor = true;
            this.rbAllControllers.Visible = false;
            this.rbAllControllers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.JobQueue_KeyPress);
            // 
            // cmbSystem
            // 
            this.cmbSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSystem.FormattingEnabled = true;
            this.cmbSystem.Location = new System.Drawing.Point(5, 23);
            this.cmbSystem.MinimumSize = new System.Drawing.Size(248, 0);
            this.cmbSystem.Name = "cmbSystem";
            this.cmbSystem.Size = new System.Drawing.Size(248, 21);
            this.cmbSystem.TabIndex = 5;
            this.cmbSystem.SelectedIndexChanged += new System.EventHandler(this.cmbSystem_SelectedIndexChanged);
            this.cmbSystem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbSystem_KeyDown);
            this.cmbSystem.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.JobQueue_KeyPress);
            // 
            // lblSystem
            // 
            this.lblSystem.AutoSize = true;
            this.lblSystem.Location = new System.Drawing.Point(3, 6);
            this.lblSystem.Name = "lblSystem";
            this.lblSystem.Size = new System.Drawing.Size(88, 13);
            this.lblSystem.TabIndex = 1;
            this.lblSystem.Text = "Current Controller";
            // 
            // grbAJobs
            // 
            this.grbAJobs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.grbAJobs.Controls.Add(this.panel2);
            this.grbAJobs.Location = new System.Drawing.Point(4, 50);
            this.grbAJobs.MinimumSize = new System.Drawing.Size(249, 219);
            this.grbAJobs.Name = "grbAJobs";
            this.grbAJobs.Size = new System.Drawing.Size(249, 219);
            this.grbAJobs.TabIndex = 3;
            this.grbAJobs.TabStop = false;
            this.grbAJobs.Text = "Job Queue";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            this.panel2.Controls.Add(this.dgvAppendedJobs);
            this.panel2.Location = new System.Drawing.Point(4, 13);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 200);
            this.panel2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.69231F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.30769F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.tableLayoutPanel1.Controls.Add(this.lblMaterial, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblQuantity, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPValue, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMat, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblQValue, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblProgram, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(231, 36);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // lblMaterial
            // 
            this.lblMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMaterial.AutoSize = true;
            this.lblMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial.Location = new System.Drawing.Point(63, 2);
            this.lblMaterial.Name = "lblMaterial";
            this.lblMaterial.Size = new System.Drawing.Size(60, 13);
            this.lblMaterial.TabIndex = 1;
            this.lblMaterial.Text = "Material";
            this.lblMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblQuantity
            // 
            this.lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQuantity.AutoSize = true;
            this.lblQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuantity.Location = new System.Drawing.Point(129, 2);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(99, 13);
            this.lblQuantity.TabIndex = 2;
            this.lblQuantity.Text = "Option";
            this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPValue
            // 
            this.lblPValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPValue.AutoSize = true;
            this.lblPValue.Location = new System.Drawing.Point(3, 20);
            this.lblPValue.Name = "lblPValue";
            this.lblPValue.Size = new System.Drawing.Size(54, 13);
            this.lblPValue.TabIndex = 3;
            this.lblPValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMat
            // 
            this.lblMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMat.AutoSize = true;
            this.lblMat.Location = new System.Drawing.Point(63, 20);
            this.lblMat.Name = "lblMat";
            this.lblMat.Size = new System.Drawing.Size(60, 13);
            this.lblMat.TabIndex = 4;
            this.lblMat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblQValue
            // 
            this.lblQValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblQValue.AutoSize = true;
            this.lblQValue.Location = new System.Drawing.Point(129, 20);
            this.lblQValue.Name = "lblQValue";
            this.lblQValue.Size = new System.Drawing.Size(99, 13);
            this.lblQValue.TabIndex = 5;
            this.lblQValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProgram
            // 
            this.lblProgram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgram.AutoSize = true;
            this.lblProgram.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgram.Location = new System.Drawing.Point(3, 2);
            this.lblProgram.Name = "lblProgram";
            this.lblProgram.Size = new System.Drawing.Size(54, 13);
            this.lblProgram.TabIndex = 0;
            this.lblProgram.Text = "Program";
            this.lblProgram.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgvAppendedJobs
            // 
            this.dgvAppendedJobs.AllowUserToAddRows = false;
            this.dgvAppendedJobs.AllowUserToDeleteRows = false;
            this.dgvAppendedJobs.AllowUserToResizeRows = false;
            this.dgvAppendedJobs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvAppendedJobs.BackgroundColor = System.Drawing.Color.White;
            this.dgvAppendedJobs.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvAppendedJobs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAppendedJobs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.JobID,
            this.ProgramIndex,
            this.MaterialIndex,
            this.Option,
            this.Quantity});
            this.dgvAppendedJobs.Location = new System.Drawing.Point(0, 52);
            this.dgvAppendedJobs.MinimumSize = new System.Drawing.Size(233, 148);
            this.dgvAppendedJobs.MultiSelect = false;
            this.dgvAppendedJobs.Name = "dgvAppendedJobs";
            this.dgvAppendedJobs.ReadOnly = true;
            this.dgvAppendedJobs.RowHeadersVisible = false;
            this.dgvAppendedJobs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvAppendedJobs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAppendedJobs.Size = new System.Drawing.Size(240, 148);
            this.dgvAppendedJobs.TabIndex = 0;
            this.dgvAppendedJobs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAppendedJobs_CellDoubleClick);
            this.dgvAppendedJobs.Click += new System.EventHandler(this.dgvAppendedJobs_Click);
            this.dgvAppendedJobs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.JobQueue_KeyPress);
            // 
            // JobID
            // 
            this.JobID.FillWeight = 1F;
            this.JobID.HeaderText = "JobID";
            this.JobID.MinimumWidth = 2;
            this.JobID.Name = "JobID";
            this.JobID.ReadOnly = true;
            this.JobID.Width = 2;
            // 
            // ProgramIndex
            // 
            this.ProgramIndex.FillWeight = 110.5991F;
            this.ProgramIndex.HeaderText = "Program";
            this.ProgramIndex.Name = "ProgramIndex";
            this.ProgramIndex.ReadOnly = true;
            this.ProgramIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ProgramIndex.Width = 60;
            // 
            // MaterialIndex
            // 
            this.MaterialIndex.FillWeight = 109.0735F;
            this.MaterialIndex.HeaderText = "Material";
            this.MaterialIndex.Name = "MaterialIndex";
            this.MaterialIndex.ReadOnly = true;
            this.MaterialIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MaterialIndex.Width = 59;
            // 
            // Option
            // 
            this.Option.FillWeight = 80.97737F;
            this.Option.HeaderText = "Option";
            this.Option.Name = "Option";
            this.Option.ReadOnly = true;
            this.Option.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Option.Width = 44;
            // 
            // Quantity
            // 
            this.Quantity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Quantity.FillWeight = 99.35001F;
            this.Quantity.HeaderText = "Quantity";
            this.Quantity.Name = "Quantity";
            this.Quantity.ReadOnly = true;
            this.Quantity.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(131, 19);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(110, 50);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "     Delete Job";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnAppend
            // 
            this.btnAppend.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnAppend.Image = ((System.Drawing.Image)(resources.GetObject("btnAppend.Image")));
            this.btnAppend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAppend.Location = new System.Drawing.Point(6, 19);
            this.btnAppend.Name = "btnAppend";
            this.btnAppend.Size = new System.Drawing.Size(110, 50);
            this.btnAppend.TabIndex = 0;
            this.btnAppend.Text = "      Append Job";
            this.btnAppend.UseVisualStyleBackColor = false;
            this.btnAppend.Click += new System.EventHandler(this.btnAppend_Click);
            this.btnAppend.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnAppend_MouseClick);
            // 
            // JobQueue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(263, 402);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(213, 302);
            this.Name = "JobQueue";
            this.Size = new System.Drawing.Size(263, 402);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.JobQueue_KeyPress);
            this.appendContextMenuStrip.ResumeLayout(false);
            this.deleteContextMenuStrip.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbProduction.ResumeLayout(false);
            this.tblPanel.ResumeLayout(false);
            this.tblPanel.PerformLayout();
            this.grbAJobs.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAppendedJobs)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnAppend;
        private System.Windows.Forms.Label lblSystem;
        private System.Windows.Forms.GroupBox grbAJobs;
        /// <summary>
        /// The column Names JobID, ProgramIndex, MaterialIndex, Option and Quantity are the keys
        /// EditJobs and DeleteSelectedJob use to read cells.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvAppendedJobs;
        private System.Windows.Forms.Label lblMaterial;
        private System.Windows.Forms.Label lblProgram;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblQuantity;
        private System.Windows.Forms.Label lblPValue;
        private System.Windows.Forms.Label lblMat;
        private System.Windows.Forms.Label lblQValue;
        private System.Windows.Forms.ComboBox cmbSystem;
        /// <summary>
        /// Tag holds "Inhibit" or "Play" and drives click handling; Text is only the caption.
        /// </summary>
        private System.Windows.Forms.Button btnHome;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox gbProduction;
        private System.Windows.Forms.ContextMenuStrip deleteContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem selectedJobToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allControllerJobsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem currentControllerJobsToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn JobID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProgramIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaterialIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn Option;
        private System.Windows.Forms.DataGridViewTextBoxColumn Quantity;
        private System.Windows.Forms.ContextMenuStrip appendContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CurrentControllerToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tblPanel;
        private System.Windows.Forms.RadioButton rbCurrentSystem;
        /// <summary>
        /// Checked by default and hidden along with its partner, it decides which branch
        /// DeleteAllControllerJobs takes.
        /// </summary>
        private System.Windows.Forms.RadioButton rbAllControllers;

        private static Guid _ioStreamGuid = new Guid("12345678-9012-3456-7890-124356879020");
    }
}
