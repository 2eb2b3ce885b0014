using System.Drawing;
using Quest.Toad.DB2.CommonControls;

namespace Quest.Toad.DB2.Testing
{
	/// <summary>
	/// Start dialog of the DB2 DOE auto tests: the settings of the run (results path, logging,
	/// thread) in a property grid. The settings are edited on a copy and handed back on OK.
	/// </summary>
	internal sealed class AutoTesterStartupForm : PropertyGridDialog
	{
		private AutoTesterSettings settings;

		public AutoTesterStartupForm()
			: base("Run DB2 DOE tests", new Size(480, 360), "Run", "Cancel")
		{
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
