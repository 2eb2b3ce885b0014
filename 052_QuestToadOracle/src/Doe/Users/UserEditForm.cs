/*
 * Drives a WinForms editor that creates or alters an Oracle database user and turns the edits into
 * a script. Initialize loads the user's general properties into a property object (outside create
 * mode), then builds six in-memory tables: roles, system privileges, object grants received,
 * object grants made, tablespace quotas and resource groups. Each working table is bound to a grid
 * and kept beside a copy taken right after loading. CellValueChanged handlers keep the check-box
 * columns consistent and spread edits made on the DoeUtils.AllIdentifier row to every row, while
 * CustomDrawCell handlers compare each working table to its copy to mark altered cells. GetScript
 * validates the name and password inputs, then hands the working tables, plus in alter mode their
 * copies and the properties snapshot, to the alter or create engine; Execute first warns when no
 * CREATE SESSION route is granted.
 */
namespace Quest.Toad.Oracle.Doe.Users
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Doe;
	using Quest.Toad.Doe.Base;
	using Quest.Toad.Gui;
	using Quest.Toad.Notification;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	
	using Quest.Toad.Oracle.Common;
	using Quest.Toad.Oracle.Doe.Common;
	using Quest.Toad.Oracle.Doe.Common.Enums;
	using Quest.Toad.Oracle.Doe.Utils;
	using Quest.Toad.Oracle.Trl;
	using Quest.Toad.Oracle.Trl.Privileges;
	using Quest.Toad.Oracle.Trl.Tablespace;
	using Quest.Toad.Oracle.Trl.Users;

	/// <summary>
	/// Most of the form's state lives in six pairs of working and load-time FastTables plus a pair
	/// of UserGeneralProperties objects, all filled by Initialize before any grid or text event can
	/// touch them.
	/// </summary>
	public sealed class UserEditForm : OracleDoeForm
	{
		#region Other Members

		#region Type: UserEditForm

		public UserEditForm()
		{
			InitializeComponent();
			// DatabaseType is the text name of the ToadObjectType.User member, not a value read
			// from the database.
			DatabaseType = ToadObjectType.User.ToString();

			// Masking passwords
			textEditOldPassword.Properties.PasswordChar = '●';
			textEditNewPassword.Properties.PasswordChar = '●';
			textEditVerifyPassword.Properties.PasswordChar = '●';

		}

		#endregion

		#region Type: BaseControl

		/// <summary>
		/// Detaches the PropertiesUpdated handler attached in Initialize, so the properties object
		/// stops holding a reference to this form. The detach sits inside the components check, and
		/// InitializeComponent always creates components, so it runs on every disposing call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();

				if ( userGeneralProperties != null )
				{
					userGeneralProperties.PropertiesUpdated -= userGeneralProperties_PropertiesUpdated;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Order matters here: the properties object is created and subscribed first, trlLocation
		/// is settled next, and only then are the six tables built, because every Build method
		/// appends its own segment to trlLocation. The property grid is bound last, once all loaded
		/// values are in place.
		/// </summary>
		protected override void Initialize()
		{
			userGeneralProperties = new UserGeneralProperties(Trl);
			userGeneralProperties.PropertiesUpdated += userGeneralProperties_PropertiesUpdated;

			// The creation date is display-only, the old-password panel stays hidden unless the
			// loaded user needs it, and the grants page is shown only when altering an existing
			// user.
			textEditUserCreationDate.Enabled = false;
			panelOldPassword.Visible = false;
			doePageControlObjectGrants.ShowPage = IsAlter;

			// Base location for the child lists read by the Build methods; replaced below in
			// create mode.
			trlLocation = Trl.Location;

			// userGeneralProperties already exists at this point, so any EditValueChanged these
			// assignments raise writes into a live object.
			textEditNewPassword.Text = string.Empty;
			textEditVerifyPassword.Text = string.Empty;

			// In create mode the incoming Trl is semi-qualified by a schema, so the parser drops
			// that component and the child lists are read without it.
			if ( IsCreate )
			{
				// because of the Skipped Folders, we need to parse the part of the Trl string and eliminate the schema:
				TrlParser parser = new TrlParser(Trl); // we start of with a semi-qualified object (i.e. SCHEMA="HR")
				parser.Schema = null;                  // eliminate the Schema component so that we can use this Trl to retrieve the objects
				trlLocation = parser.Trl;
			}

			// Runs for both alter and create-like modes; both copy the existing user's settings
			// into the properties object.
			if ( !IsCreate )
			{
				// Load all data
				UserInfoTrl userInformationTrl = new UserInfoTrl(Trl.Location + "/PROPERTIES", Connection);

				// Create-like mode keeps the name box editable and empty, so the new user gets a
				// fresh name while the other settings come from the source user.
				if ( !IsCreateLike )
				{
					textEditUserName.Enabled = false;
					textEditUserName.Text = userInformationTrl.Username;
					textEditUserCreationDate.Text = userInformationTrl.Created;
				}

				// Authentication, expiry and lock state are copied as read; a change in
				// Authentication later drives panel visibility through PropertiesUpdated.
				userGeneralProperties.Authentication = userInformationTrl.Authentication;
				userGeneralProperties.PasswordExpired = userInformationTrl.Expired;
				userGeneralProperties.AccountLocked = userInformationTrl.Locked;

				// Password Verify Function Profile
				panelOldPassword.Visible = oldPasswordNeeded = userInformationTrl.PasswordVerificationFunctionUsed;
				// The old-password flag set just above is read again in CheckForErrors. The
				// profile Trl is formed by appending the user's profile name under the schema's
				// PASSWORDVERIFYFUNCTIONPROFILES segment.
				userGeneralProperties.ResourceProfile = new UserPasswordVerifyFunctionProfileTrl(Connection.SchemaTrl.Location + "/PASSWORDVERIFYFUNCTIONPROFILES/" + userInformationTrl.Profile, Connection);

				// An empty default tablespace name leaves the property null; otherwise a
				// TablespaceTrl is built under the schema's TABLESPACES segment.
				if ( string.IsNullOrEmpty(userInformationTrl.DefaultTablespace) )
				{
					userGeneralProperties.DefaultTablespace = null;
				}
				else
				{
					userGeneralProperties.DefaultTablespace = new TablespaceTrl(Connection.SchemaTrl.Location + "/TABLESPACES/" + userInformationTrl.DefaultTablespace, Connection);
					// Only the exact, case-sensitive text UNLIMITED sets the unlimited flag; any
					// other text is parsed below as a number with an optional unit suffix.
					userGeneralProperties.DefaultTablespaceUnlimitedQuota = userInformationTrl.DefaultTablespaceQuota.Equals("UNLIMITED");

					// A limited quota is split into units and value, for example 500MB gives
					// Megabyte and 500, while 64KB gives Kilobyte and 64. An empty quota leaves
					// both properties untouched.
					if ( !userGeneralProperties.DefaultTablespaceUnlimitedQuota )
					{
						string quota = userInformationTrl.DefaultTablespaceQuota;

						if ( !string.IsNullOrEmpty(quota) )
						{
							userGeneralProperties.DefaultTablespaceQuotaUnits = GetStorageUnit(quota);
							userGeneralProperties.DefaultTablespaceQuota = GetQuotaValue(quota);
						}
					}
				}

				// Same handling as the default tablespace, applied to the temporary tablespace and
				// its quota.
				if ( string.IsNullOrEmpty(userInformationTrl.TemporaryTablespace) )
				{
					userGeneralProperties.TemporaryTablespace = null;
				}
				else
				{
					userGeneralProperties.TemporaryTablespace = new TablespaceTrl(Connection.SchemaTrl.Location + "/TABLESPACES/" + userInformationTrl.TemporaryTablespace, Connection);
					userGeneralProperties.TemporaryTablespaceUnlimitedQuota = userInformationTrl.TemporaryTablespaceQuota.Equals("UNLIMITED");

					if ( !userGeneralProperties.TemporaryTablespaceUnlimitedQuota )
					{
						string quota = userInformationTrl.TemporaryTablespaceQuota;

						if ( !string.IsNullOrEmpty(quota) )
						{
							userGeneralProperties.TemporaryTablespaceQuotaUnits = GetStorageUnit(quota);
							userGeneralProperties.TemporaryTablespaceQuota = GetQuotaValue(quota);
						}
					}
				}

				userGeneralProperties.ExternalName = userInformationTrl.ExternalName;

				// Snapshot taken after every loaded value is set; the alter engine and the
				// non-create branch of CheckForErrors compare against it. In create mode it stays
				// null, and neither of those paths runs then.
				originalUserGeneralProperties = (UserGeneralProperties) userGeneralProperties.Clone();
			}

			// Each builder reads a fresh list, adds its select-all row, accepts changes, copies
			// the result as the original and binds the grid; the grids are populated by these
			// calls.
			BuildRolesTable();
			BuildSystemPrivilegesTable();
			BuildObjectGrantsReceivedTable();
			BuildObjectGrantsMadeTable();
			BuildUserTablespaceQuotaTable();
			BuildUserResourceGroupsTable();

			// RegisterObject is called only after the object is fully loaded and bound.
			livePropertyGridGeneral.SelectedObject = userGeneralProperties;
			RegisterObject(userGeneralProperties);
		}

		#endregion

		#region Type: BaseDatabaseAssignedForm

		/// <summary>
		/// Executing select and create/alter
		/// </summary>
		public override bool Execute()
		{
			// The && short-circuits, so if the user answers No to the logon warning, base.Execute
			// is never called and the execution is abandoned.
			return ConfirmUser() && base.Execute();
		}

		protected override bool HandleType(ITrl trl)
		{
			// Accepts only SchemaTrl instances that belong to the same connection object as this
			// form.
			return (trl.Connection == Connection) && typeof(SchemaTrl).IsInstanceOfType(trl);
		}

		#endregion

		#region Utils

		/// <summary>
		/// Only an MB suffix maps to Megabyte; every other string falls through to Kilobyte, so
		/// 64KB and a bare 100 both give Kilobyte.
		/// </summary>
		private EnumStorageUnit GetStorageUnit(string value)
		{
			if ( value.EndsWith("MB") )
			{
				return EnumStorageUnit.Megabyte;
			}

			return EnumStorageUnit.Kilobyte;
		}

		/// <summary>
		/// Strips a two-letter MB or KB suffix, so 2048KB becomes 2048; a string without either
		/// suffix is returned unchanged.
		/// </summary>
		private string GetQuotaValue(string value)
		{
			if ( value.EndsWith("MB") || value.EndsWith("KB") )
			{
				return value.Substring(0, value.Length - 2);
			}

			return value;
		}

		/// <summary>
		/// Cell style manipulation
		/// </summary>
		/// <remarks>
		/// The passed table here represents the value that could have been 
		/// updated already, and we need to compare to see if it match the 
		/// original value to see if the user has modified the value or not.
		/// </remarks>
		private void CustomDrawCell(FastTable workTable, FastTable originalTable, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			// Both tables hold the same rows in the same order, because each original is copied
			// from its working table right after the select-all row is inserted and changes are
			// accepted.
			DoeUtils.MarkAlteredCell(workTable, originalTable, e);
		}

		#endregion

		#region Build Tables

		/// <summary>
		/// Builds a four-column table with one row per role in the database. A role counts as
		/// granted when it appears among the user's role rows whose GRANTEE equals Trl.Name. This
		/// table stores real bools, unlike the other five, which store the strings "true" and
		/// "false".
		/// </summary>
		private void BuildRolesTable()
		{
			UserAndRoleListTrl userAndRoleTrl = new UserAndRoleListTrl(Connection.SchemaTrl.Location + "/USERANDROLE", Connection);
			UserRolesTrl userRolesTrl = new UserRolesTrl(trlLocation + "/USERROLES", Connection);

			// Only the user's role list is refreshed here; the list of all users and roles is read
			// as the Trl returns it.
			userRolesTrl.InvalidateCache();

			FastTable all = userAndRoleTrl.FastTable;
			FastTable user = userRolesTrl.Data as FastTable;

			// TableName is set on both tables before the views and the projected table are built
			// from them.
			all.TableName = "AllRoles";
			user.TableName = "UserRoles";

			dataViewAllRoles = new FastView(all, all.Columns["TYPE"], "Role");
			dataViewUserRoles = new FastView(user, user.Columns["GRANTEE"], Trl.Name);
			// Projects the user's role rows down to the four columns read below; Find searches
			// this table by the Role column.
			FastTable userFastTable = dataViewUserRoles.ToTable("Role", "Admin?", "Default", "Grantee");

			rolesTable = new FastTable();
			rolesTable.Columns.AddRange(new FastColumn[]
					{
						new FastColumn("Name", typeof (string)),
						new FastColumn("Granted", typeof (bool)),
						new FastColumn("Admin", typeof (bool)),
						new FastColumn("Default", typeof (bool))
					});

			// The first column of each view row is the role name. For example, a role found with
			// Admin? YES and Default NO becomes Granted true, Admin true, Default false; a role
			// that is not found gets all three false.
			foreach ( FastRow row in dataViewAllRoles.Rows )
			{
				var workRow = rolesTable.AddRowEmpty();

				workRow["Name"] = row[0].ToString();

				int foundAt = userFastTable.Find("Role", row[0]);
				if ( foundAt >= 0 )
				{
					FastRow foundRow = userFastTable.Rows[foundAt];

					workRow["Granted"] = true;
					workRow["Admin"] = foundRow["Admin?"].ToString().Equals("YES");
					workRow["Default"] = foundRow["Default"].ToString().Equals("YES");
				}
				else
				{
					workRow["Granted"] = false;
					workRow["Admin"] = false;
					workRow["Default"] = false;
				}
			}

			// Unlike the other builders, the select-all row is inserted even when there are no
			// roles, and always at index 0 with every flag false.
			object[] newRow = new object[] { DoeUtils.AllIdentifier, false, false, false };

			rolesTable.Rows.Insert(0, newRow);
			// AcceptChanges runs before the copy, so the original and working tables start
			// identical and unchanged.
			rolesTable.AcceptChanges();

			originalRolesTable = rolesTable.Copy();

			gridControlRoles.DataSource = rolesTable;
		}

		/// <summary>
		/// Clone copies only the columns, and AddRowAccepted copies each row in as unchanged.
		/// Granted and Admin hold the strings "true" and "false", matching the ValueChecked and
		/// ValueUnchecked values of the system-privilege check editor.
		/// </summary>
		private void BuildSystemPrivilegesTable()
		{
			UserSystemPrivilegesListTrl userSystemPriv = new UserSystemPrivilegesListTrl(trlLocation + "/USERSYSTEMPRIVILEGES", Connection);
			userSystemPriv.InvalidateCache();

			systemPrivsTable = userSystemPriv.FastTable.Clone();
			foreach ( FastRow row in userSystemPriv.FastTable )
			{
				systemPrivsTable.AddRowAccepted(row.ItemArray);
			}

			// The select-all row is added only when the user has at least one listed privilege; an
			// empty list yields an empty grid.
			if ( systemPrivsTable.Rows.Count > 0 )
			{
				object[] newRow = new object[systemPrivsTable.Columns.Count];
				newRow[systemPrivsTable.Columns.IndexOf("Name")] = DoeUtils.AllIdentifier;
				newRow[systemPrivsTable.Columns.IndexOf("Granted")] = "false";
				newRow[systemPrivsTable.Columns.IndexOf("Admin")] = "false";

				systemPrivsTable.Rows.Insert(0, newRow);
			}

			systemPrivsTable.AcceptChanges();

			originalSystemPrivsTable = systemPrivsTable.Copy();

			gridControlSysPrivs.DataSource = systemPrivsTable;
		}

		/// <summary>
		/// Copies the received-grants list and adds a string Granted column and an int ID column.
		/// Every column is made nullable because the select-all row fills only three cells and
		/// leaves the rest null.
		/// </summary>
		private void BuildObjectGrantsReceivedTable()
		{
			UserObjectGrantsReceivedListTrl userObjectGrantsTrl = new UserObjectGrantsReceivedListTrl(trlLocation + "/USEROBJECTGRANTSRECEIVED", Connection);
			userObjectGrantsTrl.InvalidateCache();

			objectGrantsReceivedTable = userObjectGrantsTrl.FastTable.Copy();
			objectGrantsReceivedTable.Columns.Add(new FastColumn("Granted", typeof(string)));
			objectGrantsReceivedTable.Columns.Add(new FastColumn("ID", typeof(int)));

			foreach ( FastColumn fastColumn in objectGrantsReceivedTable.Columns )
			{
				fastColumn.AllowDBNull = true;
			}

			if ( objectGrantsReceivedTable.Rows.Count > 0 )
			{
				object[] newRow = new object[objectGrantsReceivedTable.Columns.Count];
				newRow[objectGrantsReceivedTable.Columns.IndexOf("Privilege")] = DoeUtils.AllIdentifier;
				newRow[objectGrantsReceivedTable.Columns.IndexOf("Granted")] = "false";
				newRow[objectGrantsReceivedTable.Columns.IndexOf("Grantable")] = "false";

				objectGrantsReceivedTable.Rows.Insert(0, newRow);
			}

			// IDs number the rows from zero after the select-all row is inserted; with two grants,
			// the select-all row gets 0 and the grants get 1 and 2. Every row read from the list
			// starts as "true", while the select-all row keeps "false".
			int id = 0;
			foreach ( FastRow fastRow in objectGrantsReceivedTable.Rows )
			{
				fastRow["ID"] = id++;
				if ( fastRow["Privilege"].ToString() != DoeUtils.AllIdentifier )
				{
					fastRow["Granted"] = "true";
				}
			}

			objectGrantsReceivedTable.AcceptChanges();
			originalObjectGrantsReceivedTable = objectGrantsReceivedTable.Copy();

			gridControlObjectGrantsReceived.DataSource = objectGrantsReceivedTable;
		}

		/// <summary>
		/// Same construction as the received-grants table, applied to the grants this user has
		/// made.
		/// </summary>
		private void BuildObjectGrantsMadeTable()
		{
			UserObjectGrantsMadeListTrl userObjectGrantsTrl = new UserObjectGrantsMadeListTrl(trlLocation + "/USEROBJECTGRANTSMADE", Connection);
			userObjectGrantsTrl.InvalidateCache();

			objectGrantsMadeTable = userObjectGrantsTrl.FastTable.Copy();
			objectGrantsMadeTable.Columns.Add(new FastColumn("Granted", typeof(string)));
			objectGrantsMadeTable.Columns.Add(new FastColumn("ID", typeof(int)));

			foreach ( FastColumn fastColumn in objectGrantsMadeTable.Columns )
			{
				fastColumn.AllowDBNull = true;
			}

			if ( objectGrantsMadeTable.Rows.Count > 0 )
			{
				object[] newRow = new object[objectGrantsMadeTable.Columns.Count];
				newRow[objectGrantsMadeTable.Columns.IndexOf("Privilege")] = DoeUtils.AllIdentifier;
				newRow[objectGrantsMadeTable.Columns.IndexOf("Granted")] = "false";
				newRow[objectGrantsMadeTable.Columns.IndexOf("Grantable")] = "false";

				objectGrantsMadeTable.Rows.Insert(0, newRow);
			}

			int id = 0;
			foreach ( FastRow fastRow in objectGrantsMadeTable.Rows )
			{
				fastRow["ID"] = id++;
				if ( fastRow["Privilege"].ToString() != DoeUtils.AllIdentifier )
				{
					fastRow["Granted"] = "true";
				}
			}

			objectGrantsMadeTable.AcceptChanges();
			originalObjectGrantsMadeTable = objectGrantsMadeTable.Copy();
			gridControlObjectGrantsMade.DataSource = objectGrantsMadeTable;
		}

		/// <summary>
		/// The select-all row starts limited, with Quota and Units set to DBNull; the quota column
		/// validation and the quota CellValueChanged rules operate on these cells.
		/// </summary>
		private void BuildUserTablespaceQuotaTable()
		{
			UserTablespaceQuotaListTrl trl = new UserTablespaceQuotaListTrl(trlLocation + "/USERTABLESPACEQUOTA", Connection);
			trl.InvalidateCache();

			userTablespaceQuotaTable = trl.FastTable.Copy();

			if ( userTablespaceQuotaTable.Rows.Count > 0 )
			{
				object[] newRow = new object[userTablespaceQuotaTable.Columns.Count];
				newRow[userTablespaceQuotaTable.Columns.IndexOf("Name")] = DoeUtils.AllIdentifier;
				newRow[userTablespaceQuotaTable.Columns.IndexOf("Unlimited")] = "false";
				newRow[userTablespaceQuotaTable.Columns.IndexOf("Quota")] = DBNull.Value;
				newRow[userTablespaceQuotaTable.Columns.IndexOf("Units")] = DBNull.Value;

				userTablespaceQuotaTable.Rows.Insert(0, newRow);
			}

			userTablespaceQuotaTable.AcceptChanges();
			originalUserTablespaceQuotaTable = userTablespaceQuotaTable.Copy();

			gridControlUserTablespaceQuota.DataSource = userTablespaceQuotaTable;
		}

		/// <summary>
		/// The select-all row starts with Switch, Grantable and Initial all "false", the same
		/// string form that the resource-group check editor writes.
		/// </summary>
		private void BuildUserResourceGroupsTable()
		{
			UserResourceGroupListTrl trl = new UserResourceGroupListTrl(trlLocation + "/USERRESOURCEGROUPS", Connection);
			trl.InvalidateCache();

			userResourceGroupsTable = trl.FastTable.Copy();

			if ( userResourceGroupsTable.Rows.Count > 0 )
			{
				object[] newRow = new object[userResourceGroupsTable.Columns.Count];
				newRow[userResourceGroupsTable.Columns.IndexOf("Name")] = DoeUtils.AllIdentifier;
				newRow[userResourceGroupsTable.Columns.IndexOf("Switch")] = "false";
				newRow[userResourceGroupsTable.Columns.IndexOf("Grantable")] = "false";
				newRow[userResourceGroupsTable.Columns.IndexOf("Initial")] = "false";
				userResourceGroupsTable.Rows.Insert(0, newRow);
			}

			userResourceGroupsTable.AcceptChanges();
			originalUserResourceGroupsTable = userResourceGroupsTable.Copy();

			gridControlUserResourceGroups.DataSource = userResourceGroupsTable;
		}

		#endregion

		#region Get Script

		/// <summary>
		/// Error marks from an earlier call are cleared first. CheckForErrors only records entries
		/// in result.Errors and on the error provider; the script below is generated whether or not
		/// any errors were found.
		/// </summary>
		public override ScriptInfo GetScript()
		{
			ScriptInfo result = new ScriptInfo();

			errorProvider.Clear();

			CheckForErrors(result);

			if ( IsAlter )
			{
				// alter user
				NotificationInfo alterNotification = new NotificationInfo(ObjectActivity.Alter, Trl);
				// The alter engine receives the typed name and new password, the current and
				// snapshot properties, and every working table together with its load-time copy.
				alterNotification.Append(UserAlterEngine.AlterScript(Connection, textEditUserName.Text, textEditNewPassword.Text, result, userGeneralProperties, originalUserGeneralProperties,
				                                                     rolesTable, originalRolesTable, systemPrivsTable, originalSystemPrivsTable, objectGrantsReceivedTable, originalObjectGrantsReceivedTable,
				                                                     objectGrantsMadeTable, originalObjectGrantsMadeTable, userTablespaceQuotaTable, originalUserTablespaceQuotaTable,
				                                                     userResourceGroupsTable, originalUserResourceGroupsTable));
				result.NotificationInfo.Add(alterNotification);
			}
			else
			{
				// create user
				NotificationInfo createNotification = new NotificationInfo(ObjectActivity.Create, GetNewTrl());
				// The create engine receives only the working tables, because a new user has no
				// earlier state to compare against.
				createNotification.Append(UserCreateEngine.CreateScript(Connection, textEditUserName.Text, textEditNewPassword.Text, result, userGeneralProperties,
				                                                        rolesTable, systemPrivsTable, objectGrantsReceivedTable, objectGrantsMadeTable,
				                                                        userTablespaceQuotaTable, userResourceGroupsTable));

				result.NotificationInfo.Add(createNotification);
			}

			return result;
		}

		/// <summary>
		/// Create mode checks the text boxes directly. The other modes check the mirrored values in
		/// userGeneralProperties, which the EditValueChanged handlers keep in step with those
		/// boxes. Every error is added to the script and also shown beside its control.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
			if ( IsCreate )
			{
				// username
				if ( string.IsNullOrEmpty(textEditUserName.Text) )
				{
					ScriptError error = new ScriptError(Global.GetString("Missing Name"), Global.GetString("You need to enter a name"), doePageControlGeneral, textEditUserName);
					script.Errors.Add(error);
					errorProvider.SetError(textEditUserName, error.Description);
				}

				// password
				if ( userGeneralProperties.Authentication == UserAuthenticationEnum.Database && string.IsNullOrEmpty(textEditNewPassword.Text) )
				{
					ScriptError error = new ScriptError(Global.GetString("Missing Password"), Global.GetString("Password must be provided twice for verification"), doePageControlGeneral, textEditNewPassword);
					script.Errors.Add(error);
					errorProvider.SetError(textEditNewPassword, error.Description);
				}

				if ( userGeneralProperties.Authentication == UserAuthenticationEnum.Database && string.IsNullOrEmpty(textEditVerifyPassword.Text) )
				{
					ScriptError error = new ScriptError(Global.GetString("Verify Password"), Global.GetString("Password must be provided twice for verification"), doePageControlGeneral, textEditVerifyPassword);
					script.Errors.Add(error);
					errorProvider.SetError(textEditVerifyPassword, error.Description);
				}

				if ( userGeneralProperties.Authentication == UserAuthenticationEnum.Database && textEditNewPassword.Text != textEditVerifyPassword.Text )
				{
					ScriptError error = new ScriptError(Global.GetString("Verify Password"), Global.GetString("Password verification mismatch"), doePageControlGeneral, textEditVerifyPassword);
					script.Errors.Add(error);
					errorProvider.SetError(textEditVerifyPassword, error.Description);
				}

				if ( oldPasswordNeeded && userGeneralProperties.Authentication == UserAuthenticationEnum.Database && string.IsNullOrEmpty(textEditOldPassword.Text) )
				{
					ScriptError error = new ScriptError(Global.GetString("Missing Password"), Global.GetString("Old password must be provided"), doePageControlGeneral, textEditOldPassword);
					script.Errors.Add(error);
					errorProvider.SetError(textEditOldPassword, error.Description);

					return;
				}
			}
			else
			{
				// A mismatch counts only when the new password differs from the snapshot; an
				// untouched password is never compared with the verify box.
				if ( userGeneralProperties.Authentication == UserAuthenticationEnum.Database
				     && userGeneralProperties.NewPassword != originalUserGeneralProperties.NewPassword
				     && userGeneralProperties.NewPassword != userGeneralProperties.VerifyPassword )
				{
					ScriptError error = new ScriptError(Global.GetString("Verify Password"), Global.GetString("Password verification mismatch"), doePageControlGeneral, textEditVerifyPassword);
					script.Errors.Add(error);
					errorProvider.SetError(textEditVerifyPassword, error.Description);
				}

				// The old password is demanded only in alter mode, when the loaded user needs it,
				// with Database authentication and a new password typed.
				if ( IsAlter && oldPasswordNeeded && userGeneralProperties.Authentication == UserAuthenticationEnum.Database
				     && !string.IsNullOrEmpty(textEditNewPassword.Text) && string.IsNullOrEmpty(textEditOldPassword.Text) )
				{
					ScriptError error = new ScriptError(Global.GetString("Missing Password"), Global.GetString("Old password must be provided"), doePageControlGeneral, textEditOldPassword);
					script.Errors.Add(error);
					errorProvider.SetError(textEditOldPassword, error.Description);
				}
			}
		}

		/// <summary>
		/// Starts from the connection's type-level Trl, sets the type to SCHEMA and uses the typed
		/// name after RealObjectName as the object name.
		/// </summary>
		private ITrl GetNewTrl()
		{
			TrlParser parser = new TrlParser(Connection.TypeTrl);
			parser.Type = "SCHEMA";
			parser.DatabaseObject = Quest.Toad.Oracle.Common.Utils.RealObjectName(textEditUserName.Text);

			string trl = parser.ToString();

			return new SchemaTrl(trl, Connection);
		}

		#endregion

		#region Check / Confirm

		/// <summary>
		/// Confirm if this user will be able to logon to Oracle
		/// </summary>
		/// <returns><b>true</b> if user want to continue createing user</returns>
		private bool ConfirmUser()
		{
			// Defaults to true, so the form proceeds without asking whenever a logon route is
			// found.
			bool result = true;
			// Roles match on the bool pair true, true while system privileges match on the string
			// "true", mirroring how each table stores its flags. A role row counts only when it is
			// both granted and default.
			FastView rolesCreateSessionView = new FastView(rolesTable, new int[] { rolesTable.Columns.IndexOf("Granted"), rolesTable.Columns.IndexOf("Default") }, new object[] { true, true });
			FastView sysPrivsCreateSessionView = new FastView(systemPrivsTable, new int[] { systemPrivsTable.Columns.IndexOf("Name"), systemPrivsTable.Columns.IndexOf("Granted") }, new object[] { "CREATE SESSION", "true" });

			// The warning appears only when neither a granted default role nor a granted CREATE
			// SESSION privilege exists, and the result is true only on Yes.
			if ( rolesCreateSessionView.Rows.Count == 0 && sysPrivsCreateSessionView.Rows.Count == 0 )
			{
				// Create-like mode is not IsCreate, so it shows the Alter User title.
				var confirmationType = IsCreate ? "Create User" : "Alter User";
				result = Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.Warning,
																			Quest.Toad.Gui.Confirmations.ConfirmationButtons.YesNo,
																			System.Drawing.SystemIcons.Warning,
																			Global.GetString(confirmationType),
																			Global.GetString("The user does not have a default role or the CREATE SESSION privilege granted. In order to\r\nlog on to Oracle, the CREATE SESSION privilege must be granted directly or through a default role.\r\n\r\nWould you like to continue?"))
				         == DialogResult.Yes;
			}

			return result;
		}

		#endregion

		#region Events

		private void userGeneralProperties_PropertiesUpdated(object sender, EventArgs e)
		{
			// panelPasswords holds the user-name and creation-date controls as built in
			// InitializeComponent; its visibility follows whether authentication is Database.
			panelPasswords.Visible = userGeneralProperties.Authentication == UserAuthenticationEnum.Database;
		}

		private void UserEditForm_Load(object sender, EventArgs e)
		{
			// Create mode focuses the name box; otherwise focus goes to the old password when that
			// panel is shown, or else to the new password, and only while panelPasswords is
			// visible.
			if ( IsCreate )
			{
				ActiveControl = textEditUserName;
			}
			else
			{
				if ( panelPasswords.Visible )
				{
					if ( panelOldPassword.Visible )
					{
						ActiveControl = textEditOldPassword;
					}
					else
					{
						ActiveControl = textEditNewPassword;
					}
				}
			}
		}

		private void UserEditForm_Shown(object sender, EventArgs e)
		{
			// Applies the shared grid style scheme to all six grid views once the form is on
			// screen.
			Quest.Toad.Grid.GridSettings gridSettings = Quest.Toad.Grid.GridSettings.Instance;

			Quest.Toad.Util.GridStyleSchemeManager.ApplyStyle(gridSettings.StyleScheme, gridViewRoles);
			Quest.Toad.Util.GridStyleSchemeManager.ApplyStyle(gridSettings.StyleScheme, gridViewSysPrivs);
			Quest.Toad.Util.GridStyleSchemeManager.ApplyStyle(gridSettings.StyleScheme, gridViewObjectGrantsReceived);
			Quest.Toad.Util.GridStyleSchemeManager.ApplyStyle(gridSettings.StyleScheme, gridViewObjectGrantsMade);
			Quest.Toad.Util.GridStyleSchemeManager.ApplyStyle(gridSettings.StyleScheme, gridViewUserTablespaceQuota);
			Quest.Toad.Util.GridStyleSchemeManager.ApplyStyle(gridSettings.StyleScheme, gridViewUserResourceGroups);
		}

		private void textEditUserName_EditValueChanged(object sender, EventArgs e)
		{
			// Keeps DatabaseObject and the properties' UserName in step with every keystroke.
			DatabaseObject = textEditUserName.Text;
			userGeneralProperties.UserName = textEditUserName.Text;
		}

		private void textEditOldPassword_EditValueChanged(object sender, EventArgs e)
		{
			// These three handlers mirror each password box into userGeneralProperties, which the
			// non-create branch of CheckForErrors reads.
			userGeneralProperties.OldPassword = textEditOldPassword.Text;
		}

		private void textEditNewPassword_EditValueChanged(object sender, EventArgs e)
		{
			userGeneralProperties.NewPassword = textEditNewPassword.Text;
		}

		private void textEditVerifyPassword_EditValueChanged(object sender, EventArgs e)
		{
			userGeneralProperties.VerifyPassword = textEditVerifyPassword.Text;
		}

		private void repositoryItemCalcEditUserTablespaceQuota_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stores the value as its string form, so the Quota cell holds text. A null value sets
			// Cancel, which holds focus in the editor until a value is entered.
			DevExpress.XtraEditors.TextEdit aSpinEditor = sender as DevExpress.XtraEditors.TextEdit;

			if ( aSpinEditor != null && aSpinEditor.EditValue != null )
			{
				aSpinEditor.EditValue = aSpinEditor.EditValue.ToString();
				e.Cancel = false;

			}
			else
			{
				e.Cancel = true;
			}
		}

		private void repositoryItemCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			// PostEditor commits the check-box state to the row at once, so CellValueChanged runs,
			// and InvalidateRow repaints the row so the altered-cell marks are redrawn. The other
			// five CheckedChanged handlers do the same for their own grids.
			gridViewRoles.PostEditor();
			gridViewRoles.InvalidateRow(gridViewRoles.FocusedRowHandle);
		}

		private void repositoryItemCheckEditSysPrivs_CheckedChanged(object sender, EventArgs e)
		{
			gridViewSysPrivs.PostEditor();
			gridViewSysPrivs.InvalidateRow(gridViewSysPrivs.FocusedRowHandle);
		}

		private void repositoryItemCheckEditObjectGrantsReceived_CheckedChanged(object sender, EventArgs e)
		{
			gridViewObjectGrantsReceived.PostEditor();
			gridViewObjectGrantsReceived.InvalidateRow(gridViewObjectGrantsReceived.FocusedRowHandle);
		}

		private void repositoryItemCheckEditObjectGrantsMade_CheckedChanged(object sender, EventArgs e)
		{
			gridViewObjectGrantsMade.PostEditor();
			gridViewObjectGrantsMade.InvalidateRow(gridViewObjectGrantsMade.FocusedRowHandle);
		}

		private void repositoryItemCheckEditUserTablespaceQuotaUnlimited_CheckedChanged(object sender, EventArgs e)
		{
			// The designer also wires the quota text editor's and the units combo box's
			// EditValueChanged to this handler, so typed quotas and chosen units are committed
			// immediately as well.
			gridViewUserTablespaceQuota.PostEditor();
			gridViewUserTablespaceQuota.InvalidateRow(gridViewUserTablespaceQuota.FocusedRowHandle);
		}

		private void repositoryItemCheckEditUserResourceGroups_CheckedChanged(object sender, EventArgs e)
		{
			gridViewUserResourceGroups.PostEditor();
			gridViewUserResourceGroups.InvalidateRow(gridViewUserResourceGroups.FocusedRowHandle);
		}

		private void gridViewRoles_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// The name column is read-only, so only flag edits reach the rules below.
			if ( e.Column != gridColumnName )
			{
				// The row handle is mapped to its data source index, so sorting the grid does not
				// change which table row is edited.
				FastRow handledRow = rolesTable.Rows[gridViewRoles.GetDataSourceRowIndex(e.RowHandle)];

				// An edit on the select-all row is copied to every row, including itself. The
				// rules are then applied to each row: for example, checking Admin on it sets Admin
				// and Granted to true everywhere, and unchecking Granted clears Admin and Default
				// everywhere.
				if ( handledRow["Name"].ToString().Equals(DoeUtils.AllIdentifier) )
				{
					foreach ( FastRow fastRow in rolesTable.Rows )
					{
						fastRow[e.Column.FieldName] = handledRow[e.Column.FieldName];

						// Unchecking Granted clears Admin and Default; checking Admin or Default
						// forces Granted on. bool.Parse reads the ToString form of the stored
						// bool, True or False.
						if ( e.Column == gridColumnGranted && !bool.Parse(fastRow["Granted"].ToString()) )
						{
							fastRow["Admin"] = false;
							fastRow["Default"] = false;
						}

						if ( e.Column == gridColumnAdmin && bool.Parse(fastRow["Admin"].ToString()) )
						{
							fastRow["Granted"] = true;
						}

						if ( e.Column == gridColumnDefault && bool.Parse(fastRow["Default"].ToString()) )
						{
							fastRow["Granted"] = true;
						}
					}
					// Only the roles grid refreshes after a select-all change; the other grids
					// rely on the InvalidateRow call from their CheckedChanged handlers.
					gridViewRoles.RefreshData();
				}
				else
				{
					if ( e.Column == gridColumnGranted && !bool.Parse(handledRow["Granted"].ToString()) )
					{
						handledRow["Admin"] = false;
						handledRow["Default"] = false;
					}

					if ( e.Column == gridColumnAdmin && bool.Parse(handledRow["Admin"].ToString()) )
					{
						handledRow["Granted"] = true;
					}

					if ( e.Column == gridColumnDefault && bool.Parse(handledRow["Default"].ToString()) )
					{
						handledRow["Granted"] = true;
					}
				}
			}
		}

		/// <summary>
		/// Same select-all and rule logic as the roles grid, without a Default column, and with the
		/// flags written as the strings "true" and "false".
		/// </summary>
		private void gridViewSysPrivs_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if ( e.Column != gridColumnSysPrivsName )
			{
				FastRow handledRow = systemPrivsTable.Rows[gridViewSysPrivs.GetDataSourceRowIndex(e.RowHandle)];

				if ( handledRow["Name"].ToString().Equals(DoeUtils.AllIdentifier) )
				{
					foreach ( FastRow fastRow in systemPrivsTable.Rows )
					{
						fastRow[e.Column.FieldName] = handledRow[e.Column.FieldName];

						if ( e.Column == gridColumnSysPrivsGranted && !bool.Parse(fastRow["Granted"].ToString()) )
						{
							fastRow["Admin"] = "false";
						}

						if ( e.Column == gridColumnSysPrivsAdmin && bool.Parse(fastRow["Admin"].ToString()) )
						{
							fastRow["Granted"] = "true";
						}
					}
				}
				else
				{
					if ( e.Column == gridColumnSysPrivsGranted && !bool.Parse(handledRow["Granted"].ToString()) )
					{
						handledRow["Admin"] = "false";
					}

					if ( e.Column == gridColumnSysPrivsAdmin && bool.Parse(handledRow["Admin"].ToString()) )
					{
						handledRow["Granted"] = "true";
					}
				}
			}
		}

		private void gridViewObjectGrantsReceived_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// Only the two editable flag columns are handled. Checking Grantable forces Granted to
			// "true", and unchecking Granted forces Grantable to "false", whether on one row or
			// across the table from the select-all row.
			if ( e.Column == gridColumnObjectGrantsReceivedGrantable || e.Column == gridColumnObjectGrantsReceivedGranted )
			{
				FastRow handledRow = objectGrantsReceivedTable.Rows[gridViewObjectGrantsReceived.GetDataSourceRowIndex(e.RowHandle)];

				if ( handledRow["Privilege"].ToString().Equals(DoeUtils.AllIdentifier) )
				{
					foreach ( FastRow fastRow in objectGrantsReceivedTable.Rows )
					{
						fastRow[e.Column.FieldName] = handledRow[e.Column.FieldName];

						if ( e.Column == gridColumnObjectGrantsReceivedGrantable && bool.Parse(fastRow["Grantable"].ToString()) )
						{
							fastRow["Granted"] = "true";
						}

						if ( e.Column == gridColumnObjectGrantsReceivedGranted && !bool.Parse(fastRow["Granted"].ToString()) )
						{
							fastRow["Grantable"] = "false";
						}
					}
				}
				else
				{
					if ( e.Column == gridColumnObjectGrantsReceivedGrantable && bool.Parse(handledRow["Grantable"].ToString()) )
					{
						handledRow["Granted"] = "true";
					}

					if ( e.Column == gridColumnObjectGrantsReceivedGranted && !bool.Parse(handledRow["Granted"].ToString()) )
					{
						handledRow["Grantable"] = "false";
					}
				}
			}
		}

		private void gridViewObjectGrantsMade_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// Same rules as the received-grants grid, applied to grants made.
			if ( e.Column == gridColumnObjectGrantsMadeGrantable || e.Column == gridColumnObjectGrantsMadeGranted )
			{
				FastRow handledRow = objectGrantsMadeTable.Rows[gridViewObjectGrantsMade.GetDataSourceRowIndex(e.RowHandle)];

				if ( handledRow["Privilege"].ToString().Equals(DoeUtils.AllIdentifier) )
				{
					foreach ( FastRow fastRow in objectGrantsMadeTable.Rows )
					{
						fastRow[e.Column.FieldName] = handledRow[e.Column.FieldName];

						if ( e.Column == gridColumnObjectGrantsMadeGrantable && bool.Parse(fastRow["Grantable"].ToString()) )
						{
							fastRow["Granted"] = "true";
						}

						if ( e.Column == gridColumnObjectGrantsMadeGranted && !bool.Parse(fastRow["Granted"].ToString()) )
						{
							fastRow["Grantable"] = "false";
						}
					}
				}
				else
				{
					if ( e.Column == gridColumnObjectGrantsMadeGrantable && bool.Parse(handledRow["Grantable"].ToString()) )
					{
						handledRow["Granted"] = "true";
					}

					if ( e.Column == gridColumnObjectGrantsMadeGranted && !bool.Parse(handledRow["Granted"].ToString()) )
					{
						handledRow["Grantable"] = "false";
					}
				}
			}
		}

		private void gridViewUserTablespaceQuota_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// Checking Unlimited clears Quota and Units to DBNull. Entering a non-empty Quota or
			// Units sets Unlimited to "false"; for example, typing 100 into a row marked unlimited
			// turns it limited.
			if ( e.Column != gridColumnUserTablespaceQuotaName )
			{
				FastRow handledRow = userTablespaceQuotaTable.Rows[gridViewUserTablespaceQuota.GetDataSourceRowIndex(e.RowHandle)];

				if ( handledRow["Name"].ToString().Equals(DoeUtils.AllIdentifier) )
				{
					foreach ( FastRow fastRow in userTablespaceQuotaTable.Rows )
					{
						// Copying from the select-all row also spreads DBNull, so clearing its
						// quota clears every row's quota.
						fastRow[e.Column.FieldName] = handledRow[e.Column.FieldName];

						if ( e.Column == gridColumnUserTablespaceQuotaUnlimited && bool.Parse(fastRow["Unlimited"].ToString()) )
						{
							fastRow["Quota"] = DBNull.Value;
							fastRow["Units"] = DBNull.Value;
						}

						if ( e.Column == gridColumnUserTablespaceQuotaQuota && !string.IsNullOrEmpty(fastRow["Quota"].ToString()) )
						{
							fastRow["Unlimited"] = "false";
						}

						if ( e.Column == gridColumnUserTablespaceQuotaUnits && !string.IsNullOrEmpty(fastRow["Units"].ToString()) )
						{
							fastRow["Unlimited"] = "false";
						}
					}
				}
				else
				{
					if ( e.Column == gridColumnUserTablespaceQuotaUnlimited && bool.Parse(handledRow["Unlimited"].ToString()) )
					{
						handledRow["Quota"] = DBNull.Value;
						handledRow["Units"] = DBNull.Value;
					}

					if ( e.Column == gridColumnUserTablespaceQuotaQuota && handledRow["Quota"] != null && !string.IsNullOrEmpty(handledRow["Quota"].ToString()) )
					{
						handledRow["Unlimited"] = "false";
					}

					if ( e.Column == gridColumnUserTablespaceQuotaUnits && !string.IsNullOrEmpty(handledRow["Units"].ToString()) )
					{
						handledRow["Unlimited"] = "false";
					}
				}
			}
		}

		private void gridViewUserResourceGroups_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// Unchecking Switch clears Grantable and Initial, and checking either of those forces
			// Switch to "true".
			if ( e.Column != gridColumnUserResourceGroupsName )
			{
				FastRow handledRow = userResourceGroupsTable.Rows[gridViewUserResourceGroups.GetDataSourceRowIndex(e.RowHandle)];

				if ( handledRow["Name"].ToString().Equals(DoeUtils.AllIdentifier) )
				{
					foreach ( FastRow fastRow in userResourceGroupsTable.Rows )
					{
						fastRow[e.Column.FieldName] = handledRow[e.Column.FieldName];

						if ( e.Column == gridColumnUserResourceGroupsSwitch && !bool.Parse(fastRow["Switch"].ToString()) )
						{
							fastRow["Grantable"] = "false";
							fastRow["Initial"] = "false";
						}

						if ( e.Column == gridColumnUserResourceGroupsGrantable && bool.Parse(fastRow["Grantable"].ToString()) )
						{
							fastRow["Switch"] = "true";
						}

						if ( e.Column == gridColumnUserResourceGroupsInitial && bool.Parse(fastRow["Initial"].ToString()) )
						{
							fastRow["Switch"] = "true";
						}
					}
				}
				else
				{
					if ( e.Column == gridColumnUserResourceGroupsSwitch && !bool.Parse(handledRow["Switch"].ToString()) )
					{
						handledRow["Grantable"] = "false";
						handledRow["Initial"] = "false";
					}

					if ( e.Column == gridColumnUserResourceGroupsGrantable && bool.Parse(handledRow["Grantable"].ToString()) )
					{
						handledRow["Switch"] = "true";
					}

					if ( e.Column == gridColumnUserResourceGroupsInitial && bool.Parse(handledRow["Initial"].ToString()) )
					{
						handledRow["Switch"] = "true";
					}
				}
			}
		}
		#endregion

		#region Events For Cell Change Style

		private void gridViewRoles_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			// The name column is never marked, since it cannot be edited.
			if ( e.Column != gridColumnName )
			{
				CustomDrawCell(rolesTable, originalRolesTable, e);
			}
		}

		private void gridViewSysPrivs_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if ( e.Column != gridColumnSysPrivsName )
			{
				CustomDrawCell(systemPrivsTable, originalSystemPrivsTable, e);
			}
		}

		private void gridViewObjectGrantsReceived_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			// In both grants grids, only the two editable flag columns are compared and marked.
			if ( e.Column == gridColumnObjectGrantsReceivedGrantable || e.Column == gridColumnObjectGrantsReceivedGranted )
			{
				CustomDrawCell(objectGrantsReceivedTable, originalObjectGrantsReceivedTable, e);
			}
		}

		private void gridViewObjectGrantsMade_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if ( e.Column == gridColumnObjectGrantsMadeGrantable || e.Column == gridColumnObjectGrantsMadeGranted )
			{
				CustomDrawCell(objectGrantsMadeTable, originalObjectGrantsMadeTable, e);
			}
		}

		private void gridViewUserTablespaceQuota_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if ( e.Column != gridColumnUserTablespaceQuotaName )
			{
				CustomDrawCell(userTablespaceQuotaTable, originalUserTablespaceQuotaTable, e);
			}
		}

		private void gridViewUserResourceGroups_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if ( e.Column != gridColumnUserResourceGroupsName )
			{
				CustomDrawCell(userResourceGroupsTable, originalUserResourceGroupsTable, e);
			}
		}
		#endregion

		#endregion

		#region Fields

		/// <summary>
		/// Base location for the child lists; the schema-less form in create mode, otherwise the
		/// form's Trl location.
		/// </summary>
		private string trlLocation;
		/// <summary>
		/// Working properties shown in the property grid and passed to both script engines.
		/// </summary>
		private UserGeneralProperties userGeneralProperties;
		/// <summary>
		/// Snapshot cloned at load in non-create modes; null in create mode.
		/// </summary>
		private UserGeneralProperties originalUserGeneralProperties;
		/// <summary>
		/// Set from the loaded user's password verification flag; it also drives the old-password
		/// panel.
		/// </summary>
		private bool oldPasswordNeeded;

		// tables in memory : we get a quick access and easy manipulation of resultsets 
		private FastTable rolesTable;
		/// <summary>
		/// Each original is copied from its working table right after building and stays unchanged,
		/// serving as the comparison base for altered-cell marks and for the alter script.
		/// </summary>
		private FastTable originalRolesTable;
		private FastTable systemPrivsTable;
		private FastTable originalSystemPrivsTable;
		private FastTable objectGrantsReceivedTable;
		private FastTable originalObjectGrantsReceivedTable;
		private FastTable objectGrantsMadeTable;
		private FastTable originalObjectGrantsMadeTable;
		private FastTable userTablespaceQuotaTable;
		private FastTable originalUserTablespaceQuotaTable;
		private FastTable userResourceGroupsTable;
		private FastTable originalUserResourceGroupsTable;

		/// <summary>
		/// The views are kept in fields but are read only while BuildRolesTable runs.
		/// </summary>
		private FastView dataViewAllRoles;
		private FastView dataViewUserRoles;

		#endregion

		#region Generated Code

		private System.ComponentModel.IContainer components = null;

		private Quest.Toad.Doe.Base.DoePageControl doePageControlGeneral;
		private System.Windows.Forms.Panel panelTop;
		private DevExpress.XtraEditors.TextEdit textEditUserCreationDate;
		private DevExpress.XtraEditors.TextEdit textEditUserName;
		private Quest.Toad.Controls.ToadLabel toadLabelCreationDate;
		private Quest.Toad.Controls.ToadLabel toadLabelUserName;
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridGeneral;

		/// <summary>
		/// Despite its name, this panel holds the user-name and creation-date controls; the
		/// password boxes sit in their own sibling panels under panelTop.
		/// </summary>
		private System.Windows.Forms.Panel panelPasswords;
		private System.Windows.Forms.Panel panelNewPassword;
		private System.Windows.Forms.Panel panelOldPassword;
		private System.Windows.Forms.Panel panelVerifyPassword;
		private DevExpress.XtraEditors.TextEdit textEditVerifyPassword;
		private Quest.Toad.Controls.ToadLabel toadLabelVerifyPassword;
		private DevExpress.XtraEditors.TextEdit textEditNewPassword;
		private Quest.Toad.Controls.ToadLabel toadLabelNewPassword;
		private DevExpress.XtraEditors.TextEdit textEditOldPassword;
		private Quest.Toad.Controls.ToadLabel toadLabelOldPassword;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlRoles;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlSystemPrivileges;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlObjectGrants;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlQuotas;
		private DevExpress.XtraGrid.GridControl gridControlRoles;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewRoles;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnGranted;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnAdmin;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDefault;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditRoles;
		private DevExpress.XtraGrid.GridControl gridControlSysPrivs;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewSysPrivs;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSysPrivsName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSysPrivsGranted;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditSysPrivs;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSysPrivsAdmin;
		private DevExpress.XtraGrid.GridControl gridControlObjectGrantsReceived;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewObjectGrantsReceived;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsReceivedPrivilege;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsReceivedGrantor;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditObjectGrantsReceived;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsReceivedOwner;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsReceivedObjectName;
		private DevExpress.XtraTab.XtraTabControl xtraTabControlObjectGrants;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageGrantsReceived;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageGrantsMade;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsReceivedObjectType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsReceivedGranted;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsReceivedGrantable;
		private DevExpress.XtraGrid.GridControl gridControlObjectGrantsMade;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewObjectGrantsMade;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsMadePrivilege;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsMadeGrantee;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsMadeOwner;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsMadeObjectName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsMadeObjectType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsMadeGrantable;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditObjectGrantsMade;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnObjectGrantsMadeGranted;
		private DevExpress.XtraGrid.GridControl gridControlUserTablespaceQuota;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewUserTablespaceQuota;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserTablespaceQuotaName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserTablespaceQuotaUnlimited;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditUserTablespaceQuotaUnlimited;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserTablespaceQuotaQuota;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserTablespaceQuotaUnits;
		/// <summary>
		/// A RepositoryItemTextEdit with numeric edit format and a resource-supplied mask, used for
		/// the Quota column.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemCalcEditUserTablespaceQuota;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxUserTablespaceQuotaUnits;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlResourceGroups;
		private DevExpress.XtraGrid.GridControl gridControlUserResourceGroups;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewUserResourceGroups;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserResourceGroupsName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserResourceGroupsSwitch;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditUserResourceGroups;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserResourceGroupsGrantable;
		private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserResourceGroupsInitial;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;

		/// <summary>
		/// Designer layout. The roles check editor writes plain bools, while the other check
		/// editors write the strings "true" and "false", matching how each table stores its flags.
		/// The six pages are registered in the order General, Roles, System Privileges, Object
		/// Grants, Quotas, Resource Groups, and the Load and Shown handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditForm));
			doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			livePropertyGridGeneral = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			panelTop = new System.Windows.Forms.Panel();
			panelVerifyPassword = new System.Windows.Forms.Panel();
			textEditVerifyPassword = new DevExpress.XtraEditors.TextEdit();
			toadLabelVerifyPassword = new Quest.Toad.Controls.ToadLabel();
			panelNewPassword = new System.Windows.Forms.Panel();
			textEditNewPassword = new DevExpress.XtraEditors.TextEdit();
			toadLabelNewPassword = new Quest.Toad.Controls.ToadLabel();
			panelOldPassword = new System.Windows.Forms.Panel();
			textEditOldPassword = new DevExpress.XtraEditors.TextEdit();
			toadLabelOldPassword = new Quest.Toad.Controls.ToadLabel();
			panelPasswords = new System.Windows.Forms.Panel();
			textEditUserName = new DevExpress.XtraEditors.TextEdit();
			toadLabelUserName = new Quest.Toad.Controls.ToadLabel();
			textEditUserCreationDate = new DevExpress.XtraEditors.TextEdit();
			toadLabelCreationDate = new Quest.Toad.Controls.ToadLabel();
			errorProvider = new System.Windows.Forms.ErrorProvider(components);
			doePageControlRoles = new Quest.Toad.Doe.Base.DoePageControl();
			gridControlRoles = new DevExpress.XtraGrid.GridControl();
			gridViewRoles = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnGranted = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCheckEditRoles = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			gridColumnAdmin = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnDefault = new DevExpress.XtraGrid.Columns.GridColumn();
			doePageControlSystemPrivileges = new Quest.Toad.Doe.Base.DoePageControl();
			gridControlSysPrivs = new DevExpress.XtraGrid.GridControl();
			gridViewSysPrivs = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnSysPrivsName = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnSysPrivsGranted = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCheckEditSysPrivs = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			gridColumnSysPrivsAdmin = new DevExpress.XtraGrid.Columns.GridColumn();
			doePageControlObjectGrants = new Quest.Toad.Doe.Base.DoePageControl();
			xtraTabControlObjectGrants = new DevExpress.XtraTab.XtraTabControl();
			xtraTabPageGrantsReceived = new DevExpress.XtraTab.XtraTabPage();
			gridControlObjectGrantsReceived = new DevExpress.XtraGrid.GridControl();
			gridViewObjectGrantsReceived = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnObjectGrantsReceivedPrivilege = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsReceivedGrantor = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsReceivedOwner = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsReceivedObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsReceivedObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsReceivedGranted = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCheckEditObjectGrantsReceived = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			gridColumnObjectGrantsReceivedGrantable = new DevExpress.XtraGrid.Columns.GridColumn();
			xtraTabPageGrantsMade = new DevExpress.XtraTab.XtraTabPage();
			gridControlObjectGrantsMade = new DevExpress.XtraGrid.GridControl();
			gridViewObjectGrantsMade = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnObjectGrantsMadePrivilege = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsMadeGrantee = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsMadeOwner = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsMadeObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsMadeObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnObjectGrantsMadeGrantable = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCheckEditObjectGrantsMade = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			gridColumnObjectGrantsMadeGranted = new DevExpress.XtraGrid.Columns.GridColumn();
			doePageControlQuotas = new Quest.Toad.Doe.Base.DoePageControl();
			gridControlUserTablespaceQuota = new DevExpress.XtraGrid.GridControl();
			gridViewUserTablespaceQuota = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnUserTablespaceQuotaName = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnUserTablespaceQuotaUnlimited = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCheckEditUserTablespaceQuotaUnlimited = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			gridColumnUserTablespaceQuotaQuota = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCalcEditUserTablespaceQuota = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			gridColumnUserTablespaceQuotaUnits = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemComboBoxUserTablespaceQuotaUnits = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			doePageControlResourceGroups = new Quest.Toad.Doe.Base.DoePageControl();
			gridControlUserResourceGroups = new DevExpress.XtraGrid.GridControl();
			gridViewUserResourceGroups = new DevExpress.XtraGrid.Views.Grid.GridView();
			gridColumnUserResourceGroupsName = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnUserResourceGroupsSwitch = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCheckEditUserResourceGroups = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			gridColumnUserResourceGroupsGrantable = new DevExpress.XtraGrid.Columns.GridColumn();
			gridColumnUserResourceGroupsInitial = new DevExpress.XtraGrid.Columns.GridColumn();
			repositoryItemCalcEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
			repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			doePageControlGeneral.SuspendLayout();
			panelTop.SuspendLayout();
			panelVerifyPassword.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)textEditVerifyPassword.Properties).BeginInit();
			panelNewPassword.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)textEditNewPassword.Properties).BeginInit();
			panelOldPassword.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)textEditOldPassword.Properties).BeginInit();
			panelPasswords.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)textEditUserName.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)textEditUserCreationDate.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
			doePageControlRoles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlRoles).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewRoles).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditRoles).BeginInit();
			doePageControlSystemPrivileges.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlSysPrivs).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewSysPrivs).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditSysPrivs).BeginInit();
			doePageControlObjectGrants.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)xtraTabControlObjectGrants).BeginInit();
			xtraTabControlObjectGrants.SuspendLayout();
			xtraTabPageGrantsReceived.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlObjectGrantsReceived).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewObjectGrantsReceived).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditObjectGrantsReceived).BeginInit();
			xtraTabPageGrantsMade.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlObjectGrantsMade).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewObjectGrantsMade).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditObjectGrantsMade).BeginInit();
			doePageControlQuotas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlUserTablespaceQuota).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewUserTablespaceQuota).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditUserTablespaceQuotaUnlimited).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCalcEditUserTablespaceQuota).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxUserTablespaceQuotaUnits).BeginInit();
			doePageControlResourceGroups.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridControlUserResourceGroups).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewUserResourceGroups).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditUserResourceGroups).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCalcEdit1).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			SuspendLayout();
			// 
			// doePageControlGeneral
			// 
			doePageControlGeneral.Controls.Add(livePropertyGridGeneral);
			doePageControlGeneral.Controls.Add(panelTop);
			doePageControlGeneral.Description = null;
			helpTopicProvider.SetHelpFile(doePageControlGeneral, "");
			helpTopicProvider.SetHelpTopic(doePageControlGeneral, "");
			doePageControlGeneral.ImageIndex = 44;
			resources.ApplyResources(doePageControlGeneral, "doePageControlGeneral");
			doePageControlGeneral.Name = "doePageControlGeneral";
			doePageControlGeneral.ShowLabel = false;
			doePageControlGeneral.ShowPage = true;
			toolTip.SetSuperTip(doePageControlGeneral, null);
			// 
			// livePropertyGridGeneral
			// 
			resources.ApplyResources(livePropertyGridGeneral, "livePropertyGridGeneral");
			helpTopicProvider.SetHelpFile(livePropertyGridGeneral, "");
			helpTopicProvider.SetHelpTopic(livePropertyGridGeneral, "");
			livePropertyGridGeneral.Name = "livePropertyGridGeneral";
			livePropertyGridGeneral.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			toolTip.SetSuperTip(livePropertyGridGeneral, null);
			// 
			// panelTop
			// 
			resources.ApplyResources(panelTop, "panelTop");
			panelTop.Controls.Add(panelVerifyPassword);
			panelTop.Controls.Add(panelNewPassword);
			panelTop.Controls.Add(panelOldPassword);
			panelTop.Controls.Add(panelPasswords);
			helpTopicProvider.SetHelpFile(panelTop, "");
			helpTopicProvider.SetHelpTopic(panelTop, "");
			panelTop.Name = "panelTop";
			toolTip.SetSuperTip(panelTop, null);
			panelTop.TabStop = true;
			// 
			// panelVerifyPassword
			// 
			panelVerifyPassword.Controls.Add(textEditVerifyPassword);
			panelVerifyPassword.Controls.Add(toadLabelVerifyPassword);
			resources.ApplyResources(panelVerifyPassword, "panelVerifyPassword");
			helpTopicProvider.SetHelpFile(panelVerifyPassword, "");
			helpTopicProvider.SetHelpTopic(panelVerifyPassword, "");
			panelVerifyPassword.Name = "panelVerifyPassword";
			toolTip.SetSuperTip(panelVerifyPassword, null);
			panelVerifyPassword.TabStop = true;
			// 
			// textEditVerifyPassword
			// 
			resources.ApplyResources(textEditVerifyPassword, "textEditVerifyPassword");
			helpTopicProvider.SetHelpFile(textEditVerifyPassword, "");
			helpTopicProvider.SetHelpTopic(textEditVerifyPassword, "");
			textEditVerifyPassword.Name = "textEditVerifyPassword";
			textEditVerifyPassword.EditValueChanged += textEditVerifyPassword_EditValueChanged;
			// 
			// toadLabelVerifyPassword
			// 
			resources.ApplyResources(toadLabelVerifyPassword, "toadLabelVerifyPassword");
			helpTopicProvider.SetHelpFile(toadLabelVerifyPassword, "");
			helpTopicProvider.SetHelpTopic(toadLabelVerifyPassword, "");
			toadLabelVerifyPassword.Name = "toadLabelVerifyPassword";
			toolTip.SetSuperTip(toadLabelVerifyPassword, null);
			toadLabelVerifyPassword.TabStop = true;
			// 
			// panelNewPassword
			// 
			panelNewPassword.Controls.Add(textEditNewPassword);
			panelNewPassword.Controls.Add(toadLabelNewPassword);
			resources.ApplyResources(panelNewPassword, "panelNewPassword");
			helpTopicProvider.SetHelpFile(panelNewPassword, "");
			helpTopicProvider.SetHelpTopic(panelNewPassword, "");
			panelNewPassword.Name = "panelNewPassword";
			toolTip.SetSuperTip(panelNewPassword, null);
			panelNewPassword.TabStop = true;
			// 
			// textEditNewPassword
			// 
			resources.ApplyResources(textEditNewPassword, "textEditNewPassword");
			helpTopicProvider.SetHelpFile(textEditNewPassword, "");
			helpTopicProvider.SetHelpTopic(textEditNewPassword, "");
			textEditNewPassword.Name = "textEditNewPassword";
			textEditNewPassword.EditValueChanged += textEditNewPassword_EditValueChanged;
			// 
			// toadLabelNewPassword
			// 
			resources.ApplyResources(toadLabelNewPassword, "toadLabelNewPassword");
			helpTopicProvider.SetHelpFile(toadLabelNewPassword, "");
			helpTopicProvider.SetHelpTopic(toadLabelNewPassword, "");
			toadLabelNewPassword.Name = "toadLabelNewPassword";
			toolTip.SetSuperTip(toadLabelNewPassword, null);
			toadLabelNewPassword.TabStop = true;
			// 
			// panelOldPassword
			// 
			panelOldPassword.Controls.Add(textEditOldPassword);
			panelOldPassword.Controls.Add(toadLabelOldPassword);
			resources.ApplyResources(panelOldPassword, "panelOldPassword");
			helpTopicProvider.SetHelpFile(panelOldPassword, "");
			helpTopicProvider.SetHelpTopic(panelOldPassword, "");
			panelOldPassword.Name = "panelOldPassword";
			toolTip.SetSuperTip(panelOldPassword, null);
			panelOldPassword.TabStop = true;
			// 
			// textEditOldPassword
			// 
			resources.ApplyResources(textEditOldPassword, "textEditOldPassword");
			helpTopicProvider.SetHelpFile(textEditOldPassword, "");
			helpTopicProvider.SetHelpTopic(textEditOldPassword, "");
			textEditOldPassword.Name = "textEditOldPassword";
			textEditOldPassword.EditValueChanged += textEditOldPassword_EditValueChanged;
			// 
			// toadLabelOldPassword
			// 
			resources.ApplyResources(toadLabelOldPassword, "toadLabelOldPassword");
			helpTopicProvider.SetHelpFile(toadLabelOldPassword, "");
			helpTopicProvider.SetHelpTopic(toadLabelOldPassword, "");
			toadLabelOldPassword.Name = "toadLabelOldPassword";
			toolTip.SetSuperTip(toadLabelOldPassword, null);
			toadLabelOldPassword.TabStop = true;
			// 
			// panelPasswords
			// 
			resources.ApplyResources(panelPasswords, "panelPasswords");
			panelPasswords.Controls.Add(textEditUserName);
			panelPasswords.Controls.Add(toadLabelUserName);
			panelPasswords.Controls.Add(textEditUserCreationDate);
			panelPasswords.Controls.Add(toadLabelCreationDate);
			helpTopicProvider.SetHelpFile(panelPasswords, "");
			helpTopicProvider.SetHelpTopic(panelPasswords, "");
			panelPasswords.Name = "panelPasswords";
			toolTip.SetSuperTip(panelPasswords, null);
			panelPasswords.TabStop = true;
			// 
			// textEditUserName
			// 
			resources.ApplyResources(textEditUserName, "textEditUserName");
			helpTopicProvider.SetHelpFile(textEditUserName, "");
			helpTopicProvider.SetHelpTopic(textEditUserName, "");
			textEditUserName.Name = "textEditUserName";
			textEditUserName.EditValueChanged += textEditUserName_EditValueChanged;
			// 
			// toadLabelUserName
			// 
			resources.ApplyResources(toadLabelUserName, "toadLabelUserName");
			helpTopicProvider.SetHelpFile(toadLabelUserName, "");
			helpTopicProvider.SetHelpTopic(toadLabelUserName, "");
			toadLabelUserName.Name = "toadLabelUserName";
			toolTip.SetSuperTip(toadLabelUserName, null);
			toadLabelUserName.TabStop = true;
			// 
			// textEditUserCreationDate
			// 
			resources.ApplyResources(textEditUserCreationDate, "textEditUserCreationDate");
			helpTopicProvider.SetHelpFile(textEditUserCreationDate, "");
			helpTopicProvider.SetHelpTopic(textEditUserCreationDate, "");
			textEditUserCreationDate.Name = "textEditUserCreationDate";
			textEditUserCreationDate.TabStop = false;
			// 
			// toadLabelCreationDate
			// 
			resources.ApplyResources(toadLabelCreationDate, "toadLabelCreationDate");
			helpTopicProvider.SetHelpFile(toadLabelCreationDate, "");
			helpTopicProvider.SetHelpTopic(toadLabelCreationDate, "");
			toadLabelCreationDate.Name = "toadLabelCreationDate";
			toolTip.SetSuperTip(toadLabelCreationDate, null);
			toadLabelCreationDate.TabStop = true;
			// 
			// errorProvider
			// 
			errorProvider.ContainerControl = this;
			// 
			// doePageControlRoles
			// 
			doePageControlRoles.Controls.Add(gridControlRoles);
			doePageControlRoles.Description = null;
			helpTopicProvider.SetHelpFile(doePageControlRoles, "");
			helpTopicProvider.SetHelpTopic(doePageControlRoles, "");
			doePageControlRoles.ImageIndex = 44;
			resources.ApplyResources(doePageControlRoles, "doePageControlRoles");
			doePageControlRoles.Name = "doePageControlRoles";
			doePageControlRoles.ShowLabel = false;
			doePageControlRoles.ShowPage = true;
			toolTip.SetSuperTip(doePageControlRoles, null);
			// 
			// gridControlRoles
			// 
			resources.ApplyResources(gridControlRoles, "gridControlRoles");
			gridControlRoles.EmbeddedNavigator.Name = "";
			helpTopicProvider.SetHelpFile(gridControlRoles, "");
			helpTopicProvider.SetHelpTopic(gridControlRoles, "");
			gridControlRoles.MainView = gridViewRoles;
			gridControlRoles.Name = "gridControlRoles";
			gridControlRoles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEditRoles });
			gridControlRoles.TabStop = false;
			gridControlRoles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewRoles });
			// 
			// gridViewRoles
			// 
			gridViewRoles.ActiveFilterEnabled = false;
			gridViewRoles.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			gridViewRoles.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.White;
			gridViewRoles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnName, gridColumnGranted, gridColumnAdmin, gridColumnDefault });
			gridViewRoles.GridControl = gridControlRoles;
			gridViewRoles.Name = "gridViewRoles";
			gridViewRoles.OptionsView.ShowGroupPanel = false;
			gridViewRoles.CellValueChanged += gridViewRoles_CellValueChanged;
			gridViewRoles.CustomDrawCell += gridViewRoles_CustomDrawCell;
			// 
			// gridColumnName
			// 
			resources.ApplyResources(gridColumnName, "gridColumnName");
			gridColumnName.FieldName = "Name";
			gridColumnName.Name = "gridColumnName";
			gridColumnName.OptionsColumn.AllowEdit = false;
			gridColumnName.OptionsColumn.AllowMove = false;
			gridColumnName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			gridColumnName.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnGranted
			// 
			resources.ApplyResources(gridColumnGranted, "gridColumnGranted");
			gridColumnGranted.ColumnEdit = repositoryItemCheckEditRoles;
			gridColumnGranted.FieldName = "Granted";
			gridColumnGranted.Name = "gridColumnGranted";
			// 
			// repositoryItemCheckEditRoles
			// 
			repositoryItemCheckEditRoles.Appearance.BackColor = System.Drawing.Color.White;
			repositoryItemCheckEditRoles.Appearance.BackColor2 = System.Drawing.Color.White;
			repositoryItemCheckEditRoles.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(repositoryItemCheckEditRoles, "repositoryItemCheckEditRoles");
			repositoryItemCheckEditRoles.Name = "repositoryItemCheckEditRoles";
			repositoryItemCheckEditRoles.CheckedChanged += repositoryItemCheckEdit_CheckedChanged;
			// 
			// gridColumnAdmin
			// 
			resources.ApplyResources(gridColumnAdmin, "gridColumnAdmin");
			gridColumnAdmin.ColumnEdit = repositoryItemCheckEditRoles;
			gridColumnAdmin.FieldName = "Admin";
			gridColumnAdmin.Name = "gridColumnAdmin";
			// 
			// gridColumnDefault
			// 
			resources.ApplyResources(gridColumnDefault, "gridColumnDefault");
			gridColumnDefault.ColumnEdit = repositoryItemCheckEditRoles;
			gridColumnDefault.FieldName = "Default";
			gridColumnDefault.Name = "gridColumnDefault";
			// 
			// doePageControlSystemPrivileges
			// 
			doePageControlSystemPrivileges.Controls.Add(gridControlSysPrivs);
			doePageControlSystemPrivileges.Description = null;
			helpTopicProvider.SetHelpFile(doePageControlSystemPrivileges, "");
			helpTopicProvider.SetHelpTopic(doePageControlSystemPrivileges, "");
			doePageControlSystemPrivileges.ImageIndex = 44;
			resources.ApplyResources(doePageControlSystemPrivileges, "doePageControlSystemPrivileges");
			doePageControlSystemPrivileges.Name = "doePageControlSystemPrivileges";
			doePageControlSystemPrivileges.ShowLabel = false;
			doePageControlSystemPrivileges.ShowPage = true;
			toolTip.SetSuperTip(doePageControlSystemPrivileges, null);
			// 
			// gridControlSysPrivs
			// 
			resources.ApplyResources(gridControlSysPrivs, "gridControlSysPrivs");
			gridControlSysPrivs.EmbeddedNavigator.Name = "";
			helpTopicProvider.SetHelpFile(gridControlSysPrivs, "");
			helpTopicProvider.SetHelpTopic(gridControlSysPrivs, "");
			gridControlSysPrivs.MainView = gridViewSysPrivs;
			gridControlSysPrivs.Name = "gridControlSysPrivs";
			gridControlSysPrivs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEditSysPrivs });
			gridControlSysPrivs.TabStop = false;
			gridControlSysPrivs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewSysPrivs });
			// 
			// gridViewSysPrivs
			// 
			gridViewSysPrivs.ActiveFilterEnabled = false;
			gridViewSysPrivs.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			gridViewSysPrivs.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.White;
			gridViewSysPrivs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnSysPrivsName, gridColumnSysPrivsGranted, gridColumnSysPrivsAdmin });
			gridViewSysPrivs.GridControl = gridControlSysPrivs;
			gridViewSysPrivs.Name = "gridViewSysPrivs";
			gridViewSysPrivs.OptionsView.ShowGroupPanel = false;
			gridViewSysPrivs.CellValueChanged += gridViewSysPrivs_CellValueChanged;
			gridViewSysPrivs.CustomDrawCell += gridViewSysPrivs_CustomDrawCell;
			// 
			// gridColumnSysPrivsName
			// 
			resources.ApplyResources(gridColumnSysPrivsName, "gridColumnSysPrivsName");
			gridColumnSysPrivsName.FieldName = "Name";
			gridColumnSysPrivsName.Name = "gridColumnSysPrivsName";
			gridColumnSysPrivsName.OptionsColumn.AllowEdit = false;
			gridColumnSysPrivsName.OptionsColumn.AllowMove = false;
			gridColumnSysPrivsName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			gridColumnSysPrivsName.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnSysPrivsGranted
			// 
			resources.ApplyResources(gridColumnSysPrivsGranted, "gridColumnSysPrivsGranted");
			gridColumnSysPrivsGranted.ColumnEdit = repositoryItemCheckEditSysPrivs;
			gridColumnSysPrivsGranted.FieldName = "Granted";
			gridColumnSysPrivsGranted.Name = "gridColumnSysPrivsGranted";
			// 
			// repositoryItemCheckEditSysPrivs
			// 
			repositoryItemCheckEditSysPrivs.Appearance.BackColor = System.Drawing.Color.White;
			repositoryItemCheckEditSysPrivs.Appearance.BackColor2 = System.Drawing.Color.White;
			repositoryItemCheckEditSysPrivs.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(repositoryItemCheckEditSysPrivs, "repositoryItemCheckEditSysPrivs");
			repositoryItemCheckEditSysPrivs.Name = "repositoryItemCheckEditSysPrivs";
			repositoryItemCheckEditSysPrivs.ValueChecked = "true";
			repositoryItemCheckEditSysPrivs.ValueUnchecked = "false";
			repositoryItemCheckEditSysPrivs.CheckedChanged += repositoryItemCheckEditSysPrivs_CheckedChanged;
			// 
			// gridColumnSysPrivsAdmin
			// 
			resources.ApplyResources(gridColumnSysPrivsAdmin, "gridColumnSysPrivsAdmin");
			gridColumnSysPrivsAdmin.ColumnEdit = repositoryItemCheckEditSysPrivs;
			gridColumnSysPrivsAdmin.FieldName = "Admin";
			gridColumnSysPrivsAdmin.Name = "gridColumnSysPrivsAdmin";
			// 
			// doePageControlObjectGrants
			// 
			doePageControlObjectGrants.Controls.Add(xtraTabControlObjectGrants);
			doePageControlObjectGrants.Description = null;
			helpTopicProvider.SetHelpFile(doePageControlObjectGrants, "");
			helpTopicProvider.SetHelpTopic(doePageControlObjectGrants, "");
			doePageControlObjectGrants.ImageIndex = 44;
			resources.ApplyResources(doePageControlObjectGrants, "doePageControlObjectGrants");
			doePageControlObjectGrants.Name = "doePageControlObjectGrants";
			doePageControlObjectGrants.ShowLabel = false;
			doePageControlObjectGrants.ShowPage = true;
			toolTip.SetSuperTip(doePageControlObjectGrants, null);
			// 
			// xtraTabControlObjectGrants
			// 
			resources.ApplyResources(xtraTabControlObjectGrants, "xtraTabControlObjectGrants");
			helpTopicProvider.SetHelpFile(xtraTabControlObjectGrants, "");
			helpTopicProvider.SetHelpTopic(xtraTabControlObjectGrants, "");
			xtraTabControlObjectGrants.Name = "xtraTabControlObjectGrants";
			xtraTabControlObjectGrants.SelectedTabPage = xtraTabPageGrantsReceived;
			xtraTabControlObjectGrants.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPageGrantsReceived, xtraTabPageGrantsMade });
			xtraTabControlObjectGrants.TabStop = false;
			// 
			// xtraTabPageGrantsReceived
			// 
			xtraTabPageGrantsReceived.Controls.Add(gridControlObjectGrantsReceived);
			helpTopicProvider.SetHelpFile(xtraTabPageGrantsReceived, "");
			helpTopicProvider.SetHelpTopic(xtraTabPageGrantsReceived, "");
			xtraTabPageGrantsReceived.Name = "xtraTabPageGrantsReceived";
			resources.ApplyResources(xtraTabPageGrantsReceived, "xtraTabPageGrantsReceived");
			// 
			// gridControlObjectGrantsReceived
			// 
			resources.ApplyResources(gridControlObjectGrantsReceived, "gridControlObjectGrantsReceived");
			gridControlObjectGrantsReceived.EmbeddedNavigator.Name = "";
			helpTopicProvider.SetHelpFile(gridControlObjectGrantsReceived, "");
			helpTopicProvider.SetHelpTopic(gridControlObjectGrantsReceived, "");
			gridControlObjectGrantsReceived.MainView = gridViewObjectGrantsReceived;
			gridControlObjectGrantsReceived.Name = "gridControlObjectGrantsReceived";
			gridControlObjectGrantsReceived.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEditObjectGrantsReceived });
			gridControlObjectGrantsReceived.TabStop = false;
			gridControlObjectGrantsReceived.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewObjectGrantsReceived });
			// 
			// gridViewObjectGrantsReceived
			// 
			gridViewObjectGrantsReceived.ActiveFilterEnabled = false;
			gridViewObjectGrantsReceived.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			gridViewObjectGrantsReceived.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.White;
			gridViewObjectGrantsReceived.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnObjectGrantsReceivedPrivilege, gridColumnObjectGrantsReceivedGrantor, gridColumnObjectGrantsReceivedOwner, gridColumnObjectGrantsReceivedObjectName, gridColumnObjectGrantsReceivedObjectType, gridColumnObjectGrantsReceivedGranted, gridColumnObjectGrantsReceivedGrantable });
			gridViewObjectGrantsReceived.GridControl = gridControlObjectGrantsReceived;
			gridViewObjectGrantsReceived.Name = "gridViewObjectGrantsReceived";
			gridViewObjectGrantsReceived.OptionsView.ShowGroupPanel = false;
			gridViewObjectGrantsReceived.CellValueChanged += gridViewObjectGrantsReceived_CellValueChanged;
			gridViewObjectGrantsReceived.CustomDrawCell += gridViewObjectGrantsReceived_CustomDrawCell;
			// 
			// gridColumnObjectGrantsReceivedPrivilege
			// 
			resources.ApplyResources(gridColumnObjectGrantsReceivedPrivilege, "gridColumnObjectGrantsReceivedPrivilege");
			gridColumnObjectGrantsReceivedPrivilege.FieldName = "Privilege";
			gridColumnObjectGrantsReceivedPrivilege.Name = "gridColumnObjectGrantsReceivedPrivilege";
			gridColumnObjectGrantsReceivedPrivilege.OptionsColumn.AllowEdit = false;
			gridColumnObjectGrantsReceivedPrivilege.OptionsColumn.AllowMove = false;
			gridColumnObjectGrantsReceivedPrivilege.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			gridColumnObjectGrantsReceivedPrivilege.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnObjectGrantsReceivedGrantor
			// 
			resources.ApplyResources(gridColumnObjectGrantsReceivedGrantor, "gridColumnObjectGrantsReceivedGrantor");
			gridColumnObjectGrantsReceivedGrantor.FieldName = "Grantor";
			gridColumnObjectGrantsReceivedGrantor.Name = "gridColumnObjectGrantsReceivedGrantor";
			gridColumnObjectGrantsReceivedGrantor.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsReceivedOwner
			// 
			resources.ApplyResources(gridColumnObjectGrantsReceivedOwner, "gridColumnObjectGrantsReceivedOwner");
			gridColumnObjectGrantsReceivedOwner.FieldName = "Owner";
			gridColumnObjectGrantsReceivedOwner.Name = "gridColumnObjectGrantsReceivedOwner";
			gridColumnObjectGrantsReceivedOwner.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsReceivedObjectName
			// 
			resources.ApplyResources(gridColumnObjectGrantsReceivedObjectName, "gridColumnObjectGrantsReceivedObjectName");
			gridColumnObjectGrantsReceivedObjectName.FieldName = "ObjectName";
			gridColumnObjectGrantsReceivedObjectName.Name = "gridColumnObjectGrantsReceivedObjectName";
			gridColumnObjectGrantsReceivedObjectName.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsReceivedObjectType
			// 
			resources.ApplyResources(gridColumnObjectGrantsReceivedObjectType, "gridColumnObjectGrantsReceivedObjectType");
			gridColumnObjectGrantsReceivedObjectType.FieldName = "ObjectType";
			gridColumnObjectGrantsReceivedObjectType.Name = "gridColumnObjectGrantsReceivedObjectType";
			gridColumnObjectGrantsReceivedObjectType.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsReceivedGranted
			// 
			resources.ApplyResources(gridColumnObjectGrantsReceivedGranted, "gridColumnObjectGrantsReceivedGranted");
			gridColumnObjectGrantsReceivedGranted.ColumnEdit = repositoryItemCheckEditObjectGrantsReceived;
			gridColumnObjectGrantsReceivedGranted.FieldName = "Granted";
			gridColumnObjectGrantsReceivedGranted.Name = "gridColumnObjectGrantsReceivedGranted";
			// 
			// repositoryItemCheckEditObjectGrantsReceived
			// 
			repositoryItemCheckEditObjectGrantsReceived.Appearance.BackColor = System.Drawing.Color.White;
			repositoryItemCheckEditObjectGrantsReceived.Appearance.BackColor2 = System.Drawing.Color.White;
			repositoryItemCheckEditObjectGrantsReceived.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(repositoryItemCheckEditObjectGrantsReceived, "repositoryItemCheckEditObjectGrantsReceived");
			repositoryItemCheckEditObjectGrantsReceived.Name = "repositoryItemCheckEditObjectGrantsReceived";
			repositoryItemCheckEditObjectGrantsReceived.ValueChecked = "true";
			repositoryItemCheckEditObjectGrantsReceived.ValueUnchecked = "false";
			repositoryItemCheckEditObjectGrantsReceived.CheckedChanged += repositoryItemCheckEditObjectGrantsReceived_CheckedChanged;
			// 
			// gridColumnObjectGrantsReceivedGrantable
			// 
			resources.ApplyResources(gridColumnObjectGrantsReceivedGrantable, "gridColumnObjectGrantsReceivedGrantable");
			gridColumnObjectGrantsReceivedGrantable.ColumnEdit = repositoryItemCheckEditObjectGrantsReceived;
			gridColumnObjectGrantsReceivedGrantable.FieldName = "Grantable";
			gridColumnObjectGrantsReceivedGrantable.Name = "gridColumnObjectGrantsReceivedGrantable";
			// 
			// xtraTabPageGrantsMade
			// 
			xtraTabPageGrantsMade.Controls.Add(gridControlObjectGrantsMade);
			helpTopicProvider.SetHelpFile(xtraTabPageGrantsMade, "");
			helpTopicProvider.SetHelpTopic(xtraTabPageGrantsMade, "");
			xtraTabPageGrantsMade.Name = "xtraTabPageGrantsMade";
			resources.ApplyResources(xtraTabPageGrantsMade, "xtraTabPageGrantsMade");
			// 
			// gridControlObjectGrantsMade
			// 
			resources.ApplyResources(gridControlObjectGrantsMade, "gridControlObjectGrantsMade");
			gridControlObjectGrantsMade.EmbeddedNavigator.Name = "";
			helpTopicProvider.SetHelpFile(gridControlObjectGrantsMade, "");
			helpTopicProvider.SetHelpTopic(gridControlObjectGrantsMade, "");
			gridControlObjectGrantsMade.MainView = gridViewObjectGrantsMade;
			gridControlObjectGrantsMade.Name = "gridControlObjectGrantsMade";
			gridControlObjectGrantsMade.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEditObjectGrantsMade });
			gridControlObjectGrantsMade.TabStop = false;
			gridControlObjectGrantsMade.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewObjectGrantsMade });
			// 
			// gridViewObjectGrantsMade
			// 
			gridViewObjectGrantsMade.ActiveFilterEnabled = false;
			gridViewObjectGrantsMade.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			gridViewObjectGrantsMade.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.White;
			gridViewObjectGrantsMade.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnObjectGrantsMadePrivilege, gridColumnObjectGrantsMadeGrantee, gridColumnObjectGrantsMadeOwner, gridColumnObjectGrantsMadeObjectName, gridColumnObjectGrantsMadeObjectType, gridColumnObjectGrantsMadeGrantable, gridColumnObjectGrantsMadeGranted });
			gridViewObjectGrantsMade.GridControl = gridControlObjectGrantsMade;
			gridViewObjectGrantsMade.Name = "gridViewObjectGrantsMade";
			gridViewObjectGrantsMade.OptionsView.ShowGroupPanel = false;
			gridViewObjectGrantsMade.CellValueChanged += gridViewObjectGrantsMade_CellValueChanged;
			gridViewObjectGrantsMade.CustomDrawCell += gridViewObjectGrantsMade_CustomDrawCell;
			// 
			// gridColumnObjectGrantsMadePrivilege
			// 
			resources.ApplyResources(gridColumnObjectGrantsMadePrivilege, "gridColumnObjectGrantsMadePrivilege");
			gridColumnObjectGrantsMadePrivilege.FieldName = "Privilege";
			gridColumnObjectGrantsMadePrivilege.Name = "gridColumnObjectGrantsMadePrivilege";
			gridColumnObjectGrantsMadePrivilege.OptionsColumn.AllowEdit = false;
			gridColumnObjectGrantsMadePrivilege.OptionsColumn.AllowMove = false;
			gridColumnObjectGrantsMadePrivilege.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			gridColumnObjectGrantsMadePrivilege.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnObjectGrantsMadeGrantee
			// 
			resources.ApplyResources(gridColumnObjectGrantsMadeGrantee, "gridColumnObjectGrantsMadeGrantee");
			gridColumnObjectGrantsMadeGrantee.FieldName = "Grantee";
			gridColumnObjectGrantsMadeGrantee.Name = "gridColumnObjectGrantsMadeGrantee";
			gridColumnObjectGrantsMadeGrantee.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsMadeOwner
			// 
			resources.ApplyResources(gridColumnObjectGrantsMadeOwner, "gridColumnObjectGrantsMadeOwner");
			gridColumnObjectGrantsMadeOwner.FieldName = "Owner";
			gridColumnObjectGrantsMadeOwner.Name = "gridColumnObjectGrantsMadeOwner";
			gridColumnObjectGrantsMadeOwner.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsMadeObjectName
			// 
			resources.ApplyResources(gridColumnObjectGrantsMadeObjectName, "gridColumnObjectGrantsMadeObjectName");
			gridColumnObjectGrantsMadeObjectName.FieldName = "ObjectName";
			gridColumnObjectGrantsMadeObjectName.Name = "gridColumnObjectGrantsMadeObjectName";
			gridColumnObjectGrantsMadeObjectName.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsMadeObjectType
			// 
			resources.ApplyResources(gridColumnObjectGrantsMadeObjectType, "gridColumnObjectGrantsMadeObjectType");
			gridColumnObjectGrantsMadeObjectType.FieldName = "ObjectType";
			gridColumnObjectGrantsMadeObjectType.Name = "gridColumnObjectGrantsMadeObjectType";
			gridColumnObjectGrantsMadeObjectType.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnObjectGrantsMadeGrantable
			// 
			resources.ApplyResources(gridColumnObjectGrantsMadeGrantable, "gridColumnObjectGrantsMadeGrantable");
			gridColumnObjectGrantsMadeGrantable.ColumnEdit = repositoryItemCheckEditObjectGrantsMade;
			gridColumnObjectGrantsMadeGrantable.FieldName = "Grantable";
			gridColumnObjectGrantsMadeGrantable.Name = "gridColumnObjectGrantsMadeGrantable";
			// 
			// repositoryItemCheckEditObjectGrantsMade
			// 
			repositoryItemCheckEditObjectGrantsMade.Appearance.BackColor = System.Drawing.Color.White;
			repositoryItemCheckEditObjectGrantsMade.Appearance.BackColor2 = System.Drawing.Color.White;
			repositoryItemCheckEditObjectGrantsMade.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(repositoryItemCheckEditObjectGrantsMade, "repositoryItemCheckEditObjectGrantsMade");
			repositoryItemCheckEditObjectGrantsMade.Name = "repositoryItemCheckEditObjectGrantsMade";
			repositoryItemCheckEditObjectGrantsMade.ValueChecked = "true";
			repositoryItemCheckEditObjectGrantsMade.ValueUnchecked = "false";
			repositoryItemCheckEditObjectGrantsMade.CheckedChanged += repositoryItemCheckEditObjectGrantsMade_CheckedChanged;
			// 
			// gridColumnObjectGrantsMadeGranted
			// 
			resources.ApplyResources(gridColumnObjectGrantsMadeGranted, "gridColumnObjectGrantsMadeGranted");
			gridColumnObjectGrantsMadeGranted.ColumnEdit = repositoryItemCheckEditObjectGrantsMade;
			gridColumnObjectGrantsMadeGranted.FieldName = "Granted";
			gridColumnObjectGrantsMadeGranted.Name = "gridColumnObjectGrantsMadeGranted";
			// 
			// doePageControlQuotas
			// 
			doePageControlQuotas.Controls.Add(gridControlUserTablespaceQuota);
			doePageControlQuotas.Description = null;
			helpTopicProvider.SetHelpFile(doePageControlQuotas, "");
			helpTopicProvider.SetHelpTopic(doePageControlQuotas, "");
			doePageControlQuotas.ImageIndex = 44;
			resources.ApplyResources(doePageControlQuotas, "doePageControlQuotas");
			doePageControlQuotas.Name = "doePageControlQuotas";
			doePageControlQuotas.ShowLabel = false;
			doePageControlQuotas.ShowPage = true;
			toolTip.SetSuperTip(doePageControlQuotas, null);
			// 
			// gridControlUserTablespaceQuota
			// 
			resources.ApplyResources(gridControlUserTablespaceQuota, "gridControlUserTablespaceQuota");
			gridControlUserTablespaceQuota.EmbeddedNavigator.Name = "";
			helpTopicProvider.SetHelpFile(gridControlUserTablespaceQuota, "");
			helpTopicProvider.SetHelpTopic(gridControlUserTablespaceQuota, "");
			gridControlUserTablespaceQuota.MainView = gridViewUserTablespaceQuota;
			gridControlUserTablespaceQuota.Name = "gridControlUserTablespaceQuota";
			gridControlUserTablespaceQuota.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEditUserTablespaceQuotaUnlimited, repositoryItemCalcEditUserTablespaceQuota, repositoryItemComboBoxUserTablespaceQuotaUnits });
			gridControlUserTablespaceQuota.TabStop = false;
			gridControlUserTablespaceQuota.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewUserTablespaceQuota });
			// 
			// gridViewUserTablespaceQuota
			// 
			gridViewUserTablespaceQuota.ActiveFilterEnabled = false;
			gridViewUserTablespaceQuota.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			gridViewUserTablespaceQuota.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.White;
			gridViewUserTablespaceQuota.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnUserTablespaceQuotaName, gridColumnUserTablespaceQuotaUnlimited, gridColumnUserTablespaceQuotaQuota, gridColumnUserTablespaceQuotaUnits });
			gridViewUserTablespaceQuota.GridControl = gridControlUserTablespaceQuota;
			gridViewUserTablespaceQuota.Name = "gridViewUserTablespaceQuota";
			gridViewUserTablespaceQuota.OptionsView.ShowGroupPanel = false;
			gridViewUserTablespaceQuota.CellValueChanged += gridViewUserTablespaceQuota_CellValueChanged;
			gridViewUserTablespaceQuota.CustomDrawCell += gridViewUserTablespaceQuota_CustomDrawCell;
			// 
			// gridColumnUserTablespaceQuotaName
			// 
			resources.ApplyResources(gridColumnUserTablespaceQuotaName, "gridColumnUserTablespaceQuotaName");
			gridColumnUserTablespaceQuotaName.FieldName = "Name";
			gridColumnUserTablespaceQuotaName.Name = "gridColumnUserTablespaceQuotaName";
			gridColumnUserTablespaceQuotaName.OptionsColumn.AllowEdit = false;
			gridColumnUserTablespaceQuotaName.OptionsColumn.AllowMove = false;
			gridColumnUserTablespaceQuotaName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			gridColumnUserTablespaceQuotaName.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnUserTablespaceQuotaUnlimited
			// 
			resources.ApplyResources(gridColumnUserTablespaceQuotaUnlimited, "gridColumnUserTablespaceQuotaUnlimited");
			gridColumnUserTablespaceQuotaUnlimited.ColumnEdit = repositoryItemCheckEditUserTablespaceQuotaUnlimited;
			gridColumnUserTablespaceQuotaUnlimited.FieldName = "Unlimited";
			gridColumnUserTablespaceQuotaUnlimited.Name = "gridColumnUserTablespaceQuotaUnlimited";
			// 
			// repositoryItemCheckEditUserTablespaceQuotaUnlimited
			// 
			repositoryItemCheckEditUserTablespaceQuotaUnlimited.Appearance.BackColor = System.Drawing.Color.White;
			repositoryItemCheckEditUserTablespaceQuotaUnlimited.Appearance.BackColor2 = System.Drawing.Color.White;
			repositoryItemCheckEditUserTablespaceQuotaUnlimited.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(repositoryItemCheckEditUserTablespaceQuotaUnlimited, "repositoryItemCheckEditUserTablespaceQuotaUnlimited");
			repositoryItemCheckEditUserTablespaceQuotaUnlimited.Name = "repositoryItemCheckEditUserTablespaceQuotaUnlimited";
			repositoryItemCheckEditUserTablespaceQuotaUnlimited.ValueChecked = "true";
			repositoryItemCheckEditUserTablespaceQuotaUnlimited.ValueUnchecked = "false";
			repositoryItemCheckEditUserTablespaceQuotaUnlimited.CheckedChanged += repositoryItemCheckEditUserTablespaceQuotaUnlimited_CheckedChanged;
			// 
			// gridColumnUserTablespaceQuotaQuota
			// 
			resources.ApplyResources(gridColumnUserTablespaceQuotaQuota, "gridColumnUserTablespaceQuotaQuota");
			gridColumnUserTablespaceQuotaQuota.ColumnEdit = repositoryItemCalcEditUserTablespaceQuota;
			gridColumnUserTablespaceQuotaQuota.FieldName = "Quota";
			gridColumnUserTablespaceQuotaQuota.Name = "gridColumnUserTablespaceQuotaQuota";
			// 
			// repositoryItemCalcEditUserTablespaceQuota
			// 
			resources.ApplyResources(repositoryItemCalcEditUserTablespaceQuota, "repositoryItemCalcEditUserTablespaceQuota");
			repositoryItemCalcEditUserTablespaceQuota.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			repositoryItemCalcEditUserTablespaceQuota.Mask.EditMask = resources.GetString("repositoryItemCalcEditUserTablespaceQuota.Mask.EditMask");
			repositoryItemCalcEditUserTablespaceQuota.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("repositoryItemCalcEditUserTablespaceQuota.Mask.MaskType");
			repositoryItemCalcEditUserTablespaceQuota.Name = "repositoryItemCalcEditUserTablespaceQuota";
			repositoryItemCalcEditUserTablespaceQuota.EditValueChanged += repositoryItemCheckEditUserTablespaceQuotaUnlimited_CheckedChanged;
			repositoryItemCalcEditUserTablespaceQuota.Validating += repositoryItemCalcEditUserTablespaceQuota_Validating;
			// 
			// gridColumnUserTablespaceQuotaUnits
			// 
			resources.ApplyResources(gridColumnUserTablespaceQuotaUnits, "gridColumnUserTablespaceQuotaUnits");
			gridColumnUserTablespaceQuotaUnits.ColumnEdit = repositoryItemComboBoxUserTablespaceQuotaUnits;
			gridColumnUserTablespaceQuotaUnits.FieldName = "Units";
			gridColumnUserTablespaceQuotaUnits.Name = "gridColumnUserTablespaceQuotaUnits";
			// 
			// repositoryItemComboBoxUserTablespaceQuotaUnits
			// 
			resources.ApplyResources(repositoryItemComboBoxUserTablespaceQuotaUnits, "repositoryItemComboBoxUserTablespaceQuotaUnits");
			repositoryItemComboBoxUserTablespaceQuotaUnits.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			repositoryItemComboBoxUserTablespaceQuotaUnits.Items.AddRange(new object[] { resources.GetString("repositoryItemComboBoxUserTablespaceQuotaUnits.Items"), resources.GetString("repositoryItemComboBoxUserTablespaceQuotaUnits.Items1"), resources.GetString("repositoryItemComboBoxUserTablespaceQuotaUnits.Items2") });
			repositoryItemComboBoxUserTablespaceQuotaUnits.Name = "repositoryItemComboBoxUserTablespaceQuotaUnits";
			repositoryItemComboBoxUserTablespaceQuotaUnits.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			repositoryItemComboBoxUserTablespaceQuotaUnits.EditValueChanged += repositoryItemCheckEditUserTablespaceQuotaUnlimited_CheckedChanged;
			// 
			// doePageControlResourceGroups
			// 
			doePageControlResourceGroups.Controls.Add(gridControlUserResourceGroups);
			doePageControlResourceGroups.Description = null;
			helpTopicProvider.SetHelpFile(doePageControlResourceGroups, "");
			helpTopicProvider.SetHelpTopic(doePageControlResourceGroups, "");
			doePageControlResourceGroups.ImageIndex = 44;
			resources.ApplyResources(doePageControlResourceGroups, "doePageControlResourceGroups");
			doePageControlResourceGroups.Name = "doePageControlResourceGroups";
			doePageControlResourceGroups.ShowLabel = false;
			doePageControlResourceGroups.ShowPage = true;
			toolTip.SetSuperTip(doePageControlResourceGroups, null);
			// 
			// gridControlUserResourceGroups
			// 
			resources.ApplyResources(gridControlUserResourceGroups, "gridControlUserResourceGroups");
			gridControlUserResourceGroups.EmbeddedNavigator.Name = "";
			helpTopicProvider.SetHelpFile(gridControlUserResourceGroups, "");
			helpTopicProvider.SetHelpTopic(gridControlUserResourceGroups, "");
			gridControlUserResourceGroups.MainView = gridViewUserResourceGroups;
			gridControlUserResourceGroups.Name = "gridControlUserResourceGroups";
			gridControlUserResourceGroups.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEditUserResourceGroups, repositoryItemCalcEdit1, repositoryItemComboBox1 });
			gridControlUserResourceGroups.TabStop = false;
			gridControlUserResourceGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewUserResourceGroups });
			// 
			// gridViewUserResourceGroups
			// 
			gridViewUserResourceGroups.ActiveFilterEnabled = false;
			gridViewUserResourceGroups.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			gridViewUserResourceGroups.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.White;
			gridViewUserResourceGroups.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnUserResourceGroupsName, gridColumnUserResourceGroupsSwitch, gridColumnUserResourceGroupsGrantable, gridColumnUserResourceGroupsInitial });
			gridViewUserResourceGroups.GridControl = gridControlUserResourceGroups;
			gridViewUserResourceGroups.Name = "gridViewUserResourceGroups";
			gridViewUserResourceGroups.OptionsView.ShowGroupPanel = false;
			gridViewUserResourceGroups.CellValueChanged += gridViewUserResourceGroups_CellValueChanged;
			gridViewUserResourceGroups.CustomDrawCell += gridViewUserResourceGroups_CustomDrawCell;
			// 
			// gridColumnUserResourceGroupsName
			// 
			resources.ApplyResources(gridColumnUserResourceGroupsName, "gridColumnUserResourceGroupsName");
			gridColumnUserResourceGroupsName.FieldName = "Name";
			gridColumnUserResourceGroupsName.Name = "gridColumnUserResourceGroupsName";
			gridColumnUserResourceGroupsName.OptionsColumn.AllowEdit = false;
			gridColumnUserResourceGroupsName.OptionsColumn.AllowMove = false;
			gridColumnUserResourceGroupsName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			gridColumnUserResourceGroupsName.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnUserResourceGroupsSwitch
			// 
			resources.ApplyResources(gridColumnUserResourceGroupsSwitch, "gridColumnUserResourceGroupsSwitch");
			gridColumnUserResourceGroupsSwitch.ColumnEdit = repositoryItemCheckEditUserResourceGroups;
			gridColumnUserResourceGroupsSwitch.FieldName = "Switch";
			gridColumnUserResourceGroupsSwitch.Name = "gridColumnUserResourceGroupsSwitch";
			// 
			// repositoryItemCheckEditUserResourceGroups
			// 
			repositoryItemCheckEditUserResourceGroups.Appearance.BackColor = System.Drawing.Color.White;
			repositoryItemCheckEditUserResourceGroups.Appearance.BackColor2 = System.Drawing.Color.White;
			repositoryItemCheckEditUserResourceGroups.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(repositoryItemCheckEditUserResourceGroups, "repositoryItemCheckEditUserResourceGroups");
			repositoryItemCheckEditUserResourceGroups.Name = "repositoryItemCheckEditUserResourceGroups";
			repositoryItemCheckEditUserResourceGroups.ValueChecked = "true";
			repositoryItemCheckEditUserResourceGroups.ValueUnchecked = "false";
			repositoryItemCheckEditUserResourceGroups.CheckedChanged += repositoryItemCheckEditUserResourceGroups_CheckedChanged;
			// 
			// gridColumnUserResourceGroupsGrantable
			// 
			resources.ApplyResources(gridColumnUserResourceGroupsGrantable, "gridColumnUserResourceGroupsGrantable");
			gridColumnUserResourceGroupsGrantable.ColumnEdit = repositoryItemCheckEditUserResourceGroups;
			gridColumnUserResourceGroupsGrantable.FieldName = "Grantable";
			gridColumnUserResourceGroupsGrantable.Name = "gridColumnUserResourceGroupsGrantable";
			// 
			// gridColumnUserResourceGroupsInitial
			// 
			resources.ApplyResources(gridColumnUserResourceGroupsInitial, "gridColumnUserResourceGroupsInitial");
			gridColumnUserResourceGroupsInitial.ColumnEdit = repositoryItemCheckEditUserResourceGroups;
			gridColumnUserResourceGroupsInitial.FieldName = "Initial";
			gridColumnUserResourceGroupsInitial.Name = "gridColumnUserResourceGroupsInitial";
			// 
			// repositoryItemCalcEdit1
			// 
			resources.ApplyResources(repositoryItemCalcEdit1, "repositoryItemCalcEdit1");
			repositoryItemCalcEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			repositoryItemCalcEdit1.Name = "repositoryItemCalcEdit1";
			repositoryItemCalcEdit1.Precision = 0;
			// 
			// repositoryItemComboBox1
			// 
			resources.ApplyResources(repositoryItemComboBox1, "repositoryItemComboBox1");
			repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			repositoryItemComboBox1.Items.AddRange(new object[] { resources.GetString("repositoryItemComboBox1.Items"), resources.GetString("repositoryItemComboBox1.Items1"), resources.GetString("repositoryItemComboBox1.Items2") });
			repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(doePageControlQuotas);
			Controls.Add(doePageControlGeneral);
			Controls.Add(doePageControlRoles);
			Controls.Add(doePageControlResourceGroups);
			Controls.Add(doePageControlSystemPrivileges);
			Controls.Add(doePageControlObjectGrants);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "UserEditForm";
			Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] { doePageControlGeneral, doePageControlRoles, doePageControlSystemPrivileges, doePageControlObjectGrants, doePageControlQuotas, doePageControlResourceGroups });
			ShowRefresh = false;
			ShowSqlPage = true;
			toolTip.SetSuperTip(this, null);
			TopPanel = panelTop;
			Load += UserEditForm_Load;
			Shown += UserEditForm_Shown;
			Controls.SetChildIndex(doePageControlObjectGrants, 0);
			Controls.SetChildIndex(doePageControlSystemPrivileges, 0);
			Controls.SetChildIndex(doePageControlResourceGroups, 0);
			Controls.SetChildIndex(doePageControlRoles, 0);
			Controls.SetChildIndex(doePageControlGeneral, 0);
			Controls.SetChildIndex(doePageControlQuotas, 0);
			doePageControlGeneral.ResumeLayout(false);
			doePageControlGeneral.PerformLayout();
			panelTop.ResumeLayout(false);
			panelTop.PerformLayout();
			panelVerifyPassword.ResumeLayout(false);
			panelVerifyPassword.PerformLayout();
			((System.ComponentModel.ISupportInitialize)textEditVerifyPassword.Properties).EndInit();
			panelNewPassword.ResumeLayout(false);
			panelNewPassword.PerformLayout();
			((System.ComponentModel.ISupportInitialize)textEditNewPassword.Properties).EndInit();
			panelOldPassword.ResumeLayout(false);
			panelOldPassword.PerformLayout();
			((System.ComponentModel.ISupportInitialize)textEditOldPassword.Properties).EndInit();
			panelPasswords.ResumeLayout(false);
			panelPasswords.PerformLayout();
			((System.ComponentModel.ISupportInitialize)textEditUserName.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)textEditUserCreationDate.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
			doePageControlRoles.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlRoles).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewRoles).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditRoles).EndInit();
			doePageControlSystemPrivileges.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlSysPrivs).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewSysPrivs).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditSysPrivs).EndInit();
			doePageControlObjectGrants.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)xtraTabControlObjectGrants).EndInit();
			xtraTabControlObjectGrants.ResumeLayout(false);
			xtraTabPageGrantsReceived.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlObjectGrantsReceived).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewObjectGrantsReceived).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditObjectGrantsReceived).EndInit();
			xtraTabPageGrantsMade.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlObjectGrantsMade).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewObjectGrantsMade).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditObjectGrantsMade).EndInit();
			doePageControlQuotas.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlUserTablespaceQuota).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewUserTablespaceQuota).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditUserTablespaceQuotaUnlimited).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCalcEditUserTablespaceQuota).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxUserTablespaceQuotaUnits).EndInit();
			doePageControlResourceGroups.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)gridControlUserResourceGroups).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewUserResourceGroups).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditUserResourceGroups).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemCalcEdit1).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			ResumeLayout(false);

		}
		#endregion
	}
}
