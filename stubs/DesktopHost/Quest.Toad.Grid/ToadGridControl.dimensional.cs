// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.FastData;

namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        /// <summary>The arguments of a double click on a grid row.</summary>
        public class GridDoubleClickArgs : EventArgs
        {
            public GridDoubleClickArgs(int rowHandle) { RowHandle = rowHandle; }
            public int RowHandle { get; private set; }
        }

        public delegate void GridDoubleClickHandler(object sender, GridDoubleClickArgs args);

        /// <summary>Applies AllowGroup to the group panel.</summary>
        protected virtual void updateAllowGroup()
        {
            if (AllowGroup == SettingOverride.Disable) SetGroupPanel(false);
        }

        /// <summary>Applies AllowFooter to the footer.</summary>
        protected virtual void updateAllowFooter()
        {
            if (AllowFooter == SettingOverride.Disable) SetFooterPanel(false);
        }

        protected void SetGroupPanel(bool show)
        {
            if (GridView != null) GridView.OptionsView.ShowGroupPanel = show;
        }

        protected void SetFooterPanel(bool show)
        {
            if (GridView != null) GridView.OptionsView.ShowFooter = show;
        }

        public virtual void bbiHistogramDialog_ItemClick(object sender, ItemClickEventArgs e) { }

        protected virtual void ExportWizardOptions(object sender, ItemClickEventArgs e) { }

        protected virtual void SaveToLocalStorage() { }

        protected virtual void gridControl_MouseClick(object sender, MouseEventArgs e) { }

        protected virtual void gridView_CustomDrawFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e) { }

        protected virtual void gridView_CustomDrawRowFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e) { }

        /// <summary>The table an export writes; false when there is nothing to export.</summary>
        public virtual bool GetTableForExport(ref FastTable fastTable)
        {
            fastTable = DataSource as FastTable;
            return fastTable != null;
        }
    }
}
