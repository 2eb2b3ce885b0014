/*
 * Builds the source and target pair for snapshot connections: two OraGroupedSnapConnectDB panels
 * inside a fill-docked panel that splits its width between them on every resize. Each side has a
 * link connect control and a snapshot catalog control, and construction tags both kinds 0 on the
 * source and 1 on the target. Delegates assigned here are spread to the matching inner controls of
 * both sides. Parameter sets and event handlers are routed to both panels. IsFilled accepts a
 * looser state for the target than for the source.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorleRia.General.UI.Properties;
using DorleRia.General.UI.Base;

namespace DorleRia.General.UI.OraConnectDlg
{
	#region public class OraDualSnapConnectDB : UCBaseDC
    public class OraDualSnapConnectDB : UCBaseDC
    {
        #region Components Initialization
        private OraGroupedSnapConnectDB m_OraGroupedSnapConnectDB_Source;
        private OraGroupedSnapConnectDB m_OraGroupedSnapConnectDB_Target;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Instance Construction
        public OraDualSnapConnectDB()
        {
            InitializeComponent();
            // Must come after InitializeComponent, since it reaches the inner controls through
            // fields created there.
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
        /// Container for both panels; its Resize handler does the real layout.
        /// </summary>
        private System.Windows.Forms.Panel pnlMain;

        /// <summary>
        /// The locations and sizes set here are only starting values, because pnlMain_Resize
        /// replaces them whenever the panel changes size.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_OraGroupedSnapConnectDB_Source = new OraGroupedSnapConnectDB();
            this.m_OraGroupedSnapConnectDB_Target = new OraGroupedSnapConnectDB();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_OraGroupedSnapConnectDB_Source
            // 
            this.m_OraGroupedSnapConnectDB_Source.GUID = null;
            this.m_OraGroupedSnapConnectDB_Source.HeaderText = "Source";
            this.m_OraGroupedSnapConnectDB_Source.Location = new System.Drawing.Point(11, 11);
            this.m_OraGroupedSnapConnectDB_Source.Name = "m_OraGroupedSnapConnectDB_Source";
            this.m_OraGroupedSnapConnectDB_Source.Size = new System.Drawing.Size(244, 293);
            this.m_OraGroupedSnapConnectDB_Source.TabIndex = 0;
            // 
            // m_OraGroupedSnapConnectDB_Target
            // 
            this.m_OraGroupedSnapConnectDB_Target.GUID = null;
            this.m_OraGroupedSnapConnectDB_Target.HeaderText = "Target";
            this.m_OraGroupedSnapConnectDB_Target.Location = new System.Drawing.Point(265, 11);
            this.m_OraGroupedSnapConnectDB_Target.Name = "m_OraGroupedSnapConnectDB_Target";
            this.m_OraGroupedSnapConnectDB_Target.Size = new System.Drawing.Size(244, 293);
            this.m_OraGroupedSnapConnectDB_Target.TabIndex = 1;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.m_OraGroupedSnapConnectDB_Source);
            this.pnlMain.Controls.Add(this.m_OraGroupedSnapConnectDB_Target);            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.DockPadding.All = 11;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(520, 320);
            this.pnlMain.TabIndex = 2;
            this.pnlMain.Resize += new System.EventHandler(this.pnlMain_Resize);
            // 
            // OraDualSnapConnectDB
            // 
            this.Controls.Add(this.pnlMain);
            this.Name = "OraDualSnapConnectDB";
            this.Size = new System.Drawing.Size(520, 320);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Method to tag the source and target connect controls
        private void MyInitializeComponents()
        {
            ConnectDB1.LinkConnectDB.Tag = 0;
            ConnectOra.LinkConnectDB.Tag = 1;

            // The snapshot catalog controls get the same 0/1 tags as the link controls on their
            // side, so both kinds of control identify their side the same way.
            ConnectDB1.ConnectSnap.ConnectOraCatalog.Tag = 0;
            ConnectOra.ConnectSnap.ConnectOraCatalog.Tag = 1;
        }

        #endregion
        #endregion

        /// <summary>
        /// Splits the panel width into two equal columns with a 10-pixel gap and gives both columns
        /// the full panel height. For a 520-wide panel, each column is (520 - 10) / 2 = 255; the
        /// source goes at x 0 and the target at 0 + 255 + 10 = 265. Integer division drops a
        /// leftover pixel: a width of 521 also gives 255-wide columns and leaves one pixel unused
        /// at the right.
        /// </summary>
        private void pnlMain_Resize(object sender, System.EventArgs e)
        {
            int nDefaultInterval = 10; // interval between source and target grouped controls

            // fit controls in pnlMain panel
            Size szTargetControls = new Size();
            Point ptTargetControls = new Point(0, 0);

            szTargetControls.Height = this.pnlMain.Height;
            szTargetControls.Width = (this.pnlMain.Width - nDefaultInterval) / 2;

            this.m_OraGroupedSnapConnectDB_Source.Location = ptTargetControls;
            this.m_OraGroupedSnapConnectDB_Source.Size = szTargetControls;

            // The target's X is derived from the source's just-assigned location and width, so the
            // source must be placed first.
            ptTargetControls.X = this.m_OraGroupedSnapConnectDB_Source.Location.X + this.m_OraGroupedSnapConnectDB_Source.Width + nDefaultInterval;
            ptTargetControls.Y = 0;

            this.m_OraGroupedSnapConnectDB_Target.Location = ptTargetControls;
            this.m_OraGroupedSnapConnectDB_Target.Size = szTargetControls;
        }

        #region Properties

        public OraGroupedSnapConnectDB ConnectDB1
        {
            get { return this.m_OraGroupedSnapConnectDB_Source; }
        }

        public OraGroupedSnapConnectDB ConnectOra
        {
            get { return this.m_OraGroupedSnapConnectDB_Target;}
        }

        /// <summary>
        /// RUN: All initial information is entered.
        /// SID, USERNAME and PASSWORD
        /// </summary>
        public bool IsFilled
        {
            // Reads each side's three-state fill status as an int and compares it with the enum
            // values.
            get 
            {
                // Check if hosts fill in           
                int ThreeStateHostFill_Source = (int)ConnectDB1.ThreeStateFillStatus;
                int ThreeStateHostFill_Target = (int)ConnectOra.ThreeStateFillStatus;

                // The source must be fully filled. The target may also be in SchemaNotSetOracle,
                // so a target with no schema chosen still counts as filled. A source in
                // SchemaNotSetOracle makes the result false.
                return ((ThreeStateHostFill_Source == (int)ThreeStateFillStatus.FullFill))
                    && ((ThreeStateHostFill_Target == (int)ThreeStateFillStatus.FullFill)
                            || (ThreeStateHostFill_Target == (int)ThreeStateFillStatus.SchemaNotSetOracle));
            }
        }

        #region Events hookup
        private FillComboEventHandler m_FillServerRecentItems = null;
        private FillComboEventHandler m_FillDBItems = null;
        private FillComboEventHandler m_FillServerItems = null;
        private FillComboEventHandler m_FillAliasesItems = null;

        #region register delegates
        /// <summary>
        /// Kept only on this control and not passed to either side.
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
                // One delegate serves both the database lists of the link controls and the schema
                // lists of the catalog controls, on both sides.
                m_FillDBItems = value;
                ConnectDB1.LinkConnectDB.FillDBItems = value;
                ConnectOra.LinkConnectDB.FillDBItems = value;
                ConnectDB1.ConnectSnap.ConnectOraCatalog.FillSchemasItems = value;
                ConnectOra.ConnectSnap.ConnectOraCatalog.FillSchemasItems = value;
            }
        }
        public FillComboEventHandler FillServerItems
        {
            get { return m_FillServerItems; }
            set 
            {
                // Reaches only the link controls; the catalog controls are not given a server list
                // delegate.
                m_FillServerItems = value;
                ConnectDB1.LinkConnectDB.FillServerItems = value;
                ConnectOra.LinkConnectDB.FillServerItems = value;
            }
        }
        public FillComboEventHandler FillAliasesItems
        {
            get { return m_FillAliasesItems; } 
            set 
            { 
                // Goes only to the catalog controls of both sides, not to the link controls.
                m_FillAliasesItems = value; 
                ConnectDB1.ConnectSnap.ConnectOraCatalog.FillAliasesItems = value;
                ConnectOra.ConnectSnap.ConnectOraCatalog.FillAliasesItems = value;
            }
        }
        #endregion

        #region register event handlers
        /// <summary>
        /// connect1 goes to the source panel and connect2 to the target.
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
        /// A handler added here is attached to both panels and fires for either side; removing it
        /// detaches it from both.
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
