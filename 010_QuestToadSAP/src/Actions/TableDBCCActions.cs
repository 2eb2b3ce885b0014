/*
 * Generates DBCC maintenance scripts for the selected tables: check table, check verify, fix text
 * and reindex. Each script opens in a new editor without being run. Every method writes a header
 * and a syntax reminder, then one command per table node, skipping other node kinds. Schema and
 * table names are quoted only when the connection's scheme says they need it. Three methods emit a
 * USE switch only when the schema differs from the previous table's and pass a quoted three-part
 * literal. Check verify passes schema and table separately and emits no switch.
 */
using System;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using DevExpress.XtraBars;
using Quest.Toad.Editor;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Table;

namespace Quest.Toad.SAP.Actions
{
    public static class TableDBCCActions
    {

        public static void CheckTable(object sender, ITrl[] trls)
        {
            // Tracks the schema last switched to. Because it starts empty, any non-empty schema
            // forces a switch before the first table.
            string owner = string.Empty;
            AseSqlBuilder builder = new AseSqlBuilder(Global.CurrentConnection) { Batch = true };
            builder.AppendLine("/** Check Table **/");
            builder.AppendLine("/** Syntax: dbcc checktable (table_name | table_id [, skip_ncindex | fix_spacebits | \"check spacebits\" | bottom_up | NULL[, partition_name | partition_id) **/");
            builder.AppendLine("");

            foreach (ITrl trl in trls)
            {
                if (trl is TableTrl)
                {
                    SybaseScheme scheme = (SybaseScheme)trl.Connection.Scheme;
                    string unquotedOwner = trl.Parser.Schema;
                    // Quoting follows the scheme's rule: a plain name passes through unchanged,
                    // and only names that need quoting are wrapped.
                    string owner2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedOwner) ? scheme.Quote(trl.Connection, unquotedOwner, true) : unquotedOwner;
                    string unquotedTable = trl.Parser.DatabaseObject;
                    string table2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedTable) ? scheme.Quote(trl.Connection, unquotedTable, true) : unquotedTable;
                    // Consecutive tables in one schema share a single switch. For example, tables
                    // in sales, sales and hr give a switch to sales, two checks, a switch to hr
                    // and one check. Node order matters: sales, hr, sales switches three times.
                    if (!owner.Equals(owner2))
                    {
                        builder.Use(owner2);
                        owner = owner2;
                    }
                    // The argument is a quoted literal of schema, owner and table, with the owner
                    // from the first parser extra field. For example, sales, dbo and orders give
                    // 'sales.dbo.orders'.
                    table2 = string.Format("'{0}.{1}.{2}'", owner2, trl.Parser.Extra[0], table2);
                    builder.CheckTable(table2);
                }
            }

            EditorForm form = new EditorForm();
            form.ReceiveSql(builder.ToString());
            Global.MainForm.AddDocument(form);
        }

        /// <summary>
        /// Unlike the other three methods, no switch is written; schema and table go to the builder
        /// as separate arguments.
        /// </summary>
        public static void CheckVerify(object sender, ITrl[] trls)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Global.CurrentConnection) { Batch = true };
            builder.AppendLine("/** Check Verify **/");
            builder.AppendLine("/** Syntax: dbcc checkverify (dbname[, tblname[, ignore_exclusions]]) **/");
            builder.AppendLine("");

            foreach (ITrl trl in trls)
            {
                if (trl is TableTrl)
                {
                    SybaseScheme scheme = (SybaseScheme)trl.Connection.Scheme;
                    string unquotedOwner = trl.Parser.Schema;
                    string owner2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedOwner) ? scheme.Quote(trl.Connection, unquotedOwner, true) : unquotedOwner;
                    string unquotedTable = trl.Parser.DatabaseObject;
                    string table2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedTable) ? scheme.Quote(trl.Connection, unquotedTable, true) : unquotedTable;
                    builder.CheckVerify(owner2, table2);
                }
            }

            EditorForm form = new EditorForm();
            form.ReceiveSql(builder.ToString());
            Global.MainForm.AddDocument(form);
        }

        public static void CheckFixText(object sender, ITrl[] trls)
        {
            string owner = string.Empty;
            AseSqlBuilder builder = new AseSqlBuilder(Global.CurrentConnection) { Batch = true };
            builder.AppendLine("/** Check Fix Text **/");
            builder.AppendLine("/** Syntax: dbcc fix_text ({table_name | table_id}) **/");
            builder.AppendLine("");

            foreach (ITrl trl in trls)
            {
                if (trl is TableTrl)
                {
                    SybaseScheme scheme = (SybaseScheme)trl.Connection.Scheme;
                    string unquotedOwner = trl.Parser.Schema;
                    string owner2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedOwner) ? scheme.Quote(trl.Connection, unquotedOwner, true) : unquotedOwner;
                    string unquotedTable = trl.Parser.DatabaseObject;
                    string table2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedTable) ? scheme.Quote(trl.Connection, unquotedTable, true) : unquotedTable;
                    // Same switching rule as CheckTable, so each fix text command follows the
                    // switch to its table's schema.
                    if (!owner.Equals(owner2))
                    {
                        builder.Use(owner2);
                        owner = owner2;
                    }
                    // Same quoted three-part literal as CheckTable.
                    table2 = string.Format("'{0}.{1}.{2}'", owner2, trl.Parser.Extra[0], table2);
                    builder.CheckFixText(table2);
                }
            }

            EditorForm form = new EditorForm();
            form.ReceiveSql(builder.ToString());
            Global.MainForm.AddDocument(form);
        }

        public static void CheckReindex(object sender, ITrl[] trls)
        {
            // Starting empty again makes the first table emit a switch.
            string owner = string.Empty;
            AseSqlBuilder builder = new AseSqlBuilder(Global.CurrentConnection) { Batch = true };
            builder.AppendLine("/** Check Reindex **/");
            builder.AppendLine("/** Syntax: dbcc reindex ({table_name | table_id}) **/");
            builder.AppendLine("");

            foreach (ITrl trl in trls)
            {
                if (trl is TableTrl)
                {
                    SybaseScheme scheme = (SybaseScheme)trl.Connection.Scheme;
                    string unquotedOwner = trl.Parser.Schema;
                    string owner2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedOwner) ? scheme.Quote(trl.Connection, unquotedOwner, true) : unquotedOwner;
                    string unquotedTable = trl.Parser.DatabaseObject;
                    string table2 = scheme.NeedsQuoteInSql(trl.Connection, unquotedTable) ? scheme.Quote(trl.Connection, unquotedTable, true) : unquotedTable;
                    if (!owner.Equals(owner2))
                    {
                        builder.Use(owner2);
                        owner = owner2;
                    }
                    // The reindex target uses the same quoted three-part form.
                    table2 = string.Format("'{0}.{1}.{2}'", owner2, trl.Parser.Extra[0], table2);
                    builder.CheckReindex(table2);
                }
            }

            // The script is only opened; the user runs it from the editor.
            EditorForm form = new EditorForm();
            form.ReceiveSql(builder.ToString());
            Global.MainForm.AddDocument(form);
        }

    }
}
