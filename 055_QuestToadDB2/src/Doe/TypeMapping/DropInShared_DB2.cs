/*
 * Holds the choices for DB2 type mapping: the direction, whether a type is built-in or distinct,
 * and a comparison operator.
 */
namespace Quest.Toad.DB2.Doe.TypeMapping
{
    public enum MappingDirection
    {
        /// <summary>
        /// Forward carries the text TO and Reverse the text FROM.
        /// </summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("TO")]
        Forward,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("FROM")]
        Reverse
    };
    public enum MetaType
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("System built-in type")]
        System,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Distinct type")]
        Distinct 
    };

    /// <summary>
    /// Unknown is 0, so an unset operation reads as Undefined; the texts of the other members are
    /// the operator symbols.
    /// </summary>
    public enum OperationType
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Undefined")]
        Unknown,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("=")]
        Equal,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("<")]
        Less,
        [Quest.Toad.GlobalizedProperties.GlobalizedName(">")]
        More,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("<=")]
        LessOrEqual,
        [Quest.Toad.GlobalizedProperties.GlobalizedName(">=")]
        MoreOrEqual,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("<>")]
        NotEqual
    };
}
