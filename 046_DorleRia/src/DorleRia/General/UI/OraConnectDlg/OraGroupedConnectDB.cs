/*
 * Wraps a single OraConnectDB in a captioned group box holding a panel padded by 11 pixels, so the
 * inner connect control fills the frame. The caption defaults to Server and is changed through
 * HeaderText. Everything else passes straight through: PrepareConnection and ApplyConnection go to
 * the inner control, and handlers added to RegisterNewServer or DataChanged are subscribed on it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorleRia.General.UI.Properties;
using DorleRia.General.UI.Base;

namespace DorleRia.General.UI.OraConnectDlg
{
	#region public class OraGroupedConnectDB : UCBaseDC
    public class OraGroupedConnectDB : UCBaseDC
    {
        #region Components Initialization
        private System.Windows.Forms.GroupBox gbConnect;
        private System.Windows.Forms.Panel pnlMain;
        private OraConnectDB OraConnectDB1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Class construction
        #region Instance Construction
        public OraGroupedConnectDB() : base()
        {
            InitializeComponent();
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
        /// The inner control starts with empty connection fields, port "0" and "&lt;NONE&gt;" as
        /// the text shown for an empty schema.
        /// </summary>
        private void InitializeComponent()
        {
            gbConnect = new System.Windows.Forms.GroupBox();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.OraConnectDB1 = new OraConnectDB();
            this.gbConnect.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConnect
            // 
            this.gbConnect.Controls.Add(this.pnlMain);
            this.gbConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbConnect.Location = new System.Drawing.Point(0, 0);
            this.gbConnect.Name = "gbConnect";
            this.gbConnect.Size = new System.Drawing.Size(264, 232);
            this.gbConnect.TabIndex = 0;
            this.gbConnect.TabStop = false;
            this.gbConnect.Text = "Server";
            this.gbConnect.Enter += new System.EventHandler(this.gbConnect_Enter);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.OraConnectDB1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.DockPadding.All = 11;
            this.pnlMain.Location = new System.Drawing.Point(3, 16);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(258, 213);
            this.pnlMain.TabIndex = 0;
            // 
            // OraConnectDB1
            // 
            this.OraConnectDB1.CurrentDB = "";
            this.OraConnectDB1.DataSource = "";
            this.OraConnectDB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OraConnectDB1.EmptySchemaText = "<NONE>";
            this.OraConnectDB1.GUID = null;
            this.OraConnectDB1.InProgress = false;
            this.OraConnectDB1.Location = new System.Drawing.Point(11, 11);
            this.OraConnectDB1.Login = "";
            this.OraConnectDB1.Name = "OraConnectDB1";
            this.OraConnectDB1.Password = "";
            this.OraConnectDB1.Port = "0";
            this.OraConnectDB1.Size = new System.Drawing.Size(236, 191);
            this.OraConnectDB1.TabIndex = 2;
            // 
            // OraGroupedConnectDB
            // 
            this.Controls.Add(this.gbConnect);
            this.Name = "OraGroupedConnectDB";
            this.Size = new System.Drawing.Size(264, 232);
            this.gbConnect.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Methods implementation

        /// <summary>
        /// Both connection methods forward the parameter set unchanged to the inner connect
        /// control.
        /// </summary>
        public void PrepareConnection(ConnectParams connect)
        {
            LinkConnectDB.PrepareConnection(connect);
        }

        public void ApplyConnection(ConnectParams connect)
        {
            LinkConnectDB.ApplyConnection(connect);
        }

        #endregion

        #region Associated events
        private void gbConnect_Enter(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// The dual controls reach the inner connect control through this property to set its Tag
        /// and fill delegates.
        /// </summary>
        public OraConnectDB LinkConnectDB
        {
            get { return OraConnectDB1; }
        }
        /// <summary>
        /// Reads and writes the group box caption; the setter assigns only when the text differs,
        /// so repeating the same value changes nothing.
        /// </summary>
        public string HeaderText
        {
            get { return gbConnect.Text; }
            set
            {
                if (gbConnect.Text != value)
                {
                    gbConnect.Text = value;
                }
            }
        }

        #endregion

        #region IConnect Events hooked

        /// <summary>
        /// Adding or removing here acts directly on the inner control's event, so handlers receive
        /// whatever that control raises.
        /// </summary>
        public event RegisterServerEventHandler RegisterNewServer
        {
            add
            {
                OraConnectDB1.RegisterNewServer += value;
            }
            remove
            {
                OraConnectDB1.RegisterNewServer -= value;
            }
        }

        public event ServerEventHandler DataChanged
        {
            add
            {
                OraConnectDB1.DataChanged += value;
            }
            remove
            {
                OraConnectDB1.DataChanged -= value;
            }
        }


        #endregion
    }
	#endregion
} 
