/*
 * Lets the user supply column encryption passwords for the table or view shown in a data grid, and
 * keeps the menu item's state and the grid's column icons in step with the object's encrypted
 * columns. Execute queries the system catalog for encrypted columns and collects a password for
 * each column from a dialog. It then runs one password statement per non-empty entry on the grid's
 * active connection and triggers the main form's refresh. The idle delegate re-reads the schema's
 * table or view list to decide whether the item is enabled and, for tables, marks encrypted or
 * compressed grid columns.
 */
using DevExpress.XtraBars;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Dov;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.SAP.Controls;
using Quest.Toad.SAP.Dialogs;
using Quest.Toad.SAP.SQLMonitor;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using Quest.Toad.SAP.SQL;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Actions
{
    public sealed class SetEncryptionAction
    {

        /// <summary>
        /// Does nothing unless the clicked item has an action entry whose instance is a table data
        /// view control with an active connection. No message is shown otherwise.
        /// </summary>
        public static void Execute(object sender, ItemClickEventArgs e)
        {
            UIActionEntry ent = UIActionEntry.GetUIActionEntry(e.Item);
            if (ent != null)
            {
                TableDataViewControl ctrl = null;
                if (ent.Instance is TableDataViewControl)
                {
                    ctrl = (TableDataViewControl)ent.Instance;
                }

                if (ctrl != null)
                {
                    ITrl trl = ctrl.GetTrl;
                    IDbConnection connection = ctrl.GetActiveDbConnection();
                    if (connection != null)
                    {
                        Dictionary<string, string> labelPasswordValue = new Dictionary<string, string>();
                        string cmd = null;
                        // Any type other than TABLE takes the view query, which reads the
                        // encrypted columns of the tables the view depends on through sysdepends.
                        if (trl.Parser.Type.Equals("TABLE"))
                        {
                            // For a table, every column with a non-null status2 is returned along
                            // with a bit computed as status2 AND 128. Rows whose bit is zero are
                            // filtered out below.
                            cmd = @"select sc.name columnname, convert(BIT, isnull (sc.status2, 0) & 128) as encrypted from sysobjects so, syscolumns sc where so.id = object_id({{StringQuote(?)}}) and so.id = sc.id and sc.status2 is not null";
                        }
                        else
                        {
                            // For a view, the join returns one row per encrypted column of each
                            // dependent table, together with that table's name and owner. The view
                            // branch below uses those values to target the base table.
                            cmd = @"select 
object_name(sd.depid) as tableName,
user_name(st.uid) as tableOwner,
so.name, su.name as viewOwner, so.crdate as CreationDate, so.type, so.id ,
sc.name columnname,
convert (bit, isnull(sc.status2, 0) & 128) encrypted
FROM sysobjects so, sysusers su,sysdepends sd,
sysobjects st,syscolumns sc 
WHERE so.uid = su.uid
and sd.id = so.id 
and st.id = sd.depid 
and so.id = object_id({{StringQuote(?)}})
and sc.id = sd.depid and convert (bit, isnull(sc.status2, 0) & 128) =1
order by so.name asc";
                        }
                        var tbl = new FastTable();
                        // The single parameter is owner-qualified: first extra field dbo and
                        // object orders give dbo.orders, which the quoted object_id lookup
                        // resolves.
                        trl.Connection.Adapter(cmd, new object[] { trl.Parser.Extra[0] + "." + trl.Parser.DatabaseObject }).Fill(tbl);
                        foreach (FastRow row in tbl.Rows)
                        {
                            // Only encrypted columns enter the dictionary. A column name returned
                            // twice is kept once.
                            if (bool.Parse(row["encrypted"].ToString()))
                            {
                                labelPasswordValue[row["columnname"].ToString()] = string.Empty;
                            }
                        }

                        // The dialog receives only the encrypted column names. Their values stay
                        // empty until the user enters passwords.
                        ColumnPasswordDialog dialog = new ColumnPasswordDialog(labelPasswordValue.Keys);
                        if (dialog.ShowDialog().Equals(DialogResult.OK))
                        {
                            // Only password panels are read. A panel is matched to a column after
                            // any colons are trimmed from the ends of its label, so the label
                            // name: matches the column name.
                            foreach (Control item in dialog.ScrollableControl.Controls)
                            {
                                if (item is EncryptionPasswordPanel)
                                {
                                    EncryptionPasswordPanel panel = (EncryptionPasswordPanel)item;
                                    if (labelPasswordValue.ContainsKey(panel.Label.Trim(':')))
                                    {
                                        labelPasswordValue[panel.Label] = panel.Password;
                                    }
                                }
                            }

                            // The cast requires the tree node to be a table data tab. Its schema,
                            // parser and connection drive the database switch and the command
                            // below.
                            TableDataTab tab = (TableDataTab)trl;
                            foreach (KeyValuePair<string, string> pair in labelPasswordValue)
                            {
                                // Columns left blank in the dialog are skipped, so no statement is
                                // sent for them.
                                if (!string.IsNullOrEmpty(pair.Value))
                                {
                                    // A fresh non-batch builder for each column keeps each
                                    // column's statements in a command of their own.
                                    AseSqlBuilder builder = new AseSqlBuilder(Global.CurrentConnection) { Batch = false };
                                    connection.ChangeDatabase(tab.Parser.Schema);
                                    if (tab.Parser.Type.Equals("TABLE"))
                                    {
                                        builder.SetColumnEncryptionPassword(pair.Value, tab.Parser.DatabaseObject, tab.Parser.Extra[0], pair.Key.Trim(':'));
                                    }
                                    else if (tab.Parser.Type.Equals("VIEW"))
                                    {
                                        // For a view, the password is set once for each
                                        // dependent-table row in the query result that has
                                        // this column.
                                        foreach (FastRow row in tbl.Rows)
                                        {
                                            if (row["columnname"].ToString().Equals(pair.Key.Trim(':')))
                                                builder.SetColumnEncryptionPassword(pair.Value, row["tableName"].ToString(), row["tableOwner"].ToString(), pair.Key.Trim(':'));
                                        }
                                    }
                                    // The command runs on the grid's active connection. The
                                    // database is checked again just before execution, so the
                                    // statement runs in the object's schema.
                                    IDbCommand command = ((Quest.Toad.Db.Connection)tab.Connection).CreateCommand(connection, builder.ToString(), null);
                                    if (!command.Connection.Database.Equals(tab.Parser.Schema))
                                    {
                                        command.Connection.ChangeDatabase(tab.Parser.Schema);
                                    }
                                    command.ExecuteNonQuery();
                                    command.Dispose();
                                }
                            }

                            // Refresh happens only after an OK dialog, once every statement has
                            // executed.
                            Global.MainForm.RefreshButton.PerformClick();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the item's Enabled flag while the UI is idle. With no entry, no data view control
        /// or no node, the flag stays unchanged.
        /// </summary>
        public static void SetEncryptionIdleDelegate(BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);

            if (entry != null)
            {
                TableDataViewControl ctrl = null;
                if (entry.Instance is TableDataViewControl)
                {
                    ctrl = (TableDataViewControl)entry.Instance;
                }
                if (ctrl != null)
                {
                    ITrl trl = ctrl.GetTrl;
                    if (trl != null)
                    {
                        if (trl.Parser.Type.Equals("TABLE", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The schema's table list is loaded again to find the node that
                            // carries the encryption flag and column details for this object.
                            TableListTrl tableListTrl = new TableListTrl(trl.Parser.Schema, trl.Connection);
                            foreach (ITrl tempTrl in tableListTrl.GetTrls())
                            {
                                // A match needs both name and owner to agree, ignoring case. Each
                                // non-matching table disables the item, so if no match is found
                                // the item ends up disabled.
                                if (tempTrl.Name.Equals(trl.Parser.DatabaseObject, StringComparison.InvariantCultureIgnoreCase) && tempTrl.Parser.Extra[0].Equals(trl.Parser.Extra[0], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // With no encrypted columns, the loop stops and the item stays
                                    // disabled. Otherwise the grid columns are marked and the
                                    // method returns.
                                    item.Enabled = ((TableTrl)tempTrl).HasEncryptedColumns;
                                    if (!item.Enabled)
                                    {
                                        break;
                                    }

                                    TrlCollection columnTrls = ((TableTrl)tempTrl).GetColumnTrls();
                                    foreach (ColumnTrl columnTrl in columnTrls)
                                    {
                                        if (columnTrl.IsEncryptedOrCompressed)
                                        {
                                            var gridColumns = ((ToadGridControl)ctrl.MainControl).GridView.Columns;
                                            foreach (DevExpress.XtraGrid.Columns.GridColumn gridColumn in gridColumns)
                                            {
                                                if (gridColumn.FieldName.Equals(columnTrl.Name))
                                                {
                                                    // A column already showing image 57 gets the
                                                    // composite index built from 718 and 57; any other
                                                    // column gets 718. BestFit then resizes the column
                                                    // to its content.
                                                    gridColumn.ImageIndex = gridColumn.ImageIndex == 57 ? Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(718, 57) : 718;
                                                    gridColumn.BestFit();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // Returning here stops later tables in the list from disabling
                                    // the item again.
                                    return;
                                }
                                else
                                {
                                    item.Enabled = false;
                                }
                            }
                        }
                        else if (trl.Parser.Type.Equals("VIEW", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ViewListTrl viewListTrl = new ViewListTrl(trl.Parser.Schema, trl.Connection);
                            // Unlike the table branch, non-matching views leave the flag alone.
                            // With no match the flag keeps its earlier value; with several matches
                            // the last one decides.
                            foreach (ITrl tempTrl in viewListTrl.GetTrls())
                            {
                                if (tempTrl.Name.Equals(trl.Parser.DatabaseObject, StringComparison.InvariantCultureIgnoreCase) && tempTrl.Parser.Extra[0].Equals(trl.Parser.Extra[0], StringComparison.InvariantCultureIgnoreCase))
                                {
                                    item.Enabled = ((ViewTrl)tempTrl).ViewData.HasEncryptedColumns;
                                }
                            }
                        }
                        else
                        {
                            // Any other object type disables the item, in line with Execute, which
                            // builds statements only for TABLE or VIEW.
                            item.Enabled = false;
                        }
                    }
                }
            }
        }
    }
}
