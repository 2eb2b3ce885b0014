/*
 * Pairs a chart with a combo box of ChartData items, where selecting an item replaces the chart's
 * layout with that item's XML while keeping the current data table bound. Callers add items with
 * AddChartData, bind data with SetChartDataSource, and can re-apply the selected layout with
 * RefreshChart.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.SessionBrowser
{
    public class ChartWithCombo : BaseUserImageListControl
    {
        private string _chartTitle;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.ComboBoxEdit metricCombo;
        private DevExpress.XtraCharts.ChartControl mainChart;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private Series _series { get { return mainChart.GetSeriesByName("SessionSeries"); } }

        public ChartWithCombo()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Items with empty XML leave the current layout unchanged. The data source is saved before
        /// LoadFromStream and reassigned after it, so the loaded series bind to the same table;
        /// label overlap handling on the first series is set to the default mode.
        /// </summary>
        private void sqlFilterCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = (ChartData)metricCombo.SelectedItem;
            if (item != null && !string.IsNullOrEmpty(item.ChartXml))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(item.ChartXml);
                System.IO.MemoryStream xmlStream = new System.IO.MemoryStream(bytes) { Position = 0 };
                object ds = mainChart.DataSource;
                mainChart.LoadFromStream(xmlStream);
                if (mainChart.Series.Count != 0)
                {
                    mainChart.Series[0].Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
                }
                mainChart.DataSource = ds;
            }
        }


        public void RefreshChart()
        {
            sqlFilterCombo_SelectedIndexChanged(this, EventArgs.Empty);
        }

        public ChartControl Chart
        {
            get { return mainChart; }
        }

        public string Title
        {
            get
            {
                return _chartTitle;
            }
            set
            {
                _chartTitle = value;
                if (mainChart.Titles.Count > 0 && !string.IsNullOrEmpty(_chartTitle))
                {
                    // The stored title is a format string whose {0} is filled with the selected
                    // item, shown by its Name; it is applied only when Title is set, not when the
                    // selection changes later.
                    mainChart.Titles[0].Text = string.Format(_chartTitle, metricCombo.SelectedItem);
                }
            }
        }

        public void AddChartData(ChartData value)
        {
            metricCombo.Properties.Items.Add(value);
            // The count is always positive after Add, so every call selects the first item again.
            if (metricCombo.Properties.Items.Count > 0)
            {
                metricCombo.SelectedIndex = 0;
            }
        }

        public void SelectByIndex(int index)
        {
            // Indexes at or past the item count are ignored.
            if (index < metricCombo.Properties.Items.Count)
            {
                metricCombo.SelectedIndex = index;
            }
        }

        public void SetChartDataSource(DataTable table)
        {
            // Binds the table and refreshes the chart so the current series read it.
            mainChart.DataSource = table;
            mainChart.RefreshData();
        }


        public void SelectByName(string name)
        {
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartWithCombo));
            DevExpress.XtraCharts.SimpleDiagram simpleDiagram1 = new DevExpress.XtraCharts.SimpleDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel2 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView2 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.metricCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.mainChart = new DevExpress.XtraCharts.ChartControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.metricCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).BeginInit();
            this.SuspendLayout();
            // 
            // metricCombo
            // 
            resources.ApplyResources(this.metricCombo, "metricCombo");
            this.helpTopicProvider.SetHelpFile(this.metricCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.metricCombo, "");
            this.metricCombo.Name = "metricCombo";
            this.metricCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("metricCombo.Properties.Buttons"))))
            });
            this.metricCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.metricCombo.SelectedIndexChanged += new System.EventHandler(this.sqlFilterCombo_SelectedIndexChanged);
            // 
            // mainChart
            // 
            resources.ApplyResources(this.mainChart, "mainChart");
            simpleDiagram1.EqualPieSize = false;
            this.mainChart.Diagram = simpleDiagram1;
            this.helpTopicProvider.SetHelpFile(this.mainChart, "");
            this.helpTopicProvider.SetHelpTopic(this.mainChart, "");
            this.mainChart.Legend.EquallySpacedItems = false;
            this.mainChart.Name = "mainChart";
            pieSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.False;
            series1.Label = pieSeriesLabel1;
            series1.LegendTextPattern = "{VP:P2}";
            resources.ApplyResources(series1, "series1");
            series1.SeriesPointsSorting = DevExpress.XtraCharts.SortingMode.Ascending;
            pieSeriesView1.RuntimeExploding = false;
            pieSeriesView1.SweepDirection = DevExpress.XtraCharts.PieSweepDirection.Counterclockwise;
            series1.View = pieSeriesView1;
            this.mainChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            pieSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.False;
            this.mainChart.SeriesTemplate.Label = pieSeriesLabel2;
            pieSeriesView2.RuntimeExploding = false;
            pieSeriesView2.SweepDirection = DevExpress.XtraCharts.PieSweepDirection.Counterclockwise;
            this.mainChart.SeriesTemplate.View = pieSeriesView2;
            this.mainChart.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Name = "labelControl2";
            // 
            // ChartWithCombo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.mainChart);
            this.Controls.Add(this.metricCombo);
            this.DoubleBuffered = true;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ChartWithCombo";
            ((System.ComponentModel.ISupportInitialize)(this.metricCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
