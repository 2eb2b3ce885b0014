/*
 * Counted list response: BaseList supplies the count, and this type adds the group summaries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Group/GroupList.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupList : BaseList
	{
		[DataMember(Name = "groups")]
		public List<GroupBase> Groups { get; set; }
	}
}
