/*
 * Supplies the completion handler for the pending DDL list. After the query finishes it finds the
 * result table from the event sender, accepts its changes and replaces OBJTYPE codes with readable
 * names.
 */
using System;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Subsystem
{
	/// <summary>
	/// Pending DDL of the subsystem.
	/// </summary>
    public sealed class SubsystemPendingDDLTrl : Quest.Toad.Trl.BaseSqlTrl
	{
        public SubsystemPendingDDLTrl(string trl, IConnection conn) : base(trl)
		{
		}

        public static void SubsystemPendingDDLQueryDone(object sender, EventArgs e)
		{
			FastTable dt = TrlUtil.GetDataTable(sender);
			// A sender without a table is ignored silently.
			if (dt == null)
				return;

			dt.AcceptChanges();
			DescribeSubsystemPendingDDLColumns(dt);
		}

		public static void DescribeSubsystemPendingDDLColumns(FastTable dt)
		{
            // Maps "I" to "Index" and "S" to "Tablespace"; other codes are left to
            // TranslateColumn.
            TrlUtil.TranslateColumn(dt, "OBJTYPE", new string[,] { { "I", "Index" }, { "S", "Tablespace" } });
		}
	}
}
