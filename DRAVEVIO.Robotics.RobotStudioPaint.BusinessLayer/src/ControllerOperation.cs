/*
 * Finds controllers with a network scan and reaches their RAPID tasks, modules, routines and IO
 * signals through static helpers. Most helpers return null, or an empty array, when the controller
 * is null or not connected or the item is missing, so callers test the result rather than catch.
 * Each look-up by system id or IP address runs a new scan instead of keeping a list. The instance
 * methods do no work of their own and forward to the PaintStation.Instance singleton, which holds
 * the station's controllers and their event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.Discovery;
using DRAVEVIO.Robotics.Controllers.IOSystemDomain;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using global::RobotStudio.Services.RobApi;
using Task = DRAVEVIO.Robotics.Controllers.RapidDomain.Task;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Controller look-ups over the controller SDK (static), and the paint station's controller list kept
    /// in step with the station (instance). Look-ups give null when the controller, task or module is missing.
    /// </summary>
    public class ControllerOperation
    {
        /// <summary>The controllers that a network scan finds.</summary>
        public static List<ControllerInfo> GetControllerList()
        {
            // The scan blocks until it finishes, and every call of this method scans again.
            var scanner = new NetworkScanner();
            scanner.Scan();
            // Only the controllers that match the Virtual search criterion are kept.
            return scanner.GetControllers(NetworkScannerSearchCriterias.Virtual).ToList();
        }

        /// <summary>
        /// Returns null when no scanned controller has this system id.
        /// </summary>
        public static ControllerInfo GetControllerInfo(Guid systemId) => GetControllerList().FirstOrDefault(c => c.SystemId == systemId);

        public static ControllerInfo GetControllerInfo(IPAddress ip) => GetControllerList().FirstOrDefault(c => c.IPAddress.Equals(ip));

        public static Controller GetController(Guid systemId)
        {
            var info = GetControllerInfo(systemId);
            // A controller that is not found gives null instead of an exception from the factory.
            return info == null ? null : ControllerFactory.CreateFrom(info);
        }

        /// <summary>
        /// The match is case-insensitive and on part of the text, so any option whose description
        /// contains "conveyor" counts.
        /// </summary>
        public static bool CheckConveyorOption(Controller controller) =>
            controller != null && controller.RobotWare.Options.Any(o => o.Description.IndexOf("Conveyor", StringComparison.OrdinalIgnoreCase) >= 0);

        public static System.Threading.Tasks.Task<string> GetSystemSerialIdAsync(RobControllerConnection connection) => connection.Controller.GetSystemSerialIdAsync();

        /// <summary>
        /// A task is only looked up on a connected controller, so a disconnected one gives null, as
        /// a missing task does.
        /// </summary>
        public static Task GetTask(Controller controller, string taskName) => controller != null && controller.Connected ? controller.Rapid.GetTask(taskName) : null;

        /// <summary>
        /// The null-conditional call carries a null task through as a null module.
        /// </summary>
        public static Module GetModule(Controller controller, string taskName, string moduleName) => GetTask(controller, taskName)?.GetModule(moduleName);

        /// <summary>
        /// A null module gives an empty array, so callers can loop over the result without a null
        /// test.
        /// </summary>
        public static Routine[] GetRoutines(Module module) => module?.GetRoutines() ?? new Routine[0];

        public static Signal GetSignalFromController(Controller controller, string signalName) => controller != null && controller.Connected ? controller.IOSystem.GetSignal(signalName) : null;

        /// <summary>Turns the mode key to Auto when the controller is in another mode.</summary>
        public static void ForceControllerToAutoMode(Controller controller)
        {
            // The controller must not be null. When it is already in Auto, no panel is attached.
            if (controller.OperatingMode == ControllerOperatingMode.Auto) return;
            // The using block releases the panel attachment as soon as the mode has changed.
            using (var panel = VirtualPanel.Attach(controller))
            {
                panel.ChangeMode(ControllerOperatingMode.Auto);
            }
        }

        public void LoadControllers() => PaintStation.Instance.LoadControllers();

        public void AddController(RsIrc5Controller controller) => PaintStation.Instance.AddController(controller);

        public void RemoveController(string controllerId) => PaintStation.Instance.RemoveController(controllerId);

        public void SetDefaultActiveTask() => PaintStation.Instance.SetDefaultActiveTask();

        public void SubscribeToControllerEvents() => PaintStation.Instance.Controllers.SubscribeIoChanges();

        /// <summary>
        /// The status-change handlers are removed controller by controller before the IO-change
        /// subscription of the list is removed.
        /// </summary>
        public void UnsubscribeControllerEvents()
        {
            foreach (var controller in PaintStation.Instance.Controllers)
            {
                controller.UnsubscribeToRCStatusChange();
            }
            PaintStation.Instance.Controllers.UnsubscribeIoChanges();
        }
    }
}
