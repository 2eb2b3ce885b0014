//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetActiveUserArtifacts.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Adds a sort order and a username to QueryParamsBase, both as strings.
	/// </summary>
	public class QueryParamsGetActiveUserArtifacts : QueryParamsBase
	{
		public string OrderBy { get; set; }
		public string Username { get; set; }
	}
}
