using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data.Linq;
using System.Data.SqlServerCe;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
        /// <summary>
        /// Gives access to the recorded log data.
        /// </summary>
    public sealed class DataStore
    {
        private readonly DataContext _ctxt;
        private readonly RecorderDbSink _dbSink;

        /// <summary>
        /// Gives access to the log data in the specified database.
        /// </summary>
        /// <param name="dbSink">The database sink used for recording.</param>
        public DataStore(RecorderDbSink dbSink)
        {
            _dbSink = dbSink;
            // The context uses the sink's own connection, so closing or reopening it here also
            // affects the sink.
            _ctxt = new DataContext(dbSink.Connection);
        }

        #region "queries"
        /// <summary>
        /// Gets all sessions in the database.
        /// </summary>
        /// <returns>A collection of sessions.</returns>
        public ReadOnlyCollection<Session> GetSessions()
        {
            return new ReadOnlyCollection<Session>((from s in _ctxt.GetTable<Session>() select s).ToArray());
        }

        /// <summary>
        /// Gets the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        /// <returns>The specified session.</returns>
        public Session GetSession(int sessionId)
        {
            // All sessions are loaded and then searched in memory, so this costs a full table read
            // on every call.
            return GetSessions().FirstOrDefault(s => s.SessionId == sessionId);
        }

        /// <summary>
        /// Gets all recorded number signal values of the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        /// <returns></returns>
        public ReadOnlyCollection<LogItemNumber> GetNumberLogItems(int sessionId)
        {
            var numberItems = _ctxt.GetTable<LogItemNumber>();
            var signals = _ctxt.GetTable<Signal>();
            // Log items have no session column of their own, so they are filtered through their
            // signal's SessionId.
            var query = from i in numberItems
                        join s in signals on
                            i.SignalId equals s.SignalId
                        where s.SessionId == sessionId
                        select i;

            return new ReadOnlyCollection<LogItemNumber>(query.ToArray());
        }

        /// <summary>
        /// Gets all recorded bit signal values of the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        /// <returns></returns>
        public ReadOnlyCollection<LogItemBit> GetBitLogItems(int sessionId)
        {
            var bitItems = _ctxt.GetTable<LogItemBit>();
            var signals = _ctxt.GetTable<Signal>();
            var query = from i in bitItems
                        join s in signals on
                            i.SignalId equals s.SignalId
                        where s.SessionId == sessionId
                        select i;

            return new ReadOnlyCollection<LogItemBit>(query.ToArray());
        }

        /// <summary>
        /// Gets all recorded string signal values of the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        /// <returns></returns>
        public ReadOnlyCollection<LogItemString> GetStringLogItems(int sessionId)
        {
            var stringItems = _ctxt.GetTable<LogItemString>();
            var signals = _ctxt.GetTable<Signal>();
            var query = from i in stringItems
                        join s in signals on
                            i.SignalId equals s.SignalId
                        where s.SessionId == sessionId
                        select i;

            return new ReadOnlyCollection<LogItemString>(query.ToArray());
        }

        /// <summary>
        /// Gets all number signal values of the specified signal.
        /// </summary>
        /// <param name="signalId">The ID of the signal.</param>
        /// <returns></returns>
        public ReadOnlyCollection<LogItemNumber> GetNumberLogItemsBySignal(int signalId)
        {
            var numberItems = _ctxt.GetTable<LogItemNumber>();
            // ToList runs the query now, so the result does not change if the table changes later.
            return (from i in numberItems where i.SignalId == signalId select i).ToList().AsReadOnly();
        }

        /// <summary>
        /// Gets all bit signal values of the specified signal.
        /// </summary>
        /// <param name="signalId">The ID of the signal.</param>
        /// <returns></returns>
        public ReadOnlyCollection<LogItemBit> GetBitLogItemsBySignal(int signalId)
        {
            var bitItems = _ctxt.GetTable<LogItemBit>();
            return (from i in bitItems where i.SignalId == signalId select i).ToList().AsReadOnly();
        }

        /// <summary>
        /// Gets all string signal values of the specified signal.
        /// </summary>
        /// <param name="signalId"></param>
        /// <returns></returns>
        public ReadOnlyCollection<LogItemString> GetStringLogItemsBySignal(int signalId)
        {
            var stringItems = _ctxt.GetTable<LogItemString>();
            return (from i in stringItems where i.SignalId == signalId select i).ToList().AsReadOnly();
        }
        /// <summary>
        /// Gets all recorded signal values of the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        public ReadOnlyCollection<ILogItem> GetAllLogItems(int sessionId)
        {
            var items = new List<ILogItem>();
            // Items are grouped by type in the order number, bit, string, not sorted by time. The
            // list is empty when the session has no items.
            items.AddRange(GetNumberLogItems(sessionId));
            items.AddRange(GetBitLogItems(sessionId));
            items.AddRange(GetStringLogItems(sessionId));

            return new ReadOnlyCollection<ILogItem>(items);
        }

        /// <summary>
        /// Gets all signals of the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        /// <returns></returns>
        public List<Signal> GetSignalList(int sessionId)
        {
            // Take runs before OrderBy, so the first MaxColumnCount - 1 signals in database order
            // are kept and only those are sorted by DataType. If MaxColumnCount were 256, at most
            // 255 signals are returned, whatever their types.
            return GetSignals(sessionId).Take(ExcelDocument.MaxColumnCount - 1).OrderBy(s => s.DataType).ToList();
        }

        /// <summary>
        /// Gets all signals of the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        /// <returns></returns>
        public ReadOnlyCollection<Signal> GetSignals(int sessionId)
        {
            var signals = _ctxt.GetTable<Signal>();
            // An unknown session ID gives an empty collection.
            return new ReadOnlyCollection<Signal>((from s in signals where s.SessionId == sessionId select s).ToArray());
        }

        /// <summary>
        /// Gets the unique ID of the signal with the specified session-local signal ID.
        /// </summary>
        /// <param name="signalId">The ID of the signal.</param>
        /// <returns>The fully qualified signal ID.</returns>
        public string GetSignalId(int signalId)
        {
            var signals = _ctxt.GetTable<Signal>();
            var signal = signals.FirstOrDefault(s => s.SignalId == signalId);
            // A missing signal gives an empty string instead of null.
            if (null == signal)
                return string.Empty;

            return signal.Id;
        }

        /// <summary>
        /// Gets all signals and their states of the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the session.</param>
        /// <returns></returns>
        public ReadOnlyCollection<SignalEnabled> GetSignalEnabledList(int sessionId)
        {
            var signalsEnabled = _ctxt.GetTable<SignalEnabled>();
            var signals = _ctxt.GetTable<Signal>();
            // Only signals that have a SignalEnabled row are returned. Signals without one do not
            // appear.
            var query = from i in signalsEnabled
                        join s in signals on
                            i.SignalId equals s.SignalId
                        where s.SessionId == sessionId
                        select i;

            return new ReadOnlyCollection<SignalEnabled>(query.ToArray());
        }
        #endregion

        /// <summary>
        /// Deletes the specified session.
        /// </summary>
        /// <param name="sessionId">The ID of the to be deleted session.</param>
        /// <returns>True if deletion succeeded, false if not.</returns>
        public bool DeleteSession(int sessionId, bool sendEvent)
        {
            // An unknown session returns false before any command is run.
            if (null == GetSession(sessionId))
                return false;

            var result = false;
            try
            {
                // The {0} placeholder is sent as a command parameter. The result is true only when
                // exactly one row was deleted, and any exception leaves it false.
                result = _ctxt.ExecuteCommand("DELETE FROM Session WHERE SessionId = {0}", sessionId) == 1;
                // The sink's session count is refreshed by counting the sessions again after the
                // delete, not by decrementing the old value.
                _dbSink.NumberSessions = GetSessions().Count;
            }
            catch
            { }

            return result;
        }

        /// <summary>
        /// Sets the specified Session's name.
        /// </summary>
        /// <param name="sessionId">The ID of the Session.</param>
        /// <param name="sessionName">The new name of the Session.</param>
        /// <returns>True if the name of the Session was set successfully, false otherwise.</returns>
        public bool SetSessionName(int sessionId, string sessionName)
        {
            var result = false;
            try
            {
                result = _ctxt.ExecuteCommand("UPDATE Session SET SessionName = {0} WHERE SessionId = {1}", sessionName, sessionId) == 1;
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// Replace the parts of the signal names, which contain 'oldvalue' with 'newValue'.
        /// </summary>
        /// <param name="oldValue">Value to be replaced</param>
        /// <param name="newValue">New value to set</param>
        public void UpdateValue(string oldValue, string newValue)
        {
            var signals = (from signal in _ctxt.GetTable<Signal>()
                           where signal.Id.Contains(oldValue)
                           select signal).ToArray();

            int retValue = 0;
            foreach (var signal in signals)
            {
                // Replace changes every occurrence of oldValue within the Id, not just the first
                // one.
                string signalName = signal.Id.Replace(oldValue, newValue);
                // Each matching signal is updated by its own command, one after another.
                retValue += _ctxt.ExecuteCommand("UPDATE Signal SET Id = {0} WHERE SignalId = {1}", signalName, signal.SignalId);
            }
        }

        /// <summary>
        /// Restores the memory previously claimed by the database. Only works, if there are no open connections to the database.
        /// </summary>
        public void CompactDB()
        {
            var curState = _ctxt.Connection.State;
            // Compacting is attempted only from the Open or Closed states. Any other state, such
            // as Connecting, Executing, Fetching or Broken, returns without doing anything.
            if (curState != System.Data.ConnectionState.Open && curState != System.Data.ConnectionState.Closed)
                return;

            try
            {
                // SqlCeEngine works on the database file through its own connection, so the
                // context's connection is closed first.
                if (curState != System.Data.ConnectionState.Closed)
                    _ctxt.Connection.Close();
                using (var engine = new SqlCeEngine(_ctxt.Connection.ConnectionString))
                {
                    // Passing null compacts the database in place, using the same connection
                    // string.
                    engine.Compact(null);
                }
            }
            catch { }
            finally
            {
                // The connection is reopened only if it was open on entry, so a connection that
                // started closed stays closed. This runs even when compacting throws, and that
                // exception is swallowed.
                if (curState == System.Data.ConnectionState.Open)
                    _ctxt.Connection.Open();
            }
        }
    }

}
