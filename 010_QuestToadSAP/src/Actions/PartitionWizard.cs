/*
 * Handles two table partition commands from the UI. CreatePartition finds the table object the
 * command was invoked on and opens the partition wizard dialog for it modally. DropPartition finds
 * the table the same way and asks the server for its partition type. It then builds a SQL script
 * that either drops the table's list or range partitions or repartitions it round-robin on its
 * first column. The script opens in a new editor document on the table's connection and is not run
 * here.
 */
using DevExpress.XtraBars;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Doe.ASE.Table.PartitionWizard;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.DatabaseBrowser;

namespace Quest.Toad.SAP.Actions
{
    /// <summary>
    /// Summary description for PartitionWizard.
    /// </summary>
    public sealed class PartitionWizard
    {
        public static void CreatePartition(object sender, ItemClickEventArgs e)
        {
            // The menu item maps back to its action entry; when no entry is registered for the
            // item, the command does nothing.
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                ITrl trl;
                // From the object palette, the first data object is taken as is. Elsewhere the
                // context object is preferred, and the first data object replaces it only when the
                // context is not a table and that data object is one.
                if (sender is ObjectPaletteControl)
                {
                    ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
                    trl = trls[0];
                }
                else
                {
                    trl = UIActionEntry.GetContextTrl(entry);
                    if (!(trl is TableTrl))
                    {
                        var trls = entry.UIInvocationPoint.GetDataTrls();
                        if (trls.Length > 0 && trls[0] is TableTrl)
                        {
                            trl = trls[0];
                        }
                    }
                }
                // The form is disposed when the modal dialog closes.
                using (PartitionWizardForm form = new PartitionWizardForm(trl))
                {
                    form.ShowDialog();
                }
            }
        }

        public static void DropPartition(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                StringBuilder sb = new StringBuilder();

                ITrl trl;
                if (sender is ObjectPaletteControl)
                {
                    ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
                    trl = trls[0];
                }
                else
                {
                    trl = UIActionEntry.GetContextTrl(entry);
                }

                // Extra[0] qualifies the table name in the alter statements, while Parser.Schema
                // is used below as the database in the use statement. Each identifier is quoted
                // only when the connection's scheme reports that it needs quoting.
                string schema = trl.Parser.Extra[0];
                string tableName = trl.Name;
                string columnName = System.Linq.Enumerable.First(trl.GetColumnTrls()).Name;

                if (trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, schema))
                {
                    schema = trl.Connection.Scheme.Quote(trl.Connection, schema, true);
                }
                if (trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, tableName))
                {
                    tableName = trl.Connection.Scheme.Quote(trl.Connection, tableName, true);
                }
                if (trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, columnName))
                {
                    columnName = trl.Connection.Scheme.Quote(trl.Connection, columnName, true);
                }

                // For Sybase connections, the script starts by switching to the table's database
                // and ends that batch with the connection's terminator.
                if (trl.Connection.Provider is SybaseProvider)
                {
                    sb.AppendFormat("use {0}\n{1}\n\n", trl.Parser.Schema, trl.Connection.BatchTerminator);
                }

                ITrl queryTrl = PartitionInfoTab.CreatePartitionTypeTrl(trl as TableTrl, trl.Connection);
                FastTable fastTable = ((ShowTrl)queryTrl).FastTable;
                // When the partition-type query returns no rows, no alter statement is added, and
                // the editor receives only the optional use batch.
                if (fastTable != null && fastTable.Rows.Count > 0)
                {
                    string partitionType = fastTable.Rows[0]["partition_type"].ToString().ToLower();
                    if (partitionType == "list" || partitionType == "range")
                    {
                        string alter = string.Format("alter table {0}.{1} drop partition", schema, tableName);
                        StringBuilder sb2 = new StringBuilder();
                        ITrl pTrl = PartitionInfoTab.CreateTablePartitionTrl(trl as TableTrl, trl.Connection);
                        FastTable table = ((ShowTrl)pTrl).FastTable;
                        // i counts rows, so a comma and line break follow every name except the
                        // last; partitions p1, p2 and p3 give "p1,", "p2," and "p3" on three lines
                        // after the alter line.
                        int i = 0;
                        foreach (FastRow row in table)
                        {
                            sb2.Append(row["Partition_Name"].ToString());
                            if (i != table.Rows.Count - 1)
                            {
                                sb2.AppendLine(",");
                            }
                            i++;
                        }
                        sb.AppendLine(alter);
                        sb.AppendLine(sb2.ToString());
                    }
                    else
                    {
                        // Any other partition type yields a single statement that repartitions the
                        // table round-robin on its first column.
                        sb.AppendLine(string.Format("alter table {0}.{1} partition by roundrobin({2})", schema, tableName, columnName));
                    }
                }

                EditorForm editForm = new EditorForm();

                editForm.ReceiveSql(sb.ToString());
                editForm.Connection = trl.Connection;
                Global.MainForm.AddDocument(editForm);
            }
        }
    }

}
