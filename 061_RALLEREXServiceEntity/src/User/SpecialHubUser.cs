namespace RALLEREXService.Entity.User
{
    /// <summary>
    /// The values are implicit and depend on the order.
    /// The one copy of the special users; the members past EventScheduler are those the callers name.
    /// </summary>
    public enum SpecialHubUser
    {
        RallerexAppServerUser,
        ToadAutomationUser,
        EventScheduler,
        Administrator,
        Nobody,
        ClientSecret,
        Policy
    }
}
