/*
 * Dialog for choosing queries: it embeds a queries control and forwards lists, checks, database
 * kind and source version to it, returning the UDB and ZOS selections. The OK and Cancel buttons
 * set the dialog result, and the caption shows the source server version.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using DorleRia.General.UI.MigrationWizard.Controls;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for QueriesForm.
	/// </summary>
	public class QueriesForm	: DevExpress.XtraEditors.XtraForm 
    {
		private DorleRia.General.UI.MigrationWizard.Controls.QueriesContorl q_control;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton CancelBtn;
		private DevExpress.XtraEditors.SimpleButton OkButton;

		public QueriesForm()
		{
			InitializeComponent();
			MyInit();
		}
		

		private void MyInit()
		{
			this.q_control = new QueriesContorl();
            this.SuspendLayout();
			q_control.Location = new System.Drawing.Point(0, 0);
			q_control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.q_control);
			// Sending the button panel to the back makes it dock first, so it keeps the bottom
			// strip and the fill-docked queries control takes the rest.
			this.panelControl1.SendToBack();
			this.ResumeLayout(false);
		}

		public void InsertQuirieList(IList UDB, IList ZOS)
		{
            this.q_control.InsertQuirieList(UDB, ZOS);
		}


		public void SetChecks(IList UDB, IList ZOS)
		{
            q_control.SetChecks(UDB, ZOS);

		}
		public IList UDB
		{
			get
			{
				return q_control.UDB;
			}
		}

		public IList ZOS
		{
			get
			{
                return q_control.ZOS;
			}
		}

		public DBInd DataBase
		{
			get
			{
                return q_control.DataBase;
			}
			set 
			{
				q_control.DataBase = value;
			}
		}

		public ICNSVersion VersionServer
		{
			get
			{
				return q_control.VersionServer;
			}
			set 
			{
				// The title is set from value.Value before the control is updated, so a null
				// version throws before reaching it.
				this.Text = "Source server version : " + value.Value; 
				q_control.VersionServer = value;
			}
		}
		 

		private void QueriesForm_Shown(object sender, System.EventArgs e)
		{
		}

		private void InitializeComponent()
		{
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.CancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.OkButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.CancelBtn);
            this.panelControl1.Controls.Add(this.OkButton);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 306);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(626, 58);
            this.panelControl1.TabIndex = 0;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(539, 23);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "Cancel";
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(458, 23);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "Ok";
            // 
            // QueriesForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(626, 364);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(634, 1800);
            this.MinimumSize = new System.Drawing.Size(634, 100);
            this.Name = "QueriesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select queries";
            this.Shown += new System.EventHandler(this.QueriesForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
    }
}
