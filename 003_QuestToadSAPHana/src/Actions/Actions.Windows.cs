/*
 * Static click handlers for toolbar items. One opens the administration cockpit page for the
 * current connection's server in the built-in browser. The other clears a table data tab's cache
 * and then redraws its view.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraVerticalGrid.Rows;
using Quest.Toad.Doe.Components;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.WebBrowser;
using TreeNode = System.Windows.Forms.TreeNode;

namespace Quest.Toad.SAPHana.Actions
{
    public sealed class ActionManager
    {
        public static void ShowHANACockpit(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var opt = (SAPHanaConnectMediator)Global.CurrentConnection.ConnectOptions;
            // Pads the instance number to two digits and appends it to "80" to form the port. For
            // example, instance 3 gives "03" and port 8003, and instance 12 gives port 8012.
            string number = (opt.Instance < 10 ? "0" + opt.Instance.ToString() : opt.Instance.ToString());
            BrowserForm.Open("http://" + opt.Server + ":80" + number + "/sap/hana/admin/cockpit/");
        }

        public static void RefreshData(object sender, ItemClickEventArgs e)
        {
            if (sender is TableDataViewControl)
            {
                var control = (TableDataViewControl)sender;
                // This is a direct cast: a null GetTrl gives null and skips the refresh, while a
                // non-null object of another type throws.
                var trl = (TableDataTab)control.GetTrl;
                if (trl != null)
                {
                    trl.InvalidateCache();
                    control.Refresh();
                }
            }
        }
    }
}
