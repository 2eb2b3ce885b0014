/*
 * Shows a read-only grid of objects bound to an execution class, filtered by a combo box offering
 * All, Login, Application and Stored procedure. Setting Trl sets up the grid: its columns, a
 * generated UNION script, a parameter array filled with Trl.Name, and the all-objects SQL. The
 * combo's change handler swaps the parameters, script and SQL to match the chosen filter.
 * BuildSqlStatement lists the databases on the connection and records their count in
 * CountParameter, which sizes the parameter arrays. The grid's hidden and visible columns carry
 * the fields the unbinding form reads back from selected rows.
 */
using System;
using System.Text;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ExecutionClass {
	public class ExecutionClassUnbindObjectControl : BaseUserControl {
		private ITrl _trl;

        /// <summary>
        /// Shared by every instance; the hidden "type" column is still part of each row because the
        /// unbinding form reads drv["type"] when writing the unbind call.
        /// </summary>
        public static readonly GDColumnInfoCollection ColumnInfoesBindObject;
        /// <summary>
        /// Number of databases found by the latest BuildSqlStatement call; it stays 0 until that
        /// runs and is unchanged when no connection is found.
        /// </summary>
        int CountParameter;

        /// <summary>
        /// Visible columns are ordered by VisibleIndex: name 1, scope 3, objecttype 4, db 5; "type"
        /// gets -1 and Visible false.
        /// </summary>
        static ExecutionClassUnbindObjectControl() {
            ColumnInfoesBindObject = new GDColumnInfoCollection();
            var nameColumn = new GDColumnInfo();
            nameColumn.Caption = "Name";
            nameColumn.FieldName = "name";
            nameColumn.Name = "name";
            nameColumn.VisibleIndex = 1;
            nameColumn.Visible = true;

            var typeColumn = new GDColumnInfo();
            typeColumn.Caption = "Type";
            typeColumn.FieldName = "type";
            typeColumn.Name = "type";
            typeColumn.VisibleIndex = -1;
            typeColumn.Visible = false;

            var type1Column = new GDColumnInfo();
            type1Column.Caption = "Type";
            type1Column.FieldName = "objecttype";
            type1Column.Name = "objecttype";
            type1Column.VisibleIndex = 4;
            type1Column.Visible = true;

            var databaseColumn = new GDColumnInfo();
            databaseColumn.Caption = "Database";
            databaseColumn.FieldName = "db";
            databaseColumn.Name = "db";
            databaseColumn.VisibleIndex = 5;
            databaseColumn.Visible = true;

            var scopeColumn = new GDColumnInfo();
            scopeColumn.Caption = "Scope";
            scopeColumn.FieldName = "scope";
            scopeColumn.Name = "scope";
            scopeColumn.VisibleIndex = 3;
            scopeColumn.Visible = true;

            ColumnInfoesBindObject.AddRange(new[] { nameColumn, typeColumn, scopeColumn, type1Column, databaseColumn });
        }

		/// <summary>
		/// A null value is ignored and the previous Trl is kept, so the grid is only configured for
		/// a real object.
		/// </summary>
		public ITrl Trl {
			get { return _trl; }
			set {
				if (value == null) {
					return;
				}
				_trl = value;
                SqlFetchGridControlBindObjects.Trl = value;
                sqlFetchGridControl_bindObjects.ColumnInfoes = ColumnInfoesBindObject;

                // BuildSqlStatement runs before the array is sized because it sets CountParameter;
                // with 3 databases the array gets 3 + 2 = 5 entries, each Trl.Name.
                sqlFetchGridControl_bindObjects.SqlScript = BuildSqlStatement();
                sqlFetchGridControl_bindObjects.Parameters = new object[CountParameter + 2];
                for (int j = 0; j < CountParameter + 2; j++) {
                    sqlFetchGridControl_bindObjects.Parameters[j] = Trl.Name;
                }
                sqlFetchGridControl_bindObjects.Sql = GlobalSql.SqlBindObjectList;
			}
		}
		/// <summary>
		/// Exposes the grid so the unbinding form can read the selected rows.
		/// </summary>
		public SqlFetchGridControl SqlFetchGridControlBindObjects {
			get { return sqlFetchGridControl_bindObjects; }
		}

		#region constructor

		public ExecutionClassUnbindObjectControl() {
			InitializeComponent();
            // The combo is filled after InitializeComponent creates it; if the change handler
            // fires on the "All" text, it returns because Trl is still null.
            Fill_ComboBoxBindObjectTypes();
        }

		#endregion

        #region private method

        private void Fill_ComboBoxBindObjectTypes() {
            comboBoxEdit_bindObjectType.Properties.Items.Add("All");
            comboBoxEdit_bindObjectType.Properties.Items.Add("Login");
            comboBoxEdit_bindObjectType.Properties.Items.Add("Application");
            comboBoxEdit_bindObjectType.Properties.Items.Add("Stored procedure");
            comboBoxEdit_bindObjectType.Text = "All";
        }

        /// <summary>
        /// Rebuilds the grid's query for the chosen filter; it does nothing in the designer or
        /// before Trl is set.
        /// </summary>
        private void comboBoxEdit_bindObjectType_SelectedValueChanged(object sender, EventArgs e) {
            if (Global.InDesignMode) return;

            string s = comboBoxEdit_bindObjectType.Text;
            if (Trl == null)
                return;
            switch (s) {
                // An empty selection is treated the same as "All".
                case "":
                case "All":
                    // The array is sized from CountParameter as set by the latest
                    // BuildSqlStatement call, before this case rebuilds the script.
                    sqlFetchGridControl_bindObjects.Parameters = new object[CountParameter + 2];
                    for (int i = 0; i < CountParameter + 2; i++) {
                        sqlFetchGridControl_bindObjects.Parameters[i] = Trl.Name;
                    }
                    sqlFetchGridControl_bindObjects.SqlScript = BuildSqlStatement();
                    sqlFetchGridControl_bindObjects.Sql = GlobalSql.SqlBindObjectList;
                    break;
                case "Login":
                    // Login and Application listings take one parameter and no generated script.
                    sqlFetchGridControl_bindObjects.Parameters = new object[1];
                    sqlFetchGridControl_bindObjects.Parameters[0] = Trl.Name;
                    sqlFetchGridControl_bindObjects.SqlScript = "";
                    sqlFetchGridControl_bindObjects.Sql = GlobalSql.SqlLoginBindObjectList;
                    break;
                case "Application":
                    sqlFetchGridControl_bindObjects.Parameters = new object[1];
                    sqlFetchGridControl_bindObjects.Parameters[0] = Trl.Name;
                    sqlFetchGridControl_bindObjects.SqlScript = "";
                    sqlFetchGridControl_bindObjects.Sql = GlobalSql.SqlApplicationBindObjectList;
                    break;
                case "Stored procedure":
                    // One parameter per database, matching one union branch per database in the
                    // script.
                    sqlFetchGridControl_bindObjects.Parameters = new object[CountParameter];
                    for (int i = 0; i < CountParameter; i++) {
                        sqlFetchGridControl_bindObjects.Parameters[i] = Trl.Name;
                    }
                    sqlFetchGridControl_bindObjects.SqlScript = BuildSqlStatement();
                    sqlFetchGridControl_bindObjects.Sql = GlobalSql.SqlProcedureBindObjectList;
                    break;
            }
        }

        private String BuildSqlStatement() {
            var sb = new StringBuilder();
            var connection = (Trl == null) ? Global.CurrentConnection : Trl.Connection;
            if (connection == null) return "";
            // The SQL text is picked for this connection's server version.
            System.Data.IDataReader reader = connection.Query(GlobalSql.SqlListAllDatabase.Version(connection, false).Sql);
            var tblGDAll = new System.Data.DataTable();
            var columnName = new System.Data.DataColumn("Name");
            tblGDAll.Columns.Add(columnName);
            while (reader.Read()) {
                var newRow = tblGDAll.NewRow();
                newRow["Name"] = reader[0];
                tblGDAll.Rows.Add(newRow);
            }
            CountParameter = tblGDAll.Rows.Count;
            for (int i = 0; i < tblGDAll.Rows.Count; i++) {
                String dbname = QuotedUtil.Quote(Trl.Connection, tblGDAll.Rows[i]["Name"].ToString(), true);
                sb.Append(GlobalSql.SqlProcedureBindObjectReplace.Version(connection, false).Sql.Replace("@Database", dbname));
                if (i < tblGDAll.Rows.Count - 1) {
                    sb.AppendLine(" UNION ");
                }
            }

            // The reader is closed only after every row has been copied into the table.
            reader.Close();
            reader.Dispose();

            return sb.ToString();
        }

        #endregion

        #region dispose

		/// <summary>
		/// Disposes designer components, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region web form designer generated code

		/// <summary>
		/// Designer layout: combo box, label and read-only grid, with the combo's
		/// SelectedValueChanged handler attached here.
		/// </summary>
		private void InitializeComponent() {
			comboBoxEdit_bindObjectType = new DevExpress.XtraEditors.ComboBoxEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
			sqlFetchGridControl_bindObjects = new SqlFetchGridControl();
			((System.ComponentModel.ISupportInitialize)(comboBoxEdit_bindObjectType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(sqlFetchGridControl_bindObjects)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(sqlFetchGridControl_bindObjects.GridView)).BeginInit();
			this.SuspendLayout();
			// 
			// comboBoxEdit_bindObjectType
			// 
			comboBoxEdit_bindObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.helpTopicProvider.SetHelpFile(comboBoxEdit_bindObjectType, "");
			this.helpTopicProvider.SetHelpTopic(comboBoxEdit_bindObjectType, "");
			comboBoxEdit_bindObjectType.Location = new System.Drawing.Point(132, 14);
			comboBoxEdit_bindObjectType.Name = "comboBoxEdit_bindObjectType";
			comboBoxEdit_bindObjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			comboBoxEdit_bindObjectType.Size = new System.Drawing.Size(246, 20);
			comboBoxEdit_bindObjectType.TabIndex = 0;
			comboBoxEdit_bindObjectType.SelectedValueChanged += new EventHandler(comboBoxEdit_bindObjectType_SelectedValueChanged);
			// 
            // labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(labelControl1, "");
			labelControl1.Location = new System.Drawing.Point(10, 17);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new System.Drawing.Size(117, 13);
			labelControl1.TabIndex = 1;
			labelControl1.Text = @"Show object binding for:";
			// 
			// sqlFetchGridControl_bindObjects
			// 
			sqlFetchGridControl_bindObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			sqlFetchGridControl_bindObjects.Connection = null;
			sqlFetchGridControl_bindObjects.GridView.GridControl = sqlFetchGridControl_bindObjects;
			sqlFetchGridControl_bindObjects.GridView.Name = "gridView";
			sqlFetchGridControl_bindObjects.GridView.OptionsBehavior.ReadOnly = true;
			sqlFetchGridControl_bindObjects.GridView.OptionsView.ShowGroupPanel = false;
			this.helpTopicProvider.SetHelpFile(sqlFetchGridControl_bindObjects, "");
			this.helpTopicProvider.SetHelpTopic(sqlFetchGridControl_bindObjects, "");
			sqlFetchGridControl_bindObjects.Location = new System.Drawing.Point(10, 39);
			sqlFetchGridControl_bindObjects.MainView = sqlFetchGridControl_bindObjects.GridView;
			sqlFetchGridControl_bindObjects.Name = "sqlFetchGridControl_bindObjects";
			sqlFetchGridControl_bindObjects.Parameters = null;
			sqlFetchGridControl_bindObjects.Size = new System.Drawing.Size(368, 204);
			sqlFetchGridControl_bindObjects.Sql = null;
			sqlFetchGridControl_bindObjects.TabIndex = 2;
			sqlFetchGridControl_bindObjects.Trl = null;
			sqlFetchGridControl_bindObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            sqlFetchGridControl_bindObjects.GridView});
			// 
			// ExecutionClassUnbindObjectControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(sqlFetchGridControl_bindObjects);
			this.Controls.Add(labelControl1);
			this.Controls.Add(comboBoxEdit_bindObjectType);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ExecutionClassUnbindObjectControl";
			this.Size = new System.Drawing.Size(388, 259);
			((System.ComponentModel.ISupportInitialize)(comboBoxEdit_bindObjectType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(sqlFetchGridControl_bindObjects.GridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(sqlFetchGridControl_bindObjects)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region components

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_bindObjectType;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private SqlFetchGridControl sqlFetchGridControl_bindObjects;

		#endregion
	}
}
