/*
 * Runs paint simulations from the ribbon. It keeps the program combo box filled from the paint
 * station and tracks which program is selected. It checks that program against each controller's
 * simulation task configuration, then queues jobs on the controllers whose first task is active
 * with entry point "main" before running the simulation play command. One lazily created instance
 * subscribes to the combo box's selection and drop-down events and to executed UI commands, and
 * Dispose removes those subscriptions. The selected program is shared state: combo selection sets
 * it, job queuing reads it, and the conveyor recording save reads it when the simulation stop
 * command runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation
{
    public class SimulationManager
    {
        /// <summary>
        /// Set only by UpdateSelectedProgram from the selected combo item's Tag, and null when the
        /// "no program" item is chosen. InitializeSimulation reads its Number and Name, and
        /// StopConveyorRecording uses its Name as the recording set name.
        /// </summary>
        private Program selectedProgram;

        /// <summary>
        /// Cleared by Dispose, so the next Instance access builds a new manager with fresh event
        /// subscriptions.
        /// </summary>
        private static SimulationManager _instance;

        /// <summary>
        /// Handlers are attached only if the combo box exists when the instance is first created.
        /// PopulateProgramsForSimulation later re-attaches SelectionChanged, but nothing
        /// re-attaches DropDown.
        /// </summary>
        private SimulationManager()
        {
            var programComboBox = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
            if (programComboBox is not null)
            {
                programComboBox.SelectionChanged += PgmComboBox_SelectionChanged;
                programComboBox.DropDown += ProgramsComboBox_DropDown;
            }

            UIEnvironment.ExecutedCommand += UIEnvironment_ExecutedCommand;
        }

        public static SimulationManager Instance => _instance ??= new SimulationManager();

        /// <summary>
        /// Refilling on every drop-down picks up programs added to the station since the last fill.
        /// </summary>
        private void ProgramsComboBox_DropDown(object sender, EventArgs e)
        {
            PopulateProgramsForSimulation();
        }

        /// <summary>
        /// When a simulation is already running, the spray fan is re-applied for each controller
        /// whose job queue holds a current program; an index of -1 means the queue has no program.
        /// </summary>
        public void Init()
        {
            PopulateProgramsForSimulation();
            if (Helper.IsRobotStudioSimulationRunning())
            {
                foreach (var controller in PaintStation.Instance.Controllers)
                {
                    var programNumber = controller.JobQueue.Program.Index;
                    if (programNumber != -1)
                    {
                        SetSprayFanToSmartComponent(controller, programNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the combo items from the paint station and tries to keep the user's previous
        /// choice. Item 0 is always the "no program" entry with a null Tag. Each program is
        /// labelled "Number,Name", so program 3 named Door shows as "3,Door".
        /// </summary>
        private void PopulateProgramsForSimulation()
        {
            if (PaintStation.Instance == null)
                return;

            var programs = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
            if (programs != null)
            {
                try
                {
                    // Detaching first stops Clear, Add and the selection restore from firing
                    // UpdateSelectedProgram and Validate for every change. Because the handler is
                    // removed before the finally block adds it back, a single subscription remains
                    // afterwards, even if an exception is thrown.
                    programs.SelectionChanged -= PgmComboBox_SelectionChanged;
                    Program prevSelection = null;

                    if (programs.SelectedItem != null && programs.SelectedItem.Tag != null)
                    {
                        prevSelection = programs.SelectedItem.Tag as Program;
                    }
                    
                    programs.Items.Clear();
                    programs.Items.Add(new CommandBarComboBoxItem(ResManager.GetString("TXT_NOPROGRAM"), null));
                    foreach (Program p in PaintStation.Instance.PopulatePrograms())
                    {
                        CommandBarComboBoxItem item = new CommandBarComboBoxItem(string.Format("{0},{1}", p.Number, p.Name), p);
                        programs.Items.Add(item);
                    }

                    if (prevSelection != null)
                    {
                        // PopulatePrograms supplies new Program objects, so the old selection is
                        // matched by ToString rather than by reference. If no match is found, the
                        // selection is not set here.
                        var prev = programs.Items.FirstOrDefault(item => item.Tag is not null && (item.Tag as Program).ToString() == prevSelection.ToString());
                        if (prev != null)
                        {
                            programs.SelectedItem = prev;
                        }
                    }
                    else
                    {
                        // With no earlier choice, the "no program" entry is selected, and the
                        // restored SelectionChanged handler will then set selectedProgram to null.
                        programs.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    Helper.ErrorLog(ex);
                }
                finally
                {
                    programs.SelectionChanged += PgmComboBox_SelectionChanged;
                }
            }

        }

        /// <summary>
        /// The order matters. The selection is refreshed from the combo first so
        /// InitializeSimulation queues the program currently shown. Next, conveyors are reset and
        /// job queuing is handed to the progress dialog. Only after that is the play or
        /// play-with-record command executed, followed by the conveyor recording subscription. Any
        /// exception is logged rather than thrown to the ribbon caller.
        /// </summary>
        public void StartSimulation(bool playWithRecord)
        {
            try
            {
                UpdateSelectedProgram();
                UIHelper.ResetConveyorBasedOnOptions();
                ProgressDialog.Instance.StartProgressBar(InitializeSimulation);

                if (!playWithRecord)
                {
                    UIHelper.GetCmdBarSimulatePlay().Execute();
                }
                else
                {
                    UIHelper.GetCmdBarSimulatePlayWithRecord().Execute();
                }

                StartConveyorRecording();
            }
            catch (Exception ex)
            {
                Helper.ErrorLog(ex);
            }
        }


        /// <summary>
        /// Reads the queue options once, then starts one task per controller. Jobs are appended
        /// only where the controller's first task is active with entry point "main", which are the
        /// same conditions Validate reports on. Zoom-to-axes tracking is unsubscribed here and
        /// re-subscribed by the SimulationStop handler.
        /// </summary>
        private async Task InitializeSimulation(IProgress<string> progressIndicator)
        {
            int defaultQuantity = UIHelper.GetQuantityOption();
            int defaultOption = UIHelper.GetOptionIndex();
            var firstProgramNumber = UIHelper.GetFirstProgramOption();
            var lastProgramNumber = UIHelper.GetLastProgramOption();
            var programIndex = selectedProgram.Number;
            PaintStation.Instance.LastRecordedName = selectedProgram.Name + "_";
            var zoomToAxesButton = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
            if (zoomToAxesButton != null && zoomToAxesButton.DefaultChecked)
            {
                ViewRobotAtTarget.Unsubscribe();
            }

            List<Task> task = new BaseObjectCollection<Task>();
            // Only the station's first simulation configuration is consulted, the same one
            // Validate checks.
            var simConfig = PaintStation.Instance.Station.SimulationConfigurations.FirstOrDefault();
            progressIndicator.Report(
                string.Format(ResManager.GetString("MSG_APPENDING_PGM_CONTORLLERS"), selectedProgram));
            foreach (var paintController in PaintStation.Instance.Controllers)
            {
                // Each foreach iteration has its own paintController variable, so every task works
                // on its own controller rather than the last one in the loop.
                task.Add(Task.Run(() =>
                {
                    var taskConfig = simConfig.ControllerConfigurations[paintController.Irc5Controller]
                        .TaskConfigurations[paintController.Tasks.First().Task];
                    if (taskConfig is {Active: true} && taskConfig.EntryPoint == "main")
                    {
                        ExecuteProgram(paintController, programIndex, firstProgramNumber, defaultOption,
                            defaultQuantity, lastProgramNumber);
                    }
                }));
            }

            // Completes when every controller's queuing finishes; an exception from any task is
            // rethrown here.
            await Task.WhenAll(task);
        }

        /// <summary>
        /// Prepares one controller and appends up to three jobs to its queue. All jobs share the
        /// same material, option and quantity. A negative firstProgramNumber or lastProgramNumber
        /// skips that job. For example, first = 5, program = 12 and last = -1 appends job 5 and
        /// then job 12. Spray fan and workobject updates happen even when the controller cannot
        /// take commands.
        /// </summary>
        internal void ExecuteProgram(PaintController controller, int programIndex, int firstProgramNumber,
            int defaultOption, int defaultQuantity, int lastProgramNumber, bool stopSimulationOnQueueEmpty = false)
        {
            if (controller.Irc5Controller.SystemState ==
                SystemState.Halted)
            {
                // A halted controller gets its job queue initialized before any job data is
                // created for it.
                controller.InitializeJobQueue();
            }

            SetSprayFanToSmartComponent(controller, programIndex);
            // The workobject program number is reset to "-1" before the check below, so a
            // controller that cannot take commands is left with no program number rather than a
            // stale one.
            ResetWorkobjectConnections(controller);
            if (controller.CanExecuteCommand())
            {
                SetWorkobjectConnections(controller, programIndex.ToString());
                if ((bool) Options.GetValue("RobotStudio", "Painting.Simulation.ClearQueueBeforeSim") &&
                    controller.JobQueue.Queue.Count > 0)
                {
                    controller.JobQueue.Clear();
                    // Blocks the calling thread for 20 seconds after clearing; inside
                    // InitializeSimulation this is a thread-pool thread for each controller.
                    // Without the option set, or with an empty queue, there is no wait.
                    Task.Delay(20000).Wait();
                }

                // Removing the handler before the conditional add keeps repeated runs from
                // stacking several subscriptions on the same queue. Passing
                // stopSimulationOnQueueEmpty as true attaches it regardless of the option.
                controller.JobQueue.ProgramChanged -= JobQueue_ProgramChanged;
                if (stopSimulationOnQueueEmpty)
                {
                    controller.JobQueue.ProgramChanged += JobQueue_ProgramChanged;
                }
                else if ((bool) Options.GetValue("RobotStudio", "Painting.Simulation.StopSimOnQueueEmpty"))
                {
                    controller.JobQueue.ProgramChanged += JobQueue_ProgramChanged;
                }

                int materialIndex = GetMaterialIndex(controller);
                if (materialIndex == -1)
                {
                    // A missing or unmatched default material gives -1, and the controller then
                    // gets no jobs at all; the handler attached above stays attached.
                    return;
                }

                if (firstProgramNumber >= 0)
                {
                    IJobData first = controller.JobQueue.CreateJobData(firstProgramNumber, materialIndex, defaultOption,
                        defaultQuantity);
                    controller.JobQueue.Append(first);
                }

                IJobData current = controller.JobQueue.CreateJobData(programIndex, materialIndex, defaultOption, defaultQuantity);
                controller.JobQueue.Append(current);
                if (lastProgramNumber >= 0)
                {
                    IJobData last = controller.JobQueue.CreateJobData(lastProgramNumber, materialIndex, defaultOption,
                        defaultQuantity);
                    controller.JobQueue.Append(last);
                }
            }
            else
            {
                Helper.OutputLog(LogMessageSeverity.Error,
                    string.Format(ResManager.GetString("MSG_JOB_INHIBIT"), controller.Name));
            }
        }

        /// <summary>
        /// Writes the program number, as text, into the controller's WorkobjectConnections smart
        /// component. It does nothing when the station has no such component for this controller.
        /// </summary>
        private void SetWorkobjectConnections(PaintController controller, string programIndex)
        {
            var wobjScc = StationHelper.GetScFromStationBasedOnControllerId("WorkobjectConnections",
                controller.Irc5Controller.UniqueId);
            if (wobjScc == null) return;
            wobjScc.Properties["Program Number"].Value = programIndex;
        }

        /// <summary>
        /// Writes "-1" as the program number of the controller's WorkobjectConnections smart
        /// component; ExecuteProgram calls it before checking whether the controller can take
        /// commands.
        /// </summary>
        private void ResetWorkobjectConnections(PaintController controller)
        {
            var wobjScc = StationHelper.GetScFromStationBasedOnControllerId("WorkobjectConnections",
                controller.Irc5Controller.UniqueId);
            if (wobjScc == null) return;
            wobjScc.Properties["Program Number"].Value = "-1";
        }

        /// <summary>
        /// Does nothing unless the ShowSprayFan option exists and is true and the controller has a
        /// program with this number. Every smart component in the SC_SprayFans group whose
        /// ControllerId matches the controller gets that program's spray fan. Exceptions, such as a
        /// component lacking one of these properties, are logged and not rethrown.
        /// </summary>
        private static void SetSprayFanToSmartComponent(PaintController controller, int programIndex)
        {
            try
            {
                var sprayFanOption = Options.GetValue("RobotStudio", "Painting.Simulation.ShowSprayFan");
                if (sprayFanOption == null)
                {
                    return;
                }

                if (!(bool) sprayFanOption)
                {
                    return;
                }

                var pgm = controller.Programs?.FirstOrDefault(pgm => pgm.Number.Equals(programIndex));
                if (pgm is null)
                {
                    return;
                }

                var sccGroup = StationHelper.GetGCGFromStation("SC_SprayFans");

                if (sccGroup != null)
                {
                    foreach (var component in sccGroup.GraphicComponents)
                    {
                        if (component is SmartComponent scc)
                        {
                            if (scc.Properties["ControllerId"].Value.ToString()
                                    .Equals(controller.Irc5Controller.UniqueId)
                                && pgm.SprayFan is not null)
                            {
                                scc.Properties["SprayFan"].Value = pgm.SprayFan;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Helper.ErrorLog(e);
            }
        }

        /// <summary>
        /// Fires when a queue moves to a new program. An index of 0 or less stops RAPID on that
        /// controller, and the handler then detaches itself so the stop happens once per run. A
        /// null program is ignored.
        /// </summary>
        private void JobQueue_ProgramChanged(object sender, IProgram value)
        {
            if (value is not null && value.Index <= 0)
            {
                if (sender is BusinessLayer.JobQueue queue)
                {
                    queue.Controller?.StopRapid();
                    queue.ProgramChanged -= JobQueue_ProgramChanged;
                }
            }
        }

        private void PgmComboBox_SelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectedProgram();
        }

        /// <summary>
        /// Leaves selectedProgram unchanged when the combo box or its selection is missing. The "no
        /// program" entry sets it to null without validating; any other entry is validated straight
        /// away.
        /// </summary>
        private void UpdateSelectedProgram()
        {
            var programs = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
            if (programs?.SelectedItem is not null)
            {
                if (programs.SelectedItem.Tag is null)
                {
                    selectedProgram = null;
                    return;
                }

                selectedProgram = programs.SelectedItem.Tag as Program;
                Validate();
            }
        }

        /// <summary>
        /// Returns 0 for the "NO MC" option value, or the index of the controller material whose
        /// alias equals the option value. It returns -1 when the option is missing or no alias
        /// matches, and only the no-match case logs a warning.
        /// </summary>
        private int GetMaterialIndex(PaintController controller)
        {
            int materialIndex = -1;
            var defaultMaterial = Options.GetValue("RobotStudio", "Painting.Simulation.DefaultMaterial");
            if (defaultMaterial is not null)
            {
                if (defaultMaterial.ToString() == "NO MC")
                {
                    materialIndex = 0;
                }
                else
                {
                    var material = controller.PaintMappings.Materials.FirstOrDefault(mat =>
                        mat.Alias == defaultMaterial.ToString());
                    if (material is null)
                    {
                        Helper.OutputLog(LogMessageSeverity.Warning, controller.Name,
                            string.Format(ResManager.GetString("MSG_DEF_MATERIAL_NOT_FOUND"), controller.Name));
                    }
                    else
                    {
                        materialIndex = material.Index;
                    }
                }
            }

            return materialIndex;
        }

        /// <summary>
        /// Reports problems with the selected program to the log and the notification area.
        /// Controllers whose first task is inactive are only counted. Active ones are collected,
        /// and those with a non-"main" entry point are noted as well. A program missing from every
        /// active controller is an error, while one missing from some of them is a warning. With no
        /// simulation configuration, only the entry point warning can be raised, and that list is
        /// empty in this case.
        /// </summary>
        private void Validate()
        {
            UIEnvironment.HideNotificationArea();
            bool hasErrors = false;
            bool hasWarning = false;
            // A null selection is logged as an error, but the method returns before the
            // notification area is shown.
            if (selectedProgram == null)
            {
                Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_PROGRAM_NOT_SELECTED"));
                return;
            }

            var simConfigs = PaintStation.Instance.Station.SimulationConfigurations.FirstOrDefault();
            int inactiveControllers = 0;
            List<string> nonMainEntrypoint = new BaseObjectCollection<string>();
            List<PaintController> activeControllers = new BaseObjectCollection<PaintController>();
            if (simConfigs != null)
            {
                foreach (var controller in PaintStation.Instance.Controllers)
                {
                    var taskConfig = simConfigs.ControllerConfigurations[controller.Irc5Controller]
                        .TaskConfigurations[controller.Tasks.First().Task];
                    if (!taskConfig.Active)
                    {
                        inactiveControllers++;
                        continue;
                    }

                    if (taskConfig.EntryPoint != "main")
                    {
                        nonMainEntrypoint.Add(controller.Name);
                    }

                    activeControllers.Add(controller);
                }

                // With zero controllers, both sides are 0, so this reports an error. Reaching the
                // else branch means at least one controller is active.
                if (PaintStation.Instance.Controllers.Count == inactiveControllers)
                {
                    Helper.OutputLog(LogMessageSeverity.Error, ResManager.GetString("MSG_NO_CONTROLLER_SELECTED"));
                    hasErrors = true;
                }
                else //check whether pgm exists in the controller
                {
                    // This query is deferred, so Count, Any and ToList each enumerate it again
                    // against the same data.
                    var pgmNotPresentInAllControllers = activeControllers.Where(controller =>
                        !controller.ControllerPrograms.Exists(pgm => pgm.Number == selectedProgram.Number));
                    // With 3 active controllers: a program missing on all 3 is an error, while
                    // missing on just 1 gives a warning that names that controller.
                    if (pgmNotPresentInAllControllers.Count() == activeControllers.Count)
                    {
                        Helper.OutputLog(LogMessageSeverity.Error,
                            string.Format(ResManager.GetString("MSG_PGM_NOT_PRESENT_IN_ANY_CONTROLLER"),
                                selectedProgram));
                        hasErrors = true;
                    }
                    else if (pgmNotPresentInAllControllers.Any())
                    {
                        StringBuilder sb = new StringBuilder();
                        // Names are joined with commas and the trailing comma is trimmed, giving
                        // text such as "A,B".
                        sb = pgmNotPresentInAllControllers.ToList()
                            .Aggregate(sb, (current, cnt) => current.AppendFormat("{0},", cnt.Name));
                        var data = sb.ToString().TrimEnd(',');
                        Helper.OutputLog(LogMessageSeverity.Warning,
                            string.Format(ResManager.GetString("MSG_PGM_NOT_PRESENT_IN_CONTROLLER"), selectedProgram,
                                data));
                        hasWarning = true;
                    }
                }
            }

            if (nonMainEntrypoint.Count > 0)
            {
                var sb = new StringBuilder();
                nonMainEntrypoint.ForEach(item => sb.AppendFormat("{0},", item));
                Helper.OutputLog(LogMessageSeverity.Warning,
                    string.Format(ResManager.GetString("MSG_ENTRY_POINT_NOT_MAIN"), sb.ToString().TrimEnd(',')));
                hasWarning = true;
            }

            // Errors take precedence over warnings. Only one notification is shown, with the text
            // "<program> : <message>".
            if (hasErrors)
            {
                UIEnvironment.ShowNotificationArea(null,
                    string.Format("{0} : {1}", selectedProgram, ResManager.GetString("MSG_SIMULATION_START_ERRORS")),
                    null, null);
            }
            else if (hasWarning)
            {
                UIEnvironment.ShowNotificationArea(null,
                    string.Format("{0} : {1}", selectedProgram, ResManager.GetString("MSG_SIMULATION_START_WARNINGS")),
                    null, null);
            }
        }

        /// <summary>
        /// The instance is cleared first, and then the UI command, selection and drop-down handlers
        /// are detached so a disposed manager no longer reacts to the ribbon.
        /// </summary>
        public void Dispose()
        {
            _instance = null;
            UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
            var programComboBox = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
            if (programComboBox is not null)
            {
                programComboBox.SelectionChanged -= PgmComboBox_SelectionChanged;
                programComboBox.DropDown -= ProgramsComboBox_DropDown;
            }
        }

        /// <summary>
        /// Clearing also removes the "no program" entry; the next drop-down or Init fills the list
        /// again.
        /// </summary>
        public void ClearPrograms()
        {
            var programs = CommandBarComboBox.FromID("RBN_PROGRAM_COMBO_BOX_ID");
            programs?.Items.Clear();
        }

        /// <summary>
        /// Acts only when both station attributes exist. Recording is subscribed when both are true
        /// and unsubscribed otherwise. bool.Parse throws on any value other than true or false,
        /// ignoring case; when called from StartSimulation, that exception is caught and logged.
        /// </summary>
        internal void StartConveyorRecording()
        {
            if (PaintStation.Instance.Station.Attributes.ContainsAttributeKey(
                    "Painting.Simulation.RecordConveyorPosition") &&
                PaintStation.Instance.Station.Attributes.ContainsAttributeKey(
                    "Painting.Simulation.RecordingEnabled"))
            {
                var recordingEnabled =
                    bool.Parse(PaintStation.Instance.Station.Attributes["Painting.Simulation.RecordingEnabled"]
                        .ToString());
                var recordConveyorPositionKey =
                    bool.Parse(PaintStation.Instance.Station.Attributes["Painting.Simulation.RecordConveyorPosition"]
                        .ToString());
                if (recordConveyorPositionKey && recordingEnabled)
                {
                    SimulationRecorder.SubscribeForRecording();
                    return;
                }

                SimulationRecorder.UnsubscribeRecording();
            }
        }

        /// <summary>
        /// The recording set is saved under the selected program's name only when both attributes
        /// are present and true and a program is selected. A success message is logged only if the
        /// save reports success. Recording is then unsubscribed, whether or not the attributes
        /// exist.
        /// </summary>
        internal void StopConveyorRecording()
        {
            if (PaintStation.Instance.Station.Attributes.ContainsAttributeKey(
                    "Painting.Simulation.RecordConveyorPosition") &&
                PaintStation.Instance.Station.Attributes.ContainsAttributeKey(
                    "Painting.Simulation.RecordingEnabled"))
            {
                var recordingEnabled =
                    bool.Parse(PaintStation.Instance.Station.Attributes["Painting.Simulation.RecordingEnabled"]
                        .ToString());
                if (
                    bool.Parse(PaintStation.Instance.Station.Attributes["Painting.Simulation.RecordConveyorPosition"]
                        .ToString()) && recordingEnabled)
                {
                    if (selectedProgram is not null)
                    {
                        if (SimulationRecorder.SaveRecordSet(selectedProgram.Name))
                        {
                            Helper.OutputLog(LogMessageSeverity.Information, ResManager.GetString("MSG_CNV_POS_SAVED"));
                        }
                    }
                }
            }

            SimulationRecorder.UnsubscribeRecording();
        }

        /// <summary>
        /// Handles only the SimulationStop button. It is skipped while a batch simulation is in
        /// progress. Otherwise, it saves or drops the conveyor recording and restores zoom-to-axes
        /// tracking if that button is checked, undoing what InitializeSimulation turned off.
        /// </summary>
        private void UIEnvironment_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            if (e.Control is not CommandBarButton commandBarButton)
                return;

            string commandBarCommandId = commandBarButton.Id;
            if (commandBarCommandId == "SimulationStop")
            {
                if (BatchManager.Instance == null || !BatchManager.Instance.SimulationInProgress)
                {
                    StopConveyorRecording();
                    var zoomToAxesButton = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
                    if (zoomToAxesButton != null && zoomToAxesButton.DefaultChecked)
                    {
                        ViewRobotAtTarget.Subscribe();
                    }
                }
            }
        }
    }
}
