/*
 * Dialog that loads the Job Scheduler templates from the master database of a node's connection
 * and shows the command text of the selected one. Once the user confirms, it returns that text and
 * the template name. Setting Trl fills the list, and each change of selection refreshes the
 * read-only command box that Commands reads.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob {
	/// <summary>
	/// Picks a Job Scheduler template (sybmgmtdb) for a new job; the job's commands become the
	/// template's command text.
	/// </summary>
	public class JobJsTemplate : Form {
		private readonly ListBox lbTemplates;
		private readonly TextBox txtCommands;
		private ITrl m_trl;

		public JobJsTemplate() {
			this.Text = Global.GetString("Job Templates");
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.lbTemplates = new ListBox { Dock = DockStyle.Left, Width = 200 };
			this.txtCommands = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };
			// Right-to-left flow puts the first added button, Cancel, at the right edge, with OK
			// to its left.
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var cancel = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel };
			var ok = new Button { Text = Global.GetString("OK"), DialogResult = DialogResult.OK };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			// An item that isn't a JobJSTemplateTrl, or that has no template or command, clears
			// the box.
			this.lbTemplates.SelectedIndexChanged += (s, e) => {
				var trl = this.lbTemplates.SelectedItem as JobJSTemplateTrl;
				this.txtCommands.Text = trl == null || trl.Template == null || trl.Template.Command == null ? string.Empty : trl.Template.Command.Text;
			};
			this.Controls.Add(this.txtCommands);
			this.Controls.Add(this.lbTemplates);
			this.Controls.Add(buttons);
		}

		/// <summary>The node the job is made from; its connection lists the templates.</summary>
		public ITrl Trl {
			get { return m_trl; }
			set {
				m_trl = value;
				// The list is cleared before the null check, so setting null, or a node without a
				// connection, leaves it empty.
				this.lbTemplates.Items.Clear();
				if (value == null || value.Connection == null) return;
				try {
					foreach (ITrl trl in new JobJSTemplateListTrl("master", value.Connection).GetTrls())
						this.lbTemplates.Items.Add(trl);
				}
				catch (Exception ex) {
					// A failed load shows the error in the command box, and Commands returns that
					// text until a template is chosen.
					this.txtCommands.Text = ex.Message;
				}
			}
		}

		/// <summary>The chosen template's command text.</summary>
		public string Commands { get { return this.txtCommands.Text; } }

		public string JsTemplateName {
			// Empty when nothing is selected.
			get { var trl = this.lbTemplates.SelectedItem as ITrl; return trl == null ? string.Empty : trl.Name; }
		}
	}
}
