namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
		partial class SpecifyEventNameControl
		{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
				{
				this.teEventName = new DevExpress.XtraEditors.TextEdit();
				this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
				((System.ComponentModel.ISupportInitialize)(this.teEventName.Properties)).BeginInit();
				this.SuspendLayout();
				// 
				// teEventName
				// 
				this.teEventName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
				this.teEventName.EditValue = "Untitled";
				this.helpTopicProvider.SetHelpFile(this.teEventName, "");
				this.helpTopicProvider.SetHelpTopic(this.teEventName, "");
				this.teEventName.Location = new System.Drawing.Point(16, 45);
				this.teEventName.Name = "teEventName";
				this.teEventName.Size = new System.Drawing.Size(447, 20);
				this.teEventName.TabIndex = 8;
				this.teEventName.EditValueChanged += new System.EventHandler(this.teEventName_EditValueChanged);
				// 
				// labelControl1
				// 
				this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
				this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
				this.labelControl1.Location = new System.Drawing.Point(16, 16);
				this.labelControl1.Name = "labelControl1";
				this.labelControl1.Size = new System.Drawing.Size(209, 13);
				this.labelControl1.TabIndex = 7;
				this.labelControl1.Text = "What do you want to name the new event?";
				// 
				// SpecifyEventNameControl
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.Controls.Add(this.teEventName);
				this.Controls.Add(this.labelControl1);
				this.helpTopicProvider.SetHelpFile(this, "");
				this.helpTopicProvider.SetHelpTopic(this, "");
				this.Name = "SpecifyEventNameControl";
				this.Size = new System.Drawing.Size(501, 280);
				((System.ComponentModel.ISupportInitialize)(this.teEventName.Properties)).EndInit();
				this.ResumeLayout(false);
				this.PerformLayout();

				}

		#endregion

		private DevExpress.XtraEditors.TextEdit teEventName;
		private DevExpress.XtraEditors.LabelControl labelControl1;

		}
}
