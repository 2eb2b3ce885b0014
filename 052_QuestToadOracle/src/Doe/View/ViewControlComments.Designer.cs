namespace Quest.Toad.Oracle.Doe.View
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Grid;
    using Quest.Toad.Grid;
    using Quest.Toad.Util;

    public sealed partial class ViewControlComments
    {
        #region "Windows Forms Designer generated code"

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelTitleViwComment;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTitleColumnComment;
        private System.Windows.Forms.Splitter splitter;
        private System.Windows.Forms.Panel panel2;
        private MemoEdit textBoxViewComment;
        private ToadGridControl grid;
        private SimpleButton buttonRestoreOriginalComment;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewControlComments));
            this.labelTitleViwComment = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxViewComment = new DevExpress.XtraEditors.MemoEdit();
            this.labelTitleColumnComment = new System.Windows.Forms.Label();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonRestoreOriginalComment = new DevExpress.XtraEditors.SimpleButton();
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxViewComment.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // labelTitleViwComment
            //
            resources.ApplyResources(this.labelTitleViwComment, "labelTitleViwComment");
            this.helpTopicProvider.SetHelpFile(this.labelTitleViwComment, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTitleViwComment, "");
            this.labelTitleViwComment.Name = "labelTitleViwComment";
            //
            // panel1
            //
            this.panel1.Controls.Add(this.textBoxViewComment);
            this.panel1.Controls.Add(this.labelTitleViwComment);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            //
            // textBoxViewComment
            //
            resources.ApplyResources(this.textBoxViewComment, "textBoxViewComment");
            this.helpTopicProvider.SetHelpFile(this.textBoxViewComment, "");
            this.helpTopicProvider.SetHelpTopic(this.textBoxViewComment, "");
            this.textBoxViewComment.Name = "textBoxViewComment";
            this.textBoxViewComment.EditValueChanged += new System.EventHandler(this.textBoxViewComment_TextChanged);
            //
            // labelTitleColumnComment
            //
            resources.ApplyResources(this.labelTitleColumnComment, "labelTitleColumnComment");
            this.helpTopicProvider.SetHelpFile(this.labelTitleColumnComment, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTitleColumnComment, "");
            this.labelTitleColumnComment.Name = "labelTitleColumnComment";
            //
            // splitter
            //
            resources.ApplyResources(this.splitter, "splitter");
            this.helpTopicProvider.SetHelpFile(this.splitter, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter, "");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            //
            // panel2
            //
            this.panel2.Controls.Add(this.buttonRestoreOriginalComment);
            this.panel2.Controls.Add(this.grid);
            this.panel2.Controls.Add(this.labelTitleColumnComment);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            //
            // buttonRestoreOriginalComment
            //
            resources.ApplyResources(this.buttonRestoreOriginalComment, "buttonRestoreOriginalComment");
            this.helpTopicProvider.SetHelpFile(this.buttonRestoreOriginalComment, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRestoreOriginalComment, "");
            this.buttonRestoreOriginalComment.Name = "buttonRestoreOriginalComment";
            this.buttonRestoreOriginalComment.Click += new System.EventHandler(this.buttonRestoreOriginalComment_Click);
            //
            // grid
            //
            this.grid.AllowCardView = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Disabled;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disabled;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Disabled;
            this.grid.AllowOpenAsChart = false;
            this.grid.AllowOpenInPivotGrid = false;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Disabled;
            resources.ApplyResources(this.grid, "grid");
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Disabled;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = true;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.Editable = true;
            this.grid.ForceReadAll = false;
            this.grid.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowContextMenu = false;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enabled;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.UseEmbeddedNavigator = false;
            //
            // ViewControlComments
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ViewControlComments";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxViewComment.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
