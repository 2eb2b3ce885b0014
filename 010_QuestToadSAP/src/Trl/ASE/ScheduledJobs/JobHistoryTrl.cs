/*
 * Represents one job history entry as a tree node that holds a JobHistoryData payload and shows it
 * through a single child tab built by ScheduleJobTab.CreateJobHistoryTrl; its drop SQL and
 * recreate source are empty and it lists no extra drop nodes.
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
	public class JobHistoryTrl : ObjectTrl, ICloneable, ITrlDrop
	{
		private readonly string _name;
		private JobHistoryData m_Data;
		public JobHistoryData SchedJobData
		{
			get { return m_Data; }
		}

		public JobHistoryTrl( string database, IConnection conn, string name, object data )
			: base( TrlStrings.CreateNewStringTrl( typeof( JobHistoryTrl ), database, name, null, data, conn ), conn )
		{
			_name = name;
			// The as cast leaves m_Data null when data is not a JobHistoryData, so SchedJobData
			// can then return null.
			m_Data = data as JobHistoryData;
		}

		public override string Name
		{
			get { return _name; }
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection col = new TrlCollection();
			col.Add( ScheduleJobTab.CreateJobHistoryTrl( this, Connection ) );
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
			// The clone takes Parser.Schema as its database and refers to the same JobHistoryData
			// object as this node.
			return new JobHistoryTrl( Parser.Schema, Connection, _name, SchedJobData );
		}

		#endregion

		#region ITrlDrop Members

		public string GetDropSql( object options )
		{
			// Returns an empty string, so no drop statement is produced for a history entry.
			return "";
		}

		public ITrl[] GetDropExtraTrls( object options )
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
	}
}
