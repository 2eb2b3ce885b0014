/*
 * Where a hierarchy is shown: top, bottom, or chosen automatically.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum showHierarchyOn
    {
        Top,
        Bottom,
        Auto
    }
}
