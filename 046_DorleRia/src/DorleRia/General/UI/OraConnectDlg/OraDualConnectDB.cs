/*
 * Places two OraGroupedConnectDB panels side by side and presents them as one control, with the
 * panel headed Source on the left and the panel headed Target on the right. Work flows through
 * both panels. Fill delegates assigned here are handed to each panel's inner connect control.
 * PrepareConnections and ApplyConnections send the first parameter set to the source and the
 * second to the target. Handlers added to DataChanged or RegisterNewServer are subscribed on both
 * panels. IsFilled combines the fill state of the two sides.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorleRia.General.UI.Properties;
using DorleRia.General.UI.Base;

namespace DorleRia.General.UI.OraConnectDlg
{
	#region public class OraDualConnectDB : UCBaseDC
    public class OraDualConnectDB : UCBaseDC
    {
        #region Branch : Components Initialization
        private OraGroupedConnectDB OraGroupedConnectOra;
        private OraGroupedConnectDB OraGroupedConnectDB3;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Class construction
        #region Instance Construction
        public OraDualConnectDB() : base()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because ConnectDB1 and ConnectOra return fields
            // that are created there and are null before it.
            MyInitializeComponents();
        }
        #endregion
        #region Instance Destruction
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

        #region Component Designer generated code

        /// <summary>
        /// Both panels are 264x192 and anchored to top, left and right. The source sits at x 0 and
        /// the target at x 272, which leaves an 8-pixel gap inside the 536-wide control.
        /// </summary>
        private void InitializeComponent()
        {
            this.OraGroupedConnectOra = new OraGroupedConnectDB();
            this.OraGroupedConnectDB3 = new OraGroupedConnectDB();
            this.SuspendLayout();
            // 
            // OraGroupedConnectOra
            // 
            this.OraGroupedConnectOra.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.OraGroupedConnectOra.GUID = null;
            this.OraGroupedConnectOra.HeaderText = "Source";
            this.OraGroupedConnectOra.Location = new System.Drawing.Point(0, 0);
            this.OraGroupedConnectOra.Name = "OraGroupedConnectOra";
            this.OraGroupedConnectOra.Size = new System.Drawing.Size(264, 192);
            this.OraGroupedConnectOra.TabIndex = 0;
            // 
            // OraGroupedConnectDB3
            // 
            this.OraGroupedConnectDB3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.OraGroupedConnectDB3.GUID = null;
            this.OraGroupedConnectDB3.HeaderText = "Target";            this.OraGroupedConnectDB3.Location = new System.Drawing.Point(272, 0);
            this.OraGroupedConnectDB3.Name = "OraGroupedConnectDB3";
            this.OraGroupedConnectDB3.Size = new System.Drawing.Size(264, 192);
            this.OraGroupedConnectDB3.TabIndex = 1;
            // 
            // OraDualConnectDB
            // 
            this.Controls.Add(this.OraGroupedConnectDB3);
            this.Controls.Add(this.OraGroupedConnectOra);
            this.Name = "OraDualConnectDB";
            this.Size = new System.Drawing.Size(536, 200);
            this.ResumeLayout(false);

        }

        private void MyInitializeComponents()
        {
            // Gives the source side's inner connect control Tag 0 and the target side's Tag 1, so
            // the two can be told apart by Tag.
            ConnectDB1.LinkConnectDB.Tag = 0;
            ConnectOra.LinkConnectDB.Tag = 1;
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns the left panel headed Source; ConnectOra below returns the right panel headed
        /// Target.
        /// </summary>
        public OraGroupedConnectDB ConnectDB1
        {
            get { return OraGroupedConnectOra; }
        }

        public OraGroupedConnectDB ConnectOra
        {
            get { return OraGroupedConnectDB3;}
        }

        /// <summary>
        /// RUN: All initial information is entered.
        /// SID, USERNAME and PASSWORD
        /// </summary>
        public bool IsFilled
        {
            // True only when both sides report filled, so one incomplete side makes the whole pair
            // unfilled.
            get { return ConnectDB1.LinkConnectDB.IsFilled && ConnectOra.LinkConnectDB.IsFilled; }
        }

        #region Events hookup
        private FillComboEventHandler m_FillServerRecentItems = null;
        private FillComboEventHandler m_FillDBItems = null;
        private FillComboEventHandler m_FillServerItems = null;

        #region register delegates
        /// <summary>
        /// Kept only on this control; unlike FillDBItems and FillServerItems, it is not passed on
        /// to either panel.
        /// </summary>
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
                // Stored for the getter and also assigned to both inner connect controls, so the
                // source and target share one delegate.
                m_FillDBItems = value;
                ConnectDB1.LinkConnectDB.FillDBItems = value;
                ConnectOra.LinkConnectDB.FillDBItems = value;
            }
        }
        public FillComboEventHandler FillServerItems
        {
            get { return m_FillServerItems; }
            set 
            {
                m_FillServerItems = value;
                ConnectDB1.LinkConnectDB.FillServerItems = value;
                ConnectOra.LinkConnectDB.FillServerItems = value;
            }
        }

        
        #endregion

        #region register event handlers
        /// <summary>
        /// The argument order decides the sides: connect1 goes to the source panel and connect2 to
        /// the target.
        /// </summary>
        public void PrepareConnections(ConnectParams connect1, ConnectParams connect2)
        {
            ConnectDB1.PrepareConnection(connect1);
            ConnectOra.PrepareConnection(connect2);
        }
        
        public void ApplyConnections(ConnectParams connect1, ConnectParams connect2)
        {
            ConnectDB1.ApplyConnection(connect1);
            ConnectOra.ApplyConnection(connect2);
        }
        #endregion

        #endregion


        #region IConnect Events hooked
        /// <summary>
        /// A handler added here is subscribed on both panels, so it fires for changes on either
        /// side; removing it detaches it from both.
        /// </summary>
        public event ServerEventHandler DataChanged
        {
            add
            {
                ConnectDB1.DataChanged += value;
                ConnectOra.DataChanged += value;
            }
            remove
            {
                ConnectDB1.DataChanged -= value;
                ConnectOra.DataChanged -= value;
            }
        }

        public event RegisterServerEventHandler RegisterNewServer
        {
            add
            {
                ConnectDB1.RegisterNewServer += value;
                ConnectOra.RegisterNewServer += value;
            }
            remove
            {
                ConnectDB1.RegisterNewServer -= value;
                ConnectOra.RegisterNewServer -= value;
            }
        }
        #endregion
    }
	#endregion
} 
