/*
 * Builds the script for creating a join index from the inputs of one embedded add control on a
 * single General page. GetScript first runs every validation check, so several problems can be
 * reported together. If any error is found, it returns only guidance text and no SQL. Otherwise it
 * passes the control's values to a batched SASqlBuilder and returns the builder's text as the
 * script. Initialize must run before scripting so the control receives the form's Trl.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.SA.JoinIndex
{
	public class JoinIndexAddForm : SybaseBaseDoeForm
	{
		private System.ComponentModel.IContainer components = null;

		private DoePageControl doePageControl_general;

		private JoinIndexAddControl joinIndexAddControl;

		public JoinIndexAddForm()
		{
			this.DatabaseType = Global.GetString("Join Index");
			this.InitializeComponent();
		}

		protected override void Initialize()
		{
			base.Initialize();
			// The designer sets the control's Trl to null, so it is copied from the form here,
			// after base initialization.
			this.joinIndexAddControl.Trl = this.Trl;
		}

		private void CheckForErrors(ScriptInfo script)
		{
			string indexName = this.joinIndexAddControl.IndexName;
			// Only an exactly empty name is rejected; a name made of spaces passes this check.
			if (string.Empty.Equals(indexName))
			{
				ScriptError value = new ScriptError(Global.GetString("Missing index name"), Global.GetString("You need to enter a index name"), this.doePageControl_general, this.joinIndexAddControl, null);
				script.Errors.Add(value);
			}
			string[] joinIndexColumns = this.joinIndexAddControl.JoinIndexColumns;
			string joinIndexType = this.joinIndexAddControl.JoinIndexType;
			// NATURAL joins need no column list; for any other type, an empty column array adds an
			// error.
			if (!"NATURAL".Equals(joinIndexType) && joinIndexColumns.Length == 0)
			{
				ScriptError value2 = new ScriptError(Global.GetString("Selecting at least one join index column"), Global.GetString("Selecting at least one join index column"), this.doePageControl_general, this.joinIndexAddControl, null);
				script.Errors.Add(value2);
			}
			if ("NATURAL".Equals(joinIndexType))
			{
				string leftTableName = this.joinIndexAddControl.LeftTableName;
				string leftTableOwner = this.joinIndexAddControl.LeftTableOwner;
				string rightTableName = this.joinIndexAddControl.RightTableName;
				string rightTableOwner = this.joinIndexAddControl.RightTableOwner;
				// A table counts as the same only when both name and owner match, so equal names
				// under different owners are allowed.
				if (leftTableName.Equals(rightTableName) && leftTableOwner.Equals(rightTableOwner))
				{
					ScriptError value3 = new ScriptError(Global.GetString("Can't selecting the same table for creating natural join index"), Global.GetString("Can't selecting the same table for creating natural join index"), this.doePageControl_general, this.joinIndexAddControl, null);
					script.Errors.Add(value3);
				}
			}
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo scriptInfo = new ScriptInfo();
			this.CheckForErrors(scriptInfo);
			NotificationInfo notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.View, base.Trl);
			// When an error exists, the returned script holds only this message, and the error
			// list carries each problem's page and control.
			if (scriptInfo.Errors.Count > 0)
			{
				notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
				notificationInfo.Append("\n");
				notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
				scriptInfo.NotificationInfo.Add(notificationInfo);
				return scriptInfo;
			}
			SASqlBuilder sASqlBuilder = new SASqlBuilder(base.Connection){ Batch = true };
			string indexName = this.joinIndexAddControl.IndexName;
			string leftTableName = this.joinIndexAddControl.LeftTableName;
			string leftTableOwner = this.joinIndexAddControl.LeftTableOwner;
			string rightTableName = this.joinIndexAddControl.RightTableName;
			string rightTableOwner = this.joinIndexAddControl.RightTableOwner;
			string[] joinIndexColumns = this.joinIndexAddControl.JoinIndexColumns;
			string joinIndexType = this.joinIndexAddControl.JoinIndexType;
			sASqlBuilder.CreateJoinIndex("DBA", indexName, joinIndexType, leftTableName, leftTableOwner, rightTableName, rightTableOwner, joinIndexColumns);
			// The generated SQL goes into the same notification that would otherwise hold the
			// error text.
			notificationInfo.Append(sASqlBuilder.ToString());
			scriptInfo.NotificationInfo.Add(notificationInfo);
			return scriptInfo;
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never creates components, so it can still be null here.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.doePageControl_general = new DoePageControl();
			this.joinIndexAddControl = new JoinIndexAddControl();
			this.doePageControl_general.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			base.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			this.doePageControl_general.Controls.Add(this.joinIndexAddControl);
			this.doePageControl_general.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
			this.doePageControl_general.ImageIndex = 44;
			this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
			this.doePageControl_general.Name = "doePageControl_general";
			this.doePageControl_general.ShowLabel = false;
			this.doePageControl_general.ShowPage = true;
			this.doePageControl_general.Size = new System.Drawing.Size(567, 385);
			this.doePageControl_general.TabIndex = 7;
			this.doePageControl_general.Text = "General";
			this.joinIndexAddControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.joinIndexAddControl, "");
			this.helpTopicProvider.SetHelpTopic(this.joinIndexAddControl, "");
			this.joinIndexAddControl.Location = new System.Drawing.Point(0, 0);
			this.joinIndexAddControl.Name = "joinIndexAddControl";
			this.joinIndexAddControl.Size = new System.Drawing.Size(567, 385);
			this.joinIndexAddControl.TabIndex = 0;
			this.joinIndexAddControl.Trl = null;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(711, 449);
			base.Controls.Add(this.doePageControl_general);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			base.Name = "JoinIndexAddForm";
			base.Pages.AddRange(new DoePageControl[]
			{
				this.doePageControl_general
			});
			base.ShowSqlPage = true;
			this.Text = "Join Index Add Form";
			base.Controls.SetChildIndex(this.doePageControl_general, 0);
			this.doePageControl_general.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			base.ResumeLayout(false);
		}
	}
}
