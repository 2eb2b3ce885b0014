/*
 * Acts as a client-side proxy for a database command whose real IDbCommand is held in a
 * CommandImplementation, looked up by objectId through ConnectionImplementation.GetObject. Each
 * public member sends its work through Toad64Client.Instance.Invoke with a delegate to a matching
 * private Actual... method. That method resolves the real command, takes the lock from LockObject
 * and performs the call. Results come back as plain values or as integer object IDs, which the
 * abstract CreateParameter and CreateReader turn into typed proxies. CommandText, CommandType,
 * UpdatedRowSource and CommandTimeout are mirrored in local fields, and setters update the remote
 * command before the local copy. A second group of members turns a reader's schema table into
 * FastColumn definitions and reads rows, optionally skipping binary values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db.ConnectionProxy.Implementation;
using Quest.FastData;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Quest.Toad.Db.ConnectionProxy
{
    /// <summary>
    /// Only objectId and _disposed are serialized, because every other field is marked
    /// NonSerialized. A deserialized copy therefore has _original false and no connection, text or
    /// parameters, but still refers to the same remote command by its ID.
    /// </summary>
    [Serializable]
    public abstract class ProxyConnectionCommand<TParameter> : IProxyConnectionCommand
        where TParameter : ProxyConnectionParameter
    {
        /// <summary>
        /// Snapshot of the real command's text, type and updated-row-source, built by
        /// ActualGetParameters and applied by AssignObjectParameters so that the local caches start
        /// out equal to the real command.
        /// </summary>
        [Serializable]
        private class CreateObjectParameters
        {
            public string CommandText;
            public CommandType CommandType;
            public UpdateRowSource UpdateRowSource;
            public CreateObjectParameters(CommandImplementation impl)
            {
                this.CommandText = impl.CommandText;
                this.CommandType = impl.CommandType;
                this.UpdateRowSource = impl.UpdatedRowSource;
            }
        }

        [NonSerialized()]
        private ProxyConnectionTransaction _transaction;
        /// <summary>
        /// Set only by the constructor. The finalizer checks it, so copies made by deserialization,
        /// where it stays false, do not run Dispose(false).
        /// </summary>
        [NonSerialized()]
        private bool _original;
        [NonSerialized()]
        private IProxyConnection _connection;
        [NonSerialized()]
        private string _commandText;
        [NonSerialized()]
        private ProxyConnectionParameterCollection<TParameter> _parameters;
        /// <summary>
        /// Key of the CommandImplementation in ConnectionImplementation's object table. A value of
        /// -1 means none is assigned, and Dispose then skips the remote call.
        /// </summary>
        private int objectId = -1;
        private bool _disposed;


        /// <summary>
        /// Resolves objectId on every call instead of holding a reference. The cast fails if the ID
        /// maps to another kind of object.
        /// </summary>
        private CommandImplementation GetCommand()
        {
            return (CommandImplementation)ConnectionImplementation.GetObject(this.objectId);
        }

        public abstract TParameter CreateParameter(int objId);

        protected abstract IDataReader CreateReader(int readerId);

        protected IDbCommand GetActualCommand()
        {
            return this.GetCommand().ActualCommand;
        }

        /// <summary>
        /// The remote command must already exist under objId. The constructor reads its text, type
        /// and updated-row-source in a single Invoke round trip to seed the local caches.
        /// convertParameter is handed to the parameter collection and may be null.
        /// </summary>
        protected ProxyConnectionCommand(int objId, IProxyConnection connection, Func<IDbDataParameter,TParameter> convertParameter = null)
        {
            this._original = true;
            this.objectId = objId;
            this._connection = connection;
            this._parameters = new ProxyConnectionParameterCollection<TParameter>(convertParameter);
            this.AssignObjectParameters((CreateObjectParameters)Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(this.ActualGetParameters),null));
        }

        private object ActualGetParameters()
        {
            CommandImplementation command = this.GetCommand();
            return new CreateObjectParameters(command);
        }

        private void AssignObjectParameters(CreateObjectParameters pars)
        {
            this._commandType = pars.CommandType;
            this._commandText = pars.CommandText;
            this._updateRowSource = pars.UpdateRowSource;
        }

        /// <summary>
        /// Only the first call does any work. The remote command is disposed only when disposing is
        /// true and an ID was assigned, so the finalizer path never reaches the remote side.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing && this.objectId >= 0)
                {
                    Toad64Client.Instance.Invoke(new System.Threading.ThreadStart(this.ActualDispose),null);
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ProxyConnectionCommand()
        {
            if (this._original)
                Dispose(false);
        }

        /// <summary>
        /// Runs through Invoke while _disposed is still false, because Dispose(bool) sets that flag
        /// only after Invoke returns. Any exception from the lookup or from disposal is swallowed.
        /// </summary>
        private void ActualDispose()
        {
            if (this._disposed)
                return;

            lock (LockObject)
            {
                try
                {
                    CommandImplementation command = GetCommand();
                    command.Dispose();
                }
                catch { }
            }
        }

        /// <summary>
        /// Prepares the real command, then rebuilds Parameters from the IDs it returns, so the
        /// local collection matches the parameters the real command holds after preparing. Existing
        /// local parameter proxies are dropped from the collection.
        /// </summary>
        public void Prepare()
        {
            int[] parameterIDs = (int[])Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(this.ActualPrepare),null);

            this.Parameters.Clear();
            for ( int i = 0 ; i < parameterIDs.Length ; ++i )
                this.Parameters.Add(CreateParameter(parameterIDs[i]));
        }

        private object ActualPrepare()
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.Prepare();
                // Called while this thread already holds the lock. Monitor locks are reentrant, so
                // the nested lock in ActualUpdateCommandParameters does not block.
                return this.ActualUpdateCommandParameters();
            }
        }


        public void Cancel()
        {
            Toad64Client.Instance.Invoke(new System.Threading.ThreadStart(this.ActualCancel),null);
        }

        /// <summary>
        /// Cancel has to work while another call, such as an execute, holds the command's lock. It
        /// waits up to 1000 ms for the lock. If that fails, it cancels without the lock, then
        /// blocks on the lock before calling PulseAll. If it gets the lock, it cancels and pulses,
        /// and releases the lock in finally.
        /// </summary>
        private void ActualCancel()
        {
            object lockobj = this.LockObject;
            if (!System.Threading.Monitor.TryEnter(lockobj, 1000))
            {
                CommandImplementation command = this.GetCommand();
                command.Cancel();

                lock (lockobj)
                {
                    System.Threading.Monitor.PulseAll(lockobj);
                }
            }
            else
            {
                try
                {
                    CommandImplementation command = this.GetCommand();
                    command.Cancel();
                    System.Threading.Monitor.PulseAll(lockobj);
                }
                finally
                {
                    System.Threading.Monitor.Exit(lockobj);
                }
            }
        }

        /// <summary>
        /// Creates the parameter on the real command and wraps the returned ID. The new parameter
        /// is not added to Parameters, so the caller must add it.
        /// </summary>
        public IDbDataParameter CreateParameter()
        {
            int objectID = (int)Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(this.ActualCreateParameter),null);
            return CreateParameter(objectID);
        }


        IDbDataParameter IProxyConnectionCommand.CreateParameter(int objId)
        {
            return CreateParameter(objId);
        }

        private object ActualCreateParameter()
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                ParameterImplementation param = (ParameterImplementation)command.CreateParameter();
                return param.ObjectId;
            }
        }

        /// <summary>
        /// Parameters travel as their object IDs. The real command applies them under its lock
        /// before executing, and its affected-row count is returned.
        /// </summary>
        public int ExecuteNonQuery()
        {
            return (int)Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualExecuteNonQuery),new object[] { ParameterArray() });
        }

        private object ActualExecuteNonQuery(object[] parameters)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.SetParameters(parameters);
                return command.ExecuteNonQuery();
            }
        }

        public IDataReader ExecuteReader()
        {
            // The argument pair is {behavior or null, parameter IDs}. A null behavior tells
            // ActualExecuteReader to use the overload without CommandBehavior.
            int readerID = (int)Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualExecuteReader), new object[] { new object[] { null, ParameterArray() } });
            return CreateReader(readerID);
        }

        /// <summary>
        /// Collects each local parameter's object ID in collection order, calling
        /// InvalidatedCachedValue on each as it goes, before the command runs. An empty collection
        /// yields an empty array.
        /// </summary>
        protected object[] ParameterArray()
        {
            var pars = new object[_parameters.Count];
            for (int i = 0; i < pars.Length; i++)
            {
                pars[i] = _parameters[i].ObjectID;
                _parameters[i].InvalidatedCachedValue();
            }
            return pars;
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            int readerID = (int)Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualExecuteReader), new object[] { new object[] { behavior,ParameterArray() } });
            return CreateReader(readerID);
        }

        /// <summary>
        /// Works like Prepare without the prepare step: it fetches IDs for the real command's
        /// current parameters and replaces the local collection with proxies for them.
        /// </summary>
        protected void UpdateCommandParameters()
        {
            int[] parameterIDs = (int[])Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(this.ActualUpdateCommandParameters),null);

            this.Parameters.Clear();
            for (int i = 0; i < parameterIDs.Length; ++i)
                this.Parameters.Add(CreateParameter(parameterIDs[i]));
        }

        /// <summary>
        /// Wraps each real parameter in a ParameterImplementation and returns the resulting IDs in
        /// the real collection's order.
        /// </summary>
        private object ActualUpdateCommandParameters()
        {
            lock (LockObject)
            {
                IDbCommand command = GetActualCommand();

                int[] parameterIDs = new int[command.Parameters.Count];

                int idx = 0;
                foreach (IDbDataParameter p in command.Parameters)
                {
                    ParameterImplementation param = new ParameterImplementation(p);
                    parameterIDs[idx++] = param.ObjectId;
                }

                return parameterIDs;
            }
        }

        /// <summary>
        /// Unlike the other members, this overload does not go through Invoke. It resolves and
        /// updates the real command directly on the calling thread under the command's lock.
        /// </summary>
        protected void UpdateCommandParameters(object[] parameters)
        {
            lock (LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.SetParameters(parameters);
            }
        }

        private object ActualExecuteReader(object[] parameters)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.SetParameters((object[])parameters[1]);
                ReaderImplementation reader;
                if (parameters[0] != null)
                    reader = (ReaderImplementation)command.ExecuteReader((CommandBehavior)parameters[0]);
                else
                    reader = (ReaderImplementation)command.ExecuteReader();
                // Links the reader implementation back to this proxy command before returning the
                // reader's ID.
                reader.ProcessInputCommand = this;
                return reader.ObjectId;
            }
        }

        /// <summary>
        /// Built on ExecuteReader. It returns column 0 of the first row, or null when no row comes
        /// back, and the reader is disposed in both cases.
        /// </summary>
        public object ExecuteScalar()
        {
            using (IDataReader reader = this.ExecuteReader())
            {
                if (reader.Read())
                    return reader.GetValue(0);
            }

            return null;
        }

        public System.Data.IDbConnection Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                // The value is stored locally only, and the real command is not re-pointed. A
                // value that is not an IProxyConnection fails the cast.
                this._connection = (IProxyConnection)value;
            }
        }

        public System.Data.IDbTransaction Transaction
        {
            get
            {
                return this._transaction;
            }
            set
            {
                // Uses reference comparison, so assigning the same transaction again makes no
                // remote call. A non-null value must be a ProxyConnectionTransaction, or the cast
                // fails.
                if ((object)this._transaction != (object)value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualSetTransaction),new object[] { new object[] { value } });
                    this._transaction = (ProxyConnectionTransaction)value;
                }
            }
        }

        private object ActualSetTransaction(object[] parameters)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                // Maps the proxy transaction to the real one through GetTransaction. A null value
                // clears the command's transaction.
                command.Transaction = parameters[0] == null ? null : ((ProxyConnectionTransaction)parameters[0]).GetTransaction();
            }
            return null;
        }

        public string CommandText
        {
            get
            {
                return _commandText;
            }
            set
            {
                // Compares strings by value, so unchanged text makes no round trip. The local
                // cache changes only after the remote set returns without throwing.
                if (value != this._commandText)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualSetCommandText),new object[] { new object[] { value } });
                    this._commandText = value;
                }
            }
        }

        private object ActualSetCommandText(object[] parameters)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.CommandText = (string)parameters[0];
            }
            return null;
        }

        /// <summary>
        /// int.MinValue marks the timeout as not yet fetched. For example, if the real command
        /// reports 30, the first get makes the remote call and later gets return 30 locally.
        /// Setting int.MinValue itself resets the cache, so the next get fetches again.
        /// </summary>
        [NonSerialized()]
        private int _commandTimeout = int.MinValue;
        public int CommandTimeout
        {
            get
            {
                if (_commandTimeout == int.MinValue)
                    return (this._commandTimeout = (int)Toad64Client.Instance.Invoke(new ProxyConnection.EmptyCallHandler(this.ActualGetCommandTimeout),null));
                else
                    return this._commandTimeout;
            }
            set
            {
                if (this._commandTimeout != value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualSetCommandTimeout),new object[] { new object[] { value } });
                    this._commandTimeout = value;
                }
            }
        }

        private object ActualSetCommandTimeout(object[] parameters)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.CommandTimeout = (int)parameters[0];
            }
            return null;
        }


        private object ActualGetCommandTimeout()
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                return command.CommandTimeout;
            }
        }

        /// <summary>
        /// Holds Text only until the constructor copies the real command's type.
        /// </summary>
        [NonSerialized()]
        private CommandType _commandType = CommandType.Text;
        public CommandType CommandType
        {
            get
            {
                return _commandType;
            }
            set
            {
                if (this._commandType != value)
                {
                    Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualSetCommandType), new object[] { new object[] { value } });
                    this._commandType = value;
                }
            }
        }

        private object ActualSetCommandType(object[] parameters)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.CommandType = (CommandType)parameters[0];
            }
            return null;
        }

        [NonSerialized()]
        private UpdateRowSource _updateRowSource = UpdateRowSource.Both;
        public UpdateRowSource UpdatedRowSource
        {
            get
            {
                return _updateRowSource;
            }
            set
            {
                // Unlike the other setters, this one has no equality check, so every assignment
                // makes a remote call.
                Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualUpdatedRowSource),new object[] { new object[] { value } });
                this._updateRowSource = value;
            }
        }

        private object ActualUpdatedRowSource(object[] parameters)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.UpdatedRowSource = (UpdateRowSource)parameters[0];
            }
            return null;
        }


        /// <summary>
        /// CallerMemberName fills in the calling member's name. A subclass getter of a property
        /// named X can call GetProperty(), and the real command's property X is read.
        /// </summary>
        protected virtual object GetProperty([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            return Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualGetProperty), new object[] { new object[] { name } });
        }

        private object ActualGetProperty(object[] pars)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                return command.GetProperty((string)pars[0]);
            }
        }

        /// <summary>
        /// Property setters pass only the value; the property's own name is the one set.
        /// </summary>
        protected void SetProperty(object value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            SetProperty(name, value);
        }

        /// <summary>
        /// Sends the name and value as one pair, which ActualSetProperty applies to the real
        /// command under its lock.
        /// </summary>
        protected virtual void SetProperty(string name, object value)
        {
            Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(this.ActualSetProperty),new object[] { new object[] { name, value } });
        }

        private object ActualSetProperty(object[] pars)
        {
            lock (this.LockObject)
            {
                CommandImplementation command = this.GetCommand();
                command.SetProperty((string)pars[0], pars[1]);
            }
            return null;
        }

        public ProxyConnectionParameterCollection<TParameter> Parameters
        {
            get
            {
                return this._parameters;
            }
        }

        /// <summary>
        /// Returns the same collection object as the typed Parameters property.
        /// </summary>
        IDataParameterCollection IDbCommand.Parameters
        {
            get
            {
	            return _parameters;
            }
        }

        public int ObjectID
        {
            get { return this.objectId; }
        }

        /// <summary>
        /// Locks are taken on the real IDbCommand, so every object handed this value, such as a
        /// command builder created from this command, serializes on one monitor. If the ID cannot
        /// be resolved, the proxy itself is used instead.
        /// </summary>
        public virtual object LockObject
        {
            get
            {
                try
                {
                    return this.GetCommand().ActualCommand;
                }
                catch
                {
                    return this;
                }
            }
        }


        /// <summary>
        /// Produces one FastColumn for each schema-table row that CreateTableColumn returns
        /// non-null, in schema order. When the reader has no schema table, it returns an empty
        /// array. Duplicate names are made unique in the first pass, and empty names get numbered
        /// placeholders in a second pass.
        /// </summary>
        public virtual FastColumn[] GetColumnDefinition(IDataReader reader, bool includeLobs)
        {
            List<FastColumn> columnDefinitions = new List<FastColumn>();

            System.Data.DataTable st = reader.GetSchemaTable();

            if (st == null)
                return new FastColumn[0];

            Hashtable duplicates = new Hashtable();

            // IsIdentity is optional in schema tables, so it is read only when present.
            // AllowDBNull and IsAutoIncrement are read unconditionally.
            bool hasIsIdentity = st.Columns.Contains("IsIdentity");

            int i = 0;

            foreach (System.Data.DataRow row in st.Rows)
            {
                // processing for each column
                FastColumn desc = this.CreateTableColumn(reader, row, i, includeLobs);
                if (desc != null)
                {
                    desc.ExtendedProperties.Add("DatabaseType", reader.GetDataTypeName(i));
                    if (!desc.ExtendedProperties.Contains("ColumnSize") && row.Table.Columns.Contains("ColumnSize"))
                        desc.ExtendedProperties.Add("ColumnSize", row["ColumnSize"]);
                    // i counts accepted columns only. It is the ordinal passed to
                    // CreateTableColumn and GetDataTypeName.
                    i++;
                    object val = null;
                    val = row["AllowDBNull"];
                    if (val != null && !(bool)val)
                        desc.AllowDBNull = false;
                    // A duplicate name gets the current count appended. The first ID is kept with
                    // count 1, the second becomes ID1 and the count for ID becomes 2, and a third
                    // becomes ID2. The loop rechecks the new name, so if ID1 already exists it
                    // becomes ID11. Empty names skip the check.
                    bool dupCheckDone = string.IsNullOrEmpty(desc.ColumnName);
                    while (!dupCheckDone)
                    {
                        if (!duplicates.Contains(desc.ColumnName))
                        {
                            duplicates[desc.ColumnName] = 1;
                            dupCheckDone = true;
                        }
                        
                        else
                        {
                            int next = (int)duplicates[desc.ColumnName];
                            duplicates[desc.ColumnName] = next + 1;
                            desc.ColumnName = desc.ColumnName + next.ToString(CultureInfo.CurrentCulture);
                            desc.ExtendedProperties["OriginalName"] = desc.ColumnName;
                        }
                    }

                    val = hasIsIdentity ? row["IsIdentity"] : null;
                    if (val != null && !(val is DBNull) && (bool)val)
                        desc.ExtendedProperties["IsIdentity"] = true;

                    // Columns that ReadDataColumn rejects are still returned, but they are marked
                    // ExcludeAdapterStates.Force.
                    if (!this.ReadDataColumn(desc, includeLobs))
                        desc.ExcludeAdapter = ExcludeAdapterStates.Force;

                    val = row["IsAutoIncrement"];
                    if (val != null && !(val is DBNull) && (bool)val)
                        desc.ExtendedProperties["IsAutoIncrement"] = true;

                    columnDefinitions.Add(desc);
                }
            }

            // No name columns
            int noNameNumber = 0;
            // Unnamed columns get [No name N], with N counting up and skipping any text already
            // used as a column name. For example, if a column is already called [No name 1], two
            // unnamed columns become [No name 2] and [No name 3].
            foreach (FastColumn column in columnDefinitions)
            {
                if (string.IsNullOrEmpty(column.ColumnName))
                {
                    noNameNumber++;
                    while (duplicates.Contains(string.Format("[No name {0}]", (noNameNumber).ToString(CultureInfo.CurrentCulture))))
                        noNameNumber++;


                    column.ColumnName = string.Format("[No name {0}]", (
                                                    noNameNumber).ToString(CultureInfo.CurrentCulture));
                }
            }

            return columnDefinitions.ToArray();
        }

        /// <summary>
        /// Static pattern used by CreateTableColumn to remove comment text from column names. The
        /// -- branch removes everything from the dashes to the end of the line, plus any whitespace
        /// after it.
        /// </summary>
        private static Regex _stripComment = new Regex("[\\n\\s]*(\\/\\*.*\\*\\\\/)|(--[^\\n]*\\n?)[\\n\\s]*", RegexOptions.Singleline);


        /// <summary>
        /// Binary (byte[]) columns are skipped unless includeLobs is set. Subclasses can override
        /// this test.
        /// </summary>
        protected virtual bool ReadDataColumn(FastColumn column, bool includeLobs)
        {
            if (includeLobs)
                return true;
            return column.DataType != typeof(byte[]);
        }

        /// <summary>
        /// Falls back to the raw name when stripping leaves nothing. For example, a name that is
        /// only a -- comment keeps its full text.
        /// </summary>
        protected virtual FastColumn CreateTableColumn(IDataReader actualReader, System.Data.DataRow row, int i, bool includeLobs)
        {
            string name = (string)row["ColumnName"];
            string stripped = _stripComment.Replace(name, "");

            return new FastColumn(stripped.Length > 0 ? stripped : name, (Type)row["DataType"]);
        }


        /// <summary>
        /// The result has one slot per column. With readLobs, GetValues copies every value.
        /// Otherwise each field is read by ordinal and byte[] columns are left null, so columns
        /// must line up with the reader's fields.
        /// </summary>
        public virtual object[] ReadRow(IDataReader reader, FastColumn[] columns, bool readLobs)
        {
            object[] res = new object[columns.Length];
            if (readLobs)
                reader.GetValues(res);
            else
            {
                for (int i = 0; i < reader.FieldCount; ++i)
                {
                    if (columns[i].DataType != typeof(byte[]))
                        res[i] = reader.GetValue(i);
                }
            }
            return res;
        }
    }
}
