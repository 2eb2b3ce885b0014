/*
 * Choices named for DynamicInvoke, BeginInvoke or a direct call, numbered 0 to 2.
 */
namespace DorleRia.General.UI
{
    public enum RecentOpenType
    {
        UseDynamicInvoke,
        UseBeginInvoke,
        DirectCall
    }
}
