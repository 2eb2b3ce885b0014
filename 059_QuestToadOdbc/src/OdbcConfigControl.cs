/*
 * Loads the ODBC options from Global.Settings into the two check boxes and the wildcard text box
 * when the control is built, and writes them back when the settings host calls SaveConfig. The run
 * button opens the system ODBC administrator.
 */
using System;
using Quest.Toad.Odbc;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc
{
    public sealed partial class OdbcConfigControl : Quest.Toad.Settings.ConfigControl
    {
		public OdbcConfigControl() : base() {
			InitializeComponent();

			// The button is enabled only when odbcad32.exe exists in the system directory, so the
			// click handler is offered only when that program is present.
			adminRunButton.Enabled = System.IO.File.Exists(System.IO.Path.Combine(Environment.SystemDirectory, @"odbcad32.exe"));
			this.ceFilterOutDsns.Checked = Global.Settings.FilterOutOdbcDsns;
			this.ceEnablePersistentCache.Checked = Global.Settings.OdbcPersitentCacheEnabled;
			this.ceEnablePersistentCache.Properties.Caption = Global.GetString("Enable disk caching for ODBC connections (allows object information to persist between Toad sessions).{0}To refresh this cache, select View | Refresh All(Shift + F5)", Environment.NewLine);
			this.tbWildCard.Text = Global.Settings.NativeODBCWildCard;
		}

        private void adminRunButton_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("odbcad32.exe");
        }

		#region	Toad.Settings.ConfigControl overrides
		public override void SaveConfig()
        {
			Global.Settings.FilterOutOdbcDsns = ceFilterOutDsns.Checked;
			Global.Settings.OdbcPersitentCacheEnabled = ceEnablePersistentCache.Checked;
			// A null or empty wildcard is stored as null rather than "", which clears the setting
			// instead of saving an empty pattern.
			if (!string.IsNullOrEmpty(this.tbWildCard.Text))
			{
				Global.Settings.NativeODBCWildCard = this.tbWildCard.Text;
			}
			else
			{
				Global.Settings.NativeODBCWildCard = null;
			}
        }

		#endregion  Toad.Settings.ConfigControl overrides

	}
}
