namespace Quest.Toad.SAP.Doe.SA.Table
{
	partial class TablePermissionEditForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
			this.tablePermissionEditControl = new Quest.Toad.SAP.Doe.SA.Table.TablePermissionEditControl();
			this.doePageControl_general.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// globalImageListManager
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// doePageControl_general
			// 
			this.doePageControl_general.Controls.Add(this.tablePermissionEditControl);
			this.doePageControl_general.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
			this.doePageControl_general.ImageIndex = 44;
			this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
			this.doePageControl_general.Name = "doePageControl_general";
			this.doePageControl_general.ShowLabel = false;
			this.doePageControl_general.ShowPage = true;
			this.doePageControl_general.Size = new System.Drawing.Size(749, 387);
			this.doePageControl_general.TabIndex = 7;
			this.doePageControl_general.Text = "General";
			// 
			// tablePermissionEditControl
			// 
			this.tablePermissionEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.tablePermissionEditControl, "");
			this.helpTopicProvider.SetHelpTopic(this.tablePermissionEditControl, "");
			this.tablePermissionEditControl.Location = new System.Drawing.Point(0, 0);
			this.tablePermissionEditControl.Name = "tablePermissionEditControl";
			this.tablePermissionEditControl.Size = new System.Drawing.Size(749, 387);
			this.tablePermissionEditControl.TabIndex = 0;
			this.tablePermissionEditControl.TableName = "";
			this.tablePermissionEditControl.TableOwner = "";
			this.tablePermissionEditControl.TableTrl = null;
			// 
			// TablePermissionEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(893, 451);
			this.Controls.Add(this.doePageControl_general);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.MinimumSize = new System.Drawing.Size(632, 428);
			this.Name = "TablePermissionEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
			this.ShowSqlPage = true;
			this.Text = "Table Permission Edit Form";
			this.Controls.SetChildIndex(this.doePageControl_general, 0);
			this.doePageControl_general.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Quest.Toad.Doe.Base.DoePageControl doePageControl_general;
		private TablePermissionEditControl tablePermissionEditControl;
	}
}
