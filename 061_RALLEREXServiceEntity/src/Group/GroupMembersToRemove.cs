/*
 * Request body listing the member names to remove from a group.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Group/GroupMembersToRemove.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupMembersToRemove
	{
		[DataMember(Name = "members_to_remove")]
		public List<string> MembersToRemove { get; set; }
	}
}
