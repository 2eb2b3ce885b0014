/*
 * Builds a backup statement for the current database from this form page. The user enters a file
 * path, may pick a remote server, and may pick a compression level and, from server major version
 * 16, a verification mode. GetScript first calls CheckForErrors; if it finds any error it returns
 * only an error notice, otherwise it builds the dump statement into a NotificationInfo. The
 * checkbox handlers enable each combo only while its option is checked. BackupVerification
 * converts between the combo text and BackupVerifyEnum by reading GlobalizedNameAttribute through
 * reflection.
 */
using System;

using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Database
{
	public sealed partial class DatabaseBackupForm : SybaseBaseDoeForm
	{
		public DatabaseBackupForm()
		{
			InitializeComponent();
			this.DatabaseType = Global.GetString("Database");
			// Every change to Text is replaced by the formatted caption holding the database and
			// connection names.
			TextChanged += DatabaseBackupForm_TextChanged;
		}

		private readonly string _backupString = Global.GetString("Backup database, {0} - [{1}]");

		void DatabaseBackupForm_TextChanged(object sender, EventArgs e)
		{
			// Unsubscribing around the assignment stops setting Text from re-entering this handler
			// without end.
			TextChanged -= DatabaseBackupForm_TextChanged;
			Text = string.Format(_backupString, Trl.Name, Trl.Connection.Name);
			TextChanged += DatabaseBackupForm_TextChanged;
		}


		protected override void Initialize()
		{
			trlListCombo.Trl = new Quest.Toad.SAP.Trl.ASE.RemoteServer.RemoteServerListTrl(base.Connection);

			// The verification items are added only here, so on older servers the combo stays
			// hidden and has no items.
			if (base.Connection.Version.Major >= 16)
			{
				ceVerify.Visible = true;
				verificationCombo.Visible = true;
				verificationCombo.Properties.Items.Add(GetGlobalizedName(BackupVerifyEnum.CRC));
				verificationCombo.Properties.Items.Add(GetGlobalizedName(BackupVerifyEnum.ReadAfterWrite));
				// The setter writes the globalized name into the combo, which the getter later
				// maps back to CRC.
				BackupVerification = BackupVerifyEnum.CRC;	// default 
			}
		}

		protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
		{
			return trl is Quest.Toad.SAP.Trl.ASE.Database.DatabaseTrl;
		}

		public override Quest.Toad.Doe.ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();

			// Check for errors before we generate 
			CheckForErrors(script);

			NotificationInfo notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.UpdateObject, Trl);
			// With any error the script holds only this notice and no dump statement.
			if (script.Errors.Count > 0)
			{
				notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
				notificationInfo.Append("\n");
				notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));

				script.NotificationInfo.Add(notificationInfo);
				return script;
			}

			StringBuilder builder = new StringBuilder();
			
			// Embedded quotes are doubled so the path stays one quoted literal: a"b becomes a""b.
			builder.AppendFormat("dump database {0} to \"{1}\"\n", Trl.Name, tePath.Text.Replace("\"", "\"\""));
			if (ceRemote.Checked)
			{
				builder.AppendFormat("at {0}\n", trlListCombo.Text);
			}

			if (ceCompression.Checked)
			{
				builder.AppendFormat("with compression = {0}", compressionCombo.Text);
				// A verify clause can only follow compression; when BackupVerification is null the
				// line just ends with a newline.
				if (BackupVerification != null)
				{
					builder.Append(", verify = ");
					switch (BackupVerification)
					{
						case BackupVerifyEnum.CRC:
							builder.AppendLine("crc");
							break;
						case BackupVerifyEnum.ReadAfterWrite:
							builder.AppendLine("read_after_write");
							break;
					}
				}
				else
				{
					builder.AppendLine();
				}
			}

			// The batch terminator goes on its own line after the last clause.
			builder.AppendLine(Connection.BatchTerminator);

			notificationInfo.Append(builder.ToString());
			script.NotificationInfo.Add(notificationInfo);

			return script;
		}

		void CheckForErrors(Quest.Toad.Doe.ScriptInfo script)
		{
			// Check for valid file path
			if (string.IsNullOrEmpty(tePath.Text))
			{
				ScriptError error = new ScriptError(Global.GetString("Missing File Path"), Global.GetString("You must enter a file name and path."), doeDump, tePath, null);
				script.Errors.Add(error);
			}
		}


		/// <summary>
		/// Gets the globalized name of the given enum value.
		/// </summary>
		private static string GetGlobalizedName(BackupVerifyEnum backupVerification)
		{
			object[] nameAttributes = typeof(BackupVerifyEnum).GetMember(backupVerification.ToString())[0].GetCustomAttributes(typeof(GlobalizedNameAttribute), false);

			// Any attribute count other than exactly one gives an empty name.
			if (nameAttributes.Length == 1)
			{
				GlobalizedNameAttribute attribute = nameAttributes[0] as GlobalizedNameAttribute;
				return attribute?.Value ?? string.Empty;
			}
			else
			{
				return string.Empty;
			}
		}


		BackupVerifyEnum? BackupVerification
		{
			get
			{
				// While the combo is disabled this returns null whatever its text, so no verify
				// clause is written.
				if (verificationCombo.Enabled)
				{
					// Find the value
					FieldInfo[] fields = typeof(BackupVerifyEnum).GetFields();
					foreach (FieldInfo @field in fields)
					{
						// The IsStatic check keeps only the enum's declared members, whose names
						// are then compared with the combo text.
						if (@field.IsStatic)
						{
							object[] nameAttributes = @field.GetCustomAttributes(typeof(Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute), false);
							if (nameAttributes.Length == 1)
							{
								Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute attribute = nameAttributes[0] as Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute;
								if (attribute?.Value == verificationCombo.Text)
								{
									return (BackupVerifyEnum)@field.GetValue(null);
								}
							}
						}
					}
				}

				return default(BackupVerifyEnum?);
			}

			set
			{
				// Null clears the combo text.
				verificationCombo.Text = value == null ? string.Empty : GetGlobalizedName((BackupVerifyEnum)value);
			}
		}


		private void ceRemote_CheckedChanged(object sender, EventArgs e)
		{
			trlListCombo.Enabled = ceRemote.Checked;
		}

		private void ceCompression_CheckedChanged(object sender, EventArgs e)
		{
			compressionCombo.Enabled = ceCompression.Checked;

			ceVerify.Enabled = ceCompression.Checked;
			// Recomputed here because disabling ceVerify does not raise its CheckedChanged.
			verificationCombo.Enabled = ceVerify.Enabled && ceVerify.Checked;
		}

		private void ceVerify_CheckedChanged(object sender, EventArgs e)
		{
			verificationCombo.Enabled = ceVerify.Enabled && ceVerify.Checked;
		}

		private void simpleButtonChooseFile_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = "Backup File(*.dat)|*.dat|All(*.*)|*.*";

			// A default name is set only while the dialog has no file name, so a later open keeps
			// the previous choice.
			if (string.IsNullOrWhiteSpace(openFileDialog1.FileName))
			{
				openFileDialog1.FileName = this.Trl.Name + "_bck.dat";
			}

			// The path is copied only on OK; the designer sets CheckFileExists to false, so a new
			// file name is accepted.
			if (DialogResult.OK == openFileDialog1.ShowDialog())
			{
				string path = openFileDialog1.FileName;
				tePath.Text = path;
			}
		}
	}

}
