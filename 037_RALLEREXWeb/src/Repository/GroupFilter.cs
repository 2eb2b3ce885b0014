namespace RALLEREX.Web.Repository
{
    /// <summary>
    /// Which users or groups a listing returns: all, or only those from Active Directory.
    /// </summary>
    public enum GroupFilter
    {
        AllGroups,
        AD
    }
}
