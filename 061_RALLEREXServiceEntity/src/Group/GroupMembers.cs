/*
 * Group name with member names as plain strings. The constructor starts the list empty rather than
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Group/GroupMembers.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupMembers : GroupNameBase
	{
		[DataMember(Name = "members")]
		public List<string> Members { get; set; }

		public GroupMembers()
		{
			this.Members = new List<string>();
		}
	}
}
