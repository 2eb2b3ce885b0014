using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Procedure
{
    /// <summary>
    /// Procedure security mode; Default leaves it unspecified, while DEFINER and INVOKER select the
    /// SQL security keyword.
    /// </summary>
    public enum Procedure_Security
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        [GlobalizedName("Default")]
        Default,

        /// <summary>
        /// DEFINER
        /// </summary>
        [GlobalizedName("Definer")]
        DEFINER,

        /// <summary>
        /// INVOKER
        /// </summary>
        [GlobalizedName("Invoker")]
        INVOKER
    }
}
