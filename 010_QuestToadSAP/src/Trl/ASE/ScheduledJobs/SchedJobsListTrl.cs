/*
 * Lists scheduled jobs by running the sybmgmtdb job listing procedure and turns each result row
 * into a SchedJobsTrl. CreateTrl reads the columns by name, copies them as strings into a
 * SchedJobData and derives four flags from the properties text. Each node is keyed by its schedule
 * name, while SchedJobsTrl displays schedule and job together. Init supplies the SQL, and the
 * nodes sit outside any schema under the Job Scheduler parent.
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

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
    public class SchedJobsListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
              

        /// <summary>
        /// Filled by Init with a single entry keyed to ASE 11.0.0.
        /// </summary>
        public static readonly Sql SchedJobsList = new Sql(typeof(SchedJobsListTrl), "SchedJobsList", "List of Scheduled job");

        private readonly string m_database;


        public SchedJobsListTrl(string database, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof(SchedJobsListTrl), database, null, null, null, conn), conn)
        {
            Sql = SchedJobsList;
            m_database = database;
        }

        /// <summary>
        /// Null cells keep their empty-string defaults; other cells are turned into text by
        /// concatenating them with an empty string.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string job_name = string.Empty;
            string sched_name = string.Empty;
            string id = string.Empty;
            string owner = string.Empty;
            string created = string.Empty;
            string server = string.Empty;
            string stimeout = string.Empty;
            string prop = string.Empty;
            bool nolog=false, allow=false, mdisable=false, mdelete=false;

            if (row["sjob_id"] != null)
            {
                id = ((object)row["sjob_id"]+"").ToString();
            }
            if (row["job_name"] != null)
            {
                job_name = ((object)row["job_name"]+"").ToString();
            }

            if (row["sched_name"] != null)
            {
                sched_name = ((object)row["sched_name"]+"").ToString();
            }            
            if (row["sjob_owner"] != null)
            {
                owner = ((object)row["sjob_owner"]+"").ToString();
            }
            if (row["sjob_created"] != null)
            {
                created = ((object)row["sjob_created"]+"").ToString();
            }
            if (row["sjob_server"] != null)
            {
                server = ((object)row["sjob_server"]+"").ToString();
            }
            if (row["sjob_timeout_value"] != null)
            {
                stimeout = ((object)row["sjob_timeout_value"]+"").ToString();
            }
            if (row["sjob_properties"] != null)
            {
                prop= ((object)row["sjob_properties"]+"").ToString();
            }                                  
            // The flags are substring tests on the properties text, so order does not matter. For
            // example, "shared, no_output_log" sets allow and nolog and leaves the other two
            // false, and an empty text sets none.
            nolog = prop.IndexOf("no_output_log") >= 0;
            allow = prop.IndexOf("shared") >= 0;
            mdisable = prop.IndexOf("disable_on_failure") >= 0;
            mdelete = prop.IndexOf("delete_on_completion") >= 0;

            SchedJobData dat = new SchedJobData { ID = id, JobName = job_name, ScheduleName = sched_name, Owner = owner, CreationDate = created, Server = server, Timeout = stimeout,
                                  NotLogOutput = nolog, AlowOtherUse= allow,DisableFailure = mdisable, DeleteOncompletion = mdelete
            };
            // The node is keyed by schedule name and owner, while SchedJobsTrl shows its name as
            // schedule(job) from the data.
            SchedJobsTrl schedrigg = new SchedJobsTrl(m_database, Connection, sched_name, owner, dat);

            return schedrigg;
        }

        public override string Description
        {
            get
            {
                return Global.GetString("List of Scheduled job");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Scheduled job");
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
            // CreateTrl reads the columns this call returns by name, such as sjob_id and
            // sched_name.
            sb.Append("EXEC sybmgmtdb..sp_listscheduledjob 'list=scheduled_short'");
            SchedJobsList.Add(sb.ToString(), "ASE", "11.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            // The job, schedule and both list nodes all use image index 0x1cc.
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

        /// <summary>
        /// Not in a schema: jobs are grouped under the Job Scheduler parent instead.
        /// </summary>
        public bool InSchema
        {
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
        /// Keys address the procedure's result columns by position, given as strings, apart from
        /// the names CreateTrl reads.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> lst = new List<TrlExtraColumn>
                                               {
                                                   new SimpleExtraColumn(Global.GetString("ID"), "1", false),
                                                   new SimpleExtraColumn(Global.GetString("Job Name"), "12", false),
                                                   new SimpleExtraColumn(Global.GetString("Schedule Name"), "0", false),
                                                   new SimpleExtraColumn(Global.GetString("Creator"), "6",false),
                                                   new SimpleExtraColumn(Global.GetString("Creation Date"), "7", false),
                                                   new SimpleExtraColumn(Global.GetString("Server"), "8", false)
                                               };

                return lst;
            }
        }


        #endregion
    }
}
