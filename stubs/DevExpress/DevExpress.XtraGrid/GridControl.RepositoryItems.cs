// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>The editors the grid's columns share.</summary>
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        /// <summary>The record navigator under the grid (its settings only).</summary>
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        private int _updates;
        /// <summary>Whether the grid is between BeginUpdate and EndUpdate.</summary>
        internal bool Updating { get { return _updates > 0; } }
        /// <summary>The focused row set during an update, focused at its end.</summary>
        internal int? PendingFocus { get; set; }
        public void BeginUpdate() { SuspendLayout(); _updates++; }

        /// <summary>
        /// Ends an update: a plain list as data source (which tells no one of its changes) is read again, then the row
        /// focused meanwhile is focused.
        /// </summary>
        public void EndUpdate()
        {
            ResumeLayout();
            if (_updates > 0 && --_updates > 0) return;
            var bs = InnerGrid.DataSource as BindingSource;
            if (bs != null) bs.ResetBindings(false);
            int? focus = PendingFocus;
            PendingFocus = null;
            var view = MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (focus.HasValue && view != null) view.FocusedRowHandle = focus.Value;
        }
    }
}
