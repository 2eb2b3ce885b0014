/*
 * Lays out a grid docked at the bottom, a collapsible splitter that can hide that grid, and a
 * layout control holding four ChartWithCombo panels above it. ChartControl1 and ChartControl2 sit
 * side by side in the layout root, while ChartControl3 and ChartControl4 start among the layout's
 * hidden items, so only the first two charts show at first. Callers send data to all four charts
 * at once, refresh them together, and hide single layout items.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraCharts;

namespace Quest.Toad.SAP.SessionBrowser
{
    public partial class NewSessionBrowserControl : Quest.Toad.Controls.BaseUserImageListControl
    {
        private IContainer components;
        public NewSessionBrowserControl()
        {
            InitializeComponent();
        }

        public DevExpress.XtraGrid.GridControl MainGrid
        {
            get
            {
                return _mainGrid;
            }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView MainView
        {
            get
            {
                return _mainView;
            }
        }

        public ChartWithCombo ChartCombo1
        {
            get { return chartWithCombo1; }
        }

        public ChartWithCombo ChartCombo2
        {
            get { return chartWithCombo2; }
        }

        public ChartWithCombo ChartCombo3
        {
            get { return chartWithCombo3; }
        }

        public ChartWithCombo ChartCombo4
        {
            get { return chartWithCombo4; }
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get { return layoutControl1; }
        }

        public void AddChartData(ChartData value)
        {
            // The same value goes to every chart, including charts whose layout items are hidden.
            ChartCombo1.AddChartData(value);
            ChartCombo2.AddChartData(value);
            ChartCombo3.AddChartData(value);
            ChartCombo4.AddChartData(value);
        }

        public void RefreshCharts()
        {
            ChartCombo1.RefreshChart();
            ChartCombo2.RefreshChart();
            ChartCombo3.RefreshChart();
            ChartCombo4.RefreshChart();
        }

        /// <summary>
        /// Each Hide method hides only the layout item that wraps the chart, so the ChartWithCombo
        /// is still returned by its ChartComboN property and still gets data from AddChartData.
        /// </summary>
        public void HideChart1()
        {
            layoutControl1.HideItem(ChartControl1);
        }

        public void HideChart2()
        {
            layoutControl1.HideItem(ChartControl2);
        }

        public void HideChart3()
        {
            layoutControl1.HideItem(ChartControl3);
        }

        public void HideChart4()
        {
            layoutControl1.HideItem(ChartControl4);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
