/*
 * Group with its member users, plus a private list of group names that is created on first read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALLEREXService.Entity.User;

namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupEntity : GroupBase
	{
		private List<string> listGroupBeenProcessed;

		[DataMember(Name = "members")]
		public List<UserEntity> Members {get;set;}

		private List<string> ListGroupBeenProcessed
		{
			get
			{
				// Because the list is created lazily, this getter never returns null.
				if (listGroupBeenProcessed == null)
				{
					listGroupBeenProcessed = new List<string>();
				}
				return listGroupBeenProcessed;
			}
			set
			{
				listGroupBeenProcessed = value;
			}
		}
	}
}
