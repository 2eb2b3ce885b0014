/*
 * Idle handlers that enable or disable a menu item depending on whether the single selected view
 * is materialized. One handler enables the item for ordinary views, the other for materialized
 * ones. In every other case the item's Enabled state is left as it was: no action entry, anything
 * other than exactly one view node, or missing view data.
 */
using Quest.Toad.SAP.Trl.SA.View;
using DevExpress.XtraBars;
using Quest.Toad.Trl;
using Quest.Toad.ActionManagement;

namespace Quest.Toad.SAP.Actions.SA.View
{
    public sealed class ViewActions
    {
        public static void GeneralViewIdleDelegate(BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);

            if (entry != null)
            {
                ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();

                // A selection of two views, or of any non-view node, skips the update entirely.
                if (trls != null && trls.Length == 1 && trls[0] is ViewTrl)
                {
                    ViewTrl viewTrl = (ViewTrl)trls[0];
                    if (viewTrl.ViewData != null)
                    {
                        item.Enabled = !(viewTrl.ViewData.IsMaterializedView);
                    }
                }
            }
        }

        public static void MaterializedViewIdleDelegate(BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);

            if (entry != null)
            {
                ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();

                if (trls != null && trls.Length == 1 && trls[0] is ViewTrl)
                {
                    ViewTrl viewTrl = (ViewTrl)trls[0];
                    if (viewTrl.ViewData != null)
                    {
                        item.Enabled = viewTrl.ViewData.IsMaterializedView;
                    }
                }
            }
        }
    }
}
