/*
 * Represents one server event as a tree node with info, schedule and source tabs, and regenerates
 * its CREATE EVENT script from the catalog. EventListTrl supplies an EventData snapshot at
 * construction. GetRunningScript returns only the stored handler body. Source rebuilds the full
 * definition from the snapshot, the handler body and the rows of the schedule tab. Each database
 * read borrows a connection with Connection.Db and returns it through Connection.Release in a
 * finally block.
 */
using System;
using System.Data;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.SA.Events
{
    public sealed class EventTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlSource, ISupportScheduleJob
    {
        readonly string _dbspace;

        public EventTrl(IConnection conn, string dbspace, object objectData)
            : base(TrlStrings.CreateNewStringTrl(typeof(EventTrl), dbspace, null, null, objectData, conn), conn)
        {
            // ExtraData is set only when the object data is an EventData; otherwise it stays null,
            // and Source, which reads it without a check, throws a NullReferenceException.
            if (objectData != null && objectData is EventData)
                ExtraData = (EventData)objectData;
            _dbspace = dbspace;
        }

        public EventData ExtraData { get; set; }

        #region ITrl Members

        public override string Description { get { return Name; } }

        public override string Name
        {
            // Name is the Schema part of the parsed location; assignments are ignored.
            get { return Parser.Schema; } set { }
        }

        public override TrlCollection GetTrls()
        {
            var trls = new TrlCollection
            {
                EventInfoTab.CreateTrl(this, Connection),
                ScheduleTab.CreateTrl(this, Connection),
                ASE.Tabs.SourceTab.CreateTrl(this, Connection)
            };
            return trls;
        }

        public override bool InSchema { get { return false; } }

        public override string ParentDescription { get { return null; } }

        public override string SubFolder { get { return null; } }

        #endregion

        #region ITrlImages members

        public override int ImageIndex { get { return 90; } }

        public override int SelectedImageIndex { get { return ImageIndex; } }

        public override int StateImageIndex { get { return -1; } }

        #endregion

        #region ICloneable members

        public object Clone()
        {
            // Clone passes the stored name and the current ExtraData, so the copy starts with the
            // same event properties.
            return new EventTrl(Connection, _dbspace, ExtraData);
        }

        #endregion

        #region ITrlDrop members

        public string GetDropSql(object options)
        {
            var builder = new AseSqlBuilder(Connection) { Batch = false };

            // The name is placed in double quotes, and "if exists" keeps the statement from
            // failing when the event no longer exists.
            builder.AppendLine(string.Format("drop event if exists \"{0}\";", Name));

            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ITrlSource members

        public string GetRunningScript()
        {
            StringBuilder source = new StringBuilder();

            // Single quotes in the name are doubled so it stays one literal: ev'1 becomes 'ev''1'.
            // ISNULL returns the source column and falls back to the action column when source is
            // null.
            string sql = string.Format(@"SELECT ISNULL( source, ""action"" ) source FROM SYS.SYSEVENT WHERE event_name = '{0}';", (Name ?? string.Empty).Replace("'", "''"));

            IDbConnection connection = Connection.Db();
            try
            {
                using (IDbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        // Every returned row is appended with no separator; when no row comes back
                        // the result is an empty string.
                        while (dr.Read())
                        {
                            source.Append(dr.GetString(0));
                        }
                    }
                }

                return source.ToString();
            }
            finally
            {
                // Runs in finally, so the borrowed connection goes back even when the query
                // throws.
                Connection.Release(connection);
            }
        }

        public string Source
        {
            get
            {
                StringBuilder source = new StringBuilder();

                // Reads the handler body with the same query as GetRunningScript. The connection
                // is released only after the schedule rows below have also been read.
                string sql = string.Format(@"SELECT ISNULL( source, ""action"" ) source FROM SYS.SYSEVENT WHERE event_name = '{0}';", (Name ?? string.Empty).Replace("'", "''"));

                IDbConnection connection = Connection.Db();
                try
                {
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                source.Append(dr.GetString(0));
                            }
                        }
                    }

                    StringBuilder builder = new StringBuilder();

                    // For event ev1 with no system event, condition "x > 1", enabled, and body
                    // BEGIN ... END, the lines are: Create Event "ev1", where x > 1, enable
                    // Handler, then BEGIN ... END; ending in the semicolon.
                    builder.AppendLine(string.Format("Create Event \"{0}\"", Name));
                    if (!string.IsNullOrEmpty(ExtraData.SystemEvent))
                    {
                        builder.AppendLine(string.Format("type {0}", ExtraData.SystemEvent));
                    }
                    if (!string.IsNullOrEmpty(ExtraData.Condition))
                    {
                        builder.AppendLine(string.Format("where {0}", ExtraData.Condition));
                    }
                    builder.AppendLine(ExtraData.Enabled ? "enable Handler" : "disable Handler");
                    // Appended without a line break, which is why the comment statement needs the
                    // AppendLine before it.
                    builder.Append(source.ToString() + ";");
                    if (!string.IsNullOrEmpty(ExtraData.Comment))
                    {
                        builder.AppendLine();
                        // Single quotes in the comment text are doubled so it stays one literal.
                        builder.Append(string.Format("Comment on Event \"{0}\" is '{1}';", Name, ExtraData.Comment.Replace("'", "''")));
                    }

                    //schedule
                    builder.AppendLine();
                    // The schedule tab's query result is read row by row, each row becomes a
                    // ScheduleTrl, and each Source is appended in order with no separator. The
                    // cast throws if the tab is not a SybaseShowTrl.
                    var scheduleTrl = (SybaseShowTrl)ScheduleTab.CreateTrl(this, Connection);
                    var table = scheduleTrl.FastTable;
                    var scheduleTrls = new TrlCollection();
                    foreach (FastRow row in table.Rows)
                    {
                        scheduleTrls.Add(ScheduleTab.CreateScheduleTrl(this, row));
                    }
                    foreach (ScheduleTrl trl in scheduleTrls)
                    {
                        builder.Append(trl.Source);
                    }

                    return builder.ToString();
                }
                finally
                {
                    Connection.Release(connection);
                }
            }
        }

        public string RecreateSource
        {
            get
            {
                // Returns exactly what Source returns, so recreating an event emits the same
                // script.
                return Source;
            }
        }

        #endregion
        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
