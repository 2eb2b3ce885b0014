/*
 * Builds a Sybase ASE script that binds a rule to a table column or to a user-defined datatype, or
 * unbinds one when the form is opened in "unbind" mode. Initialize picks the visible panels from
 * the edited object's type and the CustomModeTag, and it loads the table and rule lists. Picking a
 * table reloads the column list. GetScript runs CheckForErrors, then writes a use statement, a
 * setuser when the owner differs from the session user, and an sp_bindrule or sp_unbindrule call.
 * The _unbind flag, set only in Initialize, decides both the validation and the script text.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Rule
{
    public sealed class BindRuleForm : SybaseBaseDoeForm
    {
        private System.ComponentModel.IContainer components;
        private DoePageControl doeGeneral;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private TrlListComboBox cbColumn;
        private TrlListComboBox cbTable;
        private LabelControl labelControl3;
        private TrlListComboBox cbRule;
        private CheckEdit ceFuture;
        private PanelControl panelControl2;
        private PanelControl tablePanelControl;
        private PanelControl rulePanelControl;
        private PanelControl ruleTypePanelControl;
        private ComboBoxEdit cbRuleType;
        private PanelControl futurePanelControl;
        private LabelControl labelControl4;
        /// <summary>
        /// Stays false unless Initialize sees the "unbind" tag; when true, the rule check is
        /// skipped and sp_unbindrule is written.
        /// </summary>
        private bool _unbind = false;

        #region Constructor

        public BindRuleForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Rule");
        }

        #endregion

        #region CheckForErrors

        private void CheckForErrors(ScriptInfo script)
        {
            // A rule is needed only when binding; text that matches no list item leaves
            // SelectedTrl null and counts as missing, which keeps GetScript from reading a null
            // SelectedTrl.
            if ((String.IsNullOrEmpty(cbRule.Text) || cbRule.SelectedTrl == null) && !_unbind)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing rule name"), Global.GetString("You need to enter a rule name"), doeGeneral, cbRule, null);
                script.Errors.Add(error);
            }
        }

        #endregion

        #region HandleType/Initialize

        protected override bool HandleType(ITrl trl)
        {
            // Only tables and user-defined datatypes can open this form.
            return trl is TableTrl || trl is UserDefinedDatatypeTrl;
        }

        protected override void Initialize()
        {
            if (Trl is TableTrl)
            {
                cbTable.TrlWithOwner = new TableListTrl(Trl.Parser.Schema, Trl.Connection);
                // List items are named owner.name, so the current table is found by joining
                // Parser.Extra[0] and its name, e.g. "dbo" and "orders" give "dbo.orders".
                cbTable.SelectItemByName(Trl.Parser.Extra[0] + "." + Trl.Name);
                tablePanelControl.Visible = true;
                futurePanelControl.Visible = false;
            }
            if (Trl is UserDefinedDatatypeTrl)
            {
                tablePanelControl.Visible = false;
                futurePanelControl.Visible = true;
            }

            // Unbinding fixes the table, hides the rule picker and shows the rule-type picker; the
            // chained assignment sets _unbind and that panel's visibility together.
            if (CustomModeTag is string && (string)CustomModeTag == "unbind")
            {
                cbTable.Enabled = false;
                rulePanelControl.Visible = false;
                ruleTypePanelControl.Visible = _unbind = true;
                Operation = @"Unbind";
            }
            else
            {
                ruleTypePanelControl.Visible = false;
                // The rule list is loaded only for binding, the only case that reads cbRule.
                cbRule.Trl = new RuleListTrl(Trl.Parser.Schema, Trl.Connection);
            }
        }

        #endregion

        #region GetScript

        /// <summary>
        /// Doubles each single quote so a name can sit inside a single-quoted SQL literal, e.g.
        /// o'brien becomes o''brien; null stays null.
        /// </summary>
        private static string Quote(string value)
        {
            return value?.Replace("'", "''");
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);

            NotificationInfo info = new NotificationInfo(ObjectActivity.None, Trl);

            if (script.Errors.Count > 0)
            {
                info.Append(Global.GetString("-- Errors encountered generating script") + "\n");
                info.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(info);
                return script;
            }

            var sqlBuilder = new AseSqlBuilder(Connection)
            {
                Batch = true
            };
            sqlBuilder.Use(Trl.Parser.Schema);

            // User for current session
            var currentUserTrl = new CurrentUserTrl(Trl.Parser.Schema, Connection);
            // The first row of the current-user query is taken as the session's user name.
            var userName = currentUserTrl.GetTrls()[0].Name;
            // The owner comes from the selected table if there is one, otherwise from the edited
            // object.
            var user = cbTable.SelectedTrl != null ? cbTable.SelectedTrl.Parser.Extra[0] : Trl.Parser.Extra[0];
            // if we changed table owner an setuser is needed
            if (!userName.Equals(user))
            {
                // Switches the session to the owner before the procedure call, e.g. session user
                // "sa" and owner "dbo" give setuser 'dbo'.
                sqlBuilder.AppendLine($"setuser '{Quote(user)}'").AppendLine(Connection.BatchTerminator);
            }


            var ruleType = string.Empty;
            if (_unbind)
            {
                sqlBuilder.Append("sp_unbindrule ");
                // Index 0 adds no argument; any other entry is passed as a double-quoted trailing
                // parameter.
                if (cbRuleType.SelectedIndex > 0)
                {
                    ruleType = $", \"{cbRuleType.Text}\"";
                }
            }
            else
            {
                sqlBuilder.Append("sp_bindrule ");
            }

            var future = string.Empty;
            // When a rule type follows and futureonly is not wanted, NULL holds that position so
            // the rule type stays last; e.g. an unchecked box with rule type index 1 gives
            // 'table.column', NULL, "type".
            if (ceFuture.Checked)
            {
                future = ", futureonly";
            }
            else if (cbRuleType.SelectedIndex > 0)
            {
                future = ", NULL";
            }

            if (Trl is TableTrl)
            {
                if (_unbind)
                {
                    // Unbinding a column names only 'table.column'; no rule is passed.
                    sqlBuilder.AppendLine(
                        $"'{Quote(cbTable.SelectedTrl.Name)}.{Quote(cbColumn.Text)}'{future}{ruleType}");
                }
                else
                {
                    sqlBuilder.AppendLine(
                        $"'{Quote(cbRule.SelectedTrl.Parser.Extra[0])}.{Quote(cbRule.Text)}', '{Quote(cbTable.SelectedTrl.Name)}.{Quote(cbColumn.Text)}'");
                }
            }
            else
            {
                if (_unbind)
                {
                    // The datatype name is written without quotes.
                    sqlBuilder.AppendLine($"{Trl.Name}{future}{ruleType}");
                }
                else
                {
                    sqlBuilder.AppendLine($"'{Quote(cbRule.SelectedTrl.Parser.Extra[0])}.{Quote(cbRule.Text)}', {Trl.Name}{future}");
                }
            }

            // The batch terminator closes the procedure call so it runs as its own batch.
            sqlBuilder.AppendLine(Connection.BatchTerminator);

            info.Append(sqlBuilder.ToString());
            script.NotificationInfo.Add(info);

            return script;
        }

        #endregion

        #region cbTable_SelectedIndexChanged

        private void cbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Trl is TableTrl)
            {
                // Columns are listed for the selected table and its owner; only table mode uses
                // the column picker.
                cbColumn.Trl = new ColumnListTrl(Trl.Parser.Schema, cbTable.SelectedTrl.Name, cbTable.SelectedTrl.Parser.Extra[0], null, Trl.Connection);
            }
        }

        #endregion

        #region Unbind

        public static void Unbind(object sender, ItemClickEventArgs e)
        {
            // Opens the editor through Alter with the "unbind" tag that Initialize checks.
            BaseDoeForm.Alter(sender, e, "unbind");
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Designer layout; it also wires cbTable's SelectedIndexChanged handler, which fills the
        /// column list.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BindRuleForm));
            this.doeGeneral = new DoePageControl();
            this.futurePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.ceFuture = new DevExpress.XtraEditors.CheckEdit();
            this.ruleTypePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cbRuleType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.rulePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cbRule = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.tablePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cbTable = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbColumn = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.futurePanelControl)).BeginInit();
            this.futurePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceFuture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ruleTypePanelControl)).BeginInit();
            this.ruleTypePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRuleType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rulePanelControl)).BeginInit();
            this.rulePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanelControl)).BeginInit();
            this.tablePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.futurePanelControl);
            this.doeGeneral.Controls.Add(this.ruleTypePanelControl);
            this.doeGeneral.Controls.Add(this.rulePanelControl);
            this.doeGeneral.Controls.Add(this.tablePanelControl);
            this.doeGeneral.Controls.Add(this.panelControl2);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // futurePanelControl
            // 
            this.futurePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.futurePanelControl.Controls.Add(this.ceFuture);
            resources.ApplyResources(this.futurePanelControl, "futurePanelControl");
            this.helpTopicProvider.SetHelpFile(this.futurePanelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.futurePanelControl, "");
            this.futurePanelControl.Name = "futurePanelControl";
            // 
            // ceFuture
            // 
            this.helpTopicProvider.SetHelpFile(this.ceFuture, "");
            this.helpTopicProvider.SetHelpTopic(this.ceFuture, "");
            resources.ApplyResources(this.ceFuture, "ceFuture");
            this.ceFuture.Name = "ceFuture";
            this.ceFuture.Properties.Caption = resources.GetString("ceFuture.Properties.Caption");
            // 
            // ruleTypePanelControl
            // 
            this.ruleTypePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ruleTypePanelControl.Controls.Add(this.cbRuleType);
            this.ruleTypePanelControl.Controls.Add(this.labelControl4);
            resources.ApplyResources(this.ruleTypePanelControl, "ruleTypePanelControl");
            this.helpTopicProvider.SetHelpFile(this.ruleTypePanelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.ruleTypePanelControl, "");
            this.ruleTypePanelControl.Name = "ruleTypePanelControl";
            // 
            // cbRuleType
            // 
            resources.ApplyResources(this.cbRuleType, "cbRuleType");
            this.helpTopicProvider.SetHelpFile(this.cbRuleType, "");
            this.helpTopicProvider.SetHelpTopic(this.cbRuleType, "");
            this.cbRuleType.Name = "cbRuleType";
            this.cbRuleType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbRuleType.Properties.Buttons"))))});
            this.cbRuleType.Properties.Items.AddRange(new object[] {
            resources.GetString("cbRuleType.Properties.Items"),
            resources.GetString("cbRuleType.Properties.Items1"),
            resources.GetString("cbRuleType.Properties.Items2")});
            this.cbRuleType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // rulePanelControl
            // 
            this.rulePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rulePanelControl.Controls.Add(this.cbRule);
            this.rulePanelControl.Controls.Add(this.labelControl3);
            resources.ApplyResources(this.rulePanelControl, "rulePanelControl");
            this.helpTopicProvider.SetHelpFile(this.rulePanelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.rulePanelControl, "");
            this.rulePanelControl.Name = "rulePanelControl";
            // 
            // cbRule
            // 
            resources.ApplyResources(this.cbRule, "cbRule");
            this.helpTopicProvider.SetHelpFile(this.cbRule, "");
            this.helpTopicProvider.SetHelpTopic(this.cbRule, "");
            this.cbRule.Name = "cbRule";
            this.cbRule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbRule.Properties.Buttons"))))});
            this.cbRule.Trl = null;
            this.cbRule.TrlWithOwner = null;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // tablePanelControl
            // 
            this.tablePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tablePanelControl.Controls.Add(this.cbTable);
            this.tablePanelControl.Controls.Add(this.labelControl1);
            this.tablePanelControl.Controls.Add(this.labelControl2);
            this.tablePanelControl.Controls.Add(this.cbColumn);
            resources.ApplyResources(this.tablePanelControl, "tablePanelControl");
            this.helpTopicProvider.SetHelpFile(this.tablePanelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tablePanelControl, "");
            this.tablePanelControl.Name = "tablePanelControl";
            // 
            // cbTable
            // 
            resources.ApplyResources(this.cbTable, "cbTable");
            this.helpTopicProvider.SetHelpFile(this.cbTable, "");
            this.helpTopicProvider.SetHelpTopic(this.cbTable, "");
            this.cbTable.Name = "cbTable";
            this.cbTable.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbTable.Properties.Buttons"))))});
            this.cbTable.Trl = null;
            this.cbTable.TrlWithOwner = null;
            this.cbTable.SelectedIndexChanged += new System.EventHandler(this.cbTable_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // cbColumn
            // 
            resources.ApplyResources(this.cbColumn, "cbColumn");
            this.helpTopicProvider.SetHelpFile(this.cbColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.cbColumn, "");
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbColumn.Properties.Buttons"))))});
            this.cbColumn.Trl = null;
            this.cbColumn.TrlWithOwner = null;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            // 
            // BindRuleForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "BindRuleForm";
            this.Pages.AddRange(new DoePageControl[] {
            this.doeGeneral});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.futurePanelControl)).EndInit();
            this.futurePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceFuture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ruleTypePanelControl)).EndInit();
            this.ruleTypePanelControl.ResumeLayout(false);
            this.ruleTypePanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRuleType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rulePanelControl)).EndInit();
            this.rulePanelControl.ResumeLayout(false);
            this.rulePanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanelControl)).EndInit();
            this.tablePanelControl.ResumeLayout(false);
            this.tablePanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbColumn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
