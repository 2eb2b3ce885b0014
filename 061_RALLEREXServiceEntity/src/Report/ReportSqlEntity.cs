/*
 * Report query: SQL text plus named parameter values to bind to it.
 */
using System.Collections.Generic;
//CODE/SERVICES/RALLEREXService.Entity/Report/ReportSqlEntity.cs
namespace RALLEREXService.Entity.Report
{
	public class ReportSqlEntity
	{
		public string Sql { get; set; }
		public Dictionary<string, object> Parameters { get; set; }
	}
}
