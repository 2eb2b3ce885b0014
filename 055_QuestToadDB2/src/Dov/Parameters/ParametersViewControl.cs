/*
 * Shows database configuration parameters in two grids: an editable grid of configurable
 * parameters and a read-only grid of informational ones. A `ShowParametersTrl` assigned through
 * `Trl` supplies a `DatabaseParametersDataSet`; every `Updated` event from it rebinds both grids
 * through `ParametersDataSet` and `SetUpGrids`, which then reapplies any pending `Updates`. The
 * context menu items for resetting a cell or setting it to its default work in two steps: the
 * visibility overrides store row and column details in the item's `Tag`, and the click handlers
 * read them back. `saveChanges` turns changed rows into a script through `updateScript`, asks for
 * confirmation, then runs the static `doStep` under a progress dialog. `doStep` reads the static
 * `m_script` and `staticTrl`, so that state is shared by every instance of the control.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Quest.FastData;
using Quest.Toad.Confirmation;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Parameters;
using Quest.Toad.Db;
using Quest.Toad.Animation;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Concurrent;
using System.ComponentModel;

namespace Quest.Toad.DB2.Dov.Parameters
{
    public sealed partial class ParametersViewControl : ParametersBaseControl
    {
        /// <summary>
        /// These are grid column `Name` values, matched against `e.Column.Name` when choosing
        /// editors. Dropping the three-character "col" prefix gives the data field name, as
        /// `ShowResetValue` and `ShowDefaultValue` do with `Substring(3)`; for example,
        /// "colCurrentValue" becomes "CurrentValue".
        /// </summary>
        private static string colToken = "colToken";
        private static string colOnline = "colOnline";
        private static string colParameterName = "colParameterName";
        private static string colDefaultValue = "colDefaultValue";
        private static string colPerformanceImpact = "colPerformanceImpact";
        private static string colDescription = "colDescription";
        private static string colCurrentValue = "colCurrentValue";
        private static string colCurrentFlags = "colCurrentFlags";
        private static string colDelayedValue = "colDelayedValue";
        private static string colDelayedFlags = "colDelayedFlags";
        /// <summary>
        /// Script buffer shared by all instances. `saveChanges` clears and fills it, and the static
        /// `doStep` splits it back into lines to execute.
        /// </summary>
        private static StringBuilder m_script = new StringBuilder();

        /// <summary>
        /// Instance of the parameter source bound through the `Trl` property; `Dispose` sets `Trl`
        /// to null, which detaches its `Updated` handler.
        /// </summary>
        private ShowParametersTrl trl;
        /// <summary>
        /// Static copy of `trl`, so the static `doStep` can reach the connection. It is cleared at
        /// the start of each `saveChanges` and set just before the progress dialog starts.
        /// </summary>
        private static ShowParametersTrl staticTrl;

        #region Constructors

        public ParametersViewControl()
        {
            // Must run first, because the grids, the data set and the split container that the
            // lines below use are all created here.
            InitializeComponent();

            // Initialize the main (configurable) parameter grid.
            InitializeGrid(configurableParametersGridControl);
            // One `CustomRowCellEdit` handler serves both grids; it tells them apart by the
            // sender.
            configurableParametersGridControl.GridView.CustomRowCellEdit += gridView_CustomRowCellEdit;

            // Reset value event handlers
            bbiResetValue.ItemClick += new ItemClickEventHandler(bbiResetValue_ItemClick);

            // Default value event handlers
            bbiSetValueToDefault.ItemClick += new ItemClickEventHandler(bbiSetValueToDefault_ItemClick);

            // Initialize the informational parameters grid.
            GridView iigv = informationalParametersGridControl.GridView;
            // Owner drawing applies only to the informational grid.
            iigv.CustomDrawCell += informationalParametersGridView_CustomDrawCell;
            iigv.CustomRowCellEdit += gridView_CustomRowCellEdit;
            iigv.GroupPanelText = "Informational Parameters";
            informationalParametersGridControl.GridControl.MouseMove += gridControl_MouseMove;
        }

        #endregion // Constructors

        #region Event Handlers
        // Informational Parameters custom draw.
        private void informationalParametersGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only `ParameterName` cells are drawn here; other columns keep default drawing
            // because `e.Handled` stays false for them.
            if (e.Column.FieldName == "ParameterName")
            {
                Rectangle r = e.Bounds;
                // The gradient and icon are drawn only when the handle resolves to a `FastRow`;
                // otherwise only the text is drawn, across the full cell bounds.
                FastRow fr = informationalParametersGridControl.GridView.GetRow(e.RowHandle) as FastRow;
                if (null != fr)
                {
                    e.Graphics.FillRectangle(new LinearGradientBrush(r, Color.Yellow, Color.Linen, 45), r);

                    // The icon is capped at 12x12 but shrinks to fit smaller cells. For example, a
                    // 100x10 cell gets a 12x10 icon, and the text rectangle moves 12 pixels right
                    // and narrows to 88.
                    int w = r.Width >= 12 ? 12 : r.Width;
                    int h = r.Height >= 12 ? 12 : r.Height;
                    Rectangle imageRect = new Rectangle(r.X, r.Y, w, h);
                    e.Graphics.DrawImage(Global.ImageList.Images[363], imageRect);
                    r.Width -= w;
                    r.X += w;
                }

                // Because `Handled` suppresses default drawing, the text has to be drawn here,
                // using the control's font and fore color and the base class's `SF` format.
                e.Graphics.DrawString(e.DisplayText, informationalParametersGridControl.Font, new SolidBrush(informationalParametersGridControl.ForeColor), r, SF);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Chooses the editor for each cell. The informational grid and the descriptive columns
        /// always get `EmptyRepository`, which makes them non-editable. In the configurable grid,
        /// the row's `Online` value decides: offline rows lock the current columns, while online
        /// rows allow editing of both current and delayed values.
        /// </summary>
        private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            GridView gv = sender as GridView;
            string s = e.Column.Name;
            if (null == gv || gv == informationalParametersGridControl.GridView || s == colToken || s == colOnline || s == colParameterName || s == colDefaultValue || s == colPerformanceImpact || s == colDescription)
            {
                e.RepositoryItem = EmptyRepository;
            }
            else
            {
                // The informational grid was excluded above, so the row here is always read from
                // the configurable grid.
                FastRow fr = ToadGridControl.GetFastRow(configurableParametersGridControl.GridView, e.RowHandle);
                if (null != fr)
                {
                    // A null `Online` counts as offline; only values starting with "N" or null
                    // take this branch.
                    if (null == fr["Online"] || fr["Online"].ToString().StartsWith("N"))
                    {
                        if (s == colCurrentValue || s == colCurrentFlags)
                        {
                            e.RepositoryItem = EmptyRepository;
                        }
                        else if (s == colDelayedFlags)
                        {
                            // An empty flags value means the parameter has no flag attribute, so
                            // no flag editor is offered.
                            if (!string.IsNullOrEmpty(fr["DelayedFlags"].ToString()))
                                e.RepositoryItem = FlagRepositoryEditor;
                            else
                                e.RepositoryItem = EmptyRepository;
                        }
                        else
                        {
                            // Only the delayed value column reaches this branch; the editor is
                            // chosen from the parameter's name.
                            assignRepositoryEditor(fr["ParameterName"].ToString(), e);
                        }
                    }
                    else // Online
                    {
                        // The online branch repeats the flag rule for both the current and the
                        // delayed flags: a flag editor is offered only when the cell already has a
                        // value.
                        if (s == colCurrentFlags)
                        {
                            if (!string.IsNullOrEmpty(fr["CurrentFlags"].ToString()))
                                e.RepositoryItem = FlagRepositoryEditor;
                            else
                                e.RepositoryItem = EmptyRepository;
                        }
                        else if (s == colDelayedFlags)
                        {
                            if (!string.IsNullOrEmpty(fr["DelayedFlags"].ToString()))
                                e.RepositoryItem = FlagRepositoryEditor;
                            else
                                e.RepositoryItem = EmptyRepository;
                        }
                        else if (s == colCurrentValue || s == colDelayedValue)
                        {
                            assignRepositoryEditor(fr["ParameterName"].ToString(), e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether "Reset to original value" is shown for a cell. It returns `Always` only
        /// when the row has changed and this column differs from its original value. In that case
        /// it stores the grid, the row handle, the column index and the whole original row in the
        /// item's `Tag` for `bbiResetValue_ItemClick`.
        /// </summary>
        protected override DevExpress.XtraBars.BarItemVisibility ShowResetValue(string columnName, int rowHandle)
        {
            BarItemVisibility visibility = BarItemVisibility.Never;
            FastRow fr = ToadGridControl.GetFastRow(configurableParametersGridControl.GridView, rowHandle);
            if (null == fr)
                return BarItemVisibility.Never;
            // Commits any pending cell edit, so the comparison sees the value just typed.
            fr.EndEdit();
            bool isOnline = fr["Online"].ToString().StartsWith("Y");
            int cellcolumn = -1;
            string caption = string.Empty;
            // A name of three characters or fewer has nothing left after the "col" prefix, so
            // visibility stays `Never`.
            if (columnName.Length > 3)
            {
                // For example, "colDelayedValue" gives the index of the `DelayedValue` field; a
                // name with no matching field gives -1.
                cellcolumn = fr.Table.Columns.IndexOf(columnName.Substring(3));

                if (cellcolumn >= 0) // Only relevant if the column name is valid.
                {
                    if (fr.HasChanged)
                    {
                        object[] origRow = fr.GetOriginalRow();
                        string origValue = origRow[cellcolumn].ToString();
                        if (null != origRow && fr[cellcolumn].ToString() != origValue)
                        {
                            visibility = BarItemVisibility.Always;
                            // The format text is looked up through `Global.GetString` and then
                            // filled in; an original value of 500 yields "Reset to original value:
                            // 500".
                            bbiResetValue.Caption = string.Format(Global.GetString("Reset to original value: {0}"), origValue);
                            bbiResetValue.Tag = new object[] { configurableParametersGridControl.GridView, rowHandle, cellcolumn, origRow };
                        }
                    }
                }
            }

            return visibility;
        }

        /// <summary>
        /// Reads the `Tag` written by `ShowResetValue` and returns quietly if it is missing or too
        /// short. It restores only the clicked column, then compares the whole row with the
        /// original values. If every column matches, `RejectChanges` returns the row to its
        /// unchanged state, so change detection skips it. For example, if both `CurrentValue` and
        /// `DelayedValue` were edited, resetting one leaves the row changed.
        /// </summary>
        void bbiResetValue_ItemClick(object sender, ItemClickEventArgs e)
        {
            object[] dispInfo = bbiResetValue.Tag as object[];
            if (null == dispInfo || dispInfo.Length < 4)
                return;

            GridView gv = dispInfo[0] as GridView;
            if (null == gv)
                return;

            int rowHandle = (int)dispInfo[1];
            int column = (int)dispInfo[2];
            object[] origValues = (object[])dispInfo[3];

            FastRow fr = ToadGridControl.GetFastRow(gv, rowHandle);
            if (null != fr)
            {
                fr[column] = origValues[column].ToString();
                int i;
                // The loop stops at the first column that differs; `i` reaches the length only
                // when every column matches.
                for (i = 0; i < origValues.Length; i++)
                {
                    if (origValues[i].ToString() != fr[i].ToString())
                        break;
                }

                if (i == origValues.Length) // Equal
                    fr.RejectChanges(); // Map back to original RowState.

                // `RefreshData` can move the view, so the scroll position is saved and restored,
                // and focus returns to the edited row.
                int topRowIndex = gv.TopRowIndex;
                gv.RefreshData();
                gv.TopRowIndex = topRowIndex;
                gv.FocusedRowHandle = rowHandle;
            }
        }

        /// <summary>
        /// Decides whether "Set to default value" is shown. It applies only to `DelayedValue`, or
        /// to `CurrentValue` when the row is online, and only when the cell differs from the row's
        /// `DefaultValue`. The `Tag` stores the index of the default column rather than its value,
        /// so the click copies whatever the row holds at that time.
        /// </summary>
        protected override DevExpress.XtraBars.BarItemVisibility ShowDefaultValue(string columnName, int rowHandle)
        {
            BarItemVisibility visibility = BarItemVisibility.Never;
            FastRow fr = ToadGridControl.GetFastRow(configurableParametersGridControl.GridView, rowHandle);
            if (null == fr)
                return BarItemVisibility.Never;

            fr.EndEdit();
            bool isOnline = fr["Online"].ToString().StartsWith("Y");
            int cellcolumn = -1;
            int defaultColumn = -1;
            string defaultValue = string.Empty;
            string caption = string.Empty;

            if (columnName.Length > 3)
            {
                cellcolumn = fr.Table.Columns.IndexOf(columnName.Substring(3));            
                if (cellcolumn >= 0) // Only relevant if the column name is valid.
                {
                    if (   (columnName == colDelayedValue) || (isOnline && columnName == colCurrentValue)) // Only available for these two columns.
                    {
                        // `colDefaultValue.Substring(3)` yields "DefaultValue"; if the table lacks
                        // that field, the item stays hidden.
                        defaultColumn = fr.Table.Columns.IndexOf(colDefaultValue.Substring(3));
                        if (defaultColumn >= 0)
                        {
                            defaultValue = fr[defaultColumn].ToString();
                            if (fr[cellcolumn].ToString() != defaultValue)
                            {
                                visibility = BarItemVisibility.Always;
                                bbiSetValueToDefault.Caption = string.Format(Global.GetString("Set to default value: {0}"), defaultValue);
                                bbiSetValueToDefault.Tag = new object[]{configurableParametersGridControl.GridView, rowHandle, cellcolumn, defaultColumn};
                            }
                        }
                    }
                }
            }

            return visibility;
        }

        /// <summary>
        /// Reads the `Tag` written by `ShowDefaultValue`, copies the default column into the target
        /// cell, and refreshes while keeping the scroll position and the focused row.
        /// </summary>
        void bbiSetValueToDefault_ItemClick(object sender, ItemClickEventArgs e)
        {
            object[] dispInfo = bbiSetValueToDefault.Tag as object[];
            if (null == dispInfo || dispInfo.Length < 4)
                return;

            GridView gv = dispInfo[0] as GridView;
            if (null == gv)
                return;

            int rowHandle = (int)dispInfo[1];
            int column = (int)dispInfo[2];
            int defaultColumn = (int)dispInfo[3];

            FastRow fr = ToadGridControl.GetFastRow(gv, rowHandle);
            if (null != fr && defaultColumn >= 0)
            {
                fr[column] = fr[defaultColumn];
                int topRowIndex = gv.TopRowIndex;
                gv.RefreshData();
                gv.TopRowIndex = topRowIndex;
                gv.FocusedRowHandle = rowHandle;
            }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Binds both grids to `FastTable` wrappers over the data set's two tables and sets the
        /// column tooltips by field name, so those fields must exist in the tables. It then calls
        /// `applyUpdates`, which writes pending changes from `Updates` onto the freshly bound rows.
        /// </summary>
        private void SetUpGrids()
        {
            configurableParametersGridControl.DataSource = new FastTable(databaseParametersDataSet.ConfigurableParameters);
            // The configurable grid is editable only when the `Db2LuwDba` option is set; the
            // informational grid is never editable.
            if (MapValidation.CurrToadOptions.Db2LuwDba)
            {
                configurableParametersGridControl.Editable = true;
            }
            else
            {
                configurableParametersGridControl.Editable = false;
            }

            informationalParametersGridControl.DataSource = new FastTable(databaseParametersDataSet.InformationalParameters);
            informationalParametersGridControl.Editable = false;

            configurableParametersGridControl.GridView.Columns["ParameterName"].ToolTip = Global.GetString("Configurable parameter name");
            configurableParametersGridControl.GridView.Columns["Token"].ToolTip = Global.GetString("DB2 token value for parameter");
            configurableParametersGridControl.GridView.Columns["Online"].ToolTip = Global.GetString("Online configurable");
            configurableParametersGridControl.GridView.Columns["CurrentValue"].ToolTip = Global.GetString("Current parameter value");
            configurableParametersGridControl.GridView.Columns["CurrentFlags"].ToolTip = Global.GetString("Current parameter value attribute flags if applicable");
            configurableParametersGridControl.GridView.Columns["DelayedValue"].ToolTip = Global.GetString("Deferred parameter value");
            configurableParametersGridControl.GridView.Columns["DelayedFlags"].ToolTip = Global.GetString("Deferred parameter value attribute flags if applicable");
            configurableParametersGridControl.GridView.Columns["DefaultValue"].ToolTip = Global.GetString("DB2 default value for parameter");
            configurableParametersGridControl.GridView.Columns["PerformanceImpact"].ToolTip = Global.GetString("Parameter value performance impact");

            informationalParametersGridControl.GridView.Columns["ParameterName"].ToolTip = Global.GetString("Informational parameter name");
            informationalParametersGridControl.GridView.Columns["Token"].ToolTip = Global.GetString("DB2 token value for parameter");
            informationalParametersGridControl.GridView.Columns["CurrentValue"].ToolTip = Global.GetString("Current parameter value");

            // Apply updates right away to get up-to-date privileges for grid columns.
            applyUpdates();
        }
        #endregion // private methods

        #region Properties

        /// <summary>
        /// Write-only property. A non-null data set rebinds both grids through `SetUpGrids`; null
        /// clears both grids' data sources.
        /// </summary>
        private DatabaseParametersDataSet ParametersDataSet
        {
            set
            {
                databaseParametersDataSet = value;
                if (null != databaseParametersDataSet)
                {
                    SetUpGrids();
                }
                else
                {
                    configurableParametersGridControl.DataSource = null;
                    informationalParametersGridControl.DataSource = null;
                }
            }
        }
            
        /// <summary>
        /// Handler for the trl's `Updated` event. If the trl's data has gone null while the grid is
        /// still bound, `Updates` is cleared so stale pending changes are not reapplied; the grids
        /// are then rebound to the current data.
        /// </summary>
        private void TrlUpdated(object sender, EventArgs args)
        {
            if (null == this.trl.Data && null != configurableParametersGridControl.DataSource)
            {
                Updates = null;
            }

            ParametersDataSet = (DatabaseParametersDataSet) this.trl.Data;
        }

        /// <summary>
        /// Assigning the same instance does nothing. Otherwise the old trl's `Updated` handler is
        /// removed first, so it stops driving this control. A new non-null trl supplies the
        /// version, server type and grid connection, gets the handler attached, and binds its
        /// current data. Assigning null detaches the handler but leaves the grids bound.
        /// </summary>
        public ShowParametersTrl Trl 
        {
            get 
            {
                return this.trl;
            }
            set
            {
                if (this.trl != value)
                {
                    if (null != this.trl)
                    {
                        this.trl.Updated -= TrlUpdated;
                    }

                    this.trl = value;

                    if (null != trl)
                    {
                        DatabaseVersion v = this.trl.Connection.Version;
                        MajorVersion = v.Major;
                        MinorVersion = v.Minor;
                        Revision = v.Revision;
                        // The connection is cast to `DB2ToadConnection` to read `ServerType`; any
                        // other connection type throws `InvalidCastException` here.
                        ServerType = ((DB2ToadConnection)trl.Connection).ServerType;
                        configurableParametersGridControl.Connection = (Quest.Toad.Db.Connection)trl.Connection;
                        this.trl.Updated += TrlUpdated;
                        ParametersDataSet = (DatabaseParametersDataSet)this.trl.Data;
                    }
                }
            }
        }

        /// <summary>
        /// True only when a trl is bound and its `ParameterType` equals "DBM".
        /// </summary>
        protected override bool IsDBM
        {
            get
            {
                return null != trl && trl.ParameterType == "DBM";
            }
        }

        /// <summary>
        /// Empty when no trl is bound; otherwise the database name from the connection options.
        /// </summary>
        protected override string Database
        {
            get
            {
                if (null == trl)
                    return string.Empty;

                return trl.Connection.ConnectOptions.Database;
            }
        }

        /// <summary>
        /// Collects the pending edits, grouped under one partition key. It returns null when no trl
        /// is bound, when the parser's `Extra` has fewer than two entries, or when the grid has no
        /// changes. A changed row can yield two entries: one for current values, with deferred set
        /// to "No", and one for delayed values, with deferred set to "Yes".
        /// </summary>
        public override Dictionary<short, List<ParameterChanges>> getChanges()
        {
            // Closing the editor commits an in-progress cell edit, so it is included in the
            // changes.
            CloseEditor();
            if ((null == trl) || (null == trl.Parser.Extra) || (trl.Parser.Extra.Length <= 1))
            {
                return null;
            }

            FastTable ft = configurableParametersGridControl.DataSource as FastTable;
            if (null == ft || false == ft.HasChanges)
            {
                return null;
            }

            short? partition = null;
            short partitionNumber = 0;
            // For example, `Extra[1]` of "3" gives key 3 and partition 3. A non-numeric value such
            // as "ALL" fails `TryParse`, which sets `partitionNumber` to 0, so the key is 0 and
            // the partition stays null.
            if (short.TryParse(trl.Parser.Extra[1], out partitionNumber))
            {
                partition = partitionNumber;
            }

            var changesDict = new Dictionary<short, List<ParameterChanges>>();
            changesDict.Add(partitionNumber, new List<ParameterChanges>());

            string newValue, originalValue, newFlags, originalFlags;
            // Only the changed rows come back, each carrying its original and current versions for
            // the comparisons below.
            DataTable dt = ft.GetChanges(new DefaultFastConversion());
            foreach (DataRow dr in dt.Rows)
            {
                // Current values are compared only for rows marked online; delayed values are
                // compared for every changed row.
                if (dr["Online"].ToString().StartsWith("Y")) // If online and there are changes in the current values:
                {
                    newValue = dr["CurrentValue", DataRowVersion.Current].ToString();
                    originalValue = dr["CurrentValue", DataRowVersion.Original].ToString();
                    newFlags = dr["CurrentFlags", DataRowVersion.Current].ToString();
                    originalFlags = dr["CurrentFlags", DataRowVersion.Original].ToString();
                    if (newValue != originalValue || newFlags != originalFlags)
                    {
                        changesDict[partitionNumber].Add(new ParameterChanges(partition,
                            dr["ParameterName"].ToString(), dr["Token"].ToString(), newValue, newFlags, "No"));
                    }
                }

                // If there are changes in the deferred values:
                newValue = dr["DelayedValue", DataRowVersion.Current].ToString();
                originalValue = dr["DelayedValue", DataRowVersion.Original].ToString();
                newFlags = dr["DelayedFlags", DataRowVersion.Current].ToString();
                originalFlags = dr["DelayedFlags", DataRowVersion.Original].ToString();
                if (newValue != originalValue || newFlags != originalFlags)
                {
                    changesDict[partitionNumber].Add(new ParameterChanges(partition,
                        dr["ParameterName"].ToString(), dr["Token"].ToString(), newValue, newFlags, "Yes"));
                }
            }

            return changesDict;
        }

        /// <summary>
        /// Writes each pending change onto the first row whose `ParameterName` matches, then stops
        /// searching for that change. A deferred value starting with "Y" targets the delayed
        /// columns; anything else targets the current ones. A change that names no row is skipped.
        /// </summary>
        private void applyUpdates()
        {
            Dictionary<short, List<ParameterChanges>> updates = Updates;
            // With nothing pending, or no bound `FastTable`, the grid is left untouched and is not
            // refreshed.
            if (null == updates || updates.Count <= 0)
                return;
            FastTable ft = configurableParametersGridControl.DataSource as FastTable;
            if (null == ft)
                return;

            foreach (var list in updates.Values)
            {
                foreach (var change in list)
                {
                    foreach (FastRow fr in ft.Rows)
                    {
                        if (change.Name == fr["ParameterName"].ToString())
                        {
                            if (change.Deferred.StartsWith("Y"))
                            {
                                fr["DelayedValue"] = change.Value;
                                fr["DelayedFlags"] = change.Flags;
                            }
                            else // Current
                            {
                                fr["CurrentValue"] = change.Value;
                                fr["CurrentFlags"] = change.Flags;
                            }
                            break;
                        }
                    }
                }
            }
            // The refresh runs once, after all changes are applied, rather than once per row.
            configurableParametersGridControl.GridView.RefreshData();
        }

        /// <summary>
        /// Builds the change script, confirms it with the user, and applies it. Exceptions thrown
        /// during execution are caught and returned rather than thrown; null means there was
        /// nothing to do, the user declined, or the run succeeded.
        /// </summary>
        protected override Exception saveChanges()
        {
            FastTable ft = configurableParametersGridControl.DataSource as FastTable;

            // Generate commands for all changes, this script will be used in the confirmation dialog.
            m_script.Clear();
            // All shared buffers are reset first, so a script left from an earlier call or another
            // instance is not reused.
            newValuesList.Clear();
            staticTrl = null;
            Updates = null;

            if (null != ft && ft.HasChanges)
            {
                string newValue, originalValue, newFlags, originalFlags;
                DataTable dt = ft.GetChanges(new DefaultFastConversion());
                short? partition = null;
                short partitionNumber = 0;
                // A partition is passed only for non-DBM parameters with a numeric `Extra[1]`.
                if (!IsDBM && trl.Parser.Extra != null && trl.Parser.Extra.Length > 1 && short.TryParse(trl.Parser.Extra[1], out partitionNumber))
                {
                    partition = partitionNumber;
                }
                // `part2` is parsed separately. It stays -1 when `Extra` is null or short, but
                // becomes 0 when `Extra[1]` is not a number, because a failed `TryParse` writes 0.
                int part2 = -1;
                if (trl.Parser.Extra != null && trl.Parser.Extra.Length > 1)
                {
                    int.TryParse(trl.Parser.Extra[1], out part2);
                }

                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["Online"].ToString().StartsWith("Y")) // If online and there are changes in the current values:
                    {
                        newValue = dr["CurrentValue", DataRowVersion.Current].ToString();
                        originalValue = dr["CurrentValue", DataRowVersion.Original].ToString();
                        newFlags = dr["CurrentFlags", DataRowVersion.Current].ToString();
                        originalFlags = dr["CurrentFlags", DataRowVersion.Original].ToString();
                        bool handled = false;
                        // When the flags change to "Manual" or "Computed", or only the flags
                        // changed, the first script line pairs the original value with the new
                        // flags. A switch to "Manual" with a new value adds a second line for the
                        // value. For example, 100/Automatic changed to 200/Manual gives one call
                        // with 100 and Manual against Automatic, then one call with 200 and Manual
                        // against Manual.
                        if (newFlags != originalFlags)
                        {
                            if ("Manual" == newFlags || "Computed" == newFlags || newValue == originalValue)
                            {
                                updateScript(partition, m_script, newValuesList, dr, originalValue, originalValue, newFlags, originalFlags, false, part2);
                                if ("Manual" == newFlags && newValue != originalValue)
                                {
                                    updateScript(partition, m_script, newValuesList, dr, newValue, originalValue, newFlags, newFlags, false, part2);
                                }
                                handled = true;
                            }
                        }
                        // Every other change, such as a value change alone or a flag change to
                        // another setting together with a new value, produces a single combined
                        // line.
                        if (!handled && ((newFlags != originalFlags) || (newValue != originalValue)))
                        {
                            updateScript(partition, m_script, newValuesList, dr, newValue, originalValue, newFlags, originalFlags, false, part2);
                        }
                    }

                    // If there are changes in the deferred values:
                    newValue = dr["DelayedValue", DataRowVersion.Current].ToString();
                    originalValue = dr["DelayedValue", DataRowVersion.Original].ToString();
                    newFlags = dr["DelayedFlags", DataRowVersion.Current].ToString();
                    originalFlags = dr["DelayedFlags", DataRowVersion.Original].ToString();
                    if (newFlags != originalFlags)
                    {
                        if ("Manual" == newFlags || "Computed" == newFlags || newValue == originalValue)
                        {
                            updateScript(partition, m_script, newValuesList, dr, originalValue, originalValue, newFlags, originalFlags, true, part2);
                            if ("Manual" == newFlags && newValue != originalValue)
                            {
                                updateScript(partition, m_script, newValuesList, dr, newValue, originalValue, newFlags, newFlags, true, part2);
                            }
                            // `continue` skips the general check below, playing the same role for
                            // delayed values that `handled` plays for current ones.
                            continue;
                        }
                    }
                    if ((newFlags != originalFlags) || (newValue != originalValue))
                    {
                        updateScript(partition, m_script, newValuesList, dr, newValue, originalValue, newFlags, originalFlags, true, part2);
                    }
                }
            }

            // An empty `newValuesList` after building the script means there is nothing to apply,
            // so only a notice is shown.
            if (newValuesList.Count <= 0)
            {
                ConfirmationForm.Show(Global.GetString("No current changes exist."), new ConfParam[]{
                                                                                       new ConfIdentifier(Confirmations.NoChanges),
                                                                                       new ConfButtons(ConfirmationButtons.OK),
                                                                                       new ConfIcon(SystemIcons.Application),
                                                                                       new ConfCaption(Global.GetString("Configuration Parameters"))});
                return null; // No changes
            }
                
            // The generated script is passed as extra content, so the user sees the statements
            // before agreeing.
            DialogResult result = ConfirmationForm.Show(Global.GetString("Would you like to apply these changes?"), new ConfParam[]{
                                                                                       new ConfIdentifier(Confirmations.NoChanges),
                                                                                       new ConfButtons(ConfirmationButtons.YesNo),
                                                                                       new ConfIcon(SystemIcons.Application),
                                                                                       new ConfCaption(Global.GetString("Configuration Parameters")),
                                                                                       new ConfExtra(m_script.ToString())});

            Exception ex = null;
            if (result == DialogResult.Yes)
            {
                // Repaints the control before the progress dialog takes over the UI.
                this.Refresh();
                using (var pd = new WinProgressDialog(Handle))
                {
                    pd.Title = Global.GetString("Setting Configuration Parameters...");
                    pd.Flags = WinProgressDialog.ProgressFlags.NoTimeLeft | WinProgressDialog.ProgressFlags.NoCancel | WinProgressDialog.ProgressFlags.SmoothReverse | WinProgressDialog.ProgressFlags.ProgressVisible;
                    pd.Animation = WinProgressDialog.ProgressAnimations.Save;
                    pd.Total = 1;
                    pd.Complete = 0;
                    WinProgressDialog.ProgressOperationCallback callback = new WinProgressDialog.ProgressOperationCallback(doStep);
                    // Must be set before `Start`, because the static `doStep` callback reads the
                    // trl from here.
                    staticTrl = trl;
                    try
                    {
                        pd.Start(callback);
                    }
                    catch (Exception e)
                    {
                        ex = e;
                    }
                    finally
                    {
                        // In order to reset the cached trl that we pull the data from, we need to do the following.
                        staticTrl.InvalidateCache();
                        // For database-level parameters, a side-by-side trl built from the first
                        // `Extra` entry plus "ALL" also has its cache invalidated, so the
                        // all-partitions view reads fresh values too.
                        if (staticTrl.ParameterType == "DB")
                        {
                            TrlParser parser = new TrlParser(staticTrl);
                            parser.Extra = new string[]{staticTrl.Parser.Extra[0], "ALL"};
                            ShowSideBySideParametersTrl sideBySideTrl = new ShowSideBySideParametersTrl(parser.Trl, staticTrl.Connection);
                            sideBySideTrl.InvalidateCache();
                        }
                    }
                }
            }

            return ex;
        }

        /// <summary>
        /// Runs the saved script. It splits `m_script` on newlines, skips empty lines and lines
        /// starting with "--", and executes each remaining line as the single parameter of
        /// `SYSPROC.ADMIN_CMD`. Lines run only when `ParameterType` is "DB" or "DBM". Exceptions
        /// propagate to `pd.Start` and are caught in `saveChanges`.
        /// </summary>
        private static uint doStep()
        {
            string paramType = string.Empty;
            string database = string.Empty;
            int partitionNumber = -1;
            int totalPartitions = -1;

            if (null != staticTrl.Parser.Extra && staticTrl.Parser.Extra.Length > 1)
            {
                int.TryParse(staticTrl.Parser.Extra[1], out partitionNumber);
                totalPartitions = ((DB2ToadConnection)staticTrl.Connection).Partition;
            }

            DatabaseVersion version = staticTrl.Connection.Version;

            DBParametersCollection.SetConfigurationParametersCollection prms =
                new DBParametersCollection.SetConfigurationParametersCollection();

            // For example, a comment line, one statement and a trailing newline split into three
            // pieces; only the statement is executed.
            string[] sScriptStrings = m_script.ToString().Split('\n');
            var scriptEnumerable = sScriptStrings
                .Where(s => s.Length != 0 && !s.StartsWith("--"));
            foreach (string s in scriptEnumerable)
            {
                int res = 0;
                string query = string.Empty;
                paramType = staticTrl.ParameterType;
                if (paramType == "DB")
                {
                    query = Global.GetString("CALL SYSPROC.ADMIN_CMD(?)");
                    object[] paramArray = new object[] { s };
                    res = staticTrl.Connection.Execute(query, paramArray);
                }
                else if (paramType == "DBM")
                {
                    query = Global.GetString("CALL SYSPROC.ADMIN_CMD(?)");
                    object[] paramArray = new object[] { s };
                    res = staticTrl.Connection.Execute(query, paramArray);
                }
            }

            return 1;
        }
        #endregion // Methods

        // B/c of static method, there are problems when multiple instances of this control exist.
        private static readonly List<ParameterChanges> newValuesList = new List<ParameterChanges>();
    }
}
