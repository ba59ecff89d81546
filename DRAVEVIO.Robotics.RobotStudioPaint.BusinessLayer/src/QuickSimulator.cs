/*
 * QuickSimulator is a lazily created singleton that runs one paint path of one station in
 * simulation. Simulate syncs the path into the first task of its controller, writes a temporary
 * RAPID module that waits on the first target's work object and then calls the path, loads that
 * module and makes it the entry point, and presses the simulate play button.
 * Simulator_StateChanged then connects the conveyor when the state becomes Running, and removes
 * the temporary module and unsubscribes when it becomes Ready. PaintPath and paintController are
 * set by Simulate and read by the handler, Connect and DeleteModules, so Simulate must run before
 * any of them.
 */
namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using DRAVEVIO.Robotics.RobotStudio;
    using DRAVEVIO.Robotics.RobotStudio.Environment;
    using DRAVEVIO.Robotics.RobotStudio.Stations;
    using DRAVEVIO.Robotics.RobotStudioPaint.Common;

    using global::RobotStudio.API.Internal;

    using Application = System.Windows.Forms.Application;

    using Mastership = DRAVEVIO.Robotics.Controllers.Mastership;
    using Task = DRAVEVIO.Robotics.Controllers.RapidDomain.Task;

    /// <summary>
    /// Fast synchronization for single path single station
    /// </summary>
    public class QuickSimulator
    {
        /// <summary>
        /// The instance
        /// </summary>
        private static QuickSimulator instance;

        /// <summary>
        /// The paint controller
        /// </summary>
        private PaintController paintController;

        /// <summary>
        /// Prevents a default instance of the <see cref="QuickSimulator" /> class from being created.
        /// </summary>
        private QuickSimulator()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static QuickSimulator Instance => instance ?? (instance = new QuickSimulator());

        /// <summary>
        /// Gets the Paint path.
        /// </summary>
        /// <value>
        /// The Paint path.
        /// </value>
        private PaintPath PaintPath { get; set; }
        /// <summary>
        /// The temporary mod path
        /// </summary>
        private readonly string tempModPath = Path.Combine(AppConfiguration.CommonPaintAppDataDirectory, "QuickSimTemp.mod");

        /// <summary>
        /// The temporary mod name
        /// </summary>
        private readonly string tempModName = "QuickSimulate";

        /// <summary>
        /// The temporary proc name
        /// </summary>
        private readonly string tempProcName = "QuickSim";

        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        private void Uninitialize()
        {
            // Called once the run returns to Ready, so the handler reacts to one simulation run
            // per Simulate call.
            Simulator.StateChanged -= this.Simulator_StateChanged;                     
        }

        /// <summary>
        /// Simulates the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        public async void Simulate(PaintPath path)
        {
            // Becomes true only after the play button has been executed, and tells the finally
            // block who clears the wait cursor.
            var simulationStarted = false;
            try
            {
                // The wait cursor is cleared in the StateChanged handler once the simulation starts;
                // an early return below clears it in the finally block.
                Application.UseWaitCursor = true;
                this.PaintPath = path;

                // Only a path whose grandparent is an RsIrc5Controller can be simulated; any other
                // path makes the method return with nothing started.
                var rsController = this.PaintPath.Path.Parent.Parent as RsIrc5Controller;

                //Take only those controllers which are linked to actual controllers in system
                if (rsController == null)
                {
                    return;
                }

                // First throws if no PaintController wraps this controller; the catch block below
                // logs the exception.
                this.paintController =
                    PaintStation.Instance.Controllers.First(ctrl => rsController.UniqueId == ctrl.Irc5Controller.UniqueId);

                // Picks the first move instruction that targets a point (a to-point or a circle
                // point) and not a joint position, because its target supplies the work object and
                // the start position.
                var movInst =
                    this.PaintPath.Path.Instructions.OfType<RsMoveInstruction>()
                        .FirstOrDefault(
                            inst =>
                                inst.GetToJointPosArgument() == null
                                && (inst.GetToPointArgument() != null || inst.GetCirPointArgument() != null));

                if (movInst == null)
                {
                    return;
                }

                var firstTarget = Helper.GetTargetByInstruction(movInst) as RsTarget;

                if (firstTarget == null)
                {
                    return;
                }

                // The name of this work object becomes the WaitWobj argument in the temporary
                // module.
                var baseframe = firstTarget.WorkObject;

                // The first task of the controller is used here and again in DeleteModules.
                var paintTask = this.paintController.Tasks.First();
                await paintTask.SyncRsPathProcedure(this.PaintPath.Path);

                var virtualController = this.paintController.VirtualController;

                paintTask.TaskInVC(virtualController);

                // Enables simulation on the first task of each controller only when that task's
                // UniqueId equals the paint task's, so every other first task is disabled.
                PaintStation.Instance.Controllers.ForEach(cntrl =>

                cntrl.Tasks[0].EnableSimulation(
                cntrl.Tasks[0].Task.UniqueId == paintTask.Task.UniqueId));
               
              
                
                this.GenerateTempMod(baseframe.Name);

                string outString;
                // A failed load is only logged; the code continues, and the temporary file is
                // still deleted.
                if (!paintTask.LoadModuleFromFile(this.tempModPath, out outString))
                {
                    Helper.OutputLog(LogMessageSeverity.Error, outString);
                }

                //delete temp mod
                File.Delete(this.tempModPath);

                // This name must match the PROC line written by GenerateTempMod, for example
                // QuickSim_Path_10 for a path named Path_10.
                paintTask.SetEntryPoint(string.Format("{0}_{1}", this.tempProcName, this.PaintPath.Name));

                double[] robotTarget;
                // JogConveyor returns joint values through robotTarget; when they are not null,
                // the mechanism of the path's task is set to them before the run starts.
                PaintStation.Instance.JogConveyor(firstTarget, out robotTarget);
                if (robotTarget != null)
                {
                    ((this.PaintPath.Path.Parent as RsTask)).Mechanism.SetJointValues(robotTarget, false);
                }

                CommandBarButton currentPanelHelpButton = UIHelper.GetCmdBarSimulatePlay();
                // Removing the handler before adding it keeps repeated Simulate calls from
                // attaching it twice.
                Simulator.StateChanged -= Simulator_StateChanged;
                Simulator.StateChanged += this.Simulator_StateChanged;
                currentPanelHelpButton.Execute();
                simulationStarted = true;
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
            finally
            {
                // An exception thrown before the play button is executed also reaches this block,
                // so the cursor is cleared on that path as well.
                if (!simulationStarted)
                {
                    Application.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Handles the StateChanged event of the Simulator.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void Simulator_StateChanged(object sender, EventArgs e)
        {
            try
            {
                // Only Running and Ready trigger work; any state change still clears the wait
                // cursor in the finally block.
                if (Simulator.State == SimulationState.Running)
                {
                    // Connect is async void and not awaited, so the handler returns before the
                    // conveyor is connected; Connect logs its own errors.
                    this.Connect();
                }
                else if (Simulator.State == SimulationState.Ready)
                {
                    this.DeleteModules();
                    this.Uninitialize();
                }
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
            finally
            {
                Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Deletes the modules.
        /// </summary>
        private void DeleteModules()
        {
            var paintTask = this.paintController.Tasks.First();

            try
            {
                var virtualController = paintTask.ParentController.VirtualController;
                // Without a connected virtual controller the temporary module is left in place.
                if (virtualController != null && virtualController.Connected)
                {
                    var task = paintTask.TaskInVC(virtualController);
                    // Rebuilds the MODULE name from GenerateTempMod, for example
                    // QuickSimulate_Prog1 for program Prog1; the match below ignores case.
                    var modName = string.Format("{0}_{1}",this.tempModName,  this.PaintPath.Program.Name);

                    var mod = task.GetModules().FirstOrDefault(module => module.Name.Equals(modName, StringComparison.InvariantCultureIgnoreCase));

                    if (mod != null)
                    {
                        DeleteModule(mod, virtualController);
                    }
                }
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

        /// <summary>
        /// Deletes the module.
        /// </summary>
        /// <param name="mod">The mod.</param>
        /// <param name="controller">The controller.</param>
        private static void DeleteModule(Controllers.RapidDomain.Module mod, DRAVEVIO.Robotics.Controllers.Controller controller)
        {
            // A module is deleted only if none of these five flags is set.
            if (!mod.IsSystem && !mod.IsReadOnly && !mod.IsNoView && !mod.IsNoStepIn && !mod.IsEncoded)
            {
                // When this client is not already master, mastership is requested for the delete
                // and released when the using block disposes it.
                if (controller.IsMaster)
                {
                    mod.Delete();
                }
                else
                {
                    using (Mastership.Request(controller))
                    {
                        mod.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Generates the temporary mod.
        /// </summary>
        /// <param name="wObjName">Name of the w object.</param>
        private void GenerateTempMod(string wObjName)
        {
            // The false argument makes the writer overwrite any earlier file instead of appending
            // to it.
            using (StreamWriter sw = new StreamWriter(this.tempModPath, false))
            {
                // With program Prog1, path Path_10 and work object wobj1, the file reads MODULE
                // QuickSimulate_Prog1, PROC QuickSim_Path_10(), WaitWobj wobj1;, Path_10;,
                // ENDPROC, ENDMODULE.
                sw.WriteLine("MODULE {0}_{1} ", this.tempModName, this.PaintPath.Program.Name);
                sw.WriteLine("PROC {0}_{1}()", this.tempProcName, this.PaintPath.Name);
                sw.WriteLine("WaitWobj {0};", wObjName);
                sw.WriteLine("{0};", this.PaintPath.Name);
                sw.WriteLine("ENDPROC");
                sw.WriteLine("ENDMODULE");
            }
        }

        /// <summary>
        /// Connects this instance.
        /// </summary>
        private async void Connect()
        {
            try
            {
                var conveyor = StationHelper.GetConveyor();

                // First throws when the conveyor has no objects; the exception is caught and
                // logged below.
                var conveyorObject = conveyor.ConveyorObjects.First();
                var controller = this.PaintPath.Path.Parent.Parent;
                var conveyorConn = conveyor.Layout.ConveyorConnections.FirstOrDefault(p => p.Irc5Controller.UniqueId == controller.UniqueId);

                var manager = new ConveyorConnectionQueueManager(conveyorConn);
                // These awaits run in order: wait for the WaitWobj issued by the temporary
                // procedure, queue the first conveyor object, then force the connection.
                await manager.WaitForWaitWobj(10000);
                await manager.AddObjectToQueue(conveyorObject);
                await manager.ForceConnection();
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }
    }
}
