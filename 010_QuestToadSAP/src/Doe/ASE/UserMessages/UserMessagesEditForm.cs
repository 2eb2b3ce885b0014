/*
 * Edits a user-defined message: its number, language, description text and with-log and replace
 * flags, plus the objects it is bound to, chosen in a picker on a second page. Initialize fills
 * the controls from the connection and, when altering or creating from an existing message, from
 * the UserMessagesTrl. GetScript runs CheckForErrors first. It then writes a create statement
 * through AseSqlBuilder, or for an alter an sp_addmessage 'replace' statement. In both cases
 * AppendBindings adds sp_bindmsg and sp_unbindmsg batches, found by comparing the picker's
 * Selected and OldSelected dictionaries. txtName_EditValueChanged clears any number below 20000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraCharts.Native;
using Quest.Toad.Controls.Docking;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.UserMessages;
using Quest.Toad.Themes;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.UserMessages
{
	/// <summary>
	/// Shows two pages, doeGeneral for the message fields and doeBinding for the picker, plus the
	/// SQL page enabled in InitializeComponent.
	/// </summary>
	public class UserMessagesEditForm : SybaseBaseDoeForm
	{
		private IContainer components;
		private DoePageControl doeGeneral;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private Quest.Toad.Editor.EditorControl txtEditControl;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit txtName;
		private DevExpress.XtraEditors.LabelControl lbErrorNum;
		private DevExpress.XtraEditors.CheckEdit chkWithLog;
		private DevExpress.XtraEditors.CheckEdit chkReplace;
		private TrlListComboBox cmbLang;
		private DoePageControl doeBinding;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private UserMessageTreeListPickerControl userMessageTreeListPickerControl1;
	    private readonly ArrayList _currentMembers = new ArrayList();
	    public UserMessagesEditForm()
		{
			this.InitializeComponent();

            this.DatabaseType = Global.GetString("UserMessages");

        }
		
		
		/// <summary>
		/// Adds at most one error, because each check returns on failure: a missing number hides a
		/// missing description. Each ScriptError names the page and control to focus when it is
		/// selected.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
			// Check for Error number
			if (String.IsNullOrEmpty(txtName.Text))
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing Error Message Number"), Global.GetString("You need to select a Error Message Number"), this.doeGeneral, this.txtName);
				
				script.Errors.Add(scriptError);
				return;
			}

			// Check for description
			if (String.IsNullOrEmpty(this.txtEditControl.Editor.Text))
			{
				ScriptError scriptError = new ScriptError(Global.GetString("Missing Description"), Global.GetString("You need to Descriptione"), this.doeGeneral, this.txtEditControl);
				script.Errors.Add(scriptError);
				return;
			}
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		protected override  void Initialize()
		{
			// The general page is hidden only when the invoking action ID equals the exact string
			// "Binding Constain", which leaves just the binding page.
			doeGeneral.ShowPage = (InvokingAction.ActionID != "Binding Constain");

            userMessageTreeListPickerControl1.Trl = Trl;

            // chkWithLog is enabled only when the first current-user row is named "dbo", compared
            // case-insensitively. With no rows, its enabled state stays as designed.
            CurrentUserTrl currentUserTrl = new CurrentUserTrl(Trl.Parser.Schema, Connection);
		    var cmbUserLang= new LanguageListTrl(Connection);
		    cmbLang.Trl=cmbUserLang;
		    cmbLang.SelectedIndex = 0;
		    if (currentUserTrl.GetTrlCount() > 0)
		    {
		        UserTrl userTrl = (UserTrl) currentUserTrl.GetTrls()[0];
                chkWithLog.Enabled = userTrl.Name.ToLower() == "dbo";
                chkWithLog.Checked = false;
		    }

            if (IsCreateLike || IsAlter)
            {
                var trl = Trl as UserMessagesTrl;
                cmbLang.SelectItemByName(trl.UserMessageData.Language);
                txtName.Text = trl.Name;
                
                txtEditControl.Editor.Text = trl.UserMessageData.Description;
                // The box is checked only when the stored Dlevel string is exactly "128".
                chkWithLog.Checked = trl.UserMessageData.Dlevel == "128";
                // When altering, the number is locked and replace is forced on and disabled.
                if (IsAlter)
                {
                    chkReplace.Enabled = false;
                    chkReplace.Checked = IsAlter;
                    txtName.Enabled = false;
                }
                cmbLang.SelectItemByName(trl.UserMessageData.Language);
            }

            if (IsAlter)
            {
                cmbLang.Enabled = false;
            }
            // Create-like copies the existing fields but clears the number, so CheckForErrors
            // flags it until a new one is typed.
            if (IsCreateLike)
            {
                txtName.Text = string.Empty;
            }
        }

		protected override bool HandleType(ITrl trl)
		{
			return trl is UserMessagesTrl;
		}

		// return a script info object with the correct SQL
		// added to the NotificationInfo
		public override ScriptInfo GetScript()
		{
			// Errors are gathered first; either branch then returns a notification that holds only
			// the two error comment lines.
			ScriptInfo scriptInfo = new ScriptInfo();
			CheckForErrors(scriptInfo);

            if (IsAlter)
            {
                NotificationInfo gennot = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Alter, Trl);
                if (scriptInfo.Errors.Count > 0)
                {
                    gennot.Append(Global.GetString("-- Errors encountered generating script"));
                    gennot.Append("\n");
                    gennot.Append(Global.GetString("-- Select items in the error list to the left"));

                    scriptInfo.NotificationInfo.Add(gennot);
                    return scriptInfo;
                }

                var trl = Trl as UserMessagesTrl;

            
                var script = string.Empty;

            bool withLog = false;
                // When chkWithLog is disabled, short-circuiting skips the with-log comparison and
                // only a description change counts. Example: stored WithLog true, box enabled and
                // unchecked gives a script. The description has its double quotes doubled, and the
                // flag is written as bool.ToString, "True" or "False".
                if ((chkWithLog.Enabled && (withLog=!(chkWithLog.Checked == trl.UserMessageData.WithLog))) || txtEditControl.Editor.Text != trl.UserMessageData.Description)
                    script = string.Format("EXEC sp_addmessage {0},\"{1}\",{2},{3},'replace' ", trl.Name, (txtEditControl.Editor.Text ?? string.Empty).Replace("\"", "\"\""), cmbLang.Text, chkWithLog.Checked.ToString()); 
                Dictionary<string, string> selected = userMessageTreeListPickerControl1.Selected;
                Dictionary<string, string> oldSelected = userMessageTreeListPickerControl1.OldSelected;

                Dictionary<string, string> largedict;
                Dictionary<string, string> shortdict;
                // Detects changed bindings by checking every key of the larger dictionary against
                // the smaller. Example: old {a,b} and new {a,c} have equal counts, but c is
                // missing from old, so deleted becomes true.
                if (selected.Count >= oldSelected.Count)
                {
                    largedict = selected;
                    shortdict = oldSelected;
                }
                else
                {
                    largedict = oldSelected;
                    shortdict = selected;
                }
                bool deleted = false;
                foreach (KeyValuePair<string, string> pair in largedict)
                {
                    if (!shortdict.ContainsKey(pair.Key))
                    {
                        deleted = true;
                        break;
                    }
                }
                // If neither the text, the count nor the keys changed, no notification is added
                // and the alter yields an empty script. An empty script still appends a newline
                // before the bindings.
                if (!String.IsNullOrEmpty(script) || !(selected.Count==oldSelected.Count) || deleted)
                {
                    gennot.Append(script);
                    gennot.Append("\n");
                    AppendBindings(gennot);
                    scriptInfo.NotificationInfo.Add(gennot);
                }

            }
            else
            {
                NotificationInfo gennot = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Create, Trl);
                if (scriptInfo.Errors.Count > 0)
                {
                    gennot.Append(Global.GetString("-- Errors encountered generating script"));
                    gennot.Append("\n");
                    gennot.Append(Global.GetString("-- Select items in the error list to the left"));

                    scriptInfo.NotificationInfo.Add(gennot);
                    return scriptInfo;
                }

                // Builds the create in batch mode after a use of the schema's database; chkReplace
                // is passed through to the builder.
                AseSqlBuilder quoter = new AseSqlBuilder(Trl.Connection);
                quoter.Batch = true;
                quoter.Use(Trl.Parser.Schema);
                quoter.CreateUserMessages(txtName.Text, cmbLang.Text, txtEditControl.Editor.Text, chkWithLog.Checked,
                    chkReplace.Checked);

                gennot.Append(quoter.ToString());
                AppendBindings(gennot);
                scriptInfo.NotificationInfo.Add(gennot);
            }
			return scriptInfo;
		}

        /// <summary>
        /// Picker keys are expected as "owner.object": element 0 of the split is the owner and
        /// element 1 the object. A key without a dot makes index 1 throw.
        /// </summary>
        private void AppendBindings(NotificationInfo ninfo)
        {
            // Owners equal to this login name, compared case-sensitively, are bound without a
            // setuser wrapper.
            string dbo = Connection.ConnectOptions.TrueUserName;
            StringBuilder bindings=new StringBuilder();
            string bind = "EXEC sp_bindmsg '{0}',{1}";
            string unbind = "EXEC sp_unbindmsg '{0}',{1}";
            Dictionary<string, string> selected = userMessageTreeListPickerControl1.Selected;
            // A copy is taken so removing keys below leaves the picker's own OldSelected
            // untouched.
            Dictionary<string, string> oldSelected = new Dictionary<string, string>(userMessageTreeListPickerControl1.OldSelected);


            // Keys found in both dictionaries are removed from a local copy of the picker's OldSelected.
            // After this loop, the copy holds only the objects that were deselected, and those
            // are unbound below.
            foreach (var pair in selected)
            {
                if (oldSelected.ContainsKey(pair.Key))
                {
                    oldSelected.Remove(pair.Key);
                    continue;
                }
                // Example: key "joe.tab1" under login "sa" with number 20001 gives setuser 'joe',
                // EXEC sp_bindmsg 'tab1',20001 and a bare setuser, each followed by the batch
                // terminator. Single quotes in names are doubled; the number is inserted unquoted.
                if (!dbo.Equals(pair.Key.Split('.')[0]))
                {
                    bindings.AppendLine(string.Format("setuser '{0}'",pair.Key.Split('.')[0].Replace("'", "''"))).AppendLine(Connection.BatchTerminator);
                }
                bindings.AppendLine(string.Format(bind, pair.Key.Split('.')[1].Replace("'", "''"), txtName.Text)).AppendLine(Connection.BatchTerminator);
                if (!dbo.Equals(pair.Key.Split('.')[0]))
                {
                    bindings.AppendLine("setuser").AppendLine(Connection.BatchTerminator);
                }

            }
            // What is left in the copy was deselected, so these are unbound with the same setuser
            // wrapping.
            foreach (var pair in oldSelected)
            {
                if (!dbo.Equals(pair.Key.Split('.')[0]))
                {
                    bindings.AppendLine(string.Format("setuser '{0}'", pair.Key.Split('.')[0].Replace("'", "''"))).AppendLine(Connection.BatchTerminator);
                }
                bindings.AppendLine(string.Format(unbind,
                    pair.Key.Split('.')[1].Replace("'", "''"), txtName.Text)).AppendLine(Connection.BatchTerminator);
                if (!dbo.Equals(pair.Key.Split('.')[0]))
                {
                    bindings.AppendLine("setuser").AppendLine(Connection.BatchTerminator);
                }
            }


            // Appended as one block, which is empty when nothing was added or removed.
            ninfo.Append(bindings.ToString());
        }

        /// <summary>
        /// Non-numeric text or a value beyond Int32 makes Convert.ToInt32 throw. Clearing the text
        /// raises this handler again, and the empty check then skips it.
        /// </summary>
        private void txtName_EditValueChanged(object sender, EventArgs e)
        {
            if(!String.IsNullOrEmpty(txtName.Text))
            {
                int v = Convert.ToInt32(txtName.Text);
                if (v < 20000)
                {
                    MessageBox.Show("The message number for a user-defined message must be 20000 or greater.");
                    txtName.Text = String.Empty;
                }
            }
        }
        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not when called from a
			// finalizer.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Component Designer generated code
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserMessagesEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.txtEditControl = new Quest.Toad.Editor.EditorControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cmbLang = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.chkReplace = new DevExpress.XtraEditors.CheckEdit();
            this.chkWithLog = new DevExpress.XtraEditors.CheckEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lbErrorNum = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeBinding = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.userMessageTreeListPickerControl1 = new Quest.Toad.SAP.Doe.ASE.UserMessages.UserMessageTreeListPickerControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLang.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWithLog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.doeBinding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.txtEditControl);
            this.doeGeneral.Controls.Add(this.panelControl2);
            this.doeGeneral.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // txtEditControl
            // 
            this.txtEditControl.AllowDrop = true;
            this.txtEditControl.AutoList = true;
            resources.ApplyResources(this.txtEditControl, "txtEditControl");
            this.txtEditControl.EditorForm = null;
            this.txtEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.txtEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.txtEditControl, "");
            this.txtEditControl.HighlightDateRangeLabels = false;
            this.txtEditControl.HighPerformanceMode = false;
            this.txtEditControl.Name = "txtEditControl";
            this.txtEditControl.ReadOnly = false;
            this.txtEditControl.UseGlobalSettings = false;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.labelControl2);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.cmbLang);
            this.panelControl1.Controls.Add(this.chkReplace);
            this.panelControl1.Controls.Add(this.chkWithLog);
            this.panelControl1.Controls.Add(this.txtName);
            this.panelControl1.Controls.Add(this.lbErrorNum);
            this.panelControl1.Controls.Add(this.labelControl4);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // cmbLang
            // 
            resources.ApplyResources(this.cmbLang, "cmbLang");
            this.helpTopicProvider.SetHelpFile(this.cmbLang, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbLang, "");
            this.cmbLang.Name = "cmbLang";
            this.cmbLang.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbLang.Properties.Buttons"))))});
            this.cmbLang.Trl = null;
            this.cmbLang.TrlWithOwner = null;
            // 
            // chkReplace
            // 
            this.helpTopicProvider.SetHelpFile(this.chkReplace, "");
            this.helpTopicProvider.SetHelpTopic(this.chkReplace, "");
            resources.ApplyResources(this.chkReplace, "chkReplace");
            this.chkReplace.Name = "chkReplace";
            this.chkReplace.Properties.AutoWidth = true;
            this.chkReplace.Properties.Caption = resources.GetString("chkReplace.Properties.Caption");
            // 
            // chkWithLog
            // 
            this.helpTopicProvider.SetHelpFile(this.chkWithLog, "");
            this.helpTopicProvider.SetHelpTopic(this.chkWithLog, "");
            resources.ApplyResources(this.chkWithLog, "chkWithLog");
            this.chkWithLog.Name = "chkWithLog";
            this.chkWithLog.Properties.AutoWidth = true;
            this.chkWithLog.Properties.Caption = resources.GetString("chkWithLog.Properties.Caption");
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.helpTopicProvider.SetHelpFile(this.txtName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtName, "");
            this.txtName.Name = "txtName";
            this.txtName.Properties.MaxLength = 64;
            this.txtName.Tag = "";
            // 
            // lbErrorNum
            // 
            this.helpTopicProvider.SetHelpFile(this.lbErrorNum, "");
            this.helpTopicProvider.SetHelpTopic(this.lbErrorNum, "");
            resources.ApplyResources(this.lbErrorNum, "lbErrorNum");
            this.lbErrorNum.Name = "lbErrorNum";
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // doeBinding
            // 
            this.doeBinding.Controls.Add(this.panelControl3);
            resources.ApplyResources(this.doeBinding, "doeBinding");
            this.helpTopicProvider.SetHelpFile(this.doeBinding, "");
            this.helpTopicProvider.SetHelpTopic(this.doeBinding, "");
            this.doeBinding.ImageIndex = 44;
            this.doeBinding.Name = "doeBinding";
            this.doeBinding.ShowLabel = false;
            this.doeBinding.ShowPage = true;
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.userMessageTreeListPickerControl1);
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Name = "panelControl3";
            // 
            // userMessageTreeListPickerControl1
            // 
            resources.ApplyResources(this.userMessageTreeListPickerControl1, "userMessageTreeListPickerControl1");
            this.helpTopicProvider.SetHelpFile(this.userMessageTreeListPickerControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.userMessageTreeListPickerControl1, "");
            this.userMessageTreeListPickerControl1.Name = "userMessageTreeListPickerControl1";
            this.userMessageTreeListPickerControl1.RightLimitNum = -1;
            this.userMessageTreeListPickerControl1.Trl = null;
            // 
            // UserMessagesEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeBinding);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "UserMessagesEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeBinding});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doeBinding, 0);
            this.doeGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLang.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWithLog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.doeBinding.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
	}

	
}
