/*
 * Side a split sits on, with None at 0 as the default.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum SplitLocation
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4
    }
}
