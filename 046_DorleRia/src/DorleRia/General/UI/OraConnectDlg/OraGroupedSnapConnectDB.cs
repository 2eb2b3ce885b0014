// Own code: the Oracle source/target panel: a header over the Oracle connect panel (database or snapshot).
using System.Windows.Forms;
using DorleRia.General.UI.Base;

namespace DorleRia.General.UI.OraConnectDlg
{
    /// <summary>
    /// Wraps an OraConnectSnap in a titled group box and re-raises its change and
    /// server-registration events with this panel as sender. Connection values pass straight to the
    /// inner database panel.
    /// </summary>
    public class OraGroupedSnapConnectDB : UCBaseDC
    {
        private readonly GroupBox m_group = new GroupBox { Dock = DockStyle.Fill };
        private readonly OraConnectSnap m_connectSnap = new OraConnectSnap { Dock = DockStyle.Fill };

        public event ServerEventHandler DataChanged;
        public event RegisterServerEventHandler RegisterNewServer;

        public OraGroupedSnapConnectDB()
        {
            m_group.Controls.Add(m_connectSnap);
            Controls.Add(m_group);
            // The event args are passed on unchanged; only the sender becomes this outer panel.
            m_connectSnap.DataChanged += (s, e) => { if (DataChanged != null) DataChanged(this, e); };
            // Registration requests come from the inner database panel, while change notices come
            // from the snap panel itself.
            LinkConnectDB.RegisterNewServer += (s, e) => { if (RegisterNewServer != null) RegisterNewServer(this, e); };
        }

        public OraConnectSnap ConnectSnap { get { return m_connectSnap; } }
        public OraConnectDB LinkConnectDB { get { return m_connectSnap.ConnectOraSQLDB; } }
        public string HeaderText { get { return m_group.Text; } set { m_group.Text = value; } }
        /// <summary>
        /// Fill status is taken from the snap panel as a whole, not from the inner database panel.
        /// </summary>
        public ConnectDialogFillStatus ThreeStateFillStatus { get { return m_connectSnap.ThreeStateFillStatus; } }

        public void ApplyConnection(ConnectParams connect)
        {
            LinkConnectDB.ApplyConnection(connect);
        }

        public void PrepareConnection(ConnectParams connect)
        {
            LinkConnectDB.PrepareConnection(connect);
        }
    }
}
