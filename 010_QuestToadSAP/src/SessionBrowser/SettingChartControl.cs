/*
 * Lets the user pick a chart refresh frequency and passes each change on to listeners as a whole
 * number. The designer limits the spin editor to 2 through 15 and starts it at 2.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    public partial class SettingChartControl : Quest.Toad.Controls.BaseUserControl
    {
        public SettingChartControl()
        {
            InitializeComponent();
        }

        public event ChartRefreshFrequencyChangedHandler chartRefreshFrequencyChanged;

        public delegate void ChartRefreshFrequencyChangedHandler(object sender, ChartRefreshFrequencyEventArgs e);


        public class ChartRefreshFrequencyEventArgs : EventArgs
        {
            public ChartRefreshFrequencyEventArgs(int frequency)
            {
                ChartRefreshFrequency = frequency;
            }


            public int ChartRefreshFrequency { get; set; }
        }

        /// <summary>
        /// Raises nothing when no handler is attached. The sender passed on is the spin editor, not
        /// this control.
        /// </summary>
        void spinEditFrequency_EditValueChanged(object sender, EventArgs e)
        {
            if (chartRefreshFrequencyChanged != null)
            {
                // Convert.ToInt32 on a decimal rounds halves to even, so a typed 2.5 is reported
                // as 2 and 3.5 as 4.
                chartRefreshFrequencyChanged(sender, new ChartRefreshFrequencyEventArgs(Convert.ToInt32(spinEditFrequency.Value)));
            }
        }
    }
}
