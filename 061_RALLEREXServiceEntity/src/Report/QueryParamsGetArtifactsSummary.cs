//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetArtifactsSummary.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Query settings for the artifacts summary, grouped by the chosen key.
	/// </summary>
	public class QueryParamsGetArtifactsSummary : QueryParamsBase
	{
		/// <summary>
		/// Values: user, group, object
		/// </summary>
		public string GroupBy { get; set; }
	}
}
