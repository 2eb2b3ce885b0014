/*
 * Holds the general settings of a database user account as properties arranged for a globalized
 * property grid: authentication, passwords, external name, resource profile, the expiry and lock
 * flags, and the default and temporary tablespaces with their quotas. The tablespace and profile
 * values are ITrl objects chosen through TrlEditor. TrlEditor draws its choices from the
 * TablespaceList, TemporaryTablespaceList and ResourceProfileList properties, which build fresh
 * list TRLs from the connection on each read. PropertyFilter makes the quota and external-name
 * entries depend on the authentication setting and the two Unlimited flags. The copy constructor
 * behind Clone and the equality operator both walk the same full set of fields, so any new field
 * has to be added to each of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.GlobalizedProperties;
using System.Windows.Forms;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Doe;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Trl.Tablespace;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl.Users;


namespace Quest.Toad.Oracle.Doe.Users
{
	public sealed class UserGeneralProperties : GlobalizedObject, ICloneable
	{
		#region Class Data

		/// <summary>
		/// Connection that the list properties query; it comes from userTrl in one constructor and
		/// is passed in directly by the other.
		/// </summary>
		private IConnection connection;
		private ITrl defaultTablespace;
		private ITrl temporaryTablespace;
		/// <summary>
		/// The user's TRL; it stays null when the object is built from a connection alone.
		/// </summary>
		private ITrl userTrl;
		private ITrl resourceProfile;

		/// <summary>
		/// Starts at the enum's zero value until it is set; PropertyFilter lets ExternalName
		/// through only when this is Enterprise.
		/// </summary>
		private UserAuthenticationEnum authentication;
        private EnumStorageUnit defaultTablespaceQuotaUnits;
		private EnumStorageUnit temporaryTablespaceQuotaUnits;
        #endregion

		#region Class Property Storage

		private string userName;
		private string oldPassword;
		private string newPassword;
		private string verifyPassword;
		private string externalName;
		private bool passwordExpired;
		private bool accountLocked;
		/// <summary>
		/// Both Unlimited flags start true, so on a new object PropertyFilter returns false for the
		/// quota and unit entries until a flag is cleared.
		/// </summary>
		private bool defaultTablespaceUnlimitedQuota = true;
		private bool temporaryTablespaceUnlimitedQuota = true;
		private string temporaryTablespaceQuota;
		private string defaultTablespaceQuota;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the value of the authentication type.
		/// </summary>
		/// <value>An <c>UserAuthenticationEnum</c> value.</value>
		[GlobalizedNameAttribute("Authentication")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyChangeAttribute(true)]
		[PropertyOrderAttribute(1)]
		[GlobalizedDescriptionAttribute("The method the user uses to connect to the database.")]
		public UserAuthenticationEnum Authentication
		{
			get { return authentication; }
			set { authentication = value; }
		}

		[Browsable(false)]
		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		[Browsable(false)]
		[GlobalizedNameAttribute("Old Password")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyOrderAttribute(2)]
		[GlobalizedDescriptionAttribute("Enter the user's old password.")]
		public string OldPassword
		{
			get { return oldPassword; }
			set { oldPassword = value; }
		}

		[Browsable(false)]
		[GlobalizedNameAttribute("New Password")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyOrderAttribute(3)]
		[GlobalizedDescriptionAttribute("Enter the user's new password.")]
		public string NewPassword
		{
			get { return newPassword; }
			set { newPassword = value; }
		}

		[Browsable(false)]
		[GlobalizedNameAttribute("Verify Password")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyOrderAttribute(4)]
		[GlobalizedDescriptionAttribute("Verify the user's new password.")]
		public string VerifyPassword
		{
			get { return verifyPassword; }
			set { verifyPassword = value; }
		}

		[GlobalizedNameAttribute("External Name")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyOrderAttribute(5)]
		[GlobalizedDescriptionAttribute("Enter the user's enterprise authentication external name.")]
		[PropertyChangeAttribute(true)]
		public string ExternalName
		{
			get { return externalName; }
			set { externalName = value; }
		}

		/// <summary>
		/// Gets or sets the value of the resource profile of the user.
		/// </summary>
		/// <value>A String value containing the resource profile to be assigned to the user.</value>
		[GlobalizedNameAttribute("Resource Profile")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyOrderAttribute(6)]
		[GlobalizedDescriptionAttribute("The method the user uses to connect to the database.")]
		[TrlEditorAttribute("ResourceProfileList", TrlDisplayType.Name)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl ResourceProfile
		{
			get { return resourceProfile; }
			set { resourceProfile = value; }
		}

		[GlobalizedNameAttribute("Expire Password")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyOrderAttribute(7)]
		[GlobalizedDescriptionAttribute("User must change the password on the next login.")]
		public bool PasswordExpired
		{
			get { return passwordExpired; }
			set { passwordExpired = value; }
		}

		[GlobalizedNameAttribute("Account Locked")]
		[GlobalizedCategoryAttribute(" Logon")]
		[PropertyOrderAttribute(8)]
		[GlobalizedDescriptionAttribute("User must change the password on the next login.")]
		public bool AccountLocked
		{
			get { return accountLocked; }
			set { accountLocked = value; }
		}

		[GlobalizedNameAttribute("Tablespace")]
		[GlobalizedCategoryAttribute("Default Tablespace")]
		[PropertyOrderAttribute(9)]
		[GlobalizedDescriptionAttribute("The default tablespace for this user.")]
		[TrlEditorAttribute("TablespaceList", TrlDisplayType.Name, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl DefaultTablespace
		{
			get { return defaultTablespace; }
			set { defaultTablespace = value; }
		}


		[GlobalizedNameAttribute("Unlimited")]
		[GlobalizedCategoryAttribute("Default Tablespace")]
		[PropertyOrderAttribute(10)]
		[GlobalizedDescriptionAttribute("Unlimited quota on default tablespace.")]
		[PropertyChangeAttribute(true)]
		public bool DefaultTablespaceUnlimitedQuota
		{
			get { return defaultTablespaceUnlimitedQuota; }
			set { defaultTablespaceUnlimitedQuota = value; }
		}

		[GlobalizedNameAttribute("Quota on Default Tablespace")]
		[GlobalizedCategoryAttribute("Default Tablespace")]
		[PropertyOrderAttribute(11)]
		[GlobalizedDescriptionAttribute("The quota on default tablespace.")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
		public string DefaultTablespaceQuota
		{
			get
			{
				return defaultTablespaceQuota;
			}
			set
			{
				// The incoming text goes through DoeUtils.GrepStringDefault first, and the field
				// is written only when the result differs from the stored value, so setting the
				// same value twice leaves it untouched.
				string val = DoeUtils.GrepStringDefault(value);
				if (defaultTablespaceQuota != val)
				{
					defaultTablespaceQuota = val;
				}
			}
		}

		[GlobalizedNameAttribute("Quota Units")]
		[GlobalizedCategoryAttribute("Default Tablespace")]
		[PropertyOrderAttribute(12)]
		public EnumStorageUnit DefaultTablespaceQuotaUnits
		{
			get { return defaultTablespaceQuotaUnits; }
			set { defaultTablespaceQuotaUnits = value; }
		}

		[GlobalizedNameAttribute("Tablespace")]
		[GlobalizedCategoryAttribute("Temporary Tablespace")]
		[PropertyOrderAttribute(13)]
		[GlobalizedDescriptionAttribute("The temporary tablespace for this user.")]
		[TrlEditorAttribute("TemporaryTablespaceList", TrlDisplayType.Name, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl TemporaryTablespace
		{
			get { return temporaryTablespace; }
			set { temporaryTablespace = value; }
		}

		[GlobalizedNameAttribute("Unlimited")]
		[GlobalizedCategoryAttribute("Temporary Tablespace")]
		[PropertyOrderAttribute(14)]
		[GlobalizedDescriptionAttribute("Unlimited quota on temporary tablespace.")]
		[PropertyChangeAttribute(true)]
		public bool TemporaryTablespaceUnlimitedQuota
		{
			get { return temporaryTablespaceUnlimitedQuota; }
			set { temporaryTablespaceUnlimitedQuota = value; }
		}

		[GlobalizedNameAttribute("Quota")]
		[GlobalizedCategoryAttribute("Temporary Tablespace")]
		[PropertyOrderAttribute(15)]
		[GlobalizedDescriptionAttribute("The quota on temporary tablespace.")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
		public string TemporaryTablespaceQuota
		{
			get
			{
				return temporaryTablespaceQuota;
			}
			set
			{
				// Same normalize-then-compare step as DefaultTablespaceQuota, applied to the
				// temporary tablespace quota.
				string val = DoeUtils.GrepStringDefault(value);
				if (temporaryTablespaceQuota != val)
				{
					temporaryTablespaceQuota = val;
				}
			}
		}

		[GlobalizedNameAttribute("Quota Units")]
		[GlobalizedCategoryAttribute("Temporary Tablespace")]
		[PropertyOrderAttribute(16)]
		public EnumStorageUnit TemporaryTablespaceQuotaUnits
		{
			get { return temporaryTablespaceQuotaUnits; }
			set { temporaryTablespaceQuotaUnits = value; }
		}

		[Browsable(false)]
		public ITrl TablespaceList
		{
			// Builds a new TablespaceListTrl on every read, rooted at the connection's schema
			// location plus "/TABLESPACES"; a location of "S" gives "S/TABLESPACES".
			// DefaultTablespace's TrlEditorAttribute names this property, and a null connection
			// makes the read throw.
			get { return new TablespaceListTrl(connection.SchemaTrl.Location + "/TABLESPACES", connection); }
		}

		[Browsable(false)]
		public ITrl TemporaryTablespaceList
		{
			// Same pattern for temporary tablespaces; TemporaryTablespace's editor names this
			// property.
			get { return new TemporaryTablespaceListTrl(connection.SchemaTrl.Location + "/TEMPORARYTABLESPACES", connection); }
		}

		[Browsable(false)]
		public ITrl ResourceProfileList
		{
			// ResourceProfile's editor takes its choices from this TRL, which is built fresh on
			// each read from a path under the schema location.
			get { return new UserPasswordVerifyFunctionProfileListTrl(connection.SchemaTrl.Location + "/PASSWORDVERIFYFUNCTIONPROFILES", connection); }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Builds from an existing user TRL and reads the connection from it, so userTrl must not
		/// be null.
		/// </summary>
		public UserGeneralProperties(ITrl userTrl)
		{
			this.userTrl = userTrl;
			connection = userTrl.Connection;
		}

		#endregion // Constructor

		#region PropertyGrid Filter

		/// <summary>
		/// Returns false for ExternalName unless Authentication is Enterprise, and false for each
		/// quota or quota-unit entry while its tablespace's Unlimited flag is set; every other
		/// property returns true. For example, clearing DefaultTablespaceUnlimitedQuota makes both
		/// default quota entries return true, while the temporary ones stay false.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "ExternalName":
					return authentication == UserAuthenticationEnum.Enterprise;

				case "DefaultTablespaceQuota":
				case "DefaultTablespaceQuotaUnits":
					return !defaultTablespaceUnlimitedQuota;
					
				case "TemporaryTablespaceQuota":
				case "TemporaryTablespaceQuotaUnits":
					return !temporaryTablespaceUnlimitedQuota;
			}
			return true;
		}
		#endregion

		#region Utility routines

		/// <summary>
		/// Gets the prefix for an OS authenticated user.
		/// </summary>
		/// <returns>None if no prefix.</returns>
		private string OSAuthPrefix()
		{
			// Reads the whole process environment. When OS_AUTHENT_PREFIX is present, its value
			// gets a trailing backslash, so a value of ABC yields ABC\; otherwise the result is an
			// empty string.
			System.Collections.IDictionary oEnv = System.Environment.GetEnvironmentVariables();

			if (oEnv.Contains("OS_AUTHENT_PREFIX"))
			{
				return oEnv["OS_AUTHENT_PREFIX"]?.ToString() + "\\";
			}

			return string.Empty;
		}
		#endregion

		#region Constructors

		/// <summary>
		/// The default class constructor.
		/// </summary>
		/// <param name="connection">Database connection</param>
		public UserGeneralProperties(Quest.Toad.Db.Connection connection)
		{
			// Only the connection is set here; userTrl and all other fields keep their defaults,
			// including both Unlimited flags at true.
			this.connection = connection;
		}
		#endregion

		#region Copy Constructor
		/// <summary>
		/// The copy constructor that does a deep copy of the another 
		/// UserGeneralProperties object
		/// </summary>
		/// <param name="userGeneralProperties">UserGeneralProperties</param>
		private UserGeneralProperties(UserGeneralProperties userGeneralProperties)
		{
			// Field-by-field copy. The connection and ITrl fields are references, so the clone
			// shares those objects with the source, while strings and value fields cannot be
			// changed through the copy.
			connection = userGeneralProperties.connection;
			defaultTablespace = userGeneralProperties.defaultTablespace;
			temporaryTablespace = userGeneralProperties.temporaryTablespace;
			userTrl = userGeneralProperties.userTrl;
			resourceProfile = userGeneralProperties.resourceProfile;
			authentication = userGeneralProperties.authentication;
			defaultTablespaceQuotaUnits = userGeneralProperties.defaultTablespaceQuotaUnits;
			temporaryTablespaceQuotaUnits = userGeneralProperties.temporaryTablespaceQuotaUnits;
			userName = userGeneralProperties.userName;
			oldPassword = userGeneralProperties.oldPassword;
			newPassword = userGeneralProperties.newPassword;
			verifyPassword = userGeneralProperties.verifyPassword;
			externalName = userGeneralProperties.externalName;
			passwordExpired = userGeneralProperties.passwordExpired;
			accountLocked = userGeneralProperties.accountLocked;
			defaultTablespaceUnlimitedQuota = userGeneralProperties.defaultTablespaceUnlimitedQuota;
			temporaryTablespaceUnlimitedQuota = userGeneralProperties.temporaryTablespaceUnlimitedQuota;
			temporaryTablespaceQuota = userGeneralProperties.temporaryTablespaceQuota;
			defaultTablespaceQuota = userGeneralProperties.defaultTablespaceQuota;
		}
		#endregion

		#region Operator Overloading

		public static bool operator == (UserGeneralProperties lhs, UserGeneralProperties rhs)
		{
			// The same reference, including both null, counts as equal; exactly one null counts as
			// unequal.
			if (object.ReferenceEquals(lhs, rhs))
			{
				return true;
			}

			if ((object)lhs == null || (object)rhs == null)
			{
				return false;
			}

			try
			{
				// Compares every stored field. The connection and ITrl fields are typed as
				// interfaces, so == on them compares references, while strings compare by content.
				// Two objects holding distinct TRL instances for the same tablespace are therefore
				// unequal.
				return  (lhs.connection == rhs.connection)
					&& (lhs.defaultTablespace == rhs.defaultTablespace)
					&& (lhs.temporaryTablespace == rhs.temporaryTablespace)
					&& (lhs.userTrl == rhs.userTrl)
					&& (lhs.resourceProfile == rhs.resourceProfile)
                    && (lhs.authentication == rhs.authentication)
					&& (lhs.defaultTablespaceQuotaUnits == rhs.defaultTablespaceQuotaUnits)
					&& (lhs.temporaryTablespaceQuotaUnits == rhs.temporaryTablespaceQuotaUnits)
					&& (lhs.userName == rhs.userName)
					&& (lhs.oldPassword == rhs.oldPassword)
					&& (lhs.newPassword == rhs.newPassword)
					&& (lhs.verifyPassword == rhs.verifyPassword)
					&& (lhs.externalName == rhs.externalName)
					&& (lhs.passwordExpired == rhs.passwordExpired)
					&& (lhs.accountLocked == rhs.accountLocked)
					&& (lhs.defaultTablespaceUnlimitedQuota == rhs.defaultTablespaceUnlimitedQuota)
					&& (lhs.temporaryTablespaceUnlimitedQuota == rhs.temporaryTablespaceUnlimitedQuota)
					&& (lhs.temporaryTablespaceQuota == rhs.temporaryTablespaceQuota)
					&& (lhs.defaultTablespaceQuota == rhs.defaultTablespaceQuota);
			}
			catch
			{
				// Any exception thrown during the comparison is reported as unequal.
				return false;
			}
		}

		public static bool operator != (UserGeneralProperties lhs, UserGeneralProperties rhs)
		{
			return !(lhs == rhs);
		}

		#endregion

		#region Object Overrides
		/// <summary>
		/// Checks whether the two objects are same or not
		/// </summary>
		/// <param name="userGeneralProperties">Object of type UserGeneralProperties</param>
		/// <returns>True if equal</returns>
		public override bool Equals(object userGeneralProperties)
		{
			// A null argument or one of another type is unequal; otherwise the field-wise ==
			// operator decides.
			UserGeneralProperties temp = userGeneralProperties as UserGeneralProperties;
			if (temp == null) 
			{
				return false;
			}
			return temp == this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region ICloneable Member

		public object Clone()
		{
			// Returns a new instance built by the private copy constructor, which shares the
			// connection and TRL references with this one.
			return new UserGeneralProperties(this);
		}

		#endregion
	}
}
