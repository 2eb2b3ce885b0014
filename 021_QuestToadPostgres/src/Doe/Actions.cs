/*
 * Implements the truncate-table action and the check that decides whether it is enabled.
 * TruncateTable keeps only the table entries from the selection and lists their names in a
 * confirmation dialog. For each confirmed table it cancels running work on the connection, runs
 * the provider's truncate statement outside a transaction, and raises a notification.
 * TruncateTableIdle enables the bar item only when every selected entry is a table. Both methods
 * use IsTableTrl, which accepts TableTrl or any subclass and rejects null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Doe
{
    public class Actions
    {

        public static void TruncateTable(object sender, ITrl[] trls)
        {
            // A null or empty selection returns before any dialog is shown.
            if (trls == null || trls.Length == 0)
                return;

            List<ITrl> l = new List<ITrl>();
            StringBuilder sb = new StringBuilder();

            using (new Busy())
            {
                // Entries that are not tables are skipped here. The names of the kept entries, one
                // per line, become the detail text of the dialog.
                foreach (ITrl trl in trls)
                    if (IsTableTrl(trl))
                    {
                        l.Add(trl);
                        sb.AppendLine(trl.Name);
                    }
            }

            // When the selection has no tables, no dialog appears.
            if (l.Count == 0)
                return;

            if (ConfirmationForm.Show(Confirmations.TruncateSettings, ConfirmationButtons.YesNo, System.Drawing.SystemIcons.Warning,
                Global.GetString("Truncate table"),
                Global.GetString("Are you sure you want to truncate the table(s) (All data will be lost)?{0}All currently running queries on this connection will also need to be cancelled.", (object)Environment.NewLine),
                null, sb.ToString()) == System.Windows.Forms.DialogResult.Yes)
            {
                using (new Busy())
                {
                    // Each table's connection is cancelled before its statement runs, as the
                    // dialog warns. The truncate template's {0} takes the object name from
                    // TrlScheme.ObjectName.
                    foreach (ITrl t in l)
                    {
                        ((Connection)t.Connection).Cancel();
                        ((Connection)t.Connection).ExecuteWithoutTransaction(ConnectionType.Execute, string.Format(CommonSql.TruncateTable.String(t.Connection), TrlScheme.ObjectName(t)));
                        NotificationManager.DBObjectAlert(sender, t, ObjectActivity.Truncate);
                    }


                }
            }
        }

        public static void TruncateTableIdle(BarItem item)
        {
            // The item starts disabled, so it stays disabled when there is no action entry or the
            // selection is null or empty.
            item.Enabled = false;
            UIActionEntry uiae = UIActionEntry.GetUIActionEntry(item);

            if (uiae != null)
            {
                ITrl[] trls = uiae.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length > 0)
                {
                    // One non-table entry is enough to disable the item for the whole selection.
                    bool allTables = true;
                    foreach (ITrl trl in trls)
                        if (!IsTableTrl(trl))
                            allTables = false;
                    item.Enabled = allTables;
                }
            }
        }

        private static bool IsTableTrl(ITrl trl)
        {
            Type t = typeof(TableTrl);

            if (trl != null)
            {
                Type at = trl.GetType();
                return at.Equals(t) || at.IsSubclassOf(t);
            }
            return false;
        }
    }
}
