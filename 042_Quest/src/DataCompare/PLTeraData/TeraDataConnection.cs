/*
 * Opens and uses Teradata sessions for the compare layer. Connect builds a TdConnection through
 * CreateConnection. That method first tries settings parsed from Parameters.OriginalMediatorXML
 * and otherwise builds a connection string from the plain Parameters values; both paths set
 * Teradata session mode. ExecuteQuery and ExecuteNonQuery reconnect on demand when the shared
 * m_idbConnection is missing or not open. GetDBsList, CreateDbCommand and the wrapped commands all
 * run on that one connection.
 */
using System;
using System.Collections.Generic;
using Quest.DataCompare.PL;
using System.Data;
using System.Data.Common;
using System.Xml;

using Teradata.Client.Provider;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataConnection : BaseConnection
    {

        public override string[] GetDBsList()
        {
            // The current database is captured first so the finally block can switch back to it
            // even when the catalog query throws. When it is null or empty, no switch is made.
            string strCurrentDB = Parameters.CurrentDB;
            try
            {
                string strQuery = "SELECT DatabaseName FROM DBC.DatabasesV ORDER BY DatabaseName";
                DataTable dbTable = ExecuteQuery(strQuery);
                string[] dbs = new string[dbTable.Rows.Count];
                for (int i = 0; i < dbTable.Rows.Count; i++)
                {
                    // Rows are copied in query order, so the array keeps the ORDER BY DatabaseName
                    // sorting.
                    dbs[i] = (string)dbTable.Rows[i]["DatabaseName"];
                }
                return dbs;
            }
            finally
            {
                if (!string.IsNullOrEmpty(strCurrentDB))
                {
                    this.ChangeDatabase(strCurrentDB);
                }
            }
        }

        /// <summary>
        /// The XML path takes priority. The plain Parameters values are used only when it returns
        /// null.
        /// </summary>
        internal TdConnection CreateConnection()
        {
            TdConnection odmdotConnection = CreateConnectionUsingTdConnectionStringBuilder();
            if (odmdotConnection != null)
            {
                return odmdotConnection;
            }

            TdConnectionStringBuilder cs = new TdConnectionStringBuilder();

            cs.ConnectionTimeout = this.Parameters.TimeOut;
            cs.Database = this.CurrentDB;
            cs.UserId = this.Parameters.Login;
            cs.DataSource = this.Parameters.DataSource;

            cs.Password = this.Parameters.Password;

            // Unlike the XML path, CharSet and Password are set here even when they are empty.
            cs.SessionCharacterSet = Parameters.CharSet;
            cs.SessionMode = "TERADATA";
            // set optional port, if present
            if (!string.IsNullOrEmpty(this.Parameters.Port))
            {
                // A non-numeric Port makes int.Parse throw FormatException, which propagates out
                // of Connect.
                cs.PortNumber = int.Parse(this.Parameters.Port);
            }

            string connectString = cs.ConnectionString;

            return new TdConnection(connectString);
        }

        private TdConnection CreateConnectionUsingTdConnectionStringBuilder()
        {
            string strConnectionInfo = this.Parameters.OriginalMediatorXML;

            if (!string.IsNullOrEmpty(strConnectionInfo))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external entities or DTDs.
                doc.XmlResolver = null;
                // Any exception from parsing the XML or building the string is swallowed and null
                // is returned, which sends CreateConnection to the fallback path.
                try
                {
                    doc.LoadXml(strConnectionInfo);

                    string strConnectString = ConnectString(doc, this.Parameters);
                    return new TdConnection(strConnectString);
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Starts from the same login, database, timeout, data source, password and port as the
        /// fallback path, then adds optional settings from the XML. Each XPath begins with "//", so
        /// the first matching element anywhere in the document is used.
        /// </summary>
        private string ConnectString(XmlDocument doc, ConnectParams param)
        {
            // Construct the connection string
            TdConnectionStringBuilder csb = new TdConnectionStringBuilder();

            csb.UserId = this.Parameters.Login;
            csb.Database = this.CurrentDB;
            csb.ConnectionTimeout = this.Parameters.TimeOut;
            csb.DataSource = this.Parameters.DataSource;
            csb.SessionMode = "TERADATA";
            
            if (!string.IsNullOrEmpty(this.Parameters.Password))
                csb.Password = this.Parameters.Password;

            // set optional port, if present
            if (!string.IsNullOrEmpty(this.Parameters.Port))
            {
                csb.PortNumber = int.Parse(this.Parameters.Port);
            }

            string result;
            // An empty value or the placeholder "<default>" (any case) leaves the provider's
            // session character set unset.
            if (TryGetElement(doc, "//SessionCharacterSet", out result) &&
                !string.IsNullOrEmpty(result) &&
                !result.Equals("<default>", StringComparison.InvariantCultureIgnoreCase))
            {
                csb.SessionCharacterSet = result;
            }
            // Applied whenever the element exists, even if its text is empty.
            if (TryGetElement(doc, "//AuthenticationString", out result))
            {
                csb.AuthenticationString = result;
            }
            if (TryGetElement(doc, "//AuthenticationMechanism", out result) &&
                !string.IsNullOrEmpty(result) &&
                !result.Equals("<Default>", StringComparison.InvariantCultureIgnoreCase))
            {
                csb.AuthenticationMechanism = result;
            }
            if (TryGetElement(doc, "//AccountString", out result) && !string.IsNullOrEmpty(result))
            {
                csb.AccountString = result;
            }
            bool boolResult;
            // bool.TryParse accepts only "true" or "false" (any case). Any other text leaves the
            // setting at its builder default.
            if (TryGetElement(doc, "//IntegratedSecurity", out result) && bool.TryParse(result, out boolResult))
            {
                csb.IntegratedSecurity = boolResult;
            }
            bool boolResult2;
            if (TryGetElement(doc, "//DataEncryption", out result) && bool.TryParse(result, out boolResult2))
            {
                csb.DataEncryption = boolResult2;
            }

            return csb.ConnectionString;
        }

        /// <summary>
        /// Returns true with the InnerText of the first matching node. On a null parent or no
        /// match, result is null and false is returned.
        /// </summary>
        private static bool TryGetElement(XmlNode parentNode, string xpath, out string result)
        {
            result = null;
            if (parentNode != null)
            {
                XmlNode node = parentNode.SelectSingleNode(xpath);
                if (node != null)
                {
                    result = node.InnerText;
                    return true;
                }
            }

            return false;
        }

        public override void Connect()
        {
            this.Disconnect();

            this.m_idbConnection = CreateConnection();
            // Open is not guarded, so a failed logon reaches the caller as an exception.
            this.m_idbConnection.Open();
        }

        public override DbCommand CreateDbCommand(string query, Quest.DataCompare.PL.ObjectWithColumns obj)
        {
            // The cast relies on Connect having stored a TdConnection in m_idbConnection. The
            // timeout comes from the base CommandTimeout setting.
            TeraDataCommandWrapper ioCommand = new TeraDataCommandWrapper(query, (TdConnection)m_idbConnection);

            ioCommand.CommandTimeout = base.CommandTimeout; 

            return ioCommand;
        }

        public override void ExecuteNonQuery(string sCommand, IDbTransaction tran)
        {
            // A missing or closed connection triggers a reconnect. If the connection is still not
            // open afterwards, ApplicationException "Not Connected" is thrown.
            if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
            {
                this.Connect();
                if (m_idbConnection != null && m_idbConnection.State != ConnectionState.Open)
                    throw new ApplicationException("Not Connected");
            }
            // Avoid Invalid character error on creation queries
            sCommand = sCommand.Replace("\r\n", "\n");
            TdCommand cmd = new TdCommand(sCommand, (TdConnection)this.m_idbConnection, (TdTransaction)tran);

            cmd.CommandTimeout = this.CommandTimeout;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (TdException)
            {
                // A TdException is swallowed whenever the command text contains "drop" anywhere,
                // in any case (e.g. DROP TABLE on a missing table). Otherwise it is rethrown.
                if (sCommand.IndexOf("drop", StringComparison.InvariantCultureIgnoreCase) < 0)
                    throw;
            }
        }

        public override DataTable ExecuteQuery(string sQuery, System.Collections.SortedList slParameters)
        {
            if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
            {
                this.Connect();
                if (m_idbConnection != null && m_idbConnection.State != ConnectionState.Open)
                    throw new ApplicationException("Not Connected");
            }

            TdCommand cmd = new TdCommand(sQuery, (TdConnection)this.m_idbConnection);

            cmd.CommandTimeout = this.CommandTimeout;

            // Each SortedList entry becomes a named parameter, with the key as the name and the
            // entry as the value, added in sorted key order.
            if (slParameters != null)
            {
                for (int nIndex = 0; nIndex < slParameters.Count; nIndex++)
                {
                    if ((string)slParameters.GetKey(nIndex) != null) // create parameter for each column compared
                        cmd.Parameters.Add((string)slParameters.GetKey(nIndex), slParameters.GetByIndex(nIndex));
                }
            }

            // Fill loads every result row into a new DataTable, which is returned even when it is
            // empty.
            TdDataAdapter da = new TdDataAdapter(cmd);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }
    }
} // namespace Quest.DataCompare.PLTeraData
