using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Parameter
{
    /// <summary>
    /// Whether a parameter uses a plain SQL type or a table type; the attributes give the names
    /// shown to the user.
    /// </summary>
    public enum ParameterDataType
    {
        /// <summary>
        /// Sql тип
        /// </summary>
        [GlobalizedName("Sql Type")]
        SQL_TYPE,

        /// <summary>
        /// Табличный тип
        /// </summary>
        [GlobalizedName("Table Type")]
        TABLE_TYPE
    }
}
