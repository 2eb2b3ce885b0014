/*
 * Truncates the selected tables after a yes/no confirmation, then reports how many were truncated.
 * It runs one statement per table node directly on a connection taken from the node. Non-table
 * nodes are skipped and not counted, and answering No does nothing.
 */
using System.Data;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.ConfigUI;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Grids;
using Quest.Toad.SAP.Dialogs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Actions
{
    public static class TruncateAction
    {

        public static void Execute(object sender, ITrl[] trls)
        {
            DialogResult result = ConfirmationForm.Show(
                ConfirmationButtons.YesNo,
                Global.ApplicationTitle,
                Global.GetString("Truncate selected Table(s)?"));

            int counter = 0;
            if (result.Equals(DialogResult.Yes))
            {
                foreach (ITrl trl in trls)
                {
                    if (trl is TableTrl)
                    {
                        SybaseScheme scheme = (SybaseScheme)trl.Connection.Scheme;
                        string owner = trl.Parser.Extra[0];
                        string tableName = trl.Parser.DatabaseObject;
                        // Each table takes its own connection from the node's connection object.
                        // The finally block releases it even if the statement throws.
                        IDbConnection connection = trl.Connection.Db(ConnectionType.Default);
                        try
                        {
                            AseSqlBuilder builder = new AseSqlBuilder(trl.Connection) { Batch = false };
                            // The switch to the schema happens before execution so the truncate
                            // runs in the table's database. The owner comes from the first parser
                            // extra field.
                            connection.ChangeDatabase(trl.Parser.Schema);
                            builder.TruncateTable(tableName, owner);
                            IDbCommand command = connection.CreateCommand();
                            command.CommandText = builder.ToString();
                            command.ExecuteNonQuery();
                            command.Dispose();
                            ((TableTrl)trl).InvalidateCache();
                            // Only statements that ran without an exception are counted. An
                            // exception leaves the loop and the method, so no summary is shown.
                            counter++;
                        }
                        finally
                        {
                            trl.Connection.Release(connection);
                        }
                    }
                }

                string message = Global.GetString("Truncated {0} table(s).");
                // The user can suppress this summary through its don't-show option. For example,
                // three tables selected together with one view give Truncated 3 table(s).
                ConfirmationForm.Show(Confirmations.HideDialog, ConfirmationButtons.OK, Global.ApplicationTitle,
                                       string.Format(message, counter), Global.GetString("Don't show dialog in future"));
            }
        }
    }
}
