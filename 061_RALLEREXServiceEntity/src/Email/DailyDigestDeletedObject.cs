/*
 * Digest entry for a deleted object. ToString names the deleter, object type and object name, and
 * needs DeletedBy set.
 */
using System.Runtime.Serialization;
namespace RALLEREXService.Entity.Email
{
	[DataContract]
	public class DailyDigestDeletedObject : DailyDigestBase
	{
		[DataMember(Name = "deleted_by")]
		public RALLEREXService.Entity.User.UserEntity DeletedBy { get; set; }

		public override string ToString()
		{
			return this.DeletedBy.FullName + " deleted " + this.ObjectType + " " + this.ObjectName + ".";
		}
	}
}
