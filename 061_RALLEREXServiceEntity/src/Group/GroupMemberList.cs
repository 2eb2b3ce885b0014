/*
 * Counted list response: BaseList supplies the count, and this type adds the members as full user
 * entities.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALLEREXService.Entity.User;
//CODE/SERVICES/RALLEREXService.Entity/Group/GroupMemberList.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupMemberList : BaseList
	{
		[DataMember(Name = "members")]
		public List<UserEntity> Members { get; set; }
	}
}
