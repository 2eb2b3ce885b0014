/*
 * Digest entry for a published object; it adds only the publisher to the base fields.
 */
using System.Runtime.Serialization;
using RALLEREXService.Entity.User;
//CODE/SERVICES/RALLEREXService.Entity/Email/DailyDigestPublishedObject.cs
namespace RALLEREXService.Entity.Email
{
	[DataContract]
	public class DailyDigestPublishedObject : DailyDigestBase
	{
		[DataMember(Name = "publisher")]
		public UserEntity Publisher { get; set; }
	}
}
