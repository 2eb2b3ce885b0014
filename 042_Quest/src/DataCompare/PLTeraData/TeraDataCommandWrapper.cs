/*
 * Adapts a Teradata TdCommand to the ADO.NET DbCommand base type, so
 * TeraDataConnection.CreateDbCommand can return a DbCommand bound to its open TdConnection. Text,
 * timeout, type, cancellation, parameter creation and scalar execution pass straight to the
 * wrapped TdCommand. Row reading goes through a TeraDataReaderWrapper built on that same command.
 */
using System;
using Quest.DataCompare.PL;
using System.Data;
using System.Data.Common;
using Quest.DataCompare.PL.Actions;

using Teradata.Client.Provider;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataCommandWrapper : DbCommand
    {
        TdCommand m_command;

        TdConnection m_connection;

        /// <summary>
        /// The TdCommand is created here and bound to the given connection for the life of this
        /// wrapper.
        /// </summary>
        public TeraDataCommandWrapper(string commandText, TdConnection connection)
        {
            m_connection = connection;
            m_command = new TdCommand(commandText, m_connection);          
        }

        /// <summary>
        /// Hands the wrapped TdCommand to TeraDataReaderWrapper, which does the reading. The
        /// behavior argument is not passed on.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            DbDataReader teraDataReader = new TeraDataReaderWrapper(m_command);

            return teraDataReader;
        }

        public override void Cancel()
        {
            m_command.Cancel();
        }

        public override string CommandText
        {
            get
            {
                return m_command.CommandText;
            }
            set
            {
                m_command.CommandText = value;
            }
        }

        /// <summary>
        /// Timeout, text and type are kept on the wrapped TdCommand itself, not on this object, so
        /// the reader wrapper sees the values set here.
        /// </summary>
        public override int CommandTimeout
        {
            get
            {
                return m_command.CommandTimeout;
            }
            set
            {
                m_command.CommandTimeout = value;
            }
        }

        public override CommandType CommandType
        {
            get
            {
                return m_command.CommandType;
            }
            set
            {
                m_command.CommandType = value;
            }
        }

        /// <summary>
        /// Parameters are created by the wrapped TdCommand, so they are Teradata provider
        /// parameters.
        /// </summary>
        protected override DbParameter CreateDbParameter()
        {
            return m_command.CreateParameter();
        }

        protected override DbConnection DbConnection
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get 
            { 
                throw new NotImplementedException(); 
            }
        }

        protected override DbTransaction DbTransaction
        {
            get
            {
                
                throw new NotImplementedException();
            }
            set
            {
                
                throw new NotImplementedException();
            }
        }

        public override bool DesignTimeVisible
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override int ExecuteNonQuery()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Runs the wrapped command and returns the first column of its first row.
        /// </summary>
        public override object ExecuteScalar()
        {
            return m_command.ExecuteScalar();
        }

        public override void Prepare()
        {
           throw new NotImplementedException();
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
