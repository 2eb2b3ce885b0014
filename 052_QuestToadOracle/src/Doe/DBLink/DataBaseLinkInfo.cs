/*
 * Carries the settings of one database link: owner, visibility, host, credentials and connect
 * mode. Copies are made through the copy constructor, which Clone also uses. Equality compares
 * field values rather than references, but only over a subset of the fields.
 */
using System;

namespace Quest.Toad.Oracle.Doe.DBLink
{
	public sealed class DataBaseLinkInfo : ICloneable
	{
		/// <summary>
		/// The fields are public and mutable, so a clone is the way to keep an unchanged snapshot.
		/// </summary>
		public string  _linkOwner		= string.Empty;
		public bool    _isPublic		= false;
		public bool    _isShared		= false;
		public string  _dbLinkName		= string.Empty;
		public string  _hostName		= string.Empty;
		public string  _userName		= string.Empty;
		public string  _password		= string.Empty;
		public string  _authenticatedUser		= string.Empty;
		public string  _authenticatedPwd		= string.Empty;
		public bool    _connectToCurrent = false;

		public DataBaseLinkInfo()
		{
		}

		/// <summary>
		/// Copies all ten fields. Strings are immutable, so the copy shares no editable state with
		/// the source.
		/// </summary>
		public DataBaseLinkInfo(DataBaseLinkInfo dbLinkInfo)
		{
			this._linkOwner   = dbLinkInfo._linkOwner; 
			this._isPublic    = dbLinkInfo._isPublic; 
			this._isShared    = dbLinkInfo._isShared; 
			this._dbLinkName  = dbLinkInfo._dbLinkName; 
			this._hostName    = dbLinkInfo._hostName; 
			this._userName    = dbLinkInfo._userName; 
			this._password    = dbLinkInfo._password; 
			this._authenticatedUser    = dbLinkInfo._authenticatedUser; 
			this._authenticatedPwd     = dbLinkInfo._authenticatedPwd; 
			this._connectToCurrent     = dbLinkInfo._connectToCurrent; 
		}
		public override bool Equals(object dbLinkInfo)
		{
			DataBaseLinkInfo tmpDbLinkInfo = dbLinkInfo as DataBaseLinkInfo;
			if (tmpDbLinkInfo == null)
				return false;
			// Delegates to the overloaded operator, so Equals and == agree.
			return (this == tmpDbLinkInfo);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		public static bool operator == (DataBaseLinkInfo lhs, DataBaseLinkInfo rhs)
		{
			// If either operand is null the result is false, and this check comes before the
			// reference check.
			if (((object)lhs == null) || ((object)rhs == null)) return false;
			if ((object)lhs == (object)rhs) return true;
			// Only name, user, password, host, public and shared are compared. Two links differing
			// only in owner, authenticated credentials or connect-to-current count as equal.
			return (lhs._dbLinkName == rhs._dbLinkName &&
					lhs._userName   == rhs._userName &&
					lhs._password   == rhs._password &&
					lhs._hostName   == rhs._hostName &&
					lhs._isPublic   == rhs._isPublic &&
					lhs._isShared   == rhs._isShared);
		}

		public static bool operator != (DataBaseLinkInfo lhs, DataBaseLinkInfo rhs)
		{
			return !(lhs == rhs);
		}

		#region ICloneable Members

		public object Clone()
		{
			return new DataBaseLinkInfo(this);
		}
		#endregion
	}
}
