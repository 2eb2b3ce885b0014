/*
 * Coarse date parts, with None at 0, so a default value names no part.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DateParts
    {
        None = 0,
        Year = 1,
        Quarter = 2,
        Month = 3
    }
}
