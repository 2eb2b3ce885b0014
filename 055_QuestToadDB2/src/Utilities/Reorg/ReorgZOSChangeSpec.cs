/*
 * Declares an internal class with no members, so its instances hold no state.
 */
namespace Quest.Toad.DB2.Utilities.Reorg
{
    internal class ReorgZOSChangeSpec
    {
    }
}
