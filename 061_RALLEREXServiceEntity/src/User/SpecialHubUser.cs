namespace RALLEREXService.Entity.User
{
    /// <summary>
    /// The values are implicit and depend on the order.
    /// </summary>
    public enum SpecialHubUser
    {
        RallerexAppServerUser,
        ToadAutomationUser,
        EventScheduler
    }
}
