//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetGroupsCountByTime.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Declares no members, so it carries only what QueryParamsBase defines.
	/// </summary>
	public class QueryParamsGetGroupsCountByTime : QueryParamsBase
	{
	}
}
