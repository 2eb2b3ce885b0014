/*
 * Picks between the DEFAULT and CONSTANT texts; Default is 0.
 */
namespace Quest.Toad.DB2.Doe.Variable
{
    public enum DefaultOrConstantEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DEFAULT")]
        Default,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("CONSTANT")]
        Constant
    }
}
