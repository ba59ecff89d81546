/*
 * Builds the event log entries for one controller's report from a recorded data store. The
 * constructor first turns collision signals into Collision and NearMiss events for collision sets
 * that hold the controller's robot mechanism. It then adds string entries from event log signals
 * that match the controller's built-in event log signals for categories 0 and 5. Items are read
 * per signal and sorted by recorded time, so EventInfoList is ordered within each signal but not
 * across signals.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using RS = DRAVEVIO.Robotics.RobotStudio;
using ST = DRAVEVIO.Robotics.RobotStudio.Stations;


namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Reports
{
    public class OutputLog
    {
        /// <summary>
        /// Signals tagged "EventLogSignal"; only these are searched for string log entries.
        /// </summary>
        private List<Signal> _eventLogSignal;
        public List<EventLogInfo> EventInfoList { get; set; }

        public OutputLog(PaintController controller, List<Signal> signals, List<Signal> collisionSource, DataStore dbContent, DateTime SessionStartTime, CancellationToken ct = default(CancellationToken))
        {
            _eventLogSignal = System.Linq.Enumerable.ToList<Signal>(System.Linq.Enumerable.Where<Signal>(signals, x => x.Tag.Equals("EventLogSignal")));
            EventInfoList = new List<EventLogInfo>();
            foreach (Signal colSignal in collisionSource)
            {
                // Cancellation is checked once per signal, so a signal that has started is
                // processed in full.
                ct.ThrowIfCancellationRequested();
                var bitLogItems = System.Linq.Enumerable.ToList<LogItemBit>(System.Linq.Enumerable.OrderBy<LogItemBit, int>(dbContent.GetBitLogItemsBySignal(colSignal.SignalId), o => o.InternalTime)).AsReadOnly();
                if (bitLogItems.Count != 0)
                {
                    // Example: an id whose second backslash-separated part is "#abc" gives "abc",
                    // which is matched against the unique ids of collision sets.
                    string[] idParts = colSignal.Id.Split('\\');
                    string controllerId = idParts[1].TrimStart('#');
                    var collisionSet = System.Linq.Enumerable.FirstOrDefault<ST.CollisionSet>(ST.Station.ActiveStation.CollisionSets, x => x.UniqueId.Equals(controllerId));
                    if (collisionSet != null)
                    {
                        // Entries in both the first and the second group are checked, so a robot
                        // listed in either group produces events.
                        foreach (var group in collisionSet.FirstGroup)
                        {
                            EventInfoList.AddRange(GetCollisionEvents(colSignal, collisionSet.Name, controller, bitLogItems, group, SessionStartTime));
                        }
                        foreach (var group in collisionSet.SecondGroup)
                        {
                            EventInfoList.AddRange(GetCollisionEvents(colSignal, collisionSet.Name, controller, bitLogItems, group, SessionStartTime));
                        }
                    }
                }
            }
            foreach (Signal eventlogsignal in _eventLogSignal)
            {
                ct.ThrowIfCancellationRequested();
                var stringlogitems = System.Linq.Enumerable.ToList<LogItemString>(System.Linq.Enumerable.OrderBy<LogItemString, int>(dbContent.GetStringLogItemsBySignal(eventlogsignal.SignalId), o => o.InternalTime)).AsReadOnly();
                // Category 0 matches become WindowStarted entries and category 5 matches become
                // Error entries, each carrying the logged string.
                if (HelperFunction.IsEventLogSignalAvailableForController(eventlogsignal, controller, 0))
                {
                    // Timestamp example: an item at 90 s gives the session start plus one minute
                    // thirty, formatted with the invariant culture.
                    System.Linq.Enumerable.ToList(stringlogitems).ForEach(x => EventInfoList.Add(new EventLogInfo(x.Time, SessionStartTime.AddSeconds(x.Time).ToString(CultureInfo.InvariantCulture), EventType.WindowStarted, x.Value)));
                }
                if (HelperFunction.IsEventLogSignalAvailableForController(eventlogsignal, controller, 5))
                {
                    System.Linq.Enumerable.ToList(stringlogitems).ForEach(x => EventInfoList.Add(new EventLogInfo(x.Time, SessionStartTime.AddSeconds(x.Time).ToString(CultureInfo.InvariantCulture), EventType.Error, x.Value)));

                }
            }
        }

        /// <summary>
        /// Returns events for one group entry. With the "Collision" tag each true sample becomes a
        /// Collision warning, and with "NearMiss" a NearMissCollision warning, both named after the
        /// collision set. False samples are skipped, and every true sample yields an event, not
        /// only a change to true.
        /// </summary>
        private List<EventLogInfo> GetCollisionEvents(Signal colSignal, string collisionSetName, PaintController controller, ReadOnlyCollection<LogItemBit> bitLogItems, object groupObject, DateTime SessionStartTime)
        {
            var eventLogValues = new List<EventLogInfo>();
            var mechanism = groupObject as ST.Mechanism;
            // Only collisions involving this controller's robot mechanism count; non-mechanism
            // group entries never match.
            if (mechanism != null && mechanism.UniqueId == HelperFunction.GetMechanicalunit(controller, ST.MechanicalUnitType.Robot)?.Mechanism?.UniqueId)
            {
                if (colSignal.Tag.Equals("Collision"))
                {
                    foreach (LogItemBit bit in bitLogItems)
                    {
                        if (bit.Value)
                            eventLogValues.Add(new EventLogInfo(bit.Time, SessionStartTime.AddSeconds(bit.Time).ToString(CultureInfo.InvariantCulture),
                                   EventType.Collision, bit.Value, collisionSetName, RS.LogMessageSeverity.Warning));
                    }
                }
                if (colSignal.Tag.Equals("NearMiss"))
                {
                    foreach (LogItemBit bit in bitLogItems)
                    {
                        if (bit.Value)
                            eventLogValues.Add(new EventLogInfo(bit.Time, SessionStartTime.AddSeconds(bit.Time).ToString(CultureInfo.InvariantCulture),
                            EventType.NearMissCollision, bit.Value, collisionSetName, RS.LogMessageSeverity.Warning));
                    }
                }
            }
            return eventLogValues;
        }

    }
}
