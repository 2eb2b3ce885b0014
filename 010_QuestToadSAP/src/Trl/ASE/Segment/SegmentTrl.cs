/*
 * Represents one segment of a database, with info, device, table and index, and source tabs.
 * GetTrlSource rebuilds creation SQL by reading device names from the device tab's result table
 * and calling CreateSegment once per device. GetDropSql emits a single DropSegment statement.
 */
namespace Quest.Toad.SAP.Trl.ASE.Segment
{
	using System.Collections;
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	using Quest.Toad.SAP.SQL;
	using Quest.Toad.SAP.Trl.Base;
	using Quest.Toad.SAP.Trl.ASE.Tabs;

	/// <summary>
	/// Trl that wraps a Segment.
	/// </summary>
	public sealed class SegmentTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop
	{
		public SegmentTrl(string database, string function, object segmentData, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(SegmentTrl), database, function, null, segmentData, conn), conn)
		{
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection trls = new TrlCollection
			{
				SegmentInfoTab.CreateTrl(this, Connection),
				SegementDeviceInfoTab.CreateTrl(this, Connection),
				SegmentTableIndexInfoTab.CreateTrl(this, Connection),
				SourceTab.CreateTrl(this, Connection)
			};

			return trls;
		}

		public override int ImageIndex
		{
			get { return 480; }
		}

		/// <summary>
		/// Pretty name for the Trl
		/// </summary>
		public override string Description
		{
			get { return Global.GetString("Segment - ") + Parser.DatabaseObject; }
		}

		protected override string GetTrlSource()
		{
			// The comparison is case-sensitive, so only exactly "default" or "system" get the
			// fixed comment instead of create statements.
			if (Name == "default" || Name == "system")
			{
				return "-- default and system segments are created when new device is added";
			}

			ArrayList deviceList = new ArrayList();
			ShowTrl devforSegment = (ShowTrl)SegementDeviceInfoTab.CreateTrl(this, Connection);
			FastTable _FT = devforSegment.FastTable;
			// Without a DeviceName column or any rows, deviceList stays empty and the builder
			// receives no CreateSegment calls.
			if (_FT.Columns.Contains("DeviceName") && _FT.Rows.Count > 0)
			{
				foreach (FastRow row in _FT.Rows)
				{
					deviceList.Add(row["DeviceName"].ToString());
				}
			}
			
			AseSqlBuilder builder = new AseSqlBuilder(Connection);
			foreach (string device in deviceList)
			{
				// Brackets are stripped from the schema, so "[sales]" becomes "sales".
				builder.CreateSegment(Name, Parser.Schema.Replace("[", "").Replace("]", ""), device);
			}

			return builder.ToString();
		}

		#region TrlMenu

		#region ITrlDrop Members

		public string GetDropSql(object options)
		{
			AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = false };
			builder.DropSegment( Name,Parser.Schema,null);

			return builder.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			// No further trls are dropped together with a segment.
			return null;
		}

		#endregion ITrlDrop Members
		#endregion
	}
}
