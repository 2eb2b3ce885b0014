/*
 * How a hub source is defined: by SQL or by mapping.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum HUBSourceType
    {
        SQL,
        Mapping
    }
}
