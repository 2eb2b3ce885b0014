/*
 * Media kinds numbered 1 to 5; the default of 0 matches none.
 */
namespace DorleRia.General.UI
{
    public enum eMediaType
    {
        FileSystem = 1,
        Tape,
        TSM,
        XBSA,
        VendorDLL
    }
}
