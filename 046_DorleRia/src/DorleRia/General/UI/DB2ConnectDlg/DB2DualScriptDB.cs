/*
 * Shows one DB2GroupedSnapConnectDB source panel beside a DB2GroupedSchemasList and splits pnlMain
 * evenly between them whenever the panel resizes. Fill delegates and UsedBy are stored here and
 * then pushed into the source panel's link and catalog controls. DataChanged subscriptions reach
 * both the source panel and the schema list, so either child can notify one handler.
 */
#region NameSpaces
using System;
using System.Windows.Forms;
using System.Data.Common;
#endregion

namespace DorleRia.General.UI.DB2ConnectDlg
{
    public partial class DB2DualScriptDB : DorleRia.General.UI.Base.UCBaseDC
	{
		#region ~

		public DB2DualScriptDB()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Must follow InitializeComponent, since ConnectDB1 returns a designer-created field
			// that is null until then.
			MyInitializeComponents();
		}

		#endregion

		#region Some other methods

        private void MyInitializeComponents()
        {
            ConnectDB1.LinkConnectDB.Tag = 0;
            // Both the link control and the catalog control get Tag 0, the same value
            // DB2DualSnapConnectDB gives its source side.
            ConnectDB1.ConnectSnap.ConnectCatalog.Tag = 0;
        }		

		#endregion

		#region Data members
		private FillComboEventHandler m_FillServerRecentItems;
		private System.Windows.Forms.Panel pnlMain;
		private FillComboEventHandler m_FillDBItems;
		private FillComboEventHandler m_FillServerItems;
		private DB2GroupedSchemasList dB2GrSchemasList;
		private FillComboEventHandler m_FillAliasesItems;

		private WhoUseIt m_UsedBy;
		#endregion

		#region Properties

		public DB2GroupedSnapConnectDB ConnectDB1
        {
			get { return m_DB2GroupedSnapConnectDB_Source; }
		}	

		public bool IsFilled
        {
			get
            {
                // The status is compared as an integer, and only the value 1 counts; any other
                // state makes the property false, whatever the schema list reports.
                int result = (int)ConnectDB1.ThreeStateFillStatus;

				return result==1 && dB2GrSchemasList.SchemaListCtrl.IsFilled;
			}	
		}

		public FillComboEventHandler FillServerRecentItems
        {
			get { return m_FillServerRecentItems; }
			set { m_FillServerRecentItems = value; }
		}

		public FillComboEventHandler FillDBItems
        {
			get { return m_FillDBItems; }
			set
			{ 
				m_FillDBItems = value; 
				ConnectDB1.LinkConnectDB.FillDBItems = value;
				// The same delegate fills both the link control's database items and the catalog
				// control's schema items.
				ConnectDB1.ConnectSnap.ConnectCatalog.FillSchemasItems = value;
               
			}
			
		}

		public FillComboEventHandler FillServerItems
        {
			get { return m_FillServerItems; }
			set
			{ 
				m_FillServerItems = value;
				ConnectDB1.LinkConnectDB.FillServerItems = value;
				
			}
		}

		public FillComboEventHandler FillAliasesItems
		{
			get { return m_FillAliasesItems; }
			set 
			{
				m_FillAliasesItems = value;
				// Only the catalog control receives the aliases handler; the link control is left
				// untouched.
				ConnectDB1.ConnectSnap.ConnectCatalog.FillAliasesItems = value;
			}
		}

		public DB2GroupedSchemasList dB2GrSchemasListCtrl
        {
			get { return this.dB2GrSchemasList; }
		}

		public WhoUseIt UsedBy
		{
			get { return m_UsedBy; }
			set
			{ 
				m_UsedBy = value;
				// Forwards to the same panel that ConnectDB1 returns, so the stored value and the
				// panel's value start out equal.
				this.m_DB2GroupedSnapConnectDB_Source.UsedBy = value;
			}
		}

		#endregion

		#region Events

		public event ServerEventHandler DataChanged
		{
			add
			{
				ConnectDB1.DataChanged += value;
				// A handler added here fires for changes in either the connection panel or the
				// schema list.
				dB2GrSchemasList.DataChanged += value;
			}
			remove
			{
				ConnectDB1.DataChanged -= value;
				dB2GrSchemasList.DataChanged -= value;
			}
		}

        public event RegisterServerEventHandler RegisterNewServer
        {
            add
            {
                // Only the connection panel is wired, so new-server registrations come from the
                // source side alone.
                ConnectDB1.RegisterNewServer += value;
            }
            remove
            {
                ConnectDB1.RegisterNewServer -= value;
            }
        }

		#endregion

		private void pnlMain_Resize(object sender, System.EventArgs e)
		{
			int deltaX = 10;
			System.Drawing.Size size;		size = new System.Drawing.Size();
			System.Drawing.Point location = new System.Drawing.Point(0, 0);

			size.Height = pnlMain.Height;
			// Example: a 530-pixel-wide pnlMain gives each child (530 - 10) / 2 = 260 pixels, and
			// integer division drops one pixel whenever the width minus 10 is odd.
			size.Width = (pnlMain.Width - deltaX) / 2;
			
			m_DB2GroupedSnapConnectDB_Source.Location = location;
			m_DB2GroupedSnapConnectDB_Source.Size = size;

			// Reads back the width just assigned, so the schema list starts deltaX pixels after
			// the source panel, at x 270 in the example above.
			location.X = m_DB2GroupedSnapConnectDB_Source.Location.X + m_DB2GroupedSnapConnectDB_Source.Width + deltaX;
			location.Y = 0;
			

			dB2GrSchemasList.Location = location;
			dB2GrSchemasList.Size = size;
		}
	}
}
