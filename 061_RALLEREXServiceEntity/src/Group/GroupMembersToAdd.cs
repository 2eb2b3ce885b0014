/*
 * Request body listing the member names to add to a group.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Group/GroupMembersToAdd.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupMembersToAdd
	{
		[DataMember(Name = "members_to_add")]
		public List<string> MembersToAdd { get; set; }
	}
}
