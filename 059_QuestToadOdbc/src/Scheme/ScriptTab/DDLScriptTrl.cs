/*
 * Builds a CREATE script for a table, view or synonym reached through an ODBC connection and shows
 * it in a script tab. The object type, name, schema and optional owner are read from the trl
 * string when the object is built. GenerateDDL borrows a metadata connection and picks one builder
 * by object type; each builder formats its text and stores it in ddlScript. ConvertDDLToDataTable
 * then wraps that text in a one-row table returned as BackgroundData, while Source, RecreateSource
 * and DDLScript read ddlScript directly. Table scripts come from ODBC catalog calls; views and
 * synonyms use catalog queries specific to the database, and other views get a column-list
 * skeleton.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;

using System.Text;
using System.Windows.Forms;

using ODBCAPI = Quest.Toad.NativeOdbc.OdbcAPI;

using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Formatting;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Dov;
using Quest.Toad.Processing;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;
using Quest.Toad.Util;

// ReSharper disable once CheckNamespace
namespace Quest.Toad.Odbc.Scheme.ScriptTab
{
    public class DDLScriptTrl : BackgroundCachedTrl,
        ITrlShowExtended, ITrlSource
    {
        /// <summary>
        /// Metadata connection held by GenerateDDL for one generation. The view and synonym
        /// builders read it, so they work only between its acquire and release there.
        /// </summary>
        private NativeOdbcConnection internalConnection;
        private string objectType = string.Empty;
        /// <summary>
        /// Last generated script, overwritten by whichever builder runs. Source and RecreateSource
        /// return it as it stands, so it is empty until the first generation.
        /// </summary>
        protected string ddlScript = string.Empty;
        protected string objectName = string.Empty;
        /// <summary>
        /// Owner segment from the trl's first extra part. It stays empty when there is none, and
        /// the table builder then falls back to the schema.
        /// </summary>
        protected string ownerObject = string.Empty;
        private string objectSchema = string.Empty;

        private const string LOGMODULE = "ODBC_SCRIPT_TAB";

        /// <summary>
        /// Read only by the Netezza view query, where it switches the OBJTYPE filter. The generated
        /// text still begins with CREATE VIEW.
        /// </summary>
        public bool IsMaterializedView { get; set; }

        public DDLScriptTrl(string trl, IConnection conn) : base(trl, conn)
        {                       
            // Set name so the tab has sensible default name.
            Name = Global.GetString("Script");
            // A separate parse of the same trl string supplies the type that GetObjectDDL switches
            // on.
            TrlParser trlParser = new TrlParser(trl);

            objectType = trlParser.Type;
            this.objectName = trlParser.DatabaseObject;
            this.objectSchema = trlParser.Schema;

            // Extra may be null or empty for trls without an owner segment; ownerObject then keeps
            // its empty default.
            if (Parser.Extra != null && Parser.Extra.Length > 0)
            {
                ownerObject = Parser.Extra[0];
            }
        }

        /// <summary>
        /// Each read runs a full generation. The result is null if acquiring the connection or
        /// building the script threw.
        /// </summary>
        protected override object BackgroundData => GenerateDDL();

        /// <summary>
        /// Acquires the metadata connection, fills ddlScript through GetObjectDDL, and converts the
        /// script to a table. Failures are logged and leave the result null.
        /// </summary>
        private FastTable GenerateDDL()
        {
            FastTable ddlTable = null;

            using (new Busy())
            {
                try
                {
                    // Stored in the field rather than a local, because GetViewDDL and
                    // GetSynonymDDL take the connection from internalConnection.
                    internalConnection = (NativeOdbcConnection)Connection.Db(ConnectionType.Metadata);
                    try
                    {
                        GetObjectDDL();
                        ddlTable = ConvertDDLToDataTable();
                    }
                    catch (Exception ex)
                    {
                        DebugLogging.Error(LOGMODULE, "GenerateDDL: {0}", ex.Message);
                    }
                    finally
                    {
                        // Rollback runs before release so the connection goes back to the pool
                        // with no open work, even when the builder threw.
                        Connection.RollbackConnection(internalConnection);
                        Connection.Release(internalConnection);
                    }
                }
                catch (Exception ex)
                {
                    DebugLogging.Error(LOGMODULE, "GenerateDDL: {0}", ex.Message);
                }
            }

            return ddlTable;
        }

        private void GetObjectDDL()
        {
            // Object types other than TABLE, VIEW and SYNONYM match no case. ddlScript then keeps
            // its previous value, empty on first use.
            switch (objectType)
            {
                case "TABLE":
                    GetTableDDL();
                    break;

                case "VIEW":
                    GetViewDDL();
                    break;

                case "SYNONYM":
                    GetSynonymDDL();
                    break;
            }
        }

        /// <summary>
        /// Doubles single quotes so a name can sit inside a quoted SQL literal: O'Neil becomes
        /// O''Neil. Null passes through as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Doubles double quotes so a name can sit inside a quoted identifier: a"b becomes a""b.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value?.Replace("\"", "\"\"");
        }

        private void GetSynonymDDL()
        {
            var ddl = new StringBuilder();
            // Only Netezza is handled. For other databases ddl stays empty and the script becomes
            // the formatted empty string.
            if (internalConnection.IsNetezza)
            {
                try
                {
                    // The schema part of the trl is used as the database name in the three-part
                    // name "db".._V_SYNONYM, with the default schema left blank.
                    var ft = internalConnection.ExecuteSQL($@"SELECT REFDATABASE, REFSCHEMA, REFOBJNAME FROM ""{EscapeIdentifier(this.objectSchema)}"".._V_SYNONYM WHERE SYNONYM_NAME = '{EscapeLiteral(this.objectName)}'");
                    // No matching synonym returns at once with an empty script, skipping the
                    // formatter.
                    if (ft.Rows.Count <= 0)
                    {
                        ddlScript = string.Empty;
                        return;
                    }
                    var item = ft.Rows[0];

                    string refDb = string.Empty;
                    string refSchema = string.Empty;
                    string refObj = string.Empty;

                    // Each reference column is read only if the result has it; otherwise its part
                    // of the target name stays empty.
                    if (ft.Columns.Contains("REFDATABASE"))
                        refDb = OdbcUtil.GetQoutedNameIfNeeded(item["REFDATABASE"].ToString(), Connection);

                    if (ft.Columns.Contains("REFSCHEMA"))
                        refSchema = OdbcUtil.GetQoutedNameIfNeeded(item["REFSCHEMA"].ToString(), Connection);

                    if (ft.Columns.Contains("REFOBJNAME"))
                        refObj = OdbcUtil.GetQoutedNameIfNeeded(item["REFOBJNAME"].ToString(), Connection);

                    // Produces, for example, CREATE SYNONYM db.owner.syn FOR
                    // refdb.refschema.refobj; with each part quoted only where the scheme says it
                    // needs quoting.
                    ddl.AppendFormat("CREATE SYNONYM {0}.{1}.{2} FOR {3}.{4}.{5};", OdbcUtil.GetQoutedNameIfNeeded(this.objectSchema, Connection), OdbcUtil.GetQoutedNameIfNeeded(this.ownerObject, Connection), OdbcUtil.GetQoutedNameIfNeeded(this.objectName, Connection),
                        OdbcUtil.GetQoutedNameIfNeeded(refDb, Connection), OdbcUtil.GetQoutedNameIfNeeded(refSchema, Connection), OdbcUtil.GetQoutedNameIfNeeded(refObj, Connection));
                }
                catch (Exception ex)
                {
                    DebugLogging.Error(LOGMODULE, "GetSynonymDDL: {0}", ex.Message);
                }
            }

            this.ddlScript = SqlFormatter.FormatText(((OdbcToadConnection)Connection).Parser, ddl.ToString());
        }

        private void GetViewDDL()
        {
            var ddl = new StringBuilder();
            // Quoted once here and reused by every branch's CREATE VIEW header.
            string completeObjectName = Connection.Scheme.NeedsQuoteInSql(Connection, this.objectName) ? Connection.Scheme.Quote(Connection, this.objectName, true) : this.objectName;
            if (internalConnection.IsVertica)
            {
                try
                {
                    // Vertica keeps the view body in VIEWS.view_definition; ExtractScript appends
                    // it after the header.
                    var ft = internalConnection.ExecuteSQL($@"select view_definition from VIEWS where table_schema = '{EscapeLiteral(Parser.Schema)}' and table_name = '{EscapeLiteral(this.objectName)}'");
                    ddl.Append("CREATE VIEW " + completeObjectName);
                    ddl.AppendLine(" AS");
                    ExtractScript(ft, ddl);
                }
                catch (Exception ex)
                {
                    DebugLogging.Error(LOGMODULE, "GetViewDDL: {0}", ex.Message);
                }
            }
            else if (internalConnection.IsNetezza)
            {
                try
                {
                    // Netezza and PostgreSQL switch to the trl's schema first, because their
                    // catalog views are read in the current database.
                    internalConnection.ChangeDatabase(Parser.Schema);
                    string owner = "OWNER";
                    string objectFilter = IsMaterializedView ? "MATERIALIZED VIEW" : "VIEW";
                    // From version 7.0.3 on, the filter column is SCHEMA rather than OWNER, and it
                    // is compared with the trl's owner segment.
                    if (Connection.Version >= new DatabaseVersion("7.0.3"))
                        owner = "SCHEMA";

                    FastTable ft = internalConnection.ExecuteSQL($@"select DEFINITION from _V_VIEW where OBJTYPE='{objectFilter}' and {owner} = '{EscapeLiteral(ownerObject)}' and VIEWNAME = '{EscapeLiteral(Parser.DatabaseObject)}'");
                    ddl.Append("CREATE VIEW " + completeObjectName);
                    ddl.AppendLine(" AS");
                    ExtractScript(ft, ddl);
                }
                catch (Exception ex)
                {
                    DebugLogging.Error(LOGMODULE, "GetViewDDL: {0}", ex.Message);
                }
            }
            else if (internalConnection.IsPostgreSQL)
            {
                try
                {
                    internalConnection.ChangeDatabase(Parser.Schema);
                    // PostgreSQL's pg_views gives only the SELECT body, so the CREATE VIEW header
                    // is prepended by hand.
                    FastTable ft = internalConnection.ExecuteSQL($@"select definition from pg_views where viewname = '{EscapeLiteral(Parser.DatabaseObject)}' and schemaname = '{EscapeLiteral(Parser.Schema)}'");
                    ddl.Append("CREATE VIEW " + completeObjectName);
                    ddl.AppendLine(" AS");
                    ExtractScript(ft, ddl);
                }
                catch (Exception ex)
                {
                    DebugLogging.Error(LOGMODULE, "GetViewDDL: {0}", ex.Message);
                }
            }
            else
            {            
                // Other databases give no view text here, so a skeleton is built from the column
                // list, with a FROM placeholder to be filled in by the user.
                ddl.Append("CREATE VIEW " + completeObjectName);
                ddl.AppendLine(" AS");
                ddl.Append("  SELECT ");

                FastTable columns = internalConnection.HasOwner ? internalConnection.GetColumns(Parser.Schema, ownerObject, this.objectName) : internalConnection.GetColumns(null, Parser.Schema, this.objectName);

                foreach (FastRow column in columns.Rows)
                {
                    string colName = GetQuotedName(column["COLUMN_NAME"].ToString());
                    if (Connection.Scheme.NeedsQuoteInSql(Connection, this.Name))
                    {
                        ddl.Append(Connection.Scheme.Quote(Connection, colName, true));
                    }
                    else
                    {
                        ddl.Append(colName);
                    }

                    ddl.Append(", ");
                }

                // Each column is followed by ", ", so for columns a and b the text is "SELECT a,
                // b, ". Removing the comma leaves "SELECT a, b " and the trailing space separates
                // FROM.
                ddl.Remove(ddl.Length - 2, 1);
                ddl.Append("FROM <table_name>;");
            }

            this.ddlScript = SqlFormatter.FormatText(((OdbcToadConnection)Connection).Parser, ddl.ToString());
        }

        /// <summary>
        /// Appends the first column of each row as one line. Rows whose first value is not a
        /// string, such as DB nulls, are skipped.
        /// </summary>
        private void ExtractScript(FastTable table, StringBuilder sb)
        {
            foreach (var row in table.Rows)
            {
                if (row.ItemArray != null && row.ItemArray.Length > 0 && row.ItemArray[0] is string)
                    sb.AppendLine((string)row.ItemArray[0]); 
            }
        }

        /// <summary>
        /// Builds CREATE TABLE from the driver's column, primary key and foreign key catalogs, with
        /// a DISTRIBUTE ON clause added for Netezza.
        /// </summary>
        protected virtual void GetTableDDL()
        {
            var ddl = new StringBuilder();
            ddl.Append("CREATE TABLE ");
            ddl.Append(TrlScheme.ObjectName(this));
            ddl.AppendLine("(");

            // This builder acquires and releases its own metadata connection, separate from
            // internalConnection, and switches it to the connection's last schema.
            NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Metadata);
            conn.ChangeDatabase(Connection.LastSchema);
            FastTable pkTable = null;
            FastTable fkTable = null;
            FastTable columnsTable = null;
            SortedList<int, String> distributekeys = new SortedList<int, string>();

            try
            {
                // The owner segment qualifies the key lookups when present; otherwise the schema
                // does.
                string schm = ownerObject;
                if (string.IsNullOrEmpty(schm))
                    schm = Parser.Schema;

                // File-based databases take no schema argument, so null is passed.
                if (((OdbcToadConnection)Connection).IsFileBasedDatabase)
                    schm = null;

                pkTable = conn.GetPrimaryKeys(schm, this.objectName);
                fkTable = conn.GetForeignKeys(schm, this.objectName, ODBCAPI.ForeignKeyType.SQL_FOREIGN_KEY_PK);
                columnsTable = GetColumns(conn);

            }
            catch (Exception ex)
            {
                DebugLogging.Error(LOGMODULE, "GetViewDDL: {0}", ex.Message);
            }
            finally
            {
                Connection.Release(conn);
            }

            // One-based position of the current column, used to tell whether another column
            // follows.
            int i = 1;
            foreach (FastRow row in columnsTable.Rows)
            {
                ddl.Append("  ");
                ddl.Append(GetQuotedName(row["COLUMN_NAME"].ToString()));
                ddl.Append(" ");

                ddl.Append(ColumnList.ColumnTrl.ContructDatatype(row))
                    .Append(" ");

                // In the catalog result, NULLABLE is "0" for columns that do not allow nulls.
                if (row["NULLABLE"].ToString().Equals("0"))
                {
                    ddl.Append("NOT NULL");
                }

                // A comma follows every column but the last. With 3 columns: 3>1 and 3>2 add
                // commas, and 3>3 does not. The constraints below begin with their own comma.
                if (columnsTable.Rows.Count > i++)
                {
                    ddl.AppendLine(",");
                }
                // DISTSEQNO gives the column's place in the distribution key. A duplicate sequence
                // number makes SortedList.Add throw, and a non-numeric value makes int.Parse
                // throw; both are logged and that column is left out.
                if (conn.IsNetezza)
                {
                    try 
                    { 
                        if (row["DISTSEQNO"] != null)
                            distributekeys.Add(int.Parse(row["DISTSEQNO"].ToString()), GetQuotedName(row["COLUMN_NAME"].ToString()));
                    }
                    catch (Exception e)
                    {
                        NativeOdbc.Debug.WriteLine("Error while determining distribution keys: ");
                        NativeOdbc.Debug.WriteLine(e.Message);
                        DebugLogging.Error(LOGMODULE, "GetTableDDL: Error while determining distribution keys: {0}", e.Message);
                    }
                }
            }

            // All primary key rows form one constraint. The name and header are written from the
            // first row, and the column names from every row.
            if (pkTable != null && pkTable.Count > 0)
            {
                ddl.AppendLine(",");
                int j = 1;
                foreach (var row in pkTable.Rows)
                {
                    if (j == 1) // first
                    {
                        var name = row["PK_NAME"] == null ? string.Empty : row["PK_NAME"].ToString();
                        // Informix output drops the constraint name, and AS400 prefixes it with
                        // the quoted schema.
                        if (!String.IsNullOrEmpty(name) && !conn.IsInformix)
                        {
                            ddl.Append("  CONSTRAINT ");
                            if (conn.IsAS400)
                            {
                                ddl.Append(GetQuotedName(Parser.Schema) + ".");
                            }
                            ddl.Append(name + "  PRIMARY KEY (");
                        }
                        else
                        {
                            ddl.Append("  PRIMARY KEY (");
                        }
                    }

                    ddl.Append(GetQuotedName(row["COLUMN_NAME"].ToString()));

                    // Separates key columns the same way as the column list: a comma after every
                    // row but the last.
                    if (pkTable.Rows.Count > j++)
                    {
                        ddl.Append(", ");
                    }
                }

                ddl.Append(")");
            }

            if (fkTable != null && fkTable.Count > 0)
            {
                // One group per named foreign key, so a composite key becomes a single FOREIGN KEY
                // clause that lists its columns in row order.
                foreach (var fkGroup in GroupForeignKeyRows(fkTable))
                {
                    var row = fkGroup[0];
                    ddl.AppendLine(",");

                    var name = row["FK_NAME"] == null ? string.Empty : row["FK_NAME"].ToString();
                    if (!String.IsNullOrEmpty(name) && !conn.IsInformix)
                    {
                        ddl.Append("  CONSTRAINT ");
                        if (conn.IsAS400)
                        {
                            ddl.Append(GetQuotedName(Parser.Schema) + ".");
                        }

                        ddl.Append(name + "  FOREIGN KEY (");
                    }
                    else
                    {
                        ddl.Append("  FOREIGN KEY (");
                    }

                    AppendKeyColumns(ddl, fkGroup, "FKCOLUMN_NAME");
                    ddl.Append(") REFERENCES ");
                    // The number of qualifying parts the connection uses decides the referenced
                    // table's form: 1 gives table, 2 gives schema.table, and any other count gives
                    // catalog.schema.table.
                    switch (OdbcScheme.NumSchemaArgs((OdbcToadConnection)Connection, "", new string[0]))
                    {
                        case 1:
                            ddl.Append(GetQuotedName(row["PKTABLE_NAME"].ToString()));
                            break;

                        case 2:
                            // a driver that reports databases as catalogs (MariaDB) gives no schema: the catalog qualifies
                            ddl.Append(GetQuotedName((row["PKTABLE_SCHEM"] ?? row["PKTABLE_CAT"]).ToString()));
                            ddl.Append(".");
                            ddl.Append(GetQuotedName(row["PKTABLE_NAME"].ToString()));

                            break;

                        default:
                            ddl.Append(GetQuotedName(row["PKTABLE_CAT"].ToString()));
                            ddl.Append(".");
                            ddl.Append(GetQuotedName(row["PKTABLE_SCHEM"].ToString()));
                            ddl.Append(".");
                            ddl.Append(GetQuotedName(row["PKTABLE_NAME"].ToString()));

                            break;
                    }

                    ddl.Append(" (");
                    AppendKeyColumns(ddl, fkGroup, "PKCOLUMN_NAME");
                    ddl.Append(")");
                }
            }

            // The closing parenthesis goes on its own line after the last column or constraint.
            ddl.AppendLine("");
            ddl.Append(")");
            // Keys are read by sequence number 1 to Count, so the DISTSEQNO values are expected to
            // run from 1 to n without gaps.
            if (conn.IsNetezza && distributekeys.Count > 0)
            {
                ddl.AppendLine("");
                ddl.Append("DISTRIBUTE on (");
                for (int i1 = 1; i1 <= distributekeys.Count; i1++)
                {
                    if (i1 > 1)
                        ddl.Append(", ");
                    ddl.Append(distributekeys[i1]);
                }
                ddl.Append(")");
            }
            ddl.Append(";");

            this.ddlScript = SqlFormatter.FormatText(((OdbcToadConnection)Connection).Parser, ddl.ToString());
        }

        /// <summary>
        /// Groups foreign key rows by FK_NAME, in the order the keys first appear: the rows of a
        /// multi-column key make one constraint. A row without a name stays a group of its own.
        /// </summary>
        protected static List<List<FastRow>> GroupForeignKeyRows(FastTable fkTable)
        {
            // fkGroups keeps the order in which keys first appear; fkByName finds an existing
            // group by name.
            var fkGroups = new List<List<FastRow>>();
            var fkByName = new Dictionary<string, List<FastRow>>();
            foreach (FastRow keyRow in fkTable.Rows)
            {
                var keyName = keyRow["FK_NAME"] == null ? string.Empty : keyRow["FK_NAME"].ToString();
                List<FastRow> fkGroup;
                // An empty name always starts a new group and is never recorded. Rows FK_A c1,
                // FK_B c2, FK_A c3 give the groups [c1, c3] and [c2].
                if (string.IsNullOrEmpty(keyName) || !fkByName.TryGetValue(keyName, out fkGroup))
                {
                    fkGroup = new List<FastRow>();
                    fkGroups.Add(fkGroup);
                    if (!string.IsNullOrEmpty(keyName)) fkByName[keyName] = fkGroup;
                }
                fkGroup.Add(keyRow);
            }
            return fkGroups;
        }

        /// <summary>
        /// Appends the quoted names in the given column of a foreign key's rows, comma-separated.
        /// </summary>
        protected void AppendKeyColumns(StringBuilder sb, List<FastRow> fkGroup, string column)
        {
            // fkGroup[0] is the row that set the constraint name, so column order follows catalog
            // row order.
            for (int c = 0; c < fkGroup.Count; c++)
            {
                if (c > 0) sb.Append(", ");
                sb.Append(GetQuotedName(fkGroup[c][column].ToString()));
            }
        }

        /// <summary>
        /// Quotes a name only when the connection's scheme reports that SQL needs it; otherwise the
        /// name is returned unchanged.
        /// </summary>
        protected string GetQuotedName(string name)
        {
            ITrlScheme scheme = Connection.Scheme;
            if (!scheme.NeedsQuoteInSql(Connection, name))
            {
                return name;
            }

            return scheme.Quote(Connection, name, true);
        }

        /// <summary>
        /// Each read regenerates the script on the calling thread, borrowing and releasing a
        /// connection, and discards the table that GenerateDDL built.
        /// </summary>
        public string DDLScript
        {
            get
            {
                GenerateDDL();
                return this.ddlScript;
            }
        }

        /// <summary>
        /// Wraps the script in a one-column, one-row table whose single Text cell holds the
        /// formatted script.
        /// </summary>
        protected FastTable ConvertDDLToDataTable()
        {
            FastTable toDisplay = new FastTable();
            FastColumn column = new FastColumn("Text", Type.GetType("System.String"));
            toDisplay.Columns.Add(column);            

            // fix Formatter strange behaviour    
            ddlScript = ddlScript.Replace("\n \n", ";\n \n");

            // Format can rewrite ddlScript, so the stored script matches what is displayed.
            toDisplay.AddRowAccepted(new object[] { Format() });
            return toDisplay;
        }

        /// <summary>
        /// Views get a second formatting pass with tag lines removed. Other types, and empty view
        /// scripts, are returned unchanged.
        /// </summary>
        private string Format()
        {
            if (objectType == "VIEW" && ddlScript.Length > 0)
            {
                ddlScript = SqlFormatter.FormatText(((Quest.Toad.Db.Connection)Connection).Parser, ddlScript);
                ddlScript = SqlFormatter.RemoveTagLines(ddlScript);
                return ddlScript;
            }

            return ddlScript;
        }

        /// <summary>
        /// With an owner-aware driver, the schema is passed as catalog and the owner as schema;
        /// otherwise the schema is passed as schema with no catalog.
        /// </summary>
        protected virtual FastTable GetColumns(NativeOdbcConnection connection)
        {
            FastTable columnsTable = connection.HasOwner ? connection.GetColumns(Parser.Schema, ownerObject, this.objectName) : connection.GetColumns(null, Parser.Schema, this.objectName);        
            return columnsTable;
        }

        #region ITrlShowExtended Members

        public override string Description => Global.GetString("Retrieving DDL");

        #endregion
        #region IBackgroundTask Members

        /// <summary>
        /// Generation cannot be stopped once started; Cancel below does nothing.
        /// </summary>
        public override bool CanCancel => false;

        public override int TotalSteps => -1;

        public override bool Processing => true;

        public override int FinishedSteps => 0;

        public override void Cancel()
        {
        }

        #endregion

        /// <summary>
        /// Reuses the previous control when it is a BaseScriptControl. SimpleExtensible is attached
        /// only to a newly created control, so a reused control is not extended twice.
        /// </summary>
        public Control Show(Control previous)
        {
            BaseScriptControl control = (previous as BaseScriptControl) ?? new BaseScriptControl();
            control.ScriptTrl = this;
            var container = control as ContainerControl;
            if (control != previous && container != null && control != null)
            {
                new SimpleExtensible(container, Connection);
            }

            return control;
        }

        public Control Show()
        {
            return Show(null);
        }

        #region ITrlSource Members

        /// <summary>
        /// Both return the stored script without regenerating it.
        /// </summary>
        public string Source => ddlScript;

        public string RecreateSource => ddlScript;

        #endregion
    }
}
