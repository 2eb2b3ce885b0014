/*
 * Mutable value type holding the SBCS, DBCS and mixed CCSID integers behind ISpaceDefCCSIDs.
 */
namespace Quest.Toad.DB2Utility
{
  internal struct SpaceDefCCSIDs : ISpaceDefCCSIDs
  {
    public int SBCS_CCSID { get; set; }

    public int DBCS_CCSID { get; set; }

    public int MIXED_CCSID { get; set; }
  }
}
