/*
 * Shows a schedule record in a vertical property grid. TrlUpdated passes the Trl's data to
 * SetDataSource unless an updatable Trl is still processing. SetDataSource saves the user's layout
 * under the current key, derives a new key from the invocation point and the column set, and
 * copies the rows into an all-string table with the schedule dates and times reformatted. The
 * typeTrl and typeContext fields carry that key between calls, and CheckScheduleControl decides
 * whether an existing control can be reused.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Util;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public class ScheduleInfoContron : BasePropertyViewControl
    {
        #region Private members

        /// <summary>
        /// Together with typeContext, this is the key for saved layout customization; both are null
        /// when there is no invocation point, which turns saving off.
        /// </summary>
        private ITrl typeTrl;
        private string typeContext;

        #endregion

        #region Overrides

        protected override void TrlUpdated(object sender, EventArgs eventArgs)
        {
            ITrlUpdate trl = Trl as ITrlUpdate;
            if (trl == null || !trl.Processing)
            {
                object data = GetDataObject(Trl);
                FastTable ft = data as FastTable;
                if (ft != null)
                {
                    // A table with no columns leaves the grid unchanged, while data that is not a
                    // FastTable is passed on as it is.
                    if (ft.Columns.Count > 0)
                        SetDataSource(ft);
                }
                else
                {
                    SetDataSource(data);
                }
            }
        }

        #endregion

        #region Private Methods

        private void SaveUserDovCustomization()
        {
            if (typeContext != null && typeTrl != null && verticalGridControl.DataSource != null)
            {
                PropertyUserDovCustomization pc = CreateUserDovObject();
                SaveUserDovCustomization(pc);
                Global.Settings.TypeContext[typeTrl, typeContext] = pc;
            }
        }

        private void SetDataSource(object data)
        {
            // This runs before the key fields are replaced, so the outgoing layout is stored under
            // its own key rather than the new one.
            SaveUserDovCustomization();

            if (InvocationPoint != null)
            {
                typeTrl = new BaseTrl(Trl.Location, Trl.Connection);
                // For invocation point X and column hash H the key is Layout.X.H, so each column
                // set keeps its own layout.
                typeContext = "Layout." + InvocationPoint + "." + Global.ColumnHash(data as FastTable);
            }
            else
            {
                typeTrl = null;
                typeContext = null;
            }
            if (Trl != null)
                verticalGridControl.Connection = (Connection)Trl.Connection;
            FastTable ds = data as FastTable;
            FastTable dt = new FastTable();
            // Null, non-table or empty data gives the grid a new table with no columns or rows.
            if (ds != null && ds.Rows.Count > 0)
            {
                foreach (FastColumn fc in ds.Columns)
                {
                    // String columns let the formatted date and time text below replace the
                    // original values.
                    dt.Columns.Add(fc.ColumnName, typeof(string));
                }
                foreach (FastRow fr in ds.Rows)
                {
                    FastRow newRow = dt.AddRow(fr.ItemArray);
                    object oValue = fr["sched_starttime"];
                    // Null or empty values stay as copied; others are parsed with
                    // Convert.ToDateTime and shown in the current culture's short time pattern, so
                    // 14:30 becomes 2:30 PM under en-US.
                    if (oValue != null && !string.IsNullOrEmpty(oValue.ToString()))
                    {
                        newRow["sched_starttime"] = Convert.ToDateTime(oValue).ToShortTimeString();
                    }

                    object oValue1 = fr["sched_endtime"];
                    if (oValue1 != null && !string.IsNullOrEmpty(oValue1.ToString()))
                    {
                        newRow["sched_endtime"] = Convert.ToDateTime(oValue1).ToShortTimeString();
                    }

                    object sedate = fr["sched_startdate"];
                    if (sedate != null && !string.IsNullOrEmpty(sedate.ToString()))
                    {
                        newRow["sched_startdate"] = Convert.ToDateTime(sedate).ToShortDateString();
                    }

                    object eedate = fr["sched_enddate"];
                    if (eedate != null && !string.IsNullOrEmpty(eedate.ToString()))
                    {
                        newRow["sched_enddate"] = Convert.ToDateTime(eedate).ToShortDateString();
                    }
                }
            }
            verticalGridControl.DataSource = dt;
        }

        #endregion

        #region Public Methods

        public static ScheduleInfoContron CheckScheduleControl(ITrl trl, Control oldControl)
        {
            // A control is reused only for an equivalent Trl: non-SQL Trls need the same runtime
            // type, and BaseSqlTrl instances need the same type and an equal Statement; any other
            // case gets a new control.
            ScheduleInfoContron currentCtl = oldControl as ScheduleInfoContron;
            if (currentCtl != null)
            {
                var sS0 = currentCtl.Trl as BaseSqlTrl;
                var sS1 = trl as BaseSqlTrl;
                if (sS0 == null && sS1 == null)
                {
                    if (currentCtl.Trl != null && trl.GetType() == currentCtl.Trl.GetType())
                    {
                        return currentCtl;
                    }
                }
                else if (sS0 != null && sS1 != null && sS0.GetType() == sS1.GetType())
                {
                    if (sS0.Statement == sS1.Statement)
                    {
                        return currentCtl;
                    }
                }
            }
            return new ScheduleInfoContron();
        }

        #endregion
    }
}
