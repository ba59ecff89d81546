/*
 * Watches every virtual robot controller in the active station and collects a cycle-time report
 * each time a controller finishes a job. Construction calls Initialize(true). Initialize finds the
 * PC SDK controller for each station controller, subscribes to the "LastCycReport" data in module
 * "cycinfo", raises the "doStartVClock" signal and stores the controller in htHanders under a
 * per-slot key. A data recorder sink follows each controller's "JobComplete" signal, and
 * CheckdoQueuePauseSignal turns that signal into the matching JobCompletedN flag. A later
 * LastCycReport change hands the controller to RapidReportReader.UpdateCycleTimeReport only while
 * that flag is set. Closing the form runs the same walk with false to undo it, and CreateNewreport
 * gathers the collected results into a named station report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using DRAVEVIO.Robotics;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;

using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;

using DRAVEVIO.Robotics.Paint.RSPaintPP.Common;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Functionality.CycleTimeAnalysis
{
    /// <summary>
    /// The form is never shown as a window. Its only jobs are to own the event subscriptions and to
    /// run the report handler on its UI thread through Invoke and BeginInvoke.
    /// </summary>
    public class CycleTimeAnalyser : Form
    {
        /// <summary>
        /// Read once, when the form is built. It is null when the active project is not a Station,
        /// and Initialize reads its Irc5Controllers.
        /// </summary>
        Station station = Project.ActiveProject as Station; 

        /// <summary>
        /// Replaced on every Initialize call. It runs parallel to the station's controller array
        /// and holds null where no virtual controller matched.
        /// </summary>
        static Controller[] controllers = null;
        /// <summary>
        /// Maps the keys "task_ProgramPointerChanged1" to "task_ProgramPointerChanged8" to the
        /// controller watched in that slot. A key is present only between the start and the stop
        /// pass of Initialize, and every handler checks it before acting.
        /// </summary>
        static Hashtable htHanders;
        /// <summary>
        /// Calls RapidReportReader.UpdateCycleTimeReport with a single Controller argument. Every
        /// FetchRapidData overload passes the controller through this delegate.
        /// </summary>
        TimeAnalyseHandler timeAnalyser;

        /// <summary>
        /// Shared by all handlers. Each handler overwrites it with the controller of its own slot
        /// just before passing it on.
        /// </summary>
        Controller vController;

        private List<CycleTimeSystemReport> oldReports;

        private List<CycleTimeSystemReport> OldReports
        {
            get { return oldReports; }
        }
        
        // Rapid data objects instantiated.
        Task task1;
        Task task2;
        Task task3;
        Task task4;
        Task task5;
        Task task6;
        Task task7;
        Task task8;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Flags one to eight belong to the first eight controllers in station order.
        /// CheckdoQueuePauseSignal sets or clears a flag from the "JobComplete" signal, and the
        /// LastCycReport handler of the same slot reads it and clears it after dispatching.
        /// </summary>
        public bool JobCompleted1 { get; set; }
        public bool JobCompleted2 { get; set; }
        public bool JobCompleted3 { get; set; }
        public bool JobCompleted4 { get; set; }
        public bool JobCompleted5 { get; set; }
        public bool JobCompleted6 { get; set; }
        public bool JobCompleted7 { get; set; }
        public bool JobCompleted8 { get; set; }

        // Dictionary of controller system id and queue name
        Hashtable controllerMappings = new Hashtable();

        // Slot key to the RapidData object whose ValueChanged event was subscribed
        Hashtable htRapidData = new Hashtable();

        /// <summary>
        /// The window must exist before Initialize(true) runs, because the LastCycReport handlers
        /// marshal back onto this form.
        /// </summary>
        public CycleTimeAnalyser()
        {
            InitializeComponent();

            if (htHanders == null)
            {
                htHanders = new Hashtable();
            }
            // Every new form starts with an empty slot table, whatever the static field held
            // before.
            htHanders = new Hashtable();

            // The delegate is created before Initialize(true), because the handlers that
            // subscription enables pass timeAnalyser along.
            timeAnalyser = new TimeAnalyseHandler(RapidReportReader.UpdateCycleTimeReport);

            // Subscribes to the report data and raises the clock signal on every matched
            // controller.
            Initialize(true); //watch rapid data 'LastCycReport'

            this.BackColor = UIHelper.GetRSBackGroundColor();
        }

        /// <summary>
        /// Runs the stop pass of Initialize, which removes the handlers, lowers "doStartVClock" and
        /// drops the htHanders keys.
        /// </summary>
        private void DisposeEvents()
        {
            Initialize(false); //stop watching rapid data 'LastCycReport'      
        }

        /// <summary>
        /// With true, this clears earlier reports, subscribes each controller slot and sets its
        /// clock signal to 1. With false, it unsubscribes, sets the signal to 0 and removes the
        /// slot keys. The start pass rebuilds the data recorder sink and the stop pass removes it;
        /// both rescan virtual controllers first.
        /// </summary>
        private void Initialize(bool value)
        {
            // The "JobComplete" sink is rebuilt when watching starts, so job-complete flags flow
            // to this form, and it is removed when watching stops.
            if (value)
            {
                InitializeDataRecorderSignal();
            }
            else if (Simulator.DataRecorder.Sinks.Contains("JobCompleteSink"))
            {
                Simulator.DataRecorder.Sinks.Remove(Simulator.DataRecorder.Sinks["JobCompleteSink"]);
            }

            RsIrc5ControllerCollection irc5controllers = station.Irc5Controllers;
            // Earlier results are cleared only when watching starts. The stop pass keeps them so
            // that CreateNewreport can still read them.
            if (RapidReportReader.CycleReport != null)
            {
                if (value != false)
                {
                    RapidReportReader.CycleReport.Reports.Clear();
                }
            }

            RsIrc5Controller[] arrOfController = irc5controllers.ToArray();
            // Scans for virtual controllers and pairs each station controller, by position, with
            // the one whose system id matches.
            ControllerInfo[] controllerInfos = GetVirtualControllerInfo();
            controllers = GetVirtualControllers(arrOfController, controllerInfos);

            int noOfItems = arrOfController.Length;

            // The loop runs over every station controller, but only indexes 0 to 7 have a case. A
            // ninth or later controller falls to default and is not watched.
            for (int i = 0; i < noOfItems; i++)
            {
                // An ArgumentException thrown while handling one controller is swallowed, so the
                // loop still goes on to the remaining controllers.
                try
                {
                    switch (i)
                    {
                        case 0:
                            {
                                Controller ControllerSelected1 = null;
                                // GetRapidTask returns the first RAPID task and hands back the
                                // matched Controller through the out parameter, which the lines
                                // below use.
                                task1 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected1);
                                // Controllers whose RobotWare major version is 6 are skipped. They
                                // get no flag mapping, no subscription and no clock signal.
                                if (ControllerSelected1 == null || ControllerSelected1.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }                                
                                // The slot name is stored only once per system id. A repeated
                                // start pass therefore keeps the first mapping rather than
                                // throwing on a duplicate key.
                                if (!controllerMappings.Contains(ControllerSelected1.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected1.SystemId, "JobCompleted1");
                                }                                
                                // The report is always read from task "T_ROB1", module "cycinfo",
                                // variable "LastCycReport", whatever task GetRapidTask returned.
                                RapidData rapidDataLastCycReport1 = ControllerSelected1.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport1 != null)
                                {
                                    if (value != false)
                                    {
                                        // A RapidReportReader is built for the controller before
                                        // the handler is attached, and the instance itself is not
                                        // kept.
                                        new RapidReportReader(ControllerSelected1);
                                        // The handler checks htHanders for its key, and that key
                                        // is added just below. A change that arrives between the
                                        // two is ignored.
                                        rapidDataLastCycReport1.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport1_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged1"] = rapidDataLastCycReport1;
                                        // Sets "doStartVClock" on the controller to 1.
                                        DoStartVClock(ControllerSelected1, true);
                                        // The Contains check keeps a second start pass from
                                        // throwing on a key that is already present.
                                        if (!htHanders.Contains("task_ProgramPointerChanged1"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged1", ControllerSelected1);
                                        }                                        
                                    }
                                    else
                                    {
                                        // This removes the earlier handler even though it is a new
                                        // delegate instance. C# delegate equality compares target
                                        // and method.
                                        RapidData subscribedData1 = htRapidData["task_ProgramPointerChanged1"] as RapidData ?? rapidDataLastCycReport1;
                                        subscribedData1.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport1_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged1");
                                        DoStartVClock(ControllerSelected1, false);
                                        // With the key removed, any handler call still in flight
                                        // for this slot does nothing.
                                        if (htHanders.Contains("task_ProgramPointerChanged1"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged1");
                                        }                                        
                                    }
                                }
                            }
                            break;
                        // Same steps as slot 1, using task2, JobCompleted2, its own handler and
                        // the key ending in 2.
                        case 1:
                            {
                                Controller ControllerSelected2 = null;
                                task2 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected2);
                                if (ControllerSelected2 == null || ControllerSelected2.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }                                
                                if (!controllerMappings.Contains(ControllerSelected2.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected2.SystemId, "JobCompleted2");
                                }                                
                                RapidData rapidDataLastCycReport2 = ControllerSelected2.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport2 != null)
                                {
                                    if (value != false)
                                    {
                                        new RapidReportReader(ControllerSelected2);
                                        rapidDataLastCycReport2.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport2_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged2"] = rapidDataLastCycReport2;
                                        DoStartVClock(ControllerSelected2, true);
                                        if (!htHanders.Contains("task_ProgramPointerChanged2"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged2", ControllerSelected2);
                                        }                                        
                                    }
                                    else
                                    {
                                        RapidData subscribedData2 = htRapidData["task_ProgramPointerChanged2"] as RapidData ?? rapidDataLastCycReport2;
                                        subscribedData2.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport2_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged2");
                                        DoStartVClock(ControllerSelected2, false);
                                        if (htHanders.Contains("task_ProgramPointerChanged2"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged2");
                                        }                                     
                                    }
                                }
                            }
                            break;
                        // Same steps as slot 1, for the third controller, with index 3 names
                        // throughout.
                        case 2:
                            {
                                Controller ControllerSelected3 = null;
                                task3 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected3);
                                if (ControllerSelected3 == null || ControllerSelected3.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }                                
                                if (!controllerMappings.Contains(ControllerSelected3.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected3.SystemId, "JobCompleted3");
                                }                                
                                RapidData rapidDataLastCycReport3 = ControllerSelected3.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport3 != null)
                                {
                                    if (value != false)
                                    {
                                        new RapidReportReader(ControllerSelected3);
                                        rapidDataLastCycReport3.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport3_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged3"] = rapidDataLastCycReport3;
                                        DoStartVClock(ControllerSelected3, true);
                                        if (!htHanders.Contains("task_ProgramPointerChanged3"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged3", ControllerSelected3);
                                        }                                        
                                    }
                                    else
                                    {
                                        RapidData subscribedData3 = htRapidData["task_ProgramPointerChanged3"] as RapidData ?? rapidDataLastCycReport3;
                                        subscribedData3.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport3_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged3");
                                        DoStartVClock(ControllerSelected3, false);
                                        if (htHanders.Contains("task_ProgramPointerChanged3"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged3");
                                        }                                        
                                    }
                                }                                
                            }
                            break;
                        // Same steps as slot 1, for the fourth controller.
                        case 3:
                            {
                                Controller ControllerSelected4 = null;
                                task4 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected4);
                                if (ControllerSelected4 == null || ControllerSelected4.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }
                                if (!controllerMappings.Contains(ControllerSelected4.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected4.SystemId, "JobCompleted4");
                                }
                                RapidData rapidDataLastCycReport4 = ControllerSelected4.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport4 != null)
                                {
                                    if (value != false)
                                    {
                                        new RapidReportReader(ControllerSelected4);
                                        rapidDataLastCycReport4.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport4_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged4"] = rapidDataLastCycReport4;
                                        DoStartVClock(ControllerSelected4, true);
                                        if (!htHanders.Contains("task_ProgramPointerChanged4"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged4", ControllerSelected4);
                                        }                                        
                                    }
                                    else
                                    {
                                        RapidData subscribedData4 = htRapidData["task_ProgramPointerChanged4"] as RapidData ?? rapidDataLastCycReport4;
                                        subscribedData4.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport4_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged4");
                                        DoStartVClock(ControllerSelected4, false);
                                        if (htHanders.Contains("task_ProgramPointerChanged4"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged4");
                                        }                                        
                                    }
                                }
                            }
                            break;
                        // Same steps as slot 1, for the fifth controller.
                        case 4:
                            {
                                Controller ControllerSelected5 = null;
                                task5 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected5);
                                if (ControllerSelected5 == null || ControllerSelected5.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }
                                if (!controllerMappings.Contains(ControllerSelected5.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected5.SystemId, "JobCompleted5");
                                }   
                                RapidData rapidDataLastCycReport5 = ControllerSelected5.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport5 != null)
                                {
                                    if (value != false)
                                    {
                                        new RapidReportReader(ControllerSelected5);
                                        rapidDataLastCycReport5.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport5_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged5"] = rapidDataLastCycReport5;
                                        DoStartVClock(ControllerSelected5, true);
                                        if (!htHanders.Contains("task_ProgramPointerChanged5"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged5", ControllerSelected5);
                                        }                                        
                                    }
                                    else
                                    {
                                        RapidData subscribedData5 = htRapidData["task_ProgramPointerChanged5"] as RapidData ?? rapidDataLastCycReport5;
                                        subscribedData5.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport5_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged5");
                                        DoStartVClock(ControllerSelected5, false);
                                        if (htHanders.Contains("task_ProgramPointerChanged5"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged5");
                                        }                                        
                                    }
                                }
                            }
                            break;
                        // Same steps as slot 1, for the sixth controller.
                        case 5:
                            {
                                Controller ControllerSelected6 = null;
                                task6 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected6);
                                if (ControllerSelected6 == null || ControllerSelected6.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }
                                if (!controllerMappings.Contains(ControllerSelected6.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected6.SystemId, "JobCompleted6");
                                }   
                                RapidData rapidDataLastCycReport6 = ControllerSelected6.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport6 != null)
                                {
                                    if (value != false)
                                    {
                                        new RapidReportReader(ControllerSelected6);
                                        rapidDataLastCycReport6.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport6_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged6"] = rapidDataLastCycReport6;
                                        DoStartVClock(ControllerSelected6, true);
                                        if (!htHanders.Contains("task_ProgramPointerChanged6"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged6", ControllerSelected6);
                                        }                                        
                                    }
                                    else
                                    {
                                        RapidData subscribedData6 = htRapidData["task_ProgramPointerChanged6"] as RapidData ?? rapidDataLastCycReport6;
                                        subscribedData6.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport6_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged6");
                                        DoStartVClock(ControllerSelected6, false);
                                        if (htHanders.Contains("task_ProgramPointerChanged6"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged6");
                                        }                                        
                                    }
                                }
                            }
                            break;
                        // Same steps as slot 1, for the seventh controller.
                        case 6:
                            {
                                Controller ControllerSelected7 = null;
                                task7 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected7);
                                if (ControllerSelected7 == null || ControllerSelected7.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }
                                if (!controllerMappings.Contains(ControllerSelected7.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected7.SystemId, "JobCompleted7");
                                }   
                                RapidData rapidDataLastCycReport7 = ControllerSelected7.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport7 != null)
                                {
                                    if (value != false)
                                    {
                                        new RapidReportReader(ControllerSelected7);
                                        rapidDataLastCycReport7.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport7_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged7"] = rapidDataLastCycReport7;
                                        DoStartVClock(ControllerSelected7, true);
                                        if (!htHanders.Contains("task_ProgramPointerChanged7"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged7", ControllerSelected7);
                                        }                                        
                                    }
                                    else
                                    {
                                        RapidData subscribedData7 = htRapidData["task_ProgramPointerChanged7"] as RapidData ?? rapidDataLastCycReport7;
                                        subscribedData7.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport7_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged7");
                                        DoStartVClock(ControllerSelected7, false);
                                        if (htHanders.Contains("task_ProgramPointerChanged7"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged7");
                                        }                                        
                                    }
                                }
                            }
                            break;
                        // Same steps as slot 1, for the eighth and last watched controller.
                        case 7:
                            {                             
                                Controller ControllerSelected8 = null;
                                task8 = GetRapidTask(controllerInfos, arrOfController[i].SystemId, out ControllerSelected8);
                                if (ControllerSelected8 == null || ControllerSelected8.RobotWareVersion.Major.ToString().Equals("6"))
                                {
                                    continue;
                                }
                                if (!controllerMappings.Contains(ControllerSelected8.SystemId))
                                {
                                    controllerMappings.Add(ControllerSelected8.SystemId, "JobCompleted8");
                                }   
                                RapidData rapidDataLastCycReport8 = ControllerSelected8.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                                if (rapidDataLastCycReport8 != null)
                                {
                                    if (value != false)
                                    {
                                        new RapidReportReader(ControllerSelected8);
                                        rapidDataLastCycReport8.ValueChanged += new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport8_ValueChanged);
                                        htRapidData["task_ProgramPointerChanged8"] = rapidDataLastCycReport8;
                                        DoStartVClock(ControllerSelected8, true);
                                        if (!htHanders.Contains("task_ProgramPointerChanged8"))
                                        {
                                            htHanders.Add("task_ProgramPointerChanged8", ControllerSelected8);
                                        }                                        
                                    }
                                    else
                                    {
                                        RapidData subscribedData8 = htRapidData["task_ProgramPointerChanged8"] as RapidData ?? rapidDataLastCycReport8;
                                        subscribedData8.ValueChanged -= new EventHandler<DataValueChangedEventArgs>(rapidDataLastCycReport8_ValueChanged);
                                        htRapidData.Remove("task_ProgramPointerChanged8");
                                        DoStartVClock(ControllerSelected8, false);
                                        if (htHanders.Contains("task_ProgramPointerChanged8"))
                                        {
                                            htHanders.Remove("task_ProgramPointerChanged8");
                                        }                                        
                                    }
                                }
                            }
                            break;

                        // Controllers past the eighth are not watched.
                        default:
                            break;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
        }

        private void RegisterDataRecorderSignals()
        {
        }

        /// <summary>
        /// Runs when LastCycReport changes on the first controller. A report is fetched only if
        /// that controller has also raised its JobComplete flag, so a change without a finished job
        /// is ignored.
        /// </summary>
        private void rapidDataLastCycReport1_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged1"))
            {
                // Waiting 200 ms first means a JobCompleted1 set by CheckdoQueuePauseSignal within
                // that window is still seen by the test below.
                Thread.Sleep(200);
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged1"] as Controller;
                    // The DataValueChangedEventArgs overload queues UpdateCycleTimeReport on the
                    // UI thread with BeginInvoke and returns without waiting for it.
                    FetchRapidData(timeAnalyser, vController, e);
                    // Clearing the flag means a further LastCycReport change fetches again only
                    // after a new JobComplete signal sets the flag.
                    JobCompleted1 = false;
                }
            }
        }

        /// <summary>
        /// Same as the first slot, for the second controller and JobCompleted2.
        /// </summary>
        private void rapidDataLastCycReport2_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged2"))
            {
                Thread.Sleep(200);
                if (JobCompleted2 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged2"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted2 = false;
                }
            }
        }

        /// <summary>
        /// Same as the first slot, for the third controller and JobCompleted3.
        /// </summary>
        private void rapidDataLastCycReport3_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged3"))
            {
                Thread.Sleep(200);
                if (JobCompleted3 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged3"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted3 = false;
                }
            }
        }

        /// <summary>
        /// Same as the first slot, for the fourth controller and JobCompleted4.
        /// </summary>
        private void rapidDataLastCycReport4_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged4"))
            {
                Thread.Sleep(200);
                if (JobCompleted4 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged4"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted4 = false;
                }
            }
        }

        /// <summary>
        /// Same as the first slot, for the fifth controller and JobCompleted5.
        /// </summary>
        private void rapidDataLastCycReport5_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged5"))
            {
                Thread.Sleep(200);
                if (JobCompleted5 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged5"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted5 = false;
                }
            }
        }

        /// <summary>
        /// Same as the first slot, for the sixth controller and JobCompleted6.
        /// </summary>
        private void rapidDataLastCycReport6_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged6"))
            {
                Thread.Sleep(200);
                if (JobCompleted6 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged6"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted6 = false;
                }
            }
        }

        /// <summary>
        /// Same as the first slot, for the seventh controller and JobCompleted7.
        /// </summary>
        private void rapidDataLastCycReport7_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged7"))
            {
                Thread.Sleep(200);
                if (JobCompleted7 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged7"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted7 = false;
                }
            }
        }
                       
        /// <summary>
        /// Same as the first slot, for the eighth controller and JobCompleted8.
        /// </summary>
        private void rapidDataLastCycReport8_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged8"))
            {
                Thread.Sleep(200);
                if (JobCompleted8 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged8"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted8 = false;
                }
            }
        }

        private void jobQueue8_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged8"))
            {
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged8"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }

        private void jobQueue7_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged7"))
            {
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged7"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }

        private void jobQueue6_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged6"))
            {
                if (JobCompleted1 == true)
                {                
                    vController = htHanders["task_ProgramPointerChanged6"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }

        private void jobQueue5_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged5"))
            {
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged5"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }
                
        private void jobQueue4_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged4"))
            {
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged4"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }

        private void jobQueue3_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged3"))
            {
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged3"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }

        private void jobQueue2_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged2"))
            {
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged2"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }

        private void jobQueue1_ValueChanged(object sender, DataValueChangedEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged1"))
            {
                if (JobCompleted1 == true)
                {
                    vController = htHanders["task_ProgramPointerChanged1"] as Controller;
                    FetchRapidData(timeAnalyser, vController, e);
                    JobCompleted1 = false;
                }
            }
        }
          
        /// <summary>
        /// Rebuilds the "JobCompleteSink" recorder sink, bound to this form, and adds each
        /// qualifying controller's built-in "JobComplete" signal to it.
        /// </summary>
        private void InitializeDataRecorderSignal()
        {
            // The active project is read again here. When it is not a Station the method returns
            // before touching any sink.
            Station station = Project.ActiveProject as Station;
            if (station == null)
            {
                return;
            }
            // The old sink is removed first, so Simulator.DataRecorder.Sinks never holds two
            // entries named "JobCompleteSink".
            if (Simulator.DataRecorder.Sinks.Contains("JobCompleteSink"))
            {
                Simulator.DataRecorder.Sinks.Remove(Simulator.DataRecorder.Sinks["JobCompleteSink"]);
            }
            // The sink is built with this form, linking recorded values back to this window.
            Simulator.DataRecorder.Sinks.Add(new DataRecorderSink("JobCompleteSink", this));

            RsIrc5ControllerCollection rrCont = station.Irc5Controllers;
            // The sink is fetched again by name, to reach its Signals collection through the
            // DataRecorderSink type.
            DataRecorderSink takeSink = Simulator.DataRecorder.Sinks["JobCompleteSink"] as DataRecorderSink;
            BuiltInControllerSourceSignals builtInIOSignals = station.BuiltInDataRecorderSignals.ControllerSignals;

            foreach (RsIrc5Controller rrCtrl in rrCont)
            {
                if (rrCtrl == null)
                {
                    continue;
                }
                // Controllers whose SystemState is Virtualized are skipped, and all others get a
                // JobComplete signal added.
                if (rrCtrl.SystemState == SystemState.Virtualized)
                {
                    continue;
                }
                // If the controller has no built-in "JobComplete" I/O signal the lookup gives
                // null, and that controller adds nothing.
                DataRecorderSignal drsQueue = builtInIOSignals.GetIOSignal(rrCtrl.SystemId, "JobComplete");
                if (drsQueue != null)
                {
                    // The Contains check keeps each signal in the sink at most once.
                    if (takeSink.Signals.Contains(drsQueue) == false)
                    {
                        takeSink.Signals.Add(drsQueue);
                    }
                }                
            }
        }

        /// <summary>
        /// Finds which controller slot a recorded signal belongs to and sets that slot's
        /// JobCompleted flag from the signal value. A null signal or value, or an id matching no
        /// mapped controller, changes no flag.
        /// </summary>
        internal void CheckdoQueuePauseSignal(DataRecorderSignal signal, object value)
        {
            if (value == null)
            {
                return;
            }
            if (signal == null)
            {
                return;
            }

            // The controller part is taken as the second backslash-separated piece of the signal
            // id. For example, the pieces "A", "{1234}" and "JobComplete" give "{1234}".
            string[] sArrSignal = signal.Id.ToString().Split('\\');
            string queueName = string.Empty;
            // Lowercasing the piece has no effect on the result, because the comparison below
            // ignores case anyway.
            string strsignalValue = sArrSignal[1].TrimStart('#').ToLower();
            // Scans every mapping without stopping at the first hit. If more than one key matched,
            // the last one would win.
            if (controllerMappings.Count > 0)
            {
                foreach (DictionaryEntry item in controllerMappings)
                {
                    // Mapping keys are stored without braces, so braces are added to match the id
                    // piece. With key 1234 mapped to "JobCompleted3", the piece "{1234}" selects
                    // slot 3.
                    string strController = "{" + item.Key.ToString() + "}"; 
                    if (strsignalValue.Equals(strController, StringComparison.InvariantCultureIgnoreCase))
                    {
                        queueName = item.Value.ToString();
                    }
                }
            }
            // Only "1", or "true" in any letter case, counts as set. Any other value, such as "0",
            // clears the matched flag.
            if (value.ToString() == "1" || value.ToString().ToLower() == "true")
            {
               // The flag name stored in controllerMappings decides which of the eight properties
               // changes.
               if (queueName == "JobCompleted1")
               {
                    JobCompleted1 = true;
                }
               else if (queueName == "JobCompleted2")
               {
                   JobCompleted2 = true;
               }
               else if (queueName == "JobCompleted3")
               {
                   JobCompleted3 = true;
               }
               else if (queueName == "JobCompleted4")
               {
                   JobCompleted4 = true;
               }
               else if (queueName == "JobCompleted5")
               {
                   JobCompleted5 = true;
               }
               else if (queueName == "JobCompleted6")
               {
                   JobCompleted6 = true;
               }
               else if (queueName == "JobCompleted7")
               {
                   JobCompleted7 = true;
               }
               else if (queueName == "JobCompleted8")
               {
                   JobCompleted8 = true;
               }
            }
            else
            {
                // The same slot lookup, this time clearing the flag.
                if (queueName == "JobCompleted1")
                {
                    JobCompleted1 = false;
                }
                else if (queueName == "JobCompleted2")
                {
                    JobCompleted2 = false;
                }
                else if (queueName == "JobCompleted3")
                {
                    JobCompleted3 = false;
                }
                else if (queueName == "JobCompleted4")
                {
                    JobCompleted4 = false;
                }
                else if (queueName == "JobCompleted5")
                {
                    JobCompleted5 = false;
                }
                else if (queueName == "JobCompleted6")
                {
                    JobCompleted6 = false;
                }
                else if (queueName == "JobCompleted7")
                {
                    JobCompleted7 = false;
                }
                else if (queueName == "JobCompleted8")
                {
                    JobCompleted8 = false;
                }
            }            
        }

        /// <summary>
        /// Runs the delegate synchronously on the form's thread, passing the controller as its only
        /// argument.
        /// </summary>
        private void FetchRapidData(TimeAnalyseHandler timeAnalyser, Controller vc)
        {
            // Invoke blocks until the delegate returns. Like BeginInvoke, it requires the form's
            // window handle to exist.
            this.Invoke(timeAnalyser, new object[] { vc });
        }	

        /// <summary>
        /// Returns the ControllerInfo of every virtual controller the PC SDK NetworkScanner finds
        /// at this moment. Controllers started later are not included until Initialize runs again.
        /// </summary>
        private static ControllerInfo[] GetVirtualControllerInfo()
        {
            NetworkScanner scanner = null;
            if (scanner == null)
            {
                scanner = new NetworkScanner();
            }
            scanner.Scan();
            // The Virtual criterion limits the result to virtual controllers and leaves out real
            // ones.
            ControllerInfo[] controllerInfos = scanner.GetControllers(
                   NetworkScannerSearchCriterias.Virtual);

            return controllerInfos;
        }

        /// <summary>
        /// Finds the virtual controller whose system id matches a station controller's id and
        /// returns a new Controller for it, or null when the info array is null, empty or has no
        /// match.
        /// </summary>
        private static Controller GetVirtualController(ControllerInfo[] controllerInfo, string systemId)
        {
            if (controllerInfo == null)
            {
                return null;
            }
            if (controllerInfo.Length > 0)
            {
                for (int i = 0; i < controllerInfo.Length; i++)
                {
                    // The scanned id is uppercased and wrapped in braces, so it equals only an id
                    // given in braced form.
                    string strSystemId = "{" + controllerInfo[i].SystemId.ToString().ToUpper() + "}";
                    // Entries without a BaseDirectory are never chosen, even when the id matches.
                    if ((controllerInfo[i].BaseDirectory != null) && strSystemId.ToUpper().Equals(systemId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A new Controller is created from the matching info on each call. The
                        // first match returns immediately.
                        Controller controller = ControllerFactory.CreateFrom(controllerInfo[i]);
                        return controller;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Writes 1 to the controller's "doStartVClock" I/O signal when signalValue is true and 0
        /// when it is false.
        /// </summary>
        private static void DoStartVClock(Controller controller, bool signalValue)
        {
            string signalname = "doStartVClock";
            // If the signal lookup gives null, the checks below skip the write and no value is
            // set.
            Signal signalObj = controller.IOSystem.GetSignal(signalname);
            if (signalObj != null)
            {
                if (signalValue == true)
                {
                    signalObj.Value = 1.0F;
                }
            }
            if ((signalObj != null) && signalValue == false)
            {
                signalObj.Value = 0.0F;
            }
        }

        /// <summary>
        /// Builds an array the same length as the station controller array. Element i holds the
        /// virtual controller matching station controller i, or null if none matched.
        /// </summary>
        private Controller[] GetVirtualControllers(RsIrc5Controller[] arrRsController, ControllerInfo[] _arrControllerInfo)
        {
            Controller[] controller = new Controller[arrRsController.Length];
            for (int i = 0; i < arrRsController.Length; i++)
            {
                // Each call creates a new Controller, separate from the instances Initialize
                // obtains through GetRapidTask.
                Controller RsIrc5Controller = GetVirtualController(_arrControllerInfo, arrRsController[i].SystemId);
                controller[i] = RsIrc5Controller;
            }

            return controller;
        }

        /// <summary>
        /// Fetches a report on a program-pointer move, but only when the pointer sits in a named
        /// module other than "mainloop".
        /// </summary>
        private void FetchRapidData(Delegate delObject, Controller controllerObject, ProgramPositionEventArgs e)
        {
            string module = e.Position.Module;
            // A null or empty module, or the exact case-sensitive name "mainloop", causes no
            // report to be fetched.
            if ((module != null) && !module.Equals("mainloop", StringComparison.InvariantCulture) && !module.Equals(string.Empty, StringComparison.InvariantCulture))
            {
                // Invoke blocks the caller until UpdateCycleTimeReport finishes on the UI thread.
                this.Invoke(delObject, new object[] { controllerObject });
            }
        }

        /// <summary>
        /// Used by the LastCycReport handlers. It always dispatches and does not inspect the event
        /// data.
        /// </summary>
        private void FetchRapidData(Delegate delObject, Controller controllerObject, DataValueChangedEventArgs e)
        {
            // BeginInvoke queues the call and returns at once, so the handler is not held up while
            // the report is read.
            this.BeginInvoke(delObject, new object[] { controllerObject });
        }
        /// <summary>
        /// Looks up the slot 1 controller and passes it, with the program position, to the
        /// module-filtered FetchRapidData.
        /// </summary>
        private void task_ProgramPointerChanged1(object sender, ProgramPositionEventArgs e)
        {
            // When the key is absent, vController keeps whatever controller the last handler
            // stored in it.
            if (htHanders.Contains("task_ProgramPointerChanged1"))
            {
                vController = htHanders["task_ProgramPointerChanged1"] as Controller;
            }

            // The cast to Delegate picks the ProgramPositionEventArgs overload.
            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        /// <summary>
        /// Same as task_ProgramPointerChanged1, for slot 2. Slots 3 to 8 below follow the same
        /// pattern.
        /// </summary>
        private void task_ProgramPointerChanged2(object sender, ProgramPositionEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged2"))
            {
                vController = htHanders["task_ProgramPointerChanged2"] as Controller;
            }

            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        private void task_ProgramPointerChanged3(object sender, ProgramPositionEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged3"))
            {
                vController = htHanders["task_ProgramPointerChanged3"] as Controller;
            }

            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        private void task_ProgramPointerChanged4(object sender, ProgramPositionEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged4"))
            {
                vController = htHanders["task_ProgramPointerChanged4"] as Controller;
            }

            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        private void task_ProgramPointerChanged5(object sender, ProgramPositionEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged5"))
            {
                vController = htHanders["task_ProgramPointerChanged5"] as Controller;
            }

            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        private void task_ProgramPointerChanged6(object sender, ProgramPositionEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged6"))
            {
                vController = htHanders["task_ProgramPointerChanged6"] as Controller;
            }

            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        private void task_ProgramPointerChanged7(object sender, ProgramPositionEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged7"))
            {
                vController = htHanders["task_ProgramPointerChanged7"] as Controller;
            }

            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        private void task_ProgramPointerChanged8(object sender, ProgramPositionEventArgs e)
        {
            if (htHanders.Contains("task_ProgramPointerChanged8"))
            {
                vController = htHanders["task_ProgramPointerChanged8"] as Controller;
            }

            FetchRapidData((Delegate)timeAnalyser, vController, e);
        }

        /// <summary>
        /// Returns the first RAPID task of the virtual controller matching controllerId and hands
        /// back that controller through vController. Both are null when the info array is null or
        /// nothing matches.
        /// </summary>
        private DRAVEVIO.Robotics.Controllers.RapidDomain.Task GetRapidTask(ControllerInfo[] controllerInfo, string controllerId, out Controller vController)
        {
            if (controllerInfo == null)
            {
                vController = null;
                return null;
            }
            // vController is assigned on every path, as an out parameter must be, and the caller
            // reads it even when the returned task is null.
            vController = GetVirtualController(controllerInfo, controllerId);
            if (vController == null)
            {
                return null;
            }
            // Index 0 of GetTasks is used without checking the task count.
            DRAVEVIO.Robotics.Controllers.RapidDomain.Task ProductTask = vController.Rapid.GetTasks()[0];
            return ProductTask;
        }

        /// <summary>
        /// Returns the first controller whose first RAPID task equals the given task, or null when
        /// either argument is null or no controller matches.
        /// </summary>
        private Controller GetControllerbyTask(Controller[] controllers, DRAVEVIO.Robotics.Controllers.RapidDomain.Task task)
        {
            if (controllers == null || task == null)
            {
                return null;
            }
            for (int i = 0; i < controllers.Length; i++)
            {
                // Only index 0 of each controller's tasks is compared, so a task at a later index
                // never matches.
                DRAVEVIO.Robotics.Controllers.RapidDomain.Task t = controllers[i].Rapid.GetTasks()[0];
                if (t.Equals(task))
                {
                    return controllers[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Closing the form undoes the subscriptions and clock signals that the constructor set up.
        /// </summary>
        private void CycleTimeAnalyser_FormClosing(object sender, FormClosingEventArgs e)
        {
            DisposeEvents();
        }

        private void CycleTimeAnalyser_FormClosed(object sender, FormClosedEventArgs e)
        {
           
        }

        /// <summary>
        /// Puts the system reports that have data into a new station report, names it and adds it
        /// to the add-in's cycle-time report collection. If no system qualifies, nothing is added.
        /// </summary>
        internal void CreateNewreport()
        {
            CycleTimeStationReport sReport1 = new CycleTimeStationReport();
            // A newly built Report serves as the blank baseline that each system's last reports
            // are compared against.
            Report _report1 = new Report();
            if (RapidReportReader.CycleReport != null)
            {
                foreach (CycleTimeSystemReport _sReport1 in RapidReportReader.CycleReport.Reports)
                {
                    // A system stays equal, and is left out, unless some entry in its LastReport
                    // differs from the blank baseline. A system with an empty LastReport is
                    // therefore left out.
                    bool equal = true;

                    foreach (Report _report2 in _sReport1.LastReport)
                    {
                        // One entry for which CompareReport returns false against the baseline is
                        // enough to include the system.
                        if (!RapidReportReader.CompareReport(_report2, _report1))
                        {
                            equal = false;
                        }
                    }
                    if (!equal)
                    {
                        sReport1.Reports.Add(_sReport1);
                    }
                }
            }
            // Only a non-empty station report gets a name. This keeps GetNewReportName from being
            // used for a report that is never added.
            if (sReport1.Reports.Count != 0)
            {
                // The name comes from the collection's GetNewReportName before the report is added
                // to that same collection.
                sReport1.Name = PaintAddin._cycleTimeReportCollection.GetNewReportName();
                PaintAddin._cycleTimeReportCollection.Add(sReport1);
            }          
        }

        /// <summary>
        /// Releases the designer component container, if any, before the base Form cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes the form disabled, minimized, iconless, absent from the taskbar and zero pixels
        /// tall, so it never appears as a usable window. It also hooks the FormClosing handler that
        /// stops the watching.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CycleTimeAnalyser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(104, 0);
            this.Enabled = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CycleTimeAnalyser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CycleTimeAnalyser_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CycleTimeAnalyser_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
