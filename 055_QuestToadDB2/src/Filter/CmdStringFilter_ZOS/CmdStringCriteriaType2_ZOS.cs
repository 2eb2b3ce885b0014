using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter.CmdStringFilter_ZOS
{
	/// <summary>
	/// this is the second criteria type.
	/// </summary>
    public enum CmdStringCriteriaType2_ZOS
    {
        /// <summary>
        /// Like the first set without All.
        /// </summary>
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Equals")]
        Equals,
        [GlobalizedName("Starts With")]
        StartWith
    };
}
