/*
 * Shows an editing panel for an Access connection that works against one held mediator. RefreshUI
 * loads the mediator into the editors with their change handlers detached, so loading neither
 * writes back nor raises OnChange. Each edit handler then writes its value straight into the held
 * mediator and raises OnChange. SaveChanges copies from the held mediator to a target, and copies
 * the password only when it was flagged as modified. RefreshUI must have received an
 * AccessConnectMediator before any edit, because the handlers use connectMediator directly.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Odbc;
using Quest.Toad.Util;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quest.Toad.Access
{
	[ComVisible(false)]
	public sealed partial class AccessConnectionControl : BaseConnectionPropertiesPanel
	{
		/// <summary>
		/// Mediator being edited; it is null if RefreshUI was given some other mediator type.
		/// </summary>
		private AccessConnectMediator connectMediator;

		/// <summary>
		/// When true, SaveChanges writes the password box text to the target.
		/// </summary>
		private bool passwordModified;

		private ConnectionFormStyle displayStyle;

		public AccessConnectionControl()
		{
			InitializeComponent();
			// Replaces the HideTextEditor style set in the designer so that paths can be typed as
			// well as browsed.
			cmbeDatabaseFile.Properties.TextEditStyle = TextEditStyles.Standard;
			cmbeMDWFile.Properties.TextEditStyle = TextEditStyles.Standard;
		}

		public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
		{
			this.displayStyle = displayStyle;
			RefreshUI(connectOptions);
		}

		public override void RefreshUI(ConnectMediator connectOptions)
		{
			connectMediator = (connectOptions as AccessConnectMediator);
			if (connectMediator != null)
			{
				// Each handler is detached around its assignment so that loading values does not
				// write them back or fire OnChange.
				cmbeDatabaseFile.EditValueChanged -= cmbeDatabaseFile_EditValueChanged;
				cmbeDatabaseFile.Text = connectMediator.DataSourceName;
				cmbeDatabaseFile.EditValueChanged += cmbeDatabaseFile_EditValueChanged;
				cmbeMDWFile.EditValueChanged -= cmbeMDWFile_EditValueChanged;
				cmbeMDWFile.Text = connectMediator.MDWFile;
				cmbeMDWFile.EditValueChanged += cmbeMDWFile_EditValueChanged;
				// The user name can only be entered when a workgroup file is given;
				// cmbeMDWFile_EditValueChanged keeps the same rule.
				teUser.Enabled = !string.IsNullOrEmpty(cmbeMDWFile.Text);
				ceSystemTables.CheckedChanged -= ceSystemTables_CheckedChanged;
				ceSystemTables.Checked = connectMediator.IncludeSystemTables;
				ceSystemTables.CheckedChanged += ceSystemTables_CheckedChanged;
				teUser.EditValueChanged -= teUser_EditValueChanged;
				teUser.Text = connectMediator.UserName;
				teUser.EditValueChanged += teUser_EditValueChanged;
				tePassword.EditValueChanged -= tePassword_EditValueChanged;
				passwordModified = false;
				// A stored password is shown only if it is saved or the mask style is used.
				// Otherwise the box is blank, and a non-empty stored password sets
				// passwordModified, so SaveChanges writes the box text, blank unless retyped.
				if (connectMediator.SavePassword || displayStyle == ConnectionFormStyle.ConnectWithPasswordMask)
				{
					tePassword.Text = connectMediator.Password;
				}
				else
				{
					tePassword.Text = string.Empty;
					if (!string.IsNullOrEmpty(connectMediator.Password))
					{
						passwordModified = true;
					}
				}
				tePassword.EditValueChanged += tePassword_EditValueChanged;
				if (displayStyle == ConnectionFormStyle.ConnectWithEmptyPassword)
				{
					base.ActiveControl = tePassword;
				}
			}
		}

		public override void SaveChanges(ConnectMediator connectOptions)
		{
			AccessConnectMediator accessConnectMediator = connectOptions as AccessConnectMediator;
			if (accessConnectMediator != null)
			{
				// Values come from the held mediator, which the handlers keep up to date, not from
				// the controls.
				accessConnectMediator.DataSourceName = connectMediator.DataSourceName;
				accessConnectMediator.Database = connectMediator.Database;
				accessConnectMediator.MDWFile = connectMediator.MDWFile;
				accessConnectMediator.UserName = connectMediator.UserName;
				accessConnectMediator.IncludeSystemTables = connectMediator.IncludeSystemTables;
				if (passwordModified)
				{
					accessConnectMediator.Password = tePassword.Text;
				}
			}
		}

		private void cmbeDatabaseFile_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// Buttons[0] is the browse button defined in the designer.
			if (e.Button.Equals(cmbeDatabaseFile.Properties.Buttons[0]))
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Title = Global.GetString("Open Access file (*.mdb, *.accdb)");
				openFileDialog.Filter = "Microsoft Access (*.mdb)|*.mdb|Microsoft Access 2007 (*.accdb)|*.accdb";
				if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
				{
					FileInfo fileInfo = new FileInfo(openFileDialog.FileName);
					// FullName gives an absolute path; setting Text fires EditValueChanged, which
					// stores it in the mediator.
					cmbeDatabaseFile.Text = fileInfo.FullName;
				}
			}
		}

		private void cmbeDatabaseFile_EditValueChanged(object sender, EventArgs e)
		{
			string databaseFile = cmbeDatabaseFile.Text.Trim();
			// The trimmed text is compared case-sensitively, so an unchanged value raises no
			// OnChange.
			if (!databaseFile.Equals(connectMediator.DataSourceName))
			{
				connectMediator.DataSourceName = databaseFile;
				// The Database value is derived from the file path by the ODBC control's helper.
				connectMediator.Database = OdbcConnectionControl.MediatorDatabase(databaseFile);
				OnChange(new ConnectionPanelEventArgs(connectMediator));
			}
		}

		private void ceSystemTables_CheckedChanged(object sender, EventArgs e)
		{
			connectMediator.IncludeSystemTables = ceSystemTables.Checked;
			OnChange(new ConnectionPanelEventArgs(connectMediator));
		}

		private void cmbeMDWFile_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (e.Button.Equals(cmbeMDWFile.Properties.Buttons[0]))
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Title = Global.GetString("Open Access workgroup file(*.mdw)");
				openFileDialog.Filter = "Microsoft Access (*.mdw)|*.mdw";
				if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
				{
					FileInfo fileInfo = new FileInfo(openFileDialog.FileName);
					cmbeMDWFile.Text = fileInfo.FullName;
				}
			}
		}

		private void cmbeMDWFile_EditValueChanged(object sender, EventArgs e)
		{
			string mdwFile = cmbeMDWFile.Text.Trim();
			if (!mdwFile.Equals(connectMediator.MDWFile))
			{
				connectMediator.MDWFile = mdwFile;
				// Clearing the workgroup path disables the user box but leaves the stored user
				// name in place.
				teUser.Enabled = !string.IsNullOrEmpty(mdwFile);
				OnChange(new ConnectionPanelEventArgs(connectMediator));
			}
		}

		private void teUser_EditValueChanged(object sender, EventArgs e)
		{
			string userName = teUser.Text.Trim();
			if (!userName.Equals(connectMediator.UserName))
			{
				connectMediator.UserName = userName;
				OnChange(new ConnectionPanelEventArgs(connectMediator));
			}
		}

		private void tePassword_EditValueChanged(object sender, EventArgs e)
		{
			string password = tePassword.Text;
			// Unlike the other fields, the password is not trimmed. For example, if the stored
			// password is "abc" and "abcd" is typed, the flag becomes true and the mediator stores
			// "abcd". OnChange is raised even when nothing differs.
			passwordModified = !password.Equals(connectMediator.Password);
			if (passwordModified)
			{
				connectMediator.Password = password;
			}
			OnChange(new ConnectionPanelEventArgs(connectMediator));
		}
	}
}
