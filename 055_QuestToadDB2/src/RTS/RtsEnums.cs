/*
 * Holds the RTS utility status levels, ordered Normal, Warning, Severe, and the two object kinds.
 */
namespace Quest.Toad.DB2.RTS
{
    public enum RtsUtilityStatus
    {
        Normal,
        Warning,
        Severe
    }
    public enum RtsObjectType
    {
        Tablespace,
        Indexspace
    }
}
