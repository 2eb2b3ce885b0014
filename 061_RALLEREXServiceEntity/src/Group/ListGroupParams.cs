using System.Collections.Generic;
//CODE/SERVICES/RALLEREXService.Entity/Group/ListGroupParams.cs
namespace RALLEREXService.Entity.Group
{
	/// <summary>
	/// Params for retrieving group list
	/// </summary>
	public class ListGroupParams
	{
		public string Owner { get; set; }
		public string UserName { get; set; }

		//Optional property
		public List<string> Members { get; set; }
	}
}
