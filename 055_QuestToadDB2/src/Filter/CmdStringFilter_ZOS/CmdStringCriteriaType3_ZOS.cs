using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter.CmdStringFilter_ZOS
{
	/// <summary>
	/// this is a third criteria type.
	/// </summary>
    public enum CmdStringCriteriaType3_ZOS
    {
        /// <summary>
        /// Like the first set without Starts With.
        /// </summary>
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("All")]
        All,
        [GlobalizedName("Equals")]
        Equals
    };
}
