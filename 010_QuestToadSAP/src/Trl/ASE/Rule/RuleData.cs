/*
 * Holds a rule's object ID, as parsed by the list.
 */
namespace Quest.Toad.SAP.Trl.ASE.Rule
{
    public sealed class RuleData
    {
        public double ID { get; set; }
    }
}
