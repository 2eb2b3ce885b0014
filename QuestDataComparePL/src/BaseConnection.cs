using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Quest.DataCompare.PL
{
    /// <summary>
    /// A back end's connection to its server: opens the provider's session from the parameters and
    /// runs the loader's queries and the synchronization statements on it.
    /// </summary>
    public abstract class BaseConnection : IDisposable
    {
        protected IDbConnection m_idbConnection;

        protected BaseConnection()
        {
            Parameters = new ConnectParams();
            CommandTimeout = 30;
        }

        public ConnectParams Parameters { get; set; }

        /// <summary>The provider's open session, or null before Connect.</summary>
        public IDbConnection Connection
        {
            get { return m_idbConnection; }
        }

        /// <summary>Seconds a statement may run.</summary>
        public int CommandTimeout { get; set; }

        /// <summary>The database the session works in.</summary>
        public string CurrentDB
        {
            get { return Parameters.CurrentDB; }
            set { Parameters.CurrentDB = value; }
        }

        public abstract void Connect();

        public virtual void Disconnect()
        {
            if (m_idbConnection != null)
            {
                m_idbConnection.Dispose();
                m_idbConnection = null;
            }
        }

        /// <summary>Makes the database current for the session (reconnecting into it when open).</summary>
        public virtual void ChangeDatabase(string database)
        {
            CurrentDB = database;
            if (m_idbConnection != null && m_idbConnection.State == ConnectionState.Open)
                m_idbConnection.ChangeDatabase(database);
        }

        public abstract string[] GetDBsList();

        public abstract DbCommand CreateDbCommand(string query, ObjectWithColumns obj);

        public abstract void ExecuteNonQuery(string sCommand, IDbTransaction tran);

        public void ExecuteNonQuery(string sCommand)
        {
            ExecuteNonQuery(sCommand, null);
        }

        public abstract DataTable ExecuteQuery(string sQuery, SortedList slParameters);

        public DataTable ExecuteQuery(string sQuery)
        {
            return ExecuteQuery(sQuery, null);
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
