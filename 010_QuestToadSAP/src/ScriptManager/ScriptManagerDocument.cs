/*
 * Hosts a ScriptManagerControl that fills the document window. The document has a localized
 * "Script Manager" caption and a fixed Guid that identifies it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quest.Toad.Gui;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.ScriptManager
{
	public class ScriptManagerDocument : ActionDocument
	{
		private System.ComponentModel.IContainer components;
		private ScriptManagerControl scriptManagerControl1;

		public ScriptManagerDocument()
		{
			this.InitializeComponent();
			this.Caption = Global.GetString("Script Manager");
			this.Guid = new Guid("BBA32EA5-274C-43C4-8AAD-96968B07F4FB");
		}
		
		/// <summary>
		/// Reports false regardless of any state.
		/// </summary>
		public override bool CurrentConnectionDocument
		{
			get
			{
				return false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			// Releases designer components only on explicit disposal, then lets the base class
			// release its own resources.
			if( disposing && this.components != null )	this.components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.scriptManagerControl1 = new ScriptManagerControl();
			this.SuspendLayout();
			// 
			// scriptManagerControl1
			// 
			this.scriptManagerControl1.Dock = DockStyle.Fill;

			this.helpTopicProvider.SetHelpFile(this.scriptManagerControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.scriptManagerControl1, "");
			this.scriptManagerControl1.Location = new Point(0, 0);
			this.scriptManagerControl1.Name = "scriptManagerControl1";
			this.scriptManagerControl1.Size = new Size(616, 485);
			this.scriptManagerControl1.TabIndex = 0;
			// 
			// ScriptManagerDocument
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);

			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.scriptManagerControl1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ScriptManagerDocument";

			this.ResumeLayout(false);

		}
	}
}
