//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetAccessHistorySummary.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Query settings for the access-history summary report, bucketed by the chosen time unit.
	/// </summary>
	public class QueryParamsGetAccessHistorySummary : QueryParamsBase
	{
		/// <summary>
		/// Values: day, week, month, quarter
		/// </summary>
		public string Unit { get; set; }
	}
}
