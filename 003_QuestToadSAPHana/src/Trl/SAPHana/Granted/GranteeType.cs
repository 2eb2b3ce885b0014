/*
 * Grantee kinds, where USER is 0 and ROLE is 1.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Granted
{
    public enum GranteeType
    {
        USER,
        ROLE
    }
}
