/*
 * Runs a batch of simulations on the paint station, one simulator run per item group. Execute
 * walks the active batch's groups; for each one it hands the group's item setup (device
 * properties, IO signals, RAPID data, conveyor speed, program starts) to the progress dialog and
 * then awaits RunSimulation, which starts the simulator, stops RAPID on controllers the group did
 * not start, and waits for the Stopped state. The `controllers` list is shared state:
 * SetBatchItemValues fills it, DisableRemainingTasks reads it, and RunSimulation clears it. A
 * ribbon stop command or StopSimulation sets IsSimulationCancelled, which makes Execute skip the
 * remaining groups. Batch lists are kept as XML in the station's BATCHLIST attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Environment;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.UI.Simulation;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI.Manage_Batches
{
	public class BatchManager
	{
		/// <summary>
		/// Lazily created singleton. Dispose sets it back to null, so the next Instance call builds
		/// a new manager and subscribes again.
		/// </summary>
		private static BatchManager batchManager;

		public bool SimulationInProgress { get; set; }

		public bool IsSimulationCancelled { get; set; }

		/// <summary>
		/// Controllers started by Program items of the group now running. DisableRemainingTasks
		/// leaves these running and stops the rest, and RunSimulation clears the list after every
		/// group.
		/// </summary>
		private readonly List<PaintController> controllers = new();

		private BatchManager()
		{
			// Lets the ribbon's stop command cancel a running batch. Dispose removes the handler.
			UIEnvironment.ExecutedCommand += UIEnvironment_ExecutedCommand;
		}

		public static BatchManager Instance
		{
			get
			{
				if (batchManager == null)
				{
					batchManager = new BatchManager();
				}
				return batchManager;
			}
		}

		public Batch ActiveBatch { get; set; }

		public void InitializeBatches()
		{
			// If the attribute is missing, BatchInfo is left as it was. If the XML is invalid,
			// Deserialize returns null and BatchInfo becomes null.
			if (PaintStation.Instance.Station.Attributes.ContainsAttributeKey("BATCHLIST"))
			{
				string stationAttribute = PaintStation.Instance.Station.Attributes["BATCHLIST"].ToString();
				BatchInfo deserializedObject = Deserialize(stationAttribute);
				PaintStation.Instance.BatchInfo = deserializedObject;
			}
		}

		void UIEnvironment_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
		{
			// Commands from anything other than a command bar button, and null event args, are
			// ignored.
			if (e?.Control is not CommandBarButton btn)
			{
				return;
			}
			string commandName = btn.Id;
			// The check on SimulationInProgress means a stop outside a batch run does not set the
			// cancel flag.
			if ((commandName == "SimulationStop") && SimulationInProgress)
			{
				StopSimulation();
			}
		}

		public async void Execute()
		{
			try
			{
				// Everything changed by all the groups falls into one undo step, which the finally
				// block closes.
				Project.UndoContext.BeginUndoStep("Batch simulation");
				IsSimulationCancelled = false;
				SimulationInProgress = true;
				var viewAtTargetButton = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
				// While the view-robot-at-target toggle is checked, its handler is detached for
				// the run and attached again in finally.
				if (viewAtTargetButton != null && viewAtTargetButton.DefaultChecked)
				{
					ViewRobotAtTarget.Unsubscribe();
				}

				foreach (BatchItemGroup batchItemGroup in ActiveBatch.BatchItemGroups)
				{
					// `continue` rather than `break`, so every remaining group logs the warning.
					// For example, with three groups and a cancel during the first, the warning is
					// logged twice.
					if (IsSimulationCancelled)
					{
						Helper.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("MSG_BATCH_EXECUTION_CANCELLED"));
						continue;
					}
					// Converts the group Timeout to milliseconds after an int cast, e.g. 30
					// becomes 30000.0. In RunSimulation, zero or less means no timeout.
					double timeOut = 1000.0 * (int)batchItemGroup.Timeout;
					// Must be set before the items are applied, because SetBatchItemValues reads
					// the items from ActiveBatchItemGroup.
					ActiveBatch.ActiveBatchItemGroup = batchItemGroup;
					ProgressDialog.Instance.StartProgressBar(InitializeSimulation);
					await RunSimulation(batchItemGroup, timeOut);
				}
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
			finally // Set all values back to initial
			{
				// Runs on success, on exception and on cancel, so flags, the active group and the
				// undo step are always reset.
				Project.UndoContext.EndUndoStep();
				SimulationInProgress = false;
				ActiveBatch.ActiveBatchItemGroup = null;
				IsSimulationCancelled = false;
				var viewAtTargetButton = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
				if (viewAtTargetButton != null && viewAtTargetButton.DefaultChecked)
				{
					ViewRobotAtTarget.Subscribe();
				}
			}
		}

		/// <summary>
		/// Applies the active group's items on a thread-pool task, reporting progress text through
		/// progressIndicator.
		/// </summary>
		private async Task InitializeSimulation(IProgress<string> progressIndicator)
		{
			BaseObjectCollection<Task> tasks = new();
			// Set batch item values
			progressIndicator.Report(ResManager.GetString("MSG_PREPARE_FOR_EXECUTION"));
			tasks.Add(Task.Run(
					() =>
					{
						SetBatchItemValues(progressIndicator);
						return;
					}
				));
			await Task.WhenAll(tasks);
		}

		private async Task RunSimulation(BatchItemGroup batchItemGroup, double timeout)
		{
			// Completed by the StateChanged handler. TrySetResult tolerates repeated Stopped
			// notifications.
			TaskCompletionSource<object> simulationStopped = new();

			void stateChanged(object s, EventArgs e)
			{
				if (Simulator.State == SimulationState.Stopped)
				{
					simulationStopped.TrySetResult(null);
				}
			}
			Simulator.StateChanged += stateChanged;

			void tickEvent(object s, EventArgs e)
			{
				// Compares Simulator.CurrentTime with the millisecond timeout. StopAsync is not
				// awaited here; the resulting Stopped state completes simulationStopped.
				if (timeout > 0 && Simulator.CurrentTime > timeout)
				{
					Simulator.StopAsync();
					Helper.OutputLog(LogMessageSeverity.Error, string.Format(ResManager.GetString("MSG_BATCH_TIMEOUT"), batchItemGroup.GroupID));
				}
			}
			Simulator.Tick += tickEvent;

			try
			{
				Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_BATCH_STARTED"), batchItemGroup.GroupID));
				UIHelper.ResetConveyorBasedOnOptions();
				await Simulator.StartAsync();
				// Called after the start, so controllers whose main task is active but which were
				// not used by this group have their RAPID stopped.
				DisableRemainingTasks();
				await simulationStopped.Task;
				// Waits one second after the stop before logging completion and moving on to the
				// next group.
				await Task.Delay(1 * 1000);
				Helper.OutputLog(LogMessageSeverity.Information, string.Format(ResManager.GetString("MSG_BATCH_COMPLETED"), batchItemGroup.GroupID));
			}
			catch (Exception ex)
			{
				Helper.ErrorLog(ex);
			}
			finally
			{
				//Unsubscribing event to avoid multiple subscription when batch items are run one by one which in turn calls this method repeatedly
				Simulator.StateChanged -= stateChanged;
				Simulator.Tick -= tickEvent;

				// Cleared so that the next group's Program items build a fresh list.
				controllers.Clear();
			}
		}

		/// <summary>
		/// The program options are read once and shared by every Program item. A `return` on a
		/// missing object ends the whole group's setup, not just that item.
		/// </summary>
		private void SetBatchItemValues(IProgress<string> progressIndicator)
		{
			int quantity = UIHelper.GetQuantityOption();
			int option = UIHelper.GetOptionIndex();
			int firstProgramNumber = UIHelper.GetFirstProgramOption();
			int lastProgramNumber = UIHelper.GetLastProgramOption();
			foreach (BatchItem batchItem in ActiveBatch.ActiveBatchItemGroup.BatchItems)
			{
				progressIndicator.Report(ResManager.GetString("MSG_SET_BATCHITEM_VALUES"));
				switch ((BatchType)batchItem.Type)
				{
					case BatchType.DeviceValue:
						var deviceObject = StationHelper.GetScFromStationBasedOnId(batchItem.ObjectId, PaintStation.Instance.Station.GraphicComponents.ToList());
						if (deviceObject is null)
						{
							return;
						}
						var tempDeviceProperty = deviceObject.Properties[batchItem.Variable];
						// Converts the stored text to the property's type with invariant culture,
						// so "1.5" becomes 1.5 in any locale.
						tempDeviceProperty.Value = Convert.ChangeType(batchItem.Value, tempDeviceProperty.ValueType, CultureInfo.InvariantCulture);
						break;
					case BatchType.DeviceIO:
						var deviceConfigObject = StationHelper.GetScFromStationBasedOnId(batchItem.ObjectId, PaintStation.Instance.Station.GraphicComponents.ToList());
						if (deviceConfigObject is null)
						{
							return;
						}
						var tempIosignal = deviceConfigObject.IOSignals[batchItem.Variable];
						tempIosignal.Value = Convert.ChangeType(batchItem.Value, tempIosignal.GetValueType(), CultureInfo.InvariantCulture);
						break;
					case BatchType.StationRapidSetting:
						var controller = PaintStation.Instance.GetPaintController(batchItem.ObjectId);
						if (controller is null)
						{
							return;
						}
						// Holds RAPID mastership while writing. Variable is a slash-separated
						// path, e.g. "T_ROB1/Module1/speed" gives three path parts.
						using (Mastership.Ensure(controller.VirtualController.Rapid))
						{
							string[] path = batchItem.Variable.Split('/');
							controller.VirtualController.Rapid.GetRapidData(path).StringValue = batchItem.Value;
						}
						break;
					case BatchType.StationIO:
						var sigController = PaintStation.Instance.GetPaintController(batchItem.ObjectId);
						if (sigController is null)
						{
							return;
						}
						using (Mastership.Ensure(sigController.VirtualController))
						{
							// Signal values are written as float, parsed with invariant culture.
							sigController.VirtualController.IOSystem.GetSignal(batchItem.Variable).Value = Convert.ToSingle(batchItem.Value, CultureInfo.InvariantCulture);
						}
						break;
					case BatchType.Conveyor:
						var conveyor = StationHelper.GetConveyor(batchItem.ObjectId);
						if (conveyor is null)
						{
							return;
						}
						// Only the "Speed" variable is applied; any other conveyor variable is
						// ignored.
						if (batchItem.Variable == "Speed")
						{
							conveyor.TargetVelocity = Convert.ToDouble(batchItem.Value, CultureInfo.InvariantCulture);
						}

						break;
					case BatchType.Program:
						// Builds the recording name prefix from the batch name and item ID, e.g.
						// "Batch1_3_".
						PaintStation.Instance.LastRecordedName = ActiveBatch.Name + "_" + batchItem.ID + "_";
						// With a null ObjectId, the program is started on every station
						// controller, and each of them is tracked in `controllers`.
						if (batchItem.ObjectId is null)
						{
							foreach (PaintController c in PaintStation.Instance.Controllers)
							{
								ExecuteProgram(c, batchItem, firstProgramNumber, option, quantity, lastProgramNumber);
								if (!controllers.Contains(c))
								{
									controllers.Add(c);
								}
							}
						}
						else
						{
							PaintController pc = PaintStation.Instance.GetPaintController(batchItem.ObjectId);
							if (pc is null)
							{
								return;
							}
							ExecuteProgram(pc, batchItem, firstProgramNumber, option, quantity, lastProgramNumber);
							if (!controllers.Contains(pc))
							{
								controllers.Add(pc);
							}
						}
						break;
					default:
						break;
				}
			}
		}

		private static void ExecuteProgram(PaintController controller, BatchItem batchItem,
															int firstProgramNumber, int defaultOption, int defaultQuantity, int lastProgramNumber)
		{
			// Starts a program only when the simulation configuration for the controller's first
			// task is active with entry point "main".
			if (Simulator.ActiveConfiguration.ControllerConfigurations[controller.Irc5Controller].TaskConfigurations[controller.Tasks.First().Task] is TaskSimulationConfiguration tsc
					&& tsc.Active && tsc.EntryPoint == "main")
			{
				if (batchItem is not null)
				{
                    // Task execution based on task number
					string[] paramList = batchItem.Variable.Split(',');
					string taskNumber = string.Empty;
					if (paramList.Length > 0)
					{
						taskNumber = paramList[0];
					}
					SimulationManager.Instance.ExecuteProgram(controller,
					  Convert.ToInt32(taskNumber), firstProgramNumber, defaultOption, defaultQuantity, lastProgramNumber, true);
				}
			}
		}

		/// <summary>
		/// Null input gives null. A StringWriter produces UTF-16 text, so the XML declaration is
		/// written to match a .NET string.
		/// </summary>
		public string Serialize(BatchInfo value)
		{
			if (value is null)
			{
				return null;
			}
			XmlSerializer ser = new(typeof(BatchInfo));
			XmlWriterSettings settings = new()
			{
				Encoding = new UnicodeEncoding(false, false), // no BOM in a .NET string
				Indent = false,
				OmitXmlDeclaration = false
			};
			using StringWriter textWriter = new();
			using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
			{
				ser.Serialize(xmlWriter, value);
			}
			return textWriter.ToString();
		}

		/// <summary>
		/// Any failure is logged as a warning that includes the input text, and null is returned.
		/// </summary>
		public BatchInfo Deserialize(string batchInfoString)
		{
			BatchInfo batchInfo = null;
			StringReader reader = null;
			try
			{
				XmlSerializer serializer = new(typeof(BatchInfo));
				reader = new StringReader(batchInfoString);
				batchInfo = (BatchInfo)serializer.Deserialize(reader);
			}
			catch
			{
				Helper.OutputLog(LogMessageSeverity.Warning, string.Format(ResManager.GetString("MSG_INVALID_FILE"), batchInfoString));
			}
			finally
			{
				reader?.Close();
			}
			return batchInfo;
		}

		private void DisableRemainingTasks()
		{
			// Selects the station controllers that this group's Program items did not start.
			IEnumerable<PaintController> otherPaintControllers = PaintStation.Instance.Controllers.Where(con => !controllers.Contains(con));
			foreach (PaintController controller in otherPaintControllers)
			{
				// Uses the same active-and-"main" condition as ExecuteProgram.
				TaskSimulationConfiguration config = Simulator.ActiveConfiguration.ControllerConfigurations[controller.Irc5Controller].TaskConfigurations[controller.Tasks.First().Task];
				if (config is not null && config.EntryPoint == "main" && config.Active)
				{
					controller.StopRapid();
				}
			}
		}

		/// <summary>
		/// The flag is set only after the stop completes. Execute's loop then skips the remaining
		/// groups.
		/// </summary>
		public async void StopSimulation()
		{
			await Simulator.StopAsync();
			IsSimulationCancelled = true;
			var viewAtTargetButton = CommandBarButton.FromID("Rbn_ViewRobotAtTargetID");
			if (viewAtTargetButton != null && viewAtTargetButton.DefaultChecked)
			{
				ViewRobotAtTarget.Subscribe();
			}
		}

		public async void PauseSimulation()
		{
			await Simulator.PauseAsync();
		}

		public async void ResumeSimulation()
		{
			await Simulator.ResumeAsync();
		}

		/// <summary>
		/// Pairs with the constructor: it drops the singleton and detaches the command handler.
		/// </summary>
		public void Dispose()
		{
			batchManager = null;
			UIEnvironment.ExecutedCommand -= UIEnvironment_ExecutedCommand;
		}
	}
}
