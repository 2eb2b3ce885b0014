using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Filter;

namespace Quest.Toad.DB2.Trl.Events
{
	/// <summary>
	/// Completes the event monitor list tree structure
	/// Event Monitor List is located at 'DB2/DB_2?xDB Instance:xDatabase/Event Monitors'
	/// </summary>
	public sealed class EventListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlHelpTopic, ITrlObjectList
	{
		private readonly int imageIndex;
		private static Sql sqlEvents;
		/// <summary>
		/// SQL which gets info about Event Monitors
		/// </summary>
		private static string strEvents = @"SELECT {{Count(Start)}} * {{Count(End)}} FROM (SELECT distinct em.EVMONNAME as NAME, em.DEFINER as DEFINER, CASE WHEN EVENT_MON_STATE(em.EVMONNAME) = 0 THEN 'Inactive' WHEN EVENT_MON_STATE(em.EVMONNAME) = 1 THEN 'Active' " +
			@"	END as STATUS, case em.TARGET_TYPE when 'F' then 'File'                     when 'P' then 'Pipe'                     when 'T' then 'Table'                     when 'U' then 'Unformatted event table' else em.target_type end as TYPE, em.TARGET as TARGET, em.MAXFILES as MAXFILES, em.MAXFILESIZE as MAXFILESIZE, em.BUFFERSIZE as BUFFERSIZE, em.IO_MODE as IO_MODE, em.WRITE_MODE as WRITE_MODE, em.AUTOSTART as AUTOSTART, em.DBPARTITIONNUM as DBPARTITIONNUM, em.MONSCOPE as MONSCOPE, em.EVMON_ACTIVATES as EVMON_ACTIVATES, em.REMARKS as REMARKS from SYSCAT.EVENTMONITORS em, SYSCAT.EVENTS ev where em.EVMONNAME = ev.EVMONNAME {{Filter}}) table for fetch only with UR";
		/// <summary>
		/// Constructor for the Event Monitor List TRL
		/// </summary>
		/// <param name="trl">TRL</param>
		/// <param name="conn">Connection</param>
		public EventListTrl(string trl, IConnection conn) : base(trl, conn)
		{
			// The shared static query is reused by every instance; the filter text is substituted
			// through the {{Filter}} placeholder rather than by building new SQL here.
			Sql = sqlEvents;
			imageIndex = 234;
			Name = Global.GetString("Event Monitors");
		}

		/// <summary>
		/// Initialize the class, creates cached sql
		/// </summary>
		public static void Init()
		{
			// Must run before any EventListTrl is constructed, since the constructor copies
			// sqlEvents into Sql; before Init the field is null.
			sqlEvents = new Sql(typeof(EventListTrl), "ShowAllEventMonitors", "All Event Monitors defined in a database", strEvents, "DB2", "8.1");
		}

		/// <summary>
		/// Specialized to set correct formating of <see cref="EventTrl"/> elements and fill them out with status and type
		/// </summary>
		/// <param name="row">Current row</param>
		/// <returns>Event Monitor TRL</returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			// Values are trimmed because DB2 may pad fixed-length character columns; the trimmed
			// STATUS and TYPE strings drive the prefix checks below and in EventTrl.
			string remarks = row["REMARKS"].ToString().TrimEnd();
			string activeStatus = row["STATUS"].ToString().TrimEnd();
			string type = row["TYPE"].ToString().TrimEnd();
			// Column 0 is NAME from the query; the name is encoded so characters with meaning in a
			// TRL path do not split the location.
			EventTrl trl = new EventTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()),
				remarks,
				activeStatus,
				type,
				Connection
			);
			// Only a STATUS beginning with "A" ("Active") marks the node active; "Inactive" or an
			// empty status, which the query's CASE yields as null for states other than 0 or 1,
			// leave it inactive with the default image.
			if (activeStatus.StartsWith("A"))
			{
				trl.Active = true;
				// The active image is a composite of overlay 443 over the list's own image, so the
				// two indexes must stay in this order.
				trl.ImageIndex = CompositeImageManager.CompositeImageIndex(new int[] { 443, imageIndex });
			}
			return trl;
		}

		#region ITrlImages
		/// <summary>
		/// Implementation of <see cref="ITrlImages"/>
		/// </summary>
		public int ImageIndex
		{
			get { return imageIndex; }
		}

		/// <summary>
		/// Implementation of <see cref="ITrlImages"/>
		/// </summary>
		public int SelectedImageIndex
		{
			get { return imageIndex; }
		}

		/// <summary>
		/// Implementation of <see cref="ITrlImages"/>
		/// </summary>
		public int StateImageIndex
		{
			get { return -1; }
		}
		#endregion

		#region ITrlType
		/// <summary>
		/// Implementation of <see cref="ITrlType"/>
		/// </summary>
		public bool InSchema
		{
			get { return false; }
		}

		/// <summary>
		/// Implementation of <see cref="ITrlType"/>
		/// </summary>
		public string ParentDescription
		{
			get { return null; }
		}

		/// <summary>
		/// Implementation of <see cref="ITrlType"/>
		/// </summary>
		public string SubFolder
		{
			get { return null; }
		}
		#endregion

		#region ITrlExtraColumnsAvailable
		/// <summary>
		/// Implementation of <see cref="ITrlExtraColumnsAvailable"/>
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				// The ids "1" to "14" follow the order of the query's select list after NAME
				// (DEFINER through REMARKS), so reordering the query's columns requires
				// renumbering these.
				List<TrlExtraColumn> list = new List<TrlExtraColumn>();
				list.Add(new SimpleExtraColumn(GlobalString.CreatedBy, "1", false));
				list.Add(new SimpleExtraColumn(GlobalString.Status, "2", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Type of Target"), "3", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Target Name"), "4", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Max Event Files"), "5", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Max File Size"), "6", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Buffer Size"), "7", false));
				list.Add(new SimpleExtraColumn(Global.GetString("File I/O Mode"), "8", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Write Mode"), "9", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Autostart"), "10", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Database Partitions"), "11", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Monitoring Scope"), "12", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Activates"), "13", false));
				list.Add(new SimpleExtraColumn(GlobalString.Remarks, "14", false));
				return list;
			}
		}
		#endregion

		#region ITrlHelpTopic
		/// <summary>
		/// Implementation of <see cref="ITrlHelpTopic"/>
		/// </summary>
		public string HelpTopic
		{
			get { return "34"; }
		}

		/// <summary>
		/// Implementation of <see cref="ITrlHelpTopic"/>
		/// </summary>
		public string HelpFile
		{
			get { return "TS90.chm"; }
		}
		#endregion

		#region FilterTRL
		/// <summary>
		/// Implementation of FilterTRL
		/// </summary>
		public override Type FilterInfoType
		{
			get { return typeof(EventFilterInfo); }
		}
		#endregion

		protected override object EncapsulateData(object data)
		{
			// Wraps the query result so filtered data is served through a filter-aware live cache
			// instead of the raw data object.
			return new FilterLiveCache(this, data);
		}

		#region ITrlObjectList Members

		public bool ObjectListInclude
		{
			// Event monitors are kept out of the object list.
			get { return false; }
		}

		public string ObjectListDescription
		{
			get { return Description; }
		}

		#endregion
	}
}
