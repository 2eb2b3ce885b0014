/*
 * A DOE form that turns the engine group control's input into a script of sp_addengine calls, one
 * call per selected engine row. Initialize hands the form's node to the control so that its grid
 * can load the engines. GetScript validates the group name first and returns only an error notice
 * when the name is empty.
 */
using System.ComponentModel;
using System.Data;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Doe;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.EngineGroup;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.EngineGroup
{
	public class EngineGroupAddForm : SybaseBaseDoeForm
	{
		private IContainer components;

		private DoePageControl doePageControl_general;

		private EngineGroupAddControl engineGroupAddControl;

		public EngineGroupAddControl EngineGroupAddControl
		{
			get
			{
				return engineGroupAddControl;
			}
		}

		public EngineGroupAddForm()
			: base()
		{
			InitializeComponent();
			DatabaseType = Global.GetString("Engine");
		}

		/// <summary>
		/// Only an exactly empty name counts as an error, so a name made of spaces passes. The
		/// error points at the General page and its name text box.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
			string engineGroupName = EngineGroupAddControl.EngineGroupName;
			if (string.Empty.Equals(engineGroupName))
			{
				ScriptError error = new ScriptError("Invalid engine group name",
													"Invalid engine group name", doePageControl_general,
													EngineGroupAddControl.TextEditorEngineGroupName, null);
				script.Errors.Add(error);
			}
		}

		protected override void Initialize()
		{
			base.Initialize();
			// Passing the node on is what gives the control's grid its node and its engine query.
			EngineGroupAddControl.Trl = this.Trl;

		}

		/// <summary>
		/// The form handles only engine group nodes.
		/// </summary>
		protected override bool HandleType(ITrl trl)
		{
			return trl is EngineGroupTrl;
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			CheckForErrors(script);
			NotificationInfo info = new NotificationInfo(ObjectActivity.None, this.Trl);
			if (script.Errors.Count > 0)
			{
				info.Append(Global.GetString("-- Errors encountered generating script"));
				info.Append("\n");
				info.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(info);
				return script;
			}

			// With no rows selected the loop adds nothing, so the notification carries no
			// statements.
			int[] selectedRows = EngineGroupAddControl.SqlFetchGridControlEngines.GridView.GetSelectedRows();
			for (int i = 0; i < selectedRows.Length; i++)
			{
				DataRowView row = (DataRowView)EngineGroupAddControl.SqlFetchGridControlEngines.GridView.GetRow(selectedRows[i]);
				if (row != null)
				{
					string engineGroupName = EngineGroupAddControl.EngineGroupName;
					if (engineGroupName != null)
					{
						// Doubling single quotes keeps the name inside its string literal; for
						// example, my'group becomes 'my''group'.
						engineGroupName = engineGroupName.Replace("'", "''");
					}
					string engineName = row["engine"].ToString();
					AseSqlBuilder sb = new AseSqlBuilder(Connection) { Batch = true };
					// Each engine gets its own statement followed by the connection's batch
					// terminator. For engine 2 and group g1, the text is sp_addengine 2,'g1' on
					// one line with the terminator on the next. A new builder is created for every
					// row.
					sb.AppendLine(string.Format("sp_addengine {0},'{1}'\n{2}", engineName, engineGroupName, Connection.BatchTerminator));
					info.Append(sb.ToString());
				}
			}

			script.NotificationInfo.Add(info);
			return script;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
			this.engineGroupAddControl = new Quest.Toad.SAP.Doe.ASE.EngineGroup.EngineGroupAddControl();
			this.doePageControl_general.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// doePageControl_general
			// 
			this.globalImageListManager.SetGlobalImages(this.doePageControl_general, null);
			this.doePageControl_general.Controls.Add(this.engineGroupAddControl);
			this.doePageControl_general.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
			this.doePageControl_general.ImageIndex = 44;
			this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
			this.doePageControl_general.Name = "doePageControl_general";
			this.doePageControl_general.ShowLabel = false;
			this.doePageControl_general.ShowPage = true;
			this.doePageControl_general.Size = new System.Drawing.Size(391, 334);
			this.doePageControl_general.TabIndex = 0;
			this.doePageControl_general.Text = "General";
			// 
			// engineGroupAddControl
			// 
			this.engineGroupAddControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.engineGroupAddControl, "");
			this.helpTopicProvider.SetHelpTopic(this.engineGroupAddControl, "");
			this.engineGroupAddControl.Location = new System.Drawing.Point(0, 0);
			this.engineGroupAddControl.Name = "engineGroupAddControl";
			this.engineGroupAddControl.Padding = new System.Windows.Forms.Padding(5);
			this.engineGroupAddControl.Size = new System.Drawing.Size(391, 334);
			this.engineGroupAddControl.TabIndex = 0;
			this.engineGroupAddControl.Trl = null;
			// 
			// EngineGroupAddForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(535, 398);
			this.Controls.Add(this.doePageControl_general);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.MinimumSize = new System.Drawing.Size(259, 188);
			this.Name = "EngineGroupAddForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
			this.ShowSqlPage = true;
			this.Text = "Engine Adding Form";
			this.Controls.SetChildIndex(this.doePageControl_general, 0);
			this.doePageControl_general.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
