/*
 * Element positioning modes named like CSS position values, valued 0 to 4.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum Position
    {
        Static = 0,
        Absolute = 1,
        Fixed = 2,
        Relative = 3,
        Inherit = 4
    }
}
