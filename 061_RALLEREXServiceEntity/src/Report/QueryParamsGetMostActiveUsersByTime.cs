//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetMostActiveUsersByTime.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Adds only a sort order string to QueryParamsBase.
	/// </summary>
	public class QueryParamsGetMostActiveUsersByTime : QueryParamsBase
	{
		public string OrderBy { get; set; }
	}
}
