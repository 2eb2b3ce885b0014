/*
 * Enabled modules given both as a combined int flag and as a list of names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace RALLEREXService.Entity.License
{
	[DataContract]
	public class EnabledModulesEntity
	{
		[DataMember(Name = "enabled_modules_flag")]
		public int EnabledModulesFlag { get; set; }
		[DataMember(Name = "enabled_modules")]
		public List<String> EnabledModules { get; set; }
	}
}
