/*
 * Privilege kinds implicitly numbered 0 to 12, with ALL last at 12, so inserting any member before
 * it renumbers it.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Privilege
{
    public enum PrivilegeType
    {
        SYSTEMPRIVILEGE,
        OBJECTPRIVILEGE,
        ANALYTICALPRIVILEGE,
        PACKAGEPRIVILEGE,
        APPLICATIONPRIVILEGE,
        REPO,
        SCHEMA,
        VIEW,
        TABLE,
        PROCEDURE,
        MONITORVIEW,
        SEQUENCE,
        ALL
    }
}
