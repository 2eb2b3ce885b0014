/*
 * Enumerates indicator shapes, with None for no indicator, and whether an indicator sits right or
 * left.
 */
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    #region Indicator
    public enum IndicatorType
    {
        None,
        Arrow,
        Circle,
        Triangle,
        Thumb
    }
    public enum IndicatorPosition
    {
        Right,
        Left
    }
    #endregion
}
