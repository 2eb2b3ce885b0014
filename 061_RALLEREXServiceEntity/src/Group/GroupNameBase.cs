/*
 * Holds only the group name, serialized as groupname, which the group types inherit.
 */
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Group/GroupNameBase.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupNameBase
	{
		[DataMember(Name = "groupname")]
		public string GroupName { get; set; }
	}
}
