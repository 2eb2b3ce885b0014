/*
 * Lists test actions; AdvancedAlter is the only member, at 0.
 */
namespace Quest.Toad.DB2.Testing
{
    public enum TestAction
    {
        AdvancedAlter
    }
}
