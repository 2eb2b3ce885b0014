/*
 * Lists z/OS tablespace lock sizes; unlike most enums here, its members have no GlobalizedName
 * text.
 */
namespace Quest.Toad.DB2.Doe.TablespaceZOS
{
    public enum LockSizeAlterMulti
    {
        ANY,
        TABLESPACE,
        TABLE,
        PAGE,
        ROW,
        LOB
    };
}
