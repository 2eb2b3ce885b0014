/*
 * Lists schedules by running the sybmgmtdb schedule listing procedure and builds a ScheduleTrl for
 * each row. CreateTrl reads the columns by name into a SchedJobData. IDs and names are copied as
 * text, day and date lists are converted through ScheduleJobTab, times are put on a 24-hour clock
 * and dates are cut to midnight. Init supplies the SQL, and the nodes sit outside any schema under
 * the Job Scheduler parent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Uc;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
    public class ScheduleListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
              

        /// <summary>
        /// Filled by Init with one entry keyed to ASE 11.0.0.
        /// </summary>
        public static readonly Sql ScheduleList = new Sql(typeof(ScheduleListTrl), "ScheduleList", "List of Schedule");

        private readonly string m_database;


        public ScheduleListTrl(string database, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof(ScheduleListTrl), database, null, null, null, conn), conn)
        {
            Sql = ScheduleList;
            m_database = database;
        }

        /// <summary>
        /// Every field starts as an empty string and keeps it when its cell is null.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string id = string.Empty;
            string owner = string.Empty;
            string created = string.Empty;
            string description = string.Empty;
            string interval = string.Empty;
            string uinterval = string.Empty;
            string day = string.Empty;
            string dates = string.Empty;

            string begintime = string.Empty;
            string endtime = string.Empty;
            string startdate = string.Empty;
            string enddate = string.Empty;

            if (row["sched_id"] != null)
            {
                id = row["sched_id"] + "";
            }
            if (row["sched_name"] != null)
            {
                name = row["sched_name"] + "";
            }            
            if (row["sched_description"] != null)
            {
                description = row["sched_description"] + "";
            }            
            if (row["sched_owner"] != null)
            {
                owner = row["sched_owner"] + "";
            }
            if (row["sched_created"] != null)
            {
                created = row["sched_created"] + "";
            }
            if (row["sched_interval"] != null)
            {
                interval = row["sched_interval"] + "";
            }
            if (row["sched_interval_units"] != null)
            {
                uinterval = row["sched_interval_units"] + "";
            }
            // Days and dates are converted by ScheduleJobTab helpers before they are stored,
            // unlike the other columns, which are copied as text.
            if (row["sched_days"] != null)
            {
                day = ScheduleJobTab.DayToUDay(row["sched_days"] + "");
            }

            if (row["sched_dates"] != null)
            {
                dates = ScheduleJobTab.DateToUDate(row["sched_dates"] + "");
            }
                        
            // Time and date cells are checked for null and for empty text first, because
            // Convert.ToDateTime throws on text it cannot parse, such as an empty string.
            object d = row["sched_starttime"];
            if(d != null && !String.IsNullOrEmpty(d.ToString()))
            {
                DateTime tempDate = Convert.ToDateTime(d);
                // The "HH" pattern gives a 24-hour clock. For example,
                // 14:30:00 shows as 14:30:00.
                begintime = tempDate.ToString("HH:mm:ss");
            }
            d = row["sched_endtime"];
            if (d != null && !String.IsNullOrEmpty(d.ToString()))
            {
                DateTime tempDate = Convert.ToDateTime(d);
                // The end time gets the same 24-hour format as the start.
                endtime = tempDate.ToString("HH:mm:ss");
            }

            d = row["sched_startdate"];
            if (d != null && !String.IsNullOrEmpty(d.ToString()))
            {
                DateTime tempDate = Convert.ToDateTime(d);
                // Date drops the time part, but the default ToString still prints a midnight time
                // in the current culture's format.
                tempDate = tempDate.Date;
                startdate =  tempDate.ToString();
            }
            d = row["sched_enddate"];
            if (d != null && !String.IsNullOrEmpty(d.ToString()))
            {
                DateTime tempDate = Convert.ToDateTime(d);
                tempDate = tempDate.Date;
                enddate = tempDate.ToString();
            }
            string prop = string.Empty;
            if (row["sched_properties"] != null)
            {
                prop= row["sched_properties"] + "";
            }            

            // AlowOtherUse is true only when the properties text is exactly shared, whereas the
            // job list matches it as a substring; "shared" gives true and "shared,x" gives false.
            SchedJobData dat = new SchedJobData { ID = id, ScheduleName = name, Description = description, Owner = owner, CreationDate = created,
                AlowOtherUse= prop=="shared",BeginTime=begintime, EndTime=endtime, StartDate = startdate, EndDate= enddate,
                TriggerEveryInreval = interval, TriggerEveryIntervalUnit = uinterval, TriggerDaysOfWeek = day, TriggerDaysOfMonth = dates
            };
            // The node's key is the schedule name, which ScheduleTrl also shows as its display
            // name.
            ScheduleTrl schedrigg = new ScheduleTrl(m_database, Connection, name, owner, dat);

            return schedrigg;
        }

        public override string Description
        {
            get
            {
                return Global.GetString("List of Scheduld job");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Schedule");
            }
        }              

        protected override object EncapsulateData(object data)
        {
            // Wraps fetched data in a live cache tied to this node.
            return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }


        public static void Init()
        {
            StringBuilder sb = new StringBuilder();
            // CreateTrl depends on the column names this call returns, such as sched_id and
            // sched_starttime.
            sb.Append("EXEC sybmgmtdb..sp_listschedule");
            ScheduleList.Add(sb.ToString(), "ASE", "11.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            // Uses the same image index as the job nodes.
            get { return 0x1cc; }
        }

        public int SelectedImageIndex
        {
            get { return 0x1cc; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlType Members

        public bool InSchema
        {
            // Not in a schema: schedules are grouped under the Job Scheduler parent instead.
            get { return false; }
        }

        public string ParentDescription
        {
            get { return Global.GetString("Job Scheduler"); }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Keys address the procedure's result columns by position, as strings; ID is key 1 and
        /// schedule name is key 0.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> lst = new List<TrlExtraColumn>
                                               {
                                                   new SimpleExtraColumn(Global.GetString("ID"), "1", false),
                                                   new SimpleExtraColumn(Global.GetString("Schedule Name"), "0", false),
                                                   new SimpleExtraColumn(Global.GetString("Creator"), "3",false),
                                                   new SimpleExtraColumn(Global.GetString("Creation Date"), "4", false),
                                                   new SimpleExtraColumn(Global.GetString("Comment"), "2", false)
                                               };

                return lst;
            }
        }


        #endregion
    }
}
