namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Whether a refresh replaces, appends to, or updates data.
    /// </summary>
    public enum RefreshMode
    {
        Replace,
        Append,
        Delta,
        Refresh,
        FullRefresh
    }
}
