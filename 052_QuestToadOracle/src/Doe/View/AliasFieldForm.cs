/*
 * Modal dialog for adding or editing one alias. ShowDialogEdit or ShowDialogAdd picks the mode,
 * and initForm sets the titles, lays out the text box and calls ShowDialog. The call blocks until
 * OK or Cancel closes the form, after which the caller reads DialogResult and Alias. The window
 * and prompt titles come from the texts of four resource-loaded labels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.View
{
    public sealed class AliasFieldForm : Quest.Toad.Gui.BaseDialogForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label TitleFormNew;
        private System.Windows.Forms.Label TitleAliasNew;
        private System.Windows.Forms.Label TitleFormEdit;
        private System.Windows.Forms.Label TitleAliasEdit;
        private DevExpress.XtraEditors.TextEdit textBoxAlias;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;

        private bool _addIndicator;
        /// <summary>
        /// Used only to fill the edit-mode window title.
        /// </summary>
        private string _originalAlias = "";

        public AliasFieldForm()
        {
            InitializeComponent();
        }

        #region Show Dialog

        /// <summary>
        /// Fills the text box with the current alias and shows the dialog. The call returns only
        /// after the dialog closes.
        /// </summary>
        public void ShowDialogEdit(string aliaseName)
        {
            _addIndicator = false;
            this.Alias = aliaseName;
            _originalAlias = aliaseName;
            this.initForm();
        }

        /// <summary>
        /// Unlike edit mode, this neither sets the text box nor the original alias.
        /// </summary>
        public void ShowDialogAdd()
        {
            _addIndicator = true;
            this.initForm();
        }

        #endregion

        #region Current Properties

        public string Alias
        {
            get { return this.textBoxAlias.Text; }
            set { this.textBoxAlias.Text = value; }
        }

        #endregion

        #region-- Events handlers --------------------------------------------------

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        private void initForm()
        {
            if (_addIndicator)
            {
                this.Text = this.TitleFormNew.Text;
                this.labelTitle.Text = this.TitleAliasNew.Text;
            }
            else
            {
                // The TitleFormEdit text is a format string, and {0} receives the original alias.
                this.Text = string.Format(this.TitleFormEdit.Text, _originalAlias);
                this.labelTitle.Text = this.TitleAliasEdit.Text;
            }

            // The layout follows the prompt label's measured width. A 100 px label gives a 303 px
            // wide form and places the 176 px text box 8 px right of the label.
            this.Width = labelTitle.Width + 27 + 176;
            this.textBoxAlias.Left = labelTitle.Left + labelTitle.Width + 8;
            this.textBoxAlias.Width = 176;

            this.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AliasFieldForm));
            this.labelTitle = new System.Windows.Forms.Label();
            this.TitleFormNew = new System.Windows.Forms.Label();
            this.TitleAliasNew = new System.Windows.Forms.Label();
            this.TitleFormEdit = new System.Windows.Forms.Label();
            this.TitleAliasEdit = new System.Windows.Forms.Label();
            this.textBoxAlias = new DevExpress.XtraEditors.TextEdit();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAlias.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            helpTopicProvider.SetHelpFile(this.labelTitle, "");
            helpTopicProvider.SetHelpTopic(this.labelTitle, "");
            this.labelTitle.Name = "labelTitle";
            // 
            // TitleFormNew
            // 
            resources.ApplyResources(this.TitleFormNew, "TitleFormNew");
            helpTopicProvider.SetHelpFile(this.TitleFormNew, "");
            helpTopicProvider.SetHelpTopic(this.TitleFormNew, "");
            this.TitleFormNew.Name = "TitleFormNew";
            // 
            // TitleAliasNew
            // 
            resources.ApplyResources(this.TitleAliasNew, "TitleAliasNew");
            helpTopicProvider.SetHelpFile(this.TitleAliasNew, "");
            helpTopicProvider.SetHelpTopic(this.TitleAliasNew, "");
            this.TitleAliasNew.Name = "TitleAliasNew";
            // 
            // TitleFormEdit
            // 
            resources.ApplyResources(this.TitleFormEdit, "TitleFormEdit");
            helpTopicProvider.SetHelpFile(this.TitleFormEdit, "");
            helpTopicProvider.SetHelpTopic(this.TitleFormEdit, "");
            this.TitleFormEdit.Name = "TitleFormEdit";
            // 
            // TitleAliasEdit
            // 
            resources.ApplyResources(this.TitleAliasEdit, "TitleAliasEdit");
            helpTopicProvider.SetHelpFile(this.TitleAliasEdit, "");
            helpTopicProvider.SetHelpTopic(this.TitleAliasEdit, "");
            this.TitleAliasEdit.Name = "TitleAliasEdit";
            // 
            // textBoxAlias
            // 
            resources.ApplyResources(this.textBoxAlias, "textBoxAlias");
            helpTopicProvider.SetHelpFile(this.textBoxAlias, "");
            helpTopicProvider.SetHelpTopic(this.textBoxAlias, "");
            this.textBoxAlias.Name = "textBoxAlias";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            helpTopicProvider.SetHelpFile(this.buttonOK, "");
            helpTopicProvider.SetHelpTopic(this.buttonOK, "");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            helpTopicProvider.SetHelpFile(this.buttonCancel, "");
            helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxAlias);
            this.Controls.Add(this.TitleAliasEdit);
            this.Controls.Add(this.TitleFormEdit);
            this.Controls.Add(this.TitleAliasNew);
            this.Controls.Add(this.TitleFormNew);
            this.Controls.Add(this.labelTitle);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AliasFieldForm";
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAlias.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
