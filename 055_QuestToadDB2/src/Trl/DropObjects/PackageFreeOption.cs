using Quest.Toad.DB2.Doe.PackageZOS;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	/// <summary>
	/// Available options for packages free
	/// </summary>
	public sealed class PackageFreeOption : GlobalizedObject
	{
    /// <summary>
    /// Plan management scope
    /// </summary>
    [GlobalizedCategory("Free Options"),
    GlobalizedName("Plan management scope"),
    GlobalizedDescription("Keyword: PLANMGMTSCOPE")]
	  public PlanmgmtScopeEnum PlanmgmtScope { get; set; }
	}

}
