/*
 * A user control that holds a source and a target DB2 connection panel, copies their settings into
 * and out of the shared ConnectArgs, and fetches alias, schema and server lists through a command
 * object. A list request is started by a combo-fill handler that sets Refreshing flags, tags a
 * LogicalCommandArgs with the side and panel kind, and hands it to the commander. The result
 * arrives later through the CmdStop event, is moved to the UI thread, and is shown in the panel it
 * was asked for; the Refreshing flags are cleared there. ConnectArgs must be set before the first
 * request, because creating the command manager reads its UsedBy settings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Quest.ToadCommunication;
using DorleRia.General.SysInterfaces;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.DB2ConnectDlg {
	public partial class DB2DualConnectCommon : UserControl, ICNSInstantiated {
		#region Private fields
		/// <summary>
		/// Environment object stored and returned by the ICNSInstantiated members; nothing else in
		/// this class reads it.
		/// </summary>
		private object m_oEnvironment;
		/// <summary>
		/// Created on first read of CNSCmder unless a caller assigns one first.
		/// </summary>
		private ICNSCommander m_cnscmder;
		/// <summary>
		/// The two-sided connection panel; ConnectDB1 is the source side and ConnectDB2 the target
		/// side throughout this class.
		/// </summary>
		private DB2DualSnapConnectDB m_DualConnect;
		/// <summary>
		/// Only stored and returned through MigrationMode; no logic here depends on it.
		/// </summary>
		private MigrationModeInd m_MigrationMode;
		
		/// <summary>
		/// Hint strip docked at the bottom; it starts hidden and nothing here shows it.
		/// </summary>
		private Panel pnlHint;
		private GroupControl gbInfo;
		private Label label2;
		
		

		/// <summary>
		/// Shared dialog arguments; Connect1 and Connect2 hold the source and target parameters
		/// read from or written to the panels.
		/// </summary>
		private ConnectDlgEventArgs m_ConnectArgs;
		#endregion
		#region Public Events

		/// <summary>
		/// Raised after every DataChanged notification, whether or not a registered connection was
		/// reloaded.
		/// </summary>
		public event MethodInvoker OnChange;

		#endregion

		#region Public Properties

		/// <summary>
		/// On first read, creates a CNSCommander and adds it to this control's Controls collection,
		/// then returns the same instance on every later read.
		/// </summary>
		public ICNSCommander CNSCmder {
			get { 
				if(m_cnscmder == null) {
					CNSCommander cllr = new CNSCommander();
					cllr.Name = "cnscmder";
					cllr.Visible = true;
					this.Controls.Add(cllr);
					m_cnscmder = cllr; 
				}
				return m_cnscmder;
			}
			// An assigned commander is not added to Controls, unlike the one created by the
			// getter.
			set { m_cnscmder = value; }
		}
		/// <summary>
		/// Read-only; the panel is created in InitializeComponent and never replaced.
		/// </summary>
		public DB2DualSnapConnectDB DualConnect {
			get { return m_DualConnect; }
		}
		public MigrationModeInd MigrationMode {
			get { return m_MigrationMode;}
			set { m_MigrationMode = value;}
		}
		/// <summary>
		/// Needs ConnectArgs to be set first, otherwise the dereference fails.
		/// </summary>
		public WhoUseIt InstanceType {
			get { return m_ConnectArgs.Parameters.InstanceType; }
		}
		/// <summary>
		/// A null assignment is ignored, so the previous arguments and the panel's UsedBy stay as
		/// they were.
		/// </summary>
		public ConnectDlgEventArgs ConnectArgs {
			get { return m_ConnectArgs;  }
			// Also pushes the caller's UsedBy into the dual panel so both halves see the same
			// setting.
			set {
				if(value != null) {
					m_ConnectArgs = value;
					m_DualConnect.UsedBy = value.Parameters.UsedBy;
				}
			}
		}
		#endregion

		#region Ctor/Init
		public DB2DualConnectCommon() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// The fill panel is added before the bottom-docked hint panel; WinForms docks the
        /// later-added control first, so the hint strip takes the bottom 78 pixels and the
        /// connection panel fills the remaining 254.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2DualConnectCommon));
            this.pnlHint = new System.Windows.Forms.Panel();
            this.m_DualConnect = new DorleRia.General.UI.DB2ConnectDlg.DB2DualSnapConnectDB();
            this.gbInfo = new DevExpress.XtraEditors.GroupControl();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlHint.SuspendLayout();
            this.gbInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHint
            // 
            this.pnlHint.Controls.Add(this.gbInfo);
            this.pnlHint.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlHint.Location = new System.Drawing.Point(0, 254);
            this.pnlHint.Name = "pnlHint";
            this.pnlHint.Size = new System.Drawing.Size(522, 78);
            this.pnlHint.TabIndex = 1;
            this.pnlHint.Visible = false;
            // 
            // m_DualConnect
            // 
            this.m_DualConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DualConnect.FillAliasesItems = null;
            this.m_DualConnect.FillDBItems = null;
            this.m_DualConnect.FillRegisteredItems = null;
            this.m_DualConnect.FillServerItems = null;
            this.m_DualConnect.FillServerRecentItems = null;
            this.m_DualConnect.GUID = null;
            this.m_DualConnect.HideSchemas = false;
            this.m_DualConnect.Location = new System.Drawing.Point(0, 0);
            this.m_DualConnect.Name = "m_DualConnect";
            this.m_DualConnect.Size = new System.Drawing.Size(522, 254);
            this.m_DualConnect.TabIndex = 0;
            this.m_DualConnect.Load += new System.EventHandler(m_DualConnect_Load);
            // 
            // gbInfo
            // 
            this.gbInfo.Controls.Add(this.label2);
            this.gbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbInfo.Location = new System.Drawing.Point(0, 0);
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.Size = new System.Drawing.Size(522, 78);
            this.gbInfo.TabIndex = 13;
            this.gbInfo.TabStop = false;
            this.gbInfo.Text = "Hint";
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(516, 59);
            this.label2.TabIndex = 4;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // DB2DualConnectCommon
            // 
            this.Controls.Add(this.m_DualConnect);
            this.Controls.Add(this.pnlHint);
            this.Name = "DB2DualConnectCommon";
            this.Size = new System.Drawing.Size(522, 332);
            this.pnlHint.ResumeLayout(false);
            this.gbInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion


		#region Public Methods


		#endregion
		#region Overrided members


		#endregion

		#region Private members

		/// <summary>
		/// First saves the current panel values into ConnectArgs, then repopulates the catalog
		/// alias, server and registered alias combos on both sides without forcing a refresh.
		/// </summary>
		public void FillDualConnect() {
			this.ApplyParameters();
			this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectCatalog.FillAliasComboBox(this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectCatalog.AliasesList, false);
			this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectCatalog.FillAliasComboBox(this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectCatalog.AliasesList, false);

			this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectFull.FillServerComboBox(this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectFull.ServersList, false);
			this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectFull.FillServerComboBox(this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectFull.ServersList, false);

			this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered.FillAliasComboBox(this.DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered.AliasesList, false);
			this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered.FillAliasComboBox(this.DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered.AliasesList, false);
		}
		/// <summary>
		/// Builds a ConnectParams from whichever connection page is selected on the source (true)
		/// or target (false) side.
		/// </summary>
		private ConnectParams FillConnParams(bool bSource) {
			ConnectParams cp = new ConnectParams();
			DB2GroupedSnapConnectDB dbcntrl;
			if(bSource) dbcntrl = this.DualConnect.ConnectDB1;
			else dbcntrl = this.DualConnect.ConnectDB2;
			// Each case copies only the fields that page uses; the catalog and direct cases turn
			// the placeholder schema text into an empty string so it is not taken as a schema
			// name.
			switch(dbcntrl.SelectedConnection) {
				case ConnectType.CatalogConnect:
					cp.Login = dbcntrl.ConnectSnap.ConnectCatalog.Login;
					cp.Password = dbcntrl.ConnectSnap.ConnectCatalog.Password;
					cp.CurrentSchema = dbcntrl.ConnectSnap.ConnectCatalog.SchemaList.Text;
					if(cp.CurrentSchema == dbcntrl.ConnectSnap.ConnectCatalog.EmptySchemaText)
						cp.CurrentSchema = string.Empty;
					cp.DBAlias = dbcntrl.ConnectSnap.ConnectCatalog.DBAlias;
					cp.DefaultSchemaAuth = dbcntrl.ConnectSnap.ConnectCatalog.DefaultSchemaAuth;
					cp.ConnectionType = ConnectionTypeInd.ct_Db2Catalog;
					break;
				case ConnectType.RegisteredConnect:
					// The registered parameters are cloned so later changes to cp do not alter the
					// panel's own object.
					cp = (ConnectParams)dbcntrl.ConnectSnap.ConnectRegistered.ConnectParameters.Clone();
					cp.ConnectionType = ConnectionTypeInd.ct_Db2Registered;
					break;
				case ConnectType.FullConnect:
					cp.Login = dbcntrl.LinkConnectDB.Login;
					cp.Password = dbcntrl.LinkConnectDB.Password;
					cp.CurrentSchema = dbcntrl.LinkConnectDB.SchemaList.Text;
					if(cp.CurrentSchema == dbcntrl.LinkConnectDB.EmptySchemaText)
						cp.CurrentSchema = string.Empty;
					cp.DataSource = dbcntrl.LinkConnectDB.DataSource;
					cp.CurrentDB = dbcntrl.LinkConnectDB.CurrentDB;
					cp.Port = dbcntrl.LinkConnectDB.Port;
					cp.ConnectionType = ConnectionTypeInd.ct_ANSI_SQL;
					break;
				case ConnectType.Snapshot:
					cp.Path = dbcntrl.ConnectSnap.FileText;
					cp.ConnectionType = ConnectionTypeInd.ct_Snapshot;
					break;
				case ConnectType.DDLConnect :
          cp = dbcntrl.ConnectSnap.ConnectDDL.ConnectParameters;
           break;
				case ConnectType.NoConnection :
           cp.ConnectionType = ConnectionTypeInd.ct_None;
					break;
			}
			// The custom connection string settings are copied for every page kind, after the
			// switch.
			cp.CustomConnectionString = dbcntrl.ConnectSnap.ConnectParameters.CustomConnectionString;
			cp.UseCustomConnString = dbcntrl.ConnectSnap.ConnectParameters.UseCustomConnString;
			return cp;
		}
		/// <summary>
		/// Fills the direct-connection schema combo with the returned names, skipping any name
		/// whose first three characters after leading spaces are SYS in any case: " sysibm" is
		/// dropped, while "SY" and "SALES" are kept.
		/// </summary>
		private void StopGetSchemasList(DB2ConnectFull ctrlConnect, string[] saSchemasList, string sCurrentItem) {
			if(ctrlConnect != null) {
				try {
                    string sCurItem = sCurrentItem;
                    ctrlConnect.SchemaList.Properties.Items.Clear();
                    foreach(string iter in saSchemasList) {
						// Names shorter than three characters are tested by length first, so
						// Substring is never called on them.
						if((iter.TrimStart().Length < 3) 
							|| (iter.TrimStart().Substring(0, 3).ToUpperInvariant() != "SYS")) {
							ctrlConnect.SchemaList.Properties.Items.Add(iter);
						}
					}
					// Restores the schema typed before the request, even if it is no longer in the
					// list.
					RestoryCurrentItem(ctrlConnect.SchemaList, sCurItem);
					// The drop-down opens only for a refresh that is still marked active and a
					// visible control with at least one item.
					if(ctrlConnect.SchemaList.Properties.Items.Count > 0 
						&& ctrlConnect.Refreshing && ctrlConnect.Visible) {
						ctrlConnect.SchemaList.Focus();
						ctrlConnect.SchemaList.ShowPopup();
					}
				}
				finally {
					// The finally clears the side's flag and the control's flag even if filling
					// the list throws.
					if(ctrlConnect == this.m_DualConnect.ConnectDB1.LinkConnectDB) {
						this.m_DualConnect.ConnectDB1.Refreshing = false;
					}
					else if(ctrlConnect == this.m_DualConnect.ConnectDB2.LinkConnectDB) {
						this.m_DualConnect.ConnectDB2.Refreshing = false;
					}
					ctrlConnect.Refreshing = false;
				}
			}
		}
		/// <summary>
		/// Same filtering and restore as the direct-connection overload, for the catalog page.
		/// </summary>
		private void StopGetSchemasList(DB2ConnectCatalog ctrlConnect, string[] saSchemasList, string sCurrentItem) {
			if(ctrlConnect != null) {
				try {
                    string sCurItem = sCurrentItem;
                    ctrlConnect.SchemaList.Properties.Items.Clear();
                    foreach(string sSchemaName in saSchemasList) {
						if((sSchemaName.TrimStart().Length < 3) 
							|| (sSchemaName.TrimStart().Substring(0, 3).ToUpperInvariant() != "SYS")) {
							ctrlConnect.SchemaList.Properties.Items.Add(sSchemaName);
						}
					}
					RestoryCurrentItem(ctrlConnect.SchemaList, sCurItem);
					if(ctrlConnect.SchemaList.Properties.Items.Count > 0 
						&& ctrlConnect.Refreshing && ctrlConnect.Visible) {
						ctrlConnect.SchemaList.Focus();
						ctrlConnect.SchemaList.ShowPopup();
					}
				}
				finally {
					if(ctrlConnect == this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectCatalog) {
						this.m_DualConnect.ConnectDB1.Refreshing = false;
					}
					else if(ctrlConnect == this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectCatalog) {
						this.m_DualConnect.ConnectDB2.Refreshing = false;
					}
					ctrlConnect.Refreshing = false;
				}
			}
		}
		/// <summary>
		/// Same filtering and restore, for the registered-connection page.
		/// </summary>
		private void StopGetSchemasList(DB2ConnectRegistered ctrlConnect, string[] saSchemasList, string sCurrentItem) {
			if(ctrlConnect != null) {
				try {
					string sCurItem = sCurrentItem;
					ctrlConnect.SchemaList.Properties.Items.Clear();
					foreach(string iter in saSchemasList) {
						if((iter.TrimStart().Length < 3) || (iter.TrimStart().Substring(0, 3).ToUpperInvariant() != "SYS")) {
							ctrlConnect.SchemaList.Properties.Items.Add(iter);
						}
					}
					RestoryCurrentItem(ctrlConnect.SchemaList, sCurItem);
					if(ctrlConnect.SchemaList.Properties.Items.Count > 0 
						&& ctrlConnect.Refreshing && ctrlConnect.Visible) {
						ctrlConnect.SchemaList.Focus();
						ctrlConnect.SchemaList.ShowPopup();
					}
				}
				finally {
					if(ctrlConnect == this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered) {
						this.m_DualConnect.ConnectDB1.Refreshing = false;
					}
					else if(ctrlConnect == this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered) {
						this.m_DualConnect.ConnectDB2.Refreshing = false;
					}
					ctrlConnect.Refreshing = false;
				}
			}
		}
		/// <summary>
		/// Replaces the server combo items with the returned names and restores the previous entry.
		/// </summary>
		private static void StopGetServersList(DB2ConnectFull ctrlConnect, string[] saServersList, string sCurrentItem) {
			if(ctrlConnect != null) {
				string sCurItem = sCurrentItem;

				ctrlConnect.ServersList.Properties.Items.Clear();
				ctrlConnect.ServersList.Properties.Items.AddRange(saServersList);

				// InProgress is kept true while the selection is restored and is reset in the
				// finally even if that throws.
				ctrlConnect.InProgress = true;
				try {
					RestoryCurrentItem(ctrlConnect.ServersList, sCurItem);
				}
				finally {
					ctrlConnect.InProgress = false;
				}
			}
		}
		#region Others helpers
		/// <summary>
		/// Selects sCurrent if the combo holds it; otherwise clears the selection but keeps
		/// sCurrent as free text, so "MYDB" stays visible after a refresh that does not return it.
		/// </summary>
		private static void RestoryCurrentItem(ComboBoxEdit eList, string sCurrent) {
			int iIndex = eList.Properties.Items.IndexOf(sCurrent);
			if(iIndex < 0) {
				eList.SelectedIndex = -1;
				eList.Text = sCurrent;
			} 
			else {
				eList.SelectedIndex =  iIndex;
			}
		}
		/// <summary>
		/// Rebuilds the catalog alias combo from rows whose first element is the alias name, keeps
		/// the whole rows in a SortedList keyed by that name, and shares that list with both
		/// registered panels.
		/// </summary>
		private void StopGetAliasesList(DB2ConnectCatalog ctrlConnect, ArrayList alAliasesList, string sCurrentItem) {
			if(ctrlConnect != null) {
				try {
					// The entry to restore is the combo's text at the moment the result arrives.
					string sCurItem = ctrlConnect.AliasesList.Text;

					ctrlConnect.AliasesList.Properties.Items.Clear();
					// SortedList.Add throws on a repeated alias name; the finally still clears the
					// side's Refreshing flag.
					SortedList sl = new SortedList();
					for(int i = 0; i < alAliasesList.Count; i++) {
						sl.Add(((string[])alAliasesList[i])[0], alAliasesList[i]);
						ctrlConnect.AliasesList.Properties.Items.Add(
                            ((string[])alAliasesList[i])[0]);
					}
					// Tag holds the SortedList so the catalog and both registered pages look up
					// alias details from the same rows.
					ctrlConnect.AliasesList.Tag = sl;
					m_DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered.AliasesList.Tag = sl;
					m_DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered.AliasesList.Tag = sl;
					m_DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered.RefreshAliasDetails();
					m_DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered.RefreshAliasDetails();
					// If the old alias is still present it is reselected and its details
					// refreshed; otherwise the first entry is selected.
					int iIndex = ctrlConnect.AliasesList.Properties.Items.IndexOf(sCurItem);
					if(iIndex >= 0) {
						ctrlConnect.AliasesList.SelectedIndex = iIndex;
						ctrlConnect.RefreshAliasDetails();
					} else {
						ctrlConnect.AliasesList.SelectedIndex = 0;
					}
				}
				finally {
					if(ctrlConnect == this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectCatalog) {
						this.m_DualConnect.ConnectDB1.Refreshing = false;
					}
					else if(ctrlConnect == m_DualConnect.ConnectDB2.ConnectSnap.ConnectCatalog) {
						m_DualConnect.ConnectDB2.Refreshing = false;
					}
				}
			}
		}
		#endregion
		#region ConnectParams Support
		/// <summary>
		/// Writes a saved ConnectParams back into the source (true) or target (false) panel and
		/// selects the matching page.
		/// </summary>
		private void RestoreConnParams(bool bSource, ConnectParams cp) {
            // Registered parameters are restored through the catalog page; this also changes the
            // ConnectionType on the caller's object.
            if (cp.ConnectionType == ConnectionTypeInd.ct_Db2Registered)
                cp.ConnectionType = ConnectionTypeInd.ct_Db2Catalog;
			DB2GroupedSnapConnectDB dbcntrl;
			if(bSource) {
				dbcntrl = this.DualConnect.ConnectDB1;
			} else{
				dbcntrl = this.DualConnect.ConnectDB2;
			}
			switch(cp.ConnectionType) {
				case ConnectionTypeInd.ct_Db2Catalog:
					// Refreshing is held true while the fields are set and reset in the finally,
					// even if a setter throws.
					dbcntrl.ConnectSnap.ConnectCatalog.Refreshing = true;
					try {
						dbcntrl.ConnectSnap.ConnectCatalog.DBAlias = cp.DBAlias;
						dbcntrl.ConnectSnap.ConnectCatalog.Login = cp.Login;
						dbcntrl.ConnectSnap.ConnectCatalog.Password = cp.Password;
						dbcntrl.SelectedConnection = ConnectType.CatalogConnect;
						dbcntrl.ConnectSnap.ConnectCatalog.SchemaList.Text =  cp.CurrentSchema;
					} finally {
						dbcntrl.ConnectSnap.ConnectCatalog.Refreshing = false;
					}
					break;
				case ConnectionTypeInd.ct_Snapshot:
					dbcntrl.SelectedConnection = ConnectType.Snapshot;
					dbcntrl.ConnectSnap.FileText = cp.Path;
					break;
				case ConnectionTypeInd.ct_None:
					dbcntrl.SelectedConnection = ConnectType.NoConnection;
					break;
				case ConnectionTypeInd.ct_Db2Registered:
					dbcntrl.SelectedConnection = ConnectType.RegisteredConnect;
					dbcntrl.ConnectDB2Registered.DBAlias = cp.DBAlias;
					// The clone is stored as the selected item, so later edits in the panel do not
					// reach cp.
					dbcntrl.ConnectDB2Registered.AliasesList.SelectedItem = cp.Clone();
					dbcntrl.ConnectDB2Registered.SchemaList.Text = cp.CurrentSchema;
					dbcntrl.ConnectDB2Registered.CustomConnectionString = cp.CustomConnectionString;
					dbcntrl.ConnectDB2Registered.UseCustomConnString = cp.UseCustomConnString;
					dbcntrl.ConnectDB2Registered.AliasesList.SelectedText = cp.DisplayName;
					dbcntrl.ConnectDB2Registered.DisplayName = cp.DisplayName;
					dbcntrl.ConnectDB2Registered.Login = cp.Login;
					dbcntrl.ConnectDB2Registered.Password = cp.Password;
					break;
				case ConnectionTypeInd.ct_ANSI_SQL:
					// InProgress is held true while the direct-connection fields are written and
					// reset in the finally.
					dbcntrl.LinkConnectDB.InProgress = true;
					try {
						dbcntrl.LinkConnectDB.Login = cp.Login;
						dbcntrl.LinkConnectDB.Password = cp.Password;
						dbcntrl.SelectedConnection = ConnectType.FullConnect;
						dbcntrl.LinkConnectDB.DataSource = cp.DataSource;
						dbcntrl.LinkConnectDB.CurrentDB = cp.CurrentDB;
						dbcntrl.LinkConnectDB.Port = cp.Port;
						dbcntrl.LinkConnectDB.SchemaList.Text = cp.CurrentSchema;
					} finally {
						dbcntrl.LinkConnectDB.InProgress = false;
					}
					break;
				// Unknown connection types leave the panel unchanged.
				default:
					break;
			}
		}
		/// <summary>
		/// Carried in LogicalCommandArgs.Tag from a request to its CmdStop result: the item that
		/// was current and which page asked, so the result can be routed back to it.
		/// </summary>
		private class ConnectMoveArgs {
			private string m_CurrentItem;
			private ConnectType m_SelectedConnect;
			public ConnectMoveArgs(){}
			public string  CurrentItem {
				get {return m_CurrentItem;}
				set {m_CurrentItem = value;}
			}
			public ConnectType SelectedConnect {
				get {return m_SelectedConnect;}
				set {m_SelectedConnect = value;}
			}
		}
		/// <summary>
		/// Starts an asynchronous schema request for a direct-connection page; the commander is
		/// obtained first so its manager and CmdStop handler exist before the request is sent.
		/// </summary>
		private void StartGetSchemasList(DB2ConnectFull ctrlConnect) {
			ICNSCommander cmCmder = this.GetCurrentCommander();
			
			// This flag makes the drop-down open when the result arrives; the owning side's flag
			// is set below once the side is known.
			ctrlConnect.Refreshing = true;

			bool bSource;
			// A control that belongs to neither side ends the method before any request is sent.
			if(ctrlConnect == this.m_DualConnect.ConnectDB1.LinkConnectDB) {
				bSource = true;
				this.m_DualConnect.ConnectDB1.Refreshing = true;
			}
			else if(ctrlConnect == this.m_DualConnect.ConnectDB2.LinkConnectDB) {
				bSource = false;
				this.m_DualConnect.ConnectDB2.Refreshing = true;
			}
			else return;
			ConnectionOptions cp = new ConnectionOptions();
			cp.DataSource = ctrlConnect.DataSource;
			cp.Login = ctrlConnect.Login;
			cp.Password = ctrlConnect.Password;
			cp.Port = ctrlConnect.Port;
			cp.CurrentDB = ctrlConnect.CurrentDB;
			cp.CurrentSchema = ctrlConnect.SchemaList.Text;
            cp.ConnectionType = ConnectionTypeInd.ct_ANSI_SQL;
            // The Tag records the typed schema and the FullConnect page so OnCmdStopConnPage can
            // restore and route the result.
            LogicalCommandArgs lArg = new LogicalCommandArgs();
            ConnectMoveArgs cmArgs = new ConnectMoveArgs();
            cmArgs.CurrentItem = ctrlConnect.SchemaList.Text;
            cmArgs.SelectedConnect = ConnectType.FullConnect;
            lArg.Tag = cmArgs;
            // Connection options are set for the side before the list is requested with the same
            // LogicalCommandArgs.
            cmCmder.SetConnectParams(cp, bSource, lArg);
            cmCmder.GetSchemasList(bSource, lArg);
		}
		/// <summary>
		/// Catalog-page version: connects by alias, login and password only.
		/// </summary>
		private void StartGetSchemasList(DB2ConnectCatalog ctrlConnect) {
			ICNSCommander cmCmder = this.GetCurrentCommander();
			ctrlConnect.Refreshing = true;
			ConnectionOptions cp = new ConnectionOptions();
			cp.DBAlias = ctrlConnect.DBAlias;
			cp.Login = ctrlConnect.Login;
			cp.Password = ctrlConnect.Password;
			cp.ConnectionType = ConnectionTypeInd.ct_Db2Catalog;
			bool bSource;
			if(ctrlConnect == this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectCatalog) {
				bSource = true;
				this.m_DualConnect.ConnectDB1.Refreshing = true;
			}
			else if(ctrlConnect == this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectCatalog) {
				bSource = false;
				this.m_DualConnect.ConnectDB2.Refreshing = true;
			}
			else return;
           LogicalCommandArgs lArg = new LogicalCommandArgs();
           ConnectMoveArgs cmArgs = new ConnectMoveArgs();
		   cmArgs.CurrentItem = ctrlConnect.Schema;
           cmArgs.SelectedConnect = ConnectType.CatalogConnect;
           lArg.Tag = cmArgs;
		   cmCmder.SetConnectParams(cp, bSource, lArg);
		   cmCmder.GetSchemasList(bSource, lArg);
		}
		/// <summary>
		/// Registered-page version: alias, port, data source and database come from the page's
		/// stored parameters, while login and password come from the page's edit fields.
		/// </summary>
		private void StartGetSchemasList(DB2ConnectRegistered ctrlConnect) {
			ICNSCommander cmCmder = this.GetCurrentCommander();
			ctrlConnect.Refreshing = true;
			ConnectionOptions cp = new ConnectionOptions();
			cp.DBAlias = ctrlConnect.ConnectParameters.DBAlias;
			cp.Login = ctrlConnect.Login;
			cp.Port = ctrlConnect.ConnectParameters.Port;
			cp.DataSource = ctrlConnect.ConnectParameters.DataSource;
			cp.CurrentDB = ctrlConnect.ConnectParameters.CurrentDB;
			cp.Password = ctrlConnect.Password;
			cp.ConnectionType = ConnectionTypeInd.ct_Db2Registered;
			bool bSource;
			if(ctrlConnect == this.DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered) {
				bSource = true;
				this.DualConnect.ConnectDB1.Refreshing = true;
			}
			else if(ctrlConnect == this.DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered) {
				bSource = false;
				this.DualConnect.ConnectDB2.Refreshing = true;
			}
			else return;
			LogicalCommandArgs lArg = new LogicalCommandArgs();
            ConnectMoveArgs cmArgs = new ConnectMoveArgs();
		    cmArgs.CurrentItem = ctrlConnect.Schema;
			cmArgs.SelectedConnect = ConnectType.RegisteredConnect;
			lArg.Tag = cmArgs;
			cmCmder.SetConnectParams(cp, bSource, lArg);
			cmCmder.GetSchemasList(bSource, lArg);
		}
		/// <summary>
		/// Requests the database alias list for a catalog page; only login, password and the
		/// catalog connection type are sent.
		/// </summary>
		private void StartGetAliasesList(DB2ConnectCatalog ctrlConnect) {
			// Получаем список баз
			ICNSCommander cmCmder = this.GetCurrentCommander();
			LogicalCommandArgs lArg = new LogicalCommandArgs();
           ConnectMoveArgs cmArgs = new ConnectMoveArgs();
			cmArgs.CurrentItem = ctrlConnect.DBAlias;
           cmArgs.SelectedConnect = ConnectType.CatalogConnect;
           lArg.Tag = cmArgs;
			// A control that belongs to neither side sends nothing.
			if(ctrlConnect == this.m_DualConnect.ConnectDB1.ConnectSnap.ConnectCatalog) {
				ConnectionOptions cp = new ConnectionOptions();
				cp.Login = ctrlConnect.Login;
				cp.Password = ctrlConnect.Password;
				cp.ConnectionType = ConnectionTypeInd.ct_Db2Catalog;
                cmCmder.SetConnectParams(cp, true, lArg);
				cmCmder.GetObjectsList(true, SQLObject.soDB2DatabaseAlias, lArg);
				// The side's Refreshing flag is set after the request is issued;
				// StopGetAliasesList clears it when the result is shown.
				m_DualConnect.ConnectDB1.Refreshing = true;
			}
			else if(ctrlConnect == this.m_DualConnect.ConnectDB2.ConnectSnap.ConnectCatalog) {
				ConnectionOptions cp = new ConnectionOptions();
				cp.Login = ctrlConnect.Login;
				cp.Password = ctrlConnect.Password;
				cp.ConnectionType = ConnectionTypeInd.ct_Db2Catalog;
                cmCmder.SetConnectParams(cp, false, lArg);
				cmCmder.GetObjectsList(false, SQLObject.soDB2DatabaseAlias, lArg);
				m_DualConnect.ConnectDB2.Refreshing = true;
			}
		}
		/// <summary>
		/// Server instances are requested once, with no side and no connection options.
		/// </summary>
		/// <summary>
		/// A schema or alias list came back: it is shown in the panel it was asked for (source or
		/// target; direct, catalog or registered connection), with the item that was chosen before.
		/// </summary>
		private void OnCmdStopConnPage(Type typeCmd, CommandStopEventArgs e, params object[] oParams) {
			// Only results of CNSCmdGetObjectsList or a subclass with at least four parameters are
			// handled.
			if(!(typeCmd == typeof(CNSCmdGetObjectsList) || typeCmd.IsSubclassOf(typeof(CNSCmdGetObjectsList))) || oParams.Length < 4)
				return;
			// The LogicalCommandArgs is taken from the last parameter; results without a
			// ConnectMoveArgs tag are ignored.
			LogicalCommandArgs lArg = oParams[oParams.Length - 1] as LogicalCommandArgs;
			ConnectMoveArgs cmArgs = lArg == null ? null : lArg.Tag as ConnectMoveArgs;
			if(cmArgs == null)
				return;
			// Parameter 0 is the side (true means source), 1 is the object kind, 2 is the list of
			// returned names.
			bool bSource = (bool)oParams[0];
			SQLObject kind = (SQLObject)oParams[1];
			// A failed command or a missing list gives an empty list, so the combo is still
			// cleared and the Refreshing flags are still reset.
			ArrayList objectNames = e.ExecutionResult == LogicalCommandResult.Successful ? (oParams[2] as ArrayList ?? new ArrayList()) : new ArrayList();
			// Runs on the UI thread; alias results go to the catalog page, and schema results are
			// converted to strings and sent to the page recorded in ConnectMoveArgs.
			MethodInvoker show = () => {
				DB2GroupedSnapConnectDB dbcntrl = bSource ? this.m_DualConnect.ConnectDB1 : this.m_DualConnect.ConnectDB2;
				dbcntrl.Refreshing = false;
				if(kind == SQLObject.soDB2DatabaseAlias) {
					StopGetAliasesList(dbcntrl.ConnectSnap.ConnectCatalog, objectNames, cmArgs.CurrentItem);
					return;
				}
				string[] schemas = new string[objectNames.Count];
				for(int i = 0; i < objectNames.Count; i++)
					schemas[i] = Convert.ToString(objectNames[i]);
				// A page kind not listed here gets no schema list, but the side's Refreshing flag
				// was already cleared above.
				switch(cmArgs.SelectedConnect) {
					case ConnectType.FullConnect:
						StopGetSchemasList(dbcntrl.LinkConnectDB, schemas, cmArgs.CurrentItem);
						break;
					case ConnectType.CatalogConnect:
						StopGetSchemasList(dbcntrl.ConnectSnap.ConnectCatalog, schemas, cmArgs.CurrentItem);
						break;
					case ConnectType.RegisteredConnect:
						StopGetSchemasList(dbcntrl.ConnectSnap.ConnectRegistered, schemas, cmArgs.CurrentItem);
						break;
				}
			};
			// CmdStop may be raised on another thread, so the update is queued with BeginInvoke
			// when needed.
			if(this.InvokeRequired)
				this.BeginInvoke(show);
			else
				show();
		}

		/// <summary>
		/// Asks for database instances with no side and no connection options.
		/// </summary>
		private void StartGetServersList() {
			ICNSCommander cmCmder = this.GetCurrentCommander();
			LogicalCommandArgs lArg = new LogicalCommandArgs();
			cmCmder.GetObjectsListRM(SQLObject.soDBInstance, lArg);
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Restores both panels only if the source or the target alias is non-empty; otherwise the
		/// panels keep their current values.
		/// </summary>
		public void RestoryParameters() {
			if(this.ConnectArgs.Connect1.DBAlias != string.Empty 
				|| this.ConnectArgs.Connect2.DBAlias != string.Empty) {
				this.RestoreConnParams(true, this.ConnectArgs.Connect1);
				this.RestoreConnParams(false, this.ConnectArgs.Connect2);
			}
		}
		/// <summary>
		/// Overwrites Connect1 and Connect2 with what both panels show now.
		/// </summary>
		public void ApplyParameters() {
			m_ConnectArgs.Connect1 = this.FillConnParams(true);
			m_ConnectArgs.Connect2 = this.FillConnParams(false);
		}
		/// <summary>
		/// Creates and starts a command manager only when the commander has none, so the CmdStop
		/// handler is attached at most once per manager.
		/// </summary>
		public ICNSCommander GetCurrentCommander() {
			ICNSCommander cnsCommander = CNSCmder;
			if(cnsCommander.GetCurrentCmdManager() == null) {
				cnsCommander.CreateCmdManager(false);
				cnsCommander.Start();
				// Only in mm_choose mode is the result handler attached; in other modes list
				// results never reach this control.
				if(ConnectArgs.Parameters.UsedBy.ManageMode == ManageModeInd.mm_choose) {
					cnsCommander.CmdStop += new CmdStopEventHandler(OnCmdStopConnPage);
				}
			}
			return cnsCommander;
		}
		#endregion
		#region public events handlers

      /// <summary>
      /// Handles a schema-list request from any of the three page kinds; Tag 0 or 1 starts a
      /// request, and ReturnState reports whether one was started.
      /// </summary>
      public void FillDBaseItems(object sender, ComboEventArgs args) {
			if(sender is DB2ConnectFull) {
				DB2ConnectFull dbControl = (DB2ConnectFull)sender;
				args.ReturnState = false;
				if(dbControl.Tag != null) {
					// Tag must be an int here, since it is unboxed directly.
					if((int)dbControl.Tag == 0) {
						StartGetSchemasList(dbControl);
						args.ReturnState = true;
						return;
					}
					if((int)dbControl.Tag == 1) {
						StartGetSchemasList(dbControl);
						args.ReturnState = true;
						return;
					}
				}
			}
			else if(sender is DB2ConnectCatalog) {
				DB2ConnectCatalog dbControl = (DB2ConnectCatalog)sender;
				args.ReturnState = false;
				if(dbControl.Tag != null) {
					if((int)dbControl.Tag == 0) {
						StartGetSchemasList(dbControl);
						args.ReturnState = true;
						return;
					}
					if((int)dbControl.Tag == 1) {
						StartGetSchemasList(dbControl);
						args.ReturnState = true;
						return;
					}
				}
			}
			else if(sender is DB2ConnectRegistered) {
				DB2ConnectRegistered dbControl = (DB2ConnectRegistered)sender;
				args.ReturnState = false;
				if(dbControl.Tag != null) {
					if((int)dbControl.Tag == 0) {
						StartGetSchemasList(dbControl);
						args.ReturnState = true;
						return;
					}
					if((int)dbControl.Tag == 1) {
						StartGetSchemasList(dbControl);
						args.ReturnState = true;
						return;
					}
				}
			}
		}
		/// <summary>
		/// Only direct-connection pages request the server list.
		/// </summary>
		public void FillServerItems(object sender, ComboEventArgs args) {
			if(sender is DB2ConnectFull) {
				args.ReturnState = true;
				StartGetServersList();
			}
		}
		/// <summary>
		/// The sender must be a DB2ConnectCatalog; its Tag 0 or 1 starts an alias request and sets
		/// ReturnState to true.
		/// </summary>
		public void FillAliasesItems(object sender, ComboEventArgs args) {
			DB2ConnectCatalog dbControl = (DB2ConnectCatalog)sender;
			args.ReturnState = false;
			if(dbControl.Tag != null) {
				if((int)dbControl.Tag == 0) {
					StartGetAliasesList(dbControl);
					args.ReturnState = true;
					return;
				}
				if((int) dbControl.Tag == 1) {
					StartGetAliasesList(dbControl);
					args.ReturnState = true;
				}
			}
		}
        /// <summary>
        /// Appends every saved registered connection in list order, so a combo index matches an
        /// index into RegisteredConnectionList.
        /// </summary>
        public void FillRegisteredItems(object sender, ComboEventArgs args) {
			foreach(ConnectParams cp in m_ConnectArgs.Parameters.Options.RegisteredConnectionList) {
				args.ComboBox.Properties.Items.Add(cp);
			}
            args.ReturnState = true;
        }
		/// <summary>
		/// When the host changes on a registered page, reloads that page's parameters from the
		/// saved entry at the selected combo index if they differ.
		/// </summary>
		public void DualConnect_DataChanged(object sender, ServerEventArgs args) {
			DB2ConnectSnap currCntrl = sender as DB2ConnectSnap;
			if(currCntrl != null && currCntrl.Tag != null) {
				int iIndex;
				if((int)currCntrl.Tag == 0) {
					if(this.DualConnect.ConnectDB1.SelectedConnection == ConnectType.RegisteredConnect) {
						if(args.HostIsChanged) {
							iIndex = this.DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered.AliasesList.SelectedIndex;
							if(iIndex >= 0) {
								// The index lookup relies on the combo having been filled in list
								// order by FillRegisteredItems; a clone is assigned so panel edits
								// do not change the saved list.
								if(!this.m_ConnectArgs.Parameters.Options.RegisteredConnectionList[iIndex].Equals(this.DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered.ConnectParameters)) {
									this.DualConnect.ConnectDB1.ConnectSnap.ConnectRegistered.ConnectParameters = (ConnectParams)this.m_ConnectArgs.Parameters.Options.RegisteredConnectionList[iIndex].Clone();
								}
							}
						}
					}
				} else if((int)currCntrl.Tag == 1) {
					if(this.DualConnect.ConnectDB2.SelectedConnection == ConnectType.RegisteredConnect) {
						if(args.HostIsChanged) {
							iIndex = this.DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered.AliasesList.SelectedIndex;
							if(iIndex >= 0) {
								if(!this.m_ConnectArgs.Parameters.Options.RegisteredConnectionList[iIndex].Equals(this.DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered.ConnectParameters)) {
									this.DualConnect.ConnectDB2.ConnectSnap.ConnectRegistered.ConnectParameters = (ConnectParams)this.m_ConnectArgs.Parameters.Options.RegisteredConnectionList[iIndex].Clone();
								}
							}
						}
					}
				}
			}
			// Fires for every call, including senders that are not a DB2ConnectSnap.
			if(OnChange != null) {
				OnChange();
			}
		}
		#endregion

		private void m_DualConnect_Load(object sender, EventArgs e) {

		}
		#endregion
		#region ICNSInstantiated Members

		/// <summary>
		/// Stores the environment object passed in by the host.
		/// </summary>
		public void SetInstance(object oEnvironment) {
			this.m_oEnvironment = oEnvironment;
		}
		/// <summary>
		/// Returns the object from SetInstance, or null if it was never called.
		/// </summary>
		public object GetInstance() {
			return this.m_oEnvironment;
		}
		#endregion
	}
}
