// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class ToadDataAdapter
    {
        /// <summary>Whether waiting for a background fill keeps the window responsive.</summary>
        public static bool WaitIdle { get; set; } = true;

        /// <summary>Stops a background fill (the command is cancelled).</summary>
        public void Cancel()
        {
            try { if (DbDataAdapter != null && DbDataAdapter.SelectCommand != null) DbDataAdapter.SelectCommand.Cancel(); } catch (System.Exception) { }
        }

        /// <summary>Fills the table on a background thread.</summary>
        public void FillBackground(IFastTable table) { FillBackground((FastTable)table, new CommandResult()); }

        /// <summary>Writes the table's edited rows through the adapter's insert, update and delete commands.</summary>
        public int Update(FastTable table)
        {
            DataTable changes = table.GetChanges(new DefaultFastConversion());
            if (changes == null) return 0;
            var ds = new DataSet();
            ds.Tables.Add(changes);
            return DbDataAdapter.Update(ds);
        }

        public IEnumerable<IFastTable> FillSchema()
        {
            var t = FillSchemaSingle();
            return new IFastTable[] { t };
        }
    }
}
