/*
 * Places two DB2GroupedConnectDB panels side by side, headed Source and Target, and lets callers
 * treat them as one control. Fill delegates set here are copied into both panels' inner connect
 * controls, and event subscriptions are attached to both panels. Connection parameters are handed
 * out in pairs, the first to ConnectDB1 and the second to ConnectDB2.
 */
#region NameSpaces
using System.Windows.Forms;
using System.Data.Common ;
#endregion

namespace DorleRia.General.UI.DB2ConnectDlg
{
	public partial class DB2DualConnectDB : DorleRia.General.UI.Base.UCBaseDC
	{
		#region ~

		public DB2DualConnectDB()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Must run after InitializeComponent, because it reaches the designer-created panels
			// through ConnectDB1 and ConnectDB2, and those fields are null before then.
			MyInitializeComponents();
		}

		#endregion

		#region Data members	
		private FillComboEventHandler m_FillServerRecentItems;
		private FillComboEventHandler m_FillDBItems;
		private FillComboEventHandler m_FillServerItems;
		#endregion
		#region Some other methods

		private void MyInitializeComponents()
		{
			// Gives the source connect control Tag 0 and the target Tag 1, so the two carry
			// distinct Tag values.
			ConnectDB1.LinkConnectDB.Tag = 0;
			ConnectDB2.LinkConnectDB.Tag = 1;

		}		

		#endregion

		#region Properties
		public DB2GroupedConnectDB ConnectDB1
		{
			get {return dB2GroupedConnectDB2; }
		}
		public DB2GroupedConnectDB ConnectDB2
		{
			get { return dB2GroupedConnectDB3; }
		}
		public bool IsFilled
		{
			// True only when both connect controls report filled, so one empty side makes the pair
			// unfilled.
			get { return ConnectDB1.LinkConnectDB.IsFilled && ConnectDB2.LinkConnectDB.IsFilled; }
		}
		/// <summary>
		/// Only stored here; unlike FillDBItems and FillServerItems, it is not copied into either
		/// panel.
		/// </summary>
		public FillComboEventHandler FillServerRecentItems
        {
			get { return m_FillServerRecentItems; }
			set { m_FillServerRecentItems = value; }
		}

		public FillComboEventHandler FillDBItems
        {
			get { return m_FillDBItems; }
			// The getter returns the value last stored here, so a handler assigned directly to a
			// panel afterwards is not reflected in it.
			set
			{ 
				m_FillDBItems = value; 
				ConnectDB1.LinkConnectDB.FillDBItems = value;
				ConnectDB2.LinkConnectDB.FillDBItems = value;
			}
			
		}

		public FillComboEventHandler FillServerItems
        {
			get { return m_FillServerItems; }
			set
			{ 
				m_FillServerItems = value;
				ConnectDB1.LinkConnectDB.FillServerItems = value;
				ConnectDB2.LinkConnectDB.FillServerItems = value;
			}
		}
        #endregion

        #region public methods

        /// <summary>
        /// connect1 always goes to the Source panel and connect2 to the Target panel, in that
        /// order.
        /// </summary>
        public void PrepareConnections(ConnectParams connect1, ConnectParams connect2)
		{
			ConnectDB1.PrepareConnection(connect1);
			ConnectDB2.PrepareConnection(connect2);
		}

		public void ApplyConnections(ConnectParams connect1, ConnectParams connect2)
		{
			ConnectDB1.ApplyConnection(connect1);
			ConnectDB2.ApplyConnection(connect2);
		}
		#endregion
		#region events

        public event ServerEventHandler DataChanged
        {
            // Subscriptions go straight to both panels and no delegate is kept here, so one
            // handler hears changes from either side, and remove needs the same delegate to detach
            // it from both.
            add
            {
                ConnectDB1.DataChanged += value;
				ConnectDB2.DataChanged += value;
            }
            remove
            {
                ConnectDB1.DataChanged -= value;
                ConnectDB2.DataChanged -= value;
            }
        }

        public event RegisterServerEventHandler RegisterNewServer
        {
            add
            {
                ConnectDB1.RegisterNewServer += value;
				ConnectDB2.RegisterNewServer += value;
            }
            remove
            {
                ConnectDB1.RegisterNewServer -= value;
                ConnectDB2.RegisterNewServer -= value;
            }
        }

        #endregion
	}
}
