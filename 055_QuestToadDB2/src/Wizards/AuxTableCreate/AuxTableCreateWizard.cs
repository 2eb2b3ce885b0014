/*
 * Runs a multi-page wizard that builds and executes the DDL for a DB2 for z/OS auxiliary table
 * bound to one LOB column, and optionally one partition, of a base table, together with an
 * optional new LOB tablespace and index. The pages run in a fixed order: pick base table, column
 * and partition; script a new LOB tablespace in a child editor or pick an existing empty one; name
 * the auxiliary table; optionally script an index; then review and run the combined script. Each
 * page's CloseFromNext handler validates its inputs and keeps the user on that page by setting
 * e.Page back to it. Scripts returned by the child editors pass through RewriteScript into
 * read-only memo boxes. pageScript_ShowFromNext joins them around the scripter's auxiliary table
 * DDL in the editor, and Execute runs that text in one transaction and then raises create
 * notifications from the three ScriptInfo fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using Quest.Toad.ActionManagement;
using Quest.Toad.ClipboardRing;
using Quest.Toad.Controls;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.Db;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.Index;
using Quest.Toad.DB2.Doe.TablespaceZOS;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.AuxTable;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Components;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Help;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using NODEId = DorleRia.Schema.Common.PlInterfaces.NodeId;
using Quest.Toad.Parser;
using SqlDocument = Quest.Toad.Gui.SqlDocument;


namespace Quest.Toad.DB2.Wizards.AuxTableCreate {
	
	public sealed class AuxTableCreateWizard : Quest.Toad.Gui.BaseDialogForm, IConnectionEventSink {
		private IConnection connection;
		/// <summary>
		/// Name of the LOB tablespace the auxiliary table will live in; set either from the child
		/// tablespace editor or from the existing-tablespace list, and cleared whenever the
		/// tablespace choice changes.
		/// </summary>
		private string TSName = String.Empty;

		/// <summary>
		/// Creator and name of the new auxiliary table, captured when leaving the table name page
		/// and used to build the AuxTableTrl for the index editor and for the create notification.
		/// </summary>
		private string AuxTableCreator = String.Empty;
		private string AuxTableName = String.Empty;

		/// <summary>
		/// True when the wizard was opened on a table selected elsewhere; the base schema and table
		/// controls are then locked on load.
		/// </summary>
		private bool inContext;

		private TableTrl baseTable;

		private string baseTableSpace;
		private string baseDBName;
		private bool showWelcome = true;

		private string defaultSchema;

		/// <summary>
		/// Notification data for the auxiliary table itself, built after the scripter returns DDL;
		/// AuxTSInfo and AuxIndexInfo come from the child editors, and any of the three may be
		/// null.
		/// </summary>
		private ScriptInfo AuxTableInfo;

		/// <summary>
		/// List sources backing the column, partition and existing-tablespace pickers; kept so
		/// their caches can be invalidated after a create or a step back.
		/// </summary>
		private AuxTableColListTrl columnListTrl;
		private AuxTablePartListTrl partitionListTrl;
		private AuxTableTSListTrl TSListTrl;

		/// <summary>
		/// Child editor forms are created on first use and then reused across visits to their page;
		/// they are disposed in the FormClosed handler.
		/// </summary>
		private zosTablespaceEditorForm AuxTSForm;
		private ScriptInfo AuxTSInfo;

		private IndexEditorFormZos AuxIndexForm;
		private ScriptInfo AuxIndexInfo;

		/// <summary>
		/// Row counts of the last loaded column and partition lists; pageComplete uses them to
		/// decide whether stepping back has anything left to choose.
		/// </summary>
		private int currColumnCount;
		private int currPartitionCount;

		#region "Properties"
		[Browsable(false)]
		public IConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		[Browsable(false)]
		public bool AuxWizardUseDefaultIcon
		{
			get { return base.UseDefaultIcon; }
			set { base.UseDefaultIcon = value; }
		} //UseDefaultIcon

		// prefer schema from context tableTrl, otherwise use "LastSchema".
		[Browsable(false)]
		public string DefaultSchema
		{
			// Falls back in three steps: an explicitly set schema, then the DB2 connection's
			// DefaultSchemaForDOE, then the connection's LastSchema for other connection types.
			get
			{
				if (defaultSchema != null)
					return defaultSchema;
				else if (connection is DB2ToadConnection)
					return ((DB2ToadConnection) connection).DefaultSchemaForDOE;
				else
					return connection.LastSchema;
			}     // get
			set { defaultSchema = value; }
		} // public string DefaultSchema

		[Browsable(false)]
		public string BaseDBName
		{
			get { return baseDBName; }
			set { baseDBName = value; }
		}

		[Browsable(false)]
		public string BaseTableSpace
		{
			get { return baseTableSpace; }
			set { baseTableSpace = value; }
		}

		[Browsable(false)]
		public bool InContext
		{
			get { return inContext; }
			set
			{
				// Turning context mode on is ignored unless a base table is already set, so
				// InContext can never be true with a null baseTable through this setter.
				if ((value && baseTable != null) || (value == false)) {
					inContext = value;
				}
			} //set
		} // public bool InContext

		[Browsable(false)]
		public TableTrl BaseTable
		{
			get { return baseTable; }
			set
			{
				if (value != baseTable) {
					baseTable = value;
				}
			} //set
		} // public TableTrl BaseTable
		#endregion

		#region "Support Methods"
		/// <summary>
		/// This static method implements the entry point/logic for the AuxTableCreate action
		/// </summary>
		public static void Create(object sender, ItemClickEventArgs e) {
			// Builds the wizard for a toolbar or menu action; it returns quietly when the clicked
			// item has no UI action entry or the action has no context object.
			UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);
			if (uiActionEntry == null) return; // guard

			ITrl trl = UIActionEntry.GetContextTrl(uiActionEntry);

			if (trl != null) {
				ActionEntry actionEntry = uiActionEntry.InvocationPoint.Action;

				// Create a new AuxTableCreateWizard.  constructor is parameterless
				ConstructorInfo constructorInfo = actionEntry.Invoker.ActionType.GetConstructor(Type.EmptyTypes);
				// The wizard is created through the action type's parameterless constructor, so
				// the registered action type must expose one.
				AuxTableCreateWizard auxWizard = (AuxTableCreateWizard) constructorInfo.Invoke(new object[] { });

				Image icon = actionEntry.Glyph;
				if (icon != null) {
					Bitmap bmp = new Bitmap(icon);
					// The action's glyph is copied to a bitmap and turned into the form icon;
					// without a glyph the base form's default icon stays.
					auxWizard.Icon = Icon.FromHandle(bmp.GetHicon());
					auxWizard.UseDefaultIcon = false;
				}

				//Set schema and table form context
				auxWizard.connection = trl.Connection;
				ITrl[] contextTrlArray = uiActionEntry.UIInvocationPoint.GetDataTrls();
				// Only the first selected object counts, and only when it is a table; it then
				// supplies the default schema and base table and switches on context mode.
				if (contextTrlArray != null
				    && contextTrlArray.Length > 0
				    && contextTrlArray[0] is TableTrl) {
					auxWizard.defaultSchema = contextTrlArray[0].Parser.Schema;
					auxWizard.baseTable = (TableTrl) contextTrlArray[0];
					auxWizard.inContext = true;
				}	//if
				auxWizard.Show();
			} //if
		} //Create

		/// <summary>
		/// Strips transaction noise from a generated script while keeping its object DDL. Chunks
		/// are copied up to and including the first one that starts CREATE LOB TABLESPACE, CREATE
		/// AUXILIARY or CREATE UNIQUE INDEX; after that, chunks starting SET or COMMIT are dropped.
		/// For chunks "SET CURRENT SQLID", "CREATE LOB TABLESPACE X", "COMMIT", "CREATE AUXILIARY
		/// TABLE Y" the result keeps the SET and both CREATEs but not the COMMIT, each followed by
		/// the terminator.
		/// </summary>
		private String RewriteScript(String script) {
			String result = String.Empty;
			String chunkText;
			String terminator;
			bool auxPresent;

			// Each kept chunk is followed by the connection's statement terminator and a blank
			// line, so the concatenated pieces stay separate statements in the editor.
			terminator = Connection.StatementTerminator + Environment.NewLine + Environment.NewLine;
			auxPresent = false;
			if ((string.IsNullOrEmpty(script) == false)) {
				try {
					// Any parser failure, including a connection that is not a DB2 connection,
					// ends the loop and returns whatever text was collected before it.
					IParser parser = ((DB2ToadConnection) connection).Parser;
					foreach (IParserChunk chunk in parser.Chunks(script)) {
						// TrimStart with an empty character array trims leading whitespace, so the
						// StartsWith tests see the first keyword.
						chunkText = chunk.Text.TrimStart(new char[] { });
						if (auxPresent) {
							if ((chunkText.StartsWith("SET") == false)
							     && (chunkText.StartsWith("COMMIT") == false)) {
								result = result + chunkText + terminator;
							} // if
						} else {
							if ((chunkText.StartsWith("CREATE LOB TABLESPACE") == true)
							     || (chunkText.StartsWith("CREATE AUXILIARY") == true)
							     || (chunkText.StartsWith("CREATE UNIQUE INDEX") == true)) {
								auxPresent = true;
							} //if
							result = result + chunkText + terminator;
						} //if
						chunk.Dispose();
					} //foreach
				} catch {
				}                      //try
			} //if
			return result;
		} //RewriteScript

		/// <summary>
		/// Runs the editor text as one transaction with autocommit off. Any command error is
		/// rethrown after a rollback; on success the transaction is committed, the three create
		/// notifications are sent, a confirmation is shown and the column and partition caches are
		/// cleared so a new run sees current data. Returns false when the script produced no
		/// commands.
		/// </summary>
		private bool Execute() {
			using (new Busy()) {
				bool scriptExecuted = false;
				IConnection connection = this.Connection;
				ScriptEngine engine = new ScriptEngine(connection, connection.Db(ConnectionType.PERMANENT));
				engine.AutoCommit = AutoCommitEnum.OFF;
				try {
					if (engine.DbConnection != null)	{
						// Commits any pending work on the permanent connection first so the script
						// starts in a fresh transaction that the later rollback cannot reach past.
						engine.Connection.CommitConnection(engine.DbConnection);
					} //if
					foreach (CommandResult cresult in engine.ExecuteScript(editor.Editor.Document.Text)) {
						// The first failing command stops the loop and is rethrown, which sends
						// control to the rollback in the catch below.
						if (cresult.Exception != null)
							throw cresult.Exception;
						scriptExecuted = true;
					} //foreach
					if (scriptExecuted) {
						try	{
							connection.CommitConnection(engine.DbConnection);
						} finally {
							connection.Release(engine.DbConnection);
						} //try
						// Notifications go out in tablespace, table, index order, matching the
						// order the objects appear in the script.
						NotifyCreate(this.AuxTSInfo);
						NotifyCreate(this.AuxTableInfo);
						NotifyCreate(this.AuxIndexInfo);
					} //if
				} catch {
					try	{
						connection.RollbackConnection(engine.DbConnection);
					} finally {
						connection.Release(engine.DbConnection);
					} //try
					// The original exception is rethrown after rollback and release, so the caller
					// sees the failure and the wizard stays on the script page.
					throw;
				} //try
				if (scriptExecuted) {
					ConfirmationForm.Show(
					                      Confirmations.AuxTableCreateSuccess, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Auxiliary table successfully created")
					                     );
					// The base table's LOB columns and partitions change once an auxiliary table
					// exists, so both list caches are dropped.
					columnListTrl.InvalidateCache();
					partitionListTrl.InvalidateCache();
					return true;
				} // if
				return false;
			} //using
		} // private void Execute()

		/// <summary>
		/// Sends one DBObjectAlert per NotificationInfo; a null ScriptInfo, which happens when a
		/// step was skipped, sends nothing.
		/// </summary>
		private void NotifyCreate(ScriptInfo scriptInfo) {
			if (scriptInfo == null) {
				return;
			}	//if
			foreach (NotificationInfo ni in scriptInfo.NotificationInfo) {
				string createStatement = ni.CreateStatement;
				if (createStatement != null) {
					// When the object can describe its own source, that recreate text replaces the
					// captured CREATE statement, but only if a statement was captured at all.
					ITrlSource src = ni.Trl as ITrlSource;
					if (src != null) {
						createStatement = src.RecreateSource;
					}
				}

				NotificationManager.DBObjectAlert(this, ni.Trl, ni.Activity, createStatement, ni.AlterStatement, ni.Data);
			}
		}
		#endregion

		#region "Overrides"

		public AuxTableCreateWizard() {
			InitializeComponent();

			//Setup Toolbars
			btnSave.ImageIndex = 6;
			btnSave.Hint = Global.GetString("Save script to file");
			btnToClipboard.ImageIndex = 1;
			btnToClipboard.Hint = Global.GetString("Copy script to clipboard");
			btnToEditor.ImageIndex = 278;
			btnToEditor.Hint = Global.GetString("Open script in editor");
			btnAppendEditor.ImageIndex = 453;
			btnAppendEditor.Hint = Global.GetString("Append script to editor");
			barManager.Images = Global.ImageList;
			// Subscribes this form to connection and object notifications; Dispose removes the
			// subscription.
			NotificationManager.AddSubscriber(this);
		} //constructor

		/// <summary>
		/// Sets the starting state of every page: partition picker, tablespace and index editors
		/// hidden or disabled until a radio choice is made, and both schema pickers filled with
		/// DefaultSchema.
		/// </summary>
		private void AuxTableCreateWizard_Load(object sender, EventArgs e) {

			// Initialize form
			errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			//Default partition to disabled
			partitionList.Enabled = false;
			//Disable the auxiliary tablespace editor settings
			grpTSName.Visible = false;
			AuxTSEdit.Visible = false;
			btnAuxTSEdit.Enabled = false;

			// disable the auxiliary index editor settings
			AuxIndexEdit.Visible = false;
			btnAuxIndexEdit.Enabled = false;

			// Initialize base table schema and table controls
			baseTableSchemaControl.Connection = this.connection;
			// The SchemaChanged handler is detached while the text is set and then called once by
			// hand, so the table list loads exactly once before the handler is reattached.
			baseTableSchemaControl.SchemaChanged -= baseTableSchemaControl_SchemaChanged;

			baseTableSchemaControl.SchemaControl.Text = this.DefaultSchema;
			baseTableSchemaControl.SchemaControl.IsPreExistedSelect = true;
			baseTableSchemaControl.ShowSystemSchemas = false;
			baseTableSchemaControl_SchemaChanged(null, null);
			baseTableSchemaControl.SchemaChanged += baseTableSchemaControl_SchemaChanged;

			// In context mode the table name is filled in and its change handler is run directly
			// to load columns, then both base controls are disabled so the user cannot pick
			// another table.
			if (inContext) {
				baseTableSchemaControl.Enabled = false;
				baseTableNameControl.ObjectChanged -= baseTableNameControl_TableChanged;
				baseTableNameControl.ComboBoxControl.Text = baseTable.Parser.DatabaseObject;
				baseTableNameControl.ComboBoxControl.IsPreExistedSelect = true;
				baseTableNameControl_TableChanged(null, null);
				baseTableNameControl.ObjectChanged += baseTableNameControl_TableChanged;
				baseTableNameControl.Enabled = false;
			} else {
				//Disable column and partition controls until we have a table
				columnList.Enabled = false;
			} //if

			// Until this is an actual combobox make it behave like one
			((RepositoryItemButtonEdit)((ComboBoxEdit) baseTableNameControl.ComboBoxControl).Properties).TextEditStyle = TextEditStyles.HideTextEditor;

			// Initialize auxiliary table schema and table controls
			AuxTableSchemaControl.Connection = this.connection;

			AuxTableSchemaControl.SchemaControl.Text = DefaultSchema;
			AuxTableSchemaControl.SchemaControl.IsPreExistedSelect = true;
			AuxTableSchemaControl.ShowSystemSchemas = false;

			// Add Help to individual wizard pages
			this.helpTopicProvider.SetHelpFile(pageWelcome, "TS90.chm");
			this.helpTopicProvider.SetHelpTopic(pageWelcome, AuxTableCreateWizard.AuxWizardHelp);
			this.helpTopicProvider.SetHelpFile(pageBaseColumn, "TS90.chm");
			this.helpTopicProvider.SetHelpTopic(pageBaseColumn, AuxTableCreateWizard.AuxWizardHelp);
			this.helpTopicProvider.SetHelpFile(pageAuxTS, "TS90.chm");
			this.helpTopicProvider.SetHelpTopic(pageAuxTS, AuxTableCreateWizard.AuxWizardHelp);
			this.helpTopicProvider.SetHelpFile(pageAuxTableName, "TS90.chm");
			this.helpTopicProvider.SetHelpTopic(pageAuxTableName, AuxTableCreateWizard.AuxWizardHelp);
			this.helpTopicProvider.SetHelpFile(pageAuxIndex, "TS90.chm");
			this.helpTopicProvider.SetHelpTopic(pageAuxIndex, AuxTableCreateWizard.AuxWizardHelp);
			this.helpTopicProvider.SetHelpFile(pageScript, "TS90.chm");
			this.helpTopicProvider.SetHelpTopic(pageScript, AuxTableCreateWizard.AuxWizardHelp);
			this.helpTopicProvider.SetHelpFile(pageComplete, "TS90.chm");
			this.helpTopicProvider.SetHelpTopic(pageComplete, AuxTableCreateWizard.AuxWizardHelp);
			// End adding help

			pageWelcome.ShowHelp += pageChooseAction_ShowHelp;
			pageBaseColumn.ShowHelp += pageChooseAction_ShowHelp;
			pageAuxTS.ShowHelp += pageChooseAction_ShowHelp;
			pageAuxIndex.ShowHelp += pageChooseAction_ShowHelp;
			pageScript.ShowHelp += pageChooseAction_ShowHelp;
			pageComplete.ShowHelp += pageChooseAction_ShowHelp;

			//Begin to show the wizard pages
			if (showWelcome == false) {
				// When the welcome page was opted out, the wizard opens on the base table page
				// instead.
				wizard.StartPageIndex = 1;
			} // if

		} //AuxTableCreateWizard_Load

		/// <summary>
		/// Shows the help topic stored for the wizard's current page. The InternalHelp setting is
		/// switched off for the call and restored afterwards, and the file-specific overload is
		/// used only when a help file is stored.
		/// </summary>
		private void pageChooseAction_ShowHelp(object sender, EventArgs e) {
			Wizard wiz = sender as Wizard;
			if (wiz != null) {
				string topic = this.helpTopicProvider.GetHelpTopic(wiz.Page);
				string file = this.helpTopicProvider.GetHelpFile(wiz.Page);

				if (topic != null && topic.Length > 0) {
					bool wasinternal = false;
					if (Global.Settings.InternalHelp) {
						wasinternal = true;
						Global.Settings.InternalHelp = false;
					}
					if (file != null && file.Length > 0) {
						HelpSystem.ShowTopic(topic, file, true);
					} else {
						HelpSystem.ShowTopic(topic, true);
					}
					if (wasinternal) {
						Global.Settings.InternalHelp = true;
					}
				}
			}
		}

		/// <summary>
		/// F1 on the form is routed to the same page help and marked handled so it is not shown
		/// twice.
		/// </summary>
		protected override void OnHelpRequested(HelpEventArgs hevent) {
			if (true != hevent.Handled) {
				pageChooseAction_ShowHelp(this.wizard, hevent);
				hevent.Handled = true;
			}
		}
		//End add help

		private void baseTableSchemaControl_SchemaChanged(object sender, EventArgs e) {
			// Changing the schema always clears the chosen table; with an empty or unresolved
			// schema the table list is loaded with a null source, which leaves it empty.
			baseTableNameControl.ComboBoxControl.Text = String.Empty;
			TableListTrl listTrl = null;
			if ((string.IsNullOrEmpty(baseTableSchemaControl.SchemaControl.Text) == false)) {
				string schemaName = baseTableSchemaControl.SchemaName;
				if (string.IsNullOrEmpty(schemaName) == false) {
					listTrl = new TableListTrl(connection.TypeTrl.Location + "TABLE/" + TrlParser.Encode(schemaName), connection);
					// The chosen schema also becomes DefaultSchema, which later builds the base
					// table and column locations.
					DefaultSchema = schemaName;
				} //if
			} // if
			baseTableNameControl.LoadData(connection, listTrl);
		} //baseTableSchemaControl_SchemaChanged

		/// <summary>
		/// Loads everything that depends on the chosen base table. Column and partition choices and
		/// counts are reset first, then the table's properties are read for its tablespace and
		/// database, and its LOB columns are listed; any missing piece shows a message and stops.
		/// </summary>
		private void baseTableNameControl_TableChanged(object sender, EventArgs e) {
			string lastError = null;
			string baseTS = String.Empty;
			string baseDB = "DSNDB04";

			columnList.ComboBoxControl.Text = String.Empty;
			partitionList.ComboBoxControl.Text = String.Empty;
			partitionList.Enabled = false;
			currColumnCount = 0;
			currPartitionCount = 0;

			// base table name is null or empty, this indicates schema has no tables.
			string objectName = this.objectName(baseTableNameControl);
			// An empty table name means the schema had no tables, so the column list is emptied
			// and disabled.
			if (string.IsNullOrEmpty(objectName)) {
				columnListTrl = null;
				columnList.LoadData(connection, null);
				columnList.ComboBoxControl.Text = String.Empty;
				columnList.Enabled = false;
				return;
			} //if

			baseTable = new TableTrl(connection.TypeTrl.Location + "TABLE/" + TrlParser.Encode(DefaultSchema) + "/" + TrlParser.Encode(objectName), connection);

			ShowTrl propertiesTrl = TableTrl.TablePropertiesTrl(((BaseTrl) baseTable).Location + "/PROPERTIES", connection, string.Format(DB2.Common.GlobalString.Tables + " {0}.{1}", DefaultSchema, objectName)) as ShowTrl;
			FastData.FastTable properties;
			int TSColIndex = -1;
			int DBColIndex = -1;

			// Tablespace and database are read from the first properties row's TSNAME and DBNAME
			// columns; a missing column, no rows or an empty value sets an error message instead.
			if (propertiesTrl != null && (properties = ((BaseSqlTrl) propertiesTrl).FastTable) != null && properties.Rows.Count > 0 && (TSColIndex = properties.Columns.IndexOf("TSNAME")) >= 0 && !string.IsNullOrEmpty(baseTS = properties.Rows[0][TSColIndex].ToString())) {
				if ((DBColIndex = properties.Columns.IndexOf("DBNAME")) < 0 || string.IsNullOrEmpty(baseDB = properties.Rows[0][DBColIndex].ToString())) {
					lastError = Global.GetString("Unable to determine base table database");
				}
			} else {
				lastError = Global.GetString("Unable to determine base table tablespace");
			} // if

			if (!string.IsNullOrEmpty(lastError)) {
				ConfirmationForm.Show(Confirmations.InformationMessage, ConfirmationButtons.OK, Global.ApplicationTitle, lastError);
				return;
			}

			// The base database is needed later to list existing LOB tablespaces and to place the
			// new auxiliary table.
			BaseTableSpace = baseTS;
			BaseDBName = baseDB;
			string tableColTrl = connection.TypeTrl.Location + "TABLE/" + TrlParser.Encode(DefaultSchema) + "/" + TrlParser.Encode(objectName) + "/AUXLOBCOLUMN";
			columnListTrl = new AuxTableColListTrl(tableColTrl, baseTS, connection);
			columnList.LoadData(connection, columnListTrl);
			if ((currColumnCount = columnListTrl.FastTable.Rows.Count) > 0) {
				if (!string.IsNullOrEmpty(errorProvider.GetError(baseTableNameControl)))
					checkBaseErrors();	// clear out errors that I just fixed!
				columnList.Enabled = true;

				//If only 1 column automatically select it and move to next situation
				if (currColumnCount == 1) {
					columnList.ComboBoxControl.Text = columnListTrl.FastTable.Rows[0]["NAME"].ToString();
					columnList.ComboBoxControl.IsPreExistedSelect = true;
				} // if
			} else {
				// No eligible column leaves the column list loaded but empty, so the page cannot
				// pass checkBaseErrors.
				lastError = Global.GetString("No unsupported LOB columns exist for {0}.{1}", new [] { baseTable.Parser.Schema, baseTable.Parser.DatabaseObject });
				ConfirmationForm.Show(Confirmations.InformationMessage, ConfirmationButtons.OK, Global.ApplicationTitle, lastError);
				return;
			} //if
		} //baseTableNameControl_TableChanged

		/// <summary>
		/// Loads partitions for the chosen LOB column from the base tablespace; an empty column
		/// name clears and disables the partition picker instead.
		/// </summary>
		private void columnList_ColumnChanged(object sender, EventArgs e) {
			partitionList.ComboBoxControl.Text = string.Empty;
			string objectName = this.objectName(columnList);
			currPartitionCount = 0;

			if (string.IsNullOrEmpty(objectName)) {
				//No column so unload data, disable and stop.
				partitionListTrl = null;
				partitionList.LoadData(connection, null);
				partitionList.ComboBoxControl.Text = String.Empty;
				partitionList.Enabled = false;
				return;
			} // if

			string colListTrl = columnListTrl.Location + "/" + TrlParser.Encode(objectName) + "/PARTITION";
			if (partitionListTrl != null) {
				// The previous partition list's cache is dropped before a new source replaces it.
				partitionListTrl.InvalidateCache();
			}
			partitionListTrl = new AuxTablePartListTrl(colListTrl, baseTableSpace, connection);
			partitionList.LoadData(connection, partitionListTrl);
			if (!string.IsNullOrEmpty(errorProvider.GetError(columnList)))
				checkBaseErrors();	// clear out errors that I just fixed!

			// With zero partitions the picker text is set to "0", which pageScript_ShowFromNext
			// parses as partition 0; with exactly one partition that partition is selected.
			if ((currPartitionCount = partitionListTrl.FastTable.Rows.Count) == 0) {
				//No partitions so script it
				partitionList.ComboBoxControl.Text = "0";
				partitionList.ComboBoxControl.IsPreExistedSelect = true;
			} else if (currPartitionCount == 1) {
				//Only ONE, so force it to be selected
				partitionList.ComboBoxControl.Text = partitionListTrl.FastTable.Rows[0]["PARTITION"].ToString();
				partitionList.ComboBoxControl.IsPreExistedSelect = true;
			} //if
			partitionList.Enabled = true;
		} //columnList_ColumnChanged

		/// <summary>
		/// Clears stale base page errors once a partition is picked; checkBaseErrors rechecks all
		/// four fields.
		/// </summary>
		private void partitionList_PartitionChanged(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(errorProvider.GetError(partitionList)) == false) {
				checkBaseErrors();	// clear out errors that I just fixed!
			} // if
		} //partitionList_PartitionChanged

		/// <summary>
		/// Any change of tablespace choice drops the previous tablespace name, script and list.
		/// Index 0 scripts a new tablespace in the child editor, index 1 lists existing LOB
		/// tablespaces in the base database, and any other value hides both.
		/// </summary>
		private void AuxTSRadioGroup_SelectedIndexChanged(object sender, EventArgs e) {
			this.TSName = String.Empty;
			this.AuxTSInfo = null;
			AuxTSEdit.Text = String.Empty;
			this.TSListTrl = null;
			errorProvider.Clear();

			if (AuxTSRadioGroup.SelectedIndex == 0) {
				grpTSName.Visible = false;
				AuxTSEdit.Visible = true;
				btnAuxTSEdit.Enabled = true;

				if (btnAuxTSEdit.CanFocus) {
					btnAuxTSEdit.Focus();
				} //if
			} else if (AuxTSRadioGroup.SelectedIndex == 1) {
				grpTSName.Visible = true;
				AuxTSEdit.Visible = false;
				btnAuxTSEdit.Enabled = false;

				string tsTrl = connection.TypeTrl.Location + "AUXLOBTABLESPACE/" + TrlParser.Encode(baseDBName);
				TSListTrl = new AuxTableTSListTrl(tsTrl, connection);
				AuxTSList.LoadData(connection, TSListTrl);
				if (TSListTrl.FastTable.Rows.Count > 0) {
					if (AuxTSList.ComboBoxControl.CanFocus) {
						AuxTSList.ComboBoxControl.Focus();
					} //if
				} else {
					// When the base database has no eligible tablespace, the choice is reset to
					// none and the user is told why.
					AuxTSRadioGroup.SelectedIndex = -1;

					string message = Global.GetString("No eligible empty LOB tablespaces exist in database {0}", new [] { baseDBName });
					ConfirmationForm.Show(Confirmations.InformationMessage,
					                      ConfirmationButtons.OK, Global.ApplicationTitle, message
					                     );
				} // if
			} else {
				grpTSName.Visible = false;
				AuxTSEdit.Visible = false;
				btnAuxTSEdit.Enabled = false;
				if (AuxTSRadioGroup.CanFocus) {
					AuxTSRadioGroup.Focus();
				} //if
			} //if
		} //AuxTSRadioGroup_SelectedIndexChanged

		private void AuxTSList_TSChanged(object sender, EventArgs e)
		{
			// Picking an existing tablespace records its name directly; no script is produced for
			// it.
			TSName = objectName(AuxTSList);
		} // private void AuxTSList_TSChanged(object sender, System.EventArgs e)

		/// <summary>
		/// Switching the index choice always discards a previously returned index script; index 0
		/// enables the index editor, the other choice needs no script.
		/// </summary>
		private void AuxIndexRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.AuxIndexInfo = null;
			AuxIndexEdit.Text = String.Empty;
			errorProvider.Clear();
			if (this.AuxIndexRadioGroup.SelectedIndex == 0) {
				this.btnAuxIndexEdit.Enabled = true;
				this.AuxIndexEdit.Visible = true;
				if (this.btnAuxIndexEdit.CanFocus)
					this.btnAuxIndexEdit.Focus();
			} else {
				this.btnAuxIndexEdit.Enabled = false;
				this.AuxIndexEdit.Visible = false;
				if (this.AuxIndexRadioGroup.CanFocus)
					this.AuxIndexRadioGroup.Focus();
			}
		} // private void AuxIndexRadioGroup_SelectedIndexChanged(object sender, System.EventArgs e)

		/// <summary>
		/// Opens the LOB tablespace editor for the base database, creating it on first use and
		/// reusing it afterwards so its inputs persist. Only an OK result with a script free of
		/// errors updates TSName and the rewritten script shown on the page.
		/// </summary>
		private void btnAuxTSEdit_Click(object sender, EventArgs e) {
			DialogResult res;

			if (this.AuxTSForm == null) {
				ITrl tsTrl = new BaseTrl(connection.TypeTrl + "TABLESPACE/" + TrlParser.Encode(BaseDBName), this.connection);
				AuxTSForm = new zosTablespaceEditorForm(tsTrl, DefaultSchema, this.connection);
				int imageIndex = CompositeImageManager.CompositeImageIndex(new int[] { 62, 112 });
				if (imageIndex >= 0) {
					Image img = Global.ImageList.Images[imageIndex];
					if (img != null) {
						Bitmap bmp = new Bitmap(img);
						AuxTSForm.Icon = Icon.FromHandle(bmp.GetHicon());
					}
				}
				AuxTSForm.OKButtonText = Global.GetString("Return Script");
			} //if
			res = AuxTSForm.ShowDialog(Global.MainForm);
			if (res == DialogResult.OK) {
				AuxTSInfo = AuxTSForm.LastScriptInfo;
				if (AuxTSInfo != null && AuxTSInfo.Errors.Count == 0) {
					errorProvider.Clear();
					TSName = AuxTSForm.TSName;
					AuxTSEdit.Text = RewriteScript(AuxTSInfo.ToString());
				} // if
			} // if
		} //btnAuxTSEdit_Click

		/// <summary>
		/// The index editor is given an AuxTableTrl built from the creator and name captured on the
		/// previous page; a reused editor gets that location updated, since the name may have
		/// changed.
		/// </summary>
		private void btnAuxIndexEdit_Click(object sender, EventArgs e)
		{
			AuxTableTrl trl = new AuxTableTrl(((object)connection.TypeTrl)?.ToString() + "AUXTABLE/" + TrlParser.Encode(AuxTableCreator) + "/" + TrlParser.Encode(AuxTableName), connection);
			DialogResult res;

			if (this.AuxIndexForm == null) {
				this.AuxIndexForm = new IndexEditorFormZos(trl, this.DefaultSchema, this.connection);
				int imageIndex = CompositeImageManager.CompositeImageIndex(new int[] { 62, 88 });
				if (imageIndex >= 0) {
					Image img = Global.ImageList.Images[imageIndex];
					if (img != null) {
						Bitmap bmp = new Bitmap(img);
						this.AuxIndexForm.Icon = Icon.FromHandle(bmp.GetHicon());
					}
				}
				this.AuxIndexForm.OKButtonText = Global.GetString("Return Script");
			} else {
				this.AuxIndexForm.ContextTrl = trl;
			}

			res = this.AuxIndexForm.ShowDialog(Global.MainForm);
			if (res == DialogResult.OK) {
				this.errorProvider.Clear();
				this.AuxIndexInfo = this.AuxIndexForm.LastScriptInfo;
				// An OK result always clears errors and stores the returned ScriptInfo, but the
				// shown script is replaced only when it has no errors.
				if (this.AuxIndexInfo != null && this.AuxIndexInfo.Errors.Count == 0) {
					this.AuxIndexEdit.Text = this.RewriteScript(this.AuxIndexInfo.ToString());
				}	//if
			} //if
		} // private void btnAuxIndexEdit_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Only affects the start page for the next Load of this form instance.
		/// </summary>
		private void cbxNoWelcome_CheckedChanged(object sender, EventArgs e) {
			if (this.cbxNoWelcome.Checked) {
				this.showWelcome = false;
			} else {
				this.showWelcome = true;
			} // if
		} // private void cbxNoWelcome_CheckedChanged(object sender, System.EventArgs e)

		private void pageBaseColumn_ShowFromNext(object sender, EventArgs e) {
			pageBaseColumn_Focus();
		} //pageBaseColumn_ShowFromNext

		private void pageBaseColumn_ShowFromBack(object sender, EventArgs e) {
			pageBaseColumn_Focus();
		} //pageBaseColumn_ShowFromBack

		/// <summary>
		/// Focuses the first unfinished field in table, column, partition order.
		/// </summary>
		private void pageBaseColumn_Focus()	{
			Control focusMeControl = baseTableNameControl;
			if (string.IsNullOrEmpty(baseTableNameControl.ComboBoxControl.Text) == false) {
				//There is a table, so check/open columns
				if (string.IsNullOrEmpty(columnList.ComboBoxControl.Text) == false) {
					//There is a column, so check/open partitions
					focusMeControl = partitionList;
				} else {
					//open columns
					focusMeControl = columnList;
				} //if
			} //if
			if (focusMeControl.CanFocus) {
				focusMeControl.Focus();
			} // if
		} //pageBaseColumn_Focus

		private void pageBaseColumn_CloseFromNext(object sender, PageEventArgs e) {
			//Table looks good for the OK button to be enabled
			Control errorsControl = checkBaseErrors();
			if (errorsControl != null) {
				e.Page = pageBaseColumn;
				if (errorsControl.CanFocus) {
					errorsControl.Focus();
				} //if
			} else {
				//continue on with wizard
				e.Page = pageAuxTS;
			} //if
		} //pageBaseColumn_CloseFromNext

		/// <summary>
		/// Passing requires a tablespace name, from either the editor or the list; the error is put
		/// on whichever control fits the current radio choice.
		/// </summary>
		private void pageAuxTS_CloseFromNext(object sender, PageEventArgs e) {
			errorProvider.Clear();
			if (string.IsNullOrEmpty(TSName) == true) {
				Control control = null;
				if (this.AuxTSRadioGroup.SelectedIndex == 0) {
					control = btnAuxTSEdit;
				} else if (this.AuxTSRadioGroup.SelectedIndex == 1) {
					control = this.AuxTSList;
				} else {
					control = this.AuxTSRadioGroup;
				}
				errorProvider.SetError(control,
				                       Global.GetString("Required tablespace information not supplied")
				                      );
				e.Page = pageAuxTS;
				if (control.CanFocus) {
					control.Focus();
				}
			} else {
				//Continue ok
				e.Page = pageAuxTableName;
			} //if
		} //pageAuxTS_CloseFromNext

		/// <summary>
		/// Collects the auxiliary table creator and name and requires both. A schema picked from
		/// the list is used as is; typed text, and the typed table name, go through
		/// TrlUtil.RealObjectName. Focus goes to the first missing field.
		/// </summary>
		private void pageAuxTableName_CloseFromNext(object sender, PageEventArgs e) {
			errorProvider.Clear();
			Control focusControl = null;

			AuxTableCreator = String.Empty;
			AuxTableName = String.Empty;
			if ((string.IsNullOrEmpty(AuxTableSchemaControl.SchemaControl.Text) == false)) {
				if (AuxTableSchemaControl.SchemaControl.IsPreExistedSelect) {
					AuxTableCreator = AuxTableSchemaControl.SchemaControl.Text;
				} else {
					AuxTableCreator = TrlUtil.RealObjectName(AuxTableSchemaControl.SchemaControl.Text);
				}
			} // if
			if (string.IsNullOrEmpty(txtAuxTableName.Text) == false) {
				AuxTableName = TrlUtil.RealObjectName(txtAuxTableName.Text);
			} // if

			//Validate new AuxTable name
			if (string.IsNullOrEmpty(AuxTableCreator) == true) {
				errorProvider.SetError(AuxTableSchemaControl,
				                       Global.GetString("Required auxiliary table creator not supplied")
				                      );
				focusControl = AuxTableSchemaControl;
			} //if
			if (string.IsNullOrEmpty(AuxTableName) == true) {
				errorProvider.SetError(txtAuxTableName,
				                       Global.GetString("Required auxiliary table name not supplied")
				                      );
				if (focusControl == null) {
					focusControl = txtAuxTableName;
				} //if
			} // if
			if (focusControl != null) {
				e.Page = pageAuxTableName;
				if (focusControl.CanFocus) {
					focusControl.Focus();
				} // if
			} else {
				//Continue ok
				e.Page = pageAuxIndex;
			} //if
		} //pageAuxTableName_CloseFromNext

		/// <summary>
		/// Fails when no index choice is made, or when index 0 is chosen but no index script was
		/// returned; choice 1 passes with no script.
		/// </summary>
		private void pageAuxIndex_CloseFromNext(object sender, PageEventArgs e) {
			errorProvider.Clear();
			Control errorControl = null;
			if (this.AuxIndexRadioGroup.SelectedIndex == -1) {
				errorControl = this.AuxIndexRadioGroup;
			} else if((string.IsNullOrEmpty(this.AuxIndexEdit.Text) == true) && this.AuxIndexRadioGroup.SelectedIndex == 0) {
				errorControl = this.btnAuxIndexEdit;
			} // if
			if (errorControl != null) {
				errorProvider.SetError(errorControl,
				                       Global.GetString("Required index information not supplied")
				                      );
				e.Page = pageAuxIndex;
				if (errorControl.CanFocus) {
					errorControl.Focus();
				}
			} else {
				//Continue ok
				e.Page = pageScript;
			} // if
		} //pageAuxIndex_CloseFromNext

		/// <summary>
		/// Builds the script shown on the review page: tablespace script first, then the scripter's
		/// CREATE AUXILIARY TABLE text, then the index script after a blank line.
		/// </summary>
		private void pageScript_ShowFromNext(object sender, EventArgs e) {
			String result = String.Empty;

			//first add the tablespace script
			editor.Editor.Document.Text = String.Empty;
			if (string.IsNullOrEmpty(AuxTSEdit.Text) == false) {
				editor.Editor.Document.AppendText(AuxTSEdit.Text);
			}

			//The script will be created by the scripter which uses the
			//connection String, but we cannot rely on the connection staying
			//open so use THIS connection to manage the transaction handling
			var auxFactory = new DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory();
			// The scripter is handed a connection without a transaction; the rollback clears any
			// leftover work on it, and finally releases it once the DDL is produced.
			System.Data.IDbConnection dbConnection = Connection.DbWithoutTransaction();
			Connection.RollbackConnection(dbConnection);
			try {
				//try using existing connection
				auxFactory.SetConnection(dbConnection, false);
				DDLScriptAdapter.setFactorySettings(auxFactory, Connection);

				//Create the script.  This requires an ICNSTable that represents the
				//auxiliary table.
				NODEId auxTableId = NODEId.Create(DB2BaseDoeForm.NameToModel(AuxTableSchemaControl.SchemaName), SQLObject.Table, DB2BaseDoeForm.NameToModel(txtAuxTableName.Text.TrimEnd()), SQLObject.Database, null);
				// The node is made auxiliary and given the tablespace, the base database, the base
				// table ID, the LOB column and the partition before scripting.
				CNS2Table_ZOS auxTableNode = (CNS2Table_ZOS)auxFactory.CreateAddNode(auxTableId);
				auxTableNode.Type = CNS2Table.TypeInd.Auxilary;

				if (string.IsNullOrEmpty(AuxTableCommentEdit.Text) == false) {
					auxTableNode.Comments = AuxTableCommentEdit.Text;
				}

				auxTableNode.Tablespace = TSName;
				auxTableNode.TablespaceDB = BaseDBName;

				//AuxBaseTable and AuxColNam must be removed and reset because
				//the baseTable Compare node is belngs to has different connection
				//and therefore doesn't appear to belong to this factory.  Since
				//we have NODEIds, remove the Compare nodes.
				auxTableNode.AuxBaseTable = NODEId.Create(baseTable.Parser.Schema, SQLObject.Table, baseTable.Parser.DatabaseObject, SQLObject.Database, null);
				auxTableNode.AuxColName = objectName(columnList);
				// Partition defaults to 0 and is replaced by the selected value, so the
				// zero-partition "0" case yields 0; a non-numeric selection makes Int16.Parse
				// throw.
				auxTableNode.AuxPartition = 0;
				if (string.IsNullOrEmpty(partitionList.ComboBoxControl.Text) == false) {
					auxTableNode.AuxPartition = Int16.Parse(objectName(partitionList));
				}

				result = auxFactory.ScriptCreate(auxTableNode);
			} finally {
				Connection.Release(dbConnection);
			}

			// No DDL from the scripter leaves only an error line in the editor and disables Next,
			// so Execute cannot run a partial script.
			if (string.IsNullOrEmpty(result) == true) {
				editor.Editor.Document.Text = Global.GetString("-- Errors encountered generating auxiliary table creation script");
				wizard.NextEnabled = false;
				return;
			} else {
				// Notification data for the new table is built here, since the scripter does not
				// return a ScriptInfo; Execute sends it after commit.
				AuxTableInfo = new ScriptInfo();
				//Copied from DDLModelConnection.ExecuteScriptReturnRows
				NotificationInfo ni = new NotificationInfo(ObjectActivity.Create, new AuxTableTrl(((object)connection.TypeTrl)?.ToString() + "AUXTABLE/" + TrlParser.Encode(AuxTableCreator) + "/" + TrlParser.Encode(AuxTableName), connection));
				ni.Append(result);
				AuxTableInfo.NotificationInfo.Add(ni);

				editor.Editor.Document.AppendText(RewriteScript(result));
			} //if

			if (string.IsNullOrEmpty(AuxIndexEdit.Text) == false) {
				editor.Editor.Document.AppendText(Environment.NewLine + Environment.NewLine + AuxIndexEdit.Text);
			}
		} //pageScript_ShowFromNext

		private void pageScript_CloseFromNext(object sender, PageEventArgs e) {
			// A failed or empty run keeps the wizard on the script page; an exception from Execute
			// is not caught here.
			if (Execute() == true) {
				e.Page = pageComplete;
			} else {
				e.Page = pageScript;
			} // if
		} //pageScript_CloseFromNext

		private void pageScript_CloseFromBack(object sender, PageEventArgs e) {
			// Next may have been disabled by a scripting failure, so it is re-enabled before going
			// back.
			wizard.NextEnabled = true;
			e.Page = pageAuxIndex;
		} //pageScript_CloseFromBack

		private void pageComplete_ShowFromNext(object sender, EventArgs e) {
			// In context mode with at most one column and one partition there is nothing else to
			// pick, so going back is blocked.
			if (inContext && currColumnCount <= 1 && currPartitionCount <= 1) {
				lblCompleteBack.Visible = false;
				wizard.BackEnabled = false;
			}
		} //pageComplete_ShowFromNext

		/// <summary>
		/// Going back from the finish page restarts at the base table page, reloading at the
		/// deepest level that still offers a choice. The tablespace choice, auxiliary table name
		/// and index choice are cleared so an already created object is not reused.
		/// </summary>
		private void pageComplete_CloseFromBack(object sender, PageEventArgs e) {
			e.Page = pageBaseColumn;
			//Check if there is only one column and only one partition
			//and if so there are no changes to be processed
			if (!inContext && currColumnCount <= 1 && currPartitionCount <= 1) {
				//refresh the table
				baseTableSchemaControl_SchemaChanged(null, null);
			} else if (currPartitionCount <= 1) {
				//refresh the column
				baseTableNameControl_TableChanged(null, null);
			} else {
				//refresh the partition
				columnList_ColumnChanged(null, null);
			} // if

			//Need to reset the aux TS name (because it may have been a user script)
			if (TSListTrl != null) {
				TSListTrl.InvalidateCache();
			} //if
			if (AuxTSForm != null) {
				AuxTSForm.TSName = String.Empty;
			} //if
			AuxTSRadioGroup.SelectedIndex = -1;
			AuxTSList.ComboBoxControl.Text = String.Empty;

			//Need to reset the aux table name
			txtAuxTableName.Text = String.Empty;

			//Need to reset the aux index script
			if (this.AuxIndexForm != null) {
				this.AuxIndexForm.IndexName = String.Empty;
			}
			this.AuxIndexRadioGroup.SelectedIndex = -1;
		} //pageComplete_CloseFromBack

		/// <summary>
		/// Marks every empty base field with an error and returns the first of them in schema,
		/// table, column, partition order, or null when all four are filled.
		/// </summary>
		private Control checkBaseErrors() {
			errorProvider.Clear();
			Control errorsControl = null;

			if (string.IsNullOrEmpty(baseTableSchemaControl.SchemaControl.Text) == true) {
				errorProvider.SetError(baseTableSchemaControl,
				                       Global.GetString("Base table creator is empty")
				                      );
				errorsControl = baseTableSchemaControl.SchemaControl;
			} //if
			if (string.IsNullOrEmpty(baseTableNameControl.ComboBoxControl.Text) == true) {
				errorProvider.SetError(baseTableNameControl,
				                       Global.GetString("Base table name is empty")
				                      );
				if (errorsControl == null) {
					errorsControl = baseTableNameControl.ComboBoxControl;
				} // if
			} // if
			if (string.IsNullOrEmpty(columnList.ComboBoxControl.Text) == true) {
				errorProvider.SetError(columnList,
				                       Global.GetString("Base column name is empty")
				                      );
				if (errorsControl == null) {
					errorsControl = columnList.ComboBoxControl;
				} // if
			} // if
			if (string.IsNullOrEmpty(partitionList.ComboBoxControl.Text) == true) {
				errorProvider.SetError(partitionList,
				                       Global.GetString("Base column partition is empty")
				                      );
				if (errorsControl == null) {
					errorsControl = partitionList.ComboBoxControl;
				} // if
			} //if

			return errorsControl;
		} //checkBaseErrors

		private string objectName(ObjectListControl objectListControl) {
			return objectListControl.ObjectName;
		} // private string objectName(ObjectListControl objectListControl)

		/// <summary>
		/// Saves the script through the editor's own save routine, using its current file name as
		/// the default.
		/// </summary>
		private void btnSave_ItemClick(object sender, ItemClickEventArgs e) {
			string script = editor.Editor.Document.Text;
			if (string.IsNullOrEmpty(script)) {
				return;
			}
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.DefaultExt = "sql";
			dlg.Filter = "SQL scripts (*.sql)|*.sql|txt files (*.txt)|*.txt|All files (*.*)|*.*";
			if (editor.FileName != null && editor.FileName.Length > 0) {
				dlg.FileName = editor.FileName;
			}

			DialogResult dr = dlg.ShowDialog();
			if (dr == DialogResult.OK) {
				editor.DoFileSaveAs(dlg.FileName); // make toad kind of file
			}
			dlg.Dispose();
		}

		private void btnToClipboard_ItemClick(object sender, ItemClickEventArgs e) {
			string script = editor.Editor.Document.Text;
			if (string.IsNullOrEmpty(script)) {
				return;
			}
			// Each line feed becomes CR LF before the text goes to the clipboard and the clipboard
			// ring.
			script = script.Replace("\n", "\r\n");	// make CR LF
			Clipboard.SetDataObject(script, true);
			ClipboardRing.ClipboardRing.AddClipboardText();
			ConfirmationForm.Show(Confirmations.DocumentContentCopiedToClipboard, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Script copied to clipboard"));
		}

		private void btnToEditor_ItemClick(object sender, ItemClickEventArgs e) {
			string script = editor.Editor.Document.Text;
			if (string.IsNullOrEmpty(script)) {
				return;
			}
			SqlDocument doc = SqlDocument.NewSqlDocument();
			doc.ReceiveSql(script);
		}

		/// <summary>
		/// Appends to the active document only when it is a SQL editor; otherwise the click does
		/// nothing.
		/// </summary>
		private void btnAppendEditor_ItemClick(object sender, ItemClickEventArgs e) {
			string script = editor.Editor.Document.Text;
			if (string.IsNullOrEmpty(script)) {
				return;
			}
			EditorForm theEditorForm = Global.MainForm.ActiveDocument as EditorForm;
			if (theEditorForm != null) {
				Global.MainForm.ActiveDocument = theEditorForm; // make active doc, focused editorForm if exists
				theEditorForm.Editor.Document.AppendText(script);
			}
		}

		/** IConnectionEventSink methods **/

		void IConnectionEventSink.ConnectionCreatedHandler(object sender, ConnectionEventArgs e) {
		}

		void IConnectionEventSink.ConnectionChangedHandler(object sender, ConnectionEventArgs e) {
		}

		void IConnectionEventSink.ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e) {
			// Closing this wizard's connection asks first; answering No cancels the close.
			if (e.Connection == Connection && ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.ApplicationTitle, Global.GetString("The database object editor \"{0}\" is open for the connection you are trying to close. Do you want to continue and close it without applying the changes?", new [] { Text })) == DialogResult.No) {
				e.CanClose = false;
			}
		}

		/// <summary>
		/// Once this wizard's connection is gone, the wizard closes itself.
		/// </summary>
		void IConnectionEventSink.ConnectionClosedHandler(object sender, ConnectionEventArgs e) {
			if (e.Connection == Connection) {
				Close();
			}
		}

		void IConnectionEventSink.ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs e) {
		}

		/// <summary>
		/// The notification subscription is removed on every Dispose call, whether or not managed
		/// resources are being released.
		/// </summary>
		protected override void Dispose(bool disposing)	{
			if (disposing && components != null)	{
				components.Dispose();
			}
			NotificationManager.RemoveSubscriber(this);
			base.Dispose(disposing);
		} //Dispose

		#endregion

		/// <summary>
		/// Runs the child editor cleanup directly before closing; when FormClosed fires again, both
		/// fields are already null and nothing repeats.
		/// </summary>
		private void AuxTableCreateWizard_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e) {
			AuxTableCreateWizard_FormClosed(sender, new FormClosedEventArgs(CloseReason.UserClosing));
			this.Close();
		} // private void AuxTableCreateWizard_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)

		/// <summary>
		/// Each child editor is told the wizard closed, disposed and cleared, so a reopened wizard
		/// builds new ones.
		/// </summary>
		private void AuxTableCreateWizard_FormClosed(object sender, FormClosedEventArgs e) {
			if (this.AuxTSForm != null) {
				AuxTSForm.AuxWizardClosed();
				this.AuxTSForm.Dispose();
				AuxTSForm = null;
			}
			if (this.AuxIndexForm != null) {
				this.AuxIndexForm.AuxWizardClosed();
				this.AuxIndexForm.Dispose();
				this.AuxIndexForm = null;
			}
		} // private void AuxTableCreateWizard_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)

		#region Windows Form Designer generated code

		private IContainer components;

		private ErrorProvider errorProvider;
		private Wizard wizard;
		private WizardPage pageWelcome;
		private WizardPage pageScript;
		/// <summary>
		/// Holds the combined script that Execute runs and that the toolbar buttons save, copy or
		/// send to an editor.
		/// </summary>
		private Quest.Toad.Editor.EditorControl editor;
		private WizardPage pageBaseColumn;
		private CheckEdit cbxNoWelcome;

		private ToadLabel lblTableCreator;
		private ToadLabel lblTableName;

		private ObjectListControl baseTableNameControl;
		private SchemaListControl baseTableSchemaControl;
		private WizardPage pageAuxTS;
		private WizardPage pageAuxTableName;

		private ToadLabel lblColumnPartition;
		private ObjectListControl columnList;
		private ToadLabel lblColumnName;
		private ObjectListControl partitionList;

		private RadioGroup AuxTSRadioGroup;

		private ToadLabel lblAuxTSName;
		private ObjectListControl AuxTSList;
		private MemoEdit txtBaseColumn;
		private MemoEdit txtAuxTS;

		private ToadLabel lblAuxTableName;
		private ToadLabel lblAuxTableCreator;
		private TextEdit txtAuxTableName;
		private GroupControl grpTSName;
		private WizardPage pageAuxIndex;
		private RadioGroup AuxIndexRadioGroup;
		/// <summary>
		/// Read-only views of the rewritten tablespace and index scripts; pageScript_ShowFromNext
		/// reads their text, so an empty box means that part is left out.
		/// </summary>
		private MemoEdit AuxTSEdit;
		private MemoEdit AuxIndexEdit;
		private SimpleButton btnAuxTSEdit;
		private SimpleButton btnAuxIndexEdit;
		private MemoEdit AuxTableCommentEdit;
		private ToadLabel lblAuxTableComment;
		private WizardPage pageComplete;
		private ToadLabel lblScriptExecute;
		private ToadLabel lblCompleteBack;
		private SchemaListControl AuxTableSchemaControl;
		private BarManager barManager;
		private BarButtonItem btnSave;
		private BarButtonItem btnToClipboard;
		private BarButtonItem btnToEditor;
		private BarButtonItem btnAppendEditor;
		private Bar scriptBar;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarDockControl barDockControl1;

		/// <summary>
		/// Designer layout that creates the seven wizard pages in order, welcome through complete,
		/// places their controls, and wires the page, list, radio group and toolbar events that the
		/// handlers above depend on.
		/// </summary>
		private void InitializeComponent() {
			this.components = new Container();
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuxTableCreateWizard));
			this.errorProvider = new ErrorProvider(this.components);
			this.wizard = new Wizard();
			this.pageBaseColumn = new WizardPage();
			this.txtBaseColumn = new MemoEdit();
			this.partitionList = new ObjectListControl();
			this.lblColumnPartition = new ToadLabel();
			this.columnList = new ObjectListControl();
			this.lblColumnName = new ToadLabel();
			this.lblTableCreator = new ToadLabel();
			this.lblTableName = new ToadLabel();
			this.baseTableNameControl = new ObjectListControl();
			this.baseTableSchemaControl = new SchemaListControl();
			this.pageAuxTS = new WizardPage();
			this.btnAuxTSEdit = new SimpleButton();
			this.AuxTSRadioGroup = new RadioGroup();
			this.AuxTSEdit = new MemoEdit();
			this.grpTSName = new GroupControl();
			this.txtAuxTS = new MemoEdit();
			this.AuxTSList = new ObjectListControl();
			this.lblAuxTSName = new ToadLabel();
			this.pageAuxTableName = new WizardPage();
			this.AuxTableSchemaControl = new SchemaListControl();
			this.AuxTableCommentEdit = new MemoEdit();
			this.txtAuxTableName = new TextEdit();
			this.lblAuxTableName = new ToadLabel();
			this.lblAuxTableCreator = new ToadLabel();
			this.lblAuxTableComment = new ToadLabel();
			this.pageAuxIndex = new WizardPage();
			this.btnAuxIndexEdit = new SimpleButton();
			this.AuxIndexEdit = new MemoEdit();
			this.AuxIndexRadioGroup = new RadioGroup();
			this.pageScript = new WizardPage();
			this.lblScriptExecute = new ToadLabel();
			this.editor = new Quest.Toad.Editor.EditorControl();
			this.barDockControlLeft = new BarDockControl();
			this.barDockControl1 = new BarDockControl();
			this.barDockControlBottom = new BarDockControl();
			this.barDockControlTop = new BarDockControl();
			this.pageComplete = new WizardPage();
			this.lblCompleteBack = new ToadLabel();
			this.pageWelcome = new WizardPage();
			this.cbxNoWelcome = new CheckEdit();
			this.barManager = new BarManager(this.components);
			this.scriptBar = new Bar();
			this.btnSave = new BarButtonItem();
			this.btnToClipboard = new BarButtonItem();
			this.btnToEditor = new BarButtonItem();
			this.btnAppendEditor = new BarButtonItem();
			this.barDockControlRight = new BarDockControl();
			((ISupportInitialize)this.errorProvider).BeginInit();
			this.wizard.SuspendLayout();
			this.pageBaseColumn.SuspendLayout();
			((ISupportInitialize) (this.txtBaseColumn.Properties)).BeginInit();
			this.pageAuxTS.SuspendLayout();
			((ISupportInitialize) (this.AuxTSRadioGroup.Properties)).BeginInit();
			((ISupportInitialize) (this.AuxTSEdit.Properties)).BeginInit();
			((ISupportInitialize) (this.grpTSName)).BeginInit();
			this.grpTSName.SuspendLayout();
			((ISupportInitialize) (this.txtAuxTS.Properties)).BeginInit();
			this.pageAuxTableName.SuspendLayout();
			((ISupportInitialize) (this.AuxTableCommentEdit.Properties)).BeginInit();
			((ISupportInitialize) (this.txtAuxTableName.Properties)).BeginInit();
			this.pageAuxIndex.SuspendLayout();
			((ISupportInitialize) (this.AuxIndexEdit.Properties)).BeginInit();
			((ISupportInitialize) (this.AuxIndexRadioGroup.Properties)).BeginInit();
			this.pageScript.SuspendLayout();
			this.pageComplete.SuspendLayout();
			this.pageWelcome.SuspendLayout();
			((ISupportInitialize) (this.cbxNoWelcome.Properties)).BeginInit();
			((ISupportInitialize) (this.barManager)).BeginInit();
			this.SuspendLayout();

			globalImageListManager.SetGlobalImages(this.toolTip, (string[]) null);
			// errorProvider
			//
			this.errorProvider.ContainerControl = this;

			//
			// wizard
			//
			this.wizard.Appearance.Options.UseImage = true;
			this.wizard.Controls.Add(this.pageBaseColumn);
			this.wizard.Controls.Add(this.pageWelcome);
			this.wizard.Controls.Add(this.pageComplete);
			this.wizard.Controls.Add(this.pageScript);
			this.wizard.Controls.Add(this.pageAuxIndex);
			this.wizard.Controls.Add(this.pageAuxTableName);
			this.wizard.Controls.Add(this.pageAuxTS);
			resources.ApplyResources(this.wizard, "wizard");
			this.helpTopicProvider.SetHelpFile(this.wizard, "");
			this.helpTopicProvider.SetHelpTopic(this.wizard, "");
			this.wizard.Name = "wizard";
			this.wizard.Pages.AddRange(new WizardPage[] {
				this.pageWelcome,
				this.pageBaseColumn,
				this.pageAuxTS,
				this.pageAuxTableName,
				this.pageAuxIndex,
				this.pageScript,
				this.pageComplete
			});
			this.wizard.CloseFromCancel += this.AuxTableCreateWizard_CloseFromCancel;
			//
			// pageBaseColumn
			//
			this.pageBaseColumn.Controls.Add(this.txtBaseColumn);
			this.pageBaseColumn.Controls.Add(this.partitionList);
			this.pageBaseColumn.Controls.Add(this.lblColumnPartition);
			this.pageBaseColumn.Controls.Add(this.columnList);
			this.pageBaseColumn.Controls.Add(this.lblColumnName);
			this.pageBaseColumn.Controls.Add(this.lblTableCreator);
			this.pageBaseColumn.Controls.Add(this.lblTableName);
			this.pageBaseColumn.Controls.Add(this.baseTableNameControl);
			this.pageBaseColumn.Controls.Add(this.baseTableSchemaControl);
			resources.ApplyResources(this.pageBaseColumn, "pageBaseColumn");
			this.helpTopicProvider.SetHelpFile(this.pageBaseColumn, "");
			this.helpTopicProvider.SetHelpTopic(this.pageBaseColumn, "");
			this.pageBaseColumn.Name = "pageBaseColumn";
			this.pageBaseColumn.CloseFromNext += this.pageBaseColumn_CloseFromNext;
			this.pageBaseColumn.ShowFromBack += this.pageBaseColumn_ShowFromBack;
			this.pageBaseColumn.ShowFromNext += this.pageBaseColumn_ShowFromNext;
			//
			// txtBaseColumn
			//
			resources.ApplyResources(this.txtBaseColumn, "txtBaseColumn");
			this.helpTopicProvider.SetHelpFile(this.txtBaseColumn, "");
			this.helpTopicProvider.SetHelpTopic(this.txtBaseColumn, "");
			this.txtBaseColumn.Name = "txtBaseColumn";
			this.txtBaseColumn.Properties.Appearance.BackColor = ((Color)(resources.GetObject("txtBaseColumn.Properties.Appearance.BackColor")));
			this.txtBaseColumn.Properties.Appearance.ForeColor = ((Color)(resources.GetObject("txtBaseColumn.Properties.Appearance.ForeColor")));
			this.txtBaseColumn.Properties.Appearance.Options.UseBackColor = true;
			this.txtBaseColumn.Properties.Appearance.Options.UseForeColor = true;
			this.txtBaseColumn.Properties.ReadOnly = true;
			this.txtBaseColumn.Properties.ScrollBars = ScrollBars.None;
			this.txtBaseColumn.TabStop = false;
			//
			// partitionList
			//
			this.partitionList.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.partitionList, "");
			this.helpTopicProvider.SetHelpTopic(this.partitionList, "");
			this.partitionList.ListTrl = null;
			resources.ApplyResources(this.partitionList, "partitionList");
			this.partitionList.Name = "partitionList";
			this.partitionList.ObjectName = "";
			this.partitionList.ObjectChanged += this.partitionList_PartitionChanged;
			//
			// lblColumnPartition
			//
			globalImageListManager.SetGlobalImages(this.lblColumnPartition, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblColumnPartition, "");
			this.helpTopicProvider.SetHelpTopic(this.lblColumnPartition, "");
			resources.ApplyResources(this.lblColumnPartition, "lblColumnPartition");
			this.lblColumnPartition.Name = "lblColumnPartition";
			//
			// columnList
			//
			this.columnList.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.columnList, "");
			this.helpTopicProvider.SetHelpTopic(this.columnList, "");
			this.columnList.ListTrl = null;
			resources.ApplyResources(this.columnList, "columnList");
			this.columnList.Name = "columnList";
			this.columnList.ObjectName = "";
			this.columnList.ObjectChanged += this.columnList_ColumnChanged;
			//
			// lblColumnName
			//
			globalImageListManager.SetGlobalImages(this.lblColumnName, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblColumnName, "");
			this.helpTopicProvider.SetHelpTopic(this.lblColumnName, "");
			resources.ApplyResources(this.lblColumnName, "lblColumnName");
			this.lblColumnName.Name = "lblColumnName";
			//
			// lblTableCreator
			//
			globalImageListManager.SetGlobalImages(this.lblTableCreator, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblTableCreator, "");
			this.helpTopicProvider.SetHelpTopic(this.lblTableCreator, "");
			resources.ApplyResources(this.lblTableCreator, "lblTableCreator");
			this.lblTableCreator.Name = "lblTableCreator";
			//
			// lblTableName
			//
			globalImageListManager.SetGlobalImages(this.lblTableName, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblTableName, "");
			this.helpTopicProvider.SetHelpTopic(this.lblTableName, "");
			resources.ApplyResources(this.lblTableName, "lblTableName");
			this.lblTableName.Name = "lblTableName";
			//
			// baseTableNameControl
			//
			this.baseTableNameControl.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.baseTableNameControl, "");
			this.helpTopicProvider.SetHelpTopic(this.baseTableNameControl, "");
			this.baseTableNameControl.ListTrl = null;
			resources.ApplyResources(this.baseTableNameControl, "baseTableNameControl");
			this.baseTableNameControl.Name = "baseTableNameControl";
			this.baseTableNameControl.ObjectName = "";
			this.baseTableNameControl.ObjectChanged += this.baseTableNameControl_TableChanged;
			//
			// baseTableSchemaControl
			//
			this.baseTableSchemaControl.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.baseTableSchemaControl, "");
			this.helpTopicProvider.SetHelpTopic(this.baseTableSchemaControl, "");
			resources.ApplyResources(this.baseTableSchemaControl, "baseTableSchemaControl");
			this.baseTableSchemaControl.Name = "baseTableSchemaControl";
			this.baseTableSchemaControl.SchemaName = "";
			this.baseTableSchemaControl.SchemaChanged += this.baseTableSchemaControl_SchemaChanged;
			//
			// pageAuxTS
			//
			this.pageAuxTS.Controls.Add(this.btnAuxTSEdit);
			this.pageAuxTS.Controls.Add(this.AuxTSRadioGroup);
			this.pageAuxTS.Controls.Add(this.AuxTSEdit);
			this.pageAuxTS.Controls.Add(this.grpTSName);
			resources.ApplyResources(this.pageAuxTS, "pageAuxTS");
			this.helpTopicProvider.SetHelpFile(this.pageAuxTS, "");
			this.helpTopicProvider.SetHelpTopic(this.pageAuxTS, "");
			this.pageAuxTS.Name = "pageAuxTS";
			this.pageAuxTS.CloseFromNext += this.pageAuxTS_CloseFromNext;
			//
			// btnAuxTSEdit
			//
			globalImageListManager.SetGlobalImages(this.btnAuxTSEdit, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.btnAuxTSEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.btnAuxTSEdit, "");
			resources.ApplyResources(this.btnAuxTSEdit, "btnAuxTSEdit");
			this.btnAuxTSEdit.Name = "btnAuxTSEdit";
			this.btnAuxTSEdit.Click += this.btnAuxTSEdit_Click;
			//
			// AuxTSRadioGroup
			//
			this.helpTopicProvider.SetHelpFile(this.AuxTSRadioGroup, "");
			this.helpTopicProvider.SetHelpTopic(this.AuxTSRadioGroup, "");
			resources.ApplyResources(this.AuxTSRadioGroup, "AuxTSRadioGroup");
			this.AuxTSRadioGroup.Name = "AuxTSRadioGroup";
			this.AuxTSRadioGroup.Properties.Appearance.BackColor = ((Color)(resources.GetObject("AuxTSRadioGroup.Properties.Appearance.BackColor")));
			this.AuxTSRadioGroup.Properties.Appearance.Options.UseBackColor = true;
			this.AuxTSRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("AuxTSRadioGroup.Properties.Items"), resources.GetString("AuxTSRadioGroup.Properties.Items1")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("AuxTSRadioGroup.Properties.Items2"), resources.GetString("AuxTSRadioGroup.Properties.Items3"))
			});
			this.AuxTSRadioGroup.SelectedIndexChanged += this.AuxTSRadioGroup_SelectedIndexChanged;
			//
			// AuxTSEdit
			//
			resources.ApplyResources(this.AuxTSEdit, "AuxTSEdit");
			this.helpTopicProvider.SetHelpFile(this.AuxTSEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.AuxTSEdit, "");
			this.AuxTSEdit.Name = "AuxTSEdit";
			this.AuxTSEdit.Properties.Appearance.BackColor = ((Color)(resources.GetObject("AuxTSEdit.Properties.Appearance.BackColor")));
			this.AuxTSEdit.Properties.Appearance.Font = ((Font)(resources.GetObject("AuxTSEdit.Properties.Appearance.Font")));
			this.AuxTSEdit.Properties.Appearance.Options.UseBackColor = true;
			this.AuxTSEdit.Properties.Appearance.Options.UseFont = true;
			this.AuxTSEdit.Properties.ReadOnly = true;
			//
			// grpTSName
			//
			this.grpTSName.Controls.Add(this.txtAuxTS);
			this.grpTSName.Controls.Add(this.AuxTSList);
			this.grpTSName.Controls.Add(this.lblAuxTSName);
			this.helpTopicProvider.SetHelpFile(this.grpTSName, "");
			this.helpTopicProvider.SetHelpTopic(this.grpTSName, "");
			resources.ApplyResources(this.grpTSName, "grpTSName");
			this.grpTSName.Name = "grpTSName";
			//
			// txtAuxTS
			//
			resources.ApplyResources(this.txtAuxTS, "txtAuxTS");
			this.helpTopicProvider.SetHelpFile(this.txtAuxTS, "");
			this.helpTopicProvider.SetHelpTopic(this.txtAuxTS, "");
			this.txtAuxTS.Name = "txtAuxTS";
			this.txtAuxTS.Properties.Appearance.BackColor = ((Color)(resources.GetObject("txtAuxTS.Properties.Appearance.BackColor")));
			this.txtAuxTS.Properties.Appearance.ForeColor = ((Color)(resources.GetObject("txtAuxTS.Properties.Appearance.ForeColor")));
			this.txtAuxTS.Properties.Appearance.Options.UseBackColor = true;
			this.txtAuxTS.Properties.Appearance.Options.UseForeColor = true;
			this.txtAuxTS.Properties.ReadOnly = true;
			this.txtAuxTS.Properties.ScrollBars = ScrollBars.None;
			this.txtAuxTS.TabStop = false;
			//
			// AuxTSList
			//
			this.AuxTSList.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.AuxTSList, "");
			this.helpTopicProvider.SetHelpTopic(this.AuxTSList, "");
			this.AuxTSList.ListTrl = null;
			resources.ApplyResources(this.AuxTSList, "AuxTSList");
			this.AuxTSList.Name = "AuxTSList";
			this.AuxTSList.ObjectName = "";
			this.AuxTSList.ObjectChanged += this.AuxTSList_TSChanged;
			//
			// lblAuxTSName
			//
			globalImageListManager.SetGlobalImages(this.lblAuxTSName, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblAuxTSName, "");
			this.helpTopicProvider.SetHelpTopic(this.lblAuxTSName, "");
			resources.ApplyResources(this.lblAuxTSName, "lblAuxTSName");
			this.lblAuxTSName.Name = "lblAuxTSName";
			//
			// pageAuxTableName
			//
			this.pageAuxTableName.Controls.Add(this.AuxTableSchemaControl);
			this.pageAuxTableName.Controls.Add(this.AuxTableCommentEdit);
			this.pageAuxTableName.Controls.Add(this.txtAuxTableName);
			this.pageAuxTableName.Controls.Add(this.lblAuxTableName);
			this.pageAuxTableName.Controls.Add(this.lblAuxTableCreator);
			this.pageAuxTableName.Controls.Add(this.lblAuxTableComment);
			resources.ApplyResources(this.pageAuxTableName, "pageAuxTableName");
			this.helpTopicProvider.SetHelpFile(this.pageAuxTableName, "");
			this.helpTopicProvider.SetHelpTopic(this.pageAuxTableName, "");
			this.pageAuxTableName.Name = "pageAuxTableName";
			this.pageAuxTableName.CloseFromNext += this.pageAuxTableName_CloseFromNext;
			//
			// AuxTableSchemaControl
			//
			this.AuxTableSchemaControl.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.AuxTableSchemaControl, "");
			this.helpTopicProvider.SetHelpTopic(this.AuxTableSchemaControl, "");
			resources.ApplyResources(this.AuxTableSchemaControl, "AuxTableSchemaControl");
			this.AuxTableSchemaControl.Name = "AuxTableSchemaControl";
			this.AuxTableSchemaControl.SchemaName = "";
			//
			// AuxTableCommentEdit
			//
			resources.ApplyResources(this.AuxTableCommentEdit, "AuxTableCommentEdit");
			this.helpTopicProvider.SetHelpFile(this.AuxTableCommentEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.AuxTableCommentEdit, "");
			this.AuxTableCommentEdit.Name = "AuxTableCommentEdit";
			this.AuxTableCommentEdit.Properties.Appearance.BackColor = ((Color)(resources.GetObject("AuxTableCommentEdit.Properties.Appearance.BackColor")));
			this.AuxTableCommentEdit.Properties.Appearance.Font = ((Font)(resources.GetObject("AuxTableCommentEdit.Properties.Appearance.Font")));
			this.AuxTableCommentEdit.Properties.Appearance.Options.UseBackColor = true;
			this.AuxTableCommentEdit.Properties.Appearance.Options.UseFont = true;
			//
			// txtAuxTableName
			//
			this.helpTopicProvider.SetHelpFile(this.txtAuxTableName, "");
			this.helpTopicProvider.SetHelpTopic(this.txtAuxTableName, "");
			resources.ApplyResources(this.txtAuxTableName, "txtAuxTableName");
			this.txtAuxTableName.Name = "txtAuxTableName";
			//
			// lblAuxTableName
			//
			globalImageListManager.SetGlobalImages(this.lblAuxTableName, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblAuxTableName, "");
			this.helpTopicProvider.SetHelpTopic(this.lblAuxTableName, "");
			resources.ApplyResources(this.lblAuxTableName, "lblAuxTableName");
			this.lblAuxTableName.Name = "lblAuxTableName";
			//
			// lblAuxTableCreator
			//
			globalImageListManager.SetGlobalImages(this.lblAuxTableCreator, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblAuxTableCreator, "");
			this.helpTopicProvider.SetHelpTopic(this.lblAuxTableCreator, "");
			resources.ApplyResources(this.lblAuxTableCreator, "lblAuxTableCreator");
			this.lblAuxTableCreator.Name = "lblAuxTableCreator";
			//
			// lblAuxTableComment
			//
			globalImageListManager.SetGlobalImages(this.lblAuxTableComment, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblAuxTableComment, "");
			this.helpTopicProvider.SetHelpTopic(this.lblAuxTableComment, "");
			resources.ApplyResources(this.lblAuxTableComment, "lblAuxTableComment");
			this.lblAuxTableComment.Name = "lblAuxTableComment";
			//
			// pageAuxIndex
			//
			this.pageAuxIndex.Controls.Add(this.btnAuxIndexEdit);
			this.pageAuxIndex.Controls.Add(this.AuxIndexEdit);
			this.pageAuxIndex.Controls.Add(this.AuxIndexRadioGroup);
			resources.ApplyResources(this.pageAuxIndex, "pageAuxIndex");
			this.helpTopicProvider.SetHelpFile(this.pageAuxIndex, "");
			this.helpTopicProvider.SetHelpTopic(this.pageAuxIndex, "");
			this.pageAuxIndex.Name = "pageAuxIndex";
			this.pageAuxIndex.CloseFromNext += this.pageAuxIndex_CloseFromNext;
			//
			// btnAuxIndexEdit
			//
			globalImageListManager.SetGlobalImages(this.btnAuxIndexEdit, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.btnAuxIndexEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.btnAuxIndexEdit, "");
			resources.ApplyResources(this.btnAuxIndexEdit, "btnAuxIndexEdit");
			this.btnAuxIndexEdit.Name = "btnAuxIndexEdit";
			this.btnAuxIndexEdit.Click += this.btnAuxIndexEdit_Click;
			//
			// AuxIndexEdit
			//
			resources.ApplyResources(this.AuxIndexEdit, "AuxIndexEdit");
			this.helpTopicProvider.SetHelpFile(this.AuxIndexEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.AuxIndexEdit, "");
			this.AuxIndexEdit.Name = "AuxIndexEdit";
			this.AuxIndexEdit.Properties.Appearance.BackColor = ((Color)(resources.GetObject("AuxIndexEdit.Properties.Appearance.BackColor")));
			this.AuxIndexEdit.Properties.Appearance.Font = ((Font)(resources.GetObject("AuxIndexEdit.Properties.Appearance.Font")));
			this.AuxIndexEdit.Properties.Appearance.Options.UseBackColor = true;
			this.AuxIndexEdit.Properties.Appearance.Options.UseFont = true;
			this.AuxIndexEdit.Properties.ReadOnly = true;
			//
			// AuxIndexRadioGroup
			//
			this.helpTopicProvider.SetHelpFile(this.AuxIndexRadioGroup, "");
			this.helpTopicProvider.SetHelpTopic(this.AuxIndexRadioGroup, "");
			resources.ApplyResources(this.AuxIndexRadioGroup, "AuxIndexRadioGroup");
			this.AuxIndexRadioGroup.Name = "AuxIndexRadioGroup";
			this.AuxIndexRadioGroup.Properties.Appearance.BackColor = ((Color)(resources.GetObject("AuxIndexRadioGroup.Properties.Appearance.BackColor")));
			this.AuxIndexRadioGroup.Properties.Appearance.Options.UseBackColor = true;
			this.AuxIndexRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("AuxIndexRadioGroup.Properties.Items"), resources.GetString("AuxIndexRadioGroup.Properties.Items1")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("AuxIndexRadioGroup.Properties.Items2"), resources.GetString("AuxIndexRadioGroup.Properties.Items3"))
			});
			this.AuxIndexRadioGroup.SelectedIndexChanged += this.AuxIndexRadioGroup_SelectedIndexChanged;
			//
			// pageScript
			//
			this.pageScript.Controls.Add(this.lblScriptExecute);
			this.pageScript.Controls.Add(this.editor);
			this.pageScript.Controls.Add(this.barDockControlLeft);
			this.pageScript.Controls.Add(this.barDockControl1);
			this.pageScript.Controls.Add(this.barDockControlBottom);
			this.pageScript.Controls.Add(this.barDockControlTop);
			resources.ApplyResources(this.pageScript, "pageScript");
			this.helpTopicProvider.SetHelpFile(this.pageScript, "");
			this.helpTopicProvider.SetHelpTopic(this.pageScript, "");
			this.pageScript.Name = "pageScript";
			this.pageScript.CloseFromNext += this.pageScript_CloseFromNext;
			this.pageScript.ShowFromNext += this.pageScript_ShowFromNext;
			this.pageScript.CloseFromBack += this.pageScript_CloseFromBack;
			//
			// lblScriptExecute
			//
			resources.ApplyResources(this.lblScriptExecute, "lblScriptExecute");
			globalImageListManager.SetGlobalImages(this.lblScriptExecute, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblScriptExecute, "");
			this.helpTopicProvider.SetHelpTopic(this.lblScriptExecute, "");
			this.lblScriptExecute.Name = "lblScriptExecute";
			//
			// editor
			//
			this.editor.AllowDrop = true;
			resources.ApplyResources(this.editor, "editor");
			this.editor.Appearance.BackColor = ((Color)(resources.GetObject("editor.Appearance.BackColor")));
			this.editor.Appearance.Options.UseBackColor = true;
			this.editor.AutoList = true;
			this.editor.EditorForm = null;
			this.editor.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.editor, "");
			this.helpTopicProvider.SetHelpTopic(this.editor, "");
			this.editor.HighlightDateRangeLabels = false;
			this.editor.HighPerformanceMode = false;
			this.editor.Name = "editor";
			this.editor.ReadOnly = true;
			this.editor.ReplaceContentOnFileDrop = false;
			this.editor.UseGlobalSettings = false;

			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");

			this.barDockControl1.CausesValidation = false;
			resources.ApplyResources(this.barDockControl1, "barDockControl1");
			this.helpTopicProvider.SetHelpFile(this.barDockControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControl1, "");

			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");

			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
			//
			// pageComplete
			//
			this.pageComplete.Controls.Add(this.lblCompleteBack);
			resources.ApplyResources(this.pageComplete, "pageComplete");
			this.helpTopicProvider.SetHelpFile(this.pageComplete, "");
			this.helpTopicProvider.SetHelpTopic(this.pageComplete, "");
			this.pageComplete.Name = "pageComplete";
			this.pageComplete.PageStyle = WizardPageStyle.Finish;
			this.pageComplete.ShowFromNext += this.pageComplete_ShowFromNext;
			this.pageComplete.CloseFromBack += this.pageComplete_CloseFromBack;
			//
			// lblCompleteBack
			//
			resources.ApplyResources(this.lblCompleteBack, "lblCompleteBack");
			this.lblCompleteBack.BackColor = Color.White;
			globalImageListManager.SetGlobalImages(this.lblCompleteBack, (string[]) null);
			this.helpTopicProvider.SetHelpFile(this.lblCompleteBack, "");
			this.helpTopicProvider.SetHelpTopic(this.lblCompleteBack, "");
			this.lblCompleteBack.Name = "lblCompleteBack";
			//
			// pageWelcome
			//
			this.pageWelcome.Controls.Add(this.cbxNoWelcome);
			resources.ApplyResources(this.pageWelcome, "pageWelcome");
			this.helpTopicProvider.SetHelpFile(this.pageWelcome, "");
			this.helpTopicProvider.SetHelpTopic(this.pageWelcome, "");
			this.pageWelcome.Name = "pageWelcome";
			this.pageWelcome.PageStyle = WizardPageStyle.Welcome;
			//
			// cbxNoWelcome
			//
			this.helpTopicProvider.SetHelpFile(this.cbxNoWelcome, "");
			this.helpTopicProvider.SetHelpTopic(this.cbxNoWelcome, "");
			resources.ApplyResources(this.cbxNoWelcome, "cbxNoWelcome");
			this.cbxNoWelcome.Name = "cbxNoWelcome";
			this.cbxNoWelcome.Properties.Appearance.BackColor = ((Color)(resources.GetObject("cbxNoWelcome.Properties.Appearance.BackColor")));
			this.cbxNoWelcome.Properties.Appearance.Options.UseBackColor = true;
			this.cbxNoWelcome.Properties.Caption = resources.GetString("cbxNoWelcome.Properties.Caption");
			this.cbxNoWelcome.CheckedChanged += this.cbxNoWelcome_CheckedChanged;
			//
			// barManager
			//
			this.barManager.AllowCustomization = false;
			this.barManager.AllowMoveBarOnToolbar = false;
			this.barManager.AllowQuickCustomization = false;
			this.barManager.AllowShowToolbarsPopup = false;
			this.barManager.Bars.AddRange(new Bar[] {
				this.scriptBar
			});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControl1);
			this.barManager.Form = this.pageScript;
			globalImageListManager.SetGlobalImages(this.barManager, (string[]) null);
			this.barManager.Items.AddRange(new BarItem[] {
				this.btnSave,
				this.btnToClipboard,
				this.btnToEditor,
				this.btnAppendEditor
			});
			this.barManager.MaxItemId = 0;
			//
			// scriptBar
			//
			this.scriptBar.BarName = "Script options";
			this.scriptBar.CanDockStyle = BarCanDockStyle.Top;
			this.scriptBar.DockCol = 0;
			this.scriptBar.DockRow = 0;
			this.scriptBar.DockStyle = BarDockStyle.Top;
			this.scriptBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(this.btnSave),
				new LinkPersistInfo(this.btnToClipboard),
				new LinkPersistInfo(this.btnToEditor),
				new LinkPersistInfo(this.btnAppendEditor)
			});
			this.scriptBar.OptionsBar.AllowQuickCustomization = false;
			this.scriptBar.OptionsBar.DisableClose = true;
			this.scriptBar.OptionsBar.DisableCustomization = true;
			this.scriptBar.OptionsBar.DrawDragBorder = false;
			this.scriptBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.scriptBar, "scriptBar");
			//
			// btnSave
			//
			this.btnSave.Id = 2;
			this.btnSave.Name = "btnSave";
			this.btnSave.ItemClick += new ItemClickEventHandler(this.btnSave_ItemClick);
			//
			// btnToClipboard
			//
			this.btnToClipboard.Id = 3;
			this.btnToClipboard.Name = "btnToClipboard";
			this.btnToClipboard.ItemClick += new ItemClickEventHandler(this.btnToClipboard_ItemClick);
			//
			// btnToEditor
			//
			this.btnToEditor.Id = 4;
			this.btnToEditor.Name = "btnToEditor";
			this.btnToEditor.ItemClick += new ItemClickEventHandler(this.btnToEditor_ItemClick);
			//
			// btnAppendEditor
			//
			this.btnAppendEditor.Id = 4;
			this.btnAppendEditor.Name = "btnAppendEditor";
			this.btnAppendEditor.ItemClick += new ItemClickEventHandler(this.btnAppendEditor_ItemClick);

			this.barDockControlRight.CausesValidation = false;
			this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			//
			// AuxTableCreateWizard
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.wizard);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "AuxTableCreateWizard";
			this.FormClosed += this.AuxTableCreateWizard_FormClosed;
			this.Load += this.AuxTableCreateWizard_Load;
			((ISupportInitialize)this.errorProvider).EndInit();
			this.wizard.ResumeLayout(false);
			this.pageBaseColumn.ResumeLayout(false);
			((ISupportInitialize) (this.txtBaseColumn.Properties)).EndInit();
			this.pageAuxTS.ResumeLayout(false);
			((ISupportInitialize) (this.AuxTSRadioGroup.Properties)).EndInit();
			((ISupportInitialize) (this.AuxTSEdit.Properties)).EndInit();
			((ISupportInitialize) (this.grpTSName)).EndInit();
			this.grpTSName.ResumeLayout(false);
			((ISupportInitialize) (this.txtAuxTS.Properties)).EndInit();
			this.pageAuxTableName.ResumeLayout(false);
			((ISupportInitialize) (this.AuxTableCommentEdit.Properties)).EndInit();
			((ISupportInitialize) (this.txtAuxTableName.Properties)).EndInit();
			this.pageAuxIndex.ResumeLayout(false);
			((ISupportInitialize) (this.AuxIndexEdit.Properties)).EndInit();
			((ISupportInitialize) (this.AuxIndexRadioGroup.Properties)).EndInit();
			this.pageScript.ResumeLayout(false);
			this.pageScript.PerformLayout();
			this.pageComplete.ResumeLayout(false);
			this.pageWelcome.ResumeLayout(false);
			((ISupportInitialize) (this.cbxNoWelcome.Properties)).EndInit();
			((ISupportInitialize) (this.barManager)).EndInit();
			this.ResumeLayout(false);

		} //InitializeComponent



		#endregion

		// Help topic for the wizard pages
		private static string AuxWizardHelp = "Auxiliary_Tables\\zOS_Create_Auxiliary_Tables_and_Associated_Objects.htm";
	} // public class AuxTableCreateWizard : Quest.Toad.Gui.BaseDialogForm, IConnectionEventSink
} //namespace Quest.Toad.DB2.Wizards.AuxTableCreate
