/*
 * Wraps a two-button text editor that lets the user pick a file through either the local Windows
 * open-file dialog or a remote FTP file dialog, and writes the chosen path back into the editor. A
 * click on either button goes through txtDataDir_ButtonClick to browseFile, which branches on the
 * button index: 0 opens the local dialog, and any other index opens the FTP dialog after
 * ftpConnect has opened a connection from the stored host, user and password. Between clicks the
 * control keeps the FTP connection and the last directory used on each side, so later browses
 * reopen where the user left off. After a successful pick, the EventHandler stored in Tag is
 * invoked as a change notification. Dispose closes any open FTP connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Quest.Toad.FTP;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.FTP
{
	public class FileBrowserControl : UserControl
	{
		private DevExpress.XtraEditors.ButtonEdit txtDataDir;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Folder of the last picked local file, used as the open dialog's start folder when the
		/// editor text is empty; stays null until the first successful pick.
		/// </summary>
		private string lastWindowsDirectory = null;
		/// <summary>
		/// Parent path of the last picked remote file, handed to the FTP dialog when the editor
		/// text is empty.
		/// </summary>
		private string lastFTPDirectory = null;

		/// <summary>
		/// Open-dialog filter string; when empty, browseFile falls back to script files plus all
		/// files.
		/// </summary>
		private string filter = String.Empty;
		private string hostName = String.Empty;
		private string userID = String.Empty;
		/// <summary>
		/// Held in encrypted form by the Password setter; ftpConnect decrypts it just before
		/// connecting.
		/// </summary>
		private string password = String.Empty;
		/// <summary>
		/// Passed to the FTP dialog; the connection constructor sets it when the upper-cased
		/// database type contains "WIN".
		/// </summary>
		private bool isWindows;

        private readonly Db.IConnection connection;
		/// <summary>
		/// Cached FTP session reused across browses and replaced by whatever connection the FTP
		/// dialog ends with.
		/// </summary>
		private ToadFTPConnection ftp = null;

		/// <summary>
		/// Copies host and user from the connection so the FTP button can connect without further
		/// setup. A non-null conn must be a DB2ToadConnection, because it is cast to read DbType.
		/// </summary>
		public FileBrowserControl(Db.IConnection conn)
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

		/// <summary>
		/// Parameterless form used by NewRepositoryItemFileBrowser; host, user and password stay
		/// empty until set through the properties.
		/// </summary>
		public FileBrowserControl()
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
			// Null or empty values are stored as given, anything else encrypted, so the getter
			// returns the encrypted text rather than what was set.
			set
			{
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
		public string Filter
		{
			get{ return this.filter; }
			set{ this.filter = value; }
		}
		public DevExpress.XtraEditors.ButtonEdit ButtonEdit
		{
			get{ return this.txtDataDir; }
		}

		/// <summary>
		/// Returns true and fills retFile only when the user confirms a non-empty selection;
		/// cancel, an empty pick or a failed FTP connect leave retFile empty and return false.
		/// rootDir, taken from the editor text, outranks the remembered directory.
		/// </summary>
		private bool browseFile(int buttonIndex, string description, string rootDir, out string retFile)
		{
			retFile = String.Empty;
			bool retval= false;

			DB2ToadConnection dbm2Conn = this.connection as DB2ToadConnection;

			if (buttonIndex == 0)
			{
				//
				// Windows browser
				//============================================================
				using (System.Windows.Forms.OpenFileDialog fileDlg = new System.Windows.Forms.OpenFileDialog())
				{ 
					fileDlg.Title = (description);
					// Start folder priority: the editor's current text, then the last local
					// folder, then the application-wide file-open directory.
					if (!String.IsNullOrEmpty(rootDir))
					{
						fileDlg.InitialDirectory = rootDir;
					} else
					{
						if (!String.IsNullOrEmpty(this.lastWindowsDirectory))
						{
							fileDlg.InitialDirectory = this.lastWindowsDirectory;
						}
						else
						{
							fileDlg.InitialDirectory = Global.Settings.FileOpenDirectory;

						}
					}
					if (!String.IsNullOrEmpty(filter))
					{
						fileDlg.Filter = filter;
					} else
					{
						fileDlg.Filter = @"Script Files (*.scr;*.sql)|*.scr;*.sql|All files (*.*)|*.*";
					}
					fileDlg.CheckPathExists = true;
					fileDlg.CheckFileExists = true;
					fileDlg.Multiselect     = false;
				 
					DialogResult result = fileDlg.ShowDialog(this.ParentForm);
					if (result == DialogResult.OK)
					{
						retFile = fileDlg.FileName;
						if (!String.IsNullOrEmpty(retFile))
						{
							retval = true;
							
							int pos;
							// Remember the parent folder: for C:\data\a.sql, pos is 7 and
							// lastWindowsDirectory becomes C:\data. A separator at index 0, or
							// none at all, leaves the remembered folder unchanged.
							if ((pos = retFile.LastIndexOf('\\')) > 0)
							{
								this.lastWindowsDirectory = retFile.Substring(0, pos);
							}
						}
					}
				}
			}
			else
			{
				//
				// FTP browser
				//============================================================
				if (this.ftp == null || !ftp.IsConnected)
				{
					// Connect only when there is no live session; if the result is still null or
					// disconnected, the next check skips the dialog and false is returned.
					this.ftpConnect();
				}
				if (this.ftp != null && ftp.IsConnected)
				{
					string ftpDir = rootDir;
					if (String.IsNullOrEmpty(ftpDir))
					{
						ftpDir = this.lastFTPDirectory;
					}

					using (FTPFileBrowserDialog dlg = new FTPFileBrowserDialog(ftp, ftpDir, this.isWindows))
					{
						DialogResult result = dlg.ShowDialog(this.ParentForm);
						// Adopt the dialog's connection on OK and on cancel alike, so the next
						// browse reuses it.
						this.ftp  = dlg.FTPConnection;
						if (result == DialogResult.OK)
						{
							retFile = dlg.SelectedFile;
							if (!String.IsNullOrEmpty(retFile))
							{
								retval = true;
								
								int pos;
								// Remote paths use '/': /home/u/x.sql gives pos 7 and
								// lastFTPDirectory /home/u, while a file directly under the root
								// (pos 0) leaves it unchanged.
								if ((pos = retFile.LastIndexOf('/')) > 0)
								{
									this.lastFTPDirectory = retFile.Substring(0,pos);
								}
							}
						}
					}
				}
				//
				//---------------------------------------------------------
			}
			return retval;
		}

		/// <summary>
		/// Starts closing any live session asynchronously before opening a new one. The stored
		/// encrypted password wins; otherwise the DB2 connection's password is used, and with
		/// neither an empty password is sent.
		/// </summary>
		private void ftpConnect()
		{
			if ((this.ftp != null) && ftp.IsConnected)
			{
				ftp.BeginClose(null, null);
			}
			this.ftp = null;
			string pwd = String.Empty;
			if (!String.IsNullOrEmpty(this.password))
			{
				pwd = Encryption.Decrypt(this.password);
			}
			else if (this.connection != null)
			{
				pwd = ((Quest.Toad.DB2.DB2ToadConnection)this.connection).Password;
			}
			this.ftp = new EDTFTPConnect().Connect(this.hostName, this.userID, pwd);
		}

		/// <summary>
		/// Serves both the control's own editor and repository items, so it works from sender
		/// rather than txtDataDir. The editor's text becomes the start directory, and on success
		/// the EventHandler in Tag is raised with the editor as sender.
		/// </summary>
		public void txtDataDir_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			DevExpress.XtraEditors.ButtonEdit edit  = sender as DevExpress.XtraEditors.ButtonEdit;
			if (edit != null)
			{
				string retFile;
				string sTitle = Global.GetString("Select a File");

				if (browseFile(e.Button.Index, sTitle, edit.Text, out retFile))
				{
					edit.Text = retFile;
					EventHandler del = this.Tag as EventHandler;
					if (del != null)
					{
						del(sender, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// Builds an in-place editor whose two buttons route clicks to a hidden FileBrowserControl
		/// kept in the item's Tag. That instance has no database connection, so FTP browsing needs
		/// host, user and password set on it; changedEvent fires after each successful pick.
		/// </summary>
		public static RepositoryItemButtonEdit NewRepositoryItemFileBrowser(EventHandler changedEvent)
		{
			RepositoryItemButtonEdit rItem = new RepositoryItemButtonEdit();
			FileBrowserControl uc = new FileBrowserControl();
			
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
				// Close the FTP session without waiting for it to finish, then drop the reference.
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
			// FileBrowserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtDataDir);
			this.Name = "FileBrowserControl";
			this.Size = new System.Drawing.Size(457, 27);
			((System.ComponentModel.ISupportInitialize)(this.txtDataDir.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
