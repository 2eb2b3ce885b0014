/*
 * Fills a list box with the column names of one table. RetrieveColumns builds a path from the
 * connection's TypeTrl location, schema and table name, gets the column list and adds each entry's
 * name. The list box and its selection mode are exposed for callers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Quest.Toad.Trl;
using Quest.Toad.Db;

using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Doe 
{
    public sealed partial class TableColumnsListControl : Quest.Toad.Controls.BaseUserControl 
    {
		#region Constructor

		/// <summary> 
        /// Constructor
		/// </summary> 
        public TableColumnsListControl() 
        {
            InitializeComponent();
		}
		#endregion

        #region Public Interface

        [Description("List Box Control")]
        public System.Windows.Forms.ListBox ListBoxControl 
        {
            get { return lbTableCols; }
        }

        [Description("Selection Mode")]
        public System.Windows.Forms.SelectionMode SelectionMode 
        {
            get { return lbTableCols.SelectionMode; }
            set { lbTableCols.SelectionMode = value; }
        }

        /// <summary>
        /// Retrieve Table columns for dropdown list box
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="tableName">Table name</param>
        /// <param name="tableSchema">Table owner</param>
        public void RetrieveColumns(Connection conn, string tableName, string tableSchema)
        {
            ITrl typeTrl = conn.TypeTrl;

            string trl = typeTrl.Location + "TABLE";
            // Only the schema has trailing spaces trimmed here; the table name is encoded as
            // given.
            trl = trl + "/" + TrlParser.Encode(tableSchema.TrimEnd()) + "/" + TrlParser.Encode(tableName) + "/COLUMNS";

            var trlList = TableTrl.TableColumnsTrl(trl, conn, null) as BaseSqlTrl;
            // Cleared first, so repeated calls replace the list rather than append to it.
            lbTableCols.Items.Clear();
            // The result is cast through object to ITrlList; each name is trimmed at both ends
            // before it is added.
            foreach (ITrl trl1 in ((ITrlList)(object)trlList).GetTrls())
                lbTableCols.Items.Add(trl1.Name.Trim());

        }
        #endregion
    }
}
