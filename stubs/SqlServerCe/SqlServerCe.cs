// Stand-in for SQL Server Compact (System.Data.SqlServerCe): a thin layer that hands every call on to SQLite (Mono.Data.Sqlite).
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum CommitMode { Deferred, Immediate }

    [Flags]
    public enum ResultSetOptions { None = 0, Updatable = 1, Scrollable = 2, Sensitive = 4, Insensitive = 8 }

    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString;
        internal SqliteConnection Inner;
        public SqlCeConnection() { }
        public SqlCeConnection(string connectionString) { _connectionString = connectionString; }
        public override string ConnectionString { get => _connectionString; set => _connectionString = value; }
        public override string Database => string.Empty;
        public override string DataSource => FileOf(_connectionString);
        /// <summary>
        /// This stub reports the SQLite library version here, where SQL Server Compact gives the
        /// version number of its own engine.
        /// </summary>
        public override string ServerVersion => "SQLite " + SqliteConnection.SQLiteVersion;
        public override ConnectionState State => Inner?.State ?? ConnectionState.Closed;
        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();
        public override void Open()
        {
            if (!IO.File.Exists(DataSource)) throw new SqlCeException("The database file cannot be found: " + DataSource);
            Inner = new SqliteConnection("Data Source=" + DataSource + ";Version=3");
            // SQLite looks up the thread's ambient transaction on Open; it is opened on a thread of its own so that a scope
            // left completed on a pooled thread does not stop it.
            Exception error = null;
            var opener = new System.Threading.Thread(() => { try { Inner.Open(); } catch (Exception e) { error = e; } });
            opener.Start();
            opener.Join();
            if (error != null) throw error;
            using (var pragma = new SqliteCommand("PRAGMA foreign_keys = ON", Inner)) pragma.ExecuteNonQuery();
        }
        public override void Close() { Inner?.Close(); Inner = null; }
        public new SqlCeTransaction BeginTransaction() => new SqlCeTransaction(this, Inner.BeginTransaction());
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => BeginTransaction();
        public new SqlCeCommand CreateCommand() => new SqlCeCommand(null, this);
        protected override DbCommand CreateDbCommand() => CreateCommand();
        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
        internal static string FileOf(string connectionString) => (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;
        internal readonly SqliteTransaction Inner;
        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner) { _connection = connection; Inner = inner; }
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => _connection;
        public override void Commit() => Inner.Commit();
        /// <summary>
        /// The mode is ignored in this stub, so this commits like Commit(); in SQL Server Compact,
        /// CommitMode.Immediate writes the committed changes to the database file at once.
        /// </summary>
        public void Commit(CommitMode mode) => Inner.Commit();
        public override void Rollback() => Inner.Rollback();
    }

    /// <summary>Runs SQL Server Compact statements on SQLite; the few dialect differences are rewritten before a statement runs.</summary>
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand _inner = new SqliteCommand();
        private SqlCeConnection _connection;
        private SqlCeTransaction _transaction;
        public SqlCeCommand() { }
        public SqlCeCommand(string commandText, SqlCeConnection connection) { CommandText = commandText; _connection = connection; }
        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction) : this(commandText, connection) { _transaction = transaction; }
        public override string CommandText { get; set; }
        public new SqlCeTransaction Transaction { get => _transaction; set => _transaction = value; }
        public override int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new DbParameterCollection Parameters => _inner.Parameters;
        protected override DbParameterCollection DbParameterCollection => _inner.Parameters;
        protected override DbConnection DbConnection { get => _connection; set => _connection = (SqlCeConnection)value; }
        protected override DbTransaction DbTransaction { get => _transaction; set => _transaction = (SqlCeTransaction)value; }
        public override void Cancel() => _inner.Cancel();
        /// <summary>
        /// The body is empty in this stub; in SQL Server Compact, Prepare creates a prepared
        /// version of the command.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => _inner.CreateParameter();

        private SqliteCommand Ready()
        {
            string sql = CommandText;
            sql = Regex.Replace(sql, @"int\s+NOT\s+NULL\s+IDENTITY\s+CONSTRAINT\s+\w+\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            _inner.CommandText = CommandType == CommandType.TableDirect ? "SELECT * FROM [" + sql + "]" : sql;
            _inner.Connection = _connection.Inner;
            _inner.Transaction = _transaction?.Inner;
            foreach (SqliteParameter p in _inner.Parameters)
            {
                if (!"@:$".Contains(p.ParameterName[0])) p.ParameterName = "@" + p.ParameterName;
                if (p.Value is Enum) p.Value = Convert.ToInt32(p.Value);
            }
            return _inner;
        }
        public override int ExecuteNonQuery() => Ready().ExecuteNonQuery();
        public override object ExecuteScalar() => Ready().ExecuteScalar();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new SqlCeDataReader(Ready().ExecuteReader(behavior));
        public new SqlCeDataReader ExecuteReader() => (SqlCeDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        /// <summary>
        /// This stub ignores the options and does not run the command: CommandText is taken as a
        /// table name, and the set can only insert rows. In SQL Server Compact the result set runs
        /// the command and gives an updatable, scrollable cursor over its rows.
        /// </summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options) => new SqlCeResultSet(_connection, CommandText);
        protected override void Dispose(bool disposing) { if (disposing) _inner.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Rows of a query; LINQ to SQL looks this type up by name for a SQL Server Compact connection.</summary>
    public class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader _reader;
        internal SqlCeDataReader(SqliteDataReader reader) { _reader = reader; }
        public override object this[int i] => _reader[i];
        public override object this[string name] => _reader[name];
        public override int Depth => _reader.Depth;
        public override int FieldCount => _reader.FieldCount;
        public override bool HasRows => _reader.HasRows;
        public override bool IsClosed => _reader.IsClosed;
        public override int RecordsAffected => _reader.RecordsAffected;
        /// <summary>
        /// These getters pass the stored value through Convert in this stub, so a value of another
        /// type is converted; SqlCeDataReader in SQL Server Compact reads the column as its own
        /// type and does not convert it this way.
        /// </summary>
        public override bool GetBoolean(int i) => Convert.ToBoolean(_reader.GetValue(i));
        public override byte GetByte(int i) => Convert.ToByte(_reader.GetValue(i));
        public override long GetBytes(int i, long o, byte[] b, int bo, int l) => _reader.GetBytes(i, o, b, bo, l);
        public override char GetChar(int i) => _reader.GetChar(i);
        public override long GetChars(int i, long o, char[] b, int bo, int l) => _reader.GetChars(i, o, b, bo, l);
        public override string GetDataTypeName(int i) => _reader.GetDataTypeName(i);
        public override DateTime GetDateTime(int i) => _reader.GetDateTime(i);
        public override decimal GetDecimal(int i) => Convert.ToDecimal(_reader.GetValue(i));
        public override double GetDouble(int i) => Convert.ToDouble(_reader.GetValue(i));
        public override Type GetFieldType(int i) => _reader.GetFieldType(i);
        public override float GetFloat(int i) => Convert.ToSingle(_reader.GetValue(i));
        public override Guid GetGuid(int i) => _reader.GetGuid(i);
        public override short GetInt16(int i) => Convert.ToInt16(_reader.GetValue(i));
        public override int GetInt32(int i) => Convert.ToInt32(_reader.GetValue(i));
        public override long GetInt64(int i) => Convert.ToInt64(_reader.GetValue(i));
        public override string GetName(int i) => _reader.GetName(i);
        public override int GetOrdinal(string name) => _reader.GetOrdinal(name);
        public override string GetString(int i) => Convert.ToString(_reader.GetValue(i));
        public override object GetValue(int i) => _reader.GetValue(i);
        public override int GetValues(object[] values) => _reader.GetValues(values);
        public override bool IsDBNull(int i) => _reader.IsDBNull(i);
        public override bool NextResult() => _reader.NextResult();
        public override bool Read() => _reader.Read();
        public override void Close() => _reader.Close();
        public override DataTable GetSchemaTable() => _reader.GetSchemaTable();
        public override Collections.IEnumerator GetEnumerator() => ((Collections.IEnumerable)_reader).GetEnumerator();
    }

    public static class SqlCeParameterExtensions
    {
        public static DbParameter AddWithValue(this DbParameterCollection parameters, string name, object value) => ((SqliteParameterCollection)parameters).AddWithValue(name, value);
    }

    public sealed class SqlCeUpdatableRecord
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public object this[string name] { get => Values[name]; set => Values[name] = value; }
    }

    /// <summary>An updatable result set over one table; rows are added with Insert.</summary>
    public sealed class SqlCeResultSet : IDisposable
    {
        private readonly SqlCeConnection _connection;
        private readonly string _table;
        internal SqlCeResultSet(SqlCeConnection connection, string table) { _connection = connection; _table = table; }
        public SqlCeUpdatableRecord CreateRecord() => new SqlCeUpdatableRecord();
        public void Insert(SqlCeUpdatableRecord record)
        {
            var names = record.Values.Keys.ToList();
            using (var command = new SqliteCommand("INSERT INTO [" + _table + "] (" + string.Join(",", names.Select(n => "[" + n + "]")) + ") VALUES (" + string.Join(",", names.Select(n => "@" + n)) + ")", _connection.Inner))
            {
                foreach (var name in names) command.Parameters.AddWithValue("@" + name, record.Values[name]);
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Close does nothing in this stub; in SQL Server Compact it closes the result set.
        /// </summary>
        public void Close() { }
        public void Dispose() => Close();
    }

    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string _connectionString;
        public SqlCeEngine(string connectionString) { _connectionString = connectionString; }
        public void CreateDatabase()
        {
            string file = SqlCeConnection.FileOf(_connectionString);
            if (IO.File.Exists(file)) throw new SqlCeException("The database file already exists: " + file);
            SqliteConnection.CreateFile(file);
        }
        /// <summary>Rewrites the database file without its free pages.</summary>
        public void Compact(string connectionString)
        {
            // In SQL Server Compact the argument of Compact names a new destination database and
            // leaves the source file as it is, with null compacting in place. This stub vacuums
            // the database named by the argument in place, and uses this engine's database when
            // the argument is null.
            using (var connection = new SqlCeConnection(connectionString ?? _connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand("VACUUM", connection.Inner)) command.ExecuteNonQuery();
            }
        }
        public void Dispose() { }
    }

    public sealed class SqlCeException : DbException
    {
        /// <summary>
        /// This stub carries only a message; the exception in SQL Server Compact also carries an
        /// Errors collection and a NativeError number.
        /// </summary>
        public SqlCeException(string message) : base(message) { }
    }
}
