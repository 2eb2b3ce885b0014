/*
 * Four comparison modes valued 0 to 3; None is the zero default.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    internal enum ComparisonMode
    {
        None = 0,
        Simple = 1,
        Compound = 2,
        CompoundSimple = 3
    }
}
