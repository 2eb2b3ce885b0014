/*
 * Color schemes, with the attribute giving Classic its name and color code.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ColorScheme
    {
        [ColorSchemeInfo(ColorSchemeId = "", ColorSchemeName = "Classic", ColorCode = "#ffffff")]
        Classic = 0,
    }
}
