using System;
using System.Data;
using Quest.Toad.Util;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc;

namespace Quest.Toad.Odbc
{
    /// <summary>
    /// Warns that the ODBC driver does not meet the minimum ODBC version.
    /// </summary>
    public partial class OdbcDriverInfoDialog : Quest.Toad.Gui.BaseDialogForm
    {
        internal delegate bool ShowDialogDelegate(IDbConnection connection);
        private static bool _failedVersionCheck = false;

		public OdbcDriverInfoDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.pbImage.Image = System.Drawing.SystemIcons.Error.ToBitmap();
		}
		
        internal static bool ShowDialog(IDbConnection connection) {

            // CorrectOdbcVersion casts the connection to NativeOdbcConnection, so callers must
            // pass that type. Closed connections skip the check and return true.
            if (connection.State.Equals(ConnectionState.Open) && !CorrectOdbcVersion(connection))
            {
                // Calls itself again through Global.Invoke when required, so the form is created
                // on the thread that Invoke targets.
                if (Global.InvokeRequired) {
                    return (bool)Global.Invoke(new ShowDialogDelegate(ShowDialog), connection);
                }

                // In batch mode no warning is shown and the method returns true.
                if (!Global.BatchMode)
                {
                    using (OdbcDriverInfoDialog form = new OdbcDriverInfoDialog())
                    {
                        // The flag was set by the CorrectOdbcVersion call in the condition above.
                        // These texts replace the resource-defined title and message.
                        if (_failedVersionCheck == true)
                        {                           
                            form.Text = Global.GetString("Minimum driver version not met.");
                            form.messageLabel.Text = Global.GetString("Minimum driver version requirement not met.  You will still be able to connect, however some Toad features may not be available.");
                        }

                        // Only Cancel returns false. Any other result lets the caller continue
                        // connecting.
                        if (form.ShowDialog().Equals(System.Windows.Forms.DialogResult.Cancel))
						{
							return false;
						}
                    }
                }
            }

            return true;
        }

		#region	General methods

		/// <summary>
		///  This function determine is the ODBC driver supports a minimum ODBC version.
		///    You can still connect but will not able to use some features
		/// </summary>
		/// <param name="connection"></param>
		/// <returns></returns>
		internal static bool CorrectOdbcVersion(IDbConnection connection)
		{
			NativeOdbcConnection odbcConn = (NativeOdbcConnection)connection;			
			// The driver string must parse as a Version, or the constructor throws. For example,
			// "03.52" gives Major 3 and Minor 52, which passes.
			Version currentVer = new Version(odbcConn.DriverInformation.DriverSupportedODBCVersion);   // version of the driver
			//any MajorNumber value that is less than 3 means the ODBC driver supports less than ODBC 3.0
			if (currentVer.Major < 3)
			{
				// The flag is static, so every dialog reads the result of the most recent check.
				OdbcDriverInfoDialog._failedVersionCheck = true;
				return false;
			}
			else
			{
				OdbcDriverInfoDialog._failedVersionCheck = false;
				return true; 
			}
		}
		#endregion

		#region Disposer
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
		#endregion
	}
}
