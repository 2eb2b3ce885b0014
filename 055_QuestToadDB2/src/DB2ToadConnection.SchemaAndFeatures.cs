namespace Quest.Toad.DB2 
{
  using System;
  using System.Runtime;
  using System.IO;
  using System.Text;
  using System.Threading;
  using System.Data;
  using System.Drawing;
  using System.Xml;
  using System.Collections;
  using System.Collections.Generic;
  using System.Windows.Forms;

  using DevExpress.Utils;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Repository;

  using IBM.Data.DB2;

  using Quest.FastData;
  using Quest.Toad.Db;
  using Quest.Toad.Editor;
  using Quest.Toad.Error;
  using Quest.Toad.Exceptions;
  using Quest.Toad.Gui.Confirmations;
  using Quest.Toad.Notification;
  using Quest.Toad.Security;
  using Quest.Toad.Shortcuts;
  using Quest.Toad.Util;
  using Quest.Toad.DB2Wrapper;
  using static Quest.Toad.DB2Wrapper.DB2CLPServer;
  using Quest.Toad.Plugin;
  using SqlDocument = Quest.Toad.Gui.SqlDocument;

  

  public sealed partial class DB2ToadConnection : Connection, IDB2ToadConnection
  {
    #region Methods

    /// <summary>
    /// Switches CURRENT SCHEMA for the given connection. Asking for the default schema goes through
    /// ResetSchema, so the default is restored with the platform-specific statement and not as a
    /// literal name.
    /// </summary>
    private void SetCurrentSchema(IDbConnection connection, string schema)
    {
      string stmt = string.Empty;

      // string.Compare is ordinal-culture and case-sensitive here, so a schema that differs from
      // m_DefaultSchema only in case is set explicitly and not reset. A null schema compares equal
      // to a null default.
      if (string.Compare(schema, m_DefaultSchema) == 0)
      {
        ResetSchema(connection);
        return;
      }
      else
        stmt = String.Format("SET CURRENT SCHEMA = {0}", DB2TrlParser.DoubleQuote(schema));

      // The schema is passed through DB2TrlParser.DoubleQuote, so it is set as a delimited
      // identifier and keeps its case.
      ExecuteSetStatement(connection, stmt);
    }

    /// <summary>
    /// If necessary change SQLID for a connection.
    /// </summary>
    /// <param name="connection">Connection to change the SQLID for.</param>
    /// <param name="sqlID">SQLID</param>
    private void SetCurrentSQLID(IDbConnection connection, string sqlID)
    {

      // Both tracking fields hold the upper-cased SQL ID. m_lastZosSQLIDChange is set before the
      // SET runs, so it still records the value if ExecuteSetStatement throws.
      m_lastZosSQLIDChange = sqlID.ToUpper();
      // The SQL ID is sent as a string literal. Upper-casing comes first, then embedded single
      // quotes are doubled, so a value like O'X becomes 'O''X'.
      string stmt = String.Format("SET CURRENT SQLID = '{0}'", sqlID.ToUpper().Replace("'", "''"));
      ExecuteSetStatement(connection, stmt);
      // The schema is moved to match the SQL ID. The upper-cased sqlID goes to
      // SetCurrentSchema, and that name is then double-quoted, so the schema matches the SQL ID.
      m_lastZosSchemaChange = sqlID.ToUpper();
      SetCurrentSchema(connection, sqlID.ToUpper());
    }

    /// <summary>
    /// Restores CURRENT SCHEMA. On z/OS it always uses SET CURRENT SCHEMA DEFAULT. Elsewhere it
    /// uses the remembered default schema, or falls back to USER when none was recorded.
    /// </summary>
    public void ResetSchema(IDbConnection connection)
    {
      string stmt;
      if(Type == "DB2ZOS")
        stmt = "SET CURRENT SCHEMA DEFAULT";
      else if(!string.IsNullOrEmpty(m_DefaultSchema))
        stmt = String.Format("SET CURRENT SCHEMA {0}", DB2TrlParser.DoubleQuote(m_DefaultSchema));
      else
        stmt = "SET CURRENT SCHEMA USER";
      ExecuteSetStatement(connection, stmt);
    }

    /// <summary>
    /// Reset SQLID for the given connection to what it was when it was opened. Should be used
    /// in pair with SetCurrent SQLID.
    /// </summary>
    /// <param name="connection">IDbConnection to reset SQLID for</param>
    public void ResetSQLID(IDbConnection connection)
    {
      // Only z/OS has an SQL ID to restore. With no recorded default SQL ID this does nothing.
      if (Type == "DB2ZOS" && !string.IsNullOrEmpty(m_DefaultSQLID))
      {
        // Embedded single quotes are doubled. Unlike SetCurrentSQLID, the stored default is not
        // upper-cased.
        string stmt = String.Format("SET CURRENT SQLID = '{0}'", m_DefaultSQLID.Replace("'", "''"));
        ExecuteSetStatement(connection, stmt);
      }
    }

    /// <summary>
    /// Get CURRENT SCHEMA special register for this connection.
    /// </summary>
    /// <param name="connection">IDbConnection to look up SCHEMA for.</param>
    /// <returns></returns>
    public override string CurrentSchema(IDbConnection connection)
    {
      // A null connection returns null without running a query.
      if (connection == null)
        return null;
      object syncObject = SyncObject(connection);
      // If another thread holds the connection's sync object, this returns null at once instead of
      // waiting. Callers must therefore treat null as "unknown", not as "no schema".
      if (!Monitor.TryEnter(syncObject))
      {
        return null;
      }
      try
      {
        using (IDbCommand cmd = connection.CreateCommand())
        {
          cmd.CommandText = "select current schema from sysibm.sysdummy1";
          // The query joins any transaction already open on the connection. Without this, the
          // provider would reject a command that has no transaction while one is pending.
          cmd.Transaction = GetExistingTransaction(connection) as IDbTransaction;
          using (IDataReader rd = cmd.ExecuteReader())
          {
            //  Added code to detect the IBM UDB 8.2 bug where even though there is a result set, Read() returns false.
            if (rd.Read())
            {
              // CHAR-typed register values come back padded with blanks, so trailing spaces are
              // trimmed.
              return rd.GetString(0).TrimEnd();
            }
            else
            {
              // So we know it's broken.  That's okay, it's a corner case we made the decision not
              // to support, but we won't crash when it happens anymore.
              return null;
            }
          }
        }
      }
      catch (Exception err)
      {
        // Only errors whose message contains 4700 are turned into a DatabaseException. Every other
        // failure is swallowed, and the method returns null.
        if(err.Message.Contains("4700"))
          throw new Quest.Toad.Exceptions.DatabaseException("Connecting to a subsystem running DB2 in compatibility mode is not supported");
      }
      finally
      {
        // Runs only on the path where TryEnter succeeded, so Exit is always paired with a
        // successful enter.
        Monitor.Exit(syncObject);
      }
      return null;
    }

#region CurrentSQLID methods
    /// <summary>
    /// Get CURRENT SQLID special register for this connection. 
    /// </summary>
    /// <param name="connection">IDbConnection to look up SQLID for.</param>
    /// <returns></returns>
    public string CurrentSqlid(IDbConnection connection)
    {
      // Using a background thread because of a defect in DB2 ADO .NET ODBC implementation when non-query
      // commands are issued in multithreaded environment.
      BackgroundCurrentSqlData threadData = new BackgroundCurrentSqlData() {dbConnection = connection};
      
      // The query runs on a separate thread, and its result is handed back through threadData.
      Thread t = Quest.Toad.Plugin.Plugin.CreateThread(CurrentSqlIdFetch);
      t.Start(threadData);
      // The wait is capped at 2500 ms. On timeout this returns null while the worker may still be
      // running. A late result written to threadData afterwards is ignored.
      if (t.Join(2500))
      {
        return threadData.sqlId;
      }
      else
      {
        return null;
      }
    }
    
    /// <summary>
    /// Working thread that attempts to read current SQLID special register
    /// </summary>
    /// <param name="data">BackgroundCurrentSqlData</param>
    private void CurrentSqlIdFetch(Object data)
    {
      // If the connection is null, or the lock is busy, or the query fails, sqlId is never set.
      // The caller then sees null.
      BackgroundCurrentSqlData backData = (BackgroundCurrentSqlData)data;
      if (backData.dbConnection == null)
      {
        return;
      }
      object syncObject = SyncObject(backData.dbConnection);
      if (Monitor.TryEnter(syncObject))
      {
        try
        {
          using (IDbCommand cmd = backData.dbConnection.CreateCommand())
          {
            cmd.CommandText = "select current sqlid from sysibm.sysdummy1";
            // As with the other register queries, this joins any pending transaction on the
            // connection.
            cmd.Transaction = GetExistingTransaction(backData.dbConnection) as IDbTransaction;
            using (IDataReader rd = cmd.ExecuteReader())
            {
              if (rd.Read())
              {
                backData.sqlId = rd.GetString(0).TrimEnd();
              }
              // else -- just return if nothing was read.
              return;
            }
          }
        }
        catch
        {
          return;
        }
        finally
        {
          Monitor.Exit(syncObject);
        }
      }
    }
#endregion

    /// <summary>
    /// Get CURRENT SERVER special register for this connection.
    /// </summary>
    /// <param name="connection">IDbConnection to look up SERVER for.</param>
    /// <returns></returns>
    private string CurrentServer(IDbConnection connection)
    {
      // Same non-blocking pattern as CurrentSchema, except that any error gives null. Callers
      // cannot tell a busy lock from a failure.
      object syncObject = SyncObject(connection);
      if (!Monitor.TryEnter(syncObject))
      {
        return null;
      }
      try
      {
        using (IDbCommand cmd = connection.CreateCommand())
        {
          cmd.CommandText = "select current server from sysibm.sysdummy1";
          cmd.Transaction = GetExistingTransaction(connection) as IDbTransaction;
          using (IDataReader rd = cmd.ExecuteReader()) 
          {
            if (rd.Read())
            {
              return rd.GetString(0).TrimEnd();
            }
            else
            {
              return null;
            }
          }  
        }
      }
      catch
      {
      }
      finally
      {
        Monitor.Exit(syncObject);
      }
      return null;
    }

    /// <summary>
    /// Get CURRENT DBPARTITIONNUM special register for this connection.
    /// </summary>
    /// <param name="connection">IDbConnection to look up the partition for.</param>
    /// <returns></returns>
    private string CurrentPartition(IDbConnection connection)
    {
      // Non-blocking like the other register reads. Any failure, including a non-integer value,
      // gives null.
      object syncObject = SyncObject(connection);
      if (!Monitor.TryEnter(syncObject))
      {
        return null;
      }
      try
      {
        using (IDbCommand cmd = connection.CreateCommand())
        {
          cmd.CommandText = "select current dbpartitionnum from sysibm.sysdummy1";
          cmd.Transaction = GetExistingTransaction(connection) as IDbTransaction;
          using (IDataReader rd = cmd.ExecuteReader())
          {
            if (rd.Read())
            {
              // DBPARTITIONNUM is read as an integer and returned as text, for example 0 becomes
              // "0".
              Int32 currPartn = rd.GetInt32(0);
              return currPartn.ToString();
            }
            else
            {
              return null;
            }
          }
        }

      }
      catch
      {
      }
      finally
      {
        Monitor.Exit(syncObject);
      } 
      return null;
    }

    /// <summary>
    /// Toad raised event to query current SqlID
    /// </summary>
    /// <param name="sender">ActionBarSqlId</param>
    /// <param name="args">Event argument (database)</param>
    private static void ActionBarSqlID_SqlIdQuery(object sender, ActionBarSqlID.SqlIdArgs args)
    {
      // SQL ID only exists on z/OS. For other types args.CurrentSqlID is left as it was.
      if ((args.Connection.Type == "DB2ZOS"))
      {
        args.CurrentSqlID = ((DB2ToadConnection)args.Connection).CurrentSqlid(args.DbConnection);
      }
    }

    /// <summary>
    /// Toad raised event to change the current SqlID
    /// </summary>
    /// <param name="sender">ActionBarSqlId</param>
    /// <param name="args">Event arguments (database)</param>
    private static void ActionBarSqlID_SqlIdChanged(object sender, ActionBarSqlID.SqlIdArgs args)
    {
      // Only z/OS connections act on the change. The new ID also becomes the current schema
      // through SetCurrentSQLID.
      if (args.Connection.Type == "DB2ZOS")
      {
        ((DB2ToadConnection)args.Connection).SetCurrentSQLID(args.DbConnection, args.CurrentSqlID);
      }
    }

    /// <summary>
    /// Get the CURRENT PATH special register for this connection.
    /// </summary>
    /// <param name="connection">IDbConnection to look up CURRENT PATH for.</param>
    /// <returns></returns>
    public string CurrentPath(IDbConnection connection)
    {
      try
      {
        // Unlike the other register reads, this uses the shared Query helper and takes no sync
        // lock of its own.
        using (ProxyDataReader rd = Query(connection, "select current path from sysibm.sysdummy1"))
        {
          if (rd.Read())
          {
            return rd.GetString(0).TrimEnd();
          }
          else
          {
            // So we know it's broken.  That's okay, it's a corner case we made the decision not
            // to support, but we won't crash when it happens anymore.
            return null;
          }
        }
      }
      catch (Exception err)
      {
        // As in CurrentSchema, only a 4700 error is surfaced. All other errors give null.
        if(err.Message.Contains("4700"))
          throw new Quest.Toad.Exceptions.DatabaseException("Connecting to a subsystem running DB2 in compatibility mode is not supported");
      }
      return null;
    }

    /// <summary>
    /// <para display="internal">boolean value denotiong if current connection has the SYSACCEL.SYSACCELERATEDTABLES table installed</para>
    /// </summary>
    public bool ZOSSysAccelTabExists()
    {
      // The result is worked out once per connection object and cached behind the feature's own
      // lock object. Later calls return the cached flag.
      if(Type != "DB2ZOS")
        return false;

      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.SysAccelTabExists])
      {

        if (DB2Checked[(int)Db2SpecialFeatureCheck.SysAccelTabExists])
        {
          return m_ZOSSysAccelTabExists;
        }



        IDbConnection conn = Db(ConnectionType.Query);
        // The pooled query connection is rolled back before use, so leftover work from an earlier
        // user does not affect the catalog check.
        RollbackConnection(conn);
        try
        {
          FastTable table = new FastTable();
          IFastDataAdapter adapter = Adapter(conn, strZOSSysAcceleratedTables, null);
          adapter.Fill(table);
          if (table.Rows.Count >= 1)
          {
            m_ZOSSysAccelTabExists = true;
          }
          else
          {
            m_ZOSSysAccelTabExists = false;
          }
        }
        catch (DB2Exception ex)
        {
          // A DB2Exception is reported, and any other exception is ignored. Either way the
          // previous value of m_ZOSSysAccelTabExists is kept and still marked as checked.
          NotificationManager.Exception(this, ex);
        }
        catch
        {
        }
        finally
        {
          Release(conn);
          // The check is marked done in finally, so a failed probe is not retried for this
          // connection.
          DB2Checked[(int)Db2SpecialFeatureCheck.SysAccelTabExists] = true;
        }
      }
      return m_ZOSSysAccelTabExists;
    }

    public override void CustomRepositoryItem(RepositoryItem item)
    {
      DB2ToadConnectionUtils.RepositoryEditors.CustomRepositoryItem(item);
    }

    public override RepositoryItem GetRepositoryItem(DataRow row, IDataParameter parameter, PersistentRepository repository)
    {
      RepositoryItem item = null;
      // Multi-parameter rows skip the DB2-specific editors and use the base editor.
      if (!IsMultiParam(row))
      {
        item = DB2ToadConnectionUtils.RepositoryEditors.GetRepositoryItem(this, parameter, repository);
      }
      // The base editor is used whenever the DB2 factory returns null.
      return item ?? base.GetRepositoryItem(row, parameter, repository);
    }

    public override RepositoryItem GetRepositoryItem(FastColumn column, PersistentRepository repository)
    {
      RepositoryItem item = DB2ToadConnectionUtils.RepositoryEditors.GetRepositoryItem(this, column, repository);
      return item ?? base.GetRepositoryItem(column, repository);
    }

    public DB2Explain DB2Explain
    {
      get { return db2Explain; }
    }

    /// <summary>
    /// Determine whether explain is available. When the plan tables still need to be
    /// installed, the install script is opened in a new SQL document.
    /// </summary>
    /// <returns></returns>
    private bool GetCanExplain()
    {
      // Returns false without probing when not connected.
      if (!Connected)
      {
        return false;
      }
      bool canExplain = false;
      string installSql = string.Empty;
      // When the plan tables are missing, a non-empty install script is opened in a new SQL
      // document. The result is still false, so the caller must retry after running it.
      if (!db2Explain.PlanTableNeedsToBeInstalled(out installSql))
      {
        canExplain = true;
      }
      else if (!string.IsNullOrEmpty(installSql))
      {
        SqlDocument.NewSqlDocument().ReceiveSql(installSql);
      }
      return canExplain;
    }

    public override bool CanExplain()
    {
      return GetCanExplain();
    }

    public override string ExplainPlanColDefs
    {
      get { return db2Explain.ExplainPlanColDefs; }
    }

    public override double TotalCost
    {
      get { return db2Explain.TotalCost; }
    }

    public override string ExplainPlanMetaData
    {
      get { return db2Explain.ExplainPlanMetaData; }
    }

    public override DataTable ExplainPlanDataSet
    {
      get { return db2Explain.RawDataTable; }
    }

    public override string ExplainPlan
    {
      get { return db2Explain.DataSetAsExplainXML; }
    }

    public override string GenerateExplainPlan(string aSql, string currentSchema, object[] parameters)
    {
      // Runs the explain and returns the plan as XML. The other explain properties read the state
      // this call leaves behind.
      db2Explain.Explain(aSql, currentSchema, parameters);
      return db2Explain.DataSetAsExplainXML;
    }

    /// <summary>
    /// Save the current explain plan together with the connection, statement and plan metadata.
    /// </summary>
    /// <param name="FileName">File to save to.</param>
    public override void SaveExplainPlan(string FileName)
    {
      XmlDocument doc = new XmlDocument();
      XmlElement root = doc.CreateElement("Save");
      doc.AppendChild(root);
      if (Global.CurrentConnection != null)
      {
        // Replacing InnerXml puts the connect options as the first children of Save, ahead of the
        // elements appended below. Those options come from the global current connection, not
        // necessarily from this one.
        doc.DocumentElement.InnerXml = Global.CurrentConnection.ConnectOptions.Xml;
      }

      XmlElement sqlElement = doc.CreateElement("Sql");
      root.AppendChild(sqlElement);
      // CDATA keeps the SQL text as written without escaping. The Sql, Provider, MetaData and
      // ColDefs elements are written in this fixed order.
      XmlCDataSection cdata = doc.CreateCDataSection(db2Explain.Sql);
      sqlElement.AppendChild(cdata);

      XmlElement providerElement = doc.CreateElement("Provider");
      root.AppendChild(providerElement);
      cdata = doc.CreateCDataSection(Type);
      providerElement.AppendChild(cdata);

      XmlElement metaDataElement = doc.CreateElement("MetaData");
      root.AppendChild(metaDataElement);
      cdata = doc.CreateCDataSection(ExplainPlanMetaData);
      metaDataElement.AppendChild(cdata);

      XmlElement colDefsElement = doc.CreateElement("ColDefs");
      root.AppendChild(colDefsElement);
      cdata = doc.CreateCDataSection(ExplainPlanColDefs);
      colDefsElement.AppendChild(cdata);

      XmlElement planElement = doc.CreateElement("XPLAN");
      XmlDocument planDoc = new XmlDocument();
      // Parsing the plan into a document first means malformed plan XML throws here, before
      // anything is saved.
      planDoc.InnerXml = db2Explain.DataSetAsExplainXML;
      planElement.InnerXml = planDoc.OuterXml;
      root.AppendChild(planElement);

      doc.Save(FileName);
    }

    public override void LoadExplainPlan(string plan)
    {
    }

    /// <summary>
    /// Turn explain error tracking on or off for a connection.
    /// </summary>
    /// <param name="mode">true to start tracking, false to stop.</param>
    /// <param name="connection">Connection to track.</param>
    /// <returns>The errors collected for the connection so far.</returns>
    public string SetExplainMode(bool mode, IDbConnection connection)
    {
      string errors = string.Empty;
      // Every read and write of connectionExplainErrors is under one lock, because connections may
      // toggle tracking from different threads.
      lock (connectionExplainErrors)
      {
        if (mode)
        {
          // Turning tracking on for a connection that is already tracked returns what it collected
          // so far and starts it again with an empty log.
          if (connectionExplainErrors.ContainsKey(connection))
          {
            errors = connectionExplainErrors[connection];
            connectionExplainErrors[connection] = string.Empty;
          }
          else
          {
            connectionExplainErrors.Add(connection, string.Empty);
          }
        }
        else if (connectionExplainErrors.ContainsKey(connection))
        {
          errors = connectionExplainErrors[connection];
          connectionExplainErrors.Remove(connection);
        }
      }
      return errors;
    }

    private bool CheckPackages()
    {
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.Packages])
      {
        if (!DB2Checked[(int)Db2SpecialFeatureCheck.Packages])
        {
          // The flag is set before the probe runs, so even a failing check is never repeated for
          // this connection.
          DB2Checked[(int)Db2SpecialFeatureCheck.Packages] = true;
          IDbConnection conn = Db(ConnectionType.Query);
          RollbackConnection(conn);
          try
          {
            // Loops over utilityBindFiles.Count but indexes utilityPackages as well, so both lists
            // must be the same length and in the same order.
            for(int i = 0; i < utilityBindFiles.Count; i++)
            {
              FastTable table = new FastTable();
              string query = string.Format("SELECT COUNT(*) FROM SYSCAT.PACKAGES WHERE PKGNAME LIKE '{0}'\r\n                  FOR FETCH ONLY WITH UR", utilityPackages[i]);
              IFastDataAdapter adapter = Adapter(conn, query);
              adapter.Fill(table);
              int pkgCnt = 0;
              if ( table.Rows.Count > 0 ) 
              {
                // Reads the count from the first row. If parsing fails, pkgCnt stays 0 and a bind
                // is attempted.
                int.TryParse( table.Rows[0].ToString(), out pkgCnt) ;
              }
              if ( pkgCnt <= 0)
              {
                // BIND '$(DB2PATH)\bnd\QDQAQU.bnd' SQLERROR CONTINUE BLOCKING ALL GRANT PUBLIC
                string stmt = "BIND '" + Environment.GetEnvironmentVariable("DB2PATH") + @"\bnd\" + utilityBindFiles[i] + ".bnd'";
                stmt += " SQLERROR CONTINUE BLOCKING ALL GRANT PUBLIC";
                try
                {
                  CheckDSD(stmt);
                  CommandExec.ExecCmd(GetConnectionCLPClient(conn), stmt, DB2CLPServer.Required.None, this.Database, this.Node, this.User, this.Password, CurrentSchema(conn));
                }
                catch (Exception e)
                {
                  // A bind failure for the first entry is skipped and the loop continues. Failures
                  // for any later entry are rethrown, which leaves db2PkgOK unset.
                  if(i != 0)
                  {
                    throw e;
                  }
                  continue;
                }
              }
            }
            // Set only when the loop ends without a rethrow.
            db2PkgOK = true;
          }
          finally
          {
            Release(conn);
          }
        }
      }
      return db2PkgOK;
    }

    /// <summary>
    /// Determine if the SYSPROC.ADMIN_CMD stored procedure is installed
    /// and that the current user has EXECUTE privileges on the SP.
    /// </summary>
    /// <returns></returns>
    public bool IsDB2AdminCmdSupported()
    {
      //This feature is LUW-specific only, so exit if we're on any other platform
      if (Type != LOG_MODULE)
      {
        // Runs only when Type equals LOG_MODULE. The query runs once per connection, and the flag
        // is marked checked before it runs, so an exception leaves it false for good.
        return false;
      }
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.DB2CmdProc])
      {
        if (!DB2Checked[(int)Db2SpecialFeatureCheck.DB2CmdProc])
        {
          DB2Checked[(int)Db2SpecialFeatureCheck.DB2CmdProc] = true;

          IDbConnection conn = Db(ConnectionType.Query);
          RollbackConnection(conn);
          try
          {
            FastTable table = new FastTable();
            IFastDataAdapter adapter = Adapter(conn, strAdminCmdQuery);
            adapter.Fill(table);

            if (table.Rows.Count >= 1)
            {
              db2AdminCmdInstalled = true;
            }
          }
          finally
          {
            Release(conn);
          }
        }
      }
      return db2AdminCmdInstalled;
    }

    /// <summary>
    /// Determine if there is an UDF that's invoking the z/OS DB2 command is installed on
    /// the currently set catalog and if the current user has EXECUTE privileges on it.
    /// </summary>
    /// <returns></returns>
    public bool IsDB2CmdSupported()
    {
      if (Type != "DB2ZOS")
      {
        return false;
      }
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.DB2Cmd])
      {
        // A non-null db2CmdSql means a usable statement was already found.
        if (db2CmdSql != null)
        {
          return true;     // Already checked
        }
        if (DB2Checked[(int)Db2SpecialFeatureCheck.DB2Cmd])
          return false;   // Already checked, not supported.
        DB2Checked[(int)Db2SpecialFeatureCheck.DB2Cmd] = true; // Mark checked
        string trl = string.Format("Z/OS DB2 command  - {0}", TypeTrlPath);
        // A registered SQL entry for this connection's TRL path takes priority over looking up the
        // UDF on the server.
        if (Quest.Toad.Db.Sql.Contains(typeof(DB2ToadConnection), trl))
        {
          db2CmdSql = Quest.Toad.Db.Sql.Get(typeof(DB2ToadConnection).FullName + "." + trl);
          return true;
        }
        // The highest-preference external name found is built into a new SQL definition and cached
        // in db2CmdSql.
        string externalName = LocateQuestUdf(this, "QCDB2CMD", DB2CmdUdfTable);
        if (!string.IsNullOrEmpty(externalName))
        {
          string sql = string.Format("SELECT RETCODE, REASCODE, TEXTLIN FROM TABLE (QUEST.{0}(?)) AS UDF", externalName);
          string description = string.Format("Z/OS DB2 command execution function for Connection {0}", TypeTrlPath);
          db2CmdSql = new Quest.Toad.Db.Sql(typeof(DB2ToadConnection), trl, description, sql, "DB2ZOS", "8.1");
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Check that the UDF issuing DB2 commands is available on the currently set catalog
    /// of the connection. When it is not, DatabaseException will be thrown with a message
    /// and an inner exception.
    /// </summary>
    public void CheckIsDB2CommandSupported()
    {
      if (!IsDB2CmdSupported())
      {
        DB2ZOSDB2CmdException e = new DB2ZOSDB2CmdException(NoZOSComponentsMsg, this);
        throw new Quest.Toad.Exceptions.DatabaseException(DB2CmdFailedMsg, this, e);
      }
    }

    /// <summary>
    /// Determine if there is an UDF that's invoking the z/OS "DSN" command is installed on
    /// the currently set catalog and if the current user has EXECUTE privileges on it.
    /// </summary>
    /// <returns></returns>
    public bool IsDB2DSNSupported()
    {
      if (Type != "DB2ZOS")
      {
        return false;
      }
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.DB2DSN])
      {
        if (db2DSNSql != null)
        {
          return true;     // Already checked
        }
        if (DB2Checked[(int)Db2SpecialFeatureCheck.DB2DSN])
          return false;   // Already checked, not supported.
        DB2Checked[(int)Db2SpecialFeatureCheck.DB2DSN] = true; // Mark checked
        string trl = string.Format("Z/OS DSN command  - {0}", TypeTrlPath);
        if (Quest.Toad.Db.Sql.Contains(typeof(DB2ToadConnection), trl))
        {
          db2DSNSql = Quest.Toad.Db.Sql.Get(typeof(DB2ToadConnection).FullName + "." + trl);
          return true;
        }
        // Same resolution order as IsDB2CmdSupported, but for the DSN command UDF.
        string externalName = LocateQuestUdf(this, "QPDSNCMD", DB2DSNUdfTable);
        {
          if (!string.IsNullOrEmpty(externalName))
          {
            string sql = string.Format("SELECT LINENUM, RETCDE, REASCDE, OUTPUTLINE FROM TABLE (QUEST.{0}(?)) AS UDF", externalName);
            string description = string.Format("Z/OS DSN command execution function for Connection {0}", TypeTrlPath);
            db2DSNSql = new Quest.Toad.Db.Sql(typeof(DB2ToadConnection), trl, description, sql, "DB2ZOS", "8.1");
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Check to see if the Dataset Template functionality is supported on
    /// the current server and, if so, that the current user has EXECUTE
    /// privileges on the UDF SYSIBMADM.DATASET_TEMPLATE_U.  This method is
    /// intended to be called by a method who knows how to surface the error.
    /// </summary>
    /// <returns></returns>
    public bool IsDatasetTemplateSupported()
    {
      if (Type != "DB2ZOS")
      {
        return false;
      }
      // Checked once per connection. The flag is set in finally, so an exception still counts as
      // checked, and it then propagates to the caller.
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.DSTR])
      {
        if (!DB2Checked[(int)Db2SpecialFeatureCheck.DSTR])
        {
          IDbConnection conn = Db(ConnectionType.Query);
          RollbackConnection(conn);
          try
          {
            FastTable table = new FastTable();
            IFastDataAdapter adapter = Adapter(conn, strDatasetTemplateQuery, null);
            adapter.Fill(table);
            if (table.Rows.Count >= 1)
            {
              db2DatasetTemplateSupported = true;
            }
          }
          finally
          {
            Release(conn);
            DB2Checked[(int)Db2SpecialFeatureCheck.DSTR] = true;
          }
        }
      }
      return db2DatasetTemplateSupported;
    }

    /// <summary>
    /// Check to see if the Dataset Template V9.1 functionality is supported on
    /// the current server and, if so, that the current user has EXECUTE
    /// privileges on the UDF SYSIBMADM.DATASET_TEMPLATE_EX.  This method is
    /// intended to be called by a method who knows how to surface the error.
    /// </summary>
    /// <returns></returns>
    public bool IsDatasetTemplate91Supported()
    {
      if (Type != "DB2ZOS")
      {
        return false;
      }
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.DSTR91])
      {
        // This is gated on the result, not on the DSTR91 checked flag, so an unsupported server is
        // probed again on every call.
        if (!db2DatasetTemplate91Supported)
        {
          IDbConnection conn = Db(ConnectionType.Query);
          RollbackConnection(conn);
          try
          {
            FastTable table = new FastTable();
            IFastDataAdapter adapter = Adapter(conn, strDatasetTemplate91Query, null);
            adapter.Fill(table);
            if (table.Rows.Count >= 1)
            {
              db2DatasetTemplate91Supported = true;
            }
          }
          finally
          {
            Release(conn);
            DB2Checked[(int)Db2SpecialFeatureCheck.DSTR91] = true;
          }
        }
      }
      return db2DatasetTemplate91Supported;
    }

    /// <summary>
    /// This method will check to see if the Dataset Template functionality and UDF is installed on
    /// the current server. If it is not and no data preserving method has been chosen yet, a warning
    /// is displayed.
    /// </summary>
    /// <returns>false if not supported, meaning the entire process should bail.  Otherwise returns true.</returns>
    public bool DatasetTemplateInstall(PreserveDataMethodEnum method)
    {
      if (!IsDatasetTemplateSupported())
      {
        // The warning is shown only while no preserve-data method has been chosen. The result is
        // false either way.
        if (method == PreserveDataMethodEnum.Unset)
        {
          ConfirmationForm.Show(Confirmations.Confirm_NoZOSTemplate,
                                ConfirmationButtons.OK,
                                SystemIcons.Warning,
                                Global.ApplicationTitle,
                                NoZOSTemplate_MustUseTempTablesMsg,
                                null, null, "Don't show this message again.");
        }

        return false;
      }
      return true;
    }

    /// <returns>A boolean indicating whether the current statement is allowed on the zOS server</returns>
    public bool IsGenericStatementSuportedZOS(string _stmt)
    {
      bool retValue = true;
      if (Type != "DB2ZOS")
      {
        return retValue;
      }
      // Probes support by executing the statement itself on a query connection. Any exception
      // means unsupported. The statement really runs, so it must have no side effects.
      IDbConnection conn = Db(ConnectionType.Query);
      RollbackConnection(conn);
      try
      {
        IBM.Data.DB2.DB2Command stmt = new IBM.Data.DB2.DB2Command(_stmt, (IBM.Data.DB2.DB2Connection)conn);
        IBM.Data.DB2.DB2DataReader reader = stmt.ExecuteReader();
        retValue = true;

        reader.Close();
      }
      catch 
      {
        retValue = false;
      }
      finally
      {
        Release(conn);
      }
      return retValue;
    }
    
    public String setZParmVCAT()
    {
      String retValue = String.Empty;
      if (Type != "DB2ZOS")
      {
        return retValue;
      }
      IDbConnection conn = Db(ConnectionType.Query);
      RollbackConnection(conn);
      try
      {
        FastTable table = new FastTable();
        IFastDataAdapter adapter = Adapter(conn, strZParmQuery, null);
        adapter.Fill(table);
        if (table.Rows.Count >= 1)
        {
          // The first row's ToString is returned. The method's value is empty on non-z/OS servers,
          // with no rows, or on a DB2Exception.
          retValue = table.Rows[0].ToString();

        }
      }
      catch (DB2Exception)
      {
        ConfirmationForm.Show(Confirmations.Confirm_ToadDBErrMsg,
                              ConfirmationButtons.OK,
                              Global.ApplicationTitle, NoZOSComponentsMsg);
        
      }
      finally
      {
        // A second rollback discards anything the query left open before the connection is
        // released.
        RollbackConnection(conn);
        Release(conn);
      }
      return retValue;
    }
    
    
    /// <summary>
    /// Look up the possible external names for the UDFs that expect RoutineParms=FULL, and
    /// return the one with the highest preference that also exists on this server.
    /// </summary>
    /// <param name="conn">Which Quest.Toad.DB.Connection to sniff</param>
    /// <param name="strExternalName">The base name of the external UDF.</param>
    /// <param name="validNames">Hashtable containing list of possible external names.  Lower number values are MORE preferred.</param>
    /// <returns></returns>
    private static string LocateQuestUdf(Quest.Toad.Db.Connection conn, string strExternalName, Hashtable validNames)
    {
      string currName;
      string result = string.Empty;
      // Scores start at 99, so only names mapped to a value below 99 can be chosen. A score of 0
      // ends the search early.
      int score = 99;         // LowGrade to be stored...
      int bestScore = 99;     // LowScore so far
      IDbConnection connection = conn.Db(ConnectionType.Query);  // this is technically correct as long as we don't rollback this connection.
      conn.RollbackConnection(connection);
      try
      {
        object[] stmtParms = new object[] { strExternalName };
        FastTable table = new FastTable();
        IFastDataAdapter adapter = conn.Adapter(connection, strUdfQuery, stmtParms);
        adapter.Fill(table);
        if (table.Rows.Count >= 1)
        {

          foreach (FastRow row in table.Rows)
          {
            // Catalog names are blank-padded, so the trailing blanks are trimmed before the
            // hashtable lookup.
            currName = row[0].ToString().TrimEnd();
            if (validNames.Contains(currName))
            {
              // validNames must map names to boxed int values. Any other value type makes this
              // cast throw.
              score = (int)validNames[currName];  // lower score is more desirable.
              if (score < bestScore)
              {
                result = currName;
                bestScore = score;
                if (bestScore == 0)
                {
                  break;        // optimization - the most preferred name has been found.
                }
              }
            }
          }
        }
      }
      finally
      {
        conn.Release(connection);
      }
      return result;

    }

    /// <summary>
    /// Check to see if Federated mode is supported on this connection and 
    /// if it is turned on
    /// </summary>
    /// <returns></returns>
    public bool IsDB2Federated()
    {
      if (Type != LOG_MODULE)
      {
        return false;
      }
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.Federated])
      {
        if (db2Federated)
        {
          return true;
        }
        if (DB2Checked[(int)Db2SpecialFeatureCheck.Federated])
        {
          return false;
        }
        
        DatabaseVersion version = DatabaseVersion();
        // The catalog query is tried only from version 8.7 up. Older servers, and query failures,
        // fall through to reading the FEDERATED config parameter.
        if (version.Major > 8 || (version.Major == 8 && version.Minor >= 7))
        {
          IDbConnection conn = Db(ConnectionType.Query);
          RollbackConnection(conn);
          try
          {
            using (IDbCommand cmd = conn.CreateCommand())
            {
              cmd.CommandText = strFederatedQuery;
              cmd.Transaction = GetExistingTransaction(conn) as IDbTransaction;

              using (IDataReader rd = cmd.ExecuteReader())
              {
                if (rd.Read())
                {
                  db2Federated = (rd.GetInt32(0) == 1);
                  // Marked checked only when a row was read, so a missing or failed result falls
                  // back to the config check.
                  DB2Checked[(int)Db2SpecialFeatureCheck.Federated] = true;
                }
              }
            }
          }
          catch
          {
          }
          finally
          {
            Release(conn);
          }
        }
        if (!DB2Checked[(int)Db2SpecialFeatureCheck.Federated])
        {
          // The config fallback runs at most once. Any failure in it leaves db2Federated false.
          DB2Checked[(int)Db2SpecialFeatureCheck.Federated] = true;
          try
          {
            DBParametersCollection parameters = new DBParametersCollection(base.ConnectOptions.Database,
                                                                           base.ConnectOptions.UserName,
                                                                           Encryption.Decrypt(base.ConnectOptions.Password),
                                                                           new int[] { version.Major, version.Minor, version.Build },
                                                                           new string[] { "FEDERATED" }, true, -1, -1
                                                                          );
            ConfigParameter param = parameters["FEDERATED"];
            // The parameter value is compared as text, so only exactly "1" counts as enabled.
            if (param.CurrentValue == "1")
            {
              db2Federated = true;
            }
          }
          catch
          {
          }
        }
      }
      return db2Federated;
    }
    public bool IsQMFInstalled()
    {
      if(Type != "DB2ZOS")
        return false;

      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.QMFInsT])
      {
        if (db2QMFInstalled)
        {
          return true;
        }
        if (DB2Checked[(int)Db2SpecialFeatureCheck.QMFInsT])
        {
          return false;
        }

        
          
        IDbConnection conn = Db(ConnectionType.Query);
        RollbackConnection(conn);
        try
        {
          FastTable table = new FastTable();
          IFastDataAdapter adapter = Adapter(conn, strQMFInstalledQuery, null);
          adapter.Fill(table);
          if (table.Rows.Count >= 1)
          {
            db2QMFInstalled = true;
          }
        }
        catch
        {
          
        }
        finally
        {
          Release(conn);
          // Marked checked in finally, so errors (which are swallowed) leave QMF reported as not
          // installed for this connection.
          DB2Checked[(int)Db2SpecialFeatureCheck.QMFInsT] = true;
        }
        
      }
      return db2QMFInstalled;
      
      

    }

    /// <summary>
    /// Check to see if IsPureScale is supported on this connection and 
    /// if it is turned on
    /// </summary>
    /// <returns></returns>
    public bool IsPureScale()
    {
      if (Type != LOG_MODULE)
      {
        return false;
      }
      lock (DB2CheckObjects[(int)Db2SpecialFeatureCheck.PureScale])
      {
        if (db2PureScale)
        {
          return true;
        }
        if (DB2Checked[(int)Db2SpecialFeatureCheck.PureScale])
        {
          return false;
        }

        DatabaseVersion version = base.Version;
        // Servers older than V98 are marked not pureScale without running a query.
        if (version < Constants.Versions.V98)
        {
          db2PureScale = false;
          DB2Checked[(int)Db2SpecialFeatureCheck.PureScale] = true;
        }
        else
        {
          IDbConnection conn = Db(ConnectionType.Query);
          RollbackConnection(conn);
          try
          {
            FastTable table = new FastTable();
            IFastDataAdapter adapter = Adapter(conn, strPureScaleQuery, null);
            adapter.Fill(table);
            if (table.Rows.Count >= 1)
            {
              db2PureScale = true;
            }
            else
            {
              db2PureScale = false;
            }
          }
          catch (DB2Exception ex)
          {
            db2PureScale = false;
            DB2Checked[(int)Db2SpecialFeatureCheck.PureScale] = true;
            // A DB2Exception is both logged and shown to the user, and the result is false. Other
            // exceptions are swallowed, and any earlier value stays in place.
            NotificationManager.Exception(this, ex); // otherwise we'll never see that this failed
            ConfirmationForm.Show(Confirmations.Confirm_ToadDBErrMsg,
                                  ConfirmationButtons.OK,
                                  Global.ApplicationTitle, CannotDeterminePureScaleMsg);
          }
          catch
          {
          }
          finally
          {
            Release(conn);
            DB2Checked[(int)Db2SpecialFeatureCheck.PureScale] = true;
          }
        }
        return db2PureScale;
      }
    }

    #endregion
  }
}
