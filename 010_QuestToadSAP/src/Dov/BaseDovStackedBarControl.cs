/*
 * Shows the space usage of one selected database space as a stacked bar chart. Assigning Trl does
 * all the work: it checks the space's type in the catalog, runs sp_iqdbspace, turns each returned
 * row into a DBSpace with sizes in the unit of the M suffix, and binds the list to two series,
 * Free and Usage. ChartTitle writes to the single title the designer code creates, so it is safe
 * to use only after InitializeComponent has run.
 */
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Collections.Generic;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.FastData;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using System;

namespace Quest.Toad.SAP.Dov {
	public class BaseDovStackedBarControl : Quest.Toad.Controls.BaseUserControl {

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraCharts.ChartControl chartControl;

        private IConnection _connection;
        /// <summary>
        /// Optional override; when null, the Trl setter falls back to the connection of the
        /// assigned Trl.
        /// </summary>
        public IConnection Connection {
            get { return _connection; }
            set { _connection = value; }
        }

        private DBSpaceTrl _dbSpaceTrl;
        public DBSpaceTrl Trl {
            get {
                return _dbSpaceTrl;
            }
            // If no connection is found, the setter stops after setting the title and the chart
            // keeps its previous series.
            set {
                ChartTitle = "DBSpace Sizes";
                _dbSpaceTrl = value;
                IConnection conn;
                if (Connection != null) { 
                    conn = Connection; 
                }else {
                    conn = Trl.Connection;
                }
                if (conn == null) {
                    return;
                }
//判定类型
                FastTable sysDBSpace = new FastTable();
                conn.Adapter(string.Format(@"SELECT *
                                          FROM (SELECT sdbs.dbspace_name AS 'Name',
                                                       siqdbs.segment_type AS 'Type',
                                                       sf.file_name
                                                  FROM SYSDBSPACE sdbs
                                                  left join SYSDBFILE sf on sdbs.dbspace_id = sf.dbspace_id
                                                  , SYSIQDBSPACE siqdbs
                                                 WHERE     sdbs.dbspace_id = siqdbs.dbspace_id
                                                UNION
                                                SELECT sdbs.dbspace_name AS 'Name', 'Catalog' AS 'Type', sf.file_name
                                                  FROM SYSDBSPACE sdbs
                                                  left join SYSDBFILE sf on sdbs.dbspace_id = sf.dbspace_id
                                                 WHERE sdbs.store_type = 1 ) P where Name='{0}'", EscapeSqlLiteral(Trl.Name))).Fill(sysDBSpace);
                // When the catalog query returns no rows, the space is not rejected and the size
                // query still runs. Only the first row is checked: its Type must be Main or Temp
                // and its file_name must be non-empty.
                if (sysDBSpace != null && sysDBSpace.Rows.Count > 0) {
                    if ((sysDBSpace.Rows[0]["Type"].ToString().Trim() != "Main" && sysDBSpace.Rows[0]["Type"].ToString().Trim() != "Temp") || string.IsNullOrEmpty(sysDBSpace.Rows[0]["file_name"].ToString())) {
                        chartControl.Series.Clear();
                        ChartTitle = string.Format("Selected DBSpace [{0}] is not supported", Trl.Name);
                        return;
                    }
                }
                sysDBSpace.Dispose();

                FastTable f = new FastTable();
                List<DBSpace> dbSpace = new List<DBSpace>();
                // This query always uses the Trl's own connection, even when Connection is set.
                Trl.Connection.Adapter(string.Format("exec sp_iqdbspace '{0}'", EscapeSqlLiteral(Trl.Name))).Fill(f);
                for (int i = 0; i < f.Rows.Count; i++) {
                    FastRow fr = f.Rows[i];
                    DBSpace ds = new DBSpace();
                    ds.Name = fr["DBSpaceName"].ToString();
                    // TotalSize carries a unit suffix and Usage is a percentage; T is tested
                    // before G and G before M. For example, TotalSize "2G" with Usage "25" gives
                    // TotalSize 2048, Usage 512 and UnUsage 1536. A row with none of these
                    // suffixes is still added, with all three sizes left at 0.
                    if (fr["TotalSize"].ToString().IndexOf("T") > -1) {
                        ds.Usage = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("T", "")) * 1024 * 1024 * Convert.ToDouble(fr["Usage"].ToString().Trim()) / 100;
                        ds.UnUsage = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("T", "")) * 1024 * 1024 * (100 - Convert.ToDouble(fr["Usage"].ToString().Trim())) / 100;
                        ds.TotalSize = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("T", "")) * 1024 * 1024;
                    } else if (fr["TotalSize"].ToString().IndexOf("G") > -1) {
                        ds.Usage = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("G", "")) * 1024 * Convert.ToDouble(fr["Usage"].ToString().Trim()) / 100;
                        ds.UnUsage = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("G", "")) * 1024 * (100 - Convert.ToDouble(fr["Usage"].ToString().Trim())) / 100;
                        ds.TotalSize = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("G", "")) * 1024;
                    } else if (fr["TotalSize"].ToString().IndexOf("M") > -1) {
                        ds.Usage = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("M", "")) * Convert.ToDouble(fr["Usage"].ToString().Trim()) / 100;
                        ds.UnUsage = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("M", "")) * (100 - Convert.ToDouble(fr["Usage"].ToString().Trim())) / 100;
                        ds.TotalSize = Convert.ToDouble(fr["TotalSize"].ToString().Trim().Replace("M", ""));
                    }
                    dbSpace.Add(ds);
                }
                BindDataForChart(dbSpace);
                // BindDataForChart has just rebuilt the series, so these label and crosshair
                // settings apply to the new Free and Usage series. The pattern shows the series
                // name and the value with two decimals.
                foreach (Series series in chartControl.Series) {
                    if (series.Label != null) {
                        series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
                    }
                    series.CrosshairLabelPattern = "{S}: {V:0.00}";
                }
                chartControl.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
                chartControl.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.Default;
            }
        }

        public BaseDovStackedBarControl() {
			InitializeComponent();
		}

        /// <summary>
        /// Doubles each single quote so the name stays inside the quoted SQL literal, for example
        /// a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value) {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Replaces every existing series, including the designer's, with two stacked series that
        /// share the same list, one bar per Name. Free is added before Usage, so it is stacked
        /// first in each bar.
        /// </summary>
        public void BindDataForChart(List<DBSpace> dbSpace) {
            chartControl.Series.Clear();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series("Free", DevExpress.XtraCharts.ViewType.StackedBar);
            chartControl.Series.Add(series2);
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series("Usage", DevExpress.XtraCharts.ViewType.StackedBar);
            chartControl.Series.Add(series1);
            series1.DataSource = dbSpace;
            series2.DataSource = dbSpace;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            series2.ArgumentDataMember = "Name";
            series2.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series2.ValueDataMembers.AddRange(new string[] { "UnUsage" });
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            series1.ArgumentDataMember = "Name";
            series1.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series1.ValueDataMembers.AddRange(new string[] { "Usage" });
        }

        /// <summary>
        /// Sets the title
        /// </summary>
        public string ChartTitle {
            // Titles[0] is the one title that InitializeComponent adds.
            set {
                chartControl.Titles[0].Text = value;
            }
        }

        /// <summary>
        /// Disposing components also releases the chart control's designer resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Sets up the dark appearance, the Office palette, the Y-axis title from resources and one
        /// chart title; the two designer series here are placeholders that BindDataForChart clears.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseDovStackedBarControl));
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView1 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView2 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.StackedBarSeriesView stackedBarSeriesView3 = new DevExpress.XtraCharts.StackedBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.chartControl = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView3)).BeginInit();
            this.SuspendLayout();
            // 
            // chartControl
            // 
            this.chartControl.AppearanceNameSerializable = "Dark";
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text");
            xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
            this.chartControl.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartControl, "chartControl");
            this.helpTopicProvider.SetHelpFile(this.chartControl, "");
            this.helpTopicProvider.SetHelpTopic(this.chartControl, "");
            this.chartControl.Legend.Border.Color = System.Drawing.Color.White;
            this.chartControl.Name = "chartControl";
            this.chartControl.PaletteName = "Office";
            resources.ApplyResources(series1, "series1");
            series1.View = stackedBarSeriesView1;
            resources.ApplyResources(series2, "series2");
            series2.View = stackedBarSeriesView2;
            this.chartControl.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
                series1,
                series2};
            this.chartControl.SeriesTemplate.View = stackedBarSeriesView3;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartControl.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
                chartTitle1});
            // 
            // BaseDovStackedBarControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "BaseDovStackedBarControl";
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedBarSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Inner class

        /// <summary>
        /// One bar of the chart: Usage plus UnUsage equals TotalSize, and all three use the unit of
        /// the M suffix.
        /// </summary>
        public class DBSpace {
            public string Name { get; set; }
            public double Usage { get; set; }

            public double UnUsage { get; set; }
            public double TotalSize { get; set; }
        }
        #endregion
    }


}
