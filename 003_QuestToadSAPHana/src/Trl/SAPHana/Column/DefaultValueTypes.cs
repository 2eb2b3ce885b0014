/*
 * Default value kinds with explicit codes, where None is 0 and therefore the default.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Column
{
    public enum DefaultValueTypes
    {
        None = 0,
        Binding = 1,
        Value = 2
    }
}
