/*
 * Hosts one SessionControl docked to fill the whole document window, with the caption "Open
 * Sessions" and help file and topic read from the form's resources. Dispose releases the designer
 * container before the DocumentForm base cleans up.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.SessionBrowser
{
	/// <summary>
	/// Summary description for OpenSessionForm.
	/// </summary>
    public sealed class OpenSessionForm : Quest.Toad.Gui.DocumentForm
	{
		private System.ComponentModel.IContainer components;
        private SessionControl sessionControl1;

		public OpenSessionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenSessionForm));
            this.sessionControl1 = new Quest.Toad.Oracle.SessionBrowser.SessionControl();
            this.SuspendLayout();
            // 
            // sessionControl1
            // 
            this.sessionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.sessionControl1, resources.GetString("sessionControl1.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.sessionControl1, resources.GetString("sessionControl1.HelpTopic"));
            this.sessionControl1.Location = new System.Drawing.Point(0, 0);
            this.sessionControl1.Name = "sessionControl1";
            this.sessionControl1.Size = new System.Drawing.Size(616, 485);
            this.sessionControl1.TabIndex = 0;
            // 
            // OpenSessionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "Open Sessions";
            this.Controls.Add(this.sessionControl1);
            this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
            this.Name = "OpenSessionForm";
            this.ResumeLayout(false);

		}
		#endregion

	}
}
