/*
 * Four edges and one corner, with None at 0, so the default names no edge.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum EdgeEnum
    {
        None = 0,
        Right = 1,
        Left = 2,
        Top = 3,
        Bottom = 4,
        TopLeft = 5
    }
}
