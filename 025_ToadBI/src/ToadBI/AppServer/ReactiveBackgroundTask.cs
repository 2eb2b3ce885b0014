/*
 * Forwards new hub audit log entries to the Reactive telemetry service hourly, starting at
 * construction, while the usage-statistics opt-in is true. Each pass reads unsent entries newer
 * than the last successful pass and sends each as a feature, click-stream or exception event, or
 * ignores it. It then marks handled rows as sent through a stored procedure and records the pass
 * start time in reactive.info in the data folder. New mapping databases are reported with the data
 * source type read from their stored XML configuration. A pass that throws leaves the stored time
 * unchanged, so its window is queried again next pass.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using log4net;
using MySql.Data.MySqlClient;
using Quest.Reactive;
using RALLEREXService.DBConnector;

namespace ToadBI.AppServer
{
    internal class ReactiveBackgroundTask : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used for the period only; 1000 × 3600 = 3600000 ms, while the due time below is 0.
        /// </summary>
        private static readonly int Period = 1000 * 3600; // 1 hour
        private static readonly string LAST_CHECKED_OPTION = @"LastChecked=";
        /// <summary>
        /// Guards reads and writes of reactive.info.
        /// </summary>
        private object syncRoot;
        private DateTime lastChecked;
        private Timer timer;

        public ReactiveBackgroundTask()
        {
            syncRoot = new object();
            // Loaded before the timer starts, because with a due time of 0 the first tick can run
            // at once and it reads this field.
            lastChecked = ReadLastChecked();
            timer = new Timer(BackgroundWorker, null, 0, Period);
        }

        private string ReactiveInfoFile
        {
            get
            {
                string hubDataFolder = ConfigurationManager.AppSettings["AppServer_Data_Folder"];
                return Path.Combine(hubDataFolder, @"reactive.info");
            }
        }

        private DateTime ReadLastChecked()
        {
            // With MinValue the first query window covers every unsent audit entry.
            if (!File.Exists(ReactiveInfoFile))
            {
                log.Info("This is the first run of reactive background task on this server");
                return DateTime.MinValue;
            }
            lock(syncRoot)
            {
                using (StreamReader sr = new StreamReader(ReactiveInfoFile))
                {
                    String[] lines = sr.ReadToEnd().Split(new char[] {'\r', '\n'});
                    foreach (var line in lines)
                    {
                        if (line.StartsWith(LAST_CHECKED_OPTION))
                        {
                            String timestr = line.Substring(LAST_CHECKED_OPTION.Length);
                            log.Info("Last run time of reactive background task stored in reactive.info is: " + timestr);
                            // Parsed with the current culture; a malformed value throws out of the
                            // constructor.
                            return System.DateTime.Parse(timestr);
                        }
                    }
                    log.Error("Could not find LastChecked value in reactive.info file");
                    return DateTime.MinValue;
                }
            }
        }

        private void WriteLastChecked(DateTime timestamp)
        {
            lock (syncRoot)
            {
                // Overwrites the file, leaving only the one key line.
                using (StreamWriter sw = new StreamWriter(ReactiveInfoFile, false))
                {
                    String str = timestamp.ToString("o"); // --- Example: 2020-06-30T14:00:00.0000005-08:00, ignored DateTimeKind.
                    log.Info("Storing last run time of reactive background task stored in reactive.info: " + str);
                    sw.WriteLine(LAST_CHECKED_OPTION + str);
                }
            }
        }

        private void BackgroundWorker(object state)
        {
            ReactiveWrapper r = null;
            try
            {
                log.Info(@"Starting Reactive background task. Last run: " + (lastChecked == DateTime.MinValue ? @"Never" : lastChecked.ToString("o")));
                r = ReactiveWrapper.Instance;
                // Opt-in is read from the database on every pass; when false, the window is not
                // advanced, so entries from that period are still picked up once opt-in becomes
                // true.
                if (!r.GetOptInState())
                {
                    log.Info(@"Aborting Reactive background task because opt-in state is false.");
                    return;
                }
                r.Activate();
                // Taken before the query, so the saved time is never later than the query start.
                DateTime tp = DateTime.Now;
                CheckHubAuditLog(r);
                lastChecked = tp;
                // Reached only when CheckHubAuditLog did not throw.
                WriteLastChecked(lastChecked);
            }
            catch (Exception e)
            {
                log.Error("Error in Reactive background task", e);
            }
        }

        private void CheckHubAuditLog(ReactiveWrapper reactive)
        {
            log.Info("Checking hub audit log for new entries...");
            using (IDbConnection conn = Connector.GetOpenConnection(true, "hub_information_schema"))
            {
                var cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT audit_event, audit_id, audit_time, audit_description, database_name, object_name FROM hub_get_audit WHERE sent_to_reactive = FALSE AND audit_time > @lastChecked";
                var lastCheckedParameter = cmd.CreateParameter();
                lastCheckedParameter.ParameterName = "@lastChecked";
                // Bound as sortable "s" text in local time, with fractional seconds dropped.
                lastCheckedParameter.Value = lastChecked.ToString("s");
                cmd.Parameters.Add(lastCheckedParameter);
                using (IDataReader r = cmd.ExecuteReader())
                {
                    List<string> rows = new List<string>();
                    Exception failure = null;
                    while (r.Read())
                    {
                        string audit_event = r.GetString(0);
                        string audit_id = r.GetString(1);
                        // A value of Unspecified kind is treated as local time by ToUniversalTime.
                        DateTime audit_time = r.GetDateTime(2).ToUniversalTime();
                        try
                        {
                            if (audit_event == "OBJECT_CREATED")
                            {
                                string databaseName = r.GetString(4);
                                string objectName = r.GetString(5);
                                // Only a created object whose name equals its database name and
                                // starts with an underscore, e.g. database _sales with object
                                // _sales, counts as a new mapping database.
                                if (!string.IsNullOrEmpty(objectName) && databaseName == objectName && databaseName.IndexOf("_") == 0)
                                {
                                    log.Info("New mapping database: " + databaseName);                                    

                                    // Get the database configuration from Metadata based off of the databaseName
                                    string config = GetDatabaseConfig(databaseName);

                                    // Get the type attribute of the "connection" element of the XML config
                                    string dbType = GetTypeFromConfiguration(config);
                                    
                                    // Make sure the value isn't empty string in case something unexpected happened
                                    if(!string.IsNullOrWhiteSpace(dbType))
                                    {
                                        reactive.SendFeatureEvent(audit_time, "MAP_DATABASE", new Dictionary<string, string>() { { "DatabaseType", dbType } });
                                    }
                                    
                                    // Marked sent even when no type was found, and continue keeps
                                    // the row from also going out as a click-stream event below.
                                    rows.Add(audit_id);
                                    continue;
                                }
                            }
                            // OBJECT_CREATED rows that are not mapping databases fall through to
                            // here and go out as click-stream events; ignored events are still
                            // marked sent.
                            if (audit_event == "SERVER_STARTED" || audit_event == "SERVER_STOPPED" || audit_event == "INSTALLATION_LOG")
                            {
                                log.Info("Ignoring '" + audit_event + "' event");
                            }
                            else if (audit_event == "SERVER_ERROR" || audit_event == "SERVER_RESTARTED")
                            {
                                log.Info("Sending '" + audit_event + "' event to Reactive as ExceptionEvent from hub audit log");
                                // The description column is passed on as the exception
                                // description.
                                reactive.SendExceptionEvent(audit_time, audit_event, r.GetString(3));
                            }
                            else
                            {
                                log.Info("Sending '" + audit_event + "' event to Reactive as FeatureEvent from hub audit log");
                                reactive.SendFeatureClickStreamEvent(audit_time, audit_event);
                            }
                            rows.Add(audit_id);
                        }
                        catch (Exception e)
                        {
                            log.Error("Error while sending audit event '" + audit_id + "' to Reactive", e);
                            // A failing row is skipped and stays unsent; the other rows are still
                            // marked sent, and the pass then ends with an error.
                            failure = e;
                        }
                    }
                    // Closed before the updates, since the same connection runs the stored
                    // procedure calls and cannot do so while a reader is open.
                    r.Close();
                    log.Info("Found " + rows.Count + " new hub audit log entries since last check time");
                    foreach (var row in rows)
                    {
                        // One call per id; an exception here leaves later ids unmarked and
                        // propagates, so the window is not advanced.
                        using (MySqlCommand updateCommand = new MySqlCommand("hub_audit_entry_mark_as_sent", (MySqlConnection)conn))
                        {
                            updateCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            updateCommand.Parameters.AddWithValue("id", row);
                            updateCommand.ExecuteNonQuery();                            
                        }
                    }
                    // Thrown only after the handled rows are marked, so they are not sent again
                    // while BackgroundWorker still skips saving the new time.
                    if (failure != null)
                    {
                        throw new InvalidOperationException("One or more hub audit log entries could not be sent to Reactive", failure);
                    }
                }
            }
        }

        private string GetDatabaseConfig(string database)
        {
            // Stays empty when no row matches; with several rows the last one read wins.
            string configValue = "";

            string sql = "SELECT hub_configuration "
                 + "FROM hub_information_schema.hub_get_databases "
                 + "where database_name = @database";

            using (IDbConnection conn = Connector.GetOpenConnection(true, "hub_information_schema"))
            {
                using (MySqlCommand cmd = new MySqlCommand(sql, (MySqlConnection) conn))
                {
                    cmd.Parameters.AddWithValue("@database", database);

                    using (IDataReader r = cmd.ExecuteReader())
                    {

                        while (r.Read())
                        {
                            configValue = r.GetString(0);
                        }
                    }
                }
            }

            return configValue;
        }

        /*
         * Converts the configuration string into an XML element tree and looks for the attribute "type" from that XML tree
         */
        private string GetTypeFromConfiguration(string config)
        {
            string type = "";

            if(string.IsNullOrWhiteSpace(config))
            {
                return type;
            }

            XNamespace ns = "http://wiki.toadforcloud.com/index.php/Xmlns/datasource";
            // A missing provider, connection or type node throws NullReferenceException and
            // malformed XML throws too, so the caller's catch treats the row as failed.
            type = XDocument.Load(new StringReader(config)).Root.Element(ns + "provider").Element(ns + "connection").Attribute("type").Value;

            return type;
        }


        #region IDisposable
        public void Dispose()
        {
            // Stops further ticks without waiting for a running one.
            timer.Dispose();
        }
        #endregion IDisposable
    }
}
