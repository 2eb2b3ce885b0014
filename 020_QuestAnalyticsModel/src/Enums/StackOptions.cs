/*
 * How chart series combine: standard, stacked, overlaid, or trellis.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum StackOptions
    {
        Standard = 0,
        Stack = 1,
        Overlay = 2,
        Trellis=3
    }
}
