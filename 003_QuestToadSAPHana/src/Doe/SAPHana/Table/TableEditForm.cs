/*
 * Edits an SAP HANA table definition for create, create-like and alter, and turns the edited name,
 * type, columns, constraints and series settings into SQL. The Trl setter picks the table to edit
 * (a foreign key is resolved to its owning table), then Initialize configures the child controls,
 * builds the script generator for the mode and prepares series options. GetScript validates
 * through CheckForErrors and then calls GetCreateScript or GetAlterScript; the alter path diffs
 * original against current columns, keys and constraints in TableAltered. Trl must be set before
 * Initialize, and Initialize must run before GetScript, because the generators and series
 * properties are created there. The static menu handlers open the form in alter mode and run a
 * constraint action once it is shown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.SAPHana.Doe.Common;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.Trl;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.SQL;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table {
	public partial class TableEditForm : SAPHanaBaseDoeForm {
		private enum TableEditFormPages {
			Columns		= 0,
			Constraints	= 1,
			Script		= 2
		}

		#region Private Fields

		/// <summary>
		/// Set to true only when the Trl setter receives a foreign key and finds its owning table;
		/// Initialize then opens the constraints page first.
		/// </summary>
		private bool _isForeignKey = false;
		/// <summary>
		/// Created in Initialize for create and create-like only, so it stays null in alter mode.
		/// </summary>
		private CreateTableScriptGenerator createTableScriptGenerator;
		/// <summary>
		/// Created in Initialize only when IsAlter is true, so it stays null for create and
		/// create-like.
		/// </summary>
		private AlterTableScriptGenerator alterTableScriptGenerator;
		/// <summary>
		/// Table comment as loaded in Initialize; GetAlterScript compares against it so a COMMENT
		/// statement is emitted only when the text changed.
		/// </summary>
		private string _oldTableComment = string.Empty;
		/// <summary>
		/// Assigned in Initialize only when the server supports series; it stays null otherwise,
		/// which is why the series checks and the create path test it for null.
		/// </summary>
		private SeriesProperties seriesProperties;
		/// <summary>
		/// Cache for the server version check; null until SeriesSupportedByHana is first read.
		/// </summary>
		private bool? seriesSupportedByHana;

		#endregion

		#region Public Methods

		public TableEditForm() {
			InitializeComponent();

			// The database type string is the name of the SAPHanaTable enum member.
			DatabaseType = ToadObjectType.SAPHanaTable.ToString();
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// The column and constraint methods below pass straight through to the child controls, so
		/// their rules on duplicates and missing names are those of the controls.
		/// </summary>
		public ColumnProperties AddColumn() {
			return (tableColumnsControl.AddColumn());
		}

		public void RemoveColumn(string columnName) {
			tableColumnsControl.RemoveColumn(columnName);
		}

		public ColumnProperties GetColumn(string columnName) {
			return (tableColumnsControl.GetColumn(columnName));

		}

		public ConstraintProperties AddConstarint(string constraintName, List<string> columns) {
			return tableConstraintsControl.AddConstraint(constraintName, columns);

		}

		public void RemoveConstaint(string constraintName) {
			tableConstraintsControl.RemoveConstraint(constraintName);
		}

		/// <summary>
		/// Builds a schema Trl for the table's schema and reads the BulkCopy value of the first row
		/// of that schema's info tab. It returns false when there are no rows or the value is null;
		/// bool.Parse throws if the text is anything other than True or False in any letter case.
		/// </summary>
		private bool CheckSelectIntoBulkCopyDBOption(TableTrl table) {
			var schemeTrl = new Quest.Toad.SAPHana.Trl.SAPHana.Scheme.SchemaTrl(table.Connection, table.Parser.Schema, null, null);
			var trl = (Quest.Toad.SAPHana.Trl.SAPHanaShowTrl)Quest.Toad.SAPHana.Trl.SAPHana.Tabs.SchemaInfoTab.CreateTrl(schemeTrl, schemeTrl.Connection);

			return trl.FastTable.Rows.Count > 0
				&& trl.FastTable.Rows[0]["BulkCopy"] != null
				&& bool.Parse(trl.FastTable.Rows[0]["BulkCopy"].ToString());
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Runs every check without stopping at the first failure, so one call can collect several
		/// errors. Each ScriptError carries the page to open, the control to show and a focus
		/// target, and errorProvider marks that control so the user sees the problem next to it.
		/// </summary>
		private void CheckForErrors(ScriptInfo script) {
			if (String.IsNullOrEmpty(nameSchemaTypeControl.ObjectName)) {
				ScriptError error = new ScriptError(
					Toad.Util.Global.GetString("Missing Name"),
					Toad.Util.Global.GetString("You need to enter a name"),
					doePageControlColumns, nameSchemaTypeControl, nameSchemaTypeControl.NameControl);
				script.Errors.Add(error);
				errorProvider.SetError(nameSchemaTypeControl.NameControl, error.Description);
			}

			// Example: a ROW table with a column NOTE of type TEXT yields one error listing
			// "NOTE". Names are compared case-sensitively against this uppercase list.
			var columnDatatypes = new[] {"TEXT", "SHORTTEXT", "BINTEXT"};
			var wrongColumns = tableColumnsControl.Columns.Where(w => columnDatatypes.Contains(w.DataType.Name)).ToList();
			if (nameSchemaTypeControl.ObjectType.ToUpper() == "ROW" && wrongColumns.Count > 0) {
				var description = Toad.Util.Global.GetString("ROW type tables cannot use COLUMN data types (TEXT, SHORTTEXT, BINTEXT). Affected columns: {0}",
					string.Join(", ", wrongColumns.Select(c => c.ColumnName)));

				ScriptError error = new ScriptError(
					Toad.Util.Global.GetString("Wrong column datatype"),
					description,
					doePageControlColumns, tableColumnsControl, tableColumnsControl);
				script.Errors.Add(error);
				errorProvider.SetError(tableColumnsControl, error.Description);
			}

			CheckForSeriesErrors(script);

			// A constraint counts as a foreign key only when both ReferenceSchema and
			// ReferenceTable are set. Missing source columns and missing reference columns each
			// add their own error; these errors have no focus control and are not marked by
			// errorProvider.
			foreach (ConstraintProperties cp in tableConstraintsControl.Constraints) {
				if (cp.ReferenceSchema != null && cp.ReferenceTable != null) {

					if (cp.ForeignKeyColumns == null) {
						String description = Toad.Util.Global.GetString("Missing source columns");
						ScriptError error = new ScriptError(
							"Foreign Key Error",
							description,
							doePageControlTable, tableConstraintsControl, null);
						script.Errors.Add(error);
					}

					if (cp.ReferenceColumns == null) {
						String description = Toad.Util.Global.GetString("Missing reference columns");
						ScriptError error = new ScriptError(
							"Foreign Key Error",
							description,
							doePageControlTable, tableConstraintsControl, null);
						script.Errors.Add(error);
					}
				}
			}
		}

		/// <summary>
		/// Validates series settings only for COLUMN tables on servers that support series. For any
		/// other case IsSeries is forced to false, so GetCreateScript will not write a series
		/// clause for a ROW table or an old server.
		/// </summary>
		private void CheckForSeriesErrors(ScriptInfo script)
		{
			if (SeriesSupportedByHana && GetTableType(nameSchemaTypeControl.ObjectType) == Table_Type.COLUMN)
			{
				// seriesProperties is non-null here whenever SeriesSupportedByHana is true,
				// provided Initialize has already run.
				if (seriesProperties.IsSeries)
				{
					// An equidistant series needs IncrementBy; the error points the grid at that
					// property name.
					if (seriesProperties.IsEquidistant && string.IsNullOrEmpty(seriesProperties.IncrementBy))
					{
						var description = Toad.Util.Global.GetString("You need to define the distance between adjacent elements or set the serie to not equisistant.");
						ScriptError error = new ScriptError(Toad.Util.Global.GetString("Missing Increment By"), description, doePageControlSeries, seriesOptions, "IncrementBy");
						script.Errors.Add(error);
						errorProvider.SetError(doePageControlSeries, error.Description);
					}

					// Min and max values are needed only when their Define flag is set; an empty
					// string counts as missing.
					if (seriesProperties.DefineMinValue && string.IsNullOrEmpty(seriesProperties.MinValue))
					{
						var description = Toad.Util.Global.GetString("You need to define the series minimum value or set the define minimum value to false.");
						ScriptError error = new ScriptError(Toad.Util.Global.GetString("Missing Min Value"), description, doePageControlSeries, seriesOptions, "MinValue");
						script.Errors.Add(error);
						errorProvider.SetError(doePageControlSeries, error.Description);
					}

					if (seriesProperties.DefineMaxValue && string.IsNullOrEmpty(seriesProperties.MaxValue))
					{
						var description = Toad.Util.Global.GetString("You need to define the series maximum value or set the define maximum value to false.");
						ScriptError error = new ScriptError(Toad.Util.Global.GetString("Missing Max Value"), description, doePageControlSeries, seriesOptions, "MaxValue");
						script.Errors.Add(error);
						errorProvider.SetError(doePageControlSeries, error.Description);
					}

					// Instants needs a single instant column; Intervals is satisfied by a start
					// column, an end column or both.
					if (seriesProperties.PeriodForSeries == ValidityPeriodSeriesEnum.Instants)
					{
						if (seriesProperties.InstantColumn == null)
						{
							var description = Toad.Util.Global.GetString("You need to define column representing the period of time that the row applies to.");
							ScriptError error = new ScriptError(Toad.Util.Global.GetString("Missing Instant Column"), description, doePageControlSeries, seriesOptions, "InstantColumn");
							script.Errors.Add(error);
							errorProvider.SetError(doePageControlSeries, error.Description);
						}
					}
					else if (seriesProperties.PeriodForSeries == ValidityPeriodSeriesEnum.Intervals)
					{
						// The error is raised only when both columns are null; one of the two is
						// enough to pass.
						if (seriesProperties.PeriodStartColumn == null && seriesProperties.PeriodEndColumn == null)
						{
							var description = Toad.Util.Global.GetString("You need to define column representing start or end of the interval for validity period.");
							ScriptError error = new ScriptError(Toad.Util.Global.GetString("Missing Period Start or End Column"), description, doePageControlSeries, seriesOptions, "PeriodStartColumn");
							script.Errors.Add(error);
							errorProvider.SetError(doePageControlSeries, error.Description);
						}
					}
				}
			}
			else if (seriesProperties != null)
			{
				seriesProperties.IsSeries = false;
			}
		}

		/// <summary>
		/// Builds a comma-separated list of the columns whose PrimaryKey equals 1, quoting each
		/// name only when the scheme says it needs quoting. For example, columns ID and a name
		/// needing quotes give ID followed by the quoted name, joined by a comma.
		/// </summary>
		private string GetPrimaryKeyColumnList() {
			CommaDelimitedStringCollection columns = new CommaDelimitedStringCollection();

			ITrlScheme tc = Connection.Scheme;

			foreach (ColumnProperties cp in tableColumnsControl.Columns) {
				if (cp.PrimaryKey == 1) {
					if (tc.NeedsQuoteInSql(Connection, cp.ColumnName)) {
						columns.Add(tc.Quote(Connection, cp.ColumnName, true));
					}
					else {
						columns.Add(cp.ColumnName);
					}
				}
			}
			return (columns.ToString());
		}

		/// <summary>
		/// Compares the connection's server version with 1.0.90 on first read and caches the result
		/// in seriesSupportedByHana, so later reads reuse the value even if Connection changes.
		/// </summary>
		private bool SeriesSupportedByHana
		{
			get
			{
				if (!seriesSupportedByHana.HasValue)
				{
					seriesSupportedByHana = Connection.Version >= new DatabaseVersion("1.0.90");
				}

				return seriesSupportedByHana.Value;
			}
		}

		#endregion

		#region Protected Properties
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// For a foreign key Trl, lists the tables of the key's schema and picks the one whose name
		/// equals Extra[2] and whose parser Extra[0] equals the key's Extra[0]. If no table
		/// matches, base.Trl and _isForeignKey keep their earlier values. DatabaseObject is always
		/// taken from the value passed in, not from the resolved table.
		/// </summary>
		public override ITrl Trl {
			get {
				return base.Trl;
			}
			set {
				if (value is Quest.Toad.SAPHana.Trl.SAPHana.ForeignKey.ForeignKeyTrl) {
					TableListTrl schemaTables = new TableListTrl(value.Parser.Schema, value.Connection);

					foreach (ITrl trl in schemaTables.GetTrls()) {
						// The cast assumes every Trl returned by the table list is a TableTrl.
						if (trl.Name.Equals(value.Parser.Extra[2]) && ((trl as TableTrl).Parser.Extra[0].Equals(value.Parser.Extra[0]))) {
							base.Trl = trl;
							_isForeignKey = true;
							break;
						}
					}
				}
				else {
					base.Trl = value;
					_isForeignKey = false;
				}


				if (value != null) {
					this.DatabaseObject = value.Parser.DatabaseObject;
				}
			}
		}
		/// <summary>
		/// Anything needed to configure the form should be done here
		/// </summary>
		protected override void Initialize() {
			// Base initialization runs first so Connection and the mode flags (IsCreate,
			// IsCreateLike, IsAlter) are ready for the steps below.
			base.Initialize();


			// The generator is given the live Columns and Constraints collections, so later edits
			// in the controls show up in the script without rebuilding it.
			if (IsCreate
				|| IsCreateLike) {
				createTableScriptGenerator = new CreateTableScriptGenerator(
						Connection, tableColumnsControl.Columns, tableConstraintsControl.Constraints);
			}

			// For an object list Trl, the value is reassigned through the base setter, which skips
			// the foreign-key lookup in the override above.
			if (Trl.Parser.Type.Equals("OBJECTLIST", StringComparison.InvariantCultureIgnoreCase)) {
				base.Trl = Trl;
			}

			nameSchemaTypeControl.Trl = Trl;

			// Create starts with the first table type and an empty name; create-like also copies
			// the source table's type and comment, and records that comment in _oldTableComment.
			if (IsCreateLike || IsCreate) {
				nameSchemaTypeControl.TypeControl.SelectedIndex = 0;
				nameSchemaTypeControl.ObjectName = String.Empty;
				if (IsCreateLike) {
					nameSchemaTypeControl.ObjectType = ((TableTrl) Trl).TableData.TableType;
					_oldTableComment = nameSchemaTypeControl.ObjectComment = ((TableTrl) Trl).TableData.Comment;
				}
			}

			// In alter mode name, schema and temporary settings are locked, and the current type
			// and comment are loaded so GetAlterScript can detect changes to them.
			if (IsAlter) {
				nameSchemaTypeControl.NameControl.Enabled = nameSchemaTypeControl.SchemaControl.Enabled = nameSchemaTypeControl.TemporaryControl.Enabled = false;
				nameSchemaTypeControl.ObjectType = ((TableTrl) Trl).TableData.TableType;
				_oldTableComment = nameSchemaTypeControl.ObjectComment = ((TableTrl) Trl).TableData.Comment;
			}

			// Any type text other than COLUMN, in any letter case, is treated as ROW.
			tableColumnsControl.TableType = nameSchemaTypeControl.ObjectType.ToUpper() == "COLUMN"  ? Table_Type.COLUMN : Table_Type.ROW;
			tableColumnsControl.IsAlter = IsAlter;
			tableColumnsControl.IsCreateLike = IsCreateLike;
			tableConstraintsControl.IsCreate = IsCreate || IsCreateLike;
			tableColumnsControl.Trl = Trl;
			tableConstraintsControl.Trl = Trl;

			// Opening from a foreign key jumps straight to the constraints page.
			if (_isForeignKey) {
				ActivePage = doePageControlTable;
			}

			// The alter generator receives the controls and Pages themselves rather than copies of
			// their data.
			if (IsAlter) {
				alterTableScriptGenerator = new AlterTableScriptGenerator(Connection, tableColumnsControl, Pages,
				                                                          tableConstraintsControl, (TableTrl)Trl);
			}

			// An existing table with series data gets its properties from the Trl, and its table
			// type is locked if it is a series table; otherwise defaults come from the connection.
			// The grid shares the column list and is editable only when creating; older servers
			// get no series page at all.
			if (SeriesSupportedByHana)
			{
				var tableTrl = Trl as TableTrl;
				if (tableTrl != null && tableTrl.TableData.Series != null)
				{
					seriesProperties = new SeriesProperties(tableTrl);
					nameSchemaTypeControl.TypeControl.Enabled = !tableTrl.TableData.IsSeriesTable; // currently alter is not supported
				}
				else
				{
					seriesProperties = new SeriesProperties(Connection);
				}

				seriesProperties.Columns = tableColumnsControl.Columns;
				seriesOptions.SelectedObject = seriesProperties;
				seriesOptions.Enabled = IsCreate || IsCreateLike; // currently alter is not supported
			}
			else
			{
				doePageControlSeries.ShowPage = false;
			}
		}

		/// <summary>
		/// Accepts only Trls on this form's connection: a TABLE with a non-empty object name, or a
		/// FOREIGNKEY whose parser has at least two Extra entries.
		/// </summary>
		protected override bool HandleType(ITrl trl) {
			if (trl.Connection == Connection) {
				if ((trl.Parser.Type == "TABLE") && (!String.IsNullOrEmpty(trl.Parser.DatabaseObject))) {
					return true;
				}
				if (trl.Parser.Type == "FOREIGNKEY" && trl.Parser.Extra != null && trl.Parser.Extra.Length >= 2) {
					return true;
				}
			}
			return false;
		}


		public override ScriptInfo GetScript() {


			// Marks from an earlier run are cleared first, so only the errors of this run stay
			// visible.
			errorProvider.Clear();


			ScriptInfo si = new ScriptInfo();

			CheckForErrors(si);

			// With any error the result holds only two SQL comment lines and no statements,
			// telling the user to pick errors from the list.
			if (si.Errors.Count > 0) {
				NotificationInfo ni = new NotificationInfo(Toad.Notification.ObjectActivity.Create, Trl);
				ni.Append(Toad.Util.Global.GetString("-- Errors encountered generating script"));
				ni.Append("\n");
				ni.Append(Toad.Util.Global.GetString("-- Select items in the error list to the left"));
				si.NotificationInfo.Add(ni);
				return si;
			}

			// Create-like takes the create branch here, matching the create generator that
			// Initialize builds for it.
			if (IsCreate || IsCreateLike) {
				GetCreateScript(si);
			}
			else {
				GetAlterScript(si);
			}
			return (si);
		}
		/// <summary>
		/// A name containing a dot is split: "S.T" gives Extra ["S"] and object T, while Schema
		/// still comes from the schema control. Only the first two parts are used, so "A.B.C" gives
		/// Extra ["A"] and object B.
		/// </summary>
		private void GetCreateScript(ScriptInfo si)
		{
			TrlParser tp = new TrlParser(Connection.TypeTrl);
			tp.Type = "TABLE";
			tp.Schema = this.nameSchemaTypeControl.ObjectSchema;
			string sName = this.nameSchemaTypeControl.ObjectName;
			string[] withSchema = sName.Split(new char[]
			{
				'.'
			});
			if (withSchema.Length > 1)
			{
				tp.Extra = new string[]
				{
					withSchema[0]
				};
				tp.DatabaseObject = withSchema[1];
			}
			else
			{
				tp.DatabaseObject = this.nameSchemaTypeControl.ObjectName;
			}

			ITrl newTrl = TrlScheme.CreateTrl(tp.Trl, this.Connection);
			ITrlScheme tc = this.Connection.Scheme;

			// check if created table should be temporary and if so set proper parameter
			var temporary = string.Empty;
			// A non-empty temporary setting other than NONE is written before the table type with
			// a trailing space.
			if (!string.IsNullOrEmpty(nameSchemaTypeControl.ObjectTemporary) && nameSchemaTypeControl.ObjectTemporary != "NONE")
			{
				// local or global
				temporary = nameSchemaTypeControl.ObjectTemporary + " ";
			}
			else if (nameSchemaTypeControl.ObjectTemporary == "HISTORY")
			{
				// history
				temporary = "HISTORY ";
			}

			NotificationInfo ni = new NotificationInfo(Toad.Notification.ObjectActivity.Create, newTrl);
			// Placeholders are ordered temporary, type, name. Example: type "column" with no
			// temporary setting gives "CREATE COLUMN TABLE" followed by the scheme's object name.
			ni.Append(string.Format("CREATE {2}{0} TABLE {1}", this.nameSchemaTypeControl.ObjectType.ToUpper(), TrlScheme.ObjectName(newTrl), temporary));
			ni.Append(" (\n");
			ni.Append(this.createTableScriptGenerator.CreateColumns());
			ni.Append(this.createTableScriptGenerator.CreateConstraintColumns());
			ni.Append(" \n)");

			// The series clause goes after the closing parenthesis of the column list and before
			// the terminating semicolon.
			if (SeriesSupportedByHana && seriesProperties != null && seriesProperties.IsSeries)
			{
				ni.Append("\n");
				createTableScriptGenerator.CreateTableSeries(ni, seriesProperties.GetTableSeries());
			}

			// Constraints, column comments and the table comment follow as separate statements
			// after the CREATE TABLE statement.
			ni.Append(";\r\n\n");

			// create constraint definition
			ni.Append(this.createTableScriptGenerator.CreateTableConstraints(newTrl as TableTrl));
			ni.Append(this.createTableScriptGenerator.CommentColumns(newTrl as TableTrl));

			// Add table comment
			if (!string.IsNullOrEmpty(nameSchemaTypeControl.ObjectComment))
			{
				SAPHanaSqlBuilder sql = new SAPHanaSqlBuilder(Connection);
				ni.Append(sql.CommentTable(newTrl.Parser.Schema, nameSchemaTypeControl.ObjectName, nameSchemaTypeControl.ObjectComment).ToString());
			}

			si.NotificationInfo.Add(ni);
		}
		/// <summary>
		/// Uses the same dotted-name parsing as GetCreateScript, then collects column, key and
		/// constraint changes from TableAltered, a table type change, column comments and a changed
		/// table comment. When nothing was collected, the result holds only "-- No changes
		/// detected".
		/// </summary>
		private void GetAlterScript(ScriptInfo si)
		{
			TrlParser tp = new TrlParser(Connection.TypeTrl);
			tp.Type = "TABLE";

			tp.Schema = nameSchemaTypeControl.ObjectSchema;
			var sName = nameSchemaTypeControl.ObjectName;

			string[] withSchema = sName.Split('.');
			if (withSchema.Length > 1)
			{
				tp.Extra = new[] { withSchema[0] };
				tp.DatabaseObject = withSchema[1];
			}
			else
			{
				tp.DatabaseObject = sName;
			}

			ITrl newTrl = TrlScheme.CreateTrl(tp.Trl, Connection);
			ITrlScheme tc = Connection.Scheme;
			NotificationInfo ni = new NotificationInfo(Toad.Notification.ObjectActivity.Alter, newTrl);

			StringBuilder add = new StringBuilder();
			StringBuilder drop = new StringBuilder();

			StringBuilder alterStatement = TableAltered(si);

			// Alter table type if was changed
			if (nameSchemaTypeControl.ObjectType != ((TableTrl)Trl).TableData.TableType)
			{
				var alterTableType = string.Format("ALTER TABLE {0} {1};", TrlScheme.ObjectName(newTrl), nameSchemaTypeControl.ObjectType);
				alterStatement.AppendLine(alterTableType);
			}

			// Alter table comments
			alterTableScriptGenerator.CommentColumns(newTrl as TableTrl, alterStatement);
			// A comment is emitted only when it is non-empty and differs from _oldTableComment, so
			// clearing a comment writes nothing.
			if (!string.IsNullOrEmpty(nameSchemaTypeControl.ObjectComment)
				&& !_oldTableComment.Equals(nameSchemaTypeControl.ObjectComment))
			{
				SAPHanaSqlBuilder sapSqlBuilder = new SAPHanaSqlBuilder(newTrl.Connection) { Batch = true };
				alterStatement.Append(sapSqlBuilder.CommentTable(newTrl.Parser.Schema, nameSchemaTypeControl.ObjectName, nameSchemaTypeControl.ObjectComment));
			}

			if (String.IsNullOrEmpty(alterStatement.ToString())) {
				ni.Append(Toad.Util.Global.GetString("-- No changes detected"));
				si.NotificationInfo.Add(ni);
				return;
			}

			ni.Append(add.ToString());
			ni.Append(alterStatement.ToString());
			ni.Append(drop.ToString());
			si.NotificationInfo.Add(ni);
		}

		/// <summary>
		/// Diffs the table as loaded against its current definition and returns the statements
		/// grouped in a fixed order: add, rename, defaults, drop constraints, drop primary key,
		/// drop columns, new constraints, type and nullability changes, and finally the new primary
		/// key. Each group is written only when it has content, under its own SQL comment header.
		/// </summary>
		private StringBuilder TableAltered(ScriptInfo si)
		{
			StringBuilder alterSql = new StringBuilder();
			ITrlScheme tc = Connection.Scheme;
			StringBuilder modify = new StringBuilder();
			List<ColumnProperties> copyOriginalColumns = new List<ColumnProperties>();
			List<ColumnProperties> copyOriginalPrimaryKeys = new List<ColumnProperties>();

			// Working copies of the original columns and keys; each matched column is removed from
			// copyOriginalColumns below, so whatever remains was deleted by the user and is
			// dropped.
			foreach (ColumnProperties cp in tableColumnsControl.OriginalColumns) {
				copyOriginalColumns.Add((ColumnProperties) cp.Clone());
				if (cp.PrimaryKey > 0) {
					copyOriginalPrimaryKeys.Add((ColumnProperties) cp.Clone());
				}
			}


			StringBuilder add = new StringBuilder();
			StringBuilder rename = new StringBuilder();
			StringBuilder modifyDefaultValue = new StringBuilder();
			bool rowStore = false;

			// Check for new Default Values
			var dataTypeDefaultValue = string.Empty;

			// Each current column is matched to an original column by exact, case-sensitive name.
			foreach (ColumnProperties cp in tableColumnsControl.Columns) {
				ColumnProperties oldColumn = null;
				string datatype = ((DataTypeTrl)cp.DataType).DataType; // e.g. "DECIMAL" instad of DataType.Name = "DEC"
				if (tableColumnsControl.OriginalColumns != null) {
					foreach (ColumnProperties op in tableColumnsControl.OriginalColumns) {
						if (cp.ColumnName.Equals(op.ColumnName)) {
							oldColumn = op;
							break;
						}
					}
					// No name match but Existing means the column was renamed: a RENAME COLUMN is
					// written, and a clone carrying the original name stands in as oldColumn.
					// rowStore is set for this column and reset for every other one, so a renamed
					// column gets no default or type statement in this pass.
					if ((oldColumn == null) && cp.Existing) {
						string originalColumnName = (tc.NeedsQuoteInSql(Connection, cp.OriginalColumnName)) ? tc.Quote(Connection, cp.OriginalColumnName, true) : cp.OriginalColumnName;
						string newColumnName = (tc.NeedsQuoteInSql(Connection, cp.ColumnName)) ? tc.Quote(Connection, cp.ColumnName, true) : cp.ColumnName;
						rowStore = true;
						rename.AppendLine(String.Format("RENAME COLUMN {0}.{1} TO {2};", TrlScheme.ObjectName(((TableTrl)Trl)),originalColumnName, newColumnName));

						oldColumn = cp.Clone() as ColumnProperties;
						oldColumn.ColumnName = cp.OriginalColumnName;
					}
					else {
						rowStore = false;
					}
				}

				// A column with no original and not marked Existing is new and goes to the add
				// group.
				if (oldColumn == null && !cp.Existing) {
					alterTableScriptGenerator.NewColumn(add, cp);
				}
				else if (!cp.Equals(oldColumn) && !rowStore) {

					// The default counts as changed when exactly one side is null or both differ.
					// Only a non-empty new default writes a statement, and because the type check
					// below is an else-if, a column whose default changed gets only the default
					// statement.
					if ((cp.DefaultValue == null ^ oldColumn.DefaultValue == null) || (cp.DefaultValue != null && oldColumn.DefaultValue != null && !cp.DefaultValue.Equals(oldColumn.DefaultValue))) {
						if (!string.IsNullOrEmpty(cp.DefaultValue))
						{
							bool isChar = false;
							// For character and date/time types the default is unquoted in both
							// quote modes and requoted in the non-identifier mode; USER and NULL
							// are kept as typed. Other types keep the default text unchanged.
							if (cp.DataType.Name.ToLower().Equals("varchar", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("char", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("unichar", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("nchar", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("univarchar", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("datetime", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("bigtime", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
								cp.DataType.Name.ToLower().Equals("time", StringComparison.InvariantCultureIgnoreCase))
							{
								if (!cp.DefaultValue.ToLower().Equals("user", StringComparison.InvariantCultureIgnoreCase) &&
								    !cp.DefaultValue.ToLower().Equals("null", StringComparison.InvariantCultureIgnoreCase))
								{
									dataTypeDefaultValue = tc.Unquote(Connection, cp.DefaultValue, false);
									dataTypeDefaultValue = tc.Unquote(Connection, dataTypeDefaultValue, true);
									dataTypeDefaultValue = tc.Quote(Connection, dataTypeDefaultValue, false);
								}
								else
                                {
									dataTypeDefaultValue = cp.DefaultValue;
                                }
							}
							else
							{
								dataTypeDefaultValue = cp.DefaultValue;
							}

							
							// Writes a two-line ALTER with the column, its full type name without
							// length, precision or scale, and the new default.
							modifyDefaultValue.AppendLine(string.Format("ALTER TABLE {0}", TrlScheme.ObjectName(((TableTrl)Trl))));
							modifyDefaultValue.AppendLine(string.Format("ALTER ({0} {1} DEFAULT {2});", tc.NeedsQuoteInSql(Connection, cp.ColumnName) ? tc.Quote(Connection, cp.ColumnName, true) : cp.ColumnName, datatype, dataTypeDefaultValue));
						}
					}
					else if (!cp.DataType.Name.Equals(oldColumn.DataType.Name) || cp.Precision != oldColumn.Precision ||
								cp.Scale != oldColumn.Scale || cp.Length != oldColumn.Length || !cp.NotNull.Equals(oldColumn.NotNull)) {
						modify.AppendLine(String.Format("ALTER TABLE {0} ALTER(", TrlScheme.ObjectName(((TableTrl)Trl))));

						if (tc.NeedsQuoteInSql(Connection, cp.ColumnName)) {
							modify.Append(tc.Quote(Connection, cp.ColumnName, true));
						}
						else {
							modify.Append(cp.ColumnName);
						}

						modify.Append(" ");
						DataTypeTrl newType = (DataTypeTrl)cp.DataType;
						DataTypeTrl oldType = (DataTypeTrl)oldColumn.DataType;

						bool typeChanged = !(newType.Name.Equals(oldType.Name)) || cp.Precision != oldColumn.Precision ||
									cp.Scale != oldColumn.Scale || cp.Length != oldColumn.Length;
						if (typeChanged) {
							// Length is applied only to variable-length types, and precision and
							// scale only when the type defines them.
							if (newType.VariableLength) {
								newType.Length = cp.Length;
							}
							if (newType.Precision != null) {
								newType.Precision = cp.Precision;
							}
							if (newType.Scale != null) {
								newType.Scale = cp.Scale;
							}
							// The unsigned short names are spelled out in full; any other type is
							// written by its name.
							if (newType.Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase))
							{
								modify.Append("unsigned int");
							}
							else if (newType.Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase))
							{
								modify.Append("unsigned smallint");
							}
							else if (newType.Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase))
							{
								modify.Append("unsigned bigint");
							}
							else
							{
								modify.Append(newType.Name);
							}
							
							// Example: precision 10 and scale 2 give "(10, 2)"; a variable-length
							// VARCHAR of length 50 gives "(50)"; a type with precision but no
							// scale and fixed length gets no suffix.
							if (newType.Precision != null) {
								if (newType.Scale != null) {
									modify.Append("(" + newType.Precision + ", " + newType.Scale + ")");
								}
								else if (newType.VariableLength) {
									modify.Append("(" + newType.Length + ")");
								}
							}
							else if (newType.VariableLength) {
								modify.Append("(" + newType.Length + ")");
							}
						}

						// A nullability change repeats the datatype before NULL or NOT NULL inside
						// the ALTER( ... ) clause, unless the datatype was already written above.
						if (!cp.NotNull.Equals(oldColumn.NotNull)) {
							// Example: only nullability changed on an INTEGER column, so the
							// clause is the column name followed by "INTEGER not null" inside the
							// ALTER( ... ) clause.
							if (cp.NotNull) {
								modify.Append(typeChanged ? " not null" : string.Format(" {0} not null", datatype));
							}
							else {
								modify.Append(typeChanged ? " null" : string.Format(" {0} null", datatype));
							}
						}
						modify.AppendLine(" );");
					}
					// Matched originals are removed from the working copy so they are not dropped
					// later.
					copyOriginalColumns.Remove(oldColumn);
				}
				else {
					copyOriginalColumns.Remove(oldColumn);
				}
			}
			StringBuilder dropColumns = new StringBuilder();

			// Each remaining original column gets its own ALTER TABLE ... DROP( name ); statement,
			// quoted when needed.
			if (copyOriginalColumns.Count > 0) {
				foreach (ColumnProperties cp in copyOriginalColumns) {
					dropColumns.Append(string.Format("ALTER TABLE {0} DROP( ", TrlScheme.ObjectName(((TableTrl)Trl))));
					string quotedName = cp.ColumnName;
					if (tc.NeedsQuoteInSql(Connection, quotedName)) {
						quotedName = tc.Quote(Connection, quotedName, true);
					}
					dropColumns.AppendLine(quotedName + ");");
				}
			}

			// Primary key cases: keys removed gives drop only; a different key count gives drop
			// then add; the same count with any current name missing from the originals gives drop
			// then add once; no original key gives add only. The same names in another order
			// produce nothing.
			List<ColumnProperties> currentPrimaryKey = new List<ColumnProperties>();
			StringBuilder dropPrimaryKey = new StringBuilder();
			StringBuilder addPrimaryKey = new StringBuilder();
			foreach (ColumnProperties cp in tableColumnsControl.Columns) {
				if (cp.PrimaryKey > 0) {
					currentPrimaryKey.Add(cp);
				}
			}
			if (copyOriginalPrimaryKeys.Count > 0 && currentPrimaryKey.Count == 0) {
				alterTableScriptGenerator.DropPK(dropPrimaryKey);
			}
			else if (copyOriginalPrimaryKeys.Count > 0 &&
				currentPrimaryKey.Count > 0 && copyOriginalPrimaryKeys.Count != currentPrimaryKey.Count) {
				alterTableScriptGenerator.DropPK(dropPrimaryKey);
				alterTableScriptGenerator.AddPK(addPrimaryKey, currentPrimaryKey);
			}
			else if (copyOriginalPrimaryKeys.Count > 0 && currentPrimaryKey.Count > 0) {
				foreach (ColumnProperties cp1 in currentPrimaryKey) {
					bool same = false;
					foreach (ColumnProperties cp2 in copyOriginalPrimaryKeys) {
						if (cp1.ColumnName.Equals(cp2.ColumnName)) {
							same = true;
							break;
						}
					}
					if (!same) {
						alterTableScriptGenerator.DropPK(dropPrimaryKey);
						alterTableScriptGenerator.AddPK(addPrimaryKey, currentPrimaryKey);
						break;
					}
				}
			}
			else if (copyOriginalPrimaryKeys.Count == 0 && currentPrimaryKey.Count > 0) {
				alterTableScriptGenerator.AddPK(addPrimaryKey, currentPrimaryKey);
			}


			/*
			 * Constraints section.
			 * Original constraints that are no longer defined are added to the "drop" list.
			 * Editable current constraints are passed on to CreateTableConstraints.
			 */

			List<ConstraintProperties> originals = new List<ConstraintProperties>();
			// Originals whose name still appears among the current constraints are removed from
			// the list, and the rest are dropped. Read-only constraints are not regenerated, yet
			// they still keep their original from being dropped.
			foreach (ConstraintProperties up in tableConstraintsControl.OriginalConstraints) {
				originals.Add((ConstraintProperties)up.Clone());
			}
			List<ConstraintProperties> currents = new List<ConstraintProperties>();

			ConstraintProperties match = null;
			foreach (ConstraintProperties constraint in tableConstraintsControl.Constraints) {
				match = originals.Find(delegate(ConstraintProperties param) { return param.ConstraintName == constraint.ConstraintName; });
				if (match != null) {
					originals.Remove(match);
				}
				if (!constraint.ReadOnly) {
					currents.Add(constraint);
				}
			}



			StringBuilder alterForPrimaryKey = new StringBuilder();
			StringBuilder alterForUnique = new StringBuilder();
			StringBuilder alterForForeignKey = new StringBuilder();
			StringBuilder alterForCheck = new StringBuilder();
			StringBuilder alterForDeffer = new StringBuilder();
			// The generator writes each editable constraint into the builder for its kind.
			alterTableScriptGenerator.CreateTableConstraints(alterForPrimaryKey, alterForUnique, alterForCheck, alterForForeignKey, alterForDeffer, currents, si);
			StringBuilder dropConstraints = new StringBuilder();
			foreach (ConstraintProperties cp in originals) {
				dropConstraints.Append(string.Format("ALTER TABLE {0} ", TrlScheme.ObjectName(((TableTrl)Trl))));
				string quotedName = cp.ConstraintName;

				if (tc.NeedsQuoteInSql(Connection, quotedName)) {
					quotedName = tc.Quote(Connection, quotedName, true);
				}
				dropConstraints.AppendLine(string.Format("DROP CONSTRAINT {0};", quotedName));
			}

			// The groups are joined in a fixed order: additions and renames first, then drops of
			// constraints, key and columns, then new constraints, column changes and the new
			// primary key last. The unique group uses AppendLine, so a blank line follows it.
			if (add.Length > 0) {
				alterSql.AppendLine("-- Add Columns");
				alterSql.Append(add.ToString());
			}
			if (rename.Length > 0) {
				alterSql.AppendLine("-- Rename Columns");
				alterSql.Append(rename.ToString());
			}
			if (modifyDefaultValue.Length > 0)
			{
				alterSql.AppendLine("-- Modify Default Value");
				alterSql.Append(modifyDefaultValue.ToString());
			}
			if (dropConstraints.Length > 0) {
				alterSql.AppendLine("-- Drop constraints");
				alterSql.Append(dropConstraints.ToString());
			}
			if (dropPrimaryKey.Length > 0) {
				alterSql.AppendLine("-- Drop Primary Key");
				alterSql.Append(dropPrimaryKey.ToString());
			}
			if (dropColumns.Length > 0) {
				alterSql.AppendLine("-- Drop columns");
				alterSql.Append(dropColumns.ToString());
			}
			if (alterForPrimaryKey.Length > 0) {
				alterSql.AppendLine("-- Add primary key constraint");
				alterSql.Append(alterForPrimaryKey.ToString());
			}
			if (alterForUnique.Length > 0) {
				alterSql.AppendLine("-- Add unique constraint");
				alterSql.AppendLine(alterForUnique.ToString());
			}
			if (alterForForeignKey.Length > 0) {
				alterSql.AppendLine("-- Add Foreign Key constraint");
				alterSql.Append(alterForForeignKey.ToString());
			}
			if (alterForCheck.Length > 0) {
				alterSql.AppendLine("-- Add check constraint");
				alterSql.Append(alterForCheck.ToString());
			}
			if (alterForDeffer.Length > 0) {
				alterSql.AppendLine("-- Add defferable constraint");
				alterSql.Append(alterForDeffer.ToString());
			}
			if (modify.Length > 0) {
				alterSql.AppendLine("-- Modify");
				alterSql.Append(modify.ToString());
			}

			if (addPrimaryKey.Length > 0) {
				alterSql.AppendLine("-- Add Primary Key");
				alterSql.Append(addPrimaryKey.ToString());
			}

			return alterSql;
		}

		/// <summary>
		/// Case-insensitive match on COLUMN; every other text maps to ROW. A null type text throws.
		/// </summary>
		private Table_Type GetTableType(string typeText)
		{
			return typeText.ToUpper() == "COLUMN" ? Table_Type.COLUMN : Table_Type.ROW;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Only a Control context is marked and focused here; a property-name context such as
		/// "IncrementBy" from the series checks is left alone.
		/// </summary>
		private void TableEditForm_SelectErrorContext(object sender, SelectErrorContextArgs args) {
			if (args.Context.ExtraContext != null) {
				Control c = args.Context.ExtraContext as Control;
				if (c != null) {
					errorProvider.SetError(c, args.ScriptError.Description);
					c.Select();
				}
			}

		}

		/// <summary>
		/// Only create mode moves focus to the name, schema and type control when the form loads.
		/// </summary>
		private void TableEditForm_Load(object sender, EventArgs e) {
			if (IsCreate) {
				Focus();
				nameSchemaTypeControl.Focus();
				ActiveControl = nameSchemaTypeControl;

			}
		}



		/// <summary>
		/// Hands the constraints control the same column collection, so its column list follows
		/// every column edit.
		/// </summary>
		private void tableColumnsControl_ColumnChanged(object sender, ColumnChangedEventArgs e) {
			tableConstraintsControl.Columns = tableColumnsControl.Columns;
		}

		private void TableEditForm_ActivePageChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// A type change updates the column control's table type and shows the series page only for
		/// COLUMN tables on servers that support series.
		/// </summary>
		private void TypeControl_EditValueChanged(object sender, EventArgs e) {
			var typeText = nameSchemaTypeControl.ObjectType;
			var type = GetTableType(typeText);
			tableColumnsControl.TableType = type;
			doePageControlSeries.ShowPage = type == Table_Type.COLUMN && SeriesSupportedByHana; // series are supported only for column store tables
		}
		#endregion

		#region Public static methods
		/// <summary>
		/// Does nothing unless the clicked item's context is a table. Otherwise it opens the table
		/// in alter mode at page index 1 and, once the form is shown, adds a new constraint of the
		/// given type.
		/// </summary>
		private static void AddConstraint(object sender, ItemClickEventArgs e, ConstraintTypeEnum constraintType)
		{
			UIActionEntry sender1 = UIActionEntry.GetUIActionEntry(e.Item);
			if (sender1 != null)
			{
				ITrl contextTrl1 = UIActionEntry.GetContextTrl(sender1);
				TableTrl tableTrl = contextTrl1 as TableTrl;
				if (tableTrl != null)
				{
					SAPHanaDoeCustomTagArgs data = new SAPHanaDoeCustomTagArgs { PageIndexInitial = 1 };
					data.OnShownAction = (SAPHanaBaseDoeForm form) => ((TableEditForm)form).tableConstraintsControl.AddNewConstraint(constraintType);
					BaseDoeForm.Alter(sender, sender1, new ITrl[] {contextTrl1}, data);
				}
			}
		}

		/// <summary>
		/// The three public handlers differ only in the constraint type passed to AddConstraint.
		/// </summary>
		public static void AddPrimaryKey(object sender, ItemClickEventArgs e)
		{
			AddConstraint(sender, e, ConstraintTypeEnum.PRIMARYKEY);
		}

		public static void AddForeignKey(object sender, ItemClickEventArgs e)
		{
			AddConstraint(sender, e, ConstraintTypeEnum.FOREIGNKEY);
		}

		public static void AddUniqueConstraint(object sender, ItemClickEventArgs e)
		{
			AddConstraint(sender, e, ConstraintTypeEnum.UNIQUE);
		}

		/// <summary>
		/// The selected constraint Trls are captured at click time; the alter form opens at page
		/// index 2 and drops them once it is shown.
		/// </summary>
		public static void DropConstraints(object sender, ItemClickEventArgs e) {
			UIActionEntry sender1 = UIActionEntry.GetUIActionEntry(e.Item);
			if (sender1 != null) {
				ITrl contextTrl1 = UIActionEntry.GetContextTrl(sender1);
				TableTrl tableTrl = contextTrl1 as TableTrl;
				if (tableTrl != null) {
					ITrl[] trls = sender1.UIInvocationPoint.GetDataTrls();
					SAPHanaDoeCustomTagArgs data = new SAPHanaDoeCustomTagArgs {
						PageIndexInitial = 2,
						OnShownAction = form => ((TableEditForm) form).tableConstraintsControl.DropConstraints(trls)
					};
					BaseDoeForm.Alter(sender, sender1, new ITrl[] {contextTrl1}, data);
				}
			}
		}
		#endregion
	}
}
