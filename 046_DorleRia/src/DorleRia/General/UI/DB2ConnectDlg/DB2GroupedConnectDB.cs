/*
 * Frames a single DB2ConnectFull inside a titled group control and exposes it as LinkConnectDB.
 * PrepareConnection, ApplyConnection and both events pass straight through to that inner control,
 * so this class keeps no connection state of its own.
 */
#region Namespaces

using System;
using System.Windows.Forms;
using System.Data.Common ;

#endregion

namespace DorleRia.General.UI.DB2ConnectDlg
{
	public partial class DB2GroupedConnectDB : DorleRia.General.UI.Base.UCBaseDC
	{
		#region ~

		public DB2GroupedConnectDB()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion



		#region public methods

		public void PrepareConnection( ConnectParams connect)
		{
			LinkConnectDB.PrepareConnection(connect);
		}

		public void ApplyConnection(ConnectParams connect)
		{
			LinkConnectDB.ApplyConnection(connect);
		}
		#endregion

		private void gbConnect_Enter(object sender, System.EventArgs e)
		{
		
		}

		#region Properties

		public DB2ConnectFull LinkConnectDB
        {
			get { return dB2ConnectDB1; }
		}

		public string HeaderText
        { 
			get { return gbConnect.Text; }
			// Assigns only when the new text differs from the current group title.
			set { if (gbConnect.Text != value) gbConnect.Text = value; }
		}

        #endregion

        #region events

        public event RegisterServerEventHandler RegisterNewServer
        {
            // Subscribes directly on the inner control and stores nothing here, so this control
            // never raises the event itself.
            add
            {
                dB2ConnectDB1.RegisterNewServer += value;
            }
            remove
            {
                dB2ConnectDB1.RegisterNewServer -= value;
            }
        }

        public event ServerEventHandler DataChanged
        {
            add
            {
                dB2ConnectDB1.DataChanged += value;
            }
            remove
            {
                dB2ConnectDB1.DataChanged -= value;
            }
        }
        
        #endregion
    }
}
