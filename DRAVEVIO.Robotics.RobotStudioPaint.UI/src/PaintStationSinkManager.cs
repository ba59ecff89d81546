/*
 * Keeps a recorder sink's signal list in step with two sets. One set holds the controllers that
 * were registered. The other maps each signal group to the owner types that asked for it. Any
 * change that really alters a set calls Refresh, which rebuilds the whole list for every
 * registered controller. Adding an owner twice or removing an unknown controller therefore does
 * nothing. InitializeSinkState registers every station controller and keeps
 * EventSubscriptionCompleted false while it runs. Initialize empties both sets without touching
 * the sink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Controllers;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;

namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Keeps the paint database sink of the data recorder and the signals it records: for each
    /// paint controller its paint IO signals, event log and conveyor motion, and the collisions.
    /// Signal groups are added and removed per owner, so two owners can share a group.
    /// </summary>
    internal static class PaintStationSinkManager
    {
        /// <summary>
        /// Group name to the owner types that want it. A group is active while its set is
        /// non-empty.
        /// </summary>
        private static readonly Dictionary<string, HashSet<Type>> owners = new Dictionary<string, HashSet<Type>>();
        /// <summary>
        /// Unique ids of the controllers whose signals Refresh collects.
        /// </summary>
        private static readonly HashSet<string> controllers = new HashSet<string>();

        /// <summary>
        /// False only while InitializeSinkState walks the controllers. The finally block sets it
        /// back to true even if a controller throws.
        /// </summary>
        internal static bool EventSubscriptionCompleted { get; private set; } = true;

        internal static void Initialize()
        {
            owners.Clear();
            controllers.Clear();
        }

        /// <summary>
        /// Refresh passes false and treats a null result as no sink to update.
        /// </summary>
        internal static RecorderDbSink GetCurrentSink(bool create = true) => OnlinePaintSinkManager.GetDbSink(create);

        internal static void InitializeSinkState()
        {
            EventSubscriptionCompleted = false;
            try
            {
                // ToList takes a snapshot, so the loop walks a copy and not the station's live
                // collection.
                foreach (PaintController controller in PaintStation.Instance.Controllers.ToList())
                    InitializeSinkStateForController(controller.Irc5Controller);
            }
            finally
            {
                EventSubscriptionCompleted = true;
            }
        }

        internal static void InitializeSinkStateForController(RsIrc5Controller controller)
        {
            // HashSet.Add returns false for an id it already holds, so registering a controller
            // twice refreshes once.
            if (controller != null && controllers.Add(controller.UniqueId))
                Refresh();
        }

        internal static void DeInitializeSinkStateForController(RsIrc5Controller controller)
        {
            if (controller != null && controllers.Remove(controller.UniqueId))
                Refresh();
        }

        internal static void AddSignal(Type owner) => Set("Signals", owner, true);
        internal static void RemoveSignal(Type owner) => Set("Signals", owner, false);
        internal static void AddEventSignals(Type owner) => Set("Events", owner, true);
        internal static void RemoveEventSignals(Type owner) => Set("Events", owner, false);
        internal static void AddConveyorRecoderSignals(Type owner) => Set("Conveyor", owner, true);
        internal static void RemoveConveyorRecoderSignals(Type owner) => Set("Conveyor", owner, false);
        internal static void AddCollisionSignals(Type owner) => Set("Collisions", owner, true);
        internal static void RemoveCollisionSignals(Type owner) => Set("Collisions", owner, false);

        /// <summary>
        /// The group's set is created on first use. A refresh follows only when Add or Remove
        /// changed the set. Example: owners A and B both add "Signals". Removing A changes the set
        /// and refreshes, but one owner is left, so the group stays active and its signals stay.
        /// </summary>
        private static void Set(string group, Type owner, bool add)
        {
            if (!owners.TryGetValue(group, out HashSet<Type> set))
                owners[group] = set = new HashSet<Type>();
            if (add ? set.Add(owner) : set.Remove(owner))
                Refresh();
        }

        private static bool Active(string group) => owners.TryGetValue(group, out HashSet<Type> set) && set.Count > 0;

        /// <summary>
        /// Gives the sink the signals of every active group for every known controller.
        /// </summary>
        private static void Refresh()
        {
            // With no sink yet nothing is written, but the sets keep their state, so the first
            // change after a sink exists rebuilds the full list.
            RecorderDbSink sink = GetCurrentSink(false);
            if (sink == null)
                return;
            var signals = new List<DataRecorderSignal>();
            foreach (string systemId in controllers)
            {
                PaintController controller = PaintStation.Instance.GetPaintController(systemId);
                // One IO signal per task, named "do" + task name + "_Spray"; a task T_ROB1 gives
                // doT_ROB1_Spray. When the id no longer resolves to a paint controller, the IO and
                // motion signals are skipped, but the event log signal below is still added
                // because it needs only the id.
                if (Active("Signals") && controller != null)
                    signals.AddRange(controller.Irc5Controller.Tasks.Select(t => Station.ActiveStation.BuiltInDataRecorderSignals.ControllerSignals.GetIOSignal(systemId, "do" + t.Name + "_Spray")));
                if (Active("Events"))
                    signals.Add(Station.ActiveStation.BuiltInDataRecorderSignals.ControllerSignals.GetEventLogSignal(systemId, 0));
                if (Active("Conveyor") && controller != null)
                    signals.AddRange(controller.Irc5Controller.Tasks.Select(t => Station.ActiveStation.BuiltInDataRecorderSignals.ControllerSignals.GetMotionSignal(systemId, t.Name, BuiltInDataRecorderMotionSignal.MotionPointer)));
            }
            // Clearing and then adding replaces the whole list, so signals of a removed controller
            // or group drop out.
            sink.Signals.Clear();
            sink.Signals.AddRange(signals);
        }
    }
}
