using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
	/// <summary>
	/// Asks whether the Space History objects should be installed and, when tables are to be
	/// created, in which tablespace (none: the database default).
	/// </summary>
	public class CreateSpaceHistoryObjectsForm : Form
	{
		/// <summary>Regular and large tablespaces can hold the history tables.</summary>
		private const string sqlTablespaces =
			"SELECT TBSPACE FROM SYSCAT.TABLESPACES WHERE DATATYPE IN (?, ?) ORDER BY TBSPACE";

		private readonly IConnection connection;
		private readonly Label messageLabel;
		private readonly Label tablespaceLabel;
		private readonly ComboBox tablespaceCombo;

		public CreateSpaceHistoryObjectsForm(IConnection connection)
		{
			this.connection = connection;

			Text = Global.ApplicationTitle;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(440, 150);

			messageLabel = new Label { Location = new Point(12, 12), Size = new Size(416, 48) };
			tablespaceLabel = new Label { Location = new Point(12, 68), AutoSize = true, Text = Global.GetString("Tablespace for the tables:") };
			tablespaceCombo = new ComboBox { Location = new Point(170, 65), Width = 258, DropDownStyle = ComboBoxStyle.DropDownList };
			Button yes = new Button { Text = Global.GetString("Yes"), DialogResult = DialogResult.Yes, Location = new Point(272, 112) };
			Button no = new Button { Text = Global.GetString("No"), DialogResult = DialogResult.No, Location = new Point(353, 112) };
			AcceptButton = yes;
			CancelButton = no;
			Controls.AddRange(new Control[] { messageLabel, tablespaceLabel, tablespaceCombo, yes, no });
		}

		/// <summary>The tablespace chosen for the tables (empty for the database default).</summary>
		public string Tablespace
		{
			get { return tablespaceCombo.SelectedIndex > 0 ? (string)tablespaceCombo.SelectedItem : string.Empty; }
		}

		/// <summary>
		/// Shows the question; the tablespace choice is offered only when tables are to be created.
		/// The script (when given) is shown under the question.
		/// </summary>
		public DialogResult Show(string message, string script, bool chooseTablespace, ContainerControl owner)
		{
			messageLabel.Text = string.IsNullOrEmpty(script) ? message : message + Environment.NewLine + script;
			tablespaceLabel.Visible = chooseTablespace;
			tablespaceCombo.Visible = chooseTablespace;
			if (chooseTablespace)
			{
				tablespaceCombo.Items.Clear();
				tablespaceCombo.Items.Add(Global.GetString("(default)"));
				foreach (FastRow row in connection.ExecuteQuery(sqlTablespaces, "A", "L").Rows)
					tablespaceCombo.Items.Add(Convert.ToString(row["TBSPACE"]).TrimEnd());
				tablespaceCombo.SelectedIndex = 0;
			}
			return ShowDialog(owner);
		}
	}
}
