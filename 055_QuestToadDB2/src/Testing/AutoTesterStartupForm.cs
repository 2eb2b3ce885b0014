using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Testing
{
	/// <summary>
	/// Start dialog of the DB2 DOE auto tests: the settings of the run (results path, logging,
	/// thread) in a property grid. The settings are edited on a copy and handed back on OK.
	/// </summary>
	internal sealed class AutoTesterStartupForm : Form
	{
		private readonly PropertyGrid grid;
		private AutoTesterSettings settings;

		public AutoTesterStartupForm()
		{
			Text = "Run DB2 DOE tests";
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(480, 360);
			grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = "Run", DialogResult = DialogResult.OK };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(grid);
			Controls.Add(buttons);
		}

		/// <summary>The settings shown (a copy is edited; reading gives the edited copy).</summary>
		public AutoTesterSettings Settings
		{
			get { return settings; }
			set
			{
				settings = new AutoTesterSettings();
				if (value != null)
				{
					foreach (System.Reflection.PropertyInfo property in typeof(AutoTesterSettings).GetProperties())
						if (property.CanRead && property.CanWrite)
							property.SetValue(settings, property.GetValue(value, null), null);
				}
				grid.SelectedObject = settings;
			}
		}
	}
}
