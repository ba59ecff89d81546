/*
 * Hidden form that keeps the shared job list current for one selected controller. It subscribes to
 * ValueChanged on five RAPID variables of task pnttask: three current-job values in module global,
 * plus the queue size and queue in module qdata. Any change goes through Invoke to the form's
 * thread, where JobQueueData.UpdateAppendedJobList rebuilds AppendedJobsCollection. InitializeEdit
 * chooses the controller: a switch detaches the old handlers before attaching new ones, repeating
 * the same controller changes nothing, and closing the form detaches them. Control.Invoke needs
 * the form's window handle, so the form must exist as a window before a change arrives.
 */
namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.JobControl.JobQueue
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using DRAVEVIO.Robotics.Controllers;
    using DRAVEVIO.Robotics.Controllers.RapidDomain;
    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudioPaint.Deposition;
    using DRAVEVIO.Robotics.Paint.RSPaintPP.CAPI;
    using System.Windows.Forms.DataVisualization.Charting;

    /// <summary>
    /// summary description for JobQueueUpdate
    /// </summary>
    public class JobQueueUpdate : Form
    {
        //
        // Delegate to Handle the Job Queue updation
        //
        private JobQueueHandler jqHandler;

        //
        // holds controllers in the list
        //
        private List<string> controllerList = new List<string>();

        // controller data
        private PpRsControllerInfo controllerInfo;

        //
        // Selected controller index
        //
        private string selectedController = string.Empty;

        //
        // RapidData variables for CurrentProgramIndex
        //
        private RapidData currentProgramIndex;

        //
        // RapidData variables for CurrentMaterialIndex
        //
        private RapidData currentMaterialIndex;

        //
        // RapidData variables for CurrentJobOption
        //
        private RapidData currentJobOption;

        //
        // Rapid Data variable for JobQueueSize
        //
        private RapidData jobQueueSize;
        
        //
        // Rapid Data variable for JobQueue
        //
        private RapidData jobQueue;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// summary description for JobQueueUpdate
        /// </summary>
        public JobQueueUpdate()
        {
            InitializeComponent();
            // The delegate is created once and reused by every change handler, so each change runs
            // UpdateAppendedJobList with the selected controller.
            jqHandler = new JobQueueHandler(JobQueueData.UpdateAppendedJobList);
            // Set color
            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Method to initialise the edit
        /// </summary>
        /// <param name="list"></param>
        /// <param name="currentController"></param>
        public void InitializeEdit(List<string> list,string currentController)
        {
            // The list is replaced on every call. It acts as a filter when subscribing and
            // unsubscribing: a controller not in it never gets handlers.
            List<string> previousList = controllerList;
            controllerList = list;
            // An empty name means no controller has been chosen yet, so this is the first call.
            if (selectedController != string.Empty)
            {
                // Calling again with the same controller skips re-subscribing. Each += adds
                // another handler, so subscribing twice would run the update twice per change.
                if (selectedController != currentController)
                {
                    //
                    // Unintialize the current controller event
                    //
                    controllerList = previousList;
                    UnitializeRapidEvents();
                    controllerList = list;
                    //
                    // Switch to new one
                    //
                    selectedController = currentController;
                    // The change handlers take the controller from controllerInfo, so it must
                    // point at the newly selected one before events are attached.
                    controllerInfo = GetControllerInfo(selectedController);

                    //
                    // Initialize the event for new controller
                    //
                    InitializeRapidEvents();
                }
            }
            else
            {
                //
                // Fresh chart, so initialise it with the controller change
                //
                // Switch to new one
                //
                selectedController = currentController;
                
                controllerInfo = GetControllerInfo(selectedController);
                
                // First selection: there is nothing to detach, so the handlers are attached
                // directly.
                InitializeRapidEvents();
            }
        }

        /// <summary>
        /// Method to uninitialise rapid events used for JobQueue
        /// </summary>
        private void UnitializeRapidEvents()
        {
            try
            {
                //
                // get the controller info list
                //
                for (int index = 0; index < PaintAddin.myVc.RsVirtControllers.List.Count; index++)
                {
                    PpRsControllerInfo tempControllerInfo = PaintAddin.myVc.RsVirtControllers.List[index];

                    // Handlers are removed only when the selected controller is in controllerList
                    // and all five RapidData references were set by an earlier subscribe.
                    // InitializeEdit restores the previous list before calling this, so the check
                    // runs against the list the handlers were attached under.
                    if (controllerList.Contains(tempControllerInfo.ShortName)
                        && selectedController == tempControllerInfo.ShortName
                        && currentProgramIndex != null
                        && currentMaterialIndex != null
                        && currentJobOption != null
                        && jobQueue != null
                        && jobQueueSize != null
                        )
                    {
                        if (currentProgramIndex != null)
                        {
                            // A freshly created delegate removes the earlier one because delegates
                            // compare equal by target and method. The RapidData references
                            // themselves stay set afterwards.
                            currentProgramIndex.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(currentProgramIndex_ValueChanged);
                        }

                        if (currentMaterialIndex != null)
                        {
                            currentMaterialIndex.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(currentMaterialIndex_ValueChanged);
                        }

                        if (currentJobOption != null)
                        {
                            currentJobOption.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(currentJobOption_ValueChanged);
                        }


                        if (jobQueueSize != null)
                        {
                            jobQueueSize.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(jobQueueSize_ValueChanged);
                        }


                        if (jobQueue != null)
                        {
                            jobQueue.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(jobQueue_ValueChanged);
                        }
                    }
                }
            }
            catch (GenericControllerException)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, selectedController, "Controller state unknown, Restart Controller");
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, selectedController, ex.Message);
            }
        }
        

        /// <summary>
        /// Method to initialize the the rapid events used for JobQueue
        /// </summary>
        private void InitializeRapidEvents()
        {
            try
            { 
                //
                // get the controller info list
                //
                for (int index = 0; index < PaintAddin.myVc.RsVirtControllers.List.Count; index++)
                {
                    PpRsControllerInfo tempControllerInfo = PaintAddin.myVc.RsVirtControllers.List[index];

                    // The entry is matched by ShortName and list membership only, with no
                    // Connected check; a failure while reading from the controller lands in the
                    // catch blocks below.
                    if (controllerList.Contains(tempControllerInfo.ShortName) && selectedController == tempControllerInfo.ShortName)
                    {
                        // These fields are overwritten with references for the new controller;
                        // UnitializeRapidEvents later detaches from exactly these references.
                        currentProgramIndex = tempControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("global").GetRapidData("nCurrProgIndex");
                        currentMaterialIndex = tempControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("global").GetRapidData("nCurrMtrlIndex");
                        currentJobOption = tempControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("global").GetRapidData("nCurrJobOption");
                        jobQueueSize = tempControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("qdata").GetRapidData("nJobQueueSize");
                        jobQueue = tempControllerInfo.VirtController.Rapid.GetTask("pnttask").GetModule("qdata").GetRapidData("JobQueue");

                        // If one of the lookups above throws, the handlers attached before the
                        // failure stay attached, and the error is logged.
                        currentProgramIndex.ValueChanged += new EventHandler<DataValueChangedEventArgs>(currentProgramIndex_ValueChanged);
                        currentMaterialIndex.ValueChanged += new EventHandler<DataValueChangedEventArgs>(currentMaterialIndex_ValueChanged);
                        currentJobOption.ValueChanged += new EventHandler<DataValueChangedEventArgs>(currentJobOption_ValueChanged);
                        jobQueueSize.ValueChanged += new EventHandler<DataValueChangedEventArgs>(jobQueueSize_ValueChanged);
                        jobQueue.ValueChanged += new EventHandler<DataValueChangedEventArgs>(jobQueue_ValueChanged);
                    }
                }
                   
            }
            catch (GenericControllerException)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, selectedController, "Controller state unknown, Restart Controller");
            }
            catch (Exception ex)
            {
                PaintAddin.OutputLog(LogMessageSeverity.Error, selectedController, ex.Message);
            }
        }

        /// <summary>
        /// On JobQueue variable value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jobQueue_ValueChanged(object sender,DataValueChangedEventArgs e)
        {
            // All five handlers do the same thing: they ignore the sender and take the controller
            // from controllerInfo, so any change refreshes the whole job list.
            Controller controller = controllerInfo.VirtController;
            FetchRapidData(jqHandler, controller, e);
        }

        /// <summary>
        /// On JobQueue variable size value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jobQueueSize_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            Controller controller = controllerInfo.VirtController;
            FetchRapidData(jqHandler, controller, e);
        }

        /// <summary>
        /// On CurrentJobOption variable value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void currentJobOption_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            Controller controller = controllerInfo.VirtController;
            FetchRapidData(jqHandler, controller, e);
        }

        /// <summary>
        /// On CurrentMaterialIndex variable value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void currentMaterialIndex_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            Controller controller = controllerInfo.VirtController;
            FetchRapidData(jqHandler, controller, e);
        }

        /// <summary>
        /// On CurrentProgramIndex variable value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void currentProgramIndex_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            Controller controller = controllerInfo.VirtController;
            FetchRapidData(jqHandler, controller, e);
        }

        /// <summary>
        /// Method to update the Job queue
        /// </summary>
        /// <param name="delObject"></param>
        /// <param name="controllerObject"></param>
        /// <param name="e"></param>
        private void FetchRapidData(Delegate delObject, Controller controllerObject, DataValueChangedEventArgs e)
        {
            // Control.Invoke runs the delegate on the thread that owns the form's handle and
            // blocks the raising thread until the job list has been rebuilt. The controller is
            // passed as the single argument.
            this.Invoke(delObject, new object[] { controllerObject });
        }

        /// <summary>
        /// gets the information about the controller
        /// </summary>
        /// <returns></returns>
        private static PpRsControllerInfo GetControllerInfo(string controllerName)
        {
            // default value is null
            PpRsControllerInfo controllerInfo = null;

            try
            {
                //
                // get the controller info list
                //
                for(int index=0;index<PaintAddin.myVc.RsVirtControllers.List.Count;index++)
                {
                    PpRsControllerInfo tempControllerInfo= PaintAddin.myVc.RsVirtControllers.List[index];
                    
                    // Only a registered entry that is connected and whose ShortName matches is
                    // returned; otherwise the result stays null.
                    if (tempControllerInfo != null && tempControllerInfo.VirtController != null && tempControllerInfo.VirtController.Connected && tempControllerInfo.ShortName == controllerName)
                    {
                        controllerInfo = tempControllerInfo;
                        //
                        // got the information regarding the request controller. Stop search
                        //
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while walking the list are logged under the requested name, and null is
                // returned.
                PaintAddin.OutputLog(LogMessageSeverity.Error, controllerName, ex.Message);
            }
            return controllerInfo;
        }

        /// <summary>
        /// Method to handle the form closing event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JobQueueUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the form is where the RAPID handlers are detached; Dispose does not detach
            // them.
            UnitializeRapidEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form is set up to stay out of sight: zero client height, no border or control box,
        /// disabled, minimized and absent from the taskbar. FormClosing is wired here to the
        /// unsubscribe handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // JobQueueUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(116, 0);
            this.ControlBox = false;
            this.Enabled = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JobQueueUpdate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "JobQueueUpdate";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JobQueueUpdate_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
