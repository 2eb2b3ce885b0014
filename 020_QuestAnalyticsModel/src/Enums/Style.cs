/*
 * Visual styles. Each attribute gives a fixed id string, a display name with spaces, and a
 * StyleEnumName equal to the identifier; for example, ClassicVibrant shows as Classic Vibrant.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum Style
    {
        /// <summary>
        /// Values run 0 to 8 explicitly, and NoStyle at 0 is the default. Renaming a member leaves
        /// its StyleEnumName string unchanged, so both must be edited together to stay equal, as
        /// they are for all nine now.
        /// </summary>
        [StyleInfo(StyleId = "61AF1232-2363-40BC-807F-A45B8333CF22", StyleName = "No Style", StyleEnumName = "NoStyle")]
        NoStyle = 0,
        [StyleInfo(StyleId = "EF6A7814-D329-4A75-8F63-552946B724C8", StyleName = "Basic", StyleEnumName = "Basic")]
        Basic = 1,
        [StyleInfo(StyleId = "309B5A62-D090-49A2-B557-3084A201711F", StyleName = "Corporate", StyleEnumName = "Corporate")]
        Corporate = 2,
        [StyleInfo(StyleId = "C3798B7F-63EE-489A-BE82-E861F39B947D", StyleName = "Classic Vibrant", StyleEnumName = "ClassicVibrant")]
        ClassicVibrant = 3,
        [StyleInfo(StyleId = "FB4B9DD6-9C83-4C58-855F-6D9A9D62641F", StyleName = "Classic Dark", StyleEnumName = "ClassicDark")]
        ClassicDark = 4,
        [StyleInfo(StyleId = "E4F0581B-A89D-42AE-A431-549814ADA2F6", StyleName = "Classic Pastel", StyleEnumName = "ClassicPastel")]
        ClassicPastel = 5,
        [StyleInfo(StyleId = "517ACC11-2D01-43D6-8D06-DE280AA71534", StyleName = "Earth Sketch", StyleEnumName = "EarthSketch")]
        EarthSketch = 6,
        [StyleInfo(StyleId = "63E400C2-1A3D-4E4B-9E1E-34885CB78EB1", StyleName = "Industrial", StyleEnumName = "Industrial")]
        Industrial = 7,
        [StyleInfo(StyleId = "C114400A-830E-4357-A2EC-87DDE45D86F1", StyleName = "Quiet", StyleEnumName = "Quiet")]
        Quiet = 8
    }
}
