//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetArtifactsUnusedDetails.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Adds an object name and the calling hub username to QueryParamsBase.
	/// </summary>
	public class QueryParamsGetArtifactsUnusedDetails : QueryParamsBase
	{
		public string ObjectName { get; set; }
		public string CallingHubUsername { get; set; }
	}
}
