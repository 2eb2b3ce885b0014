/*
 * Page orientation, with Landscape at 0, so it is the default.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum Orientation
    {
        Landscape = 0,
        Portrait = 1
    }
}
