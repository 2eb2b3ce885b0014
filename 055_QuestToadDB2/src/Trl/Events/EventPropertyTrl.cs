/*
 * Loads and shows the property sheet of one DB2 event monitor. The monitor name is taken from the
 * TRL and bound to the single parameter of a SYSCAT.EVENTMONITORS query. When the query completes,
 * Done gives the columns readable captions and turns one-letter catalog codes into words before
 * the base completion runs. The results are shown in a property view control. The static Init must
 * run before any instance is created, because the constructor and CreateEventPropertiesTrl both
 * read the Sql object that Init builds.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Events
{
	/// <summary>
	/// TRL which returns Events properties
	/// </summary>
	public sealed class EventPropertyTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
	{
		/// <summary>
		/// Built once by Init and shared by every instance and by CreateEventPropertiesTrl; it
		/// stays null until Init has run.
		/// </summary>
		private static Sql sqlEventProperty;
		/// <summary>
		/// STATUS is decoded inside the SQL, where EVENT_MON_STATE 0 gives 'Inactive' and 1 gives
		/// 'Active', and any other state yields NULL through the CASE. TYPE and the other coded
		/// columns come back raw and are decoded later by replaceRowValue.
		/// </summary>
		private static string strEventProperty = @"SELECT EVMONNAME as NAME, DEFINER, CASE WHEN EVENT_MON_STATE(EVMONNAME) = 0 THEN 'Inactive' WHEN EVENT_MON_STATE(EVMONNAME) = 1 THEN 'Active' " +
		                                         @"	END as STATUS, TARGET_TYPE as TYPE, TARGET, MAXFILES, MAXFILESIZE, BUFFERSIZE, IO_MODE, WRITE_MODE, AUTOSTART, DBPARTITIONNUM, MONSCOPE, EVMON_ACTIVATES, REMARKS from SYSCAT.EVENTMONITORS where EVMONNAME = ? for fetch only with UR";

		/// <summary>
		/// Only columns present under these aliases are renamed, so the captions must follow any
		/// change to the SELECT aliases.
		/// </summary>
		private void setColumnCaptions()
		{
			FastUtil.RenameCaption(FastTable, "NAME", Global.GetString("Event monitor name"));
			FastUtil.RenameCaption(FastTable, "DEFINER", Global.GetString("Definer"));
			FastUtil.RenameCaption(FastTable, "STATUS", DB2Captions.Status);
			FastUtil.RenameCaption(FastTable, "TYPE", Global.GetString("Type of target to which data is written"));
			FastUtil.RenameCaption(FastTable, "TARGET", Global.GetString("Target name"));
			FastUtil.RenameCaption(FastTable, "MAXFILES", Global.GetString("Maximum number of event files"));
			FastUtil.RenameCaption(FastTable, "MAXFILESIZE", Global.GetString("Maximum size (in 4K pages) each file"));
			FastUtil.RenameCaption(FastTable, "BUFFERSIZE", Global.GetString("Size of buffers (in 4K pages) for file targets"));
			FastUtil.RenameCaption(FastTable, "IO_MODE", Global.GetString("Mode of file I/O"));
			FastUtil.RenameCaption(FastTable, "WRITE_MODE", Global.GetString("Write mode"));
			FastUtil.RenameCaption(FastTable, "AUTOSTART", Global.GetString("Autostart"));
			FastUtil.RenameCaption(FastTable, "DBPARTITIONNUM", Global.GetString("Number of db partition on which event runs"));
			FastUtil.RenameCaption(FastTable, "MONSCOPE", Global.GetString("Monitoring scope"));
			FastUtil.RenameCaption(FastTable, "EVMON_ACTIVATES", Global.GetString("The number of times event has been activated"));
			FastUtil.RenameCaption(FastTable, "REMARKS", DB2Captions.Comment);
		}

		private void replaceRowValue()
		{
			foreach (FastRow row in FastTable.Rows)
			{
				// Each code array is paired by position with its label array. For example, TYPE
				// 'T' becomes "Table" and IO_MODE 'B' becomes "Blocked". Values are trimmed first
				// because catalog CHAR columns may carry trailing blanks.
				row["TYPE"] = DBUtil.ReplaceColumnValue(row["TYPE"].ToString().TrimEnd(), new string[] { "F", "P", "T", "U" }, new string[] { "File", "Pipe", "Table", "Unformatted event table" });
				row["IO_MODE"] = DBUtil.ReplaceColumnValue(row["IO_MODE"].ToString().TrimEnd(), new string[] { "B", "N" }, new string[] { "Blocked", "Not blocked" });
				row["WRITE_MODE"] = DBUtil.ReplaceColumnValue(row["WRITE_MODE"].ToString().TrimEnd(), new string[] { "A", "R" }, new string[] { "Append", "Replace" });
				row["AUTOSTART"] = DBUtil.ReplaceColumnValue(row["AUTOSTART"].ToString().TrimEnd(), new string[] { "Y", "N" }, new string[] { "Yes", "No" });
				row["MONSCOPE"] = DBUtil.ReplaceColumnValue(row["MONSCOPE"].ToString().TrimEnd(), new string[] { "L", "G", "T" }, new string[] { "Local", "Global", "Per node where tablespace exists" });
			}
		}

		/// <summary>
		/// Specialized to replace row values and set columns captions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void Done(object sender, EventArgs args)
		{
			// Captions and values are rewritten before base.Done, so the base completion works on
			// the renamed and decoded table.
			setColumnCaptions();
			replaceRowValue();
			base.Done(sender, args);
		}

		/// <summary>
		/// Initializes <see cref="EventPropertyTrl"/>
		/// </summary>
		public static void Init()
		{
			sqlEventProperty = new Sql(typeof(EventPropertyTrl), "ShowEventProperty", "Event Property", strEventProperty, "DB2", "8.1");
		}

		/// <summary>
		/// Constructor for the Event Monitor properties TRL
		/// </summary>
		/// <param name="trl">TRL</param>
		/// <param name="conn">Connection</param>
		public EventPropertyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			var parser = new TrlParser(trl);

			Sql = sqlEventProperty;
			Name = Global.GetString("Properties");
			// Binds the monitor name to the single '?' in the WHERE clause, so the query returns
			// at most the row for that monitor.
			Parameters = new object[] { parser.DatabaseObject };
		}

		/// <summary>
		/// Creates ITrl which returns Event properties
		/// </summary>
		/// <param name="uri">Uri (TRL)</param>
		/// <param name="conn">Connection</param>
		/// <param name="description">ITrl description</param>
		/// <returns></returns>
		public static ITrl CreateEventPropertiesTrl(string uri, IConnection conn, string description)
		{
			// Uses the same SQL and parameter but returns a generic list TRL shown through
			// ObjectInfoViewControl. This class's Done is not involved, so the caption and code
			// replacements above are not applied to it.
			var retval = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
			var parser = new TrlParser(uri);

			retval.Sql = sqlEventProperty;
			retval.Name = GlobalString.Properties;
			retval.Parameters = new object[] { parser.DatabaseObject };

			return retval;
		}

		#region ITrlShowExtended Members
		/// <summary>
		/// Implementation of <see cref="ITrlShowExtended"/>
		/// </summary>
		/// <param name="previous"></param>
		/// <returns></returns>
		public override Control Show(Control previous)
		{
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;
			return control;
		}

		Control ITrlShow.Show()
		{
			// The explicit ITrlShow.Show forwards to the override with no previous control.
			return Show(null);
		}
		#endregion

		#region ITrlHelpTopic
		/// <summary>
		/// Implementation of <see cref="ITrlHelpTopic"/>
		/// </summary>
		public string HelpTopic
		{
			get { return "1003"; }
		}

		/// <summary>
		/// Implementation of <see cref="ITrlHelpTopic"/>
		/// </summary>
		public string HelpFile
		{
			get { return "Toad.chm"; }
		}
		#endregion
	}
}
