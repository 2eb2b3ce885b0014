using System.Collections.Generic;
using RALLEREXService.Entity.Archive;

namespace RALLEREXService.IDAL
{
    /// <summary>
    /// Archive Data Access Layer.
    /// </summary>
    public interface IArchiveDAL : IConnectionInfo
    {
        /// <summary>
        /// Get archive all configs.
        /// </summary>
        /// <returns>Archive configs.</returns>
        List<ArchiveEntity> GetArchiveConfig();

        /// <summary>
        /// Get the total number of table row.
        /// </summary>
        /// <param name="databaseName">Database name.</param>
        /// <param name="tableName">Table name.</param>
        /// <returns>Return the total number of table row.</returns>
        int GetTableTotalCount(string databaseName, string tableName);

        /// <summary>
        /// Delete table rows
        /// </summary>
        /// <param name="sql">Delete sql.</param>
        void DoDelete(string sql);
    }
}
