/*
 * After a yes/no confirmation, truncates each selected table one at a time on a borrowed
 * connection, then reports how many succeeded. Objects that are not tables are skipped.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Sap.Data.Hana;

namespace Quest.Toad.SAPHana.Actions
{
    /// <summary>
    /// Deletes all rows from a table
    /// </summary>
    public static class TruncateAction
    {
        public static void Execute(object sender, ITrl[] trls)
        {
            DialogResult result = ConfirmationForm.Show(ConfirmationButtons.Yes | ConfirmationButtons.No, Global.ApplicationTitle, Global.GetString("Truncate selected Table(s)?"));

            int count = 0;
            if (result.Equals(DialogResult.Yes)) {
                foreach (ITrl trl in trls) {
                    if (trl is TableTrl) {
                        SAPHanaScheme scheme = (SAPHanaScheme)trl.Connection.Scheme;
                        // Only the schema name goes through quoting here. The object name is
                        // passed to TruncateTable as it stands.
                        string schemaName = scheme.NeedsQuoteInSql(trl.Connection, trl.Parser.Schema) ? scheme.Quote(trl.Connection, trl.Parser.Schema, true) : trl.Parser.Schema;
                        string objectName = trl.Parser.DatabaseObject;

                        // The connection is released in finally even if the statement throws. Such
                        // an exception leaves the loop, so later tables and the summary dialog are
                        // skipped.
                        IDbConnection connection = trl.Connection.Db(ConnectionType.Default);
                        try {
                            SAPHanaSqlBuilder truncateStatement = new SAPHanaSqlBuilder(trl.Connection) { Batch = false };
                            truncateStatement.TruncateTable(objectName, schemaName);
                            
                            IDbCommand command = connection.CreateCommand();
                            command.CommandText = truncateStatement.ToString();
                            command.ExecuteNonQuery();
                            command.Dispose();

                            ((TableTrl)trl).InvalidateCache();
                            // The count is increased only after the command succeeds and the
                            // table's cache has been invalidated.
                            count++;
                        } finally {
                            trl.Connection.Release(connection);
                        }
                    }
                }
                    
                string message = Global.GetString("Truncated {0} table(s).");
                // The count is filled into the localized message. The dialog offers a "don't show"
                // option.
                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, Global.ApplicationTitle, string.Format(message, count), Global.GetString("Don't show dialog in future"));
            }
        }
    }
}
