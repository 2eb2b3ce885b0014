/*
 * Plain data holder for an extended stored procedure's owner, name, mode and DLL name.
 */
namespace Quest.Toad.SAP.Trl.ASE.Procedure
{
    public  class  ExtendedStoredProcedureData
    {
        public string Owner { get; set; }
        public string ProcedureName {get; set; }

        public string ProcedureMode { get; set; }
        public string DllName {get; set; }
    }
}
