/*
 * Outcome of a health check run: when it ran, its status, an error description, and the list of
 * individual errors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/HealthCheck/HealthCheckResult.cs
namespace RALLEREXService.Entity.HealthCheck
{
	[DataContract]
	public class HealthCheckResult
	{
		[DataMember(Name="run_at")]
		public string RunAt {get;set;}
		[DataMember(Name="status")]
		public string Status {get;set;}
		[DataMember(Name="error_desc")]
		public string ErrorDesc {get;set;}
		[DataMember(Name="error_list")]
		public List<HealthCheckError> ErrorList {get;set;}
	}
}
