using Quest.Toad.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.View
{
    partial class ViewControlViewInfoLpg : BaseUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewControlViewInfoLpg));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonUnder = new DevExpress.XtraEditors.SimpleButton();
            this.buttonTypeName = new DevExpress.XtraEditors.SimpleButton();
            this.buttonTypeOwner = new DevExpress.XtraEditors.SimpleButton();
            this.labelTypeName = new System.Windows.Forms.Label();
            this.labelTypeOwner = new System.Windows.Forms.Label();
            this.labelUnder = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.withOptionLpg = new LivePropertyGrid();
            this.groupBoxWithObjectIdentifier = new DevExpress.XtraEditors.GroupControl();
            this.listBoxColumnAliases = new DevExpress.XtraEditors.ListBoxControl();
            this.buttonClear = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEdit = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAutoAdd = new DevExpress.XtraEditors.SimpleButton();
            this.checkBoxObjectView = new DevExpress.XtraEditors.CheckEdit();
            this.textBoxTypeOwner = new DevExpress.XtraEditors.TextEdit();
            this.textBoxTypeName = new DevExpress.XtraEditors.TextEdit();
            this.textBoxUnder = new DevExpress.XtraEditors.TextEdit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxWithObjectIdentifier)).BeginInit();
            this.groupBoxWithObjectIdentifier.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxColumnAliases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxObjectView.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTypeOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTypeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUnder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.textBoxUnder);
            this.panel1.Controls.Add(this.textBoxTypeName);
            this.panel1.Controls.Add(this.textBoxTypeOwner);
            this.panel1.Controls.Add(this.buttonUnder);
            this.panel1.Controls.Add(this.buttonTypeName);
            this.panel1.Controls.Add(this.buttonTypeOwner);
            this.panel1.Controls.Add(this.labelTypeName);
            this.panel1.Controls.Add(this.labelTypeOwner);
            this.panel1.Controls.Add(this.labelUnder);
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // buttonUnder
            // 
            resources.ApplyResources(this.buttonUnder, "buttonUnder");
            this.helpTopicProvider.SetHelpFile(this.buttonUnder, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonUnder, "");
            this.buttonUnder.Name = "buttonUnder";
            this.buttonUnder.Click += new System.EventHandler(this.buttonUnder_Click);
            // 
            // buttonTypeName
            // 
            resources.ApplyResources(this.buttonTypeName, "buttonTypeName");
            this.helpTopicProvider.SetHelpFile(this.buttonTypeName, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonTypeName, "");
            this.buttonTypeName.Name = "buttonTypeName";
            this.buttonTypeName.Click += new System.EventHandler(this.buttonTypeName_Click);
            // 
            // buttonTypeOwner
            // 
            resources.ApplyResources(this.buttonTypeOwner, "buttonTypeOwner");
            this.helpTopicProvider.SetHelpFile(this.buttonTypeOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonTypeOwner, "");
            this.buttonTypeOwner.Name = "buttonTypeOwner";
            this.buttonTypeOwner.Click += new System.EventHandler(this.buttonTypeOwner_Click);
            // 
            // labelTypeName
            // 
            this.helpTopicProvider.SetHelpFile(this.labelTypeName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTypeName, "");
            resources.ApplyResources(this.labelTypeName, "labelTypeName");
            this.labelTypeName.Name = "labelTypeName";
            // 
            // labelTypeOwner
            // 
            this.helpTopicProvider.SetHelpFile(this.labelTypeOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTypeOwner, "");
            resources.ApplyResources(this.labelTypeOwner, "labelTypeOwner");
            this.labelTypeOwner.Name = "labelTypeOwner";
            // 
            // labelUnder
            // 
            this.helpTopicProvider.SetHelpFile(this.labelUnder, "");
            this.helpTopicProvider.SetHelpTopic(this.labelUnder, "");
            resources.ApplyResources(this.labelUnder, "labelUnder");
            this.labelUnder.Name = "labelUnder";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.withOptionLpg);
            this.panel2.Controls.Add(this.groupBoxWithObjectIdentifier);
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // withOptionLpg
            // 
            resources.ApplyResources(this.withOptionLpg, "withOptionLpg");
            this.helpTopicProvider.SetHelpFile(this.withOptionLpg, "");
            this.helpTopicProvider.SetHelpTopic(this.withOptionLpg, "");
            this.withOptionLpg.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.withOptionLpg.Name = "withOptionLpg";
            this.withOptionLpg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.withOptionLpg.ToolbarVisible = false;
            // 
            // groupBoxWithObjectIdentifier
            // 
            resources.ApplyResources(this.groupBoxWithObjectIdentifier, "groupBoxWithObjectIdentifier");
            this.groupBoxWithObjectIdentifier.Controls.Add(this.listBoxColumnAliases);
            this.groupBoxWithObjectIdentifier.Controls.Add(this.buttonClear);
            this.groupBoxWithObjectIdentifier.Controls.Add(this.buttonDelete);
            this.groupBoxWithObjectIdentifier.Controls.Add(this.buttonEdit);
            this.groupBoxWithObjectIdentifier.Controls.Add(this.buttonAdd);
            this.groupBoxWithObjectIdentifier.Controls.Add(this.buttonAutoAdd);
            this.helpTopicProvider.SetHelpFile(this.groupBoxWithObjectIdentifier, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBoxWithObjectIdentifier, "");
            this.groupBoxWithObjectIdentifier.Name = "groupBoxWithObjectIdentifier";
            // 
            // listBoxColumnAliases
            // 
            resources.ApplyResources(this.listBoxColumnAliases, "listBoxColumnAliases");
            this.helpTopicProvider.SetHelpFile(this.listBoxColumnAliases, "");
            this.helpTopicProvider.SetHelpTopic(this.listBoxColumnAliases, "");
            this.listBoxColumnAliases.Name = "listBoxColumnAliases";
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.helpTopicProvider.SetHelpFile(this.buttonClear, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonClear, "");
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.helpTopicProvider.SetHelpFile(this.buttonDelete, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDelete, "");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.helpTopicProvider.SetHelpFile(this.buttonEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonEdit, "");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAdd, "");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonAutoAdd
            // 
            resources.ApplyResources(this.buttonAutoAdd, "buttonAutoAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAutoAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAutoAdd, "");
            this.buttonAutoAdd.Name = "buttonAutoAdd";
            this.buttonAutoAdd.Click += new System.EventHandler(this.buttonAutoAdd_Click);
            // 
            // checkBoxObjectView
            // 
            this.helpTopicProvider.SetHelpFile(this.checkBoxObjectView, "");
            this.helpTopicProvider.SetHelpTopic(this.checkBoxObjectView, "");
            resources.ApplyResources(this.checkBoxObjectView, "checkBoxObjectView");
            this.checkBoxObjectView.Name = "checkBoxObjectView";
            this.checkBoxObjectView.Properties.Caption = resources.GetString("checkBoxObjectView.Properties.Caption");
            this.checkBoxObjectView.CheckedChanged += new System.EventHandler(this.checkBoxObjectView_CheckedChanged);
            // 
            // textBoxTypeOwner
            //             
            resources.ApplyResources(this.textBoxTypeOwner, "textBoxTypeOwner");
            this.helpTopicProvider.SetHelpFile(this.textBoxTypeOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.textBoxTypeOwner, "");
            this.textBoxTypeOwner.Name = "textBoxTypeOwner";
            this.textBoxTypeOwner.EditValueChanged += new System.EventHandler(this.textBoxTypeOwner_TextChanged);
            // 
            // textBoxTypeName
            // 
            resources.ApplyResources(this.textBoxTypeName, "textBoxTypeName");
            this.helpTopicProvider.SetHelpFile(this.textBoxTypeName, "");
            this.helpTopicProvider.SetHelpTopic(this.textBoxTypeName, "");
            this.textBoxTypeName.Name = "textBoxTypeName";
            this.textBoxTypeName.EditValueChanged += new System.EventHandler(this.textBoxTypeName_TextChanged);
            // 
            // textBoxUnder
            // 
            resources.ApplyResources(this.textBoxUnder, "textBoxUnder");
            this.helpTopicProvider.SetHelpFile(this.textBoxUnder, "");
            this.helpTopicProvider.SetHelpTopic(this.textBoxUnder, "");
            this.textBoxUnder.Name = "textBoxUnder";
            this.textBoxUnder.EditValueChanged += new System.EventHandler(this.textBoxUnder_TextChanged);
            // 
            // ViewControlViewInfoLpg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxObjectView);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ViewControlViewInfoLpg";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxWithObjectIdentifier)).EndInit();
            this.groupBoxWithObjectIdentifier.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxColumnAliases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxObjectView.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTypeOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxTypeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUnder.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTypeName;
        private System.Windows.Forms.Label labelTypeOwner;
        private System.Windows.Forms.Label labelUnder;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.GroupControl groupBoxWithObjectIdentifier;
        private LivePropertyGrid withOptionLpg;
        private DevExpress.XtraEditors.CheckEdit checkBoxObjectView;
        private DevExpress.XtraEditors.SimpleButton buttonTypeOwner;
        private DevExpress.XtraEditors.SimpleButton buttonTypeName;
        private DevExpress.XtraEditors.SimpleButton buttonUnder;
        private DevExpress.XtraEditors.SimpleButton buttonAutoAdd;
        private DevExpress.XtraEditors.SimpleButton buttonAdd;
        private DevExpress.XtraEditors.SimpleButton buttonEdit;
        private DevExpress.XtraEditors.SimpleButton buttonDelete;
        private DevExpress.XtraEditors.SimpleButton buttonClear;
        private DevExpress.XtraEditors.ListBoxControl listBoxColumnAliases;
        private DevExpress.XtraEditors.TextEdit textBoxTypeOwner;
        private DevExpress.XtraEditors.TextEdit textBoxTypeName;
        private DevExpress.XtraEditors.TextEdit textBoxUnder;

        private ViewAttributes _viewAttributes = null;
        private int panel2TopNormalPosition = -1;
    }
}
