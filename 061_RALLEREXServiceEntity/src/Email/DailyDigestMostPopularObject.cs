/*
 * Digest entry for a heavily used object: its publisher and a count, with no text rendering of its
 * own.
 */
using System.Runtime.Serialization;

//CODE/SERVICES/RALLEREXService.Entity/Email/DailyDigestMostPopularObject.cs
namespace RALLEREXService.Entity.Email
{
	[DataContract]
	public class DailyDigestMostPopularObject: DailyDigestBase
	{
		[DataMember(Name = "publisher")]
		public RALLEREXService.Entity.User.UserEntity Publisher { get; set; }

		[DataMember(Name = "count")]
		public long Count { get; set; }
	}
}
