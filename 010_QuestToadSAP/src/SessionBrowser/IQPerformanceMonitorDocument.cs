/*
 * Hosts a performance-monitor control in a tab and adds two slide-out panels, one for changing
 * statistics and one for chart settings. Opening the statistics panel pauses the document's
 * monitoring. Closing it resumes monitoring, saves the statistic calculator settings and redraws
 * the chart. The chart-settings panel pauses only the embedded control, and its frequency-change
 * event sets that control's refresh frequency. Each monitoring step asks the control to update its
 * statistic data.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Controls;
using DevExpress.XtraBars;

namespace Quest.Toad.SAP.SessionBrowser
{
    public partial class IQPerformanceMonitorDocument : SybaseMonitoringDocument
    {
        private ChangeStatisticsControl changeStatisticsControl = new ChangeStatisticsControl();        
        private BarButtonItem bbChangeStatistics;
        private Slider _sliderChangeStatistics;

        private SettingChartControl settingChartControl = new SettingChartControl();        
        private Slider _sliderSettingChart;

        /// <summary>
        /// Performance Monitoring
        /// </summary>
        public IQPerformanceMonitorDocument()
        {
            InitializeComponent();

            // Setup runs only at run time, so the designer never builds sliders, bar buttons or
            // event subscriptions.
            if (!Global.InDesignMode)
            {
                Caption = Global.GetString("IQ Performance Monitor");

                MonitoringEnabled = true;

                AddCustomizeBarButtons();

                // The click handlers check for a null slider, so a click that arrives before this
                // runs does nothing.
                InitSliders();    
                
                xtraTabControl1.SelectedTabPageIndex = 0;

                // Each refresh-frequency change made in the settings panel is copied onto the
                // monitor control by chartRefreshFrequencyChanged.
                settingChartControl.chartRefreshFrequencyChanged += chartRefreshFrequencyChanged;
            }
        }

        private void InitSliders()
        {       
            _sliderChangeStatistics = new Slider(this, changeStatisticsControl);
            _sliderChangeStatistics.Text = "Change Statistics";

            _sliderSettingChart = new Slider(this, settingChartControl);
            _sliderSettingChart.Text = "Setting Chart";

            _sliderChangeStatistics.Opened += _sliderChangeStatistics_Opened;
            _sliderChangeStatistics.Closed += _sliderChangeStatistics_Closed;

            _sliderSettingChart.Opened += _sliderSettingChart_Opened;
            _sliderSettingChart.Closed += _sliderSettingChart_Closed;
        }

        private void _sliderChangeStatistics_Opened(object sender, EventArgs e)
        {
            // Pauses document-level monitoring so ExecuteMonitoring does not refresh data while
            // statistics are being edited.
            DisableMonitoring();
        }

        private void _sliderChangeStatistics_Closed(object sender, EventArgs e)
        {
            // Monitoring resumes before the settings are saved, and the chart is redrawn only
            // after the save.
            EnableMonitoring();
            StatisticDataCalculatorManager.Instance.Save();

            iqPerfomanceMonitorControl.RefreshChart();
        }

        private void _sliderSettingChart_Opened(object sender, EventArgs e)
        {
            // Only the embedded control is paused here; the document's own monitoring keeps
            // running.
            iqPerfomanceMonitorControl.DisableMonitoring();
        }

        private void _sliderSettingChart_Closed(object sender, EventArgs e)
        {
            iqPerfomanceMonitorControl.EnableMonitoring();
            iqPerfomanceMonitorControl.RefreshChart();
  
        }

        private void chartRefreshFrequencyChanged(object sender, SettingChartControl.ChartRefreshFrequencyEventArgs e)
        {
            iqPerfomanceMonitorControl.RefreshFrequency = e.ChartRefreshFrequency;
        }

        private void AddCustomizeBarButtons()
        {
            bbChangeStatistics = new BarButtonItem();
            // Registers the toolbar button whose click opens the change-statistics slider.
            AddBarItem(
                bbChangeStatistics,
                "Change Statistics",
                "Change Statistics",
                "ChangeStatistics",
                7,
                151,
                bbChangeStatistics_ItemClick
            );
        }

        private void bbSettingChart_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_sliderSettingChart != null)
                _sliderSettingChart.Open();
        }

        private void bbChangeStatistics_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_sliderChangeStatistics != null)
                _sliderChangeStatistics.Open();
        }


        /// <summary>
        /// Overrides the base monitoring step and hands all data gathering to the embedded control.
        /// </summary>
        public override void ExecuteMonitoring()
        {
            iqPerfomanceMonitorControl.UpdateStatisticData();
        }

        /// <summary>
        /// Set error message
        /// </summary>
        private void HandleException(Control parentControl, string errorMessage)
        {
            IQSessionBrowserErrorMaskControl errorMask =
                new IQSessionBrowserErrorMaskControl(parentControl);

            errorMask.CustomErrorMessage = errorMessage;
        }

        /// <summary>
        /// Connection
        /// </summary>
        public override Db.IConnection Connection
        {
            set
            {
                // A null connection is ignored, so the base and the control both keep their
                // previous connection.
                if (value == null)
                    return;

                // The base is set first, then the control, so both end up using the same
                // connection object.
                base.Connection = value;
                iqPerfomanceMonitorControl.Connection = value;
            }
        }
    }
}
