/*
 * Events on a column's link to a domain: link, unlink, save as, or default from.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DomainColumnEventType
    {
        LinkToDomain,
        UnlinkFromDomain,
        SaveAsDomain,
        DefaultFromDomain
    }
}
