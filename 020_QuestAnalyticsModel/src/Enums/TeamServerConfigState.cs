/*
 * Whether a server configuration is new or being edited.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum TeamServerConfigState
    {
        New = 0,
        Edit = 1
    }
}
