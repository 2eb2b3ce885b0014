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
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
    }
}
