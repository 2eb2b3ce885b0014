/*
 * Holds a Source and a Target DB2GroupedSnapConnectDB panel and keeps them configured alike. Each
 * setter stores its value and then copies it into the matching nested control on both sides, so a
 * delegate set once serves both panels. Events are forwarded to both panels, and connection
 * parameters are applied source first, then target. pnlMain's Resize handler splits the panel
 * width evenly between the two.
 */
#region NameSpaces
using System;
using System.Windows.Forms;
using System.Data.Common;
#endregion

namespace DorleRia.General.UI.DB2ConnectDlg
{
    public partial class DB2DualSnapConnectDB : DorleRia.General.UI.Base.UCBaseDC
    {
        #region ~

        public DB2DualSnapConnectDB()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Must follow InitializeComponent, because it dereferences the designer-created panels
            // and their nested controls.
            MyInitializeComponents();
        }

        #endregion

        #region Data members

        private FillComboEventHandler m_FillServerRecentItems;
        private System.Windows.Forms.Panel pnlMain;
		private FillComboEventHandler m_FillDBItems;
		private FillComboEventHandler m_FillServerItems;

		private FillComboEventHandler m_FillAliasesItems;
		private FillComboEventHandler m_FillRegisteredItems;
		/// <summary>
		/// Starts false, matching the HideSchemas value the designer gives both panels.
		/// </summary>
		private bool m_HideSchemas = false;
		private WhoUseIt m_UsedBy;
		

		#endregion
		#region Some other methods

		private void MyInitializeComponents()
		{
            // Every nested control on the source side gets Tag 0 and every one on the target side
            // gets Tag 1, the same 0/1 scheme DB2DualConnectDB uses.
            ConnectDB1.LinkConnectDB.Tag = 0;
            ConnectDB2.LinkConnectDB.Tag = 1;

			ConnectDB1.ConnectSnap.Tag = 0;
			ConnectDB2.ConnectSnap.Tag = 1;

            ConnectDB1.ConnectSnap.ConnectCatalog.Tag = 0;
            ConnectDB2.ConnectSnap.ConnectCatalog.Tag = 1;

            ConnectDB1.ConnectSnap.ConnectRegistered.Tag = 0;
            ConnectDB2.ConnectSnap.ConnectRegistered.Tag = 1;
        }		

		#endregion

		#region Properties

		public DB2GroupedSnapConnectDB ConnectDB1
		{
			// DebuggerStepThrough makes the debugger step over this getter instead of into it.
			[System.Diagnostics.DebuggerStepThrough()]
			get {return m_DB2GroupedSnapConnectDB_Source; }
		}	

		public bool HideSchemas
        {
            get
            {
                return m_HideSchemas;
            }
            set
            {
                // The getter returns this stored copy and does not read the panels, so setting a
                // panel directly is not reflected here.
                m_HideSchemas = value;
                ConnectDB1.HideSchemas = value;
				ConnectDB2.HideSchemas = value;
            }
        }

		public DB2GroupedSnapConnectDB ConnectDB2
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return m_DB2GroupedSnapConnectDB_Target; }
		}

		public bool IsFilled
		{
			get
			{				
				int resultSource = (int)ConnectDB1.ThreeStateFillStatus;
				int resultTarget = (int)ConnectDB2.ThreeStateFillStatus;

				// Both sides must report the integer status 1; any other value on either side
				// gives false.
				return (resultSource==1 && resultTarget==1);
			}	
		}
		public FillComboEventHandler FillServerRecentItems
        {
			get { return m_FillServerRecentItems; }
			// Only stored; unlike the other fill handlers, it is not copied into either panel.
			set { m_FillServerRecentItems = value; }
		}

		public FillComboEventHandler FillDBItems
        {
			get { return m_FillDBItems; }
			set
			{ 
				m_FillDBItems = value; 
				// One delegate ends up in six places: the database items of both link controls and
				// the schema items of both catalog and both registered controls.
				ConnectDB1.LinkConnectDB.FillDBItems = value;
				ConnectDB2.LinkConnectDB.FillDBItems = value;

				ConnectDB1.ConnectSnap.ConnectCatalog.FillSchemasItems = value;
				ConnectDB2.ConnectSnap.ConnectCatalog.FillSchemasItems = value;

                ConnectDB1.ConnectSnap.ConnectRegistered.FillSchemasItems = value;
                ConnectDB2.ConnectSnap.ConnectRegistered.FillSchemasItems = value;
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
		
		public FillComboEventHandler FillRegisteredItems
		{
			get { return m_FillRegisteredItems; }
			set
			{ 
				m_FillRegisteredItems = value;
                // Routes into the registered controls' FillAliasesItems, while FillAliasesItems
                // below targets the catalog controls' property of the same name.
                ConnectDB1.ConnectSnap.ConnectRegistered.FillAliasesItems = value;
                ConnectDB2.ConnectSnap.ConnectRegistered.FillAliasesItems = value;
				
			}
		}
		public FillComboEventHandler FillAliasesItems
		{
			get { return m_FillAliasesItems; }
			set
			{ 
				m_FillAliasesItems = value;
				ConnectDB1.ConnectSnap.ConnectCatalog.FillAliasesItems = value;
				ConnectDB2.ConnectSnap.ConnectCatalog.FillAliasesItems = value;
				
			}
		}

		public WhoUseIt UsedBy
		{
			get { return m_UsedBy; }
			set
			{ 
				m_UsedBy = value;
				m_DB2GroupedSnapConnectDB_Source.UsedBy = value;
				m_DB2GroupedSnapConnectDB_Target.UsedBy = value;
			}
		}
		#endregion
		#region public methods

		public void PrepareConnections(ConnectParams connect1, ConnectParams connect2)
		{
			// connect1 configures the Source panel and connect2 the Target panel.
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
			// Attaches the handler to both panels and keeps no delegate here, so remove must
			// receive the same delegate to detach it from both.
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

		private void pnlMain_Resize(object sender, System.EventArgs e)
		{
			int deltaX = 10;
			// With the designer's 520 by 320 panel, each child gets (520 - 10) / 2 = 255 by 320,
			// the source at (0, 0) and the target at (265, 0). This replaces the 11-pixel offsets
			// and 244 by 293 sizes set in the designer.
			System.Drawing.Size size;		size = new System.Drawing.Size();
			System.Drawing.Point location = new System.Drawing.Point(0, 0);

			size.Height = pnlMain.Height;
			size.Width = (pnlMain.Width - deltaX) / 2;
			
			m_DB2GroupedSnapConnectDB_Source.Location = location;
			m_DB2GroupedSnapConnectDB_Source.Size = size;

			// Uses the source width just assigned, so the target starts deltaX pixels after it.
			location.X = m_DB2GroupedSnapConnectDB_Source.Location.X + m_DB2GroupedSnapConnectDB_Source.Width + deltaX;
			location.Y = 0;
			
			m_DB2GroupedSnapConnectDB_Target.Location = location;
			m_DB2GroupedSnapConnectDB_Target.Size = size;
		}
	}

}
