/*
 * A WinForms user control for choosing a binding object: the user picks a type (login, application
 * or stored procedure), then a scope, then an object from a SQL-backed popup grid. On load it
 * resolves a connection, loads a bind-object trl collection, and fills the type combo, defaulting
 * it to Login. When the type changes, the grid's columns and query and the scope combo's query are
 * swapped to match that type. For stored procedures, the scope text is passed as the database
 * parameter, falling back to "master". This happens both on a type change and when the picker
 * gains focus, and changing the scope clears the picked object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.BindObject;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ExecutionClass {
    public class ExecutionClassBindObjectControl : Quest.Toad.Controls.BaseUserControl {

        /// <summary>
        /// Column layouts are built once in the static constructor and shared by every instance;
        /// the type handler assigns one of them to the picker.
        /// </summary>
        public static readonly GDColumnInfoCollection ColumnInfoesLogin;
        private static readonly GDColumnInfoCollection ColumnInfoesApplication;
        private static readonly GDColumnInfoCollection ColumnInfoesProcedure;

        /// <summary>
        /// These strings fill the type combo and are also matched as the switch labels in the type
        /// handler, so renaming one changes both the shown item and which query set is chosen.
        /// </summary>
        public const string BINDINGOBJECTTYPE_LOGIN = "Login";
        public const string BINDINGOBJECTTYPE_APPLICATION = "Application";
        public const string BINDINGOBJECTTYPE_STOREDPROCEDURE = "Stored procedure";

        private ITrl _trl;
        /// <summary>
        /// Filled in Control_Load from BindObjectListTrl.GetTrls().
        /// </summary>
        private TrlCollection bindObjectTrls = null;

        private IContainer components = null;
        private XtraTabControl xtraTabControl;
        private XtraTabPage xtraTabPage2;
        private ComboBoxEdit comboBoxEdit_bindingObjectType;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SqlFetchComboBox comboBoxEdit_scope;
        private LabelControl labelControl3;
        private PopupGridPickerControl popupGridPickerControl;

        static ExecutionClassBindObjectControl() {

            ColumnInfoesLogin = new GDColumnInfoCollection();
            ColumnInfoesApplication = new GDColumnInfoCollection();
            ColumnInfoesProcedure = new GDColumnInfoCollection();

            #region ColumnInfoesLogin
            ColumnInfoesLogin.AddRange(new GDColumnInfo[] {
				new GDColumnInfo{
					Caption = "Name",
					Name = "name",
					FieldName = "name",
					VisibleIndex = 1,
					Visible = true
				},
				new GDColumnInfo{
					Caption = "Fullname",
					Name = "fullname",
					FieldName = "fullname",
					VisibleIndex = 2,
					Visible = true
				},
				new GDColumnInfo{
					Caption = "Type",
					Name = "type",
					FieldName = "type",
					VisibleIndex = 3,
					Visible = true
				}
			}
);
			#endregion

			#region ColumnInfoesApplication
			ColumnInfoesApplication.AddRange(new GDColumnInfo[] {
				new GDColumnInfo{
					Caption = "Program name",
					Name = "name",
					FieldName = "name",
					VisibleIndex = 1,
					Visible = true
				},
				new GDColumnInfo{
					Caption = "Execution class",
					Name = "execlass",
					FieldName = "execlass",
					VisibleIndex = 2,
					Visible = true
				},
				new GDColumnInfo{
					Caption = "Type",
					Name = "type",
					FieldName = "type",
					VisibleIndex = 3,
					Visible = true
				}
			}
);
			#endregion

			#region ColumnInfoesProcedure
			// VisibleIndex, not declaration order, sets the display order, so Create date (3)
			// shows before Type (4).
			ColumnInfoesProcedure.AddRange(new GDColumnInfo[] {
				new GDColumnInfo{
					Caption = "Name",
					Name = "name",
					FieldName = "name",
					VisibleIndex = 1,
					Visible = true
				},
				new GDColumnInfo{
					Caption = "Owner",
					Name = "owner",
					FieldName = "owner",
					VisibleIndex = 2,
					Visible = true
				},
				new GDColumnInfo{
					Caption = "Type",
					Name = "type",
					FieldName = "type",
					VisibleIndex = 4,
					Visible = true
				},
				new GDColumnInfo{
					Caption = "Create date",
					Name = "crdate",
					FieldName = "crdate",
					VisibleIndex = 3,
					Visible = true
				}
			}
);
			#endregion

		}

		public ExecutionClassBindObjectControl() {
            InitializeComponent();
        }
        public ITrl Trl {
            get {
                return this._trl;
            }
            set {
                this._trl = value;
            }
        }

        public PopupGridPickerControl PopupGridPickerControl {
            get {
                return popupGridPickerControl;
            }
        }

        /// <summary>
        /// An empty scope text is reported as "All"; any other text, including whitespace, is
        /// returned unchanged.
        /// </summary>
        public string BindObjectScope {
            get {
                return comboBoxEdit_scope.Text == string.Empty ? "All" : comboBoxEdit_scope.Text;
            }
        }

        /// <summary>
        /// Returns early in design mode so the designer never opens a connection. The trl's own
        /// connection is used only when both Trl and its Connection are non-null; otherwise the
        /// global current connection is used.
        /// </summary>
        public void Control_Load(object sender, EventArgs args) {
            if (Global.InDesignMode)
                return;

            IConnection connection = Trl != null && Trl.Connection != null ? Trl.Connection : Global.CurrentConnection;

            var trl = new BindObjectListTrl(connection, Trl.Name);
            this.bindObjectTrls = trl.GetTrls();

            Filling_BindObjectTypes();

            // Sets the login query after the combo is filled, matching the Login default that
            // Filling_BindObjectTypes puts in the combo.
            popupGridPickerControl.Sql = GlobalSql.SqlLoginBindObjects;
        }

        private void comboBoxEdit_bindingObjectType_SelectedValueChanged(object sender, EventArgs e) {
            if (Global.InDesignMode)
                return;

            // Uses the combo's text, which must match one of the BINDINGOBJECTTYPE constants to
            // pick a query set.
            string bindObjectType = comboBoxEdit_bindingObjectType.Text;

            if (Trl == null)
                return;

            string prefix = string.Empty;

            // An empty type text is handled the same as Login.
            switch (bindObjectType) {
                case "":
                case BINDINGOBJECTTYPE_LOGIN:
                    popupGridPickerControl.ColumnInfoes = ColumnInfoesLogin;
                    popupGridPickerControl.Sql = GlobalSql.SqlLoginBindObjects;
                    comboBoxEdit_scope.Sql = GlobalSql.SqlApplicationScopes;
                    prefix = "lg";
                    break;
                case BINDINGOBJECTTYPE_APPLICATION:
                    popupGridPickerControl.ColumnInfoes = ColumnInfoesApplication;
                    popupGridPickerControl.Sql = GlobalSql.SqlApplicationBindObjects;
                    comboBoxEdit_scope.Sql = GlobalSql.SqlLoginScopes;
                    prefix = "ap";
                    break;
                case BINDINGOBJECTTYPE_STOREDPROCEDURE:
                    popupGridPickerControl.ColumnInfoes = ColumnInfoesProcedure;
                    popupGridPickerControl.Sql = GlobalSql.SqlProcedureBindObjects;
                    // The scope is trimmed only for the emptiness test, so a scope of "  " gives
                    // "master", while "sales" is passed as-is. The same name fills both query
                    // parameters.
                    string db = !string.IsNullOrEmpty(comboBoxEdit_scope.Text.Trim()) ? (string)comboBoxEdit_scope.Text : "master";
                    popupGridPickerControl.Parameters = new object[] { db, db };
                    comboBoxEdit_scope.Sql = GlobalSql.SqlDatabaseScopes;
                    prefix = "pr";
                    break;
                default:
                    // An unknown type empties the scope list but leaves the picker's previous
                    // columns and query in place.
                    this.comboBoxEdit_scope.Properties.Items.Clear();
                    break;
            }
            // Clears the scope text selection after the scope query is replaced.
            comboBoxEdit_scope.SelectedText = "";

            // The picker's text is set to the first column of the grid's first row. If that row is
            // null, the text becomes empty.
            DataRowView row = (DataRowView)popupGridPickerControl.GridView.GetRow(0);
            if (row != null)
                popupGridPickerControl.PopupContainerEdit.Text = row[0].ToString();
            else
                popupGridPickerControl.PopupContainerEdit.Text = "";
        }

        /// <summary>
        /// Items are added before the text is set, so the Login default is one of the listed items.
        /// </summary>
        private void Filling_BindObjectTypes() {
            this.comboBoxEdit_bindingObjectType.Properties.Items.Add(ExecutionClassBindObjectControl.BINDINGOBJECTTYPE_LOGIN);
            this.comboBoxEdit_bindingObjectType.Properties.Items.Add(ExecutionClassBindObjectControl.BINDINGOBJECTTYPE_APPLICATION);
            this.comboBoxEdit_bindingObjectType.Properties.Items.Add(ExecutionClassBindObjectControl.BINDINGOBJECTTYPE_STOREDPROCEDURE);
            this.comboBoxEdit_bindingObjectType.Text = ExecutionClassBindObjectControl.BINDINGOBJECTTYPE_LOGIN;
        }

        /// <summary>
        /// Rebuilds the database parameters on focus because the scope may have changed since the
        /// type was chosen. Only the stored-procedure type is affected.
        /// </summary>
        private void popupGridPickerControl_Enter(object sender, EventArgs e) {
            string bindObjectType = comboBoxEdit_bindingObjectType.Text;
            if (bindObjectType == ExecutionClassBindObjectControl.BINDINGOBJECTTYPE_STOREDPROCEDURE) {
                string db = this.comboBoxEdit_scope.Text.Trim() == string.Empty ? "master" : this.comboBoxEdit_scope.Text;
                popupGridPickerControl.Parameters = new object[] { db, db };
                popupGridPickerControl.Sql = GlobalSql.SqlProcedureBindObjects;
            }
        }

        /// <summary>
        /// Clears the picked object so a choice made under the previous scope is not kept.
        /// </summary>
        private void comboBoxEdit_scope_SelectedIndexChanged(object sender, EventArgs e) {
            popupGridPickerControl.PopupContainerEdit.Text = string.Empty;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The designer starts the picker with three hidden login-style columns, null Sql,
        /// Parameters and Connection, and the placeholder text "Select binding objects...";
        /// Control_Load and the type handler later replace these.
        /// </summary>
        private void InitializeComponent() {
            GDColumnInfo gdColumnInfo1 = new GDColumnInfo();
            GDColumnInfo gdColumnInfo2 = new GDColumnInfo();
            GDColumnInfo gdColumnInfo3 = new GDColumnInfo();
            this.xtraTabControl = new XtraTabControl();
            this.xtraTabPage2 = new XtraTabPage();
            this.popupGridPickerControl = new PopupGridPickerControl();
            this.comboBoxEdit_scope = new SqlFetchComboBox();
            this.labelControl3 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.comboBoxEdit_bindingObjectType = new ComboBoxEdit();
            this.labelControl1 = new LabelControl();
            ((ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((ISupportInitialize)(this.popupGridPickerControl.PopupContainerEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.comboBoxEdit_scope.Properties)).BeginInit();
            ((ISupportInitialize)(this.comboBoxEdit_bindingObjectType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl, "");
            this.xtraTabControl.Location = new Point(0, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage2;
            this.xtraTabControl.Size = new Size(415, 361);
            this.xtraTabControl.TabIndex = 4;
            this.xtraTabControl.TabPages.AddRange(new XtraTabPage[] {
                this.xtraTabPage2});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.popupGridPickerControl);
            this.xtraTabPage2.Controls.Add(this.comboBoxEdit_scope);
            this.xtraTabPage2.Controls.Add(this.labelControl3);
            this.xtraTabPage2.Controls.Add(this.labelControl2);
            this.xtraTabPage2.Controls.Add(this.comboBoxEdit_bindingObjectType);
            this.xtraTabPage2.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage2, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage2, "");
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new Size(409, 333);
            this.xtraTabPage2.Text = "Bindings";
            // 
            // popupGridPickerControl
            // 
            this.popupGridPickerControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right)));
            gdColumnInfo1.Caption = "Name";
            gdColumnInfo1.FieldName = "name";
            gdColumnInfo1.Name = "name";
            gdColumnInfo1.Visible = false;
            gdColumnInfo1.VisibleIndex = 1;
            gdColumnInfo2.Caption = "Fullname";
            gdColumnInfo2.FieldName = "fullname";
            gdColumnInfo2.Name = "fullname";
            gdColumnInfo2.Visible = false;
            gdColumnInfo2.VisibleIndex = 2;
            gdColumnInfo3.Caption = "Type";
            gdColumnInfo3.FieldName = "type";
            gdColumnInfo3.Name = "type";
            gdColumnInfo3.Visible = false;
            gdColumnInfo3.VisibleIndex = 3;
            this.popupGridPickerControl.ColumnInfoes.AddRange(new GDColumnInfo[] {
                gdColumnInfo1,
                gdColumnInfo2,
                gdColumnInfo3});
            this.popupGridPickerControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.popupGridPickerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.popupGridPickerControl, "");
            this.popupGridPickerControl.Location = new Point(122, 80);
            this.popupGridPickerControl.Name = "popupGridPickerControl";
            this.popupGridPickerControl.Parameters = null;
            this.popupGridPickerControl.PopupContainerEdit.Dock = DockStyle.Fill;
            this.popupGridPickerControl.PopupContainerEdit.EditValue = "Select binding objects...";
            this.popupGridPickerControl.PopupContainerEdit.Location = new Point(0, 0);
            this.popupGridPickerControl.PopupContainerEdit.Name = "popupContainerEdit";
            this.popupGridPickerControl.PopupContainerEdit.Size = new Size(270, 20);
            this.popupGridPickerControl.PopupContainerEdit.TabIndex = 0;
            this.popupGridPickerControl.Size = new Size(270, 22);
            this.popupGridPickerControl.Sql = null;
            this.popupGridPickerControl.TabIndex = 6;
            this.popupGridPickerControl.Trl = null;
            this.popupGridPickerControl.Enter += new EventHandler(this.popupGridPickerControl_Enter);
            // 
            // comboBoxEdit_scope
            // 
            this.comboBoxEdit_scope.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.comboBoxEdit_scope.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.comboBoxEdit_scope, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit_scope, "");
            this.comboBoxEdit_scope.Location = new Point(122, 53);
            this.comboBoxEdit_scope.Name = "comboBoxEdit_scope";
            this.comboBoxEdit_scope.Parameters = null;
            this.comboBoxEdit_scope.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_scope.Size = new Size(270, 20);
            this.comboBoxEdit_scope.Sql = null;
            this.comboBoxEdit_scope.TabIndex = 5;
            this.comboBoxEdit_scope.Trl = null;
            this.comboBoxEdit_scope.SelectedIndexChanged += new EventHandler(this.comboBoxEdit_scope_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new Point(24, 60);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(79, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Scope of object:";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new Point(34, 89);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(71, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Binding object:";
            // 
            // comboBoxEdit_bindingObjectType
            // 
            this.comboBoxEdit_bindingObjectType.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.comboBoxEdit_bindingObjectType, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit_bindingObjectType, "");
            this.comboBoxEdit_bindingObjectType.Location = new Point(122, 24);
            this.comboBoxEdit_bindingObjectType.Name = "comboBoxEdit_bindingObjectType";
            this.comboBoxEdit_bindingObjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_bindingObjectType.Size = new Size(270, 20);
            this.comboBoxEdit_bindingObjectType.TabIndex = 2;
            this.comboBoxEdit_bindingObjectType.SelectedValueChanged += new EventHandler(this.comboBoxEdit_bindingObjectType_SelectedValueChanged);
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new Point(5, 27);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(96, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Binding object type:";
            // 
            // ExecutionClassBindObjectControl
            // 
            this.Controls.Add(this.xtraTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ExecutionClassBindObjectControl";
            this.Size = new Size(415, 361);
            this.Load += new EventHandler(this.Control_Load);
            ((ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            ((ISupportInitialize)(this.popupGridPickerControl.PopupContainerEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.comboBoxEdit_scope.Properties)).EndInit();
            ((ISupportInitialize)(this.comboBoxEdit_bindingObjectType.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
