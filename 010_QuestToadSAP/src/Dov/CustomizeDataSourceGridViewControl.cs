/*
 * Builds the grid's data by running sp_helprotect for one name in every database on the connection
 * and merging all results into a single seven-column table. The connection's current database is
 * switched to each database in turn and put back to the saved one at the end. CreateControl always
 * returns a new control and does not use the trl or oldControl arguments.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Dov
{
    public class CustomizeDataSourceGridViewControl : BaseGridViewControl
    {
		private IContainer components;
        #region Constructors
		
		public CustomizeDataSourceGridViewControl(CreateTrlCallback createTrlCallback) : base()
		{
			InitializeComponent();

			CreateTrlCallback = createTrlCallback;
		}

		#endregion Constructors

        public static BaseGridViewControl CreateControl(ITrl trl, Control oldControl, CreateTrlCallback createTrlCallback)
        {
            return new CustomizeDataSourceGridViewControl(createTrlCallback);
        }

        /// <summary>
        /// The trl passed in must be a SybaseShowTrl, and the name looked up is its InternalTrl's
        /// Name.
        /// </summary>
        protected override object GetDataObject(ITrl trl)
        {
            FastData.FastTable newTable = new FastData.FastTable();
            newTable.Columns.Add("grantor");
            newTable.Columns.Add("grantee");
            newTable.Columns.Add("type");
            newTable.Columns.Add("action");
            newTable.Columns.Add("object");
            newTable.Columns.Add("column");
            newTable.Columns.Add("grantable");

            string value = ((SybaseShowTrl)trl).InternalTrl.Name;


            SAP.Trl.ASE.Database.DatabaseListTrl dbListTrl = new SAP.Trl.ASE.Database.DatabaseListTrl(trl.Connection);

            // The current database is saved here so it can be restored once the loop has switched
            // through all the others.
            string oldSchema = trl.Connection.CurrentSchema(trl.Connection.Db(ConnectionType.Data));

            foreach (SAP.Trl.ASE.Database.DatabaseTrl dbTrl in dbListTrl.GetTrls())
            {
                // An exception for one database is caught here, that database adds no rows, and
                // the loop moves on to the next one.
                try
                {
                    string name = dbTrl.Name;

                    System.Text.StringBuilder stmt = new System.Text.StringBuilder();
                    // sp_helprotect reports on the current database, so the connection is switched
                    // to each database before the statement runs.
                    trl.Connection.ChangeSchema(trl.Connection.Db(ConnectionType.Data), name);

                    // Single quotes in the name are doubled, so O'Neil becomes 'O''Neil'.
                    stmt.AppendLine(string.Format("sp_helprotect @username='{0}'", (value ?? string.Empty).Replace("'", "''")));
                    FastData.FastTable val = new FastData.FastTable();
                    trl.Connection.Adapter(stmt.ToString()).Fill(val);

                    foreach (FastData.FastRow row in val.Rows)
                    {
                        // Row values are added by position, so the order of sp_helprotect's result
                        // columns decides which of the seven columns each value lands in.
                        newTable.AddRow(row.ItemArray);
                    }
                }
                catch
                {
                }
            }

            trl.Connection.ChangeSchema(trl.Connection.Db(ConnectionType.Data), oldSchema);

            return newTable;
        }

		#region Public properties
        #endregion Public properties

        #region Overrided methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		

        #endregion Overrided methods
    }
}
