/*
 * Runs a caller-built delete statement through the archive DAL, which the constructor switches to
 * its special-user connection.
 */
namespace RALLEREXService.BLL.Archive
{
    using Unity.Attributes;
    using RALLEREXService.Common;
    using RALLEREXService.IDAL;
    using RALLEREXService.Entity.Archive;

    public class DoDeleteAction : BaseAction<object>
    {
        /// <summary>
        /// Set by InitActionParameters, which must precede Process; Validate accepts anything, so a
        /// null statement reaches DoDelete unchanged.
        /// </summary>
        private string sql;

        private IArchiveDAL ArchiveDal { get; set; }

        [InjectionConstructor]
        public DoDeleteAction(IArchiveDAL archiveDAL)
        {
            this.ArchiveDal = archiveDAL;
            ((IConnectionInfo)this.ArchiveDal).UseSpecialUser = true;
        }

        public void InitActionParameters(string sql)
        {
            this.sql = sql;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            this.ArchiveDal.DoDelete(sql);
        }
    }
}
