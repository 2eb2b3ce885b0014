// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Toad.Grid
{
    /// <summary>The application's data grid: a grid control with the application's options.</summary>
    public partial class ToadGridControl : UserControl
    {
        public ToadGridControl()
        {
            GridControl = new GridControl { Dock = DockStyle.Fill };
            Controls.Add(GridControl);
            // A button released over the grid is the wrapper's MouseUp too, so a context menu bound to the wrapper opens on a right-click.
            GridControl.MouseUp += (s, e) => OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + GridControl.Left, e.Y + GridControl.Top, e.Delta));
        }

        public GridControl GridControl { get; private set; }
        public GridView GridView { get { return GridControl.MainView as GridView; } }
        // The grid hands back the object it was given (a FastTable stays a FastTable); it shows a DataTable copy of a FastTable.
        private object _dataSource;
        public object DataSource { get { return _dataSource ?? GridControl.DataSource; } set { _dataSource = value; GridControl.DataSource = value is Quest.FastData.FastTable ? ((Quest.FastData.FastTable)value).ToDataTable() : value; } }
        public Connection Connection { get; set; }
        public string DefaultSchema { get; set; }
        public bool SeparateCardView { get; set; }
        /// <summary>The card view the grid switches to (kept beside the table view).</summary>
        public DevExpress.XtraGrid.Views.Card.CardView CardView { get; } = new DevExpress.XtraGrid.Views.Card.CardView();
        /// <summary>Raised when the grid made its columns for a new data source.</summary>
        public event EventHandler ColumnsPopulated;
        public void OnColumnsPopulated() { ColumnsPopulated?.Invoke(this, EventArgs.Empty); }
        public bool UseEmbeddedNavigator { get; set; }
        public bool ShowRowState { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowNotNullIndicator { get; set; }
        public bool ShowNavigatorPanelEditButtons { get; set; }
        public SettingOverride ShowNavigatorPanel { get; set; }
        public bool ShowLineNumbers { get; set; }
        public bool ShowContextMenu { get; set; }
        public SettingOverride ShowBatchPanel { get; set; }
        public bool ForceSingleClickEditing { get; set; }
        public bool ForceReadAll { get; set; }
        public bool Editable { get; set; } = true;
        public bool DisposeOldSource { get; set; }
        public SettingOverride CommitButtonBatchPanel { get; set; }
        public bool ColumnHints { get; set; }
        public bool ColumnAutoWidth { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public SettingOverride AutoBestFit { get; set; }
        public SettingOverride AllowSort { get; set; }
        public bool AllowSaveToXSD { get; set; }
        public bool AllowPreview { get; set; }
        public bool AllowOpenInTableBrowser { get; set; }
        public bool AllowOpenInReportDesigner { get; set; }
        public bool AllowOpenInPivotGrid { get; set; }
        public bool AllowOpenAsChart { get; set; }
        public bool AllowInsertRow { get; set; }
        public SettingOverride AllowGroup { get; set; }
        public bool AllowGridView { get; set; } = true;
        public SettingOverride AllowFooter { get; set; }
        public SettingOverride AllowFilter { get; set; }
        public bool AllowDeleteRow { get; set; }
        public bool AllowCompare { get; set; }
        public bool AllowCardView { get; set; }
    }
}
