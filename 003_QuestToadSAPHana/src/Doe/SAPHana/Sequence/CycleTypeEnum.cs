using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Sequence
{
    /// <summary>
    /// Sequence cycle option; DEFAULT leaves the clause out, while CYCLE and NOCYCLE choose an
    /// explicit setting, with the display name "NO CYCLE" keeping the keyword's space.
    /// </summary>
    public enum CycleTypeEnum
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        [GlobalizedName("Default")]
        DEFAULT,

        /// <summary>
        /// Циклическая
        /// </summary>
        [GlobalizedName("Cycle")]
        CYCLE,

        /// <summary>
        /// Без цикла
        /// </summary>
        [GlobalizedName("NO CYCLE")]
        NOCYCLE
    }
}
