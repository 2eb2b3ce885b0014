/*
 * Shows an introduction page by hosting a WPF IntroView inside a WinForms ElementHost, which fills
 * a layout control docked across the whole document. The designer-built controls must exist before
 * the constructor hands the view to the host.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Quest.WorkflowUI.View;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Quest.Toad.Gui;

namespace Quest.WorkflowImplementation
{
    public class WorkflowIntroForm : ActionDocument
    {
        public WorkflowIntroForm()
        {
            InitializeComponent();

            IntroView introPage = new IntroView();
            // Assigned only after InitializeComponent, which leaves the host's child empty.
            this.elementHost1.Child = introPage;
        }
        
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, not from a finalizer,
            // then lets the base class release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.elementHost1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.layoutControl1, null);
            this.helpTopicProvider.SetHelpFile(this.layoutControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.layoutControl1, "");
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(150, 150);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(150, 150);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // elementHost1
            // 
            this.helpTopicProvider.SetHelpFile(this.elementHost1, "");
            this.helpTopicProvider.SetHelpTopic(this.elementHost1, "");
            this.elementHost1.Location = new System.Drawing.Point(12, 12);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(126, 126);
            this.elementHost1.TabIndex = 4;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            this.elementHost1.BackColorTransparent = true;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.elementHost1;
            this.globalImageListManager.SetGlobalImages(this.layoutControlItem1, null);
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(130, 130);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // WorkflowIntroForm
            // 
            this.Controls.Add(this.layoutControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
            Text = "WorkflowIntroForm";
            Caption = "Introduction to Workbook";
        }

        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    }
}
