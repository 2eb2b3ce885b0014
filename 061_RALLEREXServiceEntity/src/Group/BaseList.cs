/*
 * Base for list responses, carrying the item count as count.
 */
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Group/BaseList.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class BaseList
	{
		[DataMember(Name = "count")]
		public int Count { get; set; }
	}
}
