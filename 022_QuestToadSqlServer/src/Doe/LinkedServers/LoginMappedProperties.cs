using System;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.SqlServer.Trl.Model;
using Quest.Toad.SqlServer.Doe.Common;

namespace Quest.Toad.SqlServer.Doe.LinkedServers
{
	/// <summary>
	/// Holds one login mapping of a linked server: the local login name, the remote login and
	/// password, and whether the local credentials are used instead.
	/// </summary>
	public class LoginMappedProperties : ICloneable
	{
		private string _sName;
		private string _sRemoteLoginName;
		private string _sRemoteLoginPassword;
		private Boolean _bIsImpersonate;

		public string Name { get { return _sName; } set { _sName = value; } }
		public string RemoteLoginName { get { return _sRemoteLoginName; } set { _sRemoteLoginName = value; } }
		public string RemoteLoginPassword { get { return _sRemoteLoginPassword; } set { _sRemoteLoginPassword = value; } }
		public Boolean IsImpersonate { get { return _bIsImpersonate; } set { _bIsImpersonate = value; } }

		/// <summary>
		/// Creates a login mapping with default properties
		/// </summary>
		/// <returns>Default properties set for a new login mapping</returns>
		public static LoginMappedProperties Default
		{
			get
			{
				// Each read builds a new instance, so callers may change the result without
				// touching other defaults.
				LoginMappedProperties oLoginMappedProperties = new LoginMappedProperties();
				// A null Name tells this default apart from DefaultSpecial, whose Name is an empty
				// string.
				oLoginMappedProperties.Name = null;
				oLoginMappedProperties.RemoteLoginName = string.Empty;
				oLoginMappedProperties.RemoteLoginPassword = string.Empty;
				oLoginMappedProperties.IsImpersonate = true;
				return oLoginMappedProperties;
			}
		}

		public static LoginMappedProperties DefaultSpecial
		{
			get
			{
				// Starts from Default, so the remote login and password stay empty and only Name
				// and IsImpersonate differ.
				LoginMappedProperties oLoginMappedProperties = LoginMappedProperties.Default;
				oLoginMappedProperties.Name = string.Empty;
				oLoginMappedProperties.IsImpersonate = false;
				return oLoginMappedProperties;
			}
		}

		/// <summary>
		/// Compares this instance with another object by properties
		/// </summary>
		/// <returns>Returns TRUE if there are equals</returns>
		public override bool Equals(object oDefaultConnectionsStruct)
		{
			bool retVal = false;
			LoginMappedProperties sDefaultConnectionsStruct = oDefaultConnectionsStruct as LoginMappedProperties;
			retVal = sDefaultConnectionsStruct != null;

			if (retVal == true)
			{
				// Equality covers every property, the password included, so two mappings differing
				// only in password are not equal.
				retVal = DoeUtils.EqualsByProperties<LoginMappedProperties>(this, sDefaultConnectionsStruct);
			}

			return retVal;
		}

		/// <summary>
		/// Generates the hash code for this instance
		/// </summary>
		/// <returns>Returns hash code</returns>
		public override int GetHashCode()
		{
			int retVal = 0;
			// The hash is built from the same properties as Equals, so equal mappings hash alike;
			// changing a property of a stored instance changes its hash.
			retVal = DoeUtils.GetHashCodeByProperties<LoginMappedProperties>(this);
			return retVal;
		}

		/// <summary>
		/// Check both object for equality
		/// </summary>
		/// <param name="serverStarupParamsStructSource">Source struct for comparing</param>
		/// <param name="serverStarupParamsStructTarget">Target struct for comparing</param>
		/// <returns>Returns TRUE if there are equals</returns>
		public static bool operator ==(LoginMappedProperties serverStarupParamsStructSource, LoginMappedProperties serverStarupParamsStructTarget)
		{
			// object.Equals handles null on either side before calling the overridden Equals, so
			// comparing with null does not throw.
			return object.Equals(serverStarupParamsStructSource, serverStarupParamsStructTarget);
		}

		/// <summary>
		/// Check both object for in equality
		/// </summary>
		/// <param name="serverStarupParamsStructSource">Source struct for comparing</param>
		/// <param name="serverStarupParamsStructTarget">Target struct for comparing</param>
		/// <returns>Returns TRUE if there are not equals</returns>
		public static bool operator !=(LoginMappedProperties serverStarupParamsStructSource, LoginMappedProperties serverStarupParamsStructTarget)
		{
			return !(serverStarupParamsStructSource == serverStarupParamsStructTarget);
		}



		#region ICloneable Members
		/// <summary>
		/// Default implementation of the interface member
		/// </summary>
		/// <returns>Copy of object</returns>
		public object Clone()
		{
			return this.CloneDeep();
		}

		/// <summary>
		/// Creates a copy of the object
		/// </summary>
		/// <returns>Copy of object</returns>
		public LoginMappedProperties CloneDeep()
		{
			// All fields are strings or a bool, so a memberwise copy shares no changeable state
			// with the source.
			LoginMappedProperties oClone = (LoginMappedProperties)this.MemberwiseClone();

			return oClone;
		}

		#endregion
	}


}
