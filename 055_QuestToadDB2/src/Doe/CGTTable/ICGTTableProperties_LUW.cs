/*
 * Adds on-commit preserve-rows, on-rollback preserve-rows and logging flags to the LUW table
 * settings.
 */
namespace Quest.Toad.DB2.Doe.CGTTable
{
    internal interface ICGTTableProperties_LUW : DB2.Doe.Base.IBaseTableProperties_LUW, DB2.Doe.Base.IHasComment
    {
        bool OnCommitPreserveRows { get; set; }
        bool Logged { get; set; }
        bool OnRollbackPreserveRows { get; set; }
    }
}
