/*
 * Wraps one SQL Server instance, described by its own copy of a connect-options mediator, for the
 * copy/move database wizard. It reads server facts, lists databases with their files, scripts
 * logins, switches xp_cmdshell, and creates, starts, polls and removes SQL Agent jobs. Most
 * members open a fresh connection with connectionOpen, run their commands and call connectionClose
 * in a finally block, so m_sqlConnection is replaced on each call and is null between calls.
 * m_version is set only by IsTestOK, which IsSQL2000 runs lazily, and most failures become false,
 * -1, int.MinValue, null or empty results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Data;
using Quest.Toad.ConnectionManager;
using Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.PL;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.Gui.Confirmations;
using System.Data.SqlTypes;
using System.Threading;
using System.Runtime.InteropServices;
using System.Data;
using Microsoft.SqlServer.Types;

namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    internal sealed class Server
    {
        /// <summary>
        /// Connection for the call in progress. connectionOpen always assigns a newly opened
        /// instance here and connectionClose sets it back to null, so no caller should keep a
        /// reference to it between calls.
        /// </summary>
        SqlConnection m_sqlConnection;
        /// <summary>
        /// Every connection string and every credential property is read from this mediator, which
        /// the options constructor sets to the result of Clone rather than to the caller's object.
        /// </summary>
        readonly SqlServerConnectMediator _connectOptions;
        /// <summary>
        /// Major version number taken from xp_msver by IsTestOK; 0 means unknown, either because no
        /// test has run yet or because the last test failed before parsing.
        /// </summary>
        private int m_version;

        /// <summary>
        /// Starts from a default mediator; ServerName, User and the other properties then return
        /// whatever that default holds.
        /// </summary>
        public Server()
        {
            _connectOptions = new SqlServerConnectMediator();
        }

        /// <summary>
        /// connectOptions must not be null, because Clone is called on it straight away.
        /// </summary>
        public Server(SqlServerConnectMediator connectOptions)
        {
            _connectOptions = (SqlServerConnectMediator)connectOptions.Clone();
        }

        public string ServerName
        {
            get { return _connectOptions.HostName; }
        }

        public string User
        {
            get { return _connectOptions.UserName; }
        }

        /// <summary>
        /// The stored value is passed through Encryption.Decrypt on every read;
        /// GetResultConnectionToSoursceServer hands the result to the DTS connection and to
        /// SaveToSQLServer.
        /// </summary>
        public string Password
        {
            get { return Encryption.Decrypt(_connectOptions.Password); }
        }

        public bool NTAuth
        {
            get { return _connectOptions.WindowsAuthentication; }
        }

        /// <summary>
        /// Returns true when a connection opens and the xp_msver query runs without throwing; any
        /// exception, including a failed Int32.Parse, gives false. The connection is closed in
        /// finally whether the test passes or not.
        /// </summary>
        public bool IsTestOK()
        {
            bool retval = false;
            // Reset first so that a failed test leaves Version at 0, which makes IsSQL2000 run
            // this test again on its next read.
            m_version = 0;
            try
            {
                if (connectionOpen())
                {
                    SqlCommand command = Connection.CreateCommand();
                    command.CommandText = "master..xp_msver 'ProductVersion'";
                    SqlDataAdapter sda = new SqlDataAdapter(command);
                    DataTable dt = new DataTable();
                    sda.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        // Only the text before the first dot is used: a Character_Value of
                        // "10.50.1600.1" splits into four parts and sets m_version to 10.
                        string[] version = dt.Rows[0]["Character_Value"].ToString().Split('.');
                        if (version.Length > 0)
                        {
                            m_version = Int32.Parse(version[0]);
                        }
                    }
                    // An empty result still counts as success; in that case m_version stays 0.
                    retval = true;
                }
            }
            catch {}
            finally
            {
                connectionClose();
            }
            return retval;
        }

        /// <summary>
        /// Returns true only when the run_value column of sp_configure for 'filestream access
        /// level' equals 2 on some row. A read error, a cast failure or a connection failure all
        /// give false.
        /// </summary>
        public bool IsFileStreamServer()
        {
            // Version is not refreshed here, so a Server whose IsTestOK has never run reports
            // Version 0 and gets false without any query being sent.
            if (Version < 10)
                return false;

            bool retval = false;
            try
            {
                if (connectionOpen())
                {
                    SqlCommand command = Connection.CreateCommand();
                    command.CommandText = "exec master..sp_configure 'filestream access level'";
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        int accesLevel = (int)reader["run_value"];
                        if (accesLevel == 2)
                            retval = true;
                    }
                }
            }
            catch { }
            finally
            {
                connectionClose();
            }
            return retval;
        }

        /// <summary>
        /// Creates an unopened connection when the field is null. Members call it right after
        /// connectionOpen, so they receive the instance that was just opened.
        /// </summary>
        public SqlConnection Connection
        {
            get { return m_sqlConnection ?? (m_sqlConnection = new SqlConnection(_connectOptions.GetConnectString())); }
        }

        /// <summary>
        /// Returns the first value of SERVERPROPERTY(N'MachineName'), or an empty string when the
        /// connection fails, the query throws or no row comes back. The return inside the loop
        /// still passes through the finally block, so the connection is closed.
        /// </summary>
        public string ComputerName
        {
            get
            {
                try
                {
                    if (connectionOpen())
                    {
                        SqlCommand selectCmd = Connection.CreateCommand();
                        selectCmd.CommandText = "USE master; SELECT SERVERPROPERTY(N'MachineName');";
                        SqlDataReader reader = selectCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            return reader[0].ToString();
                        }
                        reader.Close();
                    }
                }
                catch { }
                finally
                {
                    connectionClose();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// SERVERPROPERTY('InstanceName') is NULL for a default instance, and DBNull.ToString()
        /// gives an empty string, so a default instance and a failure both yield String.Empty.
        /// </summary>
        public string InstanceName
        {
            get
            {
                try
                {
                    if (connectionOpen())
                    {
                        SqlCommand selectCmd = Connection.CreateCommand();
                        selectCmd.CommandText = "USE master; SELECT SERVERPROPERTY ('InstanceName');";
                        SqlDataReader reader = selectCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            return reader[0].ToString();
                        }
                        reader.Close();
                    }
                }
                catch { }
                finally
                {
                    connectionClose();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Puts the machine name in place of local aliases, e.g. "(local)\INST" with machine HOST1
        /// gives "HOST1\INST", and ".\SQLEXPRESS" gives "HOST1\SQLEXPRESS". ComputerName is
        /// evaluated for the Replace argument even when no alias is present, so each read costs at
        /// least one round trip and a ".\" name costs two.
        /// </summary>
        public string TrueServerName
        {
            get
            {
                string result = ServerName.Replace("(local)", ComputerName);
                // Only a name that begins with ".\" gets the machine name in place of the dot.
                if (result.StartsWith(".\\"))
                {
                    // If ComputerName fails it returns an empty string, so ".\SQLEXPRESS" becomes
                    // "\SQLEXPRESS".
                    result = ComputerName + result.Substring(1);
                }
                return result;
            }
        }

        /// <summary>
        /// Stays 0 until IsTestOK has parsed a version; IsFileStreamServer, GetXpCmdshell and
        /// SetXpCmdshell read it as it stands.
        /// </summary>
        public int Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// Finds the default folder for data files in two stages. The first batch returns the
        /// registry value DefaultData or, when that is NULL, the folder of the startup parameter
        /// that begins with "-d". If that yields nothing usable, the folder of the first master
        /// file ending in "mdf" is used. The result is null when all of these fail.
        /// </summary>
        public string PathForDatabaseDataFiles
        {
            get
            {
                try
                {
                    if (connectionOpen())
                    {
                        SqlCommand command = Connection.CreateCommand();
                        // The batch reads SqlArg0, SqlArg1 and so on until one is missing. For
                        // "-dC:\Data\master.mdf", substring from position 3 leaves
                        // "C:\Data\master.mdf" (18 characters); the last backslash is the 11th
                        // character from the end, so 18 - 11 = 7 gives "C:\Data".
                        command.CommandText = String.Format("declare @SmoDefaultFile nvarchar(512)" + Environment.NewLine +
                                                            "exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\MSSQLServer\\MSSQLServer', N'DefaultData', @SmoDefaultFile OUTPUT" + Environment.NewLine +
                                                            "           " + Environment.NewLine +
                                                            "declare @Param nvarchar(256)" + Environment.NewLine +
                                                            "declare @Arg sysname" + Environment.NewLine +
                                                            "declare @MasterPath nvarchar(256)" + Environment.NewLine +
                                                            "declare @n int" + Environment.NewLine +
                                                            "" + Environment.NewLine +
                                                            "select @n=0" + Environment.NewLine +
                                                            "select @Param='temp'" + Environment.NewLine +
                                                            "while(not @Param is null)" + Environment.NewLine +
                                                            "begin" + Environment.NewLine +
                                                            "	select @Param=null" + Environment.NewLine +
                                                            "    select @Arg='SqlArg'+convert(nvarchar(256),@n)" + Environment.NewLine +
                                                            "" + Environment.NewLine +
                                                            "	exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\MSSQLServer\\MSSQLServer\\Parameters', @Arg, @Param OUTPUT" + Environment.NewLine +
                                                            "	if(@Param like '-d%')" + Environment.NewLine +
                                                            "		begin" + Environment.NewLine +
                                                            "			select @Param=substring(@Param, 3, 255)" + Environment.NewLine +
                                                            "			select @MasterPath=substring(@Param, 1, len(@Param) - charindex('\\', reverse(@Param)))" + Environment.NewLine +
                                                            "		end		" + Environment.NewLine +
                                                            "	select @n=@n+1" + Environment.NewLine +
                                                            "end		" + Environment.NewLine +
                                                            "SELECT" + Environment.NewLine +
                                                            "ISNULL(@SmoDefaultFile, @MasterPath) AS [DBPath]");
                        // Returns the first value whose trimmed, lower-cased text is not "null";
                        // otherwise the query below is tried on the same connection.
                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            if (reader[0].ToString().Trim().ToLower() != "null")
                            {
                                return reader[0].ToString();
                            }
                        }

                        command = Connection.CreateCommand();

                        // Falls back to master's own files. IsSQL2000 may first run IsTestOK when
                        // Version is still 0, and on that version dbo.sysfiles with its filename
                        // column takes the place of sys.database_files.
                        command.CommandText = "USE master; SELECT [physical_name] FROM sys.database_files;";
                        if (IsSQL2000)
                        {
                            command.CommandText = "USE master; SELECT [filename] FROM dbo.sysfiles;"; ;
                        }

                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // The extension test ignores case, so "C:\Data\MASTER.MDF" matches and
                            // Path.GetDirectoryName gives "C:\Data".
                            if (reader[0].ToString().ToLower().EndsWith("mdf"))
                                return Path.GetDirectoryName(reader[0].ToString());
                        }
                        reader.Close();
                    }
                }
                catch { }
                finally
                {
                    connectionClose();
                }
                return null;
            }
        }

        /// <summary>
        /// Same two-stage search as PathForDatabaseDataFiles, but it uses the DefaultLog registry
        /// value, the "-l" startup parameter and a master file ending in "ldf".
        /// </summary>
        public string PathForDatabaseLogFiles
        {
            get
            {
                try
                {
                    if (connectionOpen())
                    {
                        SqlCommand command = Connection.CreateCommand();
                        command.CommandText = String.Format("declare @SmoDefaultLog nvarchar(512)" + Environment.NewLine +
                                                            "exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\MSSQLServer\\MSSQLServer', N'DefaultLog', @SmoDefaultLog OUTPUT" + Environment.NewLine +
                                                            "" + Environment.NewLine +
                                                            "declare @Param nvarchar(256)" + Environment.NewLine +
                                                            "declare @Arg sysname" + Environment.NewLine +
                                                            "declare @LogPath nvarchar(256)" + Environment.NewLine +
                                                            "declare @n int" + Environment.NewLine +
                                                            "" + Environment.NewLine +
                                                            "select @n=0" + Environment.NewLine +
                                                            "select @Param='temp'" + Environment.NewLine +
                                                            "" + Environment.NewLine +
                                                            "while(not @Param is null)" + Environment.NewLine +
                                                            "begin" + Environment.NewLine +
                                                            "	select @Param=null" + Environment.NewLine +
                                                            "	select @Arg='SqlArg'+convert(nvarchar(256),@n)" + Environment.NewLine +
                                                            "" + Environment.NewLine +
                                                            "	exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\MSSQLServer\\MSSQLServer\\Parameters', @Arg, @Param OUTPUT" + Environment.NewLine +
                                                            "	if(@Param like '-l%')" + Environment.NewLine +
                                                            "		begin" + Environment.NewLine +
                                                            "			select @Param=substring(@Param, 3, 255)" + Environment.NewLine +
                                                            "			select @LogPath=substring(@Param, 1, len(@Param) - charindex('\\', reverse(@Param)))" + Environment.NewLine +
                                                            "		end" + Environment.NewLine +
                                                            "    		" + Environment.NewLine +
                                                            "	select @n=@n+1" + Environment.NewLine +
                                                            "end" + Environment.NewLine +
                                                            "    		" + Environment.NewLine +
                                                            "SELECT ISNULL(@SmoDefaultLog, @LogPath) AS [LogPath]");
                        // The first non-"null" value from the registry batch wins; after that only
                        // master's file list is consulted.
                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            if (reader[0].ToString().Trim().ToLower() != "null")
                            {
                                return reader[0].ToString();
                            }
                        }

                        command = Connection.CreateCommand();

                        command.CommandText = "USE master; SELECT [physical_name] FROM sys.database_files;";
                        if (IsSQL2000)
                        {
                            command.CommandText = "USE master; SELECT [filename] FROM dbo.sysfiles;"; ;
                        }

                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // For "C:\Logs\mastlog.ldf" this returns "C:\Logs"; null comes back
                            // when no file matches or an error is swallowed.
                            if (reader[0].ToString().ToLower().EndsWith("ldf"))
                                return Path.GetDirectoryName(reader[0].ToString());
                        }
                        reader.Close();
                    }
                }
                catch { }
                finally
                {
                    connectionClose();
                }
                return null;
            }
        }

        /// <summary>
        /// Picks the lowest suffix from 1 whose name "TestConnectionAgentJob_N" is not in
        /// msdb.dbo.sysjobs_view, re-reading the whole job list on each attempt. With _1 and _2
        /// already present, it settles on _3. The job is then registered through ServerAddJob,
        /// whose result is not checked, and the job object is returned.
        /// </summary>
        internal JobPropertiesCopyMoveDB getTestConnectionJob()
        {
            JobPropertiesCopyMoveDB job = new JobPropertiesCopyMoveDB();
            string ext = "TestConnectionAgentJob_{0}";
            ushort suffix = 0;
            bool newSuffix = true;
            try
            {
                // There is no catch here, so query errors reach the caller after the connection is
                // closed. If the connection cannot be opened, suffix stays 0 and the name ends in
                // "_0".
                if (connectionOpen())
                {
                    while (newSuffix)
                    {
                        suffix++;
                        newSuffix = false;
                        SqlCommand command = m_sqlConnection.CreateCommand();
                        command.CommandText = "select name from msdb.dbo.sysjobs_view";

                        SqlDataReader reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            if (reader.GetSqlString(0) == String.Format(ext, suffix))
                            {
                                newSuffix = true;
                            }
                        }
                        reader.Close();
                    }
                }
            }
            finally
            {
                connectionClose();
            }
            job.Name = String.Format(ext, suffix);

            ServerAddJob(job);
            return job;
        }

        /// <summary>
        /// Returns the names in msdb.dbo.sysdtspackages. It returns an empty array when the
        /// connection fails, and only the names read before the error when the query fails partway.
        /// </summary>
        public string[] GetPackages()
        {
            ArrayList resultList = new ArrayList();
            if (!connectionOpen())
            {
                return new string[0];
            }
            try
            {
                SqlCommand selectCmd = m_sqlConnection.CreateCommand();
                selectCmd.CommandText = "USE msdb; SELECT [name] FROM msdb.dbo.sysdtspackages;";

                SqlDataReader reader = selectCmd.ExecuteReader();
                while (reader.Read())
                {
                    resultList.Add(reader["name"].ToString());
                }
                reader.Close();
            }
            catch { }
            finally
            {
                connectionClose();
            }

            return (string[])resultList.ToArray(typeof(string));
        }

        /// <summary>
        /// Works in two passes over one connection. The first pass collects the databases whose
        /// IsSystem is false, with their status; the second runs a USE plus a file query for each
        /// one and attaches its files. Errors in the second pass are handled per database, so one
        /// unreadable database ends up with no files or only some of them while the rest carry on.
        /// When the connection fails, an empty collection is returned.
        /// </summary>
        public DatabaseCollection GetListDatabases(bool includeSystem)
        {
            DatabaseCollection ret = new DatabaseCollection();
            if (connectionOpen())
            {
                try
                {
                    SqlCommand command = Connection.CreateCommand();

                    // Status is 'STANDBY' when IsInStandBy casts to '1'; otherwise it is the text
                    // of DATABASEPROPERTYEX Status.
                    command.CommandText = "SELECT " +
                        " sd.name AS [Name], " +
                        " sd.dbid, " +
                        " CASE " +
                            " CAST(DATABASEPROPERTYEX(name, 'IsInStandBy') AS char(1)) " +
                            " WHEN '1' THEN 'STANDBY' " +
                            " ELSE  " +
                            " DATABASEPROPERTYEX(sd.name, 'Status') " +
                        " END  as [Status] FROM master..sysdatabases as sd ";
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        Database db = new Database(reader["Name"].ToString(), Convert.ToInt32(reader["dbid"]));

                        string StatusDB = reader["Status"].ToString();
                        // The six known statuses are replaced by localized text from
                        // Global.GetString; any other value, such as "STANDBY", is stored
                        // unchanged.
                        switch (StatusDB.ToUpper())
                        {
                            case "ONLINE":
                                db.Status = Global.GetString("ONLINE");
                                break;
                            case "OFFLINE":
                                db.Status = Global.GetString("OFFLINE");
                                break;
                            case "RESTORING":
                                db.Status = Global.GetString("RESTORING");
                                break;
                            case "RECOVERING":
                                db.Status = Global.GetString("RECOVERING");
                                break;
                            case "SUSPECT":
                                db.Status = Global.GetString("SUSPECT");
                                break;
                            case "EMERGENCY":
                                db.Status = Global.GetString("EMERGENCY");
                                break;
                            default:
                                db.Status = StatusDB;
                                break;
                        }
                        if (!db.IsSystem)
                        {
                            ret.Add(new DatabaseWrapper(db));
                        }
                    }
                    // The reader must be closed before the loop below, because the connection
                    // carries one open reader at a time and each iteration opens another.
                    reader.Close();

                    foreach (DatabaseWrapper database in ret)
                    {
                        command.CommandText = getUseStatement(database.DatabaseName);
                        // Both branches expose a column named filename: sp_helpfile has one, and
                        // the newer query aliases physical_name. The second column is type_desc,
                        // which the classification below reads by position.
                        if (IsSQL2000)
                            command.CommandText += String.Format("EXEC sp_helpfile;", database.DatabaseName.Replace(@"]", "]]"));
                        else
                            command.CommandText +="SELECT [physical_name] as [filename], [type_desc] FROM sys.database_files;";
                        try
                        {
                            reader = command.ExecuteReader();
                            while (reader.Read())
                            {
                                // A file defaults to Data. On the older path, a usage of "log
                                // only" makes it Log; otherwise type_desc "LOG" gives Log,
                                // "FILESTREAM" gives Filestream, and "ROWS" stays Data.
                                FileType type = FileType.Data;
                                if (IsSQL2000)
                                {
                                    if (reader["usage"].ToString() == @"log only")
                                    {
                                        type = FileType.Log;
                                    }
                                }
                                else
                                {
                                    if (reader[1].ToString().ToLower() == "log")
                                    {
                                        type = FileType.Log;
                                    }
                                    else
                                    {
                                        if (reader[1].ToString().ToLower() == "filestream")
                                        {
                                            type = FileType.Filestream;
                                        }
                                    }
                                }
                                DatabaseFile file = new DatabaseFile(reader["filename"].ToString(), type);
                                database.DatabaseFiles.Add(new DatabaseFileWrapper(file));
                            }
                            reader.Close();
                        }
                        catch
                        {
                            // When ExecuteReader itself throws, reader still refers to the
                            // previous, already closed reader, so it is closed only if it is still
                            // open; this keeps the next database's query runnable.
                            if(!reader.IsClosed)
                                reader.Close();
                        }
                    }
                }
                catch
                {
                
                }
                finally
                {
                    connectionClose();
                }
            }
            return ret;
        }

        /// <summary>
        /// Joins the scripts that each schedule builds for this job name into one batch and runs
        /// it. The result is true only when the whole batch succeeds. A job with no schedules
        /// leaves the command text empty, which makes ExecuteNonQuery throw, so the result is
        /// false.
        /// </summary>
        public bool JobAddSchedule(JobPropertiesCopyMoveDB job)
        {
            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                string script = String.Empty;
                foreach (SchedulePropertiesCopyMoveDB schedule in job.Schedules)
                {
                    script += schedule.GenerateScript(job.Name);
                }

                command.CommandText = script;

                try
                {
                    command.ExecuteNonQuery();
                    return true;
                }
                catch
                {
                
                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the start script that the job builds. The result is true when that script executes
        /// without error; a connection failure or any SQL error gives false.
        /// </summary>
        public bool StartJob(JobPropertiesCopyMoveDB job)
        {
            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = job.GenerateScriptStartJob();

                try
                {
                    command.ExecuteNonQuery();
                    return true;
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the stop script that the job builds; the result is true on success and false on a
        /// connection failure or SQL error.
        /// </summary>
        public bool StopJob(JobPropertiesCopyMoveDB job)
        {
            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = job.GenerateScriptStopJob();

                try
                {
                    command.ExecuteNonQuery();
                    return true;
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the add script that the job builds; getTestConnectionJob and ServerAddTestJob call
        /// this after choosing a free name.
        /// </summary>
        public bool ServerAddJob(JobPropertiesCopyMoveDB job)
        {
            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = job.GenerateScriptAddJob();

                try
                {
                    command.ExecuteNonQuery();

                    return true;
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same "TestConnectionAgentJob_N" name search as getTestConnectionJob, so the two
        /// share one numbering. Unlike that method it returns only whether ServerAddJob succeeded,
        /// not the job.
        /// </summary>
        public bool ServerAddTestJob()
        {
            JobPropertiesCopyMoveDB testJob = new JobPropertiesCopyMoveDB();
            string ext = "TestConnectionAgentJob_{0}";
            ushort suffix = 0;
            bool newSuffix = true;
            try
            {
                if (connectionOpen())
                {
                    while (newSuffix)
                    {
                        suffix++;
                        newSuffix = false;
                        SqlCommand command = m_sqlConnection.CreateCommand();
                        command.CommandText = "select name from  msdb.dbo.sysjobs_view";

                        SqlDataReader reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            if (reader.GetSqlString(0) == String.Format(ext, suffix))
                            {
                                newSuffix = true;
                            }
                        }
                        reader.Close();
                    }
                }
            }
            finally
            {
                connectionClose();
            }
            testJob.Name = String.Format(ext, suffix);

            return ServerAddJob(testJob);
        }

        /// <summary>
        /// Builds the remove script on the connection opened here, then stops the job first when
        /// GetCurrentRunStatusJob reports 1. Those nested calls open and close their own
        /// connections, replacing m_sqlConnection, while the command keeps the connection it was
        /// created on.
        /// </summary>
        public bool ServerRemoveJob(JobPropertiesCopyMoveDB job)
        {
            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = job.GenerateScriptRemoveJob();

                try
                {
                    if (GetCurrentRunStatusJob(job) == 1)
                    {
                        StopJob(job);
                    }

                    command.ExecuteNonQuery();

                    return true;
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }

        /// <summary>
        /// Asks xp_fileexist about a path on the server's side. It returns 2 for a directory, 1 for
        /// a file, 0 when neither exists, and -1 when the connection fails, the call throws or no
        /// row comes back. Only the first row is examined, because every branch breaks out of the
        /// loop.
        /// </summary>
        public int TestFileType(string path)
        {
            int returnValue = -1;
            if (!connectionOpen())
            {
                return returnValue;
            }
            try
            {
                SqlCommand sc = m_sqlConnection.CreateCommand();
                SqlDataAdapter sda = new SqlDataAdapter(sc);
                DataTable dt = new DataTable();
                // Single quotes are doubled inside the literal: C:\O'Brien is sent as
                // 'C:\O''Brien'. A null path is sent as an empty string.
                sc.CommandText = "master.dbo.xp_fileexist '" + (path ?? String.Empty).Replace("'", "''") + "'";
                dt.Clear();
                sda.Fill(dt);
                foreach (DataRow row in dt.Rows)
                {
                    int value = Convert.ToInt32(row["File Exists"]);
                    int dir = Convert.ToInt32(row["File is a Directory"]);
                    if (dir == 1)
                    {
                        returnValue = 2;
                        break;
                    }
                    if (value == 1)
                    {
                        returnValue = 1;
                        break;
                    }
                    returnValue = 0;
                    break;
                }
            }
            catch
            {
            }
            finally
            {
                connectionClose();
            }
            return returnValue;
        }

        /// <summary>
        /// Compares trimmed, lower-cased names, so " MyPkg" matches "mypkg". When GetPackages
        /// cannot connect it returns an empty array and the result is false. A null name throws on
        /// Trim.
        /// </summary>
        public bool TestPackageExists(string name)
        {
            string[] packages = GetPackages();
            foreach (String package in packages)
            {
                if (package.Trim().ToLower() == name.Trim().ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens a connection only when none is held. The other members still open their own
        /// connection on each call, replacing the one opened here.
        /// </summary>
        public void Connect()
        {
            if(m_sqlConnection == null)
                connectionOpen();
        }

        public void Disconnect()
        {
            if (m_sqlConnection != null)
                connectionClose();
        }

        /// <summary>
        /// Returns true without querying when Version is below 9, and that includes 0, the value
        /// before any IsTestOK. Otherwise the result is whether value_in_use for xp_cmdshell is
        /// nonzero; a failure gives false.
        /// </summary>
        public bool GetXpCmdshell()
        {
            if (Version < 9)
                return true;
            bool returnResult = false;

            if (!connectionOpen())
            {
                return returnResult;
            }
            try
            {
                SqlCommand sc = m_sqlConnection.CreateCommand();

                sc.CommandText =
                    @"SELECT value_in_use FROM master.sys.configurations WHERE name = 'xp_cmdshell'";
                returnResult = Convert.ToInt32(sc.ExecuteScalar()) != 0;
            }
            catch
            {

            }
            finally
            {
                connectionClose();
            }
            return returnResult;
        }

        /// <summary>
        /// Returns false without doing anything when Version is below 9. Otherwise it turns 'show
        /// advanced options' on if it was off, sets xp_cmdshell, and applies each change with
        /// RECONFIGURE. Then it turns the advanced option back off only when it had been off at the
        /// start. If any step throws, the later steps, including that restore, are skipped and the
        /// result is false.
        /// </summary>
        public bool SetXpCmdshell(bool value)
        {
            if (Version < 9)
            {
                return false;
            }

            bool returnResult = false;

            if (!connectionOpen())
            {
                return returnResult;
            }

            try
            {
                SqlCommand sc = m_sqlConnection.CreateCommand();

                sc.CommandText =
                    @"SELECT value_in_use FROM master.sys.configurations WHERE name = 'show advanced options'";
                var saoCurrentValue = Convert.ToInt32(sc.ExecuteScalar()) != 0;
                if (!saoCurrentValue)
                {
                    sc.CommandText = @"master.sys.sp_configure 'show advanced options', 1";
                    sc.ExecuteNonQuery();
                    sc.CommandText = @"RECONFIGURE";
                    sc.ExecuteNonQuery();
                }
                // This change is made only after the advanced option is confirmed on, because
                // sp_configure accepts xp_cmdshell only while advanced options are shown.
                sc.CommandText = @"master.sys.sp_configure 'xp_cmdshell', " + (value ? "1" : "0");
                sc.ExecuteNonQuery();
                sc.CommandText = @"RECONFIGURE";
                sc.ExecuteNonQuery();
                if (!saoCurrentValue)
                {
                    sc.CommandText = @"master.sys.sp_configure 'show advanced options', 0";
                    sc.ExecuteNonQuery();
                    sc.CommandText = @"RECONFIGURE";
                    sc.ExecuteNonQuery();
                }
                returnResult = true;
            }
            catch
            {
            }
            finally
            {
                connectionClose();
            }
            return returnResult;
        }

        public int CmdShell(string command)
        {
            int returnValue = -1;
            if (!connectionOpen())
            {
                return returnValue;
            }
            try
            {
                SqlCommand sc = m_sqlConnection.CreateCommand();
                SqlDataAdapter sda = new SqlDataAdapter(sc);
                DataTable dt = new DataTable();
                sc.CommandText = @"DECLARE @RETCODE int" + Environment.NewLine;
                // Quotes in the command are doubled, so echo 'x' becomes 'echo ''x''' inside the
                // EXEC. A null command is sent as an empty string.
                sc.CommandText += @"EXEC @RETCODE = master.dbo.xp_cmdshell '" + (command ?? String.Empty).Replace("'", "''") + @"', no_output" + Environment.NewLine;
                sc.CommandText += "SELECT @RETCODE";
                returnValue = Convert.ToInt32(sc.ExecuteScalar());
                   
            }
            catch
            {
            }
            finally
            {
                connectionClose();
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the proxy names in msdb.dbo.sysproxies, or an empty list when the connection
        /// fails. There is no catch, so query errors reach the caller after the connection has been
        /// closed.
        /// </summary>
        public List<string> GetListProxies()
        {
            List<string> retval = new List<string>();

            if (!connectionOpen())
            {
                return retval;
            }
            try
            {
                SqlCommand command = m_sqlConnection.CreateCommand();
                command.CommandText = "USE msdb; SELECT [name] FROM msdb.dbo.sysproxies;";

                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    retval.Add(reader["name"].ToString());
                }
                reader.Close();        
            }
            finally
            {
                connectionClose();
            }
            return retval;
        }

        /// <summary>
        /// Returns false if creating a DTS package, adding an ExecuteSQL task or reading its
        /// CustomTask throws; reading CustomTask is the step that fails when the task component is
        /// not available. Nothing is saved or sent to the server.
        /// </summary>
        public bool CheckDTSPackagesInstalled()
        {
            DTS.Task task = null;
            DTS.Package pkg = null;
            try
            {
                pkg = new DTS.Package();
                task = pkg.Tasks.New("DTSExecuteSQLTask");

                object o = task.CustomTask;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when constructing an SSIS runtime Package throws; the package is not used
        /// after that.
        /// </summary>
        public bool CheckSSISInstalled()
        {
            Microsoft.SqlServer.Dts.Runtime.Package package = null;
            try
            {
                package = new Microsoft.SqlServer.Dts.Runtime.Package();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that a DTS package can reach the source server. It builds a package with one
        /// SQLOLEDB connection to the source and one ExecuteSQL task running "USE [master]", then
        /// saves it on the target server. Next it creates a test job with a step that runs the
        /// package, starts the job, polls until it stops and reads the outcome. COM errors while
        /// building or saving are logged and rethrown. A non-COM failure when the task is created
        /// shows a message and returns false.
        /// </summary>
        public bool GetResultConnectionToSoursceServer(WizardParams options, bool useSSIS)
        {
            // ***** Create a Package
            DTS.Package package = null;
            try
            {
                package = new DTS.Package();
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, creating test DTS for target server.", exception.Message));
                throw;
            }
            package.AutoCommitTransaction = true;
            package.Name = String.Format("TestConnection_{0}", Guid.NewGuid());
            package.FailOnError = false;
            // ***** Create a connection for the DTS package

            DTS.Connection conn;
            try
            {
                conn = package.Connections.New("SQLOLEDB.1");
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, creating connection test DTS for target server.", exception.Message));
                throw;
            }

            // ID 1 ties this connection to the task, whose ConnectionID is set to the same value
            // below.
            conn.ID = 1;
            conn.Name = "SourceConnection";
            conn.DataSource = options.SourceServer.TrueServerName;
            // With Windows authentication no user or password is set; otherwise the source
            // server's decrypted credentials go into the connection.
            conn.UseTrustedConnection = options.SourceServer.NTAuth;
            if (!conn.UseTrustedConnection)
            {
                conn.UserID = options.SourceServer.User;
                conn.Password = options.SourceServer.Password;
            }
            try
            {
                package.Connections.Add(conn);
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, addition connection test DTS for target server.", exception.Message));
                throw;
            }
            Guid taskGUID = Guid.NewGuid();

            // ***** Create a task for the DTS package
            DTS.Task task = null;
            try
            {
                task = package.Tasks.New("DTSExecuteSQLTask");
            
                // Reading CustomTask makes a missing DTS component fail here. The general catch
                // below tells that case apart from COM errors, which are logged and rethrown.
                object o = task.CustomTask;
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, creating Task test DTS for target server.", exception.Message));
                throw;
            }
            catch
            {
                string message = "DTS Packages are not installed on this computer";
                ConfirmationForm.Show(Global.ApplicationTitle, message);
                return false;
            }

            task.Name = String.Format("bases_0");
            // ***** Create and populate an ExecuteSQLTask that we'll add to the package
            DTS.ExecuteSQLTask sqltask;
            try
            {
                // The as cast yields null rather than throwing when CustomTask is of another type.
                sqltask = (task.CustomTask as DTS.ExecuteSQLTask);
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, creating ExecuteSQLTask test DTS for target server.", exception.Message));
                throw;
            }
            sqltask.Name = String.Format("bases_0");
            sqltask.ConnectionID = 1;
            sqltask.SQLStatement = "USE [master]";

            // ***** Add the ExecuteSQLTask to the DTS package
            try
            {
                package.Tasks.Add(task);
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, addition ExecuteSQLTask test DTS for target server.", exception.Message));
                throw;
            }

            // ***** Create a step for the workflow
            DTS.Step step;
            try
            {
                step = package.Steps.New();
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, creating Step - test DTS for target server.", exception.Message));
                throw;
            }
            // The step runs the task it names, so TaskName must match the task's Name, "bases_0".
            step.TaskName = task.Name;
            step.Name = String.Format("StepBases_0");

            // ***** Add the step to the package workflow
            try
            {
                package.Steps.Add(step);
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, addition Step - test DTS for target server.", exception.Message));
                throw;
            }

            // ***** Save the package
            object ob;
            // SaveToSQLServer takes this argument by reference; its value is not read again
            // afterwards.
            ob = new object();
            try
            {
                package.SaveToSQLServer(options.TargetServer.ServerName, options.TargetServer.User,
                                        options.TargetServer.Password,
                                        options.TargetServer.NTAuth ? DTS.DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection : DTS.DTSSQLServerStorageFlags.DTSSQLStgFlag_Default, String.Empty, String.Empty, String.Empty, ref ob, true);
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                WriteToLog(String.Format("{0} ({1})", "Error, Save test DTS for target server.", exception.Message));
                throw;
            }

            // The job name is chosen and the job registered on the server this instance points to;
            // the step added next runs the package saved above.
            JobPropertiesCopyMoveDB job = getTestConnectionJob();

            // The success and failure actions end the job either way. failureStepID 0 is sent only
            // when the failure action is GoToStepID, which is not the case here.
            if (!CreateJobStepEx(job.Name, package.Name, options.JobProxyAccount, StepFinishAction.Success, StepFinishAction.Failure, 0, useSSIS))
            {
                return false;
            }

            try
            {
                object obj = new object();
                if (!StartJob(job))
                {
                    return false;
                }
                // After a one-second wait the status is polled every 300 ms. Polling ends when the
                // status equals 4, and the method returns false when the status query gives
                // int.MinValue.
                Thread.Sleep(1000);
                bool next = true;
                while (next)
                {
                    int runStatus = GetCurrentRunStatusJob(job);
                    if (runStatus == 4)
                    {
                        next = false;
                    }
                    else if (runStatus == int.MinValue)
                    {
                        return false;
                    }
                    else
                    {
                        Thread.Sleep(300);
                    }
                }
                // Only 0 counts as failure. GetLastRunOutcome returns int.MinValue when no
                // inspected row matched or the query failed, and that value lets the method return
                // true.
                int status = GetLastRunOutcome(job);
                if (status == 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs on every path through the try block, including the early returns, so the
                // test job is removed whether the run passed, failed or threw.
                ServerRemoveJob(job);
            }

            return true;
        }

        /// <summary>
        /// Chooses a free "TestAgentJob_N" name in the same way as getTestConnectionJob, creates
        /// the job with the test script, and reports whether StartJob succeeded. The job is removed
        /// in finally whether creating or starting it worked. An error in the name search is not
        /// caught and reaches the caller.
        /// </summary>
        public bool GetAgentActive()
        {
            string ext = "TestAgentJob_{0}";
            ushort suffix = 0;
            bool newSuffix = true;
            try
            {
                if (connectionOpen())
                {
                    while (newSuffix)
                    {
                        suffix++;
                        newSuffix = false;
                        SqlCommand command = m_sqlConnection.CreateCommand();
                        command.CommandText = "select name from msdb.dbo.sysjobs_view";

                        SqlDataReader reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            if (reader.GetSqlString(0) == String.Format(ext, suffix))
                            {
                                newSuffix = true;
                            }
                        }
                        reader.Close();
                    }
                }
            }
            finally
            {
                connectionClose();
            }

            bool job_result = false;
            JobPropertiesCopyMoveDB job = new JobPropertiesCopyMoveDB();
            job.Name = String.Format(ext, suffix);

            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = job.GenerateScriptTestJob();

                try
                {
                    command.ExecuteNonQuery();
                    // StartJob and ServerRemoveJob open and close their own connections, so
                    // m_sqlConnection is null by the time the finally block calls connectionClose.
                    job_result = StartJob(job);
                }
                catch
                { 
                    job_result = false;
                }
                finally
                {
                    ServerRemoveJob(job);

                    connectionClose();
                }
            }
            return job_result;
        }

        /// <summary>
        /// True when is_srvrolemember('sysadmin') returns 1, and false when it returns 0 or the
        /// connection fails. There is no catch, so a NULL result, which Convert.ToBoolean cannot
        /// turn into a bool, reaches the caller as an exception.
        /// </summary>
        public bool UsedCorrectLogin
        {
            get
            {
                bool retValue = false;
                try
                {
                    if (connectionOpen())
                    {
                        SqlCommand selectCmd = m_sqlConnection.CreateCommand();
                        selectCmd.CommandText = "USE master; select is_srvrolemember('sysadmin');";

                        SqlDataReader reader = selectCmd.ExecuteReader();
                        while (reader.Read())
                        {
                            retValue = Convert.ToBoolean(reader[0]);
                        }
                        reader.Close();
                    }
                }
                finally
                {
                    connectionClose();
                }
                return retValue;
            }
        }

        /// <summary>
        /// Two servers are equal when their TrueServerName values match, so every comparison
        /// queries both servers. A null argument reaches base.Equals, which returns false.
        /// </summary>
        public bool Equals(Server obj)
        {
            if (obj != null)
            {
                return obj.TrueServerName == TrueServerName;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any closing bracket, so "My]Db" becomes "USE
        /// [My]]Db];".
        /// </summary>
        private string getUseStatement(string name)
        {
            if (name.Contains(@"]"))
            {
                name = name.Replace(@"]", @"]]");
            }
            return String.Format(@"USE [{0}];", name);
        }

        /// <summary>
        /// Always creates a new connection from the mediator's connect string and assigns it to the
        /// field. If Open throws, the field is set to null and false is returned, which is why
        /// callers check the result before using Connection.
        /// </summary>
        private bool connectionOpen()
        {
            m_sqlConnection = new SqlConnection(_connectOptions.GetConnectString());
            try
            {
                m_sqlConnection.Open();
            }
            catch
            {
                m_sqlConnection = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing to a connection that is null or already closed, and returns true in that
        /// case. If Close throws, it returns false and leaves the field in place; otherwise it sets
        /// the field to null.
        /// </summary>
        private bool connectionClose()
        {
            if (m_sqlConnection != null && m_sqlConnection.State != ConnectionState.Closed)
            {
                try
                {
                    m_sqlConnection.Close();
                }
                catch
                {
                    return false;
                }
            }
            m_sqlConnection = null;
            return true;
        }

        /// <summary>
        /// Lists the server logins that map to users of the given database, joining on SID and
        /// leaving out SIDs 0x00 and 0x01. On the older version the join goes to the named
        /// database's dbo.sysusers; otherwise it goes to sys.database_principals after the USE. A
        /// row whose columns cannot be converted is skipped, and any other error gives the logins
        /// read so far.
        /// </summary>
        private List<Login> getLogins(string databaseName)
        {
            List<Login> ret = new List<Login>();
            
            try
            {
                if (connectionOpen())
                {
                    SqlCommand command = Connection.CreateCommand();

                    StringBuilder request = new StringBuilder();
                    request.Append(getUseStatement(databaseName));
                    request.AppendLine(@"SELECT [dblogins].[loginname], [dblogins].[isntuser], [dblogins].[isntgroup], [dblogins].[sid]");
                    if (IsSQL2000)
                    {
                        request.AppendLine(@"FROM master.dbo.syslogins AS [dblogins]");
                        request.AppendFormat(@"INNER JOIN  [{0}].dbo.sysusers AS [dbprin] ON", databaseName.Replace("]", "]]"));
                        request.AppendLine();
                    }
                    else
                    {
                        request.AppendLine(@"FROM master.sys.syslogins AS [dblogins]");
                        request.AppendFormat(@"INNER JOIN  sys.database_principals AS [dbprin] ON", databaseName);
                        request.AppendLine();
                    }
                    request.AppendLine(@"[dblogins].[sid] = [dbprin].[sid] WHERE");
                    request.AppendLine(@"[dblogins].[sid] != 0x00 AND");
                    request.AppendLine(@"[dblogins].[sid] != 0x01 AND");
                    request.AppendLine(@"[dblogins].[sid] != 'null';");
                    command.CommandText = request.ToString();
                    SqlDataReader reader = command.ExecuteReader();
                    Login login = null;
                    while (reader.Read())
                    {
                        try
                        {
                            string name = reader[0].ToString();
                            bool isNTUser = Convert.ToBoolean(reader[1]);
                            bool isNTGroup = Convert.ToBoolean(reader[2]);
                            // A NULL SID makes this cast throw, and the catch below then drops
                            // only that row.
                            byte[] sid = (byte[])reader[3];
                            login = new Login(name, isNTUser, isNTGroup, sid);
                            ret.Add(login);
                        }
                        catch
                        {

                        }
                    }
                    reader.Close();
                }
            }
            catch
            { }
            finally
            {
                connectionClose();
            }
            return ret;
        }

        /// <summary>
        /// Runs IsTestOK when the version is still 0, which costs one extra connection, and is true
        /// only for major version 8. While the test keeps failing, every read tries it again.
        /// </summary>
        private bool IsSQL2000
        {
            get
            {
                if (m_version == 0)
                {
                    bool ret = IsTestOK();
                }
                if (m_version == 8)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Scripts every login that getLogins finds for the database except "sa", whatever its
        /// case. When nothing was scripted it returns "USE master;", so callers always get a batch
        /// they can run.
        /// </summary>
        public string GenerateMoveLoginsScript(string database)
        {
            StringBuilder createLogins = new StringBuilder();

            List<Login> logins = getLogins(database);

            foreach (Login login in logins)
            {
                if (login.Name.ToLower() != "sa")
                {
                    scriptLogin(login, createLogins);
                }
            }

            if (createLogins.ToString() != null && createLogins.ToString().Trim() != String.Empty)
                return createLogins.ToString();
            else
                return @"USE master;";
        }

        /// <summary>
        /// Adds one batch per login. If no login of that name exists, it creates one. A SQL login
        /// gets a random 20-character password, CHECK_POLICY ON and the source SID, which keeps it
        /// tied to the database users that getLogins matched by SID. A Windows user or group is
        /// created FROM WINDOWS. If the CREATE fails, the login is disabled. The batch ends with
        /// the configured batch separator.
        /// </summary>
        private void scriptLogin(Login login, StringBuilder script)
        {
            // The name check uses a quoted literal with single quotes doubled, while the CREATE
            // and ALTER statements use a bracketed name with closing brackets doubled, e.g.
            // O'Neil]x gives N'O''Neil]x' and [O'Neil]]x].
            script.AppendFormat(@"IF NOT EXISTS (SELECT * FROM master.dbo.syslogins WHERE name = N'{0}')" + Environment.NewLine,
                login.Name.Replace("'", "''"));
            script.AppendFormat(@"BEGIN" + Environment.NewLine);
            if (!login.IsNTUser && !login.IsNTGroup)
            {
                script.AppendFormat(@"	CREATE LOGIN [{0}] WITH" + Environment.NewLine, login.Name.Replace("]", "]]"));
                script.AppendFormat(@"		PASSWORD = N'{0}'," + Environment.NewLine,
                    ToStringHelper.GetRandomString(20));
                script.AppendFormat(@"		CHECK_POLICY = ON," + Environment.NewLine);
                script.AppendFormat(@"		SID = {0}" + Environment.NewLine,
                    ToStringHelper.ToString(login.Sid));
            }
            else
            {
                script.AppendFormat(@"	CREATE LOGIN [{0}] FROM WINDOWS" + Environment.NewLine,
                    login.Name.Replace("]", "]]"));
            }
            script.AppendFormat(@"	IF @@ERROR != 0" + Environment.NewLine,
                login.Name.Replace("'", "''"));
            script.AppendFormat(@"		ALTER LOGIN [{0}] DISABLE" + Environment.NewLine,
                login.Name.Replace("]", "]]"));
            script.AppendFormat(@"END" + Environment.NewLine);      
            script.AppendFormat(SqlServerSettings.Instance.BatchSeparator + Environment.NewLine);
        }

        /// <summary>
        /// Appends the message and a blank line in UTF-8 to ExceptionTrace.log in the application
        /// data directory. The writer is closed in finally even when a write fails; an error
        /// opening the file reaches the caller.
        /// </summary>
        private void WriteToLog(string message)
        {
            StreamWriter sw = new StreamWriter(Path.Combine(Global.ApplicationDataDirectory, "ExceptionTrace.log"), true, Encoding.UTF8);
            try
            {
                sw.WriteLine(message);
                sw.WriteLine();
            }
            finally
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Returns the name unchanged when no job in msdb.dbo.sysjobs_view has it. Otherwise it
        /// appends "_" and a number and reads the list again, so a taken "Copy" becomes "Copy_N"
        /// and, if that is taken too, "Copy_N_N". An error is not caught and reaches the caller
        /// after the connection is closed.
        /// </summary>
        internal string GenerateJobName(string name)
        {
            bool isUnTaken = false;
            try
            {
                if (connectionOpen())
                {
                    while (!isUnTaken)
                    {
                        SqlCommand command = m_sqlConnection.CreateCommand();
                        command.CommandText = "select name from msdb.dbo.sysjobs_view";

                        SqlDataReader reader = command.ExecuteReader();
                        isUnTaken = true;
                        while (reader.Read())
                        {
                            if (reader.GetSqlString(0) == name)
                            {
                                isUnTaken = false;
                            }
                        }
                        reader.Close();
                        if (!isUnTaken)
                        {
                            name = String.Format("{0}_{1}", name, new Random(10).Next());
                        }
                    }
                }
            }
            finally
            {
                connectionClose();
            }
            return name;
        }

        /// <summary>
        /// Builds an sp_add_jobstep call for a CMDEXEC step that runs the package by name against
        /// this server. With useSSIS it runs dtexec, e.g. "dtexec.exe /sq Pkg /Ser HOST1 ...".
        /// Without it, it runs "dtsRun.exe /SHOST1 /NPkg /E". Each value passes through
        /// DuplicateQuotas before it goes into an N'...' literal.
        /// </summary>
        internal bool CreateJobStepEx(string jobName, string packageName, string proxyName, StepFinishAction successAction, StepFinishAction failureAction, int failureStepID, bool useSSIS)
        {
            StringBuilder commandBuilder = new StringBuilder();
            commandBuilder.Append("USE msdb;");
            commandBuilder.AppendFormat(@"EXEC sp_add_jobstep @job_name = N'{0}',", jobName.DuplicateQuotas());
            commandBuilder.AppendFormat(@"@step_name = N'{0}',", String.Format(@"Execute package {0}", packageName.DuplicateQuotas()));
            commandBuilder.Append("@subsystem = N'CMDEXEC',");
            commandBuilder.AppendFormat(@"@on_success_action = {0},", (int)successAction);
            commandBuilder.AppendFormat(@"@on_fail_action = {0},", (int)failureAction);
            // sp_add_jobstep gets a failure step id only when the failure action jumps to a step;
            // for any other action, failureStepID is left out.
            if (failureAction == StepFinishAction.GoToStepID)
            {
                commandBuilder.AppendFormat(@"@on_fail_step_id = {0},", failureStepID);
            }
            if (useSSIS)
            {
                commandBuilder.AppendFormat(@"@command = N'dtexec.exe /sq {1} /Ser {0} /MAXCONCURRENT 1 /CHECKPOINTING OFF '", TrueServerName.DuplicateQuotas(), packageName.DuplicateQuotas());
            }
            else
            {
                commandBuilder.AppendFormat(@"@command = N'dtsRun.exe /S{0} /N{1} /E'", TrueServerName.DuplicateQuotas(), packageName.DuplicateQuotas());
            }
            // Every earlier parameter ends with its own comma, but @command does not, so the proxy
            // branch adds a leading comma. The proxy is sent only when the server is not version 8
            // and the name is not empty. IsSQL2000 may run IsTestOK here before the step's own
            // connection is opened.
            if (!IsSQL2000 && proxyName != String.Empty)
            {
                commandBuilder.AppendFormat(@",@proxy_name = N'{0}';", proxyName.DuplicateQuotas());
            }
            else
            {
                commandBuilder.Append(";");
            }

            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = commandBuilder.ToString();

                try
                {
                    command.ExecuteNonQuery();

                    return true;
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a step in the SSIS subsystem whose command is cmdText and whose success exit code
        /// is 0, then runs it on a fresh connection. The result is true on success and false when
        /// the connection or the batch fails.
        /// </summary>
        internal bool CreateSSISJobStep(string jobName, string stepName, string cmdText, string proxyName, StepFinishAction successAction, StepFinishAction failureAction, int failureStepID)
        {
            StringBuilder commandBuilder = new StringBuilder();
            commandBuilder.Append("USE msdb;");
            commandBuilder.AppendFormat(@"EXEC sp_add_jobstep @job_name = N'{0}',", jobName.DuplicateQuotas());
            commandBuilder.AppendFormat(@"@step_name = N'{0}',", stepName.DuplicateQuotas());
            commandBuilder.Append(@"@cmdexec_success_code=0, @subsystem=N'SSIS',");
            commandBuilder.AppendFormat(@"@command = N'{0}'", cmdText.DuplicateQuotas());
            commandBuilder.Append(";");

            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = commandBuilder.ToString();

                try
                {
                    command.ExecuteNonQuery();
                    return true;
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }
        
        /// <summary>
        /// Builds the same CMDEXEC sp_add_jobstep call as CreateJobStepEx, but the step name and
        /// command text come from the caller rather than being derived from a package. The proxy
        /// rule and the failure-step rule are the same as there.
        /// </summary>
        internal bool CreateJobStep(string jobName, string stepName, string cmdText, string proxyName, StepFinishAction successAction, StepFinishAction failureAction, int failureStepID)
        {
            StringBuilder commandBuilder = new StringBuilder();
            commandBuilder.Append("USE msdb;");
            commandBuilder.AppendFormat(@"EXEC sp_add_jobstep @job_name = N'{0}',", jobName.DuplicateQuotas());
            commandBuilder.AppendFormat(@"@step_name = N'{0}',", stepName.DuplicateQuotas());
            commandBuilder.Append("@subsystem = N'CMDEXEC',");
            commandBuilder.AppendFormat(@"@on_success_action = {0},", (int)successAction);
            commandBuilder.AppendFormat(@"@on_fail_action = {0},", (int)failureAction);
            if (failureAction == StepFinishAction.GoToStepID)
            {
                commandBuilder.AppendFormat(@"@on_fail_step_id = {0},", failureStepID);
            }
            commandBuilder.AppendFormat(@"@command = N'{0}'", cmdText.DuplicateQuotas());
            if (!IsSQL2000 && proxyName != String.Empty)
            {
                commandBuilder.AppendFormat(@",@proxy_name = N'{0}';", proxyName.DuplicateQuotas());
            }
            else
            {
                commandBuilder.Append(";");
            }

            if (connectionOpen())
            {
                SqlCommand command = Connection.CreateCommand();

                command.CommandText = commandBuilder.ToString();

                try
                {
                    command.ExecuteNonQuery();

                    return true;
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return false;
        }

        /// <summary>
        /// Appends a random number from 0 to 99 on each round and stops when db_id finds no such
        /// database, so the name grows, e.g. "Copy" to "Copy42" and then "Copy4217". On a
        /// connection failure or an error it returns the name wrapped in double underscores, e.g.
        /// "__Copy__" when no round ran.
        /// </summary>
        internal string GenerateDatabaseName(string baseName)
        {
            try
            {
                if (connectionOpen())
                {
                    while (true)
                    {
                        baseName += new Random().Next(100).ToString();
                        SqlCommand command = Connection.CreateCommand();

                        command.CommandText = "USE master; SELECT db_id(@name);";
                        // The name is sent as a parameter, so it needs no quoting of its own.
                        command.Parameters.AddWithValue("@name", baseName);
                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // db_id gives NULL for an unknown name, and DBNull.ToString() is an
                            // empty string, so an empty value means the name is free.
                            if (reader[0].ToString() == string.Empty)
                            {
                                return baseName;
                            }
                        }
                        reader.Close();
                    }
                }
            }
            catch
            { }
            finally
            {
                connectionClose();
            }
            return String.Format("__{0}__", baseName);             
        }

        /// <summary>
        /// Runs the job's outcome script and reads column 17 as an int. It returns 0 when any
        /// inspected row holds 0 or 5. Otherwise it returns int.MinValue, which is also what a
        /// connection failure or an error produces.
        /// </summary>
        internal int GetLastRunOutcome(JobPropertiesCopyMoveDB job)
        {
            int result = int.MinValue;
            if (connectionOpen())
            {
                try
                {
                    SqlCommand command = Connection.CreateCommand();

                    command.CommandText = job.GenerateScriptLastRunOutcome();
                    DataTable dt = new DataTable();
                    SqlDataAdapter sda = new SqlDataAdapter(command);
                    sda.Fill(dt);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A single row is always inspected; with several rows every row except the
                        // last is inspected, so with 3 rows only rows 0 and 1 are checked.
                        if (dt.Rows.Count == 1 || (dt.Rows.Count != 1 && i != dt.Rows.Count -1))
                        {
                            if ((int)dt.Rows[i][17] == 0 || (int)dt.Rows[i][17] == 5)
                            {
                                return 0;
                            }
                        }
                    }
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the job's status script and keeps column 25 from the last row read. It returns
        /// int.MinValue when there are no rows, the connection fails or reading throws, for example
        /// on a column that is not an int.
        /// </summary>
        internal int GetCurrentRunStatusJob(JobPropertiesCopyMoveDB job)
        {
            int result = int.MinValue;
            if (connectionOpen())
            {
                try
                {
                    SqlCommand command = Connection.CreateCommand();

                    command.CommandText = job.GenerateScriptGetStatusJob();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        result = reader.GetInt32(25);
                    }
                    reader.Close();
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the third column of each row returned by the job's history script, in order. A
        /// NULL value becomes the text "Null" through SqlString.ToString(). On an error the list
        /// holds the rows read before it.
        /// </summary>
        internal List<string> GetQueryResults(JobPropertiesCopyMoveDB job)
        {
            List<string> result = new List<string>();
            if (connectionOpen())
            {
                try
                {
                    SqlCommand command = Connection.CreateCommand();

                    command.CommandText = job.GenerateScriptJobHistory();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        result.Add(reader.GetSqlString(2).ToString());
                    }
                    reader.Close();
                }
                catch
                {

                }
                finally
                {
                    connectionClose();
                }
            }
            return result;
        }
    }
}
