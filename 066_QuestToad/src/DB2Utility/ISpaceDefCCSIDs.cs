/*
 * Single-byte, double-byte and mixed coded character set identifiers of a space.
 */
namespace Quest.Toad.DB2Utility
{
    public interface ISpaceDefCCSIDs
    {
        int SBCS_CCSID {get;}
        int DBCS_CCSID {get;}
        int MIXED_CCSID {get;}
    }
}
