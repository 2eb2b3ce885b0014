/*
 * Lists scheduled jobs by running the job listing statement and turns each result row into a
 * JobTrl carrying a SchedJobData built from that row's columns. Init adds the statement to
 * JobList, which the constructor sets as this node's Sql. The node sits under the Job Scheduler
 * parent, is not in a schema, and offers five extra columns.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
	public class JobListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
	{
		public static readonly Sql JobList = new Sql(typeof(JobListTrl), "JobListTrl",
				"List of job");

		readonly string m_database;

		public JobListTrl(string database, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(JobListTrl), database, null, null, null, conn), conn)
		{
			Sql = JobList;
			m_database = database;
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			String jobName = string.Empty;
			String jobId = string.Empty;
			String owner = string.Empty;
			String creator = string.Empty;
			String CreationDate = string.Empty;
			String jobCommond = string.Empty;
			String description = string.Empty;
			String timeOut = string.Empty;
			String properties = string.Empty;

			bool bShare = false;
			bool bMultiple = false;
			bool bAlways = false ;

			// Each column is read only when the row returns a non-null value; otherwise that field
			// stays an empty string.
			if (row["job_id"] != null)
			{
				jobId = row["job_id"].ToString();
			}
			if (row["job_name"] != null)
			{
				jobName = row["job_name"].ToString();
			}
			if (row["job_description"] != null)
			{
				description = row["job_description"].ToString();
			}
			if (row["job_owner"] != null)
			{
				owner = row["job_owner"].ToString();

			}
			if (row["job_created"] != null)
			{
				CreationDate = row["job_created"].ToString();
			}
			if (row["job_properties"] != null)
			{
				properties = row["job_properties"].ToString();
			}
			// Flags are found by substring search in job_properties: "shared,run_as_owner" gives
			// AlowOtherUse true, AllowMutiple false and AlwaysExecute true, and a missing column
			// gives all three false.
			bShare = properties.IndexOf("shared") >= 0 ? true : false;
			bMultiple = properties.IndexOf("multi_task") >= 0 ? true : false;
			bAlways = properties.IndexOf("run_as_owner") >= 0 ? true : false; ;

			if (row["job_default_timeout"] != null)
			{
				timeOut = row["job_default_timeout"].ToString();
			}
			// JobCommands stays empty, and the schedule, server and output fields are not set
			// here.
			SchedJobData data = new SchedJobData
			{
				ID = jobId,
				JobName = jobName,
				Description = description,
				Owner = owner,
				CreationDate = CreationDate,
				JobCommands = jobCommond,
				AlowOtherUse = bShare,
				AllowMutiple = bMultiple,
				AlwaysExecute = bAlways,
				Timeout = timeOut
			};

			// The job name and owner also become the JobTrl's name and owner.
			var trl = new JobTrl(m_database, Connection, jobName, owner, data);
			return trl;
		}

		public override string Description
		{
			get
			{
				return Global.GetString("List of job");
			}
		}

		public override string Name
		{
			get
			{
				return Global.GetString("Job");
			}
		}

		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}

		public static void Init()
		{
			StringBuilder sb = new StringBuilder();
			// The listing statement takes no arguments and is added to JobList under the ASE key
			// with the version string 11.0.0.
			sb.Append("EXEC sybmgmtdb..sp_listjob");

			JobList.Add(sb.ToString(), "ASE",
					"11.0.0");
		}
		#region ImageIndex

		public int ImageIndex { get { return 90; } }
		public int SelectedImageIndex { get { return 90; } }
		public int StateImageIndex { get { return -1; } }

		#endregion

		#region ITrlTypes Members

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

		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				// A new list is built on every get, with each localized label paired with the
				// string key beside it.
				List<TrlExtraColumn> cols = new List<TrlExtraColumn>
		                                        {
		                                            new SimpleExtraColumn(Global.GetString("ID"), "1"),
		                                            new SimpleExtraColumn(Global.GetString("Job Name"), "0"),
		                                            new SimpleExtraColumn(Global.GetString("Creator"), "3"),
		                                            new SimpleExtraColumn(Global.GetString("Creation Date"), "4"),
		                                            new SimpleExtraColumn(Global.GetString("Comment"), "2")
		                                        };
				return cols;
			}
		}

		#endregion
	}
}
