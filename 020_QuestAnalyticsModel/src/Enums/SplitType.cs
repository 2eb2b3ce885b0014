/*
 * Split direction (none, vertical or horizontal), with None at 0.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum SplitType
    {
        None = 0,
        Vertical = 1,
        Horizontal = 2
    }
}
