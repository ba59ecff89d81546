/*
 * Records the data recorder's signal samples into a SQL Server Compact database file, with one
 * Session row for each recording run. The constructor opens or creates the file. OnStart inserts a
 * Session row and starts a background writer thread. OnSignalsEnabled registers Signal and
 * SignalEnabled rows, and OnData only queues samples, which the writer thread drains into one of
 * three log tables chosen by data type. OnStop tells the writer to finish and waits for it, stamps
 * end time, item count and duration on the session, and deletes the session when nothing was
 * written. _curSession is the shared gate: zero means no open session and makes the signal and
 * data callbacks return early, while _connectionLock keeps the writer thread and the signal
 * callbacks from using the one connection at the same time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.RobApi2.Paint;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder;
using DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

using Session = DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.DataRecorder.Tables.Session;
using RapidString = DRAVEVIO.Robotics.Controllers.RapidDomain.String;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary> 
    /// This sink builds a database with all signals that are added to the data recorder, 
    /// and each run is stored as a session in the database. 
    /// </summary> 
    public sealed class RecorderDbSink : DataRecorderSinkBase2, IDisposable
    {
        #region Constants

        /// <summary>
        /// One queued sample, copied into the concurrent queue by OnData and consumed by
        /// WriteQueuedData; DataType picks the target table and RecordValue carries the cycle
        /// report text, which is empty for ordinary samples.
        /// </summary>
        private struct LogData
        {
            public SignalDataType DataType;
            public string RecordValue;
            public int SignalId;
            public double Time;
            public object Value;

            /// <summary>
            /// Multiplies the time by 1000 and truncates toward zero for the int Time column, e.g.
            /// 1.2345 becomes 1234.
            /// </summary>
            public int InternalTime
            {
                get { return (int) (Time*1000.0); }
            }
        }

        #endregion Constants

        #region Fields

        /// <summary>
        /// Appended to every connection string built by GetConnectionString; it is set once in the
        /// constructor before any connection is opened.
        /// </summary>
        private readonly string _password = "";
        /// <summary>
        /// Filled by OnData and drained by the writer thread, so OnData itself never touches the
        /// database.
        /// </summary>
        private readonly ConcurrentQueue<LogData> _queuedLogData = new ConcurrentQueue<LogData>();
        /// <summary>
        /// TableDirect commands created once in the constructor; on every pass WriteQueuedData
        /// opens an updatable result set from each one and inserts rows through it instead of
        /// through SQL text.
        /// </summary>
        private readonly SqlCeCommand _insertDataCommandLogItemBit;
        private readonly SqlCeCommand _insertDataCommandLogItemNumber;
        private readonly SqlCeCommand _insertDataCommandLogItemString;
        /// <summary>
        /// The single connection, opened by the constructor (directly or through CreateDBFile) and
        /// used by every read and write until Dispose closes it.
        /// </summary>
        private SqlCeConnection _connection;
        /// <summary>
        /// Taken by the writer thread around each queue drain and by OnSignalsEnabled and
        /// OnSignalsDisabled around their transactions, so their commands do not interleave on the
        /// shared connection.
        /// </summary>
        private readonly object _connectionLock = new object();
        /// <summary>
        /// Identity of the open Session row; it is zero before OnStart, after OnStop and after a
        /// failed session insert.
        /// </summary>
        private int _curSession;
        private DataStore _dbContent;
        /// <summary>
        /// Count of rows inserted by WriteQueuedData during the current session; OnStop writes it
        /// to Session.NumberLogItems and then resets it.
        /// </summary>
        private int _numberLogItems;
        private Thread _writerThread;
        /// <summary>
        /// Set by OnStop to make the writer loop do its last drain and exit; OnStart resets it
        /// before creating a new writer.
        /// </summary>
        private readonly AutoResetEvent _sessionClosedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Maps a signal Id to the SignalEnabled row of its currently open interval, so
        /// OnSignalsDisabled can close that row; the entry is removed when the interval closes.
        /// </summary>
        private readonly Dictionary<string, int> _signalEnabledMap = new Dictionary<string, int>();
        /// <summary>
        /// Maps a signal Id to its Signal row in the current session; OnData drops samples for
        /// signals missing from this map.
        /// </summary>
        private readonly Dictionary<string, int> _signalMap = new Dictionary<string, int>();

        #endregion Fields

        #region Events

        /// <summary>
        /// DeleteSession raises SessionRemoved with the DataRecorder as sender; SessionStarted,
        /// SessionEnded and SessionAdded use this sink, and SessionNameChanged uses the renamed
        /// session.
        /// </summary>
        public event EventHandler<SessionRemovedEventArgs> SessionRemoved;
        public event EventHandler<SessionAddedEventArgs> SessionAdded;
        public event EventHandler<SessionStartedEventArgs> SessionStarted;
        public event EventHandler<SessionEndedEventArgs> SessionEnded;
        public event EventHandler<SessionNameChangedEventArgs> SessionNameChanged;

        #endregion Events

        #region CTors

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="sinkId">Sink Id, which should be idetical to the related tag in the station</param>
        /// <param name="fileName">DB name (.sdf)</param>
        /// <param name="signals">List of OPC tags related to the DataRecord instance</param>
        /// <param name="password"> if not provided - no password, cannot be changed</param>
        public RecorderDbSink(string sinkId, string fileName, IList<DataRecorderSignal> signals, string password) :
            base(sinkId, signals)
        {
            // Stored before any connection is opened, because GetConnectionString reads it.
            _password = password;
            Enabled = false;

            FileName = fileName;

            // A missing file is created with the full schema; an existing file is opened and
            // passed through Healing before use.
            if (!File.Exists(fileName))
                CreateDBFile(fileName);
            else
            {
                _connection = new SqlCeConnection(GetConnectionString(fileName));
                _connection.Open();

                Healing();
            }

            // Counted after Healing, so sessions that Healing removed are not included; this first
            // read of DbContent also creates the DataStore.
            NumberSessions = DbContent.GetSessions().Count;


            // With TableDirect the command text is a table name, so ExecuteResultSet later opens
            // LogItemNumber directly for inserts; the same applies to the bit and string commands
            // below.
            _insertDataCommandLogItemNumber = new SqlCeCommand("LogItemNumber", _connection);
            _insertDataCommandLogItemNumber.CommandType = CommandType.TableDirect;

            _insertDataCommandLogItemBit = new SqlCeCommand("LogItemBit", _connection);
            _insertDataCommandLogItemBit.CommandType = CommandType.TableDirect;

            _insertDataCommandLogItemString = new SqlCeCommand("LogItemString", _connection);
            _insertDataCommandLogItemString.CommandType = CommandType.TableDirect;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="sinkId">Sink Id, which should be idetical to the related tag in the station</param>
        /// <param name="fileName">DB name (.sdf)</param>
        /// <param name="signals">List of OPC tags related to the DataRecord instance</param>
        public RecorderDbSink(string sinkId, string fileName, IList<DataRecorderSignal> signals) :
            this(sinkId, fileName, signals, string.Empty)
        {
        }

        #endregion CTors

        #region Properties

        /// <summary>
        /// Number of sessions stored in the DB.
        /// </summary>
        public int NumberSessions { get; internal set; }


        /// <summary>
        /// DB version
        /// </summary>
        public static string Version => "DBSink_version_0.75";

        /// <summary>
        /// Name of the DB (.sdf)
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Exposes the sink's single connection to other types in the assembly.
        /// </summary>
        internal System.Data.Common.DbConnection Connection => _connection;

        /// <summary>
        /// Object that provides access to the DB data from a higher level.
        /// </summary>
        public DataStore DbContent
        {
            // Creates the DataStore, passing this sink, on first use and returns that same
            // instance afterwards.
            get
            {
                if (_dbContent == null)
                {
                    _dbContent = new DataStore(this);
                }
                return _dbContent;
            }
        }

        #endregion Properties

        #region IDisposable Members

        /// <summary>
        /// Closes the connection only while it is open; a null or already closed connection is left
        /// alone, so calling this again does nothing more.
        /// </summary>
        public void Dispose()
        {
            if (_connection != null)
                if (_connection.State == ConnectionState.Open)
                    _connection.Close();
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // Uses DisplayName, or Id when DisplayName is null or empty.
            return !string.IsNullOrEmpty(DisplayName) ? DisplayName : Id;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Removes entries which has no merit at all, for example a database entry for a session that never recorded a sample.
        /// </summary>
        private void Healing()
        {
            // Deletes sessions that have no end time, meaning OnStop never wrote its update, or
            // that have zero log items, and compacts the file only if at least one delete
            // succeeded; any exception ends the cleanup quietly so the constructor can carry on.
            try
            {
                var anyDeleted = false;
                // ToArray takes a snapshot of the matching sessions before any are deleted.
                foreach (
                    var session in
                        DbContent.GetSessions().Where(s => !s.End.HasValue || s.NumberLogItems == 0).ToArray())
                {
                    if (DbContent.DeleteSession(session.SessionId, false))
                        anyDeleted = true;
                }
                if (anyDeleted)
                    DbContent.CompactDB();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary> 
        /// Create an empty database file 
        /// </summary> 
        /// <param name="fileName">new file name</param> 
        private void CreateDBFile(string fileName)
        {
            // Each Signal belongs to a Session, each SignalEnabled interval to a Signal, and the
            // three LogItem tables hold samples per Signal; every foreign key cascades on delete,
            // so deleting a Session row also removes its signals, intervals and samples. LogItem
            // Time holds the sample time multiplied by 1000 as an int, while the SignalEnabled
            // bounds store the raw time as float.
            var ddlStatementsSession = new[]
            {
                "CREATE TABLE Session(" +
                "SessionId int NOT NULL " +
                "IDENTITY CONSTRAINT SessionId_PK PRIMARY KEY," +
                "SessionStart datetime," +
                "SessionEnd datetime," +
                "SessionName ntext NOT NULL," +
                "Duration float," +
                "NumberLogItems int NOT NULL)",

                "CREATE TABLE Signal(" +
                "SignalId int NOT NULL IDENTITY " +
                "CONSTRAINT SignalId_PK PRIMARY KEY," +
                "SessionId int NOT NULL," +
                "Id ntext NOT NULL," +
                "SignalDataType int NOT NULL," +
                "SignalInterpolationType int NOT NULL," +
                "Quantity int NOT NULL," +
                "SignalDisplayPath ntext NOT NULL," +
                "Tag ntext NOT NULL," +
                "CONSTRAINT FK_Signal_SessionId FOREIGN KEY (SessionId) REFERENCES Session(SessionId) ON DELETE CASCADE)",

                "CREATE INDEX IX_Signal_SessionId ON Signal (SessionId)",

                "CREATE TABLE SignalEnabled(" +
                "SignalEnabledId int NOT NULL IDENTITY CONSTRAINT SignalEnabledId_PK PRIMARY KEY," +
                "SignalId int NOT NULL," +
                "SignalEnabledStart float NOT NULL," +
                "SignalEnabledEnd float NOT NULL," +
                "CONSTRAINT FK_SignalEnabled_SignalId FOREIGN KEY (SignalId) REFERENCES Signal(SignalId) ON DELETE CASCADE)",

                "CREATE INDEX IX_SignalEnabled_SignalId ON SignalEnabled (SignalId)",

                "CREATE TABLE LogItemNumber(SignalId int NOT NULL,Time int NOT NULL,Value real NOT NULL,RecordValue ntext NOT NULL,CONSTRAINT FK_LogItemFloat_SignalId FOREIGN KEY (SignalId) REFERENCES Signal(SignalId) ON DELETE CASCADE)",
                "CREATE INDEX IX_LogItemNumber_SignalId ON LogItemNumber (SignalId)",

                "CREATE TABLE LogItemBit(SignalId int NOT NULL,Time int NOT NULL,Value bit NOT NULL,RecordValue ntext NOT NULL,CONSTRAINT FK_LogItemInt_SignalId FOREIGN KEY (SignalId) REFERENCES Signal(SignalId) ON DELETE CASCADE)",
                "CREATE INDEX IX_LogItemBit_SignalId ON LogItemBit (SignalId)",

                "CREATE TABLE LogItemString(SignalId int NOT NULL,Time int NOT NULL,Value ntext NOT NULL,RecordValue ntext NOT NULL,CONSTRAINT FK_LogItemString_SignalId FOREIGN KEY (SignalId) REFERENCES Signal(SignalId) ON DELETE CASCADE)",
                "CREATE INDEX IX_LogItemString_SignalId ON LogItemString (SignalId)"
            };


            // The engine creates the empty file with the same connection string, and therefore the
            // same password, that the connection opened next will use.
            var connectionString = GetConnectionString(fileName);
            using (var engine = new SqlCeEngine(connectionString))
                engine.CreateDatabase();

            _connection = new SqlCeConnection(connectionString);
            _connection.Open();
            using (var command = _connection.CreateCommand())
            {
                // All statements share one transaction, so the schema is committed as a whole.
                command.Transaction = _connection.BeginTransaction();
                try
                {
                    foreach (var statement in ddlStatementsSession)
                    {
                        command.CommandText = statement;
                        command.ExecuteNonQuery();
                    }
                    // CommitMode.Immediate writes to disk at commit instead of waiting for the
                    // flush interval set in the connection string.
                    command.Transaction.Commit(CommitMode.Immediate);
                }
                catch
                {
                    // The failure is swallowed after the rollback attempt, so the constructor
                    // continues with whatever schema the file now has.
                    try
                    {
                        command.Transaction.Rollback();
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Per-session state is cleared before the insert, so a failed insert leaves
            // _curSession at zero and the callbacks inactive.
            _curSession = 0;
            _signalMap.Clear();
            _signalEnabledMap.Clear();
            _numberLogItems = 0;

            var sessionNameTxt = string.Empty;
            var sessionStartDate = DateTime.UtcNow;

            // The insert and the identity read share one transaction on this connection, so
            // @@IDENTITY returns the id of the Session row just inserted.
            var tran = _connection.BeginTransaction();
            try
            {
                using (
                    var command = new SqlCeCommand(
                        "INSERT INTO Session (SessionStart, SessionName, NumberLogItems) VALUES (@sessionStart, @sessionName, @numberLogItems)",
                        _connection, tran))
                {
                    command.Parameters.AddWithValue("sessionStart", sessionStartDate);
                    // With a recorded name, the local start time is appended right after the name
                    // with no separator; otherwise the name is just the local start time in the
                    // current culture's default format.
                    if (PaintStation.Instance != null &&
                        !string.IsNullOrEmpty(PaintStation.Instance.LastRecordedName))
                    {
                        sessionNameTxt = PaintStation.Instance.LastRecordedName + sessionStartDate.ToLocalTime();
                    }
                    else
                    {
                        sessionNameTxt = sessionStartDate.ToLocalTime().ToString();
                    }
                    command.Parameters.AddWithValue("sessionName", sessionNameTxt);
                    // Written as zero here; OnStop overwrites it with the final count.
                    command.Parameters.AddWithValue("numberLogItems", _numberLogItems);
                    command.ExecuteNonQuery();
                }
                using (var command = new SqlCeCommand("SELECT @@IDENTITY AS [IDENTITY]", _connection, tran))
                {
                    var result = command.ExecuteScalar();
                    _curSession = Convert.ToInt32(result);
                }
                tran.Commit(CommitMode.Immediate);
                // Counted again from the database, so the total now includes the new session.
                NumberSessions = DbContent.GetSessions().Count;
            }
            catch
            {
                try
                {
                    tran.Rollback();
                }
                catch
                {
                    // ignored
                }
                // After a failed insert, no event is raised and no writer thread starts; the
                // callbacks return early, and so does OnStop at its _curSession check.
                _curSession = 0;
                return;
            }

            // Write session started
            if (SessionStarted != null)
                SessionStarted(this, new SessionStartedEventArgs(_curSession));

            // Clears any leftover signal so the new writer does not exit at its first wait.
            _sessionClosedEvent.Reset();
            // A background thread does not keep the process alive; it runs until OnStop sets the
            // event.
            _writerThread = new Thread(LogWriterThread) {IsBackground = true, Name = "DBSinkLogwriter"};
            _writerThread.Start();
        }


        protected override void OnStop(double duration)
        {
            base.OnStop(duration);

            // Without a session OnStart started no writer, so there is nothing to stop or update.
            if (_curSession == 0)
                return;

            try
            {
                // End Log writing & wait for end of the logging thread
                _sessionClosedEvent.Set();
                // Waits up to 10 s (10*1000 ms) for the final drain; on timeout the thread is
                // aborted and the samples still queued are discarded.
                if (!_writerThread.Join(10*1000))
                {
                    ApplicationLogger.LogError("DataRecorderDBSink: Writer thread did not exit in time.");
                    _writerThread.Abort();

                    // Make log writer thread stop by dropping the queue.. 
                    LogData data;
                    // Empties the shared queue so these samples are not written by the next
                    // session's writer under this session's signal ids.
                    while (_queuedLogData.TryDequeue(out data))
                    {
                    }
                }

                var tran = _connection.BeginTransaction();
                using (var command =
                    new SqlCeCommand(
                        "UPDATE Session SET SessionEnd=@sessionEnd, NumberLogItems=@numberLogItems, Duration=@duration WHERE SessionId=@sessionId",
                        _connection, tran))
                {
                    // The end time and count are written after the writer has stopped, so items
                    // inserted while draining are included in NumberLogItems.
                    command.Parameters.AddWithValue("sessionEnd", DateTime.UtcNow);
                    command.Parameters.AddWithValue("sessionId", _curSession);
                    command.Parameters.AddWithValue("numberLogItems", _numberLogItems);
                    command.Parameters.AddWithValue("duration", duration);
                    command.ExecuteNonQuery();
                    tran.Commit(CommitMode.Immediate);
                }

                // Fire 'session ended' event
                if (SessionEnded != null)
                    SessionEnded(this, new SessionEndedEventArgs(_curSession));

                // SessionEnded has already fired for every session here; a session with written
                // items then raises SessionAdded, while one without any is deleted with false as
                // DataStore.DeleteSession's second argument.
                if (_numberLogItems > 0)
                {
                    // Fire 'session added' event
                    if (SessionAdded != null)
                        SessionAdded(this, new SessionAddedEventArgs(_curSession));
                }
                else
                {
                    // Session never called OnData, no data was recorded -> delete it
                    DbContent.DeleteSession(_curSession, false);
                }
            }
            finally
            {
                // The finally block resets the state even when the update throws, so later
                // callbacks see no session; the exception still reaches the caller.
                _writerThread = null;
                _curSession = 0;
                _numberLogItems = 0;
            }
        }

        protected override void OnSignalsEnabled(double time, IEnumerable<DataRecorderSignal> signals)
        {
            // Ignored when no session is open, since Signal rows need a SessionId.
            if (_curSession == 0)
                return;

            // Held across both transactions, so the writer cannot use the connection between the
            // Signal inserts and the SignalEnabled inserts.
            lock (_connectionLock)
            {
            var tran = _connection.BeginTransaction();
            var addedSignalIds = new List<string>();

            // The first pass adds a Signal row only for ids not yet in _signalMap, so re-enabling
            // reuses the row: enabling A, disabling it and enabling it again in one session gives
            // one Signal row and two SignalEnabled rows.
            foreach (var signal in signals)
            {
                var signalId = 0;
                if (!_signalMap.TryGetValue(signal.Id, out signalId))
                {
                    try
                    {
                        using (
                            var command =
                                new SqlCeCommand(
                                    "INSERT INTO Signal (Id, SignalDataType, SignalInterpolationType, Quantity, SignalDisplayPath, SessionId, Tag) VALUES (@Id, @signalDataType, @signalInterpolationType, @quantity, @signalDisplayPath, @sessionId, @tag)",
                                    _connection, tran))
                        {
                            command.CommandType = CommandType.Text;
                            command.Parameters.AddWithValue("Id", signal.Id);
                            command.Parameters.AddWithValue("signalDisplayPath", signal.DisplayPath);
                            command.Parameters.AddWithValue("signalDataType", signal.Info.DataType);
                            command.Parameters.AddWithValue("signalInterpolationType", signal.Info.InterpolationType);
                            command.Parameters.AddWithValue("quantity", signal.Info.Quantity);
                            command.Parameters.AddWithValue("sessionId", _curSession);
                            command.Parameters.AddWithValue("tag", signal.Info.Tag);
                            command.ExecuteNonQuery();
                        }

                        // Read inside the same transaction, @@IDENTITY returns the SignalId just
                        // generated.
                        using (var command = new SqlCeCommand("SELECT @@IDENTITY AS [IDENTITY]", _connection, tran))
                            signalId = Convert.ToInt32(command.ExecuteScalar());
                        _signalMap.Add(signal.Id, signalId);
                        addedSignalIds.Add(signal.Id);
                    }
                    catch
                    {
                        try
                        {
                            tran.Rollback();
                        }
                        catch
                        {
                            // ignored
                        }
                        // After a rollback, ids added to _signalMap in this call are removed again,
                        // because their rows were undone.
                        foreach (var addedSignalId in addedSignalIds)
                            _signalMap.Remove(addedSignalId);
                        // A failure ends the call before any SignalEnabled row is written, so
                        // OnSignalsDisabled will find no interval for these signals.
                        return;
                    }
                }
            }
            // Signal rows are committed before the interval pass, so a failure in the second
            // transaction leaves them in place.
            tran.Commit(CommitMode.Immediate);

            tran = _connection.BeginTransaction();

            // The second pass opens an interval for every signal passed in, with -1 as the end to
            // mark it open until OnSignalsDisabled writes the real end time.
            foreach (var signal in signals)
            {
                try
                {
                    using (
                        var command =
                            new SqlCeCommand(
                                "INSERT INTO SignalEnabled (SignalId, SignalEnabledStart, SignalEnabledEnd) VALUES (@signalId, @signalEnabledStart, @signalEnabledEnd)",
                                _connection, tran))
                    {
                        command.CommandType = CommandType.Text;
                        command.Parameters.AddWithValue("signalId", _signalMap[signal.Id]);
                        command.Parameters.AddWithValue("signalEnabledStart", time);
                        command.Parameters.AddWithValue("signalEnabledEnd", -1);
                        command.ExecuteNonQuery();
                    }

                    var id = 0;
                    using (var command = new SqlCeCommand("SELECT @@IDENTITY AS [IDENTITY]", _connection, tran))
                        id = Convert.ToInt32(command.ExecuteScalar());
                    // Remembers the new interval id so OnSignalsDisabled can close this row later.
                    _signalEnabledMap.Add(signal.Id, id);
                }
                catch
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch
                    {
                        // ignored
                    }
                    return;
                }
            }
            tran.Commit(CommitMode.Immediate);
            }
        }

        /// <summary> 
        /// Call that removes a session from the associated database. 
        /// </summary> 
        /// <param name="sessionId">session to remove</param> 
        /// <returns>true in case of success, otherwise false</returns> 
        public bool DeleteSession(int sessionId)
        {
            // The session is read before deletion so the SessionRemoved arguments can still carry
            // it once the row is gone; _dbContent is already set because the constructor reads
            // DbContent.
            var session = _dbContent.GetSession(sessionId);
            // Passes true as the second argument, whereas OnStop and Healing pass false.
            var isSuccess = _dbContent.DeleteSession(sessionId, true);
            if (isSuccess)
            {
                var localEvent = SessionRemoved;
                localEvent?.Invoke(DataRecorder, new SessionRemovedEventArgs(session));
            }
            return isSuccess;
        }

        /// <summary> 
        /// Call that changes the session name for the given session Id. 
        /// </summary> 
        /// <param name="sessionId">session to rename</param> 
        /// <param name="sessionName">name to change to</param> 
        /// <returns>true in case of success, otherwise false</returns> 
        public bool SetSessionName(int sessionId, string sessionName)
        {
            // An unknown session id or a null or empty name returns false without touching the
            // database.
            var session = _dbContent.GetSession(sessionId);
            if (session == null)
                return false;

            if (string.IsNullOrEmpty(sessionName))
                return false;

            // The old name is captured before the update because the event arguments carry only
            // the old name, with the session object as sender.
            var oldName = session.Name;
            var isSuccess = _dbContent.SetSessionName(sessionId, sessionName);
            if (isSuccess)
            {
                var localEvent = SessionNameChanged;
                localEvent?.Invoke(session, new SessionNameChangedEventArgs(oldName));
            }
            return isSuccess;
        }

        protected override void OnSignalsDisabled(double time, IEnumerable<DataRecorderSignal> signals)
        {
            // Ignored when no session is open, matching OnSignalsEnabled.
            if (_curSession == 0)
                return;

            lock (_connectionLock)
            {
            var tran = _connection.BeginTransaction();

            foreach (var signal in signals)
            {
                var result = 0;
                // Only signals with an open interval are updated; others, including signals never
                // enabled in this session, are skipped.
                if (_signalEnabledMap.TryGetValue(signal.Id, out result))
                {
                    using (
                        var command =
                            new SqlCeCommand(
                                "UPDATE SignalEnabled SET SignalEnabledEnd=@signalEnabledEnd WHERE SignalEnabledId=@signalEnabledId",
                                _connection, tran))
                    {
                        command.Parameters.AddWithValue("signalEnabledEnd", time);
                        command.Parameters.AddWithValue("signalEnabledId", result);
                        command.ExecuteNonQuery();
                    }
                    // Removing the entry lets a later enable open a new interval for the same
                    // signal.
                    _signalEnabledMap.Remove(signal.Id);
                }
            }
            tran.Commit(CommitMode.Immediate);
            }
        }

        /// <summary>
        /// Drains the queue about every 200 ms until OnStop sets the event, then drains once more
        /// so samples queued before the stop are written. Each drain holds _connectionLock. An
        /// exception is logged and ends the thread, and OnStop's join then returns at once.
        /// </summary>
        public void LogWriterThread()
        {
            try
            {
                while (!_sessionClosedEvent.WaitOne(200))
                    lock (_connectionLock) WriteQueuedData();

                lock (_connectionLock) WriteQueuedData();
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogException(ex);
            }
        }

        /// <summary>
        /// Opens one updatable result set per log table for this pass and closes all three in the
        /// finally block, even when the loop throws.
        /// </summary>
        private void WriteQueuedData()
        {
            var resultNumber = _insertDataCommandLogItemNumber.ExecuteResultSet(ResultSetOptions.Updatable);
            var resultBit = _insertDataCommandLogItemBit.ExecuteResultSet(ResultSetOptions.Updatable);
            var resultString = _insertDataCommandLogItemString.ExecuteResultSet(ResultSetOptions.Updatable);

            try
            {
                LogData dataRow;
                while (_queuedLogData.TryDequeue(out dataRow))
                {
                    try
                    {
                        SqlCeResultSet result;
                        object value = null;
                        // Int samples go to LogItemNumber as float because the column is real;
                        // Bool samples go to LogItemBit; String samples store the value's
                        // ToString(); any other data type is skipped without being counted.
                        switch (dataRow.DataType)
                        {
                            case SignalDataType.Int:
                                result = resultNumber;
                                // Invariant culture keeps numeric strings independent of the
                                // machine's locale, e.g. "3.5" becomes 3.5f.
                                value = Convert.ToSingle(dataRow.Value, CultureInfo.InvariantCulture);
                                break;
                            case SignalDataType.Bool:
                                result = resultBit;
                                // A string value is parsed as an int first and any non-zero int is
                                // true, so "1" gives true and "0" false, while "True" fails
                                // int.Parse and the catch drops the sample.
                                value = Convert.ToBoolean(
                                    dataRow.Value is string
                                        ? int.Parse((string) dataRow.Value)
                                        : dataRow.Value,
                                    CultureInfo.InvariantCulture);
                                break;
                            case SignalDataType.String:
                                result = resultString;
                                value = dataRow.Value.ToString();
                                break;
                            default:
                                // continue skips both the insert and the count for this sample.
                                continue;
                        }

                        var resultRecord = result.CreateRecord();
                        resultRecord["SignalId"] = dataRow.SignalId;
                        resultRecord["Time"] = dataRow.InternalTime;
                        resultRecord["Value"] = value;
                        resultRecord["RecordValue"] = dataRow.RecordValue;
                        
                        result.Insert(resultRecord);

                        // Counted only after a successful insert; a failing sample is dropped by
                        // the catch and the loop moves on to the next one.
                        _numberLogItems++;
                    }
                    catch
                    {
                        //ignore
                    }
                }
            }
            finally
            {
                resultNumber.Close();
                resultBit.Close();
                resultString.Close();
            }
        }


        protected override void OnData(double time, DataRecorderSignal signal, object value)
        {
            if (_curSession == 0)
                return;

            var cycleTimeReportTxt = string.Empty;

            // For a JobComplete signal whose value is true, a cycle report text is built and
            // stored with this sample in RecordValue.
            if (signal.DisplayPath.Contains("JobComplete"))
            {
                // Matches "True" or "true" through the upper-case compare, and "1" literally.
                if (value.ToString().ToUpper().Equals("TRUE") || (value.ToString().Equals("1")))
                {
                    // Takes the second backslash-separated part of the display path and strips
                    // leading '#' characters, e.g. "Station\#Ctrl1\JobComplete" gives "Ctrl1".
                    var controllerName = signal.DisplayPath.Split('\\')[1].TrimStart('#');
                    var controller = PaintStation.Instance.GetPaintController(controllerName);
                    if (controller == null)
                    {
                        // When the lookup by name finds nothing, the name is matched against the
                        // SystemId of each station controller that is an RsIrc5Controller.
                        foreach (PaintController sationController in PaintStation.Instance.Controllers)
                        {
                            var con = sationController.ProjectObject as RsIrc5Controller;
                            if (con != null && con.SystemId == controllerName)
                            {
                                controller = sationController;
                                break;
                            }
                        }
                    }
                    if (controller != null)
                        cycleTimeReportTxt = GetCycleTimeReport(controller);
                }
            }

            // Samples of signals that OnSignalsEnabled has not registered are dropped here, after
            // any cycle report has already been read.
            var signalId = 0;
            if (!_signalMap.TryGetValue(signal.Id, out signalId))
                return;

            var dataRow = new LogData
            {
                SignalId = signalId,
                Time = time,
                Value = value,
                DataType = signal.Info.DataType,
                RecordValue = cycleTimeReportTxt
            };
            // Only queued here; the writer thread inserts it during its next drain.
            _queuedLogData.Enqueue(dataRow);
        }

        private string GetConnectionString(string fileName)
        {
            // Builds e.g. "Data Source = rec.sdf; Flush Interval = 3; Password = pw"; the flush
            // interval lets the engine hold commits that are not made with CommitMode.Immediate
            // for up to 3 seconds.
            var connectionString = ""
                                   + "Data Source = " + fileName
                                   + "; Flush Interval = " + 3
                                   + "; Password = " + _password;

            return connectionString;
        }

        /// <summary>
        /// For non-RW6 controllers, reads MAX_CR_ENTRIES and LastCycReport from module cycinfo in
        /// task T_ROB1 and formats the report from the RAPID data; for RW6 controllers, uses the
        /// last entry of the RobApi2 cycle log, or a job-queue based text when that gives nothing.
        /// </summary>
        private string GetCycleTimeReport(PaintController controller)
        {
            string cycleReportTxt = string.Empty;
            var con = controller.VirtualController;

            int maxReportEntries = 0;
            if (!controller.IsRW6)
            {
                var rapidMaxCrEntries = con.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("MAX_CR_ENTRIES");
                // An empty MAX_CR_ENTRIES string leaves the count at zero, which skips reading the
                // report below.
                if (rapidMaxCrEntries != null && rapidMaxCrEntries.StringValue != "")
                {
                    maxReportEntries = Convert.ToInt32(rapidMaxCrEntries.StringValue);
                }
                var rapidLastCycReport = con.Rapid.GetTask("T_ROB1").GetModule("cycinfo").GetRapidData("LastCycReport");
                if (rapidMaxCrEntries != null && rapidMaxCrEntries.StringValue != "")
                {
                    if (maxReportEntries > 0 && rapidLastCycReport != null)
                    {
                        cycleReportTxt = ReadLastCycleReport(maxReportEntries, rapidLastCycReport);
                    }
                }
                // Both RAPID data objects are disposed whether or not a report was read.
                rapidLastCycReport?.Dispose();
                rapidMaxCrEntries?.Dispose();
            }
            else
            {
                var rapidLastCycReport = GetLastCycleLogEntry(controller);
                cycleReportTxt = GetCycleTimeReport(rapidLastCycReport);
                if (string.IsNullOrEmpty(cycleReportTxt))
                    cycleReportTxt = CreateTempReportBasedOnJobQueue(controller.JobQueue);
                Helper.OutputLogDebug(cycleReportTxt);
            }

            return cycleReportTxt;
        }

        /// <summary>
        /// Produces "#Program#Program Index:&lt;index&gt;, Job Option: &lt;option&gt;#&lt;local now
        /// as MM/dd/yy H:mm:ss fff&gt;#", which starts with the word Program instead of a number,
        /// unlike the other two formats.
        /// </summary>
        private static string CreateTempReportBasedOnJobQueue(IJobQueue jobQueue)
        {
            return string.Format("#Program#Program Index:{0}, Job Option: {1}#{2}#",
                jobQueue.Program.Index, jobQueue.Option, DateTime.Now.ToString("MM/dd/yy H:mm:ss fff"));
        }


        /// <summary>
        /// Serialises as "#programIndex#jobId#startTime#jobTime", e.g. index 3, job 7 and duration
        /// 12.5 give "#3#7#&lt;start&gt;#12.5"; a null entry gives empty text so the caller falls
        /// back to the job-queue text.
        /// </summary>
        private string GetCycleTimeReport(CycleLogEntry rapidLastCycReport)
        {
            if (rapidLastCycReport == null)
                return string.Empty;

            int programIndex = rapidLastCycReport.ProgramIndex;
            int jobId = rapidLastCycReport.JobId;
            string startTime = rapidLastCycReport.StartTime.ToString("MM/dd/yy H:mm:ss fff");
            double jobTime = rapidLastCycReport.InModuleDuration;
            string rapidLastCycReportSerialized =
                string.Format("#{0}#{1}#{2}#{3}", programIndex, jobId, startTime, jobTime);
            return rapidLastCycReportSerialized;
        }

        /// <summary>
        /// Returns null when the controller has no RobApi2 connection.
        /// </summary>
        private CycleLogEntry GetLastCycleLogEntry(PaintController controller)
        {
            var con = controller.RobApi2Connection;
            return con?.Paint.CycleLog.LastEntry;
        }

        private string ReadLastCycleReport(int sizeReport, RapidData rapidLastCycReport)
        {
            if (rapidLastCycReport == null)
                return string.Empty;

            // Reads element 0 of the RAPID array once for each component: components 0 to 2 are
            // RAPID strings and component 3 is a num.
            int index = 0;
            string programIndex =
                ((RapidString) ((UserDefined) rapidLastCycReport.ReadItem(index)).Components[0]).Value;
            string jobId =
                ((RapidString) ((UserDefined) rapidLastCycReport.ReadItem(index)).Components[1]).Value;
            string startTime =
                ((RapidString) ((UserDefined) rapidLastCycReport.ReadItem(index)).Components[2]).Value;
            // A start time that begins with 0000-00-00 gets today's short date in front; TrimStart
            // removes leading '0' and '-' characters as a set, so "0000-00-00 10:15:00" becomes "
            // 10:15:00" before the date is prepended.
            if (startTime != null && startTime != string.Empty && startTime.StartsWith("0000-00-00"))
            {
                startTime = DateTime.Now.Date.ToString("d") + startTime.TrimStart("0000-00-00".ToCharArray());
            }
            // The job time comes from the num component and is formatted with the current culture
            // by string.Format below.
            double jobTime =
                ((Num) ((UserDefined) rapidLastCycReport.ReadItem(index)).Components[3]).Value;
            string rapidLastCycReportSerialized =
                string.Format("#{0}#{1}#{2}#{3}", programIndex, jobId, startTime, jobTime);
            return rapidLastCycReportSerialized;
        }

        #endregion Private Methods
    }
}
