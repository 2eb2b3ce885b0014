/*
 * Shows catalog dataset rows from the table on the assigned Trl in two linked grids: an upper grid
 * with one row per dataset name and a lower grid with that dataset's volume rows. Assigning Trl
 * binds its raw table to the upper grid and then rebuilds and binds the per-dataset summary table.
 * Each change of the upper grid's data source or focused row rebuilds the lower grid. It does this
 * by scanning the raw table again for rows whose DSN matches the focused row. Both display tables
 * are created once, on first use, then cleared and refilled on each call.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
    public sealed class DatasetListCatViewControl : BaseUserControl
    {
        public DatasetListCatViewControl()
        {
            InitializeComponent();
            grid.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.grid_FocusedRowChanged);
            grid.GridView.DataSourceChanged += new EventHandler(this.grid_DataSourceChanged);
            // Starts with the two grids sharing the split height equally, replacing the fixed
            // designer position of 169.
            splitContainerControl1.SplitterPosition = (splitContainerControl1.Height / 2);

            grid.GridView.OptionsBehavior.Editable = false;
            gridVolumes.GridView.OptionsBehavior.Editable = false;
        }

        #region Private data

        /// <summary>
        /// The order of these columns must match the order of the values array built in
        /// DisplayDatasets, because rows are added by position.
        /// </summary>
        private static readonly FastColumn[] datasetColumns = new FastColumn[]
			{
				new FastColumn("PARTITION", typeof(int)),
				new FastColumn("DSN", typeof(string)),
				new FastColumn("CREATED", typeof(string)),
				new FastColumn("ERASE", typeof(string)),
				new FastColumn("CISZ", typeof(int)),
				new FastColumn("MAXRECSZ", typeof(int)),
				new FastColumn("TOTEXT", typeof(short)),
				new FastColumn("TOTVOL", typeof(short)),
				new FastColumn("ALLOCDS", typeof(long)),
				new FastColumn("USEDDS", typeof(long))
			};

        /// <summary>
        /// The order of these columns must match the values array in DisplayVolume, because rows
        /// are added by position.
        /// </summary>
        private static readonly FastColumn[] volumeColumns = new FastColumn[]
			{
				new FastColumn("VOLNO", typeof(short)),
				new FastColumn("VOL", typeof(string)),
				new FastColumn("VOLFLAG", typeof(string)),
				new FastColumn("TYPE", typeof(string)),
				new FastColumn("ALLOC", typeof(long)),
				new FastColumn("USED", typeof(long)),
				new FastColumn("PHYBLKSZ", typeof(int)),
				new FastColumn("NOBLKTRK", typeof(short)),
				new FastColumn("TRACKUNT", typeof(short)),
				new FastColumn("TOTEXT", typeof(short))
			};

        /// <summary>
        /// Both tables are created on first use and reused afterwards, so their column captions are
        /// set only once.
        /// </summary>
        FastTable datasetTable;
        FastTable volumeTable;
        /// <summary>
        /// The source whose raw rows feed both tables; when it is null, both display methods bind
        /// their grid to null.
        /// </summary>
        BaseSqlTrl trl;

        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatasetListCatViewControl));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.groupBox = new DevExpress.XtraEditors.GroupControl();
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.gridVolumes = new Quest.Toad.Grid.ToadGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.helpTopicProvider.SetHelpFile(this.splitContainerControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerControl1, "");
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.groupBox);
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.groupControl1);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 169;
            this.toolTip.SetSuperTip(this.splitContainerControl1, null);
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.grid);
            resources.ApplyResources(this.groupBox, "groupBox");
            this.helpTopicProvider.SetHelpFile(this.groupBox, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBox, "");
            this.groupBox.Name = "groupBox";
            this.toolTip.SetSuperTip(this.groupBox, null);
            // 
            // grid
            //	
            this.grid.AllowCardView = true;
            this.grid.AllowCompare = false;
            this.grid.AllowDeleteRow = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.False;
            this.grid.AllowInsertRow = true;
            this.grid.AllowOpenAsChart = false;
            this.grid.AllowOpenInPivotGrid = false;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowPreview = false;
            this.grid.AllowSaveToXSD = false;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = false;
            this.grid.ColumnHints = false;
            this.grid.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.False;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.DisposeOldSource = false;
            resources.ApplyResources(this.grid, "grid");
            this.grid.Editable = false;
            this.grid.ForceReadAll = false;
            this.grid.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.False;
            this.grid.ShowContextMenu = true;
            this.grid.ShowLineNumbers = false;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.ShowNotNullIndicator = false;
            this.grid.ShowPreview = false;
            this.grid.ShowRowState = false;
            this.toolTip.SetSuperTip(this.grid, null);
            this.grid.UseEmbeddedNavigator = false;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.gridVolumes);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Name = "groupControl1";
            this.toolTip.SetSuperTip(this.groupControl1, null);
            // 
            // gridVolumes
            // 
            this.gridVolumes.AllowCardView = true;
            this.gridVolumes.AllowCompare = false;
            this.gridVolumes.AllowDeleteRow = true;
            this.gridVolumes.AllowFilter = Quest.Toad.Grid.SettingOverride.True;
            this.gridVolumes.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.gridVolumes.AllowGridView = true;
            this.gridVolumes.AllowGroup = Quest.Toad.Grid.SettingOverride.False;
            this.gridVolumes.AllowInsertRow = true;
            this.gridVolumes.AllowOpenAsChart = false;
            this.gridVolumes.AllowOpenInPivotGrid = false;
            this.gridVolumes.AllowOpenInReportDesigner = true;
            this.gridVolumes.AllowOpenInTableBrowser = true;
            this.gridVolumes.AllowPreview = false;
            this.gridVolumes.AllowSaveToXSD = false;
            this.gridVolumes.AllowSort = Quest.Toad.Grid.SettingOverride.True;
            this.gridVolumes.AutoBestFit = Quest.Toad.Grid.SettingOverride.True;
            this.gridVolumes.AutoPopulateColumns = true;
            this.gridVolumes.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridVolumes.ColumnAutoWidth = false;
            this.gridVolumes.ColumnHints = false;
            this.gridVolumes.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.False;
            this.gridVolumes.Connection = null;
            this.gridVolumes.DataSource = null;
            this.gridVolumes.DisposeOldSource = false;
            resources.ApplyResources(this.gridVolumes, "gridVolumes");
            this.gridVolumes.Editable = false;
            this.gridVolumes.ForceReadAll = false;
            this.gridVolumes.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridVolumes, "");
            this.helpTopicProvider.SetHelpTopic(this.gridVolumes, "");
            this.gridVolumes.Name = "gridVolumes";
            this.gridVolumes.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.False;
            this.gridVolumes.ShowContextMenu = true;
            this.gridVolumes.ShowLineNumbers = false;
            this.gridVolumes.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
            this.gridVolumes.ShowNavigatorPanelEditButtons = true;
            this.gridVolumes.ShowNotNullIndicator = false;
            this.gridVolumes.ShowPreview = false;
            this.gridVolumes.ShowRowState = false;
            this.toolTip.SetSuperTip(this.gridVolumes, null);
            this.gridVolumes.UseEmbeddedNavigator = false;
            // 
            // DatasetListCatViewControl
            // 
            this.Controls.Add(this.splitContainerControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DatasetListCatViewControl";
            resources.ApplyResources(this, "$this");
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        DevExpress.XtraEditors.GroupControl groupBox;
        Quest.Toad.Grid.ToadGridControl grid;
        DevExpress.XtraEditors.GroupControl groupControl1;
        Quest.Toad.Grid.ToadGridControl gridVolumes;

        public BaseSqlTrl Trl
        {
            set
            {
                // Assigning the same instance again does nothing. Assigning null only clears the
                // field, so the grids keep their current data.
                if (trl != value)
                {
                    trl = value;
                    if (trl != null)
                    {
                        // The raw table is bound first, and the summary table replaces it inside
                        // DisplayDatasets, so the data source changes twice and DisplayVolume runs
                        // each time.
                        grid.DataSource = trl.FastTable;
                        DisplayDatasets();
                    }
                }
            }
        }

        #region Event implementation

        void grid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DisplayVolume(e.FocusedRowHandle);
        }

        void grid_DataSourceChanged(object sender, EventArgs e)
        {
            // A new data source resets the lower grid to the first row handle, whatever row was
            // focused before.
            DisplayVolume(0);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Collapses raw rows that share a DSN into one summary row. The first row seen for a name
        /// supplies every column except TOTEXT, which is summed across all rows with that name.
        /// </summary>
        private void DisplayDatasets()
        {
            if (trl != null)
            {
                if (datasetTable == null)
                {
                    // Column definitions
                    datasetTable = new FastTable();
                    datasetTable.Columns.AddRange(DatasetListCatViewControl.datasetColumns);
                    FastUtil.RenameCaption(datasetTable, "PARTITION", "Part #");
                    FastUtil.RenameCaption(datasetTable, "DSN", "Name");
                    FastUtil.RenameCaption(datasetTable, "CREATED", "Created");
                    FastUtil.RenameCaption(datasetTable, "ERASE", "Erase");
                    FastUtil.RenameCaption(datasetTable, "CISZ", "Control Interval");
                    FastUtil.RenameCaption(datasetTable, "MAXRECSZ", "Maximum Record");
                    FastUtil.RenameCaption(datasetTable, "TOTEXT", "Extents");
                    FastUtil.RenameCaption(datasetTable, "TOTVOL", "Volume Count");
                    FastUtil.RenameCaption(datasetTable, "VOLUMES", "Volumes");
                    FastUtil.RenameCaption(datasetTable, "ALLOCDS", "Allocated RBA");
                    FastUtil.RenameCaption(datasetTable, "USEDDS", "Used RBA");
                }

                // We have to reinitialize source every time grid get columns metadata again (every refresh)
                datasetTable.Clear();

                // Parse all data
                foreach (FastRow row in trl.FastTable.Rows)
                {
                    // Find returns -1 when no row in the summary table has this DSN yet.
                    int existedIndex = datasetTable.Find(datasetTable.Columns["DSN"], row["DSN"]);

                    // row is not exist, add them all
                    if (existedIndex == -1)
                    {
                        string dateCreated = string.Empty;
                        int year; int days;
                        // CREATED is read as a year at characters 1-4 and a day of year at 5-7,
                        // with character 0 skipped. For example, "x2019045" gives 2019 and day 45,
                        // which is 14 Feb 2019. If the string is shorter than 8 characters, or the
                        // year or day is out of range, the date falls back to "?".
                        if (row["CREATED"].ToString().Length >= 8 && int.TryParse(row["CREATED"].ToString().Substring(1, 4), out year) && int.TryParse(row["CREATED"].ToString().Substring(5, 3), out days)
                            && year >= 1 && year <= 9999 && days >= 1 && days <= 366)
                        {
                            // Day-of-year is 1-based, so the date is January 1 plus (days - 1). The
                            // year has already been checked to be in range.
                            DateTime dt = new DateTime(year, 1, 1);
                            dateCreated = dt.AddDays(days - 1).ToShortDateString();
                        }
                        else { dateCreated = "?"; }

                        // The partition number is read from characters 1 to 3 of the sixth
                        // dot-separated part of the name. If those characters are not numeric,
                        // TryParse leaves parts at 0.
                        string dataset = row["DSN"].ToString();
                        string[] fullname = dataset.Split('.');
                        int parts;
                        int.TryParse(fullname[5].Substring(1, 3), out parts);

                        // PARTITION holds the parsed partition number and CREATED holds the
                        // formatted date rather than the raw value; all other columns are copied
                        // as they are.
                        object[] values = new object[]
							{
								parts, row["DSN"], dateCreated, row["ERASE"], row["CISZ"],row["MAXRECSZ"],row["TOTEXT"],row["TOTVOL"],row["ALLOCDS"],row["USEDDS"]
							};

                        datasetTable.AddRow(values);
                    }
                    // Row is exist, only increase allocation and extend
                    else
                    {
                        short existedExtendCount;
                        short currentExtendCount;
                        // If either extent count does not parse as a short, the stored total is
                        // left unchanged. For example, an existing 3 plus an incoming 2 gives 5.
                        if (short.TryParse(datasetTable.Rows[existedIndex]["TOTEXT"].ToString(), out existedExtendCount)
                            && short.TryParse(row["TOTEXT"].ToString(), out currentExtendCount))
                        {
                            datasetTable.Rows[existedIndex]["TOTEXT"] = existedExtendCount + currentExtendCount;
                        }
                    }
                }
                // Commits the cleared and added rows as unchanged, so the read-only grid shows no
                // pending edits.
                datasetTable.AcceptChanges();
                grid.DataSource = datasetTable;
            }
            else
            {
                grid.DataSource = null;
            }
        }

        /// <summary>
        /// The argument is a grid row handle, not a table index. Negative handles, and the case
        /// with no Trl, leave the volume grid empty.
        /// </summary>
        private void DisplayVolume(int focusedRowHandle)
        {
            if (trl != null && focusedRowHandle >= 0)
            {
                if (volumeTable == null)
                {
                    // Column definitions
                    volumeTable = new FastTable();
                    volumeTable.Columns.AddRange(DatasetListCatViewControl.volumeColumns);
                    FastUtil.RenameCaption(volumeTable, "VOLNO", "Number");
                    FastUtil.RenameCaption(volumeTable, "VOL", "Name");
                    FastUtil.RenameCaption(volumeTable, "VOLFLAG", "Type");
                    FastUtil.RenameCaption(volumeTable, "TYPE", "Device");
                    FastUtil.RenameCaption(volumeTable, "ALLOC", "Allocated RBA");
                    FastUtil.RenameCaption(volumeTable, "USED", "Used RBA");
                    FastUtil.RenameCaption(volumeTable, "PHYBLKSZ", "Block Size");
                    FastUtil.RenameCaption(volumeTable, "NOBLKTRK", "Blocks per Track");
                    FastUtil.RenameCaption(volumeTable, "TRACKUNT", "Tracks per Unit");
                    FastUtil.RenameCaption(volumeTable, "TOTEXT", "Extents");
                }

                if (datasetTable == null)
                {
                    gridVolumes.DataSource = null;
                    return;
                }

                string datasetName = string.Empty;
                // If the summary table has no rows, datasetName stays empty and the scan below
                // keeps only raw rows whose DSN is the empty string.
                if (datasetTable != null && datasetTable.Count > 0)
                {
                    DevExpress.XtraGrid.Views.Base.ColumnView columnView = grid.GridView;
                    // Converts the view's row handle, which reflects sorting and filtering, into
                    // the position of that row in the bound table.
                    int index = columnView.GetDataSourceRowIndex(focusedRowHandle);

                    // The bound table is the summary table or, briefly during the Trl setter, the
                    // raw table; both have a DSN column, so the lookup works either way.
                    FastTable dataSource = grid.DataSource as FastTable;
                    if (dataSource == null || dataSource.Count < 1)
                    {
                        gridVolumes.DataSource = null;
                        return;
                    }

                    FastRow value = dataSource.Rows[index] as FastRow;
                    if (value == null)
                    {
                        gridVolumes.DataSource = null;
                        return;
                    }
                    datasetName = value["DSN"].ToString();
                }
                

                // We have to reinitialize source every time grid get columns metadata again (every refresh)
                volumeTable.Clear();
                // A dataset can span several raw rows, and each matching row becomes one volume
                // row.
                foreach (FastRow row in trl.FastTable.Rows)
                {
                    if (row["DSN"].ToString() == datasetName)
                    {
                        object[] values = new object[]
							{
								row["VOLNO"], row["VOL"], row["VOLFLAG"], row["TYPE"], row["ALLOC"], row["USED"], row["PHYBLKSZ"],row["NOBLKTRK"], row["TRACKUNT"], row["TOTEXT"]
							};
                        volumeTable.AddRow(values);
                    }
                }
                volumeTable.AcceptChanges();
                // Rebinding the same reused table after it is refilled makes the volume grid show
                // the new rows.
                gridVolumes.DataSource = volumeTable;

            }
            else
            {
                gridVolumes.DataSource = null;
            }
        }



        #endregion
    }
}
