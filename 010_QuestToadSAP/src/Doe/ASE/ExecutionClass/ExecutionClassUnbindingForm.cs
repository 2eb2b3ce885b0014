/*
 * Dialog that builds a script to unbind selected objects from an execution class, hosting the
 * bound-object control on its single page. Initialize passes the form's Trl to the control, which
 * loads the grid. GetScript first checks that at least one row is selected; if none is, it returns
 * only error text. Otherwise it writes, for each selected row, a use statement for the row's
 * database and an sp_unbindexeclass call.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.ExecutionClass;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ExecutionClass {
	public class ExecutionClassUnbindingForm : BaseDoeForm {
		#region components

        private System.ComponentModel.IContainer components;
		private DoePageControl doePageControl_unbindObject;
		private ExecutionClassUnbindObjectControl executionClassUnbindObjectControl1;

		#endregion

		#region constructor

		public ExecutionClassUnbindingForm() {
			InitializeComponent();
			DatabaseType = Global.GetString("Execution Class");
		}

		#endregion

		#region private methods

		/// <summary>
		/// Adds an error pointing at the page and grid when no row is selected.
		/// </summary>
		private void CheckForErrors(ScriptInfo script) {
			int[] selectedRowsHandler = executionClassUnbindObjectControl1.SqlFetchGridControlBindObjects.GridView.GetSelectedRows();
			if (selectedRowsHandler.Length == 0) {
				var error = new ScriptError("Selecting objects for unbinding", "Selecting objects for unbinding", doePageControl_unbindObject,
					executionClassUnbindObjectControl1.SqlFetchGridControlBindObjects, null);
				script.Errors.Add(error);
			}
		}

		#endregion

		#region protected override methods

		protected override void Initialize() {
			base.Initialize();
			// Setting Trl makes the control build its grid query; a null Trl is ignored there.
			executionClassUnbindObjectControl1.Trl = Trl;
		}

        #endregion

        /// <summary>
        /// The form only handles execution class objects.
        /// </summary>
        protected override bool HandleType(ITrl trl) {
            return trl is ExecutionClassTrl;
        }

		#region public override methods

		public override ScriptInfo GetScript() {
			var script = new ScriptInfo();
			CheckForErrors(script);

			var notification = new NotificationInfo(ObjectActivity.Unbind, Trl);

			// With errors, the notification has only the error hints and no SQL.
			if (script.Errors.Count > 0) {
				notification.Append(Global.GetString("-- Errors encountered generating script"));
				notification.Append("\n");
				notification.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(notification);
				return script;
			}

			int[] selectedRowsHandler = executionClassUnbindObjectControl1.SqlFetchGridControlBindObjects.GridView.GetSelectedRows();
			for (int i = 0; i < selectedRowsHandler.Length; i++) {
				// Rows that GetRow returns as null are skipped.
				var drv = (System.Data.DataRowView)executionClassUnbindObjectControl1.SqlFetchGridControlBindObjects.GridView.GetRow(selectedRowsHandler[i]);

				if (drv != null) {
					string name = drv["name"].ToString();
					string scopeName = drv["scope"].ToString();
					string type = drv["type"].ToString();
					string database = drv["db"].ToString();

					var sqlBuilder = new SQL.AseSqlBuilder(Connection) { Batch = true };
					// Each row gets its own use statement and terminator, so its call runs in that
					// row's database.
					sqlBuilder.AppendLine(string.Format("use {0}", database));
					sqlBuilder.AppendLine(Connection.BatchTerminator);
					// Scope "All" is passed as a null scope argument. Single quotes are doubled,
					// so O'B becomes 'O''B'.
					if (scopeName.Equals("All")) {
						sqlBuilder.AppendLine(string.Format("sp_unbindexeclass '{0}','{1}',null\n{2}",
							name.Replace("'", "''"), type.Replace("'", "''"), Connection.BatchTerminator));
					} else {
						sqlBuilder.AppendLine(string.Format("sp_unbindexeclass '{0}','{1}','{2}'\n{3}",
							name.Replace("'", "''"), type.Replace("'", "''"), scopeName.Replace("'", "''"), Connection.BatchTerminator));
					}

					notification.Append(sqlBuilder.ToString());
				}
			}

			script.NotificationInfo.Add(notification);
			return script;
		}

		#endregion

		#region dispose

		/// <summary>
		/// Disposes designer components, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region web form designer generated code

		private void InitializeComponent() {
			doePageControl_unbindObject = new DoePageControl();
			executionClassUnbindObjectControl1 = new ExecutionClassUnbindObjectControl();
			doePageControl_unbindObject.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ExecutionClassUnbindingForm
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			doePageControl_unbindObject.Controls.Add(executionClassUnbindObjectControl1);
			doePageControl_unbindObject.Description = null;
			this.helpTopicProvider.SetHelpFile(doePageControl_unbindObject, "");
			this.helpTopicProvider.SetHelpTopic(doePageControl_unbindObject, "");
			doePageControl_unbindObject.ImageIndex = 44;
			doePageControl_unbindObject.Location = new System.Drawing.Point(144, 31);
			doePageControl_unbindObject.Name = "doePageControl_unbindObject";
			doePageControl_unbindObject.ShowLabel = false;
			doePageControl_unbindObject.ShowPage = true;
			doePageControl_unbindObject.Size = new System.Drawing.Size(424, 350);
			doePageControl_unbindObject.TabIndex = 7;
			doePageControl_unbindObject.Text = @"Unbinding Objects";
			// 
			// executionClassUnbindObjectControl1
			// 
			executionClassUnbindObjectControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(executionClassUnbindObjectControl1, "");
			this.helpTopicProvider.SetHelpTopic(executionClassUnbindObjectControl1, "");
			executionClassUnbindObjectControl1.Location = new System.Drawing.Point(0, 0);
			executionClassUnbindObjectControl1.Name = "executionClassUnbindObjectControl1";
			executionClassUnbindObjectControl1.Size = new System.Drawing.Size(424, 350);
			executionClassUnbindObjectControl1.TabIndex = 0;
			executionClassUnbindObjectControl1.Trl = null;
			// 
			// ExecutionClassUnbindingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(568, 414);
			this.Controls.Add(doePageControl_unbindObject);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, @"Database_Browser\Navigate_Object_Editors.htm");
			this.MinimumSize = new System.Drawing.Size(259, 188);
			this.Name = "ExecutionClassUnbindingForm";
			this.Pages.AddRange(new DoePageControl[] {
            doePageControl_unbindObject});
			this.ShowSqlPage = true;
			this.Text = @"Unbinding Objects";
			this.Controls.SetChildIndex(doePageControl_unbindObject, 0);
			doePageControl_unbindObject.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
