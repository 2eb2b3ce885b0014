/*
 * A user control that places a DB2ConnectSnap inside a group box captioned "Server" and exposes
 * the snap's settings, sub-panels and events as its own. Properties read from and write to the
 * inner control, so the two never hold separate copies, except UsedBy, which is also kept in a
 * field. PrepareConnection and ApplyConnection go through LinkConnectDB, which is the snap's
 * ConnectFull panel. The event accessors attach handlers to the inner controls, so subscribers
 * receive events raised there with the inner control's own arguments.
 */
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DorleRia.General.UI.Base;
using DorleRia.General.SysInterfaces;
using DorleRia.General.Sys;
using DorleRia.General.UI;

namespace DorleRia.General.UI.DB2ConnectDlg
{
	public class DB2GroupedSnapConnectDB : UCBaseDC
	{
		#region Control's Instances

		private GroupControl gbConnect;
		private DB2ConnectSnap dB2ConnectDB1;

		#endregion Control's Instances

		#region Class's Fields

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Local copy of the value last assigned through UsedBy, returned by its getter.
		/// </summary>
		private WhoUseIt m_UsedBy;
		#endregion Class's Fields

		#region Class's Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public DB2GroupedSnapConnectDB()
		{
			InitializeComponent();
		}
		#endregion Class's Constructors


		#region Dispose
		/// <summary>
		/// Free any allocated resources.
		/// </summary>
		/// <param name="disposing">is the parameter, which points if the 
		/// function is invoked by class's destructor or function Dispose.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}//Dispose
		#endregion Dispose

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbConnect = new DevExpress.XtraEditors.GroupControl();
			this.dB2ConnectDB1 = new DorleRia.General.UI.DB2ConnectSnap();
			((System.ComponentModel.ISupportInitialize)(this.gbConnect)).BeginInit();
			this.gbConnect.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbConnect
			// 
			this.gbConnect.Controls.Add(this.dB2ConnectDB1);
			this.gbConnect.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbConnect.Location = new System.Drawing.Point(0, 0);
			this.gbConnect.Name = "gbConnect";
			this.gbConnect.Size = new System.Drawing.Size(264, 288);
			this.gbConnect.TabIndex = 0;
			this.gbConnect.Text = "Server";
			// 
			// dB2ConnectDB1
			// 
			this.dB2ConnectDB1.CanChangeConnection = true;
			this.dB2ConnectDB1.ConnectionTypes = DorleRia.General.UI.ConnectType.None;
			this.dB2ConnectDB1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dB2ConnectDB1.FileText = "";
			this.dB2ConnectDB1.GUID = null;
			this.dB2ConnectDB1.HideSchemas = false;
			this.dB2ConnectDB1.IsSource = true;
			this.dB2ConnectDB1.Location = new System.Drawing.Point(2, 21);
			this.dB2ConnectDB1.Name = "dB2ConnectDB1";
			this.dB2ConnectDB1.Padding = new System.Windows.Forms.Padding(11);
			this.dB2ConnectDB1.Refreshing = false;
			this.dB2ConnectDB1.SelectedConnection = DorleRia.General.UI.ConnectType.CatalogConnect;
			this.dB2ConnectDB1.Size = new System.Drawing.Size(260, 265);
			this.dB2ConnectDB1.TabIndex = 0;
			// 
			// DB2GroupedSnapConnectDB
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.gbConnect);
			this.Name = "DB2GroupedSnapConnectDB";
			this.Size = new System.Drawing.Size(264, 288);
			((System.ComponentModel.ISupportInitialize)(this.gbConnect)).EndInit();
			this.gbConnect.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Class's Properties

		/// <summary>
		/// Delegates to the snap's ConnectFull panel; the other snap panels are not involved.
		/// </summary>
		public void PrepareConnection(ConnectParams connect)
		{
			LinkConnectDB.PrepareConnection(connect);
		}

		public void ApplyConnection(ConnectParams connect)
		{
			LinkConnectDB.ApplyConnection(connect);
		}

		public bool IsSource
		{
			get { return dB2ConnectDB1.IsSource; }
			set { dB2ConnectDB1.IsSource = value; }
		}

		public bool HideSchemas
		{
			get { return dB2ConnectDB1.HideSchemas; }
			set { dB2ConnectDB1.HideSchemas = value; }
		}

		public bool Refreshing
		{
			get { return dB2ConnectDB1.Refreshing; }
			set { dB2ConnectDB1.Refreshing = value; }
		}

		public ConnectType SelectedConnection
		{
			get { return dB2ConnectDB1.SelectedConnection; }
			set { dB2ConnectDB1.SelectedConnection = value; }
		}

		public DB2ConnectFull LinkConnectDB
		{
			get { return dB2ConnectDB1.ConnectFull; }
		}

		public DB2ConnectRegistered ConnectDB2Registered
		{
			get { return dB2ConnectDB1.ConnectRegistered; }
		}

		public DB2ConnectCatalog ConnectDB2Catalog
		{
			get { return dB2ConnectDB1.ConnectCatalog; }
		}

		public string HeaderText
		{
			get { return gbConnect.Text; }
			set
			{
				// Assigns only on a real change, so setting the same caption again does not touch
				// the group box.
				if (gbConnect.Text != value)
				{
					gbConnect.Text = value;
				}
			}
		}

		public DB2ConnectSnap ConnectSnap
		{
			get
			{
				return dB2ConnectDB1;
			}
		}

		/// <summary>
		/// Check if obligatory fields are not empty.
		/// </summary>
		/// <returns>true - obligatory fields are not empty;
		/// false  obligatory fields are empty.</returns>
		public bool IsFilled
		{
			get { return dB2ConnectDB1.IsFilled; }
		}

		public ConnectDialogFillStatus ThreeStateFillStatus
		{
			get { return dB2ConnectDB1.ThreeStateFillStatus; }
		}

		/// <summary>
		/// The setter stores the value and pushes it to the snap; the getter returns the stored
		/// field, so a value set directly on ConnectSnap is not reflected here.
		/// </summary>
		public WhoUseIt UsedBy
		{
			get
			{
				return m_UsedBy;
			}
			set
			{
				m_UsedBy = value;
				ConnectSnap.UsedBy = value;
			}
		}

		#endregion Class's Properties

		#region Class's Events

		/// <summary>
		/// Handlers attach to the object ConnectFull returns at the moment of add or remove, so
		/// removal reaches the same panel only while that property keeps returning it.
		/// </summary>
		public event RegisterServerEventHandler RegisterNewServer
		{
			add { dB2ConnectDB1.ConnectFull.RegisterNewServer += value; }
			remove { dB2ConnectDB1.ConnectFull.RegisterNewServer -= value; }
		}

		public event ServerEventHandler DataChanged
		{
			add { dB2ConnectDB1.DataChanged += value; }
			remove { dB2ConnectDB1.DataChanged -= value; }
		}
		#endregion Class's Events


	}	//end of DB2GroupedSnapConnectDB

}	//end of namespace DorleRia.General.UI.DB2ConnectDlg
