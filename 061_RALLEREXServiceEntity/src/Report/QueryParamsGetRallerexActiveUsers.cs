//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetRallerexActiveUsers.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Adds only a sort order string to QueryParamsBase.
	/// </summary>
	public class QueryParamsGetRallerexActiveUsers : QueryParamsBase
	{
		public string OrderBy { get; set; }
	}
}
