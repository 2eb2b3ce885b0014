// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Publishing;
using Quest.Toad.Trl;
using Quest.Toad.CloudDB.Trl.Publishing;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>
    /// Publishes a list of publishing actions to the hub over the hub connection: a data set made of a table's rows
    /// becomes a table in the owner's hub database (data_&lt;owner&gt;), one made of a statement becomes a view, and
    /// each is registered as a hub object (hub_register_object). PublishingResults holds one line per action.
    /// </summary>
    public class PublishingEngine : IPublishingEngine
    {
        private readonly List<PublishingAction> actions;
        private readonly string defaultSchema;
        private readonly IConnection connection;
        private readonly StringBuilder results = new StringBuilder();

        public PublishingEngine(List<PublishingAction> actions, object owner, string defaultSchema, IConnection connection)
            : this(actions, owner, defaultSchema, connection, false) { }

        public PublishingEngine(List<PublishingAction> actions, object owner, string defaultSchema, IConnection connection, bool multipleOutputs)
        {
            this.actions = actions ?? new List<PublishingAction>();
            this.defaultSchema = defaultSchema;
            this.connection = connection;
            Owner = owner;
            MultipleOutputs = multipleOutputs;
        }

        public object Owner { get; private set; }
        public bool MultipleOutputs { get; private set; }
        public bool HidePopups { get; set; }
        public int TotalSteps { get { return actions.Count; } }
        public int FinishedSteps { get; private set; }
        public string PublishingResults { get { return results.ToString(); } }
        /// <summary>Called when all the actions were published (or failed).</summary>
        public EventHandler PublishingDone { get; set; }
        /// <summary>The result summary of the last data set published (none is kept: null).</summary>
        public object Summary { get; private set; }
        public IConnection TargetConnection { get { return connection; } }
        public List<PublishingAction> CurrentActions { get { return actions; } }

        private volatile bool cancelled;

        /// <summary>Stops the run before the next action (the one being published is finished).</summary>
        public void Cancel() { cancelled = true; }

        /// <summary>Publishes every action in turn; an action that fails is reported ("Error: ...") and the next one goes on.</summary>
        public void Start(bool async)
        {
            if (async)
            {
                System.Threading.Tasks.Task.Run(() => Start(false));
                return;
            }
            foreach (PublishingAction action in actions)
            {
                if (cancelled)
                {
                    results.AppendLine(string.Format("Error: {0}: cancelled", action.ObjectName));
                    continue;
                }
                try
                {
                    Publish(action);
                    FinishedSteps++;
                    results.AppendLine(string.Format("{0}: published", action.ObjectName));
                }
                catch (Exception ex)
                {
                    results.AppendLine(string.Format("Error: {0}: {1}", action.ObjectName, ex.GetBaseException().Message));
                }
            }
            // on the window's thread, as the callers' handlers expect (they reopen the published script, or wait in DoEvents)
            Quest.Toad.Util.Global.Invoke(() => PublishingDone?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>The hub database the action's object goes to: a file's owner's data_ database (where the scheduler and
        /// the script nodes look for a script), else its destination schema, else the owner's data_ database.</summary>
        public static string TargetDatabase(PublishingAction action, IConnection connection)
        {
            if (!string.IsNullOrEmpty(action.DestinationSchema) && (action.ObjectType != ObjectType.File || string.IsNullOrEmpty(action.FileOwner))) return action.DestinationSchema;
            string owner = action.FileOwner ?? (connection.ConnectOptions == null ? null : connection.ConnectOptions.UserName);
            return "data_" + (owner ?? string.Empty).ToLowerInvariant();
        }

        /// <summary>
        /// Objects are made through the hub's hub_exec procedure, with the hub user's own rights (its own data_
        /// database and the default published_objects; the hub's own tables it may not write). Row values go in as session
        /// variables set from command parameters, so no value is written into a statement.
        /// </summary>
        private void HubExec(string statement)
        {
            connection.Execute("CALL hub_information_schema.hub_exec(?)", statement);
        }

        /// <summary>Sets the session variables from named command parameters (@hub_value_0...).</summary>
        private void SetSessionValues(string set, object[] values)
        {
            using (IDbCommand command = connection.Db().CreateCommand())
            {
                command.CommandText = set;
                for (int i = 0; i < values.Length; i++)
                {
                    IDbDataParameter p = command.CreateParameter();
                    p.ParameterName = "@hub_value_" + i;
                    p.Value = values[i];
                    command.Parameters.Add(p);
                }
                command.ExecuteNonQuery();
            }
        }

        private void Publish(PublishingAction action)
        {
            string database = TargetDatabase(action, connection);
            string name = PublishingHelper.GetValidRALLEREXObjectName(action.ObjectName);
            string target = Quote(database) + "." + Quote(name);
            HubExec("CREATE DATABASE IF NOT EXISTS " + Quote(database));
            if (action.ObjectType == ObjectType.File)
            {
                PublishFile(action, database, name);
                return;
            }
            if (action.OverwriteObject)
                RemovePreviousObject(action, false);

            string type;
            // a statement on a connection other than a hub session (an object of a local database): its rows are read there and published as the data set
            FastTable table = action.TableToUse;
            if (table == null && !string.IsNullOrEmpty(action.DerivedSql) && action.OriginalConnection is Connection source && source != connection && !(source is CloudDBConnection))
                table = source.QueryTable(action.DerivedSql);
            if (table != null)
            {
                // a table of the name that is not overwritten: the wizard's name check let it through for Append
                bool append = !action.OverwriteObject && Convert.ToInt32(((Connection)connection).QueryScalar("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = ? AND table_name = ?", database, name)) > 0;
                if (!append)
                {
                    HubExec("CREATE TABLE " + target + " (" +
                        string.Join(", ", table.Columns.Select(c => Quote(c.ColumnName) + " " + SqlType(c.DataType))) + ")");
                    CreateIndexes(action, table, target);
                }
                int n = table.Columns.Count;
                string set = "SET " + string.Join(", ", Enumerable.Range(0, n).Select(i => "@hub_publish_" + i + " = @hub_value_" + i));
                string insert = "INSERT INTO " + target + " VALUES (" + string.Join(", ", Enumerable.Range(0, n).Select(i => "@hub_publish_" + i)) + ")";
                foreach (FastRow row in table.Rows)
                {
                    var values = new object[n];
                    for (int i = 0; i < n; i++) values[i] = row[i] ?? DBNull.Value;
                    SetSessionValues(set, values);
                    HubExec(insert);
                }
                type = (action.ObjectType == ObjectType.Snapshot || action.ObjectType == ObjectType.SNAPSHOT) ? "SNAPSHOT" : "DATASET";
            }
            else if (!string.IsNullOrEmpty(action.DerivedSql))
            {
                HubExec("CREATE VIEW " + target + " AS " + action.DerivedSql);
                type = (action.ObjectType == ObjectType.Snapshot || action.ObjectType == ObjectType.SNAPSHOT) ? "SNAPSHOT" : ((action.ObjectType == ObjectType.View || action.ObjectType == ObjectType.VIEW) ? "VIEW" : "DATASET");
            }
            else
            {
                throw new InvalidOperationException("Nothing to publish: the action has neither a table nor a statement.");
            }

            connection.Execute("CALL hub_information_schema.hub_register_object(?, ?, ?, ?)", database, name, type, action.Description ?? string.Empty);
            if (type == "SNAPSHOT")
                ScheduleSnapshot(action, database, name);
            Share(action, database, name);
        }

        /// <summary>The indexes the wizard's Indexing page asks for (IndexingTable: ColumnName, Indexed), one a column; a text column by its first 255 characters.</summary>
        private void CreateIndexes(PublishingAction action, FastTable table, string target)
        {
            if (action.IndexingTable == null) return;
            foreach (FastRow row in action.IndexingTable.Rows)
            {
                string column = row["ColumnName"].ToString();
                if (!Convert.ToBoolean(row["Indexed"]) || !table.Columns.Contains(column)) continue;
                string prefix = SqlType(table.Columns[column].DataType) == "TEXT" ? "(255)" : string.Empty;
                HubExec("CREATE INDEX " + Quote("ix_" + column) + " ON " + target + " (" + Quote(column) + prefix + ")");
            }
        }

        /// <summary>
        /// The wizard's Sharing, folder and tag choices for the published object: its visibility (Private unless chosen) and
        /// whether the public can manage it, the users and groups it is shared with, the hub folder that lists it, and the
        /// tags passed (those removed in the tag box go).
        /// </summary>
        private void Share(PublishingAction action, string database, string name)
        {
            connection.Execute("CALL hub_information_schema.hub_share_object(?, ?, ?, ?, ?)", database, name, action.Description ?? string.Empty, action.ObjectVisibility.ToString(), action.PublicCanManage);
            // The users and groups chosen (none unless Shared); an earlier share not among them is taken back, as the hub's own update does.
            var chosen = action.ObjectVisibility == Visibility.Shared && action.UsersCanManage != null ? action.UsersCanManage : new List<VisibilityObject>();
            foreach (bool groups in new[] { false, true })
                foreach (string earlier in Names(groups ? RALLEREXObjectSharedWithGroupTrl.Query : RALLEREXObjectSharedWithUserTrl.Query, database, name))
                    if (!chosen.Any(u => u.IsGroup == groups && u.Name == earlier))
                        connection.Execute("CALL hub_information_schema." + (groups ? "hub_share_remove_group" : "hub_share_remove_user") + "(?, ?, ?)", database, name, earlier);
            foreach (VisibilityObject user in chosen)
                connection.Execute("CALL hub_information_schema." + (user.IsGroup ? "hub_share_add_group" : "hub_share_add_user") + "(?, ?, ?, ?)", database, name, user.Name, user.CanManage);
            if (action.FolderIdentifier != null)
                connection.Execute("CALL hub_information_schema.ui_folder_add_object(?, ?, ?)", action.FolderIdentifier, database, name);
            if (action.Tags == null) return;
            connection.Execute("CALL hub_information_schema.ui_tag_clear(?, ?)", database, name);
            foreach (string tag in action.Tags)
                connection.Execute("CALL hub_information_schema.ui_tag_add(?, ?, ?)", database, name, tag);
        }

        /// <summary>
        /// A snapshot keeps the statement it is refreshed with and its schedule, in the rows the wizard's refresh page
        /// reads back (LoadSnapshotIntervals): a creation at a later time (Advanced) as row 0, without a repeat, then
        /// each refresh time (one a weekday or month picked) repeated every RepetitionValue units until the end.
        /// </summary>
        private void ScheduleSnapshot(PublishingAction action, string database, string name)
        {
            connection.Execute("REPLACE INTO hub_information_schema.hub_snapshots (database_name, snapshot_name, query_text, status, last_executed) VALUES (?, ?, ?, 'done', NOW(6))", database, name, action.DerivedSql);
            connection.Execute("CALL hub_information_schema.hub_snapshot_schedule_clear(?, ?)", database, name);
            const string insert = "INSERT INTO hub_information_schema.hub_snapshot_schedule (database_name, snapshot_name, sequence, start_at, end_at, repeat_quantity, repeat_time_unit) VALUES (?, ?, ?, ?, ?, ?, ?)";
            if (action.SchedulingType == SchedulingType.Advanced && action.SchedulingTimeStart != DateTime.MaxValue)
                connection.Execute(insert, database, name, 0, action.SchedulingTimeStart, DBNull.Value, DBNull.Value, DBNull.Value);
            if (!action.DoRefresh || action.SchedulingTimeRefresh == null) return;
            string unit = RepeatUnit(action.RepetitionTimeUnit);
            for (int i = 0; i < action.SchedulingTimeRefresh.Count; i++)
                connection.Execute(insert, database, name, i + 1, action.SchedulingTimeRefresh[i], (object)action.SchedulingTimeEnd ?? DBNull.Value,
                    unit == null ? (object)DBNull.Value : action.RepetitionValue, (object)unit ?? DBNull.Value);
        }

        /// <summary>The hub's name of a repetition unit (none: a single run).</summary>
        private static string RepeatUnit(RepetitionTimeUnit unit)
        {
            switch (unit)
            {
                case RepetitionTimeUnit.Minutes: return "MINUTE";
                case RepetitionTimeUnit.Hours: return "HOUR";
                case RepetitionTimeUnit.Days: case RepetitionTimeUnit.Day: return "DAY";
                case RepetitionTimeUnit.Weeks: return "WEEK";
                case RepetitionTimeUnit.Months: return "MONTH";
                default: return null;
            }
        }

        /// <summary>
        /// A script's run schedule from the wizard's automation page, in the rows the page reads back
        /// (LoadAutomationIntervals) and the hub's own schedule update writes: the one-time run at its start, and each
        /// refresh time repeated every RepetitionValue units until the end; the script is then due at the next of them.
        /// </summary>
        private void ScheduleScript(PublishingAction action, string owner, string name)
        {
            connection.Execute("CALL _toad_automation.toad_auto_reset_schedule(?, ?)", owner, name);
            var starts = new List<DateTime>();
            if (action.OneTimeRun) starts.Add(action.SchedulingTimeStart);
            if (action.DoRefresh && action.SchedulingTimeRefresh != null) starts.AddRange(action.SchedulingTimeRefresh);
            string unit = RepeatUnit(action.RepetitionTimeUnit);
            for (int i = 0; i < starts.Count; i++)
            {
                bool repeats = unit != null && action.RepetitionValue != 0 && (i > 0 || !action.OneTimeRun);
                connection.Execute("INSERT INTO _toad_automation.toad_auto_script_schedule (owner, script_id, sequence, start_at, end_at, repeat_quantity, repeat_time_unit) VALUES (?, ?, ?, ?, ?, ?, ?)",
                    owner, name, i, starts[i], (object)action.SchedulingTimeEnd ?? DBNull.Value, repeats ? (object)action.RepetitionValue : DBNull.Value, repeats ? (object)unit : DBNull.Value);
            }
            connection.Execute("CALL _toad_automation.toad_auto_enable_script(?, ?)", owner, name);
        }

        /// <summary>
        /// A file (an automation script, a connection set, any file): its content as the hub's blob of the object,
        /// registered under its file type (SCRIPT, DBCONNECTION, GENERICFILE...); its connections go to the automation store
        /// with it (a drop of the file takes them along), and a script also goes there, where the scheduler runs it (under
        /// its file's extension, by which the desktop program runs it in batch mode).
        /// </summary>
        private void PublishFile(PublishingAction action, string database, string name)
        {
            string type = string.IsNullOrEmpty(action.FileType) ? "GENERICFILE" : action.FileType.ToUpperInvariant();
            string owner = database.StartsWith("data_") ? database.Substring(5) : database;
            byte[] data = string.IsNullOrEmpty(action.FileLocation) ? new byte[0] : System.IO.File.ReadAllBytes(action.FileLocation);
            connection.Execute("CALL hub_information_schema.hub_blob_store(?, ?, ?, ?, ?)", database, name, "application/octet-stream", null, data);
            connection.Execute("CALL hub_information_schema.hub_register_object(?, ?, ?, ?)", database, name, type, action.Description ?? string.Empty);
            if (type == "SCRIPT")
                connection.Execute("CALL _toad_automation.toad_auto_add_artifact(?, ?, ?, ?, ?, ?, ?, ?)", owner, name, System.IO.Path.ChangeExtension(action.OriginalFileName ?? name, System.IO.Path.GetExtension(action.FileLocation)), action.Description ?? string.Empty, data, type, "Toad", string.Empty);
            if (action.ConnectionMedidators != null)
                foreach (var mediator in action.ConnectionMedidators)
                {
                    connection.Execute("CALL _toad_automation.toad_auto_add_connection(?, ?, ?, ?)", owner, mediator.RALLEREXPublishingName, mediator.ToXml().OuterXml, null);
                    connection.Execute("CALL _toad_automation.toad_auto_associate_script_with_connection(?, ?, ?)", owner, mediator.RALLEREXPublishingName, name);
                }
            if (type == "SCRIPT" && action.EnableScheduling)
                ScheduleScript(action, owner, name);
            else if (type == "SCRIPT")
                connection.Execute("CALL _toad_automation.toad_auto_disable_script(?, ?)", owner, name);
            Share(action, database, name);
            if (type == "SCRIPT" && action.TestRun)
                TestRun(action, owner, database, name);
        }

        /// <summary>
        /// The wizard's "Test run the script after publishing": the script is due now, the hub's scheduler runs it once,
        /// and TestRunMonitor polls the run and shows its result.
        /// </summary>
        private void TestRun(PublishingAction action, string owner, string database, string name)
        {
            DateTime lastExecution = Convert.ToDateTime(((Connection)connection).QueryScalar("SELECT NOW()"));
            connection.Execute("CALL _toad_automation.toad_auto_set_script_schedule_initial(?, ?, NULL, 1)", owner, name);
            if (connection is CloudDBConnection hub)
            {
                // the monitor looks the run up by the script's owner and hub name
                PublishingAction run = action.Clone();
                run.FileOwner = owner;
                run.ObjectName = name;
                new TestRunMonitor(run, hub, TrlScheme.CreateTrl("AUTOSCRIPT", database, name, hub)).Start(lastExecution);
            }
        }

        /// <summary>Drops the object of the action's name (and its hub registration) before it is published again.</summary>
        public void RemovePreviousObject(PublishingAction action, bool unregister)
        {
            string database = TargetDatabase(action, connection);
            string name = PublishingHelper.GetValidRALLEREXObjectName(string.IsNullOrEmpty(action.ExistsObjectName) ? action.ObjectName : action.ExistsObjectName);
            HubExec("DROP VIEW IF EXISTS " + Quote(database) + "." + Quote(name));
            HubExec("DROP TABLE IF EXISTS " + Quote(database) + "." + Quote(name));
            if (unregister)
                connection.Execute("CALL hub_information_schema.hub_drop_object(?, ?, ?)", database, name, (action.ObjectType == ObjectType.Snapshot || action.ObjectType == ObjectType.SNAPSHOT) ? "SNAPSHOT" : ((action.ObjectType == ObjectType.View || action.ObjectType == ObjectType.VIEW) ? "VIEW" : "DATASET"));
        }

        /// <summary>The snapshots published from the data source (by their source data source name).</summary>
        public List<string> SnapshotList(string datasourceName)
        {
            var snapshotNames = new List<string>();
            using (IDataReader reader = connection.Query("SELECT object_name FROM hub_information_schema.hub_objects WHERE object_type = 'SNAPSHOT' ORDER BY object_name"))
                while (reader.Read()) snapshotNames.Add(reader.GetString(0));
            return snapshotNames;
        }

        /// <summary>Whether the action's data preparation can run as SQL on the hub (steps given on a connection).</summary>
        public static bool ETLSqlAvailable(PublishingAction action, IConnection connection, bool checkSteps)
        {
            return connection != null && (!checkSteps || action.ETLSteps == null || action.ETLSteps.Length == 0);
        }

        private List<string> Names(string query, params object[] values)
        {
            var names = new List<string>();
            using (IDataReader reader = connection.Query(query, values))
                while (reader.Read()) names.Add(reader.GetString(0));
            return names;
        }

        private static string Quote(string name) { return "`" + (name ?? string.Empty).Replace("`", "``") + "`"; }

        private static string SqlType(Type type)
        {
            if (type == typeof(int) || type == typeof(short) || type == typeof(byte)) return "INT";
            if (type == typeof(long)) return "BIGINT";
            if (type == typeof(decimal)) return "DECIMAL(38,10)";
            if (type == typeof(double) || type == typeof(float)) return "DOUBLE";
            if (type == typeof(DateTime)) return "DATETIME";
            if (type == typeof(bool)) return "TINYINT(1)";
            return "TEXT";
        }
    }
}
