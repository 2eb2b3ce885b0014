/*
 * Digest entry for an object shared with others, carrying the sharer, the recipients as text, and
 * a description.
 */
using System;
using System.Runtime.Serialization;
using RALLEREXService.Entity.User;

//CODE/SERVICES/RALLEREXService.Entity/Email/DailyDigestSharedObject.cs
namespace RALLEREXService.Entity.Email
{
	[DataContract]
	public class DailyDigestSharedObject : DailyDigestBase
	{
		[DataMember(Name = "shared_by")]
		public UserEntity SharedBy { get; set; }

		[DataMember(Name = "shared_with")]
		public string SharedWith { get; set; }

		[DataMember(Name = "description")]
		public string Description { get; set; }
		
		public override string ToString()
		{
			// The object type is lowercased, and the folder comes through the base getter, so an
			// unset folder shows its placeholder. SharedBy and ObjectType must be non-null.
			return this.SharedBy.FullName + " shared " 
				+ this.ObjectType.ToLower() + " "+ this.ObjectName 
				+ " with " + this.SharedWith
				+ " in folder '" + this.Folder 
				+ "' at " + this.EventTime.ToString(TIME_FORMAT);
		}

		public string TruncatedDesc()
		{
			return TruncatedString(Description);
		}
	}
}
