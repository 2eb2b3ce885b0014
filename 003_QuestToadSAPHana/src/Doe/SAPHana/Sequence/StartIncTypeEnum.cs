using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Sequence
{
    /// <summary>
    /// Whether a sequence start or increment keeps the server default or takes a value the user
    /// typed.
    /// </summary>
    public enum StartIncTypeEnum
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        [GlobalizedName("Default")]
        DEFAULT,

        /// <summary>
        /// Пользовательское значение
        /// </summary>
        [GlobalizedName("User defined")]
        UserDefined
    }
}
