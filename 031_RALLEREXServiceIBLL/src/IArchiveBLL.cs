/*
 * Contract behind BLLAccess.ArchiveBLL: one call returns a list of ArchiveEntity, one returns an
 * int for a database and table name pair, and one takes SQL text and returns nothing.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Exceptions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Archive;

namespace RALLEREXService.IBLL
{
    public interface IArchiveBLL
    {
        List<ArchiveEntity> GetArchiveConfig();

        int GetTableTotalCount(string databaseName, string tableName);

        void DoDelete(string sql);
    }
}
