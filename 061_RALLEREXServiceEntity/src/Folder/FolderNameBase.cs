/*
 * Holds only a folder name, which FolderEntity inherits for its folder_name field.
 */
using System.Runtime.Serialization;

//CODE/SERVICES/RALLEREXService.Entity/Folder/FolderNameBase.cs
namespace RALLEREXService.Entity.Folder
{
	[DataContract]
	public class FolderNameBase
	{
		[DataMember(Name = "folder_name")]
		public string FolderName { get; set; }
	}
}
