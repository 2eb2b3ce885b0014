using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Sequence
{
    /// <summary>
    /// Choice for a sequence limit: keep the default, use a value the user enters, or state
    /// explicitly that there is no value.
    /// </summary>
    public enum ValueEnum
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        [GlobalizedName("Default")]
        Default,

        /// <summary>
        /// Пользовательское значение
        /// </summary>
        [GlobalizedName("User value")]
        UserValue,

        /// <summary>
        /// Нет значения
        /// </summary>
        [GlobalizedName("No value")]
        NoValue
    }
}
