/*
 * Mapping kinds. IgnoreJoin follows the alias RuleBased (2), so it takes 3.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum MappingType
    {
        None,
        ValueMapped,
        RuleMapped,
        LookupTable = ValueMapped,
        RuleBased = RuleMapped,
        IgnoreJoin
    }
}
