using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter.CmdStringFilter_ZOS
{
	/// <summary>
	/// this is the first criteria type.
	/// </summary>
	public enum CmdStringCriteriaType1_ZOS
    {
        /// <summary>
        /// The first criteria set, with All and Starts With.
        /// </summary>
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("All")]
        All,
        [GlobalizedName("Equals")]
        Equals,
        [GlobalizedName("Starts With")]
        StartWith,
    };
}
