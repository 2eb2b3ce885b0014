/*
 * Audit events numbered implicitly, from OBJECT_DESCRIPTION_CHANGED as 0 to RULE_UPDATE as 4.
 */
namespace RALLEREXService.Entity.Log
{
    public enum AuditLogEvent
    {
        OBJECT_DESCRIPTION_CHANGED,
        OBJECT_OWNER_TRANSFERRED,
        GROUP_OWNER_TRANSFERRED,
        OBJECT_MOVED,
        RULE_UPDATE
    }
}
