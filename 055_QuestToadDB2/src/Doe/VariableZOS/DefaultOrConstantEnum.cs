/*
 * Has the same members and values as the Variable enum, but it is a separate type.
 */
namespace Quest.Toad.DB2.Doe.VariableZOS
{
    public enum DefaultOrConstantEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DEFAULT")]
        Default,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("CONSTANT")]
        Constant
    }
}
