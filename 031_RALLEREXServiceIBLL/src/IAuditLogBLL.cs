/*
 * Behind BLLAccess.AuditLogBLL: one query, with AuditLogParams in and AuditLogResponse out.
 */
using RALLEREXService.Entity.AuditLog;

namespace RALLEREXService.IBLL
{
    public interface IAuditLogBLL
    {
        AuditLogResponse GetAuditLog(AuditLogParams param);
    }
}
