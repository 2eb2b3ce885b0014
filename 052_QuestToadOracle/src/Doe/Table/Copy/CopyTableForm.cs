/*
 * Provides the form for copying an Oracle table. Initialize checks that the bound reference is a
 * table, fills the schema field from it and hands one shared attributes object to the data
 * transfer options control. Typing a name keeps that object and the displayed object name in step.
 * GetScript reads both fields again, reports empty values as errors, and otherwise builds a CREATE
 * TABLE AS SELECT statement inside a Create notification for the new table.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Util;

using Quest.Toad.Trl;

using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;

using Quest.Toad.Doe;

using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Copy;

using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Doe.Table.Copy {
	public sealed partial class CopyTableForm : OracleDoeForm {
		/// <summary>
		/// Shared with dataTransferOptionsControl, which receives it in Initialize; it stays null
		/// until then, so GetScript and the name handler rely on Initialize running first.
		/// </summary>
		private TableAttributes _tableAttributes;
		#region Constructor

		public CopyTableForm() : base() {
			InitializeComponent();

			this.Operation = Global.GetString("Copy");
		}

		#endregion

		/// <summary>
		/// Return true if it accepts this type of code
		/// </summary>
		protected override bool HandleType(Quest.Toad.Trl.ITrl trl) {
			// A table reference from another connection is rejected even though it is a table.
			return trl.Connection == Connection && trl is TableTrl;
		}

		/// <summary>
		/// initialize
		/// </summary>
		protected override void Initialize() {
			TableTrl tableTrl = Trl as TableTrl;
			if (null == tableTrl) {
				throw new System.Exception(Global.GetString("Incorrect TRL"));
			}

			TrlParser parser = new TrlParser(Trl);

			this._tableAttributes = new TableAttributes(Trl, EnumActionType.CopyTable);
			dataTransferOptionsControl.ActivateControl(this._tableAttributes);

			this.DatabaseType = ToadObjectType.Table.ToString();
			this.DatabaseObject = "";

			this.nameSchemaControl.Trl = this.Trl;
			this.nameSchemaControl.Enabled = true;
			// Subscribed only after _tableAttributes is created, so the handler never sees it
			// null.
			this.nameSchemaControl.NameControl.TextChanged += NameControl_TextChanged;
			this.nameSchemaControl.SchemaControl.Text = parser.Schema;
			this.nameSchemaControl.NameControl.Text = "";
			this.nameSchemaControl.SchemaLabel = Global.GetString(EnumNameSchemaColumnLabels.Schema.ToString() + ":");
		}

		/// <summary>
		/// Update when the table name changes
		/// </summary>
		private void NameControl_TextChanged(object sender, EventArgs e) {
			DatabaseObject = nameSchemaControl.NameControl.Text;
			this._tableAttributes.TableName = nameSchemaControl.NameControl.Text;
		}

		/// <summary>
		/// Produce SQL
		/// </summary>
		public override ScriptInfo GetScript() {
			// Both fields are read again here because the schema field has no change handler of
			// its own.
			this._tableAttributes.SchemaName = this.nameSchemaControl.SchemaControl.Text;
			this._tableAttributes.TableName = this.nameSchemaControl.NameControl.Text;

			ScriptInfo doeInfo = new ScriptInfo();
			// The name and schema checks are independent, so both errors can be reported together;
			// any error skips building the script.
			if (string.IsNullOrEmpty(this._tableAttributes.TableName)) {
				ScriptError errorTableName = new ScriptError(Global.GetString("Missing Table Name"), Global.GetString("You must specify table name"),
					doePageDefine, nameSchemaControl, "");
				doeInfo.Errors.Add(errorTableName);
			}

			if (string.IsNullOrEmpty(this._tableAttributes.SchemaName)) {
				ScriptError errorSchemaName = new ScriptError(Global.GetString("Missing Schema Name"), Global.GetString("You must specify schema name"),
					doePageDefine, nameSchemaControl, "");
				doeInfo.Errors.Add(errorSchemaName);
			}

			if (doeInfo.Errors.Count == 0) {
				// We don't really have a sql query here, but we have enough informations to make one
				StringBuilder sb = new StringBuilder();
				// Example: schema HR and name EMP_COPY, copied from HR.EMP, give "CREATE TABLE
				// HR.EMP_COPY" then "AS SELECT * FROM HR.EMP"; the names are joined without
				// quoting.
				sb.AppendLine("CREATE TABLE " + this._tableAttributes.SchemaName + "." + this._tableAttributes.TableName);
				sb.Append("AS SELECT * FROM " + this._tableAttributes.SchemaNameFromTrl + "." + this._tableAttributes.TableNameFromTrl);
				if (this._tableAttributes.TableAttrIncludeData.IncludeData) {
					// With data included and no condition, every source row is copied.
					if (!string.IsNullOrEmpty(this._tableAttributes.TableAttrIncludeData.WhereCondition)) {
						sb.AppendLine();
						sb.Append("WHERE " + this._tableAttributes.TableAttrIncludeData.WhereCondition);
					}
				} else {
					sb.AppendLine();
					// No row satisfies this clause, so only the column structure is copied.
					sb.Append("WHERE 'p' = ''");
				}
				sb.AppendLine(";");



				// The notification names the new table from the entered schema and name, not the
				// source table.
				TrlParser trlActivity = new TrlParser(this.Connection.TypeTrl);
				trlActivity.Type = "TABLE";
				trlActivity.Schema = this._tableAttributes.SchemaName;
				trlActivity.DatabaseObject = this._tableAttributes.TableName;

				TableTrl trlItem = new TableTrl(trlActivity.ToString(), this.Connection, string.Empty);

				ObjectActivity activity = ObjectActivity.Create;

				NotificationInfo notification = new NotificationInfo(activity, trlItem);

				notification.Statement.Append(sb.ToString());

				// Save
				doeInfo.NotificationInfo.Add(notification);
			}


			return doeInfo;
		}

		private void CopyTableForm_Load(object sender, EventArgs e) {
			// Puts the cursor in the name field, the one field that starts empty.
			nameSchemaControl.NameControl.Focus();
		}
	}


}
