/*
 * Plain holder for an execution class's priority, time slice and engine group name.
 */
namespace Quest.Toad.SAP.Trl.ASE.ExecutionClass
{
    public sealed class ExecutionClassData
    {
        public string Priority { get; set; }
        public int TimeSlice { get; set; }
        public string EngineGroup { get; set; }

    }
}
