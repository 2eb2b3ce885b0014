/*
 * Share level for the check LOB utility: Reference at 0, Change at 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.CheckLob
{
    public enum CheckLobShrLevelEnum
    {
        [GlobalizedName("Reference")]
        Reference,

        [GlobalizedName("Change")]
        Change
    }
}
