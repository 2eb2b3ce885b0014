using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	/// <summary>
	/// Available options for index drop Doe
	/// </summary>
	public sealed class IndexDropOption : GlobalizedObject
	{
		/// <summary>
		/// Extension restrict drop
		/// </summary>
		[GlobalizedCategory("Drop Options"),
		GlobalizedName("Extension Restrict"),
		GlobalizedDescription("Extension restrict drop")
		]
		public bool Restrict { get; set; }
	}
}
