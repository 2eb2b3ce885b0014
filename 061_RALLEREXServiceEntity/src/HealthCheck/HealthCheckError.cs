/*
 * One problem found by a health check run. It records the record and scenario it came from, the
 * affected object with its folder and publisher, and text for the impact and the suggested
 * solution. Ids are ints, and the creation time is a string.
 */
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/HealthCheck/HealthCheckError.cs
namespace RALLEREXService.Entity.HealthCheck
{
	[DataContract]
	public class HealthCheckError
	{
		[DataMember(Name="record_id")]
		public int RecordID {get;set;}
		[DataMember(Name="scenario_id")]
		public int ScenarioID {get;set;}
		[DataMember(Name="scenario_type")]
		public ScenarioType ScenarioType {get;set;}
		[DataMember(Name="database_name")]
		public string DatabaseName {get;set;}
		[DataMember(Name="object_name")]
		public string ObjectName {get;set;}
		[DataMember(Name="object_type")]
		public string ObjectType {get;set;}
		[DataMember(Name="publisher")]
		public string Publisher {get;set;}
		[DataMember(Name="impact")]
		public string Impact {get;set;}
		[DataMember(Name="solution")]
		public string Solution {get;set;}
		[DataMember(Name="folder")]
		public string Folder {get;set;}
		[DataMember(Name="created_at")]
		public string CreatedAt {get;set;}
		[DataMember(Name="display_name")]
		public string DisplayName { get; set; }
	}
}
