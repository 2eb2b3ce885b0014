/*
 * Implements IArchiveBLL explicitly, so its methods are reachable only through the interface, as
 * callers here do via BLLAccess.ArchiveBLL. Each method resolves an action from the DAL container,
 * sets its parameters with InitActionParameters before calling Process, and where there is a value
 * returns the action's Result.
 */
namespace RALLEREXService.BLL.Archive
{
    using System.Collections.Generic;
    using RALLEREXService.Common;
    using RALLEREXService.IBLL;
    using RALLEREXService.Entity.Archive;

    public class ArchiveBLL : IArchiveBLL
    {
        List<ArchiveEntity> IArchiveBLL.GetArchiveConfig()
        {
            GetArchiveConfigAction action = UnityIocHelper.DALInstance.GetService<GetArchiveConfigAction>();
            action.Process();
            return action.Result;
        }

        int IArchiveBLL.GetTableTotalCount(string databaseName, string tableName)
        {
            GetTableTotalCountAction action = UnityIocHelper.DALInstance.GetService<GetTableTotalCountAction>();
            action.InitActionParameters(databaseName, tableName);
            action.Process();
            return action.Result;
        }

        void IArchiveBLL.DoDelete(string sql)
        {
            DoDeleteAction action = UnityIocHelper.DALInstance.GetService<DoDeleteAction>();
            action.InitActionParameters(sql);
            action.Process();
        }
    }
}
