/*
 * Lists the operators a business filter can use: None, This, Last, LastN.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum BusinessFilterOperator
    {
        None, This, Last, LastN
    }
}
