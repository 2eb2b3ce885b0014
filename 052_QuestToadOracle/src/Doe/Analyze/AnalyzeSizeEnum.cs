/*
 * Sample size choices: Auto is 0 and the default, and SkewOnly ends at 3.
 */
namespace Quest.Toad.Oracle.Doe.Analyze
{
    public enum AnalyzeSizeEnum
    {
        Auto = 0,

        Integer,

        Repeat,

        SkewOnly
    }
}
