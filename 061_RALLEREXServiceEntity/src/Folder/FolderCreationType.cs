/*
 * Two flags saying whether secured and non-secured folders may be created.
 */
using System.Runtime.Serialization;
namespace RALLEREXService.Entity.Folder
{
	[DataContract]
	public class FolderCreationType
	{
		[DataMember(Name = "allow_create_secured_folders")]
		public bool AllowCreateSecuredFolders { get; set; }

		[DataMember(Name = "allow_create_non_secured_folders")]
		public bool AllowCreateNonSecuredFolders { get; set; }
	}
}
