//CODE/SERVICES/RALLEREXService.Entity/Folder/UpdateFolderParams.cs
namespace RALLEREXService.Entity.Folder
{
	/// <summary>
	/// Parameters for a folder update. ActionByPublish is the one named value defined for ActionBy.
	/// </summary>
	public class UpdateFolderParams
	{
		public const string ActionByPublish = "publish";
		public string ActionBy { get; set; }
	}
}
