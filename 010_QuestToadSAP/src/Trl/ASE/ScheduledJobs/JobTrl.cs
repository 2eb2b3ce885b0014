/*
 * Represents one scheduled job as a tree node that carries the SchedJobData filled by JobListTrl
 * and reaches the job's tabs and related nodes through ScheduleJobTab factories. Drop and rename
 * SQL are built from SchedJobData.ID, so the data passed in has to be a SchedJobData. SchedJobData
 * itself is a plain property bag for a job's identity, schedule trigger and run options.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Trl.ASE.ScheduledJobs
{
	public class JobTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlRename
	{
		private readonly string _name;
		private readonly string _owner;
		private SchedJobData m_Data;
		public SchedJobData SchedJobData
		{
			get { return m_Data; }
		}

		public JobTrl(string database, IConnection conn, string name, string owner, object data)
			: base(TrlStrings.CreateNewStringTrl(typeof(JobTrl), database, name, owner, data, conn), conn)
		{
			_name = name;
			_owner = owner;
			// The as cast leaves m_Data null for any other type, and GetDropSql and GetRenameSQL
			// then throw when they read its ID.
			m_Data = data as SchedJobData;
		}

		public override string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Each read builds a fresh node through ScheduleJobTab instead of keeping one.
		/// </summary>
		public ITrl JobCommonds
		{
			get { return ScheduleJobTab.CreateJobCommand(this, Connection); }

		}
		public ITrl JobJSTemplateList
		{
			get { return ScheduleJobTab.CreateJobJSTemplateList(this, Connection); }
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection col = new TrlCollection();
			// Returns two tabs, the job tab followed by the history report tab.
			col.Add(ScheduleJobTab.CreateJobTrl(this, Connection));
			col.Add(ScheduleJobTab.CreateJobHistroyReportTrl(this, Connection));

			return col;
		}

		public override bool InSchema
		{
			get { return false; }
		}

		public override string ParentDescription
		{
			get { return null; }
		}

		public override string SubFolder
		{
			get { return null; }
		}

		#region ImageIndex

		public override int ImageIndex { get { return 90; } }
		public override int SelectedImageIndex { get { return 90; } }
		public override int StateImageIndex { get { return -1; } }

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// The clone uses Parser.Schema as its database and refers to the same SchedJobData
			// object as this node.
			return new JobTrl(Parser.Schema, Connection, _name, _owner, SchedJobData); ;
		}

		#endregion

		#region ITrlDrop Members

		public string GetDropSql(object options)
		{
			// Drop is keyed on the job ID with Batch off and no database switch.
			AseSqlBuilder sb = new AseSqlBuilder(Connection) { Batch = false };
			sb.DropJob(m_Data.ID);
			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		#endregion

		#region ITrlSource Members

		public string Source { get { return RecreateSource; } }

		#endregion

		#region IRecreatable Members

		public string RecreateSource { get { return "";} }


		#endregion



		#region ITrlRename Members

		public string GetRenameSQL(string newName)
		{
			// Rename turns Batch on and emits Use(Parser.Schema) before the rename, which is keyed
			// on the job ID and passes only the new name.
			AseSqlBuilder sbuilder = new AseSqlBuilder(Connection) { Batch = true };

			sbuilder.Use(Parser.Schema);
			sbuilder.RenameJobNameObject(m_Data.ID, newName);
			return sbuilder.ToString();
		}

		public ITrl GetRenamedTrl(string newName)
		{
			SybaseTrlParser parser = new SybaseTrlParser(Parser.ToString());
			// The renamed node shares this node's SchedJobData, so that object's JobName still
			// holds the old name.
			return new JobTrl(Parser.Schema, Connection, newName, _owner, SchedJobData);
		}

		#endregion
	}

	/// <summary>
	/// JobListTrl sets ID, JobName, Description, Owner, CreationDate, JobCommands, Timeout and the
	/// three flags from the listing, leaving the schedule, server and output fields at their
	/// defaults.
	/// </summary>
	public class SchedJobData
	{

		public string ID
		{
			get;
			set;
		}
		public string JobName
		{
			get;
			set;
		}

		public string ScheduleName
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public string Owner
		{
			get;
			set;
		}

		public string CreationDate
		{
			get;
			set;
		}
		public bool AlowOtherUse
		{
			get;
			set;
		}
		public string BeginTime
		{
			get;
			set;
		}
		public string EndTime
		{
			get;
			set;
		}
		public string StartDate
		{
			get;
			set;
		}
		public string EndDate
		{
			get;
			set;
		}

		public string TriggerEveryInreval
		{
			get;
			set;
		}
		public string TriggerEveryIntervalUnit
		{
			get;
			set;
		}
		public string TriggerDaysOfWeek
		{
			get;
			set;
		}
		public string TriggerDaysOfMonth
		{
			get;
			set;
		}
		public string JobCommands
		{
			get;
			set;
		}
		public bool AllowMutiple
		{
			get;
			set;
		}
		public bool AlwaysExecute
		{
			get;
			set;
		}
		public string Timeout
		{
			get;
			set;
		}
		public string Server
		{
			get;
			set;
		}
		public bool NotLogOutput
		{
			get;
			set;
		}
		public bool DisableFailure
		{
			get;
			set;
		}
		public bool DeleteOncompletion
		{
			get;
			set;
		}


	}
}
