/*
 * License details serialized by data contract, alongside a list type and an identifier type in the
 * same namespace. Key, message, number, type, version and expiry are strings. User and server
 * limits and the modules flag are ints, and the modules are also given as a list of names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
//CODE/SERVICES/RALLEREXService.Entity/License/LicenseEntity.cs
namespace RALLEREXService.Entity.License
{
	[DataContract]
	public class LicenseEntity
	{
		[DataMember(Name="license_key")]
		public string LicenseKey {get;set;}
		[DataMember(Name="license_message")]
		public string LicenseMessage {get;set;}
		[DataMember(Name="license_number")]
		public string LicenseNumber {get;set;}
		[DataMember(Name="license_version")]
		public string LicenseVersion {get;set;}
		[DataMember(Name="license_type")]
		public string LicenseType {get; set;}
		[DataMember(Name="license_expiry")]
		public string LicenseExpiry { get; set;}

		[DataMember(Name="license_max_users")]
		public int LicenseMaxUsers { get; set; }
		[DataMember(Name="license_current_users")]
		public int LicenseCurrentUsers { get; set; }
		[DataMember(Name="license_max_servers")]
		public int LicenseMaxServers { get; set; }
		[DataMember(Name="license_modules_flag")]
		public int LicenseModulesFlag { get; set; }
		[DataMember(Name="license_modules")]
		public List<String> LicenseModules { get; set; }
		[DataMember(Name="pre_27_license")]
		public bool Pre27License { get; set; }

		/// <summary>
		/// These two flags have no DataMember attribute, so they are left out of the contract
		/// output.
		/// </summary>
		public bool BasePrimary { get; set; }
		public bool DataConnectivityPrimary { get; set; }
	}
	/// <summary>
	/// Counted list response of licenses.
	/// </summary>
	[DataContract]
	public class LicenseList
	{
		[DataMember(Name="count")]
		public int Count { get; set; }
		[DataMember(Name="licenses")]
		public List<LicenseEntity> Licenses { get; set; }
	}
	/// <summary>
	/// Carries only the key and message, without the rest of the license details.
	/// </summary>
	[DataContract]
	public class LicenseIdenfier
	{
		[DataMember(Name="license_key")]
		public string LicenseKey { get; set; }
		[DataMember(Name="license_message")]
		public string LicenseMessage { get; set; }
	}
}
