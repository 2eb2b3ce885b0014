/*
 * Presents triggers as browsable nodes. TriggerListTrl runs CommonSql.ListTriggers and reads each
 * row by column position into a TriggerData holding the trigger's table, event, timing, order and
 * remarks. It then wraps that data in a TriggerTrl. TriggerTrl offers property and script tabs,
 * fetches its source text with a direct query, and builds drop and rename SQL. The static Init
 * methods register the list, per-table and detail queries for each server type and version, and
 * must run before those queries are used.
 */
using System;
using System.Text;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Tab;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Dov.SA.Trigger;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.FastData;
namespace Quest.Toad.SAP.Trl.SA.Trigger
{
    #region TriggerListTrl
    /// <summary>
    /// Top-level trigger list. The query leaves out triggers attached to foreign keys.
    /// </summary>
    public sealed class TriggerListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType,
                                        ITrlExtraColumnsAvailable, ITrlListSource
    {
        public TriggerListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(TriggerListTrl), database, null, null, null, conn), conn)
        {
            Sql = CommonSql.ListTriggers;
        }
        protected override ITrl CreateTrl(FastRow row)
        {
            // Cells are read by position 0 to 13, in the order of the Init SELECT. A null or empty
            // cell keeps the default of 0 or an empty string. A numeric cell that fails to parse
            // also leaves 0, so a blank trigger_order gives TriggerOrder 0.
            var triggerId = 0;
            if (row[0] != null && !string.IsNullOrEmpty(row[0].ToString())) int.TryParse(row[0].ToString(), out triggerId);

            var tableId = 0;
            if (row[1] != null && !string.IsNullOrEmpty(row[1].ToString())) int.TryParse(row[1].ToString(), out tableId);

            var creatorId = 0;
            if (row[2] != null && !string.IsNullOrEmpty(row[2].ToString())) int.TryParse(row[2].ToString(), out creatorId);

            var objectId = 0;
            if (row[3] != null && !string.IsNullOrEmpty(row[3].ToString())) int.TryParse(row[3].ToString(), out objectId);

            var triggerName = string.Empty;
            if (row[4] != null && !string.IsNullOrEmpty(row[4].ToString())) triggerName = row[4].ToString();

            var tableName = string.Empty;
            if (row[5] != null && !string.IsNullOrEmpty(row[5].ToString())) tableName = row[5].ToString();

            var userName = string.Empty;
            if (row[6] != null && !string.IsNullOrEmpty(row[6].ToString())) userName = row[6].ToString();

            var tableType = 0;
            if (row[7] != null && !string.IsNullOrEmpty(row[7].ToString())) int.TryParse(row[7].ToString(), out tableType);

            var dialect = string.Empty;
            if (row[8] != null && !string.IsNullOrEmpty(row[8].ToString())) dialect = row[8].ToString();

            var eventtype = string.Empty;
            if (row[9] != null && !string.IsNullOrEmpty(row[9].ToString())) eventtype = row[9].ToString();

            var triggerTime = string.Empty;
            if (row[10] != null && !string.IsNullOrEmpty(row[10].ToString())) triggerTime = row[10].ToString();

            var triggerOrder = 0;
            if (row[11] != null && !string.IsNullOrEmpty(row[11].ToString())) int.TryParse(row[11].ToString(), out triggerOrder);

            var debuggable = string.Empty;
            if (row[12] != null && !string.IsNullOrEmpty(row[12].ToString())) debuggable = row[12].ToString();

            var remarks = string.Empty;
            if (row[13] != null && !string.IsNullOrEmpty(row[13].ToString())) remarks = row[13].ToString();

            TriggerData data = new TriggerData
                                   {
                                       Creator = userName,
                                       CreatorID = creatorId,
                                       Debugable = debuggable,
                                       Dialect = dialect,
                                       Event = eventtype,
                                       ObjectID = objectId,
                                       Remarks = remarks,
                                       TableID = tableId,
                                       TableName = tableName,
                                       TableType = tableType,
                                       TriggerID = triggerId,
                                       TriggerOrder = triggerOrder,
                                       TriggerTime = triggerTime
                                   };
            // Uses the list's own schema as the database. The owner passed on is user_name, the
            // table's creator.
            return new TriggerTrl(Parser.Schema, triggerName, userName, tableName, data,
                                                          Connection);
        }
        public static void Init()
        {
            StringBuilder sb = new StringBuilder();

            // Returns fourteen columns in the positions CreateTrl expects. dialect is computed
            // only for definitions of at most 65535 characters and is NULL otherwise. debuggable
            // is 'N' for triggers on tables owned by SYS, or owned by dbo and listed in
            // dbo.EXCLUDEOBJECT with type 'T'; all others get 'Y'. foreign_key_id IS NULL drops
            // triggers attached to foreign keys.
            sb.Append(
                @"SELECT G.trigger_id,
                             G.table_id,
                             T.creator,
                             G.object_id,
                             G.trigger_name,
                             T.table_name,
                             U.user_name,
                             T.table_type,
                             IF LENGTH ( G.trigger_defn ) <= 65535 THEN SQLDIALECT( G.trigger_defn ) ENDIF AS dialect, 
                             G.""event"", 
                             G.trigger_time, 
                             G.trigger_order, 
                             IF U.user_name = 'SYS' OR (U.user_name = 'dbo' AND E.""name"" IS NOT NULL) THEN 'N' ELSE 'Y' ENDIF AS debuggable, 
                             G.remarks 
                      FROM SYS.SYSTRIGGER G 
                             JOIN SYS.SYSTAB T ON T.table_id = G.table_id 
                             JOIN SYS.SYSUSER U ON U.user_id = T.creator 
                             LEFT OUTER JOIN dbo.EXCLUDEOBJECT E ON E.""name"" = G.trigger_name 
                              AND E.""type"" = 'T' 
                              AND U.user_name = 'dbo' 
                      WHERE G.foreign_key_id IS NULL ");

            // Add receives a string snapshot. That is why the list query is registered here,
            // before the filter below is appended to the same builder.
            CommonSql.ListTriggers.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
            CommonSql.ListTriggers.Add(sb.ToString(), "IQ", "12.7.0");

            // Extends the list query with table-name and owner placeholders, in that order, to
            // form ListTriggersForTable. That query is registered only for SQL Anywhere.
            sb.Append(@" and T.table_name = {{StringQuote(?)}} and u.user_name = {{StringQuote(?)}}");
            InitSql.ListTriggersForTable.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
        }

        #region ITrlImages
        ///<summary>
        /// Index into XtraTabControl that holds large images
        ///</summary>
        public int ImageIndex { get { return 113; } }
        ///<summary>
        /// Index into XtraTabControl that holds small images (for when in state selected)
        ///</summary>
        public int SelectedImageIndex { get { return ImageIndex; } }
        ///<summary>
        /// Index into XtraTabControl that holds state images
        ///</summary>
        public int StateImageIndex { get { return -1; } }
        #endregion
        #region ITrlType
        ///<summary>
        /// Description of type
        ///</summary>
        public override string Description { get { return Global.GetString("List of Triggers"); } }
        ///<summary>
        /// Name of the type , Tables for example 
        ///</summary>
        public override string Name { get { return Global.GetString("Triggers"); } }
        ///<summary>
        /// Some types might not live indise schema folder
        ///</summary>
        public bool InSchema { get { return true; } }
        ///<summary>
        /// Description of type of the parent of this type if exists (Tables if for Columns). If there is no such parent
        /// MUST return NULL
        ///</summary>
        public string ParentDescription { get { return null; } }
        /// <summary>
        ///  If is used must return name of the folder where will be subfolders created
        /// </summary>
        public string SubFolder { get { return null; } }
        #endregion

        #region BaseSqlTrl
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        #endregion

        #region ITrlExtraColumnsAvailable Members
        ///<summary>
        /// List of columns witch might, but do not have to be provided as extra values to ITrlList
        ///</summary>
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            //we provide value for 'Table' column
            get
            {
                // Key "5" matches the zero-based position of T.table_name in the list query.
                return new System.Collections.Generic.List<TrlExtraColumn>
                               {
                                   new SimpleExtraColumn(Global.GetString("Table"), "5", true),
                               };
            }
        }
        #endregion
        public bool Sources { get { return true; } }
        /// <summary>
        /// Caption repeats the localized list name.
        /// </summary>
        public string Caption { get { return Name; } }
        public string DeeperTrlLocation { get { return null; } }
    }
    #endregion TriggerListTrl

# region Trigger Trl
    /// <summary>
    /// One trigger node, identified by name, owner and table. Its TriggerData holds the values read
    /// from the list row.
    /// </summary>
    public sealed class TriggerTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlRename, ICloneable
    {
        private readonly TriggerData triggerData;

        public TriggerTrl(string database, string name, string owner, string tableName, object triggerData, IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof (TriggerTrl), database, name, owner, tableName, null, triggerData,
                                              conn), conn)
        {
            // A non-TriggerData object throws InvalidCastException here. null is accepted, and
            // GetRenamedTrl passes it.
            this.triggerData = (TriggerData)triggerData;
        }
        #region AbsDatabaseObjectTrl
        #region ITrl
        public override string Description
        {
            get { return Global.GetString("Trigger - ") + Parser.DatabaseObject; }
        }
        #endregion
        #endregion
        public TriggerData TriggerData { get { return triggerData; } }
        #region AbsTrl
        public override TrlCollection GetTrls()
        {
            // Builds its own tab set, property tab first and script view second, without the base
            // class tabs.
            TrlCollection coll = new TrlCollection();
            coll.Add(TriggerTab.CreatePropertyTrl(this, this.Connection));
            coll.Add(TriggerScriptViewControl.CreateTrl(this, this.Connection));
            return coll;
        }
        #endregion
        #region SRTQueries
        public static readonly Sql SqlTriggerInfo = new Sql(typeof(TriggerTrl), nameof(SqlTriggerInfo),
                                                             "Retrieving trigger TRL detail information");

        public static void Init()
        {
            var sb = new StringBuilder();

            // Same SELECT as the list query, but filtered only by trigger name. Same-named
            // triggers on different tables all come back.
            sb.Append(
                @"SELECT G.trigger_id,
                             G.table_id,
                             T.creator,
                             G.object_id,
                             G.trigger_name,
                             T.table_name,
                             U.user_name,
                             T.table_type,
                             IF LENGTH ( G.trigger_defn ) <= 65535 THEN SQLDIALECT( G.trigger_defn ) ENDIF AS dialect, 
                             G.""event"", 
                             G.trigger_time, 
                             G.trigger_order, 
                             IF U.user_name = 'SYS' OR (U.user_name = 'dbo' AND E.""name"" IS NOT NULL) THEN 'N' ELSE 'Y' ENDIF AS debuggable, 
                             G.remarks 
                      FROM SYS.SYSTRIGGER G 
                             JOIN SYS.SYSTAB T ON T.table_id = G.table_id 
                             JOIN SYS.SYSUSER U ON U.user_id = T.creator 
                             LEFT OUTER JOIN dbo.EXCLUDEOBJECT E ON E.""name"" = G.trigger_name 
                              AND E.""type"" = 'T' 
                              AND U.user_name = 'dbo' 
                      WHERE G.foreign_key_id IS NULL and G.trigger_name = {{StringQuote(?)}} ");
            SqlTriggerInfo.Add(sb.ToString(), "IQ", "12.7.0");
            SqlTriggerInfo.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
        }
        #endregion SRT

        public override int ImageIndex { get { return 113; } }
        #region ITrlDrop
        public string GetDropSql(object options)
        {
            // Uses the ASE builder with batch mode off. The second argument is parser extra 0.
            var sb = new AseSqlBuilder(Connection) { Batch = false };
            sb.DropTrigger(Name, Parser.Extra[0]);
            return sb.ToString();
        }
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        #endregion
        #region ITrlRename
        public string GetRenameSQL(string newName)
        {
            var sb = new AseSqlBuilder(Connection) { Batch = true };
            // Switches to the schema's database first, then renames the object within it.
            sb.Use(Parser.Schema).RenameObject(Name, newName);
            return sb.ToString();
        }
        public ITrl GetRenamedTrl(string newName)
        {
            // The renamed node takes owner and table from parser extras 0 and 1 and carries no
            // TriggerData.
            return new TriggerTrl(Parser.Schema, newName, Parser.Extra[0], Parser.Extra[1], null, Connection);
        }
        #endregion
        protected override string GetTrlSource()
        {
            var sb = new StringBuilder();
            // Reads TriggerData back out of the parser string instead of using the field, and
            // takes the table name from it.
            var drtrlparser = new SybaseTrlParser(Parser.ToString());
            TriggerData triggerData = drtrlparser.ExtraData<TriggerData>();
            // Values are embedded as literals after doubling single quotes, e.g. it's becomes
            // it''s. ISNULL prefers the stored source over trigger_defn.
            var cmdTxt = string.Format(
                                                @"SELECT ( ISNULL( G.source, G.trigger_defn ) ) FROM SYS.SYSTRIGGER G JOIN SYS.SYSTAB T ON T.table_id = G.table_id JOIN SYS.SYSUSER U ON U.user_id = T.creator WHERE G.trigger_name = '{0}' AND T.table_name = '{1}' AND U.user_name = '{2}';" , EscapeLiteral(Name), EscapeLiteral(triggerData.TableName), EscapeLiteral(Parser.Extra[0]));
            var cn = Connection.Db();
            try
            {
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = cmdTxt;
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        // All returned rows are concatenated and the result is trimmed. When no
                        // row comes back, the result is an empty string.
                        while (dr.Read())
                        {
                            sb.Append(dr.GetString(0));
                        }
                    }
                }
                return sb.ToString().Trim();
            }
            finally
            {
                // Releases the connection even when the command or reader throws.
                Connection.Release(cn);
            }
        }

        private static string EscapeLiteral(string value)
        {
            // null stays null, and string.Format renders a null argument as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        #region ICloneable Members

        public object Clone()
        {
            // Shares the same TriggerData reference and takes the table name from parser extra 2.
            return new TriggerTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), Parser.Extra[2].ToString()
                          , TriggerData, Connection);
        }

        #endregion

    }
#endregion
}
