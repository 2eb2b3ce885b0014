/*
 * Event handlers for a space-history view that draws three charts (tablespace, tables, indexes),
 * plus one method that strips the view down for a dashboard. Metric, style, time-unit and
 * prediction-limit controls each adjust the controls that depend on them, then call SetTsChart,
 * SetTableChart or SetIndexChart to redraw. The prediction-limit date editors are created on first
 * use, kept in fields, and added to or removed from their panels as the limit option changes.
 * Range-control moves flow through SetDateRange into m_dateRangeMin and m_dateRangeMax. The
 * dashboard handlers set ChartsVisibility, either by cycling through its values or from a clicked
 * bar item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using Quest.Toad.Localization;
using Quest.Toad.Controls;
using Quest.Toad.Notification;
using Quest.Toad.Grid;
using DevExpress.XtraTab;
using System.Xml.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraLayout;
using Quest.Data.DB2.Admin;
using Quest.Data.DB2.Admin.Essentials;
using Quest.Toad.DB2.SpaceAdmin.ViewGrowth;
using Quest.Toad.DB2.SpaceAdmin.LogSpaceUsage;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    public partial class ViewSpaceHistoryControl : BaseUserControl, ISettingsEventSink
    {
        #region Events

        #region Chart

        /// <summary>
        /// Applies the chosen time unit to the index chart's X axis. The combo text is parsed as a
        /// DateTimeMeasureUnit with case ignored, so it must name a member or Enum.Parse throws.
        /// Afterwards, ConvertDateToTimeFormat reformats the index chart for the new unit.
        /// </summary>
        private void comboBoxIxTimeUnit_SelectedValueChanged(object sender, EventArgs e)
        {
            // Nothing changes until the index chart exists.
            if (IXChart != null)
            {
                // 2D and 3D diagrams expose AxisX through different types, so the cast follows the
                // diagram kind. Any other diagram kind only gets the format conversion.
                if (IXChart.Diagram is XYDiagram)
                {
                    (IXChart.Diagram as XYDiagram).AxisX.DateTimeScaleOptions.MeasureUnit =
                     (DateTimeMeasureUnit)(Enum.Parse(typeof(DateTimeMeasureUnit), comboBoxIxTimeUnit.Text, true));
                }
                else if (IXChart.Diagram is Diagram3D)
                {
                    (IXChart.Diagram as XYDiagram3D).AxisX.DateTimeScaleOptions.MeasureUnit =
                     (DateTimeMeasureUnit)(Enum.Parse(typeof(DateTimeMeasureUnit), comboBoxIxTimeUnit.Text, true));
                }

                // Runs after the measure unit is set, so the conversion sees the new unit.
                ConvertDateToTimeFormat(GraphObjectType.Index);
            }
        }

        /// <summary>
        /// Prediction is offered only for the Used metric. The checkbox is cleared on every metric
        /// change, so a prediction never carries over from one metric to the next, and then the
        /// chart is rebuilt.
        /// </summary>
        private void comboBoxTsMetric_SelectedValueChanged(object sender, EventArgs e)
        {
            if (comboBoxTsMetric.Text == TsChartableMetric.Used.ToString())
            {
                chkTSShowPrediction.Checked = false;
                chkTSShowPrediction.Enabled = true;
            }
            else
            {
                chkTSShowPrediction.Checked = false;
                chkTSShowPrediction.Enabled = false;
            }

            SetTsChart();
        }

        private void comboBoxTbMetric_SelectedValueChanged(object sender, EventArgs e)
        {
            // For tables, both the Logical and Physical metrics allow prediction; any other metric
            // disables it.
            if (comboBoxTbMetric.Text == TbChartableMetric.Logical.ToString() || comboBoxTbMetric.Text == TbChartableMetric.Physical.ToString())
            {
                chkTBShowPrediction.Checked = false;
                chkTBShowPrediction.Enabled = true;
            }
            else
            {
                chkTBShowPrediction.Checked = false;
                chkTBShowPrediction.Enabled = false;
            }

            SetTableChart();
        }

        private void comboBoxIxMetric_SelectedValueChanged(object sender, EventArgs e)
        {
            // Same rule as for tables: Logical and Physical allow prediction for indexes.
            if (comboBoxIxMetric.Text == IxChartableMetric.Logical.ToString() || comboBoxIxMetric.Text == IxChartableMetric.Physical.ToString())
            {
                chkIXShowPrediction.Checked = false;
                chkIXShowPrediction.Enabled = true;
            }
            else
            {
                chkIXShowPrediction.Checked = false;
                chkIXShowPrediction.Enabled = false;
            }

            SetIndexChart();
        }

        /// <summary>
        /// The style handlers change no other control; each one only rebuilds its own chart.
        /// </summary>
        private void cmbTsChartStyle_SelectedValueChanged(object sender, EventArgs e)
        {
            SetTsChart();
        }

        private void cmbTbChartStyle_SelectedValueChanged(object sender, EventArgs e)
        {
            SetTableChart();
        }

        private void cmbIndexChartStyle_SelectedValueChanged(object sender, EventArgs e)
        {
            SetIndexChart();
        }

        /// <summary>
        /// Turning prediction off disables the limit combo, text box and date editor, and for the
        /// tablespace chart also resets the range selection. Turning it on re-enables them, but the
        /// text box stays disabled while the first limit option is chosen, since that option clears
        /// and disables it.
        /// </summary>
        private void chkShowPrediction_CheckStateChanged(object sender, EventArgs e)
        {
            if (!chkTSShowPrediction.Checked)
            {
                cmbTSPredictionLimit.Enabled = false;
                txtTSPredictionLimit.Enabled = false;
                // dateEditorTS is created only when its limit option is first picked, so it can
                // still be null here.
                if (dateEditorTS != null)
                {
                    dateEditorTS.Enabled = false;
                }

                ResetRangeSelection();
            }
            else
            {
                if (cmbTSPredictionLimit.SelectedIndex == 0)
                {
                    txtTSPredictionLimit.Enabled = false;
                }
                else
                {
                    txtTSPredictionLimit.Enabled = true;
                }

                cmbTSPredictionLimit.Enabled = true;
                if (dateEditorTS != null)
                {
                    dateEditorTS.Enabled = true;
                }
            }

            SetTsChart();
        }

        /// <summary>
        /// Each limit option changes what panelTSPredictionLimit shows. Option 0 shows an emptied,
        /// disabled text box with the MB label and redraws at once. Option 1 swaps in a date
        /// editor. Option 2 shows an editable text box whose value is applied on Enter, Escape,
        /// Space or focus loss. Options 1 and 2 redraw only when their editor raises an event.
        /// </summary>
        private void cmbPredictionLimit_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbTSPredictionLimit.SelectedIndex == 0)
            {
                txtTSPredictionLimit.Visible = true;
                txtTSPredictionLimit.Enabled = false;
                txtTSPredictionLimit.Text = "";
                lblTSMB.Visible = true;
                if (panelTSPredictionLimit.Controls.Contains(dateEditorTS))
                {
                    panelTSPredictionLimit.Controls.Remove(dateEditorTS);
                }
                SetTsChart();
            }
            else if (cmbTSPredictionLimit.SelectedIndex == 1)
            {
                txtTSPredictionLimit.Visible = false;
                txtTSPredictionLimit.Enabled = false;
                lblTSMB.Visible = false;
                // The DateEdit is built once, starting at the current time, and reused; later
                // picks of this option only add it back to the panel.
                if (dateEditorTS == null)
                {
                    dateEditorTS = new DateEdit();
                    dateEditorTS.DateTime = DateTime.Now;
                    dateEditorTS.Size = new Size(87, 19);

                    dateEditorTS.DateTimeChanged += dateEditor_DateTimeChanged;
                    // The editor starts enabled or disabled to match the prediction checkbox, the
                    // same state that chkShowPrediction_CheckStateChanged keeps it in afterwards.
                    dateEditorTS.Enabled = chkTSShowPrediction.Checked ? true : false;
                }

                panelTSPredictionLimit.Controls.Add(dateEditorTS);
            }
            else if (cmbTSPredictionLimit.SelectedIndex == 2)
            {
                txtTSPredictionLimit.Visible = true;
                txtTSPredictionLimit.Enabled = true;
                txtTSPredictionLimit.Text = "";
                // These subscriptions are what make a typed limit take effect, through the
                // KeyPress and LostFocus handlers below.
                txtTSPredictionLimit.LostFocus += new EventHandler(txtTSPredictionLimit_LostFocus);
                txtTSPredictionLimit.KeyPress += new KeyPressEventHandler(txtTSPredictionLimit_KeyPress);
                lblTSMB.Visible = true;
                if (panelTSPredictionLimit.Controls.Contains(dateEditorTS))
                {
                    panelTSPredictionLimit.Controls.Remove(dateEditorTS);
                }
            }
        }

        private void txtTSPredictionLimit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter, Escape and Space commit the typed value and redraw; other keys just edit
            // the text.
            if ((e.KeyChar == Convert.ToChar(Keys.Return)) || (e.KeyChar == Convert.ToChar(Keys.Escape) || e.KeyChar == Convert.ToChar(Keys.Space)))
            {
                SetTsChart();
            }
        }

        private void txtTSPredictionLimit_LostFocus(object sender, EventArgs e)
        {
            SetTsChart();
        }

        private void dateEditor_DateTimeChanged(object sender, EventArgs e)
        {
            SetTsChart();
        }

        /// <summary>
        /// Mirrors the tablespace prediction checkbox for the table chart, but does not reset the
        /// range selection.
        /// </summary>
        private void chkTBShowPrediction_CheckStateChanged(object sender, EventArgs e)
        {
            if (!chkTBShowPrediction.Checked)
            {
                cmbTBPredictionLimit.Enabled = false;
                txtTBPredictionLimit.Enabled = false;
                if (dateEditorTB != null)
                {
                    dateEditorTB.Enabled = false;
                }
            }
            else
            {
                if (cmbTBPredictionLimit.SelectedIndex == 0)
                {
                    txtTBPredictionLimit.Enabled = false;
                }
                else
                {
                    txtTBPredictionLimit.Enabled = true;
                }

                cmbTBPredictionLimit.Enabled = true;
                if (dateEditorTB != null)
                {
                    dateEditorTB.Enabled = true;
                }
            }

            SetTableChart();
        }

        /// <summary>
        /// The table limit combo orders its options differently from the tablespace one. Option 0
        /// is the date editor and redraws at once. Option 1 is a typed size with the MB label,
        /// applied on Enter, Escape, Space or focus loss.
        /// </summary>
        private void cmbTBPredictionLimit_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbTBPredictionLimit.SelectedIndex == 0)
            {
                txtTBPredictionLimit.Visible = false;
                txtTBPredictionLimit.Enabled = false;
                lblTBMB.Visible = false;
                // Built once with the current time and reused; later picks only re-add it to the
                // panel.
                if (dateEditorTB == null)
                {
                    dateEditorTB = new DateEdit();
                    dateEditorTB.DateTime = DateTime.Now;
                    dateEditorTB.Size = new Size(87, 19);

                    dateEditorTB.DateTimeChanged += dateEditorTB_DateTimeChanged;
                }

                panelTBPredictionLimit.Controls.Add(dateEditorTB);
                SetTableChart();
            }
            else if (cmbTBPredictionLimit.SelectedIndex == 1)
            {
                txtTBPredictionLimit.Visible = true;
                txtTBPredictionLimit.Enabled = true;
                txtTBPredictionLimit.Text = "";
                txtTBPredictionLimit.LostFocus += new EventHandler(txtTBPredictionLimit_LostFocus);
                txtTBPredictionLimit.KeyPress += new KeyPressEventHandler(txtTBPredictionLimit_KeyPress);
                lblTBMB.Visible = true;
                if (panelTBPredictionLimit.Controls.Contains(dateEditorTB))
                {
                    panelTBPredictionLimit.Controls.Remove(dateEditorTB);
                }
            }
        }

        /// <summary>
        /// Same commit keys as the tablespace text box, but this one redraws the table chart.
        /// </summary>
        private void txtTBPredictionLimit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == Convert.ToChar(Keys.Return)) || (e.KeyChar == Convert.ToChar(Keys.Escape) || e.KeyChar == Convert.ToChar(Keys.Space)))
            {
                SetTableChart();
            }
        }

        private void txtTBPredictionLimit_LostFocus(object sender, EventArgs e)
        {
            SetTableChart();
        }

        private void dateEditorTB_DateTimeChanged(object sender, EventArgs e)
        {
            SetTableChart();
        }

        /// <summary>
        /// Same enable and disable pattern as the table prediction checkbox, driving the index
        /// chart.
        /// </summary>
        private void chkIXShowPrediction_CheckStateChanged(object sender, EventArgs e)
        {
            if (!chkIXShowPrediction.Checked)
            {
                cmbIXPredictionLimit.Enabled = false;
                txtIXPredictionLimit.Enabled = false;
                if (dateEditorIX != null)
                {
                    dateEditorIX.Enabled = false;
                }
            }
            else
            {
                if (cmbIXPredictionLimit.SelectedIndex == 0)
                {
                    txtIXPredictionLimit.Enabled = false;
                }
                else
                {
                    txtIXPredictionLimit.Enabled = true;
                }

                cmbIXPredictionLimit.Enabled = true;
                if (dateEditorIX != null)
                {
                    dateEditorIX.Enabled = true;
                }
            }

            SetIndexChart();
        }

        /// <summary>
        /// Uses the same option order as the table combo: option 0 is the date and option 1 is a
        /// typed size in MB.
        /// </summary>
        private void cmbIXPredictionLimit_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbIXPredictionLimit.SelectedIndex == 0)
            {
                txtIXPredictionLimit.Visible = false;
                txtIXPredictionLimit.Enabled = false;
                lblIXMB.Visible = false;
                if (dateEditorIX == null)
                {
                    dateEditorIX = new DateEdit();
                    dateEditorIX.DateTime = DateTime.Now;
                    dateEditorIX.Size = new Size(87, 19);

                    dateEditorIX.DateTimeChanged += dateEditorIX_DateTimeChanged;
                }

                panelIXPredictionLimit.Controls.Add(dateEditorIX);
                SetIndexChart();
            }
            else if (cmbIXPredictionLimit.SelectedIndex == 1)
            {
                txtIXPredictionLimit.Visible = true;
                txtIXPredictionLimit.Enabled = true;
                txtIXPredictionLimit.Text = "";
                txtIXPredictionLimit.LostFocus += new EventHandler(txtIXPredictionLimit_LostFocus);
                txtIXPredictionLimit.KeyPress += new KeyPressEventHandler(txtIXPredictionLimit_KeyPress);
                lblIXMB.Visible = true;
                if (panelIXPredictionLimit.Controls.Contains(dateEditorIX))
                {
                    panelIXPredictionLimit.Controls.Remove(dateEditorIX);
                }
            }
        }

        /// <summary>
        /// Enter, Escape or Space commits the typed index limit and redraws.
        /// </summary>
        private void txtIXPredictionLimit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar == Convert.ToChar(Keys.Return)) || (e.KeyChar == Convert.ToChar(Keys.Escape) || e.KeyChar == Convert.ToChar(Keys.Space)))
            {
                SetIndexChart();
            }
        }

        private void txtIXPredictionLimit_LostFocus(object sender, EventArgs e)
        {
            SetIndexChart();
        }

        private void dateEditorIX_DateTimeChanged(object sender, EventArgs e)
        {
            SetIndexChart();
        }

        /// <summary>
        /// Every move of the range selector goes through SetDateRange.
        /// </summary>
        private void rangeControlUsedData_RangeChanged(object sender, RangeControlRangeEventArgs range)
        {
            SetDateRange();
        }

        /// <summary>
        /// Casts the range control's client to ChartControl, so a client of any other type throws
        /// InvalidCastException.
        /// </summary>
        public ChartControl ChartOfDataRangeControl
        {
            get { return (ChartControl)rangeControlUsedData.Client; }
        }

        #endregion

        #region Date
        /// <summary>
        /// Copies the range chart's visible X range into m_dateRangeMin and m_dateRangeMax. The
        /// table and index charts are redrawn only when the range actually changed and all three
        /// charts are visible; the tablespace chart is not redrawn here.
        /// </summary>
        private void SetDateRange()
        {
            if (ChartOfDataRangeControl.Diagram != null)
            {
                // The diagram is used as an XYDiagram and its range bounds are unboxed as
                // DateTime, so another diagram or argument type fails here.
                var rng = (ChartOfDataRangeControl.Diagram as XYDiagram).AxisX.VisualRange;
                var prevMinDate = (DateTime)rng.MinValue;
                var prevMaxDate = (DateTime)rng.MaxValue;
                // The new range is compared with the stored one before it is saved, so repeated
                // events for the same range cause no redraw.
                if (prevMinDate != this.m_dateRangeMin || prevMaxDate != this.m_dateRangeMax)
                {
                    this.m_dateRangeMin = (DateTime)rng.MinValue;
                    this.m_dateRangeMax = (DateTime)rng.MaxValue;

                    // An upper bound of DateTime.MaxValue is kept exactly as it is.
                    if (this.m_dateRangeMax != DateTime.MaxValue)
                    {
                        // The unit comes from the tablespace time-unit combo, even though it
                        // shapes the range used for the table and index charts.
                        var timeUnit = (DateTimeMeasureUnit)(Enum.Parse(typeof(DateTimeMeasureUnit), comboBoxTsTimeUnit.Text, true));
                        // For day or coarser units the end moves to the last second of its day.
                        // For example, a range ending at 00:00 of a day becomes 23:59:59 of that
                        // same day, so all of that day's samples are included. Minute and hour
                        // units keep the exact end.
                        if (timeUnit != DateTimeMeasureUnit.Minute && timeUnit != DateTimeMeasureUnit.Hour)
                        {
                            this.m_dateRangeMax = this.m_dateRangeMax.Date + new TimeSpan(23, 59, 59);
                        }
                    }

                    if (ChartsVisibility == EChartsVisibility.Tablespace_Tables_Indexes)
                    {
                        SetTableChart();
                        SetIndexChart();
                    }
                }
            }
        }
        #endregion

        #region Dashboard
        /// <summary>
        /// Steps ChartsVisibility to the next value and wraps to the first after the last. For
        /// example, with three names, value 2 becomes 3, which equals the length, so it goes back
        /// to 0. This relies on the values running from 0 to N-1.
        /// </summary>
        private void dropDownChartsVisibility_Click(object sender, EventArgs e)
        {
            int index = ((int)ChartsVisibility) + 1;
            var length = Enum.GetNames(typeof(EChartsVisibility)).Length;
            if (index >= length)
            {
                index = 0;
            }

            ChartsVisibility = (EChartsVisibility)index;
        }

        /// <summary>
        /// A Tag on the clicked item takes priority. Without one, the caption text picks the mode,
        /// and any unmatched caption falls back to Tablespace.
        /// </summary>
        private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EChartsVisibility chartsVisibility;
            if (e.Item != null && e.Item.Tag != null)
            {
                // The Tag must box an EChartsVisibility; any other type throws
                // InvalidCastException.
                chartsVisibility = (EChartsVisibility)e.Item.Tag;
            }
            else if (e.Item.Caption == "Tablespace +Tables and Indexes")
            {
                chartsVisibility = EChartsVisibility.Tablespace_Tables_Indexes;
            }
            else if (e.Item.Caption == "Tables and Indexes")
            {
                chartsVisibility = EChartsVisibility.Tables_Indexes;
            }
            else
            {
                chartsVisibility = EChartsVisibility.Tablespace;
            }

            ChartsVisibility = chartsVisibility;
        }
        #endregion

        #region Miscellaneous
        /// <summary>
        /// Tablespace prediction can be used only while linear regression is checked. Unchecking
        /// regression also clears prediction, so the rebuilt chart drops the forecast.
        /// </summary>
        private void chkLinearRegression_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLinearRegression.Checked)
            {
                chkTSShowPrediction.Enabled = true;
            }
            else
            {
                chkTSShowPrediction.Enabled = false;
                chkTSShowPrediction.Checked = false;
            }

            SetTsChart();
        }
        /// <summary>
        /// After the reset, focus returns to the range control.
        /// </summary>
        private void simpleButtonResetRange_Click(object sender, EventArgs e)
        {
            ResetRangeSelection();
            this.rangeControlUsedData.Focus();
        }
        /// <summary>
        /// On a page change the UI is updated first, then the range selection is reset.
        /// </summary>
        private void tabcontrolMain_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            UpdateUI();
            ResetRangeSelection();
        }
        #endregion

        #endregion

        #region Public functions

        /// <summary>
        /// Hides the tab control, range control, side panels and status bar so only the chart area
        /// remains. It also hides the tablespace chart's default pane and returns this same control
        /// for embedding. The changes are made in place, and this method restores none of them.
        /// </summary>
        public Control GetDashboardControl()
        {
            tabcontrolMain.Visible = false;
            splitMain.Panel2MinSize = 0;
            this.rangeControlUsedData.Visible = false;
            splitContainerGraph.Panel1.Hide();
            splitContainerGraph.Panel1MinSize = 0;
            splitContainerGraph.Location = new Point(0, 0);
            splitContainerGraph.SplitterDistance = 0;
            splitContainerGraph.Panel2.Location = new Point(0, 0);
            splitMain.Panel2.Hide();
            splitMain.Panel2MinSize = 0;
            panelStatus.Visible = false;
            panel3.Visible = false;
            panel2.Visible = false;
            panel1.Visible = false;
            ((TSChart.Diagram as XYDiagram).DefaultPane as XYDiagramPaneBase).Visibility = ChartElementVisibility.Hidden;
            return this;
        }
        #endregion
    }
}
