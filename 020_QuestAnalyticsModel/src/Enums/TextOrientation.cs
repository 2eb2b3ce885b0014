/*
 * Text orientation choices valued 0 to 3, with None first.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum TextOrientation
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        Auto = 3
    }
}
