using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Statistics
{
    /// <summary>
    /// Statistics setting that either keeps the default or takes a value the user defined.
    /// </summary>
    public enum DefaultUserEnum
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        [GlobalizedName("Default")]
        Default,

        /// <summary>
        /// Пользовательское значение
        /// </summary>
        [GlobalizedName("User defined value")]
        UserDefined
    }
}
