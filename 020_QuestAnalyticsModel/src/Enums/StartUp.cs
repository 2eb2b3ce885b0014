/*
 * What to show at startup: nothing, community, or storyboards.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum StartUp
    {
        None,
        Community,
        Storyboards
    }
}
