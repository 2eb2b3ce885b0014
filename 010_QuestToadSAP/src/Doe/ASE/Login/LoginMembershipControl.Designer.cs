using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.ASE.Login
{
    partial class LoginMembershipControl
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
            components = new System.ComponentModel.Container();
            panelControl1 = new PanelControl();
            btnRemoveAll = new SimpleButton();
            btnRemoveSingle = new SimpleButton();
            btnAddSingle = new SimpleButton();
            btnAddAll = new SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            rightRoleList = new LoginListControl();
            layoutControlItem2 = new LayoutControlItem();
            leftRoleList = new LoginListControl();
            layoutControl1 = new LayoutControl();
            ((System.ComponentModel.ISupportInitialize) (panelControl1)).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            SuspendLayout();
            // 
            // panelControl1
            // 
            panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControl1.Controls.Add(btnRemoveAll);
            panelControl1.Controls.Add(btnRemoveSingle);
            panelControl1.Controls.Add(btnAddSingle);
            panelControl1.Controls.Add(btnAddAll);
            helpTopicProvider.SetHelpFile(panelControl1, "");
            helpTopicProvider.SetHelpTopic(panelControl1, "");
            panelControl1.Location = new System.Drawing.Point(180, 12);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(76, 309);
            panelControl1.TabIndex = 15;
            // 
            // btnRemoveAll
            // 
            globalImageListManager.SetGlobalImages(btnRemoveAll, new [] {"ImageList"});
            helpTopicProvider.SetHelpFile(btnRemoveAll, "");
            helpTopicProvider.SetHelpTopic(btnRemoveAll, "");
            btnRemoveAll.ImageIndex = 373;
            btnRemoveAll.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            btnRemoveAll.Location = new System.Drawing.Point(19, 162);
            btnRemoveAll.Name = "btnRemoveAll";
            btnRemoveAll.Size = new System.Drawing.Size(41, 23);
            btnRemoveAll.TabIndex = 17;
            // 
            // btnRemoveSingle
            // 
            globalImageListManager.SetGlobalImages(btnRemoveSingle, new [] {"ImageList"});
            helpTopicProvider.SetHelpFile(btnRemoveSingle, "");
            helpTopicProvider.SetHelpTopic(btnRemoveSingle, "");
            btnRemoveSingle.ImageIndex = 379;
            btnRemoveSingle.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            btnRemoveSingle.Location = new System.Drawing.Point(19, 133);
            btnRemoveSingle.Name = "btnRemoveSingle";
            btnRemoveSingle.Size = new System.Drawing.Size(41, 23);
            btnRemoveSingle.TabIndex = 16;
            // 
            // btnAddSingle
            // 
            globalImageListManager.SetGlobalImages(btnAddSingle, new [] {"ImageList"});
            helpTopicProvider.SetHelpFile(btnAddSingle, "");
            helpTopicProvider.SetHelpTopic(btnAddSingle, "");
            btnAddSingle.ImageIndex = 374;
            btnAddSingle.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            btnAddSingle.Location = new System.Drawing.Point(19, 91);
            btnAddSingle.Name = "btnAddSingle";
            btnAddSingle.Size = new System.Drawing.Size(41, 23);
            btnAddSingle.TabIndex = 15;
            // 
            // btnAddAll
            // 
            globalImageListManager.SetGlobalImages(btnAddAll, new [] {"ImageList"});
            helpTopicProvider.SetHelpFile(btnAddAll, "");
            helpTopicProvider.SetHelpTopic(btnAddAll, "");
            btnAddAll.ImageIndex = 375;
            btnAddAll.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            btnAddAll.Location = new System.Drawing.Point(19, 62);
            btnAddAll.Name = "btnAddAll";
            btnAddAll.Size = new System.Drawing.Size(41, 23);
            btnAddAll.TabIndex = 14;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.AllowCustomizeChildren = false;
            layoutControlGroup1.AllowHide = false;
            layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem [] {layoutControlItem3, layoutControlItem4, layoutControlItem2});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.AllowNone;
            layoutControlGroup1.OptionsCustomization.AllowDrop = DevExpress.XtraLayout.ItemDragDropMode.AllowNone;
            layoutControlGroup1.Size = new System.Drawing.Size(433, 333);
            layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Text = "layoutControlGroup1";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = panelControl1;
            layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            globalImageListManager.SetGlobalImages(layoutControlItem3, null);
            layoutControlItem3.Location = new System.Drawing.Point(168, 0);
            layoutControlItem3.MaxSize = new System.Drawing.Size(80, 0);
            layoutControlItem3.MinSize = new System.Drawing.Size(80, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(80, 313);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.Text = "layoutControlItem3";
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextToControlDistance = 0;
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = rightRoleList;
            layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            globalImageListManager.SetGlobalImages(layoutControlItem4, null);
            layoutControlItem4.Location = new System.Drawing.Point(248, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(165, 313);
            layoutControlItem4.Text = "layoutControlItem4";
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextToControlDistance = 0;
            layoutControlItem4.TextVisible = false;
            // 
            // rightRoleList
            // 
            rightRoleList.Connection = null;
            helpTopicProvider.SetHelpFile(rightRoleList, "");
            helpTopicProvider.SetHelpTopic(rightRoleList, "");
            rightRoleList.Location = new System.Drawing.Point(260, 12);
            rightRoleList.Name = "rightRoleList";
            rightRoleList.Size = new System.Drawing.Size(161, 309);
            rightRoleList.TabIndex = 15;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = leftRoleList;
            layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            globalImageListManager.SetGlobalImages(layoutControlItem2, null);
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(168, 313);
            layoutControlItem2.Text = "layoutControlItem2";
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextToControlDistance = 0;
            layoutControlItem2.TextVisible = false;
            // 
            // leftRoleList
            // 
            leftRoleList.Connection = null;
            helpTopicProvider.SetHelpFile(leftRoleList, "");
            helpTopicProvider.SetHelpTopic(leftRoleList, "");
            leftRoleList.Location = new System.Drawing.Point(12, 12);
            leftRoleList.Name = "leftRoleList";
            leftRoleList.Size = new System.Drawing.Size(164, 309);
            leftRoleList.TabIndex = 16;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(leftRoleList);
            layoutControl1.Controls.Add(rightRoleList);
            layoutControl1.Controls.Add(panelControl1);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            globalImageListManager.SetGlobalImages(layoutControl1, null);
            helpTopicProvider.SetHelpFile(layoutControl1, "");
            helpTopicProvider.SetHelpTopic(layoutControl1, "");
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(433, 333);
            layoutControl1.TabIndex = 14;
            layoutControl1.Text = "layoutControl1";
            // 
            // LoginMembershipControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "LoginMembershipControl";
            Size = new System.Drawing.Size(433, 333);
            ((System.ComponentModel.ISupportInitialize) (panelControl1)).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private PanelControl panelControl1;
        private SimpleButton btnRemoveAll;
        private SimpleButton btnRemoveSingle;
        private SimpleButton btnAddSingle;
        private SimpleButton btnAddAll;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem3;
        private LayoutControl layoutControl1;
        private LayoutControlItem layoutControlItem4;
        private LoginListControl rightRoleList;
        private LayoutControlItem layoutControlItem2;
        private LoginListControl leftRoleList;
    }
}
