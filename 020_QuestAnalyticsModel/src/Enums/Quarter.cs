/*
 * Calendar quarters valued 1 to 4. No member holds 0, the default value.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum Quarter
    {
        Q1 = 1
        , Q2 = 2
        , Q3 = 3
        , Q4 = 4
    }
}
