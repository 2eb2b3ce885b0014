using Quest.Common.Attributes;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.Common.Enums
{
    /// <summary>
    /// Enum - направление сортировки
    /// </summary>
    public enum EnumColumnsSortingDirection
    {
        /// <summary>
        /// Сортировка по умолчанию
        /// </summary>
        [GlobalizedName("Default")]
        [ScriptString("")]
        Default,

        /// <summary>
        /// По возрастанию
        /// </summary>
        [GlobalizedName("Ascending")]
        [ScriptString("ASC")]
        Ascending,

        /// <summary>
        /// По убыванию
        /// </summary>
        [GlobalizedName("Descending")]
        [ScriptString("DESC")]
        Descending
    }
}
