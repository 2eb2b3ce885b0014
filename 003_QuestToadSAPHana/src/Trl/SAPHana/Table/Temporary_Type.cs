using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
    /// <summary>
    /// Temporary table option; NONE means an ordinary table, and NO_LOGGING shows with a space in
    /// its display name.
    /// </summary>
    public enum Temporary_Type
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        NONE,

        /// <summary>
        /// Глобальная локальная временная таблица
        /// </summary>
        GLOBAL,

        /// <summary>
        /// Данные не будут сохраняться в журнале
        /// </summary>
        [GlobalizedName("NO LOGGING")]
        NO_LOGGING
    }
}
