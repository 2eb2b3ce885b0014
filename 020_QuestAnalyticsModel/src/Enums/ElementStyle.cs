/*
 * Element styles. Custom holds value 5, the slot between Style4 and Style6.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ElementStyle
    {
        Style0,
        Style1,
        Style2,
        Style3,
        Style4,
        Custom,
        Style6,
        Style7,
        Style8,
        Bulma,
        BulmaSidebar
    }
}
