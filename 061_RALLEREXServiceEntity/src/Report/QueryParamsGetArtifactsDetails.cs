//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetArtifactsDetails.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Adds a full name and an object type to QueryParamsBase.
	/// </summary>
	public class QueryParamsGetArtifactsDetails : QueryParamsBase
	{
		public string FullName { get; set; }
		public string ObjectType { get; set; }
	}
}
