/*
 * When drop lines show, with None at 0, so the default shows none.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DropLineVisibility
    {
        None = 0,
        Always = 1,
        MouseOver = 2
    }
}
