/*
 * Group details serialized by data contract. Whether a Windows domain is set decides the group's
 * kind.
 */
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/Group/GroupBase.cs
namespace RALLEREXService.Entity.Group
{
	[DataContract]
	public class GroupBase : GroupNameBase
	{
		[DataMember(Name="fullname")]
		public string FullName { get; set; }

		[DataMember(Name="email")]
		public string Email { get; set; }

		[DataMember(Name="description")]
		public string Description { get; set; }

		[DataMember(Name="notes")]
		public string Notes { get; set; }

		[DataMember(Name="win_domain")]
		public string WinDomain { get; set; }

		/// <summary>
		/// Owner is left out of the serialized output when it is null.
		/// </summary>
		[DataMember(Name="owner", EmitDefaultValue=false)]
		public string Owner { get; set; }

		[DataMember(Name="contain_cur_user")]
		public bool ContainCurUser { get; set; }

		/// <summary>
		/// A group with no Windows domain counts as local, and any non-empty domain makes it an AD
		/// group. Neither of these two properties is a data member.
		/// </summary>
		public bool IsLocalGroup
		{
			get
			{
				return string.IsNullOrEmpty(this.WinDomain);
			}
		}

		public bool IsADGroup
		{
			get
			{
				return !this.IsLocalGroup;
			}
		}		
	}

}
