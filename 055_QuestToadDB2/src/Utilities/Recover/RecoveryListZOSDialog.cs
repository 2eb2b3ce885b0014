using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Utilities.Recover
{
    /// <summary>
    /// Lists the image copies and recovery points of the objects (SYSIBM.SYSCOPY) and gives the
    /// chosen one: its data set, file sequence number, volume serial and log RBA.
    /// </summary>
    public class RecoveryListZOSDialog : XtraForm
    {
        private const string CopySql =
            "SELECT DSNAME, FILESEQNO, DSVOLSER, HEX(START_RBA) AS START_RBA, ICTYPE, TIMESTAMP " +
            "FROM SYSIBM.SYSCOPY WHERE DBNAME = ? AND TSNAME = ? ORDER BY TIMESTAMP DESC";

        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        /// <param name="trls">The tablespaces (database and tablespace in their paths).</param>
        /// <param name="imageCopiesOnly">List only full and incremental image copies.</param>
        public RecoveryListZOSDialog(TrlCollection trls, bool imageCopiesOnly)
        {
            Text = "Recovery points";
            Width = 700;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;

            DataTable rows = null;
            foreach (ITrl trl in trls)
            {
                FastTable table = new FastTable();
                trl.Connection.Adapter(ConnectionType.Read, CopySql, trl.Parser.Schema, trl.Parser.DatabaseObject).Fill(table);
                DataTable part = table.ToDataTable();
                if (rows == null) rows = part; else rows.Merge(part);
            }
            if (rows != null && imageCopiesOnly)
            {
                foreach (DataRow row in rows.Select("ICTYPE NOT IN ('F', 'I')"))
                    rows.Rows.Remove(row);
            }
            grid.DataSource = rows;
        }

        private object Selected(string column)
        {
            if (grid.CurrentRow == null || !grid.Columns.Contains(column))
                return null;
            object value = grid.CurrentRow.Cells[column].Value;
            return value == DBNull.Value ? null : value;
        }

        /// <summary>Data set name of the chosen copy.</summary>
        public string Dataset { get { return Convert.ToString(Selected("DSNAME"))?.Trim(); } }

        /// <summary>File sequence number of the chosen copy on its tape.</summary>
        public string SeqNo { get { return Convert.ToString(Selected("FILESEQNO")); } }

        /// <summary>Volume serial(s) of the chosen copy.</summary>
        public string VolSer { get { return Convert.ToString(Selected("DSVOLSER"))?.Trim(); } }

        /// <summary>Log RBA of the chosen recovery point (hex).</summary>
        public string RBA { get { return Convert.ToString(Selected("START_RBA")); } }
    }
}
