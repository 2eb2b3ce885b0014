/*
 * Counts the rows of a named table through the archive DAL and stores the number in Result, which
 * ArchiveByCount compares against TriggerValue.
 */
namespace RALLEREXService.BLL.Archive
{
    using Unity.Attributes;
    using RALLEREXService.Common;
    using RALLEREXService.IDAL;
    using RALLEREXService.Entity.Archive;

    public class GetTableTotalCountAction : BaseAction<int>
    {
        private string databaseName;
        private string tableName;

        private IArchiveDAL ArchiveDal { get; set; }

        [InjectionConstructor]
        public GetTableTotalCountAction(IArchiveDAL archiveDAL)
        {
            this.ArchiveDal = archiveDAL;
            ((IConnectionInfo)this.ArchiveDal).UseSpecialUser = true;
        }

        /// <summary>
        /// Must be called before Process; the names go to the DAL as given, and Validate accepts
        /// any value, including null.
        /// </summary>
        public void InitActionParameters(string databaseName, string tableName)
        {
            this.databaseName = databaseName;
            this.tableName = tableName;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            int count= ArchiveDal.GetTableTotalCount(databaseName, tableName);
            this.Result = count;
        }
    }
}
