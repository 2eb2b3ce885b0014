/*
 * Declares how audit log data is read and written; one insert takes its parts separately, the
 * other a prepared AuditLogEntity.
 */
using System;
using RALLEREXService.Entity.AuditLog;
using RALLEREXService.Entity.Log;

namespace RALLEREXService.IDAL
{
    public interface IAuditLogDAL : IConnectionInfo
    {
        /// <summary>
        /// The after time is nullable, so callers can pass null.
        /// </summary>
        AuditLogData GetAuditLogData(DateTime? after);

        void InsertAuditLog(AuditLogEvent logEvent, string databaseName, string objectName, string description);

        void InsertAuditLog(AuditLogEntity entity);
    }
}
