/*
 * Column change kinds for SA tables, implicitly numbered 0 to 3 in order.
 */
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    #region public enum ColumnChangeEnum : int
    public enum ColumnChangeEnum : int
    {
        Added,
        Moved,
        Removed,
        Modified
    }
    #endregion
}
