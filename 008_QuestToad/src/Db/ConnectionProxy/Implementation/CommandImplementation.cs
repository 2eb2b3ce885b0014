/*
 * Wraps a provider IDbCommand for the connection proxy: each call forwards to the provider
 * command, while readers, parameters and transactions are exchanged as wrapper objects. Parameters
 * are not reached through the Parameters collection; callers create them with CreateParameter and
 * attach them by registry id through SetParameters. A cancellation flag records whether Cancel was
 * called since the most recent execution began. Construction registers the command in the shared
 * registry, and Dispose removes it again.
 */
using System;
using System.Data;
using System.Reflection;

namespace Quest.Toad.Db.ConnectionProxy.Implementation
{
    internal class CommandImplementation : IDbCommand, IDisposable, ITransferableObject
    {
        private readonly IDbCommand _actualCommand;
        private TransactionImplementation _transaction;
        private bool _cancelled;
        private bool _disposed;

        public ConnectionImplementation ConnectionImplementation { get; }

        public CommandImplementation(ConnectionImplementation connectionImplementation, IDbCommand command)
        {
            _actualCommand = command;
            ConnectionImplementation = connectionImplementation;
            Implementation.ConnectionImplementation.RegisterObject(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                _actualCommand.Dispose();

                Implementation.ConnectionImplementation.UnregisterObject(this);
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~CommandImplementation()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        public void Prepare()
        {
            _actualCommand.Prepare();
        }

        public void Cancel()
        {
            // The flag is set before forwarding, so Cancelled already reads true while the
            // provider call runs. Each Execute method resets it, so after a Cancel during one
            // execution the flag stays true only until the next execution starts.
            _cancelled = true;
            _actualCommand.Cancel();
        }

        public bool Cancelled => _cancelled;

        public IDbDataParameter CreateParameter()
        {
            // The new wrapper is registered but not attached to this command; it only takes part
            // once its ObjectId is passed to SetParameters.
            return new ParameterImplementation(_actualCommand.CreateParameter());
        }

        public int ExecuteNonQuery()
        {
            _cancelled = false;
            return _actualCommand.ExecuteNonQuery();
        }

        public IDataReader ExecuteReader()
        {
            _cancelled = false;
            // The provider reader is wrapped together with a reference back to this command.
            return new ReaderImplementation(this, _actualCommand.ExecuteReader());
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            _cancelled = false;
            return new ReaderImplementation(this, _actualCommand.ExecuteReader(behavior));

        }

        public object ExecuteScalar()
        {
            _cancelled = false;
            return _actualCommand.ExecuteScalar();
        }

        public IDbConnection Connection
        {
            // Returns the provider connection, not the ConnectionImplementation wrapper that
            // created this command.
            get { return _actualCommand.Connection; }
            set { _actualCommand.Connection = value; }
        }

        public IDbTransaction Transaction
        {
            get { return _transaction; }
            set
            {
                // Only TransactionImplementation values or null are accepted; any other
                // IDbTransaction throws InvalidCastException. Null also clears the provider
                // transaction, through the null-conditional.
                _transaction = (TransactionImplementation)value;
                _actualCommand.Transaction = _transaction?.ActualTransaction;
            }
        }

        public string CommandText
        {
            get { return _actualCommand.CommandText; }
            set { _actualCommand.CommandText = value; }
        }

        public int CommandTimeout
        {
            get { return _actualCommand.CommandTimeout; }
            set { _actualCommand.CommandTimeout = value; }
        }

        public CommandType CommandType
        {
            get { return _actualCommand.CommandType; }
            set { _actualCommand.CommandType = value; }
        }

        public IDataParameterCollection Parameters
        {
            // Parameter access goes through SetParameters instead.
            get { throw new NotSupportedException(); }
        }

        public IDbCommand ActualCommand => _actualCommand;

        public UpdateRowSource UpdatedRowSource
        {
            get { return _actualCommand.UpdatedRowSource; }
            set { _actualCommand.UpdatedRowSource = value; }
        }

        public object GetProperty(string fieldName)
        {
            PropertyInfo property = _actualCommand.GetType().GetProperty(fieldName);
            return property.GetValue(_actualCommand, null);
        }

        public void SetProperty(string fieldName, object value)
        {
            PropertyInfo property = _actualCommand.GetType().GetProperty(fieldName);
            property.SetValue(_actualCommand, value, null);
        }

        public int ObjectId { get; set; }

        public void SetParameters(object[] objects)
        {
            // The provider list is rebuilt from scratch, so it ends up holding exactly the array's
            // parameters in array order, and an empty array leaves none. Each element must be a
            // boxed int ObjectId of a registered ParameterImplementation: another boxed type
            // throws InvalidCastException, and an unknown id throws KeyNotFoundException from
            // GetObject. Example: ids {4, 7} yield the provider parameters of objects 4 and then
            // 7.
            _actualCommand.Parameters.Clear();
            foreach (var o in objects)
            {
                _actualCommand.Parameters.Add(((ParameterImplementation)ConnectionImplementation.GetObject((int)o)).ActualParameter);
            }

        }
    }
}
