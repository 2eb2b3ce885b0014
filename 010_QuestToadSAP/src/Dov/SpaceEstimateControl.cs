/*
 * Estimates storage for a table by running the sp_estspace procedure for a row count the user
 * types, showing its first result set in a grid and a size in MB below it. Assigning Trl moves the
 * Updated subscription from the old trl to the new one and recomputes, and the Calculate button
 * recomputes on demand. DataUpdated borrows a query connection from the trl, switches to the
 * object's schema database and releases the connection in a finally block. The ISimpleExtensible
 * members expose the trl, the grid and fixed module and invocation-point names.
 */
namespace Quest.Toad.SAP.Dov {
    #region using
    using System;
    using System.Windows.Forms;
    using System.Data;
    using System.Globalization;
    using Quest.Toad.Db;
    using Toad.Util;
    using Quest.Toad.SAP.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Dov;
    using Quest.Toad.TreeList;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraPrinting.Drawing;
    using DevExpress.XtraLayout;
    using Quest.Toad.Controls;
    using Quest.Toad.Transfer;
    using Quest.Toad.ActionManagement;

    #endregion

    public sealed partial class SpaceEstimateControl : BaseUserControl, ISimpleExtensible {
        #region Fields

        ITrl _trl;

        /// <summary>
        /// Bound to the grid; a new instance is made on each Trl assignment and it is cleared
        /// before each reload.
        /// </summary>
        DataTable data;

        #endregion

        #region Public

        public ITrl Trl {
            get {
                return _trl;
            }
            set {
                data = new DataTable();
                // The old trl is unhooked first so its later updates can't refresh this control
                // once it shows another object.
                ITrlUpdate updatable = _trl as ITrlUpdate;
                if (updatable != null) {
                    updatable.Updated -= DataUpdated;
                }
                _trl = value;
                DataUpdated(null, null);
                updatable = _trl as ITrlUpdate;
                if (updatable != null) {
                    updatable.Updated += DataUpdated;
                }
                // Help file and topic change only when the new trl supplies them; otherwise the
                // previous ones stay.
                ITrlHelpTopic helpFile = _trl as ITrlHelpTopic;
                if (helpFile != null) {
                    helpTopicProvider.SetHelpFile(this, helpFile.HelpFile);
                    helpTopicProvider.SetHelpTopic(this, helpFile.HelpTopic);
                }
            }
        }

        public static Control CreateControl(ITrl trl, Control oldControl) {
            // Reuses oldControl when it is already this type, otherwise creates a new one.
            SpaceEstimateControl curControl = oldControl as SpaceEstimateControl ?? new SpaceEstimateControl();
            curControl.Trl = trl;
            return curControl;
        }
        
        #endregion

        #region ctor

        public SpaceEstimateControl() {
            InitializeComponent();
        }
        #endregion

        #region Private

        void DataUpdated(object sender, EventArgs args) {
            // Only tables are estimated; any other object type leaves grid and label as they were.
            if (_trl != null && _trl.Parser.Type.Equals("TABLE")) {
                const int textbin_len = 2000;
                IDbConnection conn = _trl.Connection.Db(ConnectionType.Query);
                try {
                    conn.ChangeDatabase(_trl.Parser.Schema);
                    IDbCommand cmd = conn.CreateCommand();
                    if (string.IsNullOrEmpty(teRows.Text)) {
                        // Servers newer than 12.5 get the object name prefixed with
                        // Parser.Extra[0] and a dot, older ones the bare name; object orders with
                        // Extra[0] dbo gives sp_estspace 'dbo.orders', 1,@textbin_len=2000.
                        if (Trl.Connection.Version > new DatabaseVersion(12, 5)) {
                            cmd.CommandText = string.Format("sp_estspace '{2}.{0}', {1},@textbin_len={3}", this._trl.Parser.DatabaseObject, "1", this._trl.Parser.Extra[0], textbin_len);
                        } else {
                            cmd.CommandText = string.Format("sp_estspace '{0}', {1},@textbin_len={2}", this._trl.Parser.DatabaseObject, "1", textbin_len);
                        }
                        // With no row count the reader is closed unread, so nothing is
                        // shown.
                        cmd.ExecuteReader().Close();
                    } else {
                        long rowCount;
                        // Text that is not a plain integer under invariant culture, such as 1,000
                        // or 2.5, ends the method without running anything; the finally block
                        // still releases the connection.
                        if (!long.TryParse(this.teRows.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out rowCount)) {
                            return;
                        }
                        if (Trl.Connection.Version > new DatabaseVersion(12, 5)) {
                            cmd.CommandText = string.Format("sp_estspace '{2}.{0}', {1},@textbin_len={3}", this._trl.Parser.DatabaseObject, rowCount, this._trl.Parser.Extra[0], textbin_len);
                        } else {
                            cmd.CommandText = string.Format("sp_estspace '{0}', {1},@textbin_len={2}", this._trl.Parser.DatabaseObject, rowCount, textbin_len);
                        }
                        // DataTable.Load consumes the first result set and moves the reader to the
                        // next one, so the loop below reads the procedure's second result set.
                        using (IDataReader reader = cmd.ExecuteReader()) {
                          data.Clear();                        
                        data.Load(reader);
                        RenameTableColumns(data);
                        mainGrid.DataSource = data;
                        
                        // Cleared so an old size doesn't linger when the second set has no rows;
                        // with several rows the label ends up showing the first column of the last
                        // one.
                        sizeLabel.Text = string.Empty;

                        while (reader.Read()) {                            
                            string col0 = reader.GetString(0);
                            sizeLabel.Text = string.Format("{0} MB", col0);
                        }
                        }
                        }
                } finally {
                    this._trl.Connection.Release(conn);
                }
            }
        }

        /// <summary>
        /// Gives the procedure's column names readable captions, then AcceptChanges marks every
        /// loaded row unchanged.
        /// </summary>
        void RenameTableColumns(DataTable table) {   
            DataTableHelper.RenameCaption(table, "name", "Name");
        DataTableHelper.RenameCaption(table, "type", "Type");
        DataTableHelper.RenameCaption(table, "idx_level", "Index Level");
        DataTableHelper.RenameCaption(table, "pages", "Pages");
        DataTableHelper.RenameCaption(table, "Kbytes", "KB");
        table.AcceptChanges();
        }

        #endregion

        /// <summary>
        /// Exposes the single trl this view reads, even when it is null.
        /// </summary>
        public ITrl[] GetDataTrls() {
            return new ITrl[] { _trl };
        }

        public string ModuleName {
            get { return "DatabaseBrowser"; }
        }

        /// <summary>
        /// Always reports zero selected items.
        /// </summary>
        public int GetSelCount() {
            return 0;
        }

        public Control MainControl {
            get { return mainGrid; }
        }

        public string InvocationPoint {
            get { return "SYBASE.SPACEESTIMATE"; }
        }

        /// <summary>
        /// Empties the row box on load, so a recompute before a value is typed takes the row-less
        /// path that shows nothing.
        /// </summary>
        void SpaceEstimateControl_Load(object sender, EventArgs e) {
            teRows.Text = "";
        }
        private void bCalculate_Click(object sender, EventArgs e) {
            // Update grid
            DataUpdated(null, null);
        }
    }
}
