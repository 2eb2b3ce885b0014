/*
 * Enables and runs the table menu actions that activate or deactivate DB2 row or column access
 * control. The public Check methods set a bar item's Enabled state from the first selected table's
 * current activation flag. The click handlers build an ALTER TABLE ... ACCESS CONTROL statement
 * for each selected table on version 10 or later and run it with autocommit. They show a result
 * dialog per table and then raise one object-changed notification. The mode string is "ROW" for
 * RAC and "COLUMN" for CAC and is written straight into the statement.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using static Quest.Toad.DB2.Constants;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.ToadUI;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.ActionManagement;
using DevExpress.XtraBars;
using Quest.Toad.DB2.Trl;
using System.Drawing;

namespace Quest.Toad.DB2.Doe.Table
{
    public class TableRCAC
    {
        private static void EnableDisableRCACAction(BarItem item, string mode, bool isActivateAction)
        {
            // Starts disabled so every early return below leaves the item disabled.
            item.Enabled = false;

            UIActionEntry action = UIActionEntry.GetUIActionEntry(item);
            if (action == null)
                return;
            ITrl[] trls = action.UIInvocationPoint.GetDataTrls();
            if (trls == null)
                return;

            foreach (ITrl trl in trls)
            {
                // Only the first selected object is examined, because each path through the loop
                // body returns. An unsupported type or a version below 10 disables the item, and a
                // supported table decides the state by itself.
                if (!(trl is Trl.Table.ITableRCAC) || trl.Connection.Version < Versions.V10)
                    return;

                switch (mode)
                {
                    case "ROW":
                        // XOR enables the action only when it would change state: activating with
                        // RACActivated false gives true, activating with it true gives false, and
                        // deactivating with it true gives true.
                        item.Enabled = isActivateAction ^ ((Trl.Table.ITableRCAC)trl).RACActivated;
                        return;
                    case "COLUMN":
                        item.Enabled = isActivateAction ^ ((Trl.Table.ITableRCAC)trl).CACActivated;
                        return;
                }
            }
        }

        private static void ActivateDeactivateRCAC(object sender, ItemClickEventArgs e, string mode, bool activate)
        {
            UIActionEntry action = UIActionEntry.GetUIActionEntry(e.Item);
            if (action == null)
                return;
            ITrl[] trls = action.UIInvocationPoint.GetDataTrls();

            // The loop casts each element to DB2ObjectTrl; objects that are not RCAC tables, or
            // are below version 10, are skipped without a message.
            foreach (DB2ObjectTrl tableTrl in trls)
            {
                if (tableTrl.Connection.Version >= Versions.V10 && tableTrl is Trl.Table.ITableRCAC)
                    ActivateDeactivateRCAC(tableTrl, mode, activate);
            }
            // One notification, using the first object, is raised even when some statements
            // failed.
            if (trls.Length > 0)
            {
                var trl = (DB2ObjectTrl)trls[0];
                Quest.Toad.Notification.NotificationManager.DBObjectAlert(sender, trl, Quest.Toad.Notification.ObjectActivity.ObjectChanged, null);
            }
        }

        private static void ActivateDeactivateRCAC(DB2ObjectTrl tableTrl, string mode, bool activate)
        {
            // For example, activate with mode "ROW" builds ALTER TABLE <schema>.<table> ACTIVATE
            // ROW ACCESS CONTROL, with both names passed through QuoteDouble.
            string statement = String.Format("ALTER TABLE {0}.{1} " + (activate ? "ACTIVATE" : "DEACTIVATE") + " {2} ACCESS CONTROL",
                DorleRia.Schema.Common.Pl.CNSTextHelper.QuoteDouble(tableTrl.Parser.Schema),
                DorleRia.Schema.Common.Pl.CNSTextHelper.QuoteDouble(tableTrl.Parser.DatabaseObject),
                mode);
            
            ScriptEngine eng = new ScriptEngine(tableTrl.Connection);
            // Autocommit makes the ALTER take effect without a separate commit.
            eng.AutoCommit = AutoCommitEnum.AutoCommitOn;
            CommandResult result = eng.ExecuteStatement(statement);
            if (result.Exception == null)
            {
                string strOperation = activate ? Global.GetString("activated") : Global.GetString("deactivated");

                ConfirmationForm.Show(Confirmations.OK, SystemIcons.Information, 
                    Global.GetString("Success"), Global.GetString("{0} ACCESS CONTROL successfully {1}", mode, strOperation));
            }
            else
            {
                // A failure shows the inner exception's message in an error dialog, and the
                // caller's loop still goes on to the next table.
                ConfirmationForm.Show(Confirmations.OK, SystemIcons.Error, 
                    Global.GetString("Error"), result.Exception.InnerException.Message);
            }
        }

        public static void CheckActivateRACActionEnabled(BarItem item)
        {
            EnableDisableRCACAction(item, "ROW", true);
        }

        public static void CheckDeactivateRACActionEnabled(BarItem item)
        {
            EnableDisableRCACAction(item, "ROW", false);
        }

        public static void ActivateRAC(object sender, ItemClickEventArgs e)
        {
            ActivateDeactivateRCAC(sender, e, "ROW", true);
        }

        public static void DeactivateRAC(object sender, ItemClickEventArgs e)
        {
            ActivateDeactivateRCAC (sender, e, "ROW", false);
        }

        public static void CheckActivateCACActionEnabled(BarItem item)
        {
            EnableDisableRCACAction(item, "COLUMN", true);
        }

        public static void CheckDeactivateCACActionEnabled(BarItem item)
        {
            EnableDisableRCACAction(item, "COLUMN", false);
        }

        public static void ActivateCAC(object sender, ItemClickEventArgs e)
        {
            ActivateDeactivateRCAC(sender, e, "COLUMN", true);
        }

        public static void DeactivateCAC(object sender, ItemClickEventArgs e)
        {
            ActivateDeactivateRCAC(sender, e, "COLUMN", false);
        }
    }
}
