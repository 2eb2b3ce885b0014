/*
 * Plain data for one stored procedure row; GroupNumber starts at 1 when no group number is given.
 */
namespace Quest.Toad.SAP.Trl.ASE.Procedure
{
    public class ProcedureData
    {
        public ProcedureData()
        {
            GroupNumber = 1;
        }
        public int ID { get; set; }
        public string Owner { get; set; }
        public string ProcedureName { get; set; }
        public int GroupNumber { get; set; }
        public string ProcedureMode { get; set; }
    }
}
