namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Whether a filter uses a listed set of values, all values, or excludes them all.
    /// </summary>
    public enum ValueSelectionType
    {
        valueList,
        allValues,
        excludeAllValues
    }
}
