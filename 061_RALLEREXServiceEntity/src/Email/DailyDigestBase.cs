/*
 * Base for daily digest email entries, serialized by data contract under snake_case names.
 * Subclasses add actor and event details, and some call its truncation helper when rendering text.
 * It supplies object identity, display fallbacks and a redirect link, with equality keyed on
 * database name plus object name.
 */
using System;
using System.Runtime.Serialization;

using RALLEREXService.Common;
//CODE/SERVICES/RALLEREXService.Entity/Email/DailyDigestBase.cs
namespace RALLEREXService.Entity.Email
{
	[DataContract]
	public class DailyDigestBase
	{
		/// <summary>
		/// Renders 3 PM on 5 March as "03PM 05 March". Subclasses' ToString methods use it.
		/// </summary>
		protected static string TIME_FORMAT = "hhtt dd MMMM";
		
		private string _displayName;
		[DataMember(Name = "database_name")]
		public string DatabaseName { get; set; }

		[DataMember(Name = "object_name")]
		public string ObjectName { get; set; }

		[DataMember(Name = "object_link")]
		public string ObjectLink
		{
			// The link is an empty string unless both the object name and the database name are
			// non-empty.
			get
			{
				if(string.IsNullOrEmpty(this.ObjectName) == false && string.IsNullOrEmpty(this.DatabaseName) == false)
				{
					return string.Format("http://{0}:{1}/Home/Redirect?key={2}&database={3}", Utils.GetRALLEREXWebAppHost(), Utils.GetRALLEREXWebAppPort(), this.ObjectName, this.DatabaseName);
				}
				else
				{
					return string.Empty;
				}
			}
		}

		[DataMember(Name = "display_name")]
		public string DisplayName 
		{
			// Falls back to ObjectName when the display name is unset or empty.
			get
			{
				if(string.IsNullOrEmpty(_displayName))
				{
					return this.ObjectName;
				}
				return _displayName;
			} 
			set
			{
				this._displayName = value;
			}
		}

		[DataMember(Name = "object_type")]
		public string ObjectType { get; set; }

		private string _folder;
		[DataMember(Name = "folder")]
		public string Folder
		{
			// An unset or empty folder reads as a placeholder. Otherwise leading slashes are
			// dropped, so "/Sales/Q1" reads "Sales/Q1".
			get
			{
				if (string.IsNullOrEmpty(_folder))
				{
					return "No folder assigned";
				}
				return _folder.TrimStart('/');
			}
			set
			{
				this._folder = value;
			}
		}

		[DataMember(Name = "event_time")]
		public DateTime EventTime { get; set; }
		
		[DataMember(Name = "is_deleted")]
		public bool IsDeleted { get; set; }

		public string TruncatedString(string str)
		{
			// Over 100 characters, the first 100 are kept plus "...", so 150 characters become
			// 103. Null passes through unchanged.
			if (str != null && str.Length > 100)
				return str.Substring(0, 100) + "...";
			return str;
		}

		/// <summary>
		/// Uppercase the first letter of a string
		/// </summary>
		/// <param name="str">string</param>
		/// <returns>first character uppercased string</returns>
		public string CapitalString(string str)
		{
			if (str == null)
				return "";

			// Lowercases everything after the first character, so "hELLO" gives "Hello". Empty or
			// single-character strings are only uppercased.
			if (str.Length > 1)
				return Char.ToUpper(str[0]) + str.Substring(1).ToLower();

			return str.ToUpper();
		}

		public override bool Equals(object obj)
		{
			if (obj == null) 
				return false;

			var objAsSharedObject = obj as DailyDigestBase;
			if (objAsSharedObject == null) 
				return false;

			// If either side lacks a database name, equality falls back to reference identity.
			if(string.IsNullOrEmpty(objAsSharedObject.DatabaseName) || string.IsNullOrEmpty(this.DatabaseName))
			{
				return base.Equals(obj);	
			}
			return (this.DatabaseName + this.ObjectName).Equals(objAsSharedObject.DatabaseName + objAsSharedObject.ObjectName);
		}

		/// <summary>
		/// Matches Equals, so entries that compare equal also hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			if(string.IsNullOrEmpty(this.DatabaseName))
			{
				return base.GetHashCode();
			}
			return (this.DatabaseName + this.ObjectName).GetHashCode();
		}
	}
}
