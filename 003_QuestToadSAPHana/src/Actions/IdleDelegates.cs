/*
 * Idle handlers that set the Enabled state of toolbar and menu items from the current selection or
 * connection; one handler also sets the hint. Most read the selection through the item's action
 * entry and leave the item untouched when no entry exists. Only RegularViewIdleDelegate2 also
 * changes another item, found through the bar manager.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.SQL;
using Sap.Data.Hana;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.Exceptions;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using System.Data.Common;
using System.Linq;

namespace Quest.Toad.SAPHana.Actions {
    public static class IdleDelegates {

        /// <summary>
        /// Enable is offered only while the single selected trigger is disabled. For any other
        /// selection the item keeps its previous state.
        /// </summary>
        public static void EnableTriggerIdleDelegate(BarItem item) {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            if (actionEntry != null) {
                ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();

                if (trls != null && trls.Length == 1 && trls[0] is TriggerTrl) {
                    TriggerTrl triggerTrl = (TriggerTrl)trls[0];
                    item.Enabled = !triggerTrl.IsEnable;
                }
            }
        }

        /// <summary>
        /// Mirrors EnableTriggerIdleDelegate: enabled only while the single selected trigger is
        /// enabled.
        /// </summary>
        public static void DisableTriggerIdleDelegate(BarItem item) {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            if (actionEntry != null) {
                ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();

                if (trls != null && trls.Length == 1 && trls[0] is TriggerTrl) {
                    TriggerTrl triggerTrl = (TriggerTrl)trls[0];
                    item.Enabled = triggerTrl.IsEnable;
                }
            }
        }
        /// <summary>
        /// Enabled only when a current connection exists and its version is at least the one shown.
        /// Without a connection the item is disabled. The hint text follows the same state.
        /// </summary>
        public static void CheckHANACockpitVersion(BarItem item) {
            var state = Global.CurrentConnection == null ? false : Global.CurrentConnection.Version >= new  DatabaseVersion("1.0.90");
            item.Enabled = state;
            item.Hint = state ? "Open SAP HANA Cockpit" : "HANA Cockpit is supported from SPS 09";
        }

        /// <summary>
        /// Enabled for one selected table unless its data marks it as virtual. Any other selection
        /// disables the item, but a missing action entry leaves it unchanged.
        /// </summary>
        public static void TableIdleDelegate(BarItem item) {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            if (actionEntry != null) {
                ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();

                if (trls != null && trls.Length == 1 && trls[0] is TableTrl) {
                    TableTrl tableTrl = trls[0] as TableTrl;
                    if (tableTrl.TableData != null && tableTrl.TableData.IsVirtaulTable) {
                        item.Enabled = false;
                        return;
                    }
                    item.Enabled = true;
                    return;
                }
                item.Enabled = false;
            }
        }

        public static void ColumnTableIdleDelegate(BarItem item) {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            if (actionEntry != null) {
                ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
                ColumnTrl columnTrl;
                TableTrl parentTrl;
                // trls is null-checked here, like the other delegates. Only the first
                // selected item is inspected, and its parent must be a COLUMN table.
                if (trls != null && trls.Length > 0 && ((columnTrl = trls[0] as ColumnTrl) != null) && ((parentTrl = columnTrl.ParentObject as TableTrl) != null) && parentTrl.TableType == Table_Type.COLUMN) {
                    item.Enabled = true;
                    return;
                }
                item.Enabled = false;
            }
        }

        /// <summary>
        /// True only for exactly one selected view that is not a column view. A missing entry,
        /// several objects, or a non-view all give false.
        /// </summary>
        private static bool IsRegularView(BarItem item)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            if (actionEntry != null) {
                ITrl[] trls = actionEntry.UIInvocationPoint.GetDataTrls();
                ViewTrl viewTrl;
                if (trls != null && trls.Length == 1 && ((viewTrl = trls[0] as ViewTrl) != null)) {
                    return !viewTrl.Is_Column_View;
                }
            }
            return false;
        }

        public static void RegularViewIdleDelegate(BarItem item)
        {
            item.Enabled = IsRegularView(item);
        }

        /// <summary>
        /// Also sets the first item in the bar manager whose category is "Generate Sql" and whose
        /// Name is empty to the same state. It stops after that first match.
        /// </summary>
        public static void RegularViewIdleDelegate2(BarItem item)
        {
            var iRegularView = IsRegularView(item);
            item.Enabled = iRegularView;

            foreach (BarItem itemSQL in item.Manager.Items) {
                if (itemSQL.Category.Name == "Generate Sql" && itemSQL.Name == "") {
                    itemSQL.Enabled = iRegularView;
                    return;
                }
            }
        }
    }
}
