/*
 * Sort orders for a column; Asc and Ascending, Desc and Descending are separate members with
 * distinct values.
 */
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.DataSession;

namespace Quest.Analytics.Model
{
    #region ADO_DOCOUT_SORT
    public enum SortColumnSortingOrder
    {
        None, Asc, Desc,Custom,
        Ascending,
        Descending
    }
    #endregion

}
