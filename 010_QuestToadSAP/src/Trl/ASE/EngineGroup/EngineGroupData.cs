/*
 * Plain holder for an engine group's text value and engine number.
 */
namespace Quest.Toad.SAP.Trl.ASE.EngineGroup
{
    public sealed class EngineGroupData
    {
        public string TextValue { get; set; }
        public int EngineNumber { get; set; }

    }
}
