/*
 * Column change kinds, implicitly numbered 0 to 3 in declaration order.
 */
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum ColumnChangeEnum : int
    public enum ColumnChangeEnum : int
    {
        Added,
        Moved,
        Removed,
        Modified,
    }
    #endregion
}
