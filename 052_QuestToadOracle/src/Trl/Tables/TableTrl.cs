/*
 * Represents one Oracle table as a browsable node: a table-type string sets its label, icon and
 * comment, and the node builds its child nodes under its location path and produces SQL for
 * dropping, renaming, flashback and truncation. Init adds the truncate, select and row-count
 * texts. Most members parse the location with TrlParser to get schema and object name, and several
 * create helper nodes on the same connection. Only the referenced-by list is kept after its first
 * lookup.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Oracle.Doe;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Cache;
using Quest.Toad.Oracle.Trl.DDLScript;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Oracle.Trl.RecycleBin;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.Toad.Map;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ToadDbConnection = Quest.Toad.Db.Connection;


namespace Quest.Toad.Oracle.Trl.Tables
{
    public sealed class TableTrl : ObjectTrl, ITrlRelation, ITrlColumnList, ITrlComment, ITrlDrop, ITrlDropOption, ITrlSource, ITrlRename, ITrlFlashBack
    {
        private string comment;
        /// <summary>
        /// Type keyword such as STANDARD, IOT or DROPPED, which may also be null or empty; it
        /// drives the icon, Partitioned, the script child path and the comment suffix.
        /// </summary>
        private string tableType = string.Empty;
        /// <summary>
        /// For DROPPED tables, Name is replaced by the original name read through a
        /// RecycleBinOriginalnameTrl on the same location and connection. The comment is the object
        /// name, with the type in parentheses when one is given, so object T with type IOT gives "T
        /// (IOT)". Tables in a schema listed in SchemaTrl.systemSchemas are flagged as system
        /// objects.
        /// </summary>
        public TableTrl(string location, IConnection conn, string TableType)
            : base(location, conn)
        {
            tableType = TableType;
            Description = Global.GetString("Table {0}.{1}", Parser.Schema, Parser.DatabaseObject);

            if (tableType != null && tableType == "DROPPED")
            {
                RecycleBinOriginalnameTrl recycleBinOriginalnameTrl = new RecycleBinOriginalnameTrl(location, conn);
                this.Name = recycleBinOriginalnameTrl.OriginalName;
                this.comment = Global.GetString("{0} ({1})", Parser.DatabaseObject, tableType);
            }
            else if (string.IsNullOrEmpty(tableType))
            {
                this.comment = Parser.DatabaseObject;
            }
            else
            {
                this.comment = Global.GetString("{0} ({1})", Parser.DatabaseObject, tableType);
            }

            if (SchemaTrl.systemSchemas.Contains(Parser.Schema))
                SystemObject = true;
        }

        /// <summary>
        /// TruncateTable keeps a single {0} that Truncate fills with AppendFormat and is registered
        /// from Oracle 7.3.4. The select texts double their braces, so a format pass leaves single
        /// braces around Quote(:f1), and in the limited query :f3 caps the row count through
        /// ROWNUM.
        /// </summary>
        public static void Init()
        {
            // Capable of truncating.
            TruncateTable.Add(@"TRUNCATE TABLE {0}", "Oracle", "7.3.4");
            SelectTableData.Add(@"SELECT /*+ NOPARALLEL (data) */ * FROM {{Quote(:f1)}}.{{Quote(:f2)}} data", "Oracle", "8.1");
            SelectTableDataLimited.Add(@"SELECT /*+ NOPARALLEL (data) */ * FROM {{Quote(:f1)}}.{{Quote(:f2)}} data WHERE ROWNUM <= :f3", "Oracle", "8.1");
            TableRowCount.Add(@"SELECT /*+ NOPARALLEL (data) */ COUNT(*) FROM {{Quote(:f1)}}.{{Quote(:f2)}} data", "Oracle", "8.1");
        }

        /// <summary>
        /// STANDARD, null and any unlisted type give 111, and DROPPED gives 394 on its own; every
        /// other listed type combines its own overlay index with 111 through CompositeImageManager.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                switch (TableType)
                {
                    case "STANDARD": return 111;
                    case "IOT": return CompositeImageManager.CompositeImageIndex(new int[] { 400, 111 });
                    case "TEMP": return CompositeImageManager.CompositeImageIndex(new int[] { 404, 111 });
                    case "PARTITIONED": return CompositeImageManager.CompositeImageIndex(new int[] { 622, 111 });
                    case "NESTED": return CompositeImageManager.CompositeImageIndex(new int[] { 401, 111 });
                    case "DROPPED": return 394;
                    case "EXTERNAL": return CompositeImageManager.CompositeImageIndex(new int[] { 418, 111 });
                    case "OBJECT": return CompositeImageManager.CompositeImageIndex(new int[] { 402, 111 });
                    case "CLUSTERED": return CompositeImageManager.CompositeImageIndex(new int[] { 399, 111 });
                }
                return 111;
            }
        }

        public string TableType
        {
            get { return tableType; }
        }

        public bool Partitioned
        {
            get { return tableType == "PARTITIONED"; }
        }

        protected override object EncapsulateData(object data)
        {
            return new TableCache(this, data);
        }

        /// <summary>
        /// When a type is set, the script path gets it appended, so location L with type IOT gives
        /// L/SCRIPT/IOT. If IsAnalystsApp() is true, the list leaves out triggers, partitions and
        /// subpartitions (nine children); otherwise it has twelve, and the script node is last in
        /// both.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            DDLScriptTrl ddlScriptTrl;
            if (string.IsNullOrEmpty(tableType))
            {
                ddlScriptTrl = new DDLScriptTrl(Location + "/SCRIPT", Connection);
            }
            else
            {
                ddlScriptTrl = new DDLScriptTrl(Location + "/SCRIPT" + "/" + tableType, Connection);
            }

            if (MapValidation.IsAnalystsApp())
            {
                return new TrlCollection(
                    ColumnViewControl.CreateTrl(this.Location + "/COLUMNS", this.Connection, Description),
                    Toad.Dov.TableDataViewControl.CreateTrl(this.Location + "/DATA", this.Connection, "Toad.chm", @"Database_Browser\Data.htm"),
                    new TableStatsTrl(this.Location + "/STATS", this.Connection),
                    new ListTableIndexesTrl(this.Location + "/INDEX", this.Connection),
                    new TableReferencesTrl(this.Location + "/REFERENTIAL", this.Connection),
                    TableConstraintViewControl.CreateTrl(this.Location + "/CONSTRAINTS", this.Connection, Description),
                                     TableSynonymTrl.CreateTrl(this.Location + "/SYNONYMS", this.Connection, Description),
                    new GrantsListTrl(this.Location + "/GRANTS", this.Connection),
                    ddlScriptTrl
                    );
            }

            return new TrlCollection(
                ColumnViewControl.CreateTrl(this.Location + "/COLUMNS", this.Connection, Description),
                Toad.Dov.TableDataViewControl.CreateTrl(this.Location + "/DATA", this.Connection, "Toad.chm", @"Database_Browser\Data.htm"),
                new TableStatsTrl(this.Location + "/STATS", this.Connection),
                new ListTableIndexesTrl(this.Location + "/INDEX", this.Connection),
                new TableReferencesTrl(this.Location + "/REFERENTIAL", this.Connection),
                TableConstraintViewControl.CreateTrl(this.Location + "/CONSTRAINTS", this.Connection, Description),
                new TriggerListTrl(this.Location + "/TRIGGER", this.Connection),
                TablePartitionViewControl.CreateTrl(this.Location + "/PARTITIONS", this.Connection, Description),
                TableSubPartitionViewControl.CreateTrl(this.Location + "/SUBPARTITIONS", this.Connection, Description),
                TableSynonymTrl.CreateTrl(this.Location + "/SYNONYMS", this.Connection, Description),
                new GrantsListTrl(this.Location + "/GRANTS", this.Connection),
                ddlScriptTrl
                );
        }

        #region ITrlSource Members

        /// <summary>
        /// Always uses Location/SCRIPT without the table type, unlike GetTrls, and returns that
        /// node's DDLScript; RecreateSource returns the same text.
        /// </summary>
        public string Source
        {
            get
            {
                DDLScriptTrl ddlScriptTrl;

                ddlScriptTrl = new DDLScriptTrl(Location + @"/SCRIPT", Connection);

                return ddlScriptTrl.DDLScript;
            }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        #endregion

        #region ITrlRelation Members

        /// <summary>
        /// Not cached: each call makes a new TablesReferredToTrl and queries again, unlike
        /// GetReferedBy.
        /// </summary>
        public TrlRelation[] GetReferedTo()
        {
            TrlParser ths = new TrlParser(this);
            TablesReferredToTrl trl = new TablesReferredToTrl(ths + "/REFERREDTO", Connection);
            return trl.GetTablesReferredTo();
        }

        /// <summary>
        /// The first call stores the result in CachedReferedBy, and later calls return that array
        /// for as long as HasCachedReferedBy is true.
        /// </summary>
        public TrlRelation[] GetReferedBy()
        {
            if (HasCachedReferedBy)
            {
                return CachedReferedBy;
            }

            TrlParser ths = new TrlParser(this);
            TablesReferredByTrl trl = new TablesReferredByTrl(ths + "/REFERREDTBY", Connection);
            CachedReferedBy = trl.GetTablesReferredBy();
            return CachedReferedBy;
        }

        #endregion

        /// <summary>
        /// The cast expects ColumnViewControl.CreateTrl to return a ShowListTrl and throws
        /// InvalidCastException otherwise.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            ShowListTrl trl = (ShowListTrl)ColumnViewControl.CreateTrl(this.Location + "/COLUMNS", this.Connection, Description);
            return trl.GetTrls();
        }

        #region ITrlDrop Members

        /// <summary>
        /// A TableIsQueueTrl decides the form: queue tables get an anonymous block calling
        /// SYS.DBMS_AQADM.DROP_QUEUE_TABLE, and other tables get DROP TABLE. The options argument
        /// is not read.
        /// </summary>
        public string GetDropSql(object options)
        {
            TrlParser ths = new TrlParser(this);

            TableIsQueueTrl queueTrl = new TableIsQueueTrl(this.Location + "/TableIsQueueTrl", this.Connection);
            bool queueTable = queueTrl.IsQueue;

            StringBuilder sb = new StringBuilder();

            if (queueTable)
            {
                sb.Append("BEGIN\n");
                sb.Append("SYS.DBMS_AQADM.DROP_QUEUE_TABLE ( QUEUE_TABLE => '");
                // Inside the single-quoted literal, apostrophes are doubled and null parts become
                // empty, so schema O'X with table T gives 'O''X.T'.
                sb.Append((ths.Schema ?? string.Empty).Replace("'", "''"));
                sb.Append(".");
                sb.Append((ths.DatabaseObject ?? string.Empty).Replace("'", "''"));
                sb.Append("');\n");
                sb.Append("END");
            }
            else
            {
                // Schema and name go inside double quotes as they are, so they are matched with
                // their exact case, for example "HR"."EMP".
                sb.Append("DROP TABLE ");
                sb.Append(@"""");
                sb.Append(ths.Schema);
                sb.Append(@"""");
                sb.Append(".");
                sb.Append(@"""");
                sb.Append(ths.DatabaseObject);
                sb.Append(@"""");
            }

            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        /// <summary>
        /// PURGE is offered only when the server's major version is 10 or higher, so 10.2 shows it
        /// and 9.2 does not; each read returns a new object.
        /// </summary>
        public object DropOptions
        {
            get
            {
                TableDropOptions options = new TableDropOptions();
                options.ShowPurge = (Connection.Version.Major >= 10);
                return options;
            }
        }

        #endregion

        #region ITrlDropOption Members
        public object GenerateSqlDropOptions
        {
            get { return ((ITrlDropOption)this).DropOptions; }
        }
        #endregion

        #region Truncate

        /// <summary>
        /// Makes two passes, each considering only TableTrl items on Oracle connections. The first
        /// collects their names for the confirmation dialog. After a Yes answer, the second cancels
        /// work on each connection, runs the formatted TruncateTable text outside a transaction and
        /// raises a Truncated notification. Other items are skipped, and nothing runs unless the
        /// answer is Yes.
        /// </summary>
        public static void Truncate(object sender, ITrl[] trls)
        {
            StringBuilder sb = new StringBuilder();
            using (Busy busy = new Busy())
            {
                foreach (ITrl trl in trls)
                {
                    if (trl is TableTrl && trl.Connection.Type == "Oracle")
                    {
                        sb.Append(trl.Name + "\r\n");
                    }
                }
            }

            if (ConfirmationForm.Show(
                Confirmations.ShowConfirmation,
                ConfirmationButtons.YesNo,
                System.Drawing.SystemIcons.Warning,
                Global.GetString("Truncate table"),
                Global.GetString("Are you sure you want to truncate the table (All data will be lost)?\r\nAll currently running queries on this connection will also need to be cancelled."), null, sb.ToString(), "", ""
                ) == DialogResult.Yes)
            {
                using (Busy busy = new Busy())
                {
                    foreach (ITrl trl in trls)
                    {
                        if (trl is TableTrl && trl.Connection.Type == "Oracle")
                        {
                            ((ToadDbConnection)trl.Connection).Cancel();
                            StringBuilder tsb = new StringBuilder();
                            tsb.AppendFormat(TruncateTable.String(trl.Connection, false), TrlScheme.ObjectName(trl));
                            ((ToadDbConnection)trl.Connection).ExecuteWithoutTransaction(ConnectionType.Custom, tsb.ToString());
                            NotificationManager.DBObjectAlert(sender, trl, ObjectActivity.Truncated, null);
                        }
                    }
                }
            }
        }

        #endregion

        #region ITrlRename Members

        /// <summary>
        /// Only the old table name goes through DoeUtils.QuoteSql; the schema and newName are
        /// inserted as given, and the statement ends with a semicolon.
        /// </summary>
        public string GetRenameSQL(string newName)
        {
            TrlParser p = new TrlParser(this.Location);
            string sql = "ALTER TABLE " + p.Schema + "." + DoeUtils.QuoteSql(p.DatabaseObject) + " RENAME TO " + newName + ";";

            return sql;
        }

        public ITrl GetRenamedTrl(string newName)
        {
            TrlParser p = new TrlParser(this);
            p.DatabaseObject = newName;

            return new TableTrl(p.ToString(), base.Connection, tableType);
        }

        #endregion

        #region ITrlFlashBack Members

        /// <summary>
        /// The table is named without its schema, and RENAME TO is added only when newName differs
        /// from the object name, compared by case; object T restored as T2 adds RENAME TO T2.
        /// </summary>
        public string GetFlashBackSQL(string newName)
        {
            TrlParser p = new TrlParser(this.Location);
            string sql = "FLASHBACK TABLE " + DoeUtils.QuoteSql(p.DatabaseObject) + " TO BEFORE DROP ";

            if (p.DatabaseObject != newName)
                sql += " RENAME TO " + newName;

            return sql;
        }

        /// <summary>
        /// Keeps the stored table type, so a node built from a DROPPED table is DROPPED again and
        /// looks up its original name in the constructor.
        /// </summary>
        public ITrl GetFlashBackTrl(string newName)
        {
            TrlParser p = new TrlParser(this);
            p.DatabaseObject = newName;

            return new TableTrl(p.ToString(), base.Connection, tableType);
        }

        #endregion

        #region ITrlComment Members

        /// <summary>
        /// Falls back to the constructor's Description when the stored comment is null or empty,
        /// which happens when both the parsed object name and the table type are empty.
        /// </summary>
        public string Comment
        {
            get
            {
                if (!string.IsNullOrEmpty(comment))
                {
                    return comment;
                }
                else
                {
                    return Description;
                }
            }
        }

        #endregion
    }
}
