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
        // Names the store code uses for a replacing refresh (every column rebuilt).
        Refresh = Replace,
        FullRefresh = Replace
    }
}
