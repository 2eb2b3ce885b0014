// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridControl : System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        public event DevExpress.XtraVerticalGrid.Events.CustomDrawRowHeaderCellEventHandler CustomDrawRowHeaderCell;
        public event DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler FocusedRowChanged;
        public ImageList ImageList { get; set; }
        /// <summary>
        /// Does nothing here; DevExpress closes the active editor and posts its value.
        /// </summary>
        public void CloseEditor() { }
            public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
    }
}
