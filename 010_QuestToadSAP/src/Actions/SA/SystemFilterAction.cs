/*
 * Shows the system filter dialog modally when the action is invoked. The sender and the selected
 * nodes are ignored. The using block disposes the form once the dialog closes.
 */
using DevExpress.XtraBars;
using Quest.Toad.Grid;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Editor;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Grids;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.ActionManagement;
using Quest.Toad.SAP.Dialogs;
using Quest.Toad.Dialogs;
using Quest.Toad.Search;
using DevExpress.XtraGrid.Views.Layout;
using Quest.Toad.SAP.Trl.SA.JoinIndex;

namespace Quest.Toad.SAP.Actions.SA
{
    public sealed class SystemFilterAction
    {

        public static void ShowFilterForm(object sender, ITrl[] trls)
        {
            using (SystemFilterForm form = new SystemFilterForm())
            {
                form.ShowDialog();
            }
        }

    }

}
