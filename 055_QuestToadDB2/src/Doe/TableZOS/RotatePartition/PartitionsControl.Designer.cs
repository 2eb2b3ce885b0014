using System;
using System.Data;

namespace Quest.Toad.DB2.Doe.TableZOS.RotatePartition 
{
    partial class PartitionsControl
    {
        private System.Data.DataColumn Descending;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.GridControl gridControl;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colID1;
        private DevExpress.XtraGrid.Columns.GridColumn colPartition1;
        private DevExpress.XtraGrid.Columns.GridColumn colColumn;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private DevExpress.XtraGrid.Columns.GridColumn colOrder1;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colPartition;
        private DevExpress.XtraGrid.Columns.GridColumn colValues;
        private DevExpress.XtraGrid.Columns.GridColumn colPartSelected;
        private System.Data.DataColumn dataColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private System.Data.DataSet dsPartitions;
        public System.Data.DataTable Partitions;
        private System.Data.DataColumn IDColumn;
        private System.Data.DataColumn PartitionColumn;
        private System.Data.DataColumn ValuesColumn;
        public System.Data.DataTable Columns;
        private System.Data.DataColumn ColumnsID;
        private System.Data.DataColumn Partition;
        private System.Data.DataColumn Column;
        private System.Data.DataColumn Value;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            this.gridView1.RowUpdated -= gridView1_RowUpdated;

            base.Dispose(disposing);
        }

        #region Accessors

        [System.ComponentModel.Description("Connection")]
        public Quest.Toad.Db.IConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        [System.ComponentModel.Description("Grid Control")]
        public DevExpress.XtraGrid.GridControl GridControl
        {
            get { return gridControl; }
        }

        [System.ComponentModel.Description("Data Table")]
        public System.Data.DataTable DataTable
        {
            get { return dsPartitions.Tables[0]; }
        }

        [System.ComponentModel.Description("Grid View")]
        public DevExpress.XtraGrid.Views.Grid.GridView GridView
        {
            get { return gridControl.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView; }
        }

        [System.ComponentModel.Description("ColumnAutoWidth")]
        public bool ColumnAutoWidth
        {
            get { return this.GridView.OptionsView.ColumnAutoWidth; }
            set { this.GridView.OptionsView.ColumnAutoWidth = value; }
        }

        #endregion Accessors

        #region Methods

        public void LoadData(System.Data.DataRow[] columns, Int32 numPartitions)
        {
            System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, string> oldColValues = GetOldColumnValues();

            Columns.Rows.Clear();
            Partitions.Rows.Clear();
            for (int iPart = 1; iPart <= numPartitions; ++iPart)
            {
                Partitions.Rows.Add(new object[] {iPart, iPart.ToString(), "", false });
                foreach (System.Data.DataRow dr in columns)
                {                       
                    Columns.Rows.Add(new object[] { null, iPart.ToString(), dr["COLUMN"].ToString(), dr["VALUE"].ToString(), dr["ORDER"].ToString() });
                }
            }

            ApplyOldColumnValues(oldColValues);
        }

        public void InsertData(System.Data.DataTable dtParts, System.Data.DataTable dtCols)
        {
            Columns.Rows.Clear();
            Partitions.Rows.Clear();
            foreach (System.Data.DataRow dr in dtParts.Rows)
            {
                System.Data.DataRow insertedRow = Partitions.Rows.Add(new object[] { dr["PARTNO"], dr["PARTNO"].ToString(), dr["VALUES"].ToString(), dr["SELECTED"].ToString() });
                int count = 0;
                foreach (System.Data.DataRow dr1 in dtCols.Rows)
                {
                    Columns.Rows.Add(new object[] { null, dr["PARTNO"], dr1["NAME"].ToString(), this.GetPartColValue(++count, dr["VALUES"].ToString()), dr1["ORDER"].ToString() });
                }
            }
        }

        public void ClearData()
        {
            this.DataTable.DataSet.Clear();
        }

        private string GetPartColValue(int colNum, string values)
        {
            System.Text.RegularExpressions.MatchCollection matches =
                System.Text.RegularExpressions.Regex.Matches(values, DorleRia.Schema.DB2.DBModel.CNS2Table_ZOS.TabPartitioning.TabPartition.PartitionLimitKeyPattern);

            if (colNum > matches.Count)
            {
                return string.Empty;
            }

            return matches[colNum - 1].ToString();
        }

        public System.Collections.Generic.List<string> GetPartitionColsNames()
        {

            System.Collections.Generic.List<string> resList = new System.Collections.Generic.List<string>();
            if (Partitions.Rows.Count > 0)
            {
                var results = from r in Columns.AsEnumerable()
                              where r.Field<string>("Partition") == "1"
                              orderby r.Field<string>("Order")
                              select r.Field<string>("Column");
                foreach (string res in results)
                {
                    resList.Add(res);
                }
            }
            return resList;
        }

        #endregion Methods

        #region Events

        private void gridView_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (e.Column.FieldName == this.colPartSelected.FieldName)
            {
                if ((bool)e.Value)
                {
                    int lastRow = view.GetRowHandle(m_checkedRowIndex);
                    view.SetRowCellValue(lastRow, this.colPartSelected.FieldName, false);
                    m_checkedRowIndex = view.GetDataSourceRowIndex(e.RowHandle);
                }
            }
        }

        private void gridView_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
        }
        
        private void gridView1_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            RefreshPartitionValuesByColValues();
        }

        #endregion Events


        private void RefreshPartitionValuesByColValues()
        {
            for (int i = 0; i < Partitions.Rows.Count; ++i)
            {
                //the current column value of this partition column
                string colValue = "";
                //For adding a ',' after the first column value
                bool first = true;
                DataRow partRow = Partitions.Rows[i];

                //For each partition find the values of its columns
                for (int j = 0; j < Columns.Rows.Count; ++j)
                {
                    DataRow colRow = Columns.Rows[j];
                    //current partition
                    string colPart = colRow["Partition"].ToString();
                    //its value in int format for comparison with the partition count
                    int colPartNum = Convert.ToInt32(colPart);
                    //if the current column belongs to the current partition
                    if (colPartNum == i + 1)
                    {
                        if (!first)
                        {
                            colValue += ",";
                        }
                        first = false;
                        //add the current column value
                        colValue += colRow["Value"].ToString();
                    }
                }
                //update the partition value with the appended values of its columns
                partRow["Values"] = colValue;
            }
        }

        /// <summary>
        /// Applies the old column values to the new columns resulted after a partitions refresh
        /// </summary>
        /// <param name="colValuesDict"></param>
        private void ApplyOldColumnValues(System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, string> colValuesDict)
        {
            foreach (DataRow newColRow in Columns.Rows)
            {
                var colValuePair =
                    new System.Collections.Generic.KeyValuePair<string, string>((string)newColRow["Partition"], (string)newColRow["Column"]);
                string value;
                if (colValuesDict.TryGetValue(colValuePair, out value)) //column found in the dictionary
                {
                    newColRow["Value"] = value; //change the value in the new rows with the one from the old column
                }
            }
            RefreshPartitionValuesByColValues();
        }
        /// <summary>
        /// Gets the values of columns in a dictionary with the ColPart and ColName as the KeyValuePair 
        /// </summary>
        /// <returns>Returns the columns values dictionary</returns>
        private System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, string> GetOldColumnValues()
        {
            System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, string> oldColValuesDict =
                new System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, string>();
            foreach (DataRow oldColRow in Columns.Rows)
            {
                oldColValuesDict.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>((string)oldColRow["Partition"], (string)oldColRow["Column"]),
                    oldColRow["Value"].ToString()
                    );
            }
            return oldColValuesDict;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionsControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPartition1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrder1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.dsPartitions = new System.Data.DataSet();
            this.Partitions = new System.Data.DataTable();
            this.IDColumn = new System.Data.DataColumn();
            this.PartitionColumn = new System.Data.DataColumn();
            this.ValuesColumn = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.Columns = new System.Data.DataTable();
            this.ColumnsID = new System.Data.DataColumn();
            this.Partition = new System.Data.DataColumn();
            this.Column = new System.Data.DataColumn();
            this.Value = new System.Data.DataColumn();
            this.Descending = new System.Data.DataColumn();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPartSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colPartition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValues = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPartitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Partitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Columns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID1,
            this.colPartition1,
            this.colColumn,
            this.colValue,
            this.colOrder1});
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridView1.OptionsDetail.EnableDetailToolTip = true;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView1_RowUpdated);
            // 
            // colID1
            // 
            this.colID1.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("colID1.AppearanceCell.BackColor")));
            this.colID1.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colID1, "colID1");
            this.colID1.FieldName = "ID";
            this.colID1.Name = "colID1";
            this.colID1.OptionsColumn.AllowEdit = false;
            this.colID1.OptionsColumn.AllowFocus = false;
            // 
            // colPartition1
            // 
            this.colPartition1.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("colPartition1.AppearanceCell.BackColor")));
            this.colPartition1.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colPartition1, "colPartition1");
            this.colPartition1.FieldName = "Partition";
            this.colPartition1.Name = "colPartition1";
            this.colPartition1.OptionsColumn.AllowEdit = false;
            this.colPartition1.OptionsColumn.AllowFocus = false;
            // 
            // colColumn
            // 
            this.colColumn.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("colColumn.AppearanceCell.BackColor")));
            this.colColumn.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colColumn, "colColumn");
            this.colColumn.FieldName = "Column";
            this.colColumn.Name = "colColumn";
            this.colColumn.OptionsColumn.AllowEdit = false;
            this.colColumn.OptionsColumn.AllowFocus = false;
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            // 
            // colOrder1
            // 
            resources.ApplyResources(this.colOrder1, "colOrder1");
            this.colOrder1.FieldName = "Order";
            this.colOrder1.Name = "colOrder1";
            this.colOrder1.OptionsColumn.AllowEdit = false;
            // 
            // gridControl
            // 
            resources.ApplyResources(this.gridControl, "gridControl");
            this.gridControl.DataSource = this.dsPartitions;
            this.helpTopicProvider.SetHelpFile(this.gridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
            gridLevelNode1.LevelTemplate = this.gridView1;
            gridLevelNode1.RelationName = "Partitions_Columns_FK";
            this.gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gridControl.ShowOnlyPredefinedDetails = true;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView,
            this.gridView1});
            // 
            // dsPartitions
            // 
            this.dsPartitions.DataSetName = "NewDataSet";
            this.dsPartitions.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsPartitions.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("Partitions_Columns_FK", "Partitions", "Columns", new string[] {
                        "Partition"}, new string[] {
                        "Partition"}, false)});
            this.dsPartitions.Tables.AddRange(new System.Data.DataTable[] {
            this.Partitions,
            this.Columns});
            // 
            // Partitions
            // 
            this.Partitions.Columns.AddRange(new System.Data.DataColumn[] {
            this.IDColumn,
            this.PartitionColumn,
            this.ValuesColumn,
            this.dataColumn1});
            this.Partitions.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint2", new string[] {
                        "Partition"}, false),
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "ID"}, true)});
            this.Partitions.PrimaryKey = new System.Data.DataColumn[] {
        this.IDColumn};
            this.Partitions.TableName = "Partitions";
            // 
            // IDColumn
            // 
            this.IDColumn.AllowDBNull = false;
            this.IDColumn.AutoIncrement = true;
            this.IDColumn.AutoIncrementSeed = ((long)(1));
            this.IDColumn.Caption = "";
            this.IDColumn.ColumnName = "ID";
            this.IDColumn.DataType = typeof(int);
            // 
            // PartitionColumn
            // 
            this.PartitionColumn.AllowDBNull = false;
            this.PartitionColumn.Caption = "Partition";
            this.PartitionColumn.ColumnName = "Partition";
            this.PartitionColumn.DefaultValue = "";
            // 
            // ValuesColumn
            // 
            this.ValuesColumn.AllowDBNull = false;
            this.ValuesColumn.Caption = "Values";
            this.ValuesColumn.ColumnName = "Values";
            this.ValuesColumn.DefaultValue = "";
            // 
            // dataColumn1
            // 
            this.dataColumn1.AllowDBNull = false;
            this.dataColumn1.ColumnName = "Selected";
            this.dataColumn1.DataType = typeof(bool);
            // 
            // Columns
            // 
            this.Columns.Columns.AddRange(new System.Data.DataColumn[] {
            this.ColumnsID,
            this.Partition,
            this.Column,
            this.Value,
            this.Descending});
            this.Columns.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "ID"}, true),
            new System.Data.ForeignKeyConstraint("Partitions_Columns_FK", "Partitions", new string[] {
                        "Partition"}, new string[] {
                        "Partition"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.Columns.PrimaryKey = new System.Data.DataColumn[] {
        this.ColumnsID};
            this.Columns.TableName = "Columns";
            // 
            // ColumnsID
            // 
            this.ColumnsID.AllowDBNull = false;
            this.ColumnsID.AutoIncrement = true;
            this.ColumnsID.ColumnName = "ID";
            this.ColumnsID.DataType = typeof(int);
            // 
            // Partition
            // 
            this.Partition.Caption = "Partition";
            this.Partition.ColumnName = "Partition";
            // 
            // Column
            // 
            this.Column.Caption = "Column";
            this.Column.ColumnName = "Column";
            // 
            // Value
            // 
            this.Value.Caption = "Value";
            this.Value.ColumnName = "Value";
            // 
            // Descending
            // 
            this.Descending.ColumnName = "Order";
            this.Descending.DefaultValue = "False";
            // 
            // gridView
            // 
            this.gridView.Appearance.ColumnFilterButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.BackColor")));
            this.gridView.Appearance.ColumnFilterButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.BackColor2")));
            this.gridView.Appearance.ColumnFilterButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.BorderColor")));
            this.gridView.Appearance.ColumnFilterButton.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.ColumnFilterButton.Font")));
            this.gridView.Appearance.ColumnFilterButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.ForeColor")));
            this.gridView.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridView.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridView.Appearance.ColumnFilterButton.Options.UseFont = true;
            this.gridView.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridView.Appearance.ColumnFilterButtonActive.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.BackColor")));
            this.gridView.Appearance.ColumnFilterButtonActive.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.BackColor2")));
            this.gridView.Appearance.ColumnFilterButtonActive.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.BorderColor")));
            this.gridView.Appearance.ColumnFilterButtonActive.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.Font")));
            this.gridView.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridView.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridView.Appearance.ColumnFilterButtonActive.Options.UseFont = true;
            this.gridView.Appearance.DetailTip.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.DetailTip.BackColor")));
            this.gridView.Appearance.DetailTip.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.DetailTip.Font")));
            this.gridView.Appearance.DetailTip.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.DetailTip.ForeColor")));
            this.gridView.Appearance.DetailTip.Options.UseBackColor = true;
            this.gridView.Appearance.DetailTip.Options.UseFont = true;
            this.gridView.Appearance.DetailTip.Options.UseForeColor = true;
            this.gridView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Empty.BackColor")));
            this.gridView.Appearance.Empty.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.Empty.Font")));
            this.gridView.Appearance.Empty.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Empty.ForeColor")));
            this.gridView.Appearance.Empty.Options.UseBackColor = true;
            this.gridView.Appearance.Empty.Options.UseFont = true;
            this.gridView.Appearance.Empty.Options.UseForeColor = true;
            this.gridView.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.EvenRow.BackColor")));
            this.gridView.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.EvenRow.BackColor2")));
            this.gridView.Appearance.EvenRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.EvenRow.Font")));
            this.gridView.Appearance.EvenRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.EvenRow.ForeColor")));
            this.gridView.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridView.Appearance.EvenRow.GradientMode")));
            this.gridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridView.Appearance.EvenRow.Options.UseFont = true;
            this.gridView.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridView.Appearance.FilterCloseButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.BackColor")));
            this.gridView.Appearance.FilterCloseButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.BackColor2")));
            this.gridView.Appearance.FilterCloseButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.BorderColor")));
            this.gridView.Appearance.FilterCloseButton.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FilterCloseButton.Font")));
            this.gridView.Appearance.FilterCloseButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.ForeColor")));
            this.gridView.Appearance.FilterCloseButton.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridView.Appearance.FilterCloseButton.GradientMode")));
            this.gridView.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridView.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridView.Appearance.FilterCloseButton.Options.UseFont = true;
            this.gridView.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridView.Appearance.FilterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterPanel.BackColor")));
            this.gridView.Appearance.FilterPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterPanel.BackColor2")));
            this.gridView.Appearance.FilterPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FilterPanel.Font")));
            this.gridView.Appearance.FilterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterPanel.ForeColor")));
            this.gridView.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridView.Appearance.FilterPanel.Options.UseFont = true;
            this.gridView.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridView.Appearance.FixedLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FixedLine.BackColor")));
            this.gridView.Appearance.FixedLine.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FixedLine.Font")));
            this.gridView.Appearance.FixedLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FixedLine.ForeColor")));
            this.gridView.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridView.Appearance.FixedLine.Options.UseFont = true;
            this.gridView.Appearance.FixedLine.Options.UseForeColor = true;
            this.gridView.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedCell.BackColor")));
            this.gridView.Appearance.FocusedCell.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FocusedCell.Font")));
            this.gridView.Appearance.FocusedCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedCell.ForeColor")));
            this.gridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView.Appearance.FocusedCell.Options.UseFont = true;
            this.gridView.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedRow.BackColor")));
            this.gridView.Appearance.FocusedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedRow.BackColor2")));
            this.gridView.Appearance.FocusedRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FocusedRow.Font")));
            this.gridView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedRow.ForeColor")));
            this.gridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView.Appearance.FocusedRow.Options.UseFont = true;
            this.gridView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView.Appearance.FooterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FooterPanel.BackColor")));
            this.gridView.Appearance.FooterPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FooterPanel.BorderColor")));
            this.gridView.Appearance.FooterPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FooterPanel.Font")));
            this.gridView.Appearance.FooterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FooterPanel.ForeColor")));
            this.gridView.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridView.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridView.Appearance.FooterPanel.Options.UseFont = true;
            this.gridView.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridView.Appearance.GroupButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupButton.BackColor")));
            this.gridView.Appearance.GroupButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupButton.BorderColor")));
            this.gridView.Appearance.GroupButton.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupButton.Font")));
            this.gridView.Appearance.GroupButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupButton.ForeColor")));
            this.gridView.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridView.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridView.Appearance.GroupButton.Options.UseFont = true;
            this.gridView.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridView.Appearance.GroupFooter.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupFooter.BackColor")));
            this.gridView.Appearance.GroupFooter.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupFooter.BorderColor")));
            this.gridView.Appearance.GroupFooter.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupFooter.Font")));
            this.gridView.Appearance.GroupFooter.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupFooter.ForeColor")));
            this.gridView.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridView.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridView.Appearance.GroupFooter.Options.UseFont = true;
            this.gridView.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridView.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupPanel.BackColor")));
            this.gridView.Appearance.GroupPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupPanel.BackColor2")));
            this.gridView.Appearance.GroupPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupPanel.Font")));
            this.gridView.Appearance.GroupPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupPanel.ForeColor")));
            this.gridView.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridView.Appearance.GroupPanel.Options.UseFont = true;
            this.gridView.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridView.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupRow.BackColor")));
            this.gridView.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupRow.Font")));
            this.gridView.Appearance.GroupRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupRow.ForeColor")));
            this.gridView.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridView.Appearance.GroupRow.Options.UseFont = true;
            this.gridView.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridView.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HeaderPanel.BackColor")));
            this.gridView.Appearance.HeaderPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HeaderPanel.BorderColor")));
            this.gridView.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HeaderPanel.Font")));
            this.gridView.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HeaderPanel.ForeColor")));
            this.gridView.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridView.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridView.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HideSelectionRow.BackColor")));
            this.gridView.Appearance.HideSelectionRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HideSelectionRow.Font")));
            this.gridView.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HideSelectionRow.ForeColor")));
            this.gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridView.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridView.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HorzLine.BackColor")));
            this.gridView.Appearance.HorzLine.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HorzLine.Font")));
            this.gridView.Appearance.HorzLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HorzLine.ForeColor")));
            this.gridView.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridView.Appearance.HorzLine.Options.UseFont = true;
            this.gridView.Appearance.HorzLine.Options.UseForeColor = true;
            this.gridView.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.OddRow.BackColor")));
            this.gridView.Appearance.OddRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.OddRow.BackColor2")));
            this.gridView.Appearance.OddRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.OddRow.Font")));
            this.gridView.Appearance.OddRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.OddRow.ForeColor")));
            this.gridView.Appearance.OddRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridView.Appearance.OddRow.GradientMode")));
            this.gridView.Appearance.OddRow.Options.UseBackColor = true;
            this.gridView.Appearance.OddRow.Options.UseFont = true;
            this.gridView.Appearance.OddRow.Options.UseForeColor = true;
            this.gridView.Appearance.Preview.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Preview.BackColor")));
            this.gridView.Appearance.Preview.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Preview.BackColor2")));
            this.gridView.Appearance.Preview.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.Preview.Font")));
            this.gridView.Appearance.Preview.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Preview.ForeColor")));
            this.gridView.Appearance.Preview.Options.UseBackColor = true;
            this.gridView.Appearance.Preview.Options.UseFont = true;
            this.gridView.Appearance.Preview.Options.UseForeColor = true;
            this.gridView.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Row.BackColor")));
            this.gridView.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.Row.Font")));
            this.gridView.Appearance.Row.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Row.ForeColor")));
            this.gridView.Appearance.Row.Options.UseBackColor = true;
            this.gridView.Appearance.Row.Options.UseFont = true;
            this.gridView.Appearance.Row.Options.UseForeColor = true;
            this.gridView.Appearance.RowSeparator.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.RowSeparator.BackColor")));
            this.gridView.Appearance.RowSeparator.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.RowSeparator.BackColor2")));
            this.gridView.Appearance.RowSeparator.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.RowSeparator.Font")));
            this.gridView.Appearance.RowSeparator.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.RowSeparator.ForeColor")));
            this.gridView.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridView.Appearance.RowSeparator.Options.UseFont = true;
            this.gridView.Appearance.RowSeparator.Options.UseForeColor = true;
            this.gridView.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.SelectedRow.BackColor")));
            this.gridView.Appearance.SelectedRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.SelectedRow.Font")));
            this.gridView.Appearance.SelectedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.SelectedRow.ForeColor")));
            this.gridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridView.Appearance.SelectedRow.Options.UseFont = true;
            this.gridView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridView.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.VertLine.BackColor")));
            this.gridView.Appearance.VertLine.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.VertLine.Font")));
            this.gridView.Appearance.VertLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.VertLine.ForeColor")));
            this.gridView.Appearance.VertLine.Options.UseBackColor = true;
            this.gridView.Appearance.VertLine.Options.UseFont = true;
            this.gridView.Appearance.VertLine.Options.UseForeColor = true;
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colPartSelected,
            this.colPartition,
            this.colValues});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowRowSizing = true;
            this.gridView.OptionsDetail.ShowDetailTabs = false;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanging);
            this.gridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridView_RowUpdated);
            // 
            // colID
            // 
            resources.ApplyResources(this.colID, "colID");
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // colPartSelected
            // 
            resources.ApplyResources(this.colPartSelected, "colPartSelected");
            this.colPartSelected.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colPartSelected.FieldName = "Selected";
            this.colPartSelected.Name = "colPartSelected";
            this.colPartSelected.OptionsColumn.AllowSize = false;
            this.colPartSelected.OptionsColumn.FixedWidth = true;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // colPartition
            // 
            resources.ApplyResources(this.colPartition, "colPartition");
            this.colPartition.FieldName = "Partition";
            this.colPartition.Name = "colPartition";
            this.colPartition.OptionsColumn.AllowEdit = false;
            // 
            // colValues
            // 
            resources.ApplyResources(this.colValues, "colValues");
            this.colValues.FieldName = "Values";
            this.colValues.Name = "colValues";
            this.colValues.OptionsColumn.AllowEdit = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridControl);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // PartitionsControl
            // 
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PartitionsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPartitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Partitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Columns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
