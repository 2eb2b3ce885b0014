/*
 * Modes and operations for moving a table, each member with a GlobalizedName display text. In
 * MoveTableOperationsEnum only Term has display text, Terminate, that differs from its name; Move
 * is 0 and Term is 9.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.AdminMoveTable
{

    public enum MoveTableModeEnum
    {
        [GlobalizedName("Move to current table")]
        Current,

        [GlobalizedName("Move to target table")]
        Target
    }

    public enum MoveTableOperationsEnum
    {
        [GlobalizedName("Move")]
        Move,

        [GlobalizedName("Init")]
        Init,

        [GlobalizedName("Copy")]
        Copy,

        [GlobalizedName("Replay")]
        Replay,

        [GlobalizedName("Verify")]
        Verify,

        [GlobalizedName("Swap")]
        Swap,

        [GlobalizedName("Cleanup")]
        Cleanup,

        [GlobalizedName("Cancel")]
        Cancel,

        [GlobalizedName("Report")]
        Report,

        [GlobalizedName("Terminate")]
        Term
    }

}
