//CODE/SERVICES/RALLEREXService.Entity/Report/QueryParamsGetAccessHistoryDetail.cs
namespace RALLEREXService.Entity.Report
{
	/// <summary>
	/// Adds to QueryParamsBase the database and object names, access time, deleted marker and
	/// calling hub username, all held as strings.
	/// </summary>
	public class QueryParamsGetAccessHistoryDetail : QueryParamsBase
	{
		public string DatabaseName { get; set; }
		public string ObjectName { get; set; }
		public string AccessTime { get; set; }
		public string Deleted { get; set; }
		public string CallingHubUsername { get; set; }
	}
}
