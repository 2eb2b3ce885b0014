//CODE/SERVICES/RALLEREXService.Entity/Folder/QueryParams.cs
namespace RALLEREXService.Entity.Folder
{
	/// <summary>
	/// Params for Retrieving folders
	/// </summary>
	public class QueryParams
	{
		public int FolderId { get; set; }
		public bool IncludeIds { get; set; }
		public bool IncludeSharewith { get; set; }
		public string FolderPath { get; set; }
	}
}
