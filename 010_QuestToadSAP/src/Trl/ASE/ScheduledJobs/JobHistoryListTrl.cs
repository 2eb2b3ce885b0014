/*
 * Lists the job run history kept by the ASE job scheduler and turns each result row into a child
 * JobHistoryTrl. It does this by running sp_listjobhistory in sybmgmtdb. Init adds the statement
 * text to the static JobsHistoryList object, which every instance shares and the constructor
 * assigns, so Init has to run before a list is queried. CreateTrl copies eleven named columns of a
 * row into a JobHistoryData, using empty strings for null cells, and hands that object, the
 * database and the connection to the child. Results are wrapped in a DBObjectLiveCache, and
 * ExtraColumnsAvailable offers further fields as optional grid columns.
 */
namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
	using System.Collections.Generic;
	using System.Text;
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.SAP.Trl.Base;
	using Quest.Toad.Cache;
	using Quest.Toad.Util;

	#region ASE object information
	/// <summary>
	/// Holds one history row; every field is the text form of its column, so times and sizes are
	/// not parsed or checked here.
	/// </summary>
	public class JobHistoryData
	{
		/// <summary>
		/// Filled from the job_run_id column, which tells apart runs that share a job name.
		/// </summary>
		public string ID { get; set; }
		public string JobName { get; set; }
		public string ScheduleName { get; set; }
		public string Server { get; set; }
		public string RequestBy { get; set; }
		public string ExecutedAs { get; set; }
		public string StartTime { get; set; }
		public string EndTime { get; set; }
		public string State { get; set; }
		public string Result { get; set; }
		public string Size { get; set; }
	}
	#endregion

	/// <summary>
	/// Trl returns list of job history entries.
	/// </summary>
	public class JobHistoryListTrl : BaseSybaseSqlTrl, ITrlImages , ITrlType , ITrlExtraColumnsAvailable
	{
		/// <summary>
		/// Static and shared by every instance; Init adds its statement text under the "ASE",
		/// "11.0.0" key.
		/// </summary>
		public static readonly Sql JobsHistoryList = new Sql(
				typeof(JobHistoryListTrl),
				"JobsHistoryList",
				"List of jobx histroys");

		/// <summary>
		/// Passed on to each child JobHistoryTrl; the history query itself takes no parameters.
		/// </summary>
		private readonly string m_database;

		/// <summary>
		/// Constructs a new instance of JobHistoryListTrl
		/// </summary>
		/// <param name="database">database name</param>
		/// <param name="conn">database connection</param>
		/// <remarks>Note that the Sql object has already been initialized</remarks>
		public JobHistoryListTrl(string database, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(JobHistoryListTrl), database, null, null, null, conn), conn)
		{
			Sql = JobsHistoryList;
			m_database = database;
		}

		/// <summary>
		/// Create job history trl from row in dataset 
		/// </summary>
		/// <param name="row">the row from the resultset</param>
		/// <returns></returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			#region get object data from sql result

			// Every local starts as an empty string, so a null cell ends up as "" in
			// JobHistoryData rather than null.
			string job_name = string.Empty;
			string sched_name = string.Empty;
			string job_run_id = string.Empty;
			string job_server = string.Empty;
			string job_user_req = string.Empty;
			string job_user_run = string.Empty;
			string job_start = string.Empty;
			string job_end = string.Empty;
			string job_state = string.Empty;
			string job_short_message = string.Empty;
			string job_size = string.Empty;

			if (row["job_run_id"] != null)
				job_run_id = row["job_run_id"].ToString();

			if (row["job_name"] != null)
				job_name = row["job_name"].ToString();

			if (row["sched_name"] != null)
				sched_name = row["sched_name"].ToString();

			if (row["job_server"] != null)
				job_server = row["job_server"].ToString();

			if (row["job_user_req"] != null)
				job_user_req = row["job_user_req"].ToString();

			if (row["job_user_run"] != null)
				job_user_run = row["job_user_run"].ToString();

			if (row["job_start"] != null)
				job_start = row["job_start"].ToString();

			if (row["job_end"] != null)
				job_end = row["job_end"].ToString();

			if (row["job_state"] != null)
				job_state = row["job_state"].ToString();

			if (row["job_short_message"] != null)
				job_short_message = row["job_short_message"].ToString();

			if (row["job_size"] != null)
				job_size = row["job_size"].ToString();
		  
			#endregion
		  
			#region Initialize the resource object
			JobHistoryData jobData = new JobHistoryData
			{
				ID = job_run_id,
				JobName = job_name,
				ScheduleName = sched_name,
				Server = job_server,
				RequestBy = job_user_req,
				ExecutedAs = job_user_run,
				StartTime = job_start,
				EndTime = job_end,
				State = job_state,
				Result = job_short_message,
				Size = job_size
			};

			#endregion

			// The job name, not the run ID, becomes the child's name, so several runs of one job
			// give children with the same name that differ only in jobData.
			JobHistoryTrl theTrl = new JobHistoryTrl(m_database, Connection, job_name, jobData);
			return theTrl;

		}

		public override string Description
		{
			get { return Global.GetString("List of job historys"); }
		}

		public override string Name
		{
			get { return @Global.GetString("Job History"); }
		}

		/// <summary>
		/// Overridden. Encapsulated cache to update the datasource when value is changed
		/// </summary>
		/// <param name="data">encapsulated object for custom update</param>
		/// <returns>An encapsulation of a DataSource</returns>
		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}

		public static void Init()
		{
			StringBuilder sbSql = new StringBuilder();
			// The database..procedure form calls the procedure in sybmgmtdb under its default
			// owner; no arguments are passed, so the whole history is returned.
			sbSql.Append(@"EXEC sybmgmtdb..sp_listjobhistory");
			JobsHistoryList.Add(
				sbSql.ToString(),
				"ASE", "11.0.0");
		}

		#region ITrlImages Members

		public int ImageIndex { get { return 90; } }
		public int SelectedImageIndex { get { return 90; } }
		public int StateImageIndex { get { return -1; } }

		#endregion

		#region ITrlParent Members

		public bool InSchema { get { return false; } }
		public string ParentDescription { get { return Global.GetString("Job Scheduler"); } }
		public string SubFolder { get { return null; } }
		#endregion

		#region ITrlExtraColumnsAvailable Members

		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				// Each entry pairs a localized header with a column key given as a string; only
				// Schedule Name passes the extra true flag.
				List<TrlExtraColumn> available = new List<TrlExtraColumn>
				{
					new SimpleExtraColumn(Global.GetString("ID"), "0"),
					new SimpleExtraColumn(Global.GetString("Strat Time"), "5"),
					new SimpleExtraColumn(Global.GetString("End Time"), "6"),
					new SimpleExtraColumn(Global.GetString("Job Name"), "2"),
					new SimpleExtraColumn(Global.GetString("Schedule Name"), "3", true),
					new SimpleExtraColumn(Global.GetString("Server"), "16"),
					new SimpleExtraColumn(Global.GetString("Request By"), "11"),
					new SimpleExtraColumn(Global.GetString("Executed As"), "12"),
					new SimpleExtraColumn(Global.GetString("Size"), "15"),
				};

				return available;
			}
		}
		#endregion
	}
}
