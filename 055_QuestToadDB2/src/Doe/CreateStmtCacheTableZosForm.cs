/*
 * Builds a CREATE TABLE script for DSN_STATEMENT_CACHE_TABLE under the schema picked in the schema
 * list. Initialize fills the database list, hooks the refresh event and hides the comment editor.
 * Picking a database reloads the tablespace list through databaseListControl_ObjectChanged.
 * GetScript reads the three list controls, emits SET statements and the column list, and adds more
 * column groups as the connection's major version rises. RefreshTrls clears the cached list
 * sources so a refresh queries them again, and Dispose detaches both handlers.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Doe
{
	public sealed partial class CreateStmtCacheTableZosForm : DB2BaseDoeForm
	{
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		#region Designer controls

		private Quest.Toad.Doe.Base.DoePageControl pageProperties;
		private System.Windows.Forms.Panel pnlTableCreator;
		private System.Windows.Forms.Label lblSchema;

		private SchemaListControl schemaListControl;
		private ObjectListControl tablespaceListControl;
		private ObjectListControl databaseListControl;
		private System.Windows.Forms.Label lblObjectSchema;
		private System.Windows.Forms.Label lblObjectName;
		private DevExpress.XtraEditors.TextEdit edtComment;
		private System.Windows.Forms.Label lblComment;

		#endregion

		/// <summary>
		/// Base columns, always emitted first; only the first entry lacks a leading comma, so every
		/// later entry here and in the version arrays must start with one for the joined list to
		/// stay comma-separated.
		/// </summary>
		readonly String[] v8Cols = {
			"STMT_ID INTEGER NOT NULL ",
			",STMT_TOKEN VARCHAR(240) WITH DEFAULT NULL ",
			",COLLID VARCHAR(128) NOT NULL ",
			",PROGRAM_NAME VARCHAR(128) NOT NULL ",
			",INV_DROPALT CHARACTER(1) NOT NULL ",
			",INV_REVOKE CHARACTER(1) NOT NULL ",
			",INV_LRU CHARACTER(1) NOT NULL ",
			",INV_RUNSTATS CHARACTER(1) NOT NULL ",
			",CACHED_TS TIMESTAMP NOT NULL ",
			",USERS INTEGER NOT NULL ",
			",COPIES INTEGER NOT NULL ",
			",LINES INTEGER NOT NULL ",
			",PRIMAUTH VARCHAR(128) NOT NULL ",
			",CURSQLID VARCHAR(128) NOT NULL ",
			",BIND_QUALIFIER VARCHAR(128) NOT NULL ",
			",BIND_ISO CHARACTER(2) NOT NULL ",
			",BIND_CDATA CHARACTER(1) NOT NULL ",
			",BIND_DYNRL CHARACTER(1) NOT NULL ",
			",BIND_DEGRE CHARACTER(1) NOT NULL ",
			",BIND_SQLRL CHARACTER(1) NOT NULL ",
			",BIND_CHOLD CHARACTER(1) NOT NULL ",
			",STAT_TS TIMESTAMP NOT NULL ",
			",STAT_EXEC INTEGER NOT NULL ",
			",STAT_GPAG INTEGER NOT NULL ",
			",STAT_SYNR INTEGER NOT NULL ",
			",STAT_WRIT INTEGER NOT NULL ",
			",STAT_EROW INTEGER NOT NULL ",
			",STAT_PROW INTEGER NOT NULL ",
			",STAT_SORT INTEGER NOT NULL ",
			",STAT_INDX INTEGER NOT NULL ",
			",STAT_RSCN INTEGER NOT NULL ",
			",STAT_PGRP INTEGER NOT NULL ",
			",STAT_ELAP DOUBLE NOT NULL ",
			",STAT_CPU DOUBLE NOT NULL ",
			",STAT_SUS_SYNIO DOUBLE NOT NULL ",
			",STAT_SUS_LOCK DOUBLE NOT NULL ",
			",STAT_SUS_SWIT DOUBLE NOT NULL ",
			",STAT_SUS_GLCK DOUBLE NOT NULL ",
			",STAT_SUS_OTHR DOUBLE NOT NULL ",
			",STAT_SUS_OTHW DOUBLE NOT NULL ",
			",STAT_RIDLIMT INTEGER NOT NULL ",
			",STAT_RIDSTOR INTEGER NOT NULL ",
			",EXPLAIN_TS TIMESTAMP NOT NULL ",
			",SCHEMA VARCHAR(128) NOT NULL ",
			",STMT_TEXT CLOB(2M) NOT NULL ",
			",STMT_ROWID ROWID NOT NULL GENERATED ALWAYS "
			};

		/// <summary>
		/// Appended only when the connection's major version is 9 or higher, right after v8Cols.
		/// </summary>
		readonly String[] v9Cols = {
			",BIND_RO_TYPE CHARACTER(1) NOT NULL WITH DEFAULT ",
			",BIND_RA_TOT INTEGER NOT NULL WITH DEFAULT "
		};

		/// <summary>
		/// Appended when the major version is 10 or higher; each column has a default.
		/// </summary>
		readonly String[] v10Cols = {
			",GROUP_MEMBER VARCHAR(24) NOT NULL WITH DEFAULT ",
			",STAT_EXECB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_GPAGB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_SYNRB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_WRITB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_EROWB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_PROWB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_SORTB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_INDXB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_RSCNB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_PGRPB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_RIDLIMTB BIGINT NOT NULL WITH DEFAULT ",
			",STAT_RIDSTORB BIGINT NOT NULL WITH DEFAULT ",
			",LITERAL_REPL CHAR(1) NOT NULL WITH DEFAULT ",
			",STAT_SUS_LATCH FLOAT NOT NULL WITH DEFAULT ",
			",STAT_SUS_PLATCH FLOAT NOT NULL WITH DEFAULT ",
			",STAT_SUS_DRAIN FLOAT NOT NULL WITH DEFAULT ",
			",STAT_SUS_CLAIM FLOAT NOT NULL WITH DEFAULT ",
			",STAT_SUS_LOG FLOAT NOT NULL WITH DEFAULT "
		};

		/// <summary>
		/// Tabs separate the tokens in these entries; SQL treats them as ordinary whitespace, so
		/// the output is equivalent to the space-separated arrays.
		/// </summary>
		readonly String[] v11Cols = {
			",EXPANSION_REASON\tCHARACTER(2) FOR MIXED DATA\tNOT NULL\tWITH DEFAULT ",
			",ACCELERATED\tCHARACTER(10) FOR MIXED DATA\tNOT NULL\tDEFAULT 'NO' ",
			",STAT_ACC_ELAP\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_ACC_CPU\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_ACC_ROW\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_ACC_BYTE\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_ACC_1ROW\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_ACC_DB2\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_ACC_EXEC\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_ACC_WAIT\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",ACCEL_OFFLOAD_ELIGIBLE\tCHARACTER(1) FOR MIXED DATA\tNOT NULL\tDEFAULT 'N' ",
			",ACCELERATOR_NAME\tVARCHAR(128) FOR MIXED DATA\tWITH DEFAULT NULL "
		};

		/// <summary>
		/// Appended only when the major version is 12 or higher, and always last.
		/// </summary>
		readonly String[] v12Cols = {
			",PER_STMT_ID\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STBLGRP\tVARCHAR(128) FOR MIXED DATA\tNOT NULL\tWITH DEFAULT ",
			",QUERY_HASH\tCHARACTER(16) FOR BIT DATA\tNOT NULL\tWITH DEFAULT ",
			",QUERY_HASH_VERSION\tINTEGER\tNOT NULL\tDEFAULT -1 ",
			",STABILIZED\tCHARACTER(1) FOR MIXED DATA\tNOT NULL\tWITH DEFAULT ",
			",APPLCOMPAT\tVARCHAR(10) FOR MIXED DATA\tNOT NULL\tWITH DEFAULT ",
			",CNO\tBIGINT\tNOT NULL\tWITH DEFAULT ",
			",STAT_SUS_CHILDLLOCK\tDOUBLE\tNOT NULL\tWITH DEFAULT ",
			",STAT_SUS_OTHERLLOCK\tDOUBLE\tNOT NULL\tWITH DEFAULT ",
			",STAT_SUS_PAGESETPLOCK\tDOUBLE\tNOT NULL\tWITH DEFAULT ",
			",STAT_SUS_PAGEPLOCK\tDOUBLE\tNOT NULL\tWITH DEFAULT ",
			",STAT_SUS_OTHERPLOCK\tDOUBLE\tNOT NULL\tWITH DEFAULT ",
			",STAT_SUS_PIPE\tDOUBLE\tNOT NULL\tWITH DEFAULT ",
			",STAT_SUS_PQSYNC\tDOUBLE\tNOT NULL\tWITH DEFAULT "
		};

		/// <summary>
		/// The help file and topic are set after InitializeComponent because the designer code
		/// assigns empty values to pageProperties, and these assignments must override them.
		/// </summary>
		public CreateStmtCacheTableZosForm()
		{
			InitializeComponent();
			helpTopicProvider.SetHelpFile(pageProperties, "TS90.chm");
			helpTopicProvider.SetHelpTopic(pageProperties, "0");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Detaches the handler wired in the designer code and the one subscribed in
				// Initialize.
				databaseListControl.ObjectChanged -= databaseListControl_ObjectChanged;
				RefreshClicked -= RefreshTrls;
			}
			base.Dispose(disposing);
		}

		#region Initializers

		protected override void Initialize()
		{
			base.Initialize();

			// The cast assumes the connection is a DB2ToadConnection; any other type throws
			// InvalidCastException here.
			schemaListControl.SchemaName = ((DB2ToadConnection)Connection).DefaultSchemaForDOE;

			ITrl trl = Connection.TypeTrl;
			string sql = trl.Location + "DATABASE/QUEST_SCHEMA_PLACE_HOLDER";
			DBListTrl dbListTrl = new DBListTrl(sql, Connection);
			// Clears any cached result so the database list is queried fresh when the form opens.
			dbListTrl.InvalidateCache();
			databaseListControl.LoadData(Connection, dbListTrl);

			// Subscribed here rather than in the constructor, and removed again in Dispose.
			RefreshClicked += RefreshTrls;
			IsCreate = true;

			// The comment editor stays hidden, and GetScript never reads its text.
			lblComment.Visible = false;
			edtComment.Visible = false;
		}

		/// <summary>
		/// Example: on a version 10 connection with schema S, database D and no tablespace, the
		/// script sets the schema and SQLID to S and creates S.DSN_STATEMENT_CACHE_TABLE with the
		/// v8, v9 and v10 columns, ending with "IN DATABASE D" and "CCSID UNICODE".
		/// </summary>
		public override ScriptInfo GetScript()
		{
			ScriptInfo si = new ScriptInfo();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			TrlParser tp = new TrlParser(Connection.TypeTrl);
			tp.Type = "TABLE";
			// The parser is filled before validation because the notification below uses its Trl
			// even when the schema is missing.
			tp.Schema = TrlUtil.RealObjectName(schemaListControl.GetSchemaForCreateStatement());
			tp.DatabaseObject = TrlUtil.RealObjectName("DSN_STATEMENT_CACHE_TABLE");

			// With a blank creator, only the error is recorded, and the notification further down
			// is added with empty script text.
			if (IsNullOrWhiteSpace(schemaListControl.SchemaName))
			{
				si.Errors.Add(new ScriptError(
					Global.GetString("Missing Table Creator"),
					Global.GetString("Please select table creator"),
					pageProperties,
					schemaListControl,
					null));
			}
			else
			{
				// Each statement ends with the configured terminator followed by two blank-line
				// breaks.
				String statementTerm = DB2Settings.Instance.StatementTerminator + Environment.NewLine + Environment.NewLine;

				sb.Append("SET CURRENT SCHEMA = " + schemaListControl.SchemaName + statementTerm);
				sb.Append("SET CURRENT SQLID = '" + schemaListControl.SchemaName + "'" + statementTerm);

				sb.Append("CREATE TABLE " + schemaListControl.SchemaName +".DSN_STATEMENT_CACHE_TABLE ( " + Environment.NewLine);
				foreach(String col in v8Cols) {
					sb.Append(col);
					sb.Append(Environment.NewLine);
				}
				// The version checks are cumulative; for example, major version 11 adds the v9,
				// v10 and v11 groups but skips v12.
				if (Connection.Version.Major >= 9)
				{
					foreach(String col in v9Cols) {
						sb.Append(col);
						sb.Append(Environment.NewLine);
					}
				}
				if (Connection.Version.Major >= 10)
				{
					foreach(String col in v10Cols) {
						sb.Append(col);
						sb.Append(Environment.NewLine);
					}
				}
				if (Connection.Version.Major >= 11)
				{
					foreach(String col in v11Cols) {
						sb.Append(col);
						sb.Append(Environment.NewLine);
					}
				}
				if (Connection.Version.Major >= 12)
				{
					foreach(String col in v12Cols) {
						sb.Append(col);
						sb.Append(Environment.NewLine);
					}
				}
				sb.Append(")" + Environment.NewLine);
				
				// Database and tablespace give "IN db.ts" with no CCSID clause. A database alone
				// gives "IN DATABASE db" plus CCSID UNICODE, and neither gives only CCSID UNICODE.
				// Tablespace text is ignored when no database is chosen.
				if (!String.IsNullOrEmpty(databaseListControl.ComboBoxControl.Text))
				{
					if (!String.IsNullOrEmpty(tablespaceListControl.ComboBoxControl.Text))
					{
						sb.Append(" IN " + databaseListControl.ComboBoxControl.Text + "." + tablespaceListControl.ComboBoxControl.Text + Environment.NewLine);
					}
					else
					{
						sb.Append(" IN DATABASE " + databaseListControl.ComboBoxControl.Text + Environment.NewLine);
						sb.Append(" CCSID UNICODE" + Environment.NewLine);
					}
				}
				else
				{
					sb.Append(" CCSID UNICODE" + Environment.NewLine);
				}
				
				// Terminates the CREATE TABLE statement.
				sb.Append(statementTerm);
			}

			// Built outside the else branch, so every call returns exactly one notification, with
			// script text or empty.
			NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.None, new TableTrl(tp.Trl, Connection));

			notificationInfo.Append(sb.ToString());
			si.NotificationInfo.Add(notificationInfo);

			return si;
		}

		#endregion

		/// <summary>
		/// Clears the tablespace text before reloading so a tablespace from the previous database
		/// is not kept. A non-empty database loads only the explicit tablespaces in that database,
		/// and an empty one loads the general tablespace list.
		/// </summary>
		private void databaseListControl_ObjectChanged(object sender, EventArgs e)
		{
			ITrl trl = Connection.TypeTrl;
			string sql;
			
			if (!String.IsNullOrEmpty(databaseListControl.ComboBoxControl.Text))
			{
				sql = trl.Location + "DBEXPLICITTABLESPACELIST" + "/" + databaseListControl.ComboBoxControl.Text;
				TablespaceDBListSQLTrl tablespaceDbListTrl = new TablespaceDBListSQLTrl(sql, Connection);
				tablespaceListControl.ComboBoxControl.Text = "";
				tablespaceListControl.LoadData(Connection, tablespaceDbListTrl);
			}
			else
			{
				sql = trl.Location + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER";
				TablespaceListSQLTrl tablespaceListTrl = new TablespaceListSQLTrl(sql, Connection);
				tablespaceListControl.ComboBoxControl.Text = "";
				tablespaceListControl.LoadData(Connection, tablespaceListTrl);
			}
		}

		/// <summary>
		/// Each list source is invalidated only when it is non-null and implements ITrlCache; any
		/// other source is left as is.
		/// </summary>
		private void RefreshTrls(object sender, EventArgs args)
		{
			ITrlCache t;
			ITrl trl;

			trl = schemaListControl.SchemaListTrl;
			if (trl != null)
			{
				if ((t = trl as ITrlCache) != null)
					t.InvalidateCache();
			}

			trl = tablespaceListControl.ListTrl;
			if (trl != null)
			{
				if ((t = trl as ITrlCache) != null)
					t.InvalidateCache();
			}

			trl = databaseListControl.ListTrl;
			if (trl != null)
			{
				if ((t = trl as ITrlCache) != null)
					t.InvalidateCache();
			}
		}
	}
}
