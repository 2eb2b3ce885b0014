/*
 * Size markers valued 0 to 7; Pages, not None, is the zero default.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    public enum SizeMarkerInd
    {
        Pages = 0,
        Default = 1,
        K = 2,
        M = 3,
        G = 4,
        Percent = 5,
        BLANK = 6,
        None = 7,
    }
}
