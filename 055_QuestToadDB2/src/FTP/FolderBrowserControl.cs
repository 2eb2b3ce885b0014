/*
 * Provides the same two-button editor for choosing a directory instead of a file: button 0 opens
 * the local folder dialog, and any other button opens the remote FTP folder dialog.
 * txtDataDir_ButtonClick passes the editor text to browseDirectory as the starting path, writes
 * the chosen folder back and raises the EventHandler stored in Tag. The FTP connection and the
 * last local and remote folders are kept between clicks. They are also exposed as properties, so
 * callers can share a session or seed the start folders. Dispose closes any open FTP connection.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Quest.Toad.FTP;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.FTP
{
	public class FolderBrowserControl : UserControl
	{
		private DevExpress.XtraEditors.ButtonEdit txtDataDir;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Last confirmed local folder, used as the dialog's start when the editor is empty; also
		/// settable through LastWindowsDirectory.
		/// </summary>
		private string lastWindowsDirectory = null;
		/// <summary>
		/// Last confirmed remote folder, stored as the full selected path rather than its parent.
		/// </summary>
		private string lastFTPDirectory = null;


		private string hostName = String.Empty;
		private string userID = String.Empty;
		/// <summary>
		/// Held in encrypted form by the Password setter; ftpConnect decrypts it just before
		/// connecting.
		/// </summary>
		private string password = String.Empty;
		private bool isWindows;

		private readonly Db.IConnection connection;
		/// <summary>
		/// Shared FTP session; assigning an open connection through FTPConnection lets
		/// browseDirectory skip reconnecting.
		/// </summary>
		private ToadFTPConnection ftp = null;

		/// <summary>
		/// Copies host and user from the connection; a non-null conn must be a DB2ToadConnection,
		/// because it is cast to read DbType.
		/// </summary>
		public FolderBrowserControl(Db.IConnection conn)
		{
			this.connection = conn;
			InitializeComponent();
			this.txtDataDir.Properties.Buttons[0].Image	= Quest.Toad.Util.Global.ImageList.Images[591];
			this.txtDataDir.Properties.Buttons[1].Image	= Quest.Toad.Util.Global.ImageList.Images[592];
			if (this.connection != null) {
				this.hostName = connection.ConnectOptions.HostName;
				this.userID	  = connection.ConnectOptions.TrueUserName;
				if (((Quest.Toad.DB2.DB2ToadConnection)connection).DbType.ToUpper().Contains("WIN"))
				{
					this.isWindows = true;
				}
			}
		}

		public FolderBrowserControl()
		{
			InitializeComponent();
			this.txtDataDir.Properties.Buttons[0].Image	= Quest.Toad.Util.Global.ImageList.Images[591];
			this.txtDataDir.Properties.Buttons[1].Image	= Quest.Toad.Util.Global.ImageList.Images[592];
		}

		public string HostName
		{
			get{ return this.hostName; }
			set{ this.hostName = value; }
		}
		public string UserID
		{
			get{ return this.userID; }
			set{ this.userID = value; }
		}
		public string Password
		{
			get{ return this.password; }
			set
			{
				// Null or empty values are stored as given, anything else encrypted, so the getter
				// returns the encrypted text.
				if (String.IsNullOrEmpty(value))
				{
					this.password = value;
				} else
				{
					this.password = Encryption.Encrypt(value);
				}
			}
		}

		public bool IsWindows
		{
			get{ return this.isWindows; }
			set{ this.isWindows = value; }
		}
		public DevExpress.XtraEditors.ButtonEdit ButtonEdit
		{
			get{ return this.txtDataDir; }
		}
		/// <summary>
		/// A connected instance set here is reused by browseDirectory, and Dispose will start
		/// closing it.
		/// </summary>
		public ToadFTPConnection FTPConnection
		{
			get{ return this.ftp; }
			set{ this.ftp = value; }
		}
		public string LastFTPDirectory
		{
			get{ return this.lastFTPDirectory; }
			set{ this.lastFTPDirectory = value; }
		}
		public string LastWindowsDirectory
		{
			get{ return this.lastWindowsDirectory; }
			set{ this.lastWindowsDirectory = value; }
		}

		/// <summary>
		/// Returns true and fills retDir only on a confirmed non-empty selection; cancel or a
		/// failed FTP connect return false with retDir empty. rootDir, taken from the editor text,
		/// outranks the remembered folder.
		/// </summary>
		private bool browseDirectory(int buttonIndex, string description, string rootDir, out string retDir)
		{
			retDir = String.Empty;
			bool retval = false;

			DB2ToadConnection dbm2Conn = this.connection as DB2ToadConnection;
			if (buttonIndex == 0)
			{
				//
				// Windows browser
				//======================================
				using (System.Windows.Forms.FolderBrowserDialog fldrDlg = new System.Windows.Forms.FolderBrowserDialog())
				{ 
					fldrDlg.Description						= description;
					fldrDlg.ShowNewFolderButton = false;
					// Rooting at My Computer lets the user reach every drive; the editor text or
					// last pick preselects a folder, and with neither the dialog opens at its
					// default.
					fldrDlg.RootFolder					= System.Environment.SpecialFolder.MyComputer;
					if (!String.IsNullOrEmpty(rootDir))
					{
						fldrDlg.SelectedPath = rootDir;
					} else 
					{
						if (!String.IsNullOrEmpty(this.lastWindowsDirectory))
						{
							fldrDlg.SelectedPath = this.lastWindowsDirectory;
						}
					}
					DialogResult result = fldrDlg.ShowDialog(this.ParentForm);
					if (result == DialogResult.OK)
					{
						retDir = fldrDlg.SelectedPath;
						if (!String.IsNullOrEmpty(retDir))
						{
							retval = true;
							this.lastWindowsDirectory = retDir;
						}
					}
				}
			}
			else
			{
				//
				// FTP Browser
				//================================================
				if ((this.ftp == null) || !this.ftp.IsConnected)
				{
					// Connect only when there is no live session; a still-unconnected result makes
					// the next check skip the dialog.
					this.ftpConnect();
				}

				if ((this.ftp != null) && this.ftp.IsConnected)
				{
					string ftpDir = rootDir;

					
					if (String.IsNullOrEmpty(ftpDir))
					{
						ftpDir = this.lastFTPDirectory;
					}

					using (FTPFolderBrowserDialog ftpFldr = new FTPFolderBrowserDialog(ftp, ftpDir, this.isWindows))
					{
						DialogResult result  = ftpFldr.ShowDialog(this.ParentForm);
						// Adopt the dialog's connection on OK and on cancel alike, so the next
						// browse reuses it.
						this.ftp = ftpFldr.FTPConnection;
						if (result == DialogResult.OK)
						{
							retDir = ftpFldr.SelectedPath;
							if (!String.IsNullOrEmpty(retDir))
							{
								// The selected folder itself, not its parent, is remembered for
								// the next browse.
								this.lastFTPDirectory = retDir;
								retval = true;
							}
						}
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// Starts closing any live session asynchronously first. The stored encrypted password
		/// wins; otherwise the DB2 connection's password is used, and with neither an empty
		/// password is sent.
		/// </summary>
		private void ftpConnect()
		{
			if ((this.ftp != null) && this.ftp.IsConnected)
			{
				this.ftp.BeginClose(null, null);
			}
			this.ftp = null;
			string pwd = String.Empty;
			if (!String.IsNullOrEmpty(this.password))
			{
				pwd = Encryption.Decrypt(this.password);
			}
			else if (this.connection != null)
			{
				pwd = ((DB2ToadConnection)this.connection).Password;
			}
			this.ftp = new EDTFTPConnect().Connect(this.hostName, this.userID, pwd);
		}

		/// <summary>
		/// Works from sender so it serves both the control's own editor and repository items; on
		/// success the EventHandler in Tag is raised with the editor as sender.
		/// </summary>
		public void txtDataDir_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			DevExpress.XtraEditors.ButtonEdit edit  = sender as DevExpress.XtraEditors.ButtonEdit;
			if (edit != null)
			{
				string retDir;
				string sTitle = Global.GetString("Select a Directory");

				if (browseDirectory(e.Button.Index, sTitle, edit.Text, out retDir))
				{
					edit.Text = retDir;
					EventHandler del = this.Tag as EventHandler;
					if (del != null)
						{
							del(sender, new EventArgs());
						}
				}
			}

		}

		/// <summary>
		/// Builds an in-place editor whose buttons route clicks to a hidden FolderBrowserControl
		/// kept in the item's Tag. That instance has no database connection, so FTP browsing needs
		/// its host, user and password set; changedEvent fires after each successful pick.
		/// </summary>
		public static RepositoryItemButtonEdit NewRepositoryItemFolderBrowser(EventHandler changedEvent)
		{
			RepositoryItemButtonEdit rItem = new RepositoryItemButtonEdit();
			FolderBrowserControl uc = new FolderBrowserControl();
			
			rItem.Tag = uc;
			
			rItem.Buttons.Clear();
			rItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																						  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Windows browser", 10, true, true, false, DevExpress.Utils.HorzAlignment.Far, Global.ImageList.Images[591]),
																						  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Remote FTP browser", 10, true, true, false, DevExpress.Utils.HorzAlignment.Far, Global.ImageList.Images[592]) });
			rItem.Buttons[0].ToolTip = Global.GetString("Windows browser");
			rItem.Buttons[1].ToolTip = Global.GetString("Remote FTP browser");
			rItem.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(uc.txtDataDir_ButtonClick);

			uc.Tag = changedEvent;
			
			return rItem;
		}
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Close the FTP session without waiting, then drop the reference.
				if (this.ftp != null)
				{
					if (ftp.IsConnected)
					{
						ftp.BeginClose(null, null);
					}
					this.ftp = null;
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			this.txtDataDir = new DevExpress.XtraEditors.ButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.txtDataDir.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// txtDataDir
			// 
			this.txtDataDir.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtDataDir.Location = new System.Drawing.Point(0, 0);
			this.txtDataDir.Name = "txtDataDir";
			this.txtDataDir.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "Windows browser", null, null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "Remote FTP browser", null, null, true)});
			this.txtDataDir.Size = new System.Drawing.Size(457, 20);
			this.txtDataDir.TabIndex = 8;
			this.txtDataDir.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.txtDataDir_ButtonClick);
			// 
			// FolderBrowserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtDataDir);
			this.Size = new System.Drawing.Size(457, 27);
			this.Name = "FolderBrowserControl";
			((System.ComponentModel.ISupportInitialize)(this.txtDataDir.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
