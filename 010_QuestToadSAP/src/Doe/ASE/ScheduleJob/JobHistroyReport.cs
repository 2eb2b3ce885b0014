/*
 * Shows job history rows for a chosen time range in a grid. Setting Trl checks whether the
 * connected user owns the sybmgmtdb database, shows the date panel only to that owner, and loads
 * the list at once. Choosing a range in the combo fills both date editors and reloads; Submit
 * reloads with whatever dates the editors hold. Each load passes the date texts and the owner flag
 * to ScheduleJobTab and binds the resulting FastTable to the grid.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Grid;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;
using System.Windows.Forms;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public partial class JobHistroyReport : Quest.Toad.Controls.BaseUserControl
    {
        private ITrl m_trl;
        /// <summary>
        /// True only when sybmgmtdb is found and its owner equals the connection's user name; it is
        /// passed to every history query.
        /// </summary>
        private bool m_dbOwner;

        public JobHistroyReport()
        {
            InitializeComponent();
            InitGridView(this.gridList);
            // The designer sets the combo to Last 24hrs before its change handler is attached, so
            // the matching dates are set here.
            txtBeginDate.DateTime = DateTime.Now.AddDays(-1);
            txtEndDate.DateTime = DateTime.Now;
        }

        #region Properties

        public ITrl Trl
        {
            get { return m_trl; }
            set
            {
                m_trl = value;
                if (m_trl != null)
                {
                    var dbManager = new DatabaseListTrl(m_trl.Connection);

                    // Find gives null when no entry is named sybmgmtdb, and the as cast gives null
                    // for a non-DatabaseTrl entry; either way m_dbOwner becomes false.
                    var dbMgmtDB = ((List<ITrl>)dbManager.GetTrls()).Find(param => param.Name == "sybmgmtdb") as DatabaseTrl;

                    m_dbOwner = dbMgmtDB != null && dbMgmtDB.Owner == m_trl.Connection.ConnectOptions.UserName;
                    // Non-owners cannot change the range, so their list uses the dates already in
                    // the editors.
                    groupTop.Visible = m_dbOwner;

                    // Loading here also refreshes a control that CreateControl reused.
                    DataUpdated(null, null);
                }
            }
        }

        private void DataUpdated(object sender, EventArgs args)
        {
            // The dates are sent as the editors' display text in format G, not as DateTime values;
            // Trl must be a SybaseShowTrl for the cast to work.
            var jobTrl = ScheduleJobTab.CreateJobHistoryListByTimeRangeTrl(((SybaseShowTrl)this.Trl).InternalTrl,
                this.txtBeginDate.Text, this.txtEndDate.Text, this.Trl.Connection, m_dbOwner);
            var shownJobTrl = jobTrl as SybaseShowTrl;
            this.gridList.DataSource = null;
            this.gridList.DataSource = shownJobTrl.FastTable;
        }

        #endregion

        #region Utility

        private static void SetColumnOptions(GridColumn gridColumn)
        {
            gridColumn.OptionsColumn.AllowSize = true;
            gridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gridColumn.OptionsFilter.AllowAutoFilter = false;
            gridColumn.OptionsFilter.AllowFilter = false;
            gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>
        /// Turns off grouping, sorting, filtering, column moving and menus, and allows one selected
        /// row at a time.
        /// </summary>
        private static void InitGridView(object toadGridControl)
        {
            var gridControl = (ToadGridControl)toadGridControl;
            var gridView = (GridView)gridControl.GridControl.MainView;

            gridControl.AllowGroup = SettingOverride.Disable;
            gridControl.AllowCardView = false;
            gridControl.ShowNavigatorPanel = SettingOverride.Disable;
            gridControl.AllowSort = SettingOverride.Disable;

            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsBehavior.AutoSelectAllInEditor = true;
            gridView.FocusRectStyle = DrawFocusRectStyle.None;
            gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsView.ShowFooter = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = false;
            gridView.OptionsNavigation.UseTabKey = true;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowColumnResizing = true;      
        }
        #endregion

        public static Control CreateControl(ITrl trl, Control oldControl)
        {
            // A reused control keeps its date editors' values; Trl's setter then reloads it.
            var ctrl = oldControl as JobHistroyReport ?? new JobHistroyReport();
            ctrl.Trl = trl;
            return ctrl;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        private void comboBoxEditEveryIntervalUnit_Properties_EditValueChanged(object sender, EventArgs e)
        {
            // Matches the item text exactly; any other text only reloads with the current dates.
            if (this.cbRange.Text == "Last 24hrs")
            {
                txtBeginDate.DateTime = DateTime.Now.AddDays(-1);
                txtEndDate.DateTime = DateTime.Now;
            }
            else if (this.cbRange.Text == "Last Week")
            {
                // Begins at midnight seven days back, e.g. on the 10th at 15:30 the range is the
                // 3rd 00:00 to now.
                var now = DateTime.Now.AddDays(-7);
                txtBeginDate.DateTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
                txtEndDate.DateTime = DateTime.Now;
            }
             else if (this.cbRange.Text == "Last Month")
            {
                // Begins at the first of last month, e.g. on March 15 it is Feb 1 00:00:00 to Mar
                // 1 23:23:59; in January AddMonths moves back to December of the prior year.
                var now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
                now = now.AddMonths(-1);
                txtBeginDate.DateTime = new DateTime(now.Year, now.Month, 1, 0, 0, 0);
                txtEndDate.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 23, 59);
            }
            DataUpdated(null, null);
        }

        private void lbTimeRange_Click(object sender, EventArgs e)
        {

        }

        private void txtEndDate_EditValueChanged(object sender, EventArgs e)
        {

        }
    }
}
