/*
 * Quiesce scope: Tablespace at 0 or Tablespaceset at 1, with display names.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Quiesce
{
    public enum QuiesceTablespaceScopeEnum
    {
        [GlobalizedName("Tablespace")]
        Tablespace,

        [GlobalizedName("Tablespaceset")]
        Tablespaceset
    }
}
